// A typology's price data (unit and cost) and whether the model uses it (set by csiComponent.UpdateUtilizzoTipologie).
namespace selbeZa
{
    public partial class csiTipologia
    {
        public bool Utilizzata { get { return getVarB("Utilizzata"); } }

        public string Udm { get { return getVarS("Udm"); } set { setVar("Udm", value); } }

        public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }
    }
}
