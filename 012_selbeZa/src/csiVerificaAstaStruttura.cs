// The check record of a plane-frame member (type 3248), registered with the frame's objects.
namespace selbeZa
{
    public class csiVerificaAstaStruttura : csiObject
    {
        public csiVerificaAstaStruttura(csiComponent component) : base(component, 0) { }
        public csiVerificaAstaStruttura(csiComponent component, int index) : base(component, index) { init(); }

        public override string objectName() { return "VerificaAsta"; }
        public override string objectListName() { return "Verifiche aste"; }
        public override int csiType() { return 3248; }
    }
}
