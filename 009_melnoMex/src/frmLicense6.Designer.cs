namespace melnoMex
{
    partial class frmLicense6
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense6));
            this.ProductKeyLabel = new System.Windows.Forms.Label();
            this.ActivationButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ProductKeyTextBox = new System.Windows.Forms.MaskedTextBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.EMailTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ProductKeyLabel
            // 
            resources.ApplyResources(this.ProductKeyLabel, "ProductKeyLabel");
            this.ProductKeyLabel.Name = "ProductKeyLabel";
            // 
            // ActivationButton
            // 
            resources.ApplyResources(this.ActivationButton, "ActivationButton");
            this.ActivationButton.Name = "ActivationButton";
            this.ActivationButton.UseVisualStyleBackColor = true;
            this.ActivationButton.Click += new System.EventHandler(this.AttivaButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ProductKeyTextBox
            // 
            resources.ApplyResources(this.ProductKeyTextBox, "ProductKeyTextBox");
            this.ProductKeyTextBox.Name = "ProductKeyTextBox";
            this.ProductKeyTextBox.ModifiedChanged += new System.EventHandler(this.ProductKeyTextBox_ModifiedChanged);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // EMailTextBox
            // 
            resources.ApplyResources(this.EMailTextBox, "EMailTextBox");
            this.EMailTextBox.Name = "EMailTextBox";
            this.EMailTextBox.TextChanged += new System.EventHandler(this.EMailTextBox_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.DoubleClick += new System.EventHandler(this.label3_DoubleClick);
            // 
            // frmLicense6
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ProductKeyLabel);
            this.Controls.Add(this.EMailTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.ProductKeyTextBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ActivationButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense6";
            this.Load += new System.EventHandler(this.frmLicense_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label ProductKeyLabel;
        private System.Windows.Forms.Button ActivationButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.MaskedTextBox ProductKeyTextBox;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.TextBox EMailTextBox;
        private System.Windows.Forms.Label label3;
    }
}
