// A pipe of the water-supply network (type 124) along a polyline.
namespace selbeZa
{
    public class csiCondotta : csiElement
    {
        public csiCondotta(csiComponent component) : base(component, 0) { }
        public csiCondotta(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Condotta"; }
        public override string objectListName() { return "Condotte"; }
        public override int csiType() { return 124; }

        /// <summary>Registers a new pipe named Nome (the next free "C" name when Nome is empty) along the points.</summary>
        public static csiCondotta add(csiComponent component, string Nome, point3D[] coords)
        {
            csiCondotta c = new csiCondotta(component);
            c.createDataRow();
            c.setDefault();
            c.Nome = Nome == "" ? component.getNextName(c.csiType(), "C") : Nome;
            c.saveCoords(csiDrawMode.WorldCAD, coords);
            component.addNewObject(c);
            return c;
        }
    }
}
