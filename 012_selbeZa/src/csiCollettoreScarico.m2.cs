// The sewer collector's defaults the new-network wizard sets: the values Wp and tr the network calculation reads
// of each collector.
namespace selbeZa
{
    public partial class csiCollettoreScarico
    {
        public double Wp { get { return getVarD("Wp"); } set { setVar("Wp", value); } }

        public double tr { get { return getVarD("tr"); } set { setVar("tr", value); } }
    }
}
