// Walls' queries of a component: counts and removals by two fields, a typology by name, rows by filter, elements linked to an object.
using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    public partial class csiComponent
    {
        public int getDataCount(int ot_type, string var1, string value1, string var2, string value2)
        {
            return findIDs(ot_type, var1, value1, var2, value2).Count;
        }

        /// <summary>Removes the objects whose var1 and var2 equal the values; the number removed.</summary>
        public int removeObjects(int ot_type, string var1, string value1, string var2, string value2)
        {
            List<int> ids = findIDs(ot_type, var1, value1, var2, value2);
            for (int k = ids.Count - 1; k >= 0; k--) removeObject(ot_type, ids[k]);
            return ids.Count;
        }

        public csiObject getObject(int ot_type, string var1, string value1, string var2, object value2)
        {
            return getObject(ot_type, var1, value1, var2, Convert.ToString(value2));
        }

        /// <summary>The typology by name from this model, else (bArchivio) from the typologies archive; null when missing.</summary>
        public csiTipologia getTipologia(string nome, bool bArchivio)
        {
            int t = (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA;
            csiTipologia tip = getObject(t, "Nome", nome) as csiTipologia;
            if (tip == null && bArchivio && cmpTipologie != null)
                tip = cmpTipologie.getObject(t, "Nome", nome) as csiTipologia;
            return tip;
        }

        /// <summary>The rows of the type matching a DataTable filter expression, in the given sort order.</summary>
        public csiDataRow[] getCsiDataRowsFS(int ot_type, string filter, string sort)
        {
            return Array.ConvertAll(getDataTable(ot_type).Select(filter, sort), r => new csiDataRow(r));
        }

        /// <summary>The objects of the type linked to an object (their Link equals its getLink()).</summary>
        public csiObject[] getLinkElements(int ot_type, string link)
        {
            return getObjects(ot_type, "Link", link);
        }
    }

    public partial class csiDataRow
    {
        public readonly DataRow row;

        public csiDataRow(DataRow row) { this.row = row; }

        public int getI(string name)
        {
            return row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? Convert.ToInt32(row[name]) : 0;
        }
    }
}
