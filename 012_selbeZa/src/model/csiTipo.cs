// A base type (type 262, the base types archive): a material or product by name, with its description and numeric parameters.

namespace selbeZa
{
    public partial class csiTipo : csiObject
    {
        public csiTipo(csiComponent component) : base(component, 0) { }

        public csiTipo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Tipo"; }

        public override string objectListName() { return "Tipi"; }

        public override int csiType() { return 262; }

        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        public string Categoria { get { return getVarS("Categoria"); } set { setVar("Categoria", value); } }

        public double getParameter(string name) { return getVarD(name); }

        // The parameters a base type lists ("Nome=Valore;Nome=Valore"), given to its variables as a typology's are.
        public string Parametri { get { return getVarS("Parametri"); } set { setVar("Parametri", value); csiTipologia.setParametri(this, value); } }
    }
}
