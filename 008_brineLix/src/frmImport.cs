/*
 * Import dialog for the spreadsheet and KML formats, chosen by ext before the form is shown: the user picks the file
 * to read, ticks the parts to import (all ticked at first) and imports them into the model, which they replace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

namespace brineLix
{
    public class frmImport : Form
    {
        public csiComponent component;
        public string ext = "";
        public static string filenameIn = "";

        private Label lblFileIn = new Label { Dock = DockStyle.Top, Height = 24 };
        private CheckedListBox CheckOptions1 = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private Button btnSelect = new Button { Text = "Seleziona...", Width = 90 };
        private Button btnImport = new Button { Text = "Importa", Width = 90 };
        private Button btnClose = new Button { Text = "Chiudi", Width = 90, DialogResult = DialogResult.Cancel };

        public frmImport()
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { btnClose, btnImport, btnSelect });
            Controls.Add(CheckOptions1);
            Controls.Add(lblFileIn);
            Controls.Add(buttons);
            Width = 420;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = btnClose;
            btnSelect.Click += btnSelect_Click;
            btnImport.Click += btnImport_Click;
            Load += frmImport_Load;
        }

        private void frmImport_Load(object sender, EventArgs e)
        {
            Text = "Importazione da file ." + ext;
            string[] opts = ext.StartsWith("xls") ? Xls.getImportOptions(component, 1) : null;
            CheckOptions1.Items.Clear();
            if (opts != null)
                foreach (string o in opts)
                    CheckOptions1.Items.Add(o, true);
            lblFileIn.Text = "file " + ext + ": " + (filenameIn == "" ? "(non assegnato)" : filenameIn);
            btnImport.Enabled = System.IO.File.Exists(filenameIn);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog s = new OpenFileDialog();
            s.Filter = ext.StartsWith("xls") ? "File excel(*.xls*)|*.xls*" : "File kml(*.kml)|*.kml";
            if (s.ShowDialog() == DialogResult.OK)
            {
                filenameIn = s.FileName;
                lblFileIn.Text = "file " + ext + ": " + filenameIn;
                btnImport.Enabled = true;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (!csiActionCommand.ShowQueryYesNo(component, this, "Importazione. Verrà eliminato tutto il modello corrente. Sei sicuro?"))
                return;
            List<string> options = new List<string>();
            foreach (object o in CheckOptions1.CheckedItems)
                options.Add((string)o);
            try
            {
                if (ext.StartsWith("xls"))
                    Xls.import(component, filenameIn, options.ToArray());
                else
                    Kml.import(component, filenameIn, options.ToArray());
            }
            catch (Exception exc)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile importare il file: " + exc.Message);
                return;
            }
            csiActionCommand.ShowMessage(component, this, "Modello importato");
            DialogResult = DialogResult.OK;
        }
    }
}
