namespace melnoMex
{
    partial class frmWizardEdificio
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
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label45 = new System.Windows.Forms.Label();
            this.cmbCategoria = new System.Windows.Forms.ComboBox();
            this.label40 = new System.Windows.Forms.Label();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbStruttura = new System.Windows.Forms.ComboBox();
            this.numPiani = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numScale = new System.Windows.Forms.NumericUpDown();
            this.numPianiInterrati = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSito = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numPiani)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPianiInterrati)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(81, 405);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(172, 405);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(16, 16);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(38, 13);
            this.label45.TabIndex = 84;
            this.label45.Text = "Nome:";
            // 
            // cmbCategoria
            // 
            this.cmbCategoria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCategoria.FormattingEnabled = true;
            this.cmbCategoria.Items.AddRange(new object[] {
            "Villa monofamiliare",
            "Villa bifamiliare",
            "Villetta a schiera",
            "Edificio multipiano",
            "Capannone"});
            this.cmbCategoria.Location = new System.Drawing.Point(172, 89);
            this.cmbCategoria.Name = "cmbCategoria";
            this.cmbCategoria.Size = new System.Drawing.Size(154, 21);
            this.cmbCategoria.TabIndex = 83;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(169, 73);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(55, 13);
            this.label40.TabIndex = 82;
            this.label40.Text = "Categoria:";
            // 
            // txtNome
            // 
            this.txtNome.Location = new System.Drawing.Point(60, 13);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(92, 20);
            this.txtNome.TabIndex = 81;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 74);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(83, 13);
            this.label12.TabIndex = 80;
            this.label12.Text = "Tipo di struttura:";
            // 
            // cmbStruttura
            // 
            this.cmbStruttura.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStruttura.FormattingEnabled = true;
            this.cmbStruttura.Items.AddRange(new object[] {
            "Muratura",
            "Cemento armato",
            "Acciaio"});
            this.cmbStruttura.Location = new System.Drawing.Point(22, 89);
            this.cmbStruttura.Name = "cmbStruttura";
            this.cmbStruttura.Size = new System.Drawing.Size(131, 21);
            this.cmbStruttura.TabIndex = 79;
            this.cmbStruttura.SelectedIndexChanged += new System.EventHandler(this.cmbStruttura_SelectedIndexChanged);
            // 
            // numPiani
            // 
            this.numPiani.Location = new System.Drawing.Point(23, 134);
            this.numPiani.Name = "numPiani";
            this.numPiani.Size = new System.Drawing.Size(129, 20);
            this.numPiani.TabIndex = 85;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 13);
            this.label1.TabIndex = 86;
            this.label1.Text = "Numero di piani fuori terra:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(168, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 88;
            this.label2.Text = "Numero di scale:";
            // 
            // numScale
            // 
            this.numScale.Location = new System.Drawing.Point(171, 134);
            this.numScale.Name = "numScale";
            this.numScale.Size = new System.Drawing.Size(154, 20);
            this.numScale.TabIndex = 87;
            // 
            // numPianiInterrati
            // 
            this.numPianiInterrati.Location = new System.Drawing.Point(22, 180);
            this.numPianiInterrati.Name = "numPianiInterrati";
            this.numPianiInterrati.Size = new System.Drawing.Size(129, 20);
            this.numPianiInterrati.TabIndex = 89;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 164);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 90;
            this.label3.Text = "Numero di piani interrati:";
            // 
            // btnSito
            // 
            this.btnSito.Location = new System.Drawing.Point(19, 217);
            this.btnSito.Name = "btnSito";
            this.btnSito.Size = new System.Drawing.Size(306, 23);
            this.btnSito.TabIndex = 91;
            this.btnSito.Text = "Impostazione sito";
            this.btnSito.UseVisualStyleBackColor = true;
            this.btnSito.Click += new System.EventHandler(this.btnSito_Click);
            // 
            // frmWizardEdificio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 440);
            this.Controls.Add(this.btnSito);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numPianiInterrati);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numScale);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numPiani);
            this.Controls.Add(this.label45);
            this.Controls.Add(this.cmbCategoria);
            this.Controls.Add(this.label40);
            this.Controls.Add(this.txtNome);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cmbStruttura);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmWizardEdificio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Edificio";
            this.Load += new System.EventHandler(this.frmWizardUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPiani)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPianiInterrati)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.ComboBox cmbCategoria;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbStruttura;
        private System.Windows.Forms.NumericUpDown numPiani;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numScale;
        private System.Windows.Forms.NumericUpDown numPianiInterrati;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSito;
    }
}
