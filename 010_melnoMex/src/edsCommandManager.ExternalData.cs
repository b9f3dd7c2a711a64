using selbeZa;
using System.Windows.Forms;

namespace melnoMex
{
    public partial class edsCommandManager
    {
        /// <summary>
        /// Loads external data into the objects of the list's type: the type's object (ac.csiObj, or
        /// the type's prototype) names the file filter and reads the file the user picks.
        /// </summary>
        public static void importData(csiActionCommand ac)
        {
            csiObject obj = ac.csiObj ?? ac.component.getObject(ac.ot_type);
            if (obj == null || !obj.canLoadExternalData(0))
            {
                csiActionCommand.ShowMessage(ac.component, ac.sender, "Importazione non disponibile per questo elemento");
                return;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Importa dati";
            dlg.Filter = obj.getFilterImportData(0);
            if (dlg.ShowDialog() != DialogResult.OK) return;
            if (!obj.loadExternalData(dlg.FileName))
                csiActionCommand.ShowMessage(ac.component, ac.sender, "Impossibile importare i dati da " + dlg.FileName);
            ac.component.UpdateViews(0);
        }

        /// <summary>
        /// Writes the objects of the list's type that pass its filter (ac.filter) to a file the user
        /// picks, in the format the type's object offers.
        /// </summary>
        public static void exportData(csiActionCommand ac)
        {
            csiObject obj = ac.csiObj ?? ac.component.getObject(ac.ot_type);
            if (obj == null || !obj.canSaveExternalData(0))
            {
                csiActionCommand.ShowMessage(ac.component, ac.sender, "Esportazione non disponibile per questo elemento");
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Esporta dati";
            dlg.Filter = obj.getFilterExportData(0);
            if (dlg.ShowDialog() != DialogResult.OK) return;
            if (!obj.saveExternalData(dlg.FileName, ac.filter))
                csiActionCommand.ShowMessage(ac.component, ac.sender, "Impossibile esportare i dati in " + dlg.FileName);
        }
    }
}
