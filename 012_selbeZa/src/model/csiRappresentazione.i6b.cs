// Area outlines: drawing, perimeter, moving a vertex; a polyline's vertex at a point and its point at a progressive; the draw mode that offers creating areas from polylines.
using System;

namespace selbeZa
{
    public enum csiDrawModeObjectList { modeDrawResume = csiDrawMode.WorldCAD }

    public static partial class csiRappresentazioneArea
    {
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
    }

    public static partial class csiRappresentazioneMultiLinea
    {
        /// <summary>The 1-based vertex of the plan polyline within tol of (x, y); 0 when none is.</summary>
        public static int getIndexVertex(csiObject obj, double x, double y, double tol)
        {
            point3D[] c = obj.loadCoords(0);
            for (int i = 0; i < c.Length; i++)
                if (Math.Abs(c[i].x - x) <= tol && Math.Abs(c[i].y - y) <= tol) return i + 1;
            return 0;
        }

    }
}
