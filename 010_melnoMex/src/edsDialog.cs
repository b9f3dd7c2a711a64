/*
 * Layout helpers the small dialogs call in their constructors: dialogStyle sizes and fixes the
 * window, addTable and addField build a two-column label and text grid, and addOkCancel adds the
 * bottom button row that sets the form's DialogResult.
 */
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// Builds the OK/Cancel row shared by the small dialogs opened by edsCommandManager.
	/// </summary>
	internal static class edsDialog
	{
		public static void addOkCancel(Form form)
		{
			FlowLayoutPanel p = new FlowLayoutPanel();
			p.Dock = DockStyle.Bottom;
			// Right-to-left flow puts Cancel, added first, at the right edge and OK just left of
			// it.
			p.FlowDirection = FlowDirection.RightToLeft;
			p.Height = 34;
			Button cancel = new Button();
			cancel.Text = "Annulla";
			cancel.DialogResult = DialogResult.Cancel;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			p.Controls.Add(cancel);
			p.Controls.Add(ok);
			// Callers add this after their filling control; docking lays out the later-added panel
			// first, so the bottom row keeps its 34 pixels and the fill takes the rest.
			form.Controls.Add(p);
			form.AcceptButton = ok;
			form.CancelButton = cancel;
		}

		/// <summary>A label and a text box in a row of a table laid out by the caller.</summary>
		public static TextBox addField(TableLayoutPanel t, string label)
		{
			Label l = new Label();
			l.Text = label;
			l.AutoSize = true;
			l.Anchor = AnchorStyles.Left;
			TextBox tb = new TextBox();
			tb.Dock = DockStyle.Fill;
			t.Controls.Add(l);
			t.Controls.Add(tb);
			return tb;
		}

		public static TableLayoutPanel addTable(Form form)
		{
			TableLayoutPanel t = new TableLayoutPanel();
			t.Dock = DockStyle.Fill;
			t.ColumnCount = 2;
			t.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			t.Padding = new Padding(8);
			form.Controls.Add(t);
			return t;
		}

		public static void dialogStyle(Form form, int width, int height)
		{
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.StartPosition = FormStartPosition.CenterParent;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.ShowInTaskbar = false;
			form.ClientSize = new System.Drawing.Size(width, height);
		}
	}
}
