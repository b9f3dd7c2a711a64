/*
 * Asks which kind of activation to perform and returns it in select as "std", "free", "sub",
 * "demo" or "remove"; each button sets its code and closes the form. Closing the window any other
 * way leaves select empty.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public partial class frmSelectActivation : Form
    {
        public string select = "";
        public frmSelectActivation()
        {
            InitializeComponent();
        }

        private void btnStandardActivation_Click(object sender, EventArgs e)
        {
            select = "std";
            Close();
        }

        private void btnFreeActivation_Click(object sender, EventArgs e)
        {
            select = "free";
            Close();
        }

        private void btnSubActivation_Click(object sender, EventArgs e)
        {
            select = "sub";
            Close();
        }

        private void btnRemoveActivation_Click(object sender, EventArgs e)
        {
            select = "remove";
            Close();
        }

        private void frmSelectActivation_Load(object sender, EventArgs e)
        {
            // Demo appears only when isEI holds, Free and Subscription only when isSS holds;
            // Standard and Remove are always shown.
            btnActivationDemo.Visible = csiTaskManager.isEI();
            btnFreeActivation.Visible = csiTaskManager.isSS();
            btnSubActivation.Visible = csiTaskManager.isSS();
        }

        private void btnActivationDemo_Click(object sender, EventArgs e)
        {
            select = "demo";
            Close();
        }
    }
}
