// A string variable checked against a pick list (issue 7).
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
    }
}
