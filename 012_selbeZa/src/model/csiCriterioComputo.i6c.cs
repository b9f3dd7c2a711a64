// A bill-of-quantities criterion: the elements it measures, the price item (blank: the element's typology), a filter,
// the quantity (a variable of the element or a number) and the category it goes into.
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiCriterioComputo
    {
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
}
