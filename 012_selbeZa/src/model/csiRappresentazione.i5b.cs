// Area outlines: whether a point falls inside; polylines: progressive of a vertex, length and midpoint direction (issue 5, round 2).
namespace selbeZa
{
    public static partial class csiRappresentazioneArea
    {
        public static bool containsPoint(point3D[] c, point2D p)
        {
            return geometry.isPointInArea(c, p.x, p.y);
        }
    }

    public static partial class csiRappresentazioneMultiLinea
    {
        /// <summary>Progressive of the 1-based vertex v along the object's polyline.</summary>
        public static double getProg(csiObject obj, int v, bool b3D)
        {
            return obj.getProg(v, b3D);
        }

        /// <summary>
        /// {plan length, x, y of the point at half length, direction there in degrees}; null with fewer than 2 vertices.
        /// </summary>
        public static double[] calcGeometry(point3D[] c)
        {
            if (c == null || c.Length < 2) return null;
            double L = geometry.calcLenPolilinea(c), half = L / 2;
            for (int i = 2; i <= c.Length; i++)
            {
                point3D a = c[i - 2], b = c[i - 1];
                double l = geometry.getDist(a, b, false), p0 = geometry.getProg(c, i - 1, false);
                if (p0 + l >= half || i == c.Length)
                {
                    double t = l == 0 ? 0 : (half - p0) / l;
                    return new double[] { L, a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), geometry.calcAngle(a.x, a.y, b.x, b.y) * 180 / System.Math.PI };
                }
            }
            return null;
        }
    }
}
