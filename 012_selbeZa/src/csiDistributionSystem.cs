/*
 * Distribution system table entry that adds nothing to csiSystem; its constructors forward, and
 * only the three-argument one calls the virtual init, when bInit is true.
 */
namespace selbeZa
{
	//Impianti da aggeggiare un computo csi
	public class csiDistributionSystem : csiSystem
	{
		public csiDistributionSystem(csiComponent component) : base(component, 0) { }

		public csiDistributionSystem(csiComponent component, int index) : base(component, index) { }

		public csiDistributionSystem(csiComponent component, int index, bool bInit) : base(component, index) { 
			if (bInit) init();
		}

        public override void init() {
            base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }
	}
}
