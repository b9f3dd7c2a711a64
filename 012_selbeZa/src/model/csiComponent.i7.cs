// Building-model queries of a component: objects by field values, their removal, sums, floor levels (issue 7).
using System.Collections.Generic;
using System.Data;
using System.Text;
using Newtonsoft.Json;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// The distinct floor levels (quota_pc of the type-400 floors), ascending.
        /// </summary>
        public double[] getQuotePiani()
        {
            SortedSet<double> q = new SortedSet<double>();
            foreach (csiObject o in getObjects(400)) q.Add(o.getVarD("quota_pc"));
            return new List<double>(q).ToArray();
        }

        public csiHoleObject addHoleObject(csiObject container, double w, double x, double y, double h)
        {
            return new csiHoleObject(container, w, x, y, h);
        }

        /// <summary>The IDs of the objects whose var1 equals value1 and (when var2 is given) var2 equals value2.</summary>
        List<int> findIDs(int ot_type, string var1, string value1, string var2, string value2)
        {
            List<int> ids = new List<int>();
            DataTable t = getDataTable(ot_type);
            bool two = !string.IsNullOrEmpty(var2);
            if (!t.Columns.Contains(var1) || (two && !t.Columns.Contains(var2))) return ids;
            for (int i = 0; i < t.Rows.Count; i++)
                if (System.Convert.ToString(t.Rows[i][var1]).Equals(value1)
                    && (!two || System.Convert.ToString(t.Rows[i][var2]).Equals(value2))) ids.Add(i + 1);
            return ids;
        }

        /// <summary>Creates in the view the layers the object draws on (views with layers override it).</summary>
        public virtual void makeLayers(object view, csiObject obj) { }

        /// <summary>
        /// Lets each object whose var equals value clear what hangs on it before it is removed.
        /// </summary>
        public void onRemoving(int ot_type, string var, string value)
        {
            foreach (csiObject o in getObjects(ot_type, var, value)) o.onRemoving();
        }

        /// <summary>
        /// Removes the objects whose var equals value; the number removed.
        /// </summary>
        public int removeObjects(int ot_type, string var, string value)
        {
            List<int> ids = findIDs(ot_type, var, value, null, null);
            for (int k = ids.Count - 1; k >= 0; k--) removeObject(ot_type, ids[k]);
            return ids.Count;
        }

        /// <summary>The Nome of the current object of the type, "" if there is none.</summary>
        public string getCurrentObjectName(int ot_type)
        {
            int id = getCurrentObject(ot_type);
            return id > 0 ? getObject(ot_type, id).getVarS("Nome") : "";
        }

        /// <summary>
        /// The first free name prefix+n among the objects of the type whose filterVar equals filterValue (n from their count + 1).
        /// </summary>
        public string getNextNameF(int ot_type, string prefix, string filterVar, string filterValue)
        {
            int n = getDataCount(ot_type, filterVar, filterValue) + 1;
            while (getDataCount(ot_type, "Nome", prefix + n.ToString()) > 0) n++;
            return prefix + n.ToString();
        }

        /// <summary>The object of the type whose position is nearest to p, within the distance tol; null if none is.</summary>
        public csiObject getNearestElemento(int ot_type, point3D p, double tol)
        {
            csiObject best = null;
            double dmin = tol;
            foreach (csiObject o in getObjects(ot_type))
            {
                double d = geometry.getDist(p.x, p.y, o.getX(0), o.getY(0));
                if (d <= dmin) { dmin = d; best = o; }
            }
            return best;
        }

        public void clearData(int ot_type, string var, string value)
        {
            removeObjects(ot_type, var, value);
        }

        /// <summary>
        /// The categories of variable loads on floors (NTC 2018 Tab. 3.1.II), matched by the Descrizione of the load conditions.
        /// </summary>
        public static string[] _ListofQacc = {
            "Cat. A - Ambienti ad uso residenziale", "Cat. B1 - Uffici non aperti al pubblico", "Cat. B2 - Uffici aperti al pubblico",
            "Cat. C1 - Ambienti con tavoli", "Cat. C2 - Ambienti con posti a sedere fissi", "Cat. C3 - Ambienti privi di ostacoli al movimento delle persone",
            "Cat. D1 - Negozi", "Cat. D2 - Centri commerciali, mercati, grandi magazzini", "Cat. E1 - Aree per immagazzinamento e uso commerciale",
            "Cat. F - Rimesse e aree per traffico di veicoli leggeri", "Cat. H - Coperture accessibili per sola manutenzione" };

        /// <summary>
        /// Appends "name":[{row},...] with the rows of the type whose var equals value.
        /// </summary>
        public StringBuilder childrenToJson(StringBuilder sb, string name, int ot_type, string var, string value)
        {
            DataTable t = getDataTable(ot_type);
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            foreach (int id in findIDs(ot_type, var, value, null, null))
            {
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (DataColumn c in t.Columns) d[c.ColumnName] = t.Rows[id - 1][c];
                rows.Add(d);
            }
            if (sb.Length > 0 && sb[sb.Length - 1] != '{' && sb[sb.Length - 1] != '[') sb.Append(',');
            sb.Append(JsonConvert.ToString(name)).Append(':').Append(JsonConvert.SerializeObject(rows));
            return sb;
        }

        /// <summary>Writes the model as a LandXML file (modules with terrain or alignments override it).</summary>
        public virtual bool export2LandXML(string filename) { return false; }

        /// <summary>Draws the contents of a floor into the view (modules that draw more override it).</summary>
        public virtual void onPianoDrawChildren(csiObject piano, csiDrawMode mode) { }

    }
}
