// The thrust-block project: the single object the block checks of a model belong to.
namespace selbeZa
{
    public class csiProgettoBlocchiAncoraggio : csiObject
    {
        public csiProgettoBlocchiAncoraggio(csiComponent component) : base(component, 0) { }

        public csiProgettoBlocchiAncoraggio(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "ProgettoBlocchiAncoraggio"; }

        public override int csiType() { return 5061; }
    }
}
