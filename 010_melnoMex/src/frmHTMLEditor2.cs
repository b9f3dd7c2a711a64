using selbeZa;
using System;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// The shared window that shows a help or html page (a file path or an url) given in
	/// htmlResource. A user close of the modeless window only hides it, so edsCommandManager can
	/// show it again.
	/// </summary>
	public class frmHTMLEditor2 : Form
	{
		public csiComponent component;
		public string htmlResource = "";
		WebBrowser browser;

		public frmHTMLEditor2()
		{
			this.Text = "Aiuto";
			this.Size = new System.Drawing.Size(800, 600);
			this.FormClosing += new FormClosingEventHandler(hideOnClose);
		}

		/// <summary>Loads htmlResource into the page; the browser control is made on first use.</summary>
		public void Html()
		{
			if (browser == null)
			{
				browser = new WebBrowser();
				browser.Dock = DockStyle.Fill;
				this.Controls.Add(browser);
			}
			if (!string.IsNullOrEmpty(htmlResource))
				browser.Navigate(htmlResource);
		}

		internal void hideOnClose(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && !this.Modal)
			{
				this.Hide();
				e.Cancel = true;
			}
		}
	}

	/// <summary>The shared tutor window: shows the tutor page helpResource.</summary>
	public class frmTutor : frmHTMLEditor2
	{
		public string helpResource = "";

		public frmTutor()
		{
			this.Text = "Tutor";
			this.Size = new System.Drawing.Size(400, 300);
		}

		public void htmlHelp()
		{
			htmlResource = helpResource;
			Html();
		}
	}

	/// <summary>The shared help window.</summary>
	public class frmHelp : frmHTMLEditor2
	{
	}

	/// <summary>A web page window: shows url when it opens.</summary>
	public class frmWeb : Form
	{
		public string url = "";
		WebBrowser browser;

		public frmWeb()
		{
			this.Size = new System.Drawing.Size(800, 600);
			this.Load += new EventHandler(frmWeb_Load);
		}

		void frmWeb_Load(object sender, EventArgs e)
		{
			browser = new WebBrowser();
			browser.Dock = DockStyle.Fill;
			this.Controls.Add(browser);
			if (!string.IsNullOrEmpty(url)) browser.Navigate(url);
		}
	}
}
