using System;
using System.Windows.Forms;

namespace lorveTro
{
    public partial class frmEntityProperties : Form
    {
        /// <summary>
        /// Oggeto di cui visualizzare le proprietà
        /// </summary>
        public object SelectedObject;  

        /// <summary>
        /// SelectedObject must be assigned before the form is shown, because Load copies it into
        /// the grid only once.
        /// </summary>
        public frmEntityProperties()
        {
            InitializeComponent();
        }

        private void frmEntityProperties_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Assegna a vdPropertyGrid la variabile da mostrare
        /// </summary>
        private void frmEntityProperties_Load(object sender, EventArgs e)
        {
            this.vdPropertyGrid.SelectedObject = SelectedObject;
        }
    }
}
