/*
 * Builds CAD entities in the view's VectorDraw document, either interactively or from coordinates
 * supplied by callers. The interactive insert methods (circle, block, section, view) gather points
 * through commands, getPoint and getLine. They pass those coordinates to the csiObject through
 * setLocation and register it with component. The 3D builders add faces, boxes, sweeps and
 * polyfaces to the active layout. Most of them stamp the new entity with the pending tooltip,
 * clear that tooltip, and label the entity with getLink(). The Start/Add pairs and the four-point
 * add3DFace share the Points/nPoints buffer, which the End overloads then consume. add3DWall
 * splits a wall around its openings and builds each piece through CreaSezioneMuro.
 */
using selbeZa;
using melnoMex;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdSelections;

namespace lorveTro
{   
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView
    {
        /// <summary>
        /// Lets the user draw a circle with the CIRCLE command, turns it into a polygon outline and
        /// gives that outline to csiObj as its location. It returns false, and adds nothing, when
        /// the command does not succeed.
        /// </summary>
        public bool insertNewObjectByCircle(csiObject csiObj, bool bComplete)
        {
            setFocus();
            this.bComplete = bComplete;

            // Pointer mode 0 is held while the command runs and mode 1 is restored afterwards,
            // whatever the command's outcome.
            setMousePointer(0);

            // osnap
            setOSSnap(csiObj.osnapmode(getCsiDrawMode()));

            // activeJobType is non-empty only while the CIRCLE command runs, and it is cleared
            // straight after.
            activeJobType = "CmdCircle";
            this.setActiveFillMode(0); // no fill
            bool bOk = commandAction("CIRCLE");
            activeJobType = "";

            setMousePointer(1);

            if (bOk)
            {
                // The cast assumes the last entity is the circle the command just created; any
                // other entity type there would throw InvalidCastException.
                vdCircle c = (vdCircle)getLast();

                double x = c.Center.x;
                double y = c.Center.y;
                double r = c.Radius;

                // calcCoordsCircle is given twice the radius, so a drawn radius of 5 is passed as
                // 10.
                point3D[] pts = selbeZa.shapes.calcCoordsCircle(x, y, r*2);
                double[] xx = new double[pts.Length];
                double[] yy = new double[pts.Length];

                // The loop is 1-based, and each step copies pts[i-1] into parallel x and y arrays;
                // the z of each point is dropped.
                for (int i = 1; i <= pts.Length; i++)
                {
                    xx[i - 1] = pts[i - 1].x;
                    yy[i - 1] = pts[i - 1].y;
                }

                csiObject.csiNewObjectRequest rr = new csiObject.csiNewObjectRequest();
                // z values are passed as null, so the object receives planar coordinates only.
                csiObj.setLocation(this.getCsiDrawMode(), xx, yy, (double[])null, ref rr, 1);
                
                // The object is registered with the component and remembered as lastObject before
                // it is drawn.
                this.component.addNewObject(csiObj);
                this.lastObject = csiObj;

                csiObj.draw(new selbeZa.csiDrawMode(this, drawmode, true, true));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts a block placement: it stores the object, asks for a base point and inserts the
        /// object's block reference there. If the point pick is cancelled, nothing is inserted and
        /// bDrawing is left unchanged.
        /// </summary>
        public void insertNewObjectByBlock(csiObject csiObj, bool bComplete)
        {
            this.csiObj = csiObj;
            this.bComplete = bComplete;

            // Sends a synthetic left-button press and release through the Win32 mouse_event flags
            // 0x0002 and 0x0004.
            mouse_event(0x0002 + 0x0004, CsiDraw.Left + CsiDraw.Width/ 2, CsiDraw.Top + CsiDraw.Height / 2, 0, 0);

            prompt(csiObj.objectName()+": Selezionare punto base");

            // A null result means the user cancelled the pick.
            point1 = getPoint();
            if (point1 == null) return;
            
            string blockName = csiObj.getBlockRef(this.drawmode);
            // The inserted block is kept in eBlkIns, and bDrawing is set once insertion has
            // succeeded.
            eBlkIns = insertBlock(point1, blockName, 1.0f, csiObj.getBlockInsert(0)[1], 0);
            changeOrder(eBlkIns, 1);
            bDrawing = true;
        }

        /// <summary>
        /// Places a section from a user-drawn line. The object is located at the two picked points
        /// with z = 0, validated through its insert check, and registered. Then the objects of the
        /// allowed types inside the line's window are collected, ordered and saved into the
        /// section.
        /// </summary>
        public void insertNewSection(csiObject csiObj)
        {
            this.csiObj = csiObj;
            setFocus();
            setMousePointer(0);

            setOSSnap(csiObj.osnapmode(getCsiDrawMode()));

            activeJobType = "CmdLine";
            // Cancelling the first pick restores the pointer and returns before anything is
            // located or added.
            point1 = getPoint();
            if (point1 == null)
            {
                setMousePointer(1);
                return;
            }

            // The second point is taken as a line rubber-banded from point1.
            point2 = getLine(point1);
            activeJobType = "";

            setMousePointer(1);

            csiObj.setLocation
            (            
                this.getCsiDrawMode(),
                point1[0],
                point1[1],
                0,
                point2[0],
                point2[1],
                0
            );

            csiCheck c = csiObj.getCheck(csiObject.checkMode.insert);
            Trace.Assert(c != null, "l'oggetto " + csiObj.objectName() + " non ha implementato la getCheck()!");
            // On a failed check the status is shown and the method returns before addNewObject, so
            // the object is never registered.
            if (!c.bResult)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile inserire l'elemento: " + c.status);
                this.redraw();
                return;
            }

            // csiObj must be a csiSection here; any other type throws InvalidCastException before
            // the object is added.
            csiSection oSect = (csiSection)csiObj;

            this.component.addNewObject(csiObj);

            // Widens a degenerate window so the selection has area. For example (0,5)-(20,5)
            // becomes (0,5)-(20,15). The object's location was already set from the unchanged
            // points.
            if (point2[1] == point1[1]) point2[1] += 10.0f;
            if (point2[0] == point1[0]) point2[0] += 10.0f;

            // calcola filtro
            vdSelection vd = addSelection("Sezione");
            selectSelection(vd, "C", point1, point2);

            // getFilter supplies the type codes that the section accepts; figures of other types
            // are skipped.
            List<int> lID_OK = oSect.getFilter();
            List<csiObjectInSelection> oList = new List<csiObjectInSelection>();

            // The loop is 1-based over the temporary selection; null entries are skipped.
            for (int i = 1; i <= vd.Count; i++)
            {
                vdFigure f = vd[i - 1];
                if (f == null) continue;

                // Labels are expected as "type.id". Convert throws on non-numeric parts, and on a
                // type beyond 32767.
                string[] v = f.Label.Split('.');
                if (v.Length != 2) continue;

                int ot_type = Convert.ToInt16(v[0]);
                if (!lID_OK.Contains(ot_type)) continue;

                bool bAddIt = true;
                int objID = Convert.ToInt32(v[1]);
                double dist = 0;

                // The distance is planar, from the figure's bounding-box centre to the section's
                // X,Y. A centre at (3,4) with the section at (0,0) gives 5.
                var t1 = getCenterBoundingBox(f);
                dist = Math.Sqrt(Math.Pow(t1.x - oSect.X, 2) + Math.Pow(t1.y - oSect.Y, 2));
                // This assumes component.getObject returns an object for every accepted type code.
                var oObj = new csiObjectInSelection(component.getObject(ot_type).objectName(), ot_type, objID, dist);


                // One object can appear through several figures. Only the first figure of each
                // (type, id) pair is kept, together with its distance.
                foreach (var v1 in oList)
                {
                    if (v1.ot_type == oObj.ot_type && v1.objID == oObj.objID)
                    {
                        bAddIt = false;
                        break;
                    }
                }

                if (bAddIt)
                    oList.Add(oObj);
            }

            // The order comes from csiObjectInSelection's own comparison.
            oList.Sort();
            // The temporary "Sezione" selection is removed once the sorted list has been saved.
            oSect.saveElements(oList.ToArray());
            removeSelection(vd);

            csiObj.draw(new selbeZa.csiDrawMode(this, drawmode, true, true));

            this.redraw();
            return;
        }

        /// <summary>
        /// Shows the insert-view dialog and, when it returns OK, creates a csiVista for the chosen
        /// object. The insertion point is either picked by the user or read from the dialog. The
        /// view is drawn only when csiVista.add returns one.
        /// </summary>
        public void insertView()
        {
            frmInsertView F = new frmInsertView();
            F.component = this.component;
            if (F.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // pts starts at the origin and is later replaced by the picked array, or filled
                // from the dialog's X,Y.
                double[] pts = new double[2] { 0, 0 };
                double X = 0;
                double Y = 0;

                if (F.bInsertion)
                {
                    pts = this.getPoint("Seleziona punto di inserimento:");
                    if (!object.Equals(pts, null))
                    {
                        X = pts[0];
                        Y = pts[1];
                    }
                    // The prompt is cleared before the cancel check, so it never stays on screen
                    // after a cancelled pick.
                    this.prompt("");
                    if (object.Equals(pts, null)) return;
                }
                else
                {
                    X = F.X;
                    Y = F.Y;
                    pts[0] = X;
                    pts[1] = Y;
                }

                csiObject csiObj = F.csiObj;
                if (!object.Equals(csiObj, null))
                {
                    // This local hides the view's drawmode field within the block and holds the
                    // dialog's mode as text.
                    string drawmode = F.drawmode.ToString();
                    string viewmode = F.viewmode.ToString();
                    csiVista oVie = csiVista.add(this.component, this.csiObjDraw.getLink(), csiObj.objectName(),
                        csiObj.ID, csiObj.getVarS("Nome"), drawmode, viewmode, pts[0], pts[1], F.scalaX, F.scalaY, F.rotation);
                    if (oVie != null) oVie.draw(this.getCsiDrawMode());
                }
            }
        }

        /// <summary>
        /// Creates topographic points for the figures the user selects, each at the territory's
        /// elevation for its x,y. A figure linked to a csiProduct contributes its loaded
        /// coordinates. A figure with no link contributes its grip points. title must not be null,
        /// because Equals is called on it.
        /// </summary>
        public void quotaObjects(string title)
        {            
            if (!title.Equals(""))
            {
                prompt(title);
            }

            vdSelection vd = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");            
            // The prompt is cleared before the null check, so cancelling leaves no prompt behind.
            if (vd == null) return;

            selbeZa.csiTerritorio oTer = (selbeZa.csiTerritorio)component.getTerritorio();
            // Without a territory no elevation can be computed, so the whole selection is ignored.
            if (oTer == null) return;

            int n = 0;
            csiObject q = null;
            foreach (vdFigure f in vd)
            {
                var l = getObjectLink(f);
                if (l != null)
                {
                    var o = l.getCsiObject(component);
                    csiProduct P=null;
                    try
                    {
                        // P stays null for a linked object that is not a csiProduct; such figures
                        // add no points and do not fall back to grip points.
                        P = o as csiProduct;
                    } catch
                    {
                    }
                    if (P != null)
                    {
                        // P.coords is replaced by the result of loadCoords(0) before the points
                        // are created.
                        P.coords = P.loadCoords(0);
                        if (P.coords != null && P.coords.Length >0)
                        {
                            foreach (var pt in P.coords)
                            {
                                q = selbeZa.csiPuntoTopografico.add(component, "",
                                    new point3D(pt.x,pt.y, oTer.getZ(pt.x, pt.y, selbeZa.uSdM.m, true)));
                                if (q != null) q.redraw();
                                n++;
                            }
                        }
                    }

               }
               else
               {
                    // A figure with no link uses its own grip points, with z taken from the
                    // territory.
                    var gPoints = f.GetGripPoints();
                    foreach (var pt in gPoints)
                    {
                        q = selbeZa.csiPuntoTopografico.add(component, "",
                            new point3D(pt.x, pt.y, oTer.getZ(pt.x, pt.y, selbeZa.uSdM.m, true)));
                        if (q != null)
                            q.redraw();
                        n++;
                    }
                }
            }

            // n counts every add attempt, including those that return null, and the document is
            // redrawn only when at least one attempt was made.
            if (n > 0)
                CsiDraw.ActiveDocument.Redraw(true);

            return;
        }

        /// <summary>
        /// Resets the shared point buffer to max rows of x,y,z and sets the fill. Start must come
        /// before any Add; adding more than max points throws IndexOutOfRangeException.
        /// </summary>
        public void multiline3DStart(csiColor brushColor, string brushHatch, int max)
        {
            nPoints = 0;
            Points = new double[max, 3];
            setFill(brushColor, brushHatch, 255);
        }
        
        public void multiline3DAdd(double x, double y, double z)
        {
            // x and y pass through convX/convY, and z passes through convZ, which also depends on
            // x and y.
            Points[nPoints, 0] = convX(x, y);
            Points[nPoints, 1] = convY(x, y);
            Points[nPoints, 2] = convZ(x, y, z);
            nPoints++;
        }

        /// <summary>
        /// Delegates to the two-argument overload, with 0 as the second argument.
        /// </summary>
        public string multiline3DEnd(bool bClose)
        {
            return multiline3DEnd(bClose, 0);
        }

        /// <summary>
        /// Uses the same Points/nPoints buffer as multiline3DStart, so interleaving a polyline with
        /// a multiline overwrites one with the other.
        /// </summary>
        public void polyline3DStart(csiColor brushColor, string brushHatch, int max)
        {
            nPoints = 0;
            Points = new double[max, 3];
            setFill(brushColor, brushHatch, 255);
        }

        public void polyline3DAdd(double x, double y, double z)
        {
            Points[nPoints, 0] = convX(x, y);
            Points[nPoints, 1] = convY(x, y);
            Points[nPoints, 2] = convZ(x, y, z);
            nPoints++;
        }        

        /// <summary>
        /// Delegates to the two-argument overload, with 0 as the second argument.
        /// </summary>
        public string polyline3DEnd(bool bClose)
        {
            return polyline3DEnd(bClose, 0);
        }        

        /// <summary>
        /// Builds a prism from six 3D faces. The base is an l by w rectangle at height z, rotated
        /// by a degrees about (x,y). The top edge at the start (x,y) side sits at z+h1, and the top
        /// edge at the far end sits at z+h2, so unequal heights give a sloping top. These
        /// coordinates do not pass through convX/convY/convZ.
        /// </summary>
        public void addTrapezio3D(double x, double y, double z, double l, double w, double h1, double h2, double a)
        {
            point3D p1 = new point3D();
            point3D p2 = new point3D();
            point3D p3 = new point3D();
            point3D p4 = new point3D();
            point3D p5 = new point3D();
            point3D p6 = new point3D();
            point3D p7 = new point3D();
            point3D p8 = new point3D();

            face3D f = new face3D();
           
            // Converts degrees to radians, so 90 becomes π/2.
            double ar = a * Math.PI / 180;


            p1.set(x, y, z);
            // Each corner is the origin plus s along the direction (cos, sin) and t along its left
            // normal (−sin, cos). With a=0, l=4 and w=2 the base is (0,0), (4,0), (4,2), (0,2).
            double x1 = x + l * Math.Cos(ar);
            double y1 = y + l * Math.Sin(ar);
            p2.set(x1, y1, z);
            x1 = x + l * Math.Cos(ar) - w*Math.Sin(ar);
            y1 = y + l * Math.Sin(ar) + w*Math.Cos(ar);
            p3.set(x1, y1, z);
            x1 = x + 0  * Math.Cos(ar) - w*Math.Sin(ar);
            y1 = y + 0  * Math.Sin(ar) + w*Math.Cos(ar);
            p4.set(x1, y1, z);
            // The zero terms keep the same formula shape, so p5 is p1 raised by h1 and p6 is p2
            // raised by h2.
            x1 = x + 0  * Math.Cos(ar) - 0*Math.Sin(ar);
            y1 = y + 0  * Math.Sin(ar) + 0*Math.Cos(ar);
            p5.set(x1, y1, z+h1);
            x1 = x + l  * Math.Cos(ar) - 0*Math.Sin(ar);
            y1 = y + l  * Math.Sin(ar) + 0*Math.Cos(ar);
            p6.set(x1, y1, z+h2);
            x1 = x + l  * Math.Cos(ar) - w*Math.Sin(ar);
            y1 = y + l  * Math.Sin(ar) + w*Math.Cos(ar);
            p7.set(x1, y1, z+h2);
            x1 = x + 0 * Math.Cos(ar) - w *Math.Sin(ar);
            y1 = y + 0 * Math.Sin(ar) + w *Math.Cos(ar);
            p8.set(x1, y1, z+h1);


            // p1-p2-p3-p4
            f.set(p1, p2, p3, p4);
            CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(f.get());

            // p1-p2-p6-p5
            f.set(p1, p2, p6, p5);
            CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(f.get());

            // p2-p3-p7-p6
            f.set(p2, p3, p7, p6);
            CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(f.get());

            // p4-p3-p7-p8
            f.set(p4, p3, p7, p8);
            CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(f.get());

            // p1-p4-p8-p5
            f.set(p1, p4, p8, p5);
            CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(f.get());

            // p5-p8-p7-p6
            f.set(p5, p8, p7, p6);
            CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(f.get());

            // Only the last entity added, the top face, receives the tooltip and the link label;
            // the other five faces get neither.
            vdFigure e = CsiDraw.ActiveDocument.ActiveLayOut.Entities[CsiDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];
            if (e != null) { e.ToolTip = tooltip; tooltip = ""; e.Label = getLink(); }
        }

        /// <summary>
        /// Calls CmdCone with equal bottom and top radii, which gives a cylinder of height h. x,y
        /// are converted, while z is passed unconverted.
        /// </summary>
        public void addCilindro(double x, double y, double z, double raggio, double h)
        {
            int TopRadius = 30;
            CsiDraw.ActiveDocument.CommandAction.CmdCone(new gPoint(convX(x, y), convY(x, y), z), raggio, raggio, h, TopRadius);

            vdFigure e = getLast();
            if (e != null) { e.ToolTip = tooltip; tooltip = ""; e.Label = getLink(); }            
        }

        // coordinate relative
        public void addRectangle3D(double x, double y, double z, double l, double w, double h, double a)
        {
            // The base corner is converted in x,y only; l, w, h and the angle a go straight to
            // CmdBox3d.
            CsiDraw.ActiveDocument.CommandAction.CmdBox3d(new gPoint(convX(x, y), convY(x, y), z), l, w, h, a);

            vdFigure e = getLast();
            if (e != null) { e.ToolTip = tooltip; tooltip = ""; e.Label = getLink(); }

        }
        
        /// <summary>
        /// Sweeps a circle of the given radius along the 3D path given by the rows of points (an
        /// N×3 array). The entity is added, and the tooltip consumed, only when the sweep succeeds.
        /// </summary>
        public void add3DPipe(double[,] points, double radius)
        {
            vdPolyline p = new vdPolyline(CsiDraw.ActiveDocument);
            // points.Length / 3 is the row count of an N×3 array.
            for (int i = 1; i <= (points.Length / 3); i++)
            {
                p.AppendVertex(new VectorDraw.Geometry.Vertex(new gPoint(points[i - 1, 0], points[i - 1, 1], points[i - 1, 2])));
            }

            vdCircle c = new vdCircle(CsiDraw.ActiveDocument);
            c.Radius = radius;

            VectorDraw.Professional.vdFigures.vdPolyface polyface = new vdPolyface();
            if (polyface.Generate3dPathSection(p, c, new gPoint(0, 0, 0), 0, 1.0))
            {
                polyface.Layer = CsiDraw.ActiveDocument.ActiveLayer;
                polyface.ToolTip = tooltip; tooltip = "";
                polyface.Label = getLink();
                polyface.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(polyface);
            }
        }

        /// <summary>
        /// Builds a straight wall from solid pieces around its openings. The axis runs from the
        /// first to the second row of points; any further rows are ignored. The code walks along
        /// the axis with currentX and emits a piece before each opening, pieces below and above it,
        /// two jambs and a thin pane. A final piece runs to the wall's end.
        /// </summary>
        public void add3DWall(double[,] points, double wallWidth, double wallHeight, int align, List<Apertura3D> apertureList)
        {
            var doc = CsiDraw.ActiveDocument;

            // At least two rows are needed to define the axis.
            if ((points.Length / 3) < 2) return;

            vdPolyline segmentoMuro = new vdPolyline(doc);
            for (int i = 0; i < (points.Length / 3); i++)
            {
                segmentoMuro.AppendVertex(new VectorDraw.Geometry.Vertex(new gPoint(points[i, 0], points[i, 1], points[i, 2])));
            }

            gPoint startPoint = segmentoMuro.VertexList[0];
            gPoint endPoint = segmentoMuro.VertexList[1];

            // The length is a 3D distance, while the angle comes from x,y only.
            double wallLength = startPoint.Distance3D(endPoint);
            var angle = selbeZa.geometry.calcAngle(startPoint.x, startPoint.y, endPoint.x, endPoint.y);

            // Ordina i vani per posizione
            apertureList.Sort((a, b) => a.xLocal.CompareTo(b.xLocal));

            double currentX = 0;
            foreach (var v in apertureList)
            {
                // Muro prima del vano
                if (v.xLocal > currentX)
                {
                    // This solid piece fills the gap from currentX to the opening. For example,
                    // with wallLength 5 and an opening at xLocal 1 of width 1.2, the piece runs
                    // from 0 to 1. Overlapping openings produce no gap piece.
                    double lunghezzaMuro = v.xLocal - currentX;
                    CreaSezioneMuro(doc, startPoint, angle, currentX, lunghezzaMuro, wallWidth, wallHeight, align, 0, CsiDraw.ActiveDocument.ActivePenColor, 0);
                }

                // Muro sotto il vano
                if (v.bottomOffset > 0)
                {
                    // An opening thickness of zero or less falls back to the wall width.
                    var thick = v.thickness > 0 ? v.thickness : wallWidth;
                    CreaSezioneMuro(doc, startPoint, angle, v.xLocal, v.width, thick, v.bottomOffset, align, 0, CsiDraw.ActiveDocument.ActivePenColor, 0);
                }

                // Muro sopra il vano
                var y = v.bottomOffset + v.height;
                // y is the top of the opening. For example, with bottomOffset 0.9, height 1.2 and
                // wallHeight 2.7, the piece above is 0.6 high and starts at z 2.1.
                if (y < wallHeight)
                {
                    var thick = v.thickness > 0 ? v.thickness : wallWidth;
                    CreaSezioneMuro(doc, startPoint, angle, v.xLocal, v.width, thick, wallHeight - y, align, y, CsiDraw.ActiveDocument.ActivePenColor, 0);
                }

                // Spalle laterali del vano
                if (v.height > 0)
                {
                    // Two jambs, each 0.10 long along the axis, sit inside the opening's ends and
                    // span its height, starting at bottomOffset.
                    double sillDepth = v.bottomOffset;
                    double sillHeight = v.height;
                    double sillThickness = v.thickness > 0 ? v.thickness : wallWidth;
                    double spallaDepth = 0.10;

                    // Spalla sinistra
                    CreaSezioneMuro(doc, startPoint, angle, v.xLocal, spallaDepth, sillThickness, sillHeight, align, sillDepth, CsiColor2VdColor(csiColor.grey), 0.0);

                    // Spalla destra
                    CreaSezioneMuro(doc, startPoint, angle, v.xLocal + v.width - spallaDepth, spallaDepth, sillThickness, sillHeight, align, sillDepth, CsiColor2VdColor(csiColor.grey), 0);
                }
                // Solo davanzale (soglia) se presente
                if (v.height > 0)
                {
                    // A pane 0.02 thick spans the full opening and is shifted toward the middle of
                    // v.thickness. With a thickness of 0.3 the offset is 0.14.
                    double thickness = 0.02;
                    double offsetPersonalizzato = (v.thickness - thickness) / 2;

                    CreaSezioneMuro(doc, startPoint, angle, v.xLocal, v.width, thickness, v.height, align, v.bottomOffset, CsiColor2VdColor(csiColor.acqua), offsetPersonalizzato);
                }
                // The next gap starts at the opening's far end; in the example above, 2.2, which
                // leaves a trailing piece 2.8 long.
                currentX = v.xLocal + v.width;
            }

            // Ultimo muro dopo l’ultimo vano
            if (currentX < wallLength)
            {
                double lunghezzaMuro = wallLength - currentX;
                CreaSezioneMuro(doc, startPoint, angle, currentX, lunghezzaMuro, wallWidth, wallHeight, align, 0, CsiDraw.ActiveDocument.ActivePenColor, 0);
            }
            // The link is cleared so later entities do not inherit this wall's label.
            setLink("");
        }

        /// <summary>
        /// Builds one box-shaped piece: a spessore × altezza rectangle swept along a path of length
        /// lunghezza that runs in direction alfa. The path starts xStart along the axis from p0, is
        /// raised by zOffset and is shifted sideways by the alignment and the custom offset. The
        /// piece is added, and the tooltip consumed, only on success.
        /// </summary>
        public void CreaSezioneMuro(vdDocument doc, gPoint p0, double alfa, double xStart, double lunghezza, double spessore, double altezza, int align, double zOffset, vdColor colore, double offsetPersonalizzato)
        {
            double px = p0.x + xStart * Math.Cos(alfa);
            double py = p0.y + xStart * Math.Sin(alfa);
            double pz = p0.z + zOffset;

            double deltaX = 0, deltaY = 0;
            // The shift follows the left normal (−sin, cos). align 0 shifts by half the thickness,
            // align 2 by the full thickness, and any other value not at all. For example, alfa =
            // 0, spessore 0.3 and align 0 give deltaY 0.15.
            if (align == 0)
            {
                deltaX = -(spessore / 2.0) * Math.Sin(alfa);
                deltaY = (spessore / 2.0) * Math.Cos(alfa);
            }
            else if (align == 2)
            {
                deltaX = -(spessore) * Math.Sin(alfa);
                deltaY = (spessore) * Math.Cos(alfa);
            }
            deltaX += offsetPersonalizzato * -Math.Sin(alfa);
            deltaY += offsetPersonalizzato * Math.Cos(alfa);

            gPoint pa = new gPoint(px + deltaX, py + deltaY, pz);
            gPoint pb = new gPoint(pa.x + lunghezza * Math.Cos(alfa), pa.y + lunghezza * Math.Sin(alfa), pa.z);

            vdPolyline path = new vdPolyline(doc);
            path.VertexList.Add(pa);
            path.VertexList.Add(pb);

            vdRect profilo = new vdRect(doc) { Width = spessore, Height = altezza };

            vdPolyface muro = new vdPolyface();
            if (muro.Generate3dPathSection(path, profilo, new gPoint(0, 0, 0), 0, 1.0))
            {
                muro.Layer = doc.ActiveLayer;
                muro.ToolTip = tooltip; tooltip = "";
                muro.Label = getLink();
                muro.PenColor = colore;
                doc.ActiveLayOut.Entities.Add(muro);                
            }
        }

        /// <summary>
        /// Delegates with a null colour.
        /// </summary>
        public void add3DPolyface(point3D[] points, int[,] faces, string[] ops)
        {
            add3DPolyface(points, faces, ops, null);
        }

        /// <summary>
        /// Builds a polyface from vertices and from face rows of five integers each (faces.Length /
        /// 5 rows). It adds the polyface to the active layout, then applies the ops in order
        /// followed by the global offset. It then stamps the tooltip and the link.
        /// </summary>
        public void add3DPolyface(point3D[] points, int[,] faces, string[] ops, csiColor trueColor)
        {
            int nVertices = points.Length;
            int nFaces = faces.Length / 5;
            
            VectorDraw.Professional.vdFigures.vdPolyface polyface = new vdPolyface();
            polyface.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            polyface.setDocumentDefaults();

            for (int i = 1; i <= nVertices; i++)
            {
                polyface.VertexList.Add(new gPoint(points[i-1].x, points[i-1].y, points[i-1].z));
            }

            for (int j = 1; j <= nFaces; j++)
            {
                polyface.AddFaceItem(faces[j - 1, 0], faces[j - 1, 1], faces[j - 1, 2], faces[j - 1, 3], faces[j - 1, 4]);
            }

            polyface.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
            
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(polyface);

            if (polyface != null)
            {
                // operazioni del comando                
                if (ops != null && ops.Length > 0)
                {
                    foreach (string op in ops)
                    {
                        VectorDraw.Geometry.Matrix m = new VectorDraw.Geometry.Matrix();
                        string[] v = op.Split('=');
                        if (v.Length >= 2)
                        {
                            if (v[0].Equals("ROTATE_X"))
                            {
                                // ruota su x
                                m.RotateXMatrix(Convert.ToDouble(v[1]) * Math.PI / 180);
                            }
                            else if (v[0].Equals("ROTATE_Y"))
                            {
                                // ruota su y
                                m.RotateYMatrix(Convert.ToDouble(v[1]) * Math.PI / 180);
                            }
                            else if (v[0].Equals("ROTATE_Z"))
                            {
                                // ruota su z
                                m.RotateZMatrix(Convert.ToDouble(v[1]) * Math.PI / 180);
                            }
                            else if (v[0].Equals("TRANSLATE"))
                            {
                                // trasla
                                string[] vv = v[1].Split(';');
                                if (vv.Length==3)
                                    m.TranslateMatrix(Convert.ToDouble(vv[0]), Convert.ToDouble(vv[1]), Convert.ToDouble(vv[2]));
                            }
                            else if (v[0].Equals("SCALE"))
                            {
                                // scala
                                string[] vv = v[1].Split(';');
                                if (vv.Length==3)
                                    m.ScaleMatrix(Convert.ToDouble(vv[0]), Convert.ToDouble(vv[1]), Convert.ToDouble(vv[2]));
                            }
                        }
                        polyface.Transformby(m);
                    }
                }

                // sposta l'oggetto
                if (GlobalOx != 0 || GlobalOy != 0 || GlobalOz != 0)
                {
                    VectorDraw.Geometry.Matrix m = new VectorDraw.Geometry.Matrix();
                    m.TranslateMatrix(GlobalOx, GlobalOy, GlobalOz);
                    polyface.Transformby(m);
                }

                polyface.ToolTip = tooltip; tooltip = "";
                polyface.Label = getLink();                
            }            
        }

        /// <summary>
        /// Turns ePolyline into a mesh at the given elevation, with or without a border. It returns
        /// the handle text of the last entity in the layout, or an empty string when that entry is
        /// null.
        /// </summary>
        public string polylineMesh(double elev, bool border)
        {
            if (border)
            {                
                CsiDraw.ActiveDocument.CommandAction.CmdPlineToMesh(ePolyline, elev, true);
            }
            else
            {
                CsiDraw.ActiveDocument.CommandAction.CmdPlineToMesh(ePolyline, elev, false);
            }
            vdFigure e = CsiDraw.ActiveDocument.ActiveLayOut.Entities[CsiDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];
            if (e != null) { e.ToolTip = tooltip; tooltip = ""; return e.Handle.ToString(); }
            return "";
        }

        /// <summary>
        /// Extrudes the planar outline made from the x,y of each row by tickness, using PushPull; z
        /// values are ignored. The tooltip and the link are cleared afterwards through their
        /// setters.
        /// </summary>
        public void addSolidoEstruso(double [,] points, double tickness)
        {
            vdPolyline p = new vdPolyline(CsiDraw.ActiveDocument);

            for (int i = 1; i <= (points.Length / 3); i++)
            {
                p.AppendVertex(new VectorDraw.Geometry.Vertex(new gPoint( points[i-1, 0], points[i-1, 1])));
            }

            VectorDraw.Professional.vdFigures.vdPolyface polyface = new vdPolyface();
            polyface.PenColor = CsiDraw.ActiveDocument.ActivePenColor;

            polyface.PushPull(p, tickness);
            polyface.Layer = CsiDraw.ActiveDocument.ActiveLayer;
            polyface.Label = getLink();
            polyface.ToolTip = tooltip;

            CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(polyface);

            setTooltip("");
            setLink("");
        }

        /// <summary>
        /// Builds a 3D face from the rows of points, taking x, y and z from each, adds it to the
        /// active layout and returns it, so that callers can stamp a tooltip and label.
        /// </summary>
        private  vdFigure add3DFace(double[,] points)
        {
            // disegna una 3dface
            vd3DFace F = new vd3DFace();

            // points dimension is obj.c.nPoints X 3
            VectorDraw.Geometry.gPoints p = new VectorDraw.Geometry.gPoints();

            for (int i = 1; i <= (points.Length / 3); i++)
            {
                p.Add(new VectorDraw.Geometry.gPoint((double)points[i - 1, 0], (double)points[i - 1, 1], (double)points[i - 1, 2]));
            }

            F.VertexList = p;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(F);
            return F;
        }

        private vdPolyface addPolyFace(double[,] vertexList, double [,] faceList)
        {
            // disegna una polyface
            vdPolyface F = new vdPolyface();
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(F);            
            return F;
        }
       
        /// <summary>
        /// Converts the four corners through convX/convY/convZ into the shared Points buffer, which
        /// replaces any polyline or multiline points still being collected.
        /// </summary>
        public void add3DFace(
            double x1, double y1, double z1,
            double x2, double y2, double z2,
            double x3, double y3, double z3,
            double x4, double y4, double z4
            )
        {

            Points = new double[4, 3];

            Points[0, 0] = convX(x1, y1);
            Points[0, 1] = convY(x1, y1);
            Points[0, 2] = convZ(x1, y1, z1);

            Points[1, 0] = convX(x2, y2);
            Points[1, 1] = convY(x2, y2);
            Points[1, 2] = convZ(x2, y2, z2);

            Points[2, 0] = convX(x3, y3);
            Points[2, 1] = convY(x3, y3);
            Points[2, 2] = convZ(x3, y3, z3);

            Points[3, 0] = convX(x4, y4);
            Points[3, 1] = convY(x4, y4);
            Points[3, 2] = convZ(x4, y4, z4);

            vdFigure e = add3DFace(Points);
            if (e != null) { e.ToolTip = tooltip; tooltip = ""; e.Label = getLink(); }

        }

        /// <summary>
        /// Fills 2n vertex rows, the base points first and then the top points, and n−1 side faces
        /// with 1-based indices. With n = 4 the first face is 1, 2, 6, 5. topface must hold at
        /// least as many points as baseface.
        /// </summary>
        public void add3DPolyface(point3D[] baseface, point3D[] topface)
        {
            int n = baseface.Length;

            // capisaldi superiori e inferiori
            double[,] p = new double[2 * n, 3];

            // facce
            double[,] v = new double[(n - 1), 5];

            for (int i = 1; i <= n; i++)
            {
                // base face
                p[i - 1, 0] = baseface[i - 1].x;
                p[i - 1, 1] = baseface[i - 1].y;
                p[i - 1, 2] = baseface[i - 1].z;

                // top face
                p[n + i - 1, 0] = topface[i - 1].x;
                p[n + i - 1, 1] = topface[i - 1].y;
                p[n + i - 1, 2] = topface[i - 1].z;
            }

            for (int i = 1; i <= (n - 1); i++)
            {
                v[i - 1, 0] = i;
                v[i - 1, 1] = i + 1;
                v[i - 1, 2] = i + (n + 1);
                v[i - 1, 3] = i + (n);
                v[i - 1, 4] = 1;
            }

            vdFigure e = addPolyFace(p, v);
            if (e != null) { e.ToolTip = tooltip; tooltip = ""; e.Label = getLink(); }
        }

        /// <summary>
        /// Delegates with null as the final argument.
        /// </summary>
        public string addBlock3d (double x, double y, double z,
                          string blockName,
                          double xscale,
                          double yscale,
                          double angle,
                          string objLink,
                          bool bSetOrigin)
        {
            return addBlock3d(x, y, z, blockName, xscale, yscale, angle, objLink, bSetOrigin, null);
        }
    }
}
