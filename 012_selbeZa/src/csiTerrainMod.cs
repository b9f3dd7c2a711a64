// The territory model ("terrain", module TerrainMod = 101): the territory (csiTerritorio) with its zones and the
// topographic points its ground elevation is taken from.
namespace selbeZa
{
    public class csiTerrainMod : csiComponent
    {
        public csiTerrainMod(string path) : base(path, "")
        {
        }

        /// <summary>
        /// The order matters. The base types are registered first, then the three territory types.
        /// Each non-null subcomponent is bound with setComponent(this) before it registers its own
        /// objects. createDataSet runs last, after every type is registered.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiTerritorio(this));
            registerObject(new csiZonaTerritorio(this));
            registerObject(new csiPuntoTopografico(this));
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

        public override int getCodeApp() { return 101; }
        public override string getDriverName() { return "TerrainMod"; }
        /// <summary>
        /// The main object is the territory object at index 1.
        /// </summary>
        public override csiObject getMainObject() { return getObject(csiConstants.CSI_TERRITORIO, 1); }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            // checkSingleObj runs on the territory type after the base load. setModified(false)
            // then clears the modified flag, so loading does not leave the model marked as
            // changed.
            checkSingleObj(csiConstants.CSI_TERRITORIO);
            setModified(false);
        }
    }
}
