// csiAcqNet: the water-supply network written as an EPANET .INP file beside the model (menu ExportEpanet), and
// copied into a new plain pressure-network model (menu ExportPressNet).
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

        /// <summary>The types of a pressure network: network, nodes, pipes, patterns, curves, controls, quality.</summary>
        static readonly int[] tipiRetePressione = { 5075, 1101, 1104, 1111, 1112, 1113, 1110 };

        /// <summary>
        /// Makes a "Reti in pressione" model beside this one (same name, that domain's extension) holding a
        /// copy of the network's objects. An existing file is overwritten only after the user confirms;
        /// without the domain nothing happens.
        /// </summary>
        public void ExportToPressNet()
        {
            csiDomainInfo domain = csiTaskManager.findDomain("Reti in pressione");
            if (domain == null) return;
            string filename = Path.ChangeExtension(getActiveFileName(0), domain.extension);
            if (File.Exists(filename))
                if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
            csiComponent cmp = csiTaskManager.CreateNewComponent(domain, filename, false);
            if (cmp != null) copyReteTo(cmp);
        }

        /// <summary>Copies the objects of the pressure-network types into cmp; its single network object takes the values of this one's.</summary>
        public void copyReteTo(csiComponent cmp)
        {
            foreach (int ot in tipiRetePressione)
                foreach (csiObject o in getObjects(ot))
                {
                    csiObject n = ot == 5075 && cmp.getDataCount(ot) > 0 ? cmp.getObject(ot, 1) : cmp.getObject(ot, 0);
                    if (n == null) continue;
                    n.createDataRow();
                    n.copyFrom(o);
                    if (n.ID == 0) cmp.addNewObject(n);
                }
        }
    }
}
