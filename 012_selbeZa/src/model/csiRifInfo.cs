// The reference frame an object is drawn in: origin, scales and rotation (radians).
namespace selbeZa
{
    public class csiRifInfo
    {
        public static csiRifInfo rif0 { get { return new csiRifInfo(0, 0, 0, 1, 0); } }

        public double x, y, z, sc, sc2, alfa;

        public csiRifInfo(double x, double y, double z, double sc, double alfa)
        {
            this.x = x; this.y = y; this.z = z;
            this.sc = sc; this.sc2 = sc;
            this.alfa = alfa;
        }
    }
}
