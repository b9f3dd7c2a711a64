// csiComponent members the pressure-network and thrust-block objects use.
namespace selbeZa
{
    public partial class csiComponent
    {
        public enum cmdListMode { listEditor = 1 }
    }
}
