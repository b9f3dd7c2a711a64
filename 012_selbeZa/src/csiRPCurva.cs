// A curve of the pressure network (x;y pairs).
namespace selbeZa
{
    public class csiRPCurva : csiCurveTab
    {
        public csiRPCurva(csiComponent component) : base(component, 0) { }

        public csiRPCurva(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "RPCurva"; }

        public override int csiType() { return 1112; }
    }
}
