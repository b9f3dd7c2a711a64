// A string variable checked against a pick list; the frame of a child placed at a point (issue 7).
using System;

namespace selbeZa
{
    public partial class csiObject
    {
        /// <summary>
        /// The stored value when the list holds it, else the list's first entry ("" for an empty list).
        /// </summary>
        public string getCheckString(string name, string[] list)
        {
            string v = getVarS(name);
            if (list == null || list.Length == 0) return v;
            return Array.IndexOf(list, v) >= 0 ? v : list[0];
        }

        public void setZ(int drawmode, double z) { setVar("Z", z); }

        /// <summary>This object's frame moved to the point (x, y) of it, where a child sits.</summary>
        public virtual csiRifInfo getChildRif(double x, double y)
        {
            csiRifInfo r = getRif();
            r.x += x;
            r.y += y;
            return r;
        }
    }
}
