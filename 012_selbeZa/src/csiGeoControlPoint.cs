// The model's extent as four corners, from its main object's outline (for map exports).
using System.Linq;

namespace selbeZa
{
    public static class csiGeoControlPoint
    {
        /// <summary>
        /// Corners (xmin,ymin) (xmax,ymin) (xmax,ymax) (xmin,ymax) of the main object: in model
        /// coordinates, or with bGIS in map coordinates (x = Lng, y = Lat). Null without an outline.
        /// </summary>
        public static point3D[] getBounds(csiComponent component, bool bGIS)
        {
            csiObject main = component.getMainObject();
            if (main == null) return null;
            double[] b;
            if (bGIS)
            {
                point3D[] c = main.loadCoords(csiDrawMode.LatLng);
                if (c == null || c.Length == 0) return null;
                b = new double[] { c.Min(p => p.x), c.Min(p => p.y), c.Max(p => p.x), c.Max(p => p.y) };
            }
            else b = main.getBounds(null);
            if (b == null) return null;
            return new point3D[] { new point3D(b[0], b[1]), new point3D(b[2], b[1]), new point3D(b[2], b[3]), new point3D(b[0], b[3]) };
        }
    }
}
