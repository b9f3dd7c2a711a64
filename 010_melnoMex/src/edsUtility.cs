// melnoMex's own utilities (lorveTro, which has the same ones, uses melnoMex, so melnoMex cannot use lorveTro): the
// check made before an object is removed, and an input box for one line of text.
using System;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public static class edsUtility
    {
        /// <summary>
        /// Tests whether the cancellation of an object will not cause consistency problems in the database
        /// </summary>
        public static bool canRemove(csiComponent component, csiObject delObj)
        {
            // A null object can never be removed.
            if (object.Equals(delObj, null)) return false;
            // The object's own check runs first, then the component's. A refusal with no question
            // blocks removal, while a question lets the user decide, and answering No stops.
            csiCheck check = delObj.canRemove();
            if (!check.bResult && !check.bQuery)
            {
                MessageBox.Show("Impossibile eliminare l'elemento: " + check.status);
                return false;
            }
            else if (!check.bResult && check.bQuery)
            {
                if (MessageBox.Show(check.status, delObj.objectName(), MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
            }

            check = component.canRemove(delObj);
            if (!check.bResult && !check.bQuery)
            {
                MessageBox.Show("Impossibile eliminare l'elemento: " + check.status);
                return false;
            }
            else if (!check.bResult && check.bQuery)
            {
                if (MessageBox.Show(check.status, delObj.objectName(), MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
            }

            return true;
        }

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
            form.Dispose();
            return result;
        }
    }
}
