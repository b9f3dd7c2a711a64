// Plain-text report: lines, separators and column-aligned tables, written to a file on close.
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Lines are held in memory and nothing reaches disk until close.
    /// </summary>
    public class TextDocument
    {
        private List<string> lines = new List<string>();
        private string tableTitle;
        private List<string[]> tableRows;

        public void add(string line)
        {
            lines.Add(line);
        }

        public void addSeparator()
        {
            lines.Add(new string('-', 80));
        }

        /// <summary>
        /// The header becomes row 0, and any table started but not ended is discarded.
        /// </summary>
        public void startTable(string title, string[] headers)
        {
            tableTitle = title;
            tableRows = new List<string[]> { headers };
        }

        /// <summary>
        /// This needs startTable first, because after endTable tableRows is null.
        /// </summary>
        public void addRowTable(params string[] cells)
        {
            tableRows.Add(cells);
        }

        // Each column is as wide as its longest cell; columns are two spaces apart.
        public void endTable()
        {
            List<int> widths = new List<int>();
            foreach (string[] row in tableRows)
                for (int i = 0; i < row.Length; i++)
                {
                    int len = (row[i] ?? "").Length;
                    // Rows may have different cell counts, and a longer row adds new columns.
                    if (i == widths.Count)
                        widths.Add(len);
                    else
                        widths[i] = Math.Max(widths[i], len);
                }

            lines.Add(tableTitle);
            for (int r = 0; r < tableRows.Count; r++)
            {
                lines.Add(formatRow(tableRows[r], widths));
                // A dash row as wide as each column goes right under the header.
                if (r == 0)
                    lines.Add(formatRow(widths.ConvertAll(w => new string('-', w)).ToArray(), widths));
            }
            lines.Add("");
            // The table is cleared, so the next table needs startTable again.
            tableRows = null;
        }

        private static string formatRow(string[] cells, List<int> widths)
        {
            string s = "";
            for (int i = 0; i < cells.Length; i++)
                s += (i > 0 ? "  " : "") + (cells[i] ?? "").PadRight(widths[i]);
            // Trimming drops the padding that follows the last cell.
            return s.TrimEnd();
        }

        public void close(string filename)
        {
            // An existing file is overwritten.
            File.WriteAllLines(filename, lines);
        }
    }
}
