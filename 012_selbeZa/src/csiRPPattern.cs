// A time pattern of the pressure network: its multipliers, one row of text "m1;m2;...".
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A pressure-network pattern identified by Nome; all of its multipliers live in one text
    /// field, not in separate rows.
    /// </summary>
    public class csiRPPattern : csiObject
    {
        public csiRPPattern(csiComponent component) : base(component, 0) { }

        public csiRPPattern(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "RPPattern"; }

        public override int csiType() { return 1111; }

        [Description("Nome del pattern"), Category("A) Generali")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DisplayName("Moltiplicatori"), Description("Moltiplicatori separati da ;"), Category("A) Generali")]
        public string Moltiplicatori
        {
            get { return getVarS("Moltiplicatori"); }
            set { setVar("Moltiplicatori", value); }
        }

        /// <summary>
        /// Strips leading and trailing brackets so the row reads "m1;m2;...". For example,
        /// "[1;0.8;1.2]" gives "1;0.8;1.2". Only bracket characters are trimmed, so a space before
        /// "[" keeps the bracket in place.
        /// </summary>
        public string getParametersRow() { return Moltiplicatori.Trim('[', ']'); }
    }
}
