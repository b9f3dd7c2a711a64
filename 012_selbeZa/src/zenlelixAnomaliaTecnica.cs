/*
 * Defines a technical anomaly record that the component keeps as a child of type 473, linked
 * through the ElementoTecnico and Titolo fields. The static add helper builds a data row, applies
 * defaults, sets the title and description, and registers the object with the component, so a
 * caller gets a filled, added instance from one call. Each property reads and writes its value by
 * name through getVarS and setVar on the base object's row. getCheck returns the true result for
 * every mode.
 */
using EntityFrameworkManager;
using System.ComponentModel;

namespace selbeZa
{
    public class csiAnomaliaTecnica : csiObject
    {

        #region Constructors

        public csiAnomaliaTecnica(csiComponent component)
            : base(component, 0)
        {
        }

        public csiAnomaliaTecnica(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiAnomaliaTecnica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        #endregion

        #region Overrides

        public override string objectName() { return ("AnomaliaTecnica"); }
		public override string objectListName() { return ("Anomalie"); }
		public override int csiType() { return (476); } // obbligatorio concordare con la store procedure AnomaliaTecnica_insert
		public override int csiParent() { return (473); }
		public override string[] csiParentRelation() { return (new string[] { "ElementoTecnico", "Titolo" }); }
		public override int getIcon(int mode) { return (1190 /*csiImageList.csiIcons.i_varianti_corpi*/); }
		public override csiCheck getCheck(csiObject.checkMode mode) { return (csiCheck.getTrue()); }

        #endregion

        #region Methods

		/// <summary>
		/// Order matters here. createDataRow gives the object a row before setDefault and the
		/// property setters write into it. addNewObject runs last, so the component receives an
		/// object that is already filled.
		/// </summary>
		public static csiAnomaliaTecnica add(csiComponent component, string titolo, string descrizione)
		{
			csiAnomaliaTecnica obj = new csiAnomaliaTecnica(component);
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
