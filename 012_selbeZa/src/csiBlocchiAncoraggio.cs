// The thrust-block model ("blanc", module BlocchiAncoraggio = 106): the checks of the thrust blocks
// (csiVerificaBloccoAncoraggio) under the project, the GEO load combination and the material options they read.
namespace selbeZa
{
    public class csiBlocchiAncoraggio : csiComponent
    {
        public csiBlocchiAncoraggio(string path) : base(path, "")
        {
        }

        /// <summary>
        /// The four object types of this model are registered before the sub-components, and
        /// createDataSet runs last, after all registrations.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiProgettoBlocchiAncoraggio(this));
            registerObject(new csiVerificaBloccoAncoraggio(this));
            registerObject(new csiCombinazioneCaricoGEO(this));
            registerObject(new csiOpzioniMateriali(this));
            foreach (ISubComponent c in subComponents)
            {
                // Each non-null sub-component gets this component through setComponent before it
                // registers its own objects; null entries are skipped.
                if (c != null)
                {
                    c.setComponent(this);
                    c.registerObjects();
                }
            }
            createDataSet();
        }

        public override int getCodeApp() { return 106; }
        public override string getDriverName() { return "BlocchiAncoraggio"; }
        public override csiObject getMainObject() { return getObject(5061, 1); }

        /// <summary>
        /// All three single-object checks run after base.onLoad, and setModified(false) comes last,
        /// so the model reads as unmodified right after loading whatever the checks did.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(5061);
            checkSingleObj(140);
            checkSingleObj(3147);
            setModified(false);
        }
    }
}
