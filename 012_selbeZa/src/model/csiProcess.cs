// A process or activity with code, state and progress.
namespace selbeZa
{
    public partial class csiProcess : csiObject
    {
        public csiProcess(csiComponent component) : base(component, 0) { }

        public csiProcess(csiComponent component, int index) : base(component, index) { }
    }
}
