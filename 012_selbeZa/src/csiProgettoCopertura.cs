// Roof design on a floor: sloped screeds over a rectangle, as a grid or as the pitches of a gable or hip roof (objects of type Massetto).
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Each generator takes the bounding box of the given corners through limiti, builds a list of
    /// polygons, and turns each polygon into a Massetto through massetto, which adds it to the
    /// component at once. The created objects are returned in creation order.
    /// </summary>
    public static class csiProgettoCopertura
    {
        /// <summary>
        /// Splits the rectangle (4 corners) into nx x ny screeds on the floor.
        /// </summary>
        public static List<csiObject> generaMassetti(csiComponent component, csiObject piano, point3D[] rect, int nx, int ny)
        {
            // Example: a 10 × 6 rectangle with nx = 2 and ny = 3 gives 5 × 2 cells and six
            // screeds, added column by column because i is the outer loop. Slope and thickness 0
            // leave the defaults, and the z of the corners is not set.
            List<csiObject> l = new List<csiObject>();
            double x1, y1, x2, y2;
            limiti(rect, out x1, out y1, out x2, out y2);
            double dx = (x2 - x1) / nx, dy = (y2 - y1) / ny;
            for (int i = 0; i < nx; i++)
                for (int j = 0; j < ny; j++)
                    l.Add(massetto(component, piano, rettangolo(x1 + i * dx, y1 + j * dy, x1 + (i + 1) * dx, y1 + (j + 1) * dy), 0, 0));
            return l;
        }

        /// <summary>
        /// Two pitches: the rectangle split along its longer side by the ridge, each with the given slope [%] and thickness.
        /// </summary>
        public static List<csiObject> generaTetto2Falde(csiComponent component, csiObject piano, point3D[] rect, double pendenza, double spessore, double quota)
        {
            double x1, y1, x2, y2;
            limiti(rect, out x1, out y1, out x2, out y2);
            List<point3D[]> falde = new List<point3D[]>();
            // The ridge runs along the longer side, and a square counts as wider in x. For a 12 ×
            // 8 rectangle at the origin, the ridge is at y = 4, with one pitch below it and one
            // above.
            if (x2 - x1 >= y2 - y1)
            {
                double ym = (y1 + y2) / 2;
                falde.Add(rettangolo(x1, y1, x2, ym));
                falde.Add(rettangolo(x1, ym, x2, y2));
            }
            else
            {
                double xm = (x1 + x2) / 2;
                falde.Add(rettangolo(x1, y1, xm, y2));
                falde.Add(rettangolo(xm, y1, x2, y2));
            }
            return crea(component, piano, falde, pendenza, spessore, quota);
        }

        /// <summary>
        /// Four pitches of a hip roof: two trapezoids on the long sides and two triangles on the short ones, meeting on the ridge.
        /// </summary>
        public static List<csiObject> generaTetto4Falde(csiComponent component, csiObject piano, point3D[] rect, double pendenza, double spessore, double quota)
        {
            double x1, y1, x2, y2;
            limiti(rect, out x1, out y1, out x2, out y2);
            List<point3D[]> falde = new List<point3D[]>();
            if (x2 - x1 >= y2 - y1)
            {
                // d is half the short side, so each ridge end sits d in from its short edge and
                // the hips run at 45° in plan. For 12 × 8 at the origin, the ridge goes from (4,4)
                // to (8,4), the trapezoids stand on y = 0 and y = 8, and the triangles on x = 0
                // and x = 12. For a square, a and b coincide.
                double ym = (y1 + y2) / 2, d = (y2 - y1) / 2;
                point3D a = new point3D(x1 + d, ym), b = new point3D(x2 - d, ym);
                falde.Add(new point3D[] { new point3D(x1, y1), new point3D(x2, y1), b, a });
                falde.Add(new point3D[] { new point3D(x2, y2), new point3D(x1, y2), a, b });
                falde.Add(new point3D[] { new point3D(x1, y2), new point3D(x1, y1), a });
                falde.Add(new point3D[] { new point3D(x2, y1), new point3D(x2, y2), b });
            }
            else
            {
                double xm = (x1 + x2) / 2, d = (x2 - x1) / 2;
                point3D a = new point3D(xm, y1 + d), b = new point3D(xm, y2 - d);
                falde.Add(new point3D[] { new point3D(x2, y1), new point3D(x2, y2), b, a });
                falde.Add(new point3D[] { new point3D(x1, y2), new point3D(x1, y1), a, b });
                falde.Add(new point3D[] { new point3D(x1, y1), new point3D(x2, y1), a });
                falde.Add(new point3D[] { new point3D(x2, y2), new point3D(x1, y2), b });
            }
            return crea(component, piano, falde, pendenza, spessore, quota);
        }

        static List<csiObject> crea(csiComponent component, csiObject piano, List<point3D[]> falde, double pendenza, double spessore, double quota)
        {
            List<csiObject> l = new List<csiObject>();
            foreach (point3D[] f in falde)
            {
                // Every corner of each pitch is set to the given level. The ridge points a and b
                // are shared by several pitches and receive the same value each time.
                foreach (point3D p in f) p.z = quota;
                l.Add(massetto(component, piano, f, pendenza, spessore));
            }
            return l;
        }

        static csiObject massetto(csiComponent component, csiObject piano, point3D[] coords, double pendenza, double spessore)
        {
            // Takes a new screed object. The data row must exist before setDefault, and the floor
            // is referenced by its Nome.
            csiObject m = component.getObject(csiType.Massetto, 0);
            m.createDataRow();
            m.setDefault();
            m.setVar("Piano", piano.getVarS("Nome"));
            // A slope or thickness of 0 keeps the value from setDefault.
            if (pendenza != 0) m.setVar("pendenza", pendenza);
            if (spessore != 0) m.setVar("spessore", spessore);
            // Coordinates are saved in slot 0 before the object joins the component.
            m.saveCoords(0, coords);
            component.addNewObject(m);
            return m;
        }

        static void limiti(point3D[] rect, out double x1, out double y1, out double x2, out double y2)
        {
            // Starting from the extreme values lets the first point set the box. With no points
            // the box stays inverted (MaxValue to MinValue).
            x1 = y1 = double.MaxValue;
            x2 = y2 = double.MinValue;
            foreach (point3D p in rect)
            {
                x1 = Math.Min(x1, p.x); y1 = Math.Min(y1, p.y);
                x2 = Math.Max(x2, p.x); y2 = Math.Max(y2, p.y);
            }
        }

        static point3D[] rettangolo(double x1, double y1, double x2, double y2)
        {
            // Corners in order: (x1,y1), (x2,y1), (x2,y2), (x1,y2).
            return new point3D[] { new point3D(x1, y1), new point3D(x2, y1), new point3D(x2, y2), new point3D(x1, y2) };
        }
    }
}
