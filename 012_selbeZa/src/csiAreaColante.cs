// A drained area (type 530): an outline with its runoff coefficient and the channel it drains into.
namespace selbeZa
{
    public class csiAreaColante : csiElement
    {
        public csiAreaColante(csiComponent component) : base(component, 0) { }

        public csiAreaColante(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "AreaColante"; }

        public override int csiType() { return 530; }

        public double Phi { get { return getVarD("Phi"); } set { setVar("Phi", value); } }

        /// <summary>Link name of the element the area drains into.</summary>
        public string Recapito { get { return getVarS("Recapito"); } set { setVar("Recapito", value); } }

        /// <summary>Plan area of the outline (m²).</summary>
        public double Superficie { get { return csiRappresentazioneArea.getSuperficie(loadCoords(0), geometry.PREC); } }

        /// <summary>Registers a new area named Nome (unless an area already is) with the outline coords.</summary>
        public static csiAreaColante add(csiComponent component, string Nome, point3D[] coords)
        {
            csiAreaColante a = new csiAreaColante(component);
            a.createDataRow();
            a.setDefault();
            if (component.getObject(a.csiType(), "Nome", Nome) == null) a.Nome = Nome;
            a.saveCoords(0, coords);
            component.addNewObject(a);
            return a;
        }
    }
}
