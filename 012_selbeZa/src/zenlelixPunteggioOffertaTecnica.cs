/*
 * Holds one juror's score for a technical element and bidder, either as a direct 0 to 1 value
 * (Punteggio) or as the pairwise-comparison sum (Punteggi). getHideProperties shows one of the
 * two, depending on the tender's Criterio. Two list commands ask the tender (type 331, index 1) to
 * build the score matrix, either plain or with random values. Scores can also be imported from and
 * exported to semicolon-separated text files in the order
 * Commissario;ElementoTecnico;Partecipante;Punteggio, with numbers converted through the
 * component's culture.
 */
using Entity;
using EntityFrameworkManager;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace selbeZa
{
	public class csiPunteggioOffertaTecnica : csiObject
	{

		#region Constructors

		public csiPunteggioOffertaTecnica(csiComponent component)
			: base(component, 0)
		{
		}

		public csiPunteggioOffertaTecnica(csiComponent component, int index)
			: base(component, index)
		{
			this.init();
		}

        public csiPunteggioOffertaTecnica(csiComponent component, int index, bool bInit)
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

		public override string objectName() { return "PunteggioOffertaTecnica"; }

		public override int csiType() { return 335; }  // obbligatorio concordare con la store procedure PunteggioOffertaTecnica_insert

		public override int getIcon(int mode) { return 1117; }

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			csiPunteggioOffertaTecnica obj = (csiPunteggioOffertaTecnica)csiObj;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// An exact Criterio of Offerta hides Punteggio and leaves the pairwise sum visible. Any
		/// other criterion hides Punteggi instead, and with no tender nothing is hidden.
		/// ExecuteAction uses Contains, but this check compares the whole string.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> retVal = new List<string>();

			csiGara gara = getGara();
			if (gara == null)
				return retVal.ToArray();

			if (gara.Criterio == "Offerta")
				retVal.Add("Punteggio");
			else
				retVal.Add("Punteggi");

			return retVal.ToArray();
		}

		/// <summary>
		/// Ids follow Count + 1, so Crea punteggi is 1 and Assegna punteggi random is 2. Both
		/// target this type through ot_type.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> retVal = new Dictionary<string, csiActionCommand>();
			csiActionCommand title = null;

			title = new csiActionCommand(component, this);
			title.bSend2obj = true;
			title.cmd = retVal.Count + 1;
			title.ot_type = this.csiType();
			title.title = "Crea punteggi";
			title.bDataEditView = true;
			title.bDataListView = true;
			title.bNoObjAction = true; // rende il comando disponibile anche se l'oggetto non è in uno stato ammissibile
			title.bListAction = true;
			title.icon = 1056;
			retVal.Add(title.title, title);

			title = new csiActionCommand(component, this);
			title.bSend2obj = true;
			title.cmd = retVal.Count + 1;
			title.ot_type = this.csiType();
			title.title = "Assegna punteggi random";
			title.bDataEditView = true;
			title.bDataListView = true;
			title.bNoObjAction = true; // rende il comando disponibile anche se l'oggetto non è in uno stato ammissibile
			title.bListAction = true;
			title.icon = 1056;
			retVal.Add(title.title, title);

			return retVal;
		}

		/// <summary>
		/// The flag passed to creaMatricePunteggi is false for Crea punteggi and true for the
		/// random command. Both return true even when the tender is missing or its Criterio lacks
		/// Offerta.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// cerco la chiave da usare
			string key = component.getCommandKey(getCommands(), action);

			if (key == "Crea punteggi")
			{
				csiGara gara = getGara();
				if (gara != null)
				{
					if (gara.Criterio.Contains("Offerta"))
						gara.creaMatricePunteggi(false);
				}
				return true;
			}
			else if (key == "Assegna punteggi random")
			{
				csiGara gara = getGara();
				if (gara != null)
				{
					if (gara.Criterio.Contains("Offerta"))
						gara.creaMatricePunteggi(true);
				}
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		private csiGara getGara()
		{
			return (csiGara)component.getObject(331, 1);
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public override string getFilterImportData(int mode) { return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt"; }

		/// <summary>
		/// Replaces every stored score of this type with the rows in the file. Returns false only
		/// when the file does not exist, and true otherwise, even if no row was accepted.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			if (!File.Exists(filename))
				return false;

			using StreamReader reader = new StreamReader(filename);

			string curr = reader.ReadLine();
			// The first line is the header that saveExternalData writes, and it is discarded. For
			// an empty or header-only file, curr is null, so the loop never runs, but the existing
			// scores are still cleared.
			curr = reader.ReadLine();

			int idx = 1;
			// Clearing happens before any row is parsed, so a file containing only bad rows leaves
			// the list empty.
			component.clearData(this.csiType());
			while (!object.Equals(curr, null))
			{
				string[] dati = curr.Split(';');
				// A row must split into exactly four fields. A row such as A;E1;P1;0.5;x, or a
				// blank line (one field), is skipped without error.
				if (!object.Equals(dati, null) && dati.Length == 4)
				{
					// Built through the two-argument constructor, which calls init. The row is
					// created before defaults and fields are written into it.
					csiPunteggioOffertaTecnica info = new csiPunteggioOffertaTecnica(component, 0);
					info.createDataRow();
					info.setDefault();

					info.Commissario = dati[0];
					info.ElementoTecnico = dati[1];
					info.Partecipante = dati[2];

					// forzo il punto per avere la stessa conversione su più macchine
					CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
					Thread.CurrentThread.CurrentCulture = component.csiCulture;
					// The value goes through the Punteggio setter, so it passes through
					// setVarRange just like a manual entry.
					info.Punteggio = Convert.ToDouble(dati[3]);
					Thread.CurrentThread.CurrentCulture = oldCulture;

					component.addNewObject(info);
				}

				curr = reader.ReadLine();
				idx++;
			}

			return true;
		}

		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

		public override string getFilterExportData(int mode) { return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt"; }

		/// <summary>
		/// Writes a header line, then one line for each stored object of this type in the order
		/// getObjects returns them. The score is formatted with the component's culture so
		/// loadExternalData can read it back. A null object array produces a file with only the
		/// header. Only Punteggio is exported; Punteggi and Nota are not written.
		/// </summary>
		public override bool saveExternalData(string filename, string filter)
		{
			StreamWriter stream = new StreamWriter(filename);
			stream.WriteLine("File Punteggi formato: Commissario;ElementoTecnico;Partecipante;Punteggio");

			csiObject[] objs = component.getObjects(this.csiType());
			if (!object.Equals(objs, null))
			{
				// The 1-based counter is shifted back by one to index the 0-based array.
				for (int i = 1; i <= objs.Length; i++)
				{
					csiPunteggioOffertaTecnica obj = (csiPunteggioOffertaTecnica)objs[i - 1];
					stream.WriteLine((obj.Commissario + ";" + obj.ElementoTecnico + ";" + obj.Partecipante + ";" + obj.Punteggio.ToString(component.csiCulture)));
				}
			}
			stream.Close();
			return true;
		}
        #endregion

        #region Properties

        [Description("Commissario")]
		[Category("A) Generale")]
		public string Commissario
		{
			get { return (getVarS("Commissario")); }
			set { setVar("Commissario", value); }
		}

		[Description("Elemento tecnico dell'offerta")]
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

        [DecimalAttribute(3)]
        [DisplayName("Punteggi a coppie")]
        [Description("Somma dei punteggi ottenuti con il metodo del confronto a coppie")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Punteggi
        {
            get { return (getVarD("Punteggi")); }
            set { setVar("Punteggi", value); }
        }

        /// <summary>
        /// Bounded to 0..1 by the Range attribute and written with setVarRange, both for manual
        /// entry and during import.
        /// </summary>
        [Range("[0;1]")]
        [DecimalAttribute(3)]
        [DisplayName("Punteggio discrezionale")]
		[Description("Punteggio compreso fra 0 e 1; inserito manualmente o interpolato")]
		[Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Punteggio
		{
			get { return (getVarD("Punteggio")); }
			set { setVarRange("Punteggio", value); }
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Nota")]
		[Category("A) Generale")]
		public string Nota
		{
			get { return (getVarS("Nota")); }
			set { setVar("Nota", value); }
		}
        #endregion

    }

}
