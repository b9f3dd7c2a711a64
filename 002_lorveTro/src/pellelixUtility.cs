/*
 * Asks the user before an object is deleted and shows a minimal modal text input dialog. canRemove
 * runs the object's own check and then the component's check; each can block the deletion or ask
 * for confirmation. InputBox builds a form in code, returns the button pressed and writes the
 * edited text back through the ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selbeZa;
using System.Windows.Forms;
using System.Drawing;

namespace lorveTro
{
    public static class edsUtility
    {
        /// <summary>
        /// Tests whether the cancellation of an object will not cause consistency problems in the database
        /// </summary>
        /// <param name="delObj">The object to be tested</param>
        /// <returns>True if possible</returns>
        public static bool canRemove(csiComponent component, csiObject delObj)
        {
            // A null object can never be removed.
            if (object.Equals(delObj, null)) return false;
            csiCheck check = delObj.canRemove();
            // Each check blocks with a message when bResult and bQuery are both false; with bQuery
            // true the status is asked as a Yes/No question, and No stops the deletion. Both
            // checks must pass, in this order, before true is returned.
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

        //------------------------------
        // InputBox Function
        //------------------------------
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The width grows with the label text but never drops below 300 pixels.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // The text is written back whichever button closed the dialog, so callers must check
            // the returned result before using value.
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }
    }
}
