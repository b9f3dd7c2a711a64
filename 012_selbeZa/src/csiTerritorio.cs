// The territory (type 113): its extent, the ground elevation from the topographic points and the inhabitants of an area.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using selbeZa.GIS;

namespace selbeZa
{
    public partial class csiTerritorio : csiObject
    {
        const int OT_PUNTO_TOPOGRAFICO = 523;
        const int OT_ZONA = 514;

        public csiTerritorio(csiComponent component) : base(component, 0) { }

        public csiTerritorio(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Territorio"; }

        /// <summary>The territory's outline; null while it has none (as the CAD view's zoom on the territory takes it).</summary>
        public override point3D[] loadCoords(int drawmode)
        {
            point3D[] p = base.loadCoords(drawmode);
            return p.Length == 0 ? null : p;
        }

        public override int csiType() { return csiConstants.CSI_TERRITORIO; }

        public override csiRifInfo getChildRif() { return csiRifInfo.rif0; }

        public csiRifInfo getChildRif(double x, double y)
        {
            return new csiRifInfo(0, 0, getZ(x, y, uSdM.m, true), 1, 0);
        }

        public void setDim(double xi, double yi, double xf, double yf, double z)
        {
            setVar("Xmin", Math.Min(xi, xf));
            setVar("Ymin", Math.Min(yi, yf));
            setVar("Xmax", Math.Max(xi, xf));
            setVar("Ymax", Math.Max(yi, yf));
            setVar("Z", z);
        }

        static double fromMeters(double v, uSdM udm)
        {
            switch (udm)
            {
                case uSdM.mm: return v * 1000;
                case uSdM.cm: return v * 100;
                case uSdM.km: return v / 1000;
                default: return v;
            }
        }

        public double getZ(double x, double y, uSdM udm) { return getZ(x, y, udm, true); }

        /// <summary>
        /// Ground elevation at (x,y) from the topographic points (m): the nearest point's Z, or with bInterpola the
        /// inverse-square-distance mean; the territory's own Z when there are no points.
        /// </summary>
        public override double getZ(double x, double y, uSdM udm, bool bInterpola)
        {
            DataTable t = component.getDataTable(OT_PUNTO_TOPOGRAFICO);
            if (t.Rows.Count == 0 || !t.Columns.Contains("X") || !t.Columns.Contains("Y") || !t.Columns.Contains("Z"))
                return fromMeters(getVarD("Z"), udm);
            double best = double.MaxValue, zBest = 0, sw = 0, swz = 0;
            foreach (DataRow r in t.Rows)
            {
                double px = Convert.ToDouble(r["X"], CultureInfo.InvariantCulture), py = Convert.ToDouble(r["Y"], CultureInfo.InvariantCulture);
                double pz = Convert.ToDouble(r["Z"], CultureInfo.InvariantCulture);
                double d2 = (px - x) * (px - x) + (py - y) * (py - y);
                if (d2 < 1e-12) return fromMeters(pz, udm);
                if (d2 < best) { best = d2; zBest = pz; }
                sw += 1 / d2;
                swz += pz / d2;
            }
            return fromMeters(bInterpola ? swz / sw : zBest, udm);
        }

        /// <summary>Inhabitants inside the polygon: each zone's density (ab/kmq) times the area it shares with the polygon.</summary>
        public double getNumAbitanti(point3D[] poly)
        {
            if (poly == null || poly.Length < 3) return 0;
            double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
            foreach (point3D p in poly) { x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y); x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y); }
            const int N = 100;
            double dx = (x1 - x0) / N, dy = (y1 - y0) / N, ab = 0;
            foreach (csiObject zona in component.getObjects(OT_ZONA))
            {
                if (zona == null) continue;
                point3D[] z = zona.loadCoords(0);
                if (z == null || z.Length < 3) continue;
                int n = 0;
                for (int i = 0; i < N; i++)
                    for (int j = 0; j < N; j++)
                    {
                        double x = x0 + (i + 0.5) * dx, y = y0 + (j + 0.5) * dy;
                        if (inside(poly, x, y) && inside(z, x, y)) n++;
                    }
                ab += zona.getVarD("Densità") * n * dx * dy / 1e6;
            }
            return ab;
        }

        static bool inside(point3D[] p, double x, double y)
        {
            bool c = false;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
                if ((p[i].y > y) != (p[j].y > y) && x < (p[j].x - p[i].x) * (y - p[i].y) / (p[j].y - p[i].y) + p[i].x) c = !c;
            return c;
        }

        /// <summary>Lines "name=value" (blank and '#' lines skipped) set the territory's variables.</summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;
            foreach (string line in File.ReadAllLines(filename))
            {
                if (line.Equals("") || line[0] == '#') continue;
                string[] kv = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (kv.Length != 2) continue;
                double d;
                if (double.TryParse(kv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out d)) setVar(kv[0], d);
                else setVar(kv[0], kv[1]);
            }
            return true;
        }

        // The territory's extent along X and Y.
        public double Lunghezza { get { return getVarD("Xmax") - getVarD("Xmin"); } }
        public double Larghezza { get { return getVarD("Ymax") - getVarD("Ymin"); } }

        // The territory's raster and elevation (DEM) backgrounds drawn under its CAD view: image files and their placement.
        public static string raster = "", dem = "";
        public static worldData rasterWorld, demWorld;
    }
}
