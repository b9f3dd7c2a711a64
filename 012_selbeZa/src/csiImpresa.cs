// The building firm of an "impresa" model (type 382) and its holder in the registry.
using System.ComponentModel;

namespace selbeZa
{
	public class csiImpresa : csiObject
	{
		public csiImpresa(csiComponent component) : base(component, 0) { }
		public csiImpresa(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "Impresa"; }
		public override int csiType() { return 382; }

		[Description("Intestatario (voce dell'anagrafica)"), Category("A) Generale")]
		public string Intestatario { get { return getVarS("Intestatario"); } set { setVar("Intestatario", value); } }
	}
}
