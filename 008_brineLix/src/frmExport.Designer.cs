namespace brineLix
{
    partial class frmExport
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblFileOut = new System.Windows.Forms.Label();
            this.btnSelectExport = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabRete = new System.Windows.Forms.TabPage();
            this.CheckOptions1 = new System.Windows.Forms.CheckedListBox();
            this.tabProfili = new System.Windows.Forms.TabPage();
            this.tabOpzioniSWMM = new System.Windows.Forms.TabPage();
            this.cmbFormaPioggia = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numMinPio = new System.Windows.Forms.NumericUpDown();
            this.numOrePio = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numOreSym = new System.Windows.Forms.NumericUpDown();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabRete.SuspendLayout();
            this.tabOpzioniSWMM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrePio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOreSym)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOpenFile);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 454);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(736, 30);
            this.panel1.TabIndex = 5;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(568, 3);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(75, 23);
            this.btnOpenFile.TabIndex = 6;
            this.btnOpenFile.Text = "Apri ";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(649, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Chiudi";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(12, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Esporta";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblFileOut);
            this.panel2.Controls.Add(this.btnSelectExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(736, 44);
            this.panel2.TabIndex = 6;
            // 
            // lblFileOut
            // 
            this.lblFileOut.AutoSize = true;
            this.lblFileOut.Location = new System.Drawing.Point(104, 17);
            this.lblFileOut.Name = "lblFileOut";
            this.lblFileOut.Size = new System.Drawing.Size(103, 13);
            this.lblFileOut.TabIndex = 2;
            this.lblFileOut.Text = "(file non selezionato)";
            // 
            // btnSelectExport
            // 
            this.btnSelectExport.Location = new System.Drawing.Point(12, 12);
            this.btnSelectExport.Name = "btnSelectExport";
            this.btnSelectExport.Size = new System.Drawing.Size(75, 23);
            this.btnSelectExport.TabIndex = 1;
            this.btnSelectExport.Text = "Seleziona...";
            this.btnSelectExport.UseVisualStyleBackColor = true;
            this.btnSelectExport.Click += new System.EventHandler(this.btnSelectExport_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabRete);
            this.tabControl.Controls.Add(this.tabProfili);
            this.tabControl.Controls.Add(this.tabOpzioniSWMM);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 44);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(736, 410);
            this.tabControl.TabIndex = 9;
            // 
            // tabRete
            // 
            this.tabRete.Controls.Add(this.CheckOptions1);
            this.tabRete.Location = new System.Drawing.Point(4, 22);
            this.tabRete.Name = "tabRete";
            this.tabRete.Padding = new System.Windows.Forms.Padding(3);
            this.tabRete.Size = new System.Drawing.Size(728, 384);
            this.tabRete.TabIndex = 0;
            this.tabRete.Text = "Rete";
            this.tabRete.UseVisualStyleBackColor = true;
            // 
            // CheckOptions1
            // 
            this.CheckOptions1.FormattingEnabled = true;
            this.CheckOptions1.Location = new System.Drawing.Point(19, 33);
            this.CheckOptions1.Name = "CheckOptions1";
            this.CheckOptions1.ScrollAlwaysVisible = true;
            this.CheckOptions1.Size = new System.Drawing.Size(299, 304);
            this.CheckOptions1.TabIndex = 9;
            this.CheckOptions1.ThreeDCheckBoxes = true;
            // 
            // tabProfili
            // 
            this.tabProfili.Location = new System.Drawing.Point(4, 22);
            this.tabProfili.Name = "tabProfili";
            this.tabProfili.Padding = new System.Windows.Forms.Padding(3);
            this.tabProfili.Size = new System.Drawing.Size(728, 384);
            this.tabProfili.TabIndex = 1;
            this.tabProfili.Text = "Profili";
            this.tabProfili.UseVisualStyleBackColor = true;
            // 
            // tabOpzioniSWMM
            // 
            this.tabOpzioniSWMM.Controls.Add(this.cmbFormaPioggia);
            this.tabOpzioniSWMM.Controls.Add(this.label5);
            this.tabOpzioniSWMM.Controls.Add(this.label4);
            this.tabOpzioniSWMM.Controls.Add(this.label3);
            this.tabOpzioniSWMM.Controls.Add(this.numMinPio);
            this.tabOpzioniSWMM.Controls.Add(this.numOrePio);
            this.tabOpzioniSWMM.Controls.Add(this.label2);
            this.tabOpzioniSWMM.Controls.Add(this.label1);
            this.tabOpzioniSWMM.Controls.Add(this.numOreSym);
            this.tabOpzioniSWMM.Location = new System.Drawing.Point(4, 22);
            this.tabOpzioniSWMM.Name = "tabOpzioniSWMM";
            this.tabOpzioniSWMM.Size = new System.Drawing.Size(728, 384);
            this.tabOpzioniSWMM.TabIndex = 2;
            this.tabOpzioniSWMM.Text = "Opzioni SWMM";
            this.tabOpzioniSWMM.UseVisualStyleBackColor = true;
            // 
            // cmbFormaPioggia
            // 
            this.cmbFormaPioggia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormaPioggia.FormattingEnabled = true;
            this.cmbFormaPioggia.Items.AddRange(new object[] {
            "uniforme",
            "triangolare",
            "chicago"});
            this.cmbFormaPioggia.Location = new System.Drawing.Point(131, 68);
            this.cmbFormaPioggia.Name = "cmbFormaPioggia";
            this.cmbFormaPioggia.Size = new System.Drawing.Size(114, 21);
            this.cmbFormaPioggia.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 71);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Forma della pioggia:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(180, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "h";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(245, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "minuti";
            // 
            // numMinPio
            // 
            this.numMinPio.Location = new System.Drawing.Point(199, 40);
            this.numMinPio.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numMinPio.Name = "numMinPio";
            this.numMinPio.Size = new System.Drawing.Size(46, 20);
            this.numMinPio.TabIndex = 4;
            // 
            // numOrePio
            // 
            this.numOrePio.Location = new System.Drawing.Point(131, 40);
            this.numOrePio.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numOrePio.Name = "numOrePio";
            this.numOrePio.Size = new System.Drawing.Size(43, 20);
            this.numOrePio.TabIndex = 3;
            this.numOrePio.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Durata della pioggia:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Durata della simulazione in ore:";
            // 
            // numOreSym
            // 
            this.numOreSym.Location = new System.Drawing.Point(182, 15);
            this.numOreSym.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numOreSym.Name = "numOreSym";
            this.numOreSym.Size = new System.Drawing.Size(63, 20);
            this.numOreSym.TabIndex = 0;
            this.numOreSym.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // frmExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(736, 484);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Esporta";
            this.Load += new System.EventHandler(this.frmExport_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabRete.ResumeLayout(false);
            this.tabOpzioniSWMM.ResumeLayout(false);
            this.tabOpzioniSWMM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMinPio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrePio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOreSym)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblFileOut;
        private System.Windows.Forms.Button btnSelectExport;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabRete;
        private System.Windows.Forms.CheckedListBox CheckOptions1;
        private System.Windows.Forms.TabPage tabProfili;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.TabPage tabOpzioniSWMM;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numOreSym;
        private System.Windows.Forms.NumericUpDown numOrePio;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numMinPio;
        private System.Windows.Forms.ComboBox cmbFormaPioggia;
        private System.Windows.Forms.Label label5;
    }
}
