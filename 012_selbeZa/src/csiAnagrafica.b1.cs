// Registry fields the invoice export reads: VAT number and e-mail of a registry entry, a client's name, the
// technical studio's holder.
using System.ComponentModel;

namespace selbeZa
{
	public partial class csiAnagrafica
	{
		[Description("Partita IVA"), Category("A) Generale")]
		public string PIVA { get { return getVarS("PIVA"); } set { setVar("PIVA", value); } }
		[Description("Email"), Category("A) Generale")]
		public string Email { get { return getVarS("Email"); } set { setVar("Email", value); } }
	}

	public partial class csiCliente
	{
		[Description("Nominativo (voce dell'anagrafica)"), Category("A) Generale")]
		public string Nominativo { get { return getVarS("Nominativo"); } set { setVar("Nominativo", value); } }
	}

	public partial class csiStudioTecnico
	{
		public override int csiType() { return 3091; }

		[Description("Intestatario (voce dell'anagrafica)"), Category("A) Generale")]
		public string Intestatario { get { return getVarS("Intestatario"); } set { setVar("Intestatario", value); } }
	}
}
