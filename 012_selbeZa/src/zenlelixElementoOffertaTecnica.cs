/*
 * Describes a technical-offer element with a description, assignable points and a maximum score,
 * each stored by name in the object's data row. setDefault first runs the base defaults and then
 * copies from the object the component returns for this type (334), so a new element starts from
 * that object's values. The index constructor always calls init, and the three-argument one calls
 * it only when bInit is true. init has no body here.
 */
using EntityFrameworkManager;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiElementoOffertaTecnica : csiObject
	{

		#region Constructors

		public csiElementoOffertaTecnica(csiComponent component)
			: base(component, 0)
		{
		}

		public csiElementoOffertaTecnica(csiComponent component, int index)
			: base(component, index)
		{
			this.init();
        }

        public csiElementoOffertaTecnica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                this.init();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The base defaults run first, so anything the copyFrom step writes lands after them
        /// rather than the reverse.
        /// </summary>
        public override void setDefault()
		{
			base.setDefault();
			this.copyFrom(component.getObject(this.csiType()));
		}
		public override void init()
		{
		}

		public override string objectName() { return "ElementoOffertaTecnica"; }

		public override int csiType() { return 334; }  // obbligatorio concordare con la store procedure ElementoOffertaTecnica_insert

		public override int getIcon(int mode) { return 114; /*csiImageList.csiIcons.i_offertatecnica*/ }

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			csiElementoOffertaTecnica obj = (csiElementoOffertaTecnica)csiObj;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

        #endregion

        #region Properties

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}

		[Description("Punti attribuibili all'elemento")]
		[Category("A) Generale")]
		public double Punti
		{
			get { return (getVarD("Punti")); }
			set { setVar("Punti", value); }
		}

        /// <summary>
        /// Displayed with four decimal places through the library double converter.
        /// </summary>
        [Description("Punteggio max dell'elemento")]
		[Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double PunteggioMax
		{
			get { return (getVarD("PunteggioMax")); }
            set { setVar("PunteggioMax", value); }
        }
        #endregion
    }

}
