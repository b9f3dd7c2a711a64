// The model's material options (type 3147): the names of the concrete and steel base types its checks use.
namespace selbeZa
{
    public class csiOpzioniMateriali : csiObject
    {
        public csiOpzioniMateriali(csiComponent component) : base(component, 0) { }

        public csiOpzioniMateriali(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "OpzioniMateriali"; }

        public override int csiType() { return 3147; }

        public string Calcestruzzo { get { return getVarS("Calcestruzzo"); } set { setVar("Calcestruzzo", value); } }

        public string Acciaio { get { return getVarS("Acciaio"); } set { setVar("Acciaio", value); } }
    }
}
