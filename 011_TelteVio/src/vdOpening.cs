/*
 * Models an opening cut into a wall, stored as a distance along the wall (Offset), a signed Width,
 * a Foot height and a Height. Every geometric use first runs getFixedValues, which clamps these
 * values to the wall's length and height. Entities lazily builds and caches a 2D outline polyline
 * (from GetRegion) and a 3D panel (Fill3D). Fill3DWall builds the wall pieces below and above the
 * gap plus its two end faces. InternalUpdate clears those caches. The nested ActionOpening lets
 * the user pick a wall point and drag a width, and OpeningProperties keeps per-document defaults
 * that fill each new opening.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using VectorDraw.Actions;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.ComponentModel;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.PropertyList;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Render;
using VectorDraw.Serialize;
using VectorDraw.Professional;

namespace TelteVio
{
    public class vdOpening : vdFigure, IvdProxyFigure
    {
        /// <summary>
        /// Orders openings by their clamped start distance along the wall rather than by the raw
        /// Offset field.
        /// </summary>
        internal class vdOpeningComparer : IComparer<vdOpening>
        {
            public vdOpeningComparer()
            {
            }
            /// <summary>
            /// We assume that all opening of the same wall have the same offset.
            /// </summary>
            public int Compare(vdOpening fig1, vdOpening fig2)
            {
                // FixedOffset applies the negative-width shift and clamping, so an opening with
                // Offset 5 and Width -2 sorts at 3. It ignores the success flag, so with no wall
                // the raw Offset is used.
                return fig1.FixedOffset().CompareTo(fig2.FixedOffset());
            }
        }

        internal class ActionOpening : ActionEntity
        {
            /// <summary>
            /// The opening being rubber-banded. It is created in the constructor, exposed through
            /// Entity, and read back by getUserOpening once the width pick ends.
            /// </summary>
            vdOpening mOpening;
            
            /// <summary>
            /// Two-stage interaction. It repeats the start-point prompt until a point lands on a
            /// wall, returning null on any non-point answer such as a cancel. It then runs this
            /// action to get the width, and adds the finished opening to the wall only when the
            /// result is a non-zero double.
            /// </summary>
            public static vdOpening getUserOpening(vdDocument document)
            {
                gPoint pickPoint = null;
                vdWall wall = null;
                object res;
                while (true)
                {
                    document.Prompt(
                      String.Format(VectorDraw.Serialize.GlobalizedDictionary.Dictionary["Start Point [{0}]"],
                                                                         vdOpening.OpeningProperties.defaultPrompt(document)));
                    document.ActionUtility.SetAcceptedStringValues(
                               vdOpening.OpeningProperties.AcceptedStringValues(new string[] { }), null);
                    res = document.ActionUtility.getUserPoint();
                    document.Prompt(null);
                    // A true result means the user typed the Foot or Height keyword and edited a
                    // default, so the point is asked for again with the updated prompt.
                    if (vdOpening.OpeningProperties.parseUserInput(document, res))
                        continue;
                    pickPoint = res as gPoint;
                    if (pickPoint == null)
                        return null;
                    // Wall lookups work in world coordinates, matching the WorldCS value
                    // coordinate system set in the constructor.
                    pickPoint = document.User2WorldMatrix.Transform(pickPoint);
                    // pickPoint is passed by reference so the lookup can replace it. Missing every
                    // wall just loops back to the prompt.
                    wall = vdWall.getWallFromPoint(document, ref pickPoint);
                    if (wall == null)
                        continue;
                    pickPoint = wall.getClosestPointTo(pickPoint);
                    if (pickPoint == null)
                        continue;
                    break;
                }
                ActionOpening act = new ActionOpening(
                                                      pickPoint,
                                                      document.ActionLayout, wall);
                document.Prompt("Width");
                // Both equality tolerances are loosened to 1e-3 only while the width drag runs,
                // then restored to the saved values a and l.
                double a = Globals.DefaultAngularEquality;
                double l = Globals.DefaultLinearEquality;
                Globals.DefaultAngularEquality = 1e-3;
                Globals.DefaultLinearEquality = 1e-3;
                res = document.ActionUtility.getUserActionEntity(act);
                Globals.DefaultAngularEquality = a;
                Globals.DefaultLinearEquality = l;
                document.Prompt(null);
                // Value turns a picked point into a signed distance along the wall. Anything else,
                // such as a cancel, a string or a point when the wall cannot be resolved, abandons
                // the opening without adding it.
                if (res == null || !(res is Double))
                    return null;
                vdOpening o = act.mOpening;
                // The magnitude comes from the answer, but the sign set during dragging is kept.
                // Dragging backwards and then typing 2 gives Width -2.
                double w = Math.Abs((double)res);
                if (o.Width >= 0)
                    o.Width = w;
                else
                    o.Width = -w;
                // A zero-width opening would have no geometry, so it is dropped before the wall
                // ever sees it.
                if (Globals.AreEqualLength(act.mOpening.Width, 0))
                    return null;
                wall.AddOpening(act.mOpening, true);
                res = act.mOpening;
                // The wall is updated after the opening is added so its own geometry is rebuilt
                // around the new gap.
                wall.Update();
                return res as vdOpening;
            }
        
            /// <summary>
            /// The start point becomes the fixed ReferencePoint, and widths are measured from its
            /// distance along the wall. The opening is created with foot 0.5 and lintel 1, then
            /// FillOpening overwrites foot, height, color and layer with the document defaults.
            /// </summary>
            public ActionOpening(gPoint startPoint, vdLayout layout,vdWall wall)
                : base(startPoint, layout)
            {
                ValuePointCS = ValuePointCoordinateSystem.WorldCS;
                ValueTypeProp = valueType.distAbs | valueType.twoLinear;
                ReferencePoint = new gPoint(startPoint);
                double offset = wall.getDistAtPoint(startPoint);
                mOpening = new vdOpening(layout.Document,wall, offset, 0.5, 1);
                vdOpening.OpeningProperties.FillOpening(mOpening);
            }

            /// <summary>
            /// The dragged opening itself shows the width, so the base class's rubber line is
            /// suppressed.
            /// </summary>
            public override bool HideRubberLine { get { return true; } }

            public override vdFigure Entity { get { return mOpening; } }
            /// <summary>
            /// Always true, so the preview entity is rebuilt on every cursor move.
            /// </summary>
            public override bool needUpdate
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// The preview opening is built directly in world coordinates, matching ValuePointCS.
            /// </summary>
            protected override bool IsEntityInUserCS
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Runs on every cursor move. It reapplies the defaults, projects the cursor onto the
            /// wall's base plane, snaps it to the wall, and sets Width to the signed distance along
            /// the wall from the reference point.
            /// </summary>
            protected override void OnMyPositionChanged(gPoint newPosition)
            {
                vdOpening.OpeningProperties.FillOpening(mOpening);
                vdWall xl = mOpening.WallObject;
                xl.CalculateConnections();
                Vector dir = Render.ViewDir;
                // Skipped when the view direction has no z component, because the division below
                // would be by zero. In that case the cursor is used unprojected.
                if(!Globals.AreEqual(dir.z, 0, Globals.DefaultLinearEquality))
                {
                    // arp is the ray parameter that reaches the wall's start z. Looking straight
                    // down (0,0,-1) with the cursor at z=10 and the wall at z=0, arp=10, so x and
                    // y stay the same and z becomes 0. In tilted views x and y slide along the
                    // ray.
                    double arp = (xl.StartPoint.z - newPosition.z)/dir.z;
                    newPosition.x = arp*dir.x + newPosition.x;
                    newPosition.y = arp*dir.y + newPosition.y;
                    newPosition.z = xl.StartPoint.z;
                }

                gPoint cp = xl.getClosestPointTo(newPosition);
                // With the reference at 2 along the wall and the cursor snapping at 5, Width
                // becomes 3. Snapping at 0.5 gives -1.5, so the opening extends back toward the
                // wall start.
                mOpening.Width = xl.getDistAtPoint(cp) - xl.getDistAtPoint(ReferencePoint);

                // The base class receives the snapped point, not the raw cursor, so the tracked
                // position stays on the wall.
                base.OnMyPositionChanged(cp);
            }

            /// <summary>
            /// A left click narrows the value type to distAbs alone, dropping the twoLinear flag
            /// set in the constructor.
            /// </summary>
            public override void MouseDown(MouseEventArgs e)
            {
                if(e.Button==MouseButtons.Left)
                    this.ValueTypeProp = valueType.distAbs;
                base.MouseDown(e);
            }

            
            /// <summary>
            /// Uses the same formula as OnMyPositionChanged to convert a picked point into a signed
            /// distance from ReferencePoint. If the wall is gone or CalculateConnections returns
            /// false, the point is passed through unchanged, and getUserOpening then rejects it as
            /// not a double.
            /// </summary>
            public override object Value 
            { 
                get 
                {
                    object value = base.Value;
                    if(value is gPoint)
                    {
                        vdWall readWall = mOpening.WallObject;

                        if (readWall != null && readWall.CalculateConnections())
                        {
                            gPoint picp = value as gPoint;
                            picp = readWall.getClosestPointTo(picp);
                       
                            double offdist = readWall.getDistAtPoint(picp) - readWall.getDistAtPoint(ReferencePoint);
                            value = offdist;
                        }
                    }
                    return value;
                } 
            }
        }
        
        /// <summary>
        /// Distance from the wall start to the opening start, before clamping. The setter ignores
        /// changes within the linear tolerance and records undo history before assigning. It does
        /// not clear cached geometry, so callers must call Update afterwards.
        /// </summary>
        [VectorDraw.Serialize.GlobalizedDescription("Offset fron the wall start point.")]
        [TypeConverter(typeof(VectorDraw.Geometry.DoubleLinearConverter))]
        [Editor(typeof(getDistUITypeEditor), typeof(UITypeEditor))]
        [GlobalizedCategory("Geometry")]
        [GlobalizedDisplayName("Offset")]
        public double Offset
        {
            get { return mOffset; }
            set 
            {
                if(Globals.AreEqualLength(Offset,value))
                    return ;
                AddHistory("Offset", value);
                mOffset = value;
            }
        }

        /// <summary>
        /// Signed. A negative width means the opening runs backwards from Offset, as getFixedValues
        /// resolves. The setter accepts any sign.
        /// </summary>
        [GlobalizedCategory("Geometry")]
        [GlobalizedDescription("Opening width.")]
        [GlobalizedDisplayName("Width")]
        [TypeConverter(typeof(VectorDraw.Geometry.DoubleLinearConverter))]
        [Editor(typeof(getDistUITypeEditor), typeof(UITypeEditor))]
        public virtual double Width
        {
            get { return mWidth; }
            set 
            {
                if(Globals.AreEqualLength(Width,value))
                    return ;
                
                AddHistory ("Width", value);
                mWidth = value;
            }
        }


        /// <summary>
        /// Non-positive values are silently ignored and the previous height is kept. A fresh
        /// instance starts at 0 until a positive value is set.
        /// </summary>
        [TypeConverter(typeof(VectorDraw.Geometry.DoubleLinearConverter))]
        [Editor(typeof(getDistUITypeEditor), typeof(UITypeEditor))]
        [GlobalizedDisplayName("Height")]
        [GlobalizedCategory("Geometry")]
        [GlobalizedDescription("Opening height.")]
        public double Height
        {
            get { return mHeight; }
            set 
            {
                if(Globals.AreEqualLength(Height,value))
                    return ;
                if(value <=0)
                    return ;
                AddHistory ("Height", value);
                mHeight = value; 
            }
        }

        /// <summary>
        /// Negative values are ignored, but zero is allowed. With a zero foot, Fill3DWall builds no
        /// wall piece below the opening.
        /// </summary>
        [Editor(typeof(getDistUITypeEditor), typeof(UITypeEditor))]
        [GlobalizedCategory("Geometry")]
        [GlobalizedDisplayName("Foot")]
        [GlobalizedDescription("Opening foot.")]
        [TypeConverter(typeof(VectorDraw.Geometry.DoubleLinearConverter))]
        public double Foot
        {
            get { return mFoot; }
            set 
            {
                if(Globals.AreEqualLength(Foot,value))
                    return ;
                if(value < 0)
                    return ;
               
                AddHistory ("Foot", value);
                mFoot = value;
                
            }
        }
    
        /// <summary>
        /// Raw, unclamped dimensions as set or deserialized. Clamped copies come only from
        /// getFixedValues.
        /// </summary>
        double mFoot, mWidth, mOffset;
        double mHeight;
        /// <summary>
        /// mWall is the registered host wall. mTmpWall is an unregistered stand-alone copy built by
        /// MatchProperties so a clone has geometry before it is attached. It is cleared once a real
        /// wall is assigned or the document is selected.
        /// </summary>
        vdWall mWall,mTmpWall;
        /// <summary>
        /// Cached drawing pieces, built by Entities and cleared by InternalUpdate.
        /// </summary>
        vdEntities mEntities3d;
        vdEntities mEntities2d;
        /// <summary>
        /// Cached outline from GetRegion, cleared by InternalUpdate.
        /// </summary>
        Vertexes mregionOutline;

        /// <summary>
        /// Leaves every dimension at zero and no wall assigned.
        /// </summary>
        public vdOpening()
        {
        }

        /// <summary>
        /// lintel is the top height of the opening, so Height = lintel - foot. For example, foot
        /// 0.5 and lintel 1 give Height 0.5. If lintel is not above foot, the Height setter ignores
        /// the value and Height stays 0.
        /// </summary>
        public vdOpening(vdDocument document, vdWall wall, double offset, double foot,
            double lintel)
            : this()
        {
            if (document != null)
            {
                // The document is attached without registering the object, so the object can take
                // document defaults before it is added to any collection.
                SetUnRegisterDocument(document);
                setDocumentDefaults();
            }
            WallObject = wall;
            this.Offset = offset;
            this.Foot = foot;
            this.Height = lintel - foot;
        }

        /// <summary>
        /// A deleted wall reads as null, which makes Deleted report true and makes geometry fall
        /// back to mTmpWall.
        /// </summary>
        [Browsable(false)]
        public vdWall WallObject
        {
            get
            {
                if (mWall != null && mWall.Deleted)
                    return null;
                return mWall;
            }
            // Assigning a real wall drops any temporary copy left by MatchProperties.
            set 
            {
                if (mWall == value)
                    return;
                AddHistory("WallObject", value);
                mWall = value;
                if(mWall != null)
                    mTmpWall = null;
            }
        }
        
        /// <summary>
        /// This function is used to retrive the internal Wall even when Wall is not registered.
        /// </summary>
        vdWall InternalWallObject
        {
            // Because WallObject hides a deleted wall, a deleted registered wall also falls
            // through to mTmpWall here, which is null unless MatchProperties set it.
            get
            {
                vdWall res = WallObject;
                if (res == null)
                    res = mTmpWall;

                return res;
            }
        }
        
        /// <summary>
        /// Start distance after clamping and after the negative-width shift. Used as the sort key
        /// in vdOpeningComparer.
        /// </summary>
        internal double FixedOffset()
        {
            vdWall wall;
            double offset, width, foot, height;
            getFixedValues(out wall, out offset, out width, out foot, out height);
            return offset;
        }

        /// <summary>
        /// Draws only the cached 2D outline in wire-2D mode and only the 3D pieces otherwise.
        /// Drawing stops early as an interrupt when a figure reports one or when window messages
        /// are pending. The method returns the renderer's status, not the local res.
        /// </summary>
        public override vdRender.DrawStatus Draw(vdRender render)
        {
            vdRender.DrawStatus res = base.PrepareBeforeDraw(render);
            if (res == vdRender.DrawStatus.OK)
            {
                vdEntities e3d, e2d;
                if (Entities(out e3d, out e2d))
                {
                    if (render.IsWire2d)
                    {
                        foreach (vdFigure fig in e2d)
                        {
                            if (!fig.IsVisible())
                                continue;
                            res = fig.Draw(render);
                            if (res == vdRender.DrawStatus.Interrupt || !render.IsMessageQueEmpty())
                            {
                                res = vdRender.DrawStatus.Interrupt;
                                break;
                            }
                        }
                    }
                    // The two branches test IsWire2d in opposite ways, so at most one list is
                    // drawn per call.
                    if (res == vdRender.DrawStatus.OK && (!render.IsWire2d))
                    {
                        foreach (vdFigure fig in e3d)
                        {
                            if (!fig.IsVisible())
                                continue;
                            res = fig.Draw(render);
                            if (res == vdRender.DrawStatus.Interrupt || !render.IsMessageQueEmpty())
                            {
                                res = vdRender.DrawStatus.Interrupt;
                                break;
                            }
                        }
                    }
                }
            }
            AfterDraw(render);
            return render.StatusDraw;
        }
        /// <summary>
        /// Returns the cached lists when both exist. Otherwise it rebuilds them: the outline
        /// polyline from GetRegion takes this opening's properties, and Fill3D adds the panel.
        /// Without a document it returns false with empty lists and caches nothing, so the next
        /// call tries again. The result is true when either list has items.
        /// </summary>
        bool Entities(out vdEntities entities3d, out vdEntities entities2d)
        {
            entities3d = mEntities3d;
            entities2d = mEntities2d;
            if (mEntities3d != null && mEntities2d != null)
                return mEntities3d.Count + mEntities2d.Count > 0;
            entities3d = new vdEntities();
            entities3d.SetUnRegisterDocument(Document);
            entities2d = new vdEntities();
            entities2d.SetUnRegisterDocument(Document);
            if (Document == null)
                return false;

            Vertexes regionwithoffset = GetRegion();
            
            if (regionwithoffset != null)
            {
                vdFigure fig = new vdPolyline(Document, regionwithoffset);
                fig.MatchProperties(this, Document);
                entities2d.AddItem(fig);
            }

            Fill3D(entities3d);
            mEntities3d = entities3d;
            mEntities2d = entities2d;
            return mEntities3d.Count + mEntities2d.Count > 0;
        }
        
        /// <summary>
        /// Resolves the raw values against the wall. For a wall of length 10: offset 8 with width
        /// -3 becomes offset 5, width 3; offset 9 with width 4 becomes width 1. Foot is clamped
        /// into [0, lower end height], and height into [0, that height minus foot]. With end
        /// heights 3 and 2.5, foot 1 and height 2, height becomes 1.5. Returns false when there is
        /// no wall or no usable width.
        /// </summary>
        internal bool getFixedValues(out vdWall wall, out double offset, out double width, out double foot, out double height)
        {
            offset = this.Offset;
            width = this.Width;
            foot = Foot;
            height = Height;
            wall = InternalWallObject;
            if (wall == null)
                return false;
            double wallWdth = wall.Length();
            // This test uses the raw offset, before the negative-width shift. So offset 10 with
            // width -3 on a wall of length 10 fails here.
            if (offset >= wallWdth)
                return false;

            if (width < 0)
            {
                width = width * -1;
                offset = offset - width;
            }

            // A negative width can push the start before the wall start. For example, offset 1 and
            // width -3 give start -2, which is clamped to 0 while the width stays 3.
            if (offset < 0)
                offset = 0;

            if (offset + width > wallWdth)
                width = wallWdth - offset;

            if (width == 0)
                return false;
            // The lower of the two end heights limits the opening, so a sloped wall top never cuts
            // into it.
            double starth = wall.getHeightAtOffset(offset);
            double endh = wall.getHeightAtOffset(offset + width);
            double minh = Math.Min(starth, endh);

            foot = Math.Max(0, foot);
            foot = Math.Min(minh, foot);

            height = Math.Max(0, height);
            height = Math.Min(minh - foot, height);
            return true;

        }

        /// <summary>
        /// Builds one polyface that fills the opening along the wall's centre line. It takes the
        /// outline's first edge (one wall face), offsets it by half the wall thickness toward the
        /// centre, samples it, and raises vertical strips from foot to foot + height. Color,
        /// transparency and any bound material image come from this figure's render pen style.
        /// </summary>
        void Fill3D(vdEntities entities)
        {
            vdWall wall;
            double offset, width, foot, height;
            if (!this.getFixedValues(out wall, out offset, out width, out foot, out height))
                return;

            // One sample step per CurveResolution length, plus one. For example, width 2 at
            // resolution 0.5 gives 5 segments, so arc walls are followed closely.
            int segments = (int)(width / vdWall.CurveResolution(wall)) + 1;
            
            Vertexes vx = GetRegion();
            if (vx == null)
                return;
            // vx[0] and vx[1] are l1 and l2 from GetRegionTmp. l1 carries the arc bulge, so on
            // curved walls the edge follows the curve.
            Vertexes basevx = new Vertexes(new Vertex[] { vx[0], vx[1] });
            
            // The offset direction flips with the bulge sign so the edge always moves toward the
            // wall centre line for the same outline orientation.
            var offsperc = VectorDraw.Geometry.Offset.OffsetStatic.Offset(basevx,
                    wall.WallThickness*.5*(wall.Bulge >=0 ? -1: 1)
               );
            // The offset can yield zero or several curves. Only a single resulting curve is used;
            // otherwise no panel is built.
            if (offsperc.Count != 1)
                return;

            gPoints innerP = offsperc[0].GetSamplePoints( segments,0);
            
            int totale  = innerP.Count;

            gPoints pl = new gPoints();

            // Vertices are interleaved per sample: 2i is the bottom point at foot and 2i+1 the top
            // point at foot + height.
            for (int i = 0; i < totale; i++)
            {
                pl.Add(new gPoint(innerP[i], foot));
                pl.Add(new gPoint(innerP[i], foot + height));
            }

            // The bound material is only an image reference, so the matching vdImageDef is found
            // by a linear search over the document images. If none matches, MaterialImage stays
            // unset.
            vdGdiPenStyle render = base.GetRenderPenStyle(null);
            vdColor pcolor = new vdColor();
            pcolor.SystemColor = render.color;
            pcolor.AlphaBlending = render.AlphaBlending;

            if (render.MaterialBind != null)
            {
                foreach (vdImageDef def in Document.Images)
                {
                    if (def.Image == render.MaterialBind)
                    {
                        pcolor.MaterialImage = def;
                        break;
                    }
                }
            }
            {
                DoubleArray texcoordslb = new DoubleArray();
                {
                    vdPolyface pface = 
                            new vdPolyface(Document);
                    pface.MatchProperties(this, Document);
                    pface.PenColor = pcolor;
                    pface.VertexList = pl;
                    {

                        Int32Array vertidx = pface.FaceList;
                        int curridx = 0;                        

                        // Each strip is a quad of 1-based indices: bottom i, top i, top i+1,
                        // bottom i+1, with -1 ending the face. The u coordinate is i/(n-1), so the
                        // texture stretches once across the whole opening. v is 0 at the bottom
                        // and 1 at the top.
                        for (int i = 0; i < totale - 1; i++)
                        {
                            curridx = i*2;
                            vertidx.Add(curridx +1);
                            
                            texcoordslb.Add((double)i/((double)(totale -1)));
                            texcoordslb.Add(0);
                            vertidx.Add(curridx+1+1);
                            texcoordslb.Add((double)i/((double)(totale -1)));
                            texcoordslb.Add(1);
                            vertidx.Add(curridx+3+1);
                            texcoordslb.Add((double)(i+1)/((double)(totale -1)));
                            texcoordslb.Add(1);
                            vertidx.Add(curridx+2+1);
                            texcoordslb.Add((double)(i+1)/((double)(totale -1)));
                            texcoordslb.Add(0);

                            vertidx.Add(-1);
                        }

                        // Texture coordinates are built every time but attached only when a
                        // material is bound.
                        if(render.MaterialBind != null)
                            pface.TexCoords = texcoordslb;
                        entities.AddItem(pface);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the wall geometry surrounding the gap: a block from the wall base to foot (only
        /// when foot &gt; 0), a block from foot + height up to the wall top following its slope,
        /// and vertical end faces at both ends of the gap. The outline's two long edges give the
        /// matching inner and outer sides. Tolerances are set to 0.001 during construction and
        /// restored at the end.
        /// </summary>
        internal void Fill3DWall(vdEntities entities)
        {
            vdWall wall;
            double offset, width, foot, height;
            if (!this.getFixedValues(out wall, out offset, out width, out foot, out height))
                return;

            int segments = (int)(width / vdWall.CurveResolution(wall)) + 1;
            Vertexes vx = GetRegion();
            if (vx == null)
                return;
            double a1 = Globals.DefaultAngularEquality;
            double l1 = Globals.DefaultLinearEquality;
            Globals.DefaultAngularEquality = .001;
            Globals.DefaultLinearEquality = .001;

            Vertexes v1 = new Vertexes(new Vertex[] { vx[0], vx[1] });
            Vertexes v2 = new Vertexes(new Vertex[] { vx[2], vx[3] });
            // The outline runs l1→l2 on one side and t2→t1 on the other. Reversing the second edge
            // makes both run in the same direction, so innerP[i] and outerP[i] face each other
            // across the wall.
            v2.Reverse();

            gPoints innerP = v1.GetSamplePoints(segments, 0);
            gPoints outerP = v2.GetSamplePoints(segments, 0);


            // Both sides are sampled with the same segment count, so they have equal point counts.
            // On an arc the two sides differ in length, which is why sl and tl are separate.
            int totale = innerP.Count;
            // Per-segment lengths used as u steps, so textures are in wall length units. For
            // example, an inner side of length 2 with 5 samples gives sl = 0.5.
            double sl = v1.Length() / (totale - 1);
            double tl = v2.Length() / (totale - 1);
            double scaleU = 1, scaleV = 1;
            vdGdiPenStyle registeredPenStyle = wall.GetRenderPenStyle(null);
            // When the wall has a material, its material matrix scales are applied to every u and
            // v below.
            if (registeredPenStyle.MaterialBind != null)
            {
                scaleU = registeredPenStyle.MaterialMatrix.Properties.Scales.x;
                scaleV = registeredPenStyle.MaterialMatrix.Properties.Scales.y;
            }
            // The starting u is the distance along the wall's left or right curve to the opening
            // start, so textures on these pieces continue the wall's own texture. Any failure is
            // swallowed and the start stays 0.
            double u1 = 0;
            double u2 = 0;
            try
            {
                u1 = wall.mCurveLeft.getDistAtPoint(v1[0]);
            }
            catch
            {
            }
            try
            {
                u2 = wall.mCurveRight.getDistAtPoint(v2[0]);
            }
            catch
            {
            }
            double lu1 = u1, lu2 = u2;

            if (foot > 0)
            {
                DoubleArray texcoords = new DoubleArray();
                gPoints pl = new gPoints();
                
                // Four vertices per sample: 4i is the inner base point, 4i+1 the inner point
                // raised to foot, 4i+2 the outer base point, and 4i+3 the outer point raised to
                // foot.
                for (int i = 0; i < totale; i++)
                {
                    pl.Add(innerP[i]);
                    pl.Add(new gPoint(innerP[i], foot));
                    pl.Add(outerP[i]);
                    pl.Add(new gPoint(outerP[i], foot));
                }

                vdPolyface pface = new vdPolyface(Document);
                pface.MatchProperties(wall, Document);

                pface.VertexList = pl;

                // Each segment adds four quads over the eight vertices of samples i and i+1,
                // numbered 1–8 in the trailing notes: inner side (1,2,6,5), outer side (3,4,8,7),
                // top (2,6,8,4) and bottom (1,5,7,3). k is -1 only for a single-segment piece
                // (totale 2). The top and bottom quads always use negated indices.
                for (int i = 0; i < totale - 1; i++)
                {
                    int k = -1;
                    if (i > 0 || totale > 2)
                        k = 1;
                    int idx = i * 4;
                    pface.FaceList.Add((idx + 1) * k);//1
                    // u runs along the wall from lu1 or lu2, and v is the vertex's own z, so
                    // texture height matches real height.
                    texcoords.Add(lu1);
                    texcoords.Add(pl[idx].z);

                    pface.FaceList.Add(idx + 1 + 1);//2
                    texcoords.Add(lu1);
                    texcoords.Add(pl[idx + 1].z);

                    pface.FaceList.Add((idx + 5 + 1) * k);//6
                    texcoords.Add(lu1 + sl);
                    texcoords.Add(pl[idx+5].z);

                    pface.FaceList.Add(idx + 4 + 1);//5
                    texcoords.Add(lu1 +sl);
                    texcoords.Add(pl[idx+4].z);

                    pface.FaceList.Add(-1);


                    pface.FaceList.Add((idx + 2 + 1) * k);//3
                    texcoords.Add(lu2);
                    texcoords.Add(pl[idx + 2].z);

                    pface.FaceList.Add(idx + 3 + 1);//4
                    texcoords.Add(lu2);   
                    texcoords.Add(pl[idx + 3].z);

                    pface.FaceList.Add((idx + 7 + 1) * k);//8
                    texcoords.Add(lu2 +tl);
                    texcoords.Add(pl[idx + 7].z);

                    pface.FaceList.Add(idx + 6 + 1);//7
                    texcoords.Add(lu2+tl);
                    texcoords.Add(pl[idx + 6].z);

                    pface.FaceList.Add(-1);


                    pface.FaceList.Add((idx + 1 + 1) * -1);//2
                    texcoords.Add(lu1);
                    texcoords.Add(pl[idx + 1].z);

                    pface.FaceList.Add((idx + 5 + 1) * -1);//6
                    texcoords.Add(lu1 + sl);
                    texcoords.Add(pl[idx + 5].z);

                    pface.FaceList.Add((idx + 7 + 1) * -1);//8
                    texcoords.Add(lu2 + tl);
                    texcoords.Add(pl[idx + 7].z);

                    pface.FaceList.Add((idx + 3 + 1) * -1);//4
                    texcoords.Add(lu2);
                    texcoords.Add(pl[idx + 3].z);

                    pface.FaceList.Add(-1);


                    pface.FaceList.Add((idx + 1) * -1);//1
                    texcoords.Add(lu1);
                    texcoords.Add(pl[idx].z);

                    pface.FaceList.Add((idx + 4 + 1) * -1);//5
                    texcoords.Add(lu1 + sl);
                    texcoords.Add(pl[idx + 4].z);

                    pface.FaceList.Add((idx + 6 + 1) * -1);//7
                    texcoords.Add(lu2 + tl);
                    texcoords.Add(pl[idx + 6].z);

                    pface.FaceList.Add((idx + 2 + 1) * -1);//3
                    texcoords.Add(lu2);
                    texcoords.Add(pl[idx + 2].z);

                    pface.FaceList.Add(-1);

                    // Advancing both u counters by one segment keeps the next quad's texture
                    // continuous with this one.
                    lu1 += sl;
                    lu2 += tl;

                }

                for (int i = 0; i < texcoords.Count; i += 2)
                {
                    texcoords[i] = texcoords[i] * scaleU;
                    texcoords[i + 1] = texcoords[i + 1] * scaleV;
                }

                if (registeredPenStyle.MaterialBind != null)
                    pface.TexCoords = texcoords;

                entities.AddItem(pface);
            }

            // The upper piece's top follows the wall top linearly. With heights 3 and 3.5 at the
            // opening ends and 5 samples, st = 0.125, so sample i sits at 3 + 0.125i.
            double h1 = wall.getHeightAtOffset(offset);
            double h2 = wall.getHeightAtOffset(offset + width) - h1;
            double st = h2 / (totale - 1);
            // u restarts at the opening start because the upper piece spans the same stretch of
            // wall as the lower one.
            lu1 = u1;
            lu2 = u2;
            DoubleArray texcoords2 = new DoubleArray();
            // Same four-per-sample layout as pl, but from foot + height up to the sloped wall top.
            gPoints pl2 = new gPoints();
            for (int i = 0; i < totale; i++)
            {
                pl2.Add(new gPoint(innerP[i], foot + height));
                pl2.Add(new gPoint(innerP[i], h1 + (i*st)));
                pl2.Add(new gPoint(outerP[i], foot + height));
                pl2.Add(new gPoint(outerP[i], h1 + (i * st)));
            }
            
            {
                vdPolyface pface2 = new vdPolyface(Document);
                pface2.MatchProperties(wall, Document);

                pface2.VertexList = pl2;

                // Same face pattern, k rule and texture mapping as the lower piece.
                for (int i = 0; i < totale - 1; i++)
                {
                    int k = -1;
                    if (i > 0 || totale > 2)
                        k = 1;
                    int idx = i * 4;

                    pface2.FaceList.Add((idx + 1) * k);//1
                    texcoords2.Add(lu1);
                    texcoords2.Add(pl2[idx].z);

                    pface2.FaceList.Add(idx + 1 + 1);//2
                    texcoords2.Add(lu1);
                    texcoords2.Add(pl2[idx + 1].z);

                    pface2.FaceList.Add((idx + 5 + 1) * k);//6
                    texcoords2.Add(lu1 + sl);
                    texcoords2.Add(pl2[idx + 5].z);

                    pface2.FaceList.Add(idx + 4 + 1);//5
                    texcoords2.Add(lu1 + sl);
                    texcoords2.Add(pl2[idx + 4].z);

                    pface2.FaceList.Add(-1);


                    pface2.FaceList.Add((idx + 2 + 1) * k);//3
                    texcoords2.Add(lu2);
                    texcoords2.Add(pl2[idx + 2].z);

                    pface2.FaceList.Add(idx + 3 + 1);//4
                    texcoords2.Add(lu2);
                    texcoords2.Add(pl2[idx + 3].z);

                    pface2.FaceList.Add((idx + 7 + 1) * k);//8
                    texcoords2.Add(lu2 + tl);
                    texcoords2.Add(pl2[idx + 7].z);

                    pface2.FaceList.Add(idx + 6 + 1);//7
                    texcoords2.Add(lu2 + tl);
                    texcoords2.Add(pl2[idx + 6].z);
                    pface2.FaceList.Add(-1);


                    pface2.FaceList.Add((idx + 1 + 1) * -1);//2
                    texcoords2.Add(lu1);
                    texcoords2.Add(pl2[idx + 1].z);

                    pface2.FaceList.Add((idx + 5 + 1) * -1);//6
                    texcoords2.Add(lu1 + sl);
                    texcoords2.Add(pl2[idx + 5].z);

                    pface2.FaceList.Add((idx + 7 + 1) * -1);//8
                    texcoords2.Add(lu2 + tl);
                    texcoords2.Add(pl2[idx + 7].z);

                    pface2.FaceList.Add((idx + 3 + 1) * -1);//4
                    texcoords2.Add(lu2);
                    texcoords2.Add(pl2[idx + 3].z);

                    pface2.FaceList.Add(-1);


                    pface2.FaceList.Add((idx + 1) * -1);//1
                    texcoords2.Add(lu1);
                    texcoords2.Add(pl2[idx].z);

                    pface2.FaceList.Add((idx + 4 + 1) * -1);//5
                    texcoords2.Add(lu1 + sl);
                    texcoords2.Add(pl2[idx + 4].z);

                    pface2.FaceList.Add((idx + 6 + 1) * -1);//7
                    texcoords2.Add(lu2 + tl);
                    texcoords2.Add(pl2[idx + 6].z);

                    pface2.FaceList.Add((idx + 2 + 1) * -1);//3
                    texcoords2.Add(lu2);
                    texcoords2.Add(pl2[idx + 2].z);

                    pface2.FaceList.Add(-1);
                    lu1 += sl;
                    lu2 += tl;

                }

                for (int i = 0; i < texcoords2.Count; i += 2)
                {
                    texcoords2[i] = texcoords2[i] * scaleU;
                    texcoords2[i + 1] = texcoords2[i + 1] * scaleV;
                }
                if (registeredPenStyle.MaterialBind != null)
                    pface2.TexCoords = texcoords2;

                entities.AddItem(pface2);
            }

            {
                // End face at the first sample, closing the cut between the inner and outer sides
                // from foot to foot + height.
                vdPolyface bottomface = new vdPolyface(Document);
                bottomface.MatchProperties(wall, Document);
                bottomface.VertexList = new gPoints(new gPoint[] {
                    new gPoint(innerP[0], foot), 
                    new gPoint(outerP[0], foot), 
                    new gPoint(outerP[0],foot+height), 
                    new gPoint(innerP[0],foot+height)}           
                );

                bottomface.FaceList = new Int32Array(new int[]{1, 2, 3, 4,-1});
                entities.AddItem(bottomface);
            }

            {
                // Matching end face at the last sample.
                vdPolyface bottomface = new vdPolyface(Document);
                bottomface.MatchProperties(wall, Document);
                bottomface.VertexList = new gPoints(new gPoint[] {
                    new gPoint(innerP[totale-1], foot), 
                    new gPoint(outerP[totale-1], foot), 
                    new gPoint(outerP[totale-1],foot+height), 
                    new gPoint(innerP[totale-1],foot+height)}           
                );

                bottomface.FaceList = new Int32Array(new int[]{1, 2,3,4, -1});
                entities.AddItem(bottomface);
            }

            Globals.DefaultAngularEquality =  a1;
            Globals.DefaultLinearEquality = l1;
        }

        /// <summary>
        /// Cached. When getFixedValues fails the result is null and nothing is cached, so it is
        /// recomputed on each call.
        /// </summary>
        Vertexes GetRegion()
        {
            if (mregionOutline != null)
                return mregionOutline;

            mregionOutline = GetRegionTmp(0);
            return mregionOutline;
        }
        
        /// <summary>
        /// Returns the closed four-vertex footprint of the opening: l1, l2 on one wall face and t2,
        /// t1 on the other. offsetpercent is raised to at least 1, so GetRegion's argument 0 gives
        /// exactly the wall thickness.
        /// </summary>
        Vertexes GetRegionTmp(double offsetpercent)
        {
            offsetpercent = Math.Max(1, offsetpercent);
            vdWall wall;
            double offset, width, foot, height;
            if (!this.getFixedValues(out wall, out offset, out width, out foot, out height))
                return null;

            gPoint v1 = wall.getPointAtDist(offset);
            gPoint v2 = wall.getPointAtDist(offset + width);
            Vertexes vxx = new Vertexes();

            gPoint l1, l2, t1, t2;

            // Arc wall: each end point is pushed along its own radial direction by half the
            // thickness, inward on one side and outward on the other. A negative bulge swaps the
            // sides so l stays on the same face as in Fill3D.
            if (wall.ArcCenter != null)
            {
                double ang1 = wall.ArcCenter.GetAngle(v1);
                double ang2 = wall.ArcCenter.GetAngle(v2);
                double dir = -.5;
                double dir2 = .5;

                if (wall.Bulge < 0)
                {
                    dir *= -1;
                    dir2 *= -1;
                }

                l1 = v1.Polar(ang1, wall.WallThickness * dir * offsetpercent);
                t1 = v1.Polar(ang1, wall.WallThickness * dir2 * offsetpercent);
                l2 = v2.Polar(ang2, wall.WallThickness * dir * offsetpercent);
                t2 = v2.Polar(ang2, wall.WallThickness * dir2 * offsetpercent);

                double r = wall.ArcCenter.Distance2D(l1);
                // The bulge comes from the arc between the two end angles at each side's radius.
                // The second side is traversed t2→t1, so its bulge is negated.
                double b = Globals.Arc2Bulge(wall.ArcCenter, r, ang1, ang2);
                vxx.Add(new Vertex(l1, b));
                vxx.Add(new Vertex(l2, 0));

                r = wall.ArcCenter.Distance2D(t2);
                b = Globals.Arc2Bulge(wall.ArcCenter, r, ang1, ang2);
                vxx.Add(new Vertex(t2, b * -1));
                vxx.Add(new Vertex(t1, 0));
            }
            else
            {
                // Straight wall: both ends are offset perpendicular to the wall direction (cang
                // plus π/2). For a wall along +x with thickness 0.2, the l points sit at y + 0.1
                // and the t points at y - 0.1.
                double cang = wall.getStartPoint().GetAngle(wall.getEndPoint());
                l1 = v1.Polar(cang + 1.5707963267948, wall.WallThickness *.5 * offsetpercent);
                t1 = v1.Polar(cang + 1.5707963267948, wall.WallThickness *-.5 * offsetpercent);
                l2 = v2.Polar(cang + 1.5707963267948, wall.WallThickness *.5 * offsetpercent);
                t2 = v2.Polar(cang + 1.5707963267948, wall.WallThickness *-.5 * offsetpercent);
                vxx.Add(new Vertex(l1, 0));
                vxx.Add(new Vertex(l2, 0));
                vxx.Add(new Vertex(t2, 0));
                vxx.Add(new Vertex(t1, 0));
            }
            vxx.makeClosed();
            return vxx;
        }

        /// <summary>
        /// The host wall is invalidated too, because it draws the geometry around this opening.
        /// </summary>
        public override void Invalidate()
        {
            base.Invalidate();
            if (WallObject != null)
                WallObject.Invalidate();
        }
        /// <summary>
        /// Copies dimensions through the property setters, so history is recorded and the
        /// Height/Foot checks apply. When the source has a wall, an unregistered copy with the same
        /// geometry and end connections is built, and this opening is placed on it, so the copy can
        /// produce geometry before it is attached.
        /// </summary>
        public override void MatchProperties(vdPrimary _from,vdDocument thisdocument)
        {
            if(this == _from)
                return ;
            base.MatchProperties(_from, thisdocument);
            vdOpening o = _from as vdOpening;
            if(o == null)
                return ;
            if (o.WallObject != null)
            {
                mTmpWall = new vdWall(Document,o.WallObject.StartPoint, o.WallObject.EndPoint,
                    o.WallObject.WallThickness,o.WallObject.Aligment);
                mTmpWall.StartWall = o.WallObject.StartWall;
                mTmpWall.EndWall = o.WallObject.EndWall;
                mTmpWall.PureAddOpening(this);
            }
            this.Height = o.Height;
            this. Foot = o.Foot;
            this.Width = o.Width;
            this.Offset = o.Offset;
        }
       

        /// <summary>
        /// Scales lengths along the wall by the length of the transformed x unit vector, and foot
        /// and height by the transformed z unit vector. A uniform scale of 2 turns offset 3 into 6.
        /// A pure rotation leaves both lengths at 1, so nothing changes.
        /// </summary>
        internal void InternalTransformby(Matrix mat)
        {
            if (mat.IsUnitMatrix())
                return;

            Vector vx = new Vector(1, 0, 0);
            mat.TransformVector(vx, false);
            double newscale = vx.Length;
            Offset *= newscale;
            Width *= newscale;

            vx = new Vector(0, 0, 1);
            mat.TransformVector(vx, false);
            newscale = vx.Length;
            Foot *= newscale;
            Height *= newscale;
        }

        /// <summary>
        /// Intentionally empty. The opening's position comes only from its distance along the wall,
        /// so only InternalTransformby changes it.
        /// </summary>
        public override void Transformby(Matrix mat)
        {            
        }

        public override bool getOsnapPoints(VectorDraw.Geometry.Matrix object2viewcs, VectorDraw.Geometry.OsnapMode mode, VectorDraw.Geometry.gPoint pickPoi, VectorDraw.Geometry.gPoint LastPoi, int SegCount, VectorDraw.Geometry.OsnapPoints osnaps)
        {
    
            // The opening offers no object snap points.
            return false;
        }
        /// <summary>
        /// Three grips computed from the clamped values and cached in mGipPoints: index 0 is the
        /// start, 1 the end and 2 the middle along the wall. With no usable wall the list is empty.
        /// </summary>
        public override gPoints GetGripPoints()
        {
            if (mGipPoints != null)
                return mGipPoints;
            mGipPoints = new gPoints();
            {
                double offset, width, foot, height;
                vdWall wall;
                if (!this.getFixedValues(out wall, out offset, out width, out foot, out height))
                    return mGipPoints;
                mGipPoints.Add(wall.getPointAtDist(offset));
                mGipPoints.Add(wall.getPointAtDist(offset + width));
                mGipPoints.Add(wall.getPointAtDist(offset + width * .5));
            }
            return mGipPoints;
        }
        /// <summary>
        /// Each moved grip is projected back onto the wall. Grip 0 sets Offset and recomputes Width
        /// so the end stays put: with start 2 and end 5, dragging the start to 3 gives width 2.
        /// Grip 1 sets Width relative to the start grip. Grip 2 shifts Offset by the middle grip's
        /// travel and keeps Width. Moving every grip at once is ignored.
        /// </summary>
        public override void MoveGripPointsAt(Int32Array Indexes, double dx, double dy, double dz)
        {
            if (Indexes == null || Indexes.Count == 0 || (dx == 0 && dy == 0 && dz == 0))
                return;
            vdWall wall = InternalWallObject;
            if (wall == null)
                return;
            gPoints mGripedPoints = GetGripPoints();
            if(Indexes.Count == mGripedPoints.Count)
                return;
            // The grip positions are taken once, before any change, so several moved indexes all
            // measure from the original grips.
            gPoint sp = mGripedPoints[0];
            gPoint sp1 = mGripedPoints[1];
            gPoint sp2 = mGripedPoints[2];
            foreach (int index in Indexes)
            {
                gPoint nP = new gPoint(mGripedPoints[index]);
                nP = nP + new gPoint(dx, dy, dz);
                nP = wall.getClosestPointTo(nP);
                switch (index)
                {
                    case 0:
                        this.Offset = wall.getDistAtPoint(nP);
                        this.Width = wall.getDistAtPoint(sp1) - this.Offset;
                        break;
                    case 1:
                        // For a negative width the raw Offset is the end, not the start. It is
                        // reset to the start grip's distance so the new width can be measured from
                        // there.
                        if (this.Width < 0)
                            this.Offset = wall.getDistAtPoint(sp);
                        this.Width = wall.getDistAtPoint(nP) - wall.getDistAtPoint(sp);
                        break;
                    case 2:
                        this.Offset += wall.getDistAtPoint(nP) - wall.getDistAtPoint(sp2);
                        break;
                }
            }
            Update();
        }

        /// <summary>
        /// Cached union of the 2D and 3D piece bounds. It stays empty when no pieces can be built.
        /// </summary>
        public override Box BoundingBox
        {
            get
            {
                if (mBoundBox.IsEmpty)
                {
                    mBoundBox = new Box();
                    vdEntities e3d, e2d;
                    if (Entities(out e3d, out e2d))
                    {
                        mBoundBox.AddBox(e3d.GetBoundingBox(true, true));
                        mBoundBox.AddBox(e2d.GetBoundingBox(true, true));
                    }
                }
                return mBoundBox;
            }
        }

        /// <summary>
        /// Adds document clones of the cached pieces, 2D first, so the caller owns independent
        /// figures. Explode itself returns null.
        /// </summary>
        internal void GetExplodeEntities(vdEntities entities)
        {
            if (entities == null)
                return;
            vdEntities e3d, e2d;
            if (!Entities(out e3d, out e2d))
                return;
            foreach (vdFigure fig in e2d)
            {
                entities.AddItem(fig.Clone(Document) as vdFigure);
            }
            foreach (vdFigure fig in e3d)
            {
                entities.AddItem(fig.Clone(Document) as vdFigure);
            }
        }
        public override vdEntities Explode()
        {
            return null;
        }

        /// <summary>
        /// Clears the outline and both piece caches, so the next draw or bounds query rebuilds
        /// everything from current values.
        /// </summary>
        internal void InternalUpdate()
        {
            base.Update();
            mregionOutline = null;
            mEntities3d = null;
            mEntities2d = null;
        }
        /// <summary>
        /// Also refreshes the host wall through its internal update, since its geometry depends on
        /// this opening.
        /// </summary>
        public override void Update()
        {
            InternalUpdate();
            if (WallObject != null)
                WallObject.InternalUpdate();
        }

        /// <summary>
        /// Reported as deleted, whatever the stored flag, when the opening has no wall at all or
        /// its registered wall is deleted.
        /// </summary>
        public override bool Deleted
        {
            get
            {
                if ((WallObject == null && mTmpWall == null)
                  || (WallObject != null && WallObject.Deleted))
                    return true;
                return base.Deleted;
            }
            set
            {
                base.Deleted = value;
            }
        }

        /// <summary>
        /// Once registered in a document, the temporary wall copy is dropped and the opening
        /// attaches itself to its real wall.
        /// </summary>
        protected override void OnDocumentSelected(vdDocument document)
        {
            base.OnDocumentSelected(document);
            if (IsDocumentRegister)
            {
                mTmpWall = null;
                if (WallObject != null)
                    WallObject.AddOpening(this, false);
            }

        }
        /// <summary>
        /// Writes the raw, unclamped fields. The wall link is not written here.
        /// </summary>
        public override void Serialize(VectorDraw.Serialize.Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(mFoot, "Foot");
            serializer.Serialize(mHeight, "Height");
            serializer.Serialize(mWidth, "Width");
            serializer.Serialize(mOffset, "Offset");
        }
        /// <summary>
        /// Assigns the fields directly, bypassing the setters' checks and undo history. Unknown
        /// names return false.
        /// </summary>
        public override bool DeSerialize(VectorDraw.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            if (fieldname == "Foot")
                mFoot = (System.Double)value;
            else if (fieldname == "Height")
                mHeight = (System.Double)value;
            else if (fieldname == "Width")
                mWidth = (System.Double)value;
            else if (fieldname == "Offset")
                mOffset = (System.Double)value;
            else
                return false;
            return true;
        }

        /// <summary>
        /// The command name is read by reflection from this method's name. A true from
        /// RaiseActionStart means the start was refused. Openings are placed one after another
        /// until getUserOpening returns null, and each host wall is redrawn.
        /// </summary>
        public static bool CmdOpening(vdDocument document)
        {
            string commandname = System.Reflection.MethodBase.GetCurrentMethod().Name;
            if (document.RaiseActionStart(commandname))
                return false;

            while(true)
            {
                vdOpening open = vdOpening.ActionOpening.getUserOpening(document); 
                if (open == null)
                    break;
                open.WallObject.Invalidate();
            }
            
            document.RaiseActionEnd(commandname);
            return true;
        }        
        
        /// <summary>
        /// Per-document defaults applied to new openings. It is kept under UserTables and edited
        /// through the Foot/Height keywords at the start-point prompt. Unlike vdOpening, its Foot
        /// and Height setters accept any value.
        /// </summary>
        public class OpeningProperties : vdBaseObject, IvdProxySerializer
        {

            [TypeConverter(typeof(VectorDraw.Geometry.DoubleLinearConverter))]
            [Editor(typeof(getDistUITypeEditor), typeof(UITypeEditor))]
            public double Foot
            {
                get
                {
                    return mFoot;
                }
                set
                {
                    mFoot = value;
                }
            }


            [Editor(typeof(getDistUITypeEditor), typeof(UITypeEditor))]
            [TypeConverter(typeof(VectorDraw.Geometry.DoubleLinearConverter))]
            public double Height
            {
                get
                {
                    return mHeight;
                }
                set
                {
                    mHeight = value;
                }
            }
            /// <summary>
            /// The setter copies into the existing color object rather than replacing it, so its
            /// document link set in OnDocumentSelected is kept.
            /// </summary>
            public vdColor PenColor
            {
                get
                {
                    return mPenColor;
                }
                set
                {
                    mPenColor.CopyFrom(value);
                }
            }
            /// <summary>
            /// When no layer is set and a document is attached, the getter returns the document's
            /// active layer.
            /// </summary>
            [TypeConverter(typeof(LayerTypeConverterNoExpand))]
            public vdLayer Layer
            {
                get
                {
                    if (mLayer == null && this.Document != null)
                        return this.Document.ActiveLayer;
                    return mLayer;
                }
                set
                {
                    mLayer = value;
                }
            }

            /// <summary>
            /// Returns the stored instance for the document, creating and storing one on first use,
            /// so later changes persist with the document.
            /// </summary>
            public static OpeningProperties DocumentDefalt(vdDocument document)
            {
                OpeningProperties prop = document.UserTables["CustomObjects"]["Opening"]["OpeningProperties"] as OpeningProperties;
                if (prop == null)
                {
                    prop = new OpeningProperties(document);
                    document.UserTables["CustomObjects"]["Opening"]["OpeningProperties"] = prop;
                }

                return prop;
            }


            vdLayer mLayer;
            /// <summary>
            /// Starting defaults: foot 1 and height 1 until the user changes them.
            /// </summary>
            double mFoot = 1;
            double mHeight = 1;
            vdColor mPenColor = new vdColor(vdColor.ColorType.lineWidth);
            public OpeningProperties()
            {
            }
            public OpeningProperties(vdDocument document)
            {
                this.SetUnRegisterDocument(document);
            }
            protected override  void OnDocumentSelected(vdDocument document)
            {
                base.OnDocumentSelected(document);
                this.PenColor.SetUnRegisterDocument(document);
            }

            /// <summary>
            /// Goes through the Layer property, so an unset layer is saved as whatever layer is
            /// active at that moment.
            /// </summary>
            public override void Serialize(Serializer serializer)
            {
                base.Serialize(serializer);
                serializer.Serialize(this.Foot, "Foot");
                serializer.Serialize(this.Height, "Height");
                serializer.Serialize(this.PenColor, "PenColor");
                serializer.Serialize(this.Layer, "Layer");
            }
            public override bool DeSerialize(DeSerializer deserializer, string fieldname,
          object value)
            {
                if (base.DeSerialize(deserializer, fieldname, value))
                    return true;
                if (fieldname == "Foot")
                    this.Foot = (System.Double)value;
                else if (fieldname == "Height")
                    this.Height = (System.Double)value;
                else if (fieldname == "PenColor")
                    this.PenColor = (vdColor)value;
                else if (fieldname == "Layer")
                    this.Layer = (vdLayer)value;
                else return false;
                return true;
            }

            /// <summary>
            /// Copies the defaults through vdOpening's setters, so a negative foot or non-positive
            /// height default is silently skipped. Nothing happens for an opening without a
            /// document.
            /// </summary>
            public static void FillOpening(vdOpening open)
            {
                vdDocument doc = open.Document;
                if(doc == null)
                    return;
                vdOpening.OpeningProperties cfg =  vdOpening.OpeningProperties.DocumentDefalt(doc);
                open.Foot = cfg.Foot;
                open.Height = cfg.Height;
                open.PenColor = cfg.PenColor;
                open.Layer = cfg.Layer;
            }

            public static string defaultPrompt(vdDocument document)
            {
                vdOpening.OpeningProperties cfg = vdOpening.OpeningProperties.DocumentDefalt(document);

                return String.Format(GlobalizedDictionary.Dictionary["Foot ={0} ,  Height = {1} "], cfg.Foot, cfg.Height);
            }
            /// <summary>
            /// Returns a new array made of the given entries followed by the two keyword entries.
            /// Array.Resize allocates the result, so the caller's array is untouched. Passing an
            /// empty array gives exactly the two keyword entries.
            /// </summary>
            public static string[] AcceptedStringValues(string[] exisitingvalues)
            {
                string[] newvalues = new string[] { 
VectorDraw.Serialize.GlobalizedDictionary.Dictionary["Foot;F;f"], 
VectorDraw.Serialize.GlobalizedDictionary.Dictionary["Height;H;h"]};
                int sp = exisitingvalues.Length;
                int tot = sp + newvalues.Length;
                Array.Resize(ref exisitingvalues, tot);
                for (int i = 0; i < newvalues.Length; i++)
                {
                    exisitingvalues[sp + i] = newvalues[i];
                }
                return exisitingvalues;
            }
            /// <summary>
            /// Compares the answer with the localized Foot and Height keywords using a plain,
            /// case-sensitive comparison. On a match it asks for a distance, stores it in the
            /// document defaults unless cancelled, and returns true so the caller re-prompts. Any
            /// other value returns false.
            /// </summary>
            public static bool parseUserInput(vdDocument document, object uservalue)
            {
                object obj2;
                vdOpening.OpeningProperties cfg =  vdOpening.OpeningProperties.DocumentDefalt(document);
                if (uservalue is string && String.Compare((string)uservalue, VectorDraw.Serialize.GlobalizedDictionary.Dictionary["Foot"]) == 0)
                {
                    document.Prompt(string.Format("Foot < {0}>:", cfg.Foot));
                    obj2 = document.ActionUtility.getUserDist(null);
                    document.Prompt(null);
                    if (obj2 != null)
                        cfg.Foot = (double)obj2;

                    return true;
                }
                else if (uservalue is string && String.Compare((string)uservalue, VectorDraw.Serialize.GlobalizedDictionary.Dictionary["Height"]) == 0)
                {
                    document.Prompt(String.Format(VectorDraw.Serialize.GlobalizedDictionary.Dictionary["Height < {0}>:"], cfg.Height));
                    obj2 = document.ActionUtility.getUserDist(null);
                    document.Prompt(null);
                    if (obj2 != null)
                        cfg.Height = (double)obj2;

                    return true;
                }
                
                return false;
            }
        }
    }
}
