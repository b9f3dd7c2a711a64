/*
 * Exports one sales invoice, chosen by its number, as an electronic-invoice XML file. On load it
 * finds the issuing party: it fetches the studio or company record, depending on the model
 * extension, then looks up the registry entry whose Nominativo matches that record's Intestatario.
 * It also fetches the invoice by Numero. Export runs only when both lookups succeeded. The file
 * goes under a fixed subfolder of the active file path.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using selbeZa;

namespace brineLix
{
    public partial class frmExportFattura : Form
    {
        public csiComponent component;
        public string numero = "";
        private csiAnagrafica _ana = null;
        private csiFatturaVendita _fatt = null;
        /// <summary>
        /// Base folder taken from getActiveFileName(3); _subpath is appended to it in
        /// btnExport_Click.
        /// </summary>
        private string _path = "";
        private string _subpath = "";
        /// <summary>
        /// Holds the message of the last failed export. It stays empty when export was skipped
        /// because a lookup failed.
        /// </summary>
        private string _errMsg = "";

        public frmExportFattura()
        {
            InitializeComponent();
        }

        private void frmExportFattura_Load(object sender, EventArgs e)
        {
            _path = component.getActiveFileName(3);
            _subpath = "\\FATOUT\\export\\";
            if (component.getModelExt().Contains("studio"))
            {
                csiStudioTecnico st = (csiStudioTecnico)component.getObject(3091, 1);
                if (st != null)
                    _ana = (csiAnagrafica)component.getObject(100, "Nominativo", st.Intestatario);
            }
            else if (component.getModelExt().Contains("impresa"))
            {
                csiImpresa imp = (csiImpresa)component.getObject(382, 1);
                if (imp != null)
                    _ana = (csiAnagrafica)component.getObject(100, "Nominativo", imp.Intestatario);
            }
            // Null when no invoice has this number; export is then refused.
            _fatt = (csiFatturaVendita)component.getObject(306, "Numero", numero);
            if (_ana != null)
            {
                lblIntestatario.Text = _ana.Nominativo;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (_ana != null && _fatt != null)
            {
                try
                {
                    // CreateDirectory builds any missing folders and does nothing if they already
                    // exist. For numero "12" the file is "fatt_12.xml".
                    System.IO.Directory.CreateDirectory(_path + _subpath);
                    string filenameOut = _path + _subpath + "fatt_" + numero + ".xml";
                    csiFatturaElettronica.Export(component, _fatt, _ana, filenameOut);
                    MessageBox.Show("Fattura esporta con successo in: " + filenameOut);
                    return;
                }
                catch (Exception er)
                {
                    _errMsg = er.Message;
                }
            }
            // Also shown when the owner or the invoice was not found. The button's DialogResult is
            // OK, so the dialog closes after this handler either way.
            MessageBox.Show("Impossibile esportare la fattura " + _errMsg);
        }
    }
}
