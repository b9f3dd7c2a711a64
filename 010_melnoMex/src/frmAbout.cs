/*
 * Three small dialogs of the program. frmAbout composes one label from the app, version and user
 * objects the caller sets before showing it. frmConfig edits every configuration key in a grid,
 * and on OK writes all rows back and saves. frmPublish copies the active file of the last-used
 * component into a folder the user picks.
 */
using selbeZa;
using System;
using System.IO;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>Information on the program: its title, version and user.</summary>
	public class frmAbout : Form
	{
		public csiApp app;
		public csiUser user;
		public csiVersionInfo versionInfo;

		public frmAbout()
		{
			this.Text = "Informazioni";
			edsDialog.dialogStyle(this, 340, 160);
			this.Load += new EventHandler(frmAbout_Load);
		}

		void frmAbout_Load(object sender, EventArgs e)
		{
			Label l = new Label();
			l.Dock = DockStyle.Fill;
			l.Padding = new Padding(8);
			// Each part is left out when its object is null, and the user line also when the name
			// is empty, so a bare frmAbout shows an empty label.
			l.Text = (app != null ? app.getAppTitle(true) : "")
				+ (versionInfo != null ? "\r\nVersione " + versionInfo.getCompactVersion() : "")
				+ (user != null && !string.IsNullOrEmpty(user.username) ? "\r\nUtente: " + user.username : "");
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.DialogResult = DialogResult.OK;
			this.Controls.Add(l);
			this.Controls.Add(ok);
			this.AcceptButton = ok;
		}
	}

	/// <summary>The program's settings (etc\config.xml), key and value in a grid; OK saves them.</summary>
	public class frmConfig : Form
	{
		DataGridView grid;

		public frmConfig()
		{
			this.Text = "Configurazione";
			edsDialog.dialogStyle(this, 480, 400);
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.Columns.Add("key", "Chiave");
			grid.Columns.Add("value", "Valore");
			grid.Columns[0].ReadOnly = true;
			this.Controls.Add(grid);
			edsDialog.addOkCancel(this);
			// Keys are read on each Load, and the key column is read-only, so closing writes back
			// the same keys that were loaded.
			this.Load += delegate { foreach (string k in csiConfig.getKeys()) grid.Rows.Add(k, csiConfig.getValue(k, "")); };
			this.FormClosed += new FormClosedEventHandler(frmConfig_FormClosed);
		}

		void frmConfig_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			foreach (DataGridViewRow r in grid.Rows)
				csiConfig.setValue(Convert.ToString(r.Cells[0].Value), Convert.ToString(r.Cells[1].Value));
			csiConfig.save();
		}
	}

	/// <summary>Publishes the model last used: copies its file into a chosen folder.</summary>
	public class frmPublish : Form
	{
		TextBox txtFolder;

		public frmPublish()
		{
			this.Text = "Pubblica";
			edsDialog.dialogStyle(this, 420, 90);
			TableLayoutPanel t = edsDialog.addTable(this);
			txtFolder = edsDialog.addField(t, "Cartella");
			// Clicking the text box opens a folder browser; the path can also be typed.
			txtFolder.Click += delegate
			{
				FolderBrowserDialog d = new FolderBrowserDialog();
				if (d.ShowDialog() == DialogResult.OK) txtFolder.Text = d.SelectedPath;
			};
			edsDialog.addOkCancel(this);
			this.FormClosing += new FormClosingEventHandler(frmPublish_FormClosing);
		}

		void frmPublish_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK) return;
			csiComponent cmp = csiTaskManager.last;
			string file = cmp == null ? "" : cmp.getActiveFileName(0);
			if (file == "" || !File.Exists(file) || !Directory.Exists(txtFolder.Text))
			{
				MessageBox.Show("Nessun modello da pubblicare o cartella non valida");
				// Cancelling the close keeps the dialog open so the user can pick another folder.
				e.Cancel = true;
				return;
			}
			// The copy keeps the file name and overwrites a file of that name in the folder.
			File.Copy(file, Path.Combine(txtFolder.Text, Path.GetFileName(file)), true);
		}
	}
}
