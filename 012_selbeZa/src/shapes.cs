// Outlines of simple shapes as point lists.
using System;

namespace selbeZa
{
    public static class shapes
    {
        /// <summary>The circle of centre (x,y) and diameter d as 36 points, counter-clockwise from angle 0, not closed.</summary>
        public static point3D[] calcCoordsCircle(double x, double y, double d)
        {
            const int n = 36;
            point3D[] pts = new point3D[n];
            for (int i = 0; i < n; i++)
            {
                double a = 2 * Math.PI * i / n;
                pts[i] = new point3D(x + d / 2 * Math.Cos(a), y + d / 2 * Math.Sin(a), 0);
            }
            return pts;
        }
    }
}
