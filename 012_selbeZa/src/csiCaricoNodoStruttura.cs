// A nodal load type of the plane frame (type 3242): forces Fx, Fy in kN, named so that joints can refer to it.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Stores a plane-frame nodal load type as a named pair of forces in the object variables Fx
    /// and Fy. find looks up an existing type by its exact forces, and add registers a new type
    /// under a generated or given name.
    /// </summary>
    public class csiCaricoNodoStruttura : csiObject
    {
        const string catGenerale = "A) Generale";

        public csiCaricoNodoStruttura(csiComponent component) : base(component, 0) { }
        public csiCaricoNodoStruttura(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Each new load type gets a name from getNextName with an empty prefix. add replaces
            // it only when it is passed a non-empty name.
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName() { return "CaricoNodo"; }
        public override string objectListName() { return "Carichi nodali"; }
        public override int csiType() { return 3242; }
        public override string getName() { return Nome; }

        /// <summary>The load type with exactly these forces, null if there is none.</summary>
        public static csiCaricoNodoStruttura find(csiComponent component, double Fx, double Fy)
        {
            foreach (csiObject o in component.getObjects(3242))
                if (o.getVarD("Fx") == Fx && o.getVarD("Fy") == Fy) return (csiCaricoNodoStruttura)o;
            return null;
        }

        public static csiCaricoNodoStruttura add(csiComponent component, string Nome, double Fx, double Fy)
        {
            csiCaricoNodoStruttura obj = (csiCaricoNodoStruttura)component.getObject(3242, 0);
            // The data row is created before setDefault and the setters store values through
            // setVar. The object is registered only once every value is set.
            obj.createDataRow();
            obj.setDefault();
            // A null Nome throws here. An empty Nome keeps the generated name, and any other is
            // used without checking whether it is already taken.
            if (!Nome.Equals("")) obj.Nome = Nome;
            obj.Fx = Fx;
            obj.Fy = Fy;
            component.addNewObject(obj);
            return obj;
        }

        [Category(catGenerale), DisplayName("Nome")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Category(catGenerale), DisplayName("Fx"), Description("Forza orizzontale [kN]")]
        public double Fx { get { return getVarD("Fx"); } set { setVar("Fx", value); } }
        [Category(catGenerale), DisplayName("Fy"), Description("Forza verticale [kN]")]
        public double Fy { get { return getVarD("Fy"); } set { setVar("Fy", value); } }
    }
}
