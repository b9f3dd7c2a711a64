// Archive records of people and firms: registry entry (type 100), tender commissioner, client, worker, equipment, technical studio.
using System.ComponentModel;

namespace selbeZa
{
	public partial class csiAnagrafica : csiObject
	{
		/// <summary>
		/// The one-argument constructor passes index 0 to csiObject, and the two-argument one
		/// passes the index it is given; every class in this file repeats this pair.
		/// </summary>
		public csiAnagrafica(csiComponent component) : base(component, 0) { }
		public csiAnagrafica(csiComponent component, int index) : base(component, index) { }

		/// <summary>
		/// objectName and objectListName give the singular and plural names; csiAnagrafica is the
		/// only class in this file that overrides the plural.
		/// </summary>
		public override string objectName() { return "Anagrafica"; }
		public override string objectListName() { return "Anagrafiche"; }
		public override int csiType() { return 100; }

		/// <summary>
		/// Each property stores a string under a variable key equal to its own name, through
		/// getVarS and setVar. Description is the help text a property grid shows, and Category "A)
		/// Generale" puts all of them in one group.
		/// </summary>
		[Description("Nominativo"), Category("A) Generale")]
		public string Nominativo { get { return getVarS("Nominativo"); } set { setVar("Nominativo", value); } }
		[Description("Indirizzo"), Category("A) Generale")]
		public string Indirizzo { get { return getVarS("Indirizzo"); } set { setVar("Indirizzo", value); } }
		[Description("Comune"), Category("A) Generale")]
		public string Comune { get { return getVarS("Comune"); } set { setVar("Comune", value); } }
		[Description("Provincia"), Category("A) Generale")]
		public string Provincia { get { return getVarS("Provincia"); } set { setVar("Provincia", value); } }
		[Description("CAP"), Category("A) Generale")]
		public string CAP { get { return getVarS("CAP"); } set { setVar("CAP", value); } }

     // Registry fields the invoice export reads: VAT number and e-mail of a registry entry, a client's name, the
     // technical studio's holder.
		[Description("Partita IVA"), Category("A) Generale")]
		public string PIVA { get { return getVarS("PIVA"); } set { setVar("PIVA", value); } }
		[Description("Email"), Category("A) Generale")]
		public string Email { get { return getVarS("Email"); } set { setVar("Email", value); } }
	}

	/// <summary>
	/// Type 333 holds only a Nominativo variable; unlike csiAnagrafica, csiCliente and
	/// csiStudioTecnico, it is not declared partial.
	/// </summary>
	public class csiCommissarioGara : csiObject
	{
		public csiCommissarioGara(csiComponent component) : base(component, 0) { }
		public csiCommissarioGara(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "CommissarioGara"; }
		public override int csiType() { return 333; }

		[Description("Nominativo"), Category("A) Generale")]
		public string Nominativo { get { return getVarS("Nominativo"); } set { setVar("Nominativo", value); } }
	}

	public partial class csiCliente : csiObject
	{
		public csiCliente(csiComponent component) : base(component, 0) { }
		public csiCliente(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "Cliente"; }
		public override int csiType() { return 641; }

		/// <summary>
		/// Codice is kept apart from Nominativo, so a client has a code besides the name it
		/// carries.
		/// </summary>
		[Description("Codice"), Category("A) Generale")]
		public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }

		/// <summary>
		/// The link to the registry entry is the name text alone; nothing in this class checks that
		/// such an entry exists.
		/// </summary>
		[Description("Nominativo (voce dell'anagrafica)"), Category("A) Generale")]
		public string Nominativo { get { return getVarS("Nominativo"); } set { setVar("Nominativo", value); } }
	}

	/// <summary>
	/// Type 363 has the same single Nominativo property as the tender commissioner.
	/// </summary>
	public class csiAddetto : csiObject
	{
		public csiAddetto(csiComponent component) : base(component, 0) { }
		public csiAddetto(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "Addetto"; }
		public override int csiType() { return 363; }

		[Description("Nominativo"), Category("A) Generale")]
		public string Nominativo { get { return getVarS("Nominativo"); } set { setVar("Nominativo", value); } }
	}

	public class csiAttrezzatura : csiObject
	{
		public csiAttrezzatura(csiComponent component) : base(component, 0) { }
		public csiAttrezzatura(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "Attrezzatura"; }
		/// <summary>
		/// Unlike the other classes, its type id comes from selbeZaType.csiAttrezzatura cast to int
		/// rather than from a literal, and it declares no properties of its own.
		/// </summary>
		public override int csiType() { return (int)selbeZaType.csiAttrezzatura; }
	}

	public partial class csiStudioTecnico : csiObject
	{
		public csiStudioTecnico(csiComponent component) : base(component, 0) { }
		public csiStudioTecnico(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "StudioTecnico"; }

		/// <summary>
		/// CalcImportoCommesse is a free string, and no converter here limits it to a list of
		/// choices.
		/// </summary>
		[Description("Calcolo dell'importo delle commesse"), Category("A) Generale")]
		public string CalcImportoCommesse { get { return getVarS("CalcImportoCommesse"); } set { setVar("CalcImportoCommesse", value); } }

		/// <summary>
		/// csiType 3091 is declared between two properties, which does not affect the override.
		/// </summary>
		public override int csiType() { return 3091; }

		/// <summary>
		/// Intestatario refers to a registry entry by its name text, as csiCliente.Nominativo does.
		/// </summary>
		[Description("Intestatario (voce dell'anagrafica)"), Category("A) Generale")]
		public string Intestatario { get { return getVarS("Intestatario"); } set { setVar("Intestatario", value); } }
	}
}
