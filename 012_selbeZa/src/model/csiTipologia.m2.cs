// The parameters a typology lists ("Nome=Valore;Nome=Valore"): setting the list also gives each value to the
// typology's variable of that name, where getParameter reads it.
using System.Globalization;

namespace selbeZa
{
    public partial class csiTipologia
    {
        public string Parametri { get { return getVarS("Parametri"); } set { setVar("Parametri", value); setParametri(this, value); } }

        internal static void setParametri(csiObject o, string parametri)
        {
            foreach (string p in (parametri ?? "").Split(';'))
            {
                string[] nv = p.Split('=');
                if (nv.Length != 2 || nv[0].Equals("")) continue;
                double d;
                if (double.TryParse(nv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out d)) o.setVar(nv[0], d);
                else o.setVar(nv[0], nv[1]);
            }
        }
    }
}
