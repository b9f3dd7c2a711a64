// A typology (type 208): the archive entry elements take their shape and parameters from. Its members come with the domain classes.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiTipologia : csiObject
    {
        /// <summary>The elements that take a typology (object name -> archive category), as the components register them.</summary>
        public static Dictionary<string, string> elementi = new Dictionary<string, string>();

        public csiTipologia(csiComponent component) : base(component, 0) { }

        public csiTipologia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Tipologia"; }

        public override string objectListName() { return "Tipologie"; }

        public override int csiType() { return (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA; }
    }
}
