// The checks an element reports: by default its hydraulic check, none when it has none.
namespace selbeZa
{
    public partial class csiObject
    {
        public virtual csiVerificaIdraulica getVerificaIdraulica(int mode) { return null; }

        public virtual csiVerifica getVerifica(int mode) { return getVerificaIdraulica(mode); }
    }
}
