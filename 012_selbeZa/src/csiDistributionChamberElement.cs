/*
 * Flow element that adds no behaviour: its constructors, init and setDefault only forward to
 * csiDistributionFlowElement.
 */
namespace selbeZa
{
    using selbeZa;
    using System.Drawing.Design;
	using System.Runtime.Serialization.Formatters;

	//Elementi per l'impianto di smaltimento rifiuti
	public class csiDistributionChamberElement : csiDistributionFlowElement
	{
		public csiDistributionChamberElement(csiComponent component) : base(component, 0) { }

		public csiDistributionChamberElement(csiComponent component, int index) : base(component, index) { }

		/// <summary>
		/// Only this constructor calls init, when bInit is true; init is virtual, so the most
		/// derived override runs.
		/// </summary>
		public csiDistributionChamberElement(csiComponent component, int index, bool bInit) : base(component, index) { 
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
