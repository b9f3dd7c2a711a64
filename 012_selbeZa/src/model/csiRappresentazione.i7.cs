// Area outlines: a default rectangle, area and centroid, choosing the first vertex (issue 7).
using System;

namespace selbeZa
{
    public static partial class csiRappresentazioneArea
    {
        /// <summary>
        /// Gives the object a b x h rectangular outline from the origin.
        /// </summary>
        public static void createRectangle(csiObject obj, double b, double h)
        {
            obj.saveCoords(0, new point3D[] { new point3D(0, 0, 0), new point3D(b, 0, 0), new point3D(b, h, 0), new point3D(0, h, 0) });
        }

        /// <summary>
        /// {area, xg, yg} of the closed outline (centroid of the polygon); null with fewer than 3 vertices or no area.
        /// </summary>
        public static double[] calcGeometry(point3D[] c)
        {
            if (c == null || c.Length < 3) return null;
            double a = 0, sx = 0, sy = 0;
            for (int i = 0; i < c.Length; i++)
            {
                point3D p = c[i], q = c[(i + 1) % c.Length];
                double f = p.x * q.y - q.x * p.y;
                a += f;
                sx += (p.x + q.x) * f;
                sy += (p.y + q.y) * f;
            }
            if (a == 0) return null;
            return new double[] { Math.Abs(a) / 2, sx / (3 * a), sy / (3 * a) };
        }

        /// <summary>Area of the closed outline; below tol it counts as 0.</summary>
        public static double getSuperficie(point3D[] c, double tol)
        {
            double[] g = calcGeometry(c);
            return g == null || g[0] < tol ? 0 : g[0];
        }

        /// <summary>
        /// Rotates the outline so that vertex index (0-based) becomes the first.
        /// </summary>
        public static void setFirstPointVertex(csiObject obj, csiDrawMode mode, int index)
        {
            point3D[] c = obj.loadCoords(mode.drawmode);
            if (c == null || index <= 0 || index >= c.Length) return;
            point3D[] r = new point3D[c.Length];
            for (int i = 0; i < c.Length; i++) r[i] = c[(i + index) % c.Length];
            obj.saveCoords(mode.drawmode, r);
        }
    }
}
