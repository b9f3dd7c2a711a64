// The main objects of the water-supply (csiAcqNet, type 5020) and irrigation (csiIrrNet) network models.
namespace selbeZa
{
    public partial class csiAcquedotto : csiReteTrasporto
    {
        public csiAcquedotto(csiComponent component) : base(component) { }
        public csiAcquedotto(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Acquedotto"; }
        public override int csiType() { return 5020; }
        public override bool isSingle() { return true; }

        public override string[] getConfigurationElementsForModify()
        {
            return new string[] { "RPTratto", "PozzettoAcquedotto", "BloccoAncoraggio", "ProgettoReteAcquedotto" };
        }
    }

    public class csiReteIrrigua : csiReteTrasporto
    {
        public csiReteIrrigua(csiComponent component) : base(component) { }
        public csiReteIrrigua(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "ReteIrrigua"; }
        public override int csiType() { return csiDefine.OT_RETEIRRIGUA; }
        public override bool isSingle() { return true; }

        public override string[] getConfigurationElementsForModify()
        {
            return new string[] { "CondottaIrrigua", "PozzettoIrriguo", "ComizioIrriguo", "ProgettoReteIrrigua" };
        }
    }
}
