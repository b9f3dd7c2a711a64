// A plant (system of elements) with its selection group and calculation.
namespace selbeZa
{
    public partial class csiImpianto : csiObject
    {
        public csiImpianto(csiComponent component) : base(component, 0) { }

        public csiImpianto(csiComponent component, int index) : base(component, index) { }
    }
}
