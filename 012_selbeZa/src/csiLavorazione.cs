// Works records: an activity of a job (type 310) with its dates, cost and workers, the shared schedule (359), the man-day
// calculation of a site (3185), the job an activity view opens on, and the grouping flag of hierarchical codes.
using System;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
	/// <summary>
	/// Records for planning and costing works. An activity keeps its code, title, description,
	/// dates, cost and workers as named variables and derives its duration from the dates, and the
	/// static add builds, fills and registers one. The man-day calculation takes the site's amount,
	/// percentages and day cost as inputs and computes its read-only results in a chain. A static
	/// string holds the job the activity view opens on, and updateRaggruppamenti marks which items
	/// of a type are groupings by comparing their codes.
	/// </summary>
	public class csiLavorazione : csiObject
	{
		public csiLavorazione(csiComponent component) : base(component, 0) { }
		public csiLavorazione(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "Lavorazione"; }
		public override string objectListName() { return "Lavorazioni"; }
		public override int csiType() { return 310; }

		[Description("Codice"), Category("A) Generale")]
		public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }
		[Description("Titolo"), Category("A) Generale")]
		public string Titolo { get { return getVarS("Titolo"); } set { setVar("Titolo", value); } }
		[Description("Descrizione"), Category("A) Generale")]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
		[Description("Data di inizio"), Category("B) Tempi")]
		public DateTime DataInizio { get { return getVarDateTime("DataInizio"); } set { setVar("DataInizio", value); } }
		[Description("Data di fine"), Category("B) Tempi")]
		public DateTime DataFine { get { return getVarDateTime("DataFine"); } set { setVar("DataFine", value); } }
		/// <summary>
		/// Read-only. The end-before-start check compares full date and time, but the count uses
		/// dates only. So the same day gives 1, an end two days after the start gives 2 + 1 = 3,
		/// and an end earlier on the start's own day gives 0.
		/// </summary>
		[Description("Durata [giorni]: dall'inizio alla fine compresi"), Category("B) Tempi")]
		public double Durata { get { return DataFine < DataInizio ? 0 : (DataFine.Date - DataInizio.Date).TotalDays + 1; } }
		[Description("Costo [euro]"), Category("C) Costi")]
		public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }
		[Description("Numero di addetti"), Category("A) Generale")]
		public int Addetti { get { return getVarI("Addetti"); } set { setVar("Addetti", value); } }

		public int getNumAddetti() { return Addetti; }

		/// <summary>
		/// setDefault runs after the row is created and before the assignments, so the given values
		/// replace any defaults; the object is added to the component only once it is filled.
		/// </summary>
		public static csiLavorazione add(csiComponent component, string codice, string titolo, string descrizione, DateTime inizio, DateTime fine, double costo)
		{
			csiLavorazione l = new csiLavorazione(component);
			l.createDataRow();
			l.setDefault();
			l.Codice = codice;
			l.Titolo = titolo;
			l.Descrizione = descrizione;
			l.DataInizio = inizio;
			l.DataFine = fine;
			l.Costo = costo;
			component.addNewObject(l);
			return l;
		}
	}

	public class csiCronoprogramma : csiObject
	{
		/// <summary>
		/// Holds 310, the code that csiLavorazione.csiType returns, not this class's own code 359.
		/// </summary>
		public static int ot_type = 310;

		public csiCronoprogramma(csiComponent component) : base(component, 0) { }
		public csiCronoprogramma(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "Cronoprogramma"; }
		public override int csiType() { return 359; }
	}

	public class csiCalcUominiGiorno : csiObject
	{
		public csiCalcUominiGiorno(csiComponent component) : base(component, 0) { }
		public csiCalcUominiGiorno(csiComponent component, int index) : base(component, index) { }

		public override string objectName() { return "CalcUominiGiorno"; }
		public override int csiType() { return 3185; }

		[Description("Descrizione"), Category("A) Generale")]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
		[Description("Spese generali [%]"), Category("A) Generale")]
		public double SpeseGenerali { get { return getVarD("SpeseGenerali"); } set { setVar("SpeseGenerali", value); } }
		[Description("Utile d'impresa [%]"), Category("A) Generale")]
		public double Utile { get { return getVarD("Utile"); } set { setVar("Utile", value); } }
		[Description("Importo lordo [euro]"), Category("A) Generale")]
		public double ImportoLordo { get { return getVarD("ImportoLordo"); } set { setVar("ImportoLordo", value); } }
		[Description("Incidenza della manodopera sull'importo dei lavori [%]"), Category("B) Manodopera")]
		public double IncidenzaManodopera { get { return getVarD("IncidenzaManodopera"); } set { setVar("IncidenzaManodopera", value); } }
		[Description("Costo medio di un uomo-giorno [euro]"), Category("B) Manodopera")]
		public double CostoUomoGiorno { get { return getVarD("CostoUomoGiorno"); } set { setVar("CostoUomoGiorno", value); } }

		// The man-days of a site: the amount net of overheads and margin, ImportoLordo/(1+SG)/(1+U), its labour share, and
		// that share over the cost of a man-day.
		[Description("Importo al netto di spese generali e utile [euro]"), Category("C) Risultati")]
		public double ImportoNetto { get { return ImportoLordo / (1 + SpeseGenerali / 100) / (1 + Utile / 100); } }
		/// <summary>
		/// Percentages are entered as whole numbers. For example, ImportoLordo 115500 with
		/// SpeseGenerali 10 and Utile 5 gives 115500/1.1/1.05 = 100000 net, and IncidenzaManodopera
		/// 40 turns that into 40000 of labour.
		/// </summary>
		[Description("Costo della manodopera [euro]"), Category("C) Risultati")]
		public double CostoManodopera { get { return ImportoNetto * IncidenzaManodopera / 100; } }
		/// <summary>
		/// Continuing the example, CostoUomoGiorno 200 gives 40000/200 = 200 man-days; a day cost
		/// of zero or less returns 0 instead of dividing.
		/// </summary>
		[Description("Entità del cantiere [uomini-giorno]"), Category("C) Risultati")]
		public double UominiGiorno { get { return CostoUomoGiorno > 0 ? CostoManodopera / CostoUomoGiorno : 0; } }
	}

	/// <summary>
	/// A process-wide static shared by every component; it starts empty and keeps its last value
	/// until something sets it again.
	/// </summary>
	public static class csiActivity
	{
		// The job whose activities the activity view shows.
		public static string _linkProcess = "";
	}

	public static class csiWp
	{
		/// <summary>An item of the type is a grouping when another item's code goes on below it ("01" over "01.02").</summary>
		public static void updateRaggruppamenti(csiComponent component, int ot_type)
		{
			// Codes are read through getVarS rather than a typed property, so any type whose items
			// carry Codice and Raggruppamento variables works. Each item is checked against all
			// codes, and every flag is rewritten, which clears flags that no longer hold.
			csiObject[] objs = component.getObjects(ot_type);
			string[] codes = objs.Select(o => o.getVarS("Codice")).ToArray();
			foreach (csiObject o in objs)
			{
				string c = o.getVarS("Codice");
				// The dot appended after the code keeps "01" from counting "010" as a child, and
				// the empty-code check keeps an item with no code from matching codes that start
				// with a dot. With "01", "01.02", "01.02.03" and "02", only "01" and "01.02"
				// become groupings.
				o.setVar("Raggruppamento", c != "" && codes.Any(x => x.StartsWith(c + ".")));
			}
		}
	}
}
