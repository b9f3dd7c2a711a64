// What the new-network wizards collect for a sewer (csiWizardDataFgnNet) and a channel network (csiWizardDataDefNet):
// name, type, default element and the rain law (legpio: its position in LegPio._ListofTipoLeggePioggia, then the
// coefficients of each kind: 1 monomial a,n; 2 two-branch a,n,a1,n1,to; 3 three-parameter a,b,m).
namespace selbeZa
{
    // A channel network's wizard edits its data in a property grid (frmWizardDefNet), which shows properties.
    public class csiWizardDataDefNet
    {
        [System.ComponentModel.Browsable(false)]
        public csiComponent component { get; set; }
        public string Nome { get; set; } = "";
        public string Tipo { get; set; } = "";
        [System.ComponentModel.Browsable(false)]
        public csiObject canale { get; set; }
        public int legpio { get; set; }
        public double legpio1_a { get; set; }
        public double legpio1_n { get; set; }
        public double legpio2_a { get; set; }
        public double legpio2_n { get; set; }
        public double legpio2_a1 { get; set; }
        public double legpio2_n1 { get; set; }
        public double legpio2_to { get; set; }

        public csiWizardDataDefNet(csiComponent component) { this.component = component; }
    }

    public class csiWizardDataFgnNet
    {
        public csiComponent component;
        public string Nome = "";
        public string Comune = "";
        public string Tipo = "";
        public string Ambito = "";
        public string Metodo = "";
        public bool bCalc;
        public bool bAmbienteSimulazione;
        public double Dotazione, Kp, Cp;
        public csiCollettoreScarico collettore;
        public int legpio;
        public double legpio1_a, legpio1_n;
        public double legpio2_a, legpio2_n, legpio2_a1, legpio2_n1, legpio2_to;
        public double legpio3_a, legpio3_b, legpio3_m;

        public csiWizardDataFgnNet(csiComponent component) { this.component = component; }
    }
}
