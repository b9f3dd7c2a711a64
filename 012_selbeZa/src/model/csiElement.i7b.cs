// An element's typology parameters read by name (0 or "" without a typology).
namespace selbeZa
{
    public partial class csiElement
    {
        public double getParamDTipologia(string name)
        {
            csiTipologia t = getTipologia();
            return t == null ? 0 : t.getParameter(name);
        }

        public string getParamSTipologia(string name)
        {
            csiTipologia t = getTipologia();
            return t == null ? "" : t.getParameterS(name);
        }
    }
}
