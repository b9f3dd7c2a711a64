/*
 * Asks how an activation should be handled and reports the choice as a short code in select. Each
 * button stores its own code and closes the form, and closing the form any other way leaves select
 * empty. On load, the Free and subscription buttons are shown only when csiTaskManager.isSS()
 * returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public class frmSelectActivation : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnStandardActivation;
        private System.Windows.Forms.Button btnFreeActivation;
        private System.Windows.Forms.Button btnSubActivation;
        private System.Windows.Forms.Button btnRemoveActivation;
        /// <summary>
        /// After a button click this holds "std", "free", "sub" or "remove", and "" if no button
        /// was clicked; callers read it once the form has closed.
        /// </summary>
        public string select = "";
        private System.ComponentModel.IContainer components;

        public frmSelectActivation()
        {
            InitializeComponent();
        }

        private void btnStandardActivation_Click(object sender, EventArgs e)
        {
            select = "std";
            Close();
        }

        private void btnFreeActivation_Click(object sender, EventArgs e)
        {
            select = "free";
            Close();
        }

        private void btnSubActivation_Click(object sender, EventArgs e)
        {
            select = "sub";
            Close();
        }

        private void btnRemoveActivation_Click(object sender, EventArgs e)
        {
            select = "remove";
            Close();
        }

        private void frmSelectActivation_Load(object sender, EventArgs e)
        {
            // gestione dell'attivazione
            btnFreeActivation.Visible = csiTaskManager.isSS();
            // Both optional buttons follow the same isSS() result, so they are either both shown
            // or both hidden.
            btnSubActivation.Visible = csiTaskManager.isSS();
        }
        #region regioni predefinite
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region codice generato da Windows Form Designer
        private void InitializeComponent()
        {
            this.btnStandardActivation = new System.Windows.Forms.Button();
            this.btnFreeActivation = new System.Windows.Forms.Button();
            this.btnSubActivation = new System.Windows.Forms.Button();
            this.btnRemoveActivation = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnStandardActivation
            // 
            this.btnStandardActivation.Location = new System.Drawing.Point(12, 12);
            this.btnStandardActivation.Name = "btnStandardActivation";
            this.btnStandardActivation.Size = new System.Drawing.Size(283, 23);
            this.btnStandardActivation.TabIndex = 0;
            this.btnStandardActivation.Text = "Standard";
            this.btnStandardActivation.UseVisualStyleBackColor = true;
            this.btnStandardActivation.Click += new System.EventHandler(this.btnStandardActivation_Click);
            // 
            // btnFreeActivation
            // 
            this.btnFreeActivation.Location = new System.Drawing.Point(12, 41);
            this.btnFreeActivation.Name = "btnFreeActivation";
            this.btnFreeActivation.Size = new System.Drawing.Size(135, 23);
            this.btnFreeActivation.TabIndex = 1;
            this.btnFreeActivation.Text = "Free";
            this.btnFreeActivation.UseVisualStyleBackColor = true;
            this.btnFreeActivation.Click += new System.EventHandler(this.btnFreeActivation_Click);
            // 
            // btnSubActivation
            // 
            this.btnSubActivation.Location = new System.Drawing.Point(153, 41);
            this.btnSubActivation.Name = "btnSubActivation";
            this.btnSubActivation.Size = new System.Drawing.Size(142, 23);
            this.btnSubActivation.TabIndex = 2;
            this.btnSubActivation.Text = "Abbonamento";
            this.btnSubActivation.UseVisualStyleBackColor = true;
            this.btnSubActivation.Click += new System.EventHandler(this.btnSubActivation_Click);
            // 
            // btnRemoveActivation
            // 
            this.btnRemoveActivation.Location = new System.Drawing.Point(12, 70);
            this.btnRemoveActivation.Name = "btnRemoveActivation";
            this.btnRemoveActivation.Size = new System.Drawing.Size(283, 23);
            this.btnRemoveActivation.TabIndex = 3;
            this.btnRemoveActivation.Text = "Rimuovi attivazione";
            this.btnRemoveActivation.UseVisualStyleBackColor = true;
            this.btnRemoveActivation.Click += new System.EventHandler(this.btnRemoveActivation_Click);
            // 
            // frmSelectActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 103);
            this.Controls.Add(this.btnRemoveActivation);
            this.Controls.Add(this.btnSubActivation);
            this.Controls.Add(this.btnFreeActivation);
            this.Controls.Add(this.btnStandardActivation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectActivation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Seleziona attivazione";
            this.Load += new System.EventHandler(this.frmSelectActivation_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
