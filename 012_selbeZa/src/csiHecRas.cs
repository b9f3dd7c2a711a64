// The HEC-RAS model objects: project (1203), options (1202), river (1204), reach (1205), cross-section station (1206), junction (1201), plan (1208), steady flow (1209).
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Eight HEC-RAS model object types, each a csiObject built the same way: one constructor
    /// passes index 0 to the base and the other passes a given index, and fixed overrides of
    /// objectName and csiType return a name and a numeric type code, with the codes distinct within
    /// this group. Only the plan and the steady flow hold data. Their string properties are read
    /// and written through getVarS and setVar under a key equal to the property name, and they are
    /// grouped in the property grid under the category constant catHecRas.Generale. setDefault
    /// fills in their starting values.
    /// </summary>
    static class catHecRas { public const string Generale = "A) Generale"; }

    public class csiHECRASProject : csiObject
    {
        /// <summary>
        /// The one-argument form does the same as calling the second form with index 0.
        /// </summary>
        public csiHECRASProject(csiComponent component) : base(component, 0) { }
        public csiHECRASProject(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HECRASProject"; }
        public override int csiType() { return 1203; }
    }

    public class csiHECRASOptions : csiObject
    {
        public csiHECRASOptions(csiComponent component) : base(component, 0) { }
        public csiHECRASOptions(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HECRASOptions"; }
        public override int csiType() { return 1202; }
    }

    public class csiHECRASRiver : csiObject
    {
        public csiHECRASRiver(csiComponent component) : base(component, 0) { }
        public csiHECRASRiver(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HECRASRiver"; }
        public override int csiType() { return 1204; }
    }

    public class csiHECRASReach : csiObject
    {
        public csiHECRASReach(csiComponent component) : base(component, 0) { }
        public csiHECRASReach(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HECRASReach"; }
        public override int csiType() { return 1205; }
    }

    public class csiHecRasStation : csiObject
    {
        public csiHecRasStation(csiComponent component) : base(component, 0) { }
        public csiHecRasStation(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HecRasStation"; }
        public override int csiType() { return 1206; }
    }

    public class csiHecRasJunction : csiObject
    {
        public csiHecRasJunction(csiComponent component) : base(component, 0) { }
        public csiHecRasJunction(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HecRasJunction"; }
        public override int csiType() { return 1201; }
    }

    /// <summary>
    /// The plan: its title, short identifier and flow type, each kept as a plain string.
    /// </summary>
    public class csiHecRasPlan : csiObject
    {
        public csiHecRasPlan(csiComponent component) : base(component, 0) { }
        public csiHecRasPlan(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HecRasPlan"; }
        public override int csiType() { return 1208; }

        /// <summary>
        /// PlanTitle and ShortIdentifier follow the same pattern: the getter reads the string
        /// variable of that name and the setter writes it back, with no check on length or content.
        /// </summary>
        [CategoryAttribute(catHecRas.Generale), Json(true)]
        public string PlanTitle { get { return getVarS("PlanTitle"); } set { setVar("PlanTitle", value); } }

        [CategoryAttribute(catHecRas.Generale), Json(true)]
        public string ShortIdentifier { get { return getVarS("ShortIdentifier"); } set { setVar("ShortIdentifier", value); } }

        /// <summary>
        /// The setter stores any string it is given, and the two values named in the description
        /// are not checked here; setDefault starts it at "Steady".
        /// </summary>
        [CategoryAttribute(catHecRas.Generale), Description("Steady / Unsteady"), Json(true)]
        public string TypeFlow { get { return getVarS("TypeFlow"); } set { setVar("TypeFlow", value); } }

        /// <summary>
        /// Sets all three values together, so resetting a plan this way discards any edited title,
        /// identifier or flow type.
        /// </summary>
        public override void setDefault()
        {
            PlanTitle = "Plan 01";
            ShortIdentifier = "P01";
            TypeFlow = "Steady";
        }
    }

    /// <summary>
    /// Unlike the plan, the steady flow holds a single property, Title, which setDefault sets on
    /// its own.
    /// </summary>
    public class csiHecRasSteadyFlow : csiObject
    {
        public csiHecRasSteadyFlow(csiComponent component) : base(component, 0) { }
        public csiHecRasSteadyFlow(csiComponent component, int index) : base(component, index) { }
        public override string objectName() { return "HecRasSteadyFlow"; }
        public override int csiType() { return 1209; }

        [CategoryAttribute(catHecRas.Generale), Json(true)]
        public string Title { get { return getVarS("Title"); } set { setVar("Title", value); } }

        public override void setDefault() { Title = "Flow 01"; }
    }
}
