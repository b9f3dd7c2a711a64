// Choice of the background drawing (template) of a CAD view: the file, and whether it is copied into the view's own
// drawing (local) or shared.
using System;
using System.Windows.Forms;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// The caller sets csiObj and mode before showing the dialog; the form never reads them, so
    /// they only carry the caller's choice along with the result.
    /// </summary>
    public class frmBackground : Form
    {
        public csiObject csiObj;
        public csiDrawMode mode;
        /// <summary>
        /// filenameTemplate and bLocal are filled only when the form closes, so they are meant to
        /// be read after ShowDialog returns.
        /// </summary>
        public string filenameTemplate = "";
        public bool bLocal;

        private TextBox txtFile = new TextBox { Dock = DockStyle.Top };
        private CheckBox chkLocal = new CheckBox { Dock = DockStyle.Top, Text = "Copia locale" };

        public frmBackground()
        {
            Text = "Sfondo";
            Width = 420; Height = 160;
            Button browse = new Button { Text = "Sfoglia...", Dock = DockStyle.Top };
            browse.Click += (s, e) =>
            {
                OpenFileDialog d = new OpenFileDialog { Filter = "Disegni|*.dwg;*.dxf;*.vdml|Tutti|*.*" };
                // Cancelling the file dialog leaves the typed path as it was.
                if (d.ShowDialog() == DialogResult.OK) txtFile.Text = d.FileName;
            };
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Annulla", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(chkLocal); Controls.Add(browse); Controls.Add(txtFile); Controls.Add(cancel); Controls.Add(ok);
            AcceptButton = ok; CancelButton = cancel;
            // Runs on every close, Cancel included, so callers such as setBackground check for OK
            // before using the values.
            FormClosing += (s, e) => { filenameTemplate = txtFile.Text; bLocal = chkLocal.Checked; };
        }
    }
}
