/*
 * Small modal input dialogs built with the edsDialog helpers. Most take their starting values
 * through public fields or properties set before they are shown and fill their controls on Load.
 * On OK they check the edited values and copy them back into those fields in FormClosing or
 * FormClosed. A check that fails shows a message and cancels the close so the user can correct it,
 * while on Cancel the handlers return without copying. frmLocalCoordsEditor also converts between
 * length units through a shared static pair of unit names.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// Asks a point as latitude and longitude. On OK Poi holds the place found there (its city
	/// is empty when none is found).
	/// </summary>
	public class frmLatLonDialog : Form
	{
		public csiComponent component;
		public POI Poi;
		TextBox txtLat, txtLon;

		public frmLatLonDialog()
		{
			this.Text = "Coordinate geografiche";
			edsDialog.dialogStyle(this, 300, 110);
			TableLayoutPanel t = edsDialog.addTable(this);
			txtLat = edsDialog.addField(t, "Latitudine");
			txtLon = edsDialog.addField(t, "Longitudine");
			edsDialog.addOkCancel(this);
			this.FormClosing += new FormClosingEventHandler(frmLatLonDialog_FormClosing);
		}

		/// <summary>
		/// Lat and Lon read and write the text boxes directly, so they can be preset before
		/// ShowDialog and still hold the typed text after Cancel.
		/// </summary>
		public string Lat { get { return txtLat.Text; } set { txtLat.Text = value; } }
		public string Lon { get { return txtLon.Text; } set { txtLon.Text = value; } }

		void frmLatLonDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			double lat, lon;
			// double.TryParse uses the current culture, so the decimal separator must match the
			// system setting.
			if (!double.TryParse(Lat, out lat) || !double.TryParse(Lon, out lon))
			{
				MessageBox.Show("Coordinate non valide");
				e.Cancel = true;
				return;
			}
			// With valid coordinates, a reverse lookup gives the place. When it returns null, a
			// POI is built from the coordinates alone, written in invariant culture so that 45.5
			// stays "45.5" whatever the locale.
			Poi = maps.getGeoPositionReverse(lat, lon);
			if (Poi == null) Poi = new POI(new GeoCodePOI { lat = lat.ToString(CultureInfo.InvariantCulture), lon = lon.ToString(CultureInfo.InvariantCulture) });
		}
	}

	/// <summary>The restraint of a plane-frame joint: vincolo as "XYR", 1 for a blocked movement.</summary>
	public class frmVincolo2DDialog : Form
	{
		public csiComponent component;
		CheckBox chkX, chkY, chkR;

		public frmVincolo2DDialog()
		{
			this.Text = "Vincolo";
			edsDialog.dialogStyle(this, 220, 130);
			FlowLayoutPanel p = new FlowLayoutPanel();
			p.Dock = DockStyle.Fill;
			p.FlowDirection = FlowDirection.TopDown;
			chkX = new CheckBox(); chkX.Text = "Blocca X";
			chkY = new CheckBox(); chkY.Text = "Blocca Y";
			chkR = new CheckBox(); chkR.Text = "Blocca rotazione";
			p.Controls.AddRange(new Control[] { chkX, chkY, chkR });
			this.Controls.Add(p);
			edsDialog.addOkCancel(this);
		}

		public string vincolo
		{
			get
			{
				// The text is built from an empty Vincolo2D with only the three flags set from the
				// boxes.
				Vincolo2D v = new Vincolo2D("");
				v.bloccaX = chkX.Checked;
				v.bloccaY = chkY.Checked;
				v.bloccaRotazione = chkR.Checked;
				return v.ToString();
			}
			set
			{
				// Setting the property parses the text and ticks the boxes; this can be done
				// before the dialog is shown, since the boxes exist from the constructor.
				Vincolo2D v = new Vincolo2D(value);
				chkX.Checked = v.bloccaX;
				chkY.Checked = v.bloccaY;
				chkR.Checked = v.bloccaRotazione;
			}
		}
	}

	/// <summary>Asks the X and Y of a reference point rif.</summary>
	public class frmGetRifInfo : Form
	{
		public csiRifInfo rif;
		TextBox txtX, txtY;

		public frmGetRifInfo()
		{
			edsDialog.dialogStyle(this, 300, 110);
			TableLayoutPanel t = edsDialog.addTable(this);
			txtX = edsDialog.addField(t, "X");
			txtY = edsDialog.addField(t, "Y");
			edsDialog.addOkCancel(this);
			this.Load += delegate { if (rif != null) { txtX.Text = rif.x.ToString(); txtY.Text = rif.y.ToString(); } };
			this.FormClosing += new FormClosingEventHandler(frmGetRifInfo_FormClosing);
		}

		void frmGetRifInfo_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Without a rif there is nothing to fill, so the close is not checked at all.
			if (this.DialogResult != DialogResult.OK || rif == null) return;
			double x, y;
			if (!double.TryParse(txtX.Text, out x) || !double.TryParse(txtY.Text, out y))
			{
				MessageBox.Show("Coordinate non valide");
				e.Cancel = true;
				return;
			}
			// Both values are parsed before either is written, so a bad Y leaves rif unchanged.
			rif.x = x;
			rif.y = y;
		}
	}

	/// <summary>Picks one of the types ot_types; ot_type is the one chosen.</summary>
	public class frmSelectType : Form
	{
		public string[] ot_types;
		ListBox list;

		public frmSelectType()
		{
			edsDialog.dialogStyle(this, 260, 300);
			list = new ListBox();
			list.Dock = DockStyle.Fill;
			// Setting DialogResult on a modal form closes it, so a double-click works as OK.
			list.DoubleClick += delegate { if (list.SelectedIndex >= 0) { this.DialogResult = DialogResult.OK; } };
			this.Controls.Add(list);
			edsDialog.addOkCancel(this);
			this.Load += delegate
			{
				if (ot_types != null) list.Items.AddRange(ot_types);
				if (list.Items.Count > 0) list.SelectedIndex = 0;
			};
		}

		public string ot_type
		{
			// With nothing selected it falls back to the first type, or to "" when there are none.
			get { return list.SelectedItem == null ? (ot_types != null && ot_types.Length > 0 ? ot_types[0] : "") : list.SelectedItem.ToString(); }
		}
	}

	/// <summary>Chooses where objects are taken from: the model or the shared archive (bCondiviso).</summary>
	public class frmSelectArchivio : Form
	{
		public bool bCondiviso = false;
		RadioButton rbModello, rbCondiviso;

		public frmSelectArchivio()
		{
			edsDialog.dialogStyle(this, 240, 100);
			FlowLayoutPanel p = new FlowLayoutPanel();
			p.Dock = DockStyle.Fill;
			p.FlowDirection = FlowDirection.TopDown;
			rbModello = new RadioButton(); rbModello.Text = "Modello"; rbModello.AutoSize = true; rbModello.Checked = true;
			rbCondiviso = new RadioButton(); rbCondiviso.Text = "Archivio condiviso"; rbCondiviso.AutoSize = true;
			p.Controls.Add(rbModello);
			p.Controls.Add(rbCondiviso);
			this.Controls.Add(p);
			edsDialog.addOkCancel(this);
			// The choice is read only on OK; otherwise bCondiviso keeps its value, false by
			// default.
			this.FormClosed += delegate { if (this.DialogResult == DialogResult.OK) bCondiviso = rbCondiviso.Checked; };
		}
	}

	/// <summary>
	/// A text editor: as a dialog (bOKCancel) it edits a text given with SetText; as a window it
	/// shows a file opened with LoadFile and saves it back with Salva.
	/// </summary>
	public class frmTextEditor : Form
	{
		public bool bOKCancel = false;
		TextBox text;
		Button save;
		string filename = "";

		public frmTextEditor()
		{
			this.Size = new Size(640, 480);
			text = new TextBox();
			text.Multiline = true;
			text.ScrollBars = ScrollBars.Both;
			text.WordWrap = false;
			text.Dock = DockStyle.Fill;
			text.Font = new Font(FontFamily.GenericMonospace, 9);
			this.Controls.Add(text);
			this.Load += new EventHandler(frmTextEditor_Load);
		}

		void frmTextEditor_Load(object sender, EventArgs e)
		{
			// bOKCancel is read at Load, so it must be set before the form is shown.
			if (bOKCancel)
			{
				edsDialog.addOkCancel(this);
				// Clearing AcceptButton lets Enter add a new line in the multi-line text instead
				// of closing the dialog.
				this.AcceptButton = null;
				return;
			}
			save = new Button();
			save.Text = "Salva";
			save.Dock = DockStyle.Bottom;
			save.Enabled = false;
			// Save writes the box's text over the file last given to LoadFile.
			save.Click += delegate { File.WriteAllText(filename, text.Text); };
			this.Controls.Add(save);
		}

		public void LoadFile(string filename)
		{
			this.filename = filename;
			text.Text = File.ReadAllText(filename);
			this.Text = Path.GetFileName(filename);
			if (save != null) save.Enabled = true;
		}

		/// <summary>
		/// The box exists from the constructor, so text can be set before the dialog is shown and
		/// read back with GetText after it closes.
		/// </summary>
		public void SetText(string s) { text.Text = s; }

		public string GetText() { return text.Text; }
	}

	/// <summary>Writes an expression.</summary>
	public class frmExpressionEditor : Form
	{
		public frmExpressionEditor()
		{
			this.Text = "Espressione";
			edsDialog.dialogStyle(this, 400, 120);
			TextBox text = new TextBox();
			text.Multiline = true;
			text.Dock = DockStyle.Fill;
			this.Controls.Add(text);
			edsDialog.addOkCancel(this);
			this.AcceptButton = null;
		}
	}

	/// <summary>Chooses a drawing colour: by layer, by block, foreground or a colour.</summary>
	public class frmVectorDrawColorDialog : Form
	{
		/// <summary>
		/// Holds the colour shown on Load and, after OK, the chosen one.
		/// </summary>
		public csiColor color = new csiColor();
		RadioButton rbLayer, rbBlock, rbFore, rbColor;
		Button btnColor;

		public frmVectorDrawColorDialog()
		{
			this.Text = "Colore";
			edsDialog.dialogStyle(this, 240, 170);
			FlowLayoutPanel p = new FlowLayoutPanel();
			p.Dock = DockStyle.Fill;
			p.FlowDirection = FlowDirection.TopDown;
			rbLayer = new RadioButton(); rbLayer.Text = "ByLayer";
			rbBlock = new RadioButton(); rbBlock.Text = "ByBlock";
			rbFore = new RadioButton(); rbFore.Text = "Foreground";
			rbColor = new RadioButton(); rbColor.Text = "Colore";
			btnColor = new Button(); btnColor.Text = "..."; btnColor.Width = 60;
			btnColor.Click += new EventHandler(btnColor_Click);
			p.Controls.AddRange(new Control[] { rbLayer, rbBlock, rbFore, rbColor, btnColor });
			this.Controls.Add(p);
			edsDialog.addOkCancel(this);
			this.Load += new EventHandler(frmVectorDrawColorDialog_Load);
			this.FormClosed += new FormClosedEventHandler(frmVectorDrawColorDialog_FormClosed);
		}

		void frmVectorDrawColorDialog_Load(object sender, EventArgs e)
		{
			rbLayer.Checked = color.ByLayer;
			rbBlock.Checked = color.ByBlock;
			rbFore.Checked = color.Foreground;
			// The Colore option is chosen when none of the three special modes is set; the
			// button's back colour keeps the RGB value shown.
			rbColor.Checked = !color.ByLayer && !color.ByBlock && !color.Foreground;
			btnColor.BackColor = Color.FromArgb(color.Red, color.Green, color.Blue);
		}

		void btnColor_Click(object sender, EventArgs e)
		{
			ColorDialog d = new ColorDialog();
			d.Color = btnColor.BackColor;
			if (d.ShowDialog() == DialogResult.OK)
			{
				btnColor.BackColor = d.Color;
				// Picking a colour also selects the Colore option, so the new colour is what OK
				// returns.
				rbColor.Checked = true;
			}
		}

		void frmVectorDrawColorDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			// The special modes map to csiColor's shared instances; otherwise a new colour is made
			// from the button's RGB.
			if (rbLayer.Checked) color = csiColor.byLayer;
			else if (rbBlock.Checked) color = csiColor.byBlock;
			else if (rbFore.Checked) color = csiColor.foreground;
			else color = new csiColor(btnColor.BackColor.R, btnColor.BackColor.G, btnColor.BackColor.B);
		}
	}

	/// <summary>The 24 hourly coefficients of a time pattern.</summary>
	public class frmTimePattern : Form
	{
		/// <summary>
		/// Index i holds the coefficient of hour i, shown as "i-(i+1)"; for example, index 7
		/// appears as "7-8".
		/// </summary>
		public double[] coeff = new double[24];
		DataGridView grid;

		public frmTimePattern()
		{
			this.Text = "Coefficienti orari";
			edsDialog.dialogStyle(this, 260, 480);
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.Columns.Add("ora", "Ora");
			grid.Columns.Add("coeff", "Coefficiente");
			grid.Columns[0].ReadOnly = true;
			this.Controls.Add(grid);
			edsDialog.addOkCancel(this);
			this.Load += delegate
			{
				// There is one row per coefficient, so the closing check can index rows and coeff
				// alike.
				for (int i = 0; i < coeff.Length; i++) grid.Rows.Add(i.ToString() + "-" + (i + 1).ToString(), coeff[i]);
			};
			this.FormClosing += new FormClosingEventHandler(frmTimePattern_FormClosing);
		}

		void frmTimePattern_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			// Values are parsed into a new array, and coeff is replaced only when all of them
			// parse; one bad cell cancels the close and names its hour.
			double[] c = new double[coeff.Length];
			for (int i = 0; i < c.Length; i++)
				if (!double.TryParse(Convert.ToString(grid.Rows[i].Cells[1].Value), out c[i]))
				{
					MessageBox.Show("Coefficiente non valido all'ora " + i.ToString());
					e.Cancel = true;
					return;
				}
			coeff = c;
		}
	}

	/// <summary>A time series: the dates and values of pTimes in a grid.</summary>
	public class frmTimeSeries : Form
	{
		/// <summary>
		/// Dates are shown with DateTime.ToString in the current culture and parsed back with it on
		/// OK.
		/// </summary>
		public List<pointTime> pTimes = new List<pointTime>();
		DataGridView grid;

		public frmTimeSeries()
		{
			this.Text = "Serie temporale";
			edsDialog.dialogStyle(this, 360, 420);
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.Columns.Add("data", "Data");
			grid.Columns.Add("valore", "Valore");
			this.Controls.Add(grid);
			edsDialog.addOkCancel(this);
			this.Load += delegate { foreach (pointTime p in pTimes) grid.Rows.Add(p.time.ToString(), p.value); };
			this.FormClosing += new FormClosingEventHandler(frmTimeSeries_FormClosing);
		}

		void frmTimeSeries_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			List<pointTime> l = new List<pointTime>();
			foreach (DataGridViewRow r in grid.Rows)
			{
				// The grid allows adding rows, so its empty new row at the bottom is skipped.
				if (r.IsNewRow) continue;
				DateTime t;
				double v;
				if (!DateTime.TryParse(Convert.ToString(r.Cells[0].Value), out t) || !double.TryParse(Convert.ToString(r.Cells[1].Value), out v))
				{
					MessageBox.Show("Valore non valido alla riga " + (r.Index + 1).ToString());
					e.Cancel = true;
					return;
				}
				// Rows keep their grid order; no sorting by date is done.
				l.Add(new pointTime(t, v));
			}
			pTimes = l;
		}
	}

	/// <summary>
	/// The local coordinates of a shape: coordinate comes in the unit uIn and is edited in the
	/// unit uEdit (both lengths, e.g. "m", "cm"); with bCoord2D only X and Y are shown.
	/// </summary>
	public class frmLocalCoordsEditor : Form
	{
		/// <summary>
		/// These fields are static, so units set once apply to every editor opened afterwards.
		/// </summary>
		public static string uIn = "";
		public static string uEdit = "";
		public point3D[] coordinate;
		public bool bCoord2D;
		DataGridView grid;

		/// <summary>
		/// Metres per unit for each length name known to factor; names are matched exactly, case
		/// included.
		/// </summary>
		static readonly Dictionary<string, double> metres = new Dictionary<string, double>
		{
			{ "mm", 0.001 }, { "cm", 0.01 }, { "m", 1 }, { "km", 1000 }, { "inch", 0.0254 }, { "ft", 0.3048 }, { "yd", 0.9144 }, { "mi", 1609.344 }
		};

		/// <summary>How many edit units one input unit is; 1 when either unit is not a known length.</summary>
		public static double factor()
		{
			double a, b;
			if (uIn == null || uEdit == null || !metres.TryGetValue(uIn, out a) || !metres.TryGetValue(uEdit, out b)) return 1;
			// Example: uIn "m" and uEdit "cm" give 1 / 0.01 = 100, so 2.5 m shows as 250; "cm" to
			// "m" gives 0.01.
			return a / b;
		}

		public frmLocalCoordsEditor()
		{
			this.Text = "Coordinate locali";
			edsDialog.dialogStyle(this, 380, 420);
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.Columns.Add("x", "X");
			grid.Columns.Add("y", "Y");
			grid.Columns.Add("z", "Z");
			this.Controls.Add(grid);
			edsDialog.addOkCancel(this);
			this.Load += new EventHandler(frmLocalCoordsEditor_Load);
			this.FormClosing += new FormClosingEventHandler(frmLocalCoordsEditor_FormClosing);
		}

		void frmLocalCoordsEditor_Load(object sender, EventArgs e)
		{
			// The edit unit is added to the title, for example "Coordinate locali [cm]".
			if (uEdit != "") this.Text += " [" + uEdit + "]";
			// In 2D the Z column is hidden but still holds the loaded Z values, which are written
			// back on OK.
			grid.Columns[2].Visible = !bCoord2D;
			double f = factor();
			if (coordinate != null)
				foreach (point3D p in coordinate) grid.Rows.Add(p.x * f, p.y * f, p.z * f);
		}

		void frmLocalCoordsEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			double f = factor();
			List<point3D> l = new List<point3D>();
			foreach (DataGridViewRow r in grid.Rows)
			{
				if (r.IsNewRow) continue;
				double[] v = new double[3];
				for (int i = 0; i < 3; i++)
				{
					string s = Convert.ToString(r.Cells[i].Value);
					// An empty Z cell, as in rows added while the Z column is hidden, reads as 0.
					if (s == "" && (i == 2)) continue;
					if (!double.TryParse(s, out v[i]))
					{
						MessageBox.Show("Coordinata non valida alla riga " + (r.Index + 1).ToString());
						e.Cancel = true;
						return;
					}
				}
				// Dividing by the factor returns to the input unit: 250 edited in cm with uIn "m"
				// becomes 2.5.
				l.Add(new point3D(v[0] / f, v[1] / f, v[2] / f));
			}
			// The array is rebuilt from the grid, so added or deleted rows change the point count.
			coordinate = l.ToArray();
		}
	}
}
