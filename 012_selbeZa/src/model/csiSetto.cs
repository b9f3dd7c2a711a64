// A wall panel of a masonry building.
namespace selbeZa
{
    public partial class csiSetto : csiElement
    {
        public csiSetto(csiComponent component) : base(component, 0) { }

        public csiSetto(csiComponent component, int index) : base(component, index) { }
    }
}
