// A soil layer of a survey (type 134): its thickness and soil, and the depths of its top and bottom from the ground, laid one under the other.
using System.ComponentModel;

namespace selbeZa
{
    public class csiStratoTerreno : csiObject
    {
        public csiStratoTerreno(csiComponent component) : base(component, 0) { }

        public csiStratoTerreno(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "StratoTerreno"; }

        public override int csiType() { return 134; }

        [Description("Sondaggio dello strato"), Category("A) Generale")]
        public string Sondaggio { get { return getVarS("Sondaggio"); } set { setVar("Sondaggio", value); } }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Spessore dello strato"), Category("B) Terreno")]
        public double Spessore { get { return getVarD("Spessore"); } set { setVar("Spessore", value); } }
        [DisplayName("Peso di volume"), Description("Peso di volume del terreno [t/m³]"), Category("B) Terreno")]
        public double gamma { get { return getVarD("gamma"); } set { setVar("gamma", value); } }
        [DisplayName("Coesione"), Description("Coesione [t/m²]"), Category("B) Terreno")]
        public double coesione { get { return getVarD("coesione"); } set { setVar("coesione", value); } }
        [DisplayName("Angolo di attrito"), Description("Angolo di attrito interno [°]"), Category("B) Terreno")]
        public double phi { get { return getVarD("phi"); } set { setVar("phi", value); } }
        [DisplayName("Attrito terreno-parete"), Description("Angolo di attrito tra terreno e parete [°]"), Category("B) Terreno")]
        public double delta { get { return getVarD("delta"); } set { setVar("delta", value); } }

        /// <summary>
        /// The layers of the same survey, in their order, take their depths from the thicknesses: each starts
        /// where the one above ends (QuotaInizio, QuotaFine in m from the ground).
        /// </summary>
        public void updateQuote()
        {
            double z = 0;
            foreach (csiObject o in component.getObjects(csiType(), "Sondaggio", getVarS("Sondaggio")))
            {
                o.setVar("QuotaInizio", z);
                z += o.getVarD("Spessore");
                o.setVar("QuotaFine", z);
            }
        }
    }
}
