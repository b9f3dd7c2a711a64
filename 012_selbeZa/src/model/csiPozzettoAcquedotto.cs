// A manhole of the water-supply network, set on a pipe (Link, LinkPos): intake, feed, delivery or line manhole, with
// the flow it delivers.
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiPozzettoAcquedotto : csiProduct
    {
        public const int OT_POZZETTOACQUEDOTTO = 143;

        public static string[] _ListofFunzione = new string[] { "linea", "presa", "alimentazione", "erogazione" };

        public csiPozzettoAcquedotto(csiComponent component) : base(component, 0) { }
        public csiPozzettoAcquedotto(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "PozzettoAcquedotto"; }
        public override string objectListName() { return "Pozzetti"; }
        public override int csiType() { return OT_POZZETTOACQUEDOTTO; }

        [Description("Funzione del pozzetto (linea, presa, alimentazione, erogazione)"), Category("A) Generali")]
        public string Funzione { get { return getCheckString("Funzione", _ListofFunzione[0]); } set { setVar("Funzione", value); } }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata"), Description("Portata erogata dal pozzetto"), Category("B) Idraulica")]
        public double Q { get { return getVarD("Q"); } set { setVar("Q", value); } }

        /// <summary>Registers a new manhole at the point, named P1, P2 ...</summary>
        public static csiPozzettoAcquedotto add(csiComponent component, point3D p)
        {
            csiPozzettoAcquedotto o = new csiPozzettoAcquedotto(component);
            o.createDataRow();
            o.setDefault();
            o.Nome = component.getNextName(o.csiType(), "P");
            o.setX(p.x);
            o.setY(p.y);
            o.setVar("Z", p.z);
            component.addNewObject(o);
            return o;
        }
    }
}
