/*
 * Runs a six-page tabbed wizard that edits a wizard-data object taken from csiObj and returns it
 * to csiObj only when Fine is pressed. On load it fills the network fields from that data and
 * prepares a default pipe object from the component. It also fills the pipe-type list and the
 * standard type list. Next and Previous first copy the page fields into the data and push the
 * default pipe into the component, then change tab. Each tab change, also by a click on a tab, does
 * the same copy, sets the buttons and runs a page handler, chosen by the page's Name, that reloads
 * categories or pipe types and shows or hides tutor help. Two buttons import pipe types, one from
 * a chosen file and one from a standard list, and then refresh the category counts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using selbeZa;
using System.Collections.Generic;
using System.IO;

namespace melnoMex
{
	public class frmWizardAcqNet : Form
	{
		/// <summary>
		/// Numeric object codes the component uses to choose what to return: cstCondotta for the
		/// default pipe object, cstTipologie for types and cstCategorie for categories.
		/// </summary>
		private const int cstCondotta = 124;
		private const int cstTipologie = 208;
		private const int cstCategorie = 226;
		private const int cstExported_All = 0;
		/// <summary>
		/// Compared with component.dbmTipologie in LoadData: any value but DBM_USE_MEMORY reads the
		/// local component, and any value but DBM_USE_LOCAL reads cmpTipologie.
		/// </summary>
		private const int DBM_USE_LOCAL = 1;
		private const int DBM_USE_MEMORY = 2;

		/// <summary>
		/// The caller must assign csiObj before the form is shown, because Load reads the component
		/// and the wizard data from it and Fine writes the data back to it.
		/// </summary>
		public csiObject csiObj;
		public csiComponent component;
		public csiWizardDataAcqNet data;
		public csiCondotta condottaDefault;

		private IContainer components;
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
		private OpenFileDialog openFileDialog1;
		private Label label13;
		private Label label14;
		private TabPage CondottaTabPage;
		private Label label26;
		private ComboBox TipoCondottaComboBox;
		private GroupBox DatiNeraGroupBox;
		private NumericUpDown DotazioneNumericUpDown;
		private Label label4;
		private TabPage TipologieTabPage;
		private TabPage CalcoloTabPage;
		private Label TipologieProgettoLabel;
		private Label label7;
		private Label label6;
		private Label CategorieProgettoLabel;
		private ComboBox CategorieProgettoComboBox;
		private Button SelezioneTipologieButton;
		private Label label2;
		private Label label33;
		private ComboBox CategoriaComboBox;
		private Label label1;
		private ComboBox cmbFormulaScabrezza;
		private ComboBox cmbStdTipologie;
		private Label label3;
		private Button btnLoadStdTipologie;

		/// <summary>
		/// Maps each standard display name to a full file path; LoadTipologieStandard fills it, and
		/// btnLoadStdTipologie_Click looks it up by the combo's text.
		/// </summary>
		private Dictionary<string, string> defaultTipologie = new Dictionary<string, string>();

		public frmWizardAcqNet()
		{
			this.InitializeComponent();
        }

		/// <summary>
		/// component and data must be set before anything else here, since LoadData, Update and the
		/// page handlers all read them; checkButtons runs last so the buttons match the starting
		/// tab.
		/// </summary>
		private void frmWizardAcqNet_Load(object sender, EventArgs e)
		{
			this.component = this.csiObj.component;
			this.data = (csiWizardDataAcqNet)this.csiObj.getWizardData();

			this.NomeTextBox.Text = data.Nome;
			this.TipoComboBox.Items.Clear();
			this.TipoComboBox.Items.AddRange(AcqNet._ListofTipo);
			this.TipoComboBox.Text = data.Tipo;

			if(TipoCondottaComboBox.Items.Count > 0)
				TipoCondottaComboBox.SelectedIndex = 0;

			updateAcquedotto();

			this.LoadData();
			this.LoadTipologieStandard();
            this.checkButtons();
		}

		/// <summary>
		/// Any exception in this block is swallowed, so a failure can leave the lists partly filled
		/// and condottaDefault unset.
		/// </summary>
		private void LoadData()
		{
			try
			{
				this.AmbitoComboBox.Items.Clear();
				this.AmbitoComboBox.Items.AddRange(AcqNet._ListofAmbito);
				this.AmbitoComboBox.Text = data.Ambito;

				this.cmbFormulaScabrezza.Items.AddRange(AcqNet._ListofFormulaEx);
				this.cmbFormulaScabrezza.Text = data.FormulaScabrezza;

				this.condottaDefault = (csiCondotta)this.component.getObject(cstCondotta);
				if (!object.Equals(this.condottaDefault, null))
				{
					// The default pipe is prepared here so that Update can later set its Tipologia
					// and register it with the component.
					this.condottaDefault.createDataRow(false);
					this.condottaDefault.init();
					this.condottaDefault.setDefault();
				}

				// carica tipologie locali
				this.TipoCondottaComboBox.Items.Clear();

				csiObject[] condotte = null;
				// Example: with dbmTipologie equal to 1 only the local component is read, with 2
				// only cmpTipologie is read, and with 0 both are read, so the same type can appear
				// twice.
				if (component.dbmTipologie != DBM_USE_MEMORY)
				{
					condotte = component.getObjectsFS(cstTipologie, "Categoria LIKE 'Materiali.tubazioni%'", "");
					if (!object.Equals(condotte, null))
						foreach (csiObject c in condotte)
							TipoCondottaComboBox.Items.Add(c);
				}

				if (component.dbmTipologie != DBM_USE_LOCAL  && !object.Equals(component.cmpTipologie, null))
				{
					condotte = component.cmpTipologie.getObjectsFS(cstTipologie, "Categoria LIKE 'Materiali.tubazioni%'", "");
					if (!object.Equals(condotte, null))
						foreach (csiObject c in condotte)
							TipoCondottaComboBox.Items.Add(c);
				}
			}
			catch (Exception )
			{

			}
		}

		/// <summary>
		/// With six tabs, index 0 gives Previous off, Next on and Fine off, while index 5 gives
		/// Previous on, Next off and Fine on, so Fine can only be pressed on the last page.
		/// </summary>
		private void checkButtons()
		{
			this.PreviousButton.Enabled = this.WizardTabControl.SelectedIndex > 0;
			this.NextButton.Enabled = this.WizardTabControl.SelectedIndex < WizardTabControl.TabCount -1;
            this.EndButton.Enabled = this.WizardTabControl.SelectedIndex == WizardTabControl.TabCount -1;
		}

		/// <summary>
		/// Called before every page change; if the type name is blank or not found, the pipe keeps
		/// its previous Tipologia, but it is still passed to setDefaultObject. Without a default pipe
		/// only the network fields are copied.
		/// </summary>
		private void Update()
		{
			this.data.Nome = this.NomeTextBox.Text;
			this.data.Tipo = this.TipoComboBox.Text;
        	this.data.Ambito = this.AmbitoComboBox.Text;

			this.data.FormulaScabrezza = this.cmbFormulaScabrezza.Text;

			csiTipologia t = null;
			if (TipoCondottaComboBox.Text != "")
				t = component.getTipologiaByNome(TipoCondottaComboBox.Text);

			if (object.Equals(this.condottaDefault, null))
				return;

			if (t != null)
				((csiProduct)this.condottaDefault).Tipologia = t.Nome;

			this.component.setDefaultObject((csiObject)this.condottaDefault);
		}

		private void NextButton_Click(object sender, EventArgs e)
		{
			this.Update();

			// Changing SelectedIndex raises SelectedIndexChanged, which runs the handler for the
			// new page after the current values have been saved.
			this.WizardTabControl.SelectedIndex += 1;
			this.checkButtons();
		}

		private void PreviousButton_Click(object sender, EventArgs e)
		{
			this.Update();

			// Previous hides the page it leaves and shows the one it returns to before updating
			// the buttons.
			this.WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = false;
			this.WizardTabControl.SelectedIndex -= 1;
			this.WizardTabControl.TabPages[WizardTabControl.SelectedIndex].Visible = true;
			this.checkButtons();
		}

		private void EndButton_Click(object sender, EventArgs e)
		{
			// Only this button hands the data back; Salta just closes, although each earlier page
			// change has already pushed the default pipe into the component.
			this.csiObj.setWizardData(this.data);

			this.Close();
		}

		private void SkypButton_Click(object sender, EventArgs e)
		{
            this.Close();
		}
	
		private void LoadCategorieProgetto()
		{
			if (this.component != null)
			{
				this.CategorieProgettoComboBox.Items.Clear();

				string[] categories = new string[0];
				// The list may include "(non assegnato)", which is dropped from the combo but
				// still counted in the label: for example, five strings give four items and
				// "Categorie(5):".
				categories = this.component.fillStringList(categories, cstCategorie, "Descrizione", false);
				List<string> c = new List<string>(categories);
				c.Remove("(non assegnato)");
				this.CategorieProgettoComboBox.Items.AddRange(c.ToArray());
				if (this.CategorieProgettoComboBox.Items.Count > 0)
					this.CategorieProgettoComboBox.SelectedIndex = 0;

				this.CategorieProgettoLabel.Text = "Categorie(" + categories.Length.ToString() + "):";
				int tip = component.getDataCount(cstTipologie);
				this.TipologieProgettoLabel.Text = "Tipologie di progetto(" + tip.ToString() + "):";
			}
		}

		private void LoadTipologieCondotta()
		{
			if (this.component != null)
			{
				string categoria = this.CategoriaComboBox.Text;
				string tipo = this.TipoCondottaComboBox.Text;
				this.CategoriaComboBox.Items.Clear();

				// cmpTipologie is queried only when the local query returns null; an empty array
				// is kept as it is, and the combo then stays empty.
				csiObject[] categorie = this.component.getObjectsFS(cstCategorie, "Descrizione LIKE 'Materiali.tubazioni%'", "");
				if (object.Equals(categorie, null) && !object.Equals(this.component.cmpTipologie, null))
					categorie = this.component.cmpTipologie.getObjectsFS(cstCategorie, "Descrizione LIKE 'Materiali.tubazioni%'", "");

				if (!object.Equals(categorie, null))
				{
					foreach (csiObject c in categorie)
						this.CategoriaComboBox.Items.Add(c);
				}

				// Setting the index fills the type combo; the category and type chosen before are
				// selected again while they are still listed, otherwise the first category.
				if (CategoriaComboBox.Items.Count > 0)
				{
					int i = this.CategoriaComboBox.FindStringExact(categoria);
					this.CategoriaComboBox.SelectedIndex = (i >= 0) ? i : 0;
					i = this.TipoCondottaComboBox.FindStringExact(tipo);
					if (i >= 0)
						this.TipoCondottaComboBox.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Aggiorna l'acquedotto
		/// </summary>
		private void updateAcquedotto()
		{

		}

		private void CollettoreCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.updateAcquedotto();
		}

		/// <summary>
		/// realizza la pagina di avvio
		/// </summary>
		private void onStartPage()
		{
		}
		/// <summary>
		/// realizza la pagina rete
		/// </summary>
		private void onRetePage()
		{
		}

		/// <summary>
		/// realizza la pagina tipologie
		/// </summary>
		private void onTipologiePage()
		{
			this.LoadCategorieProgetto();
		}

		/// <summary>
		/// realizza la pagina calcolo
		/// </summary>
		private void onCalcoloPage()
		{
			bool bCalc = data.bCalc;
		}

		private void onCondottaPage()
		{
			this.LoadTipologieCondotta();
		}
		/// <summary>
		/// realizza la pagina simulazione
		/// </summary>
		private void onSimulazionePage()
		{
		}
		
		/// <summary>
		/// realizza la pagina pronto
		/// </summary>
		private void onReadyPage()
		{
		}

		private void WizardTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.Update();
			this.checkButtons();

			// Pages are matched by Name rather than by index, so reordering the tabs does not
			// change which handler runs.
			switch (this.WizardTabControl.TabPages[this.WizardTabControl.SelectedIndex].Name)
			{
				case "StartTabPage":
					csiActionCommand.HideTutor(component, this);
					this.onStartPage();
					break;
				case "ReteTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.acquedotto.rete", false);
					this.onRetePage();
					break;
				case "TipologieTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.acquedotto.tipologie", false);
					this.onTipologiePage();
					break;
				case "CalcoloTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.acquedotto.calcolo", false);
					this.onCalcoloPage();
					break;
                case "CondottaTabPage":
					csiActionCommand.ShowTutor(component, this, "wizard.acquedotto.condotta", false);
					this.onCondottaPage();
					break;
                case "SimulazioneTabPage":
					csiActionCommand.HideTutor(component, this);
					this.onSimulazionePage();
					break;
				case "ReadyTabPage":
					csiActionCommand.HideTutor(component, this);
					this.onReadyPage();
					break;
			}
		}

		private void AmbienteSimulazioneCheckBox_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void CategorieProgettoComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// seleziona tipologie da file
		/// </summary>
		private void SelezioneTipologieButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofdlg = new OpenFileDialog();
			ofdlg.FileName = "";
			ofdlg.DefaultExt = "xml";

			csiObject o = component.getObject(cstTipologie);
			// Without a type object, the dialog is never shown.
			if (o == null)
			{
				ofdlg.Dispose();
				return;
			}

			ofdlg.Filter = o.getFilterImportData(cstExported_All);
			// InitialDirectory is set only when the object reports a folder; otherwise the dialog
			// opens at its default location.
			if(!o.getDefaultImportDataFolder(cstExported_All).Equals(""))
				ofdlg.InitialDirectory = o.getDefaultImportDataFolder(cstExported_All);
			ofdlg.Title = "Selezionare file da cui importare i dati";
			if (ofdlg.ShowDialog() == DialogResult.OK)
			{
				csiActionCommand cmd = new csiActionCommand(component, this);

				try
				{
					//importa
					if (o != null && o.loadExternalData(ofdlg.FileName))
						LoadCategorieProgetto();
				}
				catch (Exception ex)
				{
					cmd.ShowError("Impossibile importare i dati: " + ex.Message);
				}
			}
			ofdlg.Dispose();
		}

		private void CategoriaComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.TipoCondottaComboBox.Items.Clear();
			// Doubling single quotes keeps a name like d'acciaio inside the filter literal, which
			// becomes Categoria = 'd''acciaio'.
			string categoria = CategoriaComboBox.Text.Replace("'", "''");
			csiObject[] condotte = this.component.getObjectsFS(cstTipologie, "Categoria = '" + categoria + "'", "");
			if (object.Equals(condotte, null) && !object.Equals(this.component.cmpTipologie, null))
				condotte = this.component.cmpTipologie.getObjectsFS(cstTipologie, "Categoria = '" + categoria + "'", "");

			if (!object.Equals(condotte, null))
				foreach (csiObject c in condotte)
					TipoCondottaComboBox.Items.Add(c);
			if (this.TipoCondottaComboBox.Items.Count > 0)
				this.TipoCondottaComboBox.SelectedIndex = 0;
		}

		private void LoadTipologieStandard()
		{
			// Clearing removes the designer's placeholder items, so only entries from the standard
			// file remain; if the file can't be read, the list stays empty.
			cmbStdTipologie.Items.Clear();

			string path = component.getTipologiesPath() + "standard\\standard.txt";
			string[] lines = null;
			try
			{
				lines = File.ReadAllLines(path);
			}
			catch { }

			if (lines != null)
			{
				foreach (string line in lines)
				{
					// Each line is expected as kind;file;name, for example acq;pvc.xml;PVC, which
					// maps the name PVC to getTipologiesPath() + "standard\\pvc.xml". Lines with
					// another field count or another kind are skipped.
					string[] riga = line.Split(';');
					if (riga != null && riga.Length == 3)
					{
						if (riga[0] == "acq")
						{
							// Display names must be unique: Dictionary.Add throws on a repeated
							// key, and this method has no handler around it.
							this.defaultTipologie.Add(riga[2], component.getTipologiesPath() + "standard\\" + riga[1]);
							this.cmbStdTipologie.Items.Add(riga[2]);
						}
					}
				}

				if (this.cmbStdTipologie.Items.Count > 0)
					this.cmbStdTipologie.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// importa tipologie standard
		/// </summary>
		private void btnLoadStdTipologie_Click(object sender, EventArgs e)
		{
			csiObject o = component.getObject(cstTipologie);
			if (o != null)
			{

				string path = "";
				//importa tipologie
				if (this.defaultTipologie.TryGetValue(cmbStdTipologie.Text, out path))
				{
					// The path is checked before import so that a missing file gives a plain
					// message rather than an import exception.
					if (!File.Exists(path))
					{
						csiActionCommand.ShowMessage(component, this, "File standard non trovato: " + path);
						return;
					}

					try
					{
						if (o.loadExternalData(path))
							LoadCategorieProgetto();
					}
					catch (Exception ex)
					{
						csiActionCommand.ShowMessage(component, this, "Impossibile importare i dati: " + ex.Message);
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order in which the pages are added sets the wizard's step order: AVVIO, RETE,
		/// TIPOLOGIE, CALCOLO, CONDOTTA, PRONTO.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmWizardAcqNet));
			this.panel1 = new Panel();
			this.SkypButton = new Button();
			this.PreviousButton = new Button();
			this.EndButton = new Button();
			this.NextButton = new Button();
			this.panel3 = new Panel();
			this.WizardTabControl = new TabControl();
			this.StartTabPage = new TabPage();
			this.label13 = new Label();
			this.ReteTabPage = new TabPage();
			this.NomeTextBox = new TextBox();
			this.label16 = new Label();
			this.label12 = new Label();
			this.AmbitoComboBox = new ComboBox();
			this.label11 = new Label();
			this.TipoComboBox = new ComboBox();
			this.TipologieTabPage = new TabPage();
			this.btnLoadStdTipologie = new Button();
			this.cmbStdTipologie = new ComboBox();
			this.label3 = new Label();
			this.TipologieProgettoLabel = new Label();
			this.label7 = new Label();
			this.label6 = new Label();
			this.CategorieProgettoLabel = new Label();
			this.CategorieProgettoComboBox = new ComboBox();
			this.SelezioneTipologieButton = new Button();
			this.label2 = new Label();
			this.CalcoloTabPage = new TabPage();
			this.label1 = new Label();
			this.cmbFormulaScabrezza = new ComboBox();
			this.CondottaTabPage = new TabPage();
			this.label33 = new Label();
			this.CategoriaComboBox = new ComboBox();
			this.label26 = new Label();
			this.TipoCondottaComboBox = new ComboBox();
			this.DatiNeraGroupBox = new GroupBox();
			this.DotazioneNumericUpDown = new NumericUpDown();
			this.label4 = new Label();
			this.ReadyTabPage = new TabPage();
			this.label14 = new Label();
			this.openFileDialog1 = new OpenFileDialog();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.WizardTabControl.SuspendLayout();
			this.StartTabPage.SuspendLayout();
			this.ReteTabPage.SuspendLayout();
			this.TipologieTabPage.SuspendLayout();
			this.CalcoloTabPage.SuspendLayout();
			this.CondottaTabPage.SuspendLayout();
			this.DatiNeraGroupBox.SuspendLayout();
			((ISupportInitialize)this.DotazioneNumericUpDown).BeginInit();
			this.ReadyTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.SkypButton);
			this.panel1.Controls.Add(this.PreviousButton);
			this.panel1.Controls.Add(this.EndButton);
			this.panel1.Controls.Add(this.NextButton);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 407);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(419, 45);
			this.panel1.TabIndex = 0;
			// 
			// SkypButton
			// 
			this.SkypButton.Location = new Point(4, 3);
			this.SkypButton.Name = "SkypButton";
			this.SkypButton.Size = new Size(71, 35);
			this.SkypButton.TabIndex = 3;
			this.SkypButton.Text = "Salta";
			this.SkypButton.UseVisualStyleBackColor = true;
			this.SkypButton.Click += new EventHandler(this.SkypButton_Click);
			// 
			// PreviousButton
			// 
			this.PreviousButton.Location = new Point(110, 3);
			this.PreviousButton.Name = "PreviousButton";
			this.PreviousButton.Size = new Size(70, 35);
			this.PreviousButton.TabIndex = 2;
			this.PreviousButton.Text = "< Indietro ";
			this.PreviousButton.UseVisualStyleBackColor = true;
			this.PreviousButton.Click += new EventHandler(this.PreviousButton_Click);
			// 
			// EndButton
			// 
			this.EndButton.Location = new Point(341, 3);
			this.EndButton.Name = "EndButton";
			this.EndButton.Size = new Size(66, 35);
			this.EndButton.TabIndex = 1;
			this.EndButton.Text = "Fine";
			this.EndButton.UseVisualStyleBackColor = true;
			this.EndButton.Click += new EventHandler(this.EndButton_Click);
			// 
			// NextButton
			// 
			this.NextButton.Location = new Point(186, 3);
			this.NextButton.Name = "NextButton";
			this.NextButton.Size = new Size(67, 35);
			this.NextButton.TabIndex = 0;
			this.NextButton.Text = "Avanti >";
			this.NextButton.UseVisualStyleBackColor = true;
			this.NextButton.Click += new EventHandler(this.NextButton_Click);
			// 
			// panel3
			// 
			this.panel3.BackgroundImageLayout = ImageLayout.Stretch;
			this.panel3.Controls.Add(this.WizardTabControl);
			this.panel3.Dock = DockStyle.Fill;
			this.panel3.Location = new Point(0, 0);
			this.panel3.Margin = new Padding(0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(419, 407);
			this.panel3.TabIndex = 2;
			// 
			// WizardTabControl
			// 
			this.WizardTabControl.Controls.Add(this.StartTabPage);
			this.WizardTabControl.Controls.Add(this.ReteTabPage);
			this.WizardTabControl.Controls.Add(this.TipologieTabPage);
			this.WizardTabControl.Controls.Add(this.CalcoloTabPage);
			this.WizardTabControl.Controls.Add(this.CondottaTabPage);
			this.WizardTabControl.Controls.Add(this.ReadyTabPage);
			this.WizardTabControl.Dock = DockStyle.Fill;
			this.WizardTabControl.Location = new Point(0, 0);
			this.WizardTabControl.Margin = new Padding(0);
			this.WizardTabControl.Name = "WizardTabControl";
			this.WizardTabControl.Padding = new Point(0, 0);
			this.WizardTabControl.SelectedIndex = 0;
			this.WizardTabControl.Size = new Size(419, 407);
			this.WizardTabControl.SizeMode = TabSizeMode.Fixed;
			this.WizardTabControl.TabIndex = 0;
			this.WizardTabControl.TabStop = false;
			this.WizardTabControl.SelectedIndexChanged += new EventHandler(this.WizardTabControl_SelectedIndexChanged);
			// 
			// StartTabPage
			// 
			this.StartTabPage.BackgroundImage = (Image)resources.GetObject("StartTabPage.BackgroundImage");
			this.StartTabPage.BackgroundImageLayout = ImageLayout.Zoom;
			this.StartTabPage.Controls.Add(this.label13);
			this.StartTabPage.Location = new Point(4, 22);
			this.StartTabPage.Margin = new Padding(0);
			this.StartTabPage.Name = "StartTabPage";
			this.StartTabPage.Size = new Size(411, 381);
			this.StartTabPage.TabIndex = 0;
			this.StartTabPage.Text = "AVVIO";
			this.StartTabPage.UseVisualStyleBackColor = true;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label13.Location = new Point(8, 342);
			this.label13.Name = "label13";
			this.label13.Size = new Size(246, 20);
			this.label13.TabIndex = 1;
			this.label13.Text = "CREA IL TUO ACQUEDOTTO";
			// 
			// ReteTabPage
			// 
			this.ReteTabPage.Controls.Add(this.NomeTextBox);
			this.ReteTabPage.Controls.Add(this.label16);
			this.ReteTabPage.Controls.Add(this.label12);
			this.ReteTabPage.Controls.Add(this.AmbitoComboBox);
			this.ReteTabPage.Controls.Add(this.label11);
			this.ReteTabPage.Controls.Add(this.TipoComboBox);
			this.ReteTabPage.Location = new Point(4, 22);
			this.ReteTabPage.Name = "ReteTabPage";
			this.ReteTabPage.Size = new Size(411, 381);
			this.ReteTabPage.TabIndex = 3;
			this.ReteTabPage.Text = "RETE";
			this.ReteTabPage.UseVisualStyleBackColor = true;
			// 
			// NomeTextBox
			// 
			this.NomeTextBox.Location = new Point(113, 13);
			this.NomeTextBox.Name = "NomeTextBox";
			this.NomeTextBox.Size = new Size(246, 20);
			this.NomeTextBox.TabIndex = 35;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label16.Location = new Point(18, 16);
			this.label16.Name = "label16";
			this.label16.Size = new Size(52, 16);
			this.label16.TabIndex = 34;
			this.label16.Text = "Nome:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new Point(18, 70);
			this.label12.Name = "label12";
			this.label12.Size = new Size(42, 13);
			this.label12.TabIndex = 22;
			this.label12.Text = "Ambito:";
			// 
			// AmbitoComboBox
			// 
			this.AmbitoComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.AmbitoComboBox.FormattingEnabled = true;
			this.AmbitoComboBox.Items.AddRange(new object[] {
			"Condominiale",
			"Urbano",
			"Intercomunale"});
			this.AmbitoComboBox.Location = new Point(113, 67);
			this.AmbitoComboBox.Name = "AmbitoComboBox";
			this.AmbitoComboBox.Size = new Size(151, 21);
			this.AmbitoComboBox.TabIndex = 21;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new Point(18, 43);
			this.label11.Name = "label11";
			this.label11.Size = new Size(53, 13);
			this.label11.TabIndex = 20;
			this.label11.Text = "Tipologia:";
			// 
			// TipoComboBox
			// 
			this.TipoComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.TipoComboBox.FormattingEnabled = true;
			this.TipoComboBox.Items.AddRange(new object[] {
			"Nera",
			"Bianca",
			"Mista"});
			this.TipoComboBox.Location = new Point(113, 40);
			this.TipoComboBox.Name = "TipoComboBox";
			this.TipoComboBox.Size = new Size(151, 21);
			this.TipoComboBox.TabIndex = 19;
			// 
			// TipologieTabPage
			// 
			this.TipologieTabPage.Controls.Add(this.btnLoadStdTipologie);
			this.TipologieTabPage.Controls.Add(this.cmbStdTipologie);
			this.TipologieTabPage.Controls.Add(this.label3);
			this.TipologieTabPage.Controls.Add(this.TipologieProgettoLabel);
			this.TipologieTabPage.Controls.Add(this.label7);
			this.TipologieTabPage.Controls.Add(this.label6);
			this.TipologieTabPage.Controls.Add(this.CategorieProgettoLabel);
			this.TipologieTabPage.Controls.Add(this.CategorieProgettoComboBox);
			this.TipologieTabPage.Controls.Add(this.SelezioneTipologieButton);
			this.TipologieTabPage.Controls.Add(this.label2);
			this.TipologieTabPage.Location = new Point(4, 22);
			this.TipologieTabPage.Margin = new Padding(2);
			this.TipologieTabPage.Name = "TipologieTabPage";
			this.TipologieTabPage.Size = new Size(411, 381);
			this.TipologieTabPage.TabIndex = 8;
			this.TipologieTabPage.Text = "TIPOLOGIE";
			this.TipologieTabPage.UseVisualStyleBackColor = true;
			// 
			// btnLoadStdTipologie
			// 
			this.btnLoadStdTipologie.Location = new Point(151, 89);
			this.btnLoadStdTipologie.Name = "btnLoadStdTipologie";
			this.btnLoadStdTipologie.Size = new Size(98, 21);
			this.btnLoadStdTipologie.TabIndex = 80;
			this.btnLoadStdTipologie.Text = "Carica";
			this.btnLoadStdTipologie.UseVisualStyleBackColor = true;
			this.btnLoadStdTipologie.Click += new EventHandler(this.btnLoadStdTipologie_Click);
			// 
			// cmbStdTipologie
			// 
			this.cmbStdTipologie.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbStdTipologie.FormattingEnabled = true;
			this.cmbStdTipologie.Items.AddRange(new object[] {
			"pvc",
			"pead",
			"gres",
			"cls"});
			this.cmbStdTipologie.Location = new Point(17, 62);
			this.cmbStdTipologie.Name = "cmbStdTipologie";
			this.cmbStdTipologie.Size = new Size(371, 21);
			this.cmbStdTipologie.TabIndex = 79;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new Point(88, 40);
			this.label3.Name = "label3";
			this.label3.Size = new Size(230, 13);
			this.label3.TabIndex = 78;
			this.label3.Text = "1) CARICARE TIPOLOGIE STANDARD:";
			// 
			// TipologieProgettoLabel
			// 
			this.TipologieProgettoLabel.AutoSize = true;
			this.TipologieProgettoLabel.Location = new Point(148, 12);
			this.TipologieProgettoLabel.Name = "TipologieProgettoLabel";
			this.TipologieProgettoLabel.Size = new Size(118, 13);
			this.TipologieProgettoLabel.TabIndex = 77;
			this.TipologieProgettoLabel.Text = "Tipologie di progetto(0):";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label7.Location = new Point(88, 305);
			this.label7.Name = "label7";
			this.label7.Size = new Size(228, 13);
			this.label7.TabIndex = 76;
			this.label7.Text = "DI PROGETTO O QUELLE CONDIVISE";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new Point(37, 282);
			this.label6.Name = "label6";
			this.label6.Size = new Size(319, 13);
			this.label6.TabIndex = 75;
			this.label6.Text = "O SELEZIONARE SUCCESSIVAMENTE LE TIPOLOGIE";
			// 
			// CategorieProgettoLabel
			// 
			this.CategorieProgettoLabel.AutoSize = true;
			this.CategorieProgettoLabel.Location = new Point(14, 226);
			this.CategorieProgettoLabel.Name = "CategorieProgettoLabel";
			this.CategorieProgettoLabel.Size = new Size(67, 13);
			this.CategorieProgettoLabel.TabIndex = 74;
			this.CategorieProgettoLabel.Text = "Categorie(0):";
			// 
			// CategorieProgettoComboBox
			// 
			this.CategorieProgettoComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CategorieProgettoComboBox.FormattingEnabled = true;
			this.CategorieProgettoComboBox.Location = new Point(94, 223);
			this.CategorieProgettoComboBox.Name = "CategorieProgettoComboBox";
			this.CategorieProgettoComboBox.Size = new Size(240, 21);
			this.CategorieProgettoComboBox.TabIndex = 73;
			this.CategorieProgettoComboBox.SelectedIndexChanged += new EventHandler(this.CategorieProgettoComboBox_SelectedIndexChanged);
			// 
			// SelezioneTipologieButton
			// 
			this.SelezioneTipologieButton.Location = new Point(151, 170);
			this.SelezioneTipologieButton.Name = "SelezioneTipologieButton";
			this.SelezioneTipologieButton.Size = new Size(100, 35);
			this.SelezioneTipologieButton.TabIndex = 72;
			this.SelezioneTipologieButton.Text = "Seleziona...";
			this.SelezioneTipologieButton.UseVisualStyleBackColor = true;
			this.SelezioneTipologieButton.Click += new EventHandler(this.SelezioneTipologieButton_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new Point(59, 136);
			this.label2.Name = "label2";
			this.label2.Size = new Size(297, 13);
			this.label2.TabIndex = 71;
			this.label2.Text = "2) O SELEZIONARE LE TIPOLOGIE DESIDERATE:";
			// 
			// CalcoloTabPage
			// 
			this.CalcoloTabPage.Controls.Add(this.label1);
			this.CalcoloTabPage.Controls.Add(this.cmbFormulaScabrezza);
			this.CalcoloTabPage.Location = new Point(4, 22);
			this.CalcoloTabPage.Margin = new Padding(2);
			this.CalcoloTabPage.Name = "CalcoloTabPage";
			this.CalcoloTabPage.Size = new Size(411, 381);
			this.CalcoloTabPage.TabIndex = 9;
			this.CalcoloTabPage.Text = "CALCOLO";
			this.CalcoloTabPage.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(39, 29);
			this.label1.Name = "label1";
			this.label1.Size = new Size(109, 13);
			this.label1.TabIndex = 76;
			this.label1.Text = "Formula di scabrezza:";
			// 
			// cmbFormulaScabrezza
			// 
			this.cmbFormulaScabrezza.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbFormulaScabrezza.FormattingEnabled = true;
			this.cmbFormulaScabrezza.Location = new Point(155, 26);
			this.cmbFormulaScabrezza.Name = "cmbFormulaScabrezza";
			this.cmbFormulaScabrezza.Size = new Size(204, 21);
			this.cmbFormulaScabrezza.TabIndex = 75;
			// 
			// CondottaTabPage
			// 
			this.CondottaTabPage.Controls.Add(this.label33);
			this.CondottaTabPage.Controls.Add(this.CategoriaComboBox);
			this.CondottaTabPage.Controls.Add(this.label26);
			this.CondottaTabPage.Controls.Add(this.TipoCondottaComboBox);
			this.CondottaTabPage.Controls.Add(this.DatiNeraGroupBox);
			this.CondottaTabPage.Location = new Point(4, 22);
			this.CondottaTabPage.Name = "CondottaTabPage";
			this.CondottaTabPage.Padding = new Padding(3);
			this.CondottaTabPage.Size = new Size(411, 381);
			this.CondottaTabPage.TabIndex = 7;
			this.CondottaTabPage.Text = "CONDOTTA";
			this.CondottaTabPage.UseVisualStyleBackColor = true;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new Point(26, 24);
			this.label33.Name = "label33";
			this.label33.Size = new Size(55, 13);
			this.label33.TabIndex = 65;
			this.label33.Text = "Categoria:";
			// 
			// CategoriaComboBox
			// 
			this.CategoriaComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CategoriaComboBox.FormattingEnabled = true;
			this.CategoriaComboBox.Location = new Point(87, 20);
			this.CategoriaComboBox.Name = "CategoriaComboBox";
			this.CategoriaComboBox.Size = new Size(302, 21);
			this.CategoriaComboBox.TabIndex = 64;
			this.CategoriaComboBox.SelectedIndexChanged += new EventHandler(this.CategoriaComboBox_SelectedIndexChanged);
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new Point(28, 50);
			this.label26.Name = "label26";
			this.label26.Size = new Size(53, 13);
			this.label26.TabIndex = 57;
			this.label26.Text = "Tipologia:";
			// 
			// TipoCondottaComboBox
			// 
			this.TipoCondottaComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.TipoCondottaComboBox.FormattingEnabled = true;
			this.TipoCondottaComboBox.Location = new Point(87, 46);
			this.TipoCondottaComboBox.Name = "TipoCondottaComboBox";
			this.TipoCondottaComboBox.Size = new Size(302, 21);
			this.TipoCondottaComboBox.TabIndex = 56;
			// 
			// DatiNeraGroupBox
			// 
			this.DatiNeraGroupBox.Controls.Add(this.DotazioneNumericUpDown);
			this.DatiNeraGroupBox.Controls.Add(this.label4);
			this.DatiNeraGroupBox.Location = new Point(21, 93);
			this.DatiNeraGroupBox.Name = "DatiNeraGroupBox";
			this.DatiNeraGroupBox.Size = new Size(367, 43);
			this.DatiNeraGroupBox.TabIndex = 54;
			this.DatiNeraGroupBox.TabStop = false;
			this.DatiNeraGroupBox.Visible = false;
			// 
			// DotazioneNumericUpDown
			// 
			this.DotazioneNumericUpDown.DecimalPlaces = 2;
			this.DotazioneNumericUpDown.Increment = new decimal(new int[] {
			50,
			0,
			0,
			0});
			this.DotazioneNumericUpDown.Location = new Point(142, 15);
			this.DotazioneNumericUpDown.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.DotazioneNumericUpDown.Minimum = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.DotazioneNumericUpDown.Name = "DotazioneNumericUpDown";
			this.DotazioneNumericUpDown.Size = new Size(100, 20);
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
			this.label4.Location = new Point(28, 17);
			this.label4.Name = "label4";
			this.label4.Size = new Size(103, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Dotazione [l/abxgg]:";
			// 
			// ReadyTabPage
			// 
			this.ReadyTabPage.BackgroundImage = (Image)resources.GetObject("ReadyTabPage.BackgroundImage");
			this.ReadyTabPage.BackgroundImageLayout = ImageLayout.Center;
			this.ReadyTabPage.Controls.Add(this.label14);
			this.ReadyTabPage.Location = new Point(4, 22);
			this.ReadyTabPage.Name = "ReadyTabPage";
			this.ReadyTabPage.Size = new Size(411, 381);
			this.ReadyTabPage.TabIndex = 6;
			this.ReadyTabPage.Text = "PRONTO";
			this.ReadyTabPage.UseVisualStyleBackColor = true;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label14.Location = new Point(8, 351);
			this.label14.Name = "label14";
			this.label14.Size = new Size(218, 24);
			this.label14.TabIndex = 2;
			this.label14.Text = "LA RETE E' PRONTA!";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// frmWizardAcqNet
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(419, 452);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "frmWizardAcqNet";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Wizard per la creazione della rete";
			this.Load += new EventHandler(this.frmWizardAcqNet_Load);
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
			this.CondottaTabPage.ResumeLayout(false);
			this.CondottaTabPage.PerformLayout();
			this.DatiNeraGroupBox.ResumeLayout(false);
			this.DatiNeraGroupBox.PerformLayout();
			((ISupportInitialize)this.DotazioneNumericUpDown).EndInit();
			this.ReadyTabPage.ResumeLayout(false);
			this.ReadyTabPage.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
