// A soil layer of a survey (type 134): its thickness, and the depths of its top and bottom from the ground, laid one under the other.
namespace selbeZa
{
    public class csiStratoTerreno : csiObject
    {
        public csiStratoTerreno(csiComponent component) : base(component, 0) { }

        public csiStratoTerreno(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "StratoTerreno"; }

        public override int csiType() { return 134; }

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
