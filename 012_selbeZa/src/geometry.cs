// Plane geometry: distances, angles and progressives on polylines, point in area, lines, polygons, circles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public static class geometry
    {
        /// <summary>
        /// Tolleranza sul confronto delle progressive
        /// </summary>
        public const double PREC = 0.001;

        public static double getDist(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        public static double getDist(point3D p1, point3D p2, bool b3D)
        {
            double d = getDist(p1.x, p1.y, p2.x, p2.y);
            return b3D ? Math.Sqrt(d * d + (p2.z - p1.z) * (p2.z - p1.z)) : d;
        }

        public static double calcDist(double x1, double y1, double x2, double y2)
        {
            return getDist(x1, y1, x2, y2);
        }

        public static double calcDist(point3D p1, point3D p2)
        {
            return getDist(p1.x, p1.y, p2.x, p2.y);
        }

        /// <summary>
        /// Angolo in radianti (-PI..PI) della direzione da (x1,y1) a (x2,y2) rispetto all'asse x
        /// </summary>
        public static double calcAngle(double x1, double y1, double x2, double y2)
        {
            return Math.Atan2(y2 - y1, x2 - x1);
        }

        /// <summary>
        /// Lunghezza in pianta della polilinea; 0 senza punti
        /// </summary>
        public static double calcLenPolilinea(point3D[] coords)
        {
            return getProg(coords, int.MaxValue, false);
        }

        /// <summary>
        /// Progressiva del vertice v (1-based) lungo la polilinea
        /// </summary>
        public static double getProg(point3D[] coords, int v, bool b3D)
        {
            double L = 0;
            if (coords == null) return L;
            for (int i = 2; i <= coords.Length && i <= v; i++)
                L += getDist(coords[i - 2], coords[i - 1], b3D);
            return L;
        }

        /// <summary>
        /// Progressiva in pianta della proiezione del punto sul lato più vicino
        /// </summary>
        public static double getProgByPoint(point3D[] coords, double x, double y)
        {
            if (coords == null || coords.Length == 0) return 0;
            double best = getDist(x, y, coords[0].x, coords[0].y), prog = 0, L = 0;
            for (int i = 2; i <= coords.Length; i++)
            {
                point3D a = coords[i - 2], b = coords[i - 1];
                double len = getDist(a.x, a.y, b.x, b.y);
                double t = len == 0 ? 0 : ((x - a.x) * (b.x - a.x) + (y - a.y) * (b.y - a.y)) / (len * len);
                t = Math.Max(0, Math.Min(1, t));
                double d = getDist(x, y, a.x + t * (b.x - a.x), a.y + t * (b.y - a.y));
                if (d < best)
                {
                    best = d;
                    prog = L + t * len;
                }
                L += len;
            }
            return prog;
        }

        /// <summary>
        /// Lunghezza del tratto di polilinea fra due progressive, limitate alla polilinea
        /// </summary>
        public static double getLunghezzaByProg(point3D[] coords, double prog1, double prog2)
        {
            double L = calcLenPolilinea(coords);
            return Math.Abs(Math.Max(0, Math.Min(L, prog2)) - Math.Max(0, Math.Min(L, prog1)));
        }

        /// <summary>
        /// Vertici (1-based) con progressiva compresa strettamente fra prog1 e prog2
        /// </summary>
        public static int[] getVerticiByProg(point3D[] coords, double prog1, double prog2)
        {
            List<int> ret = new List<int>();
            if (coords == null) return ret.ToArray();
            double pmin = Math.Min(prog1, prog2), pmax = Math.Max(prog1, prog2);
            for (int i = 1; i <= coords.Length; i++)
            {
                double p = getProg(coords, i, false);
                if (p > pmin + PREC && p < pmax - PREC) ret.Add(i);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Punto interno all'area chiusa dai vertici (regola pari-dispari)
        /// </summary>
        public static bool isPointInArea(IList<point3D> coords, double x, double y)
        {
            if (coords == null || coords.Count < 3) return false;
            bool dentro = false;
            for (int i = 0, j = coords.Count - 1; i < coords.Count; j = i++)
            {
                point3D a = coords[i], b = coords[j];
                if ((a.y > y) != (b.y > y) && x < a.x + (y - a.y) * (b.x - a.x) / (b.y - a.y))
                    dentro = !dentro;
            }
            return dentro;
        }

        public static bool isPointInArea(point2D[] coords, double x, double y)
        {
            return coords != null && isPointInArea(coords.Select(p => new point3D(p.x, p.y)).ToArray(), x, y);
        }

        /// <summary>
        /// { lunghezza, x e y del punto a metà lunghezza, inclinazione in gradi del lato che lo contiene }; null senza punti
        /// </summary>
        public static double[] calcGeometriaPolilinea(double[] x, double[] y)
        {
            if (x == null || x.Length == 0) return null;
            point3D[] c = new point3D[x.Length];
            for (int i = 0; i < x.Length; i++) c[i] = new point3D(x[i], y[i]);
            double L = calcLenPolilinea(c), meta = L / 2, p = 0;
            for (int i = 2; i <= c.Length; i++)
            {
                double len = calcDist(c[i - 2], c[i - 1]);
                if (p + len >= meta && len > 0)
                {
                    double t = (meta - p) / len;
                    return new double[] { L, c[i - 2].x + t * (c[i - 1].x - c[i - 2].x), c[i - 2].y + t * (c[i - 1].y - c[i - 2].y),
                        calcAngle(c[i - 2].x, c[i - 2].y, c[i - 1].x, c[i - 1].y) * 180 / Math.PI };
                }
                p += len;
            }
            return new double[] { L, x[0], y[0], 0 };
        }

        /// <summary>
        /// Ingombri { dx, dy } dei punti; null senza punti
        /// </summary>
        public static double[] calcDim(point3D[] coords)
        {
            if (coords == null || coords.Length == 0) return null;
            return new double[] { coords.Max(p => p.x) - coords.Min(p => p.x), coords.Max(p => p.y) - coords.Min(p => p.y) };
        }

        /// <summary>
        /// Intersezioni della retta con i lati del poligono chiuso
        /// </summary>
        public static point3D[] intersecaPoly(point3D[] coords, retta r)
        {
            List<point3D> ret = new List<point3D>();
            if (coords == null) return ret.ToArray();
            for (int i = 1; i <= coords.Length; i++)
            {
                point3D a = coords[i - 1], b = coords[i % coords.Length];
                point3D p = r.interseca(a, b);
                if (p != null && !ret.Any(q => getDist(p.x, p.y, q.x, q.y) < PREC)) ret.Add(p);
            }
            return ret.ToArray();
        }
    }

    public static class Topo
    {
        /// <summary>
        /// Centro del cerchio per tre punti e raggio R; null se i punti sono allineati
        /// </summary>
        public static point2D calcCerchio3p(point2D a, point2D b, point2D c, out double R)
        {
            R = 0;
            double d = 2 * (a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y));
            if (Math.Abs(d) < 1e-12) return null;
            double a2 = a.x * a.x + a.y * a.y, b2 = b.x * b.x + b.y * b.y, c2 = c.x * c.x + c.y * c.y;
            point2D o = new point2D((a2 * (b.y - c.y) + b2 * (c.y - a.y) + c2 * (a.y - b.y)) / d,
                                    (a2 * (c.x - b.x) + b2 * (a.x - c.x) + c2 * (b.x - a.x)) / d);
            R = geometry.getDist(o.x, o.y, a.x, a.y);
            return o;
        }
    }

    /// <summary>
    /// Retta per un punto con inclinazione incl (gradi); se bSegmento è limitata ai due punti che la definiscono
    /// </summary>
    public class retta
    {
        public double incl;
        private point3D p1 = new point3D(0, 0), p2 = new point3D(1, 0);
        private bool bSegmento;

        public retta(bool bSegmento) { this.bSegmento = bSegmento; }

        public retta(point3D p1, point3D p2, bool bSegmento)
        {
            this.p1 = new point3D(p1);
            this.p2 = new point3D(p2);
            this.bSegmento = bSegmento;
            incl = geometry.calcAngle(p1.x, p1.y, p2.x, p2.y) * 180 / Math.PI;
        }

        public void rettaAlfa(double x, double y, double alfa)
        {
            incl = alfa;
            p1 = new point3D(x, y);
            p2 = new point3D(x + Math.Cos(alfa * Math.PI / 180), y + Math.Sin(alfa * Math.PI / 180));
        }

        /// <summary>
        /// Intersezione con il segmento a-b (b escluso); null se non c'è
        /// </summary>
        internal point3D interseca(point3D a, point3D b)
        {
            double rx = p2.x - p1.x, ry = p2.y - p1.y, sx = b.x - a.x, sy = b.y - a.y;
            double den = rx * sy - ry * sx;
            if (Math.Abs(den) < 1e-12) return null;
            double t = ((a.x - p1.x) * sy - (a.y - p1.y) * sx) / den;
            double u = ((a.x - p1.x) * ry - (a.y - p1.y) * rx) / den;
            if (u < 0 || u >= 1 || (bSegmento && (t < 0 || t > 1))) return null;
            return new point3D(a.x + u * sx, a.y + u * sy, a.z + u * (b.z - a.z));
        }
    }

    public class Polygon
    {
        public List<point3D> vertici = new List<point3D>();

        public Polygon() { }
        public Polygon(point3D[] punti) { vertici.AddRange(punti.Select(p => new point3D(p))); }

        public void add(double x, double y)
        {
            vertici.Add(new point3D(x, y));
        }

        public void setRectangle(double x, double y, double b, double h)
        {
            vertici = new List<point3D> { new point3D(x, y), new point3D(x + b, y), new point3D(x + b, y + h), new point3D(x, y + h) };
        }

        /// <summary>
        /// { xmin, ymin, xmax, ymax }
        /// </summary>
        public double[] getBox()
        {
            return new double[] { vertici.Min(p => p.x), vertici.Min(p => p.y), vertici.Max(p => p.x), vertici.Max(p => p.y) };
        }

        public bool IsInternal(point2D p)
        {
            return geometry.isPointInArea(vertici, p.x, p.y);
        }

        /// <summary>
        /// Tutti i vertici sono interni al poligono bound
        /// </summary>
        public bool isInternal(Polygon bound)
        {
            return vertici.All(p => geometry.isPointInArea(bound.vertici, p.x, p.y));
        }

        /// <summary>
        /// Parte del segmento interna al poligono, dalla prima entrata all'ultima uscita: { x1, y1, x2, y2 }; null se tutto esterno
        /// </summary>
        public double[] clip(double x1, double y1, double x2, double y2)
        {
            retta r = new retta(new point3D(x1, y1), new point3D(x2, y2), true);
            List<double> t = new List<double> { 0, 1 };
            double L2 = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
            if (L2 == 0) return null;
            foreach (point3D p in geometry.intersecaPoly(vertici.ToArray(), r))
                t.Add(((p.x - x1) * (x2 - x1) + (p.y - y1) * (y2 - y1)) / L2);
            t.Sort();
            double tmin = double.NaN, tmax = double.NaN;
            for (int i = 1; i < t.Count; i++)
            {
                double tm = (t[i - 1] + t[i]) / 2;
                if (t[i] > t[i - 1] && geometry.isPointInArea(vertici, x1 + tm * (x2 - x1), y1 + tm * (y2 - y1)))
                {
                    if (double.IsNaN(tmin)) tmin = t[i - 1];
                    tmax = t[i];
                }
            }
            if (double.IsNaN(tmin)) return null;
            return new double[] { x1 + tmin * (x2 - x1), y1 + tmin * (y2 - y1), x1 + tmax * (x2 - x1), y1 + tmax * (y2 - y1) };
        }

        /// <summary>
        /// Toglie i vertici coincidenti con il precedente (entro geometry.PREC)
        /// </summary>
        public static point3D[] trasform2Standard(point3D[] coords)
        {
            if (coords == null) return null;
            List<point3D> ret = new List<point3D>();
            foreach (point3D p in coords)
                if (ret.Count == 0 || geometry.getDist(ret[ret.Count - 1], p, true) >= geometry.PREC) ret.Add(p);
            return ret.ToArray();
        }

        /// <summary>
        /// Inserisce (x,y) come vertice index (1-based); fuori da 1..n+1 non cambia nulla
        /// </summary>
        public static point3D[] insertVertex(point3D[] coords, int index, double x, double y)
        {
            if (coords == null || index < 1 || index > coords.Length + 1) return coords;
            List<point3D> ret = new List<point3D>(coords);
            ret.Insert(index - 1, new point3D(x, y));
            return ret.ToArray();
        }

        /// <summary>
        /// Toglie il vertice index (1-based); fuori da 1..n non cambia nulla
        /// </summary>
        public static point3D[] removeVertex(point3D[] coords, int index)
        {
            if (coords == null || index < 1 || index > coords.Length) return coords;
            List<point3D> ret = new List<point3D>(coords);
            ret.RemoveAt(index - 1);
            return ret.ToArray();
        }
    }
}
