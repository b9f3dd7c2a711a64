// csiFgnNet: the sewer network copied into a new runoff-network model (menu ExportDefNet), as the runoff
// networks are exported to sewers and channels (csiRetiDeflusso.ExportToFgn / ExportToCan).
using System.IO;

namespace selbeZa
{
    public partial class csiFgnNet
    {
        /// <summary>
        /// Makes a "ReteDeflusso" model beside this one (same name, that domain's extension) where each
        /// collector becomes a channel with its name and coordinates. An existing file is overwritten only
        /// after the user confirms; without the domain nothing happens.
        /// </summary>
        public void ExportToDefNet()
        {
            csiDomainInfo domain = csiTaskManager.findDomain("ReteDeflusso");
            if (domain == null) return;
            string filename = Path.ChangeExtension(getActiveFileName(0), domain.extension);
            if (File.Exists(filename))
                if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
            csiComponent cmp = csiTaskManager.CreateNewComponent(domain, filename, false);
            if (cmp != null) makeDefNetRete(cmp);
        }

        public void makeDefNetRete(csiComponent cmp)
        {
            foreach (csiObject item in getObjects(115))
                csiCanale.add(cmp, item.getVarS("Nome"), item.loadCoords(0));
        }
    }
}
