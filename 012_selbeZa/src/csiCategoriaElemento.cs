/*
 * Describes an element category: a table entry of type 105, named "CategoriaElemento" and listed
 * as "Categorie Elemento", whose only own field is a Descrizione string kept in the variable
 * store.
 */
namespace selbeZa
{
    using System.ComponentModel;

	public class csiCategoriaElemento : csiObject
	{
		public csiCategoriaElemento(csiComponent component) : base(component, 0) { }

		public csiCategoriaElemento(csiComponent component, int index) : base(component, index) { }

		public override string objectName()
		{
			return "CategoriaElemento";
		}

		public override string objectListName()
		{
			return "Categorie Elemento";
		}

		public override int csiType()
		{
			return 105;
		}

		[Description("Descrizione")]
		public string Descrizione
		{
			get
			{
				return (getVarS("Descrizione"));
			}
			set
			{
				setVar("Descrizione", value);
			}
		}
	}
}
