/*
 * A modal wizard that creates a housing unit and its rooms from the object held in csiObj. On load
 * it lists the objects returned by getObjects(408) as buildings and restores the last confirmed
 * choices from static fields. Choosing a building refills the floor and stair lists for that
 * building. OK saves the choices back to the statics, writes name, floor, stair and surfaces onto
 * the unit, and rebuilds one room object per ticked row with a rectangular outline. If the form
 * closes without a completed OK, the object in csiObj is removed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex {
    public class frmWizardUI : System.Windows.Forms.Form {
        // ========== PARAMETRI ==========
        static bool bIngresso=false;
        /// <summary>
        /// These statics and bIngresso above belong to the class, not the instance, so every wizard
        /// opened later in the same process starts from the values of the last completed OK; only
        /// btnOK_Click writes them, so Cancel leaves them as they were.
        /// </summary>
        static bool bSoggiorno=false;
        static bool bSoggiornoAC=false;
        static bool bCucina=false;
        static bool bBagno1=false;
        static bool bBagno2=false;
        static bool bLetto1=false;
        static bool bLetto2=false;
        static bool bLetto3=false;
        static bool bDisimpegno=false;
        static bool bCorridoio = false;
        static bool bRipostiglio = false;
        static bool bBalconi=false;
        /// <summary>
        /// Areas in square metres, one per room row. Load casts them to decimal into NumericUpDown
        /// boxes whose Minimum and Maximum keep the default 0 to 100, so a stored value must fall
        /// in that range or setting Value throws.
        /// </summary>
        static float mqIngresso = 0;
        static float mqSoggiorno = 0;
        static float mqSoggiornoAC = 0;
        static float mqCucina = 0;
        static float mqBagno1 = 0;
        static float mqBagno2 = 0;
        static float mqLetto1 = 0;
        static float mqLetto2 = 0;
        static float mqLetto3 = 0;
        static float mqDisimpegno = 0;
        static float mqCorridoio = 0;
        static float mqRipostiglio = 0;
        static float mqBalconi = 0;
        /// <summary>
        /// Copied into numPrezzo on load, and only when the object's extension is "stima".
        /// </summary>
        static float Prezzo = 100000;
        /// <summary>
        /// Piano and Scala hold the display text of the floor and stair combos, which may be the
        /// placeholder "(non assegnato)"; changeEdificio looks that text up again in the rebuilt
        /// lists.
        /// </summary>
        static string Piano = "";
        static string Scala = "";

        /// <summary>
        /// Becomes true only as the last step of btnOK_Click, so FormClosed keeps the object only
        /// when every step of OK completed.
        /// </summary>
        bool bInsert = false;
        /// <summary>
        /// Must be set by the caller before the form is shown; with null, Load does nothing and the
        /// lists stay empty.
        /// </summary>
        public csiObject csiObj;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkSoggiorno;
        private System.Windows.Forms.CheckBox chkBagno1;
        private System.Windows.Forms.CheckBox chkIngresso;
        private System.Windows.Forms.CheckBox chkBagno2;
        private System.Windows.Forms.CheckBox chkLetto1;
        private System.Windows.Forms.CheckBox chkLetto2;
        private System.Windows.Forms.CheckBox chkLetto3;
        private System.Windows.Forms.CheckBox chkCucina;
        private System.Windows.Forms.CheckBox chkSoggiornoAC;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblEdificio;
        private System.Windows.Forms.NumericUpDown numIngresso;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numSoggiorno;
        private System.Windows.Forms.NumericUpDown numCucina;
        private System.Windows.Forms.NumericUpDown numBagno1;
        private System.Windows.Forms.Label lblMq;
        private System.Windows.Forms.NumericUpDown numBagno2;
        private System.Windows.Forms.NumericUpDown numLetto1;
        private System.Windows.Forms.NumericUpDown numLetto2;
        private System.Windows.Forms.NumericUpDown numLetto3;
        private System.Windows.Forms.NumericUpDown numSoggiornoAC;
        private System.Windows.Forms.ComboBox cmbScale;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbPiani;
        private System.Windows.Forms.NumericUpDown numDisimpegno;
        private System.Windows.Forms.CheckBox chkDisimpegno;
        private System.Windows.Forms.NumericUpDown numCorridoio;
        private System.Windows.Forms.CheckBox chkCorridoio;
        private System.Windows.Forms.NumericUpDown numRipostiglio;
        private System.Windows.Forms.CheckBox chkRipostiglio;
        private System.Windows.Forms.NumericUpDown numBalconi;
        private System.Windows.Forms.CheckBox chkBalconi;
        private System.Windows.Forms.Label lblPrezzo;
        private System.Windows.Forms.NumericUpDown numPrezzo;
        private System.Windows.Forms.NumericUpDown numSupLorda;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbEdifici;
        private System.Windows.Forms.Button btnApp1;
        private System.Windows.Forms.Button btnApp2;
        private System.Windows.Forms.Button btnApp3;
        private System.Windows.Forms.Button btnApp4;

        public frmWizardUI() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.txtNome = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkSoggiorno = new System.Windows.Forms.CheckBox();
            this.chkBagno1 = new System.Windows.Forms.CheckBox();
            this.chkIngresso = new System.Windows.Forms.CheckBox();
            this.chkBagno2 = new System.Windows.Forms.CheckBox();
            this.chkLetto1 = new System.Windows.Forms.CheckBox();
            this.chkLetto2 = new System.Windows.Forms.CheckBox();
            this.chkLetto3 = new System.Windows.Forms.CheckBox();
            this.chkCucina = new System.Windows.Forms.CheckBox();
            this.chkSoggiornoAC = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblEdificio = new System.Windows.Forms.Label();
            this.numIngresso = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numSoggiorno = new System.Windows.Forms.NumericUpDown();
            this.numCucina = new System.Windows.Forms.NumericUpDown();
            this.numBagno1 = new System.Windows.Forms.NumericUpDown();
            this.lblMq = new System.Windows.Forms.Label();
            this.numBagno2 = new System.Windows.Forms.NumericUpDown();
            this.numLetto1 = new System.Windows.Forms.NumericUpDown();
            this.numLetto2 = new System.Windows.Forms.NumericUpDown();
            this.numLetto3 = new System.Windows.Forms.NumericUpDown();
            this.numSoggiornoAC = new System.Windows.Forms.NumericUpDown();
            this.cmbScale = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbPiani = new System.Windows.Forms.ComboBox();
            this.numDisimpegno = new System.Windows.Forms.NumericUpDown();
            this.chkDisimpegno = new System.Windows.Forms.CheckBox();
            this.numCorridoio = new System.Windows.Forms.NumericUpDown();
            this.chkCorridoio = new System.Windows.Forms.CheckBox();
            this.numRipostiglio = new System.Windows.Forms.NumericUpDown();
            this.chkRipostiglio = new System.Windows.Forms.CheckBox();
            this.numBalconi = new System.Windows.Forms.NumericUpDown();
            this.chkBalconi = new System.Windows.Forms.CheckBox();
            this.lblPrezzo = new System.Windows.Forms.Label();
            this.numPrezzo = new System.Windows.Forms.NumericUpDown();
            this.numSupLorda = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbEdifici = new System.Windows.Forms.ComboBox();
            this.btnApp1 = new System.Windows.Forms.Button();
            this.btnApp2 = new System.Windows.Forms.Button();
            this.btnApp3 = new System.Windows.Forms.Button();
            this.btnApp4 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numIngresso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiorno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCucina)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiornoAC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDisimpegno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorridoio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRipostiglio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalconi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrezzo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSupLorda)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNome
            // 
            this.txtNome.Location = new System.Drawing.Point(57, 15);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(89, 20);
            this.txtNome.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Nome:";
            // 
            // chkSoggiorno
            // 
            this.chkSoggiorno.AutoSize = true;
            this.chkSoggiorno.Location = new System.Drawing.Point(26, 136);
            this.chkSoggiorno.Name = "chkSoggiorno";
            this.chkSoggiorno.Size = new System.Drawing.Size(74, 17);
            this.chkSoggiorno.TabIndex = 2;
            this.chkSoggiorno.Text = "Soggiorno";
            this.chkSoggiorno.UseVisualStyleBackColor = true;
            this.chkSoggiorno.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkBagno1
            // 
            this.chkBagno1.AutoSize = true;
            this.chkBagno1.Location = new System.Drawing.Point(26, 204);
            this.chkBagno1.Name = "chkBagno1";
            this.chkBagno1.Size = new System.Drawing.Size(105, 17);
            this.chkBagno1.TabIndex = 3;
            this.chkBagno1.Text = "Bagno principale";
            this.chkBagno1.UseVisualStyleBackColor = true;
            this.chkBagno1.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkIngresso
            // 
            this.chkIngresso.AutoSize = true;
            this.chkIngresso.Location = new System.Drawing.Point(26, 113);
            this.chkIngresso.Name = "chkIngresso";
            this.chkIngresso.Size = new System.Drawing.Size(66, 17);
            this.chkIngresso.TabIndex = 4;
            this.chkIngresso.Text = "Ingresso";
            this.chkIngresso.UseVisualStyleBackColor = true;
            this.chkIngresso.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkBagno2
            // 
            this.chkBagno2.AutoSize = true;
            this.chkBagno2.Location = new System.Drawing.Point(26, 227);
            this.chkBagno2.Name = "chkBagno2";
            this.chkBagno2.Size = new System.Drawing.Size(112, 17);
            this.chkBagno2.TabIndex = 5;
            this.chkBagno2.Text = "Bagno secondario";
            this.chkBagno2.UseVisualStyleBackColor = true;
            this.chkBagno2.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkLetto1
            // 
            this.chkLetto1.AutoSize = true;
            this.chkLetto1.Location = new System.Drawing.Point(26, 250);
            this.chkLetto1.Name = "chkLetto1";
            this.chkLetto1.Size = new System.Drawing.Size(100, 17);
            this.chkLetto1.TabIndex = 6;
            this.chkLetto1.Text = "Camera da letto";
            this.chkLetto1.UseVisualStyleBackColor = true;
            this.chkLetto1.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkLetto2
            // 
            this.chkLetto2.AutoSize = true;
            this.chkLetto2.Location = new System.Drawing.Point(26, 273);
            this.chkLetto2.Name = "chkLetto2";
            this.chkLetto2.Size = new System.Drawing.Size(113, 17);
            this.chkLetto2.TabIndex = 7;
            this.chkLetto2.Text = "2° Camera da letto";
            this.chkLetto2.UseVisualStyleBackColor = true;
            this.chkLetto2.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkLetto3
            // 
            this.chkLetto3.AutoSize = true;
            this.chkLetto3.Location = new System.Drawing.Point(26, 296);
            this.chkLetto3.Name = "chkLetto3";
            this.chkLetto3.Size = new System.Drawing.Size(113, 17);
            this.chkLetto3.TabIndex = 8;
            this.chkLetto3.Text = "3° Camera da letto";
            this.chkLetto3.UseVisualStyleBackColor = true;
            this.chkLetto3.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkCucina
            // 
            this.chkCucina.AutoSize = true;
            this.chkCucina.Location = new System.Drawing.Point(26, 159);
            this.chkCucina.Name = "chkCucina";
            this.chkCucina.Size = new System.Drawing.Size(59, 17);
            this.chkCucina.TabIndex = 9;
            this.chkCucina.Text = "Cucina";
            this.chkCucina.UseVisualStyleBackColor = true;
            this.chkCucina.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // chkSoggiornoAC
            // 
            this.chkSoggiornoAC.AutoSize = true;
            this.chkSoggiornoAC.Location = new System.Drawing.Point(26, 181);
            this.chkSoggiornoAC.Name = "chkSoggiornoAC";
            this.chkSoggiornoAC.Size = new System.Drawing.Size(166, 17);
            this.chkSoggiornoAC.TabIndex = 10;
            this.chkSoggiornoAC.Text = "Soggiorno con angolo cottura";
            this.chkSoggiornoAC.UseVisualStyleBackColor = true;
            this.chkSoggiornoAC.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(85, 492);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(176, 492);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblEdificio
            // 
            this.lblEdificio.AutoSize = true;
            this.lblEdificio.Location = new System.Drawing.Point(152, 18);
            this.lblEdificio.Name = "lblEdificio";
            this.lblEdificio.Size = new System.Drawing.Size(44, 13);
            this.lblEdificio.TabIndex = 13;
            this.lblEdificio.Text = "Edificio:";
            // 
            // numIngresso
            // 
            this.numIngresso.DecimalPlaces = 2;
            this.numIngresso.Location = new System.Drawing.Point(240, 113);
            this.numIngresso.Name = "numIngresso";
            this.numIngresso.Size = new System.Drawing.Size(75, 20);
            this.numIngresso.TabIndex = 15;
            this.numIngresso.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(237, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Area netta(mq):";
            // 
            // numSoggiorno
            // 
            this.numSoggiorno.DecimalPlaces = 2;
            this.numSoggiorno.Location = new System.Drawing.Point(240, 134);
            this.numSoggiorno.Name = "numSoggiorno";
            this.numSoggiorno.Size = new System.Drawing.Size(75, 20);
            this.numSoggiorno.TabIndex = 17;
            this.numSoggiorno.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numCucina
            // 
            this.numCucina.DecimalPlaces = 2;
            this.numCucina.Location = new System.Drawing.Point(240, 156);
            this.numCucina.Name = "numCucina";
            this.numCucina.Size = new System.Drawing.Size(75, 20);
            this.numCucina.TabIndex = 18;
            this.numCucina.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numBagno1
            // 
            this.numBagno1.DecimalPlaces = 2;
            this.numBagno1.Location = new System.Drawing.Point(240, 204);
            this.numBagno1.Name = "numBagno1";
            this.numBagno1.Size = new System.Drawing.Size(75, 20);
            this.numBagno1.TabIndex = 19;
            this.numBagno1.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // lblMq
            // 
            this.lblMq.AutoSize = true;
            this.lblMq.Location = new System.Drawing.Point(283, 432);
            this.lblMq.Name = "lblMq";
            this.lblMq.Size = new System.Drawing.Size(28, 13);
            this.lblMq.TabIndex = 20;
            this.lblMq.Text = "0.00";
            // 
            // numBagno2
            // 
            this.numBagno2.DecimalPlaces = 2;
            this.numBagno2.Location = new System.Drawing.Point(239, 227);
            this.numBagno2.Name = "numBagno2";
            this.numBagno2.Size = new System.Drawing.Size(75, 20);
            this.numBagno2.TabIndex = 21;
            this.numBagno2.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numLetto1
            // 
            this.numLetto1.DecimalPlaces = 2;
            this.numLetto1.Location = new System.Drawing.Point(240, 250);
            this.numLetto1.Name = "numLetto1";
            this.numLetto1.Size = new System.Drawing.Size(75, 20);
            this.numLetto1.TabIndex = 22;
            this.numLetto1.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numLetto2
            // 
            this.numLetto2.DecimalPlaces = 2;
            this.numLetto2.Location = new System.Drawing.Point(239, 272);
            this.numLetto2.Name = "numLetto2";
            this.numLetto2.Size = new System.Drawing.Size(75, 20);
            this.numLetto2.TabIndex = 23;
            this.numLetto2.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numLetto3
            // 
            this.numLetto3.DecimalPlaces = 2;
            this.numLetto3.Location = new System.Drawing.Point(240, 293);
            this.numLetto3.Name = "numLetto3";
            this.numLetto3.Size = new System.Drawing.Size(75, 20);
            this.numLetto3.TabIndex = 24;
            this.numLetto3.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // numSoggiornoAC
            // 
            this.numSoggiornoAC.DecimalPlaces = 2;
            this.numSoggiornoAC.Location = new System.Drawing.Point(240, 181);
            this.numSoggiornoAC.Name = "numSoggiornoAC";
            this.numSoggiornoAC.Size = new System.Drawing.Size(75, 20);
            this.numSoggiornoAC.TabIndex = 25;
            this.numSoggiornoAC.ValueChanged += new System.EventHandler(this.num_ValueChanged);
            // 
            // cmbScale
            // 
            this.cmbScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScale.FormattingEnabled = true;
            this.cmbScale.Items.AddRange(new object[] {
            "Villa monofamiliare",
            "Villa bifamiliare",
            "Villetta a schiera",
            "Edificio multipiano",
            "Capannone"});
            this.cmbScale.Location = new System.Drawing.Point(166, 55);
            this.cmbScale.Name = "cmbScale";
            this.cmbScale.Size = new System.Drawing.Size(154, 21);
            this.cmbScale.TabIndex = 96;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(163, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 95;
            this.label2.Text = "Scala:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 94;
            this.label4.Text = "Piano:";
            // 
            // cmbPiani
            // 
            this.cmbPiani.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPiani.FormattingEnabled = true;
            this.cmbPiani.Items.AddRange(new object[] {
            "Muratura",
            "Cemento armato",
            "Acciaio"});
            this.cmbPiani.Location = new System.Drawing.Point(16, 55);
            this.cmbPiani.Name = "cmbPiani";
            this.cmbPiani.Size = new System.Drawing.Size(131, 21);
            this.cmbPiani.TabIndex = 93;
            // 
            // numDisimpegno
            // 
            this.numDisimpegno.DecimalPlaces = 2;
            this.numDisimpegno.Location = new System.Drawing.Point(239, 319);
            this.numDisimpegno.Name = "numDisimpegno";
            this.numDisimpegno.Size = new System.Drawing.Size(75, 20);
            this.numDisimpegno.TabIndex = 98;
            // 
            // chkDisimpegno
            // 
            this.chkDisimpegno.AutoSize = true;
            this.chkDisimpegno.Location = new System.Drawing.Point(26, 322);
            this.chkDisimpegno.Name = "chkDisimpegno";
            this.chkDisimpegno.Size = new System.Drawing.Size(81, 17);
            this.chkDisimpegno.TabIndex = 97;
            this.chkDisimpegno.Text = "Disimpegno";
            this.chkDisimpegno.UseVisualStyleBackColor = true;
            this.chkDisimpegno.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // numCorridoio
            // 
            this.numCorridoio.DecimalPlaces = 2;
            this.numCorridoio.Location = new System.Drawing.Point(239, 345);
            this.numCorridoio.Name = "numCorridoio";
            this.numCorridoio.Size = new System.Drawing.Size(75, 20);
            this.numCorridoio.TabIndex = 100;
            // 
            // chkCorridoio
            // 
            this.chkCorridoio.AutoSize = true;
            this.chkCorridoio.Location = new System.Drawing.Point(26, 348);
            this.chkCorridoio.Name = "chkCorridoio";
            this.chkCorridoio.Size = new System.Drawing.Size(67, 17);
            this.chkCorridoio.TabIndex = 99;
            this.chkCorridoio.Text = "Corridoio";
            this.chkCorridoio.UseVisualStyleBackColor = true;
            this.chkCorridoio.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // numRipostiglio
            // 
            this.numRipostiglio.DecimalPlaces = 2;
            this.numRipostiglio.Location = new System.Drawing.Point(240, 371);
            this.numRipostiglio.Name = "numRipostiglio";
            this.numRipostiglio.Size = new System.Drawing.Size(75, 20);
            this.numRipostiglio.TabIndex = 102;
            // 
            // chkRipostiglio
            // 
            this.chkRipostiglio.AutoSize = true;
            this.chkRipostiglio.Location = new System.Drawing.Point(27, 374);
            this.chkRipostiglio.Name = "chkRipostiglio";
            this.chkRipostiglio.Size = new System.Drawing.Size(74, 17);
            this.chkRipostiglio.TabIndex = 101;
            this.chkRipostiglio.Text = "Ripostiglio";
            this.chkRipostiglio.UseVisualStyleBackColor = true;
            this.chkRipostiglio.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // numBalconi
            // 
            this.numBalconi.DecimalPlaces = 2;
            this.numBalconi.Location = new System.Drawing.Point(239, 397);
            this.numBalconi.Name = "numBalconi";
            this.numBalconi.Size = new System.Drawing.Size(75, 20);
            this.numBalconi.TabIndex = 104;
            // 
            // chkBalconi
            // 
            this.chkBalconi.AutoSize = true;
            this.chkBalconi.Location = new System.Drawing.Point(26, 400);
            this.chkBalconi.Name = "chkBalconi";
            this.chkBalconi.Size = new System.Drawing.Size(106, 17);
            this.chkBalconi.TabIndex = 103;
            this.chkBalconi.Text = "Balconi e terrazzi";
            this.chkBalconi.UseVisualStyleBackColor = true;
            this.chkBalconi.CheckedChanged += new System.EventHandler(this.change_Click);
            // 
            // lblPrezzo
            // 
            this.lblPrezzo.AutoSize = true;
            this.lblPrezzo.Location = new System.Drawing.Point(25, 458);
            this.lblPrezzo.Name = "lblPrezzo";
            this.lblPrezzo.Size = new System.Drawing.Size(54, 13);
            this.lblPrezzo.TabIndex = 105;
            this.lblPrezzo.Text = "Prezzo(€):";
            // 
            // numPrezzo
            // 
            this.numPrezzo.Location = new System.Drawing.Point(103, 455);
            this.numPrezzo.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numPrezzo.Name = "numPrezzo";
            this.numPrezzo.Size = new System.Drawing.Size(107, 20);
            this.numPrezzo.TabIndex = 106;
            // 
            // numSupLorda
            // 
            this.numSupLorda.DecimalPlaces = 2;
            this.numSupLorda.Location = new System.Drawing.Point(103, 429);
            this.numSupLorda.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numSupLorda.Name = "numSupLorda";
            this.numSupLorda.Size = new System.Drawing.Size(107, 20);
            this.numSupLorda.TabIndex = 108;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(25, 432);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 13);
            this.label5.TabIndex = 107;
            this.label5.Text = "Area lorda(mq):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(237, 432);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 109;
            this.label6.Text = "Totale:";
            // 
            // cmbEdifici
            // 
            this.cmbEdifici.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEdifici.FormattingEnabled = true;
            this.cmbEdifici.Items.AddRange(new object[] {
            "Villa monofamiliare",
            "Villa bifamiliare",
            "Villetta a schiera",
            "Edificio multipiano",
            "Capannone"});
            this.cmbEdifici.Location = new System.Drawing.Point(202, 15);
            this.cmbEdifici.Name = "cmbEdifici";
            this.cmbEdifici.Size = new System.Drawing.Size(118, 21);
            this.cmbEdifici.TabIndex = 110;
            this.cmbEdifici.SelectedIndexChanged += new System.EventHandler(this.cmbEdifici_SelectedIndexChanged);
            // 
            // btnApp1
            // 
            this.btnApp1.Location = new System.Drawing.Point(26, 82);
            this.btnApp1.Name = "btnApp1";
            this.btnApp1.Size = new System.Drawing.Size(46, 21);
            this.btnApp1.TabIndex = 111;
            this.btnApp1.Text = "60mq";
            this.btnApp1.UseVisualStyleBackColor = true;
            this.btnApp1.Click += new System.EventHandler(this.btnApp1_Click);
            // 
            // btnApp2
            // 
            this.btnApp2.Location = new System.Drawing.Point(78, 82);
            this.btnApp2.Name = "btnApp2";
            this.btnApp2.Size = new System.Drawing.Size(48, 21);
            this.btnApp2.TabIndex = 112;
            this.btnApp2.Text = "90mq";
            this.btnApp2.UseVisualStyleBackColor = true;
            this.btnApp2.Click += new System.EventHandler(this.btnApp2_Click);
            // 
            // btnApp3
            // 
            this.btnApp3.Location = new System.Drawing.Point(132, 82);
            this.btnApp3.Name = "btnApp3";
            this.btnApp3.Size = new System.Drawing.Size(48, 21);
            this.btnApp3.TabIndex = 113;
            this.btnApp3.Text = "120mq";
            this.btnApp3.UseVisualStyleBackColor = true;
            this.btnApp3.Click += new System.EventHandler(this.btnApp3_Click);
            // 
            // btnApp4
            // 
            this.btnApp4.Location = new System.Drawing.Point(186, 82);
            this.btnApp4.Name = "btnApp4";
            this.btnApp4.Size = new System.Drawing.Size(48, 21);
            this.btnApp4.TabIndex = 114;
            this.btnApp4.Text = "150mq";
            this.btnApp4.UseVisualStyleBackColor = true;
            this.btnApp4.Click += new System.EventHandler(this.btnApp4_Click);
            // 
            // frmWizardUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 531);
            this.Controls.Add(this.btnApp4);
            this.Controls.Add(this.btnApp3);
            this.Controls.Add(this.btnApp2);
            this.Controls.Add(this.btnApp1);
            this.Controls.Add(this.cmbEdifici);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numSupLorda);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numPrezzo);
            this.Controls.Add(this.lblPrezzo);
            this.Controls.Add(this.numBalconi);
            this.Controls.Add(this.chkBalconi);
            this.Controls.Add(this.numRipostiglio);
            this.Controls.Add(this.chkRipostiglio);
            this.Controls.Add(this.numCorridoio);
            this.Controls.Add(this.chkCorridoio);
            this.Controls.Add(this.numDisimpegno);
            this.Controls.Add(this.chkDisimpegno);
            this.Controls.Add(this.cmbScale);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbPiani);
            this.Controls.Add(this.numSoggiornoAC);
            this.Controls.Add(this.numLetto3);
            this.Controls.Add(this.numLetto2);
            this.Controls.Add(this.numLetto1);
            this.Controls.Add(this.numBagno2);
            this.Controls.Add(this.lblMq);
            this.Controls.Add(this.numBagno1);
            this.Controls.Add(this.numCucina);
            this.Controls.Add(this.numSoggiorno);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numIngresso);
            this.Controls.Add(this.lblEdificio);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkSoggiornoAC);
            this.Controls.Add(this.chkCucina);
            this.Controls.Add(this.chkLetto3);
            this.Controls.Add(this.chkLetto2);
            this.Controls.Add(this.chkLetto1);
            this.Controls.Add(this.chkBagno2);
            this.Controls.Add(this.chkIngresso);
            this.Controls.Add(this.chkBagno1);
            this.Controls.Add(this.chkSoggiorno);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtNome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmWizardUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Unità immobiliare";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmWizardUI_FormClosed);
            this.Load += new System.EventHandler(this.frmWizardUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numIngresso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiorno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCucina)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBagno2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLetto3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSoggiornoAC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDisimpegno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCorridoio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRipostiglio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalconi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrezzo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSupLorda)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        // ========== EVENTI ==========
        private void frmWizardUI_Load(object sender, System.EventArgs e) {
            // Order matters here: selecting building index 0 raises SelectedIndexChanged, so
            // changeEdificio fills the floor and stair lists before the room rows are restored.
            if (csiObj != null) {
                // Edifici
                csiObject[] edifici = csiObj.component.getObjects(408);
                // Items are the "Nome" values of the returned objects, so the combo text, not an
                // index, is what changeEdificio writes into "Edificio".
                cmbEdifici.Items.Clear();
                foreach (csiObject ed in edifici) {
                    cmbEdifici.Items.Add(ed.getVarS("Nome"));
                }
                if (cmbEdifici.Items.Count > 0) {
                    cmbEdifici.SelectedIndex = 0;
                } else {
                    MessageBox.Show("Non sono presenti edifici");
                    this.Close();
                }

                // Parametri
                chkIngresso.Checked=bIngresso;
                // Each Checked assignment that changes a value raises change_Click, which calls
                // update, so the boxes are enabled and the total recomputed repeatedly during the
                // restore.
                chkSoggiorno.Checked=bSoggiorno;
                chkSoggiornoAC.Checked=bSoggiornoAC;
                chkCucina.Checked=bCucina;
                chkBagno1.Checked=bBagno1;
                chkBagno2.Checked=bBagno2;
                chkLetto1.Checked=bLetto1;
                chkLetto2.Checked=bLetto2;
                chkLetto3.Checked=bLetto3;
                chkDisimpegno.Checked=bDisimpegno;
                chkCorridoio.Checked=bCorridoio;
                chkRipostiglio.Checked=bRipostiglio;
                chkBalconi.Checked=bBalconi;

                // The float to decimal cast keeps the two-decimal values the boxes produced on the
                // previous OK.
                numIngresso.Value=(decimal)mqIngresso;
                numSoggiorno.Value=(decimal)mqSoggiorno;
                numCucina.Value=(decimal)mqCucina;
                numBagno1.Value=(decimal)mqBagno1;
                numBagno2.Value=(decimal)mqBagno2;
                numLetto1.Value=(decimal)mqLetto1;
                numLetto2.Value=(decimal)mqLetto2;
                numLetto3.Value=(decimal)mqLetto3;
                numDisimpegno.Value=(decimal)mqDisimpegno;
                numCorridoio.Value=(decimal)mqCorridoio;
                numRipostiglio.Value=(decimal)mqRipostiglio;
                numBalconi.Value=(decimal)mqBalconi;

                // The price label and box are shown only for the "stima" extension; btnOK_Click
                // uses the same test to decide whether to store a price.
                lblPrezzo.Visible=csiObj.getExt().Equals("stima");
                numPrezzo.Visible=csiObj.getExt().Equals("stima");
                if (csiObj.getExt().Equals("stima")) {
                    numPrezzo.Value=Convert.ToDecimal(Prezzo);
                }
                                
                // Runs once more after all values are set, because the Disimpegno, Corridoio,
                // Ripostiglio and Balconi boxes have no ValueChanged handler and would otherwise
                // not be counted in the total.
                update();
            }
        }

        /// <summary>
        /// Writes the chosen building name into the object, shows the object's current name, and
        /// rebuilds the floor and stair lists from the objects of types 400 and 544 whose
        /// "Edificio" matches.
        /// </summary>
        private void changeEdificio() {
            if (csiObj != null) {
                csiObj.setVar("Edificio", cmbEdifici.Text);
            }
            txtNome.Text=csiObj.getVarS("Nome");

            csiObject[] ps=csiObj.component.getObjects(400, "Edificio", csiObj.getVarS("Edificio"));
            cmbPiani.Items.Clear();
            // The placeholder always sits at index 0, so a building with no floors still offers
            // one selectable entry.
            cmbPiani.Items.Add("(non assegnato)");
            if (ps!=null) {
                foreach(csiObject p in ps) {
                    cmbPiani.Items.Add(p.getVarS("Nome"));
                }
            }
            // A remembered floor is looked up by text; if it is not in the new list IndexOf gives
            // -1, which leaves no item selected. With nothing remembered, index 1 picks the first
            // real floor, falling back to the placeholder at 0.
            if (!Piano.Equals("")) {
                cmbPiani.SelectedIndex=cmbPiani.Items.IndexOf(Piano);
            } else {
                if (cmbPiani.Items.Count>1) {
                    cmbPiani.SelectedIndex=1;
                } else {
                    cmbPiani.SelectedIndex=0;
                }
            }

            // Same list-building and selection rule as for floors, applied to the stair objects
            // and the Scala static.
            csiObject[] ss= csiObj.component.getObjects(544, "Edificio", csiObj.getVarS("Edificio"));
            cmbScale.Items.Clear();
            cmbScale.Items.Add("(non assegnato)");
            if (ss != null) {
                foreach (csiObject s in ss) {
                    cmbScale.Items.Add(s.getVarS("Nome"));
                }
            }
            if (!Scala.Equals("")) {
                cmbScale.SelectedIndex=cmbScale.Items.IndexOf(Scala);
            } else {
                if (cmbScale.Items.Count>1) {
                    cmbScale.SelectedIndex=1;
                } else {
                    cmbScale.SelectedIndex=0;
                }
            }
        }

        /// <summary>
        /// Removes the object of this type and ID from its component, then closes; FormClosed then
        /// also runs with bInsert still false.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e) {
            if (csiObj != null) {
                csiObj.component.removeObject(csiObj.csiType(), csiObj.ID);
            }
            Close();
        }

        /// <summary>
        /// update runs first so the boxes' enabled state matches the ticks; the values read below
        /// come straight from the controls.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e) {
            update();

            // The combo text and every tick and area are saved to the statics so the next wizard
            // opens with the same selections.
            Piano=cmbPiani.Text;
            Scala=cmbScale.Text;
            bIngresso=chkIngresso.Checked;
            bSoggiorno=chkSoggiorno.Checked;
            bSoggiornoAC=chkSoggiornoAC.Checked;
            bCucina=chkCucina.Checked;
            bBagno1=chkBagno1.Checked;
            bBagno2=chkBagno2.Checked;
            bLetto1=chkLetto1.Checked;
            bLetto2=chkLetto2.Checked;
            bLetto3=chkLetto3.Checked;
            bDisimpegno=chkDisimpegno.Checked;
            bRipostiglio=chkRipostiglio.Checked;
            bCorridoio=chkCorridoio.Checked;
            bBalconi=chkBalconi.Checked;
            mqIngresso=(float)numIngresso.Value;
            mqSoggiorno=(float)numSoggiorno.Value;
            mqSoggiornoAC=(float)numSoggiornoAC.Value;
            mqCucina=(float)numCucina.Value;
            mqBagno1=(float)numBagno1.Value;
            mqBagno2=(float)numBagno2.Value;
            mqLetto1=(float)numLetto1.Value;
            mqLetto2=(float)numLetto2.Value;
            mqLetto3=(float)numLetto3.Value;
            mqDisimpegno=(float)numDisimpegno.Value;
            mqRipostiglio=(float)numRipostiglio.Value;
            mqCorridoio=(float)numCorridoio.Value;
            mqBalconi=(float)numBalconi.Value;

            // The cast requires csiObj to be a csiUnitaImmobiliare; any other type throws
            // InvalidCastException here, before any room is touched.
            csiUnitaImmobiliare csiUI=(csiUnitaImmobiliare)csiObj;
            csiUI.Nome = txtNome.Text;
            csiUI.Piano=cmbPiani.Text;
            csiUI.Scala=cmbScale.Text;
            // For every extension except "condo" a commercial surface is computed now, before the
            // rooms are rebuilt; it is computed again further down.
            if (!csiObj.getExt().Equals("condo")) {
                csiUI.SupComm=csiUI.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Commerciale);
            }

            // Ripulisco i vani
            csiObj.component.removeObjects(407, "Unita", csiUI.Nome);

            // The removeObjects call above deletes type 407 objects whose "Unita" equals the unit
            // name, and each room below is created with that same name as its last argument, so a
            // repeated OK replaces the rooms rather than adding to them. Each ticked row adds one
            // room with a rectangle of the entered area and the same fixed height, orientation,
            // view and light values.
            if (bIngresso) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqIngresso), "Ingresso", "", csiUI.Nome);
                vano.SupVano=mqIngresso;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bSoggiorno) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqSoggiorno), "Soggiorno", "", csiUI.Nome);
                vano.SupVano=mqSoggiorno;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            // The living room with kitchenette row creates a room of type "Soggiorno", the same
            // type as the plain living room row.
            if (bSoggiornoAC) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqSoggiornoAC), "Soggiorno", "", csiUI.Nome);
                vano.SupVano=mqSoggiornoAC;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bCucina) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqCucina), "Cucina", "", csiUI.Nome);
                vano.SupVano=mqCucina;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bBagno1) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqBagno1), "Bagno", "", csiUI.Nome);
                vano.SupVano=mqBagno1;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bBagno2) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqBagno2), "Bagno", "", csiUI.Nome);
                vano.SupVano=mqBagno2;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bLetto1) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqLetto1), "Camera", "", csiUI.Nome);
                vano.SupVano=mqLetto1;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bLetto2) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqLetto2), "Camera", "", csiUI.Nome);
                vano.SupVano=mqLetto2;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bLetto3) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqLetto3), "Camera", "", csiUI.Nome);
                vano.SupVano=mqLetto3;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bDisimpegno) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqDisimpegno), "Disimpegno", "", csiUI.Nome);
                vano.SupVano=mqDisimpegno;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bRipostiglio) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqRipostiglio), "Ripostiglio", "", csiUI.Nome);
                vano.SupVano=mqRipostiglio;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            if (bCorridoio) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqCorridoio), "Corridoio", "", csiUI.Nome);
                vano.SupVano=mqCorridoio;
                vano.AltezzaInterna="da 270 a 300 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }
            // Balconies are the only rooms given the "inferiore a 200 cm" height; all other rows
            // use "da 270 a 300 cm".
            if (bBalconi) {
                csiVano vano=csiVano.add(csiObj.component, "", csiUI.Piano, getCoords(mqBalconi), "Balcone", "", csiUI.Nome);
                vano.SupVano=mqBalconi;
                vano.AltezzaInterna="inferiore a 200 cm";
                vano.Orientamento="W";
                vano.Prospetto="su strade normali";
                vano.Luminosità="vano con luce diretta";
                vano.Utilizzazione=vano.Tipo;
            }

            // Superfici
            csiUI.calc(this, "SupComm", csiUI.SupComm);
            // The gross area is taken from the box as entered, not derived from the room total
            // shown in lblMq.
            csiUI.SupUtileLorda=Convert.ToDouble(numSupLorda.Value);
            csiUI.SupMuri=csiUI.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Muri);
            csiUI.SupPrincipale=csiUI.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Principale);
            csiUI.SupSecondaria=csiUI.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Secondaria);
            csiUI.SupOrnamento=csiUI.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Ornamento);
            csiUI.SupServizio=csiUI.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Servizio);
            // Every surface field is read back through getSuperficie after the rooms exist; this
            // SupComm is the one used for the unit price below.
            csiUI.SupComm=csiUI.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Commerciale);

            // Stima
            if (csiObj.getExt().Equals("stima")) {
                csiUI.Prezzo=Convert.ToDouble(numPrezzo.Value);
                // The guard skips the division when the commercial surface is zero or less,
                // leaving Pu unchanged; for example a price of 180000 over 90 gives 2000.
                if (csiUI.SupComm>0) {
                    csiUI.Pu=csiUI.Prezzo/csiUI.SupComm;
                }
            }

            csiUI.Destinazione="abitazioni residenziali";
            csiUI.setDefaultPosizionePiano();
            csiUI.Funzionalità="normale";
            // Makes the new unit the component's current object before the default tables are
            // applied.
            csiUI.component.setCurrentObject(csiUI);
            csiUI.setDefaultTabelle();

            // Set last: the OK button's DialogResult closes the form after this handler, and
            // FormClosed removes the object when this flag is still false.
            bInsert = true;
        }

        /// <summary>
        /// Builds an axis-aligned rectangle of about mq square metres. x is sqrt(mq) rounded to a
        /// whole number and y is mq divided by x, so 24 gives 5 by 4.8. Math.Round uses banker's
        /// rounding here, so 6.25 gives x = 2 and y = 3.125.
        /// </summary>
        private point3D[] getCoords(float mq) {
            // Trovo un rettangolo approssimativo
            float x = (float)Math.Round(Math.Sqrt(mq),0);            
            // For areas under 0.25 the rounding gives 0, so the exact root is used instead; 0.2
            // gives a square of about 0.447 per side. For mq = 0 both x and y stay 0.
            if (x == 0) x = (float)Math.Sqrt(mq);
            float y = (x > 0) ? mq / x : 0;
            // Eight points run counterclockwise from the origin: each corner followed by the
            // midpoint of the next side.
            return new point3D []{new point3D(0,0), 
                                  new point3D(x/2,0), 
                                  new point3D(x,0),
                                  new point3D(x,y/2),
                                  new point3D(x,y),
                                  new point3D(x/2,y),
                                  new point3D(0,y),
                                  new point3D(0,y/2)};

        }

        /// <summary>
        /// Unticks every row and zeroes every area; the presets call it first so rows they do not
        /// set end up empty.
        /// </summary>
        private void resetVani() {
            chkIngresso.Checked=false;
            numIngresso.Value=0;
            chkSoggiorno.Checked=false;
            numSoggiorno.Value=0;
            chkSoggiornoAC.Checked=false;
            numSoggiornoAC.Value=0;
            chkCucina.Checked=false;
            numCucina.Value=0;
            chkBagno1.Checked=false;
            numBagno1.Value=0;
            chkBagno2.Checked=false;
            numBagno2.Value=0;
            chkLetto1.Checked=false;
            numLetto1.Value=0;
            chkLetto2.Checked=false;
            numLetto2.Value=0;
            chkLetto3.Checked=false;
            numLetto3.Value=0;
            chkDisimpegno.Checked=false;
            numDisimpegno.Value=0;
            chkRipostiglio.Checked=false;
            numRipostiglio.Value=0;
            chkCorridoio.Checked=false;
            numCorridoio.Value=0;
            chkBalconi.Checked=false;
            numBalconi.Value=0;
        }


        /// <summary>
        /// Enables each area box only while its row is ticked and shows in lblMq the sum of the
        /// ticked rows; unticked rows keep their value but are left out of the sum.
        /// </summary>
        private void update() {
            numIngresso.Enabled=chkIngresso.Checked;
            numSoggiorno.Enabled=chkSoggiorno.Checked;
            numSoggiornoAC.Enabled=chkSoggiornoAC.Checked;
            numCucina.Enabled=chkCucina.Checked;
            numBagno1.Enabled=chkBagno1.Checked;
            numBagno2.Enabled=chkBagno2.Checked;
            numLetto1.Enabled=chkLetto1.Checked;
            numLetto2.Enabled=chkLetto2.Checked;
            numLetto3.Enabled=chkLetto3.Checked;
            numDisimpegno.Enabled=chkDisimpegno.Checked;
            numRipostiglio.Enabled=chkRipostiglio.Checked;
            numCorridoio.Enabled=chkCorridoio.Checked;
            numBalconi.Enabled=chkBalconi.Checked;

            float tot=0;
            if (chkIngresso.Checked) tot+=(float)numIngresso.Value;
            if (chkSoggiorno.Checked) tot+=(float)numSoggiorno.Value;
            if (chkSoggiornoAC.Checked) tot+=(float)numSoggiornoAC.Value;
            if (chkCucina.Checked) tot+=(float)numCucina.Value;
            if (chkBagno1.Checked) tot+=(float)numBagno1.Value;
            if (chkBagno2.Checked) tot+=(float)numBagno2.Value;
            if (chkLetto1.Checked) tot+=(float)numLetto1.Value;
            if (chkLetto2.Checked) tot+=(float)numLetto2.Value;
            if (chkLetto3.Checked) tot+=(float)numLetto3.Value;
            if (chkDisimpegno.Checked) tot+=(float)numDisimpegno.Value;
            if (chkRipostiglio.Checked) tot+=(float)numRipostiglio.Value;
            if (chkCorridoio.Checked) tot+=(float)numCorridoio.Value;
            if (chkBalconi.Checked) tot+=(float)numBalconi.Value;
            // The "##.00" pattern always shows two decimals and drops a zero integer part, so 52
            // shows as 52.00 and an empty total as .00, using the current culture's separator.
            lblMq.Text=tot.ToString("##.00");

        }

        /// <summary>
        /// Shared by the area boxes that have a ValueChanged handler; it only recomputes through
        /// update.
        /// </summary>
        private void num_ValueChanged(object sender, System.EventArgs e) {
            update();
        }

        /// <summary>
        /// Wired to CheckedChanged of every row checkbox, so ticking or unticking a row enables its
        /// box and refreshes the total.
        /// </summary>
        private void change_Click(object sender, System.EventArgs e) {
            update();
        }

        /// <summary>
        /// Runs however the form closes, including the title-bar button; without a completed OK the
        /// object in csiObj is removed from its component.
        /// </summary>
        private void frmWizardUI_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            if (csiObj != null && !bInsert) {
                csiObj.component.removeObject(csiObj.csiType(), csiObj.ID);
            }
        }

        /// <summary>
        /// Any change of building reloads the floor and stair lists and writes the new name into
        /// the object.
        /// </summary>
        private void cmbEdifici_SelectedIndexChanged(object sender, EventArgs e) {
            changeEdificio();
        }

        /// <summary>
        /// Preset for the 60 square metre button: four rows totalling 24+8+16+4 = 52 net, with 60
        /// gross and a price of 120000, which is 2000 per gross square metre.
        /// </summary>
        private void btnApp1_Click(object sender, EventArgs e) {
            resetVani();
            chkSoggiornoAC.Checked=true;
            numSoggiornoAC.Value=24;
            chkBagno1.Checked=true;
            numBagno1.Value=8;
            chkLetto1.Checked=true;
            numLetto1.Value=16;
            chkDisimpegno.Checked=true;
            numDisimpegno.Value=4;

            // These two boxes are set even when the price box is hidden; the price is only stored
            // on OK for the "stima" extension.
            numPrezzo.Value=120000;
            numSupLorda.Value=60;
            // Needed because the Disimpegno row has no ValueChanged handler, so the total would
            // otherwise miss its 4.
            update();
        }

        /// <summary>
        /// Preset for 90 square metres: eight rows totalling 6+20+12+8+4+16+14+4 = 84 net, with 90
        /// gross and 180000, again 2000 per gross square metre.
        /// </summary>
        private void btnApp2_Click(object sender, EventArgs e) {
            resetVani();
            chkIngresso.Checked=true;
            numIngresso.Value=6;
            chkSoggiorno.Checked=true;
            numSoggiorno.Value=20;
            chkCucina.Checked=true;
            numCucina.Value=12;
            chkBagno1.Checked=true;
            numBagno1.Value=8;
            chkBagno2.Checked=true;
            numBagno2.Value=4;
            chkLetto1.Checked=true;
            numLetto1.Value=16;
            chkLetto2.Checked=true;
            numLetto2.Value=14;
            chkDisimpegno.Checked=true;
            numDisimpegno.Value=4;

            numPrezzo.Value=180000;
            numSupLorda.Value=90;
            update();
        }

        /// <summary>
        /// Preset for 120 square metres: ten rows totalling 112 net, with 120 gross and 216000,
        /// which is 1800 per gross square metre.
        /// </summary>
        private void btnApp3_Click(object sender, EventArgs e) {
            resetVani();
            chkIngresso.Checked=true;
            numIngresso.Value=6;
            chkSoggiorno.Checked=true;
            numSoggiorno.Value=26;
            chkCucina.Checked=true;
            numCucina.Value=16;
            chkBagno1.Checked=true;
            numBagno1.Value=8;
            chkBagno2.Checked=true;
            numBagno2.Value=4;
            chkLetto1.Checked=true;
            numLetto1.Value=18;
            chkLetto2.Checked=true;
            numLetto2.Value=16;
            chkCorridoio.Checked=true;
            numCorridoio.Value=8;
            chkDisimpegno.Checked=true;
            numDisimpegno.Value=6;
            chkRipostiglio.Checked=true;
            numRipostiglio.Value=4;

            numPrezzo.Value=216000;
            numSupLorda.Value=120;
            update();
        }

        /// <summary>
        /// Preset for 150 square metres, the only one that ticks the third bedroom: eleven rows
        /// totalling 142 net, with 150 gross and 255000, which is 1700 per gross square metre.
        /// </summary>
        private void btnApp4_Click(object sender, EventArgs e) {
            resetVani();
            chkIngresso.Checked=true;
            numIngresso.Value=12;
            chkSoggiorno.Checked=true;
            numSoggiorno.Value=30;
            chkCucina.Checked=true;
            numCucina.Value=12;
            chkBagno1.Checked=true;
            numBagno1.Value=12;
            chkBagno2.Checked=true;
            numBagno2.Value=6;
            chkLetto1.Checked=true;
            numLetto1.Value=20;
            chkLetto2.Checked=true;
            numLetto2.Value=16;
            chkLetto3.Checked=true;
            numLetto3.Value=14;
            chkCorridoio.Checked=true;
            numCorridoio.Value=10;
            chkDisimpegno.Checked=true;
            numDisimpegno.Value=6;
            chkRipostiglio.Checked=true;
            numRipostiglio.Value=4;

            numPrezzo.Value=255000;
            numSupLorda.Value=150;
            update();
        }
    }
}
