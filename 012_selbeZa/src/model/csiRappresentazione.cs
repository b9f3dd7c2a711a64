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
}
