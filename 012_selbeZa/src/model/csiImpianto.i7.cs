// The plant elements picked as a group for the floor's placement commands (issue 7).
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiImpianto
    {
        public static List<csiObjectLink> gruppoSelezione = new List<csiObjectLink>();

        public static bool InGruppoSelezione(csiComponent component, string link)
        {
            foreach (csiObjectLink l in gruppoSelezione)
                if (l.getLink().Equals(link)) return true;
            return false;
        }
    }
}
