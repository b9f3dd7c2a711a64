// A calculator of the Risorse tab: the single object of its type in the resources model, recalculated when the data
// editor changes an input or the command manager sends ONRECALC.
namespace selbeZa
{
    public abstract class csiCalcRisorsa : csiObject
    {
        protected csiCalcRisorsa(csiComponent component, int index) : base(component, index) { }

        public override bool isSingle()
        {
            return true;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == (int)CMD.ONRECALC)
            {
                recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
