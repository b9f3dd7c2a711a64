// The component services the sewer and channel networks use: warnings linked to an object, typology usage flags for the
// reports, row selection by association, the values of a column, profile checks, moving the whole model, and lookups.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        public void addWarning(string msg, int ot_type, int objID)
        {
            csiObjectMsgLink m = new csiObjectMsgLink(msg, ot_type, objID);
            m.tipo = csiObjectMsgLink.Tipo.warning;
            addMessage(m);
        }

        /// <summary>The program's bin folder (EdsDIR\bin\), where the outside converters are.</summary>
        public string getBinPath() { return csiTaskManager.EdsDIR + "\\bin\\"; }

        /// <summary>Takes the objects of ot_type off every view showing the model (mode: the draw mode; all of them).</summary>
        public void ClearViews(int mode, int ot_type)
        {
            DataTable t = getDataTable(ot_type);
            foreach (IEdsView v in views.ToArray())
            {
                IEdsDrawView dv = v as IEdsDrawView;
                if (dv == null) continue;
                for (int id = 1; id <= t.Rows.Count; id++) dv.removeLink(ot_type, id);
            }
        }

        /// <summary>The object of ot_type whose link name ("Canale.C1") is linkName; null when there is none.</summary>
        public csiObject getElementByLinkName(int ot_type, string linkName)
        {
            if (string.IsNullOrEmpty(linkName)) return null;
            int dot = linkName.IndexOf('.');
            if (dot <= 0) return null;
            csiObject o = getObject(ot_type, "Nome", linkName.Substring(dot + 1));
            return o != null && o.getLinkName().Equals(linkName) ? o : null;
        }

        /// <summary>Marks every typology (type 208) as not used.</summary>
        public void ClearUtilizzoTipologie()
        {
            DataTable t = getDataTable(208);
            if (!t.Columns.Contains("Utilizzata")) return;
            foreach (DataRow r in t.Rows) r["Utilizzata"] = false;
        }

        /// <summary>Marks as used the typologies of 2D shape forma that elements of the kind named elemento use.</summary>
        public void UpdateUtilizzoTipologie(string forma, string elemento)
        {
            int ot_type = getCsiTypeByName(elemento);
            if (ot_type == 0) return;
            HashSet<string> usate = tipologieUsate(new[] { getDataTable(ot_type) });
            for (int i = 1; i <= getDataCount(208); i++)
            {
                csiTipologia tip = getObject(208, i) as csiTipologia;
                if (tip != null && usate.Contains(tip.Nome) && tip.getVarS("Forma2D").Equals(forma)) tip.setVar("Utilizzata", true);
            }
        }

        /// <summary>The distinct non-empty values of column of the objects named objName ("Comune"), sorted.</summary>
        public string[] getDataColumnsValues(string objName, string column)
        {
            int ot_type = getCsiTypeByName(objName);
            if (ot_type == 0) return new string[0];
            DataTable t = getDataTable(ot_type);
            if (!t.Columns.Contains(column)) return new string[0];
            return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).Where(s => s != "").Distinct().OrderBy(s => s).ToArray();
        }

        /// <summary>Unselects every object of ot_type (the "selected" flag a selection list shows).</summary>
        public void resetSelectedData(int ot_type)
        {
            DataTable t = getDataTable(ot_type);
            if (!t.Columns.Contains("selected")) t.Columns.Add("selected", typeof(bool));
            foreach (DataRow r in t.Rows) r["selected"] = false;
        }

        /// <summary>Selects the objects of the kind pattern names ("Utenza.*") whose variable var holds associationName.</summary>
        public void selectedObjectsAssociate(string associationName, string var, string pattern)
        {
            int ot_type = getCsiTypeByName(pattern.Split('.')[0]);
            if (ot_type == 0) return;
            DataTable t = getDataTable(ot_type);
            if (!t.Columns.Contains(var)) return;
            if (!t.Columns.Contains("selected")) t.Columns.Add("selected", typeof(bool));
            foreach (DataRow r in t.Rows)
                if (Convert.ToString(r[var]).Equals(associationName)) r["selected"] = true;
        }

        /// <summary>
        /// The links (";"-separated) of picked line elements put in flow order, each starting where the previous one ends
        /// (within geometry.PREC); "" when they are fewer than one or do not form a single chain.
        /// </summary>
        public string getCheckProfilo(string links)
        {
            List<csiObject> objs = new List<csiObject>();
            foreach (string l in links.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                csiObject o = csiObjectLink.getCsiObject(this, l);
                if (o == null || o.loadCoords(0).Length < 2) return "";
                objs.Add(o);
            }
            if (objs.Count == 0) return "";
            Func<point3D, point3D, bool> same = (a, b) => Math.Abs(a.x - b.x) <= geometry.PREC && Math.Abs(a.y - b.y) <= geometry.PREC;
            Func<csiObject, point3D> first = o => o.loadCoords(0)[0];
            Func<csiObject, point3D> last = o => { point3D[] c = o.loadCoords(0); return c[c.Length - 1]; };
            csiObject cur = objs.FirstOrDefault(o => !objs.Any(p => p != o && same(last(p), first(o))));
            if (cur == null) return "";
            List<csiObject> chain = new List<csiObject> { cur };
            while (chain.Count < objs.Count)
            {
                cur = objs.FirstOrDefault(o => !chain.Contains(o) && same(last(cur), first(o)));
                if (cur == null) return "";
                chain.Add(cur);
            }
            return string.Join(";", chain.Select(o => o.getLink()));
        }

        /// <summary>Moves the whole model by move: every object's outline and X, Y position.</summary>
        public void OnMoveTerritorio(point3D move)
        {
            foreach (int ot_type in registered.Keys.ToList())
            {
                DataTable t = getDataTable(ot_type);
                for (int id = 1; id <= t.Rows.Count; id++)
                {
                    csiObject o = getObject(ot_type, id);
                    if (o == null) continue;
                    point3D[] c = o.loadCoords(0);
                    if (c != null && c.Length > 0)
                        o.saveCoords(0, c.Select(p => new point3D(p.x + move.x, p.y + move.y, p.z)).ToArray());
                    if (t.Columns.Contains("X")) o.setVar("X", o.getVarD("X") + move.x);
                    if (t.Columns.Contains("Y")) o.setVar("Y", o.getVarD("Y") + move.y);
                }
            }
            setModified(true);
        }
    }
}
