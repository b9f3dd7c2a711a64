// A placed product: an element drawn from its typology.
namespace selbeZa
{
    public partial class csiProduct : csiElement
    {
        public csiProduct(csiComponent component) : base(component, 0) { }

        public csiProduct(csiComponent component, int index) : base(component, index) { }
    }
}
