// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here: user input and the drawing
// commands. There is no user: every interactive pick answers "cancelled" (null / false / Cancel), and the commands
// that only start an interactive action do nothing and report false. Zoom and pan work on the document's view.
using System;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;

namespace VectorDraw.Actions
{
    public enum StatusCode { Success = 0, Cancel = 1, Error = 2 }
}

namespace VectorDraw.Render.RenderSelect
{
    public enum SelectingMode { Window = 0, Crossing = 1, Polygon = 2 }
}

namespace VectorDraw.Professional.ActionUtilities
{
    using VectorDraw.Actions;

    /// <summary>The user-input helper of a document (points, distances, selections): with no user, all cancelled.</summary>
    public class vdActionUtility
    {
        readonly vdDocument doc;
        public vdActionUtility(vdDocument doc) { this.doc = doc; }
        public vdSelection getUserSelection() => null;
        public StatusCode getUserPoint(out gPoint p) { p = null; return StatusCode.Cancel; }
        public object getUserPoint() => null;
        public object getUserRefPointLine(gPoint from) => null;
        public object getUserDist(gPoint from) => null;
    }
}

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>The document's commands. Zoom/pan change the view; the interactive ones need a user and return false.</summary>
    public class vdCommandAction
    {
        readonly vdDocument doc;
        Tuple<gPoint, double> previous;
        public vdCommandAction(vdDocument doc) { this.doc = doc; }
        public int OpenLoops => 0;
        /// <summary>"e"/"a" extents (all entities), "w" window between two points, "s" scale by a factor, "p" the previous view.</summary>
        public bool Zoom(string mode, object a, object b)
        {
            var before = Tuple.Create(new gPoint(doc.ViewCenter), doc.ViewSize);
            switch (mode)
            {
                case "e":
                case "a":
                    Box box = doc.ActiveLayOut.GetExtents();
                    if (box.IsEmpty) return false;
                    doc.ViewCenter = box.MidPoint; doc.ViewSize = Math.Max(box.Height, box.Width) * 1.05;
                    break;
                case "w":
                    var p1 = a as gPoint; var p2 = b as gPoint;
                    if (p1 == null || p2 == null) return false;
                    doc.ViewCenter = gPoint.MidPoint(p1, p2); doc.ViewSize = Math.Max(Math.Abs(p2.y - p1.y), Math.Abs(p2.x - p1.x));
                    break;
                case "s":
                    double f = Convert.ToDouble(a);
                    if (f <= 0) return false;
                    doc.ViewSize /= f;
                    break;
                case "p":
                    if (previous == null) return false;
                    doc.ViewCenter = previous.Item1; doc.ViewSize = previous.Item2;
                    break;
                default: return false;
            }
            previous = before;
            return true;
        }
        public bool Pan() => false;
        public void Cancel() { }
        public void Cancel1() { }
        public bool Cmd3dFace(object points) => false;
        public bool CmdPolyLine(object points) => false;
        public bool CmdMultiLine(object points) => false;
        public bool CmdPlineToMesh(object pline, object elevation, object b) => false;
        public bool CmdRect(object p1, object p2) => false;
        public bool CmdCone(object center, object r1, object r2, object h, object r3) => false;
        public bool CmdBox3d(object p, object l, object w, object h, object a) => false;
        public bool CmdPrintDialog(object a, object b) => false;
        public bool CmdSelect(object s) => false;
        public bool CmdLine(object s) => false;
        public bool CmdCircle(object c, object r) => false;
        public bool CmdRotate(object s, object p, object a) => false;
        public bool CmdCopy(object s, object p1, object p2) => false;
        public bool CmdText(object t, object p, object a) => false;
        public bool CmdInsert(object n, object p, object x, object y, object r) => false;
        /// <summary>Writes the selection as a drawing of its own at fileName (the stand-in's file form).</summary>
        public bool CmdWriteBlock(object selection, object basePoint, string fileName)
        {
            var sel = selection as vdSelection;
            if (sel == null) return false;
            var d = new vdDocument();
            foreach (vdFigure f in sel) d.ActiveLayOut.Entities.AddItem(f);
            return d.SaveAs(fileName);
        }
    }

    /// <summary>The model space: its entities and limits.</summary>
    public class vdLayOut
    {
        public vdDocument Document;
        public vdEntities Entities = new vdEntities();
        public Box Limits;
        public vdLayOut(vdDocument doc) { Document = doc; Entities.SetUnRegisterDocument(doc); }
        public Box GetExtents() => Entities.GetBoundingBox(true, true);
        /// <summary>The last drawn visible entity whose box holds the point (within tolerance); null when none.</summary>
        public vdFigure GetEntityFromPoint(System.Drawing.Point pt, int tolerance, bool lastOnly)
        {
            for (int i = Entities.Count - 1; i >= 0; i--)
            {
                Box b = Entities[i].BoundingBox;
                if (!Entities[i].IsVisible() || b.IsEmpty) continue;
                if (pt.X >= b.Left - tolerance && pt.X <= b.Right + tolerance && pt.Y >= b.Bottom - tolerance && pt.Y <= b.Top + tolerance) return Entities[i];
            }
            return null;
        }
    }
}

namespace VectorDraw.Professional.vdCommandLine
{
    /// <summary>The command line: a command by name needs a user here, so it is only written on the prompt.</summary>
    public class vdCommandLine : System.Windows.Forms.TextBox
    {
        public vdDocument Document;
        public void ExecuteCommand(string cmd) { Document?.Prompt(cmd); }
    }
}

namespace VectorDraw.Professional.Control
{
    /// <summary>A WinForms control holding a document (no rendering).</summary>
    public class VectorDrawBaseControl : System.Windows.Forms.Control
    {
        public vdDocument ActiveDocument { get; set; } = new vdDocument();
    }
}

namespace VectorDraw.Professional.Components
{
    /// <summary>A document not shown in any control.</summary>
    public class vdDocumentComponent : System.ComponentModel.Component
    {
        public vdDocument Document { get; } = new vdDocument();
    }
}

namespace vdFramedControl
{
    /// <summary>The drawing control with its command line.</summary>
    public class vdFramedControl : System.Windows.Forms.UserControl
    {
        public VectorDraw.Professional.Control.VectorDrawBaseControl BaseControl = new VectorDraw.Professional.Control.VectorDrawBaseControl { Dock = System.Windows.Forms.DockStyle.Fill };
        public VectorDraw.Professional.vdCommandLine.vdCommandLine CommandLine = new VectorDraw.Professional.vdCommandLine.vdCommandLine { Dock = System.Windows.Forms.DockStyle.Bottom };
        public vdFramedControl()
        {
            Controls.Add(BaseControl); Controls.Add(CommandLine);
            CommandLine.Document = BaseControl.ActiveDocument;
        }
    }
}

namespace VectorDraw.Professional.Dialogs
{
    /// <summary>The dialog that edits a figure's vertices: with no user it gives them back unchanged.</summary>
    public static class frmEditPointsDialog
    {
        public static Vertexes Show(vdDocument doc, Vertexes verts, System.Windows.Forms.Control owner, vdFigure fig) => verts;
    }
}

namespace vdPropertyGrid
{
    /// <summary>A property grid showing the selected figure.</summary>
    public class vdPropertyGrid : System.Windows.Forms.PropertyGrid
    {
        public int MaxSelectedObjectDisplay;
        public bool ReadOnly, ShowSelectedItemComboBox, ShowSingleFiguresinComboBox, UseGroupItems;
    }
}
