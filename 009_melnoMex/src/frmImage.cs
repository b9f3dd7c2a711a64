/*
 * Shows one image file in a resizable tool window, sized to the image, and lets a double click on
 * the image or the form switch between stretched and normal display. Closing by the user only
 * hides the window, so the same instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melnoMex
{
	public class frmImage : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox1;
		public string urlResource;

		public frmImage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Does nothing when `urlResource` is not an existing file; otherwise it loads the file,
		/// puts its name in the title and fits the client area to the image size.
		/// </summary>
		public void showImage()
		{
			if(System.IO.File.Exists(this.urlResource))
			{
				this.pictureBox1.Load(this.urlResource);
				this.Text = System.IO.Path.GetFileName(this.urlResource);
				this.ClientSize = this.pictureBox1.Image.Size;
				this.Refresh();
			}
		}

		private void pictureBox1_DoubleClick(object sender, EventArgs e)
		{
			if(this.pictureBox1.SizeMode == PictureBoxSizeMode.StretchImage)
			{
				this.pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
			}
			else
			{
				this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			}
		}

		private void frmImage_DoubleClick(object sender, EventArgs e)
		{
			if(this.pictureBox1.SizeMode == PictureBoxSizeMode.StretchImage)
			{
				this.pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
			}
			else
			{
				this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			}
		}

		private void frmImage_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a close by the user is cancelled and turned into a hide; other close reasons
			// close the form.
			if(e.CloseReason == CloseReason.UserClosing)
			{
				this.Hide();
				e.Cancel = true;
			}
		}
		
		#region InizializeComponent
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(316, 290);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
			// 
			// frmImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(316, 290);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "frmImage";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Immagine";
			this.DoubleClick += new System.EventHandler(this.frmImage_DoubleClick);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImage_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
