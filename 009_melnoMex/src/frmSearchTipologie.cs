/*
 * Lists the tipologia model files found under the component's eds path for browsing; component
 * must be set before the search button is used.
 */
using System;
using System.Windows.Forms;
using System.IO;
using selbeZa;

namespace melnoMex
{
    public partial class frmSearchTipologie : Form
    {
        /// <summary>
        /// Supplies edsPath, the root of the folder being searched.
        /// </summary>
        public csiComponent component;
        public frmSearchTipologie()
        {
            InitializeComponent();
        }
        

        /// <summary>
        /// Lists every .xml file under edsPath\models\tipologie, subfolders included, by name
        /// and folder. A missing folder gives an empty list.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            String folder = this.component.edsPath + "\\models\\tipologie";
            this.ArchiviesListView.Items.Clear();
            // Directory.Exists is checked first because Directory.GetFiles throws on a missing
            // folder.
            String[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml", System.IO.SearchOption.AllDirectories) : null;
            if (files != null)
            {
                foreach (String file in files)
                {
                    ArchiviesListView.Items.Add(new ListViewItem(new string[] { Path.GetFileNameWithoutExtension(file), Path.GetDirectoryName(file) }));
                }
            }

        }

        private void ArchiviesListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

    }
}
