// The territory's extent along X and Y.
namespace selbeZa
{
    public partial class csiTerritorio
    {
        public double Lunghezza { get { return getVarD("Xmax") - getVarD("Xmin"); } }
        public double Larghezza { get { return getVarD("Ymax") - getVarD("Ymin"); } }
    }
}
