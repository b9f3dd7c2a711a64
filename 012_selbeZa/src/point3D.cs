// Points in space and in the plane, the plane polyline and the geographic position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class point3D
    {
        public double x;
        public double y;
        public double z;

        public point3D() { }
        public point3D(double x, double y) : this(x, y, 0) { }
        public point3D(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public point3D(point3D p) : this(p.x, p.y, p.z) { }

        public void set(double x, double y, double z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        /// <summary>
        /// Nuovo punto con x,y scalati di sxy e z di sz
        /// </summary>
        public point3D toScale(double sxy, double sz)
        {
            return new point3D(x * sxy, y * sxy, z * sz);
        }

        /// <summary>
        /// Nuovo vettore con x,y scalati di s; z resta invariata
        /// </summary>
        public static point3D[] toScale(point3D[] points, double s)
        {
            if (points == null) return null;
            return points.Select(p => p.toScale(s, 1)).ToArray();
        }

        public point3D toTranslate(double dx, double dy, double dz)
        {
            return new point3D(x + dx, y + dy, z + dz);
        }

        /// <summary>
        /// Distanza in pianta
        /// </summary>
        public double Distanza(point3D p)
        {
            return geometry.calcDist(x, y, p.x, p.y);
        }

        /// <summary>
        /// Ruota i punti (in pianta) dell'angolo alfa in radianti attorno all'origine e li trasla in origine.
        /// </summary>
        public static void trasform(point3D[] points, point3D origine, double alfa)
        {
            double c = Math.Cos(alfa), s = Math.Sin(alfa);
            foreach (point3D p in points)
            {
                double px = p.x;
                p.x = origine.x + px * c - p.y * s;
                p.y = origine.y + px * s + p.y * c;
                p.z += origine.z;
            }
        }

        /// <summary>
        /// "x;y" per ogni punto, separati da ';', nella cultura corrente
        /// </summary>
        public static string toStringArray(point3D[] points)
        {
            return string.Join(";", points.Select(p => p.x.ToString() + ";" + p.y.ToString()));
        }

        public static double[] getX3D(point3D[] points) { return points.Select(p => p.x).ToArray(); }
        public static double[] getY3D(point3D[] points) { return points.Select(p => p.y).ToArray(); }
        public static double[] getZ3D(point3D[] points) { return points.Select(p => p.z).ToArray(); }
    }

    public class point2D
    {
        public double x;
        public double y;

        public point2D(double x, double y) { this.x = x; this.y = y; }

        /// <summary>
        /// Proiezione in pianta dei punti, con x scalata di sx e y di sy
        /// </summary>
        public static point2D[] getList2D(point3D[] points, double sx = 1, double sy = 1)
        {
            if (points == null) return null;
            return points.Select(p => new point2D(p.x * sx, p.y * sy)).ToArray();
        }
    }

    public class polyline2D : List<point2D> { }

    /// <summary>
    /// Latitudine e longitudine in gradi; come testo "lat;lon" nella cultura corrente
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(LatLonConverter))]
    public class LatLon
    {
        public double lat;
        public double lon;

        public LatLon(double lat, double lon) { this.lat = lat; this.lon = lon; }

        public LatLon(string s)
        {
            string[] v = (s ?? "").Split(';');
            if (v.Length == 2)
            {
                double.TryParse(v[0], out lat);
                double.TryParse(v[1], out lon);
            }
        }

        public override string ToString()
        {
            return lat.ToString() + ";" + lon.ToString();
        }
    }

    /// <summary>A position typed in the property grid as its text "lat;lon" (two numbers in the grid's culture).</summary>
    public class LatLonConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null) return base.ConvertFrom(context, culture, value);
            string[] v = s.Split(';');
            double lat, lon;
            if (v.Length != 2 || !double.TryParse(v[0], System.Globalization.NumberStyles.Float, culture, out lat) || !double.TryParse(v[1], System.Globalization.NumberStyles.Float, culture, out lon))
                throw new FormatException("Scrivere latitudine;longitudine");
            return new LatLon(lat, lon);
        }
    }

    // Plan coincidence of two points within a tolerance.
    public static class point3DPlan
    {
        /// <summary>True when the plan distance of the two points is no more than prec.</summary>
        public static bool Equal2D(this point3D a, point3D b, double prec)
        {
            double dx = a.x - b.x, dy = a.y - b.y;
            return Math.Sqrt(dx * dx + dy * dy) <= prec;
        }
    }
}
