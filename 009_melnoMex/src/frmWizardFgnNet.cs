/*
 * Runs a tab-by-tab wizard that reads its starting values from the wizard-data object of the
 * caller's csiObject, lets the user edit them, and writes them back only when End is pressed. On
 * load it fills the controls from that data, prepares a default collector object and reads the
 * standard catalogue index file. Each Next or Previous press first copies the controls back into
 * data and the default collector through onUpdate, then changes page. The page change, also by a
 * click on a tab, fires WizardTabControl_SelectedIndexChanged, which runs onUpdate and
 * checkButtons, shows or hides the tutor and runs that page's setup hook.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// The page order is fixed by the TabControl; several handlers depend on it, as noted where
    /// they act.
    /// </summary>
    public class frmWizardFgnNet : Form
    {
        /// <summary>
        /// Must be assigned by the caller after construction and before the form is shown, because
        /// the Load handler dereferences it at once.
        /// </summary>
        public csiObject csiObj;
        public csiComponent component;
        /// <summary>
        /// Filled from csiObj in the Load handler, edited by onUpdate, and handed back to csiObj by
        /// EndButton_Click.
        /// </summary>
        public csiWizardDataFgnNet data;
        /// <summary>
        /// The same instance is also stored in data.collettore, so onUpdate's writes through either
        /// reference reach one object.
        /// </summary>
        public csiCollettoreScarico collettoreDefault;

        private System.ComponentModel.IContainer components;

        private Panel panel1;
        private Panel panel3;
        private Button NextButton;
        private Button PreviousButton;
        private Button EndButton;
        private Button SkypButton;
        private TabControl WizardTabControl;
        private TabPage StartTabPage;
        private TabPage ReadyTabPage;
        private TabPage ReteTabPage;
        private TextBox NomeTextBox;
        private Label label16;
        private Label label12;
        private ComboBox AmbitoComboBox;
        private Label label11;
        private ComboBox TipoComboBox;
        private Label label13;
        private Label label14;
        private TabPage CollettoreTabPage;
        private Label label26;
        private ComboBox TipoCollettoreComboBox;
        private GroupBox DatiPioggiaInvasoGroupBox;
        private NumericUpDown WpNumericUpDown;
        private Label label25;
        private GroupBox DatiNeraGroupBox;
        private NumericUpDown DotazioneNumericUpDown;
        private Label label4;
        private ComboBox ImportComboBox;
        private CheckBox TipologieExtCheckBox;
        private CheckBox AnagraficaExtCheckBox;
        private Label label32;
        private Label label31;
        private Label label33;
        private ComboBox CategoriaComboBox;
        private TabPage CalcoloTabPage;
        private GroupBox LegPio1GroupBox;
        private NumericUpDown LegPio1n_NumericUpDown;
        private NumericUpDown LegPio1a_NumericUpDown;
        private Label label22;
        private Label label23;
        private GroupBox LegPio3GroupBox;
        private NumericUpDown LegPio3m_NumericUpDown;
        private NumericUpDown LegPio3b_NumericUpDown;
        private NumericUpDown LegPio3a_NumericUpDown;
        private Label label24;
        private Label label20;
        private Label label21;
        private GroupBox LegPio2GroupBox;
        private NumericUpDown LegPio2to_NumericUpDown;
        private Label label10;
        private NumericUpDown LegPio2n1_NumericUpDown;
        private NumericUpDown LegPio2n_NumericUpDown;
        private NumericUpDown LegPio2a1_NumericUpDown;
        private NumericUpDown LegPio2a_NumericUpDown;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label15;
        private Label LegPioLabel;
        private ComboBox LegPioComboBox;
        private Label MetodoLabel;
        private ComboBox MetodoComboBox;
        private Label KpLabel;
        private NumericUpDown KpNumericUpDown;
        private GroupBox DatiPioggiaCorrivazioneGroupBox;
        private NumericUpDown TrNumericUpDown;
        private Label label1;
        private TabPage TipologieTabPage;
        private Label label2;
        private Button SelezioneTipologieButton;
        private Label CategorieProgettoLabel;
        private ComboBox CategorieProgettoComboBox;
        private Label TipologieProgettoLabel;
        private Button btnLoadStdTipologie;
        private ComboBox cmbStdTipologie;
        private Label label3;
        /// <summary>
        /// Maps each standard catalogue label shown in cmbStdTipologie to the full path of its
        /// file; filled once by LoadTipologieStandard.
        /// </summary>
        private Dictionary<string, string> defaultTipologie = new Dictionary<string, string>();
        private Label label7;
        private Label label6;


        // -----------------------------------------------------------------
        public frmWizardFgnNet()
        {
            // Only builds the controls; nothing is read from csiObj until the Load event.
            InitializeComponent();
        }

        // -----------------------------------------------------------------
        private void frmWizardFgnNet_Load(object sender, EventArgs e)
        {
            // acquisisco componente
            component = this.csiObj.component;

            // acquisisco dati dal csiObject
            this.data = (csiWizardDataFgnNet)csiObj.getWizardData();
            // The name, type and scope controls are set before the collector is read, so they keep
            // their values even if LoadData later fails.
            this.NomeTextBox.Text = this.data.Nome;
            this.TipoComboBox.Text = this.data.Tipo;
            // The designer's fixed scope entries are replaced by the list from FgnNet before the
            // stored value is selected.
            this.AmbitoComboBox.Items.Clear();
            this.AmbitoComboBox.Items.AddRange(FgnNet._ListofAmbito);
            this.AmbitoComboBox.Text = this.data.Ambito;

            // The collector must exist before LoadData runs, because LoadData reads its Wp and Tr
            // values. If getObject returns null, data.collettore is null and LoadData leaves only
            // Wp and Tr at their designer defaults.
            this.collettoreDefault = (csiCollettoreScarico)(this.component.getObject(115));
            if (!object.Equals(this.collettoreDefault, null))
            {
                // The data row is created, then initialised, then reset to defaults, in that
                // order, before any value is read from the object.
                this.collettoreDefault.createDataRow(false);
                this.collettoreDefault.init();
                this.collettoreDefault.setDefault();
            }
            this.data.collettore = this.collettoreDefault;

            // carico dati
            this.LoadData();

            // righe di tipologie standard
            LoadTipologieStandard();

            // abilito/disabilito pulsanti
            this.checkButtons();

            // For a model extension starting with ".prffgn" the CALCOLO page is removed from the
            // tab order, so onCalcoloPage never runs and the rain and wastewater groups stay
            // hidden on the COLLETTORE page as well.
            if (component.getModelExt().StartsWith(".prffgn"))
            {
                this.WizardTabControl.TabPages.Remove(this.CalcoloTabPage);
                this.DatiNeraGroupBox.Visible = false;
                this.DatiPioggiaInvasoGroupBox.Visible = false;
                this.LegPioLabel.Visible = false;
                this.LegPioComboBox.Visible = false;
                this.LegPio1GroupBox.Visible = false;
                this.LegPio2GroupBox.Visible = false;
                this.LegPio3GroupBox.Visible = false;
                this.DatiPioggiaCorrivazioneGroupBox.Visible = false;
            }
        }

        // -----------------------------------------------------------------
        private void LoadData()
        {
            // One try covers every assignment, so the first failure stops all later ones silently.
            // Stored values are brought inside each control's Minimum and Maximum, and a missing
            // collector skips only Wp and Tr.
            try
            {
                // Convert.ToInt16 rounds the stored Wp and Tr to whole numbers, so a stored Wp of
                // 32.6 appears as 33.
                if (this.data.collettore != null)
                {
                    this.WpNumericUpDown.Value = InRange(this.WpNumericUpDown, Convert.ToInt16(this.data.collettore.getVarD("Wp")));
                    this.TrNumericUpDown.Value = InRange(this.TrNumericUpDown, Convert.ToInt16(this.data.collettore.getVarD("Tr")));
                }
                this.DotazioneNumericUpDown.Value = InRange(this.DotazioneNumericUpDown, Convert.ToDecimal(this.data.Dotazione));

                // legge di pioggia
                this.LegPioComboBox.Items.Clear();
                this.LegPioComboBox.Items.AddRange(LegPio._ListofTipoLeggePioggia);
                // data.legpio is an index into the rain-law list: 0, 1 and 2 pick the first,
                // second and third law and the matching LegPio group box.
                this.LegPioComboBox.SelectedIndex = (this.data.legpio >= 0 && this.data.legpio < this.LegPioComboBox.Items.Count) ? this.data.legpio : -1;
                this.LegPio1a_NumericUpDown.Value = InRange(this.LegPio1a_NumericUpDown, Convert.ToDecimal(this.data.legpio1_a));
                this.LegPio1n_NumericUpDown.Value = InRange(this.LegPio1n_NumericUpDown, Convert.ToDecimal(this.data.legpio1_n));
                this.LegPio2a_NumericUpDown.Value = InRange(this.LegPio2a_NumericUpDown, Convert.ToDecimal(this.data.legpio2_a));
                this.LegPio2n_NumericUpDown.Value = InRange(this.LegPio2n_NumericUpDown, Convert.ToDecimal(this.data.legpio2_n));
                this.LegPio2to_NumericUpDown.Value = InRange(this.LegPio2to_NumericUpDown, Convert.ToDecimal(this.data.legpio2_to));
                this.LegPio2a1_NumericUpDown.Value = InRange(this.LegPio2a1_NumericUpDown, Convert.ToDecimal(this.data.legpio2_a1));
                this.LegPio2n1_NumericUpDown.Value = InRange(this.LegPio2n1_NumericUpDown, Convert.ToDecimal(this.data.legpio2_n1));
                this.LegPio3a_NumericUpDown.Value = InRange(this.LegPio3a_NumericUpDown, Convert.ToDecimal(this.data.legpio3_a));
                this.LegPio3b_NumericUpDown.Value = InRange(this.LegPio3b_NumericUpDown, Convert.ToDecimal(this.data.legpio3_b));
                this.LegPio3m_NumericUpDown.Value = InRange(this.LegPio3m_NumericUpDown, Convert.ToDecimal(this.data.legpio3_m));

                // Items are appended without clearing, which is why LoadData is only run once,
                // from the Load handler.
                this.MetodoComboBox.Items.AddRange(csiCalcoloReteFognatura.__ListofMetodo);
                this.MetodoComboBox.Text = this.data.Metodo; 
                this.KpNumericUpDown.Value =  Convert.ToDecimal(this.data.Kp);              
            }
            catch (Exception)
            { }
        }

        // -----------------------------------------------------------------
        private static decimal InRange(NumericUpDown c, decimal v)
        {
            return Math.Max(c.Minimum, Math.Min(c.Maximum, v));
        }

        // -----------------------------------------------------------------
        private void checkButtons()
        {
            // With six pages at index 5, Previous and End are enabled and Next is disabled; at
            // index 0 only Next is enabled.
            this.PreviousButton.Enabled = (this.WizardTabControl.SelectedIndex > 0);
            this.NextButton.Enabled = (this.WizardTabControl.SelectedIndex < this.WizardTabControl.TabCount - 1);
            this.EndButton.Enabled = (this.WizardTabControl.SelectedIndex == this.WizardTabControl.TabCount - 1);
        }

        // -----------------------------------------------------------------
        private void onUpdate()
        {
            // The three network fields are copied unconditionally, outside the try, so they are
            // saved even when a later step fails.
            this.data.Nome = NomeTextBox.Text;
            this.data.Tipo = TipoComboBox.Text;
            this.data.Ambito = AmbitoComboBox.Text;

            try
            {
                if (this.TipoCollettoreComboBox.SelectedItem != null)
                {
                    // Items in the type combo come from getObjectsFS as csiObject; a selected one
                    // that is not a csiTipologia is skipped here.
                    if (this.TipoCollettoreComboBox.SelectedItem is csiTipologia && this.data.collettore != null)
                    {
                        this.data.collettore.Tipologia = ((csiTipologia)(this.TipoCollettoreComboBox.SelectedItem)).Nome;
                    }
                }

                // All collector and calculation values are written only when data.bCalc is true;
                // otherwise only the name, type, scope and collector type are saved.
                if (this.data.bCalc == true)
                {
                    // This second lookup goes by the displayed name through the component; if no
                    // type of that name exists, the Tipologia set above stays in place.
                    csiTipologia t = this.component.getTipologiaByNome(this.TipoCollettoreComboBox.Text);
                    if (!object.Equals(this.collettoreDefault, null))
                    {
                        if (!object.Equals(t, null))
                        {
                            this.collettoreDefault.Tipologia = t.Nome;
                        }

                        this.collettoreDefault.Wp = Convert.ToDouble(this.WpNumericUpDown.Value);
                        this.collettoreDefault.tr = Convert.ToInt16(TrNumericUpDown.Value);
                        // The edited collector is pushed to the component on every Next or Previous
                        // press, not only at End.
                        this.component.setDefaultObject(this.collettoreDefault);
                    }
                    this.data.Dotazione = Convert.ToDouble(this.DotazioneNumericUpDown.Value);

                    // legge di pioggia
                    this.data.Metodo = this.MetodoComboBox.Text;
                    // SelectedIndex is -1 when nothing is chosen; storing 0 then keeps data.legpio
                    // a valid index for LoadData's next use.
                    if (this.LegPioComboBox.SelectedIndex >= 0)
                    {
                        this.data.legpio = this.LegPioComboBox.SelectedIndex;
                    }
                    else
                    {
                        this.data.legpio = 0;
                    }
                    this.data.legpio1_a = Convert.ToDouble(this.LegPio1a_NumericUpDown.Value);
                    this.data.legpio1_n = Convert.ToDouble(this.LegPio1n_NumericUpDown.Value);
                    this.data.legpio2_a = Convert.ToDouble(this.LegPio2a_NumericUpDown.Value);
                    this.data.legpio2_n = Convert.ToDouble(this.LegPio2n_NumericUpDown.Value);
                    this.data.legpio2_to = Convert.ToDouble(this.LegPio2to_NumericUpDown.Value);
                    this.data.legpio2_a1 = Convert.ToDouble(this.LegPio2a1_NumericUpDown.Value);
                    this.data.legpio2_n1 = Convert.ToDouble(this.LegPio2n1_NumericUpDown.Value);
                    this.data.legpio3_a = Convert.ToDouble(this.LegPio3a_NumericUpDown.Value);
                    this.data.legpio3_b = Convert.ToDouble(this.LegPio3b_NumericUpDown.Value);
                    this.data.legpio3_m = Convert.ToDouble(this.LegPio3m_NumericUpDown.Value);

                    this.data.Kp = Convert.ToDouble(this.KpNumericUpDown.Value);
                }
            }
            catch
            { }
        }

        // -----------------------------------------------------------------
        private void NextButton_Click(object sender, EventArgs e)
        {
            // Saving before the move means the page being left is always copied into data; the
            // index change then fires the page hook before checkButtons updates the buttons.
            this.onUpdate();
            this.WizardTabControl.SelectedIndex = 1 + this.WizardTabControl.SelectedIndex;
            this.checkButtons();
        }

        // -----------------------------------------------------------------
        private void PreviousButton_Click(object sender, EventArgs e)
        {
            this.onUpdate();
            // Previous is enabled only above index 0, so index minus one is never negative here.
            this.WizardTabControl.TabPages[this.WizardTabControl.SelectedIndex].Visible = false;
            this.WizardTabControl.SelectedIndex = -1 + this.WizardTabControl.SelectedIndex;
            this.WizardTabControl.TabPages[this.WizardTabControl.SelectedIndex].Visible = true;
            this.checkButtons();
        }

        // -----------------------------------------------------------------
        private void EndButton_Click(object sender, EventArgs e)
        {
            // No onUpdate call is made here; the values were saved by onUpdate on each Next press
            // that led to the last page.
            this.csiObj.setWizardData(this.data);

            this.Close();
        }

        // -----------------------------------------------------------------
        private void SkypButton_Click(object sender, EventArgs e)
        {
            // Closes without calling setWizardData, so data is not handed back; setDefaultObject
            // calls already made by onUpdate are not undone here.
            this.Close();
        }

        private void TipoComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            onRetePage();
        }

        private void LegPioComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // At most one parameter group is shown: index 1 shows only LegPio2GroupBox, while -1
            // or a hidden combo shows none. The same rule is applied in onCalcoloPage.
            this.LegPio1GroupBox.Visible = this.LegPioComboBox.Visible && (this.LegPioComboBox.SelectedIndex == 0);
            this.LegPio2GroupBox.Visible = this.LegPioComboBox.Visible && (this.LegPioComboBox.SelectedIndex == 1);
            this.LegPio3GroupBox.Visible = this.LegPioComboBox.Visible && (this.LegPioComboBox.SelectedIndex == 2);
        }

        private void CategoriaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The designer's fixed entries and any earlier results are cleared, so the list always
            // reflects the current category only.
            this.TipoCollettoreComboBox.Items.Clear();
            // Single quotes are doubled for the filter expression, so a category such as d'acqua
            // becomes d''acqua inside the quoted value.
            string categoria = this.CategoriaComboBox.Text.Replace("'", "''");
            csiObject[] _objs = this.component.getObjectsFS(208, "Categoria = '" + categoria + "'", "");
            // The fallback to cmpTipologie is used only when the first query returns null; an
            // empty array is kept as is.
            if (object.Equals(_objs, null) && !object.Equals(this.component.cmpTipologie, null))
            {
                _objs = this.component.cmpTipologie.getObjectsFS(208, "Categoria = '" + categoria + "'", "");
            }

            if (!object.Equals(_objs, null))
            {
                foreach (csiObject _obj in _objs)
                {
                    this.TipoCollettoreComboBox.Items.Add(_obj);
                }
            }
            // Selecting the first type keeps onUpdate's SelectedItem branch active whenever any
            // type exists.
            if (this.TipoCollettoreComboBox.Items.Count > 0)
            {
                this.TipoCollettoreComboBox.SelectedIndex = 0;
            }
        }

        private void LoadCategorieProgetto()
        {
            if (this.component != null)
            {
                this.CategorieProgettoComboBox.Items.Clear();
                string[] _s_categorie_prog = new string[0];
                // fillStringList starts from an empty array and returns the Descrizione values of
                // the component's data of kind 226.
                _s_categorie_prog = component.fillStringList(_s_categorie_prog, 226, "Descrizione", false);
                List<string> _l_categorie = new List<string>(_s_categorie_prog);
                // The "(non assegnato)" entry is removed from the shown list only; the label below
                // counts the array before removal. With four descriptions including it, three
                // items appear and the label reads "Categorie(4):".
                _l_categorie.Remove("(non assegnato)");
                this.CategorieProgettoComboBox.Items.AddRange(_l_categorie.ToArray());
                if (this.CategorieProgettoComboBox.Items.Count > 0)
                {
                    this.CategorieProgettoComboBox.SelectedIndex = 0;
                }
                this.CategorieProgettoLabel.Text = "Categorie(" + _s_categorie_prog.Length.ToString() + "):";
                // The second label shows the number of data rows of kind 208 in the component.
                int ic = this.component.getDataCount(208);
                this.TipologieProgettoLabel.Text = "Tipologie di progetto(" + ic.ToString() + "):";
            }
        }

        private void LoadTipologieCollettore()
        {
            if (this.component != null)
            {
                string _prevCategoria = this.CategoriaComboBox.Text;
                string _prevTipo = this.TipoCollettoreComboBox.Text;
                this.CategoriaComboBox.Items.Clear();
                // The LIKE pattern keeps only descriptions starting with "Materiali.tubazioni"; as
                // in the category handler, cmpTipologie is queried only when this returns null.
                csiObject[] _objs = this.component.getObjectsFS(226, "Descrizione LIKE 'Materiali.tubazioni%'", "");
                if (object.Equals(_objs, null) && !object.Equals(this.component.cmpTipologie, null))
                {
                    _objs = this.component.cmpTipologie.getObjectsFS(226, "Descrizione LIKE 'Materiali.tubazioni%'", "");
                }

                if (!object.Equals(_objs, null))
                {
                    foreach (csiObject _obj in _objs)
                    {
                        this.CategoriaComboBox.Items.Add(_obj);
                    }
                }

                if (this.CategoriaComboBox.Items.Count > 0)
                {
                    // Setting the index fires CategoriaComboBox_SelectedIndexChanged, which fills
                    // the type combo for the previously chosen category, or else the first one.
                    int _iCat = this.CategoriaComboBox.FindStringExact(_prevCategoria);
                    this.CategoriaComboBox.SelectedIndex = (_iCat >= 0) ? _iCat : 0;
                    int _iTipo = this.TipoCollettoreComboBox.FindStringExact(_prevTipo);
                    if (_iTipo >= 0)
                    {
                        this.TipoCollettoreComboBox.SelectedIndex = _iTipo;
                    }
                }

            }
        }

        private void SelezioneTipologieButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "";
            openFileDialog.DefaultExt = "xml";
            csiObject csiObj = this.component.getObject(208);
            // Without the object of kind 208 no dialog is shown at all.
            if (csiObj == null)
            {
                openFileDialog.Dispose();
                return;
            }
            openFileDialog.Filter = csiObj.getFilterImportData(0);
            // InitialDirectory is set only for a non-empty default folder; otherwise the dialog
            // keeps its own starting folder.
            if (!csiObj.getDefaultImportDataFolder(0).Equals(""))
            {
                openFileDialog.InitialDirectory = csiObj.getDefaultImportDataFolder(0);
            }
            openFileDialog.Title = "Selezionare file da cui importare i dati";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                csiActionCommand cmd = new csiActionCommand(this.component ,this);
                try
                {
                    if (csiObj!=null)
                    {
                        // The category list is rebuilt only when loadExternalData reports success;
                        // a false result leaves it unchanged without a message.
                        if ((csiObj).loadExternalData(openFileDialog.FileName))
                        {
                            LoadCategorieProgetto();
                        }
                    }
                }
                catch (Exception e1)
                {
                    // Any exception from the import is reported through the command object rather
                    // than raised out of the click handler.
                    cmd.ShowError("Impossibile importare i dati: " + e1.Message);
                }
            }
            openFileDialog.Dispose();
        }

        private void onStartPage()
        {

        }
        private void onRetePage()
        {
        }
        private void onTipologiePage()
        {
            LoadCategorieProgetto();
        }
        /// <summary>
        /// These visibility settings also drive the rain and wastewater groups on the COLLETTORE
        /// page, which follows this page, so they must be computed before that page is shown.
        /// </summary>
        private void onCalcoloPage()
        {
            // With bCalc false every calculation group is hidden and nothing else is changed.
            if (!data.bCalc)
            {
                this.DatiNeraGroupBox.Visible = false;
                this.DatiPioggiaInvasoGroupBox.Visible = false;
                this.DatiPioggiaCorrivazioneGroupBox.Visible = false;
                this.LegPioLabel.Visible = false;
                this.LegPioComboBox.Visible = false;
                this.LegPio1GroupBox.Visible = false;
                this.LegPio2GroupBox.Visible = false;
                this.LegPio3GroupBox.Visible = false;
                return;
            }

            // For type "nera" the method and rain-law controls are hidden and the wastewater group
            // and Kp shown; for "bianca" the wastewater group and Kp are hidden; "mista" shows
            // both sets.
            MetodoComboBox.Visible = !TipoComboBox.Text.Equals("nera");
            this.MetodoLabel.Visible = MetodoComboBox.Visible;
            this.DatiNeraGroupBox.Visible = !TipoComboBox.Text.Equals("bianca");
            // The storage group needs a method name containing "Invaso", while the runoff group
            // needs the name to equal "Corrivazione" exactly.
            this.DatiPioggiaInvasoGroupBox.Visible = (!TipoComboBox.Text.Equals("nera") && this.MetodoComboBox.Text.Contains("Invaso"));
            this.DatiPioggiaCorrivazioneGroupBox.Visible = (!this.TipoComboBox.Text.Equals("nera") && MetodoComboBox.Text.Equals("Corrivazione"));
            this.LegPioComboBox.Visible = !(TipoComboBox.Text.Equals("nera"));
            this.LegPioLabel.Visible = LegPioComboBox.Visible;
            this.LegPio1GroupBox.Visible = this.LegPioComboBox.Visible && (this.LegPioComboBox.SelectedIndex == 0);
            this.LegPio2GroupBox.Visible = this.LegPioComboBox.Visible && (this.LegPioComboBox.SelectedIndex == 1);
            this.LegPio3GroupBox.Visible = this.LegPioComboBox.Visible && (this.LegPioComboBox.SelectedIndex == 2);

            this.KpNumericUpDown.Visible = !this.TipoComboBox.Text.Equals("bianca");
            this.KpLabel.Visible = this.KpNumericUpDown.Visible;
            // A method is chosen by default so the combo never stays empty once this page has been
            // shown.
            if (this.MetodoComboBox.SelectedIndex == -1)
            {
                this.MetodoComboBox.SelectedIndex = 0;
            }
        }
        private void onCollettorePage()
        {
            LoadTipologieCollettore();
        }
        private void onSimulazionePage()
        {

        }
        private void onReadyPage()
        {

        }

        // -----------------------------------------------------------------
        private void WizardTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.onUpdate();
            this.checkButtons();

            // Dispatch goes by each TabPage's Name string, so renaming a page in the designer
            // stops its hook and tutor from running without any error.
            switch (this.WizardTabControl.TabPages[this.WizardTabControl.SelectedIndex].Name)
            {
                case "StartTabPage":
                    csiActionCommand.HideTutor(this.component, this);
                    this.onStartPage();
                    break;
                case "ReteTabPage":
                    csiActionCommand.ShowTutor(this.component, this, "wizard.fognatura.rete", false);
                    this.onRetePage();
                    break;
                case "TipologieTabPage":
                    csiActionCommand.ShowTutor(this.component, this, "wizard.fognatura.tipologie", false);
                    this.onTipologiePage();
                    break;
                case "CalcoloTabPage":
                    csiActionCommand.ShowTutor(this.component, this, "wizard.fognatura.calcolo", false);
                    this.onCalcoloPage();
                    break;
                case "CollettoreTabPage":
                    csiActionCommand.ShowTutor(this.component, this, "wizard.fognatura.collettore", false);                   
                    this.onCollettorePage();
                    break;
                case "SimulazioneTabPage":
                    csiActionCommand.HideTutor(this.component, this);
                    this.onSimulazionePage();
                    break;
                case "ReadyTabPage":
                    csiActionCommand.HideTutor(this.component, this);
                    this.onReadyPage();
                    break;
            }
        }

        // -----------------------------------------------------------------
        private void LoadTipologieStandard()
        {
            cmbStdTipologie.Items.Clear();
            // The index file sits in a "standard" subfolder of the catalogue path, and its name is
            // appended directly, so getTipologiesPath must end with a separator.
            string tipPath = component.getTipologiesPath() + "standard\\standard.txt";
            string[] tips = null;
            // A missing or unreadable index file leaves tips null, so the combo stays empty, its
            // designer entries having already been cleared.
            try
            {
                tips = System.IO.File.ReadAllLines(tipPath);
            }
            catch { }

            if (tips != null)
            {
                foreach (string tip in tips)
                {
                    // Each line must hold exactly three semicolon-separated fields: kind, file
                    // name and label. Only kind "fgn" is kept, so "fgn;a.xml;A" maps label A to
                    // the catalogue path plus "standard\a.xml".
                    string[] dTip = tip.Split(';');
                    if (dTip != null && dTip.Length == 3)
                    {
                        if (dTip[0] == "fgn")
                        {
                            // Dictionary.Add throws on a repeated label outside the try above, so
                            // labels in the file must be unique.
                            defaultTipologie.Add(dTip[2], component.getTipologiesPath() + "standard\\" + dTip[1]);
                            cmbStdTipologie.Items.Add(dTip[2]);
                        }
                    }
                }
                if (cmbStdTipologie.Items.Count > 0) cmbStdTipologie.SelectedIndex = 0;
            }
        }

        // -----------------------------------------------------------------
        private void btnLoadStdTipologie_Click(object sender, EventArgs e)
        {
            // acquisisco oggetto csiTipologie
            csiObject csiObj = component.getObject(208);
            if (csiObj != null)
            {
                String path = "";
                // A label not present in the dictionary makes TryGetValue false and the click does
                // nothing.
                bool ok = defaultTipologie.TryGetValue(cmbStdTipologie.Text, out path);
                if (ok)
                {
                    // A missing catalogue file is reported and the load is not attempted.
                    if (!System.IO.File.Exists(path))
                    {
                        csiActionCommand.ShowMessage(this.component, this, "File standard non trovato: " + path);
                        return;
                    }
                    try
                    {
                        // As with a user-chosen file, the category list is refreshed only when
                        // loadExternalData returns true.
                        if (csiObj.loadExternalData(path))
                        {
                            LoadCategorieProgetto();
                        }
                    }
                    catch (Exception e1)
                    {
                        csiActionCommand.ShowMessage(this.component, this, "Impossibile importare i dati: " + e1.Message);
                    }
                }
            }
        }

        // -----------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the base class disposes
            // the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        // -----------------------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmWizardFgnNet));
            this.panel1 = new System.Windows.Forms.Panel();
            this.SkypButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.EndButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.WizardTabControl = new System.Windows.Forms.TabControl();
            this.StartTabPage = new System.Windows.Forms.TabPage();
            this.ImportComboBox = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ReteTabPage = new System.Windows.Forms.TabPage();
            this.label32 = new System.Windows.Forms.Label();
            this.AnagraficaExtCheckBox = new System.Windows.Forms.CheckBox();
            this.TipologieExtCheckBox = new System.Windows.Forms.CheckBox();
            this.NomeTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.AmbitoComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.TipoComboBox = new System.Windows.Forms.ComboBox();
            this.TipologieTabPage = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnLoadStdTipologie = new System.Windows.Forms.Button();
            this.cmbStdTipologie = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TipologieProgettoLabel = new System.Windows.Forms.Label();
            this.CategorieProgettoLabel = new System.Windows.Forms.Label();
            this.CategorieProgettoComboBox = new System.Windows.Forms.ComboBox();
            this.SelezioneTipologieButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.CalcoloTabPage = new System.Windows.Forms.TabPage();
            this.KpNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.KpLabel = new System.Windows.Forms.Label();
            this.MetodoLabel = new System.Windows.Forms.Label();
            this.MetodoComboBox = new System.Windows.Forms.ComboBox();
            this.LegPio1GroupBox = new System.Windows.Forms.GroupBox();
            this.LegPio1n_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio1a_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.LegPio3GroupBox = new System.Windows.Forms.GroupBox();
            this.LegPio3m_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio3b_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio3a_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.LegPio2GroupBox = new System.Windows.Forms.GroupBox();
            this.LegPio2to_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.LegPio2n1_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio2n_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio2a1_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LegPio2a_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.LegPioLabel = new System.Windows.Forms.Label();
            this.LegPioComboBox = new System.Windows.Forms.ComboBox();
            this.CollettoreTabPage = new System.Windows.Forms.TabPage();
            this.DatiPioggiaCorrivazioneGroupBox = new System.Windows.Forms.GroupBox();
            this.TrNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.CategoriaComboBox = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.TipoCollettoreComboBox = new System.Windows.Forms.ComboBox();
            this.DatiPioggiaInvasoGroupBox = new System.Windows.Forms.GroupBox();
            this.WpNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.DatiNeraGroupBox = new System.Windows.Forms.GroupBox();
            this.DotazioneNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ReadyTabPage = new System.Windows.Forms.TabPage();
            this.label14 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.WizardTabControl.SuspendLayout();
            this.StartTabPage.SuspendLayout();
            this.ReteTabPage.SuspendLayout();
            this.TipologieTabPage.SuspendLayout();
            this.CalcoloTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KpNumericUpDown)).BeginInit();
            this.LegPio1GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1n_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1a_NumericUpDown)).BeginInit();
            this.LegPio3GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3m_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3b_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3a_NumericUpDown)).BeginInit();
            this.LegPio2GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2to_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n1_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a1_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a_NumericUpDown)).BeginInit();
            this.CollettoreTabPage.SuspendLayout();
            this.DatiPioggiaCorrivazioneGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrNumericUpDown)).BeginInit();
            this.DatiPioggiaInvasoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WpNumericUpDown)).BeginInit();
            this.DatiNeraGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DotazioneNumericUpDown)).BeginInit();
            this.ReadyTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SkypButton);
            this.panel1.Controls.Add(this.PreviousButton);
            this.panel1.Controls.Add(this.EndButton);
            this.panel1.Controls.Add(this.NextButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 407);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(419, 45);
            this.panel1.TabIndex = 0;
            // 
            // SkypButton
            // 
            this.SkypButton.Location = new System.Drawing.Point(4, 3);
            this.SkypButton.Name = "SkypButton";
            this.SkypButton.Size = new System.Drawing.Size(71, 35);
            this.SkypButton.TabIndex = 3;
            this.SkypButton.Text = "Salta";
            this.SkypButton.UseVisualStyleBackColor = true;
            this.SkypButton.Click += new System.EventHandler(this.SkypButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Location = new System.Drawing.Point(110, 3);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(70, 35);
            this.PreviousButton.TabIndex = 2;
            this.PreviousButton.Text = "< Indietro ";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // EndButton
            // 
            this.EndButton.Location = new System.Drawing.Point(341, 3);
            this.EndButton.Name = "EndButton";
            this.EndButton.Size = new System.Drawing.Size(66, 35);
            this.EndButton.TabIndex = 1;
            this.EndButton.Text = "Fine";
            this.EndButton.UseVisualStyleBackColor = true;
            this.EndButton.Click += new System.EventHandler(this.EndButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(186, 3);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(67, 35);
            this.NextButton.TabIndex = 0;
            this.NextButton.Text = "Avanti >";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // panel3
            // 
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Controls.Add(this.WizardTabControl);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(419, 407);
            this.panel3.TabIndex = 2;
            // 
            // WizardTabControl
            // 
            this.WizardTabControl.Controls.Add(this.StartTabPage);
            this.WizardTabControl.Controls.Add(this.ReteTabPage);
            this.WizardTabControl.Controls.Add(this.TipologieTabPage);
            this.WizardTabControl.Controls.Add(this.CalcoloTabPage);
            this.WizardTabControl.Controls.Add(this.CollettoreTabPage);
            this.WizardTabControl.Controls.Add(this.ReadyTabPage);
            this.WizardTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardTabControl.Location = new System.Drawing.Point(0, 0);
            this.WizardTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.WizardTabControl.Name = "WizardTabControl";
            this.WizardTabControl.Padding = new System.Drawing.Point(0, 0);
            this.WizardTabControl.SelectedIndex = 0;
            this.WizardTabControl.Size = new System.Drawing.Size(419, 407);
            this.WizardTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.WizardTabControl.TabIndex = 0;
            this.WizardTabControl.TabStop = false;
            this.WizardTabControl.SelectedIndexChanged += new System.EventHandler(this.WizardTabControl_SelectedIndexChanged);
            // 
            // StartTabPage
            // 
            this.StartTabPage.BackgroundImage = ((System.Drawing.Image)(componentResourceManager.GetObject("StartTabPage.BackgroundImage")));
            this.StartTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.StartTabPage.Controls.Add(this.ImportComboBox);
            this.StartTabPage.Controls.Add(this.label13);
            this.StartTabPage.Location = new System.Drawing.Point(4, 22);
            this.StartTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.StartTabPage.Name = "StartTabPage";
            this.StartTabPage.Size = new System.Drawing.Size(411, 381);
            this.StartTabPage.TabIndex = 0;
            this.StartTabPage.Text = "AVVIO";
            this.StartTabPage.UseVisualStyleBackColor = true;
            // 
            // ImportComboBox
            // 
            this.ImportComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.ImportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ImportComboBox.FormattingEnabled = true;
            this.ImportComboBox.Items.AddRange(new object[] {
            "Nuovo",
            "Importa da EvnoVo",
            "Importa da Excel",
            "Importa da Dxf/Dwg"});
            this.ImportComboBox.Location = new System.Drawing.Point(260, 334);
            this.ImportComboBox.Name = "ImportComboBox";
            this.ImportComboBox.Size = new System.Drawing.Size(143, 21);
            this.ImportComboBox.TabIndex = 3;
            this.ImportComboBox.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(3, 335);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(177, 20);
            this.label13.TabIndex = 1;
            this.label13.Text = "CREA LA TUA RETE";
            // 
            // ReteTabPage
            // 
            this.ReteTabPage.Controls.Add(this.label32);
            this.ReteTabPage.Controls.Add(this.AnagraficaExtCheckBox);
            this.ReteTabPage.Controls.Add(this.TipologieExtCheckBox);
            this.ReteTabPage.Controls.Add(this.NomeTextBox);
            this.ReteTabPage.Controls.Add(this.label16);
            this.ReteTabPage.Controls.Add(this.label12);
            this.ReteTabPage.Controls.Add(this.AmbitoComboBox);
            this.ReteTabPage.Controls.Add(this.label11);
            this.ReteTabPage.Controls.Add(this.TipoComboBox);
            this.ReteTabPage.Location = new System.Drawing.Point(4, 22);
            this.ReteTabPage.Name = "ReteTabPage";
            this.ReteTabPage.Size = new System.Drawing.Size(411, 381);
            this.ReteTabPage.TabIndex = 3;
            this.ReteTabPage.Text = "RETE";
            this.ReteTabPage.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(44, 10);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(304, 13);
            this.label32.TabIndex = 59;
            this.label32.Text = "QUALI SONO I VALORI DI DEFAULT DELLA RETE?";
            // 
            // AnagraficaExtCheckBox
            // 
            this.AnagraficaExtCheckBox.AutoSize = true;
            this.AnagraficaExtCheckBox.Location = new System.Drawing.Point(231, 348);
            this.AnagraficaExtCheckBox.Name = "AnagraficaExtCheckBox";
            this.AnagraficaExtCheckBox.Size = new System.Drawing.Size(159, 17);
            this.AnagraficaExtCheckBox.TabIndex = 53;
            this.AnagraficaExtCheckBox.Text = "Usa archivio ANAGRAFICA ";
            this.AnagraficaExtCheckBox.UseVisualStyleBackColor = true;
            this.AnagraficaExtCheckBox.Visible = false;
            // 
            // TipologieExtCheckBox
            // 
            this.TipologieExtCheckBox.AutoSize = true;
            this.TipologieExtCheckBox.Location = new System.Drawing.Point(21, 348);
            this.TipologieExtCheckBox.Name = "TipologieExtCheckBox";
            this.TipologieExtCheckBox.Size = new System.Drawing.Size(148, 17);
            this.TipologieExtCheckBox.TabIndex = 52;
            this.TipologieExtCheckBox.Text = "Usa archivio TIPOLOGIE ";
            this.TipologieExtCheckBox.UseVisualStyleBackColor = true;
            this.TipologieExtCheckBox.Visible = false;
            // 
            // NomeTextBox
            // 
            this.NomeTextBox.Location = new System.Drawing.Point(122, 33);
            this.NomeTextBox.Name = "NomeTextBox";
            this.NomeTextBox.Size = new System.Drawing.Size(246, 20);
            this.NomeTextBox.TabIndex = 35;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(27, 36);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(52, 16);
            this.label16.TabIndex = 34;
            this.label16.Text = "Nome:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(27, 97);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "Ambito:";
            // 
            // AmbitoComboBox
            // 
            this.AmbitoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AmbitoComboBox.FormattingEnabled = true;
            this.AmbitoComboBox.Items.AddRange(new object[] {
            "Condominiale",
            "Urbano",
            "Intercomunale"});
            this.AmbitoComboBox.Location = new System.Drawing.Point(122, 94);
            this.AmbitoComboBox.Name = "AmbitoComboBox";
            this.AmbitoComboBox.Size = new System.Drawing.Size(151, 21);
            this.AmbitoComboBox.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(27, 66);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "Tipologia:";
            // 
            // TipoComboBox
            // 
            this.TipoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoComboBox.FormattingEnabled = true;
            this.TipoComboBox.Items.AddRange(new object[] {
            "nera",
            "bianca",
            "mista"});
            this.TipoComboBox.Location = new System.Drawing.Point(122, 63);
            this.TipoComboBox.Name = "TipoComboBox";
            this.TipoComboBox.Size = new System.Drawing.Size(151, 21);
            this.TipoComboBox.TabIndex = 19;
            this.TipoComboBox.SelectedIndexChanged += new System.EventHandler(this.TipoComboBox_SelectedIndexChanged);
            // 
            // TipologieTabPage
            // 
            this.TipologieTabPage.Controls.Add(this.label7);
            this.TipologieTabPage.Controls.Add(this.label6);
            this.TipologieTabPage.Controls.Add(this.btnLoadStdTipologie);
            this.TipologieTabPage.Controls.Add(this.cmbStdTipologie);
            this.TipologieTabPage.Controls.Add(this.label3);
            this.TipologieTabPage.Controls.Add(this.TipologieProgettoLabel);
            this.TipologieTabPage.Controls.Add(this.CategorieProgettoLabel);
            this.TipologieTabPage.Controls.Add(this.CategorieProgettoComboBox);
            this.TipologieTabPage.Controls.Add(this.SelezioneTipologieButton);
            this.TipologieTabPage.Controls.Add(this.label2);
            this.TipologieTabPage.Location = new System.Drawing.Point(4, 22);
            this.TipologieTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.TipologieTabPage.Name = "TipologieTabPage";
            this.TipologieTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.TipologieTabPage.Size = new System.Drawing.Size(411, 381);
            this.TipologieTabPage.TabIndex = 10;
            this.TipologieTabPage.Text = "TIPOLOGIE";
            this.TipologieTabPage.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(97, 340);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(228, 13);
            this.label7.TabIndex = 85;
            this.label7.Text = "DI PROGETTO O QUELLE CONDIVISE";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(46, 317);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(319, 13);
            this.label6.TabIndex = 84;
            this.label6.Text = "O SELEZIONARE SUCCESSIVAMENTE LE TIPOLOGIE";
            // 
            // btnLoadStdTipologie
            // 
            this.btnLoadStdTipologie.Location = new System.Drawing.Point(136, 123);
            this.btnLoadStdTipologie.Name = "btnLoadStdTipologie";
            this.btnLoadStdTipologie.Size = new System.Drawing.Size(159, 21);
            this.btnLoadStdTipologie.TabIndex = 83;
            this.btnLoadStdTipologie.Text = "Carica";
            this.btnLoadStdTipologie.UseVisualStyleBackColor = true;
            this.btnLoadStdTipologie.Click += new System.EventHandler(this.btnLoadStdTipologie_Click);
            // 
            // cmbStdTipologie
            // 
            this.cmbStdTipologie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStdTipologie.FormattingEnabled = true;
            this.cmbStdTipologie.Items.AddRange(new object[] {
            "pvc",
            "pead",
            "ghisa",
            "acciaio"});
            this.cmbStdTipologie.Location = new System.Drawing.Point(18, 96);
            this.cmbStdTipologie.Name = "cmbStdTipologie";
            this.cmbStdTipologie.Size = new System.Drawing.Size(368, 21);
            this.cmbStdTipologie.TabIndex = 82;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(77, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(230, 13);
            this.label3.TabIndex = 81;
            this.label3.Text = "1) CARICARE TIPOLOGIE STANDARD:";
            // 
            // TipologieProgettoLabel
            // 
            this.TipologieProgettoLabel.AutoSize = true;
            this.TipologieProgettoLabel.Location = new System.Drawing.Point(145, 19);
            this.TipologieProgettoLabel.Name = "TipologieProgettoLabel";
            this.TipologieProgettoLabel.Size = new System.Drawing.Size(118, 13);
            this.TipologieProgettoLabel.TabIndex = 70;
            this.TipologieProgettoLabel.Text = "Tipologie di progetto(0):";
            // 
            // CategorieProgettoLabel
            // 
            this.CategorieProgettoLabel.AutoSize = true;
            this.CategorieProgettoLabel.Location = new System.Drawing.Point(15, 253);
            this.CategorieProgettoLabel.Name = "CategorieProgettoLabel";
            this.CategorieProgettoLabel.Size = new System.Drawing.Size(67, 13);
            this.CategorieProgettoLabel.TabIndex = 67;
            this.CategorieProgettoLabel.Text = "Categorie(0):";
            // 
            // CategorieProgettoComboBox
            // 
            this.CategorieProgettoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategorieProgettoComboBox.FormattingEnabled = true;
            this.CategorieProgettoComboBox.Location = new System.Drawing.Point(96, 249);
            this.CategorieProgettoComboBox.Name = "CategorieProgettoComboBox";
            this.CategorieProgettoComboBox.Size = new System.Drawing.Size(240, 21);
            this.CategorieProgettoComboBox.TabIndex = 66;
            // 
            // SelezioneTipologieButton
            // 
            this.SelezioneTipologieButton.Location = new System.Drawing.Point(163, 197);
            this.SelezioneTipologieButton.Name = "SelezioneTipologieButton";
            this.SelezioneTipologieButton.Size = new System.Drawing.Size(100, 35);
            this.SelezioneTipologieButton.TabIndex = 61;
            this.SelezioneTipologieButton.Text = "Seleziona...";
            this.SelezioneTipologieButton.UseVisualStyleBackColor = true;
            this.SelezioneTipologieButton.Click += new System.EventHandler(this.SelezioneTipologieButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(59, 167);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(297, 13);
            this.label2.TabIndex = 60;
            this.label2.Text = "2) O SELEZIONARE LE TIPOLOGIE DESIDERATE:";
            // 
            // CalcoloTabPage
            // 
            this.CalcoloTabPage.Controls.Add(this.KpNumericUpDown);
            this.CalcoloTabPage.Controls.Add(this.KpLabel);
            this.CalcoloTabPage.Controls.Add(this.MetodoLabel);
            this.CalcoloTabPage.Controls.Add(this.MetodoComboBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio1GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio3GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPio2GroupBox);
            this.CalcoloTabPage.Controls.Add(this.LegPioLabel);
            this.CalcoloTabPage.Controls.Add(this.LegPioComboBox);
            this.CalcoloTabPage.Location = new System.Drawing.Point(4, 22);
            this.CalcoloTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.CalcoloTabPage.Name = "CalcoloTabPage";
            this.CalcoloTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.CalcoloTabPage.Size = new System.Drawing.Size(411, 381);
            this.CalcoloTabPage.TabIndex = 8;
            this.CalcoloTabPage.Text = "CALCOLO";
            this.CalcoloTabPage.UseVisualStyleBackColor = true;
            // 
            // KpNumericUpDown
            // 
            this.KpNumericUpDown.DecimalPlaces = 2;
            this.KpNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.KpNumericUpDown.Location = new System.Drawing.Point(154, 245);
            this.KpNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.KpNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.KpNumericUpDown.Name = "KpNumericUpDown";
            this.KpNumericUpDown.Size = new System.Drawing.Size(66, 20);
            this.KpNumericUpDown.TabIndex = 61;
            this.KpNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // KpLabel
            // 
            this.KpLabel.AutoSize = true;
            this.KpLabel.Location = new System.Drawing.Point(29, 245);
            this.KpLabel.Name = "KpLabel";
            this.KpLabel.Size = new System.Drawing.Size(107, 13);
            this.KpLabel.TabIndex = 60;
            this.KpLabel.Text = "Coefficiente di punta:";
            // 
            // MetodoLabel
            // 
            this.MetodoLabel.AutoSize = true;
            this.MetodoLabel.Location = new System.Drawing.Point(29, 24);
            this.MetodoLabel.Name = "MetodoLabel";
            this.MetodoLabel.Size = new System.Drawing.Size(46, 13);
            this.MetodoLabel.TabIndex = 59;
            this.MetodoLabel.Text = "Metodo:";
            // 
            // MetodoComboBox
            // 
            this.MetodoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MetodoComboBox.FormattingEnabled = true;
            this.MetodoComboBox.Location = new System.Drawing.Point(125, 20);
            this.MetodoComboBox.Name = "MetodoComboBox";
            this.MetodoComboBox.Size = new System.Drawing.Size(153, 21);
            this.MetodoComboBox.TabIndex = 58;
            // 
            // LegPio1GroupBox
            // 
            this.LegPio1GroupBox.Controls.Add(this.LegPio1n_NumericUpDown);
            this.LegPio1GroupBox.Controls.Add(this.LegPio1a_NumericUpDown);
            this.LegPio1GroupBox.Controls.Add(this.label22);
            this.LegPio1GroupBox.Controls.Add(this.label23);
            this.LegPio1GroupBox.Location = new System.Drawing.Point(26, 97);
            this.LegPio1GroupBox.Name = "LegPio1GroupBox";
            this.LegPio1GroupBox.Size = new System.Drawing.Size(367, 61);
            this.LegPio1GroupBox.TabIndex = 57;
            this.LegPio1GroupBox.TabStop = false;
            this.LegPio1GroupBox.Text = "Parametri legge";
            // 
            // LegPio1n_NumericUpDown
            // 
            this.LegPio1n_NumericUpDown.DecimalPlaces = 2;
            this.LegPio1n_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio1n_NumericUpDown.Location = new System.Drawing.Point(305, 28);
            this.LegPio1n_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio1n_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio1n_NumericUpDown.Name = "LegPio1n_NumericUpDown";
            this.LegPio1n_NumericUpDown.Size = new System.Drawing.Size(47, 20);
            this.LegPio1n_NumericUpDown.TabIndex = 51;
            this.LegPio1n_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio1a_NumericUpDown
            // 
            this.LegPio1a_NumericUpDown.DecimalPlaces = 2;
            this.LegPio1a_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio1a_NumericUpDown.Location = new System.Drawing.Point(125, 28);
            this.LegPio1a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio1a_NumericUpDown.Name = "LegPio1a_NumericUpDown";
            this.LegPio1a_NumericUpDown.Size = new System.Drawing.Size(66, 20);
            this.LegPio1a_NumericUpDown.TabIndex = 50;
            this.LegPio1a_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(222, 31);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(75, 13);
            this.label22.TabIndex = 8;
            this.label22.Text = "Coefficiente n:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 31);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(100, 13);
            this.label23.TabIndex = 6;
            this.label23.Text = "Coefficiente a [mm]:";
            // 
            // LegPio3GroupBox
            // 
            this.LegPio3GroupBox.Controls.Add(this.LegPio3m_NumericUpDown);
            this.LegPio3GroupBox.Controls.Add(this.LegPio3b_NumericUpDown);
            this.LegPio3GroupBox.Controls.Add(this.LegPio3a_NumericUpDown);
            this.LegPio3GroupBox.Controls.Add(this.label24);
            this.LegPio3GroupBox.Controls.Add(this.label20);
            this.LegPio3GroupBox.Controls.Add(this.label21);
            this.LegPio3GroupBox.Location = new System.Drawing.Point(26, 103);
            this.LegPio3GroupBox.Name = "LegPio3GroupBox";
            this.LegPio3GroupBox.Size = new System.Drawing.Size(367, 91);
            this.LegPio3GroupBox.TabIndex = 56;
            this.LegPio3GroupBox.TabStop = false;
            this.LegPio3GroupBox.Text = "Parametri legge";
            // 
            // LegPio3m_NumericUpDown
            // 
            this.LegPio3m_NumericUpDown.DecimalPlaces = 2;
            this.LegPio3m_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio3m_NumericUpDown.Location = new System.Drawing.Point(295, 60);
            this.LegPio3m_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio3m_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio3m_NumericUpDown.Name = "LegPio3m_NumericUpDown";
            this.LegPio3m_NumericUpDown.Size = new System.Drawing.Size(47, 20);
            this.LegPio3m_NumericUpDown.TabIndex = 55;
            this.LegPio3m_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio3b_NumericUpDown
            // 
            this.LegPio3b_NumericUpDown.DecimalPlaces = 2;
            this.LegPio3b_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio3b_NumericUpDown.Location = new System.Drawing.Point(100, 60);
            this.LegPio3b_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio3b_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio3b_NumericUpDown.Name = "LegPio3b_NumericUpDown";
            this.LegPio3b_NumericUpDown.Size = new System.Drawing.Size(47, 20);
            this.LegPio3b_NumericUpDown.TabIndex = 54;
            this.LegPio3b_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio3a_NumericUpDown
            // 
            this.LegPio3a_NumericUpDown.DecimalPlaces = 2;
            this.LegPio3a_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio3a_NumericUpDown.Location = new System.Drawing.Point(121, 32);
            this.LegPio3a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio3a_NumericUpDown.Name = "LegPio3a_NumericUpDown";
            this.LegPio3a_NumericUpDown.Size = new System.Drawing.Size(66, 20);
            this.LegPio3a_NumericUpDown.TabIndex = 52;
            this.LegPio3a_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(217, 65);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(72, 13);
            this.label24.TabIndex = 10;
            this.label24.Text = "Esponente m:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 62);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(75, 13);
            this.label20.TabIndex = 8;
            this.label20.Text = "Coefficiente b:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(15, 33);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(100, 13);
            this.label21.TabIndex = 6;
            this.label21.Text = "Coefficiente a [mm]:";
            // 
            // LegPio2GroupBox
            // 
            this.LegPio2GroupBox.Controls.Add(this.LegPio2to_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.label10);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2n1_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2n_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2a1_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.LegPio2a_NumericUpDown);
            this.LegPio2GroupBox.Controls.Add(this.label19);
            this.LegPio2GroupBox.Controls.Add(this.label18);
            this.LegPio2GroupBox.Controls.Add(this.label17);
            this.LegPio2GroupBox.Controls.Add(this.label15);
            this.LegPio2GroupBox.Location = new System.Drawing.Point(26, 93);
            this.LegPio2GroupBox.Name = "LegPio2GroupBox";
            this.LegPio2GroupBox.Size = new System.Drawing.Size(367, 107);
            this.LegPio2GroupBox.TabIndex = 55;
            this.LegPio2GroupBox.TabStop = false;
            this.LegPio2GroupBox.Text = "Parametri legge";
            // 
            // LegPio2to_NumericUpDown
            // 
            this.LegPio2to_NumericUpDown.Location = new System.Drawing.Point(179, 14);
            this.LegPio2to_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2to_NumericUpDown.Name = "LegPio2to_NumericUpDown";
            this.LegPio2to_NumericUpDown.Size = new System.Drawing.Size(47, 20);
            this.LegPio2to_NumericUpDown.TabIndex = 56;
            this.LegPio2to_NumericUpDown.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(125, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 13);
            this.label10.TabIndex = 55;
            this.label10.Text = "To [min]:";
            // 
            // LegPio2n1_NumericUpDown
            // 
            this.LegPio2n1_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2n1_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio2n1_NumericUpDown.Location = new System.Drawing.Point(303, 81);
            this.LegPio2n1_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2n1_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2n1_NumericUpDown.Name = "LegPio2n1_NumericUpDown";
            this.LegPio2n1_NumericUpDown.Size = new System.Drawing.Size(47, 20);
            this.LegPio2n1_NumericUpDown.TabIndex = 54;
            this.LegPio2n1_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio2n_NumericUpDown
            // 
            this.LegPio2n_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2n_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LegPio2n_NumericUpDown.Location = new System.Drawing.Point(303, 47);
            this.LegPio2n_NumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2n_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2n_NumericUpDown.Name = "LegPio2n_NumericUpDown";
            this.LegPio2n_NumericUpDown.Size = new System.Drawing.Size(47, 20);
            this.LegPio2n_NumericUpDown.TabIndex = 53;
            this.LegPio2n_NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LegPio2a1_NumericUpDown
            // 
            this.LegPio2a1_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2a1_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2a1_NumericUpDown.Location = new System.Drawing.Point(123, 80);
            this.LegPio2a1_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2a1_NumericUpDown.Name = "LegPio2a1_NumericUpDown";
            this.LegPio2a1_NumericUpDown.Size = new System.Drawing.Size(66, 20);
            this.LegPio2a1_NumericUpDown.TabIndex = 52;
            this.LegPio2a1_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // LegPio2a_NumericUpDown
            // 
            this.LegPio2a_NumericUpDown.DecimalPlaces = 2;
            this.LegPio2a_NumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LegPio2a_NumericUpDown.Location = new System.Drawing.Point(123, 47);
            this.LegPio2a_NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LegPio2a_NumericUpDown.Name = "LegPio2a_NumericUpDown";
            this.LegPio2a_NumericUpDown.Size = new System.Drawing.Size(66, 20);
            this.LegPio2a_NumericUpDown.TabIndex = 51;
            this.LegPio2a_NumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(18, 83);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(102, 13);
            this.label19.TabIndex = 24;
            this.label19.Text = "Coefficiente a\' [mm]:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(222, 83);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "Esponente n\':";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(222, 50);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(70, 13);
            this.label17.TabIndex = 8;
            this.label17.Text = "Esponente n:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(17, 50);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "Coefficiente a [mm]:";
            // 
            // LegPioLabel
            // 
            this.LegPioLabel.AutoSize = true;
            this.LegPioLabel.Location = new System.Drawing.Point(29, 60);
            this.LegPioLabel.Name = "LegPioLabel";
            this.LegPioLabel.Size = new System.Drawing.Size(88, 13);
            this.LegPioLabel.TabIndex = 25;
            this.LegPioLabel.Text = "Legge di pioggia:";
            // 
            // LegPioComboBox
            // 
            this.LegPioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LegPioComboBox.FormattingEnabled = true;
            this.LegPioComboBox.Items.AddRange(new object[] {
            "monomia ad un tratto",
            "monomia a due tratti",
            "legge a tre parametri"});
            this.LegPioComboBox.Location = new System.Drawing.Point(125, 56);
            this.LegPioComboBox.Name = "LegPioComboBox";
            this.LegPioComboBox.Size = new System.Drawing.Size(153, 21);
            this.LegPioComboBox.TabIndex = 24;
            this.LegPioComboBox.SelectedIndexChanged += new System.EventHandler(this.LegPioComboBox_SelectedIndexChanged);
            // 
            // CollettoreTabPage
            // 
            this.CollettoreTabPage.Controls.Add(this.DatiPioggiaCorrivazioneGroupBox);
            this.CollettoreTabPage.Controls.Add(this.label33);
            this.CollettoreTabPage.Controls.Add(this.CategoriaComboBox);
            this.CollettoreTabPage.Controls.Add(this.label31);
            this.CollettoreTabPage.Controls.Add(this.label26);
            this.CollettoreTabPage.Controls.Add(this.TipoCollettoreComboBox);
            this.CollettoreTabPage.Controls.Add(this.DatiPioggiaInvasoGroupBox);
            this.CollettoreTabPage.Controls.Add(this.DatiNeraGroupBox);
            this.CollettoreTabPage.Location = new System.Drawing.Point(4, 22);
            this.CollettoreTabPage.Name = "CollettoreTabPage";
            this.CollettoreTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CollettoreTabPage.Size = new System.Drawing.Size(411, 381);
            this.CollettoreTabPage.TabIndex = 7;
            this.CollettoreTabPage.Text = "COLLETTORE";
            this.CollettoreTabPage.UseVisualStyleBackColor = true;
            // 
            // DatiPioggiaCorrivazioneGroupBox
            // 
            this.DatiPioggiaCorrivazioneGroupBox.Controls.Add(this.TrNumericUpDown);
            this.DatiPioggiaCorrivazioneGroupBox.Controls.Add(this.label1);
            this.DatiPioggiaCorrivazioneGroupBox.Location = new System.Drawing.Point(21, 203);
            this.DatiPioggiaCorrivazioneGroupBox.Name = "DatiPioggiaCorrivazioneGroupBox";
            this.DatiPioggiaCorrivazioneGroupBox.Size = new System.Drawing.Size(367, 36);
            this.DatiPioggiaCorrivazioneGroupBox.TabIndex = 64;
            this.DatiPioggiaCorrivazioneGroupBox.TabStop = false;
            // 
            // TrNumericUpDown
            // 
            this.TrNumericUpDown.Location = new System.Drawing.Point(183, 14);
            this.TrNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.TrNumericUpDown.Name = "TrNumericUpDown";
            this.TrNumericUpDown.Size = new System.Drawing.Size(59, 20);
            this.TrNumericUpDown.TabIndex = 49;
            this.TrNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Tempo di ruscellamento [min]:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(25, 60);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(55, 13);
            this.label33.TabIndex = 63;
            this.label33.Text = "Categoria:";
            // 
            // CategoriaComboBox
            // 
            this.CategoriaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoriaComboBox.FormattingEnabled = true;
            this.CategoriaComboBox.Items.AddRange(new object[] {
            "Nera",
            "Bianca",
            "Mista"});
            this.CategoriaComboBox.Location = new System.Drawing.Point(86, 57);
            this.CategoriaComboBox.Name = "CategoriaComboBox";
            this.CategoriaComboBox.Size = new System.Drawing.Size(302, 21);
            this.CategoriaComboBox.TabIndex = 62;
            this.CategoriaComboBox.SelectedIndexChanged += new System.EventHandler(this.CategoriaComboBox_SelectedIndexChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(36, 19);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(337, 13);
            this.label31.TabIndex = 58;
            this.label31.Text = "QUALI SONO I VALORI DI DEFAULT DEL COLLETTORE?";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(26, 87);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(53, 13);
            this.label26.TabIndex = 57;
            this.label26.Text = "Tipologia:";
            // 
            // TipoCollettoreComboBox
            // 
            this.TipoCollettoreComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoCollettoreComboBox.FormattingEnabled = true;
            this.TipoCollettoreComboBox.Items.AddRange(new object[] {
            "Nera",
            "Bianca",
            "Mista"});
            this.TipoCollettoreComboBox.Location = new System.Drawing.Point(86, 84);
            this.TipoCollettoreComboBox.Name = "TipoCollettoreComboBox";
            this.TipoCollettoreComboBox.Size = new System.Drawing.Size(302, 21);
            this.TipoCollettoreComboBox.TabIndex = 56;
            // 
            // DatiPioggiaInvasoGroupBox
            // 
            this.DatiPioggiaInvasoGroupBox.Controls.Add(this.WpNumericUpDown);
            this.DatiPioggiaInvasoGroupBox.Controls.Add(this.label25);
            this.DatiPioggiaInvasoGroupBox.Location = new System.Drawing.Point(21, 161);
            this.DatiPioggiaInvasoGroupBox.Name = "DatiPioggiaInvasoGroupBox";
            this.DatiPioggiaInvasoGroupBox.Size = new System.Drawing.Size(367, 36);
            this.DatiPioggiaInvasoGroupBox.TabIndex = 55;
            this.DatiPioggiaInvasoGroupBox.TabStop = false;
            // 
            // WpNumericUpDown
            // 
            this.WpNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.WpNumericUpDown.Location = new System.Drawing.Point(183, 14);
            this.WpNumericUpDown.Name = "WpNumericUpDown";
            this.WpNumericUpDown.Size = new System.Drawing.Size(59, 20);
            this.WpNumericUpDown.TabIndex = 49;
            this.WpNumericUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(28, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(148, 13);
            this.label25.TabIndex = 6;
            this.label25.Text = "Volume piccoli invasi [mc/ha]:";
            // 
            // DatiNeraGroupBox
            // 
            this.DatiNeraGroupBox.Controls.Add(this.DotazioneNumericUpDown);
            this.DatiNeraGroupBox.Controls.Add(this.label4);
            this.DatiNeraGroupBox.Location = new System.Drawing.Point(21, 111);
            this.DatiNeraGroupBox.Name = "DatiNeraGroupBox";
            this.DatiNeraGroupBox.Size = new System.Drawing.Size(367, 43);
            this.DatiNeraGroupBox.TabIndex = 54;
            this.DatiNeraGroupBox.TabStop = false;
            // 
            // DotazioneNumericUpDown
            // 
            this.DotazioneNumericUpDown.DecimalPlaces = 2;
            this.DotazioneNumericUpDown.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.DotazioneNumericUpDown.Location = new System.Drawing.Point(142, 15);
            this.DotazioneNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.DotazioneNumericUpDown.Name = "DotazioneNumericUpDown";
            this.DotazioneNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.DotazioneNumericUpDown.TabIndex = 49;
            this.DotazioneNumericUpDown.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Dotazione [l/abxgg]:";
            // 
            // ReadyTabPage
            // 
            this.ReadyTabPage.BackgroundImage = ((System.Drawing.Image)(componentResourceManager.GetObject("ReadyTabPage.BackgroundImage")));
            this.ReadyTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ReadyTabPage.Controls.Add(this.label14);
            this.ReadyTabPage.Location = new System.Drawing.Point(4, 22);
            this.ReadyTabPage.Name = "ReadyTabPage";
            this.ReadyTabPage.Size = new System.Drawing.Size(411, 381);
            this.ReadyTabPage.TabIndex = 6;
            this.ReadyTabPage.Text = "PRONTO";
            this.ReadyTabPage.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(26, 349);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(218, 24);
            this.label14.TabIndex = 2;
            this.label14.Text = "LA RETE E\' PRONTA!";
            // 
            // frmWizardFgnNet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 452);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWizardFgnNet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard per la creazione della rete";
            this.Load += new System.EventHandler(this.frmWizardFgnNet_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.WizardTabControl.ResumeLayout(false);
            this.StartTabPage.ResumeLayout(false);
            this.StartTabPage.PerformLayout();
            this.ReteTabPage.ResumeLayout(false);
            this.ReteTabPage.PerformLayout();
            this.TipologieTabPage.ResumeLayout(false);
            this.TipologieTabPage.PerformLayout();
            this.CalcoloTabPage.ResumeLayout(false);
            this.CalcoloTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KpNumericUpDown)).EndInit();
            this.LegPio1GroupBox.ResumeLayout(false);
            this.LegPio1GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1n_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio1a_NumericUpDown)).EndInit();
            this.LegPio3GroupBox.ResumeLayout(false);
            this.LegPio3GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3m_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3b_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio3a_NumericUpDown)).EndInit();
            this.LegPio2GroupBox.ResumeLayout(false);
            this.LegPio2GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2to_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n1_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2n_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a1_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LegPio2a_NumericUpDown)).EndInit();
            this.CollettoreTabPage.ResumeLayout(false);
            this.CollettoreTabPage.PerformLayout();
            this.DatiPioggiaCorrivazioneGroupBox.ResumeLayout(false);
            this.DatiPioggiaCorrivazioneGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrNumericUpDown)).EndInit();
            this.DatiPioggiaInvasoGroupBox.ResumeLayout(false);
            this.DatiPioggiaInvasoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WpNumericUpDown)).EndInit();
            this.DatiNeraGroupBox.ResumeLayout(false);
            this.DatiNeraGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DotazioneNumericUpDown)).EndInit();
            this.ReadyTabPage.ResumeLayout(false);
            this.ReadyTabPage.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
