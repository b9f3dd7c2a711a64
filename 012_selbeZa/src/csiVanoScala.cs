// A stair well (type 544) of a building: the building wizard makes one per staircase, and the dwelling units name
// the one they are reached from (Scala).
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Stair-well record with no geometry, holding only a name and the building it belongs to.
    /// </summary>
    public class csiVanoScala : csiObject
    {
        const string catGenerale = "A) Generale";

        public csiVanoScala(csiComponent component) : base(component, 0) { }
        public csiVanoScala(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// The generated name uses the "SC" prefix and is written after the base defaults.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "SC");
        }
        public override string objectName() { return "VanoScala"; }
        public override string objectListName() { return "Vani scala"; }
        /// <summary>
        /// The type number comes from the OGGETTI enumeration, and add asks getObject for the same
        /// value.
        /// </summary>
        public override int csiType() { return (int)OGGETTI.VANOSCALA; }
        public override string getName() { return Nome; }

        /// <summary>
        /// Returns null, without creating a row, when getObject gives no object. Otherwise it
        /// follows the same sequence as the room's add: row, defaults, the caller's name if it is
        /// non-empty, then registration.
        /// </summary>
        public static csiVanoScala add(csiComponent component, string Nome)
        {
            csiVanoScala obj = (csiVanoScala)component.getObject((int)OGGETTI.VANOSCALA, 0);
            if (obj == null) return null;
            obj.createDataRow();
            obj.setDefault();
            if (!string.IsNullOrEmpty(Nome)) obj.Nome = Nome;
            component.addNewObject(obj);
            return obj;
        }

        [Category(catGenerale)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        /// <summary>
        /// add does not set the building, so the caller assigns Edificio after creating the stair
        /// well.
        /// </summary>
        [Category(catGenerale), Description("Edificio a cui appartiene il vano scala")]
        public string Edificio { get { return getVarS("Edificio"); } set { setVar("Edificio", value); } }
    }
}
