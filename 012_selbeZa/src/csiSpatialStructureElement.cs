/*
 * Declares a csiSpatialElement subclass with no added behavior. The bInit constructor calls the
 * two-argument base constructor, which does not init, and then runs init once itself when bInit is
 * true.
 */
namespace selbeZa
{
    public class csiSpatialStructureElement : csiSpatialElement
    {
        public csiSpatialStructureElement(csiComponent component) : base(component, 0)
        {}
        public csiSpatialStructureElement(csiComponent component, int index) : base(component, index)
        {}
        public csiSpatialStructureElement(csiComponent component, int index, bool bInit) : base(component, index)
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
