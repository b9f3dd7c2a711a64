/*
 * Models one bidder in a tender: registry name, status, economic offer, proposed duration and four
 * scores. init refreshes the Nominativo registry and caches the tender object (type 331, index 1)
 * in the gara field. getHideProperties and recalc read that cached reference, while getRibasso
 * fetches the tender again on every call. The single list command toggles Stato between Valido and
 * Escluso, find lets the user pick the name from the registry list, and the nested
 * objStringConverter limits Stato to the values in _ListofStati.
 */
using EntityFrameworkManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiPartecipanteGara : csiObject
	{

		#region Variables

		private const string catPartecipante = "A) Partecipante";
		private const string catOffertaEconomica = "B) Offerta economica";
		private const string catOffertaTecnica = "C) Offerta tecnica";
		private const string catPunteggi = "P) Punteggi";

		/// <summary>
		/// Set only by init, so it stays null for objects built with the one-argument constructor
		/// or with bInit false. Every use of this field checks for null first.
		/// </summary>
		private csiGara gara = null;
        #endregion

        #region Constructors

        public csiPartecipanteGara(csiComponent component)
			: base(component, 0)
		{
		}

		public csiPartecipanteGara(csiComponent component, int index)
			: base(component, index)
		{
			this.init();
        }

        public csiPartecipanteGara(csiComponent component, int index, bool bInit)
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
			// The first status, Valido, is assigned before copyFrom runs, so whatever the copy
			// writes comes after it.
			Stato = _ListofStati[0];
			this.copyFrom(component.getObject(this.csiType()));
		}
		public override void init()
		{
			// Runs on every init, which means from the index constructor and from the
			// three-argument one when bInit is true.
			component.updateAnagrafica("Nominativo", false);
			// The cast to csiGara gives null when the component returns nothing, and the code
			// checks for that null.
			gara = (csiGara)component.getObject(331, 1);
		}

		public override string objectName() { return "PartecipanteGara"; }

		public override int csiType() { return 332; }  // obbligatorio concordare con la store procedure PartecipanteGara_insert

		public override int getIcon(int mode) { return 1113; /*csiImageList.csiIcons.i_partecipante_gara*/ }

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiPartecipanteGara obj = (csiPartecipanteGara)csiObj;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Only Nominativo returns mode 1. Every other key, including one that no property uses,
		/// returns 0.
		/// </summary>
		public override int getArchivioMode(string key)
        {
            if (key.Equals("Nominativo"))
                return 1;
            else return 0;
        }

		/// <summary>
		/// When the cached tender's Criterio lacks the substring vantaggiosa, the duration field
		/// and all four score fields are hidden. With no cached tender, nothing is hidden. Contains
		/// is case-sensitive, so a criterion containing Vantaggiosa with a capital V still hides
		/// them.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> retVal = new List<string>();

			if ((gara != null) && (!gara.Criterio.Contains("vantaggiosa")))
			{
				retVal.Add("Durata");
				retVal.Add("PunteggioOffertaTecnica");
				retVal.Add("PunteggioOffertaTempo");
				retVal.Add("PunteggioOffertaEconomica");
				retVal.Add("PunteggioTotale");
			}

			return retVal.ToArray();
		}

		/// <summary>
		/// Returns true for every name. Any name other than OffertaEconomica leaves all data
		/// untouched.
		/// </summary>
		public override bool recalc(string name)
		{
			if (name.Equals("OffertaEconomica"))
			{
				// se cambio l'offerta economica l'aggiudicatario della gara torna non assegnato
				if (gara != null)
				{
					gara.setVar("Aggiudicatario", "(non assegnato)");
				}
			}
			return true;
		}

		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Nominativo"))
			{
				// A registry pick also copies the province into NominativoProvincia, which has no
				// setter. A cancelled pick returns the given value and so keeps the name. For
				// other fields the typed value is kept.
				csiAnagrafica ana = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
				if (!object.Equals(ana, null))
				{
					setVar("NominativoProvincia", ana.Provincia);
					return ana.Nominativo;
				}
				else
					return value;
			}
			else
				return value;
		}
		/// <summary>
		/// Builds a fresh dictionary on each call with one entry keyed by its title. cmd is Count +
		/// 1, so the toggle gets id 1, and ExecuteAction maps the action id back to this title
		/// through getCommandKey.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> retVal = new Dictionary<string, csiActionCommand>();
			csiActionCommand title = null;

			// Escludi/Includi
			title = new csiActionCommand(component, this);
			title.bSend2obj = true;
			title.cmd = retVal.Count + 1;
			title.title = "Escludi/Includi";
			title.bDataEditView = true;
			title.bDataListView = true;
			title.icon = 1218;
			retVal.Add(title.title, title);

			return retVal;
		}

		/// <summary>
		/// A status of Valido becomes Escluso and the reverse. Anomalo or Aggiudicatario is left
		/// unchanged, yet the call still returns true, so the action counts as handled. Any other
		/// key goes to the base implementation.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// cerco la chiave da usare
			string key = component.getCommandKey(getCommands(), action);

			if (key == "Escludi/Includi")
			{
				if (this.Stato == "Valido")
					this.Stato = "Escluso";
				else if (this.Stato == "Escluso")
					this.Stato = "Valido";
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Discount as a percentage of the tender amount. With ImportoGara 200000 and
		/// OffertaEconomica 150000, (200000 - 150000) / 200000 * 100 = 25. An offer above the
		/// amount gives a negative value. A missing tender or a zero amount gives 0 instead of
		/// dividing by zero. The local variable shadows the cached field, so the tender is looked
		/// up again here.
		/// </summary>
		public double getRibasso()
		{
			double retVal = 0;
			csiGara gara = (csiGara)component.getObject(331, 1);
			if (gara != null)
			{
				if (gara.ImportoGara != 0)
					retVal = ((gara.ImportoGara - this.OffertaEconomica) / gara.ImportoGara) * 100;
			}
			return retVal;
		}
        #endregion

        #region Properties

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Nominativo")]
		[Category("A) Partecipante")]
		public string Nominativo
		{
			get { return (getVarS("Nominativo")); }
			set { setVar("Nominativo", value); }
		}

		[Description("Provincia")]
		[Category("B) Posizione")]
        [Browsable(false)]
		public string NominativoProvincia
		{
			get { return (getVarS("NominativoProvincia")); }
		}


        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Note")]
		[Category("A) Partecipante")]
		public string Note
		{
			get { return (getVarS("Note")); }
			set { setVar("Note", value); }
		}

		/// <summary>
		/// Position matters here: index 0 (Valido) is the default both in setDefault and in Stato's
		/// getter, and the converter offers exactly these four strings.
		/// </summary>
		public static string[] _ListofStati = new string[] { /*0*/"Valido", /*1*/"Escluso", /*2*/"Anomalo", /*3*/"Aggiudicatario" };

		[Description("Stato")]
		[Category("A) Partecipante")]
		[TypeConverter(typeof(objStringConverter))]
		public string Stato
		{
			get { return (getCheckString("Stato", _ListofStati[0])); }
			set { setVar("Stato", value); }
		}

		[DisplayName("Offerta")]
		[Description("Offerta economica [euro]")]
		[Category("B) Offerta economica")]
		public double OffertaEconomica
		{
			get { return (getVarD("OffertaEconomica")); }
			set { setVar("OffertaEconomica", value); }
		}


		[Description("Ribasso [%]")]
		[Category("B) Offerta economica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double Ribasso
		{
			get { return (getVarD("Ribasso")); }
        }

        [DisplayName("Durata proposta")]
		[Description("Durata proposta [gg]")]
		[Category("C) Offerta tecnica")]
		public int Durata
		{
			get { return (getVarI("Durata")); }
			set { setVar("Durata", value); }
        }

        [DisplayName("Offerta tecnica")]
        [Description("Punteggio dell'offerta tecnica")]
        [Category("P) Punteggi")]
        [DecimalAttribute(3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PunteggioOffertaTecnica
        {
            get { return (getVarD("PunteggioOffertaTecnica")); }
            set { setVar("PunteggioOffertaTecnica", value); }
        }
        [DisplayName("Offerta tempo")]
        [Description("Punteggio dell'offerta tempo")]
        [Category("P) Punteggi")]
        [DecimalAttribute(3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PunteggioOffertaTempo
        {
            get { return (getVarD("PunteggioOffertaTempo")); }
            set { setVar("PunteggioOffertaTempo", value); }
        }
        [DisplayName("Offerta economica")]
        [Description("Punteggio dell'offerta economica")]
        [Category("P) Punteggi")]
        [DecimalAttribute(3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PunteggioOffertaEconomica
        {
            get { return (getVarD("PunteggioOffertaEconomica")); }
            set { setVar("PunteggioOffertaEconomica", value); }
        }
        [DisplayName("Totale")]
        [Description("Punteggio totale")]
        [Category("P) Punteggi")]
        [DecimalAttribute(3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PunteggioTotale
        {
            get { return (getVarD("PunteggioTotale")); }
            set { setVar("PunteggioTotale", value); }
        }

        #endregion

        #region Converters

        public class objStringConverter : StringConverter
        {

            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returns the status list only for the Stato property and null for any other property.
            /// Because both standard-values flags return true, the grid restricts Stato to these
            /// four entries.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Stato")
                    return new TypeConverter.StandardValuesCollection(csiPartecipanteGara._ListofStati);
                else
                    return null;
            }

        }

        #endregion
    }

}
