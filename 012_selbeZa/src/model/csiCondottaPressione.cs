// A pressure pipe between an origin and an outlet.
namespace selbeZa
{
    public partial class csiCondottaPressione : csiElement
    {
        public csiCondottaPressione(csiComponent component) : base(component, 0) { }

        public csiCondottaPressione(csiComponent component, int index) : base(component, index) { }
    }
}
