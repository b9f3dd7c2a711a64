// A control of the pressure network: a simple control line or a rule-based block, as text.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// One control of the pressure network, kept as a type plus free text; the text is stored as
    /// written, and nothing in this class parses it.
    /// </summary>
    public class csiRPControllo : csiObject
    {
        /// <summary>
        /// These are the offered values of Type; the getter passes the first entry, "Simple", as
        /// the fallback value.
        /// </summary>
        public static string[] _ListofType = new string[] { "Simple", "Rule-Based" };

        public csiRPControllo(csiComponent component) : base(component, 0) { }

        public csiRPControllo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "RPControllo"; }

        public override int csiType() { return 1113; }

        /// <summary>
        /// The row must exist before setDefault and the setters write into it. addNewObject comes
        /// last, so the control joins the model with its type and text already set. type is stored
        /// as given, not checked against _ListofType.
        /// </summary>
        public static csiRPControllo add(csiComponent component, string type, string description)
        {
            csiRPControllo c = new csiRPControllo(component);
            c.createDataRow();
            c.setDefault();
            c.Type = type;
            c.Description = description;
            component.addNewObject(c);
            return c;
        }

        [DisplayName("Tipo"), Category("A) Generali")]
        public string Type
        {
            // getCheckString is given _ListofType[0] as the fallback, so an unset type reads as
            // "Simple".
            get { return getCheckString("Type", _ListofType[0]); }
            set { setVar("Type", value); }
        }

        [DisplayName("Testo"), Description("Testo del controllo o della regola"), Category("A) Generali")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Description
        {
            get { return getVarS("Description"); }
            set { setVar("Description", value); }
        }
    }
}
