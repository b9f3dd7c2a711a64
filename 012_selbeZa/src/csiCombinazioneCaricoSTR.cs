// A structural load combination (STR), picked by name for the masonry checks.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Holds only a structural combination's name, stored as the object variable "Nome". Unlike the
    /// GEO combination, it sets no defaults of its own and carries no factors, so setDefault and
    /// getParameters come from the base.
    /// </summary>
    public class csiCombinazioneCaricoSTR : csiObject
    {
        public csiCombinazioneCaricoSTR(csiComponent component) : base(component, 0) { }

        public csiCombinazioneCaricoSTR(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CombinazioneCaricoSTR"; }

        public override int csiType() { return (int)csiOType.oCombinazioneCaricoSTR; }

        [Description("Nome della combinazione"), Category("A) Generali")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
    }
}
