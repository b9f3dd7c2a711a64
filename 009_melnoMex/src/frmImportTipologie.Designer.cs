namespace melnoMex
{
    partial class frmImportTipologie
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ShapeComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.InputFileTextBox = new System.Windows.Forms.TextBox();
            this.CreateButton = new System.Windows.Forms.Button();
            this.XMLFileTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CategoriaComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.LoadFileButton = new System.Windows.Forms.Button();
            this.SelectFileButton = new System.Windows.Forms.Button();
            this.SeparatoreTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.FileFormatLabel = new System.Windows.Forms.Label();
            this.FileFormatComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FileInputInfoLabel = new System.Windows.Forms.Label();
            this.UnLinkButton = new System.Windows.Forms.Button();
            this.LinkButton = new System.Windows.Forms.Button();
            this.OUTListBox = new System.Windows.Forms.ListBox();
            this.INListBox = new System.Windows.Forms.ListBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.FattConvListBox = new System.Windows.Forms.ListBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CloseButton = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.CloseButton);
            this.splitContainer1.Panel1.Controls.Add(this.ShapeComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.InputFileTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.CreateButton);
            this.splitContainer1.Panel1.Controls.Add(this.XMLFileTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this.CategoriaComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.LoadFileButton);
            this.splitContainer1.Panel1.Controls.Add(this.SelectFileButton);
            this.splitContainer1.Panel1.Controls.Add(this.SeparatoreTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.FileFormatLabel);
            this.splitContainer1.Panel1.Controls.Add(this.FileFormatComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label6);
            this.splitContainer1.Panel2.Controls.Add(this.FattConvListBox);
            this.splitContainer1.Panel2.Controls.Add(this.FileInputInfoLabel);
            this.splitContainer1.Panel2.Controls.Add(this.UnLinkButton);
            this.splitContainer1.Panel2.Controls.Add(this.LinkButton);
            this.splitContainer1.Panel2.Controls.Add(this.OUTListBox);
            this.splitContainer1.Panel2.Controls.Add(this.INListBox);
            this.splitContainer1.Size = new System.Drawing.Size(713, 378);
            this.splitContainer1.SplitterDistance = 237;
            this.splitContainer1.TabIndex = 0;
            // 
            // ShapeComboBox
            // 
            this.ShapeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ShapeComboBox.FormattingEnabled = true;
            this.ShapeComboBox.Location = new System.Drawing.Point(13, 244);
            this.ShapeComboBox.Name = "ShapeComboBox";
            this.ShapeComboBox.Size = new System.Drawing.Size(218, 21);
            this.ShapeComboBox.TabIndex = 15;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 227);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Forma:";
            // 
            // InputFileTextBox
            // 
            this.InputFileTextBox.Location = new System.Drawing.Point(15, 75);
            this.InputFileTextBox.Name = "InputFileTextBox";
            this.InputFileTextBox.Size = new System.Drawing.Size(183, 20);
            this.InputFileTextBox.TabIndex = 13;
            // 
            // CreateButton
            // 
            this.CreateButton.Location = new System.Drawing.Point(13, 332);
            this.CreateButton.Name = "CreateButton";
            this.CreateButton.Size = new System.Drawing.Size(57, 23);
            this.CreateButton.TabIndex = 12;
            this.CreateButton.Text = "Importa";
            this.CreateButton.UseVisualStyleBackColor = true;
            this.CreateButton.Click += new System.EventHandler(this.CreateButton_Click);
            // 
            // XMLFileTextBox
            // 
            this.XMLFileTextBox.Location = new System.Drawing.Point(15, 199);
            this.XMLFileTextBox.Name = "XMLFileTextBox";
            this.XMLFileTextBox.Size = new System.Drawing.Size(216, 20);
            this.XMLFileTextBox.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 183);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "File xml:";
            // 
            // CategoriaComboBox
            // 
            this.CategoriaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoriaComboBox.FormattingEnabled = true;
            this.CategoriaComboBox.Location = new System.Drawing.Point(13, 159);
            this.CategoriaComboBox.Name = "CategoriaComboBox";
            this.CategoriaComboBox.Size = new System.Drawing.Size(218, 21);
            this.CategoriaComboBox.TabIndex = 9;
            this.CategoriaComboBox.SelectedIndexChanged += new System.EventHandler(this.CategoriaComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Categoria:";
            // 
            // LoadFileButton
            // 
            this.LoadFileButton.Location = new System.Drawing.Point(184, 102);
            this.LoadFileButton.Name = "LoadFileButton";
            this.LoadFileButton.Size = new System.Drawing.Size(47, 23);
            this.LoadFileButton.TabIndex = 7;
            this.LoadFileButton.Text = "Carica";
            this.LoadFileButton.UseVisualStyleBackColor = true;
            this.LoadFileButton.Click += new System.EventHandler(this.LoadFileButton_Click);
            // 
            // SelectFileButton
            // 
            this.SelectFileButton.Location = new System.Drawing.Point(204, 74);
            this.SelectFileButton.Name = "SelectFileButton";
            this.SelectFileButton.Size = new System.Drawing.Size(27, 23);
            this.SelectFileButton.TabIndex = 6;
            this.SelectFileButton.Text = "...";
            this.SelectFileButton.UseVisualStyleBackColor = true;
            this.SelectFileButton.Click += new System.EventHandler(this.SelectFileButton_Click);
            // 
            // SeparatoreTextBox
            // 
            this.SeparatoreTextBox.Location = new System.Drawing.Point(151, 105);
            this.SeparatoreTextBox.Name = "SeparatoreTextBox";
            this.SeparatoreTextBox.Size = new System.Drawing.Size(27, 20);
            this.SeparatoreTextBox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(85, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "separatore:";
            // 
            // FileFormatLabel
            // 
            this.FileFormatLabel.AutoSize = true;
            this.FileFormatLabel.Location = new System.Drawing.Point(12, 59);
            this.FileFormatLabel.Name = "FileFormatLabel";
            this.FileFormatLabel.Size = new System.Drawing.Size(63, 13);
            this.FileFormatLabel.TabIndex = 2;
            this.FileFormatLabel.Text = "File di testo:";
            // 
            // FileFormatComboBox
            // 
            this.FileFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FileFormatComboBox.FormattingEnabled = true;
            this.FileFormatComboBox.Items.AddRange(new object[] {
            "File di testo"});
            this.FileFormatComboBox.Location = new System.Drawing.Point(13, 26);
            this.FileFormatComboBox.Name = "FileFormatComboBox";
            this.FileFormatComboBox.Size = new System.Drawing.Size(218, 21);
            this.FileFormatComboBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Formato file:";
            // 
            // FileInputInfoLabel
            // 
            this.FileInputInfoLabel.AutoSize = true;
            this.FileInputInfoLabel.Location = new System.Drawing.Point(15, 10);
            this.FileInputInfoLabel.Name = "FileInputInfoLabel";
            this.FileInputInfoLabel.Size = new System.Drawing.Size(0, 13);
            this.FileInputInfoLabel.TabIndex = 15;
            // 
            // UnLinkButton
            // 
            this.UnLinkButton.Location = new System.Drawing.Point(243, 137);
            this.UnLinkButton.Name = "UnLinkButton";
            this.UnLinkButton.Size = new System.Drawing.Size(71, 23);
            this.UnLinkButton.TabIndex = 14;
            this.UnLinkButton.Text = "UnLink";
            this.UnLinkButton.UseVisualStyleBackColor = true;
            this.UnLinkButton.Click += new System.EventHandler(this.UnLinkButton_Click);
            // 
            // LinkButton
            // 
            this.LinkButton.Location = new System.Drawing.Point(243, 108);
            this.LinkButton.Name = "LinkButton";
            this.LinkButton.Size = new System.Drawing.Size(71, 23);
            this.LinkButton.TabIndex = 13;
            this.LinkButton.Text = "Link";
            this.LinkButton.UseVisualStyleBackColor = true;
            this.LinkButton.Click += new System.EventHandler(this.LinkButton_Click);
            // 
            // OUTListBox
            // 
            this.OUTListBox.FormattingEnabled = true;
            this.OUTListBox.Location = new System.Drawing.Point(319, 26);
            this.OUTListBox.Name = "OUTListBox";
            this.OUTListBox.Size = new System.Drawing.Size(146, 329);
            this.OUTListBox.TabIndex = 1;
            // 
            // INListBox
            // 
            this.INListBox.FormattingEnabled = true;
            this.INListBox.Location = new System.Drawing.Point(16, 26);
            this.INListBox.Name = "INListBox";
            this.INListBox.Size = new System.Drawing.Size(162, 329);
            this.INListBox.TabIndex = 0;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FattConvListBox
            // 
            this.FattConvListBox.FormattingEnabled = true;
            this.FattConvListBox.Location = new System.Drawing.Point(182, 26);
            this.FattConvListBox.Name = "FattConvListBox";
            this.FattConvListBox.Size = new System.Drawing.Size(56, 329);
            this.FattConvListBox.TabIndex = 16;
            this.FattConvListBox.DoubleClick += new System.EventHandler(this.FattConvListBox_DoubleClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(182, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "*=";
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(151, 332);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(68, 23);
            this.CloseButton.TabIndex = 16;
            this.CloseButton.Text = "Chiudi";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // frmImportTipologie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 378);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmImportTipologie";
            this.Text = "Importazione tipologie";
            this.Load += new System.EventHandler(this.frmImportTipologie_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox FileFormatComboBox;
        private System.Windows.Forms.Label FileFormatLabel;
        private System.Windows.Forms.Button LoadFileButton;
        private System.Windows.Forms.Button SelectFileButton;
        private System.Windows.Forms.TextBox SeparatoreTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button CreateButton;
        private System.Windows.Forms.Button UnLinkButton;
        private System.Windows.Forms.Button LinkButton;
        private System.Windows.Forms.ListBox OUTListBox;
        private System.Windows.Forms.ListBox INListBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ComboBox CategoriaComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox XMLFileTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox InputFileTextBox;
        private System.Windows.Forms.Label FileInputInfoLabel;
        private System.Windows.Forms.ComboBox ShapeComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListBox FattConvListBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button CloseButton;
    }
}
