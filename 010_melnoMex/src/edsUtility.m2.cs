// Small dialogs the melnoMex forms share: an input box for one line of text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melnoMex
{
    public static partial class edsUtility
    {
        /// <summary>Asks for one line of text; value gets the text typed (also on Cancel).</summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            label.AutoSize = true;
            label.SetBounds(9, 20, 372, 13);
            textBox.Text = value;
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.Text = "Annulla";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(309, 72, 75, 23);

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult result = form.ShowDialog();
            value = textBox.Text;
            return result;
        }
    }
}
