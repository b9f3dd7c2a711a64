// The settings of the manhole generation along a picked stretch (type 3175), edited before the sewer network places them.
namespace selbeZa
{
    public class csiGeneraPozzetti : csiObject
    {
        public csiGeneraPozzetti(csiComponent component) : base(component, 0) { }

        public csiGeneraPozzetti(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "GeneraPozzetti"; }

        public override int csiType() { return 3175; }

        public override bool isSingle() { return true; }
    }
}
