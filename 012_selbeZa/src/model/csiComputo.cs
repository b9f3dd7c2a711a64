// The bill-of-quantities objects named by IComputable (criterion, item, measurement row). Their members come with the domain classes.
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiCriterioComputo : csiObject
    {
        public csiCriterioComputo(csiComponent component) : base(component, 0) { }

        public csiCriterioComputo(csiComponent component, int index) : base(component, index) { }

        // A bill-of-quantities criterion: the elements it measures, the price item (blank: the element's typology), a filter,
        // the quantity (a variable of the element or a number) and the category it goes into.
        public const int OT_CRITERIOCOMPUTO = 7127;

        public override string objectName() { return "CriterioComputo"; }
        public override int csiType() { return OT_CRITERIOCOMPUTO; }

        [Description("Elemento misurato"), Category("A) Generale")]
        public string Elemento { get { return getVarS("Elemento"); } set { setVar("Elemento", value); } }
        [Description("Voce dell'elenco prezzi (vuota: la tipologia dell'elemento)"), Category("A) Generale")]
        public string VocePrezzo { get { return getVarS("VocePrezzo"); } set { setVar("VocePrezzo", value); } }
        [Description("Filtro sugli elementi"), Category("A) Generale")]
        public string Filtro { get { return getVarS("Filtro"); } set { setVar("Filtro", value); } }
        [Description("Quantità: variabile dell'elemento o numero"), Category("A) Generale")]
        public string Quantita { get { return getVarS("Quantita"); } set { setVar("Quantita", value); } }
        [Description("Categoria del computo"), Category("A) Generale")]
        public string Categoria { get { return getVarS("Categoria"); } set { setVar("Categoria", value); } }

        /// <summary>
        /// Builds a criterion and registers it with the component. The data row is created first.
        /// setDefault runs before the five assignments, so the values passed in replace any
        /// defaults for these fields. The object is added to the component only after it is filled
        /// in, so it never appears there half set. The object returned is the same one that was
        /// registered.
        /// </summary>
        public static csiCriterioComputo add(csiComponent component, string Elemento, string VocePrezzo, string Filtro, string Quantita, string Categoria)
        {
            csiCriterioComputo obj = new csiCriterioComputo(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Elemento = Elemento;
            obj.VocePrezzo = VocePrezzo;
            obj.Filtro = Filtro;
            obj.Quantita = Quantita;
            obj.Categoria = Categoria;
            component.addNewObject(obj);
            return obj;
        }
    }

    public partial class csiVoceComputo : csiObject
    {
        public csiVoceComputo(csiComponent component) : base(component, 0) { }

        public csiVoceComputo(csiComponent component, int index) : base(component, index) { }

        // Bill-of-quantities rows as the spreadsheet export lists them: an item's number and quantity, the summary by
        // article (type 122) and the amount by chapter (type 189).
        [Description("Numero d'ordine"), Category("A) Generale")]
        public int Num { get { return getVarI("Num"); } set { setVar("Num", value); } }
        /// <summary>
        /// Read-only and never stored. Each read calls calcQta, which goes through all of this
        /// item's measurement rows again, so repeated reads repeat the lookup.
        /// </summary>
        public double Quantita { get { return calcQta(); } }

        // Bill of quantities: an item (article, unit, price) and its measurement rows; a row's quantity is the product of its factors.
        public const int OT_VOCECOMPUTO = 7101;

        public override string objectName() { return "VoceComputo"; }
        public override int csiType() { return OT_VOCECOMPUTO; }

        [Description("Articolo"), Category("A) Generale")]
        public string Articolo { get { return getVarS("Articolo"); } set { setVar("Articolo", value); } }
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Unità di misura"), Category("A) Generale")]
        public string UnMisura { get { return getVarS("UnMisura"); } set { setVar("UnMisura", value); } }
        [Description("Prezzo unitario"), Category("A) Generale")]
        public double Prezzo { get { return getVarD("Prezzo"); } set { setVar("Prezzo", value); } }
        /// <summary>
        /// Amount is the summed row quantity times the unit price, rounded to two decimals with
        /// Math.Round's default rounding. For example, rows worth 2.5 and 4 give 6.5, and 6.5 ×
        /// 12.34 = 80.21. An item with no rows gives 0.
        /// </summary>
        [Description("Importo"), Category("A) Generale")]
        public double Importo { get { return System.Math.Round(calcQta() * Prezzo, 2); } }

        /// <summary>The measurement rows of this item (rows linked to it).</summary>
        public csiObject[] getMisurazioni()
        {
            // Finds this item's rows by type OT_RIGOCOMPUTO, keeping only those whose "Link" value
            // equals this item's link name. Rows linked to another item, or to none, are left out.
            return component.getObjects(csiRigoComputo.OT_RIGOCOMPUTO, "Link", getLinkName());
        }

        /// <summary>
        /// Adds up getQta of every linked row and returns 0 when there are none. Each result is
        /// cast to csiRigoComputo, so this relies on the type filter in getMisurazioni returning
        /// only measurement rows.
        /// </summary>
        public double calcQta()
        {
            double q = 0;
            foreach (csiObject o in getMisurazioni()) q += ((csiRigoComputo)o).getQta();
            return q;
        }
    }

    public partial class csiRigoComputo : csiObject
    {
        public csiRigoComputo(csiComponent component) : base(component, 0) { }

        public csiRigoComputo(csiComponent component, int index) : base(component, index) { }

        public const int OT_RIGOCOMPUTO = 7102;

        public override string objectName() { return "RigoComputo"; }
        public override int csiType() { return OT_RIGOCOMPUTO; }

        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Parti uguali"), Category("A) Generale")]
        public double NPS { get { return getVarD("NPS"); } set { setVar("NPS", value); } }
        [Description("Lunghezza"), Category("A) Generale")]
        public double Lung { get { return getVarD("Lung"); } set { setVar("Lung", value); } }
        [Description("Larghezza"), Category("A) Generale")]
        public double Larg { get { return getVarD("Larg"); } set { setVar("Larg", value); } }
        [Description("Altezza/peso"), Category("A) Generale")]
        public double Alt { get { return getVarD("Alt"); } set { setVar("Alt", value); } }

        /// <summary>Product of the factors given (a blank factor, 0, counts as 1); 0 when none is given.</summary>
        public double getQta()
        {
            // q starts at 1 so that the non-zero factors can be multiplied into it. The flag any
            // tells a row with no factors apart from one whose product happens to be 1.
            double q = 1; bool any = false;
            // Each factor equal to 0 is skipped. For example, NPS 2, Lung 3, Larg 0 and Alt 0.5
            // give 2 × 3 × 0.5 = 3. A negative factor is multiplied like any other, so it makes
            // the row negative.
            foreach (double f in new[] { NPS, Lung, Larg, Alt })
                if (f != 0) { q *= f; any = true; }
            // With all four factors at 0, any stays false and the row counts 0 rather than the 1
            // left in q.
            return any ? q : 0;
        }
    }

    /// <summary>
    /// A summary line by article whose quantity and price are stored values, unlike csiVoceComputo,
    /// which derives its quantity from linked rows. Its type number is the literal 122; there is no
    /// named constant for it.
    /// </summary>
    public class csiVoceSommario : csiObject
    {
        public csiVoceSommario(csiComponent component) : base(component, 0) { }
        public csiVoceSommario(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "VoceSommario"; }
        public override int csiType() { return 122; }

        public int Num { get { return getVarI("Num"); } set { setVar("Num", value); } }
        public string Articolo { get { return getVarS("Articolo"); } set { setVar("Articolo", value); } }
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        public string UnMisura { get { return getVarS("UnMisura"); } set { setVar("UnMisura", value); } }
        public double Quantita { get { return getVarD("Quantita"); } set { setVar("Quantita", value); } }
        public double Prezzo { get { return getVarD("Prezzo"); } set { setVar("Prezzo", value); } }
        /// <summary>
        /// Derived from the stored Quantita and Prezzo and rounded to two decimals. For example, 3
        /// × 10.456 = 31.368 gives 31.37. Setting either value changes the amount read next.
        /// </summary>
        public double Importo { get { return System.Math.Round(Quantita * Prezzo, 2); } }
    }

    /// <summary>
    /// An amount per bill-of-quantities category with type number 189. Only a category name and its
    /// amount are kept; nothing links it to the items or rows here.
    /// </summary>
    public class csiVoceCategoriaComputo : csiObject
    {
        public csiVoceCategoriaComputo(csiComponent component) : base(component, 0) { }
        public csiVoceCategoriaComputo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "VoceCategoriaComputo"; }
        public override int csiType() { return 189; }

        public string Categoria { get { return getVarS("Categoria"); } set { setVar("Categoria", value); } }
        /// <summary>
        /// Stored as given, with no rounding and no calculation from items, so it stays at whatever
        /// value was last set.
        /// </summary>
        public double Importo { get { return getVarD("Importo"); } set { setVar("Importo", value); } }
    }
}
