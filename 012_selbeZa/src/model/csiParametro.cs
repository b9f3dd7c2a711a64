// A typology parameter's definition (type oOGGETTOTIPOLOGIA): its name, description, kind ("double", "point2Dlist",
// "string#<category>"...), unit, default value and the limits shown as a hint. A typology or base type lists the
// values it uses in Parametri as "Nome=Valore;Nome=Valore".
namespace selbeZa
{
    public class csiParametro : csiObject
    {
        public csiParametro(csiComponent component) : base(component, 0) { }
        public csiParametro(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Parametro"; }
        public override string objectListName() { return "Parametri"; }
        public override int csiType() { return (int)csiObjType.oOGGETTOTIPOLOGIA; }
        public override string getName() { return Nome; }

        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        public string Tipo { get { return getVarS("Tipo"); } set { setVar("Tipo", value); } }
        public string Udm { get { return getVarS("Udm"); } set { setVar("Udm", value); } }
        public string Default { get { return getVarS("Default"); } set { setVar("Default", value); } }
        public string Limiti { get { return getVarS("Limiti"); } set { setVar("Limiti", value); } }

        public override string ToString() { return Descrizione; }
    }
}
