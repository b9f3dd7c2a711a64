// A sewer collector and a manhole as the sewer network's component builds them by type and index.
namespace selbeZa
{
    public partial class csiCollettoreScarico
    {
        public csiCollettoreScarico(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CollettoreScarico"; }
    }

    /// <summary>A manhole (type 116) of a sewer network, at its X, Y with ground level Z.</summary>
    public partial class csiPozzetto : csiElement
    {
        public csiPozzetto(csiComponent component) : base(component, 0) { }

        public csiPozzetto(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Pozzetto"; }

        public override int csiType() { return 116; }

        /// <summary>Registers a new manhole at (x, y, z), named P1, P2 ...</summary>
        public static csiPozzetto add(csiComponent component, double x, double y, double z)
        {
            csiPozzetto p = new csiPozzetto(component);
            p.createDataRow();
            p.setDefault();
            p.Nome = component.getNextName(p.csiType(), "P");
            p.setVar("X", x);
            p.setVar("Y", y);
            p.setVar("Z", z);
            component.addNewObject(p);
            return p;
        }
    }
}
