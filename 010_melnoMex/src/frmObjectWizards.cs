using selbeZa;
using System;
using System.Data;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// A dialog that edits one model object (csiObj) in a property grid: its wizard data when it has
	/// some (getWizardData), handed back to it with setWizardData on OK, else its own properties. OK
	/// keeps the changes, Cancel takes them back.
	/// </summary>
	public class frmObjectWizard : Form
	{
		public csiObject csiObj;
		protected PropertyGrid grid;
		object data;

		public frmObjectWizard()
		{
			edsDialog.dialogStyle(this, 460, 520);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			this.Controls.Add(grid);
			edsDialog.addOkCancel(this);
			this.Load += new EventHandler(frmObjectWizard_Load);
			this.FormClosed += new FormClosedEventHandler(frmObjectWizard_FormClosed);
		}

		bool editing()
		{
			return csiObj != null && csiObj.row != null && csiObj.row.RowState != DataRowState.Detached;
		}

		void frmObjectWizard_Load(object sender, EventArgs e)
		{
			if (csiObj == null) return;
			if (this.Text == "") this.Text = csiObj.objectName() + " " + csiObj.getName();
			data = csiObj.getWizardData();
			if (data != null)
			{
				grid.SelectedObject = data;
				return;
			}
			if (editing()) csiObj.row.BeginEdit();
			grid.SelectedObject = csiObj;
		}

		void frmObjectWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (data != null)
			{
				if (this.DialogResult == DialogResult.OK) csiObj.setWizardData(data);
				return;
			}
			if (!editing()) return;
			if (this.DialogResult == DialogResult.OK) csiObj.row.EndEdit();
			else csiObj.row.CancelEdit();
		}
	}

	/// <summary>Wizard of the plants (types 801, 804, 805, 806, 811, 814, 820, 822, 5037).</summary>
	public class frmWizardImp : frmObjectWizard { }

	/// <summary>Wizard of the land (type 113).</summary>
	public class frmWizardTerrain : frmObjectWizard { }

	/// <summary>Wizard of the drainage network (type 5017).</summary>
	public class frmWizardDefNet : frmObjectWizard { }

	/// <summary>Wizard of the road section (type 588).</summary>
	public class frmWizardSezioneStradale : frmObjectWizard { }

	/// <summary>Wizard of the slab sections (the groups of thermal loads and Kc).</summary>
	public class frmWizardSezioneSolaio : frmObjectWizard { }

	/// <summary>The display options of one object, edited in a property grid.</summary>
	public class frmViewObjectOptions : Form
	{
		public csiObject csiObj;
		public object viewObjectOptions;
		public IEdsCADView view;

		public frmViewObjectOptions()
		{
			this.Size = new System.Drawing.Size(360, 480);
			this.Load += new EventHandler(frmViewObjectOptions_Load);
		}

		void frmViewObjectOptions_Load(object sender, EventArgs e)
		{
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = viewObjectOptions ?? csiObj;
			if (view != null) grid.PropertyValueChanged += (s, ev) => view.RefreshView();
			this.Controls.Add(grid);
			if (csiObj != null) this.Text = "Opzioni " + csiObj.objectName() + " " + csiObj.getName();
		}
	}

	/// <summary>
	/// A data sheet: the table dataTable of the object csiObj in a grid, with the options listed
	/// above. bExit tells whether it was closed with OK.
	/// </summary>
	public class frmDataSheet : Form
	{
		public string[] options;
		public DataTable dataTable;
		public csiObject csiObj;
		public bool bExit = false;

		public frmDataSheet()
		{
			edsDialog.dialogStyle(this, 600, 420);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.Load += new EventHandler(frmDataSheet_Load);
			this.FormClosed += delegate { bExit = this.DialogResult == DialogResult.OK; };
		}

		void frmDataSheet_Load(object sender, EventArgs e)
		{
			DataGridView dg = new DataGridView();
			dg.Dock = DockStyle.Fill;
			dg.DataSource = dataTable;
			this.Controls.Add(dg);
			if (options != null && options.Length > 0)
			{
				Label l = new Label();
				l.Dock = DockStyle.Top;
				l.Text = string.Join("  |  ", options);
				this.Controls.Add(l);
			}
			edsDialog.addOkCancel(this);
		}
	}
}
