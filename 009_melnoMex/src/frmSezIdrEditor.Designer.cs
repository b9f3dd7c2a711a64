namespace melnoMex
{
    partial class frmSezIdrEditor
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Circolare", 3);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Ovoidale", 12);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Scatolare", 16);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Svizzera", 2);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Trapezia", 21);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Rettangolare", 15);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSezIdrEditor));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.txtPend = new System.Windows.Forms.TextBox();
            this.lblPend = new System.Windows.Forms.Label();
            this.lblW = new System.Windows.Forms.Label();
            this.txtW = new System.Windows.Forms.TextBox();
            this.lblH = new System.Windows.Forms.Label();
            this.txtH = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtPend);
            this.splitContainer1.Panel2.Controls.Add(this.lblPend);
            this.splitContainer1.Panel2.Controls.Add(this.lblW);
            this.splitContainer1.Panel2.Controls.Add(this.txtW);
            this.splitContainer1.Panel2.Controls.Add(this.lblH);
            this.splitContainer1.Panel2.Controls.Add(this.txtH);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(553, 329);
            this.splitContainer1.SplitterDistance = 246;
            this.splitContainer1.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.HideSelection = false;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6});
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(246, 329);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "arco.png");
            this.imageList1.Images.SetKeyName(1, "basket.png");
            this.imageList1.Images.SetKeyName(2, "catenaria.png");
            this.imageList1.Images.SetKeyName(3, "circolare.png");
            this.imageList1.Images.SetKeyName(4, "circolare_riempita.png");
            this.imageList1.Images.SetKeyName(5, "custom.png");
            this.imageList1.Images.SetKeyName(6, "ellittica_horiz.png");
            this.imageList1.Images.SetKeyName(7, "ellittica_vert.png");
            this.imageList1.Images.SetKeyName(8, "ferro di cavallo.png");
            this.imageList1.Images.SetKeyName(9, "gotica.png");
            this.imageList1.Images.SetKeyName(10, "in pressione.png");
            this.imageList1.Images.SetKeyName(11, "irregolare.png");
            this.imageList1.Images.SetKeyName(12, "ovoidale.png");
            this.imageList1.Images.SetKeyName(13, "parabolica.png");
            this.imageList1.Images.SetKeyName(14, "potenza.png");
            this.imageList1.Images.SetKeyName(15, "rettangolare.png");
            this.imageList1.Images.SetKeyName(16, "scatolare.png");
            this.imageList1.Images.SetKeyName(17, "scatolare_arrotondata.png");
            this.imageList1.Images.SetKeyName(18, "scatolare_triang.png");
            this.imageList1.Images.SetKeyName(19, "semicircolare.png");
            this.imageList1.Images.SetKeyName(20, "semi-ellittica.png");
            this.imageList1.Images.SetKeyName(21, "trapezia.png");
            this.imageList1.Images.SetKeyName(22, "triangolare.png");
            // 
            // txtPend
            // 
            this.txtPend.Location = new System.Drawing.Point(160, 79);
            this.txtPend.Name = "txtPend";
            this.txtPend.Size = new System.Drawing.Size(49, 20);
            this.txtPend.TabIndex = 7;
            // 
            // lblPend
            // 
            this.lblPend.AutoSize = true;
            this.lblPend.Location = new System.Drawing.Point(19, 82);
            this.lblPend.Name = "lblPend";
            this.lblPend.Size = new System.Drawing.Size(126, 13);
            this.lblPend.TabIndex = 6;
            this.lblPend.Text = "Pendenza sponde [m/m]:";
            // 
            // lblW
            // 
            this.lblW.AutoSize = true;
            this.lblW.Location = new System.Drawing.Point(19, 53);
            this.lblW.Name = "lblW";
            this.lblW.Size = new System.Drawing.Size(76, 13);
            this.lblW.TabIndex = 4;
            this.lblW.Text = "Larghezza [m]:";
            // 
            // txtW
            // 
            this.txtW.Location = new System.Drawing.Point(109, 50);
            this.txtW.Name = "txtW";
            this.txtW.Size = new System.Drawing.Size(100, 20);
            this.txtW.TabIndex = 5;
            // 
            // lblH
            // 
            this.lblH.AutoSize = true;
            this.lblH.Location = new System.Drawing.Point(19, 27);
            this.lblH.Name = "lblH";
            this.lblH.Size = new System.Drawing.Size(61, 13);
            this.lblH.TabIndex = 2;
            this.lblH.Text = "Altezza [m]:";
            // 
            // txtH
            // 
            this.txtH.Location = new System.Drawing.Point(109, 24);
            this.txtH.Name = "txtH";
            this.txtH.Size = new System.Drawing.Size(100, 20);
            this.txtH.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 298);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(303, 31);
            this.panel1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Inserisci";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(134, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSezIdrEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 329);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSezIdrEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Editor Sezioni idriche";
            this.Load += new System.EventHandler(this.frmSezIdrEditor_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lblW;
        private System.Windows.Forms.TextBox txtW;
        private System.Windows.Forms.Label lblH;
        private System.Windows.Forms.TextBox txtH;
        private System.Windows.Forms.Label lblPend;
        private System.Windows.Forms.TextBox txtPend;
    }
}
