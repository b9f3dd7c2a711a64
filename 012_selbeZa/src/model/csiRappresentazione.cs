// How an object with a point, line, multiline, area or volume geometry is picked on a CAD view, stored and turned into a shape.
using System;

namespace selbeZa
{
    public static partial class csiRappresentazionePunto
    {
        public static bool setLocation(csiObject obj, csiDrawMode mode, double X, double Y, double Z)
        {
            obj.setX(mode.drawmode, X);
            obj.setY(mode.drawmode, Y);
            obj.setVar("Z", Z);
            return true;
        }

        public static void moveLocation(csiObject obj, csiDrawMode mode, double dx, double dy)
        {
            obj.setX(mode.drawmode, obj.getX(mode.drawmode) + dx);
            obj.setY(mode.drawmode, obj.getY(mode.drawmode) + dy);
        }

        public static bool newGraphObject(csiObject obj, csiObject.csiNewObjectRequest req)
        {
            IEdsCADView view = req.view as IEdsCADView;
            if (view == null) return false;
            double[] p = view.getPoint("Posizione di " + obj.objectName());
            if (p == null || p.Length < 2) return false;
            return obj.setLocation(view.getCsiDrawMode(), p[0], p[1], p.Length > 2 ? p[2] : 0, ref req, 1);
        }

        public static csiShape2D getShape2D(csiObject obj, csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D(obj);
            csiElement el = obj as csiElement;
            string blk = el == null ? "" : el.getBlockRef(mode.drawmode);
            double sc = rif == null ? 1 : rif.sc;
            if (!string.IsNullOrEmpty(blk)) shape.setBlock(blk, sc, sc, el.getRotZ(), obj.getLayerName(mode));
            else shape.addCircle(0, 0, 0.5 * sc, PenStyle.solid, obj.getLayerName(mode), null);
            shape.translate((rif == null ? 0 : rif.x) + obj.getX(mode.drawmode), (rif == null ? 0 : rif.y) + obj.getY(mode.drawmode));
            shape.setTooltip(obj.getTooltip(mode));
            return shape;
        }

        /// <summary>Draws the object as a point (its block, or a small circle) on the mode's CAD view.</summary>
        public static void draw2D(csiObject obj, csiDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            if (view != null) getShape2D(obj, mode, obj.getRif()).draw(view);
        }

        public static csiShape3D getShape3D(csiObject obj, csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D shape = new csiShape3D(obj);
            shape.makeBoxXY(1, 1, 1);
            shape.translate((rif == null ? 0 : rif.x) + obj.getX(mode.drawmode) - 0.5, (rif == null ? 0 : rif.y) + obj.getY(mode.drawmode) - 0.5,
                (rif == null ? 0 : rif.z) + obj.getZ(mode.drawmode));
            shape.setTooltip(obj.getTooltip(mode));
            return shape;
        }
    }

    public static partial class csiRappresentazioneLinea
    {
        internal static bool pick(csiObject obj, csiObject.csiNewObjectRequest req, string title)
        {
            IEdsCADView view = req.view as IEdsCADView;
            if (view == null) return false;
            point3D[] p = view.getObjectPolyline(title + " " + obj.objectName());
            if (p == null || p.Length == 0) return false;
            double[] X = new double[p.Length], Y = new double[p.Length], Z = new double[p.Length];
            for (int i = 0; i < p.Length; i++) { X[i] = p[i].x; Y[i] = p[i].y; Z[i] = p[i].z; }
            return obj.setLocation(view.getCsiDrawMode(), X, Y, Z, ref req, 1);
        }

        internal static bool store(csiObject obj, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool b3D, int min)
        {
            if (X == null || Y == null || X.Length < min || Y.Length != X.Length) return false;
            point3D[] p = new point3D[X.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = new point3D(X[i], Y[i], b3D && Z != null && i < Z.Length ? Z[i] : 0);
            obj.saveCoords(mode.drawmode, p);
            csiElement el = obj as csiElement;
            if (el != null) el.coords = p;
            return true;
        }

        public static bool newGraphObject(csiObject obj, csiObject.csiNewObjectRequest req)
        {
            return pick(obj, req, "Percorso di");
        }

        /// <summary>Stores the segment from the first to the second point.</summary>
        public static bool setLocation(csiObject obj, csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            return store(obj, mode, new double[] { X1, X2 }, new double[] { Y1, Y2 }, new double[] { Z1, Z2 }, true, 2);
        }
    }

    public static partial class csiRappresentazioneMultiLinea
    {
        public static bool newGraphObject(csiObject obj, csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneLinea.pick(obj, req, "Percorso di");
        }

        public static bool setLocation(csiObject obj, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool b3D)
        {
            return csiRappresentazioneLinea.store(obj, mode, X, Y, Z, b3D, 2);
        }

        public static csiShape2D getShape2D(csiObject obj, csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] p = obj.loadCoords(mode.drawmode);
            if (p.Length < 2) return null;
            csiShape2D shape = new csiShape2D(obj);
            csiElement el = obj as csiElement;
            double width = el == null ? 0 : el.getGeometryWidth(csiObject.getGraphType(mode.drawmode));
            if (width > 0) shape.setMultiline("Standard", p, false, width, 0, obj.getLayerName(mode));
            else shape.setPolyline("", csiColor.byLayer, p, false, 0, obj.getLayerName(mode));
            if (rif != null) shape.translate(rif.x, rif.y);
            shape.setTooltip(obj.getTooltip(mode));
            return shape;
        }

        public static csiShape3D getShape3D(csiObject obj, csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] p = obj.loadCoords(mode.drawmode);
            if (p.Length < 2) return null;
            csiShape3D shape = new csiShape3D(obj);
            csiElement el = obj as csiElement;
            double width = el == null ? 0 : el.getGeometryWidth(csiObject.getGraphType(mode.drawmode));
            shape.makePipeXY(p, Math.Max(width, 0.1) / 2, obj.getLayerName(mode));
            if (rif != null) shape.translate(rif.x, rif.y, rif.z);
            shape.setTooltip(obj.getTooltip(mode));
            return shape;
        }

        /// <summary>The points of an outline written as text "x;y;z;x;y;z..." (invariant culture); null when there are none.</summary>
        public static point3D[] loadCoords(csiComponent component, string coords)
        {
            string[] v = (coords ?? "").Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (v.Length < 3) return null;
            point3D[] p = new point3D[v.Length / 3];
            for (int i = 0; i < p.Length; i++)
                p[i] = new point3D(ExtConvert.ToDouble(v[3 * i]), ExtConvert.ToDouble(v[3 * i + 1]), ExtConvert.ToDouble(v[3 * i + 2]));
            return p;
        }

        /// <summary>Progressive of the 1-based vertex v along the object's polyline.</summary>
        public static double getProg(csiObject obj, int v, bool b3D)
        {
            return obj.getProg(v, b3D);
        }

        // Multiline representation: the ends and the vertex count of the stored polyline.
        /// <summary>The first vertex; null without points.</summary>
        public static point3D getFirstVertex(csiObject obj) { return getVertex(obj, 1); }

        /// <summary>The last vertex; null without points.</summary>
        public static point3D getLastVertex(csiObject obj) { return getVertex(obj, getNumVertex(obj)); }

        public static int getNumVertex(csiObject obj)
        {
            point3D[] p = obj.loadCoords(0);
            return p == null ? 0 : p.Length;
        }

        /// <summary>The 1-based vertex of the plan polyline within tol of (x, y); 0 when none is.</summary>
        public static int getIndexVertex(csiObject obj, double x, double y, double tol)
        {
            point3D[] c = obj.loadCoords(0);
            for (int i = 0; i < c.Length; i++)
                if (Math.Abs(c[i].x - x) <= tol && Math.Abs(c[i].y - y) <= tol) return i + 1;
            return 0;
        }

        // Line and multiline representations: a segment's two points; point, direction and progressive along the polyline, its midpoint geometry.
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

        // Multiline representation: length and vertex of the stored polyline (plan coordinates).
        public static double getLunghezza(csiObject obj)
        {
            return obj.getProg(int.MaxValue, false);
        }

        /// <summary>1-based vertex; null outside the polyline.</summary>
        public static point3D getVertex(csiObject obj, int index)
        {
            point3D[] p = obj.loadCoords(0);
            if (p == null || index < 1 || index > p.Length) return null;
            return p[index - 1];
        }
    }

    public static partial class csiRappresentazioneArea
    {
        /// <summary>The centroid of the closed outline (the mean of its vertices when the area is nil).</summary>
        public static point3D getBaricentro(point3D[] pts)
        {
            double a = 0, cx = 0, cy = 0, mx = 0, my = 0;
            for (int i = 0; i < pts.Length; i++)
            {
                point3D p = pts[i], q = pts[(i + 1) % pts.Length];
                double c = p.x * q.y - q.x * p.y;
                a += c;
                cx += (p.x + q.x) * c;
                cy += (p.y + q.y) * c;
                mx += p.x / pts.Length;
                my += p.y / pts.Length;
            }
            return Math.Abs(a) < 1e-12 ? new point3D(mx, my) : new point3D(cx / (3 * a), cy / (3 * a));
        }

        public static bool newGraphObject(csiObject obj, csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneLinea.pick(obj, req, "Contorno di");
        }

        public static bool setLocation(csiObject obj, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool b3D)
        {
            return csiRappresentazioneLinea.store(obj, mode, X, Y, Z, b3D, 3);
        }

        public static csiShape2D getShape2D(csiObject obj, csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] p = obj.loadCoords(mode.drawmode);
            if (p.Length < 3) return null;
            csiShape2D shape = new csiShape2D(obj);
            shape.setPolyline("", csiColor.byLayer, p, true, 0, obj.getLayerName(mode));
            if (rif != null) shape.translate(rif.x, rif.y);
            shape.setTooltip(obj.getTooltip(mode));
            return shape;
        }

        // Area outlines: whether a point falls inside; polylines: progressive of a vertex, length and midpoint direction.
        public static bool containsPoint(point3D[] c, point2D p)
        {
            return geometry.isPointInArea(c, p.x, p.y);
        }

        /// <summary>Draws the outline on the mode's CAD view, and with bReferences the references linked to the object.</summary>
        public static void draw(csiObject obj, csiDrawMode mode, bool bReferences)
        {
            IEdsCADView view = mode.cadView();
            csiShape2D s = getShape2D(obj, mode, obj.getRif());
            if (view != null && s != null) s.draw(view);
            if (bReferences) obj.component.drawReferences(mode, obj.getLink());
        }

        /// <summary>Length of the closed outline in plan.</summary>
        public static double getPerimetro(point3D[] c)
        {
            double l = 0;
            for (int i = 0; c != null && c.Length > 1 && i < c.Length; i++)
            {
                point3D p = c[i], q = c[(i + 1) % c.Length];
                l += Math.Sqrt((q.x - p.x) * (q.x - p.x) + (q.y - p.y) * (q.y - p.y));
            }
            return l;
        }

        /// <summary>Moves vertex index (0-based) of the outline by dx, dy.</summary>
        public static void moveVertex(csiObject obj, csiDrawMode mode, int index, double dx, double dy)
        {
            point3D[] c = obj.loadCoords(mode.drawmode);
            if (index < 0 || index >= c.Length) return;
            c[index] = new point3D(c[index].x + dx, c[index].y + dy, c[index].z);
            obj.saveCoords(mode.drawmode, c);
        }

        // Area outlines: a default rectangle, area and centroid, choosing the first vertex.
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

    public static partial class csiRappresentazioneVolume
    {
        public static csiShape3D getShape3D(csiObject obj, csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] p = obj.loadCoords(mode.drawmode);
            if (p.Length < 3) return null;
            csiShape3D shape = new csiShape3D(obj);
            csiElement el = obj as csiElement;
            shape.makePolylineXY(p, el == null ? 0 : el.getAltezzaEstrusione(), true, true, true);
            if (rif != null) shape.translate(rif.x, rif.y, rif.z);
            shape.setTooltip(obj.getTooltip(mode));
            return shape;
        }
    }

    // Area outlines: drawing, perimeter, moving a vertex; a polyline's vertex at a point and its point at a progressive; the draw mode that offers creating areas from polylines.
    public enum csiDrawModeObjectList { modeDrawResume = csiDrawMode.WorldCAD }
}
