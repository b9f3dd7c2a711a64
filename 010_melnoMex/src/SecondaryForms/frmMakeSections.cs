/*
 * A modal dialog that edits a set of named section parameters: the caller fills parameters before
 * showing it, Load lists them one per row, and an OK close replaces parameters with the edited
 * values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace melnoMex.SecondaryForms
{
	/// <summary>
	/// The parameters for making the sections, name and value in a grid. On OK bOK is set and
	/// parameters holds the edited values.
	/// </summary>
	public class frmMakeSections : Form
	{
		public Dictionary<string, string> parameters = new Dictionary<string, string>();
		public bool bOK = false;
		DataGridView grid;

		public frmMakeSections()
		{
			this.Text = "Crea sezioni";
			edsDialog.dialogStyle(this, 360, 320);
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.Columns.Add("nome", "Parametro");
			grid.Columns.Add("valore", "Valore");
			grid.Columns[0].ReadOnly = true;
			this.Controls.Add(grid);
			edsDialog.addOkCancel(this);
			// Rows are added on Load, not in the constructor, so values the caller puts in
			// parameters after construction are shown.
			this.Load += delegate { if (parameters != null) foreach (KeyValuePair<string, string> p in parameters) grid.Rows.Add(p.Key, p.Value); };
			this.FormClosed += new FormClosedEventHandler(frmMakeSections_FormClosed);
		}

		void frmMakeSections_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			// A new dictionary is built, so on Cancel the caller's dictionary stays untouched; an
			// empty cell reads as "".
			Dictionary<string, string> p = new Dictionary<string, string>();
			foreach (DataGridViewRow r in grid.Rows)
				p[Convert.ToString(r.Cells[0].Value)] = Convert.ToString(r.Cells[1].Value);
			parameters = p;
			bOK = true;
		}
	}
}
