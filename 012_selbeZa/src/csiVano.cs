// A room of a floor (type 407): its outline, use and surface; the doors and windows placed in it (type 638) are its children.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Room record whose fields live in the object's variable store: each property reads and writes
    /// a named variable through getVarS, getVarD and setVar, so the variable name, not the property
    /// name, is what gets saved.
    /// </summary>
    public class csiVano : csiSpatialElement
    {
        const string catGenerale = "A) Generale";
        const string catCaratteristiche = "D) Caratteristiche";

        /// <summary>Drawing options set by the floor view: fill the rooms, and show only the units named (space separated; "" all).</summary>
        public static bool bVisualizzaRiempimentoVani = true;
        public static string VisualizzaUnità = "";

        /// <summary>
        /// Index 0 is passed to the base, the same index the static add asks getObject for when it
        /// makes a blank room.
        /// </summary>
        public csiVano(csiComponent component) : base(component, 0) { }
        public csiVano(csiComponent component, int index) : base(component, index) { }
        public csiVano(csiComponent component, int index, bool bInit) : base(component, index, bInit) { }

        /// <summary>
        /// The base defaults run first and the generated name is written after them, so nothing in
        /// the base step can overwrite it; the "V" prefix goes to getNextName together with this
        /// object's type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "V");
        }
        public override string objectName() { return "Vano"; }
        public override string objectListName() { return "Vani"; }
        public override int csiType() { return 407; }
        public override int csiParent() { return 400; }
        /// <summary>
        /// The room's Piano value is matched against the Nome of its parent, type 400.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }
        public override string getName() { return Nome; }

        /// <summary>
        /// Builds a room in a fixed order: a blank object, its data row, then defaults, then the
        /// caller's values, and registration with addNewObject last, once every field is filled. A
        /// null or empty Nome keeps the generated "V" name, and null coords skip saveCoords, so the
        /// room has no outline until one is saved later.
        /// </summary>
        public static csiVano add(csiComponent component, string Nome, string Piano, point3D[] coords, string Tipo, string Descrizione, string Unità)
        {
            csiVano obj = (csiVano)component.getObject(407, 0);
            obj.createDataRow();
            obj.setDefault();
            if (!string.IsNullOrEmpty(Nome)) obj.Nome = Nome;
            obj.Piano = Piano;
            obj.Tipo = Tipo;
            obj.Descrizione = Descrizione;
            obj.Unità = Unità;
            if (coords != null) obj.saveCoords(0, coords);
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// Copies the doors and windows of the source room into this one.
        /// </summary>
        public void copyChildrenFrom(csiObject source)
        {
            // Takes every type 638 object whose Link equals the source's link. For each one it
            // makes a fresh object with row and defaults, copies the source child into it, then
            // sets Link to this room's link. Setting Link after copyFrom makes the copy belong
            // here, whatever copyFrom carried over. The source's own children are left unchanged,
            // and a source with no children adds nothing.
            foreach (csiObject o in component.getObjects(638, "Link", source.getLink()))
            {
                csiObject a = component.getObject(638, 0);
                a.createDataRow();
                a.setDefault();
                a.copyFrom(o);
                a.setVar("Link", getLink());
                component.addNewObject(a);
            }
        }

        /// <summary>
        /// The "A)" and "D)" prefixes of the category names order the groups when a property grid
        /// sorts its categories alphabetically.
        /// </summary>
        [Category(catGenerale)]
        public string Piano { get { return getVarS("Piano"); } set { setVar("Piano", value); } }
        [Category(catGenerale)]
        public string Tipo { get { return getVarS("Tipo"); } set { setVar("Tipo", value); } }
        [Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        /// <summary>
        /// The value is stored under the variable "Unita", without the accent used in the property
        /// and display names.
        /// </summary>
        [Category(catGenerale), DisplayName("Unità"), Description("Unità immobiliare a cui appartiene il vano")]
        public string Unità { get { return getVarS("Unita"); } set { setVar("Unita", value); } }
        /// <summary>
        /// The surface is stored as a number, and SdMAttribute pairs square metres with square feet
        /// for its display.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Category(catCaratteristiche), DisplayName("Superficie"), Description("Superficie del vano")]
        public double SupVano { get { return getVarD("SupVano"); } set { setVar("SupVano", value); } }
        /// <summary>
        /// The internal height is stored as free text, not as a number like SupVano.
        /// </summary>
        [Category(catCaratteristiche), DisplayName("Altezza interna")]
        public string AltezzaInterna { get { return getVarS("AltezzaInterna"); } set { setVar("AltezzaInterna", value); } }
        [Category(catCaratteristiche)]
        public string Orientamento { get { return getVarS("Orientamento"); } set { setVar("Orientamento", value); } }
        [Category(catCaratteristiche)]
        public string Prospetto { get { return getVarS("Prospetto"); } set { setVar("Prospetto", value); } }
        /// <summary>
        /// Unlike Unità, this variable name keeps the accented letter.
        /// </summary>
        [Category(catCaratteristiche)]
        public string Luminosità { get { return getVarS("Luminosità"); } set { setVar("Luminosità", value); } }
        [Category(catCaratteristiche)]
        public string Utilizzazione { get { return getVarS("Utilizzazione"); } set { setVar("Utilizzazione", value); } }
    }
}
