// A transport element of a network (a pipe or a channel): the elements it connects and holds, and the settings all of them share.
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    public partial class csiEMTrasporto : csiProduct
    {
        // Pick-lists of the grid, filled by the element being edited.
        public static string[] _ListofOrigini = new string[0];
        public static string[] _ListofRecapiti = new string[0];
        // Lengths and slopes computed from the geometry (the network's LungCalcAutom / PendCalcAutom).
        public static bool bLengthAutom;
        public static bool bPendAutom;
        public static bool bVisualizzaVertici;
        // The territory (ground levels) and frame the network is drawn on; cleared when a model closes.
        public static csiTerritorio territorio;
        public static csiRifInfo rif;
        public static double tolleranzaXYselezione = geometry.PREC;

        public csiEMTrasporto(csiComponent component, int index) : base(component, index) { }

        public virtual List<int> getTipiOrigine() { return new List<int>(); }
        public virtual List<int> getTipiRecapito() { return new List<int>(); }
        public virtual List<int> getTipoElementiInterni() { return new List<int>(); }
        public virtual List<int> getTipoElementiEsterni() { return new List<int>(); }

        // The list (type 210) of the elements held by a transport element: those of its inner types linked to it.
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
