// The chart of a parameter's point list: the title and axis titles, and each series' points in a table.
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
	public class frmFlexibleChart : Form
	{
		public csiChartData chartData;

		public frmFlexibleChart()
		{
			this.Size = new System.Drawing.Size(500, 400);
			this.Load += new EventHandler(frmFlexibleChart_Load);
		}

		void frmFlexibleChart_Load(object sender, EventArgs e)
		{
			// With no chart data the window opens empty and keeps its default title.
			if (chartData == null) return;
			this.Text = chartData.Title;
			DataGridView grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.Columns.Add("Serie", "Serie");
			// A missing axis title falls back to X or Y.
			grid.Columns.Add("X", chartData.AsseXTitle ?? "X");
			grid.Columns.Add("Y", chartData.AsseYTitle ?? "Y");
			foreach (csiSeriesData s in chartData.series)
			{
				// Only csiSeriesDataChart series have points to list; others are skipped.
				csiSeriesDataChart sc = s as csiSeriesDataChart;
				if (sc == null) continue;
				// One row per point, each labelled with its series name.
				foreach (point2D p in sc.points) grid.Rows.Add(sc.name, p.x, p.y);
			}
			this.Controls.Add(grid);
		}
	}
}
