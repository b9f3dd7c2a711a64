// What the new-network wizard collects for a water-supply network (csiAcquedotto, type 5020): name, kind, setting
// and the pipes' head-loss formula (one of AcqNet._ListofFormulaEx).
namespace selbeZa
{
    public class csiWizardDataAcqNet
    {
        public csiComponent component;
        public string Nome = "";
        public string Tipo = "";
        public string Ambito = "";
        public string FormulaScabrezza = "";
        public bool bCalc;

        public csiWizardDataAcqNet(csiComponent component) { this.component = component; }
    }
}
