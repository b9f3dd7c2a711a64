// NTC 2008 tables a project can edit: Tab. 2.5.I (combination coefficients psi of the variable actions) and Tab. 2.6.I (partial factors of the actions at the ULS), stored as text.
using System;
using System.Data;
using System.Globalization;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Both tables are held as text, with ';' between rows and '|' between fields. The getTable
    /// methods parse that text into a DataTable and the getData methods write a DataTable back to
    /// the same form, so a project can store an edited table as one string.
    /// </summary>
    public static class NTC08
    {
        /// <summary>
        /// Each row holds the action, then psi0, psi1 and psi2.
        /// </summary>
        const string tab2_5_I =
            "Categoria A - Ambienti ad uso residenziale|0.7|0.5|0.3;" +
            "Categoria B - Uffici|0.7|0.5|0.3;" +
            "Categoria C - Ambienti suscettibili di affollamento|0.7|0.7|0.6;" +
            "Categoria D - Ambienti ad uso commerciale|0.7|0.7|0.6;" +
            "Categoria E - Biblioteche, archivi, magazzini e ambienti ad uso industriale|1.0|0.9|0.8;" +
            "Categoria F - Rimesse e parcheggi (autoveicoli di peso <= 30 kN)|0.7|0.7|0.6;" +
            "Categoria G - Rimesse e parcheggi (autoveicoli di peso > 30 kN)|0.7|0.5|0.3;" +
            "Categoria H - Coperture|0.0|0.0|0.0;" +
            "Vento|0.6|0.2|0.0;" +
            "Neve (a quota <= 1000 m s.l.m.)|0.5|0.2|0.0;" +
            "Neve (a quota > 1000 m s.l.m.)|0.7|0.5|0.2;" +
            "Variazioni termiche|0.6|0.5|0.0";

        /// <summary>
        /// Each row holds the load, then its effect (favourable or unfavourable), then the factors
        /// for EQU, A1 and A2.
        /// </summary>
        const string tab2_6_I =
            "Carichi permanenti G1|favorevoli|0.9|1.0|1.0;" +
            "Carichi permanenti G1|sfavorevoli|1.1|1.3|1.0;" +
            "Carichi permanenti non strutturali G2|favorevoli|0.0|0.0|0.0;" +
            "Carichi permanenti non strutturali G2|sfavorevoli|1.5|1.5|1.3;" +
            "Carichi variabili Q|favorevoli|0.0|0.0|0.0;" +
            "Carichi variabili Q|sfavorevoli|1.5|1.5|1.3";

        /// <summary>Tab. 2.5.I from its stored text ("" gives the code's values): Azione, psi0, psi1, psi2.</summary>
        public static DataTable getTableTab2_5_I(string data)
        {
            // Only an exactly empty string selects the built-in values; any other text is parsed
            // as it stands.
            return toTable("Tab2_5_I", data == "" ? tab2_5_I : data, new string[] { "Azione" }, new string[] { "psi0", "psi1", "psi2" });
        }

        public static string getDataTab2_5_I(DataTable table) { return toData(table); }

        /// <summary>Tab. 2.6.I from its stored text ("" gives the code's values): Carichi, Effetto, EQU, A1, A2.</summary>
        public static DataTable getTableTab2_6_I(string data)
        {
            return toTable("Tab2_6_I", data == "" ? tab2_6_I : data, new string[] { "Carichi", "Effetto" }, new string[] { "EQU", "A1", "A2" });
        }

        public static string getDataTab2_6_I(DataTable table) { return toData(table); }

        // Rows are separated by ';' and fields by '|', numbers in invariant culture.
        static DataTable toTable(string name, string data, string[] text, string[] numbers)
        {
            DataTable t = new DataTable(name);
            foreach (string c in text) t.Columns.Add(c, typeof(string));
            foreach (string c in numbers) t.Columns.Add(c, typeof(double));
            // RemoveEmptyEntries drops the empty pieces left by a trailing ';' or by ";;", so they
            // add no row.
            foreach (string r in data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = r.Split('|');
                // If any row has the wrong number of fields, the whole table comes back null, even
                // when earlier rows were fine. A Tab. 2.6.I row with only four fields is one such
                // case.
                if (f.Length != t.Columns.Count) return null;
                DataRow row = t.NewRow();
                for (int i = 0; i < f.Length; i++)
                    row[i] = i < text.Length ? (object)f[i] : double.Parse(f[i], CultureInfo.InvariantCulture);
                t.Rows.Add(row);
            }
            return t;
        }

        static string toData(DataTable table)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow r in table.Rows)
            {
                // The ';' goes before every row except the first, so the text neither starts nor
                // ends with a separator.
                if (sb.Length > 0) sb.Append(';');
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (i > 0) sb.Append('|');
                    object v = r[i];
                    // Doubles use the "R" format, so parsing them back in toTable gives the same
                    // value. Other values go through Convert.ToString.
                    sb.Append(v is double ? ((double)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v));
                }
            }
            return sb.ToString();
        }
    }
}
