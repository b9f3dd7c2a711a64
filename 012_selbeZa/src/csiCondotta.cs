// A water-supply pipe (type 124): the object whose default (typology) the new-network wizard sets for the pipes to come.
namespace selbeZa
{
    public partial class csiCondotta : csiEMTrasporto
    {
        public csiCondotta(csiComponent component) : base(component, 0) { }
        public csiCondotta(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Condotta"; }
        public override string objectListName() { return "Condotte"; }
        public override int csiType() { return 124; }

        public static csiCondotta add(csiComponent component, string Nome, point3D[] coords)
        {
            return (csiCondotta)csiEMTrasporto.add(component, new csiCondotta(component), Nome, coords);
        }
    }
}
