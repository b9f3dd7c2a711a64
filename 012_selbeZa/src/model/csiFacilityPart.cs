// A part of a facility (a floor, a level) that contains elements.
namespace selbeZa
{
    public partial class csiFacilityPart : csiObject
    {
        public csiFacilityPart(csiComponent component) : base(component, 0) { }

        public csiFacilityPart(csiComponent component, int index) : base(component, index) { }
    }
}
