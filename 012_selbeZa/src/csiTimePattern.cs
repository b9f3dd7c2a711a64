// A time pattern: its multipliers as text "m1;m2;...".
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A pattern stores its name, its kind and its multipliers as a single text variable.
    /// </summary>
    public class csiTimePattern : csiObject
    {
        public csiTimePattern(csiComponent component) : base(component, 0) { }

        public csiTimePattern(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "TimePattern"; }

        public override int csiType() { return 182; }

        [Description("Nome del pattern"), Category("A) Generali")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Tipo di pattern"), Category("A) Generali")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        [Browsable(false)]
        public PatternCollection Pattern
        {
            get { return new PatternCollection(getVarS("Pattern"), ';'); }
        }
    }
}
