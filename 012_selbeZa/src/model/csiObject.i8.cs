// csiObject: progressive along the object's own vertices, as ICsiPolyline asks.
namespace selbeZa
{
    public partial class csiObject
    {
        public double getProg(int v, bool b3D)
        {
            point3D[] c = loadCoords(0);
            double L = 0;
            for (int i = 2; c != null && i <= c.Length && i <= v; i++)
                L += geometry.getDist(c[i - 1], c[i - 2], b3D);
            return L;
        }
    }
}
