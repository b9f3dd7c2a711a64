// A plant (system of elements) with its selection group and calculation.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiImpianto : csiObject
    {
        public csiImpianto(csiComponent component) : base(component, 0) { }

        public csiImpianto(csiComponent component, int index) : base(component, index) { }

        public const int CALCULATE_GRAPHANDUC = 1;

        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        public virtual List<csiObjectMsgLink> calculate(int mode) { return new List<csiObjectMsgLink>(); }
        public virtual List<csiObjectMsgLink> check(int mode) { return new List<csiObjectMsgLink>(); }
        public virtual bool isInsertChildren(int ot_type) { return true; }

        // The plant elements picked as a group for the floor's placement commands.
        public static List<csiObjectLink> gruppoSelezione = new List<csiObjectLink>();

        public static bool InGruppoSelezione(csiComponent component, string link)
        {
            foreach (csiObjectLink l in gruppoSelezione)
                if (l.getLink().Equals(link)) return true;
            return false;
        }
    }
}
