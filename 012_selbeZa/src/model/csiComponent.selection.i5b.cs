// The component's named selections of "type.id" links (the CAD's current one is "c$"), and the CAD view a type's editor was opened from.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiComponent
    {
        readonly Dictionary<string, List<string>> selections = new Dictionary<string, List<string>>();

        public void addSelection(string name, List<string> links) { selections[name] = new List<string>(links); }

        public void removeSelection(string name) { selections.Remove(name); }

        public int getCountSelection(string name)
        {
            List<string> l;
            return selections.TryGetValue(name, out l) ? l.Count : 0;
        }

        /// <summary>The 1-based index-th link "type.id" of the selection.</summary>
        public string getDataSelection(string name, int index) { return selections[name][index - 1]; }

        /// <summary>The selected objects of type ot_type (0: of any type), in selection order; null when there are none.</summary>
        public csiObject[] getSelectionObjects(string name, int ot_type)
        {
            List<csiObject> r = new List<csiObject>();
            for (int i = 1; i <= getCountSelection(name); i++)
            {
                string[] p = getDataSelection(name, i).Split('.');
                int t;
                if (!int.TryParse(p[0], out t) || (ot_type != 0 && t != ot_type)) continue;
                csiObject o = getObject(t, "ID", p[1]);
                if (o != null) r.Add(o);
            }
            return r.Count > 0 ? r.ToArray() : null;
        }

        /// <summary>The CAD view behind an open view of the type ot_type, or null.</summary>
        public IEdsCADView getAssociateCADView(int ot_type)
        {
            foreach (IEdsView v in views)
                if (v.getObjType() == ot_type && v.getAssociateView() is IEdsCADView) return (IEdsCADView)v.getAssociateView();
            return null;
        }
    }
}
