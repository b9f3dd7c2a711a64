// An element placed on a line element (a sprinkler on its pipe) follows it: Link names the line, LinkPos the vertex ("v<n>") or progressive ("p<m>").
namespace selbeZa
{
    public partial class csiElement
    {
        /// <summary>Moves the element in plan to its place on the linked line; nothing when it has no such place.</summary>
        public void updateLink()
        {
            string pos = getVarS("LinkPos");
            if (pos.Length < 2 || (pos[0] != 'v' && pos[0] != 'p')) return;
            csiObject line = csiObjectLink.getCsiObject(component, getVarS("Link"));
            if (line == null) return;
            double n;
            if (!double.TryParse(pos.Substring(1), out n)) return;
            point3D p = pos[0] == 'v' ? csiRappresentazioneMultiLinea.getVertex(line, (int)n) : csiRappresentazioneMultiLinea.getPointByProg(line, n);
            if (p == null) return;
            setX(0, p.x);
            setY(0, p.y);
        }
    }
}
