namespace melnoMex
{
    partial class frmNewModel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Strutture,Geotecnica", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Idraulica", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Impianti", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Gestione", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup5 = new System.Windows.Forms.ListViewGroup("Topografia,Strade", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup6 = new System.Windows.Forms.ListViewGroup("Varie", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup7 = new System.Windows.Forms.ListViewGroup("Progettazione reti", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup8 = new System.Windows.Forms.ListViewGroup("Moduli accessori", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup9 = new System.Windows.Forms.ListViewGroup("Analisi reti", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup10 = new System.Windows.Forms.ListViewGroup("Modelli", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup11 = new System.Windows.Forms.ListViewGroup("Archivi", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewModel));
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listModels = new System.Windows.Forms.ListView();
            this.Tipo = new System.Windows.Forms.ColumnHeader();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnCreate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 495);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(539, 34);
            this.panel1.TabIndex = 0;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(11, 9);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(194, 13);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Abbonati per utilizzare tutto a 10€/mese";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(453, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCreate.Location = new System.Drawing.Point(372, 4);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(78, 23);
            this.btnCreate.TabIndex = 0;
            this.btnCreate.Text = "Crea";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.listModels);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(539, 495);
            this.panel2.TabIndex = 1;
            // 
            // listModels
            // 
            this.listModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Tipo});
            this.listModels.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewGroup1.Header = "Strutture,Geotecnica";
            listViewGroup1.Name = "Strutture,Geotecnica";
            listViewGroup2.Header = "Idraulica";
            listViewGroup2.Name = "Idraulica";
            listViewGroup3.Header = "Impianti";
            listViewGroup3.Name = "Impianti";
            listViewGroup4.Header = "Gestione";
            listViewGroup4.Name = "Gestione";
            listViewGroup5.Header = "Topografia,Strade";
            listViewGroup5.Name = "Topografia,Strade";
            listViewGroup6.Header = "Varie";
            listViewGroup6.Name = "Varie";
            listViewGroup7.Header = "Progettazione reti";
            listViewGroup7.Name = "Progettazione reti";
            listViewGroup8.Header = "Moduli accessori";
            listViewGroup8.Name = "Moduli accessori";
            listViewGroup9.Header = "Analisi reti";
            listViewGroup9.Name = "Analisi reti";
            listViewGroup10.Header = "Modelli";
            listViewGroup10.Name = "Modelli";
            listViewGroup11.Header = "Archivi";
            listViewGroup11.Name = "Archivi";
            this.listModels.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3,
            listViewGroup4,
            listViewGroup5,
            listViewGroup6,
            listViewGroup7,
            listViewGroup8,
            listViewGroup9,
            listViewGroup10,
            listViewGroup11});
            this.listModels.HideSelection = false;
            this.listModels.Location = new System.Drawing.Point(0, 0);
            this.listModels.MultiSelect = false;
            this.listModels.Name = "listModels";
            this.listModels.Size = new System.Drawing.Size(537, 493);
            this.listModels.SmallImageList = this.imgList;
            this.listModels.StateImageList = this.imgList;
            this.listModels.TabIndex = 0;
            this.listModels.UseCompatibleStateImageBehavior = false;
            this.listModels.View = System.Windows.Forms.View.SmallIcon;
            this.listModels.SelectedIndexChanged += new System.EventHandler(this.listModels_SelectedIndexChanged);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "swmm.ico");
            this.imgList.Images.SetKeyName(1, "acq.ico");
            this.imgList.Images.SetKeyName(2, "anaprz.ico");
            this.imgList.Images.SetKeyName(3, "Antincendio.ico");
            this.imgList.Images.SetKeyName(4, "apevani.ico");
            this.imgList.Images.SetKeyName(5, "blanc.ico");
            this.imgList.Images.SetKeyName(6, "hydrocalc.ico");
            this.imgList.Images.SetKeyName(7, "camini.ico");
            this.imgList.Images.SetKeyName(8, "capriata.ico");
            this.imgList.Images.SetKeyName(9, "catasto.ico");
            this.imgList.Images.SetKeyName(10, "chrono.ico");
            this.imgList.Images.SetKeyName(11, "condint.ico");
            this.imgList.Images.SetKeyName(12, "condotte.ico");
            this.imgList.Images.SetKeyName(13, "curricula.ico");
            this.imgList.Images.SetKeyName(14, "dicho.ico");
            this.imgList.Images.SetKeyName(15, "dtm.ico");
            this.imgList.Images.SetKeyName(16, "edi.ico");
            this.imgList.Images.SetKeyName(17, "editerm.ico");
            this.imgList.Images.SetKeyName(18, "elektrico.ico");
            this.imgList.Images.SetKeyName(19, "fgn.ico");
            this.imgList.Images.SetKeyName(20, "fgn.ico");
            this.imgList.Images.SetKeyName(21, "fulm.ico");
            this.imgList.Images.SetKeyName(22, "gara.ico");
            this.imgList.Images.SetKeyName(23, "gasflux.ico");
            this.imgList.Images.SetKeyName(24, "cantiere.ico");
            this.imgList.Images.SetKeyName(25, "studio.ico");
            this.imgList.Images.SetKeyName(26, "idrosan.ico");
            this.imgList.Images.SetKeyName(27, "inv.ico");
            this.imgList.Images.SetKeyName(28, "legpio.ico");
            this.imgList.Images.SetKeyName(29, "meteor.ico");
            this.imgList.Images.SetKeyName(30, "tabmil.ico");
            this.imgList.Images.SetKeyName(31, "murature.ico");
            this.imgList.Images.SetKeyName(32, "muro.ico");
            this.imgList.Images.SetKeyName(33, "muri.old.ico");
            this.imgList.Images.SetKeyName(34, "parking.ico");
            this.imgList.Images.SetKeyName(35, "pianoman.ico");
            this.imgList.Images.SetKeyName(36, "pos.ico");
            this.imgList.Images.SetKeyName(37, "prflon.ico");
            this.imgList.Images.SetKeyName(38, "prfacq.ico");
            this.imgList.Images.SetKeyName(39, "prffgn.ico");
            this.imgList.Images.SetKeyName(40, "project.ico");
            this.imgList.Images.SetKeyName(41, "reflux.ico");
            this.imgList.Images.SetKeyName(42, "rete.ico");
            this.imgList.Images.SetKeyName(43, "reti.ico");
            this.imgList.Images.SetKeyName(44, "solca.ico");
            this.imgList.Images.SetKeyName(45, "solacc.ico");
            this.imgList.Images.SetKeyName(46, "sollgn.ico");
            this.imgList.Images.SetKeyName(47, "stima.ico");
            this.imgList.Images.SetKeyName(48, "strade.ico");
            this.imgList.Images.SetKeyName(49, "studiotools.ico");
            this.imgList.Images.SetKeyName(50, "swmm.ico");
            this.imgList.Images.SetKeyName(51, "thermo.ico");
            this.imgList.Images.SetKeyName(52, "topografia.ico");
            this.imgList.Images.SetKeyName(53, "veridr.ico");
            this.imgList.Images.SetKeyName(54, "epanet.ico");
            this.imgList.Images.SetKeyName(55, "geocalc.ico");
            this.imgList.Images.SetKeyName(56, "strucalc.ico");
            this.imgList.Images.SetKeyName(57, "topocalc.ico");
            this.imgList.Images.SetKeyName(58, "condo.ico");
            this.imgList.Images.SetKeyName(59, "impcalc.ico");
            this.imgList.Images.SetKeyName(60, "impresa.ico");
            this.imgList.Images.SetKeyName(61, "firestop.ico");
            this.imgList.Images.SetKeyName(62, "pozz.ico");
            this.imgList.Images.SetKeyName(63, "computo.ico");
            this.imgList.Images.SetKeyName(64, "dep.ico");
            this.imgList.Images.SetKeyName(65, "road.ico");
            this.imgList.Images.SetKeyName(66, "paratia.ico");
            this.imgList.Images.SetKeyName(67, "cad.ico");
            this.imgList.Images.SetKeyName(68, "comuni.ico");
            this.imgList.Images.SetKeyName(69, "terrain.ico");
            this.imgList.Images.SetKeyName(70, "ana.ico");
            this.imgList.Images.SetKeyName(71, "edimur.ico");
            this.imgList.Images.SetKeyName(72, "prz.ico");
            this.imgList.Images.SetKeyName(73, "tip.ico");
            this.imgList.Images.SetKeyName(74, "can.ico");
            this.imgList.Images.SetKeyName(75, "btip.ico");
            this.imgList.Images.SetKeyName(76, "prf.ico");
            this.imgList.Images.SetKeyName(77, "defnet.ico");
            this.imgList.Images.SetKeyName(78, "irr.ico");
            this.imgList.Images.SetKeyName(79, "pressnet.ico");
            this.imgList.Images.SetKeyName(80, "lamina.ico");
            // 
            // frmNewModel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 529);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmNewModel";
            this.ShowIcon = false;
            this.Text = "Selezione modello da creare";
            this.Load += new System.EventHandler(this.frmNewModel_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListView listModels;
        private System.Windows.Forms.ColumnHeader Tipo;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
