// Line and multiline representations: a segment's two points; point, direction and progressive along the polyline, its midpoint geometry.
using System;

namespace selbeZa
{
    public static partial class csiRappresentazioneMultiLinea
    {
        /// <summary>{ length, x and y at half length, slope in degrees of the side holding it }; null without points.</summary>
        public static double[] calcGeometry(point3D[] c)
        {
            if (c == null || c.Length == 0) return null;
            double[] x = new double[c.Length], y = new double[c.Length];
            for (int i = 0; i < c.Length; i++) { x[i] = c[i].x; y[i] = c[i].y; }
            return geometry.calcGeometriaPolilinea(x, y);
        }

        /// <summary>Progressive (plan) of the point's projection on the nearest side of the polyline drawn in that mode.</summary>
        public static double getProgByPoint(csiObject obj, csiDrawMode mode, double x, double y, bool bPianta)
        {
            return geometry.getProgByPoint(obj.loadCoords(mode == null ? 0 : mode.drawmode), x, y);
        }

        static int getLato(point3D[] p, double prog, bool b3D, out double t)
        {
            t = 0;
            if (p == null || p.Length < 2) return -1;
            double L = 0;
            for (int i = 1; i < p.Length; i++)
            {
                double len = geometry.getDist(p[i - 1], p[i], b3D);
                if (prog <= L + len || i == p.Length - 1)
                {
                    t = len == 0 ? 0 : Math.Max(0, Math.Min(1, (prog - L) / len));
                    return i;
                }
                L += len;
            }
            return -1;
        }

        /// <summary>The point at that progressive, held to the polyline's ends; null with fewer than 2 vertices.</summary>
        public static point3D getPointByProg(csiObject obj, double prog, bool b3D)
        {
            point3D[] p = obj.loadCoords(0);
            double t;
            int i = getLato(p, prog, b3D, out t);
            if (i < 0) return p != null && p.Length == 1 ? new point3D(p[0]) : null;
            return new point3D(p[i - 1].x + t * (p[i].x - p[i - 1].x), p[i - 1].y + t * (p[i].y - p[i - 1].y), p[i - 1].z + t * (p[i].z - p[i - 1].z));
        }

        public static point3D getPointByProg(csiObject obj, double prog)
        {
            return getPointByProg(obj, prog, false);
        }

        /// <summary>The line of the side holding that progressive (its slope in degrees); null with fewer than 2 vertices.</summary>
        public static retta getTangenteByProg(csiObject obj, double prog, bool b3D)
        {
            point3D[] p = obj.loadCoords(0);
            double t;
            int i = getLato(p, prog, b3D, out t);
            return i < 0 ? null : new retta(p[i - 1], p[i], false);
        }
    }

    public static partial class csiRappresentazioneLinea
    {
        /// <summary>Stores the segment from the first to the second point.</summary>
        public static bool setLocation(csiObject obj, csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            return store(obj, mode, new double[] { X1, X2 }, new double[] { Y1, Y2 }, new double[] { Z1, Z2 }, true, 2);
        }
    }
}
