/*
 * Defines a maintenance control type stored as a child of type 473 and related through
 * ElementoTecnico and Titolo. It carries a title, a requirement type (Tipologia) and a
 * description. The static add helper creates the row, applies defaults, sets the title and
 * description, and hands the object to the component. Each property reads and writes its value by
 * name in the data row, and getCheck returns the true result for every mode.
 */
using EntityFrameworkManager;
using System.ComponentModel;

namespace selbeZa
{
	public class csiTipoControlloManutenzione : csiObject
	{

		#region Constructors

		public csiTipoControlloManutenzione(csiComponent component)
			: base(component, 0)
		{
		}

		public csiTipoControlloManutenzione(csiComponent component, int index)
			: base(component, index)
		{
		}

        public csiTipoControlloManutenzione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        #endregion

        #region Overrides

        public override string objectName() { return ("TipoControlloManutenzione"); }
		public override string objectListName() { return ("TipoControlli"); }
		public override int csiType() { return (487); } // obbligatorio concordare con la store procedure TipoControlloManutenzione_insert
		public override int csiParent() { return (473); }
		public override string[] csiParentRelation() { return (new string[] { "ElementoTecnico", "Titolo" }); }
		public override int getIcon(int mode) { return (1190 /*csiImageList.csiIcons.i_varianti_corpi*/); }
		public override csiCheck getCheck(csiObject.checkMode mode) { return (csiCheck.getTrue()); }

        #endregion

        #region Methods

		/// <summary>
		/// Tipologia is not set here, so a new control keeps whatever setDefault left in it. The
		/// row must exist before setDefault and the setters run, and addNewObject comes last.
		/// </summary>
		public static csiTipoControlloManutenzione add(csiComponent component, string titolo, string descrizione)
		{
			csiTipoControlloManutenzione obj = new csiTipoControlloManutenzione(component);
			obj.createDataRow();
			obj.setDefault();
			obj.Titolo = titolo;
			obj.Descrizione = descrizione;
			component.addNewObject(obj);
			return obj;
		}

        #endregion

        #region Properties

        [DisplayName("Elemento tecnico")]
		[Description("ElementoTecnico")]
		[Category("A) Generale")]
		public string ElementoTecnico
		{
			get { return getVarS("ElementoTecnico"); }
			set { setVar("ElementoTecnico", value); }
		}

		[Description("Titolo")]
		[Category("A) Generale")]
		public string Titolo
		{
			get { return getVarS("Titolo"); }
			set { setVar("Titolo", value); }
		}

		/// <summary>
		/// Free text, with no list of allowed values attached.
		/// </summary>
		[Description("Tipologia del requisito")]
		[Category("A) Generale")]
		public string Tipologia
		{
			get { return getVarS("Tipologia"); }
			set { setVar("Tipologia", value); }
		}

		[Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
        }
        #endregion
    }

}
