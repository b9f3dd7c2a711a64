// Ground surfaces of the CAD handler: named triangulated surfaces (Delaunay TIN of the given points) whose height
// is read at a point, and the volume between a surface and a flat base over a polygon, summed over right prisms.
using System;
using System.Collections.Generic;
using System.Linq;
using selbeZa;

namespace lorveTro
{
    public static class edsCADSurface
    {
        private static Dictionary<string, List<point3D[]>> surfaces;

        public static void init()
        {
            surfaces = new Dictionary<string, List<point3D[]>>();
        }

        /// <summary>Triangulates the points (Delaunay, in plan) as surface name; false with fewer than 3 points.</summary>
        public static bool addGroundSurface(string name, point3D[] points)
        {
            if (points == null || points.Length < 3) return false;
            List<point3D[]> tin = triangulate(points);
            if (tin.Count == 0) return false;
            surfaces[name] = tin;
            return true;
        }

        public static bool existsSurface(string name)
        {
            return surfaces.ContainsKey(name);
        }

        public static void removeSurface(string name)
        {
            surfaces.Remove(name);
        }

        /// <summary>Height of the surface at (x,y) on the plane of the triangle holding it; NaN outside or with no such surface.</summary>
        public static double getZSurface(string name, double x, double y)
        {
            List<point3D[]> tin;
            if (!surfaces.TryGetValue(name, out tin)) return double.NaN;
            foreach (point3D[] t in tin)
            {
                double d = (t[1].y - t[2].y) * (t[0].x - t[2].x) + (t[2].x - t[1].x) * (t[0].y - t[2].y);
                double a = ((t[1].y - t[2].y) * (x - t[2].x) + (t[2].x - t[1].x) * (y - t[2].y)) / d;
                double b = ((t[2].y - t[0].y) * (x - t[2].x) + (t[0].x - t[2].x) * (y - t[2].y)) / d;
                double c = 1 - a - b;
                const double eps = -1e-9;
                if (a >= eps && b >= eps && c >= eps) return a * t[0].z + b * t[1].z + c * t[2].z;
            }
            return double.NaN;
        }

        /// <summary>
        /// Volume between the surface and the base polygon (its mean z): the polygon's box is cut into 100x100
        /// cells and each cell whose centre lies inside the polygon and on the surface adds a right prism of height
        /// z(surface) - z(base). Positive above the base.
        /// </summary>
        public static double calcVolumeSurfaceByPrismiRetti(csiComponent component, string name, point3D[] points, string link)
        {
            if (points == null || points.Length < 3 || !existsSurface(name)) return 0;
            double zBase = points.Average(p => p.z);
            double xMin = points.Min(p => p.x), xMax = points.Max(p => p.x), yMin = points.Min(p => p.y), yMax = points.Max(p => p.y);
            const int n = 100;
            double dx = (xMax - xMin) / n, dy = (yMax - yMin) / n, volume = 0;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                {
                    double x = xMin + (i + 0.5) * dx, y = yMin + (j + 0.5) * dy;
                    if (!inside(points, x, y)) continue;
                    double z = getZSurface(name, x, y);
                    if (!double.IsNaN(z)) volume += (z - zBase) * dx * dy;
                }
            return volume;
        }

        private static bool inside(point3D[] p, double x, double y)
        {
            bool c = false;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
                if ((p[i].y > y) != (p[j].y > y) && x < (p[j].x - p[i].x) * (y - p[i].y) / (p[j].y - p[i].y) + p[i].x) c = !c;
            return c;
        }

        /// <summary>Bowyer-Watson: points added one by one into a super-triangle, removing the triangles whose circumcircle holds them.</summary>
        private static List<point3D[]> triangulate(point3D[] points)
        {
            double xMin = points.Min(p => p.x), xMax = points.Max(p => p.x), yMin = points.Min(p => p.y), yMax = points.Max(p => p.y);
            double d = Math.Max(xMax - xMin, yMax - yMin) * 20 + 1, cx = (xMin + xMax) / 2, cy = (yMin + yMax) / 2;
            point3D[] super = { new point3D(cx - d, cy - d, 0), new point3D(cx + d, cy - d, 0), new point3D(cx, cy + d, 0) };
            var tris = new List<point3D[]> { super };
            foreach (point3D p in points)
            {
                List<point3D[]> bad = tris.Where(t => inCircle(t, p)).ToList();
                var edges = new List<point3D[]>();
                foreach (point3D[] t in bad)
                    for (int k = 0; k < 3; k++)
                    {
                        point3D a = t[k], b = t[(k + 1) % 3];
                        int shared = edges.FindIndex(e => (e[0] == a && e[1] == b) || (e[0] == b && e[1] == a));
                        if (shared >= 0) edges.RemoveAt(shared); else edges.Add(new[] { a, b });
                    }
                tris.RemoveAll(bad.Contains);
                foreach (point3D[] e in edges) tris.Add(new[] { e[0], e[1], p });
            }
            tris.RemoveAll(t => t.Any(super.Contains));
            return tris;
        }

        private static bool inCircle(point3D[] t, point3D p)
        {
            double ax = t[0].x - p.x, ay = t[0].y - p.y, bx = t[1].x - p.x, by = t[1].y - p.y, cx = t[2].x - p.x, cy = t[2].y - p.y;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay);
            double orient = (t[1].x - t[0].x) * (t[2].y - t[0].y) - (t[1].y - t[0].y) * (t[2].x - t[0].x);
            return orient > 0 ? det > 0 : det < 0;
        }
    }
}
