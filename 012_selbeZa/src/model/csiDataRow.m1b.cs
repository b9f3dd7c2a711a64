// csiDataRow: a flag of the row.
using System;

namespace selbeZa
{
    public partial class csiDataRow
    {
        /// <summary>The flag's value; false when the row has no such column or no value.</summary>
        public bool getB(string name)
        {
            return row.Table.Columns.Contains(name) && row[name] != DBNull.Value && Convert.ToBoolean(row[name]);
        }
    }
}
