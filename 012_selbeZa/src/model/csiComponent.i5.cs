// The type id of an object class by its object name (for the expression resolver); the territory object.
namespace selbeZa
{
    public partial class csiComponent
    {
        public int getCsiTypeByObjectName(string name)
        {
            foreach (var r in registered)
                if (r.Value.objectName().Equals(name) || r.Value.GetType().Name.Equals(name)) return r.Key;
            return 0;
        }

        public csiObject getTerritorio() { return getObject(csiConstants.CSI_TERRITORIO, 1); }
    }
}
