// Insertion of another object's view into the drawing: the object (its link "type.ID"), its draw and view modes,
// the insertion point (or picked in the drawing), the scales and the rotation.
using System;
using System.Windows.Forms;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// The results are public fields filled only on an OK close; after Cancel they keep their
    /// defaults, which are scale 1 and zero or null for the rest.
    /// </summary>
    public class frmInsertView : Form
    {
        /// <summary>
        /// component must be set before OK, because closing resolves the link through it.
        /// </summary>
        public csiComponent component;
        public csiObject csiObj;
        public bool bInsertion;
        public double X, Y, scalaX = 1, scalaY = 1, rotation;
        public int drawmode, viewmode;

        private TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
        private TextBox txtLink, txtDraw, txtView, txtX, txtY, txtSX, txtSY, txtRot;
        /// <summary>
        /// The checkbox is added after the eight label and box pairs, so it lands in the first
        /// column of the row below them.
        /// </summary>
        private CheckBox chkPick = new CheckBox { Text = "Seleziona il punto nel disegno" };

        public frmInsertView()
        {
            Text = "Inserisci vista";
            Width = 360; Height = 360;
            txtLink = field("Oggetto (tipo.ID)", "");
            txtDraw = field("Modo di disegno", "0");
            txtView = field("Modo di vista", "0");
            txtX = field("X", "0");
            txtY = field("Y", "0");
            txtSX = field("Scala X", "1");
            txtSY = field("Scala Y", "1");
            txtRot = field("Rotazione", "0");
            table.Controls.Add(chkPick);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Annulla", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(table); Controls.Add(cancel); Controls.Add(ok);
            AcceptButton = ok; CancelButton = cancel;
            FormClosing += (s, e) =>
            {
                // Cancel or the close box returns here and leaves every field untouched.
                if (DialogResult != DialogResult.OK) return;
                csiObj = csiObjectLink.getCsiObject(component, txtLink.Text);
                // The int cast truncates toward zero, so 2.7 becomes 2 and -1.5 becomes -1.
                drawmode = (int)ExtConvert.ToDouble(txtDraw.Text);
                viewmode = (int)ExtConvert.ToDouble(txtView.Text);
                X = ExtConvert.ToDouble(txtX.Text);
                Y = ExtConvert.ToDouble(txtY.Text);
                scalaX = ExtConvert.ToDouble(txtSX.Text);
                scalaY = ExtConvert.ToDouble(txtSY.Text);
                rotation = ExtConvert.ToDouble(txtRot.Text);
                // X and Y are still parsed when picking is chosen, so they hold the typed values
                // as well.
                bInsertion = chkPick.Checked;
            };
        }

        /// <summary>
        /// Adds the label and then the box, which fills one two-column row, and returns the box so
        /// the closing handler can read it.
        /// </summary>
        private TextBox field(string label, string value)
        {
            TextBox t = new TextBox { Text = value, Width = 150 };
            table.Controls.Add(new Label { Text = label, AutoSize = true });
            table.Controls.Add(t);
            return t;
        }
    }
}
