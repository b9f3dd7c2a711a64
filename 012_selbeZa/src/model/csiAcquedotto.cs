// The main objects of the water-supply (csiAcqNet, type 5020) and irrigation (csiIrrNet) network models.

namespace selbeZa
{
    public partial class csiAcquedotto : csiReteTrasporto
    {
        public csiAcquedotto(csiComponent component) : base(component) { }
        public csiAcquedotto(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Acquedotto"; }
        public override int csiType() { return 5020; }
        public override bool isSingle() { return true; }

        /// <summary>
        /// Each call returns a new array of the same four element names, so a caller that changes
        /// the array affects no later call.
        /// </summary>
        public override string[] getConfigurationElementsForModify()
        {
            return new string[] { "RPTratto", "PozzettoAcquedotto", "BloccoAncoraggio", "ProgettoReteAcquedotto" };
        }

        // The water-supply network's wizard data: the wizard shows the network's name, kind, setting and head-loss formula
        // and writes them back; the formula also becomes the EPANET network's (H-W, D-W or C-M) when it is one of those.
        public string Ambito { get { return getVarS("Ambito"); } set { setVar("Ambito", value); } }

        public string FormulaScabrezza { get { return getVarS("FormulaScabrezza"); } set { setVar("FormulaScabrezza", value); } }

        /// <summary>
        /// Only the four values are copied in, and bCalc stays false. When the component has
        /// exactly one sub-component and it is not null, that sub-component's initWizardData gets
        /// the same object to fill further. With no sub-components or several, the data carries
        /// just these four values.
        /// </summary>
        public override object getWizardData()
        {
            csiWizardDataAcqNet data = new csiWizardDataAcqNet(component);
            data.Nome = Nome;
            data.Tipo = Tipo;
            data.Ambito = Ambito;
            data.FormulaScabrezza = FormulaScabrezza;
            if (component.subComponents.Count == 1 && component.subComponents[0] != null)
                component.subComponents[0].initWizardData(data);
            return data;
        }

        public override void setWizardData(object data)
        {
            csiWizardDataAcqNet d = (csiWizardDataAcqNet)data;
            Nome = d.Nome;
            Tipo = d.Tipo;
            Ambito = d.Ambito;
            FormulaScabrezza = d.FormulaScabrezza;
            // The network record is looked up as type 5075 with 1 as the second argument. The
            // as-cast leaves rete null when nothing comes back or the object is of another type.
            csiRPRete rete = component.getObject(5075, 1) as csiRPRete;
            string f = d.FormulaScabrezza.ToUpper();
            // Only the first letter counts, after upper-casing. For example "hazen-williams" gives
            // "H-W", "Darcy" gives "D-W" and "Chezy-Manning" gives "C-M"; any other first letter,
            // or an empty formula, gives "".
            string epanet = f.StartsWith("H") ? "H-W" : f.StartsWith("D") ? "D-W" : f.StartsWith("C") ? "C-M" : "";
            // Without a network record or a recognised letter, FormulaResistenza keeps its old
            // value, even though FormulaScabrezza was already stored above.
            if (rete != null && epanet != "") rete.FormulaResistenza = epanet;
        }
    }

    public class csiReteIrrigua : csiReteTrasporto
    {
        public csiReteIrrigua(csiComponent component) : base(component) { }
        public csiReteIrrigua(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "ReteIrrigua"; }
        public override int csiType() { return csiDefine.OT_RETEIRRIGUA; }
        public override bool isSingle() { return true; }

        public override string[] getConfigurationElementsForModify()
        {
            return new string[] { "CondottaIrrigua", "PozzettoIrriguo", "ComizioIrriguo", "ProgettoReteIrrigua" };
        }
    }
}
