// A drawing style (type 258): how an element type is drawn in plan, schema, 3D and on the map.
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiStile : csiObject
    {
        /// <summary>
        /// The letter prefixes "A)" to "E)" make a sort by category name list the groups as
        /// General, Plan, Schema, 3D, Map. Every browsable property below takes one of these
        /// constants.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catPianta = "B) Pianta";
        const string catSchema = "C) Schema";
        const string cat3D = "D) 3D";
        const string catMappa = "E) Mappa";

        public csiStile(csiComponent component) : base(component, 0) { }

        public csiStile(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Stile"; }

        public override string objectListName() { return "Stili"; }

        /// <summary>
        /// The type id is the constant csiSchemaModel.csiStile, which is 258. Changing that
        /// constant also changes the type this style reports.
        /// </summary>
        public override int csiType() { return csiSchemaModel.csiStile; }

        /// <summary>
        /// This shared getter serves all five color properties. If the stored text is empty, it
        /// returns csiColor.foreground. Otherwise it builds a csiColor from the text. The color
        /// setters store value.ToString(), so a color round-trips only if csiColor's constructor
        /// accepts its own ToString() output.
        /// </summary>
        csiColor colore(string name)
        {
            string s = getVarS(name);
            return s.Equals("") ? csiColor.foreground : new csiColor(s);
        }

        /// <summary>
        /// Among these properties, only Nome, Elemento and Layer carry Json(true).
        /// </summary>
        [CategoryAttribute(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [CategoryAttribute(catGenerale), Description("Elemento a cui si applica lo stile"), Json(true)]
        public string Elemento { get { return getVarS("Elemento"); } set { setVar("Elemento", value); } }

        [CategoryAttribute(catGenerale), Json(true)]
        public string Layer { get { return getVarS("Layer"); } set { setVar("Layer", value); } }

        /// <summary>
        /// getTipoElemento reads only the exact values "Linea", "Traccia" and "Blocco". Any other
        /// text here makes it return an empty string.
        /// </summary>
        [CategoryAttribute(catPianta), Description("Linea, Traccia o Blocco")]
        public string VistaPianta { get { return getVarS("VistaPianta"); } set { setVar("VistaPianta", value); } }

        [CategoryAttribute(catPianta)]
        public csiColor ColoreLineaPianta { get { return colore("ColoreLineaPianta"); } set { setVar("ColoreLineaPianta", value.ToString()); } }

        [CategoryAttribute(catPianta)]
        public string BloccoPianta { get { return getVarS("BloccoPianta"); } set { setVar("BloccoPianta", value); } }

        [CategoryAttribute(catPianta)]
        public double ScalaBloccoPianta { get { return getVarD("ScalaBloccoPianta"); } set { setVar("ScalaBloccoPianta", value); } }

        [CategoryAttribute(catPianta)]
        public bool FrecciaPianta { get { return getVarB("FrecciaPianta"); } set { setVar("FrecciaPianta", value); } }

        [CategoryAttribute(catPianta)]
        public double ScalaFrecciaPianta { get { return getVarD("ScalaFrecciaPianta"); } set { setVar("ScalaFrecciaPianta", value); } }

        [CategoryAttribute(catSchema)]
        public csiColor ColoreLineaSchema { get { return colore("ColoreLineaSchema"); } set { setVar("ColoreLineaSchema", value.ToString()); } }

        [CategoryAttribute(catSchema)]
        public bool FrecciaSchema { get { return getVarB("FrecciaSchema"); } set { setVar("FrecciaSchema", value); } }

        [CategoryAttribute(catSchema)]
        public double ScalaFrecciaSchema { get { return getVarD("ScalaFrecciaSchema"); } set { setVar("ScalaFrecciaSchema", value); } }

        [CategoryAttribute(cat3D), Description("Forma3D o Blocco")]
        public string Vista3D { get { return getVarS("Vista3D"); } set { setVar("Vista3D", value); } }

        [CategoryAttribute(cat3D)]
        public csiColor Colore3D { get { return colore("Colore3D"); } set { setVar("Colore3D", value.ToString()); } }

        /// <summary>The 3D body (type "Forma3D" and its Lunghezza, Larghezza, Altezza in metres); null when none is set.</summary>
        [Browsable(false)]
        public csiForma3D Forma3D { get { return getVarS("Forma3D").Equals("") ? null : new csiForma3D(this); } }

        [CategoryAttribute(catMappa)]
        public string ImmagineMappa { get { return getVarS("ImmagineMappa"); } set { setVar("ImmagineMappa", value); } }

        [CategoryAttribute(catMappa)]
        public csiColor ColoreMappa { get { return colore("ColoreMappa"); } set { setVar("ColoreMappa", value.ToString()); } }

        [CategoryAttribute(catMappa)]
        public double DimMappa { get { return getVarD("DimMappa"); } set { setVar("DimMappa", value); } }

        /// <summary>
        /// setDefault gives empty strings to the texts, false to the arrows and 1 to the scales and
        /// DimMappa. It assigns none of the colors, and none of them reads back as a stored value
        /// until one is set. VistaPianta starts as "Linea", so getTipoElemento("pianta") returns
        /// "lineare" for a new style. VistaSchema is not assigned here.
        /// </summary>
        public override void setDefault()
        {
            Nome = "";
            Elemento = "";
            Layer = "";
            VistaPianta = "Linea";
            BloccoPianta = "";
            ScalaBloccoPianta = 1;
            FrecciaPianta = false;
            ScalaFrecciaPianta = 1;
            FrecciaSchema = false;
            ScalaFrecciaSchema = 1;
            Vista3D = "";
            ImmagineMappa = "";
            DimMappa = 1;
        }

        // The kind of element a style draws in a view ("pianta" or "schema"): a line, a filled area or a block.
        [System.ComponentModel.CategoryAttribute(catPianta)]
        public csiColor ColoreBordoPianta { get { return colore("ColoreBordoPianta"); } set { setVar("ColoreBordoPianta", value.ToString()); } }

        /// <summary>"lineare" for a Linea, "areale" for a Traccia, "puntuale" for a Blocco, from the view's VistaPianta/VistaSchema.</summary>
        public string getTipoElemento(string vista)
        {
            // Only the exact, case-sensitive text "schema" selects VistaSchema. Any other view
            // name, such as "Schema" or "pianta", reads VistaPianta. For example, a view of
            // "schema" with VistaSchema set to "Traccia" returns "areale".
            string v = getVarS(vista.Equals("schema") ? "VistaSchema" : "VistaPianta");
            if (v.Equals("Linea")) return "lineare";
            if (v.Equals("Traccia")) return "areale";
            if (v.Equals("Blocco")) return "puntuale";
            // An empty or unrecognized view value yields an empty string, not an error.
            return "";
        }
    }

    /// <summary>Type ids of the drainage-network schema objects.</summary>
    public static class csiSchemaModel
    {
        /// <summary>
        /// The first five ids are cast from the objectType enum. csiStile (258) and csiVertice
        /// (154) are literal numbers instead.
        /// </summary>
        public const int csiRDNodo = (int)objectType.tRDNodo;
        public const int csiRDTratto = (int)objectType.tRDTratto;
        public const int csiRDBacino = (int)objectType.tRDBacino;
        public const int csiRDRete = (int)objectType.tRDRete;
        public const int csiProfilo = (int)objectType.tProfilo;
        public const int csiStile = 258;
        public const int csiVertice = 154;
    }
}
