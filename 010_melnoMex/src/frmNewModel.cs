/*
 * Lets the user pick a model type from the domains known to the application and hands the choice
 * back through modelName. The static app and DomainsInfo must be set before the form loads; if
 * either is null the list stays empty. Creating a domain that is neither enabled nor offered for
 * test clears modelName and offers to buy it, yet the Create button's OK result still closes the
 * form, so callers must check modelName rather than the dialog result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public partial class frmNewModel : Form
    {
        public static csiApp app;
        public static List<csiDomainInfo> DomainsInfo;

        public string modelName = "";
        public frmNewModel()
        {
            InitializeComponent();
        }

        private void frmNewModel_Load(object sender, EventArgs e)
        {
            LoadModel();
            // The subscription link shows only when isSS holds and the application's config is 0.
            linkLabel1.Visible = csiTaskManager.isSS() && csiTaskManager.app.config==0;
        }

        private void LoadModel()
        {
            // Clear also removes the columns; the designer's groups stay, so items can still be
            // placed in them.
            listModels.Clear();

            if (DomainsInfo != null && app!=null)
            {
                for (int i =1; i <= DomainsInfo.Count; i++)
                {
                    csiDomainInfo ext = DomainsInfo[i - 1];

                    /* mappe ora sono in una task esterna unica */
                    if (ext.extension.Contains("mapps")) continue;

                    bool ok = app.getDomainEnabled(ext.extension);
                    if (!ok)
                        if (app.isTest()) /* eventualmente verifico se compreso nella test */
                        {
                          if (app.getDomainTest(ext.extension)) ok = true;
                        }
                    ok = !app.getDomainTest(ext.extension);
                    ListViewGroup grp = listModels.Groups[app.getGroup(ext.extension)];
                    // The image key is the extension plus ".ico", which must match one of the key
                    // names set on imgList.
                    ListViewItem item = new ListViewItem(ext.name, ext.extension + ".ico", grp);
                    // Tag holds the display name, which btnCreate_Click uses to look the domain up
                    // again.
                    item.Tag = ext.name;
                    listModels.Items.Add(item);
                }
            }
            btnCreate.Enabled = listModels.SelectedItems.Count > 0;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            modelName = "";
            Close();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (listModels.SelectedItems.Count > 0)
            {
                string ext = (string)listModels.SelectedItems[0].Tag;
                modelName = ext;
                csiDomainInfo domain = csiTaskManager.findDomain(modelName);
                if (domain!=null)
                {
                    // A domain passes if it is enabled or available for test; when findDomain
                    // returns null the name is kept without this check.
                    if (!app.getDomainEnabled(domain.extension) && !app.getDomainTest(domain.extension))
                    {
                        modelName = "";
                        string str = string.Format("il modulo {0} non è disponibile nella tua configurazione. Vuoi acquistarlo?", ext);
                        DialogResult dr = MessageBox.Show(str, "Informazione", MessageBoxButtons.YesNo);
                        if (dr == DialogResult.Yes)
                        {
                            Process.Start(app.getProductUrl(domain.extension));
                        }
                    }
                }
            }
        }

        private void listModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnCreate.Enabled = listModels.SelectedItems.Count > 0;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the subscription page in the default browser.
            Process.Start("https://www.shop.example/ps2/home/51-abbonamento-annuale.html");
        }
    }
}
