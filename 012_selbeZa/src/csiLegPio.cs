// The rain-law model ("legpio", module LegPio = 9): the rain stations with their annual maxima, statistics, probability
// laws and event readings, and the rain law (csiLeggePioggia) fitted on a station's maxima by its Calcola.
namespace selbeZa
{
    public class csiLegPio : csiComponent
    {
        public csiLegPio(string path) : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiLeggePioggia(this));
            registerObject(new csiStazionePioggia(this));
            registerObject(new csiMassimiAnnualiPioggia(this));
            registerObject(new csiStatisticaPioggia(this));
            registerObject(new csiProbabilitaPioggia(this));
            registerObject(new csiDatoEventoPioggia(this));
            foreach (ISubComponent c in subComponents)
            {
                if (c != null)
                {
                    c.setComponent(this);
                    c.registerObjects();
                }
            }
            createDataSet();
        }

        public override int getCodeApp() { return 9; }
        public override string getDriverName() { return "LegPio"; }
        public override csiObject getMainObject() { return getObject(3122, 1); }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(3122);
            setModified(false);
        }
    }
}
