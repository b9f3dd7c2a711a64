/*
 * Checks the selbeZa geometry helpers against shapes whose answers can be worked by hand. The
 * first test uses a three-point polyline for plan and 3D distances, angles, lengths and
 * progressives. The second uses an L-shaped concave outline for point-in-area, bounding box, line
 * intersection and vertex editing. The third stores three vertices on a small object and reads
 * them back through the multiline representation. The local Tol comparer gives tolerant equality
 * for arrays of doubles.
 */
using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class GeometryTests
    {
        [Fact]
        public void Distances_angles_and_progressives_along_a_polyline()
        {
            point3D[] c = { new point3D(0, 0, 0), new point3D(3, 4, 12), new point3D(3, 10, 12) };
            // From c[0] to c[1] the plan distance is √(3²+4²) = 5; with the flag true the 12 m
            // rise is added, √(25+144) = 13.
            Assert.Equal(5, geometry.getDist(c[0], c[1], false));
            Assert.Equal(13, geometry.getDist(c[0], c[1], true));
            // calcAngle returns radians: (3,4) to (3,10) points along +y, giving π/2, while a
            // direction along -y comes back as -π/2 rather than 3π/2.
            Assert.Equal(Math.PI / 2, geometry.calcAngle(3, 4, 3, 10));
            Assert.Equal(-Math.PI / 2, geometry.calcAngle(0, 0, 0, -1));
            // The length is taken in plan only: 5 for the first side plus 6 for the second gives
            // 11, and the 12 m rise is ignored.
            Assert.Equal(11, geometry.calcLenPolilinea(c));
            // With 2 and the flag false the result is 5, the plan distance from the start to c[1].
            Assert.Equal(5, geometry.getProg(c, 2, false));
            // (4,7) lies 1 m off the second side at (3,7), which is 3 m along that side: 5 + 3 =
            // 8.
            Assert.Equal(8, geometry.getProgByPoint(c, 4, 7), 9);
            // The stretch from 5 to 20 runs past the 11 m end, so only 11 - 5 = 6 is counted.
            Assert.Equal(6, geometry.getLunghezzaByProg(c, 5, 20));
            // Between 1 and 11 only the vertex at progressive 5 falls inside, numbered 2 as in
            // getProg; between 5 and 11 the vertices at both ends are left out, so nothing is
            // returned.
            Assert.Equal(new[] { 2 }, geometry.getVerticiByProg(c, 1, 11));
            Assert.Empty(geometry.getVerticiByProg(c, 5, 11));

            double[] g = geometry.calcGeometriaPolilinea(new double[] { 0, 3, 3 }, new double[] { 0, 4, 10 });
            // The first entry matches the 11 m plan length; Tol compares each element within 1e-9.
            Assert.Equal(new[] { 11, 3, 4.5, 90 }, g, new Tol());
        }

        [Fact]
        public void Point_in_polygon_line_intersections_and_vertex_editing()
        {
            // L-shaped, concave outline
            point3D[] l = { new point3D(0, 0), new point3D(4, 0), new point3D(4, 1), new point3D(1, 1), new point3D(1, 4), new point3D(0, 4) };
            // (0.5,3) lies in the vertical arm of the L, and (3,3) lies in the notch, outside the
            // outline.
            Assert.True(geometry.isPointInArea(l, 0.5, 3));
            Assert.False(geometry.isPointInArea(l, 3, 3));
            // The same check runs on the 2D list, with (3,0.5) lying in the horizontal arm.
            Assert.True(geometry.isPointInArea(point2D.getList2D(l, 1, 1), 3, 0.5));

            Polygon poly = new Polygon();
            foreach (point3D p in l) poly.add(p.x, p.y);
            // (2,2) also lies in the notch, so the Polygon class agrees with isPointInArea; the
            // box spans the 4 × 4 extent of the outline.
            Assert.False(poly.IsInternal(new point2D(2, 2)));
            Assert.Equal(new double[] { 0, 0, 4, 4 }, poly.getBox());

            retta r = new retta(false);
            r.rettaAlfa(2, 0.5, 0);
            point3D[] x = geometry.intersecaPoly(l, r);
            Assert.Equal(2, x.Length);
            // The two intersection points are joined into a new line, which must be horizontal;
            // the modulo also accepts 180 when the points come back in reverse order.
            Assert.Equal(0, new retta(x[0], x[1], true).incl % 180, 9);

            // The result grows from 6 to 7 points, and the new point, with x 2, lands second,
            // between (0,0) and (4,0).
            point3D[] c = Polygon.insertVertex(l, 2, 2, 0);
            Assert.Equal(7, c.Length);
            Assert.Equal(2, c[1].x);
            Assert.Equal(6, Polygon.removeVertex(c, 2).Length);
            // An index of 8 is past the 7 points, so the same array instance comes back unchanged.
            Assert.Same(c, Polygon.removeVertex(c, 8));
            // trasform2Standard brings the 7 points after this insertion back to 6.
            Assert.Equal(6, Polygon.trasform2Standard(Polygon.insertVertex(l, 2, 0, 0)).Length);
        }

        /// <summary>
        /// The smallest concrete csiObject the multiline test needs in order to hold coordinates.
        /// </summary>
        class Linea : csiObject
        {
            public Linea(csiComponent c) : base(c, 0) { }
        }

        [Fact]
        public void A_multiline_gives_its_vertex_and_the_point_and_direction_at_a_progressive_along_its_plan()
        {
            csiComponent c = new csiComponent("");
            Linea l = new Linea(c);
            // In plan the path runs 4 m along x and then 3 m along y, 7 m in all, and z rises 6 m
            // over the second side.
            l.saveCoords(0, new point3D[] { new point3D(0, 0, 0), new point3D(4, 0, 0), new point3D(4, 3, 6) });

            // Vertices count from 1, so (4.01,0), within 0.05 of (4,0), returns 2; (2,0) is 2 m
            // from every vertex, outside the tolerance, and returns 0.
            Assert.Equal(2, csiRappresentazioneMultiLinea.getIndexVertex(l, 4.01, 0, 0.05));
            Assert.Equal(0, csiRappresentazioneMultiLinea.getIndexVertex(l, 2, 0, 0.05));
            // 5 m along the plan is a third of the way up the second side, height included.
            point3D p = csiRappresentazioneMultiLinea.getPointByProg(l, 5, false);
            Assert.Equal(4, p.x, 9);
            Assert.Equal(1, p.y, 9);
            Assert.Equal(2, p.z, 9);
            // The inclination is in degrees: the second side runs along +y (90) and the first runs
            // along +x (0).
            Assert.Equal(90, csiRappresentazioneMultiLinea.getTangenteByProg(l, 5, false).incl, 9);
            Assert.Equal(0, csiRappresentazioneMultiLinea.getTangenteByProg(l, 1, false).incl, 9);
            // A progressive of 99, past the 7 m end, gives the last vertex, whose y is 3.
            Assert.Equal(3, csiRappresentazioneMultiLinea.getPointByProg(l, 99).y, 9);
        }

        /// <summary>
        /// Equality within 1e-9; GetHashCode returns 0 for every value, so Equals alone decides,
        /// which keeps values that are close but not identical equal.
        /// </summary>
        class Tol : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return Math.Abs(a - b) < 1e-9; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
