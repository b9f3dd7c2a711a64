// A slab field in brick and concrete (latero-cemento) of masonry buildings.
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

        /// <summary>
        /// Self-weight [kN/m²]: the unit weight of the slab (its typology's ps [kN/m³], ribs, blocks and topping together)
        /// over its thickness (the typology's height); the base's when the field has no typology of that form.
        /// </summary>
        public override double getPesoProprio()
        {
            csiTipologia t = getTipologia();
            if (t == null || t.Forma3D == null) return base.getPesoProprio();
            return t.getParameter("ps") * t.Forma3D.getAltezza(uSdM_L.m);
        }
    }
}
