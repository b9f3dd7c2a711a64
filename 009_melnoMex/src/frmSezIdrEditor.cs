/*
 * Lets the user pick the shape of a hydraulic section for sezIdrObj and enter its height, width
 * and bank slope. On load, empty boxes become "0", the list item whose text matches the object's
 * current shape is selected, and up to three stored parameters fill the boxes in H, W, slope
 * order. Selecting a shape hides width for the shapes named in the semicolon list given to
 * existsString, and shows slope only for "Trapezia". Inserisci parses all three boxes and writes
 * the shape with [H, W, P].
 */
using System;
using System.Windows.Forms;

using selbeZa;

namespace melnoMex
{
    public partial class frmSezIdrEditor : Form
    {
        public ICsiSezIdr sezIdrObj;

        public frmSezIdrEditor()
        {
            InitializeComponent();
        }

        private void frmSezIdrEditor_Load(object sender, EventArgs e)
        {
            if (txtH.Text == "")
                txtH.Text = "0";
            if (txtW.Text == "")
                txtW.Text = "0";
            if (txtPend.Text == "")
                txtPend.Text = "0";

            if (object.Equals(sezIdrObj, null) == false)
            {
                string iForma = sezIdrObj.getSezIdrForma();

                // Shapes are matched by exact item text; an unknown shape leaves nothing selected
                // and the stored parameters unloaded.
                ListViewItem itm = find(iForma);
                if (itm != null)
                {
                    // Selecting raises listView1_SelectedIndexChanged, which sets field visibility
                    // for this shape.
                    itm.Selected = true;

                    double[] pSezIdr = sezIdrObj.getSezIdrParameters();

                    if (object.Equals(pSezIdr, null) == false && pSezIdr.Length > 0)
                    {
                        txtH.Text = Convert.ToString(pSezIdr[0]);
                        if (pSezIdr.Length > 1) txtW.Text = Convert.ToString(pSezIdr[1]);
                        if (pSezIdr.Length > 2) txtPend.Text = Convert.ToString(pSezIdr[2]);
                    }
                }
            }
        }

        ListViewItem find(string text)
        {
            foreach (ListViewItem itm in listView1.Items)
                if (itm.Text == text) return itm;

            return null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (object.Equals(sezIdrObj, null) == false)
            {
                if (listView1.SelectedItems.Count > 0)
                {
                    string iForma = listView1.SelectedItems[0].Text;

                    double H, W, P;
                    // All three boxes are parsed even when hidden, so hidden fields still need a
                    // number.
                    if (!double.TryParse(txtH.Text, out H) || !double.TryParse(txtW.Text, out W) || !double.TryParse(txtPend.Text, out P))
                    {
                        MessageBox.Show("Valore non valido");
                        // Clearing DialogResult keeps the dialog open despite the OK button's own
                        // result.
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    sezIdrObj.setSezIdr(iForma, new double[] { H, W, P });
                }
            }

            // Also reached with no selected item or a null sezIdrObj, closing without writing
            // anything.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                string iForma = listView1.SelectedItems[0].Text;

                txtW.Visible = lblW.Visible = !ExtStrings.existsString(iForma, "Circolare;Ovoidale;Svizzera");
                txtPend.Visible = lblPend.Visible = (iForma == "Trapezia");
            }
        }
    }
}
