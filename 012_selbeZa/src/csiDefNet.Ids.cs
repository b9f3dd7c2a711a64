// The object types and the data-explorer command the channel network's design object reads by name.
namespace selbeZa
{
    public partial class csiDefNet
    {
        public enum ObjNetType
        {
            OTYPE_CSI_GERARCHIA = 925,
            OTYPE_CSI_PROGRETERETECANALI = 3198,
            OTYPE_CSI_SEZEXPLORE = 5026
        }

        public enum csiCommands
        {
            COMMAND_RICERCA_DATI = 62
        }
    }
}
