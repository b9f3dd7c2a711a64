/*
 * Shows an options dialog whose three tabs mirror entries in selbeZa.csiConfig: general settings,
 * toolbar visibility and paths to external executables. On Load each control is filled from its
 * config key, and each key has a default. OKButton_Click writes the controls back and calls save
 * before closing, so nothing is stored until OK is pressed, while Cancel only closes. The four
 * browse buttons share one OpenFileDialog and pass the picked file through getRelativePath, which
 * shortens paths that lie under selbeZa.csiTaskManager.EdsDIR. When csiTaskManager.isSS() is true,
 * Load removes the external-tools tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// OK and Cancel carry DialogResult values, so a caller using ShowDialog gets OK or Cancel
	/// back, and both click handlers also call Close.
	/// </summary>
	public class frmOptions2 : Form
	{
        private Panel panel1;
		private Button CancelButton;
		private Button OKButton;
		private TabControl tabControl;
		private TabPage tabPageGenerale;
        private CheckBox chkQuerySaveCADView;
		private ComboBox LanguageComboBox;
		private Label label7;
		private Label label6;
		/// <summary>
		/// The designer limits this control to 5–60 in steps of 5, with 10 as the initial value.
		/// </summary>
		private NumericUpDown BakcupIntervalNumericUpDown;
		private CheckBox BackupCheckBox;
		private CheckBox NotMdiCADViewCheckBox;
		private CheckBox SaveViewsCheckBox;
		private CheckBox View3DcheckBox;
		private CheckBox View2DcheckBox;
		private CheckBox EnglishSdMCheckBox;
		private TextBox IntestazioneTextBox;
		private Label label3;
		private ComboBox ViewDocFormatComboBox;
		private Label label1;
		private CheckBox WizardOnNewCheckBox;
        private TabPage tabPageExternal;
        /// <summary>
        /// One picker is reused by all four browse handlers, and each handler resets FileName,
        /// InitialDirectory, Title and Filter before showing it. The last branch of getRelativePath
        /// returns this dialog's FileName, so that method only gives the right result when it is
        /// called straight after a pick.
        /// </summary>
        private OpenFileDialog ofd = new OpenFileDialog();
        private Label label9;
        private Button btnCAD;
        private TextBox txtCAD;
        private Label lblBIM;
        private Button btnIfc;
        private TextBox txtIfc;
        private Label SWMMlabel;
        private Button btnSWMM;
        private TextBox SWMMExeTextBox;
        private Label EpanetLabel;
        private Button btnEpanet;
        private TextBox EpanetExeTextBox;
        private TabPage tabPageToolbars;
        private CheckBox checkBoxIdraulica;
        private CheckBox checkBoxStudio;
        private CheckBox checkBoxTopografia;
        private CheckBox checkBoxImpianti;
        private CheckBox checkBoxGeotecnica;
        private CheckBox checkBoxStrutture;
        /// <summary>
        /// This stays null unless designer components are added to it, which is why Dispose checks
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmOptions2()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        /// <summary>
        /// Turns a chosen executable into the form stored in the configuration. With EdsDIR =
        /// C:\App, "C:\App\bin\x.exe" becomes "x.exe" and "C:\App\tools\y.exe" becomes
        /// "..\tools\y.exe" (Substring(7) after "C:\App\"), i.e. relative to bin. Anything outside
        /// the install folder keeps its full name.
        /// </summary>
        private string getRelativePath(string path)
        {
            // This is the length of EdsDIR plus the trailing backslash, so the Substring below
            // drops exactly that prefix and keeps the part inside the install folder.
            int posizione = (selbeZa.csiTaskManager.EdsDIR + "\\").Length;
            // Se il file .exe è contenuto direttamente nella cartella BIN
            if (System.IO.Path.GetDirectoryName(path) == (selbeZa.csiTaskManager.EdsDIR + "\\" + "bin"))
                return System.IO.Path.GetFileName(path);
            // Se il file .exe è contenuto in un'altra cartella, interna alla cartella dell'applicazione...
            else if (path.StartsWith(selbeZa.csiTaskManager.EdsDIR + "\\"))
                return "..\\" + path.Substring(posizione);
            else
                return ofd.FileName;           
        }
		/// <summary>
		/// Runs once before the form is first shown; each getValue call passes the value to use
		/// when its key is missing.
		/// </summary>
		private void frmOptions2_Load(object sender, EventArgs e)
		{
			//---Generali
			WizardOnNewCheckBox.Checked=selbeZa.csiConfig.getValue("Wizard.Visible",true);
			ViewDocFormatComboBox.Text=selbeZa.csiConfig.getValue("Document.ViewFormat","Pdf");
			// The author falls back to the LicenseName entry, and to an empty string when that is
			// missing too.
			IntestazioneTextBox.Text=selbeZa.csiConfig.getValue("Document.Author",selbeZa.csiConfig.getValue("LicenseName",""));
			View2DcheckBox.Checked=selbeZa.csiConfig.getValue("View2D.Disable",false);
			View3DcheckBox.Checked=selbeZa.csiConfig.getValue("View3D.Disable",false);
			SaveViewsCheckBox.Checked=selbeZa.csiConfig.getValue("SaveViews",false);
			NotMdiCADViewCheckBox.Checked=selbeZa.csiConfig.getValue("NotMdiCADView",false);
			BackupCheckBox.Checked=selbeZa.csiConfig.getValue("Backup.Enable",false);
			// Setting Value throws ArgumentOutOfRangeException if the stored interval lies outside
			// the designer range of 5–60.
			BakcupIntervalNumericUpDown.Value=(decimal)selbeZa.csiConfig.getValue("Backup.Interval",5);
            chkQuerySaveCADView.Checked = selbeZa.csiConfig.getValue("QuerySaveCADView", true);
            // These two controls start disabled in the designer and are enabled here, but they
            // stay invisible because their Visible property is false.
            EnglishSdMCheckBox.Enabled = true;
			EnglishSdMCheckBox.Checked=selbeZa.csiConfig.getValue("SDM.English",false);
            LanguageComboBox.Enabled = true;
            // IndexOf returns -1 for a stored value that is neither "Italiano" nor "Inglese", and
            // setting SelectedIndex to -1 leaves no item selected.
            LanguageComboBox.SelectedIndex = LanguageComboBox.Items.IndexOf(selbeZa.csiConfig.getValue("Language", "Italiano"));
            EpanetExeTextBox.Text=selbeZa.csiConfig.getValue("Epanet.Exe", "");
            SWMMExeTextBox.Text=selbeZa.csiConfig.getValue("SWMM.Exe", "");
            txtIfc.Text = selbeZa.csiConfig.getValue("csiIfc.Exe", "");
            txtCAD.Text = selbeZa.csiConfig.getValue("csiCAD.Exe", "");
            checkBoxStudio.Checked = selbeZa.csiConfig.getValue("Toolbox.Studio", true);
            checkBoxIdraulica.Checked = selbeZa.csiConfig.getValue("Toolbox.Idraulica", true);
            checkBoxStrutture.Checked = selbeZa.csiConfig.getValue("Toolbox.Strutture", true);
            checkBoxGeotecnica.Checked = selbeZa.csiConfig.getValue("Toolbox.Geotecnica", true);
            checkBoxImpianti.Checked = selbeZa.csiConfig.getValue("Toolbox.Impianti", true);
            checkBoxTopografia.Checked = selbeZa.csiConfig.getValue("Toolbox.Topografia", true);
            // In this mode the EPANET and SWMM controls are hidden and the whole external tab is
            // taken off the TabControl, so the CAD and Ifc paths can't be edited either. Their
            // text boxes still hold the loaded values, and OK still writes them back.
            if (selbeZa.csiTaskManager.isSS())
            {
                SWMMExeTextBox.Visible = false;
                SWMMlabel.Visible = false;
                btnSWMM.Visible = false;
                EpanetExeTextBox.Visible = false;
                EpanetLabel.Visible = false;
                btnEpanet.Visible = false ;
                tabControl.TabPages.Remove(tabPageExternal);
            }
        }

		/// <summary>
		/// Copies every control into its config key, including hidden ones, then persists the
		/// config once and closes.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			selbeZa.csiConfig.setValue("Wizard.Visible",WizardOnNewCheckBox.Checked);
			selbeZa.csiConfig.setValue("Document.ViewFormat",ViewDocFormatComboBox.Text);
			selbeZa.csiConfig.setValue("Document.Author",IntestazioneTextBox.Text);
			selbeZa.csiConfig.setValue("View2D.Disable",View2DcheckBox.Checked);
			selbeZa.csiConfig.setValue("View3D.Disable",View3DcheckBox.Checked);
			selbeZa.csiConfig.setValue("SaveViews",SaveViewsCheckBox.Checked);
			selbeZa.csiConfig.setValue("NotMdiCADView",NotMdiCADViewCheckBox.Checked);
            selbeZa.csiConfig.setValue("QuerySaveCADView", chkQuerySaveCADView.Checked);
            selbeZa.csiConfig.setValue("Backup.Enable", BackupCheckBox.Checked);
			// Value is a decimal, and the cast stores a whole number, which matches how Load reads
			// the interval back.
			selbeZa.csiConfig.setValue("Backup.Interval",(int)BakcupIntervalNumericUpDown.Value);
			selbeZa.csiConfig.setValue("SDM.English",EnglishSdMCheckBox.Checked);
            selbeZa.csiConfig.setValue("Language", (string)LanguageComboBox.SelectedItem);
            selbeZa.csiConfig.setValue("Epanet.Exe" , EpanetExeTextBox.Text) ;
            selbeZa.csiConfig.setValue("SWMM.Exe", SWMMExeTextBox.Text);
            selbeZa.csiConfig.setValue("csiIfc.exe", txtIfc.Text);
            selbeZa.csiConfig.setValue("csiCAD.exe", txtCAD.Text);
            selbeZa.csiConfig.setValue("Toolbox.Studio", checkBoxStudio.Checked);
            selbeZa.csiConfig.setValue("Toolbox.Idraulica", checkBoxIdraulica.Checked);
            selbeZa.csiConfig.setValue("Toolbox.Strutture", checkBoxStrutture.Checked);
            selbeZa.csiConfig.setValue("Toolbox.Geotecnica", checkBoxGeotecnica.Checked);
            selbeZa.csiConfig.setValue("Toolbox.Impianti", checkBoxImpianti.Checked);
            selbeZa.csiConfig.setValue("Toolbox.Topografia", checkBoxTopografia.Checked);
            // Only the OK path reaches save, so Cancel and the window's close box leave the
            // configuration untouched.
            selbeZa.csiConfig.save();
            Close();
        }

		/// <summary>
		/// Nothing was written to csiConfig while the dialog was open, so closing is enough to
		/// discard the edits.
		/// </summary>
		private void CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}


        private void btnBridge_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Opens the picker in EdsDIR\bin with a filter for .exe files. On OK the path goes through
        /// getRelativePath before it reaches the text box, and on Cancel the box keeps its text.
        /// </summary>
        private void btnCAD_Click(object sender, EventArgs e)
        {
            // Cleared so that a file picked earlier with another browse button is not preselected.
            ofd.FileName = "";
            ofd.InitialDirectory = selbeZa.csiTaskManager.EdsDIR + "\\" + "bin";
            ofd.Title = "Seleziona eseguibile vdfCAD";
            ofd.Filter = "Eseguibile|*.exe";
            // Se l'utente ha selezionato un oggetto e ha premuto OK
            if (ofd.ShowDialog() == DialogResult.OK)
                txtCAD.Text = getRelativePath(ofd.FileName);
        }
        private void btnGIS_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Follows the same flow as btnCAD_Click, filling txtIfc.
        /// </summary>
        private void btnIfc_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            ofd.InitialDirectory = selbeZa.csiTaskManager.EdsDIR + "\\" + "bin";
            ofd.Title = "Seleziona eseguibile csiIfc";
            ofd.Filter = "Eseguibile|*.exe";
            // Se l'utente ha selezionato un oggetto e ha premuto OK
            if (ofd.ShowDialog() == DialogResult.OK)
                txtIfc.Text = getRelativePath(ofd.FileName);
        }
        /// <summary>
        /// Follows the same flow as btnCAD_Click, filling the EPANET text box.
        /// </summary>
        private void btnEpanet_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            ofd.InitialDirectory = selbeZa.csiTaskManager.EdsDIR + "\\" + "bin";
            ofd.Title = "Seleziona eseguibile Epanet";
            ofd.Filter = "Eseguibile|*.exe";
            // Se l'utente ha selezionato un oggetto e ha premuto OK
            if (ofd.ShowDialog() == DialogResult.OK)
                EpanetExeTextBox.Text = getRelativePath(ofd.FileName);            
        }
        /// <summary>
        /// Follows the same flow as btnCAD_Click, filling the SWMM text box.
        /// </summary>
        private void btnSWMM_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            ofd.InitialDirectory = selbeZa.csiTaskManager.EdsDIR + "\\" + "bin";
            ofd.Title = "Seleziona eseguibile SWMM";
            ofd.Filter = "Eseguibile|*.exe";

            // Se l'utente ha selezionato un oggetto e ha premuto OK
            if (ofd.ShowDialog() == DialogResult.OK)
                SWMMExeTextBox.Text = getRelativePath(ofd.FileName);                     
        }
        private void SaveViewsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Releases the designer container when it exists, then lets the base Form dispose itself
        /// and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and their layout. Several General-tab controls are created with
        /// Visible set to false, and Load never changes that, so their settings are read and saved
        /// without ever being shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGenerale = new System.Windows.Forms.TabPage();
            this.chkQuerySaveCADView = new System.Windows.Forms.CheckBox();
            this.LanguageComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.BakcupIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.BackupCheckBox = new System.Windows.Forms.CheckBox();
            this.NotMdiCADViewCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveViewsCheckBox = new System.Windows.Forms.CheckBox();
            this.View3DcheckBox = new System.Windows.Forms.CheckBox();
            this.View2DcheckBox = new System.Windows.Forms.CheckBox();
            this.EnglishSdMCheckBox = new System.Windows.Forms.CheckBox();
            this.IntestazioneTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ViewDocFormatComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.WizardOnNewCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPageToolbars = new System.Windows.Forms.TabPage();
            this.checkBoxTopografia = new System.Windows.Forms.CheckBox();
            this.checkBoxImpianti = new System.Windows.Forms.CheckBox();
            this.checkBoxGeotecnica = new System.Windows.Forms.CheckBox();
            this.checkBoxStrutture = new System.Windows.Forms.CheckBox();
            this.checkBoxIdraulica = new System.Windows.Forms.CheckBox();
            this.checkBoxStudio = new System.Windows.Forms.CheckBox();
            this.tabPageExternal = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCAD = new System.Windows.Forms.Button();
            this.txtCAD = new System.Windows.Forms.TextBox();
            this.lblBIM = new System.Windows.Forms.Label();
            this.btnIfc = new System.Windows.Forms.Button();
            this.txtIfc = new System.Windows.Forms.TextBox();
            this.SWMMlabel = new System.Windows.Forms.Label();
            this.btnSWMM = new System.Windows.Forms.Button();
            this.SWMMExeTextBox = new System.Windows.Forms.TextBox();
            this.EpanetLabel = new System.Windows.Forms.Label();
            this.btnEpanet = new System.Windows.Forms.Button();
            this.EpanetExeTextBox = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageGenerale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BakcupIntervalNumericUpDown)).BeginInit();
            this.tabPageToolbars.SuspendLayout();
            this.tabPageExternal.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelButton);
            this.panel1.Controls.Add(this.OKButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 262);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(377, 43);
            this.panel1.TabIndex = 17;
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CancelButton.Location = new System.Drawing.Point(188, 10);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(82, 23);
            this.CancelButton.TabIndex = 4;
            this.CancelButton.Text = "Annulla";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OKButton.Location = new System.Drawing.Point(79, 10);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGenerale);
            this.tabControl.Controls.Add(this.tabPageToolbars);
            this.tabControl.Controls.Add(this.tabPageExternal);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(377, 262);
            this.tabControl.TabIndex = 18;
            // 
            // tabPageGenerale
            // 
            this.tabPageGenerale.Controls.Add(this.chkQuerySaveCADView);
            this.tabPageGenerale.Controls.Add(this.LanguageComboBox);
            this.tabPageGenerale.Controls.Add(this.label7);
            this.tabPageGenerale.Controls.Add(this.label6);
            this.tabPageGenerale.Controls.Add(this.BakcupIntervalNumericUpDown);
            this.tabPageGenerale.Controls.Add(this.BackupCheckBox);
            this.tabPageGenerale.Controls.Add(this.NotMdiCADViewCheckBox);
            this.tabPageGenerale.Controls.Add(this.SaveViewsCheckBox);
            this.tabPageGenerale.Controls.Add(this.View3DcheckBox);
            this.tabPageGenerale.Controls.Add(this.View2DcheckBox);
            this.tabPageGenerale.Controls.Add(this.EnglishSdMCheckBox);
            this.tabPageGenerale.Controls.Add(this.IntestazioneTextBox);
            this.tabPageGenerale.Controls.Add(this.label3);
            this.tabPageGenerale.Controls.Add(this.ViewDocFormatComboBox);
            this.tabPageGenerale.Controls.Add(this.label1);
            this.tabPageGenerale.Controls.Add(this.WizardOnNewCheckBox);
            this.tabPageGenerale.Location = new System.Drawing.Point(4, 22);
            this.tabPageGenerale.Name = "tabPageGenerale";
            this.tabPageGenerale.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGenerale.Size = new System.Drawing.Size(369, 236);
            this.tabPageGenerale.TabIndex = 0;
            this.tabPageGenerale.Text = "Generale";
            this.tabPageGenerale.UseVisualStyleBackColor = true;
            // 
            // chkQuerySaveCADView
            // 
            this.chkQuerySaveCADView.AutoSize = true;
            this.chkQuerySaveCADView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkQuerySaveCADView.Location = new System.Drawing.Point(17, 16);
            this.chkQuerySaveCADView.Name = "chkQuerySaveCADView";
            this.chkQuerySaveCADView.Size = new System.Drawing.Size(187, 17);
            this.chkQuerySaveCADView.TabIndex = 32;
            this.chkQuerySaveCADView.Text = "Richiedi salvataggio viste grafiche";
            this.chkQuerySaveCADView.UseVisualStyleBackColor = true;
            // 
            // LanguageComboBox
            // 
            this.LanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageComboBox.Enabled = false;
            this.LanguageComboBox.FormattingEnabled = true;
            this.LanguageComboBox.Items.AddRange(new object[] {
            "Italiano",
            "Inglese"});
            this.LanguageComboBox.Location = new System.Drawing.Point(68, 193);
            this.LanguageComboBox.Name = "LanguageComboBox";
            this.LanguageComboBox.Size = new System.Drawing.Size(91, 21);
            this.LanguageComboBox.TabIndex = 31;
            this.LanguageComboBox.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(21, 196);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "Lingua";
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(227, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 29;
            this.label6.Text = "minuti";
            // 
            // BakcupIntervalNumericUpDown
            // 
            this.BakcupIntervalNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.BakcupIntervalNumericUpDown.Location = new System.Drawing.Point(159, 39);
            this.BakcupIntervalNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.BakcupIntervalNumericUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.BakcupIntervalNumericUpDown.Name = "BakcupIntervalNumericUpDown";
            this.BakcupIntervalNumericUpDown.Size = new System.Drawing.Size(52, 20);
            this.BakcupIntervalNumericUpDown.TabIndex = 28;
            this.BakcupIntervalNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // BackupCheckBox
            // 
            this.BackupCheckBox.AutoSize = true;
            this.BackupCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BackupCheckBox.Location = new System.Drawing.Point(17, 39);
            this.BackupCheckBox.Name = "BackupCheckBox";
            this.BackupCheckBox.Size = new System.Drawing.Size(142, 17);
            this.BackupCheckBox.TabIndex = 27;
            this.BackupCheckBox.Text = "Salva file di backup ogni";
            this.BackupCheckBox.UseVisualStyleBackColor = true;
            // 
            // NotMdiCADViewCheckBox
            // 
            this.NotMdiCADViewCheckBox.AutoSize = true;
            this.NotMdiCADViewCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.NotMdiCADViewCheckBox.Location = new System.Drawing.Point(17, 243);
            this.NotMdiCADViewCheckBox.Name = "NotMdiCADViewCheckBox";
            this.NotMdiCADViewCheckBox.Size = new System.Drawing.Size(150, 17);
            this.NotMdiCADViewCheckBox.TabIndex = 26;
            this.NotMdiCADViewCheckBox.Text = "Svincola la finestra grafica";
            this.NotMdiCADViewCheckBox.UseVisualStyleBackColor = true;
            this.NotMdiCADViewCheckBox.Visible = false;
            // 
            // SaveViewsCheckBox
            // 
            this.SaveViewsCheckBox.AutoSize = true;
            this.SaveViewsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SaveViewsCheckBox.Location = new System.Drawing.Point(17, 62);
            this.SaveViewsCheckBox.Name = "SaveViewsCheckBox";
            this.SaveViewsCheckBox.Size = new System.Drawing.Size(125, 17);
            this.SaveViewsCheckBox.TabIndex = 25;
            this.SaveViewsCheckBox.Text = "Salva posizione viste";
            this.SaveViewsCheckBox.UseVisualStyleBackColor = true;
            this.SaveViewsCheckBox.CheckedChanged += new System.EventHandler(this.SaveViewsCheckBox_CheckedChanged);
            // 
            // View3DcheckBox
            // 
            this.View3DcheckBox.AutoSize = true;
            this.View3DcheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.View3DcheckBox.Location = new System.Drawing.Point(147, 279);
            this.View3DcheckBox.Name = "View3DcheckBox";
            this.View3DcheckBox.Size = new System.Drawing.Size(124, 17);
            this.View3DcheckBox.TabIndex = 24;
            this.View3DcheckBox.Text = "Disabilita funzioni 3D";
            this.View3DcheckBox.UseVisualStyleBackColor = true;
            this.View3DcheckBox.Visible = false;
            // 
            // View2DcheckBox
            // 
            this.View2DcheckBox.AutoSize = true;
            this.View2DcheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.View2DcheckBox.Location = new System.Drawing.Point(17, 279);
            this.View2DcheckBox.Name = "View2DcheckBox";
            this.View2DcheckBox.Size = new System.Drawing.Size(124, 17);
            this.View2DcheckBox.TabIndex = 23;
            this.View2DcheckBox.Text = "Disabilita funzioni 2D";
            this.View2DcheckBox.UseVisualStyleBackColor = true;
            this.View2DcheckBox.Visible = false;
            // 
            // EnglishSdMCheckBox
            // 
            this.EnglishSdMCheckBox.AutoSize = true;
            this.EnglishSdMCheckBox.Enabled = false;
            this.EnglishSdMCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EnglishSdMCheckBox.Location = new System.Drawing.Point(15, 220);
            this.EnglishSdMCheckBox.Name = "EnglishSdMCheckBox";
            this.EnglishSdMCheckBox.Size = new System.Drawing.Size(216, 17);
            this.EnglishSdMCheckBox.TabIndex = 22;
            this.EnglishSdMCheckBox.Text = "Utilizza il sistema di misura anglosassone";
            this.EnglishSdMCheckBox.UseVisualStyleBackColor = true;
            this.EnglishSdMCheckBox.Visible = false;
            // 
            // IntestazioneTextBox
            // 
            this.IntestazioneTextBox.Location = new System.Drawing.Point(154, 302);
            this.IntestazioneTextBox.Name = "IntestazioneTextBox";
            this.IntestazioneTextBox.Size = new System.Drawing.Size(187, 20);
            this.IntestazioneTextBox.TabIndex = 21;
            this.IntestazioneTextBox.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(14, 305);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(133, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Intestazione per le stampe:";
            this.label3.Visible = false;
            // 
            // ViewDocFormatComboBox
            // 
            this.ViewDocFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ViewDocFormatComboBox.FormattingEnabled = true;
            this.ViewDocFormatComboBox.Items.AddRange(new object[] {
            "docx",
            "pdf"});
            this.ViewDocFormatComboBox.Location = new System.Drawing.Point(239, 260);
            this.ViewDocFormatComboBox.Name = "ViewDocFormatComboBox";
            this.ViewDocFormatComboBox.Size = new System.Drawing.Size(102, 21);
            this.ViewDocFormatComboBox.TabIndex = 17;
            this.ViewDocFormatComboBox.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(14, 263);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(207, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Formato per la generazione dei documenti:";
            this.label1.Visible = false;
            // 
            // WizardOnNewCheckBox
            // 
            this.WizardOnNewCheckBox.AutoSize = true;
            this.WizardOnNewCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.WizardOnNewCheckBox.Location = new System.Drawing.Point(24, 170);
            this.WizardOnNewCheckBox.Name = "WizardOnNewCheckBox";
            this.WizardOnNewCheckBox.Size = new System.Drawing.Size(203, 17);
            this.WizardOnNewCheckBox.TabIndex = 15;
            this.WizardOnNewCheckBox.Text = "Visualizza i wizard con i nuovi progetti";
            this.WizardOnNewCheckBox.UseVisualStyleBackColor = true;
            this.WizardOnNewCheckBox.Visible = false;
            // 
            // tabPageToolbars
            // 
            this.tabPageToolbars.Controls.Add(this.checkBoxTopografia);
            this.tabPageToolbars.Controls.Add(this.checkBoxImpianti);
            this.tabPageToolbars.Controls.Add(this.checkBoxGeotecnica);
            this.tabPageToolbars.Controls.Add(this.checkBoxStrutture);
            this.tabPageToolbars.Controls.Add(this.checkBoxIdraulica);
            this.tabPageToolbars.Controls.Add(this.checkBoxStudio);
            this.tabPageToolbars.Location = new System.Drawing.Point(4, 22);
            this.tabPageToolbars.Name = "tabPageToolbars";
            this.tabPageToolbars.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageToolbars.Size = new System.Drawing.Size(369, 236);
            this.tabPageToolbars.TabIndex = 2;
            this.tabPageToolbars.Text = "Barre strumenti";
            this.tabPageToolbars.UseVisualStyleBackColor = true;
            // 
            // checkBoxTopografia
            // 
            this.checkBoxTopografia.AutoSize = true;
            this.checkBoxTopografia.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxTopografia.Location = new System.Drawing.Point(19, 111);
            this.checkBoxTopografia.Name = "checkBoxTopografia";
            this.checkBoxTopografia.Size = new System.Drawing.Size(153, 17);
            this.checkBoxTopografia.TabIndex = 21;
            this.checkBoxTopografia.Text = "Visualizza barra Topografia";
            this.checkBoxTopografia.UseVisualStyleBackColor = true;
            // 
            // checkBoxImpianti
            // 
            this.checkBoxImpianti.AutoSize = true;
            this.checkBoxImpianti.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxImpianti.Location = new System.Drawing.Point(19, 92);
            this.checkBoxImpianti.Name = "checkBoxImpianti";
            this.checkBoxImpianti.Size = new System.Drawing.Size(138, 17);
            this.checkBoxImpianti.TabIndex = 20;
            this.checkBoxImpianti.Text = "Visualizza barra Impianti";
            this.checkBoxImpianti.UseVisualStyleBackColor = true;
            // 
            // checkBoxGeotecnica
            // 
            this.checkBoxGeotecnica.AutoSize = true;
            this.checkBoxGeotecnica.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxGeotecnica.Location = new System.Drawing.Point(19, 73);
            this.checkBoxGeotecnica.Name = "checkBoxGeotecnica";
            this.checkBoxGeotecnica.Size = new System.Drawing.Size(157, 17);
            this.checkBoxGeotecnica.TabIndex = 19;
            this.checkBoxGeotecnica.Text = "Visualizza barra Geotecnica";
            this.checkBoxGeotecnica.UseVisualStyleBackColor = true;
            // 
            // checkBoxStrutture
            // 
            this.checkBoxStrutture.AutoSize = true;
            this.checkBoxStrutture.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxStrutture.Location = new System.Drawing.Point(19, 54);
            this.checkBoxStrutture.Name = "checkBoxStrutture";
            this.checkBoxStrutture.Size = new System.Drawing.Size(142, 17);
            this.checkBoxStrutture.TabIndex = 18;
            this.checkBoxStrutture.Text = "Visualizza barra Struttura";
            this.checkBoxStrutture.UseVisualStyleBackColor = true;
            // 
            // checkBoxIdraulica
            // 
            this.checkBoxIdraulica.AutoSize = true;
            this.checkBoxIdraulica.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxIdraulica.Location = new System.Drawing.Point(19, 36);
            this.checkBoxIdraulica.Name = "checkBoxIdraulica";
            this.checkBoxIdraulica.Size = new System.Drawing.Size(142, 17);
            this.checkBoxIdraulica.TabIndex = 17;
            this.checkBoxIdraulica.Text = "Visualizza barra Idraulica";
            this.checkBoxIdraulica.UseVisualStyleBackColor = true;
            // 
            // checkBoxStudio
            // 
            this.checkBoxStudio.AutoSize = true;
            this.checkBoxStudio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxStudio.Location = new System.Drawing.Point(19, 18);
            this.checkBoxStudio.Name = "checkBoxStudio";
            this.checkBoxStudio.Size = new System.Drawing.Size(132, 17);
            this.checkBoxStudio.TabIndex = 16;
            this.checkBoxStudio.Text = "Visualizza barra Studio";
            this.checkBoxStudio.UseVisualStyleBackColor = true;
            // 
            // tabPageExternal
            // 
            this.tabPageExternal.Controls.Add(this.label9);
            this.tabPageExternal.Controls.Add(this.btnCAD);
            this.tabPageExternal.Controls.Add(this.txtCAD);
            this.tabPageExternal.Controls.Add(this.lblBIM);
            this.tabPageExternal.Controls.Add(this.btnIfc);
            this.tabPageExternal.Controls.Add(this.txtIfc);
            this.tabPageExternal.Controls.Add(this.SWMMlabel);
            this.tabPageExternal.Controls.Add(this.btnSWMM);
            this.tabPageExternal.Controls.Add(this.SWMMExeTextBox);
            this.tabPageExternal.Controls.Add(this.EpanetLabel);
            this.tabPageExternal.Controls.Add(this.btnEpanet);
            this.tabPageExternal.Controls.Add(this.EpanetExeTextBox);
            this.tabPageExternal.Location = new System.Drawing.Point(4, 22);
            this.tabPageExternal.Name = "tabPageExternal";
            this.tabPageExternal.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExternal.Size = new System.Drawing.Size(369, 236);
            this.tabPageExternal.TabIndex = 1;
            this.tabPageExternal.Text = "Strumenti esterni";
            this.tabPageExternal.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(17, 95);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(112, 13);
            this.label9.TabIndex = 47;
            this.label9.Text = "File eseguibile di CAD:";
            // 
            // btnCAD
            // 
            this.btnCAD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCAD.Location = new System.Drawing.Point(288, 111);
            this.btnCAD.Name = "btnCAD";
            this.btnCAD.Size = new System.Drawing.Size(30, 23);
            this.btnCAD.TabIndex = 46;
            this.btnCAD.Text = "...";
            this.btnCAD.UseVisualStyleBackColor = true;
            this.btnCAD.Click += new System.EventHandler(this.btnCAD_Click);
            // 
            // txtCAD
            // 
            this.txtCAD.Location = new System.Drawing.Point(18, 111);
            this.txtCAD.Name = "txtCAD";
            this.txtCAD.Size = new System.Drawing.Size(269, 20);
            this.txtCAD.TabIndex = 45;
            // 
            // lblBIM
            // 
            this.lblBIM.AutoSize = true;
            this.lblBIM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBIM.Location = new System.Drawing.Point(16, 145);
            this.lblBIM.Name = "lblBIM";
            this.lblBIM.Size = new System.Drawing.Size(102, 13);
            this.lblBIM.TabIndex = 41;
            this.lblBIM.Text = "File eseguibile di Ifc:";
            // 
            // btnIfc
            // 
            this.btnIfc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnIfc.Location = new System.Drawing.Point(286, 158);
            this.btnIfc.Name = "btnIfc";
            this.btnIfc.Size = new System.Drawing.Size(30, 23);
            this.btnIfc.TabIndex = 40;
            this.btnIfc.Text = "...";
            this.btnIfc.UseVisualStyleBackColor = true;
            this.btnIfc.Click += new System.EventHandler(this.btnIfc_Click);
            // 
            // txtIfc
            // 
            this.txtIfc.Location = new System.Drawing.Point(18, 161);
            this.txtIfc.Name = "txtIfc";
            this.txtIfc.Size = new System.Drawing.Size(269, 20);
            this.txtIfc.TabIndex = 39;
            // 
            // SWMMlabel
            // 
            this.SWMMlabel.AutoSize = true;
            this.SWMMlabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SWMMlabel.Location = new System.Drawing.Point(18, 50);
            this.SWMMlabel.Name = "SWMMlabel";
            this.SWMMlabel.Size = new System.Drawing.Size(126, 13);
            this.SWMMlabel.TabIndex = 11;
            this.SWMMlabel.Text = "File eseguibile di SWMM:";
            // 
            // btnSWMM
            // 
            this.btnSWMM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSWMM.Location = new System.Drawing.Point(290, 65);
            this.btnSWMM.Name = "btnSWMM";
            this.btnSWMM.Size = new System.Drawing.Size(30, 23);
            this.btnSWMM.TabIndex = 10;
            this.btnSWMM.Text = "...";
            this.btnSWMM.UseVisualStyleBackColor = true;
            this.btnSWMM.Click += new System.EventHandler(this.btnSWMM_Click);
            // 
            // SWMMExeTextBox
            // 
            this.SWMMExeTextBox.Location = new System.Drawing.Point(18, 67);
            this.SWMMExeTextBox.Name = "SWMMExeTextBox";
            this.SWMMExeTextBox.Size = new System.Drawing.Size(269, 20);
            this.SWMMExeTextBox.TabIndex = 9;
            // 
            // EpanetLabel
            // 
            this.EpanetLabel.AutoSize = true;
            this.EpanetLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EpanetLabel.Location = new System.Drawing.Point(18, 9);
            this.EpanetLabel.Name = "EpanetLabel";
            this.EpanetLabel.Size = new System.Drawing.Size(133, 13);
            this.EpanetLabel.TabIndex = 5;
            this.EpanetLabel.Text = "File eseguibile di EPANET:";
            // 
            // btnEpanet
            // 
            this.btnEpanet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEpanet.Location = new System.Drawing.Point(290, 23);
            this.btnEpanet.Name = "btnEpanet";
            this.btnEpanet.Size = new System.Drawing.Size(30, 23);
            this.btnEpanet.TabIndex = 4;
            this.btnEpanet.Text = "...";
            this.btnEpanet.UseVisualStyleBackColor = true;
            this.btnEpanet.Click += new System.EventHandler(this.btnEpanet_Click);
            // 
            // EpanetExeTextBox
            // 
            this.EpanetExeTextBox.Location = new System.Drawing.Point(18, 25);
            this.EpanetExeTextBox.Name = "EpanetExeTextBox";
            this.EpanetExeTextBox.Size = new System.Drawing.Size(269, 20);
            this.EpanetExeTextBox.TabIndex = 3;
            // 
            // frmOptions2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 305);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Opzioni";
            this.Load += new System.EventHandler(this.frmOptions2_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageGenerale.ResumeLayout(false);
            this.tabPageGenerale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BakcupIntervalNumericUpDown)).EndInit();
            this.tabPageToolbars.ResumeLayout(false);
            this.tabPageToolbars.PerformLayout();
            this.tabPageExternal.ResumeLayout(false);
            this.tabPageExternal.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
