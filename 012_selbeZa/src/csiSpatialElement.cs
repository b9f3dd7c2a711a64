/*
 * Declares a csiElement subclass that adds no behavior; its bInit constructor runs init itself
 * when bInit is true, since the base is called without the flag.
 */
namespace selbeZa
{
    public class csiSpatialElement : csiElement
    {
        public csiSpatialElement(csiComponent component) : base(component, 0)
        {}
        public csiSpatialElement(csiComponent component, int index) : base(component, index)
        {}
        public csiSpatialElement(csiComponent component, int index, bool bInit) : base(component, index)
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
