// csiComponent: the model written as an SQL script (menu ExportSQL) and as JSON (menu SaveAsJson).
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace selbeZa
{
    public partial class csiComponent
    {
        static string sqlType(Type t)
        {
            if (t == typeof(int) || t == typeof(long) || t == typeof(short)) return "INTEGER";
            if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) return "REAL";
            if (t == typeof(bool)) return "BOOLEAN";
            if (t == typeof(DateTime)) return "TIMESTAMP";
            return "TEXT";
        }

        static string sqlValue(object v)
        {
            if (v == null || v == DBNull.Value) return "NULL";
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is DateTime) return "'" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (v is IFormattable && !(v is string)) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            return "'" + v.ToString().Replace("'", "''") + "'";
        }

        /// <summary>
        /// Writes every table of the model (one per object type, "T&lt;type&gt;") as SQL: with bCreate
        /// a CREATE TABLE with its columns, with bInsert one INSERT per object. The writer is closed.
        /// </summary>
        public void ExportSQL(TextWriter w, bool bCreate, bool bInsert)
        {
            try
            {
                foreach (DataTable t in data.Tables)
                {
                    List<string> cols = new List<string>();
                    foreach (DataColumn c in t.Columns) cols.Add("\"" + c.ColumnName.Replace("\"", "\"\"") + "\"");
                    if (bCreate)
                    {
                        List<string> defs = new List<string>();
                        for (int i = 0; i < t.Columns.Count; i++) defs.Add(cols[i] + " " + sqlType(t.Columns[i].DataType));
                        w.WriteLine("CREATE TABLE \"" + t.TableName + "\" (" + string.Join(", ", defs) + ");");
                    }
                    if (bInsert)
                        foreach (DataRow r in t.Rows)
                        {
                            if (r.RowState == DataRowState.Deleted) continue;
                            List<string> vals = new List<string>();
                            foreach (DataColumn c in t.Columns) vals.Add(sqlValue(r[c]));
                            w.WriteLine("INSERT INTO \"" + t.TableName + "\" (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", vals) + ");");
                        }
                }
            }
            finally
            {
                w.Close();
            }
        }

        /// <summary>
        /// Writes the model beside its file as model.json: an object that maps each object type's
        /// name to the list of its objects, each a map of variable to value.
        /// </summary>
        public void SaveAsJsonByMap()
        {
            Dictionary<string, List<Dictionary<string, object>>> map = new Dictionary<string, List<Dictionary<string, object>>>();
            foreach (csiObject o in registered.Values)
            {
                DataTable t = getDataTable(o.csiType());
                List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
                foreach (DataRow r in t.Rows)
                {
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (DataColumn c in t.Columns) d[c.ColumnName] = r[c] == DBNull.Value ? null : r[c];
                    rows.Add(d);
                }
                map[o.objectName()] = rows;
            }
            string filename = Path.ChangeExtension(getActiveFileName(0), "json");
            File.WriteAllText(filename, JsonConvert.SerializeObject(map, Formatting.Indented));
            csiActionCommand.ShowMessage(this, this, filename + " salvato con successo");
        }
    }
}
