/*
 * Declares a csiGroup subclass that keeps type 907 and the group names. Its bInit constructor
 * skips the base's flag and calls init itself, so init still runs once.
 */
namespace selbeZa
{
    public class csiSystem : csiGroup
    {
        public csiSystem(csiComponent component) : base(component, 0)
        {}
        public csiSystem(csiComponent component, int index) : base(component, index)
        {}
        public csiSystem(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
    }
}
