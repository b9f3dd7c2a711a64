// Labels (type 260) written beside the objects of a type, in a label style (type 7023).
namespace selbeZa
{
    public class csiStileEtichetta : csiObject
    {
        public csiStileEtichetta(csiComponent component) : base(component, 0) { }

        public csiStileEtichetta(csiComponent component, int index) : base(component, index) { }

        public override int csiType() { return (int)objectType.tStileEtichetta; }

        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
    }

    public class csiEtichetta : csiObject
    {
        public csiEtichetta(csiComponent component) : base(component, 0) { }

        public csiEtichetta(csiComponent component, int index) : base(component, index) { }

        public override int csiType() { return 260; }

        /// <summary>One label per object of type ot_type: its name at its base point, in style st.</summary>
        public static void generate(csiComponent component, int ot_type, csiStileEtichetta st)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (objs == null) return;
            foreach (csiObject o in objs)
            {
                csiEtichetta e = new csiEtichetta(component);
                e.createDataRow();
                point3D p = o.getBasePoint();
                e.setVar("Testo", o.getName());
                e.setVar("Oggetto", o.getLinkName());
                e.setVar("Stile", st.Nome);
                e.setX(0, p.x);
                e.setY(0, p.y);
                component.addNewObject(e);
            }
        }
    }
}
