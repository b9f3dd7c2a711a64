// Water quality at a node of the pressure network: initial quality and/or a quality source.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Quality data tied to one node through the name in Element; the initial quality, the source
    /// type, the source strength and the pattern are plain row values.
    /// </summary>
    public class csiRPQualita : csiObject
    {
        /// <summary>
        /// Source kinds offered for SourceType; the empty first entry allows a record that sets
        /// only an initial quality and no source type.
        /// </summary>
        public static string[] _ListofSourceType = new string[] { "", "CONCEN", "MASS", "FLOWPACED", "SETPOINT" };

        public csiRPQualita(csiComponent component) : base(component, 0) { }

        public csiRPQualita(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "RPQualita"; }

        public override int csiType() { return 1110; }

        /// <summary>
        /// Builds and registers a quality record in one call. It creates the row, applies defaults,
        /// and then overwrites every listed field with the arguments. addNewObject comes last so
        /// the record is complete when added.
        /// </summary>
        public static csiRPQualita add(csiComponent component, string element, double initialQuality, double sourceQuality, string timePattern, string sourceType)
        {
            csiRPQualita q = new csiRPQualita(component);
            q.createDataRow();
            q.setDefault();
            q.Element = element;
            q.InitialQuality = initialQuality;
            q.SourceQuality = sourceQuality;
            q.TimePattern = timePattern;
            q.SourceType = sourceType;
            component.addNewObject(q);
            return q;
        }

        /// <summary>
        /// Holds the node's name as text; the link to the node is by name only.
        /// </summary>
        [DisplayName("Elemento"), Description("Nodo a cui si riferisce la qualità"), Category("A) Generali")]
        public string Element
        {
            get { return getVarS("Element"); }
            set { setVar("Element", value); }
        }

        [DisplayName("Qualità iniziale"), Category("B) Qualità")]
        public double InitialQuality
        {
            get { return getVarD("InitialQuality"); }
            set { setVar("InitialQuality", value); }
        }

        /// <summary>
        /// Stored as given: the setter does not check the value against _ListofSourceType.
        /// </summary>
        [DisplayName("Tipo sorgente"), Category("C) Sorgente")]
        public string SourceType
        {
            get { return getVarS("SourceType"); }
            set { setVar("SourceType", value); }
        }

        [DisplayName("Qualità sorgente"), Category("C) Sorgente")]
        public double SourceQuality
        {
            get { return getVarD("SourceQuality"); }
            set { setVar("SourceQuality", value); }
        }

        /// <summary>
        /// Holds a pattern name as text; nothing here checks that such a pattern exists.
        /// </summary>
        [DisplayName("Pattern"), Description("Pattern temporale della sorgente"), Category("C) Sorgente")]
        public string TimePattern
        {
            get { return getVarS("TimePattern"); }
            set { setVar("TimePattern", value); }
        }
    }
}
