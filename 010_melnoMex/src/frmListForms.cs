/*
 * Holds the model's WinForms dialogs. Each one is set up by assigning its public fields after
 * construction and before it is shown, because its Load handler reads those fields to fill a list,
 * grid, chart or slider. Results go back in one of two ways. Some act in a FormClosed handler that
 * only does something when DialogResult is OK: opening a recent model, copying children, filling
 * objectsTo or retObj, sending mail. Others act at once from their own buttons. Several forms
 * share the edsDialog helpers for size, fields and OK/Cancel buttons, and the "type;ID" parent key
 * comes from frmCopyChildreen.parentOf.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// A list of messages linked to objects (warnings, links). Double-clicking a message whose link
	/// is "type.ID" selects that object in the model's views.
	/// </summary>
	public class frmLinkList : Form
	{
		/// <summary>
		/// Read only once, in Load, so messages assigned after the form has loaded are never
		/// listed.
		/// </summary>
		public csiObjectMsgLink[] list;
		public csiComponent component;
		ListBox lst;

		public frmLinkList()
		{
			this.Size = new System.Drawing.Size(520, 300);
			lst = new ListBox();
			lst.Dock = DockStyle.Fill;
			lst.HorizontalScrollbar = true;
			lst.DoubleClick += new EventHandler(lst_DoubleClick);
			this.Controls.Add(lst);
			// Filling in Load rather than in the constructor lets the caller assign list after new
			// and before Show.
			this.Load += delegate { if (list != null) lst.Items.AddRange(list); };
		}

		void lst_DoubleClick(object sender, EventArgs e)
		{
			csiObjectMsgLink m = lst.SelectedItem as csiObjectMsgLink;
			if (m == null) return;
			// A message's own component wins over the form's; if both are null the double-click
			// does nothing.
			csiComponent cmp = m.component ?? component;
			// Example: link "3.12" splits into ["3","12"] and selects type 3, ID 12. Links such as
			// "12", "a.b" or "1.2.3" fail the checks below and are ignored silently.
			string[] s = m.link.Split('.');
			int ot_type, objID;
			if (cmp != null && s.Length == 2 && int.TryParse(s[0], out ot_type) && int.TryParse(s[1], out objID))
				cmp.SelectObjectInViews(ot_type, objID);
		}
	}

	/// <summary>The messages of the model; Cancella empties them.</summary>
	public class frmMessageList : Form
	{
		public csiComponent component;
		ListBox lst;

		public frmMessageList()
		{
			this.Text = "Messaggi";
			edsDialog.dialogStyle(this, 520, 300);
			lst = new ListBox();
			lst.Dock = DockStyle.Fill;
			lst.HorizontalScrollbar = true;
			this.Controls.Add(lst);
			Button clear = new Button();
			clear.Text = "Cancella";
			clear.Dock = DockStyle.Bottom;
			// Empties the model's messages and the visible list together; with no component only
			// the list is cleared.
			clear.Click += delegate { if (component != null) component.clearMessages(); lst.Items.Clear(); };
			this.Controls.Add(clear);
			// Takes a snapshot of component.messages at load time, so later messages show only
			// when the form is opened again.
			this.Load += delegate { if (component != null) lst.Items.AddRange(component.messages.ToArray()); };
		}
	}

	/// <summary>Tells that a limit of the product was reached: the message, the product's limits and its site.</summary>
	public class frmMessageLimit : Form
	{
		public csiProductInfo product;
		public string msg = "";

		public frmMessageLimit()
		{
			this.Text = "Limiti del modulo";
			edsDialog.dialogStyle(this, 400, 200);
			this.Load += new EventHandler(frmMessageLimit_Load);
		}

		void frmMessageLimit_Load(object sender, EventArgs e)
		{
			Label l = new Label();
			l.Dock = DockStyle.Fill;
			l.Padding = new Padding(8);
			// The limits text goes after a blank line, and only when a product with non-empty
			// limits was given.
			l.Text = msg + (product != null && !string.IsNullOrEmpty(product.limits) ? "\r\n\r\n" + product.limits : "");
			this.Controls.Add(l);
			if (product != null && !string.IsNullOrEmpty(product.url))
			{
				LinkLabel link = new LinkLabel();
				link.Dock = DockStyle.Bottom;
				link.Text = product.url;
				// UseShellExecute makes the URL open in its registered handler instead of being
				// started as an executable.
				link.LinkClicked += delegate { Process.Start(new ProcessStartInfo(product.url) { UseShellExecute = true }); };
				this.Controls.Add(link);
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.DialogResult = DialogResult.OK;
			this.Controls.Add(ok);
			// Setting AcceptButton lets Enter close the dialog with OK.
			this.AcceptButton = ok;
		}
	}

	/// <summary>The recently used models; OK (or a double-click) opens the chosen one.</summary>
	public class frmOpenRecently : Form
	{
		public csiComponent component;
		ListBox lst;

		public frmOpenRecently()
		{
			this.Text = "Apri recenti";
			edsDialog.dialogStyle(this, 460, 300);
			lst = new ListBox();
			lst.Dock = DockStyle.Fill;
			lst.HorizontalScrollbar = true;
			// Setting DialogResult closes a modal form, so a double-click on an item acts like OK.
			lst.DoubleClick += delegate { if (lst.SelectedIndex >= 0) { this.DialogResult = DialogResult.OK; } };
			this.Controls.Add(lst);
			edsDialog.addOkCancel(this);
			this.Load += delegate
			{
				lst.Items.AddRange(MRUManager.mruManager.mruList.ToArray());
				// The first entry is preselected, so OK on an untouched list opens that entry.
				if (lst.Items.Count > 0) lst.SelectedIndex = 0;
			};
			this.FormClosed += new FormClosedEventHandler(frmOpenRecently_FormClosed);
		}

		void frmOpenRecently_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs after the form has closed and acts only for OK with a selected entry.
			if (this.DialogResult != DialogResult.OK || lst.SelectedItem == null) return;
			string filename = lst.SelectedItem.ToString();
			csiComponent cmp = csiTaskManager.OpenCsiComponent(csiTaskManager.mainForm, filename, false, false);
			// When opening fails (null), the name is removed from the recent list; when it
			// succeeds, the name is passed to Add.
			if (cmp != null) MRUManager.mruManager.Add(filename);
			else MRUManager.mruManager.Remove(filename);
		}
	}

	/// <summary>The print templates of the model (under its output folder); Apri opens the chosen one.</summary>
	public class frmSelectTemplate : Form
	{
		public csiComponent component;
		ListBox lst;

		public frmSelectTemplate()
		{
			this.Text = "Template di stampa";
			edsDialog.dialogStyle(this, 460, 300);
			lst = new ListBox();
			lst.Dock = DockStyle.Fill;
			lst.HorizontalScrollbar = true;
			this.Controls.Add(lst);
			Button open = new Button();
			open.Text = "Apri";
			open.Dock = DockStyle.Bottom;
			open.Click += new EventHandler(open_Click);
			this.Controls.Add(open);
			this.Load += new EventHandler(frmSelectTemplate_Load);
		}

		void frmSelectTemplate_Load(object sender, EventArgs e)
		{
			if (component == null) return;
			string path = component.getOutputPath();
			// Searches every subfolder and keeps only .docx and .xlsx files, ignoring case; if the
			// folder is missing the list stays empty.
			if (Directory.Exists(path))
				foreach (string f in Directory.GetFiles(path, "*.*", SearchOption.AllDirectories))
					if (f.EndsWith(".docx", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
						lst.Items.Add(f);
		}

		void open_Click(object sender, EventArgs e)
		{
			if (lst.SelectedItem == null) return;
			// The shell opens the file in the application registered for its extension.
			Process p = new Process();
			p.StartInfo.FileName = lst.SelectedItem.ToString();
			p.StartInfo.UseShellExecute = true;
			p.Start();
		}
	}

	/// <summary>Moves objects between the available ones (objectsFrom) and the included ones (objectsTo).</summary>
	public class frmIncludeObjectsEditor : Form
	{
		/// <summary>
		/// Empty arrays by default, so Load works even when the caller sets neither; Load also
		/// accepts null.
		/// </summary>
		public object[] objectsFrom = new object[0];
		public object[] objectsTo = new object[0];
		ListBox lstFrom, lstTo;

		public frmIncludeObjectsEditor()
		{
			edsDialog.dialogStyle(this, 520, 340);
			TableLayoutPanel t = new TableLayoutPanel();
			t.Dock = DockStyle.Fill;
			t.ColumnCount = 3;
			t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			t.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			lstFrom = new ListBox(); lstFrom.Dock = DockStyle.Fill; lstFrom.SelectionMode = SelectionMode.MultiExtended;
			lstTo = new ListBox(); lstTo.Dock = DockStyle.Fill; lstTo.SelectionMode = SelectionMode.MultiExtended;
			FlowLayoutPanel b = new FlowLayoutPanel();
			b.FlowDirection = FlowDirection.TopDown;
			b.AutoSize = true;
			Button add = new Button(); add.Text = ">"; add.Width = 40;
			Button remove = new Button(); remove.Text = "<"; remove.Width = 40;
			add.Click += delegate { move(lstFrom, lstTo); };
			remove.Click += delegate { move(lstTo, lstFrom); };
			b.Controls.Add(add);
			b.Controls.Add(remove);
			t.Controls.Add(lstFrom, 0, 0);
			t.Controls.Add(b, 1, 0);
			t.Controls.Add(lstTo, 2, 0);
			this.Controls.Add(t);
			edsDialog.addOkCancel(this);
			this.Load += new EventHandler(frmIncludeObjectsEditor_Load);
			// objectsTo is replaced only on OK; after Cancel the caller's array is left as it was.
			this.FormClosed += delegate
			{
				if (this.DialogResult != DialogResult.OK) return;
				objectsTo = new object[lstTo.Items.Count];
				lstTo.Items.CopyTo(objectsTo, 0);
			};
		}

		void frmIncludeObjectsEditor_Load(object sender, EventArgs e)
		{
			// Matching is by ToString, not by reference. An available object whose text equals an
			// included one's stays out of the left list even when it is a different instance.
			List<string> to = new List<string>();
			if (objectsTo != null)
				foreach (object o in objectsTo) { lstTo.Items.Add(o); to.Add(o.ToString()); }
			if (objectsFrom != null)
				foreach (object o in objectsFrom)
					if (!to.Contains(o.ToString())) lstFrom.Items.Add(o);
		}

		static void move(ListBox from, ListBox to)
		{
			// The selection is copied first because removing items from from.Items changes
			// SelectedItems during the loop.
			object[] sel = new object[from.SelectedItems.Count];
			from.SelectedItems.CopyTo(sel, 0);
			foreach (object o in sel)
			{
				from.Items.Remove(o);
				to.Items.Add(o);
			}
		}
	}

	/// <summary>
	/// Replaces an object (selObj) linked by selObjParent with another one: the class is chosen
	/// among classObjects (starting from selClassObj), the object among that class's objects;
	/// retObj is the choice.
	/// </summary>
	public class frmSelectObjectEditor : Form
	{
		public csiObject selObj;
		public csiObject selObjParent;
		public object[] classObjects;
		public object selClassObj;
		public object[] objects;
		/// <summary>
		/// Only tested against zero: any non-zero value passes true to getObjects.
		/// </summary>
		public int mode;
		public object retObj;
		ComboBox cmbClass;
		ListBox lst;

		public frmSelectObjectEditor()
		{
			edsDialog.dialogStyle(this, 360, 380);
			lst = new ListBox();
			lst.Dock = DockStyle.Fill;
			lst.DoubleClick += delegate { if (lst.SelectedItem != null) { this.DialogResult = DialogResult.OK; } };
			cmbClass = new ComboBox();
			cmbClass.Dock = DockStyle.Top;
			cmbClass.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Controls.Add(lst);
			this.Controls.Add(cmbClass);
			edsDialog.addOkCancel(this);
			this.Load += new EventHandler(frmSelectObjectEditor_Load);
			// retObj changes only on OK, so after Cancel it keeps its earlier value, null by
			// default.
			this.FormClosed += delegate { if (this.DialogResult == DialogResult.OK) retObj = lst.SelectedItem; };
		}

		void frmSelectObjectEditor_Load(object sender, EventArgs e)
		{
			if (classObjects != null) cmbClass.Items.AddRange(classObjects);
			cmbClass.Visible = cmbClass.Items.Count > 0;
			if (selClassObj != null)
				for (int i = 0; i < cmbClass.Items.Count; i++)
					if (cmbClass.Items[i].ToString() == selClassObj.ToString()) cmbClass.SelectedIndex = i;
			// The first fill uses the objects the caller supplied, not a getObjects query.
			fill(objects);
			cmbClass.SelectedIndexChanged += delegate
			{
				selClassObj = cmbClass.SelectedItem;
				// Without selObj, changing the class records selClassObj but leaves the list as it
				// is.
				if (selObj != null) fill(selObj.getObjects(selObj, selClassObj == null ? null : selClassObj.ToString(), mode != 0));
			};
		}

		void fill(object[] list)
		{
			lst.Items.Clear();
			if (list != null) lst.Items.AddRange(list);
			// Compares references, so only the very instance selObj is preselected; an equal copy
			// is not.
			if (selObj != null)
				for (int i = 0; i < lst.Items.Count; i++)
					if (lst.Items[i] == (object)selObj) lst.SelectedIndex = i;
		}
	}

	/// <summary>
	/// Copies the children of an object (the objects of its type whose "parent" is "type;ID") under
	/// the other objects of the type that are checked.
	/// </summary>
	public class frmCopyChildreen : Form
	{
		public csiComponent component;
		public int ot_type;
		public int objID;
		CheckedListBox lst;

		public frmCopyChildreen()
		{
			this.Text = "Copia elementi figli in";
			edsDialog.dialogStyle(this, 360, 380);
			lst = new CheckedListBox();
			lst.Dock = DockStyle.Fill;
			lst.CheckOnClick = true;
			this.Controls.Add(lst);
			edsDialog.addOkCancel(this);
			this.Load += delegate
			{
				if (component == null) return;
				foreach (csiObject o in component.getObjects(ot_type))
					if (o.ID != objID) lst.Items.Add(o);
			};
			this.FormClosed += delegate { if (this.DialogResult == DialogResult.OK) copy(); };
		}

		/// <summary>
		/// Example: parentOf(5, 12) gives "5;12", the value stored in a child's "parent" variable.
		/// </summary>
		public static string parentOf(int ot_type, int objID) { return ot_type.ToString() + ";" + objID.ToString(); }

		void copy()
		{
			// The children are read once, before the loop. Every checked target gets its own clone
			// of every child, with "parent" rewritten to the target's key. Example: 3 children and
			// 2 checked targets add 6 objects.
			csiObject[] children = component.getObjects(ot_type, "parent", parentOf(ot_type, objID));
			foreach (csiObject target in lst.CheckedItems)
				foreach (csiObject child in children)
				{
					csiObject c = child.clone();
					c.setVar("parent", parentOf(ot_type, target.ID));
					component.addNewObject(c);
				}
		}
	}

	/// <summary>
	/// The sub-typologies of a typology (the objects of its type whose "parent" is "type;ID"), each
	/// shown in a property grid when chosen.
	/// </summary>
	public class frmSubTipologie : Form
	{
		public csiComponent component;
		public int ot_type;
		public int objID;

		public frmSubTipologie()
		{
			this.Text = "Sottotipologie";
			this.Size = new System.Drawing.Size(600, 400);
			this.Load += new EventHandler(frmSubTipologie_Load);
		}

		void frmSubTipologie_Load(object sender, EventArgs e)
		{
			ListBox lst = new ListBox();
			lst.Dock = DockStyle.Left;
			lst.Width = 200;
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			// The property grid edits the chosen sub-typology object directly, with no OK/Cancel
			// step.
			lst.SelectedIndexChanged += delegate { grid.SelectedObject = lst.SelectedItem; };
			// The grid is added before the list, so the list docks left and the grid fills the
			// space that remains.
			this.Controls.Add(grid);
			this.Controls.Add(lst);
			if (component == null) return;
			csiObject tip = component.getObject(ot_type, "ID", objID.ToString());
			// The typology's name is appended to the title only when the object is found.
			if (tip != null) this.Text += " " + tip.getName();
			lst.Items.AddRange(component.getObjects(ot_type, "parent", frmCopyChildreen.parentOf(ot_type, objID)));
		}
	}

	/// <summary>The tables of the model (one per object type) and the rows of the chosen one.</summary>
	public class frmDataExplorer : Form
	{
		public csiComponent component;

		public frmDataExplorer()
		{
			this.Text = "Esplora dati";
			this.Size = new System.Drawing.Size(700, 450);
			this.Load += new EventHandler(frmDataExplorer_Load);
		}

		void frmDataExplorer_Load(object sender, EventArgs e)
		{
			ListBox tables = new ListBox();
			tables.Dock = DockStyle.Left;
			tables.Width = 180;
			DataGridView grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			// The chosen DataTable itself becomes the grid's source; DisplayMember below makes the
			// list show each table's TableName.
			tables.SelectedIndexChanged += delegate { grid.DataSource = tables.SelectedItem; };
			this.Controls.Add(grid);
			this.Controls.Add(tables);
			// With no component or dataset the form opens with empty panes.
			if (component == null || component.getDataSet() == null) return;
			this.Text += " " + component.getActiveFileName(1);
			foreach (System.Data.DataTable t in component.getDataSet().Tables) tables.Items.Add(t);
			tables.DisplayMember = "TableName";
		}
	}

	/// <summary>
	/// The vertices of an object, shown scaled (distances and heights by their own scale and unit)
	/// and saved back with Salva.
	/// </summary>
	public class frmCoordsEditor : Form
	{
		public csiComponent component;
		public int ot_type;
		public int objID;
		public bool b3D;
		/// <summary>
		/// Shown value equals stored value times the scale; saving divides again. Example: a stored
		/// 2.5 with scale 100 shows 250 and saves back as 2.5.
		/// </summary>
		public double scala_distanze = 1;
		public double scala_quote = 1;
		public string dim_distanze = "";
		public string dim_quote = "";
		DataGridView grid;
		csiObject obj;

		public frmCoordsEditor()
		{
			this.Text = "Coordinate";
			this.Size = new System.Drawing.Size(420, 420);
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			this.Controls.Add(grid);
			Button save = new Button();
			save.Text = "Salva";
			save.Dock = DockStyle.Bottom;
			save.Click += new EventHandler(save_Click);
			this.Controls.Add(save);
			this.Load += new EventHandler(frmCoordsEditor_Load);
		}

		void frmCoordsEditor_Load(object sender, EventArgs e)
		{
			grid.Columns.Add("x", "X [" + dim_distanze + "]");
			grid.Columns.Add("y", "Y [" + dim_distanze + "]");
			grid.Columns.Add("z", "Z [" + dim_quote + "]");
			// The Z column is hidden for 2D objects, but its values are still filled in.
			grid.Columns[2].Visible = b3D;
			if (component == null) return;
			obj = component.getObject(ot_type, "ID", objID.ToString());
			if (obj == null) return;
			this.Text = "Coordinate " + obj.objectName() + " " + obj.getName();
			foreach (point3D p in obj.loadCoords())
				grid.Rows.Add(p.x * scala_distanze, p.y * scala_distanze, p.z * scala_quote);
		}

		void save_Click(object sender, EventArgs e)
		{
			if (obj == null) return;
			List<point3D> l = new List<point3D>();
			foreach (DataGridViewRow r in grid.Rows)
			{
				// Skips the grid's placeholder row for new entries.
				if (r.IsNewRow) continue;
				// z starts at 0, so 2D objects are saved with z = 0.
				double x, y, z = 0;
				// Parsing uses the current culture. One bad row stops the save before anything is
				// written and reports its row number counting from 1.
				if (!double.TryParse(Convert.ToString(r.Cells[0].Value), out x) || !double.TryParse(Convert.ToString(r.Cells[1].Value), out y)
					|| (b3D && !double.TryParse(Convert.ToString(r.Cells[2].Value), out z)))
				{
					MessageBox.Show("Coordinata non valida alla riga " + (r.Index + 1).ToString());
					return;
				}
				l.Add(new point3D(x / scala_distanze, y / scala_distanze, z / scala_quote));
			}
			// The whole edited list of vertices is passed in one call.
			obj.saveCoords(csiDrawMode.WorldCAD, l.ToArray());
		}
	}

	/// <summary>
	/// The charts of an object (chartList): the chosen one (getChartData, modes from 1 in the list's order) is drawn with its
	/// title, axes and series, columns for the column and bar types and lines for the others.
	/// </summary>
	public class frmChart : Form
	{
		public csiComponent component;
		public int ot_type;
		public int objID;
		public string[] chartList;
		/// <summary>
		/// One panel serves every chart: showChart sets data and invalidates the panel, and draw
		/// reads data on each repaint.
		/// </summary>
		readonly Panel plot = new Panel();
		csiChartData data;
		/// <summary>
		/// Colours are picked by series index modulo 6, so the seventh series is blue again.
		/// </summary>
		static readonly System.Drawing.Color[] colori = { System.Drawing.Color.Blue, System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Orange, System.Drawing.Color.Purple, System.Drawing.Color.Brown };

		public frmChart()
		{
			this.Size = new System.Drawing.Size(700, 400);
			this.Load += new EventHandler(frmChart_Load);
		}

		public string title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		void frmChart_Load(object sender, EventArgs e)
		{
			ListBox lst = new ListBox();
			lst.Dock = DockStyle.Left;
			lst.Width = 150;
			plot.Dock = DockStyle.Fill;
			plot.BackColor = System.Drawing.Color.White;
			// DoubleBuffered is protected on Panel, so it is set by reflection to stop flicker
			// when the panel repaints.
			typeof(Panel).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(plot, true, null);
			plot.Paint += (s, pe) => draw(pe.Graphics, plot.ClientRectangle);
			plot.Resize += delegate { plot.Invalidate(); };
			this.Controls.Add(plot);
			this.Controls.Add(lst);
			if (chartList != null) lst.Items.AddRange(chartList);
			lst.SelectedIndexChanged += delegate { showChart(lst.SelectedIndex); };
			// Selecting the first entry raises SelectedIndexChanged, so the first chart loads at
			// once.
			if (lst.Items.Count > 0) lst.SelectedIndex = 0;
		}

		void showChart(int index)
		{
			csiObject rec = component == null ? null : component.getObject(ot_type, "ID", objID.ToString());
			// The object is looked up again on every change, and list index 0 asks for mode 1; a
			// missing object or no selection clears the chart.
			data = rec == null || index < 0 ? null : rec.getChartData(new csiChartMode { mode = index + 1 });
			plot.Invalidate();
		}

		static bool colonne(csiChartType t)
		{
			return t == csiChartType.Column || t == csiChartType.StackedColumn || t == csiChartType.Bar || t == csiChartType.StackedBar;
		}

		void draw(System.Drawing.Graphics g, System.Drawing.Rectangle r)
		{
			if (data == null) return;
			List<csiSeriesDataChart> series = new List<csiSeriesDataChart>();
			foreach (csiSeriesData sd in data.series)
				if (sd is csiSeriesDataChart && ((csiSeriesDataChart)sd).points.Count > 0) series.Add((csiSeriesDataChart)sd);
			System.Drawing.Font f = this.Font;
			g.DrawString(data.Title ?? "", f, System.Drawing.Brushes.Black, r.Left + 60, r.Top + 5);
			if (series.Count == 0) return;
			// y0 and y1 start at 0, so the y range always includes zero. Example: points with y
			// from 3 to 8 give the range 0..8, so columns rise from a zero baseline.
			double x0 = double.MaxValue, x1 = double.MinValue, y0 = 0, y1 = 0;
			foreach (csiSeriesDataChart s in series)
				foreach (point2D p in s.points)
				{
					x0 = Math.Min(x0, p.x); x1 = Math.Max(x1, p.x);
					y0 = Math.Min(y0, p.y); y1 = Math.Max(y1, p.y);
				}
			// minX can only widen the range to the left, never narrow it.
			if (data.minX.HasValue) x0 = Math.Min(x0, data.minX.Value);
			// A single x value is given a span of 1 so the scale never divides by zero; the same
			// holds for y below.
			if (x1 <= x0) x1 = x0 + 1;
			// columns are centred on their x: half a step more on each side keeps the first and last inside the axes
			double xa = x0, xb = x1;
			// n is the largest point count among the column series. Example: x from 1 to 5 with n
			// = 5 gives pad = 4/4/2 = 0.5 and the range 0.5..5.5. With n = 1 the pad is half the
			// whole range.
			int n = series.Where(s => colonne(s.type)).Select(s => s.points.Count).DefaultIfEmpty(0).Max();
			if (n > 0)
			{
				double pad = (x1 - x0) / Math.Max(1, n - 1) / 2;
				x0 -= pad;
				x1 += pad;
			}
			if (y1 <= y0) y1 = y0 + 1;
			// Leaves 60 px on the left for the y labels, 120 px on the right for the legend, 30 px
			// at the top for the title and 40 px at the bottom, with a floor of 10 px.
			System.Drawing.Rectangle a = new System.Drawing.Rectangle(r.Left + 60, r.Top + 30, Math.Max(10, r.Width - 80 - 120), Math.Max(10, r.Height - 70));
			Func<double, float> X = x => (float)(a.Left + (x - x0) / (x1 - x0) * a.Width);
			Func<double, float> Y = y => (float)(a.Bottom - (y - y0) / (y1 - y0) * a.Height);
			g.DrawRectangle(System.Drawing.Pens.Black, a);
			g.DrawString(y1.ToString("0.###"), f, System.Drawing.Brushes.Black, r.Left + 2, a.Top - 6);
			g.DrawString(y0.ToString("0.###"), f, System.Drawing.Brushes.Black, r.Left + 2, a.Bottom - 6);
			// The x labels show the unpadded range xa..xb, placed on the padded scale.
			g.DrawString(xa.ToString("0.###"), f, System.Drawing.Brushes.Black, X(xa), a.Bottom + 4);
			g.DrawString(xb.ToString("0.###"), f, System.Drawing.Brushes.Black, X(xb) - 30, a.Bottom + 4);
			g.DrawString((data.AsseXTitle ?? series[0].titleX) + "   " + (data.AsseYTitle ?? series[0].titleY), f, System.Drawing.Brushes.Black, a.Left + a.Width / 3, a.Bottom + 20);
			for (int k = 0; k < series.Count; k++)
			{
				csiSeriesDataChart s = series[k];
				System.Drawing.Color c = colori[k % colori.Length];
				if (colonne(s.type))
				{
					// Each series takes its share of 80% of one point's slot. Example: a width of
					// 400, 10 points and 2 series give 400/10/2*0.8 = 16 px, with a minimum of 2
					// px.
					float w = Math.Max(2, a.Width / (float)Math.Max(1, s.points.Count) / series.Count * 0.8f);
					using (System.Drawing.Brush b = new System.Drawing.SolidBrush(c))
						foreach (point2D p in s.points)
						{
							// A column spans from the zero line to its value, so negative values
							// hang downward; the height is at least 1 px.
							float yt = Math.Min(Y(p.y), Y(0)), yb = Math.Max(Y(p.y), Y(0));
							// Series k is shifted k widths within a group centred on X(p.x). The
							// group width counts every series, line series included.
							g.FillRectangle(b, X(p.x) - w * series.Count / 2 + k * w, yt, w, Math.Max(1, yb - yt));
						}
				}
				else if (s.points.Count > 1)
					using (System.Drawing.Pen pen = new System.Drawing.Pen(c, 2))
						g.DrawLines(pen, s.points.Select(p => new System.Drawing.PointF(X(p.x), Y(p.y))).ToArray());
				using (System.Drawing.Brush b = new System.Drawing.SolidBrush(c))
				{
					// One legend row every 16 px to the right of the plot area, in the series'
					// colour.
					g.FillRectangle(b, a.Right + 10, a.Top + 16 * k + 4, 10, 10);
					g.DrawString(s.name, f, System.Drawing.Brushes.Black, a.Right + 24, a.Top + 16 * k);
				}
			}
		}
	}

	/// <summary>
	/// Steps through the records of the model's simulation (type 178): the chosen record becomes
	/// the current one.
	/// </summary>
	public class frmSimulPlayer : Form
	{
		public csiComponent component;

		public frmSimulPlayer()
		{
			this.Size = new System.Drawing.Size(420, 110);
			this.Load += new EventHandler(frmSimulPlayer_Load);
		}

		void frmSimulPlayer_Load(object sender, EventArgs e)
		{
			Label l = new Label();
			l.Dock = DockStyle.Fill;
			TrackBar bar = new TrackBar();
			bar.Dock = DockStyle.Top;
			this.Controls.Add(l);
			this.Controls.Add(bar);
			if (component == null) return;
			// The records are read once at load; the slider ranges over them by index.
			csiObject[] recs = component.getObjects(csiType_Irrigo.csiSimulRec);
			bar.Minimum = 0;
			// With no records the maximum stays 0, so the slider's range is still valid.
			bar.Maximum = Math.Max(0, recs.Length - 1);
			// ValueChanged does not fire at load, so no record becomes current until the slider
			// moves. The label then reads like "3/10 name".
			bar.ValueChanged += delegate
			{
				// Guards the empty case, where the slider still sits at 0 with no record behind
				// it.
				if (recs.Length == 0) return;
				csiObject r = recs[bar.Value];
				component.setCurrentObject(r.csiType(), r.ID);
				l.Text = (bar.Value + 1).ToString() + "/" + recs.Length.ToString() + " " + r.getName();
			};
			l.Text = recs.Length == 0 ? "Nessun risultato di simulazione" : "";
		}
	}

	/// <summary>The records of the model's simulation (type 178) in a table.</summary>
	public class frmSimulGraph : Form
	{
		public csiComponent component;

		public frmSimulGraph()
		{
			this.Size = new System.Drawing.Size(600, 400);
			this.Load += delegate
			{
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Fill;
				grid.ReadOnly = true;
				// The grid is bound to the table getDataTable returns; with no component it stays
				// empty.
				if (component != null) grid.DataSource = component.getDataTable(csiType_Irrigo.csiSimulRec);
				this.Controls.Add(grid);
			};
		}
	}

	/// <summary>Writes an e-mail about the selection and hands it to the mail program.</summary>
	public class frmSendMail : Form
	{
		public csiComponent component;
		public string selection = "";
		TextBox txtTo, txtSubject, txtBody;

		public frmSendMail()
		{
			this.Text = "Invia e-mail";
			edsDialog.dialogStyle(this, 460, 320);
			TableLayoutPanel t = edsDialog.addTable(this);
			txtTo = edsDialog.addField(t, "A");
			txtSubject = edsDialog.addField(t, "Oggetto");
			txtBody = edsDialog.addField(t, "Testo");
			txtBody.Multiline = true;
			txtBody.Height = 180;
			edsDialog.addOkCancel(this);
			// The body is multiline, so Enter must insert a line break instead of closing the form
			// with OK.
			this.AcceptButton = null;
			this.Load += delegate
			{
				if (component != null) txtSubject.Text = component.getActiveFileName(1);
				txtBody.Text = selection;
			};
			this.FormClosed += delegate { if (this.DialogResult == DialogResult.OK) send(); };
		}

		/// <summary>The mailto: address of the message.</summary>
		public static string mailto(string to, string subject, string body)
		{
			// Subject and body are percent-escaped and the recipient is not. Example: the subject
			// "a b" becomes "a%20b"; null values become empty.
			return "mailto:" + to + "?subject=" + Uri.EscapeDataString(subject ?? "") + "&body=" + Uri.EscapeDataString(body ?? "");
		}

		void send()
		{
			try
			{
				// Any failure to start the mail handler is shown in a message box, so FormClosed
				// never throws.
				Process.Start(new ProcessStartInfo(mailto(txtTo.Text, txtSubject.Text, txtBody.Text)) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Impossibile inviare l'e-mail");
			}
		}
	}
}
