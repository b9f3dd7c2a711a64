/*
 * Stores, for each element and bidder pair, one numeric value by name as ElementoTecnico,
 * Partecipante and Punteggio in the object's data row. setDefault runs the base defaults and then
 * copies from the component's object of type 379. The index constructor always runs init, the
 * three-argument one runs it only when bInit is true, and init has no body here. getCheck reports
 * success for every mode.
 */
using EntityFrameworkManager;
using System.ComponentModel;

namespace selbeZa
{
	/// <summary>
	/// Score a bidder gets on a technical element. It has no juror field, unlike
	/// csiPunteggioOffertaTecnica.
	/// </summary>
	public class csiPunteggioElementoOffertaTecnica : csiObject
	{

		#region Constructors

		public csiPunteggioElementoOffertaTecnica(csiComponent component)
			: base(component, 0)
		{
		}

		public csiPunteggioElementoOffertaTecnica(csiComponent component, int index)
			: base(component, index)
		{
			this.init();
        }

        public csiPunteggioElementoOffertaTecnica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                this.init();
        }
        #endregion

        #region Overrides

        public override void setDefault()
		{
			base.setDefault();
			this.copyFrom(component.getObject(this.csiType()));
		}
		public override void init()
		{
		}

		public override string objectName() { return "PunteggioElementoOffertaTecnica"; }

		public override int csiType() { return 379; }  // obbligatorio concordare con la store procedure PunteggioElementoOffertaTecnica_insert

		/// <summary>
		/// Same icon as csiPunteggioOffertaTecnica.
		/// </summary>
		public override int getIcon(int mode) { return 1117; }

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			csiPunteggioElementoOffertaTecnica obj = (csiPunteggioElementoOffertaTecnica)csiObj;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

        #endregion

        #region Properties

        [Description("Elemento Tecnico")]
		[Category("A) Generale")]
		public string ElementoTecnico
		{
			get { return (getVarS("ElementoTecnico")); }
			set { setVar("ElementoTecnico", value); }
		}

		[Description("Partecipante")]
		[Category("A) Generale")]
		public string Partecipante
		{
			get { return (getVarS("Partecipante")); }
			set { setVar("Partecipante", value); }
		}

		/// <summary>
		/// Set with setVar and carries no Range attribute, unlike the 0 to 1 Punteggio of
		/// csiPunteggioOffertaTecnica.
		/// </summary>
		[Description("Punteggio assegnato alla ditta")]
		[Category("A) Generale")]
		public double Punteggio
		{
			get { return (getVarD("Punteggio")); }
			set { setVar("Punteggio", value); }
        }
        #endregion
    }

}
