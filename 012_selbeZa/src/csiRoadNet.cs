// The road network model: its network, roads and alignment elements, and the alignment check.
using System.Collections.Generic;

namespace selbeZa
{
    public class csiRoadNet : csiComponent
    {
        public csiRoadNet(string path) : base(path, "") { }

        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiReteStradale(this));
            registerObject(new csiStrada(this));
            registerObject(new csiElementoTracciato(this));
            registerObject(new csiProfilo(this));
            createDataSet();
        }

        // analisi dei tracciati di tutte le strade rispetto ai limiti della rete
        public List<csiObjectMsgLink> AnalisiTracciati(int mode)
        {
            csiReteStradale rete = (csiReteStradale)getObject(3183, 1);
            return rete.check();
        }
    }
}
