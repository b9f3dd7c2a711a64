// csiAcqNet: the water-supply network written as an EPANET .INP file beside the model (menu ExportEpanet).
using System.IO;

namespace selbeZa
{
    public partial class csiAcqNet
    {
        /// <summary>Writes the network as EPANET input, model.INP, as the network's own Esporta command does.</summary>
        public void ExportToEpanet()
        {
            csiRPRete rete = getRete();
            if (rete == null)
            {
                csiActionCommand.ShowMessage(this, this, "Nessuna rete da esportare");
                return;
            }
            string filename = Path.ChangeExtension(getActiveFileName(0), ".INP");
            if (!rete.exportINP(filename)) csiActionCommand.ShowMessage(this, this, "Impossibile salvare: " + filename);
            else csiActionCommand.ShowMessage(this, this, filename + " salvato con successo");
        }
    }
}
