// A slab field in brick and concrete (latero-cemento), the type-556 slab field of masonry buildings.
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

        public override string objectName() { return "CampoSolaioLC"; }
        public override string objectListName() { return "Campi solaio in laterocemento"; }
    }
}
