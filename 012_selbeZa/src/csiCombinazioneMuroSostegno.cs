// A load combination of a retaining wall (type 501): its name, the check and analysis it runs and the GEO combination it takes.
namespace selbeZa
{
    public class csiCombinazioneMuroSostegno : csiObject
    {
        public csiCombinazioneMuroSostegno(csiComponent component) : base(component, 0) { }

        public csiCombinazioneMuroSostegno(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CombinazioneMuroSostegno"; }

        public override int csiType() { return 501; }

        public static csiCombinazioneMuroSostegno add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            csiCombinazioneMuroSostegno obj = new csiCombinazioneMuroSostegno(component);
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("Nome", Nome);
            obj.setVar("Verifica", Verifica);
            obj.setVar("Analisi", Analisi);
            obj.setVar("Combinazione", comb);
            component.addNewObject(obj);
            return obj;
        }
    }
}
