using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class GeometryTests
    {
        [Fact]
        public void Point3D_transforms_scale_translate_and_rotate_about_an_origin()
        {
            point3D p = new point3D(100, 200, 5);
            Assert.Equal(new[] { 1.0, 2.0, 5.0 }, Xyz(p.toScale(0.01, 1)));
            Assert.Equal(new[] { 1.0, 2.0, 5.0 }, Xyz(point3D.toScale(new[] { p }, 0.01)[0]));
            Assert.Equal(new[] { 90.0, 210.0, 6.0 }, Xyz(p.toTranslate(-10, 10, 1)));
            Assert.Equal(new[] { 100.0, 200.0, 5.0 }, Xyz(p));

            point3D[] pts = { new point3D(2, 0), new point3D(2, 1) };
            point3D.trasform(pts, new point3D(10, 0), Math.PI / 2);
            Assert.Equal(new[] { 10.0, 2.0, 0.0 }, Xyz(pts[0]), new Tol());
            Assert.Equal(new[] { 9.0, 2.0, 0.0 }, Xyz(pts[1]), new Tol());
        }

        [Fact]
        public void Distances_angles_and_progressives_along_a_polyline()
        {
            point3D[] c = { new point3D(0, 0, 0), new point3D(3, 4, 12), new point3D(3, 10, 12) };
            Assert.Equal(5, geometry.getDist(c[0], c[1], false));
            Assert.Equal(13, geometry.getDist(c[0], c[1], true));
            Assert.Equal(Math.PI / 2, geometry.calcAngle(3, 4, 3, 10));
            Assert.Equal(-Math.PI / 2, geometry.calcAngle(0, 0, 0, -1));
            Assert.Equal(11, geometry.calcLenPolilinea(c));
            Assert.Equal(5, geometry.getProg(c, 2, false));
            Assert.Equal(8, geometry.getProgByPoint(c, 4, 7), 9);
            Assert.Equal(6, geometry.getLunghezzaByProg(c, 5, 20));
            Assert.Equal(new[] { 2 }, geometry.getVerticiByProg(c, 1, 11));
            Assert.Empty(geometry.getVerticiByProg(c, 5, 11));

            double[] g = geometry.calcGeometriaPolilinea(new double[] { 0, 3, 3 }, new double[] { 0, 4, 10 });
            Assert.Equal(new[] { 11, 3, 4.5, 90 }, g, new Tol());
        }

        [Fact]
        public void Point_in_polygon_line_intersections_and_vertex_editing()
        {
            // L-shaped, concave outline
            point3D[] l = { new point3D(0, 0), new point3D(4, 0), new point3D(4, 1), new point3D(1, 1), new point3D(1, 4), new point3D(0, 4) };
            Assert.True(geometry.isPointInArea(l, 0.5, 3));
            Assert.False(geometry.isPointInArea(l, 3, 3));
            Assert.True(geometry.isPointInArea(point2D.getList2D(l, 1, 1), 3, 0.5));

            Polygon poly = new Polygon();
            foreach (point3D p in l) poly.add(p.x, p.y);
            Assert.False(poly.IsInternal(new point2D(2, 2)));
            Assert.Equal(new double[] { 0, 0, 4, 4 }, poly.getBox());

            retta r = new retta(false);
            r.rettaAlfa(2, 0.5, 0);
            point3D[] x = geometry.intersecaPoly(l, r);
            Assert.Equal(2, x.Length);
            Assert.Equal(0, new retta(x[0], x[1], true).incl % 180, 9);

            point3D[] c = Polygon.insertVertex(l, 2, 2, 0);
            Assert.Equal(7, c.Length);
            Assert.Equal(2, c[1].x);
            Assert.Equal(6, Polygon.removeVertex(c, 2).Length);
            Assert.Same(c, Polygon.removeVertex(c, 8));
            Assert.Equal(6, Polygon.trasform2Standard(Polygon.insertVertex(l, 2, 0, 0)).Length);
        }

        [Fact]
        public void Matrix_solves_inverts_and_rejects_singular_systems()
        {
            Matrix A = M(3, 3, 2, 1, -1, -3, -1, 2, -2, 1, 2);
            Matrix B = M(3, 1, 8, -11, -3);
            Matrix X = new Matrix(3, 1);
            X.gauss(A, B);
            Assert.Equal(new[] { 2.0, 3.0, -1.0 }, new[] { X.get(1, 1), X.get(2, 1), X.get(3, 1) }, new Tol());
            Assert.Equal(8, B.get(1, 1));

            Matrix Ai = new Matrix(3, 3), I = new Matrix(3, 3);
            Ai.Inv(A);
            I.mult(A, Ai);
            for (int i = 1; i <= 3; i++)
                for (int j = 1; j <= 3; j++) Assert.Equal(i == j ? 1 : 0, I.get(i, j), 9);

            B.prod(-1.0);
            X.mult(Ai, B);
            Assert.Equal(-2, X.get(1, 1), 9);
            X.add(X, X);
            Assert.Equal(-4, X.get(1, 1), 9);

            Assert.Throws<ArithmeticException>(() => Ai.Inv(M(2, 2, 1, 2, 2, 4)));
        }

        class Linea : csiObject
        {
            public Linea(csiComponent c) : base(c, 0) { }
        }

        [Fact]
        public void A_multiline_gives_its_vertex_and_the_point_and_direction_at_a_progressive_along_its_plan()
        {
            csiComponent c = new csiComponent("");
            Linea l = new Linea(c);
            l.saveCoords(0, new point3D[] { new point3D(0, 0, 0), new point3D(4, 0, 0), new point3D(4, 3, 6) });

            Assert.Equal(2, csiRappresentazioneMultiLinea.getIndexVertex(l, 4.01, 0, 0.05));
            Assert.Equal(0, csiRappresentazioneMultiLinea.getIndexVertex(l, 2, 0, 0.05));
            // 5 m along the plan is a third of the way up the second side, height included.
            point3D p = csiRappresentazioneMultiLinea.getPointByProg(l, 5, false);
            Assert.Equal(4, p.x, 9);
            Assert.Equal(1, p.y, 9);
            Assert.Equal(2, p.z, 9);
            Assert.Equal(90, csiRappresentazioneMultiLinea.getTangenteByProg(l, 5, false).incl, 9);
            Assert.Equal(0, csiRappresentazioneMultiLinea.getTangenteByProg(l, 1, false).incl, 9);
            Assert.Equal(3, csiRappresentazioneMultiLinea.getPointByProg(l, 99).y, 9);
        }

        static double[] Xyz(point3D p) { return new[] { p.x, p.y, p.z }; }

        static Matrix M(int n, int m, params double[] v)
        {
            Matrix a = new Matrix(n, m);
            for (int i = 0; i < v.Length; i++) a.set(i / m + 1, i % m + 1, v[i]);
            return a;
        }

        class Tol : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return Math.Abs(a - b) < 1e-9; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
