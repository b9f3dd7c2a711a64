/*
 * Extends the CAD view with zooming, selection handling, figure creation and interactive object
 * insertion on a VectorDraw document. Figure builders come in two layers: the public overloads
 * take local coordinates, pass them through convX and convY, and then call raw builders that
 * create the figure and add it to the active layout's entities. Most public builders apply the
 * current pen style, copy the pending tooltip and link label onto the figure and then reset them,
 * so each pending value goes to the next figure drawn. Polylines are built in steps that share the
 * Points buffer and the nPoints counter: polylineStart, one polylineAdd per vertex, then
 * polylineEnd. Selections are addressed by one-based indices mapped onto the document's zero-based
 * Selections list, and figure labels of the form type.id tie drawn figures to component objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdLineTypes;
using VectorDraw.Render;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCommandLine;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.dArgsCollection;
using VectorDraw.Professional.Constants;
using selbeZa;

namespace lorveTro
{
    public partial class edsCADView: IEdsCADView, IEdsDrawView, IEdsView
    {
        /// <summary>
        /// Draws a vertical chain of dimensions at horizontal offset h from (x, y), one segment per
        /// entry of d, stacked upward. Each segment gets a vertical line, a tick one text height
        /// wide at each end, and its length as text rotated 90 degrees. Coordinates are local
        /// because addLine converts them. Example: with MisureDec 2, MisureFactor 100 and d[0] 1.5,
        /// the text is 150.00.
        /// </summary>
        public void misureV(double x, double y, double h, double[] d)
        {
            double x1 = x;
            double y1 = y;
            // The loop is one-based and reads d[i-1], so every element of d is used and an empty
            // array draws nothing.
            for (int i = 1; i <= d.Length; i++)
            {   addLine(x1 + h, y1, x1 + h, y1 + d[i-1]);
                addLine(x1 + h - curTextHeight / 2, y1, x1 + h + curTextHeight / 2, y1);
                addLine(x1 + h - curTextHeight / 2, y1+d[i-1], x1 + h + curTextHeight / 2, y1+d[i-1]);
                // The mask gets one zero per decimal place: with MisureDec 0 it stays "0." and
                // with 3 it becomes "0.000".
                string sMask = "0.";
                for (int j = 1; j <= MisureDec; j++) sMask += "0";
                string testo = (d[i-1]* MisureFactor).ToString(sMask);
                double rot = getRotation();
                // The text width is estimated as one text height per character: "150.00" at height
                // 0.2 gives 1.2, so the text starts 0.6 below the segment midpoint and appears
                // centered.
                double wText = testo.Length * curTextHeight;
                // The current rotation is saved and restored around addText, so later text keeps
                // the caller's rotation.
                setRotation(90);
                addText(x1 + h - curTextHeight/2, y1 + d[i-1]/2-wText /2, testo, curTextHeight);
                setRotation(rot);
                // Advances the base point, so the next segment starts where this one ended.
                y1 += d[i-1];
            }
        }
        // Zoom appropriately
        public void zoom(ZoomMode mode)
        {
            // Focus moves to the form and then to the drawing control before any zoom command is
            // issued.
            form.Activate();
            form.Focus();
            CsiDraw.Focus();
            switch (mode)
            {
                case ZoomMode.previous:
                    // Each case maps the enum onto a VectorDraw zoom command letter. Window mode
                    // passes USER for both corners, so the corners are picked interactively.
                    CsiDraw.ActiveDocument.CommandAction.Zoom("p", null, null);
                    break;
                case ZoomMode.window:
                    CsiDraw.ActiveDocument.CommandAction.Zoom("w", "USER", "USER");
                    break;
                case ZoomMode.all:
                    CsiDraw.ActiveDocument.CommandAction.Zoom("a", null, null);
                    break;
                case ZoomMode.extend:
                    // For the two ot_type values 113 and 5000, extents zoom is replaced by a
                    // window zoom on the territory outline.
                    if (ot_type == 113 || ot_type == 5000) zoomTerritorio();
                    else CsiDraw.ActiveDocument.CommandAction.Zoom("e", null, null);
                    break;
                case ZoomMode.zin:
                    // Scale zoom by 1.25 enlarges the view by a quarter. Zoom out uses 0.75, which
                    // is not its exact inverse: one zoom in followed by one zoom out leaves a
                    // factor of 0.9375.
                    CsiDraw.ActiveDocument.CommandAction.Zoom("s", 1.25, 0);
                    break;
                case ZoomMode.zout:
                    CsiDraw.ActiveDocument.CommandAction.Zoom("s", 0.75, 0);
                    break;
            }
        }
        /// <summary>
        /// Zooms to the window spanned by the territory's first stored coordinate set, using
        /// vertices 0 and 2 as opposite corners. Nothing happens when there is no territory or no
        /// coordinates.
        /// </summary>
        public void zoomTerritorio()
        {
            csiTerritorio Ter = (csiTerritorio)this.component.getTerritorio();
            if (Ter != null)
            {
                point3D[] pOld = Ter.loadCoords(0);
                if (pOld != null)
                {
                    // The stored array must hold at least three points. Vertex 0 and vertex 2 are
                    // treated as diagonal corners, and only x and y are used.
                    VectorDraw.Geometry.gPoint p1 = new VectorDraw.Geometry.gPoint(pOld[0].x, pOld[0].y);
                    VectorDraw.Geometry.gPoint p2 = new VectorDraw.Geometry.gPoint(pOld[2].x, pOld[2].y);
                    try
                    {
                        // Any exception from the zoom command is swallowed, so a failed zoom
                        // leaves the view unchanged.
                        CsiDraw.ActiveDocument.CommandAction.Zoom("w", p1, p2);
                    }
                    catch
                    {
                    }

                }
            }
        }
        public void pan()
        {
            CsiDraw.ActiveDocument.CommandAction.Pan();
        }
        public void zoomAll()
        {
            this.zoom(ZoomMode.all);
        }
        public void zoomExtend()
        {
            this.zoom(ZoomMode.extend);
        }

        // gestione selezioni
        
        public void clearSelection(bool bRedraw)
        {
            // Only the first selection is cleared. Grips and highlighting are switched off and the
            // selection is invalidated before it is emptied, so the figures are redrawn without
            // selection marks.
            if (CsiDraw.ActiveDocument.Selections.Count > 0)
            {
                CsiDraw.ActiveDocument.Selections[0].ShowGrips(false);
                CsiDraw.ActiveDocument.Selections[0].HighLight = false;
                CsiDraw.ActiveDocument.Selections[0].Invalidate();
                CsiDraw.ActiveDocument.Selections[0].RemoveAll();
            }
            // Clears the component-side selection kept under the key c$, the same key
            // makeSelectionObjects fills.
            component.removeSelection("c$");
        }
        private void clearSelection(int selection)
        {
            
            // Selection numbers in this class are one-based: selection 1 is Selections[0].
            CsiDraw.ActiveDocument.Selections[selection - 1].RemoveAll();
        }
        private void addSelection(int selection, object ent)
        {
            CsiDraw.ActiveDocument.Selections[selection - 1].Add((vdFigure)ent);
        }
        public bool isSelections()
        {
            return CsiDraw.ActiveDocument.Selections.Count > 0;
        }
        public vdFigure getSelection(int selection, int index)
        {
            // Both the selection number and the figure index are one-based, so getSelection(1, 1)
            // is the first figure of the first selection.
            return CsiDraw.ActiveDocument.Selections[selection-1][index-1];
        }
        public vdFigure getSelection(vdSelection selection, int index)
        {
            return selection[index - 1];
        }
        public void selectSelection(object selection, string mode, double [] p1,double [] p2)
        {
            VectorDraw.Geometry.gPoints pts = new VectorDraw.Geometry.gPoints();
            pts.Add(new VectorDraw.Geometry.gPoint(p1[0], p1[1]));
            pts.Add(new VectorDraw.Geometry.gPoint(p2[0], p2[1]));
            ((vdSelection)selection).Select(VectorDraw.Render.RenderSelect.SelectingMode.Polygon, pts);
        }
        public int getCurrentSelectionIndex()
        {
            // Returns the number of selections when it is 1 or 2, and 0 otherwise, including when
            // there is no active document.
            if ((CsiDraw.ActiveDocument != null) && (CsiDraw.ActiveDocument.Selections.Count == 1)) return 1;
            if ((CsiDraw.ActiveDocument != null) && (CsiDraw.ActiveDocument.Selections.Count == 2)) return 2;
            
            return 0;
        }

        private System.Collections.IEnumerable getSelection(int selection)
        {
            return CsiDraw.ActiveDocument.Selections[selection - 1];
        }
        public int getSelectionCount()
        {
            return CsiDraw.ActiveDocument.Selections.Count;
        }
        public int getSelectionCount(int selection)
        {
            return CsiDraw.ActiveDocument.Selections[selection - 1].Count;
        }
        public vdFigure getSelectionLast(int selection)
        {
            return CsiDraw.ActiveDocument.Selections[selection-1].Last;
        }

        public vdSelection addSelection(string name)
        {
            return CsiDraw.ActiveDocument.Selections.Add(name);
        }
        public void removeSelection(vdSelection selection)
        {
            CsiDraw.ActiveDocument.Selections.RemoveItem(selection);
        }

        /// <summary>
        /// Finds the first figure whose label equals type.id, for example 12.5 for type 12 and id
        /// 5, and adds it to the first selection. The loop stops at the first match, so duplicate
        /// labels are not added.
        /// </summary>
        public void SelectObject(int ot_type, int objID)
        {
            string link = ot_type.ToString() + "." + objID.ToString();
            foreach (vdFigure Obj in getEntities())
            {   if (Obj.Label.Equals(link))
                {
                    CsiDraw.ActiveDocument.Selections[0].Add(Obj);
                    break;
                }
            }
        }

        /// <summary>
        /// Tells whether every figure in the current selection belongs to one object type. The
        /// first label must have exactly one dot, and its part before the dot, plus the dot, must
        /// prefix every label. Example: 12.5 and 12.9 pass, 12.5 and 13.1 fail, and a first label
        /// with no dot fails.
        /// </summary>
        public bool isMonoSelection()
        {
            int v = getCurrentSelectionIndex();
            if (v == 0) return false;
            if (this.getSelectionCount(v) > 0)
            {
                 string label=getSelection(v,1).Label;
                string[] name = label.Split('.');
                if (name.Length != 2) return false;
                // Keeping the dot in the prefix stops 12 from matching labels such as 120.3.
                label = name[0] + ".";
                foreach (vdFigure ent in getSelection(v))
                {   if (!ent.Label.StartsWith(label))
                    {   return false;
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Counts figures in the first selection. When duplicates are removed, figures are counted
        /// by distinct label: figures labelled 5.1, 5.1 and 5.2 give 2.
        /// </summary>
        public int getSelectionCount(bool bRemoveDuplicate)
        {
            int v = 0;
            if (CsiDraw.ActiveDocument != null && CsiDraw.ActiveDocument.Selections.Count > 0)
            {
                v = CsiDraw.ActiveDocument.Selections[0].Count;
            }
            if (v > 0 && bRemoveDuplicate)
            {
                List<string> listLabels = new List<string>();
                foreach (vdFigure ent in CsiDraw.ActiveDocument.Selections[0])
                {
                    listLabels.Add(ent.Label);
                }
                List<string> lst = new List<string>();
                lst.AddRange(listLabels.Distinct());
                return lst.Count;
            }
            return v;
        }
        /// <summary>
        /// Returns the distinct labels of the first selection. The result is null when the
        /// selection is empty or when bRemoveDuplicate is false.
        /// </summary>
        public string [] getSelectionList(bool bRemoveDuplicate)
        {
            int n = 0;
            if (CsiDraw.ActiveDocument != null && CsiDraw.ActiveDocument.Selections.Count > 0)
            {
                n = CsiDraw.ActiveDocument.Selections[0].Count;
            }
            if (n > 0 && bRemoveDuplicate)
            {
                List<string> listLabels = new List<string>();
                foreach (vdFigure ent in CsiDraw.ActiveDocument.Selections[0])
                {
                    listLabels.Add(ent.Label);
                }
                List<string> lst = new List<string>();
                lst.AddRange(listLabels.Distinct());
                return lst.ToArray(); ;
            }
            return null;
        }
        /// <summary>
        /// Sends the distinct type.id labels of the first selection to the component under the key
        /// c$. Labels without exactly one dot are skipped.
        /// </summary>
        public void makeSelectionObjects()
        {
            int index = 1;
            // The guard counts distinct labels, but the loop below walks every figure by one-based
            // index and lets Distinct drop the repeats.
            if (this.getSelectionCount(true) > 0)
            {
                List<string> list0 = new List<string>();
                List<string> list = new List<string>();
                for (int i = 1; i <= this.getSelectionCount(index); i += 1)
                {
                    if (this.getSelection(index, i).Label.Split('.').Length == 2) list0.Add(this.getSelection(index, i).Label);
                }
                list.AddRange(list0.Distinct());
                component.addSelection("c$", list);
            }
        }

        /// <summary>
        /// Unlike SelectObject, this highlights every figure whose label matches the object link
        /// rather than only the first, and adds nothing to a selection. A redraw is issued once,
        /// and only if something matched.
        /// </summary>
        public bool selectObject(int ot_type, int objID)
        {
            bool bRet = false;
            csiObjectLink link = new csiObjectLink(ot_type, objID);
            foreach (vdFigure obj in getEntities())
            {
                if (obj.Label.Equals(link.getLink()))
                {
                    bRet = true;
                    obj.HighLight = Convert.ToBoolean(1);
                    obj.Invalidate();
                }
            }
            if (bRet)
            {
                redraw();
            }
            return bRet;
        }
        private int getCurveResolution()
        {
            return 0;
        }

        private void setCurveResolution(int value)
        {
        }

        public void setOrthoMode(bool mode)
        {
            CsiDraw.ActiveDocument.OrthoMode=mode;
        }

        public void setSnapMode(bool mode)
        {
            CsiDraw.ActiveDocument.SnapMode = mode; ;
        }
        public void setOSSnap(int mode)
        {
            // The integer is cast straight to VectorDraw's OsnapMode, so callers pass its flag
            // values. getOSSnapMode returns the same integer form.
            CsiDraw.ActiveDocument.osnapMode=(VectorDraw.Geometry.OsnapMode)mode;
        }
        public int getOSSnapMode()
        {
            return (int)CsiDraw.ActiveDocument.osnapMode;
        }
        // Adds a point in the current coordinate system and drawing style at the specified location.
        public vdPoint addPoint(double[] p)
        {
            // This raw builder and the ones after it use coordinates as given, with no convX or
            // convY conversion, and add the new figure to the active layout's entities.
            vdPoint point = new vdPoint(CsiDraw.ActiveDocument);
            point.InsertionPoint = new VectorDraw.Geometry.gPoint(p[0], p[1]) ;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(point);
            return point;
        }
        // Adds a line in the current coordinate system and drawing style, using the specified coordinates for the start and end points.
        public vdLine addLine(double[] p1, double[] p2)
        {
            vdLine line = new vdLine(CsiDraw.ActiveDocument);
            line.StartPoint = new VectorDraw.Geometry.gPoint( p1[0] , p1[1]);
            line.EndPoint = new VectorDraw.Geometry.gPoint(p2[0], p2[1]);
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(line);
            return line;
        }
        //Adds a Multiline  from the specified points.
        public vdMultiline addMultiLine(double[,] points,int npoints)
        {   
            vdMultiline ml = new vdMultiline(CsiDraw.ActiveDocument);
            // points.Length divided by npoints gives the row count when npoints is the column
            // count: a 4 by 2 array gives 8 / 2 = 4 vertices. Only columns 0 and 1 are read.
            for (int i = 1; i <= points.Length / npoints; i += 1)
            {
                ml.VertexList.Add(new VectorDraw.Geometry.Vertex(new VectorDraw.Geometry.gPoint(points[i - 1, 0], points[i - 1, 1])));
            }
            // The justification defaults to middle. MLalign 1 selects top and 2 selects bottom,
            // and any other value keeps middle.
            ml.Justification = VdConstMultilineJustification.MIDDLE;
            if (this.MLalign == 1) ml.Justification = VdConstMultilineJustification.TOP;
            else if (this.MLalign == 2) ml.Justification = VdConstMultilineJustification.BOTTOM;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ml);
            return ml;
        }     

        // Adds a 2D polyline as a single object.
        public vdPolyline addPolyLine(double[,] points, int npoints)
        {
            vdPolyline polyline = new vdPolyline(CsiDraw.ActiveDocument);
            // As in addMultiLine, the row count is the total length divided by npoints. With
            // npoints 2 vertices are 2D, and any other value reads a z column at index 2.
            for (int i = 1; i <= points.Length / npoints ; i += 1)
            {
                if (npoints == 2)
                {
                    polyline.AppendVertex(new VectorDraw.Geometry.Vertex(new VectorDraw.Geometry.gPoint(points[i-1, 0], points[i-1, 1])));
                }
                else
                {
                    polyline.AppendVertex(new VectorDraw.Geometry.Vertex(new VectorDraw.Geometry.gPoint(points[i-1, 0], points[i-1, 1], points[i-1, 2])));
                }
            }
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(polyline);
            return polyline;
        }

        // Adds an infinite line through the specified point, with the given angle in degrees.
        public vdInfinityLine addInfinityLine(double [] p1, double angle)
        {
            vdInfinityLine ifLine = new vdInfinityLine(CsiDraw.ActiveDocument);
            ifLine.BasePoint = new VectorDraw.Geometry.gPoint(p1[0],p1[1]);
            // The angle is converted from degrees to radians before it becomes the direction
            // vector: 90 degrees gives π/2, a vertical line.
            ifLine.Direction = new VectorDraw.Geometry.Vector(angle * Math.PI / 180);
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ifLine);
            return ifLine;
        }

        // Adds a circle in the current coordinate system and drawing style, using the specified coordinates for the center and the specified value for the radius.
        public vdCircle addCircle(double[] p, double r)
        {
            vdCircle circle = new vdCircle(CsiDraw.ActiveDocument);
            circle.Center = new VectorDraw.Geometry.gPoint(p[0],p[1]);
            circle.Radius = r;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(circle);
            return circle;
        }

        // Adds a rectangle in the current coordinate system and drawing style, using the specified point for one corner and the specified width and height.
        public void addRectangle(csiColor brushColor, string brushHatch, double x, double y, double B, double H, double alfa)
        {
            // The fill is set first, so the rectangle takes the current brush color and hatch.
            this.setFill(brushColor, brushHatch, 255);
            VectorDraw.Professional.vdFigures.vdRect rect = new VectorDraw.Professional.vdFigures.vdRect(CsiDraw.ActiveDocument);
            rect.InsertionPoint = new VectorDraw.Geometry.gPoint(this.convX(x, y), this.convY(x, y));
            rect.Width = B;
            rect.Height = H;
            // Rotation is set only for a nonzero angle, converted from degrees to radians: 30
            // degrees becomes about 0.5236.
            if (alfa != 0)
            {
                rect.Rotation = alfa * Math.PI / 180;
            }
            rect.ToolTip = this.tooltip;
            this.tooltip = "";
            // The link is copied onto the rectangle but not reset here, while the tooltip is.
            rect.Label = this.getLink();
            setPenStyle(rect, Convert.ToInt32(curPenStyle), curLTScale);
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(rect);
        }

        // arc.
        public vdArc addArc(double[] p, double r, double startAngle, double endAngle)
        {
            vdArc arc = new vdArc(CsiDraw.ActiveDocument);
            arc.Center = new VectorDraw.Geometry.gPoint(p[0], p[1]);
            arc.Radius = r;
            arc.StartAngle = startAngle;
            arc.EndAngle = endAngle;
            arc.ToolTip = this.tooltip;
            this.tooltip = "";
            arc.Label = this.getLink();
            // The raw arc builder itself consumes the tooltip and link, so the public addArc
            // overload only applies the pen style.
            this.setLink("");
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(arc);
            return arc;
        }
        // ellipse.
        public vdEllipse addEllipse(double[] p, double axis1, double axis2)
        {
            vdEllipse ellipse = new vdEllipse(CsiDraw.ActiveDocument);
            ellipse.Center = new VectorDraw.Geometry.gPoint(p[0], p[1]);
            // axis1 sets the minor length and axis2 the major length.
            ellipse.MinorLength = axis1;
            ellipse.MajorLength = axis2;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ellipse);
            return ellipse;
        }
        // Adds a polyline. A polyline combines multiple linear and nonlinear flat graphic objects as a single object.
        public void addPolyline(csiColor brushColor, string brushHatch, point2D[] points, bool bClose)
        {
            // The buffer is sized to the number of points and one point is added per element, so
            // every row is filled before polylineEnd.
            this.polylineStart(brushColor, brushHatch, points.Length);
            foreach (point2D p in points)
            {   this.polylineAdd(p.x, p.y);
            }
            this.polylineEnd(bClose);
        }
        /// <summary>
        /// Builds a closed polyline from a polygon's vertices. It sets up the buffer as
        /// polylineStart does, sized to the vertex count, and ignores z.
        /// </summary>
        public void polyline(csiColor brushColor, string brushHatch, Polygon poly)
        {
            nPoints = 0;
            Points = new double[poly.vertici.Count, 2];
            this.setFill(brushColor, brushHatch, 255);
            foreach (point3D p in poly.vertici)
            {
                this.polylineAdd(p.x, p.y);
            }
            this.polylineEnd(true);
        }
        /// <summary>
        /// Starts a polyline: resets the counter, allocates room for max vertices and sets the
        /// fill. polylineAdd must then be called max times, because polylineEnd turns every row of
        /// the buffer into a vertex.
        /// </summary>
        public void polylineStart(csiColor brushColor, string brushHatch,int max)
        {   nPoints = 0;
            Points = new double[max, 2];
            this.setFill(brushColor, brushHatch, 255);
        }
        public void polylineAdd(double x, double y)
        {
            // Stores the converted point in the next free row. Adding more than max points
            // overruns the buffer and throws.
            Points[nPoints, 0] = this.convX(x, y);
            Points[nPoints, 1] = this.convY(x, y);
            nPoints++;
        }
        public string polylineEnd(bool bClose)
        {   ePolyline = this.addPolyLine(Points, 2);
            setPenStyle(ePolyline, Convert.ToInt32(curPenStyle), curLTScale);
            ePolyline.PenWidth = PenWidth;
            if (bClose)
                ePolyline.Flag = VdConstPlineFlag.CLOSED;
            else
                ePolyline.Flag = VdConstPlineFlag.OPEN;
            ePolyline.ToolTip = this.tooltip;
            this.tooltip = "";
            ePolyline.Label = this.getLink();
            ePolyline.Invalidate();
            return ePolyline.Handle.Value.ToString();
        }
        public string polyline(csiColor brushColor, string brushHatch, polyline2D pline)
        {
            return "";
        }
        /// <summary>
        /// points is a flat x, y sequence: x0, y0, x1, y1, and so on. Each pair becomes a converted
        /// leader vertex, and the last pair also places the text. A dimText of 0 falls back to the
        /// current text height.
        /// </summary>
        public void addLeader(double [] points,string text, double dimFreccia, double dimText )
        {   if (dimText == 0)
                dimText = this.curTextHeight;
            vdLeader leader = new vdLeader(CsiDraw.ActiveDocument);
            leader.VertexList = new VectorDraw.Geometry.Vertexes();
            // i runs over the odd one-based positions, so points[i-1] is an x and points[i] its y.
            // An odd-length array throws on the last step.
            for (int i = 1; i <= points.Length; i += 2)
            {
                leader.VertexList.Add(new VectorDraw.Geometry.gPoint( this.convX(points[i - 1], points[i]), this.convY(points[i - 1], points[i])));
            }
            leader.ToolTip = this.tooltip;
            leader.ArrowSize = dimFreccia;
            leader.LeaderMText = new vdMText(CsiDraw.ActiveDocument);
            leader.LeaderMText.InsertionPoint =new VectorDraw.Geometry.gPoint( this.convX(points[points.Length-2], points[points.Length-1]), this.convY(points[points.Length-2], points[points.Length-1]));
            leader.LeaderMText.TextString = text;
            leader.LeaderMText.Height = dimText;
            leader.LeaderMText.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
            leader.LeaderMText.VerJustify = VdConstVerJust.BOTTOM;
            leader.LeaderMText.Label=getLink();
            this.tooltip = "";
            leader.Label = this.getLink();
            // The text and the leader are both added to the layout, text first, and both carry the
            // same link label.
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(leader.LeaderMText);
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(leader);
        }
        /// <summary>
        /// Create a new image definition object.
        /// </summary>
        private void addImageDef(string name, string filename)
        {
            // The definition is registered with the active document and given its defaults before
            // it is named and added to the document's image collection.
            vdImageDef imgDef = new vdImageDef();
            imgDef.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            imgDef.setDocumentDefaults();
            imgDef.Name = name;
            imgDef.FileName = filename;
            CsiDraw.ActiveDocument.Images.AddItem(imgDef);
        }
        /// <summary>
        /// Create a new  Image Object in the Active Layout.
        /// </summary>
        private vdImage addImage(string name, string filename, object insertionPoint, double scale)
        {
            // The definition is registered under name first, so FindName below can attach it to
            // the new image.
            addImageDef(name, filename);
            vdImage img=new vdImage();
            double x=((double[])insertionPoint)[0];
            double y = ((double[])insertionPoint)[1];
            img.InsertionPoint = new VectorDraw.Geometry.gPoint(x, y);
            img.Layer = CsiDraw.ActiveDocument.ActiveLayer;
            // The image's pen alpha is set to 200.
            img.PenColor.AlphaBlending = 200;
            img.ImageScale = scale;
            img.ImageDefinition = CsiDraw.ActiveDocument.Images.FindName(name);
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(img);
            return img;
        }
        /// <summary>
        /// Add's an image to the active viewport.
        /// </summary>
        /// <param name="filename">the file containing the image.</param>
        private object addRasterImage(string filename, selbeZa.GIS.worldData worldData)
        {
            VectorDraw.Professional.vdFigures.vdImage img = new VectorDraw.Professional.vdFigures.vdImage(CsiDraw.ActiveDocument);
            img.setDocumentDefaults();
            img.InsertionPoint = new VectorDraw.Geometry.gPoint(worldData.OrgX,worldData.OrgY); // this coordinate is the insertion point of the object, it represents  local coordinate.
            // World size is pixel count times pixel size: 1000 pixels with dx 0.5 give a width of
            // 500 drawing units.
            img.Width = worldData.width*worldData.dx;
            img.Height = worldData.height*worldData.dy;
            img.ImageDefinition = CsiDraw.ActiveDocument.Images.Add(filename);
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(img);
            return img;
        }
        /// <summary>
        /// Draws a line between local points. The endpoints are converted, the line takes the
        /// active pen color, current pen style and pen width, and it consumes the pending tooltip
        /// and link. The figure is kept in objSel.
        /// </summary>
        public void addLine(double x1, double y1, double x2, double y2)
        {
             double[] p1 = new double[2];
             double[] p2 = new double[2];
             p1[0] = convX(x1, y1);p1[1] = convY(x1, y1);p2[0] = convX(x2, y2);p2[1] = convY(x2, y2);
             objSel = addLine(p1,p2);
            if (objSel == null) return;
            objSel.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
            setPenStyle(objSel, Convert.ToInt32(curPenStyle), curLTScale);
            objSel.PenWidth = PenWidth;
            objSel.ToolTip = this.tooltip;
            this.tooltip = "";
            objSel.Label = getLink();
            setLink("");
        }
        public void addInfinityLine(double xo, double yo, double angle)
        {
            double[] p = new double[2];
            p[0] = convX(xo, yo);p[1] = convY(xo, yo);
            // The base point is converted, but the angle is used as given in degrees and converted
            // only by the raw builder.
            objSel = addInfinityLine(p, angle);
            if (objSel == null) return;
            setPenStyle(objSel, Convert.ToInt32(curPenStyle), curLTScale);
            objSel.PenWidth = PenWidth;
            objSel.ToolTip = this.tooltip;
            this.tooltip = "";
            objSel.Label = getLink();
            setLink("");
        }
        public void addCircle(double x1,double y1, double r)
        {   double[] p = new double[2];
            p[0] = convX(x1, y1);p[1] = convY(x1, y1);
            objSel =addCircle(p, r);
            if (objSel == null) return;
            objSel.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
            setPenStyle(objSel, Convert.ToInt32(curPenStyle), curLTScale);
            objSel.ToolTip = this.tooltip;
            this.tooltip = "";
            objSel.Label = getLink();
            setLink("");
        }
        public void addArc(double x1, double y1, double r, double startAngle, double endAngle)
        {   double[] p = new double[2];
            p[0] = convX(x1, y1);p[1] = convY(x1, y1);
            // The raw builder has already applied the tooltip and link, so only the pen style is
            // set here.
            objSel = addArc(p, r, startAngle, endAngle); 
            if (objSel == null) return;
            setPenStyle(objSel, Convert.ToInt32(curPenStyle), curLTScale);
        }
        public void addEllipse(double x1, double y1, double axis1, double axis2)
        {   double[] p = new double[2];
            p[0] = convX(x1, y1);p[1] = convY(x1, y1);
            objSel = addEllipse(p, axis1, axis2);
            if (objSel == null) return;
            setPenStyle(objSel, Convert.ToInt32(curPenStyle), curLTScale);
            objSel.ToolTip = this.tooltip;
            this.tooltip = "";
            objSel.Label = getLink();
            setLink("");
        }
        
        public void addPoint(double x, double y)
        {   double[] p = new double[2];
            p[0]=convX(x, y);p[1]=convY(x, y);
            objSel = addPoint(p);
            objSel.ToolTip = this.tooltip;
            this.tooltip = "";
            objSel.Label = getLink();
            setLink("");
        }
        public void addPoint(double x, double y, System.Drawing.Bitmap image)
        { }
 
        /// <summary>
        /// Inserts an image at a local point and returns its handle as a string, or an empty string
        /// for an empty image name. The definition is named after the view's file name without
        /// extension, and the converted point goes through the shared p1_3D array.
        /// </summary>
        public string addImage(double x, double y, string imageName, double scale, double angle)
        {
            if (imageName == "")
                return "";
            p1_3D[0] = convX(x, y);p1_3D[1] = convY(x, y);
            string imgName=Path.GetFileNameWithoutExtension(this.filename);
            eImgIns = addImage(imgName, imageName, p1_3D, scale);
            if (eImgIns == null) return "";
            eImgIns.ToolTip = this.tooltip;
            // Rotation is applied only when nonzero, converted from degrees to radians.
            if (angle != 0) eImgIns.Rotation = angle * Math.PI / 180;
            this.tooltip = "";
            eImgIns.Label = getLink();
            setLink("");
            // Background images are moved in the draw order with changeOrder(eImgIns, 1) before
            // the image is invalidated.
            if (this.bSfondo)
                this.changeOrder(eImgIns, 1);             
            eImgIns.Invalidate();
            return eImgIns.Handle.Value.ToString();
        }

        
        public void insertText(string text)
        {
            return;
        }
        public bool insertNewObjectByArea(csiObject csiObj, string shapes, bool bComplete)
        {   if (csiTaskManager.demo && this.component.getDataCount(csiObj.csiType()) + 1 > this.component.getMaxElementiDemo(csiObj.csiType()))
            {   csiActionCommand.ShowMessage(this.component, this, "Versione demo. Raggiunto limite per l'elemento: " + csiObj.objectName() + ".");
                return false;
            } 
            // The object itself is created through the polyline insertion path.
            return this.insertNewObjectByPolyline(csiObj, true, bComplete, null);
        }

        public void insertNewObjectByPoint(csiObject csiObj, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // Same demo limit check as insertNewObjectByArea, but the refusal just returns.
            if (csiTaskManager.demo && this.component.getDataCount(csiObj.csiType()) + 1 > this.component.getMaxElementiDemo(csiObj.csiType()))
            {   csiActionCommand.ShowMessage(this.component, this, "Versione demo. Raggiunto limite per l'elemento: " + csiObj.objectName() + ".");
                return;
            }
            this.bComplete = bComplete;
            // The mouse pointer is switched to 0 while the point is picked and back to 1
            // afterwards. The prompt is cleared and cancelLoop(1) is called before the result is
            // checked.
            this.setMousePointer(0);
            double[] points = this.getPoint();
            this.setMousePointer(1);
            this.prompt("");
            this.cancelLoop(1);
            if (points == null) return;
            // Also stops when bCmdLoop is false after the pick, so nothing is inserted.
            if (!bCmdLoop) return;
            if (!bComplete)
            {
                // View refresh is suspended while the object is located and added, and it is
                // turned back on whether setLocation succeeds or not.
                this.component.setRefreshViews(false);
                csiRifInfo Global=getGlobal();
                // Points are made relative to the global origin: a pick at (105, 210) with origin
                // (100, 200, 0) gives (5, 10, 0). The object is added, stored as lastObject and
                // drawn only when setLocation succeeds.
                if (csiObj.setLocation(this.getCsiDrawMode(), points[0]-Global.x, points[1]-Global.y ,0-Global.z,ref req,1))
                {   this.component.addNewObject(csiObj);
                    lastObject=csiObj;
                    this.component.setRefreshViews(true);
                    csiDrawMode cMode = this.getCsiDrawMode();
                    csiObj.draw(cMode);
                    this.redraw();
                }
                else this.component.setRefreshViews(true);
            }
            else
            {
                // The editor opens for a new object of this type, with objID 0 and the prepared
                // object as its default.
                melnoMex.frmDataEditor frmObj = new melnoMex.frmDataEditor();
                frmObj.config = new melnoMex.frmDataEditor.Config(this.component, csiObj.csiType());
                frmObj.objID = 0;
                frmObj.IsNew = true;
                frmObj.defaultCsiObject = csiObj;
                csiObject.csiNewObjectRequest request=new csiObject.csiNewObjectRequest();
                // The location is set before the editor opens, so the dialog starts from the
                // picked point, made relative to the global origin. The object is added only
                // when the dialog returns OK.
                csiRifInfo Global=getGlobal();
                // The result of setLocation is not checked in this branch.
                csiObj.setLocation(this.getCsiDrawMode(), points[0]-Global.x, points[1]-Global.y, 0-Global.z, ref request, 1);
                if (frmObj.ShowDialog() == DialogResult.OK)
                {
                    this.component.addNewObject(csiObj);
                    // The object is drawn with a new draw mode built from this view and its
                    // current drawmode.
                    csiObj.draw(new csiDrawMode(this, this.drawmode, true,true));
                }

            }
        }
    }
}
