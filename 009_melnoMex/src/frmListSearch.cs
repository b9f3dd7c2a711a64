using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Search window of the lists: finds the typed text in the cells of the list's grid, starting
    /// after the current cell, and makes the found cell current.
    /// </summary>
    public class frmListSearch : Form
    {
        public DataGridView grid;
        public IEdsListView view;

        private TextBox txtFind;
        private Button btnFind;
        private CheckBox chkCase;

        public frmListSearch()
        {
            txtFind = new TextBox { Left = 8, Top = 10, Width = 200 };
            btnFind = new Button { Left = 216, Top = 8, Width = 70, Text = "Cerca" };
            chkCase = new CheckBox { Left = 8, Top = 36, Width = 200, Text = "Maiuscole/minuscole" };
            btnFind.Click += (s, e) => findNext();
            Controls.AddRange(new Control[] { txtFind, btnFind, chkCase });
            AcceptButton = btnFind;
            Text = "Cerca";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new System.Drawing.Size(294, 62);
        }

        /// <summary>
        /// Looks row by row, cell by cell, after the current cell and wraps at the end.
        /// Returns false when no cell holds the text.
        /// </summary>
        public bool findNext()
        {
            string text = txtFind.Text;
            if (grid == null || text.Length == 0 || grid.RowCount == 0 || grid.ColumnCount == 0) return false;
            StringComparison cmp = chkCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int cols = grid.ColumnCount;
            int total = grid.RowCount * cols;
            int start = grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex * cols + grid.CurrentCell.ColumnIndex;
            for (int k = 1; k <= total; k++)
            {
                int n = (start + k) % total;
                DataGridViewCell cell = grid.Rows[n / cols].Cells[n % cols];
                if (!cell.Visible || cell.FormattedValue == null) continue;
                if (cell.FormattedValue.ToString().IndexOf(text, cmp) >= 0)
                {
                    grid.CurrentCell = cell;
                    return true;
                }
            }
            return false;
        }
    }
}
