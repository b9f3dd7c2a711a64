// A slab field in brick and concrete (latero-cemento), type 556 beside the masonry buildings' slab fields (404).
namespace selbeZa
{
    public class csiCampoSolaioLC : csiCampoSolaio
    {
        public csiCampoSolaioLC(csiComponent component) : base(component) { }
        public csiCampoSolaioLC(csiComponent component, int index) : base(component, index) { init(); }
        public csiCampoSolaioLC(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override int csiType() { return 556; }
        public override string objectName() { return "CampoSolaioLC"; }
        public override string objectListName() { return "Campi solaio in laterocemento"; }
    }
}
