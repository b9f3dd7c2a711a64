// csiComponent: lookups the tender, registry and archive objects make (objects by two fields, position by name, registry copy).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    public partial class csiComponent
    {
        public CultureInfo csiCulture { get { return CultureInfo.InvariantCulture; } }

        /// <summary>1-based position of the object whose variable var equals value; 0 if none.</summary>
        public static int indexOf(string value, csiObject[] objs, string var)
        {
            for (int i = 1; objs != null && i <= objs.Length; i++)
                if (objs[i - 1] != null && objs[i - 1].getVarS(var).Equals(value)) return i;
            return 0;
        }

        public csiObject[] getObjects(int ot_type, string var, string value)
        {
            return getObjects(ot_type, var, value, "", "", true);
        }

        /// <summary>The objects whose var1 equals value1 and (when var2 is given) var2 equals value2.</summary>
        public csiObject[] getObjects(int ot_type, string var1, string value1, string var2, string value2, bool bInit)
        {
            return findIDs(ot_type, var1, value1, var2, value2).ConvertAll(id => getObject(ot_type, id, bInit)).ToArray();
        }

        /// <summary>
        /// Copies into this model the registry entries (type 100) of the registry archive that it lacks, matched on key;
        /// bReplace also overwrites the ones it has.
        /// </summary>
        public void updateAnagrafica(string key, bool bReplace)
        {
            if (cmpAnagrafica == null || cmpAnagrafica == this) return;
            DataTable src = cmpAnagrafica.getDataTable(100), dst = getDataTable(100);
            if (!src.Columns.Contains(key)) return;
            foreach (DataColumn c in src.Columns)
                if (!dst.Columns.Contains(c.ColumnName)) dst.Columns.Add(c.ColumnName, c.DataType);
            foreach (DataRow r in src.Rows)
            {
                DataRow d = null;
                foreach (DataRow x in dst.Rows)
                    if (Convert.ToString(x[key]).Equals(Convert.ToString(r[key]))) { d = x; break; }
                if (d != null && !bReplace) continue;
                if (d == null) { d = dst.NewRow(); dst.Rows.Add(d); d["ID"] = dst.Rows.Count; }
                foreach (DataColumn c in src.Columns)
                    if (c.ColumnName != "ID") d[c.ColumnName] = r[c.ColumnName];
            }
        }

        public csiObject getObjectAutomatic(int ot_type, int index)
        {
            return getObject(ot_type, index);
        }

        /// <summary>The tables of the type, as a data set of its own (a copy), for a caller that writes or reads it whole.</summary>
        public DataSet getDataSet(int ot_type)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(getDataTable(ot_type).Copy());
            return ds;
        }

        /// <summary>The municipalities (type 108) written to an XML file.</summary>
        public void saveComuni(string filename)
        {
            getDataSet(108).WriteXml(filename, XmlWriteMode.WriteSchema);
        }

        /// <summary>A new association (type 162) between two linked objects.</summary>
        public csiAssociazione addAssociazione(string link1, string tipo, string link2)
        {
            csiAssociazione a = new csiAssociazione(this);
            a.createDataRow();
            a.setDefault();
            a.Link1 = link1;
            a.Tipo = tipo;
            a.Link2 = link2;
            addNewObject(a);
            return a;
        }

        /// <summary>The kinds of element a theme can act on: the object classes of the model.</summary>
        public string[] checkElementiTema()
        {
            string[] names = getRegisters(1);
            return names.Length > 0 ? names : new string[] { "(non assegnato)" };
        }

        /// <summary>The objects whose rows pass a DataTable filter expression.</summary>
        public csiObject[] getObjects(int ot_type, string filter)
        {
            return getObjectsFS(ot_type, filter, "");
        }

        /// <summary>The archive component by its name (comuni, tipibase, tipologie, anagrafica, prezzi, territorio); null if not loaded.</summary>
        public csiComponent getCmpArchivio(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "comuni": return cmpComuni;
                case "tipibase": return cmpTipiBase;
                case "tipologie": return cmpTipologie;
                case "anagrafica": return cmpAnagrafica;
                case "prezzi": return cmpPrezzi;
                case "territorio": return cmpTerritorio;
            }
            return null;
        }

        public csiObject[] getObjects(int ot_type, string var, string value, bool bInit)
        {
            return getObjects(ot_type, var, value, "", "", bInit);
        }

        public csiObject getObject(int ot_type, string var1, string value1, string var2, string value2)
        {
            csiObject[] o = getObjects(ot_type, var1, value1, var2, value2, true);
            return o.Length > 0 ? o[0] : null;
        }

        /// <summary>The first free value prefix+n of the variable among the objects of the type.</summary>
        public string getNextName(int ot_type, string var, string prefix)
        {
            int n = getDataCount(ot_type) + 1;
            while (getDataCount(ot_type, var, prefix + n.ToString()) > 0) n++;
            return prefix + n.ToString();
        }

        /// <summary>Statistics of a numeric variable over the objects of the type: { count, sum, min, max, mean }; all 0 if none.</summary>
        public double[] getStatisticData2(int ot_type, string var)
        {
            return getStatisticData2(ot_type, var, "", "");
        }

        public double[] getStatisticData2(int ot_type, string var, string filterVar, string filterValue)
        {
            DataTable t = getDataTable(ot_type);
            if (filterVar == null) filterVar = "";
            if (!t.Columns.Contains(var) || (filterVar != "" && !t.Columns.Contains(filterVar))) return new double[5];
            List<double> v = new List<double>();
            foreach (DataRow r in t.Rows)
                if ((filterVar == "" || Convert.ToString(r[filterVar]).Equals(filterValue)) && r[var] != DBNull.Value)
                    v.Add(Convert.ToDouble(r[var], CultureInfo.InvariantCulture));
            if (v.Count == 0) return new double[5];
            double sum = 0, min = double.MaxValue, max = double.MinValue;
            foreach (double x in v) { sum += x; min = Math.Min(min, x); max = Math.Max(max, x); }
            return new double[] { v.Count, sum, min, max, sum / v.Count };
        }
    }
}
