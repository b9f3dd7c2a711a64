/*
 * Export dialog shared by the spreadsheet, KML, IFC and SWMM formats, chosen by ext before the
 * form is shown. On load it asks the format's class which export modes apply, closes if there are
 * none, and keeps only the tabs those modes name. The user picks a target file, ticks options or
 * sets the rainfall values, then exports. Export hands the options to the format's export method,
 * and a final button opens the written file. The chosen file name and the option map are static,
 * so they carry over to the next dialog of any format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using selbeZa;

namespace brineLix
{
    public partial class frmExport : Form
    {
        public csiComponent component;
        /// <summary>
        /// Static, so the last chosen path is still there when a later dialog opens, even for
        /// another format.
        /// </summary>
        public static string filenameOut = "";
        public bool bfilenameOut { get; set; }
        public string ext = "";
        /// <summary>
        /// Static and cleared at every export, so it holds only the options of the latest export.
        /// </summary>
        static public Dictionary<string, string> optionsMap = new Dictionary<string, string>();

        string[] ExportMode;

        public frmExport()
        {
            InitializeComponent();
            // Binding the button's Enabled state to bfilenameOut keeps the button in step with
            // whether a target file has been chosen.
            btnExport.DataBindings.Add("Enabled", this, "bfilenameOut");
        }

        private void frmExport_Load(object sender, EventArgs e)
        {
            if (filenameOut.Equals(""))
                filenameOut = "file "+ ext + ": (non assegnato)";
            if (ext.StartsWith("xls"))
            {
                this.Text = "Esportazione su file .xls";
                ExportMode = Xls.getExportMode(component);
            }
            else if (ext == "kml")
            {
                this.Text = "Esportazione su file .kml";
                ExportMode = Kml.getExportMode(component);
            }
            else if (ext == "ifc")
            {
                this.Text = "Esportazione su file .ifc";
                ExportMode = Ifc.getExportMode(component);
            }
            else if (ext == "swmm")
            {
                this.Text = "Esportazione su file .inp";
                ExportMode = Swmm.getExportMode(component);
            }

            lblFileOut.Text = filenameOut;

            // Either the format has no export modes or ext matched none of the branches above, so
            // the dialog closes at once.
            if (ExportMode == null || ExportMode.Length == 0)
            {
                Close();
                return;
            }

            foreach (string m in ExportMode)
            {
                if (m == "Rete")
                {
                    tabRete.Text = m;                    
                    string[] opts = null;
                    CheckOptions1.Items.Clear();
                    if (ext == "ifc")
                        opts = Ifc.getExportOptions(component, 1);
                    else if(ext.StartsWith("xls"))
                        opts = Xls.getExportOptions(component, 1);
                    // Only IFC and spreadsheet exports supply options. For KML and SWMM the list
                    // stays empty.
                    if (opts != null && opts.Length > 0)
                        CheckOptions1.Items.AddRange(opts);
                    // Every option starts ticked. r runs from 1 to Count, so r-1 covers indexes 0
                    // to Count-1.
                    for (int r = 1; r <= CheckOptions1.Items.Count; r++)
                    {
                        CheckOptions1.SetItemChecked(r-1, true);
                    }
                }
            }

            // Preselects the first rainfall shape in the designer list.
            cmbFormaPioggia.SelectedIndex = 0;

            if (!ExtStrings.existsString("Rete", ExportMode))
                tabControl.TabPages.Remove(tabRete);

            if(!ExtStrings.existsString("Profili", ExportMode))
                tabControl.TabPages.Remove(tabProfili);

            if (!ExtStrings.existsString("Opzioni SWMM", ExportMode))
                tabControl.TabPages.Remove(tabOpzioniSWMM);

            btnExport.Enabled = !filenameOut.Equals("") && !filenameOut.Contains("non assegnato");
            btnOpenFile.Enabled = System.IO.File.Exists(filenameOut);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            List<string> options = new List<string>();

            // The ticked items are read again here because they can change between load and
            // export.
            foreach (Object o in CheckOptions1.CheckedItems)
            {
                options.Add((string)o);
            }

            optionsMap.Clear();
            try
            {
                if (ext == "kml")
                {
                    if (!Kml.export(component, filenameOut, options.ToArray()))
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile esportare: " + filenameOut);
                        return;
                    }
                }
                else if (ext == "ifc")
                {
                    Ifc.export(component, filenameOut, options.ToArray());
                }
                else if (ext == "swmm")
                {
                    optionsMap.Add("DurataSym", numOreSym.Value.ToString());
                    optionsMap.Add("formap", cmbFormaPioggia.Text);
                    // Rainfall duration in hours: 1 h and 30 min gives 1 + 30/60 = 1.5.
                    // Decimal.ToString uses the invariant culture, so the decimal separator is a dot
                    // as in dp.
                    optionsMap.Add("tp", (numOrePio.Value + numMinPio.Value / 60).ToString(CultureInfo.InvariantCulture));
                    optionsMap.Add("dp", "0.08333");
                    Swmm.export(component, filenameOut, optionsMap);
                }
                else if (ext.StartsWith("xls"))
                {
                    foreach (Object o in CheckOptions1.CheckedItems)
                    {
                        // Each ticked option becomes a key with value "true". Two items with the
                        // same text would make Add throw, and that is reported as a failed export.
                        optionsMap.Add((string)o, "true");
                    }
                    if (component.DriverName == "FgnNet")
                        Xls.exportFgn(component, filenameOut, optionsMap);
                    else
                    {
                        csiActionCommand.ShowMessage(component, this, "Esportazione non supportata");
                        return;
                    }
                }
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Esportazione non supportata");
                    return;
                }
            }
            catch (Exception exc)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile esportare: " + exc.Message);
                return;
            }
            // Reached only when no exception was thrown. The Open button is refreshed because the
            // file may now exist.
            csiActionCommand.ShowMessage(component, this, "Esportazione eseguita con successo");
            btnOpenFile.Enabled = System.IO.File.Exists(filenameOut);
        }

        private void btnSelectExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog s = new SaveFileDialog();
            // The spreadsheet filter matches ext through StartsWith, as load does, so a value such
            // as "xlsx" also gets a dialog.
            if(ext.StartsWith("xls"))    
                s.Filter = "File excel(*.xls*)|*.xls*";
            else if (ext == "kml")
                s.Filter = "File kml(*.kml)|*.kml";
            else if (ext == "ifc")
                s.Filter = "File ifc(*.ifc)|*.ifc";
            else if (ext == "swmm")
                s.Filter = "File swmm(*.inp)|*.inp";
            else
            {
                return;
            }
            if (s.ShowDialog() == DialogResult.OK)
            {
                filenameOut = s.FileName;
                 // The label is rebuilt with the format prefix, and both buttons are recomputed
                 // from the new path.
                 lblFileOut.Text = "file "+ext+": " + filenameOut;
                bfilenameOut = filenameOut != "";
                btnExport.Enabled = bfilenameOut;
                btnOpenFile.Enabled = System.IO.File.Exists(filenameOut);
            }
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (ext == "swmm")
                {
                    // SWMM files go to Swmm.open and every other format to the document editor.
                    // Any failure shows a generic message.
                    Swmm.open(component, filenameOut);
                }
                else {
                    csiActionCommand.ShowDocumentEditor(component, this, filenameOut);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Impossibile aprire il file");
            }
        }
    }
}
