/*
 * A resizable image viewer: a caller sets urlResource and calls showImage to load the file, title
 * the window with its file name and size the client area to the image. Clicking the picture
 * toggles between stretched and normal display. When the user closes the window it only hides, so
 * the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace melnoMex
{
    public class frmViewMedia : Form
    {
        public string urlResource = "";

        private IContainer components;
        private PictureBox pictureBox1;

        public frmViewMedia()
        {
            InitializeComponent();
        }

        public void showImage()
        {
            // A missing file leaves the form unchanged, including any image already shown.
            if (File.Exists(urlResource))
            {
                pictureBox1.Load(urlResource);
                this.Text = Path.GetFileName(urlResource);

                ClientSize = pictureBox1.Image.Size;
                this.Refresh();
            }
        }

        private void frmViewMedia_Load(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.SizeMode == PictureBoxSizeMode.StretchImage)
            {
                pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
            }
            else
            {
                pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            }

        }

        private void frmViewMedia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes are turned into a hide; closes for other reasons, such as
            // application exit, proceed normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(313, 294);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 294);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.Name = "frmViewMedia";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Visualizzatore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmViewMedia_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
