// A transport network (sewer, road, ...) with its type and automatic length/slope options.
namespace selbeZa
{
    public partial class csiReteTrasporto : csiObject
    {
        public csiReteTrasporto(csiComponent component) : base(component, 0) { }

        public csiReteTrasporto(csiComponent component, int index) : base(component, index) { }
    }
}
