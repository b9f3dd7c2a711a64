// The list (type 210) of the elements held by a transport element: those of its inner types linked to it.
using System.Data;

namespace selbeZa
{
    public partial class csiEMTrasporto
    {
        /// <summary>Rebuilds the rows of type 210 (Tipo, Nome, Link) from the objects of the inner types whose Link points at this element.</summary>
        public void makeElementiInterni()
        {
            DataTable t = component.getDataTable(210);
            t.Rows.Clear();
            foreach (string c in new[] { "Tipo", "Nome", "Link" })
                if (!t.Columns.Contains(c)) t.Columns.Add(c, typeof(string));
            string me = getLink();
            foreach (int tipo in getTipoElementiInterni())
                foreach (csiObject o in component.getObjects(tipo))
                    foreach (string l in o.getVarS("Link").Split(';'))
                        if (l.Equals(me) || l.StartsWith(me + "."))
                        {
                            DataRow r = t.NewRow();
                            r["ID"] = t.Rows.Count + 1; r["Tipo"] = o.objectName(); r["Nome"] = o.getName(); r["Link"] = o.getLink();
                            t.Rows.Add(r);
                            break;
                        }
        }
    }
}
