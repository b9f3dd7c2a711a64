// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here: the drawn entities, each
// holding its geometry and giving the points that span it (for bounding boxes, zoom and selection) and a
// transform. No rendering. Only the members this program's code calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.Constants;

namespace VectorDraw.Professional.vdFigures
{
    public class vdLine : vdFigure
    {
        public gPoint StartPoint = new gPoint(), EndPoint = new gPoint();
        public vdLine() { }
        public vdLine(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => new gPoints { StartPoint, EndPoint };
        public override void Transformby(Matrix m) { StartPoint = m.Transform(StartPoint); EndPoint = m.Transform(EndPoint); }
    }

    public class vdInfinityLine : vdFigure
    {
        public gPoint BasePoint = new gPoint();
        public Vector Direction = new Vector(1, 0, 0);
        public vdInfinityLine() { }
        public vdInfinityLine(vdDocument doc) : base(doc) { }
        public override Box BoundingBox => new Box();
    }

    public class vdPoint : vdFigure
    {
        public gPoint InsertionPoint = new gPoint();
        public vdPoint() { }
        public vdPoint(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => new gPoints { InsertionPoint };
        public override void Transformby(Matrix m) { InsertionPoint = m.Transform(InsertionPoint); }
    }

    public class vdCircle : vdFigure
    {
        public gPoint Center = new gPoint();
        public double Radius;
        public vdCircle() { }
        public vdCircle(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => new gPoints { new gPoint(Center.x - Radius, Center.y - Radius, Center.z), new gPoint(Center.x + Radius, Center.y + Radius, Center.z) };
        public override void Transformby(Matrix m) { gPoint c = m.Transform(Center); Radius = c.Distance3D(m.Transform(new gPoint(Center.x + Radius, Center.y, Center.z))); Center = c; }
    }

    /// <summary>An arc from StartAngle to EndAngle counter-clockwise (radians).</summary>
    public class vdArc : vdCircle
    {
        public double StartAngle, EndAngle;
        public vdArc() { }
        public vdArc(vdDocument doc) : base(doc) { }
        /// <summary>The sweep of the arc (the end parameter when the start is 0).</summary>
        public double getEndParam() => Globals.FixAngle(EndAngle - StartAngle);
        public override gPoints GetPoints()
        {
            var pts = new gPoints();
            double sweep = getEndParam(); if (sweep == 0) sweep = 2 * Math.PI;
            for (int i = 0; i <= 32; i++) pts.Add(Center.Polar(StartAngle + sweep * i / 32, Radius));
            return pts;
        }
    }

    /// <summary>
    /// In this stub the ellipse keeps the base Transformby, which does nothing, so a move, rotate
    /// or scale leaves it where it was; in VectorDraw the transform changes the figure.
    /// </summary>
    public class vdEllipse : vdFigure
    {
        public gPoint Center = new gPoint();
        public double MajorLength, MinorLength;
        public vdEllipse() { }
        public vdEllipse(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => new gPoints { new gPoint(Center.x - MajorLength, Center.y - MajorLength, Center.z), new gPoint(Center.x + MajorLength, Center.y + MajorLength, Center.z) };
    }

    public class vdRect : vdFigure
    {
        public gPoint InsertionPoint = new gPoint();
        public double Width, Height, Rotation;
        public vdRect() { }
        public vdRect(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints()
        {
            gPoint p = InsertionPoint;
            gPoint a = p.Polar(Rotation, Width);
            return new gPoints { p, a, a.Polar(Rotation + Math.PI / 2, Height), p.Polar(Rotation + Math.PI / 2, Height) };
        }
        /// <summary>
        /// Only the insertion point is transformed in this stub. Width, Height and Rotation stay as
        /// they were, so a rotating or scaling matrix gives a different rectangle than in
        /// VectorDraw, where the whole figure is transformed.
        /// </summary>
        public override void Transformby(Matrix m) { InsertionPoint = m.Transform(InsertionPoint); }
    }

    public class vdPolyline : vdFigure
    {
        public Vertexes VertexList = new Vertexes();
        public VdConstPlineFlag Flag = VdConstPlineFlag.PlFlagOPEN;
        public VdConstSplineFlag SPlineFlag = VdConstSplineFlag.SPLINE_NONE;
        public vdPolyline() { }
        public vdPolyline(vdDocument doc) : base(doc) { }
        public void AppendVertex(Vertex v) => VertexList.Add(v);
        public override gPoints GetPoints() => new gPoints(VertexList);
        public override void Transformby(Matrix m) { VertexList = new Vertexes(VertexList.Select(v => new Vertex(m.Transform(v), v.Bulge))); }
        /// <summary>Plan area enclosed by the vertices (shoelace), always positive.</summary>
        public double Area()
        {
            double a = 0;
            for (int i = 0; i < VertexList.Count; i++) { Vertex p = VertexList[i], q = VertexList[(i + 1) % VertexList.Count]; a += p.x * q.y - q.x * p.y; }
            return Math.Abs(a) / 2;
        }
    }

    /// <summary>
    /// Like the ellipse, the multiline, image, leader and 3D face in this stub have no Transformby
    /// of their own, so transforms leave them unchanged; VectorDraw transforms them.
    /// </summary>
    public class vdMultiline : vdFigure
    {
        public Vertexes VertexList = new Vertexes();
        public VdConstMultilineJustification Justification;
        public vdMultilineStyle MultilineStyle;
        public double ScaleFactor = 1;
        public vdMultiline() { }
        public vdMultiline(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => new gPoints(VertexList);
    }

    public class vdText : vdFigure
    {
        public gPoint InsertionPoint = new gPoint(), AlignmentPoint;
        public string TextString = "";
        public VdConstHorJust HorJustify;
        public VdConstVerJust VerJustify;
        public double Height = 1, Rotation;
        public vdText() { }
        public vdText(vdDocument doc) : base(doc) { if (doc != null && doc.ActiveTextStyle != null) Height = doc.ActiveTextStyle.Height; }
        /// <summary>A box of Height by (characters x 0.8 Height) from the insertion point.</summary>
        public override gPoints GetPoints() => new gPoints { InsertionPoint, new gPoint(InsertionPoint.x + (TextString ?? "").Length * Height * 0.8, InsertionPoint.y + Height, InsertionPoint.z) };
        /// <summary>
        /// The box above is an estimate from the character count, where VectorDraw measures the
        /// text with its font. This transform moves only the insertion point and keeps Height and
        /// Rotation under a scaling or rotating matrix, where VectorDraw changes them with the
        /// figure.
        /// </summary>
        public override void Transformby(Matrix m) { InsertionPoint = m.Transform(InsertionPoint); }
    }

    public class vdMText : vdText
    {
        public vdMText() { }
        public vdMText(vdDocument doc) : base(doc) { }
    }

    public class vdAttribDef : vdText { public string TagString = ""; }

    public class vdAttribs : List<vdText> { }

    /// <summary>A block reference: the block's entities placed at InsertionPoint, scaled and rotated.</summary>
    public class vdInsert : vdFigure
    {
        public gPoint InsertionPoint = new gPoint();
        public double Rotation, Xscale = 1, Yscale = 1;
        public vdBlock Block;
        public vdAttribs Attributes = new vdAttribs();
        public vdInsert() { }
        public vdInsert(vdDocument doc) : base(doc) { }
        /// <summary>One attribute per attribute definition of the block, with its tag.</summary>
        public void CreateDefaultAttributes()
        {
            Attributes.Clear();
            if (Block == null) return;
            foreach (vdAttribDef d in Block.Entities.OfType<vdAttribDef>()) Attributes.Add(new vdAttribDef { TagString = d.TagString, TextString = d.TextString });
        }
        public bool SetAttribValue(string tag, string value)
        {
            foreach (vdAttribDef a in Attributes.OfType<vdAttribDef>())
                if (string.Equals(a.TagString, tag, StringComparison.OrdinalIgnoreCase)) { a.TextString = value; return true; }
            return false;
        }
        public Matrix Placement()
        {
            var m = new Matrix();
            if (Block != null) m.TranslateMatrix(-Block.Origin.x, -Block.Origin.y, -Block.Origin.z);
            m.ScaleMatrix(Xscale, Yscale, 1); m.RotateZMatrix(Rotation); m.TranslateMatrix(InsertionPoint);
            return m;
        }
        public override Box BoundingBox
        {
            get
            {
                if (Block == null || Block.Entities.Count == 0) return new Box(InsertionPoint, InsertionPoint);
                Box b = Block.BoundingBox(); b.TransformBy(Placement()); return b;
            }
        }
        /// <summary>
        /// This transform moves only the insertion point, keeping Rotation, Xscale and Yscale as
        /// they are. VectorDraw carries the matrix's rotation and scale into the reference as well.
        /// </summary>
        public override void Transformby(Matrix m) { InsertionPoint = m.Transform(InsertionPoint); }
    }

    public class vdImage : vdFigure
    {
        public gPoint InsertionPoint = new gPoint();
        public vdImageDef ImageDefinition;
        public double ImageScale = 1, Width, Height, Rotation;
        public vdImage() { }
        public vdImage(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => new gPoints { InsertionPoint, new gPoint(InsertionPoint.x + Width, InsertionPoint.y + Height, InsertionPoint.z) };
    }

    public class vdLeader : vdFigure
    {
        public Vertexes VertexList = new Vertexes();
        public vdMText LeaderMText;
        public double ArrowSize;
        public vdLeader() { }
        public vdLeader(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => new gPoints(VertexList);
    }

    public class vd3DFace : vdFigure
    {
        public gPoints VertexList = new gPoints();
        public vd3DFace() { }
        public vd3DFace(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => VertexList;
    }

    /// <summary>A mesh: vertices and faces of four 1-based vertex indices plus a colour index.</summary>
    public class vdPolyface : vdFigure
    {
        public gPoints VertexList = new gPoints();
        public List<int> FaceList = new List<int>();
        public vdPolyface() { }
        public vdPolyface(vdDocument doc) : base(doc) { }
        public override gPoints GetPoints() => VertexList;
        public override void Transformby(Matrix m) { VertexList = new gPoints(VertexList.Select(m.Transform)); }
        public void AddFaceItem(int v1, int v2, int v3, int v4, int color) { FaceList.AddRange(new[] { v1, v2, v3, v4, color }); }
        /// <summary>Sweeps the rectangle section along the path: per path vertex the four corners (width across the
        /// path on its left, height up), joined by the side faces, the ends closed.</summary>
        public bool Generate3dPathSection(vdPolyline path, vdFigure section, gPoint basePoint, double rotation, double scale)
        {
            var rect = section as vdRect;
            if (path == null || rect == null || path.VertexList.Count < 2) return false;
            VertexList = new gPoints(); FaceList = new List<int>();
            int n = path.VertexList.Count;
            for (int i = 0; i < n; i++)
            {
                gPoint a = path.VertexList[Math.Max(0, i - 1)], b = path.VertexList[Math.Min(n - 1, Math.Max(1, i))];
                double ang = a.GetAngle(b) + Math.PI / 2;
                gPoint p = path.VertexList[i], q = p.Polar(ang, rect.Width * scale);
                double h = rect.Height * scale;
                VertexList.Add(p); VertexList.Add(q); VertexList.Add(new gPoint(q.x, q.y, q.z + h)); VertexList.Add(new gPoint(p.x, p.y, p.z + h));
            }
            AddFaceItem(1, 2, 3, 4, -1);
            for (int i = 0; i < n - 1; i++)
                for (int k = 0; k < 4; k++)
                {
                    int s = 4 * i + 1;
                    AddFaceItem(s + k, s + (k + 1) % 4, s + 4 + (k + 1) % 4, s + 4 + k, -1);
                }
            AddFaceItem(4 * n - 3, 4 * n - 2, 4 * n - 1, 4 * n, -1);
            return true;
        }
        /// <summary>Extrudes the closed profile by height along z: the bottom, the top and one side face per edge.</summary>
        public bool PushPull(vdPolyline pline, double height)
        {
            gPoints profile = pline?.GetPoints();
            if (profile == null || profile.Count < 3) return false;
            VertexList = new gPoints(); FaceList = new List<int>();
            int n = profile.Count;
            foreach (gPoint p in profile) VertexList.Add(new gPoint(p));
            foreach (gPoint p in profile) VertexList.Add(new gPoint(p.x, p.y, p.z + height));
            for (int i = 0; i < n; i++) { int j = (i + 1) % n; AddFaceItem(i + 1, j + 1, n + j + 1, n + i + 1, -1); }
            return true;
        }
    }
}

namespace VectorDraw.Professional.Constants
{
    public enum VdConstFill { VdFillModeNone = 0, VdFillModeSolid = 1, VdFillModeHatchHorizontal = 2, VdFillModeHatchVertical = 3, VdFillModeHatchFDiagonal = 4, VdFillModeHatchBDiagonal = 5, VdFillModeHatchCross = 6, VdFillModeHatchDiagCross = 7, VdFillModeImage = 8, VdFillModePattern = 9, VdFillModeHatchBlock = 10, VdFillModeDoubleHatch = 11 }
    public enum VdConstHorJust { VdTextHorLeft = 0, VdTextHorCenter = 1, VdTextHorRight = 2 }
    public enum VdConstVerJust { VdTextVerBaseLine = 0, VdTextVerBottom = 1, VdTextJustifyMid = 2, VdTextVerTop = 3, BOTTOM = VdTextVerBottom }
    public enum VdConstPlineFlag { PlFlagOPEN = 0, PlFlagCLOSE = 1, OPEN = PlFlagOPEN, CLOSED = PlFlagCLOSE, PlCLOSED = PlFlagCLOSE }
    public enum VdConstSplineFlag { SPLINE_NONE = 0 }
    public enum VdConstMultilineJustification { TOP = 0, MIDDLE = 1, BOTTOM = 2 }
}
