// The bill-of-quantities objects named by IComputable (criterion, item, measurement row). Their members come with the domain classes.
namespace selbeZa
{
    public partial class csiCriterioComputo : csiObject
    {
        public csiCriterioComputo(csiComponent component) : base(component, 0) { }

        public csiCriterioComputo(csiComponent component, int index) : base(component, index) { }
    }

    public partial class csiVoceComputo : csiObject
    {
        public csiVoceComputo(csiComponent component) : base(component, 0) { }

        public csiVoceComputo(csiComponent component, int index) : base(component, index) { }
    }

    public partial class csiRigoComputo : csiObject
    {
        public csiRigoComputo(csiComponent component) : base(component, 0) { }

        public csiRigoComputo(csiComponent component, int index) : base(component, index) { }
    }
}
