/*
 * Builds drawing content and runs interactive picks on the active VectorDraw document of a CAD
 * view. Block inserts, polylines and multilines are created at positions mapped through a global
 * reference (origin, rotation and scale held in the Global* fields). Each creation uses up the
 * pending tooltip and takes its label from getLink, so that label links the figure to a program
 * object. The pick helpers prompt the user, read points, rubber-band lines, selections or
 * rectangles, and leave their results in shared fields such as point1, point2, p and objSel, which
 * later calls read. OnMouseMove stretches and rotates the insert held in eBlkIns while drawing is
 * active.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
#region VectorDraw refs
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdSelections;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.Actions.AbstractAction;
using VectorDraw.Actions.Interface;
#endregion
namespace lorveTro
{
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView
    {
        #region blocks & grp's
        /// <summary>
        /// Inserts a block at a point in the global reference, fills its attributes and returns the
        /// insert handle as a string, or "" for an empty name, a failed load or a failed insert.
        /// Attribute values come from objLink when it is non-empty, otherwise from the current
        /// linked object unless its type is 904, otherwise from csiObjDraw. In every case a
        /// non-null attributes dictionary replaces parsing.
        /// </summary>
        public string addBlock3d(double x, double y, double z, string blockName, double xscale, double yscale, double angle, string objLink, bool bSetOrigin, Dictionary<string, string> attributes)
        {
            if (blockName == "")
                return "";
            // Dots in the file name become underscores. insertBlock runs
            // Path.GetFileNameWithoutExtension on the name again, and without this "door.v2" would
            // be cut back to "door" there and miss the block renamed below.
            string name = Path.GetFileNameWithoutExtension(blockName);
            name = name.Replace('.', '_');
            // The insertion point is converted into the global reference. Only x and y are rotated
            // and scaled; z is just offset by GlobalOz.
            p1_3D[0] = convX(x, y);
            p1_3D[1] = convY(x, y);
            p1_3D[2] = convZ(x, y, z);
            // The block is looked up by its cleaned name, so a block loaded earlier is reused. It
            // is loaded from the file only when absent, and then redefined.
            vdBlock block = findBlock(name);
            if (block == null)
            {
                block = loadBlock(blockName, true);
                if (block == null)
                    return "";
            }
            // The block is renamed to the cleaned name, so the findBlock inside insertBlock and
            // later calls to this method find it under that name.
            block.Name = name;
            double[] bb = getBlockBoundingBox(block);
            // The origin is moved only when the first two bounding-box values are not both zero
            // and the caller asked for it. The new origin is (bb[0], bb[1], bb[2]).
            if ((bb[0] != 0) || (bb[1] != 0))
            {
                if (bSetOrigin)
                    block.Origin = new gPoint(bb[0], bb[1], bb[2]);
            }
            // Both scale factors are multiplied by GlobalScala, the same factor that convX and
            // convY apply to positions, so block size and placement scale together.
            eBlkIns = insertBlock(p1_3D, name, xscale * GlobalScala, yscale * GlobalScala, angle);
            if (eBlkIns == null)
                return "";
         
            // insertBlock has already added the insert to the layout. It is also registered in the
            // active view's entity list when a view is active.
            if (activeView != null)
                activeView.entities.Add(eBlkIns);
            // The pending tooltip belongs to this one figure and is cleared right after use, so it
            // does not carry over to the next figure.
            eBlkIns.ToolTip = tooltip;
            tooltip = "";
            eBlkIns.Label = getLink();
            if (bSfondo)
                changeOrder(eBlkIns, 1);
            // Default attributes must exist before SetAttribValue can fill them in the loop below.
            eBlkIns.CreateDefaultAttributes();
            // Attributes are filled only when a current linked object is set, meaning both its
            // type and its index are non-zero. Otherwise the insert keeps its default attribute
            // values.
            if (link_ot_type != 0 && link_index != 0)
            {
                string objName = component.getObject(link_ot_type).objectName();
                int index = component.getIndexObject(link_ot_type, link_index);
                component.setCurrentObject(link_ot_type, index);
                object[] ob = getInsertAttributes(eBlkIns);
                // The loop walks the insert's attribute definitions in order. Each TagString is
                // the tag that gets resolved and written back.
                for (int j = 1; j <= ob.Length; j++)
                {
                    string attr = (ob[j - 1] as vdAttribDef).TagString;
                    int index1 = component.getIndexObject(link_ot_type, link_index);
                    string sVal = "";
                    csiParser p = new csiParser(component);
                    // A non-empty objLink takes priority. It is resolved to an object, and the tag
                    // is evaluated as "objectName.tag" against that object. If the link resolves
                    // to nothing, the attribute is set to "".
                    if (!objLink.Equals(""))
                    {
                        csiObjectLink lnk = new csiObjectLink(objLink);
                        if (lnk != null)
                        {
                            csiObject otLink = lnk.getCsiObject(component);
                            if (otLink != null)
                            {
                                if (attributes == null)
                                {
                                    p.setTypeObj(otLink.csiType());
                                    p.setCurrent(otLink.objectName(), otLink.index);
                                    try
                                    {
                                        string var = otLink.objectName() + "." + attr;
                                        sVal = p.parse_var2(var);
                                        // The parser returns its input unchanged when the variable
                                        // is unknown. In that case the same tag is tried once on
                                        // the object's alternate properties object, if there is
                                        // one.
                                        if (sVal.Equals(var))
                                        {
                                            csiObject alt = otLink.getAlternateObjectProperties();
                                            if (alt != null)
                                            {
                                                var = alt.objectName() + "." + attr;
                                                sVal = p.parse_var2(var);

                                            }
                                        }
                                    }
                                    catch
                                    {
                                        component.addWarning("Attributo: " + sVal + " del blocco: " + blockName + " non trovato");
                                    }
                                }
                                else
                                {
                                    // TryGetValue sets sVal to null when the dictionary has no
                                    // entry for the tag, and that null is what gets written.
                                    sVal = "";
                                    attributes.TryGetValue(attr, out sVal);
                                }
                            }
                        }
                    }
                    else if (link_ot_type != 904)
                    {
                        // This branch handles the current linked object when its type is not 904.
                        // The tag "ObjectName" is answered directly with the object's name, and
                        // any other tag is parsed as "objName.tag".
                        if (attributes == null)
                        {
                            p.setTypeObj(link_ot_type);
                            p.setCurrent(objName, index1);
                            if (attr == "ObjectName")
                                sVal = component.getObject(link_ot_type).objectName();
                            else
                                sVal = p.parse_var2(objName + "." + attr);
                        }
                        else
                        {
                            sVal = "";
                            attributes.TryGetValue(attr, out sVal);
                        }

                    }
                    else
                    {
                        // For type 904 the values come from csiObjDraw instead of the linked
                        // object. A parse failure only logs a warning and keeps sVal at "".
                        if (attributes == null)
                        {
                            p.setTypeObj(csiObjDraw.csiType());
                            p.setCurrent(csiObjDraw.objectName(), csiObjDraw.index);
                            try
                            {
                                sVal = p.parse_var2(csiObjDraw.objectName() + "." + attr);
                            }
                            catch
                            {
                                component.addWarning("Attributo: " + sVal + " del blocco: " + blockName + " non trovato");
                            }
                        }
                        else
                        {
                            sVal = "";
                            attributes.TryGetValue(attr, out sVal);
                        }

                    }
                    // Each resolved value is written under its tag. Every definition gets a value,
                    // even an empty or null one.
                    eBlkIns.SetAttribValue(attr, sVal);
                }
            }
            eBlkIns.Invalidate();
            // The caller gets the document handle of the new insert as a decimal string.
            return eBlkIns.Handle.Value.ToString();
        }

        /// <summary>
        /// Turns the points collected in Points into one polyline with the current pen style,
        /// line-type scale and width. SplineFlag is cast straight to VdConstSplineFlag. The result
        /// is the handle string, or "" when no polyline was created.
        /// </summary>
        public string polyline3DEnd(bool bClose, int SplineFlag)
        {
            ePolyline = addPolyLine(Points, 3);
            if (ePolyline == null)
                return "";
            setPenStyle(ePolyline, (int)curPenStyle, curLTScale);
            ePolyline.PenWidth = PenWidth;
            if (bClose)
                ePolyline.Flag = VdConstPlineFlag.PlFlagCLOSE;
            else
                ePolyline.Flag = VdConstPlineFlag.PlFlagOPEN;
            // The integer is cast to the enum with no range check, so it must already be one of
            // the VdConstSplineFlag values.
            ePolyline.SPlineFlag = (VdConstSplineFlag) SplineFlag;
            // The pending tooltip is used up here, as in the block inserts.
            ePolyline.ToolTip = tooltip;
            tooltip = "";
            ePolyline.Label = getLink();
            ePolyline.Invalidate();
            return ePolyline.Handle.Value.ToString();
        }
        /// <summary>
        /// Builds a multiline from Points with the active multiline style and the active pen color.
        /// PenWidth is reused as the multiline scale factor. Unlike polyline3DEnd, bClose and
        /// SplineFlag are not applied.
        /// </summary>
        public string multiline3DEnd(bool bClose, int SplineFlag)
        {
            eMultiline = addMultiLine(Points, 3);
            if (eMultiline == null)
                return "";
            // The style is looked up by the name returned from getActiveMLStyle.
            eMultiline.MultilineStyle = CsiDraw.ActiveDocument.MultilineStyles.FindName(getActiveMLStyle());
            eMultiline.ScaleFactor = PenWidth;
            eMultiline.PenColor = CsiDraw.ActiveDocument.ActivePenColor;

            eMultiline.ToolTip = tooltip;
            tooltip = "";
            eMultiline.Label = getLink();
            eMultiline.Invalidate();
            return eMultiline.Handle.Value.ToString();
        }
        #endregion
        #region coordinate & transforms
        /// <summary>
        /// Sets origin, scale and rotation of the global reference. GlobalOz is left as it was.
        /// alfa is used by Math.Cos and Math.Sin, so it is in radians.
        /// </summary>
        public void setGlobal(double x, double y, double sc, double alfa)
        {
            GlobalOx = x;
            GlobalOy = y;
            GlobalScala = sc;
            GlobalAlpha = alfa;
        }
        /// <summary>
        /// Unlike the four-argument overload, this one also sets GlobalOz from rif.z.
        /// </summary>
        public void setGlobal(csiRifInfo rif)
        {
            GlobalOx = rif.x;
            GlobalOy = rif.y;
            GlobalOz = rif.z;
            GlobalScala = rif.sc;
            GlobalAlpha = rif.alfa;
        }
        /// <summary>
        /// The returned info always has z = 0. Passing it back to setGlobal(csiRifInfo) therefore
        /// sets GlobalOz to 0.
        /// </summary>
        public csiRifInfo getGlobal()
        {
            return new csiRifInfo(GlobalOx, GlobalOy, 0, GlobalScala, GlobalAlpha);
        }

        /// <summary>
        /// Rotates (x, y) by GlobalAlpha, adds the origin and scales the sum, origin included.
        /// Example: Ox=10, Oy=0, alpha=0, scale=2, x=3, y=4 gives x = (10+3)*2 = 26, and convY
        /// gives (0+4)*2 = 8.
        /// </summary>
        private double convX(double x, double y)
        {
            double rx = (GlobalOx + x * Math.Cos(GlobalAlpha) - y * Math.Sin(GlobalAlpha)) * GlobalScala;
            return rx;
        }
        private double convY(double x, double y)
        {
            double ry = (GlobalOy + x * Math.Sin(GlobalAlpha) + y * Math.Cos(GlobalAlpha)) * GlobalScala;
            return ry;
        }
        /// <summary>
        /// z is only offset and never scaled, unlike x and y.
        /// </summary>
        private double convZ(double x, double y, double z)
        {
            return GlobalOz + z;
        }
        #endregion
        #region get object & prompt
        /// <summary>
        /// Only the first selected figure is used, and the result is null when nothing is selected
        /// or that figure is not a polyline. With bDelete the figure is removed after its vertices
        /// are read.
        /// </summary>
        public point3D[] selectObjectPolyline(string title, bool bDelete, out string link)
        {
            link = "";
            List<point3D> points = new List<point3D>();
            prompt("Seleziona la polilinea:");
            vdSelection sel = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if ((sel != null) && (sel.Count > 0) && (sel[0] is vdPolyline))
            {
                vdFigure fig = sel[0];
                vdPolyline eg = fig as vdPolyline;
                link = eg.Label;
                // Vertices are copied one by one as x, y, z. The figure's Label comes back through
                // link.
                for (int i = 1; i <= eg.VertexList.Count; i++)
                {
                    points.Add(new point3D((eg.VertexList[i - 1] as gPoint).x, (eg.VertexList[i - 1] as gPoint).y, (eg.VertexList[i - 1] as gPoint).z));
                }
                if (bDelete)
                    removeItem(fig);
                return points.ToArray();
            }
            return null;
        }
        /// <summary>
        /// The array holds screen coordinates. They are truncated to integer pixels and passed to
        /// the layout hit test together with the arguments 10 and true.
        /// </summary>
        public vdFigure getEntityFromPOINT(double[] p)
        {
            Point pt = new Point((int)p[0], (int)p[1]);
            return CsiDraw.ActiveDocument.ActionLayout.GetEntityFromPoint(pt, 10, true);
        }
        /// <summary>
        /// Returns {x, y, z} of the picked point, or null when the pick does not succeed, for
        /// example when the user cancels.
        /// </summary>
        public double[] getPoint()
        {
            gPoint point1 = null;
            if (CsiDraw.ActiveDocument.ActionUtility.getUserPoint(out point1) == VectorDraw.Actions.StatusCode.Success)
                return new double[3] { point1.x, point1.y, point1.z };
            return null;
        }
        /// <summary>
        /// Stores the pick in point1 and shifts only x and y by the draw object's base point; z is
        /// left unchanged. Example: pick (105, 52), base (100, 50) gives (5, 2).
        /// </summary>
        public double[] getRelativePoint(string label)
        {
                point1 = getPoint(label);
                if (point1 == null)
                    return null;
                point3D p = getDrawObject().getBasePoint();
                point1[0] -= p.x;
                point1[1] -= p.y;
                return point1;
        }
        /// <summary>
        /// Starts a rubber-band line from point1 and returns the second point as {x, y, z}. It
        /// returns null when point1 is null or no point comes back.
        /// </summary>
        private double[] getLine(double[] point1)
        {
            if (point1 == null) return null;
            gPoint gp1 = new gPoint(point1[0], point1[1]);
            object obj = CsiDraw.ActiveDocument.ActionUtility.getUserRefPointLine(gp1);
            if (obj != null)
            {
                gPoint gp2 = (gPoint)obj;
                return new double[] { gp2[0], gp2[1], gp2[2] };
            }
            return null;
        }
        /// <summary>
        /// Returns 0 both for a null point and when getUserDist throws.
        /// </summary>
        private double getDist(double[] point1)
        {
            double r = 0;
            if (point1 != null)
            {
                gPoint gp1 = new gPoint(point1[0], point1[1]);
                try
                {
                    r = (double)CsiDraw.ActiveDocument.ActionUtility.getUserDist(gp1);
                }
                catch
                {

                }
            }
            return r;
        }
        /// <summary>
        /// Asks for two points: the second is picked with a rubber band from the first. The result
        /// is {x1, y1, x2, y2}. Both picks are kept in point1 and point2. Null is returned if
        /// either pick is cancelled.
        /// </summary>
        public double[] getLine(string label1, string label2)
        {
            setMousePointer(0);
            prompt(label1);
            point1 = getPoint();
            if (point1 == null)
            {
                prompt("");
                return null;
            }
            prompt(label2);
            point2 = getLine(point1);
            if (point2 == null)
            {
                prompt("");
                return null;
            }
            setMousePointer(1);
            prompt("");
            // Only the x and y of each point are returned; z is dropped.
            double[] p = new double[] { point1[0], point1[1], point2[0], point2[1] };
            // Any open loop is cancelled only after a successful pick of both points.
            if (isOpenLoops())
                cancelLoop(1);
            return p;
        }
        public void getDist()
        {
            prompt("Calcolo distanza");
            point1 = getPoint();
            // A cancelled pick ends the command with no distance, as the other picks end.
            if (point1 == null)
            {
                prompt("");
                return;
            }
            // The picked distance is divided by cUnitsConvert and shown with up to two decimals.
            // Example: a distance of 250 with a factor of 100 shows "Distanza: 2.5".
            double r = getDist(point1) / cUnitsConvert;
            prompt("Distanza: " + r.ToString("0.##"));
        }
        /// <summary>
        /// Shows a picked position and copies "x;y" to the clipboard. When a draw object exists, z
        /// is replaced by that object's height at (x, y). x and y are made relative to its base
        /// point when bRelCoords is set, and divided by cUnitsConvert.
        /// </summary>
        public void getPosition()
        {
            object obj = getPoint();
            if (obj != null)
            {
                point3D p = new point3D(((double[])obj)[0], ((double[])obj)[1], ((double[])obj)[2]);
                csiObject pdraw = getDrawObject();              
                if (pdraw != null)
                {
                    point3D pc = pdraw.getBasePoint();                    
                    // z comes from the draw object's surface at the picked point, not from the
                    // pick. It is not divided by cUnitsConvert.
                    p.z = pdraw.getZ(p.x, p.y, uSdM.m,false);
                    if (bRelCoords)
                    {
                        p.x -= pc.x;
                        p.y -= pc.y;
                    }
                    if (cUnitsConvert != 1) { p.x /= cUnitsConvert; p.y /= cUnitsConvert; }
                }
                p.ToString();
                prompt("Pos: " + p.x.ToString("0.000") + ";" + p.y.ToString("0.000") + ";" + p.z.ToString("0.00"));
                // Only x and y, each with three decimals, go to the clipboard, separated by a
                // semicolon.
                Clipboard.SetText(p.x.ToString("0.000") + ";" + p.y.ToString("0.000"));
            }
        }
        /// <summary>
        /// Picks two points for a line in the foreground color. The result holds two 2D points, or
        /// null if either pick is cancelled. A cancelled first pick makes getLine return null at
        /// once, so the second prompt then ends with nothing picked.
        /// </summary>
        public point3D[] getObjectLine()
        {
            setColor(csiColor.foreground);
            List<point3D> pLine = new List<point3D>();
            setMousePointer(0);
            prompt("Primo punto:");
            point1 = getPoint();
            prompt("Secondo punto:");
            point2 = getLine(point1);
            prompt("");
            setMousePointer(1);
            if (point1 == null || point2 == null)
                return null;
            pLine.Add(new point3D(point1[0], point1[1]));
            pLine.Add(new point3D(point2[0], point2[1]));
            return pLine.ToArray();
        }
        /// <summary>
        /// The polyline drawn by the user is only a means of input: once drawn, the last entity is
        /// read and then removed. When no polyline is read the result is an empty array, not null.
        /// </summary>
        public point3D[] getObjectPolyline(string message)
        {
            List<point3D> pPoints = new List<point3D>();
            // Polar tracking is switched on only while the user draws the polyline, and switched
            // off afterwards.
            CsiDraw.ActiveDocument.PolarTrack = true;
            prompt(message);
            bool bDrawn = CsiDraw.ActiveDocument.CommandAction.CmdPolyLine("USER");
            prompt("");
            CsiDraw.ActiveDocument.PolarTrack = false;
            // The drawn polyline is taken to be the last entity of the layout.
            vdFigure eg = CsiDraw.ActiveDocument.ActiveLayOut.Entities.Last;
            if (bDrawn && eg != null)
            {
                vdPolyline e = eg as vdPolyline;

                if (e != null)
                {
                    for (int j = 1; j <= e.VertexList.Count; j++)
                    {
                        pPoints.Add(new point3D((e.VertexList[j - 1] as gPoint).x, (e.VertexList[j - 1] as gPoint).y, (e.VertexList[j - 1] as gPoint).z));
                    }
                }
                // The last entity is removed when the command succeeds, even if it is not a
                // polyline and so gave no points.
                removeItem(eg);
                CsiDraw.ActiveDocument.Redraw(true);
                }
            return pPoints.ToArray();

        }
        /// <summary>
        /// Lets the user pick one figure and keeps it in objSel. obj_type 0 accepts any type; 1 to
        /// 6 require a line, polyline, circle, text, arc or insert. Returns true only when the
        /// figure passed these checks and was highlighted.
        /// </summary>
        private bool cmdSelect2(int obj_type, string parameters)
        {
            if (isOpenLoops())
                cancelLoop(1);
            // The figure highlighted by the previous selection is unhighlighted first, so at most
            // one figure stays highlighted.
            if (objSel != null)
            {
                objSel.HighLight = Convert.ToBoolean(0);
                objSel.Invalidate();
                regenAll();
            }
            setMousePointer(0);
            p = getPoint();
            setMousePointer(1);
            if (p == null)
                return false;
            if (p.Length == 0)
                return false;
            objSel = getEntityFromPOINT(p);
            if (objSel == null)
                return false;
            // A type with no matching branch is not checked and is accepted. On rejection objSel
            // still holds the figure, but it is not highlighted.
            if (objSel._TypeName.Equals(typeLine))
            {
                if ((obj_type != 0) && (obj_type != 1))
                    return false;
            }
            else if (objSel._TypeName.Equals(typePolyline))
            {
                if ((obj_type != 0) && (obj_type != 2))
                    return false;
            }
            else if (objSel._TypeName.Equals(typeCircle))
            {
                if ((obj_type != 0) && (obj_type != 3))
                    return false;
            }
            else if (objSel._TypeName.Equals(typeText))
            {
                if ((obj_type != 0) && (obj_type != 4))
                    return false;
            }
            else if (objSel._TypeName.Equals(typeArc))
            {
                if ((obj_type != 0) && (obj_type != 5))
                    return false;
            }
            else if (objSel._TypeName.Equals(typeInsert))
            {
                if ((obj_type != 0) && (obj_type != 6))
                    return false;
                // For inserts, a non-empty parameters value must also equal the block name.
                if ((parameters != "") && ((objSel as vdInsert).Block.Name != parameters))
                    return false;
            }
            
            // Convert.ToBoolean(1) is true, so the accepted figure is highlighted.
            objSel.HighLight = Convert.ToBoolean(1);
            objSel.Invalidate();
            return true;
        }
        /// <summary>
        /// Picks a figure whose Label has the form "type.index", checks that the type matches
        /// obj_type, and returns the index. It returns 0 on any mismatch or when nothing is picked.
        /// Example: label "7.42" with obj_type 7 returns 42.
        /// </summary>
        private int cmdSelect3(int obj_type)
        {
            if (isOpenLoops())
                cancelLoop(1);
            if (objSel != null)
            {
                objSel.HighLight = Convert.ToBoolean(0);
                objSel.Invalidate();
                regenAll();
            }
            setMousePointer(0);
            
            p = getPoint();
            setMousePointer(1);
            if (p == null)
                return 0;
            if (p.Length == 0)
                return 0;
            objSel = getEntityFromPOINT(p);
            if (objSel == null)
                return 0;
            // The label must exist and be non-empty, or no index can be read.
            string label = (objSel as vdPrimary).Label;
            if ((label == null)||(label.Equals("")))
                return 0;
            string[] item = label.Split('.');
            if (item.Length != 2)
                return 0;
            // Both parts are parsed with Convert.ToInt16, so a non-numeric or out-of-range part
            // throws instead of returning 0.
            if (Convert.ToInt16(item[0]) != obj_type)
                return 0;
            objSel.HighLight = Convert.ToBoolean(1);
            objSel.Invalidate();

            point3D p1 = getDrawObject().getBasePoint();
            // The pick is also kept in selectPoint, relative to the draw object's base point, for
            // later use by callers.
            selectPoint = new point3D(p[0] - p1.x, p[1] - p1.y);

            return Convert.ToInt16(item[1]);
        }

        /// <summary>
        /// Rubber-bands from pt to a second pick and returns it, also storing it in point2. The
        /// result is null when cancelled.
        /// </summary>
        public double[] movePoint(double[] pt)
        {
            setMousePointer(0);
            point2 = getLine(pt);
            setMousePointer(1);
            return point2;
        }
        
        /// <summary>
        /// A null label skips both the prompt and its clearing. On cancel the prompt reads
        /// "operazione annullata" and the result is null.
        /// </summary>
        public double[] getPoint(string label)
        {
            setMousePointer(0);
            if (label != null)
                prompt(label);
            point1 = getPoint();
            if (point1 == null)
            {
                prompt("operazione annullata");
                return null;
            }
            setMousePointer(1);
            if (label != null)
                prompt("");
            return point1;
        }
        /// <summary>
        /// Uses the RECT command as an input tool. The last entity is read as a rectangle, its
        /// corners are returned as {x1, y1, x2, y2}, and the temporary rectangle is removed.
        /// Example: insertion (2, 3), width 5, height 4 gives {2, 3, 7, 7}.
        /// </summary>
        public double[] getRectangle(string label)
        {
            double[] b1=null;
            if (label != null)
                prompt(label);
            // Fill mode is set to 0 before the command, so the temporary rectangle is drawn with
            // that mode.
            setActiveFillMode(0);

            if (commandAction("RECT"))
            {
                objSel = getLast();
                b1 = new double[4];
                b1[0] = (objSel as vdRect).InsertionPoint.x;
                b1[1] = (objSel as vdRect).InsertionPoint.y;
                b1[2] = b1[0] + (objSel as vdRect).Width;
                b1[3] = b1[1] + (objSel as vdRect).Height;
                removeItem(objSel);
                redraw();
            }
            else
            {
                prompt("operazione annullata");
                return null;
            }
            if (label != null)
                prompt("");
            return b1;
        }
        /// <summary>
        /// Selects any figure type through cmdSelect2 and wraps the figure's Label in a link
        /// object. The result is null when the pick is cancelled or fails.
        /// </summary>
        public csiObjectLink selectLinkObject(string title)
        {
            if (!title.Equals(""))
                prompt(title);
            if (!cmdSelect2(0, ""))
            {
                prompt("Oggetto non selezionato");
                return null;
            }
            if (objSel == null)
                return null;
            return new csiObjectLink((objSel as vdPrimary).Label);

        }
        #region Calcolo area 
        /// <summary>
        /// Adds up the areas of a user selection. A linked figure adds the surface of its object
        /// only when that object is a product. Other linked figures add nothing. An unlinked
        /// polyline adds the absolute value of its own area, so its orientation does not change the
        /// sign.
        /// </summary>
        public double areaObjects(string title)
        {
            double area = 0;
            if (!title.Equals(""))
                prompt(title);
            vdSelection sel = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if (sel != null)
            {
                foreach (vdFigure entity in sel)
                {
                    // The link decides the branch, so a linked polyline counts through its product
                    // and never through its drawn area.
                    csiObjectLink link = getObjectLink(entity);
                    if (link != null)
                    {
                        csiObject csiObj = link.getCsiObject(component);
                        csiProduct prod = null;
                        try
                        {
                            prod = csiObj as csiProduct;
                        }
                        catch
                        {

                        }
                        if (prod != null)
                        {
                            area += prod.getSuperficie();
                        }
                    }
                    else if (entity.GetType().Name.Equals(typePolyline))
                    {
                        area += Math.Abs((entity as vdPolyline).Area());
                    }

                }
            }


            return area;
        }

        #endregion
        /// <summary>
        /// Returns one link for each selected figure that has one. Figures without a link are
        /// skipped, and an empty selection gives an empty array.
        /// </summary>
        public csiObjectLink[] selectLinkObjects(string title)
        {
            if (!title.Equals(""))
                prompt(title);
            List<csiObjectLink> objs = new List<csiObjectLink>();

            vdSelection Selection = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if (Selection != null)
            {
                foreach (vdFigure entity in Selection)
                {
                    csiObjectLink link = getObjectLink(entity);
                    if (link != null)
                        objs.Add(link);
                }
            }
            return objs.ToArray();
        }
        #endregion
        #region select object
        /// <summary>
        /// The index read from the label by cmdSelect3 is used as the "ID" value to look up the
        /// object of type ot_type. It returns null when no valid index was picked.
        /// </summary>
        public csiObject selectObject(string title, int ot_type)
        {
            if (!title.Equals(""))
                prompt(title);
            int index = cmdSelect3(ot_type);
            if (index > 0)
                return component.getObject(ot_type, "ID", index.ToString());
            return null;
        }
        #endregion
        #region export
        /// <summary>
        /// Collects every entity on the named layer into a selection and writes it to filename as a
        /// block with base point (0, 0). The result is the write command's success flag.
        /// </summary>
        public bool exportDTM(string layName, string filename)
        {
            vdSelection sel = new vdSelection("dtm");
            sel.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject fo = new vdFilterObject();
            fo.Layers.Add(layName);
            sel.FilterSelect(fo);

            return (CsiDraw.ActiveDocument.CommandAction.CmdWriteBlock((object)sel, (object)new gPoint(0, 0), filename));
        }
        #endregion

        #region block's
        /// <summary>
        /// Looks up a block definition by name in the active document.
        /// </summary>
        private vdBlock findBlock(string name)
        {
            return CsiDraw.ActiveDocument.Blocks.FindName(name);
        }
        /// <summary>
        /// bRedefine is passed straight to AddFromFile. addBlock3d and addBlockClipped pass true;
        /// insertBlock passes false.
        /// </summary>
        private vdBlock loadBlock(string filename, bool bRedefine)
        {
            return CsiDraw.ActiveDocument.Blocks.AddFromFile(filename, bRedefine);
            
        }
        /// <summary>
        /// Creates an insert of the named block, adds it to the active layout and returns it. Only
        /// the first two entries of point are read, so the insertion point is 2D.
        /// </summary>
        private vdInsert insertBlock(object point, string blockname, double xscale, double yscale, double rotation)
        {
            // The name is stripped of any extension and looked up. If it is not found, the full
            // blockname is used as the file path to load it.
            vdBlock block = findBlock(Path.GetFileNameWithoutExtension(blockname));
            if (block == null)
            {
                block = loadBlock(blockname, false);
            }
            vdInsert eBlkIns = new vdInsert(CsiDraw.ActiveDocument);
            eBlkIns.InsertionPoint = new gPoint(((double[])point)[0], ((double[])point)[1]);

            eBlkIns.Block = block;
            eBlkIns.Xscale = xscale;
            eBlkIns.Yscale = yscale;
            eBlkIns.Rotation = rotation;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(eBlkIns);
            
            

            return eBlkIns;
        }

        /// <summary>
        /// The 2D form of addBlock3d. The position is converted into the global reference and both
        /// scales are multiplied by GlobalScala. The block is used with no renaming, origin change
        /// or attribute filling. The pending tooltip and link label are applied.
        /// </summary>
        public string addBlock(double x, double y, string blockName, double xscale, double yscale, double angle)
        {
            if (blockName == "")
                return "";
            p1[0] = convX(x, y);
            p1[1] = convY(x, y);

            // p1 is a shared field, so the converted position stays there after the call.
            eBlkIns = insertBlock(p1, blockName, xscale * GlobalScala, yscale * GlobalScala, angle);
            if (eBlkIns == null)
                return "";

            eBlkIns.ToolTip = tooltip;
            tooltip = "";
            eBlkIns.Label = getLink();
            eBlkIns.Invalidate();
            return eBlkIns.Handle.Value.ToString();
        }
        /// <summary>
        /// Lines are clipped against boundary in coordinates offset by xo, yo and only then
        /// converted. Circles and texts are kept whole, and only when their bounding box lies
        /// inside the boundary. They are placed at the origin plus their unscaled block coordinates,
        /// converted once. No insert is created, and the result is true even when nothing lies inside.
        /// </summary>
        public bool addBlockClipped(double xo, double yo, string blockName, double xscale, double yscale, double angle, point3D[] boundary)
        {
            if (blockName == "")
                return false;

            double x3, x4, y3, y4;

            string name = Path.GetFileNameWithoutExtension(blockName);
            p1_3D[0] = convX(xo, yo);
            p1_3D[1] = convY(xo, yo);
            p1_3D[2] = 0;
            vdBlock block = findBlock(name);
            if (block == null)
            {
                block = loadBlock(blockName, true);
            }
            if (block == null)
                return false;
            double[] bb = getBlockBoundingBox(block);

            Polygon bound = new Polygon(boundary);
            Polygon el = new Polygon();

            double[] pls;
            foreach (vdFigure entity in block.Entities)
            {
                if(entity._TypeName.Equals(typeLine))
                {
                    gPoint p1 = new gPoint((entity as vdLine).StartPoint);
                    gPoint p2 = new gPoint((entity as vdLine).EndPoint);
                    // Each line is clipped in coordinates offset by xo, yo. A null result means no
                    // part of it lies inside the boundary.
                    pls = bound.clip(xo + p1[0], yo + p1[1],xo + p2[0], yo+ p2[1]);
                    
                    if (pls != null)
                    {
                        x3 = pls[0];
                        y3 = pls[1];
                        x4 = pls[2];
                        y4 = pls[3];
                        p1[0] = convX(x3, y3);
                        p1[1] = convY(x3, y3);
                        p2[0] = convX(x4, y4);
                        p2[1] = convY(x4, y4);
                        
                        objSel = addLine(gPointArray(p1), gPointArray(p2));
                        // A created line moves on to the next entity. If addLine returns null, the
                        // circle and text checks run next and match nothing for a line.
                        if (objSel != null)
                            continue;
                        
                    }
                }
                if (entity._TypeName.Equals(typeCircle))
                {
                    gPoint p1 = (entity as vdCircle).Center;
                    bb = getBoundingBox(entity);
                    el = new Polygon();
                    // bb is read as left, bottom, top, right, so the rectangle gets width
                    // bb[3]-bb[0].
                    el.setRectangle(xo + bb[0], yo + bb[1], bb[3] - bb[0], bb[2] - bb[1]);
                    if (el.isInternal(bound))
                    {
                        // The circle keeps its radius unscaled, and its centre is offset by xo,
                        // yo.
                        addCircle(xo + p1[0], yo + p1[1], (entity as vdCircle).Radius);
                    }
                }
                if (entity._TypeName.Equals(typeText))
                {
                    gPoint p1 = (entity as vdText).InsertionPoint;
                    bb = getBoundingBox(entity);
                    el.setRectangle(xo + bb[0], yo + bb[1], bb[3] - bb[0], bb[2] - bb[1]);
                    if (el.isInternal(bound))
                    {
                        addText(xo + p1[0], yo + p1[1], (entity as vdText).TextString, (entity as vdText).Height);
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Writes one attribute on the insert most recently created in eBlkIns. It does nothing
        /// when no insert exists yet.
        /// </summary>
        public void addAttrib(string tag, string Value)
        {
            if (eBlkIns != null)
                eBlkIns.SetAttribValue(tag, Value);
        }

        #endregion
        #region eventi
        /// <summary>
        /// While bDrawing is set, the current insert follows the cursor from point1. Both eBlkIns
        /// and point1 must have been set before drawing starts.
        /// </summary>
        public void OnMouseMove(double x, double y, int button, int shift)
        {
            if (bDrawing)
            {
                // The X scale is set to the distance from point1 to the cursor, and the Y scale is
                // left unchanged. Example: point1 (0, 0) and cursor (3, 4) give Xscale 5.
                eBlkIns.Xscale = Math.Sqrt(Math.Pow(x - point1[0], 2) + Math.Pow(y - point1[1], 2));
                
                // The rotation is the direction from point1 to the cursor, in radians. For the
                // same example, Atan2(4, 3) is about 0.927.
                eBlkIns.Rotation = Math.Atan2(y - point1[1], x - point1[0]);
                eBlkIns.Invalidate();
                redraw();
            }
            
        }
 
        #endregion

    }
}
