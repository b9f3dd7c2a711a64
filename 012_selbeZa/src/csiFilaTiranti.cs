// A row of tie-backs of an embedded wall (type 3331): any row makes the wall an anchored one.
using System.ComponentModel;

namespace selbeZa
{
    public class csiFilaTiranti : csiObject
    {
        public csiFilaTiranti(csiComponent component) : base(component, 0) { }

        public csiFilaTiranti(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "FilaTiranti"; }

        public override int csiType() { return 3331; }

        [DisplayName("Numero tondini"), Description("Numero di tondini del tirante"), Category("A) Generale")]
        public int NumTondini
        {
            get { return getVarI("NumTondini"); }
            set { setVar("NumTondini", value); }
        }
    }
}
