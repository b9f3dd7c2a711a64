// A stand-alone calculation object.
namespace selbeZa
{
    public partial class csiCalcObject : csiObject
    {
        public csiCalcObject(csiComponent component) : base(component, 0) { }

        public csiCalcObject(csiComponent component, int index) : base(component, index) { }
    }
}
