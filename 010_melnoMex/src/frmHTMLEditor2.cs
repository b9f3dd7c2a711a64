using selbeZa;
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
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
		TextBox pageText;

		public frmHTMLEditor2()
		{
			this.Text = "Aiuto";
			this.Size = new System.Drawing.Size(800, 600);
			this.FormClosing += new FormClosingEventHandler(hideOnClose);
		}

		/// <summary>
		/// Loads htmlResource into the page; the browser control is made on first use. A browser with no rendering
		/// engine (Mono's) has no document: a page file is then shown as its text, until a page is rendered.
		/// </summary>
		public void Html()
		{
			if (browser == null)
			{
				browser = new WebBrowser();
				browser.Dock = DockStyle.Fill;
				browser.DocumentCompleted += delegate { pageText.Visible = false; };
				this.Controls.Add(browser);
				pageText = new TextBox();
				pageText.Multiline = true;
				pageText.ReadOnly = true;
				pageText.ScrollBars = ScrollBars.Both;
				pageText.Dock = DockStyle.Fill;
				this.Controls.Add(pageText);
				pageText.BringToFront();
			}
			if (string.IsNullOrEmpty(htmlResource)) return;
			browser.Navigate(htmlResource);
			bool bText = browser.Document == null && Path.GetExtension(htmlResource).StartsWith(".htm") && File.Exists(htmlResource);
			pageText.Text = bText ? getText(File.ReadAllText(htmlResource)) : "";
			pageText.Visible = bText;
		}

		/// <summary>The text of an html page: its blocks on lines of their own, tags dropped, entities decoded.</summary>
		static string getText(string html)
		{
			string text = Regex.Replace(html, @"<(head|script|style)\b.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"\s+", " ");
			text = Regex.Replace(text, @"<(br|/?(p|div|h\d|tr|li|table|ul|ol))\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"</t[dh]>", "\t", RegexOptions.IgnoreCase);
			text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
			return Regex.Replace(text, @" *(\r\n *)+", "\r\n").Trim();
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
