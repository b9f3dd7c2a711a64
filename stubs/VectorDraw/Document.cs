// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here: a document that holds its
// layers, blocks, styles and entities in memory, with selections and filters by layer/label. No rendering, no
// DWG: SaveAs/Open write and read the document in an own XML form (Serialize.cs). Interactive picks have no user
// and answer "cancelled". Only the members this program's code calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.vdCommandLine;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>A drawing: its layers, blocks, styles and entities, in memory.</summary>
    public class vdDocument
    {
        public vdLayers Layers = new vdLayers();
        public vdBlocks Blocks = new vdBlocks();
        public vdTextstyles TextStyles = new vdTextstyles();
        public vdLineTypes LineTypes = new vdLineTypes();
        public vdImages Images = new vdImages();
        public vdHatchPatterns HatchPatterns = new vdHatchPatterns();
        public vdMultilineStyles MultilineStyles = new vdMultilineStyles();
        public vdSelections Selections = new vdSelections();
        public vdLayOut ActiveLayOut;
        public vdLayer ActiveLayer;
        public vdTextstyle ActiveTextStyle;
        public vdMultilineStyle ActiveMultiLineStyle;
        public vdColor ActivePenColor = new vdColor();
        public vdHatchProperties ActiveHatchProperties = new vdHatchProperties();
        public vdCommandAction CommandAction;
        public vdActionUtility ActionUtility;
        public gPoint ViewCenter = new gPoint();
        public double ViewSize = 100;
        public gPoint BasePoint = new gPoint();
        public gPoint LastPoint = new gPoint();
        public OsnapMode osnapMode;
        public bool IsModified, EnableToolTips, PolarTrack, OrthoMode, SnapMode;
        public int PointStyleMode;
        public double PointStyleSize;
        public string FileName = "";
        /// <summary>Messages shown on the command line, kept in order.</summary>
        public List<string> Prompts = new List<string>();
        int nextHandle = 1;

        public vdDocument() { New(); }

        public vdLayOut ActionLayout => ActiveLayOut;

        /// <summary>Empties the drawing: layer "0", style "STANDARD", the usual line types, one empty selection set.</summary>
        public void New()
        {
            Layers = new vdLayers(); Blocks = new vdBlocks(); TextStyles = new vdTextstyles(); LineTypes = new vdLineTypes();
            Images = new vdImages(); HatchPatterns = new vdHatchPatterns(); MultilineStyles = new vdMultilineStyles();
            Selections = new vdSelections { Document = this };
            ActiveLayOut = new vdLayOut(this);
            ActiveLayer = Layers.Add("0");
            ActiveTextStyle = TextStyles.Add("STANDARD");
            foreach (string lt in new[] { "SOLID", "DOT", "DASHED", "DASHDOT", "INVISIBLE" }) LineTypes.Add(new vdLineType(lt));
            ActiveMultiLineStyle = new vdMultilineStyle { Name = "STANDARD" };
            MultilineStyles.Add(ActiveMultiLineStyle);
            Selections.Add("SELECTION");
            CommandAction = new vdCommandAction(this);
            ActionUtility = new vdActionUtility(this);
            FileName = "";
            IsModified = false;
        }

        /// <summary>A figure added to the drawing gets a handle, the document and, when it has none, the active layer.</summary>
        internal void Register(vdFigure f)
        {
            if (f.Handle == null) f.Handle = new vdHandle(nextHandle++);
            f.Document = this;
            if (f.Layer == null) f.Layer = ActiveLayer;
        }

        /// <summary>The visible figure with a grip (a point of its own) nearest to pt within the pick size; index is the grip's.</summary>
        public vdFigure GetGripFromPoint(gPoint pt, ref int index)
        {
            vdFigure best = null; double dBest = PickSize;
            foreach (vdFigure f in ActiveLayOut.Entities)
            {
                if (!f.IsVisible()) continue;
                gPoints grips = f.GetGripPoints();
                for (int i = 0; i < grips.Count; i++)
                {
                    double d = grips[i].Distance2D(pt);
                    if (d <= dBest) { dBest = d; best = f; index = i; }
                }
            }
            return best;
        }
        public double PickSize = 1;

        public void Prompt(string s) { if (s != null) Prompts.Add(s); }
        public void Redraw(bool force) { }
        public void Invalidate(bool force) { }

        /// <summary>Writes the document in the stand-in's own XML form; true when written.</summary>
        public bool SaveAs(string fileName)
        {
            if (!VectorDraw.Serialize.vdXmlFile.Write(this, fileName)) return false;
            FileName = fileName;
            IsModified = false;
            return true;
        }

        /// <summary>Reads a document written by SaveAs; false (and the document left empty) when the file is missing or not one.</summary>
        public bool Open(string fileName)
        {
            New();
            if (!VectorDraw.Serialize.vdXmlFile.Read(this, fileName)) return false;
            FileName = fileName;
            return true;
        }
    }

    /// <summary>A colour: a system colour, or "by layer"/"by block".</summary>
    public class vdColor
    {
        public System.Drawing.Color SystemColor = System.Drawing.Color.White;
        public bool ByLayer, ByBlock, IsForGround;
        public int AlphaBlending = 255;
        public vdColor() { }
        public vdColor(System.Drawing.Color c) { SystemColor = c; }
        public byte Red => SystemColor.R;
        public byte Green => SystemColor.G;
        public byte Blue => SystemColor.B;
        public void FromRGB(int r, int g, int b) { SystemColor = System.Drawing.Color.FromArgb(r, g, b); ByLayer = ByBlock = false; }
        public void CopyFrom(vdColor c) { SystemColor = c.SystemColor; ByLayer = c.ByLayer; ByBlock = c.ByBlock; AlphaBlending = c.AlphaBlending; IsForGround = c.IsForGround; }
        public int ToInt32() => SystemColor.ToArgb();
    }
}

namespace VectorDraw.Professional.vdCollections
{
    using VectorDraw.Professional.vdObjects;

    /// <summary>A named table (layers, blocks, styles): FindName is case-insensitive, as CAD names are.</summary>
    public class vdNamedTable<T> : List<T> where T : vdNamed
    {
        public T FindName(string name) => this.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        public void AddItem(T item) { if (FindName(item.Name) == null) base.Add(item); }
    }

    public class vdLayers : vdNamedTable<vdLayer>
    {
        public vdLayer Add(string name) { vdLayer l = FindName(name); if (l == null) { l = new vdLayer(name); base.Add(l); } return l; }
    }

    public class vdBlocks : vdNamedTable<vdBlock>
    {
        public vdBlock Add(string name) { vdBlock b = FindName(name); if (b == null) { b = new vdBlock { Name = name }; base.Add(b); } return b; }
        /// <summary>Adds the drawing of a file (written by SaveAs) as a block named after the file; null when it can't be read.</summary>
        public vdBlock AddFromFile(string fileName, bool redefine)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            vdBlock b = FindName(name);
            if (b != null && !redefine) return b;
            var d = new vdDocument();
            if (!d.Open(fileName)) return null;
            if (b == null) b = Add(name);
            b.Entities.Clear();
            foreach (vdFigure f in d.ActiveLayOut.Entities) b.Entities.Add(f);
            return b;
        }
    }

    public class vdTextstyles : vdNamedTable<vdTextstyle>
    {
        public vdTextstyle Add(string name) { vdTextstyle t = FindName(name); if (t == null) { t = new vdTextstyle { Name = name }; base.Add(t); } return t; }
    }

    public class vdLineTypes : vdNamedTable<vdLineType> { }
    public class vdMultilineStyles : vdNamedTable<vdMultilineStyle> { }
    public class vdHatchPatterns : vdNamedTable<vdHatchPattern> { }

    public class vdImages : vdNamedTable<vdImageDef>
    {
        public vdImageDef Add(string fileName) { var d = new vdImageDef { Name = fileName, FileName = fileName }; AddItem(d); return FindName(fileName); }
    }

    /// <summary>An ordered list of figures.</summary>
    public class vdEntities : List<vdFigure>
    {
        public vdDocument Document;
        public void SetUnRegisterDocument(vdDocument doc) { Document = doc; }
        public void AddItem(vdFigure f) { if (f == null) return; if (Document != null) Document.Register(f); base.Add(f); }
        public new void Add(vdFigure f) => AddItem(f);
        public bool RemoveItem(vdFigure f) => Remove(f);
        public vdFigure Last => Count == 0 ? null : this[Count - 1];
        /// <summary>Box of the visible entities (not deleted, on a layer that is on).</summary>
        public Box GetBoundingBox(bool onlyVisible, bool skipDeleted)
        {
            var b = new Box();
            foreach (vdFigure f in this) if ((!skipDeleted || !f.Deleted) && (!onlyVisible || f.IsVisible())) b.AddBox(f.BoundingBox);
            return b;
        }
        /// <summary>Moves f to the end (drawn last, on top) or to the start.</summary>
        public bool ChangeOrder(vdFigure f, bool toBack)
        {
            if (!Remove(f)) return false;
            if (toBack) Insert(0, f); else base.Add(f);
            return true;
        }
    }

    public class vdSelections : List<vdSelection>
    {
        public vdDocument Document;
        public vdSelection Add(string name) { var s = new vdSelection(name) { Document = Document }; base.Add(s); return s; }
        public bool RemoveItem(vdSelection s) => Remove(s);
    }

    /// <summary>A set of figures picked by the user or by a filter.</summary>
    public class vdSelection : List<vdFigure>
    {
        public string Name = "";
        public vdDocument Document;
        bool highLight;
        public vdSelection() { }
        public vdSelection(string name) { Name = name; }
        public void SetUnRegisterDocument(vdDocument doc) { Document = doc; }
        public new void Add(vdFigure f) { if (f != null && !Contains(f)) base.Add(f); }
        public void RemoveAll() => Clear();
        public vdFigure Last => Count == 0 ? null : this[Count - 1];
        public bool HighLight { get => highLight; set { highLight = value; foreach (vdFigure f in this) f.HighLight = value; } }
        public void ShowGrips(bool show) { foreach (vdFigure f in this) f.ShowGrips = show; }
        public void Invalidate() { }
        /// <summary>Replaces the contents with the document's entities that pass the filter (layers and labels).</summary>
        public void FilterSelect(vdFilterObject filter)
        {
            Clear();
            if (Document == null) return;
            foreach (vdFigure f in Document.ActiveLayOut.Entities) if (!f.Deleted && filter.Matches(f)) base.Add(f);
        }
        /// <summary>Adds the entities whose bounding box lies inside the polygon pts.</summary>
        public void Select(VectorDraw.Render.RenderSelect.SelectingMode mode, gPoints pts)
        {
            if (Document == null || pts == null || pts.Count < 3) return;
            foreach (vdFigure f in Document.ActiveLayOut.Entities)
            {
                Box b = f.BoundingBox;
                if (f.Deleted || b.IsEmpty) continue;
                if (Inside(pts, b.LowerLeft) && Inside(pts, b.UpperRight) && Inside(pts, b.LowerRight) && Inside(pts, b.UpperLeft)) Add(f);
            }
        }
        static bool Inside(gPoints poly, gPoint p)
        {
            bool c = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x) c = !c;
            return c;
        }
    }

    /// <summary>A filter on layer names and labels; an empty list lets everything through.</summary>
    public class vdFilterObject
    {
        public List<string> Layers = new List<string>();
        public List<string> Labels = new List<string>();
        public bool Matches(vdFigure f)
        {
            if (Layers.Count > 0 && (f.Layer == null || !Layers.Any(l => string.Equals(l, f.Layer.Name, StringComparison.OrdinalIgnoreCase)))) return false;
            if (Labels.Count > 0 && !Labels.Contains(f.Label ?? "")) return false;
            return true;
        }
    }
}

namespace VectorDraw.Professional.vdPrimaries
{
    using VectorDraw.Professional.vdObjects;
    using VectorDraw.Professional.vdCollections;

    public class vdNamed { public string Name = ""; }

    public class vdLayer : vdNamed
    {
        public bool On = true, Frozen;
        public vdColor PenColor = new vdColor();
        public vdLayer() { }
        public vdLayer(string name) { Name = name; }
        public vdLayer(vdDocument doc) { }
    }

    public class vdBlock : vdNamed
    {
        public vdEntities Entities = new vdEntities();
        public gPoint Origin = new gPoint();
        public Box BoundingBox() => Entities.GetBoundingBox(false, true);
    }

    public class vdTextstyle : vdNamed
    {
        public double Height = 1;
        public string FontFile = "";
    }

    public class vdLineType : vdNamed
    {
        public vdLineType() { }
        public vdLineType(string name) { Name = name; }
    }

    public class vdMultilineStyle : vdNamed { public VdMultilineFlags Flags; }
    [Flags] public enum VdMultilineFlags { None = 0, FillOn = 1, ShowMiters = 2, StartSquareCap = 16, StartInnerArcs = 32, StartRoundCap = 64, EndSquareCap = 256, EndInnerArcs = 512, EndRoundCap = 1024 }
    public class vdHatchPattern : vdNamed { }
    public class vdImageDef : vdNamed
    {
        public vdDocument Document;
        public void SetUnRegisterDocument(vdDocument doc) { Document = doc; }
        public void setDocumentDefaults() { }
        public string FileName = "";
        public System.Drawing.Image Image;
    }

    public class vdHandle
    {
        public ulong Value;
        public vdHandle(ulong v) { Value = v; }
        public vdHandle(int v) { Value = (ulong)v; }
        public override string ToString() => Value.ToString("X");
    }

    public class vdXProperty { public object PropValue; }
    public class vdXProperties : List<vdXProperty> { }

    /// <summary>Fill of closed figures.</summary>
    public class vdHatchProperties
    {
        public VdConstFill FillMode = VdConstFill.VdFillModeNone;
        public vdColor FillColor = new vdColor();
        public double HatchScale = 1, HatchAngle;
        public vdHatchPattern HatchPattern;
        public int Solid2dTransparency;
        public vdHatchProperties() { }
        public vdHatchProperties(VdConstFill mode) { FillMode = mode; }
    }

    /// <summary>Base of the document's objects: the label links it to the program's own objects.</summary>
    public class vdPrimary { public string Label; }

    /// <summary>Base of every drawn entity.</summary>
    public class vdFigure : vdPrimary
    {
        public vdDocument Document;
        public string ToolTip;
        public bool Deleted, HighLight, ShowGrips;
        public vdLayer Layer;
        public vdColor PenColor = new vdColor { ByLayer = true };
        public vdLineType LineType;
        public double PenWidth, LineTypeScale = 1;
        public vdHandle Handle;
        public vdXProperties XProperties = new vdXProperties();
        public vdFigure() { }
        public vdFigure(vdDocument doc) { SetUnRegisterDocument(doc); setDocumentDefaults(); }
        public string _TypeName => GetType().Name;
        public void SetUnRegisterDocument(vdDocument doc) { Document = doc; }
        /// <summary>Takes the document's active layer and pen colour.</summary>
        public void setDocumentDefaults()
        {
            if (Document == null) return;
            Layer = Document.ActiveLayer;
            PenColor = new vdColor(); PenColor.CopyFrom(Document.ActivePenColor);
        }
        /// <summary>Points that span the figure (world coordinates).</summary>
        public virtual gPoints GetPoints() => new gPoints();
        public virtual Box BoundingBox { get { var b = new Box(); b.AddPoints(GetPoints()); return b; } }
        public virtual void Transformby(Matrix m) { }
        public bool IsVisible() => !Deleted && (Layer == null || (Layer.On && !Layer.Frozen));
        public void Invalidate() { }
        public gPoints GetGripPoints() => GetPoints();
        public override string ToString() => _TypeName;
    }
}
