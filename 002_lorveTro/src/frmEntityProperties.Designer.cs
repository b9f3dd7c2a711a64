namespace lorveTro
{
    partial class frmEntityProperties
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
            this.vdPropertyGrid = new vdPropertyGrid.vdPropertyGrid();
            this.SuspendLayout();
            // 
            // vdPropertyGrid
            // 
            this.vdPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vdPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.vdPropertyGrid.MaxSelectedObjectDisplay = 0;
            this.vdPropertyGrid.Name = "vdPropertyGrid";
            this.vdPropertyGrid.ReadOnly = false;
            this.vdPropertyGrid.SelectedObject = new object[] { new object[] { new object[] { new object[] { new object[0] } } } };
            this.vdPropertyGrid.ShowSelectedItemComboBox = true;
            this.vdPropertyGrid.ShowSingleFiguresinComboBox = true;
            this.vdPropertyGrid.Size = new System.Drawing.Size(567, 449);
            this.vdPropertyGrid.TabIndex = 0;
            this.vdPropertyGrid.UseGroupItems = true;
            // 
            // frmEntityProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 449);
            this.Controls.Add(this.vdPropertyGrid);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "frmEntityProperties";
            this.Text = "Proprietà";
            this.Load += new System.EventHandler(this.frmEntityProperties_Load);
            this.Enter += new System.EventHandler(this.frmEntityProperties_Enter);
            this.ResumeLayout(false);
        }

        private vdPropertyGrid.vdPropertyGrid vdPropertyGrid;
    }
}
