// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here: geometry (points, vertices,
// boxes, matrices) with the plain maths of the members this program's code calls, written from its callers.
using System;
using System.Collections.Generic;

namespace VectorDraw.Geometry
{
    /// <summary>A point in space.</summary>
    public class gPoint
    {
        public double x, y, z;
        public gPoint() { }
        public gPoint(double x, double y, double z = 0) { this.x = x; this.y = y; this.z = z; }
        public gPoint(gPoint p) : this(p.x, p.y, p.z) { }
        public double this[int i] { get => i == 0 ? x : i == 1 ? y : z; set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; } }
        public double Distance2D(gPoint p) => Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y));
        public double Distance3D(gPoint p) => Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y) + (p.z - z) * (p.z - z));
        /// <summary>Angle in the XY plane from this point to p, in radians in [0, 2π).</summary>
        public double GetAngle(gPoint p) => Globals.FixAngle(Math.Atan2(p.y - y, p.x - x));
        public gPoint Polar(double angle, double dist) => new gPoint(x + dist * Math.Cos(angle), y + dist * Math.Sin(angle), z);
        public static gPoint MidPoint(gPoint a, gPoint b) => new gPoint((a.x + b.x) / 2, (a.y + b.y) / 2, (a.z + b.z) / 2);
        public override string ToString() => x + "," + y + "," + z;
    }

    public class gPoints : List<gPoint>
    {
        public gPoints() { }
        public gPoints(IEnumerable<gPoint> pts) : base(pts) { }
    }

    /// <summary>A polyline vertex: a point with the bulge of the segment that starts at it.</summary>
    public class Vertex : gPoint
    {
        public double Bulge;
        public Vertex() { }
        public Vertex(gPoint p) : base(p) { }
        public Vertex(gPoint p, double bulge) : base(p) { Bulge = bulge; }
        public Vertex(double x, double y, double z) : base(x, y, z) { }
    }

    public class Vertexes : List<Vertex>
    {
        public Vertexes() { }
        public Vertexes(IEnumerable<Vertex> v) : base(v) { }
        public void Add(gPoint p) => base.Add(p as Vertex ?? new Vertex(p));
    }

    public class Vector : gPoint
    {
        public Vector(double x, double y, double z) : base(x, y, z) { }
        /// <summary>The unit vector of the angle (radians) in the XY plane.</summary>
        public Vector(double angle) : base(Math.Cos(angle), Math.Sin(angle), 0) { }
    }

    /// <summary>An axis-aligned bounding box; empty until a point is added.</summary>
    public class Box
    {
        public gPoint Min = new gPoint(double.MaxValue, double.MaxValue, double.MaxValue);
        public gPoint Max = new gPoint(double.MinValue, double.MinValue, double.MinValue);
        public Box() { }
        public Box(gPoint a, gPoint b) { AddPoint(a); AddPoint(b); }
        public bool IsEmpty => Min.x > Max.x;
        public double Left => Min.x;
        public double Bottom => Min.y;
        public double Right => Max.x;
        public double Top => Max.y;
        public double ZMin => Min.z;
        public double ZMax => Max.z;
        public double Width => IsEmpty ? 0 : Max.x - Min.x;
        public double Height => IsEmpty ? 0 : Max.y - Min.y;
        public gPoint LowerLeft => new gPoint(Min.x, Min.y, Min.z);
        public gPoint UpperRight => new gPoint(Max.x, Max.y, Max.z);
        public gPoint LowerRight => new gPoint(Max.x, Min.y, Min.z);
        public gPoint UpperLeft => new gPoint(Min.x, Max.y, Max.z);
        public gPoint MidPoint => gPoint.MidPoint(Min, Max);
        public void Empty() { Min = new gPoint(double.MaxValue, double.MaxValue, double.MaxValue); Max = new gPoint(double.MinValue, double.MinValue, double.MinValue); }
        public void AddPoint(gPoint p)
        {
            Min = new gPoint(Math.Min(Min.x, p.x), Math.Min(Min.y, p.y), Math.Min(Min.z, p.z));
            Max = new gPoint(Math.Max(Max.x, p.x), Math.Max(Max.y, p.y), Math.Max(Max.z, p.z));
        }
        public void AddPoints(IEnumerable<gPoint> pts) { foreach (gPoint p in pts) AddPoint(p); }
        public void AddBox(Box b) { if (b == null || b.IsEmpty) return; AddPoint(b.Min); AddPoint(b.Max); }
        /// <summary>Transforms the eight corners and takes their box.</summary>
        public void TransformBy(Matrix m)
        {
            if (IsEmpty) return;
            gPoint a = Min, b = Max;
            Empty();
            foreach (double x in new[] { a.x, b.x }) foreach (double y in new[] { a.y, b.y }) foreach (double z in new[] { a.z, b.z })
                AddPoint(m.Transform(new gPoint(x, y, z)));
        }
    }

    /// <summary>A 4x4 affine matrix acting on column points: p' = M p.</summary>
    public class Matrix
    {
        public double[,] A = new double[4, 4] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };
        public Matrix() { }
        /// <summary>Applies the transform m after this one.</summary>
        void PreMultiply(double[,] m)
        {
            var r = new double[4, 4];
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) { double s = 0; for (int k = 0; k < 4; k++) s += m[i, k] * A[k, j]; r[i, j] = s; }
            A = r;
        }
        public void TranslateMatrix(double dx, double dy, double dz) => PreMultiply(new double[4, 4] { { 1, 0, 0, dx }, { 0, 1, 0, dy }, { 0, 0, 1, dz }, { 0, 0, 0, 1 } });
        public void TranslateMatrix(gPoint p) => TranslateMatrix(p.x, p.y, p.z);
        public void ScaleMatrix(double sx, double sy, double sz) => PreMultiply(new double[4, 4] { { sx, 0, 0, 0 }, { 0, sy, 0, 0 }, { 0, 0, sz, 0 }, { 0, 0, 0, 1 } });
        public void RotateZMatrix(double a) { double c = Math.Cos(a), s = Math.Sin(a); PreMultiply(new double[4, 4] { { c, -s, 0, 0 }, { s, c, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } }); }
        public void RotateXMatrix(double a) { double c = Math.Cos(a), s = Math.Sin(a); PreMultiply(new double[4, 4] { { 1, 0, 0, 0 }, { 0, c, -s, 0 }, { 0, s, c, 0 }, { 0, 0, 0, 1 } }); }
        public void RotateYMatrix(double a) { double c = Math.Cos(a), s = Math.Sin(a); PreMultiply(new double[4, 4] { { c, 0, s, 0 }, { 0, 1, 0, 0 }, { -s, 0, c, 0 }, { 0, 0, 0, 1 } }); }
        public gPoint Transform(gPoint p) => Transform(p.x, p.y, p.z);
        public gPoint Transform(double x, double y, double z) =>
            new gPoint(A[0, 0] * x + A[0, 1] * y + A[0, 2] * z + A[0, 3], A[1, 0] * x + A[1, 1] * y + A[1, 2] * z + A[1, 3], A[2, 0] * x + A[2, 1] * y + A[2, 2] * z + A[2, 3]);
    }

    public static class Globals
    {
        /// <summary>The angle brought into [0, 2π).</summary>
        public static double FixAngle(double a) { a %= 2 * Math.PI; return a < 0 ? a + 2 * Math.PI : a; }
    }

    public enum OsnapMode { NONE = 0, END = 1, MID = 2, CEN = 4, INS = 8, NEA = 16, PER = 32, QUA = 64, INTERS = 128, NODE = 256, DISABLE = 512, TANG = 1024, APPARENTINTERS = 2048, EXTENSION = 4096, ALL = 8191 }
}
