// The hydraulic check of a pressure pipe, which is the check the pipe reports.
namespace selbeZa
{
    public partial class csiCondottaPressione
    {
        public virtual csiVerificaIdraulica getVerificaIdraulica(int mode) { return null; }

        public override csiVerifica getVerifica(int mode) { return getVerificaIdraulica(mode); }
    }
}
