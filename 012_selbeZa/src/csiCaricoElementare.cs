// An elementary load (type 199): one layer of a load analysis, in kN/m², linked to the element and load group it belongs to ("link|G2").
using System.ComponentModel;

namespace selbeZa
{
    public class csiCaricoElementare : csiObject
    {
        const string catGenerale = "A) Generale";

        /// <summary>The link new elementary loads take (set by the element whose load list is being edited).</summary>
        public static string LinkDefault = "";

        public csiCaricoElementare(csiComponent component) : base(component, 0) { }
        public csiCaricoElementare(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
            Link = LinkDefault;
        }
        public override string objectName() { return "CaricoElementare"; }
        public override string objectListName() { return "Carichi elementari"; }
        public override int csiType() { return (int)c._ot_CaricoElementare; }
        public override string getName() { return Descrizione; }

        public static csiCaricoElementare add(csiComponent component, string Descrizione, double Valore, string Link)
        {
            csiCaricoElementare obj = (csiCaricoElementare)component.getObject(199, 0);
            obj.createDataRow();
            obj.setDefault();
            obj.Descrizione = Descrizione;
            obj.Valore = Valore;
            obj.Link = Link;
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>The total of the elementary loads with that link (kN/m²).</summary>
        public static double calc(csiComponent component, string link)
        {
            return component.getStatisticData2(199, "Valore", "Link", link)[1];
        }

        [Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Category(catGenerale), DisplayName("Carico"), Description("Carico [kN/mq]")]
        public double Valore { get { return getVarD("Valore"); } set { setVar("Valore", value); } }
        [Browsable(false)]
        public string Link { get { return getVarS("Link"); } set { setVar("Link", value); } }
    }
}
