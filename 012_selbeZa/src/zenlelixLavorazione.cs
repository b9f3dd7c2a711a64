/*
 * Models jobs (csiCommessa), per-activity comparison rows, code/title items loaded from a text
 * file, and the comparers and parent/position helpers those items use. A job finds its activities,
 * objects of type 310 that the code casts to csiLavorazione, by matching their Link to its own
 * getLink(). From them it derives cost, head count, print filters and copies.
 * csiRaffrontoLavorazione.makeRaffronto pairs the activities of two links by Codice and stores one
 * comparison row per pair, which getChartData then plots. Some behaviour is switched by getExt():
 * "pos", "cantiere" and "studio" each change visible properties, commands and the Importo formula.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Design;
using Utility;
using Microsoft.Win32;

namespace selbeZa
{
	/// <summary>
	/// A job object whose getExt() value selects its variant. Most lookups run through component
	/// queries keyed by this job's link, and few values are cached on the object.
	/// </summary>
	public class csiCommessa : csiProcess, IBill
    {
		/// <summary>
		/// Set only by init, and only when getExt() is "studio". With studio, it gates the
		/// manual-pricing rules in getHideProperties and recalc.
		/// </summary>
		bool bStudio = false;
		csiStudioTecnico studio = null;
		/// <summary>
		/// Unlike the other two constructors, this one never calls init. An object built this way
		/// keeps bStudio false, studio null and no status list.
		/// </summary>
		public csiCommessa(csiComponent component) : base(component, 0)
        {
        }
        public csiCommessa(csiComponent component, int index) : base(component, index)
        {
			init();
        }
        /// <summary>
        /// bInit lets a caller skip init, with the same effect as the one-argument constructor.
        /// </summary>
        public csiCommessa(csiComponent component, int index, bool bInit) : base(component, index)
        {
			if (bInit)
				init();
		}

		public override void setDefault()
        {
			base.setDefault();
			// The Codice default comes from the component's name generator for this type and
			// field, with "C" passed as its last argument.
			Codice = component.getNextName(csiType(), "Codice", "C");
		}
        public override void init()
		{
			base.init();
			// These five strings are the only Stato values that recalc tests: "preventivo" and
			// "completato" force Avanzamento.
			_ListofStato = new string[] { "preventivo", "in corso", "completato", "sospeso", "annullato" };
			if (getExt().Equals("studio"))
			{
				bStudio = true;
				// The main object is cast to csiStudioTecnico only for "studio" jobs. Its
				// CalcImportoCommesse setting then drives getHideProperties and recalc.
				studio = (csiStudioTecnico)component.getMainObject();
			}
		}
        public override string objectName()
        {
            return "Commessa";
        }
        public override string objectListName()
        {
            return "Commesse";
        }
        public override int csiType()
        {
            return 646;
        }
		public override int getActivityType()
        {
			return 310;
		}
        /// <summary>
        /// Each branch opens a list picker and returns the chosen object's value. A pick counts
        /// only when it is non-null and has index above 0. On cancel, Comune keeps the current
        /// value, but Responsabile and Committente return an empty string.
        /// </summary>
        public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Comune"))
			{
				csiComune o = (csiComune)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 108, "", true);
				if (o != null && o.index > 0)
					return o.Nome;
				else
					return value;
			}
			else if (varname.Equals("Responsabile"))
			{
				csiAddetto o = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
				if (o != null && o.index>0)
					return o.Nominativo;
				else
					return "";
			}
			else if (varname.Equals("Committente"))
			{
				// Normal jobs store the client's Codice (type 641). "pos" and "cantiere" jobs
				// store a registry entry's Nominativo (type 100), so the Committente text differs
				// in kind between variants.
				if (getExt() != "pos" && getExt() != "cantiere")
				{
					csiCliente o = (csiCliente)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 641, "", true, null, false);
					if (o != null && o.index > 0)
						return o.Codice;
				}
				else
				{
					csiAnagrafica o = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 100, "", true, null, false);
					if (o != null && o.index > 0)
						return o.Nominativo;
				}
				return "";
			}

			return base.find(sender, varname, value);
		}
		/// <summary>
		/// Only "Costo" is computed, by summing activity costs through calcCosti. Any other
		/// variable passes through unchanged.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname == "Costo")
			{
				return calcCosti();
			}
			return value;
		}
		public override bool isSingle()
        {
            // A single-object job exists only for the "pos" variant.
            return getExt() == "pos" ;
        }
		public override string[] getHideProperties()
		{
			string ext = getExt();
			List<string> hidelist = new List<string>(base.getHideProperties());
			// Tipologia is hidden for every variant, on top of whatever the base class hides.
			hidelist.Add("Tipologia");

			if (ext.Equals("cantiere") || ext.Equals("pos"))
			{
				hidelist.AddRange(new string[] { "Codice", "Pagato", "Saldo", "Attività", "Addetti", "Stato","Avanzamento", "Ubicazione", "Indirizzo", "Note", "Guadagno" });
			}

			if (bStudio && studio != null)
			{
				// In manual mode recalc does not derive Importo, so the percentages that feed it
				// are hidden.
				if (studio.CalcImportoCommesse == "manuale")
					hidelist.AddRange(new string[] { "SpeseGenerali", "Utile" });
			}

			return hidelist.ToArray();
		}
		/// <summary>
		/// Builds print filters in three levels, each from the level above. Activities (310) are
		/// matched by this job's Link. Type 396 is matched by an OR of those activities' links.
		/// Type 162 is matched by an OR of the 396 objects' link names. A "pos" job adds no
		/// filters.
		/// </summary>
		public override void setPrintObjectOption(int mode, csiPrintDocument print)
		{
			//accesso a documenti, immagini e allegati
			if (getExt() != "pos")
			{
				print.addFilter(310, "Link='" + getLink() + "'");
				csiObject[] activitys = component.getObjects(310, "Link", getLink());
				string strLink = "";
				if (activitys != null && activitys.Length > 0)
				{
					foreach (csiObject o in activitys)
					{
						if (strLink != "")
							strLink += " OR ";
						// With two activities whose links are L1 and L2, strLink becomes
						// "Link='L1' OR Link='L2'". It is used both as the 396 print filter and as
						// the query that feeds the third level.
						strLink += "Link='" + o.getLink() + "'";
					}
					if (strLink != "")
						print.addFilter(396, strLink);
					string strLink2 = "";
					activitys = component.getObjects(396, strLink);
					if (activitys != null && activitys.Length > 0)
					{
						foreach (csiObject o in activitys)
						{
							if (strLink2 != "")
								strLink2 += " OR ";
							strLink2 += "Link2='" + o.getLinkName() + "'";
						}
						if (strLink2 != "")
							print.addFilter(162, strLink2);
					}
					else
						print.addFilter(162, "3>4");
				}
				else
				{
					print.addFilter(396, "3>4");
					print.addFilter(162, "3>4");
				}
					
			}
		}
		/// <summary>
		/// csiObj must be a csiCommessa, or the cast throws InvalidCastException. The general
		/// fields and Note are copied first. If the source job has activities, the user is asked
		/// before they are duplicated.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiCommessa commessa = (csiCommessa)csiObj;
			// A) Generale
			Comune = commessa.Comune;
			Indirizzo = commessa.Indirizzo;
			Committente = commessa.Committente;
			Responsabile = commessa.Responsabile;
			Importo = commessa.Importo;
			// Note
			Note = commessa.Note;

			csiObject[] activitys = component.getObjects(310, "Link", commessa.getLink());
			if (activitys != null && activitys.Length > 0)
			{
				if (csiActionCommand.ShowQueryYesNo(component, this, "Copiare anche le lavorazioni(" + activitys.Length + ")?"))
				{
					foreach(csiObject o in activitys)
					{
						csiLavorazione lav = o as csiLavorazione;
						// Each copy gets a fresh name from the type-310 name generator and keeps
						// the source's title, description, dates and cost. The copy's Link is then
						// pointed at this job, not at the source.
						csiLavorazione lavNew = csiLavorazione.add(component, component.getNextName(310, ""), lav.Titolo, lav.Descrizione, lav.DataInizio, lav.DataFine, lav.Costo);
						if (lavNew != null)
						{
							lavNew.Link = getLink();
						}
					}
				}
			}
		}
		/// <summary>
		/// Stato is checked on every call, whatever name changed. Importo is recomputed only when
		/// name is found in the list "Costo;SpeseGenerali;Utile". The method always returns true.
		/// </summary>
		public override bool recalc(string name)
		{
			if (Stato == "preventivo")
				Avanzamento = 0;
			else if (Stato == "completato")
				Avanzamento = 100.0;
			if (ExtStrings.existsString(name, "Costo;SpeseGenerali;Utile"))
			{
				// Importo = Costo × (1 + SpeseGenerali/100) × (1 + Utile/100). For example, Costo
				// 1000, SpeseGenerali 10 and Utile 20 give 1000 × 1.1 × 1.2 = 1320. Only "studio"
				// jobs not in manual mode and "cantiere" jobs are priced this way; other variants
				// keep Importo as entered.
				if (getExt() == "studio" && bStudio && studio != null && studio.CalcImportoCommesse != "manuale")
					setVarD("Importo", Costo * (1.0 + SpeseGenerali / 100.0) * (1.0 + Utile / 100.0));
				else if (getExt() == "cantiere")
					setVarD("Importo", Costo * (1.0 + SpeseGenerali / 100.0) * (1.0 + Utile / 100.0));
			}

			return true;
		}

		/// <summary>
		/// Asks the component for statistics on type-310 Costo and returns element 1 of the result,
		/// or 0 when there is no data.
		/// </summary>
		public double calcCosti()
		{
			double[] data = null;
			if (getExt() != "pos" && getExt() != "cantiere")
			{
				// Normal jobs restrict the statistic to activities linked to this job. "pos" and
				// "cantiere" use every type-310 object in the model.
				data = component.getStatisticData2(310, "Costo", "Link", getLink());
			}
            else
                data = component.getStatisticData2(310, "Costo");

            if (data != null) return data[1];
			else return 0;
		}
        #region Billable object interface
        /// <summary>
        /// A Codice of C12 gives the bill name "Commessa.C12".
        /// </summary>
        public string getBillName()
        {
			return objectName() + "." + Codice;
		}
		public string getVarDARE()
		{
			return "";
		}
		public string getVarAVERE()
		{
			return "";
		}
		/// <summary>
		/// Payment statistics come from type-314 Importo where AVERE equals this job's link name.
		/// Element 1 is returned, or 0 when the query yields null.
		/// </summary>
		public double calcPagamento()
		{
			double[] data = component.getStatisticData2(314, "Importo", "AVERE", getLinkName());
			if (!Object.Equals(data, null))
				return data[1];
			else
				return 0;
		}
		#endregion
		#region Variabili
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Comune"), Category("A) Generale"), Json(true)]
		public string Comune
		{
			get { return getVarS("Comune"); }
			set { setVar("Comune", value); }
		}
		[Description("Indirizzo"), Category("A) Generale"), Json(true)]
		public string Indirizzo
		{
			get { return getVarS("Indirizzo"); }
			set { setVar("Indirizzo", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Committente"), Category("A) Generale"), Json(true)]
		public string Committente
		{
			get { return getVarS("Committente"); }
			set { setVar("Committente", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Responsabile"), Category("A) Generale"), Json(true)]
		public string Responsabile
		{
			get { return getVarS("Responsabile"); }
			set { setVar("Responsabile", value); }
		}
		[Description("Ubicazione: Armadio/Scaffale"), Category("A) Generale"), Json(true)]
		public string Ubicazione
		{
			get { return getVarS("Ubicazione"); }
			set { setVar("Ubicazione", value); }
		}
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Description("Costo"), Category("A) Generale"), Json(true)]
		public double Costo
		{
			get { return getVarD("Costo"); }
			set { setVar("Costo", value); }
		}
		[DisplayName("Spese generali"), Description("Spese generali in %"), Category("A) Generale"), Json(true)]
		public double SpeseGenerali
		{
			get { return getVarD("SpeseGenerali"); }
			set { setVar("SpeseGenerali", value); }
		}
		[Description("Utile in %"), Category("A) Generale"), Json(true)]
		public double Utile
		{
			get { return getVarD("Utile"); }
			set { setVar("Utile", value); }
		}
		[Description("Importo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter)), Json(true)]
		public double Importo
		{
			get { return getVarD("Importo"); }
			set { setVar("Importo", value); }
		}
		[Description("Guadagno"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter)), Json(true)]
		public double Guadagno
		{
			// Each derived property here (Guadagno, Pagato, Saldo, Attività, Addetti) is
			// recomputed on every read and stored through setVarD/setVarI. The returned value is
			// the property's result, so the stored copy follows the latest read.
			get { return setVarD("Guadagno", Importo - Costo); }
		}
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Position(4, 4), Description("Descrizione"), Category("A) Generale"), Json(true)]
		public string Note
		{
			get { return getVarS("Note"); }
			set { setVar("Note", value); }
		}
		[Description("Pagato [euro]"), Category("P) Pagamenti"), TypeConverter(typeof(edsLibraryDoubleConverter)), Json(true)]
		public double Pagato
		{
			get { return setVarD("Pagato", calcPagamento()); }
		}
		[Description("Saldo [euro]"), Category("P) Pagamenti"), TypeConverter(typeof(edsLibraryDoubleConverter)), Json(true)]
		public double Saldo
		{
			// Saldo is Importo minus payments, so an overpayment shows as negative. With
			// Importo 1320, payments of 1500 give -180 and payments of 1140 give 180.
			get { return setVarD("Saldo", Importo - calcPagamento()); }
		}
		[Description("Numero di attività nella consulenza"), Category("R) Riepilogo"), Json(true)]
		public int Attività
		{
			get { return setVarI("Attività", getNumAttività()); }
		}
		public int getNumAttività()
        {
            // Counts type-310 rows whose Link equals this job's link, without loading the objects.
            int val = component.getDataCount(310, "Link", getLink());
            return val;
        }
		[Description("Numero di risorse umane coinvolte nella consulenza"), Category("R) Riepilogo"), Json(true)]
		public int Addetti
		{
			get { return setVarI("Addetti", getNumAddetti()); }
		}
		/// <summary>
		/// Sums each linked activity's own getNumAddetti. A person assigned to two activities is
		/// counted twice, and a job with no activities gives 0.
		/// </summary>
		public int getNumAddetti()
		{
			int addetti = 0;
			csiObject[] activitys = component.getObjects(310, "Link", getLink());
			if (activitys != null)
			{
				foreach (csiObject o in activitys)
					addetti += ((csiLavorazione)o).getNumAddetti();
			}
			return addetti;
		}
		#endregion
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			var commands = base.getCommands();
			csiActionCommand ac = null;
			// Only the inherited "Attività" command is adjusted: its tree view is disabled for
			// "pos" jobs.
			if (commands.TryGetValue("Attività", out ac))
				ac.bDataTreeView = getExt() != "pos";
			ac = new csiActionCommand(component, this);
			ac.cmd = (int)csiActionCommand.commandType.GO_VIEW;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = 14;
			ac.bCADView = true;
			ac.bDataListView = true;
			ac.bGISView = true;
			// Dictionary.Add throws if a command with the same title is already present, so titles
			// must stay unique across base and derived commands.
			commands.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			// The command id is the dictionary size plus one at the time of adding. Ids therefore
			// depend on how many commands exist before, and ExecuteAction must look them up again
			// through getCommands rather than assume fixed numbers.
			ac.cmd = commands.Count + 1;
			ac.bSend2obj = true;
			ac.ot_type = 359;
			ac.objID = 1;
			ac.icon = 1318;
			ac.title = "Cronoprogramma";
			ac.bDataListView = true;
			ac.bNoObjAction = true;
			ac.bListAction = true;
			ac.bDataEditView = true;
			ac.bDataTreeView = getExt() != "pos";
			commands.Add(ac.title, ac);

			// The man-day command exists only for "cantiere" jobs, matching the title check in
			// ExecuteAction.
			if (getExt().Equals("cantiere"))
			{
				ac = new csiActionCommand(component, this);
				ac.cmd = commands.Count + 1;
				ac.bSend2obj = true;
				ac.ot_type = 3185;
				ac.objID = 1;
				ac.title = "Calcolo uomini-giorno";
				ac.icon = 452;
				ac.bDataEditView = true;
				commands.Add(ac.title, ac);
			}
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is mapped back to a title by rebuilding the command list. This
			// works only while getCommands produces the same ids as when the menu was shown.
			string title = component.getCommandKey(getCommands(), action);
			if (title.Equals("Attività"))
			{
				if (getExt() != "pos")
					csiActivity._linkProcess = getLink();
				csiActionCommand ac = new csiActionCommand(component, this);
				if (getExt() != "pos")
					ac.cmd = (int)csiActionCommand.commandType.GO_VIEW_TREE;
				else
					ac.cmd = (int)csiActionCommand.commandType.GO_DATALIST2;
				ac.ot_type = 310;
				ac.title = "Attività";
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.icon = 85;
				component.switchCommand(ac);
				return true;
			}
			else if (title.Equals("Cronoprogramma"))
			{
				// The schedule object 359/1 is shared: its static ot_type and its Link are
				// overwritten with this job's activities before the view opens. If that object
				// does not exist, the action still reports itself handled.
				csiCronoprogramma.ot_type = 310;
				csiCronoprogramma cronoprogramma = (csiCronoprogramma)component.getObject(359, 1);
                if (cronoprogramma != null)
                {
					cronoprogramma.Link = getLink();
					csiActionCommand ac = new csiActionCommand(component, this);
					ac.cmd = (int)csiActionCommand.commandType.GO_VIEW;
					ac.ot_type = 359;
					ac.objID = 1;
					ac.title = "Cronoprogramma";
					component.switchCommand(ac);
				}
				return true;
			}
			else if (title.Contains("uomini"))
			{
				// The shared man-day object 3185/1, made when the model has none, is overwritten with
				// this job's description, overheads, margin and price.
				component.checkSingleObj(3185);
				csiCalcUominiGiorno calcolo = (csiCalcUominiGiorno)component.getObject(3185, 1);
				if (calcolo != null)
				{
					calcolo.Descrizione = Descrizione;
					calcolo.SpeseGenerali = SpeseGenerali;
					calcolo.Utile = Utile;
					calcolo.ImportoLordo = Importo;
					csiActionCommand ac = new csiActionCommand(component, this);
					ac.cmd = (int)csiActionCommand.commandType.GO_VIEW;
					ac.ot_type = 3185;
					ac.objID = 1;
					ac.title = "Calcolo uomini-giorno";
					component.switchCommand(ac);
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only the list view in mode 0 gets the job-specific column set; every other command
			// passes back unchanged.
			if (ac.cmd == (int)csiActionCommand.commandType.GO_DATALIST2)
			{
				if (ac.mode == 0)
				{
					ac.columns = "Data;Codice;Descrizione;Stato;Avanzamento;Importo;Costi;Guadagno";
				}
			}
			
			return ac;
		}

    }

	/// <summary>
	/// A read-only comparison row between two activities with the same Codice. Its values are
	/// written only by add, and makeRaffronto rebuilds the full set each time.
	/// </summary>
	public class csiRaffrontoLavorazione : csiObject
	{
		public csiRaffrontoLavorazione(csiComponent component) : base(component, 0)
		{
		}
		public csiRaffrontoLavorazione(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiRaffrontoLavorazione(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void init()
		{
			base.init();
		}
		public override string objectName()
		{
			return "RaffrontoLavorazione";
		}
		public override string objectListName()
		{
			return "RaffrontoLavorazioni";
		}
		public override int csiType()
		{
			return 644;
		}
		public override int getIcon(int mode)
		{
			return 1197;
		}
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		#region static method

		/// <summary>
		/// Fetches a blank type-644 object, creates its data row, applies defaults, writes both
		/// sides and their differences, and only then registers it. DiffCosto and DiffDurata are
		/// side 2 minus side 1. For example, costs 100 and 130 give DiffCosto 30.
		/// </summary>
		public static csiRaffrontoLavorazione add(csiComponent component, string codice, string titolo, double costo1, double durata1, DateTime start1, double costo2, double durata2, DateTime start2)
		{
			csiRaffrontoLavorazione lav = (csiRaffrontoLavorazione)component.getObject(644, 0);
			lav.createDataRow();
			lav.setDefault();
			lav.setVar("Codice", codice);
			lav.setVar("Titolo", titolo);
			lav.setVar("Costo1", costo1);
			lav.setVar("Costo2", costo2);
			lav.setVar("Durata1", durata1);
			lav.setVar("Durata2", durata2);
			lav.setVar("DataInizio1", start1);
			lav.setVar("DataInizio2", start2);
			lav.setVar("DiffCosto", costo2 - costo1);
			lav.setVar("DiffDurata", durata2 - durata1);
			// Ritardo is the whole-day part of start2 − start1. A second start ten days after the
			// first gives 10, and an earlier one gives a negative value.
			lav.setVar("Ritardo", (start2 - start1).Days);
			component.addNewObject(lav);
			return lav;
		}
		public override string[] getChartList()
		{
			return new string[] { "Costi", "Durate" };
		}
		/// <summary>
		/// Returns null when there are no rows. Mode 1 plots Costo1/Costo2 and mode 2 plots
		/// Durata1/Durata2, as two column series.
		/// </summary>
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiObject[] objs = component.getObjects(644);
			if (objs == null || objs.Length == 0)
				return null;
			csiChartData chartData = new csiChartData();
			csiSeriesDataChart serieEconomica = null;
			csiSeriesDataChart serieFisica = null;

			if (mode.mode == 1)
			{
				chartData.Title = "Differenza costi";
				serieEconomica = new csiSeriesDataChart("1", "Lavorazione", "Costo Progetto", csiChartType.Column);
				serieFisica = new csiSeriesDataChart("2", "Lavorazione", "Costo Cantiere", csiChartType.Column);
			}
			else if (mode.mode == 2)
			{
				chartData.Title = "Differenza durate";
				serieEconomica = new csiSeriesDataChart("1", "Lavorazione", "Durata Progetto", csiChartType.Column);
				serieFisica = new csiSeriesDataChart("2", "Lavorazione", "Durata Cantiere", csiChartType.Column);
			}

			// The x value is the 1-based position in the order getObjects returns, so with three
			// rows the points sit at 1, 2 and 3.
			for (int i = 1; i <= objs.Length; i++)
			{
				csiRaffrontoLavorazione lav = objs[i - 1] as csiRaffrontoLavorazione;
				if (mode.mode == 1)
				{
					serieEconomica.addPoint(i, lav.Costo1);
					serieFisica.addPoint(i, lav.Costo2);
				}
				else if (mode.mode == 2)
				{
					serieEconomica.addPoint(i, lav.Durata1);
					serieFisica.addPoint(i, lav.Durata2);
				}
			}
			chartData.addSeries(serieEconomica);
			chartData.addSeries(serieFisica);
			return chartData;
		}
		/// <summary>
		/// All existing comparison rows are cleared first. An activity under Link1 gets a row only
		/// if an activity with the same Codice exists under Link2, so unmatched activities on
		/// either side are dropped. If either link has no activities, the result is empty.
		/// </summary>
		public static void makeRaffronto(csiComponent component,string Link1, string Link2)
		{
			component.clearData(644);
			csiObject[] objs1 = component.getObjects(310, "Link", Link1, false);
			csiObject[] objs2 = component.getObjects(310, "Link", Link2, false);
			if (objs1 != null && objs2 != null)
			{
				foreach(csiObject obj in objs1)
				{
					csiLavorazione lav1 = obj as csiLavorazione;
					csiLavorazione lav2 = (csiLavorazione)component.getObject(310, "Link", Link2, "Codice", lav1.Codice);
					if(lav2 !=null)
						add(component,lav1.Codice, lav1.Titolo, lav1.Costo, lav1.Durata,lav1.DataInizio,lav2.Costo,lav2.Durata,lav2.DataInizio);
				}
			}
		}
		#endregion
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			// Falls back to a new dictionary when the base returns null, so the chart command can
			// always be added.
			if (Object.Equals(commands, null))
				commands = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = (int)csiActionCommand.commandType.GO_CHART;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Grafici";
			ac.icon = 250;
			ac.bDataListView = true;
			ac.bNoObjAction = true;
			ac.bListAction = true;
			commands.Add(ac.title, ac);
			return commands;
		}
		#region Variabili
		[Description("Codice"), Category("A) Generale"), Position(1,1)]
		public string Codice
		{
			get { return getVarS("Codice"); }
		}
		[Description("Titolo"), Category("A) Generale")]
		public string Titolo
		{
			get { return getVarS("Titolo"); }
		}
		[Description("Costo lavorazioni 1"), Category("A) Generale"),  TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Costo1
		{
			get { return getVarD("Costo1"); }
		}
		[Description("Costo lavorazioni 2"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Costo2
		{
			get { return getVarD("Costo2"); }
		}
		[Description("Durata lavorazioni 1"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Durata1
		{
			get { return getVarD("Durata1"); }
		}
		[Description("Durata lavorazioni 2"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Durata2
		{
			get { return getVarD("Durata2"); }
		}
		[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Data di inizio lavorazione 1"), Description("Data di inizio lavorazione 1"), Category("A) Generale")]
		public DateTime DataInizio1
		{
			get { return getVarDateTime("DataInizio1"); }
		}
		[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Data di inizio lavorazione 2"), Description("Data di inizio lavorazione 2"), Category("A) Generale")]
		public DateTime DataInizio2
		{
			get { return getVarDateTime("DataInizio2"); }
		}
		[Description("Differenza di costo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DiffCosto
		{
			get { return getVarD("DiffCosto"); }
		}
		[Description("Differenza di durata"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DiffDurata
		{
			get { return getVarD("DiffDurata"); }
		}
		[Description("Ritardo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Ritardo
		{
			get { return getVarD("Ritardo"); }
		}
		#endregion
	}

	/// <summary>
	/// A code/title item of type 356, created one at a time through add or in bulk from a
	/// '#'-separated text file.
	/// </summary>
	public class csiPd : csiCodeTaxonomyItem
    {
        public csiPd(csiComponent component) : base(component, 0)
        {
        }
        public csiPd(csiComponent component, int index) : base(component, index)
        {
			init();
        }
        public csiPd(csiComponent component, int index, bool bInit) : base(component, index)
        {
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Defaults come from the first object of this type
			// (component.getObject(csiType())), copying its Codice and Descrizione.
			copyFrom(component.getObject(csiType()));
		}
        public override void init()
		{
			base.init();
		}
        public override string objectName()
        {
            return "Pd";
        }
        public override string objectListName()
        {
            return "Pbs";
        }
        public override int csiType()
        {
			return 356;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        /// <summary>
        /// Only Codice and Descrizione are copied, and the source must be a csiPd or the cast
        /// throws.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
		{
			csiPd pos = (csiPd)csiObj;
			// A) Generale
			Codice = pos.Codice;
			Descrizione = pos.Descrizione;
		}
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        #region Command
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> va = new Dictionary<string, csiActionCommand>();
            return va;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            string title = component.getCommandKey(getCommands(), action);
            return false;
        }
        #endregion
        #region Method static
        /// <summary>
        /// The steps run in this order: create the data row, apply defaults (which copy another
        /// item's Codice and Descrizione), then overwrite them with the arguments. Pos takes the
        /// new object's ID before the object is registered.
        /// </summary>
        public static csiPd add(csiComponent component, string codice, string titolo, string descrizione)
		{
			csiPd pd = new csiPd(component);
			pd.createDataRow();
			pd.setDefault();
			pd.Codice = codice;
			pd.Titolo = titolo;
			pd.Descrizione = descrizione;
			pd.Pos = pd.ID;
			component.addNewObject(pd);
			return pd;
		}
		#endregion
		#region Import da txt
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			return "PBS|*.dat;*.txt";
		}
		/// <summary>
		/// The first line is treated as a header and skipped, and every existing type-356 object is
		/// cleared before reading. Reading stops at the first empty line or at end of file. Lines
		/// with fewer than two '#' fields are skipped.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			using StreamReader reader = new StreamReader(filename);
			string line = reader.ReadLine(); // legge l'intestazione
			line = reader.ReadLine();
			component.clearData(356);
			while (line != null)
			{
				if (line.Equals(""))
				{
					break;
				}
				string[] arrStr = line.Split('#');
				if (arrStr.Length < 2)
				{
					line = reader.ReadLine();
					continue;
				}
				string codice = "";
				string titolo = "";
				string descrizione = "";
				// A line "1.2 #Scavi" gives codice "1.2" after trimming and titolo "Scavi". The
				// title is not trimmed, fields after the second are ignored, and descrizione stays
				// empty.
				codice = arrStr[0];
				codice = codice.Trim();
				titolo = arrStr[1];
				csiPd cpt = csiPd.add(component, codice, titolo, descrizione);
				line = reader.ReadLine();
			}
			return true;
		}
		#endregion

		#region Variabili
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		#endregion
	}

	public class SortTaxonomyItem : IComparer<csiTaxonomyItem>
	{
		/// <summary>
		/// Orders items by ascending Pos, with equal Pos comparing as 0.
		/// </summary>
		public int Compare(csiTaxonomyItem p1,csiTaxonomyItem p2)
		{
			if (p1.Pos < p2.Pos)
				return -1;
			else if (p1.Pos > p2.Pos)
				return 1;
			else
				return 0;
		}
	}
	public class SortCodeTaxonomyItem : IComparer<csiCodeTaxonomyItem>
    {
		/// <summary>
		/// Compares dotted codes one segment at a time as integers, so "1.10" sorts after "1.9" (10
		/// &gt; 9). When one code is a prefix of the other, the shorter comes first: "1.2" precedes
		/// "1.2.1".
		/// </summary>
		public int Compare(csiCodeTaxonomyItem p1, csiCodeTaxonomyItem p2)
		{
			string[] arr1 = p1.Codice.Split('.');
			string[] arr2 = p2.Codice.Split('.');
			if (arr1.Length == 0 || arr2.Length == 0)
				return 0;
			int min = Math.Min(arr1.Length, arr2.Length);
			for (int i = 1; i <= min; i++)
			{
				// Every segment must parse as a 16-bit integer. Convert.ToInt16 throws
				// FormatException on text such as "1.a" and OverflowException above 32767.
				int val1 = Convert.ToInt16(arr1[i - 1]);
				int val2 = Convert.ToInt16(arr2[i - 1]);
				if (val1 > val2)
					return 1;
				else if (val1 < val2)
					return -1;
			}
			if (arr1.Length > arr2.Length)
				return 1;
			else if (arr1.Length < arr2.Length)
				return -1;
			else
				return 0;
		}
	}
	/// <summary>
	/// A tree item: children and siblings are found by querying a "parent" field holding "type;ID",
	/// while posParent orders siblings.
	/// </summary>
	public class csiTaxonomyItem : csiObject
	{
		public csiTaxonomyItem(csiComponent component) : base(component, 0)
		{
		}
		public csiTaxonomyItem(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiTaxonomyItem(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		public bool hasParent()
		{
			// posParent 0 or below means no parent.
			return posParent > 0;
		}
		[Browsable(false)]
		public int posParent
		{
			get { return getVarI("posParent"); }
			set { setVar("posParent", value); }
		}
		#region AG) Generale
		[Description("Titolo"), Category("A) Generale"), Position(2,2)]
		public string Titolo
		{
			get { return getVarS("Titolo"); }
			set { setVar("Titolo", value); }
		}
		#endregion
		public virtual int getLevel(string code)
        {
			return 0;
        }
		public csiObject[] getChildreen()
		{
			// The key is this type and ID joined by ';'. For example, type 356 with ID 7 queries
			// parent "356;7".
			return component.getObjects(csiType(), "parent", csiType().ToString() + ";" + ID.ToString());
		}
		public csiObject[] getBrothers()
		{
			// Uses the same "type;value" key as getChildreen, but built from this item's parent
			// value, so it returns the items that share its parent.
			return component.getObjects(csiType(), "parent", csiType().ToString() + ";" + parent);
		}
		public void move_first()
        {

        }
		public void move_down()
		{

		}
		public void move_up()
		{

		}
		public void move_last()
		{

        }
		/// <summary>
		/// Resets posParent to 1, then raises it past every sibling's value. With siblings at 1, 3
		/// and 2, it ends at 4, and with no siblings it stays 1.
		/// </summary>
		public void moveToLastBrother()
        {
			posParent = 1;
			csiObject[] brothers = getBrothers();
			if(!Object.Equals(brothers, null))
            {
				foreach(csiObject item in brothers)
                {
					int val = ((csiTaxonomyItem)item).posParent;
					if (posParent <= val)
						posParent = val + 1;
				}
			}
        }
	}
}
