// A structural element of a fire compartment (type 3325), linked to the compartment by name.
namespace selbeZa
{
    public class csiStrutturaAntincendio : csiObject
    {
        public csiStrutturaAntincendio(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Only the indexed constructor calls init() after the base constructor. The one-argument
        /// constructor does not.
        /// </summary>
        public csiStrutturaAntincendio(csiComponent component, int index) : base(component, index) { init(); }

        public override string objectName() { return "StrutturaAntincendio"; }
        public override string objectListName() { return "Strutture"; }
        public override int csiType() { return 3325; }
        /// <summary>
        /// The parent type is 3320. The pair in csiParentRelation matches this object's
        /// Compartimento with the parent's Nome.
        /// </summary>
        public override int csiParent() { return 3320; }
        public override string[] csiParentRelation() { return new string[] { "Compartimento", "Nome" }; }

        public string Compartimento { get { return getVarS("Compartimento"); } set { setVar("Compartimento", value); } }
    }
}
