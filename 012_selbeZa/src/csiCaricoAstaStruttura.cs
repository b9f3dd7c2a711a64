// A distributed load type of the plane frame (type 3247): Qy in kN/m along a member, named so that members can refer to it.
using System.ComponentModel;

namespace selbeZa
{
    public class csiCaricoAstaStruttura : csiObject
    {
        const string catGenerale = "A) Generale";

        public csiCaricoAstaStruttura(csiComponent component) : base(component, 0) { }
        public csiCaricoAstaStruttura(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName() { return "CaricoAsta"; }
        public override string objectListName() { return "Carichi sulle aste"; }
        public override int csiType() { return (int)eOT.NUL_CA; }
        public override string getName() { return Nome; }

        [Category(catGenerale), DisplayName("Nome")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Category(catGenerale), DisplayName("Qy"), Description("Carico distribuito verticale [kN/m]")]
        public double Qy { get { return getVarD("Qy"); } set { setVar("Qy", value); } }
    }
}
