// Rain-gauge data: the station (5012), its annual maxima (5011), their statistics per duration (5018), the law h = a·t^n for a return period (5034) and event records (5041).
using System;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// A rain-gauge station identified by Nome. The other rain records in this file name their
    /// station in a Stazione field, and getStazione and the statistics select records by that name.
    /// </summary>
    public class csiStazionePioggia : csiObject
    {
        const string catGenerale = "A) Generale";

        public csiStazionePioggia(csiComponent component) : base(component, 0) { }

        public csiStazionePioggia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "StazionePioggia"; }

        public override int csiType() { return 5012; }

        [DescriptionAttribute("Nome"), CategoryAttribute(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [DescriptionAttribute("Quota [m s.l.m.]"), CategoryAttribute(catGenerale), Json(true)]
        public double quota { get { return getVarD("quota"); } set { setVar("quota", value); } }

        /// <summary>
        /// Clears the name and the elevation; add calls it right after creating the row and before
        /// setting Nome.
        /// </summary>
        public override void setDefault()
        {
            Nome = "";
            quota = 0;
        }

        /// <summary>
        /// Creates and registers a station; the name is not checked against existing stations.
        /// </summary>
        public static csiStazionePioggia add(csiComponent component, string nome)
        {
            csiStazionePioggia s = new csiStazionePioggia(component);
            s.createDataRow();
            s.setDefault();
            s.Nome = nome;
            component.addNewObject(s);
            return s;
        }

        /// <summary>The station's fit over its annual maxima (the records of type 5011 with its name).</summary>
        public static LegPio.Stazione getStazione(csiComponent component, string nome)
        {
            // A missing station is not an error: its elevation becomes 0, and the fit still uses
            // any annual maxima filed under that name.
            csiObject st = component.getObject(5012, "Nome", nome);
            LegPio.Stazione s = new LegPio.Stazione(nome, st == null ? 0 : st.getVarD("quota"));
            // Each 5011 record of the station adds one year with its nine depths, passed in the
            // order 1, 3, 6, 12, 24 h and then 15, 30, 45, 60 min; addAnno takes them by position.
            foreach (csiObject r in component.getObjects(5011, "Stazione", nome))
                s.addAnno(r.getVarI("anno"), r.getVarD("h1"), r.getVarD("h3"), r.getVarD("h6"), r.getVarD("h12"), r.getVarD("h24"),
                    r.getVarD("h15m"), r.getVarD("h30m"), r.getVarD("h45m"), r.getVarD("h60m"));
            return s;
        }
    }

    /// <summary>A year's maximum rain depths (mm) of a station for 1, 3, 6, 12, 24 hours and 15, 30, 45, 60 minutes.</summary>
    public class csiMassimiAnnualiPioggia : csiObject
    {
        public csiMassimiAnnualiPioggia(csiComponent component) : base(component, 0) { }

        public csiMassimiAnnualiPioggia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "MassimiAnnualiPioggia"; }

        public override int csiType() { return 5011; }

        public string Stazione { get { return getVarS("Stazione"); } set { setVar("Stazione", value); } }

        public int anno { get { return getVarI("anno"); } set { setVar("anno", value); } }

        /// <summary>
        /// A fresh record belongs to no station and to the current year, with all nine depths at
        /// 0.0; Stazione must be set before it counts in getStazione.
        /// </summary>
        public override void setDefault()
        {
            Stazione = "";
            anno = DateTime.Now.Year;
            foreach (string h in new[] { "h1", "h3", "h6", "h12", "h24", "h15m", "h30m", "h45m", "h60m" }) setVar(h, 0.0);
        }
    }

    /// <summary>Mean and coefficient of variation of a station's annual maxima for one duration (hours).</summary>
    public class csiStatisticaPioggia : csiObject
    {
        public csiStatisticaPioggia(csiComponent component) : base(component, 0) { }

        public csiStatisticaPioggia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "StatisticaPioggia"; }

        public override int csiType() { return 5018; }

        public string Stazione { get { return getVarS("Stazione"); } set { setVar("Stazione", value); } }

        public double Durata { get { return getVarD("Durata"); } set { setVar("Durata", value); } }

        /// <summary>
        /// These are parallel arrays: durate[i] hours reads column colonne[i], and 0.25, 0.5 and
        /// 0.75 stand for 15, 30 and 45 minutes. h60m is not listed, so Durata 1 reads h1.
        /// </summary>
        static readonly double[] durate = { 1, 3, 6, 12, 24, 0.25, 0.5, 0.75 };
        static readonly string[] colonne = { "h1", "h3", "h6", "h12", "h24", "h15m", "h30m", "h45m" };

        double[] valori()
        {
            // Array.IndexOf compares doubles exactly, so Durata must equal a listed value. For
            // example, 0.25 finds h15m, while 0.2 or 2 give -1 and an empty set.
            int c = Array.IndexOf(durate, Durata);
            if (c < 0) return new double[0];
            // Zero and negative depths are dropped, so years without a reading for that duration
            // do not pull the mean down; for example, depths 20, 0 and 30 keep only 20 and 30.
            return component.getObjects(5011, "Stazione", Stazione).Select(r => r.getVarD(colonne[c])).Where(v => v > 0).ToArray();
        }

        /// <summary>
        /// The mean of the kept depths, or 0 when none remain; with 20 and 30 it is 25.
        /// </summary>
        public double Media { get { double[] v = valori(); return v.Length == 0 ? 0 : v.Average(); } }

        public double CV
        {
            get
            {
                double[] v = valori();
                // Fewer than two values give 0, because the sample deviation below divides by the
                // count minus one.
                if (v.Length < 2) return 0;
                double m = v.Average();
                // Sample standard deviation over the mean. For 20 and 30, m = 25 and the squares
                // sum to 50; divided by 1 that is 50, the root is 7.07, and CV is 0.283. m is
                // positive because only positive depths remain.
                return Math.Sqrt(v.Sum(x => (x - m) * (x - m)) / (v.Length - 1)) / m;
            }
        }
    }

    /// <summary>The law h = a·t^n of a station for the return period T (years), fitted on its annual maxima.</summary>
    public class csiProbabilitaPioggia : csiObject
    {
        public csiProbabilitaPioggia(csiComponent component) : base(component, 0) { }

        public csiProbabilitaPioggia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "ProbabilitaPioggia"; }

        public override int csiType() { return 5034; }

        public string Stazione { get { return getVarS("Stazione"); } set { setVar("Stazione", value); } }

        public double T { get { return getVarD("T"); } set { setVar("T", value); } }

        /// <summary>
        /// Builds the station's fit from its annual maxima and calculates it for this one return
        /// period only, so index 0 of the results belongs to T.
        /// </summary>
        LegPio.Stazione fit()
        {
            LegPio.Stazione s = csiStazionePioggia.getStazione(component, Stazione);
            s.Calculate(new double[] { T });
            return s;
        }

        /// <summary>
        /// Every read refits the whole station, passes the first a to setVarD, and returns what
        /// that gives back.
        /// </summary>
        public double a { get { return setVarD("a", fit().a[0]); } }

        /// <summary>
        /// Works like a, with its own full fit, so reading both a and n runs the fit twice.
        /// </summary>
        public double n { get { return setVarD("n", fit().n[0]); } }
    }

    /// <summary>One reading of a rain event: time and depth (mm) at a station.</summary>
    public class csiDatoEventoPioggia : csiObject
    {
        public csiDatoEventoPioggia(csiComponent component) : base(component, 0) { }

        public csiDatoEventoPioggia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "DatoEventoPioggia"; }

        public override int csiType() { return 5041; }

        /// <summary>
        /// The station is referenced by name, as in the other rain records; nothing here checks
        /// that it exists.
        /// </summary>
        public string Stazione { get { return getVarS("Stazione"); } set { setVar("Stazione", value); } }

        public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }

        public double h { get { return getVarD("h"); } set { setVar("h", value); } }
    }
}
