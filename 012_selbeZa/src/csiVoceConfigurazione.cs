// Entries and parameters of a model configuration: the element kinds a network lets them change.
namespace selbeZa
{
    public partial class csiVoceConfigurazione
    {
        public static string[] _ListofTipoElemento = new string[0];
    }

    public partial class csiParametroConfigurazione
    {
        public static string[] _ListofTipoElemento = new string[0];
    }
}
