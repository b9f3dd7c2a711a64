/*
 * Defines a wall figure: a straight or arc band between StartPoint and EndPoint with thickness,
 * alignment and a possibly sloped top, which builds its own outline and 3D polyfaces and carries
 * openings. CalculateConnections lazily builds a centerline and two face curves, mitres them
 * against walls linked through StartWall and EndWall, and caches them until InternalUpdate or
 * Update clears the cache; drawing, bounds, explode and the curve queries read that cache. Fillet,
 * Extend and Break edit a cloned centerline and write it back through UpdateFormCurve, which also
 * shifts openings. The nested WallProperties keeps per-document defaults, and CmdWall with
 * ActionWall, parsecmdwall and AddWall drives interactive creation, chaining and auto-joining
 * walls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.PropertyList;
using VectorDraw.Render;
using VectorDraw.Render.RenderSelect;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.ActionUtility;

namespace TelteVio
{
    /// <summary>
    /// Wall figure.
    /// </summary>
    public class vdWall : vdCurve, IvdProxyFigure, IvdFillet, ISupportResolveReferenceObjects
    {
        #region public members
        /// <summary>
        /// Wall aligment respective to wall start, end point.
        /// </summary>
        [TypeConverter(typeof(EnumTypeConverter)), Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public enum AlignmentEnum
        {
            /// <summary>
            /// Selects which of the wall's three curves the StartPoint–EndPoint segment becomes in
            /// CalculateStartEnd: Left makes it the right face, Center the centerline, Right the
            /// left face; the other two curves are offsets from it.
            /// </summary>
            Left,
            Center,
            Right
        }
        /// <summary>
        /// Per-document defaults for new walls, kept as a single instance in the document's user
        /// table under CustomObjects/Wall/WallProperties and serialized with that table; its static
        /// helpers copy the defaults onto walls and let command prompts change them.
        /// </summary>
        public class WallProperties : vdBaseObject, IvdProxySerializer
        {
            /// <summary>
            /// Bit flags: Start (1) and End (2) combine into Both (3). AddWall tests each bit
            /// separately to decide whether to look for an existing wall to join at that end, and
            /// CmdWall masks the default with &amp; so a converted polyline joins only at its first
            /// start and last end.
            /// </summary>
            public enum WallAutoFilletEnum
            {
                None = 0,
                Start = 1,
                End = 2,
                Both = 3,
            }
            /// <summary>
            /// The initial values below are what a document gets when DocumentDefault first creates
            /// the instance: Center alignment, height 3, thickness 0.25 and auto-join at both ends.
            /// </summary>
            AlignmentEnum mAligment = AlignmentEnum.Center;
            public AlignmentEnum Aligment
            {
                get { return mAligment; }
                set { mAligment = value; }
            }
            double mHeight = 3;
            [TypeConverter(typeof(DoubleLinearConverter))]
            [Editor(typeof(getDistUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public double Height
            {
                get { return mHeight; }
                set { mHeight = value; }
            }
            double mThickness = 0.25;
            [TypeConverter(typeof(DoubleLinearConverter))]
            [Editor(typeof(getDistUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public double Thickness
            {
                get { return mThickness; }
                set { mThickness = value; }
            }
            /// <summary>
            /// Not written by Serialize, so after the document is reloaded this returns to Both.
            /// </summary>
            WallAutoFilletEnum mAutoFillet = WallAutoFilletEnum.Both;
            public WallAutoFilletEnum AutoFillet
            {
                get { return mAutoFillet; }
                set { mAutoFillet = value; }
            }
            vdColor mPenColor = new vdColor(vdColor.ColorType.ByLayer);
            public vdColor PenColor
            {
                get { return mPenColor; }
                // Copies into the existing color object instead of replacing it, so the instance
                // bound to the document in OnDocumentSelected stays the one in use.
                set { mPenColor.CopyFrom(value); }
            }
            /// <summary>
            /// Gets or Sets the layer of this Figure.
            /// </summary>
            vdLayer mLayer = null;
            [TypeConverter(typeof(LayerTypeConverterNoExpand))]
            public vdLayer Layer
            {
                // With no layer set, this reads the document's active layer at the moment of
                // access, so FillWall puts walls on whatever layer is active then, and Serialize
                // writes that active layer rather than null.
                get { if (mLayer == null && Document != null) return Document.ActiveLayer; return mLayer; }
                set { mLayer = value; }
            }

            /// <summary>
            /// Gets the default <see cref="WallProperties"/> instance from document.
            /// It always creates new instance if not exist.
            /// </summary>
            /// <param name="document"></param>
            /// <returns></returns>
            public static WallProperties DocumentDefault(vdDocument document)
            {
                // Indexes the user table three levels deep; when nothing is stored there, or the
                // stored value is not a WallProperties, a new instance bound to the document
                // replaces it, so every later call returns the same object and edits made through
                // ParseUserInput last for the document.
                WallProperties wprops = document.UserTables["CustomObjects"]["Wall"]["WallProperties"] as WallProperties;
                if (wprops == null)
                {
                    wprops = new WallProperties(document);
                    document.UserTables["CustomObjects"]["Wall"]["WallProperties"] = wprops;
                }
                return wprops;
            }

            #region serialization
            public WallProperties()
            { }
            /// <summary>
            /// Binds the instance to the document through SetUnRegisterDocument; the parameterless
            /// constructor above leaves it without one.
            /// </summary>
            public WallProperties(vdDocument document)
            {
                SetUnRegisterDocument(document);
            }
            /// <summary>
            /// Serialize the custom properties of these wall defaults.
            /// </summary>
            /// <param name="serializer"></param>
            public override void Serialize(Serializer serializer)
            {
                // Writes five values under names that DeSerialize matches exactly, so the key
                // strings in both methods must change together; AutoFillet is not among them.
                base.Serialize(serializer);
                serializer.Serialize(Aligment, "Aligment");
                serializer.Serialize(Height, "Height");
                serializer.Serialize(Thickness, "Thickness");
                serializer.Serialize(PenColor, "PenColor");
                serializer.Serialize(Layer, "Layer");
            }
            /// <summary>
            /// Deserialize the custom properties of these wall defaults.
            /// </summary>
            /// <param name="deserializer"></param>
            /// <param name="fieldname"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
            {
                // Base fields are tried first; a true return means the field was consumed, and
                // false for an unknown name lets the caller treat it as unhandled.
                if (base.DeSerialize(deserializer, fieldname, value))
                    return true;
                if (fieldname == "Aligment")
                    this.Aligment = (vdWall.AlignmentEnum)value;
                else if (fieldname == "Height")
                    this.Height = (double)value;
                else if (fieldname == "Thickness")
                    this.Thickness = (double)value;
                else if (fieldname == "PenColor")
                    this.PenColor = (vdColor)value;
                else if (fieldname == "Layer")
                    this.Layer = (vdLayer)value;
                else return false;
                return true;
            }
            protected override void OnDocumentSelected(vdDocument document)
            {
                base.OnDocumentSelected(document);
                // PenColor is a separate object, so it needs its own document binding when these
                // defaults are attached to a document.
                PenColor.SetUnRegisterDocument(document);
            }
            #endregion

            /// <summary>
            /// Fill given wall with default values.
            /// </summary>
            /// <param name="wall"></param>
            public static void FillWall(vdWall wall)
            {
                // Without a document there are no stored defaults to read, so the wall is left as
                // it is.
                vdDocument doc = wall.Document;
                if (doc == null)
                    return;

                WallProperties wprop = DocumentDefault(doc);
                // The alignment, thickness and height setters of the wall add a history entry only
                // when the value differs; none of them clears the wall's cached geometry.
                wall.Aligment = wprop.Aligment;
                wall.WallThickness = wprop.Thickness;
                wall.Height = wprop.Height;
                wall.PenColor = wprop.PenColor;
                wall.Layer = wprop.Layer;
            }
            public static string defaultPrompt(vdDocument document)
            {
                // Builds the bracketed option text shown in CmdWall prompts with the current
                // defaults; the localized format string must keep the {0}, {1} and {2}
                // placeholders for alignment, height and thickness.
                WallProperties wprop = DocumentDefault(document);
                return String.Format(GlobalizedDictionary.Dictionary["(Al)igment ={0} , (H)eight = {1} , (T)hickness = {2} "],
                    wprop.Aligment, wprop.Height, wprop.Thickness);
            }
            public static string[] AcceptedStringValues(string[] exisitingvalues)
            {
                // Appends the three property keywords to the caller's list of accepted inputs; for
                // example a one-entry array holding the curve keyword comes back with four
                // entries. Each entry is a localized string holding the word and its abbreviations
                // separated by semicolons.
                string[] props = new string[]{     GlobalizedDictionary.Dictionary["Aligment;Al;al"],
		                                                GlobalizedDictionary.Dictionary["Height;H;h"],
		                                                GlobalizedDictionary.Dictionary["Thickness;T;t"]};
                int startindex = exisitingvalues.Length;
                int newlen = startindex + props.Length;
                // Array.Resize allocates a new array and copies the old entries, so the array the
                // caller passed in is unchanged; only the returned array holds the additions.
                System.Array.Resize<string>(ref exisitingvalues, newlen);
                for (int i = 0; i < props.Length; i++)
                    exisitingvalues[startindex + i] = props[i];
                return exisitingvalues;
            }
            /// <summary>
            /// Returns true when the input named one of the three defaults and was handled, even if
            /// the user then cancels the sub-prompt, and false otherwise so the caller can test its
            /// own keywords. Alignment is compared against the localized word, Height and Thickness
            /// against fixed English strings.
            /// </summary>
            public static bool ParseUserInput(vdDocument document, object uservalue)
            {
                object userget;

                vdWall.WallProperties wprop = DocumentDefault(document);
                if (uservalue is string && string.Compare((string)uservalue, GlobalizedDictionary.Dictionary["Aligment"]) == 0)
                {
                    // Shows the current alignment in the prompt and restricts input to the three
                    // alignment keywords.
                    document.Prompt(String.Format(GlobalizedDictionary.Dictionary["Aligment  < {0}> ((L)eft, (R)ight, (C)enter) :"], wprop.Aligment));
                    document.ActionUtility.SetAcceptedStringValues(
                                                        new string[]{     GlobalizedDictionary.Dictionary["Left;L;l"],
		                                                GlobalizedDictionary.Dictionary["Center;C;c"],
		                                                GlobalizedDictionary.Dictionary["Right;R;r"]});
                    userget = document.ActionUtility.getUserString();
                    // Prompt(null) clears the prompt text after each read, the same pattern used
                    // after every user request in this class.
                    document.Prompt(null);
                    // A null result means the user cancelled, which leaves the previous default in
                    // place.
                    if (userget != null)
                    {
                        try
                        {
                            // Parsing ignores case; text Enum.Parse cannot convert throws, and the
                            // empty catch keeps the previous alignment.
                            wprop.Aligment = (AlignmentEnum)Enum.Parse(typeof(AlignmentEnum), (string)userget, true);
                        }
                        catch
                        {
                        }
                    }
                    return true;
                }
                else
                    if (uservalue is string && string.Compare((string)uservalue, "Height") == 0)
                    {
                        document.Prompt(String.Format(GlobalizedDictionary.Dictionary["Height < {0}>:"], wprop.Height));
                        // getUserDist returns null on cancel; any other result is cast to double
                        // and stored as the new default.
                        userget = document.ActionUtility.getUserDist(null);
                        document.Prompt(null);
                        if (userget != null)
                            wprop.Height = (double)userget;
                        return true;
                    }
                    else
                        if (uservalue is string && string.Compare((string)uservalue, "Thickness") == 0)
                        {
                            document.Prompt(String.Format(GlobalizedDictionary.Dictionary["Thickness < {0}>:"], wprop.Thickness));
                            userget = document.ActionUtility.getUserDist(null);
                            document.Prompt(null);
                            if (userget != null)
                                wprop.Thickness = (double)userget;
                            return true;
                        }
                // The input was not one of the property keywords, so the caller handles it.
                return false;
            }
        }
        #endregion

        #region Constructors
        public vdWall()
        {
        }
        /// <summary>
        /// With a document the wall is bound to it and setDocumentDefaults runs; a null document
        /// leaves a detached wall carrying only its field initial values.
        /// </summary>
        public vdWall(vdDocument document)
            : this()
        {
            if (document != null)
            {
                SetUnRegisterDocument(document);
                setDocumentDefaults();
            }
        }
        public vdWall(vdDocument document, gPoint startpoint, gPoint endpoint, double thickness, AlignmentEnum aligment)
            : this(document)
        {
            // Runs after the document constructor, so these values override whatever defaults it
            // applied.
            StartPoint = startpoint;
            EndPoint = endpoint;
            WallThickness = thickness;
            Aligment = aligment;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Arc center cached by GetArcCenter; null for a straight wall or after InternalUpdate, and
        /// the code tests it after CalculateConnections to tell arc walls from straight ones.
        /// </summary>
        gPoint mArcCenter;
        /// <summary>
        /// Left face, right face and centerline of the wall, built by CalculateStartEnd and trimmed
        /// at joints by CalculateConnections; mCurve being non-null marks the whole cache as valid.
        /// </summary>
        internal vdCurve mCurveLeft;
        internal vdCurve mCurveRight;
        internal vdCurve mCurve;
        /// <summary>
        /// 2D and 3D display entities built by Entities and reused until InternalUpdate sets them
        /// back to null.
        /// </summary>
        vdEntities mEntities2d;
        vdEntities mEntities3d;
        /// <summary>
        /// Closed outline rebuilt after the joint fillets, used for the drawn 2D polyline.
        /// </summary>
        Vertexes mregion;
        /// <summary>
        /// Outline taken before any joint fillet, so it keeps the plain band shape;
        /// IsPointInsideWall relies on its vertex order, with 0 and 3 at one end and 1 and 2 at the
        /// other.
        /// </summary>
        Vertexes mregionOutline;
        /// <summary>
        /// Neighbour handles read by DeSerialize and turned into StartWall and EndWall in
        /// OnDocumentSelected, which then clears them.
        /// </summary>
        vdHandle mStartWallHandle;
        vdHandle mEndWallHandle;
        /// <summary>
        /// Openings hosted by this wall; Deleted, InternalUpdate, Transformby, MatchProperties and
        /// Explode all pass through this list.
        /// </summary>
        vdEntities mOpenings = new vdEntities();

        /// <summary>
        /// Zero means a straight wall; otherwise the sign picks the side the arc bulges to, and
        /// GetArcCenter uses bulge × half chord as the arc's height above the chord.
        /// </summary>
        double mbulge;
        /// <summary>
        /// Wall bulge , only if this wall is arc.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDescription("Arc Wall bulge."), GlobalizedDisplayName("Bulge")]
        public double Bulge
        {
            get { return mbulge; }
            set
            {
                // Equal values are skipped so no history entry is made; like the other geometry
                // setters it does not clear cached geometry, so callers run Update afterwards.
                if (this.Bulge == value)
                    return;
                AddHistory("Bulge", value);
                mbulge = value;
            }
        }
        gPoint mStartPoint = new gPoint();
        /// <summary>
        /// Wall start point.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDisplayName("StartPoint"), GlobalizedDescription("Wall start point."), Editor(typeof(vdPickPointDialog), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual gPoint StartPoint
        {
            get { return mStartPoint; }
            set
            {
                if (this.StartPoint.AreEqual(value))
                    return;

                AddHistory("StartPoint", value);
                // Copies coordinates into the owned point, so later changes to the caller's point
                // do not move the wall.
                mStartPoint.CopyFrom(value);
            }
        }
        gPoint mEndPoint = new gPoint();
        /// <summary>
        /// Wall end point.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDisplayName("EndPoint"), GlobalizedDescription("Wall end point."), Editor(typeof(vdPickPointDialog), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual gPoint EndPoint
        {
            // Builds a new point with the stored x and y but the start point's z, so the wall's
            // ends are level and editing the returned point changes nothing.
            get { return new gPoint(mEndPoint.x, mEndPoint.y, mStartPoint.z); }
            set
            {
                if (this.EndPoint.AreEqual(value))
                    return;

                AddHistory("EndPoint", value);
                // The field keeps the given z even though the getter replaces it with the start's
                // z.
                mEndPoint.CopyFrom(value);
            }
        }
        AlignmentEnum mAligment = AlignmentEnum.Center;
        /// <summary>
        /// Wall aligment.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDisplayName("Aligment"), GlobalizedDescription("Wall aligment.")]
        public AlignmentEnum Aligment
        {
            get { return mAligment; }
            set
            {
                if (mAligment == value)
                    return;

                AddHistory("Aligment", value);
                mAligment = value;
            }
        }
        double mWallThickness;
        /// <summary>
        /// Wall thickness.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDisplayName("WallThickness"), GlobalizedDescription("Wall thickness."), TypeConverter(typeof(DoubleLinearConverter))]
        [Editor(typeof(getDistUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double WallThickness
        {
            // The sign of the stored value is dropped, so a negative thickness acts as its
            // magnitude; the setter compares with the library's length tolerance, so tiny changes
            // are ignored.
            get { return Math.Abs(mWallThickness); }
            set
            {
                if (Globals.AreEqualLength(this.WallThickness, value))
                    return;

                AddHistory("WallThickness", value);
                mWallThickness = value;
            }
        }
        vdWall mStartWall;
        /// <summary>
        /// Wall at the start point, automatically connect to it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public vdWall StartWall
        {
            get
            {
                // A deleted neighbour reads as null while the field still holds it, so restoring
                // that wall brings the link back without a new assignment; EndWall follows the
                // same rule.
                if (mStartWall != null && mStartWall.Deleted)
                    return null;

                return mStartWall;
            }
            set
            {
                if (mStartWall == value)
                    return;

                AddHistory("StartWall", value);
                mStartWall = value;
            }
        }
        vdWall mEndWall;
        /// <summary>
        /// Wall at the end point, automatically connect to it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public vdWall EndWall
        {
            get
            {
                if (mEndWall != null && mEndWall.Deleted)
                    return null;

                return mEndWall;
            }
            set
            {
                if (mEndWall == value)
                    return;

                AddHistory("EndWall", value);
                mEndWall = value;
            }
        }
        /// <summary>
        /// Base height of the top edge; getHeightAtOffset adds DeltaHeightStart and DeltaHeightEnd
        /// to it at the two ends.
        /// </summary>
        double mHeight = 3;
        /// <summary>
        /// Wall height.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDisplayName("Height"), GlobalizedDescription("Wall height."), TypeConverter(typeof(DoubleLinearConverter))]
        [Editor(typeof(getDistUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double Height
        {
            get { return mHeight; }
            set
            {
                if (this.Height == value)
                    return;

                AddHistory("Height", value);
                mHeight = value;
            }
        }
        /// <summary>
        /// Added to Height at the StartPoint end; together with DeltaHeightEnd it gives a sloped
        /// top interpolated along the centerline.
        /// </summary>
        double mDeltaHeightStart;
        /// <summary>
        /// Wall delta height at the start point.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDisplayName("DeltaHeightStart"), GlobalizedDescription("Wall delta height at the start point."), TypeConverter(typeof(DoubleLinearConverter))]
        [Editor(typeof(getDistUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double DeltaHeightStart
        {
            get { return mDeltaHeightStart; }
            set
            {
                if (this.DeltaHeightStart == value)
                    return;

                AddHistory("DeltaHeightStart", value);
                mDeltaHeightStart = value;
            }
        }
        double mDeltaHeightEnd;
        /// <summary>
        /// Wall delta height at the end point.
        /// </summary>
        [GlobalizedCategory("Geometry"), GlobalizedDisplayName("DeltaHeightEnd"), GlobalizedDescription("Wall delta height at the end point."), TypeConverter(typeof(DoubleLinearConverter))]
        [Editor(typeof(getDistUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double DeltaHeightEnd
        {
            get { return mDeltaHeightEnd; }
            set
            {
                if (this.DeltaHeightEnd == value)
                    return;

                AddHistory("DeltaHeightEnd", value);
                mDeltaHeightEnd = value;
            }
        }

        [Browsable(false)]
        public gPoint ArcCenter
        {
            get
            {
                // Reading this property computes the wall geometry if needed, so it is null both
                // for straight walls and when the offsets could not be built.
                if (!CalculateConnections())
                    return null;
                return mArcCenter;
            }
        }
        #endregion

        #region private implementations
        /// <summary>
        /// Gets the center point of Arc if there is bulge.
        /// </summary>
        /// <returns></returns>
        gPoint GetArcCenter()
        {
            // Works from the chord: poi_dist is the arc's height above the chord midpoint and
            // radius = ((d/2)² + h²)/(2h). For start (0,0), end (10,0) and bulge 0.5: d = 10, h =
            // 2.5, radius = (25 + 6.25)/5 = 6.25, and the center lies 6.25 − 2.5 = 3.75 from (5,0)
            // perpendicular to the chord, at (5,3.75); bulge −0.5 makes h and radius negative and
            // gives (5,−3.75).
            if (!Globals.AreEqual(Bulge, 0, Globals.DefaultBulgeEquality))
            {
                double dist = 0;
                double radius = 0;

                dist = StartPoint.Distance2D(EndPoint);
                // Coincident end points give no arc even with a bulge, and the wall is then
                // treated as straight.
                if (!Globals.AreEqual(dist, 0, Globals.DefaultBulgeEquality)) //is arc
                {
                    double poi_dist;
                    poi_dist = Bulge * dist / 2;
                    radius = (dist / 2 * (dist / 2) + poi_dist * poi_dist) / (poi_dist * 2);
                    mArcCenter = gPoint.MidPoint(StartPoint, EndPoint);
                    mArcCenter = gPoint.Polar(mArcCenter, Globals.GetAngle(StartPoint, EndPoint) + (Math.PI/ 2), radius - poi_dist);
                    return mArcCenter;
                }
            }
            // Null stands for a straight wall or a zero-length chord; callers treat null as
            // straight.
            return null;
        }
        /// <summary>
        /// Builds the three wall curves from StartPoint, EndPoint, Bulge, thickness and alignment,
        /// then stores the untrimmed outline. Returns false, after clearing the cache with
        /// InternalUpdate, whenever getOffsetCurve gives no curve; on success mCurve is set, which
        /// CalculateConnections checks to skip repeated work.
        /// </summary>
        bool CalculateStartEnd()
        {
            double sign = 1;
            gPoint arccenter = GetArcCenter();
            // Set here before anything else reads it, because GetRegionFromCurves and the start
            // and end point properties use it to tell arcs from lines.
            mArcCenter = arccenter;


            vdCurve basecurve;
            if (arccenter != null)
            {
                // The base curve is a temporary arc or line carrying this wall's properties; it
                // runs through StartPoint and EndPoint, and the alignment below decides which wall
                // curve it becomes.
                vdArc arc = new vdArc(Document);
                arc.MatchProperties(this, Document);
                arc.Center = arccenter;
                arc.Radius = arc.Center.Distance2D(StartPoint);
                // A positive bulge gives an arc from StartPoint's angle to EndPoint's; a negative
                // bulge swaps them so the arc runs from EndPoint to StartPoint. That reversal is
                // why StartCenter, EndCenter and their left and right versions swap curve ends
                // when Bulge < 0.
                if (Bulge > 0)
                {
                    // sign multiplies every offset below, so for a positive-bulge arc each offset
                    // goes to the opposite side from the one it takes for a line or a
                    // negative-bulge arc.
                    sign = -1;
                    arc.StartAngle = arc.Center.GetAngle(StartPoint);
                    arc.EndAngle = arc.Center.GetAngle(EndPoint);
                }
                else
                {
                    sign = 1;
                    arc.StartAngle = arc.Center.GetAngle(EndPoint);
                    arc.EndAngle = arc.Center.GetAngle(StartPoint);
                }
                basecurve = arc;
            }
            else
            {
                vdLine baseline = new vdLine(Document);
                baseline.MatchProperties(this, Document);
                baseline.StartPoint = StartPoint;
                baseline.EndPoint = EndPoint;
                basecurve = baseline;
            }

            vdCurves left;
            vdCurves right;
            // Offsets for thickness 0.25, each times sign: Center puts the base on the centerline
            // and the faces at +0.125 and −0.125; Right makes the base the left face with the
            // centerline at −0.125 and right face at −0.25; Left makes the base the right face
            // with the left face at +0.25 and centerline at +0.125.
            switch (Aligment)
            {
                case AlignmentEnum.Right:
                    mCurveLeft = basecurve;
                    left = basecurve.getOffsetCurve(WallThickness * -0.5 * sign);
                    // An empty result means the offset could not be built; the cache is cleared
                    // and the wall reports failure, as in each branch below.
                    if (left.Count == 0)
                    {
                        InternalUpdate();
                        return false;
                    }
                    mCurve = left[0];
                    right = basecurve.getOffsetCurve(WallThickness * -1 * sign);
                    if (right.Count == 0)
                    {
                        InternalUpdate();
                        return false;
                    }
                    mCurveRight = right[0];
                    break;
                case AlignmentEnum.Center:
                    mCurve = basecurve;
                    left = basecurve.getOffsetCurve(WallThickness * 0.5 * sign);
                    if (left.Count == 0)
                    {
                        InternalUpdate();
                        return false;
                    }
                    mCurveLeft = left[0];
                    right = basecurve.getOffsetCurve(WallThickness * -0.5 * sign);
                    if (right.Count == 0)
                    {
                        InternalUpdate();
                        return false;
                    }
                    mCurveRight = right[0];
                    break;
                case AlignmentEnum.Left:
                    mCurveRight = basecurve;
                    left = basecurve.getOffsetCurve(WallThickness * 1 * sign);
                    if (left.Count == 0)
                    {
                        InternalUpdate();
                        return false;
                    }
                    mCurveLeft = left[0];
                    right = basecurve.getOffsetCurve(WallThickness * 0.5 * sign);
                    if (right.Count == 0)
                    {
                        InternalUpdate();
                        return false;
                    }
                    mCurve = right[0];
                    break;
                default:
                    break;
            }
            // Captured before CalculateConnections mitres the joints, so this outline keeps the
            // plain band shape.
            mregionOutline = GetRegionFromCurves();
            return true;
        }
        /// <summary>
        /// Returns a closed four-vertex polyline: left face start and end, then right face end and
        /// start, so vertices 0 and 3 lie at one end and 1 and 2 at the other. For arcs the first
        /// and third vertices carry bulges, the right one negated because that face is walked
        /// backwards; for negative-bulge walls index 0 is at the EndPoint side, which
        /// IsPointInsideWall accounts for.
        /// </summary>
        Vertexes GetRegionFromCurves()
        {
            Vertexes res = new Vertexes();
            if (mArcCenter != null)
            {
                double start;
                double end;
                double radius;
                gPoint arccenter;
                double bulge;
                // The casts assume both side curves are arcs whenever mArcCenter is set, as
                // CalculateStartEnd builds them from an arc base.
                vdArc arc = (vdArc)mCurveLeft;
                start = arc.StartAngle;
                end = arc.EndAngle;
                radius = arc.Radius;
                arccenter = arc.Center;
                // The bulge is recomputed from the face arc's current angles, so after joint
                // fillets the outline follows the trimmed arc.
                bulge = Globals.Arc2Bulge(arccenter, radius, start, end);

                res.Add(new Vertex(arccenter.Polar(start, radius), bulge));
                res.Add(new Vertex(arccenter.Polar(end, radius), 0));

                arc = (vdArc)mCurveRight;
                start = arc.StartAngle;
                end = arc.EndAngle;
                radius = arc.Radius;
                arccenter = arc.Center;
                bulge = Globals.Arc2Bulge(arccenter, radius, start, end);

                res.Add(new Vertex(arccenter.Polar(end, radius), bulge * -1));
                res.Add(new Vertex(arccenter.Polar(start, radius), 0));
            }
            else
            {
                res.Add(new Vertex(mCurveLeft.getStartPoint(), 0));
                res.Add(new Vertex(mCurveLeft.getEndPoint(), 0));
                res.Add(new Vertex(mCurveRight.getEndPoint(), 0));
                res.Add(new Vertex(mCurveRight.getStartPoint(), 0));
            }
            res.makeClosed();

            return res;
        }
        /// <summary>
        /// Point on the centerline at the StartPoint end. A negative-bulge arc runs from EndPoint,
        /// so that end is the curve's end point there; these six properties hide the reversal and
        /// need the curves already built by CalculateConnections.
        /// </summary>
        gPoint StartCenter
        {
            get
            {
                if (mArcCenter != null && Bulge < 0)
                {
                    return mCurve.getEndPoint();
                }
                return mCurve.getStartPoint();
            }
        }
        gPoint StartLeft
        {
            get
            {
                if (mArcCenter != null && Bulge < 0)
                {
                    return mCurveLeft.getEndPoint();
                }
                return mCurveLeft.getStartPoint();
            }
        }
        gPoint StartRight
        {
            get
            {
                if (mArcCenter != null && Bulge < 0)
                {
                    return mCurveRight.getEndPoint();
                }
                return mCurveRight.getStartPoint();
            }
        }
        /// <summary>
        /// EndCenter, EndLeft and EndRight mirror the start properties: the curve end for lines and
        /// positive bulges, the curve start for negative bulges.
        /// </summary>
        gPoint EndCenter
        {
            get
            {
                if (mArcCenter != null && Bulge < 0)
                {
                    return mCurve.getStartPoint();
                }
                return mCurve.getEndPoint();
            }
        }
        gPoint EndLeft
        {
            get
            {
                if (mArcCenter != null && Bulge < 0)
                {
                    return mCurveLeft.getStartPoint();
                }
                return mCurveLeft.getEndPoint();
            }
        }
        gPoint EndRight
        {
            get
            {
                if (mArcCenter != null && Bulge < 0)
                {
                    return mCurveRight.getStartPoint();
                }
                return mCurveRight.getEndPoint();
            }
        }
        /// <summary>
        /// Builds the curves, mitres each linked end against its neighbour, and finally stores the
        /// trimmed outline in mregion. mCurve is set inside CalculateStartEnd before the neighbours
        /// are visited, so when two walls link to each other the recursive call returns at the
        /// cache check instead of looping.
        /// </summary>
        internal bool CalculateConnections()
        {
            // A valid cache also means the joints were already applied; only InternalUpdate on
            // this wall resets it.
            if (mCurve != null)
                return true; //is already calculated.

            if (!CalculateStartEnd())
                return false;

            // The neighbour's geometry must exist before its curves can be read. The fillets
            // receive the neighbour's own curve objects, so the trim can change that wall's cached
            // curves as well.
            if (StartWall != null && StartWall.CalculateConnections())
            {
                // Head-to-tail joint: the neighbour's end meets this start and both run the same
                // way, so left pairs with left and right with right. The joint is made only when
                // one of the neighbour's end points lies inside this wall's untrimmed outline near
                // its start (result 1).
                if (StartWall.EndWall == this && (IsPointInsideWall(StartWall.EndLeft) == 1 || IsPointInsideWall(StartWall.EndRight) == 1 ||
                        IsPointInsideWall(StartWall.EndCenter) == 1))
                {
                    FilletCurves.Fillet(mCurve, StartWall.mCurve, FilletCurves.Intersectionside.Start,
                            FilletCurves.Intersectionside.End, Bulge, StartWall.Bulge, StartPoint);

                    FilletCurves.Fillet(mCurveLeft, StartWall.mCurveLeft, FilletCurves.Intersectionside.Start,
                            FilletCurves.Intersectionside.End, Bulge, StartWall.Bulge, StartPoint);
                    FilletCurves.Fillet(mCurveRight, StartWall.mCurveRight, FilletCurves.Intersectionside.Start,
                            FilletCurves.Intersectionside.End, Bulge, StartWall.Bulge, StartPoint);
                }
                else if (StartWall.StartWall == this)
                {
                    // Head-to-head joint: both walls start at the shared point and run in opposite
                    // directions, so this wall's left face meets the neighbour's right face and
                    // the other way round.
                    if (IsPointInsideWall(StartWall.StartLeft) == 1 || IsPointInsideWall(StartWall.StartRight) == 1 ||
                        IsPointInsideWall(StartWall.StartCenter) == 1)
                    {
                        FilletCurves.Fillet(mCurve, StartWall.mCurve, FilletCurves.Intersectionside.Start,
                                FilletCurves.Intersectionside.Start, Bulge, StartWall.Bulge, StartPoint);

                        FilletCurves.Fillet(mCurveLeft, StartWall.mCurveRight, FilletCurves.Intersectionside.Start,
                                FilletCurves.Intersectionside.Start, Bulge, StartWall.Bulge, StartPoint);
                        FilletCurves.Fillet(mCurveRight, StartWall.mCurveLeft, FilletCurves.Intersectionside.Start,
                                FilletCurves.Intersectionside.Start, Bulge, StartWall.Bulge, StartPoint);
                    }
                }
            }
            // Same joints at the end point, this time requiring the neighbour's points to lie near
            // this wall's end (result 2).
            if (EndWall != null && EndWall.CalculateConnections())
            {
                if (EndWall.StartWall == this && (IsPointInsideWall(EndWall.StartLeft) == 2 || IsPointInsideWall(EndWall.StartRight) == 2 ||
                        IsPointInsideWall(EndWall.StartCenter) == 2))
                {
                    FilletCurves.Fillet(mCurve, EndWall.mCurve, FilletCurves.Intersectionside.End,
                            FilletCurves.Intersectionside.Start, Bulge, EndWall.Bulge, EndPoint);

                    FilletCurves.Fillet(mCurveLeft, EndWall.mCurveLeft, FilletCurves.Intersectionside.End,
                            FilletCurves.Intersectionside.Start, Bulge, EndWall.Bulge, EndPoint);
                    FilletCurves.Fillet(mCurveRight, EndWall.mCurveRight, FilletCurves.Intersectionside.End,
                            FilletCurves.Intersectionside.Start, Bulge, EndWall.Bulge, EndPoint);
                }
                else if (EndWall.EndWall == this)
                {
                    // Tail-to-tail joint: the faces cross over for the same reason as in the
                    // head-to-head case.
                    if (IsPointInsideWall(EndWall.EndLeft) == 2 || IsPointInsideWall(EndWall.EndRight) == 2 ||
                        IsPointInsideWall(EndWall.EndCenter) == 2)
                    {
                        FilletCurves.Fillet(mCurve, EndWall.mCurve, FilletCurves.Intersectionside.End,
                                FilletCurves.Intersectionside.End, Bulge, EndWall.Bulge, EndPoint);

                        FilletCurves.Fillet(mCurveLeft, EndWall.mCurveRight, FilletCurves.Intersectionside.End,
                                FilletCurves.Intersectionside.End, Bulge, EndWall.Bulge, EndPoint);
                        FilletCurves.Fillet(mCurveRight, EndWall.mCurveLeft, FilletCurves.Intersectionside.End,
                                FilletCurves.Intersectionside.End, Bulge, EndWall.Bulge, EndPoint);
                    }
                }
            }
            // Built after the fillets, so the drawn outline shows mitred corners while
            // mregionOutline keeps the unmitred band.
            mregion = GetRegionFromCurves();
            return true;
        }
        /// <summary>
        /// Takes a centerline produced by an edit (fillet, extend or break) and rewrites
        /// StartPoint, EndPoint and Bulge so this wall's centerline matches it, switching to Center
        /// alignment. Openings are then moved by the distance the start moved, and any pushed
        /// before the new start lose their wall.
        /// </summary>
        void UpdateFormCurve(vdCurve curve)
        {
            if (curve == null)
                return;

            // The old cached curves are needed by SetStartEndPoints to measure how far the start
            // moved.
            if (!CalculateConnections())
                return;

            double heightatoffset = 0;
            gPoint start = curve.getStartPoint();
            gPoint end = curve.getEndPoint();
            if (curve is vdArc)
            {
                // The new bulge is measured around this wall's existing arc center with the new
                // curve's radius and parameters, so the edited arc is taken to share that center.
                double bulge = Globals.Arc2Bulge(this.ArcCenter, ((vdArc)curve).Radius,
                            curve.getStartParam(), curve.getEndParam());
                // A negative-bulge wall runs opposite to its arc, so the arc's end becomes
                // StartPoint and the bulge sign is restored.
                if (Bulge < 0)
                {
                    heightatoffset = SetStartEndPoints(end, start);
                    Bulge = -1 * bulge;
                }
                else
                {
                    heightatoffset = SetStartEndPoints(start, end);
                    Bulge = bulge;
                }
            }
            else //is line
            {
                // A line that came back reversed is flipped to keep the wall's direction: for a
                // wall from (0,0) to (10,0) and a curve from (8,0) to (2,0) the angles differ by
                // π, so StartPoint becomes (2,0) and EndPoint (8,0).
                double originalang = this.StartPoint.GetAngle(this.EndPoint);
                double newang = start.GetAngle(end);
                if (!Globals.AreEqualAngle(originalang, newang))
                {
                    heightatoffset = SetStartEndPoints(end, start);
                }
                else
                    heightatoffset = SetStartEndPoints(start, end);
            }
            // The setters above leave the cache alone; Update clears it here and on both
            // neighbours before the geometry is rebuilt.
            Update();
            CalculateConnections();
            // Opening offsets are measured from the wall start, so each is shifted by the returned
            // amount; a negative result means the opening now lies before the start and it is
            // detached from the wall.
            foreach (vdOpening op in mOpenings)
            {
                op.Offset += heightatoffset;
                if (op.Offset < 0)
                    op.WallObject = null; //remove opening
            }
        }
        /// <summary>
        /// Returns how much to add to opening offsets for a wall whose centerline will start at
        /// start, then stores the points and sets Center alignment because the given points lie on
        /// the centerline. It reads StartCenter, EndCenter and ArcCenter from the still-cached old
        /// geometry, which the point setters below leave in place.
        /// </summary>
        double SetStartEndPoints(gPoint start, gPoint end)
        {
            double heightatoffset = 0;
            // Arc case: angles are taken around the old center from the old start and normalized
            // with FixAngle; newstartpointangle is the old arc's span and endpointang the angular
            // position of the new start. For radius 5 and a new start 0.2 rad inside the span of a
            // positive bulge the shift is −1; for a new start 0.1 rad before the old start (2π −
            // 0.1) the shift is 5 × 0.1 = +0.5.
            if (Bulge != 0)
            {
                double startpointang = ArcCenter.GetAngle(Bulge < 0 ? this.EndCenter : this.StartCenter);
                double newstartpointangle = Globals.FixAngle(ArcCenter.GetAngle(Bulge < 0 ? this.StartCenter : this.EndCenter) - startpointang);
                double endpointang = Globals.FixAngle(ArcCenter.GetAngle(Bulge < 0 ? end : start) - startpointang);
                if (endpointang <= newstartpointangle)
                {
                    if (Bulge > 0)
                        heightatoffset = -1 * ArcCenter.Distance2D(this.StartCenter) * Globals.FixAngle(endpointang);
                    else
                        heightatoffset = 0;
                }
                else
                {
                    heightatoffset = ArcCenter.Distance2D(this.StartCenter) * (Math.PI * 2 - Globals.FixAngle(endpointang));
                }
            }
            else
            {
                // Line case: when the new start lies ahead on the old centerline its direction
                // from the old start matches the wall's, so the start moved forward and openings
                // move back. Old centerline (0,0)→(10,0), new start (2,0): equal angles, shift −2,
                // so an opening at 5 moves to 3; new start (−3,0): angle π, shift +3, so it moves
                // to 8.
                double ang = this.StartCenter.GetAngle(this.EndCenter);
                double off_ang = this.StartCenter.GetAngle(start);
                double off_dist = this.StartCenter.Distance2D(start);
                if (!Globals.AreEqualAngle(ang, off_ang))
                    heightatoffset = off_dist;
                else
                    heightatoffset = -1 * off_dist;
            }
            StartPoint = start;
            EndPoint = end;
            Aligment = AlignmentEnum.Center;
            return heightatoffset;
        }
        /// <summary>
        /// Target chord length for tessellating arc walls in Fill3D, which turns it into an angle
        /// step of 2·asin(res / 2r); a wall uses its thickness, so 0.25 on radius 5 gives about
        /// 0.05 rad, and a null wall uses 0.2.
        /// </summary>
        internal static double CurveResolution(vdWall wall)
        {
            if (wall != null)
            {
                return wall.WallThickness;
            }
            return 0.2;
        }
        /// <summary>
        /// Top height at a distance along the centerline, linearly interpolated between Height +
        /// DeltaHeightStart and Height + DeltaHeightEnd over Length(). With Height 3, deltas 0 and
        /// 1 and length 10, offset 4 gives 3 + 4 × 0.1 = 3.4.
        /// </summary>
        internal double getHeightAtOffset(double offset)
        {
            double dist = this.Length();
            double deltaheightstart = this.DeltaHeightStart;
            double deltaheightend = this.DeltaHeightEnd;
            // Distances on a negative-bulge arc run from EndPoint, so the two end deltas trade
            // places.
            if (Bulge < 0)
            {
                deltaheightstart = this.DeltaHeightEnd;
                deltaheightend = this.DeltaHeightStart;
            }

            double height1 = Height + deltaheightstart;
            double height2 = Height + deltaheightend;

            double delta = height2 - height1;
            double hpd = 0;
            // A zero-length wall gets no slope and returns the start height for any offset.
            if (!Globals.AreEqualLength(dist, 0))
            {
                hpd = delta / dist;
            }

            return height1 + offset * hpd;
        }
        /// <summary>
        /// Adds the wall body as polyfaces, one per solid stretch before each opening plus a final
        /// stretch to the wall end, and then each opening's own geometry. Each stretch is a list of
        /// vertex groups of four (left base, left top, right base, right top), later turned into
        /// end caps and side, top and bottom quads.
        /// </summary>
        void Fill3D(vdEntities entities)
        {
            if (!CalculateConnections())
                return;

            // Start and end points of the two faces after joint fillets, so the body follows the
            // mitred corners.
            gPoint start = StartLeft;
            gPoint end = StartRight;
            gPoint start1 = EndLeft;
            gPoint end1 = EndRight;

            //we will fill the polyfaces with chunks of 3d sections
            //each chunk will be 3d polyface apis.
            //we need these values to fill the wall
            double alpha = 0, alpha1 = 0;
            double deltaanglestart = 0;
            double radius1 = 0, radius2 = 0;
            double curvelen = 0;
            gPoint loc;

            // Top height at the current stretch start, carried forward past each opening.
            double heightstart = this.getHeightAtOffset(0);
            if (mArcCenter != null)
            {
                // On a negative-bulge arc the faces run from EndPoint, so the start and end corner
                // pairs are swapped to walk the arc in the curve's direction.
                if (Bulge < 0)
                {
                    loc = start;
                    start = start1;
                    start1 = loc;
                    loc = end;
                    end = end1;
                    end1 = loc;
                }

                alpha = mArcCenter.GetAngle(start);
                alpha1 = mArcCenter.GetAngle(end);
                // Angle step from CurveResolution, measured on the centerline radius.
                deltaanglestart = 2 * Math.Asin(CurveResolution(this) / (2 * mArcCenter.Distance2D(this.StartCenter)));
                radius1 = mArcCenter.Distance2D(start);
                radius2 = mArcCenter.Distance2D(end);
            }

            double xscl = 1;
            double yscl = 1;
            vdGdiPenStyle materialpen = GetRenderPenStyle(null);

            // Texture coordinates are scaled by the bound material's x and y scales; without a
            // material the scales stay 1 and the coordinates are not attached at all.
            if (materialpen.MaterialBind != null)
            {
                xscl = materialpen.MaterialMatrix.Properties.Scales.x;
                yscl = materialpen.MaterialMatrix.Properties.Scales.y;
            }

            //to fill the wall we need also the verical sections of the wall
            //these sections are connections of the openings , that will be stored as vertexes
            //here will calculate this vertexes
            vdArray<vdOpening> Openings = this.SortedOpenings();
            // Openings are walked in sorted order; each opening that does not overlap the previous
            // one ends the current stretch.
            vdArray<gPoints> chunkvertexes = new vdArray<gPoints>();
            double opening_right = 0;
            for (int i = 0; i < Openings.Count; i++)
            {
                double height1;

                vdOpening opening = Openings[i];
                vdWall openingwall;
                double offset;
                double height;
                double depth;
                double bottomheight;
                // An opening whose values cannot be resolved stops the walk; the final stretch
                // then runs from the last processed position to the wall end.
                if (!opening.getFixedValues(out openingwall, out offset, out height, out depth, out bottomheight))
                {
                    break;
                }

                // The value returned as height is used as the opening's length along the wall. An
                // opening at offset 2 with length 1 sets opening_right to 3, so a second one at
                // 2.5 is skipped.
                if (offset < opening_right) //two or more openings overlaps each other no need to fill more
                    continue;

                opening_right = offset + height;
                gPoints verticalvertexes = new gPoints();
                chunkvertexes.AddItem(verticalvertexes);

                // Rise of the top from the stretch start to the opening, spread evenly across the
                // stretch.
                height1 = (getHeightAtOffset(offset) - heightstart);
                if (mArcCenter != null)
                {
                    //the opening is on an arc , we need to calculate the vertexes on the arc.
                    curvelen = mCurve.getParamAtDist(offset) + mCurve.getFirstOffsetParam();
                    // The centerline parameter at the opening is treated as an angle about
                    // mArcCenter; the stretch spans from alpha on the left face and alpha1 on the
                    // right face up to it.
                    double deltaalpha = Globals.FixAngle(curvelen - alpha);
                    double deltaalpha1 = Globals.FixAngle(curvelen - alpha1);

                    //divide the arc equally to chunks , size of the chunk must be an integer
                    int chunksize = (int)(deltaalpha / deltaanglestart) + 1;

                    // chunksize is the angular span divided by the step, plus one, so there is at
                    // least one segment: a span of 0.5 rad with a 0.05 rad step gives 11 segments
                    // and 12 vertex groups.
                    double chunkangle = deltaalpha / chunksize;
                    double chunkangle1 = deltaalpha1 / chunksize;

                    double chunkheight = height1 / chunksize;
                    for (int j = 0; j <= chunksize; j++)
                    {
                        loc = mArcCenter.Polar(alpha + j * chunkangle, radius1);
                        verticalvertexes.Add(loc);
                        verticalvertexes.Add(new gPoint(loc, heightstart + j * chunkheight));
                        loc = mArcCenter.Polar(alpha1 + j * chunkangle1, radius2);
                        verticalvertexes.Add(loc);
                        verticalvertexes.Add(new gPoint(loc, heightstart + j * chunkheight));
                    }

                    // The next stretch starts at the opening's far edge, on both faces.
                    curvelen = mCurve.getParamAtDist(offset + height) + mCurve.getFirstOffsetParam();
                    alpha = curvelen;
                    alpha1 = curvelen;
                }
                else
                {
                    //the wall is a single segment (line)
                    //we need for bothside bisector at the point we init it here.
                    double angleperpindicular = StartPoint.GetAngle(EndPoint) + Math.PI / 2;
                    // Straight stretch: one group at the current face points and one at the
                    // opening's near edge, placed half a thickness either side of the centerline,
                    // perpendicular to the wall.
                    gPoint poi = mCurve.getPointAtDist(offset);

                    verticalvertexes.Add(start);
                    verticalvertexes.Add(new gPoint(start, heightstart));
                    verticalvertexes.Add(end);
                    verticalvertexes.Add(new gPoint(end, heightstart));
                    loc = poi.Polar(angleperpindicular, WallThickness / 2);
                    verticalvertexes.Add(loc);
                    verticalvertexes.Add(new gPoint(loc, heightstart + height1));

                    loc = poi.Polar(angleperpindicular, -WallThickness / 2);
                    verticalvertexes.Add(loc);
                    verticalvertexes.Add(new gPoint(loc, heightstart + height1));

                    // The opening's far edge becomes the next stretch's starting face points.
                    poi = mCurve.getPointAtDist(offset + height);
                    start = poi.Polar(angleperpindicular, WallThickness / 2);
                    end = poi.Polar(angleperpindicular, -WallThickness / 2);
                }
                // heightstart moves to the top height at the opening's far edge.
                heightstart = getHeightAtOffset(offset + height);
            }
            //everything done with openings now we add the ennd chunk
            double endheight = (getHeightAtOffset(Length()) - heightstart);
            // The final stretch runs to the mitred end points EndLeft and EndRight, using the full
            // remaining rise.
            gPoints verticalvertexes1 = new gPoints();
            chunkvertexes.AddItem(verticalvertexes1);

            if (mArcCenter != null)
            {
                double alpha2 = Globals.FixAngle(mArcCenter.GetAngle(start1) - alpha);
                double alpha3 = Globals.FixAngle(mArcCenter.GetAngle(end1) - alpha1);

                // Same segmenting as in the opening loop, with the count taken from the left
                // face's span.
                int chuncksize = (int)(alpha2 / deltaanglestart) + 1;
                double chunckangle = alpha2 / chuncksize;
                double chunckangle1 = alpha3 / chuncksize;

                double chunckheight = endheight / chuncksize;

                for (int j = 0; j <= chuncksize; j++)
                {
                    loc = mArcCenter.Polar(alpha + j * chunckangle, radius1);
                    verticalvertexes1.Add(loc);
                    verticalvertexes1.Add(new gPoint(loc, heightstart + j * chunckheight));
                    loc = mArcCenter.Polar(alpha1 + j * chunckangle1, radius2);
                    verticalvertexes1.Add(loc);
                    verticalvertexes1.Add(new gPoint(loc, heightstart + j * chunckheight));
                }

            }
            else
            {
                verticalvertexes1.Add(start);
                verticalvertexes1.Add(new gPoint(start, heightstart));
                verticalvertexes1.Add(end);
                verticalvertexes1.Add(new gPoint(end, heightstart));
                verticalvertexes1.Add(start1);
                verticalvertexes1.Add(new gPoint(start1, heightstart + endheight));
                verticalvertexes1.Add(end1);
                verticalvertexes1.Add(new gPoint(end1, heightstart + endheight));
            }

            //The chunks are filled , create 3d polyfaces from them
            for (int i = 0; i < chunkvertexes.Count; i++)
            {
                // Face indices are 1-based into this chunk's vertex list and each face is four
                // indices followed by −1; in the polyface convention a negative index marks an
                // invisible edge. texcoords gets one (u, v) pair per face index, u being the
                // distance along the face curve and v the vertex z.
                DoubleArray texcoords = new DoubleArray();
                gPoints vertexchunk = chunkvertexes[i];
                vdPolyface face = new vdPolyface(Document);
                face.MatchProperties(this, Document);
                face.VertexList = vertexchunk;
                // The start cap has visible edges only for the first stretch; caps that border an
                // opening get hidden edges.
                int vflag = -1;
                if (i == 0)
                    vflag = 1;

                int curvindex = 0;
                double dleft = 0, dright = 0;
                // If a distance lookup throws, u stays 0.
                try
                {
                    dleft = mCurveLeft.getDistAtPoint(vertexchunk[curvindex]);
                }
                catch
                { }
                try
                {
                    dright = mCurveRight.getDistAtPoint(vertexchunk[curvindex + 2]);
                }
                catch
                {}
                face.FaceList.Add((curvindex + 1) * (vflag));
                texcoords.Add(dleft);
                texcoords.Add(vertexchunk[curvindex].z);
                face.FaceList.Add((curvindex + 1 + 1) * (vflag));
                texcoords.Add(dleft);
                texcoords.Add(vertexchunk[curvindex + 1].z);
                face.FaceList.Add((curvindex + 3 + 1) * (vflag));
                texcoords.Add(dright);
                texcoords.Add(vertexchunk[curvindex + 3].z);
                face.FaceList.Add((curvindex + 2 + 1) * (vflag));
                texcoords.Add(dright);
                texcoords.Add(vertexchunk[curvindex + 2].z);
                face.FaceList.Add(-1);

                // count is the number of vertex groups; each neighbouring pair of groups yields
                // four quads: left face, right face, then top and bottom with all edges hidden.
                int count = vertexchunk.Count / 4;
                for (int j = 0; j < count - 1; j++)
                {
                    vflag = -1;
                    // Only a straight stretch, which has exactly two groups, gets the leading
                    // edges of its side quads hidden.
                    if (j > 0 || count > 2)
                        vflag = 1;

                    curvindex = j * 4;
                    try
                    {
                        dleft = mCurveLeft.getDistAtPoint(vertexchunk[curvindex]);
                    }
                    catch
                    {
                        dleft = 0;
                    }
                    try
                    {
                        dright = mCurveRight.getDistAtPoint(vertexchunk[curvindex + 2]);
                    }
                    catch
                    {
                        dright = 0;
                    }

                    double dleft1 = 0, dright1 = 0;
                    try
                    {
                        dleft1 = mCurveLeft.getDistAtPoint(vertexchunk[curvindex + 4]);
                    }
                    catch
                    {}
                    try
                    {
                        dright1 = mCurveRight.getDistAtPoint(vertexchunk[curvindex + 6]);
                    }
                    catch
                    {}

                    face.FaceList.Add((curvindex + 1) * (vflag));
                    texcoords.Add(dleft);
                    texcoords.Add(vertexchunk[curvindex].z);
                    face.FaceList.Add(curvindex + 1 + 1);
                    texcoords.Add(dleft);
                    texcoords.Add(vertexchunk[curvindex + 1].z);
                    face.FaceList.Add((curvindex + 5 + 1) * (vflag));
                    texcoords.Add(dleft1);
                    texcoords.Add(vertexchunk[curvindex + 5].z);
                    face.FaceList.Add(curvindex + 4 + 1);
                    texcoords.Add(dleft1);
                    texcoords.Add(vertexchunk[curvindex + 4].z);
                    face.FaceList.Add(-1);

                    face.FaceList.Add((curvindex + 2 + 1) * (vflag));
                    texcoords.Add(dright);
                    texcoords.Add(vertexchunk[curvindex + 2].z);
                    face.FaceList.Add(curvindex + 3 + 1);
                    texcoords.Add(dright);
                    texcoords.Add(vertexchunk[curvindex + 3].z);
                    face.FaceList.Add((curvindex + 7 + 1) * (vflag));
                    texcoords.Add(dright1);
                    texcoords.Add(vertexchunk[curvindex + 7].z);
                    face.FaceList.Add(curvindex + 6 + 1);
                    texcoords.Add(dright1);
                    texcoords.Add(vertexchunk[curvindex + 6].z);
                    face.FaceList.Add(-1);

                    face.FaceList.Add((curvindex + 1 + 1) * (-1));
                    texcoords.Add(dleft);
                    texcoords.Add(vertexchunk[curvindex + 1].z);
                    face.FaceList.Add((curvindex + 5 + 1) * (-1));
                    texcoords.Add(dleft1);
                    texcoords.Add(vertexchunk[curvindex + 5].z);
                    face.FaceList.Add((curvindex + 7 + 1) * (-1));
                    texcoords.Add(dright1);
                    texcoords.Add(vertexchunk[curvindex + 7].z);
                    face.FaceList.Add((curvindex + 3 + 1) * (-1));
                    texcoords.Add(dright);
                    texcoords.Add(vertexchunk[curvindex + 3].z);
                    face.FaceList.Add(-1);

                    face.FaceList.Add((curvindex + 1) * -1);
                    texcoords.Add(dleft);
                    texcoords.Add(vertexchunk[curvindex].z);
                    face.FaceList.Add((curvindex + 4 + 1) * -1);
                    texcoords.Add(dleft1);
                    texcoords.Add(vertexchunk[curvindex + 4].z);
                    face.FaceList.Add((curvindex + 6 + 1) * -1);
                    texcoords.Add(dright1);
                    texcoords.Add(vertexchunk[curvindex + 6].z);
                    face.FaceList.Add((curvindex + 2 + 1) * -1);
                    texcoords.Add(dright);
                    texcoords.Add(vertexchunk[curvindex + 2].z);
                    face.FaceList.Add(-1);
                }

                // The end cap is visible only on the last stretch, matching the start cap rule.
                vflag = -1;
                if (i == chunkvertexes.Count - 1)
                    vflag = 1;

                // The end cap uses the last group, which starts at index (count − 1) × 4.
                curvindex = (count - 2) * 4;
                try
                {
                    dleft = mCurveLeft.getDistAtPoint(vertexchunk[curvindex + 4]);
                }
                catch
                {
                    dleft = 0;
                }
                try
                {
                    dright = mCurveRight.getDistAtPoint(vertexchunk[curvindex + 6]);
                }
                catch
                {
                    dright = 0;
                }
                face.FaceList.Add((curvindex + 4 + 1) * (vflag));
                texcoords.Add(dleft);
                texcoords.Add(vertexchunk[curvindex + 4].z);
                face.FaceList.Add((curvindex + 5 + 1) * (vflag));
                texcoords.Add(dleft);
                texcoords.Add(vertexchunk[curvindex + 5].z);
                face.FaceList.Add((curvindex + 7 + 1) * (vflag));
                texcoords.Add(dright);
                texcoords.Add(vertexchunk[curvindex + 7].z);
                face.FaceList.Add((curvindex + 6 + 1) * (vflag));
                texcoords.Add(dright);
                texcoords.Add(vertexchunk[curvindex + 6].z);
                face.FaceList.Add(-1);

                // Every pair is scaled, but the array is attached only when a material is bound.
                for (int j = 0; j < texcoords.Count; j += 2)
                {
                    texcoords[j] = texcoords[j] * xscl;
                    texcoords[j + 1] = texcoords[j + 1] * yscl;
                }

                if (materialpen.MaterialBind != null)
                    face.TexCoords = texcoords;

                entities.AddItem(face);
            }

            // Second pass over the same sorted openings with the same overlap and failure rules,
            // so each opening that left a gap in the body adds its own geometry there.
            opening_right = 0;
            for (int i = 0; i < Openings.Count; i++)
            {
                vdOpening opening = Openings[i];
                vdWall openingwall;
                double offset;
                double height;
                double depth;
                double bottomheight;
                if (!opening.getFixedValues(out openingwall, out offset, out height, out depth, out bottomheight))
                    return;

                if (offset < opening_right)
                    continue;

                opening_right = offset + height;
                opening.Fill3DWall(entities);
            }
        }

        /// <summary>
        /// Returns the cached display entities, building them when either cache is null. The 2D set
        /// is the mitred outline as a closed polyline plus a copy of the centerline in the
        /// document's DPIDash line type; the 3D set comes from Fill3D. Without a document or
        /// geometry, empty uncached collections are returned, so the next call tries again.
        /// </summary>
        bool Entities(out vdEntities entities3d, out vdEntities entities2d)
        {
            entities3d = mEntities3d;
            entities2d = mEntities2d;
            // Both caches must be present for a hit; a true result means something can be drawn.
            if (mEntities3d != null && mEntities2d != null)
            {
                return mEntities3d.Count + mEntities2d.Count > 0;
            }

            entities3d = new vdEntities();
            entities3d.SetUnRegisterDocument(Document);
            entities2d = new vdEntities();
            entities2d.SetUnRegisterDocument(Document);

            if (Document == null)
                return false;

            if (!CalculateConnections())
                return false;

            Vertexes region = mregion;
            // The outline polyline is built from the mitred region, not from mregionOutline.
            vdFigure polyline = new vdPolyline(Document, region);
            polyline.MatchProperties(this, Document);
            entities2d.AddItem(polyline);
            // The centerline copy is drawn dashed on top of the outline.
            polyline = mCurve.Clone(null) as vdFigure;
            polyline.LineType = Document.LineTypes.DPIDash;
            entities2d.AddItem(polyline);
            Fill3D(entities3d);
            mEntities3d = entities3d;
            mEntities2d = entities2d;

            return mEntities3d.Count + mEntities2d.Count > 0;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Check if given 2d point is inside the wall. Returns 0 if not inside, 1 if near the wall start, 2 if near the wall end, otherwise -1.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public int IsPointInsideWall(gPoint pt)
        {
            // Tests against the untrimmed outline, boundary included: 0 outside or when geometry
            // fails, 1 within twice the thickness of a start corner, 2 within that of an end
            // corner, −1 anywhere else inside. The start corners are checked first, so on a very
            // short wall they win.
            if (!CalculateConnections())
                return 0;

            //first check if point inside of wall region 2d
            gPoints pts = mregionOutline.GetSamplePoints();
            Region reg = new Region(pts);
            // PointOnThis2d makes points on the boundary count as inside.
            bool inside = pts.PointOnThis2d(pt) || reg.IsPointInside(pt);
            if (!inside)
                return 0;

            // With thickness 0.25 the tolerance is 0.5.
            double tolerance = WallThickness * 2;
            if (pt.Distance2D(mregionOutline[0]) <= tolerance || pt.Distance2D(mregionOutline[3]) <= tolerance)//is start wall
            {
                // For negative bulges the outline's vertex 0 lies at the EndPoint side, so the
                // answers swap to stay relative to StartPoint and EndPoint.
                if (Bulge >= 0)
                    return 1; //start of wall
                else
                    return 2; //end of wall
            }
            else if (pt.Distance2D(mregionOutline[1]) <= tolerance || pt.Distance2D(mregionOutline[2]) <= tolerance) //is end wall
            {
                if (Bulge >= 0)
                    return 2; //
                else
                    return 1; //start of wall
            }
            return -1;
        }
        /// <summary>
        /// Gets a sorted openings.
        /// </summary>
        /// <returns></returns>
        public vdArray<vdOpening> SortedOpenings()
        {
            // Deleted openings are left out. Fill3D walks the result in order and skips any
            // opening that starts before the previous one ends, so the comparer's order decides
            // which overlapping opening is kept.
            vdArray<vdOpening> arr = new vdArray<vdOpening>();
            if (mOpenings == null)
                return arr;

            foreach (vdOpening op in mOpenings)
                if(!op.Deleted)
                    arr.AddItem(op);

            arr.Sort(new vdOpening.vdOpeningComparer());

            return arr;
        }
        /// <summary>
        /// adds the given opening object to the wall.
        /// </summary>
        /// <param name="opening"></param>
        /// <param name="addToOwner"></param>
        public void AddOpening(vdOpening opening, bool addToOwner)
        {
            // Points the opening at this wall, optionally places it in the wall's owning
            // collection, and adds it to the wall's list; DeSerialize passes true, and
            // MatchProperties passes true only when the wall has an owner.
            if (opening == null)
                return;

            if (mOpenings == null)
                return;

            opening.WallObject = this;

            if (addToOwner)
                UpdateOpeningDocumentAndOwner(opening);

            PureAddOpening(opening);
        }
        /// <summary>
        /// only adds the given opening to the wall. it wont set opening owner or openings document to the wall.
        /// </summary>
        /// <param name="opening"></param>
        internal void PureAddOpening(vdOpening opening)
        {
            if (opening == null)
                return;

            if (mOpenings == null)
                return;

            // Duplicate adds are ignored, so each opening appears in the list once.
            if (!mOpenings.FindItem(opening))
                mOpenings.AddItem(opening);
        }
        /// <summary>
        /// Deals only with ownership: the opening joins the wall's owning entity collection when
        /// that owner exists, the opening has no owner yet and it is not already listed.
        /// </summary>
        void UpdateOpeningDocumentAndOwner(vdOpening opening)
        {
            if (opening == null)
                return;

            vdEntities owner = Owner as vdEntities;
            if (owner != null)
            {
                if (!owner.FindItem(opening) && opening.Owner == null)
                    owner.AddItem(opening);
            }
        }

        #region IDeletable Members

        /// <summary>
        /// Deleting or restoring the wall does the same to every opening in its list, before the
        /// wall's own flag changes.
        /// </summary>
        public override bool Deleted
        {
            set
            {
                foreach (vdOpening op in mOpenings)
                    op.Deleted = value;
                base.Deleted = value;
            }

            get
            {
                return base.Deleted;
            }
        }

        #endregion
        #endregion

        #region IvdFigure Members
        /// <summary>
        /// Draw the object using specific render.
        /// </summary>
        /// <param name="render"></param>
        /// <returns></returns>
        public override vdRender.DrawStatus Draw(vdRender render)
        {
            // Draws from the cached entities: the 2D outline and centerline in 2D wireframe,
            // otherwise the 3D polyfaces. Drawing stops when an entity aborts or the render has
            // pending messages; AfterDraw runs in every case and the render's own status is what
            // gets returned.
            vdRender.DrawStatus res = PrepareBeforeDraw(render);
            if (res == vdRender.DrawStatus.Successed)
            {
                vdEntities entities3d;
                vdEntities entities2d;
                bool haveentities = Entities(out entities3d, out entities2d);
                if (haveentities)
                {
                    if (render.IsWire2d)
                    {
                        foreach (vdFigure entity in entities2d)
                        {
                            if (!entity.IsVisible())
                                continue;
                            res = entity.Draw(render);
                            // A non-empty message queue is treated as an abort.
                            if (res == vdRender.DrawStatus.Abort || !render.IsMessageQueEmpty())
                            {
                                res = vdRender.DrawStatus.Abort;
                                break;
                            }

                        }

                    }
                    if (res == vdRender.DrawStatus.Successed && !render.IsWire2d)
                    {
                        foreach (vdFigure entity in entities3d)
                        {
                            if (!entity.IsVisible())
                                continue;
                            res = entity.Draw(render);
                            if (res == vdRender.DrawStatus.Abort || !render.IsMessageQueEmpty())
                            {
                                res = vdRender.DrawStatus.Abort;
                                break;
                            }
                        }
                    }
                }
            }
            base.AfterDraw(render);
            res = render.StatusDraw;
            return res;
        }
        /// <summary>
        /// Match the properties of this instance with the other instance.
        /// </summary>
        /// <param name="_from"></param>
        /// <param name="thisdocument"></param>
        public override void MatchProperties(vdPrimary _from, vdDocument thisdocument)
        {
            // Copies geometry and heights through the setters, so each change is recorded;
            // neighbour links are not copied here but by ResolveReferences. The target's own
            // openings are marked deleted and clones of the source's live openings take their
            // place.
            if (this == _from)
                return;

            base.MatchProperties(_from, thisdocument);
            vdWall fromWall = _from as vdWall;
            if (fromWall == null)
                return;
            this.StartPoint = fromWall.StartPoint;
            this.EndPoint = fromWall.EndPoint;
            this.WallThickness = fromWall.WallThickness;
            this.Aligment = fromWall.Aligment;
            this.Bulge = fromWall.Bulge;
            this.Height = fromWall.Height;
            this.DeltaHeightStart = fromWall.DeltaHeightStart;
            this.DeltaHeightEnd = fromWall.DeltaHeightEnd;

            // Old openings stay in the list but deleted, so SortedOpenings, Explode and Fill3D no
            // longer use them.
            if (mOpenings != null)
            {
                foreach(vdOpening op in mOpenings)
                    op.Deleted = true;
            }

            if (fromWall.mOpenings != null)
            {
                foreach (vdOpening op in fromWall.mOpenings)
                {
                    if (!op.Deleted)
                        AddOpening(op.Clone(Document) as vdOpening, Owner != null); 
                        //do not copy to selected document , if wall does not have an owner it just created and the paste or copy command 
                        //must manage the openings.
                }
            }
        }
        #endregion

        #region ISupportResolveReferenceObjects Members

        /// <summary>
        /// Used when walls are copied together: each neighbour of the source is passed through
        /// referenceObjects.AddReference and the result assigned here, so the copy links to
        /// whatever that mapping returns.
        /// </summary>
        void ISupportResolveReferenceObjects.ResolveReferences(vdFigure sourcefigure, ResolveReferenceObjects referenceObjects)
        {
            vdWall source = sourcefigure as vdWall;
            StartWall = referenceObjects.AddReference(source.StartWall) as vdWall;
            EndWall = referenceObjects.AddReference(source.EndWall) as vdWall;
        }

        void ISupportResolveReferenceObjects.OnAddToSameSelection(vdSelection selset)
        {
        }

        #endregion

        #region Object's methods
        /// <summary>
        /// Clears every cache of this wall and of its openings so the next query recomputes;
        /// neighbours are not touched.
        /// </summary>
        internal void InternalUpdate()
        {
            base.Update();
            mEntities3d = null;
            mEntities2d = null;
            mregion = null;
            mregionOutline = null;
            mArcCenter = null;
            mCurve = null;
            if (mOpenings != null)
            {
                foreach (vdOpening op in mOpenings)
                    op.InternalUpdate();
            }
        }
        /// <summary>
        /// Update object to clear all internal private variables needed to draw etc.
        /// </summary>
        public override void Update()
        {
            // Neighbours are cleared too because their mitres depend on this wall's curves; walls
            // two links away keep their caches.
            InternalUpdate();
            if (StartWall != null)
                StartWall.InternalUpdate();
            if (EndWall != null)
                EndWall.InternalUpdate();
        }
        /// <summary>
        /// Retrieve the osnap points of this object. return true if any osnaps returned.
        /// </summary>
        /// <param name="object2viewcs"></param>
        /// <param name="mode"></param>
        /// <param name="pickPoi"></param>
        /// <param name="LastPoi"></param>
        /// <param name="SegCount"></param>
        /// <param name="osnaps"></param>
        /// <returns></returns>
        public override bool getOsnapPoints(Matrix object2viewcs, OsnapMode mode, gPoint pickPoi, gPoint LastPoi, int SegCount, OsnapPoints osnaps)
        {
            //returns false if osnaps from original object must be calculated.
            return false;
        }
        /// <summary>
        /// Gets the "Grip" points of this object.
        /// </summary>
        /// <returns></returns>
        public override gPoints GetGripPoints()
        {
            // Three grips: 0 at StartPoint, 1 at EndPoint, 2 at the midpoint of the line or of the
            // arc. The list is cached in mGipPoints; if geometry cannot be built the field is
            // returned unchanged.
            if (mGipPoints != null)
                return mGipPoints;

            if (!CalculateConnections())
                return mGipPoints;
            mGipPoints = new gPoints();

            mGipPoints.Add(StartPoint);
            mGipPoints.Add(EndPoint);
            if (Bulge == 0)
            {
                mGipPoints.Add(gPoint.MidPoint(StartPoint, EndPoint));
            }
            else //is arc
            {
                double radius = (ArcCenter).Distance2D(StartPoint);
                double startangle = ArcCenter.GetAngle(StartPoint);
                double endangle = ArcCenter.GetAngle(EndPoint);

                // For negative bulges the arc runs from EndPoint, so the angles swap before the
                // sweep is halved: start 0 and end π/2 give a grip at π/4 on the arc.
                if (Bulge < 0)
                {
                    double temp = startangle;
                    startangle = endangle;
                    endangle = temp;
                }

                mGipPoints.Add(gPoint.Polar(ArcCenter, Globals.FixAngle(startangle + Globals.FixAngle(endangle - startangle) / 2), radius));
            }
            return mGipPoints;
        }
        /// <summary>
        /// Move all Grip points of the object.
        /// </summary>
        /// <param name="Indexes"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        public override void MoveGripPointsAt(Int32Array Indexes, double dx, double dy, double dz)
        {
            // Moving all grips translates the whole wall; otherwise grip 0 or 1 moves one end, and
            // grip 2 moves both ends of a straight wall or, on an arc, refits the arc through both
            // ends and the moved midpoint. An empty move only refreshes the caches.
            if (Indexes == null || Indexes.Count == 0 || (dx == 0 && dy == 0 && dz == 0))
            {
                Update();
                return;
            }
            if (!CalculateConnections())
                return;

            gPoints grippoints = GetGripPoints();
            // As many indexes as there are grips means the whole wall was picked, so it is
            // translated instead of reshaped.
            if (Indexes.Count == grippoints.Count)
            {
                Matrix transform = new Matrix();
                transform.TranslateMatrix(dx, dy, dz);
                Transformby(transform);
            }
            else
            {
                gPoint arccenter;
                double radius;
                double startangle;
                double endangle;

                foreach (int index in Indexes)
                {
                    switch (index)
                    {
                        case 0:
                            // End moves go through the setters; one Update after the loop
                            // refreshes the caches for all of them.
                            StartPoint += new gPoint(dx, dy, dz);
                            break;
                        case 1:
                            EndPoint += new gPoint(dx, dy, dz);
                            break;
                        case 2:
                            if (Bulge == 0)
                            {
                                StartPoint += new gPoint(dx, dy, dz);
                                EndPoint += new gPoint(dx, dy, dz);
                            }
                            else
                            {
                                gPoint loc = grippoints[2] + new gPoint(dx, dy, dz);
                                if (Globals.ArcFrom3Points(grippoints[0], grippoints[1], loc, out arccenter, out radius, out startangle, out endangle))
                                {
                                    double bulge = Globals.Arc2Bulge(arccenter, radius, startangle, endangle);
                                    // ArcFrom3Points returns an arc in its own direction; when
                                    // that arc does not start at StartPoint the bulge is negated
                                    // to keep the wall's orientation.
                                    if (!StartPoint.AreEqual(arccenter.Polar(startangle, radius), Globals.DefaultMouseMoveEquality))
                                        bulge *= -1;
                                    Bulge = bulge;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            this.Update();
        }
        /// <summary>
        /// Retrieve the bounding box of this object.
        /// </summary>
        public override Box BoundingBox
        {
            get
            {
                // Rebuilt only while empty; it covers both the 2D and the 3D entities.
                if (mBoundBox.IsEmpty)
                {
                    mBoundBox = new Box();
                    vdEntities entities3d;
                    vdEntities entities2d;

                    bool haveentities = Entities(out entities3d, out entities2d);
                    if (haveentities)
                    {
                        mBoundBox.AddBox(entities3d.GetBoundingBox(true, true));
                        mBoundBox.AddBox(entities2d.GetBoundingBox(true, true));
                    }
                }
                return mBoundBox;
            }
        }
        /// <summary>
        /// Explode this object into the entities that form the wall and its openings.
        /// </summary>
        public override vdEntities Explode()
        {
            // Returns clones of the cached 2D and 3D entities plus each live opening's explode
            // entities, all bound to this document, or an empty collection when nothing can be
            // built.
            vdEntities entities = new vdEntities();
            entities.SetUnRegisterDocument(Document);

            vdEntities entities3d;
            vdEntities entities2d;

            bool haveentities = Entities(out entities3d, out entities2d);
            if (!haveentities)
                return entities;

            foreach (vdFigure poly in entities2d)
            {
                entities.AddItem(poly.Clone(Document) as vdFigure);
            }

            foreach (vdFigure poly in entities3d)
            {
                entities.AddItem(poly.Clone(Document) as vdFigure);
            }

            foreach (vdOpening op in mOpenings)
            {
                if (!op.Deleted)
                    op.GetExplodeEntities(entities);
            }

            return entities;
        }
        /// <summary>
        /// Transform this object with given matrix.
        /// </summary>
        /// <param name="mat"></param>
        public override void Transformby(Matrix mat)
        {
            // Transforms both ends, scales thickness and heights by the matrix's XY scale (held in
            // scalez), moves the openings with the wall, then lets the base class finish; Bulge is
            // kept as it is.
            if (mat.IsUnitMatrix())
                return;
            this.StartPoint = mat.Transform(StartPoint);
            this.EndPoint = mat.Transform(EndPoint);
            
            double scalez = mat.Properties.GetScaleXY();

            this.WallThickness *= scalez;
            this.Height *= scalez;
            this.DeltaHeightStart *= scalez;
            this.DeltaHeightEnd *= scalez;

            foreach (vdOpening op in mOpenings)
                op.InternalTransformby(mat);

            base.Transformby(mat);
        }
        /// <summary>
        /// FindIntersection points with this object and given pEntity.
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="intersectOption"></param>
        /// <param name="intPoints"></param>
        /// <returns></returns>
        public override bool IntersectWith(vdFigure pEntity, VdConstInters intersectOption, gPoints intPoints)
        {
            // Intersects centerlines only: this wall's mCurve against the other figure, or against
            // the other wall's centerline when it is a wall.
            if (!CalculateConnections())
                return false;

            vdFigure figurefrom = pEntity;
            if (pEntity is vdWall)
            {
                if (!((vdWall)pEntity).CalculateConnections())
                    return false;
                figurefrom = ((vdWall)pEntity).mCurve;
            }
            return mCurve.IntersectWith(figurefrom, intersectOption, intPoints);
        }
        /// <summary>
        /// Gets sample points , polygonalized version of this entity. due to this sample points you can calculate area etc.
        /// </summary>
        /// <param name="curveResolution"></param>
        /// <param name="pixelSize"></param>
        /// <returns></returns>
        public override gPoints GetSamplePoints(int curveResolution, double pixelSize)
        {
            // Samples the centerline, not the outline.
            if (!CalculateConnections())
                return new gPoints();
            return mCurve.GetSamplePoints(curveResolution, pixelSize);
        }

        /// <summary>
        ///Returns closest point to given point.
        /// </summary>
        /// <returns></returns>
        public override gPoint getClosestPointTo(gPoint givenPoint)
        {
            return mCurve.getClosestPointTo(givenPoint);
        }

        /// <summary>
        /// Make a fillet between this curve and the given curve with given radius.To find the closest point on this entity needed to make a fillet , 
        /// set the <see cref="pointOnThis"/>, to find the closest point on the given object(withObject) set the <see cref="pointOnWithObject"/>.
        /// </summary>
        /// <param name="Radius"></param>
        /// <param name="withObject"></param>
        /// <param name="arc"></param>
        /// <returns></returns>
        public bool Fillet(double Radius, ref vdCurve withObject, gPoint pointOnThis, gPoint pointOnWithObject, out vdArc arc)
        {
            // Fillets clones of the two centerlines, then inside one undo group writes each clone
            // back through UpdateFormCurve and links whichever ends now coincide. Ends are tested
            // start-to-end, start-to-start, end-to-start, end-to-end and the first match wins; arc
            // comes from the curve fillet and is not added to the document here.
            arc = null;
            if (!CalculateConnections())
                return false;

            vdCurve cv = withObject;
            // Working on clones leaves both walls untouched when the fillet fails.
            vdCurve thscv = mCurve.Clone(null) as vdCurve;

            if (withObject is vdWall)
            {
                if (!((vdWall)withObject).CalculateConnections())
                    return false;

                cv = (withObject as vdWall).mCurve.Clone(null) as vdCurve;
            }

            bool filleted = ((IvdFillet)thscv).Fillet(Radius, ref cv, pointOnThis, pointOnWithObject, out arc);
            if (filleted)
            {
                Document.UndoHistory.StoreUndoGroup(true);

                UpdateFormCurve(thscv);
                vdWall wall = withObject as vdWall;
                if (wall != null)
                {
                    wall.UpdateFormCurve(cv);

                    if (Globals.AreEqualPoint(StartCenter.Point2d, wall.EndCenter.Point2d))
                    {
                        this.StartWall = wall;
                        wall.EndWall = this;
                    }
                    else if (Globals.AreEqualPoint(StartCenter.Point2d, wall.StartCenter.Point2d))
                    {
                        this.StartWall = wall;
                        wall.StartWall = this;
                    }
                    else if (Globals.AreEqualPoint(EndCenter.Point2d, wall.StartCenter.Point2d))
                    {
                        this.EndWall = wall;
                        wall.StartWall = this;
                    }
                    else if (Globals.AreEqualPoint(EndCenter.Point2d, wall.EndCenter.Point2d))
                    {
                        this.EndWall = wall;
                        wall.EndWall = this;
                    }

                    wall.Update();
                }
                Document.UndoHistory.StoreUndoGroup(false);
                Update();
            }
            return filleted;
        }
        /// <summary>
        /// Gets the string of object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString() + string.Format("<{0} , {1}>",this.StartPoint,this.EndPoint);
        }

        /// <summary>
        /// Extends the wall up to the given boundary curves.
        /// </summary>
        /// <param name="entities"></param>
        /// <param name="pt"></param>
        /// <param name="ExtendBoundary"></param>
        /// <returns></returns>
        public override bool Extend(vdSelection entities, gPoint pt, bool ExtendBoundary)
        {
            // Extends a clone of the centerline toward pt and, on success, writes it back within
            // one undo group; the temporary selection is emptied afterwards.
            if (!CalculateConnections())
                return false;

            bool res = false;
            vdSelection Segments = new vdSelection();
            Segments.SetUnRegisterDocument(Document);
            // Only curves from the selection become boundaries; walls derive from vdCurve, so they
            // are included.
            foreach (vdFigure figure in entities)
            {
                vdCurve curve = figure as vdCurve;
                if (curve != null)
                {
                    //wall does not supports extend but curve does,as it creates a wall we can extend it as curve.
                    Segments.AddItem(curve, false);
                }
            }

            vdCurve curve1 = mCurve.Clone(null) as vdCurve;
            res = curve1.Extend(Segments, pt, ExtendBoundary);
            Segments.RemoveAll();

            if (res)
            {
                Document.UndoHistory.StoreUndoGroup(true);
                UpdateFormCurve(curve1);
                Document.UndoHistory.StoreUndoGroup(false);
            }


            return res;
        }
        /// <summary>
        /// Break the wall between 2 points.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="newEntity"></param>
        /// <returns></returns>
        public override bool Break(gPoint p1, gPoint p2, out vdFigure newEntity)
        {
            // Breaks a clone of the centerline; if a second piece of nonzero length results, a
            // clone of this wall is added to the same owner and reshaped to it, and this wall is
            // reshaped to the first piece. A wall keeps a neighbour only where its end still
            // matches the old one, and the neighbour's back link is redirected or cleared to
            // match; a zero-length remainder is deleted, all in one undo group.
            newEntity = null;
            if (!CalculateConnections())
                return false;
            //store start center and end center points
            //if new entity is not null , manage this entity and newEntity start , end center pointer
            gPoint thisstartcenter = new gPoint(StartCenter);
            // Old end points and neighbours are saved because UpdateFormCurve below changes the
            // geometry they are compared against.
            gPoint thisendcenter = new gPoint(EndCenter);

            vdWall thisstartwall = StartWall;
            vdWall thisendwall = EndWall;

            vdCurve curve = mCurve.Clone(null) as vdCurve;
            bool res = curve.Break(p1, p2, out newEntity);
            if (!res)
                return res;

            if (Document != null)
            {
                Document.UndoHistory.StoreUndoGroup(true);
            }
            // A missing or zero-length second piece, within DefaultLinearEquality, means no new
            // wall; only this wall is reshaped.
            if (newEntity != null && newEntity is vdCurve && !Globals.AreEqual(((vdCurve)newEntity).Length(), 0, Globals.DefaultLinearEquality))
            {
                //a new wall is created.
                vdWall wall = this.Clone(Document) as vdWall;
                vdEntities owner = Owner as vdEntities;
                if(owner != null)
                    owner.AddItem(wall);
                wall.UpdateFormCurve(newEntity as vdCurve);
                newEntity = wall;
                if (newEntity != null)
                {
                    //manage connections with new wall
                    if (thisstartwall != null)
                    {
                        //the new entity is from the end of this wall to EndPoint
                        //so startwall can be connected to either end wall or start wall of this
                        if (wall.StartCenter.AreEqual(thisstartcenter))
                        {
                            // The new wall keeps the old start neighbour only if it begins where
                            // this wall began; the neighbour's link that pointed at this wall now
                            // points at the new one, and if the neighbour pointed at neither of
                            // its ends the new wall drops the link.
                            wall.StartWall = thisstartwall;
                            if (thisstartwall.StartWall == this)
                                thisstartwall.StartWall = wall;
                            else if (thisstartwall.EndWall == this)
                                thisstartwall.EndWall = wall;
                            else
                                wall.StartWall = null;
                        }
                        else
                        {
                            wall.StartWall = null;
                        }
                    }
                    if (thisendwall != null)
                    {
                        //the new entity is from the end of this wall to EndPoint
                        //so startwall can be connected to either end wall or start wall of this
                        if (wall.EndCenter.AreEqual(thisendcenter))
                        {
                            // Same rule for the end neighbour, compared against the old end.
                            wall.EndWall = thisendwall;
                            if (thisendwall.StartWall == this)
                                thisendwall.StartWall = wall;
                            else if (thisendwall.EndWall == this)
                                thisendwall.EndWall = wall;
                            else
                                wall.EndWall = null;
                        }
                        else
                        {
                            wall.EndWall = null;
                        }
                    }
                }
            }

            UpdateFormCurve(curve);
            if (thisstartwall != null)
            {
                // This wall keeps each neighbour only where its end did not move; otherwise both
                // sides of that link are cleared.
                if (StartCenter.AreEqual(thisstartcenter))
                    StartWall = thisstartwall;
                else
                {
                    StartWall = null;
                    if (thisstartwall.StartWall == this)
                        thisstartwall.StartWall = null;
                    else if (thisstartwall.EndWall == this)
                        thisstartwall.EndWall = null;
                }
            }
            if (thisendwall != null)
            {
                if (EndCenter.AreEqual(thisendcenter))
                    EndWall = thisendwall;
                else
                {
                    EndWall = null;
                    if (thisendwall.StartWall == this)
                        thisendwall.StartWall = null;
                    else if (thisendwall.EndWall == this)
                        thisendwall.EndWall = null;
                }
            }

            if (Globals.AreEqual(Length(), 0, Globals.DefaultLinearEquality))
            { //if distance is zero , no need to visualize wall , delete it.
                Deleted = true;
            }

            if (Document != null)
            {
                Document.UndoHistory.StoreUndoGroup(false);
            }
            return res;
        }
        #endregion

        #region IvdCurve Members
        /// <summary>
        /// Gets the area of the wall.
        /// </summary>
        /// <returns></returns>
        public override double Area()
        {
            //walls dont have area as curve
            return 0d;
        }
        /// <summary>
        /// Calculate the total wall length.
        /// </summary>
        /// <returns></returns>
        public override double Length()
        {
            // Length of the mitred centerline, so it reflects trimming or extension at joints;
            // getHeightAtOffset and Fill3D measure along this same curve. Like the queries below
            // it returns 0 or null when geometry cannot be built.
            if (!CalculateConnections())
                return 0;

            return mCurve.Length();
        }
        /// <summary>
        ///Gets the curve start parameter.
        /// </summary>
        /// <returns></returns>
        public override double getStartParam()
        {
            if (!CalculateConnections())
                return 0;

            return mCurve.getStartParam();
        }
        /// <summary>
        ///Gets the curve end parameter.
        /// </summary>
        /// <returns></returns>
        public override double getEndParam()
        {
            if (!CalculateConnections())
                return 0;

            return mCurve.getEndParam();
        }
        /// <summary>
        /// Gets distnce from staring to given param.
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public override double getDistAtParam(double param)
        {
            if (!CalculateConnections())
                return 0;

            return mCurve.getDistAtParam(param);
        }
        /// <summary>
        /// Gets param at the given distance.
        /// </summary>
        /// <param name="dist"></param>
        /// <returns></returns>
        public override double getParamAtDist(double dist)
        {
            if (!CalculateConnections())
                return 0;

            return mCurve.getParamAtDist(dist);
        }
        /// <summary>
        /// Gets distance at the given point from the beginning of the curve.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override double getDistAtPoint(gPoint pt)
        {
            if (!CalculateConnections())
                return 0;

            return mCurve.getDistAtPoint(pt);
        }
        /// <summary>
        /// Gets point at given dist.
        /// </summary>
        /// <param name="dist"></param>
        /// <returns></returns>
        public override gPoint getPointAtDist(double dist)
        {
            if (!CalculateConnections())
                return null;
            return mCurve.getPointAtDist(dist);
        }
        /// <summary>
        /// Gets the wall start point ,ie if wall is line = start point,else if wall is arc=arc start point.
        /// </summary>
        /// <returns></returns>
        public override gPoint getStartPoint()
        {
            // The centerline's own start, which for a negative-bulge arc lies at the EndPoint end
            // and for Left or Right alignment is offset from StartPoint.
            if (!CalculateConnections())
                return null;

            return mCurve.getStartPoint();
        }
        /// <summary>
        /// /// Gets the wall end point ,ie if wall is line =end point,else if wall is arc= arc end point.
        /// </summary>
        /// <returns></returns>
        public override gPoint getEndPoint()
        {
            if (!CalculateConnections())
                return null;

            return mCurve.getEndPoint();
        }
        /// <summary>
        /// Gets the param at given point.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override double getParamAtPoint(gPoint pt)
        {
            if (!CalculateConnections())
                return 0;

            return mCurve.getParamAtPoint(pt);
        }
        /// <summary>
        /// Gets the point at given param.
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public override gPoint getPointAtParam(double param)
        {
            if (!CalculateConnections())
                return null;

            return mCurve.getPointAtParam(param);
        }
        /// <summary>
        /// Find if the given point exists on the curve 
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="IsInECS">This parameter is ignored.</param>
        /// <returns></returns>
        public override bool PointOnCurve(gPoint pt, bool IsInECS)
        {
            if (!CalculateConnections())
                return false;
            return mCurve.PointOnCurve(pt, IsInECS);
        }
        #endregion

        #region serialization
        /// <summary>
        /// Serialize the properties of the wall.
        /// </summary>
        /// <param name="serializer"></param>
        public override void Serialize(Serializer serializer)
        {
            // EndPoint is written through its getter, so the stored z is the start's z. Neighbours
            // are written as handles only when present, and openings as a nested collection.
            base.Serialize(serializer);
            serializer.Serialize(StartPoint, "StartPoint");
            serializer.Serialize(EndPoint, "EndPoint");
            serializer.Serialize(Bulge, "Bulge");
            serializer.Serialize(WallThickness, "WallThickness");
            serializer.Serialize(Aligment, "Aligment");
            serializer.Serialize(Height, "Height");
            serializer.Serialize(DeltaHeightStart, "DeltaHeightStart");
            serializer.Serialize(DeltaHeightEnd, "DeltaHeightEnd");
            if (StartWall != null)
                serializer.Serialize(StartWall.Handle, "StartConnectWall");
            if (EndWall != null)
                serializer.Serialize(EndWall.Handle, "EndConnectWall");
            serializer.Serialize(mOpenings, "Openings");
        }
        /// <summary>
        /// Deserialize the properties of the wall.
        /// </summary>
        /// <param name="deserializer"></param>
        /// <param name="fieldname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            // Values go straight into the fields, bypassing the setters, so no history is recorded
            // and the deserialized point objects become the wall's own. Neighbour handles wait in
            // fields until OnDocumentSelected; openings are attached with AddOpening and given the
            // wall's owner.
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            if (fieldname == "StartPoint")
                mStartPoint = (gPoint)value;
            else if (fieldname == "EndPoint")
                mEndPoint = (gPoint)value;
            else if (fieldname == "Bulge")
                mbulge = (double)value;
            else if (fieldname == "WallThickness")
                mWallThickness = (double)value;
            else if (fieldname == "Aligment")
                mAligment = (AlignmentEnum)value;
            else if (fieldname == "Height")
                mHeight = (double)value;
            else if (fieldname == "DeltaHeightStart")
                mDeltaHeightStart = (double)value;
            else if (fieldname == "DeltaHeightEnd")
                mDeltaHeightEnd = (double)value;
            else if (fieldname == "StartConnectWall" && value is vdHandle)
                mStartWallHandle = (vdHandle)value;
            else if (fieldname == "EndConnectWall" && value is vdHandle)
                mEndWallHandle = (vdHandle)value;
            else if (fieldname == "Openings")
            {
                // Each opening is linked back to this wall and added to the owner if the wall
                // already has one.
                vdEntities openings = (vdEntities)value;
                foreach (vdOpening op in openings)
                    AddOpening(op, true);
            }
            else return false;
            return true;
        }
        protected override void OnDocumentSelected(vdDocument document)
        {
            base.OnDocumentSelected(document);
            // Handles become wall references once the document can look them up; a handle that
            // finds no wall gives null. Clearing the handles afterwards means a later call leaves
            // the links as they are.
            if (mStartWallHandle != null)
                StartWall = document.FindFromHandle(mStartWallHandle, null) as vdWall;
            if (mEndWallHandle != null)
                EndWall = document.FindFromHandle(mEndWallHandle, null) as vdWall;
            mStartWallHandle = null;
            mEndWallHandle = null;
            // Openings loaded with the wall are put into its owning collection, which may exist
            // only now.
            foreach (vdOpening op in mOpenings)
                UpdateOpeningDocumentAndOwner(op);
        }
        #endregion

        #region Wall Static
        /// <summary>
        /// Interactive preview used by CmdWall: as the cursor moves, the wall's end point and bulge
        /// follow it. Without an arc point the wall is straight; with one, the point is either the
        /// middle point of a three-point arc or, when iscenter is true, the arc center, which then
        /// becomes the action's reference point.
        /// </summary>
        internal class ActionWall : ActionEntity
        {
            vdWall mWall;
            gPoint mArcPoint;
            bool isArcPointCenter;
            public ActionWall(vdWall wall)
                : base(wall.StartPoint, wall.Document.ActiveLayOut)
            {
                this.mWall = wall;
                // Defaults are applied at once so the first preview already has the current
                // thickness, height and alignment.
                WallProperties.FillWall(mWall);
            }
            public ActionWall(vdWall wall, gPoint arcPoint, bool iscenter)
                : this(wall)
            {
                this.isArcPointCenter = iscenter;
                this.mArcPoint = arcPoint;
                if (iscenter)
                    this.ReferencePoint = arcPoint;
            }
            public override bool HideRubberLine
            {
                get
                {
                    // The rubber line is shown only in center mode.
                    return !isArcPointCenter;
                }
            }
            public override vdFigure Entity
            {
                get { return mWall; }
            }
            public override bool needUpdate
            {
                get
                {
                    return true;
                }
            }
            protected override bool IsEntityInUserCS
            {
                get
                {
                    return false;
                }
            }
            protected override void OnMyPositionChanged(gPoint newPosition)
            {
                // Defaults are re-applied on every move so option changes made during the command
                // show up, and the bulge starts at 0 so a failed arc fit leaves a straight wall.
                WallProperties.FillWall(mWall);
                mWall.Bulge = 0;
                if (mArcPoint != null)
                {
                    gPoint arc_center;
                    double radius;
                    double startangle;
                    double endangle;
                    // Center mode: the radius comes from the start point and the end lands on that
                    // circle at the cursor's angle, not at the cursor. Center (0,0), start (5,0),
                    // cursor (0,10): sweep π/2, end (0,5). Cursor (0,−10): sweep 3π/2 > π, so the
                    // angles swap, the arc no longer starts at the wall start, the bulge is
                    // negated and the end becomes (0,−5), giving a sweep of at most π.
                    if (isArcPointCenter)
                    {
                        arc_center = mArcPoint;
                        radius = mWall.StartPoint.Distance2D(mArcPoint);
                        startangle = mArcPoint.GetAngle(mWall.StartPoint);
                        endangle = mArcPoint.GetAngle(newPosition);

                        double delta = Globals.FixAngle(endangle - startangle);
                        double var;
                        if (delta > Math.PI)
                        {
                            delta -= Math.PI;
                            var = startangle;
                            startangle = endangle;
                            endangle = var;
                        }
                        mWall.Bulge = Globals.Arc2Bulge(arc_center, radius, startangle, endangle);
                        if (!mWall.StartPoint.AreEqual(arc_center.Polar(startangle, radius), Globals.DefaultMouseMoveEquality))
                        {
                            mWall.Bulge *= -1;
                            mWall.EndPoint = arc_center.Polar(startangle, radius);
                        }
                        else
                            mWall.EndPoint = arc_center.Polar(endangle, radius);
                        // Returning here skips the final assignment, so the end stays on the
                        // circle.
                        return;
                    }
                    else if (Globals.ArcFrom3Points(mWall.StartPoint, newPosition, mArcPoint, out arc_center, out radius, out startangle, out endangle))
                    {
                        // Three-point mode: the arc goes from the start through the picked point
                        // to the cursor, and the bulge is negated when the fitted arc does not
                        // begin at StartPoint; if no arc fits the bulge stays 0.
                        mWall.Bulge = Globals.Arc2Bulge(arc_center, radius, startangle, endangle);
                        if (!mWall.StartPoint.AreEqual(arc_center.Polar(startangle, radius), Globals.DefaultMouseMoveEquality))
                            mWall.Bulge *= -1;
                    }
                }
                // Straight and three-point modes put the end exactly at the cursor.
                mWall.EndPoint = newPosition;
            }
        }

        /// <summary>
        /// Gets the wall on the given point.If wall not found returns null.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="pickpoi"></param>
        /// <returns></returns>
        public static vdWall getWallFromPoint(vdDocument document, ref gPoint pickpoi)
        {
            // First asks the renderer for 3D picks at the pixel under pickpoi; the first visible,
            // undeleted wall hit with a depth replaces pickpoi with the point recovered from pixel
            // and depth, its z set to the wall's start z. Otherwise it scans the action layout's
            // walls with IsPointInsideWall on the untrimmed outline and leaves pickpoi unchanged;
            // null when neither finds a wall.
            RenterSelectObjectArray selected;
            System.Drawing.Point perparedselect = document.World2PixelMatrix.Transform2GDIPoint(pickpoi);
            perparedselect = new System.Drawing.Point(perparedselect.X, perparedselect.Y);
            document.ActiveLayOut.Select3d(false, null, perparedselect, document.GlobalRenderProperties.PickSize, false, out selected);

            if (selected != null && selected.Count > 0)
            {
                for (int i = 0; i < selected.Count; i++)
                {
                    RenterSelectObject sel = selected[i];
                    vdFigure ent = sel.Outer() as vdFigure;
                    if (ent.Deleted)
                        continue;

                    vdWall wall = ent as vdWall;
                    if (wall != null)
                    {
                        if (wall.IsVisible())
                        {
                            // Only hits with a depth above −1 are used.
                            if (sel.depth > -1)
                            {
                                pickpoi = document.World2PixelMatrix.GetInvertion().Transform(perparedselect.X, perparedselect.Y, sel.depth);
                                pickpoi.z = wall.StartPoint.z;
                                return wall;
                            }
                        }
                    }
                }
            }
            // Fallback 2D test over every live wall of the action layout.
            for (int i = 0; i < document.ActionLayout.Entities.Count; i++)
            {
                vdFigure ent = document.ActionLayout.Entities[i];
                if (ent.Deleted)
                    continue;

                vdWall wall = ent as vdWall;
                if (wall != null)
                {
                    if (wall.IsVisible() && wall.IsPointInsideWall(pickpoi) != 0)
                    {
                        return wall;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Executes wall command for given document.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static bool CmdWall(vdDocument document)
        {
            // Runs the wall command: first a start point, a curve selection or a default change,
            // then a loop of next points that builds a chain of walls on a stack, with arc, close
            // and undo options. Each committed wall continues from the previous wall's end, and
            // the result is true when a wall was created.
            string actionname = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            // A true result from RaiseActionStart cancels the command before any prompt.
            if (document.RaiseActionStart(actionname))
                return false;
            
            //first prompt for start point of the wall
            bool res = false;
            gPoint startpoint = null;
            vdWall wall = null;
            WallProperties wprops = WallProperties.DocumentDefault(document);
            // Holds the chain built in this run; its top is the last wall, which undo removes and
            // the next wall links to.
            Stack<vdWall> walls = new Stack<vdWall>();

            object userget;
            while (true)
            {
                document.Prompt(String.Format(GlobalizedDictionary.Dictionary["Specify Start Point or [(CU)urve , {0}] :"], WallProperties.defaultPrompt(document)));
                document.ActionUtility.SetAcceptedStringValues(
                                                    WallProperties.AcceptedStringValues(new string[]{     GlobalizedDictionary.Dictionary["Curve;CU;cu"]}));
                userget = document.ActionUtility.getUserPoint();
                document.Prompt(null);
                
                if (userget == null)
                    break; //esc was pressed

                // Curve option: each selected polyline, or curve that can be turned into one,
                // without spline fitting becomes one wall per segment carrying that vertex's
                // bulge, in its own undo group.
                if (userget is string && string.Compare((string)userget, GlobalizedDictionary.Dictionary["Curve"]) == 0)
                {
                    document.Prompt(GlobalizedDictionary.Dictionary["Select one or more curves for wall:"]);
                    vdSelection sel = document.ActionUtility.getUserSelection();
                    document.Prompt(null);

                    int lastwallcount1 = 0;
                    if (sel == null)
                        continue;//prompt again

                    foreach (vdFigure figure in sel)
                    {
                        // A new stack per figure keeps separate polylines from linking to each
                        // other.
                        walls = new Stack<vdWall>();
                        vdCurve curve = figure as vdCurve;
                        vdPolyline poly = null;
                        if (curve != null)
                        {
                            if (curve is IvdAsPolyline)
                            {
                                poly = ((IvdAsPolyline)curve).AsPolyline();
                            }
                            else if (curve is vdPolyline)
                            {
                                poly = curve as vdPolyline;
                            }

                            if (poly != null && poly.SPlineFlag == VdConstSplineFlag.SPLINE_NONE)
                            {
                                document.UndoHistory.StoreUndoGroup(true);

                                for (int i = 0; i < poly.VertexList.Count - 1; i++)
                                {
                                    wall = new vdWall(document);
                                    WallProperties.FillWall(wall);
                                    wall.StartPoint = poly.VertexList[i];
                                    wall.EndPoint = poly.VertexList[i + 1];
                                    wall.Bulge = poly.VertexList[i].Bulge;
                                    WallProperties.WallAutoFilletEnum autofillet = WallProperties.WallAutoFilletEnum.None;
                                    // Auto-join is allowed only at the first segment's start and
                                    // the last segment's end, masked by the document default.
                                    if (i == 0)
                                        autofillet |= wprops.AutoFillet & WallProperties.WallAutoFilletEnum.Start;
                                    if (i == poly.VertexList.Count - 2)
                                        autofillet |= wprops.AutoFillet & WallProperties.WallAutoFilletEnum.End;
                                    AddWall(wall, walls, autofillet);
                                }
                                // A closed polyline gets one more wall from its last vertex back
                                // to the first, linked through the Close handling.
                                if (walls.Count > 0 && poly.Flag == VdConstPlineFlag.PlCLOSED)
                                {
                                    wall = new vdWall(document);
                                    WallProperties.FillWall(wall);
                                    wall.StartPoint = poly.VertexList[poly.VertexList.Count - 1];
                                    wall.EndPoint = poly.VertexList[0];
                                    wall.Bulge = poly.VertexList[poly.VertexList.Count - 1].Bulge;
                                    parsecmdwall(GlobalizedDictionary.Dictionary["Close"], wall, walls, wprops);
                                }
                                document.UndoHistory.StoreUndoGroup(false);
                                // Counts walls left on the per-figure stacks; zero means nothing
                                // was built and the prompt repeats.
                                lastwallcount1 += walls.Count; //enough to understand if we have added wall
                            }
                        }
                    }
                    if (lastwallcount1 <= 0)
                        continue; //not added prompt again

                    document.RaiseActionEnd(actionname);
                    return true;
                }
                else if (userget is gPoint)
                {
                    startpoint = userget as gPoint;
                    break;
                }
                else if (WallProperties.ParseUserInput(document, userget))
                    continue;
            }

            // Reached without a point only when the first prompt was cancelled.
            if (startpoint == null)
            {
                document.RaiseActionError(actionname);
                return false;
            }

            // Walls are built in world coordinates with level ends, so the command stops when the
            // user coordinate system's Z axis differs from the world's; otherwise the point is
            // converted from user to world coordinates.
            if (!document.User2WorldMatrix.Zdir.Is001())
            {
                document.Prompt("\r\nUser Coordinate must be parallel to World CS. Change the UCS and try again.");
                document.Prompt(null);
                document.RaiseActionError(actionname);
                return false;
            }
            startpoint = document.User2WorldMatrix.Transform(startpoint);
            gPoint startpointoriginal = startpoint;
            
            // Straight-segment loop; res turns true when parsecmdwall reports the chain finished,
            // either by Close or by an end that joined an existing wall.
            while (!res)//the non arc wall prompt
            {
                document.Prompt(String.Format(GlobalizedDictionary.Dictionary["Specify Next Point or [(A)rc , (C)lose , (U)ndo, {0}]:"], WallProperties.defaultPrompt(document)));
                document.ActionUtility.SetAcceptedStringValues(
                                                        WallProperties.AcceptedStringValues(new string[]{     GlobalizedDictionary.Dictionary["Arc;A;a"],
		                                                GlobalizedDictionary.Dictionary["Close;C;c"],
		                                                GlobalizedDictionary.Dictionary["Undo;U;u"]}));
                // A fresh preview wall from the current start each round; ActionWall moves its end
                // with the cursor, and it is committed only when a point or Close is entered.
                wall = new vdWall(document);
                wall.StartPoint = startpoint;
                wall.EndPoint = startpoint;
                ActionWall awall = new ActionWall(wall);
                userget = document.ActionUtility.getUserActionEntity(awall);
                document.Prompt(null);

                if (userget == null)
                    break; //esc pressed
                if (userget is gPoint)
                {
                    // After a commit, or after undo shrinks the stack, the next wall starts at the
                    // top wall's end or, with an empty stack, at the first picked point.
                    res = !parsecmdwall(userget, wall, walls, wprops);
                    if (walls.Count > 0)
                        startpoint = walls.Peek().EndPoint;
                    else
                        startpoint = startpointoriginal;
                    continue; //new point entered
                }
                else if (WallProperties.ParseUserInput(document, userget))
                    continue;
                else if (userget is string)
                {
                    #region close undo command
                    if (string.Compare((string)userget, GlobalizedDictionary.Dictionary["Close"]) == 0)
                    {
                        res = !parsecmdwall(userget, wall, walls, wprops);
                        if (walls.Count > 0)
                            startpoint = walls.Peek().EndPoint;
                        else
                            startpoint = startpointoriginal;
                        continue;//prompt again
                    }
                    else if (string.Compare((string)userget, GlobalizedDictionary.Dictionary["Undo"]) == 0)
                    {
                        res = !parsecmdwall(userget, wall, walls, wprops);
                        if (walls.Count > 0)
                            startpoint = walls.Peek().EndPoint;
                        else
                            startpoint = startpointoriginal;

                        continue;//prompt again
                    }
                    #endregion
                    else if (userget is string)
                    {
                        if (string.Compare((string)userget, GlobalizedDictionary.Dictionary["Arc"]) == 0)
                        {
                            // Arc loop: a second point then an end point gives a three-point arc,
                            // Center asks for a center and then an end point, and Line returns to
                            // the straight loop; cancelling the end-point prompt also returns
                            // there.
                            while (!res)
                            {
                                document.Prompt(String.Format(GlobalizedDictionary.Dictionary["Specify Second Point of Arc or [(Ce)nter, (C)lose, (L)ine, (U)ndo, {0}]:"], WallProperties.defaultPrompt(document)));
                                document.ActionUtility.SetAcceptedStringValues(
                                                                WallProperties.AcceptedStringValues(new string[]{      GlobalizedDictionary.Dictionary["Center;Ce;ce"],
		                                                GlobalizedDictionary.Dictionary["Close;C;c"],
		                                                GlobalizedDictionary.Dictionary["Line;L;l"],
		                                                GlobalizedDictionary.Dictionary["Undo;U;u"]}));
                                wall = new vdWall(document);
                                wall.StartPoint = startpoint;
                                wall.EndPoint = startpoint;
                                awall = new ActionWall(wall);
                                userget = document.ActionUtility.getUserActionEntity(awall);
                                document.Prompt(null);

                                if (userget == null)
                                    break; //esc pressed
                                if (userget is gPoint)
                                {
                                    //the second point of the arc
                                    document.Prompt(GlobalizedDictionary.Dictionary["Specify End Point of Arc:"]);
                                    awall = new ActionWall(wall, userget as gPoint, false);
                                    userget = document.ActionUtility.getUserActionEntity(awall);
                                    document.Prompt(null);
                                    if (userget is gPoint)
                                    {
                                        res = !parsecmdwall(userget, wall, walls, wprops);
                                        if (walls.Count > 0)
                                            startpoint = walls.Peek().EndPoint;
                                        else
                                            startpoint = startpointoriginal;
                                    }
                                    else
                                        break;
                                    continue; //new point entered
                                }
                                else if (WallProperties.ParseUserInput(document, userget))
                                    continue;
                                else if (userget is string && string.Compare((string)userget, GlobalizedDictionary.Dictionary["Center"]) == 0)
                                {
                                    document.Prompt(GlobalizedDictionary.Dictionary["Specify Arc center:"]);
                                    // The center is picked with a rubber line from the current
                                    // start and converted to world coordinates.
                                    userget = document.ActionUtility.getUserRefPoint(startpoint);
                                    document.Prompt(null);
                                    if (userget is gPoint)
                                    {
                                        userget = document.User2WorldMatrix.Transform(userget as gPoint);
                                        document.Prompt(GlobalizedDictionary.Dictionary["Specify End Point of Arc:"]);
                                        awall = new ActionWall(wall, userget as gPoint, true);
                                        userget = document.ActionUtility.getUserActionEntity(awall);
                                        document.Prompt(null);
                                        if (userget is gPoint)
                                        {
                                            res = !parsecmdwall(userget, wall, walls, wprops);
                                            if (walls.Count > 0)
                                                startpoint = walls.Peek().EndPoint;
                                            else
                                                startpoint = startpointoriginal;
                                        }
                                        else
                                            break;

                                        continue; //new point entered
                                    }
                                    else
                                        break;
                                }
                                else if (userget is string && string.Compare((string)userget, GlobalizedDictionary.Dictionary["Close"]) == 0)
                                {
                                    res = !parsecmdwall(userget, wall, walls, wprops);
                                    if (walls.Count > 0)
                                        startpoint = walls.Peek().EndPoint;
                                    else
                                        startpoint = startpointoriginal;

                                    continue;//prompt again
                                }
                                else if (userget is string && string.Compare((string)userget, GlobalizedDictionary.Dictionary["Undo"]) == 0)
                                {
                                    parsecmdwall(userget, wall, walls, wprops);
                                    if (walls.Count > 0)
                                        startpoint = walls.Peek().EndPoint;
                                    else
                                        startpoint = startpointoriginal;

                                    continue;//prompt again
                                }
                                else if (userget is string && string.Compare((string)userget, GlobalizedDictionary.Dictionary["Line"]) == 0)
                                    break;
                            }
                        }
                    }
                }

            }
            document.RaiseActionEnd(actionname);
            // True when the chain still holds a wall after all undos.
            return walls.Count > 0;
        }

        /// <summary>
        /// Commits one command step and returns false when the chain is closed or finished. A point
        /// adds the wall through AddWall, Close adds the closing wall, and Undo removes the last
        /// wall; any other input changes nothing and returns true.
        /// </summary>
        static bool parsecmdwall(object userget, vdWall wall, Stack<vdWall> walls, WallProperties wprops)
        {
            vdDocument mydocument = wall.Document;
            bool close = false;

            if (userget == null)
                return false;

            if (userget is gPoint) //a single point or end of the arc
            {
                // AddWall returns false when the new wall's end joined an existing wall, which
                // also ends the chain.
                close = !AddWall(wall, walls, wprops.AutoFillet);
            }
            else if (userget is string && string.Compare((string)userget, GlobalizedDictionary.Dictionary["Close"]) == 0)
            {
                //close parameter is entered , the first wall start point connected to last wall end point.
                close = true;
                mydocument.UndoHistory.StoreUndoGroup(true);
                mydocument.ActionLayout.Entities.AddItem(wall);

                vdWall firstwall = null;
                // Linking needs at least two walls: the closing wall starts at the last wall, and
                // if the first wall's start is still free the closing wall's end moves onto it and
                // the two link.
                if (walls.Count > 1)
                {
                    vdWall first = walls.Peek();
                    wall.StartWall = first;
                    first.EndWall = wall;
                    first.Update();
                    first.Invalidate();

                    // Stack.ToArray lists the top first, so its last element is the first wall
                    // pushed.
                    firstwall = walls.ToArray()[walls.Count - 1];
                    if (firstwall != null && firstwall.StartWall == null && wall.EndWall == null)
                    {
                        wall.EndPoint = firstwall.StartPoint;
                        wall.EndWall = firstwall;
                        firstwall.StartWall = wall;
                        firstwall.Update();
                        firstwall.Invalidate();
                    }
                }
                walls.Push(wall);
                mydocument.UndoHistory.StoreUndoGroup(false);
                wall.Update();
                wall.Invalidate();
            }
            else if (userget is string && string.Compare((string)userget, GlobalizedDictionary.Dictionary["Undo"]) == 0 && walls.Count > 0) //undo command entered
            {
                // Undo pops the top wall, clears its predecessor's end link if it pointed at it,
                // and deletes the wall, all in one undo group.
                mydocument.UndoHistory.StoreUndoGroup(true);
                wall = walls.Pop();
                wall.Invalidate();
                if (wall.StartWall != null && wall.StartWall.EndWall == wall)
                {
                    wall.StartWall.Invalidate();
                    wall.StartWall.EndWall = null; //breake connection to another wall
                    wall.StartWall.Update();
                }

                wall.Update();
                wall.Deleted = true;
                mydocument.UndoHistory.StoreUndoGroup(false);
            }
            return !close;
        }
        /// <summary>
        /// Adds the wall to the action layout and the chain and links its start to the previous
        /// wall's free end, or for the first wall of a chain optionally joins its start to another
        /// wall; then it optionally joins the end. Returns false when the end was joined, so the
        /// caller ends the chain; everything is one undo group.
        /// </summary>
        static bool AddWall(vdWall wall, Stack<vdWall> walls, WallProperties.WallAutoFilletEnum AutoFillet)
        {
            if (wall == null)
                return false;

            bool wallextended = true;
            vdDocument mydocument = wall.Document;

            //add to actionlayout entities
            vdWall lastadded = null;
            if (walls.Count > 0)
                lastadded = walls.Peek();

            mydocument.UndoHistory.StoreUndoGroup(true);
            mydocument.ActionLayout.Entities.AddItem(wall);
            walls.Push(wall);
            wall.Update();

            if (lastadded != null)
            {
                // Only free ends are linked, so an existing link on either wall is never replaced.
                if (wall.StartWall == null && lastadded.EndWall == null)
                {
                    wall.StartWall = lastadded;
                    lastadded.EndWall = wall;
                    lastadded.Update();
                    lastadded.Invalidate();
                }
            }
            else
            {
                // Start join, tried only for a chain's first wall: each other live wall is tested
                // with this wall's start center, then left corner, then right corner, taking the
                // first non-zero answer.
                if ((AutoFillet & WallProperties.WallAutoFilletEnum.Start) != 0 && wall.CalculateConnections())
                {
                    foreach (vdFigure fg in mydocument.ActionLayout.Entities)
                    {
                        if (fg.Deleted)
                            continue;
                        vdWall widall = fg as vdWall;
                        if (widall != null)
                        {
                            if (widall != wall && widall != wall.StartWall && widall != wall.EndWall)
                            {
                                int res = widall.IsPointInsideWall(wall.StartCenter);
                                if (res == 0)
                                    res = widall.IsPointInsideWall(wall.StartLeft);
                                if (res == 0)
                                    res = widall.IsPointInsideWall(wall.StartRight);
                                // Result 1 or 2 means the point is near that wall's start or end;
                                // an end that is already linked counts as no hit.
                                if (res == 1)
                                {
                                    if (widall.StartWall != null)
                                        res = 0;
                                }
                                else if (res == 2)
                                {
                                    if (widall.EndWall != null)
                                        res = 0;
                                }
                                if (res > 0 && wall.StartWall == null)
                                {
                                    // Corner join: clones of both centerlines are filleted at the
                                    // matching ends and written back, then both walls are linked;
                                    // a failed fillet moves on to the next wall.
                                    vdCurve wcurve = widall.mCurve.Clone(null) as vdCurve;
                                    vdCurve curve2 = wall.mCurve.Clone(null) as vdCurve;
                                    if (!FilletCurves.Fillet(wcurve, curve2, (res == 1) ? FilletCurves.Intersectionside.Start : FilletCurves.Intersectionside.End, FilletCurves.Intersectionside.Start,
                                            widall.Bulge, wall.Bulge, wall.StartPoint))
                                        continue;
                                    widall.UpdateFormCurve(wcurve);
                                    wall.UpdateFormCurve(curve2);
                                    if (res == 1)
                                        widall.StartWall = wall;
                                    else
                                        widall.EndWall = wall;
                                    wall.StartWall = widall;
                                    widall.Invalidate();
                                    break;
                                }
                                else if (res < 0)
                                {
                                    // Result −1 means the start lies inside the other wall away
                                    // from its ends, so this wall is extended to it as a T joint
                                    // without a link.
                                    vdSelection ss = new vdSelection();
                                    ss.AddItem(widall, false);
                                    if (wall.Extend(ss, wall.StartCenter))
                                    {
                                        widall.Invalidate();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // End join follows the same rules with the end points; success at this end makes the
            // method return false.
            if ((AutoFillet & WallProperties.WallAutoFilletEnum.End) != 0 && wall.CalculateConnections())
            {
                foreach (vdFigure fg in mydocument.ActionLayout.Entities)
                {
                    if (fg.Deleted)
                        continue;
                    vdWall widall = fg as vdWall;
                    if (widall != null)
                    {
                        if (widall != wall && widall != wall.StartWall && widall != wall.EndWall)
                        {
                            int res = widall.IsPointInsideWall(wall.EndCenter);
                            if (res == 0)
                                res = widall.IsPointInsideWall(wall.EndLeft);
                            if (res == 0)
                                res = widall.IsPointInsideWall(wall.EndRight);
                            if (res == 1)
                            {
                                if (widall.StartWall != null)
                                    res = 0;
                            }
                            else if (res == 2)
                            {
                                if (widall.EndWall != null)
                                    res = 0;
                            }
                            if (res > 0 && wall.EndWall == null)
                            {
                                vdCurve wcurve = widall.mCurve.Clone(null) as vdCurve;
                                vdCurve curve2 = wall.mCurve.Clone(null) as vdCurve;
                                if (!FilletCurves.Fillet(wcurve, curve2, (res == 1) ? FilletCurves.Intersectionside.Start : FilletCurves.Intersectionside.End, FilletCurves.Intersectionside.End,
                                    widall.Bulge, wall.Bulge, wall.EndPoint))
                                    continue;
                                widall.UpdateFormCurve(wcurve);
                                wall.UpdateFormCurve(curve2);
                                if (res == 1)
                                    widall.StartWall = wall;
                                else
                                    widall.EndWall = wall;
                                wall.EndWall = widall;
                                widall.Invalidate();
                                wallextended = false;
                                break;
                            }
                            else if (res < 0)
                            {
                                vdSelection ss = new vdSelection();
                                ss.AddItem(widall, false);
                                if (wall.Extend(ss, wall.EndCenter))
                                {
                                    widall.Invalidate();
                                    wallextended = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            mydocument.UndoHistory.StoreUndoGroup(false);
            wall.Update();
            wall.Invalidate();
            return wallextended;
        }
        #endregion
    }
}
