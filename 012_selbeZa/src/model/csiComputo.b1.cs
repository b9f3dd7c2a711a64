// Bill-of-quantities rows as the spreadsheet export lists them: an item's number and quantity, the summary by
// article (type 122) and the amount by chapter (type 189).
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiVoceComputo
    {
        [Description("Numero d'ordine"), Category("A) Generale")]
        public int Num { get { return getVarI("Num"); } set { setVar("Num", value); } }
        public double Quantita { get { return calcQta(); } }
    }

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
        public double Importo { get { return System.Math.Round(Quantita * Prezzo, 2); } }
    }

    public class csiVoceCategoriaComputo : csiObject
    {
        public csiVoceCategoriaComputo(csiComponent component) : base(component, 0) { }
        public csiVoceCategoriaComputo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "VoceCategoriaComputo"; }
        public override int csiType() { return 189; }

        public string Categoria { get { return getVarS("Categoria"); } set { setVar("Categoria", value); } }
        public double Importo { get { return getVarD("Importo"); } set { setVar("Importo", value); } }
    }
}
