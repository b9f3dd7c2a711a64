/*
 * Implements a table figure for a VectorDraw document. It holds a grid of vdCell objects as rows
 * of columns in mCells, together with table-wide geometry (insertion point, rotation, extrusion)
 * and defaults that new cells copy through MatchProperties. AddRow and AddColumn build the grid by
 * turning each string either into cell text or, when it starts with "@", into a fill color.
 * Merging raises or lowers a cell's isMerged count and hides the cells it absorbs, and
 * FixCellWidthHeightValues resizes merged cells whenever widths or heights change. mCurrentColumn
 * is shared state that CellWidth and GetCellInsertionPoint read, so code sets it before reading
 * them. Drawing pushes the ECS matrix and draws each cell, and Serialize writes each row's count
 * before its cells so DeSerialize can rebuild the nested arrays.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using VectorDraw.Render;
using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using System.ComponentModel;
using System.Drawing;
using VectorDraw.Professional.PropertyList;
using VectorDraw.Generics;

namespace vdTable
{
    /// <summary>
    /// Owns its cells through their TableOwner reference and takes part in view alignment through
    /// IAlignToView, using the AlignToView and AlignToViewSize settings in Draw and BoundingBox.
    /// </summary>
    public class vdTable : VectorDraw.Professional.vdPrimaries.vdFigure, IvdProxyFigure, IAlignToView
    {
        #region "Private Variables"
        /// <summary>
        /// Created on first read of ExtrusionVector; Serialize omits it when it is (0,0,1).
        /// </summary>
        private Vector mExtrusionVector;
        /// <summary>
        /// mRows and mColumns are counters kept by AddRow, AddColumn, MatchProperties and
        /// DeSerialize, not values computed from mCells, so any code that changes mCells must
        /// update them to match.
        /// </summary>
        private int mRows;
        private int mColumns;
        /// <summary>
        /// Created on first read of InsertionPoint; the setter copies into this instance.
        /// </summary>
        private gPoint mInsertionPoint;
        private double mRotation;
        private System.Drawing.Color mBackGroundColor = System.Drawing.Color.Yellow;
        private System.Drawing.Color mTextColor = System.Drawing.Color.Red;
        private double mTextHeight = 2.0;
        /// <summary>
        /// Uniform column width, used whenever per-column widths are off; CellWidth returns it and
        /// GetCellInsertionPoint multiplies it by the column index.
        /// </summary>
        private double mCellWidth = 5.0;
        private double mCellHeight = 3.0;
        private vdTextstyle mTxtStyle;
        /// <summary>
        /// Tolerance the TextHeight setter uses to treat a new value as unchanged.
        /// </summary>
        internal double mEquality = 1E-07;
        private bool mAlignToView = false;
        /// <summary>
        /// When greater than zero, Draw measures the table's height in its own plane and passes it
        /// with this size to PushAlignToView.
        /// </summary>
        private int mAlignToViewSize = 0;
        /// <summary>
        /// One width per column, indexed by column number; read only while mUseDifferentCells is
        /// set.
        /// </summary>
        private DoubleArray mCellWidthsArray = null;
        private bool mUseDifferentCells = false;

        /// <summary>
        /// Column that CellWidth and GetCellInsertionPoint refer to in per-column width mode.
        /// BoundingBox, MergeRowCells and FixCellWidthHeightValues set it before reading those
        /// members.
        /// </summary>
        internal int mCurrentColumn;
        /// <summary>
        /// Indexed as mCells[row][column]: the outer array holds rows and each inner array holds
        /// the cells of one row.
        /// </summary>
        internal vdArray<vdArray<vdCell>> mCells = new vdArray<vdArray<vdCell>>();
        private HorizontalAlignmentConstants mHorAlignment = HorizontalAlignmentConstants.Center;
       #endregion

        #region "Constructor, Destructor"
        /// <summary>
        /// Creates a table with no document and no cells; rows or columns are added later with
        /// AddRow or AddColumn.
        /// </summary>
        public vdTable()
        {
        }
        /// <summary>
        /// Attaches the table to Doc without registering it, then applies the document's defaults.
        /// </summary>
        public vdTable(vdDocument Doc)
        {
            SetUnRegisterDocument(Doc);
            setDocumentDefaults();
        }
        #endregion

        #region "Properties"

        [GlobalizedDescription("Defines if the plane of the object is relative to the current view"), GlobalizedDisplayName("AlignToView")]
        [GlobalizedCategory("Misc")]
        public bool AlignToView
        {
            get { return mAlignToView; }
            set
            {
                // An unchanged value returns early, so no history entry is added.
                if (mAlignToView == value)
                {
                    return;
                }
                // The history entry is recorded before the field changes, which is the pattern
                // used by every setter here.
                AddHistory("AlignToView", value);
                mAlignToView = value;
            }
        }


        [GlobalizedDescription("Get/Set the height of the object in output Device millimeters"), GlobalizedDisplayName("AlignToViewSize")]
        [GlobalizedCategory("Misc")]
        public int AlignToViewSize
        {
            get { return mAlignToViewSize; }
            set
            {
                if (mAlignToViewSize == value)
                {
                    return;
                }
                AddHistory("AlignToViewSize", value);
                mAlignToViewSize = value;
            }
        }

        [Editor(typeof(vdPickPointDialog), typeof(UITypeEditor))]
        [GlobalizedDisplayName("InsertionPoint"), GlobalizedDescription("Get/Set the Insertion Point of the vdTable object in World Coordinative System.")]
        [GlobalizedCategory("Geometry")]
        public gPoint InsertionPoint
        {
            get
            {
                if (mInsertionPoint == null)
                    mInsertionPoint = new gPoint();
                return mInsertionPoint;
            }
            set
            {
                // Reading InsertionPoint, rather than the field, creates mInsertionPoint if
                // needed, so the CopyFrom below always has an instance to write into.
                if (InsertionPoint.AreEqual(value))
                {
                    return;
                }
                AddHistory("InsertionPoint", value);
                // Copies the coordinates into the existing point instead of keeping the caller's
                // object.
                mInsertionPoint.CopyFrom(value);
            }
        }

        [GlobalizedDisplayName("Rotation"), GlobalizedDescription("Get/Set the Rotation of the vdTable object in Radians.")]
        [Editor(typeof(VectorDraw.Professional.PropertyList.getAngleUITypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(DoubleAngularConverter))]
        [GlobalizedCategory("Geometry")]
        public double Rotation
        {
            get
            {
                return mRotation;
            }
            set
            {
                // Compares as angles, so values that Globals.AreEqualAngle treats as equal add no
                // history.
                if (Globals.AreEqualAngle(Rotation, value))
                {
                    return;
                }
                AddHistory("Rotation", value);
                mRotation = value;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("TextColor"), GlobalizedDescription("A Color that represents the Global Text color of the cells.")]
        public Color TextColor
        {
            get
            {
                return mTextColor;
            }
            set
            {
                // This setter has no equality check, so every assignment adds a history entry.
                AddHistory("TextColor", value);
                mTextColor = value;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("BackGroundColor"), GlobalizedDescription("A Color that represents the Global fill color of the cells.")]
        public Color BackGroundColor
        {
            get
            {
                return mBackGroundColor;
            }
            set
            {
                AddHistory("BackGroundColor", value);
                mBackGroundColor = value;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("TextHeight"), GlobalizedDescription("A Color that represents the Global fill color of the cells.")]
        public double TextHeight
        {
            get
            {
                return mTextHeight;
            }
            set
            {
                // Differences smaller than mEquality (1E-07) are ignored.
                if (Globals.AreEqual(TextHeight, value, mEquality))
                {
                    return;
                }
                AddHistory("TextHeight", value);
                mTextHeight = value;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("CellWidth"), GlobalizedDescription("The Width of the Cell.")]
        public double CellWidth
        {
            get
            {
                // In per-column mode the width comes from the entry for mCurrentColumn. For
                // example, with widths {4,6,8} and mCurrentColumn 1, the result is 6.
                if (mUseDifferentCells)
                {
                    return mCellWidthsArray[this.mCurrentColumn];
                }
                else return mCellWidth;
            }
            set
            {
                // In per-column mode assignments are dropped, so mCellWidth keeps its old value.
                if (mUseDifferentCells)
                    return;
                AddHistory("CellWidth", value);
                mCellWidth = value;
                // Merged cells span several columns, so their stored widths are recomputed from
                // the new width.
                FixCellWidthHeightValues(true);
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("CellHeight"), GlobalizedDescription("The Height of the Cell.")]
        public double CellHeight
        {
            get
            {
                return mCellHeight;
            }
            set
            {
                AddHistory("CellHeight", value);
                mCellHeight = value;
                // Recomputes the heights of cells merged down several rows.
                FixCellWidthHeightValues(false);
            }
        }

        [GlobalizedCategory("Geometry")]
        [GlobalizedDisplayName("ExtrusionVector"), GlobalizedDescription("Get/Set the 3D vector extrusion direction for the object.")]
        public Vector ExtrusionVector
        {
            get
            {
                // The null test goes through gPoint, and the vector is created lazily like
                // InsertionPoint.
                if (((gPoint)mExtrusionVector) == null)
                {
                    mExtrusionVector = new Vector();
                }
                return mExtrusionVector;
            }
            set
            {
                if (ExtrusionVector.Equals(value))
                {
                    return;
                }
                // Like InsertionPoint, the setter copies the components into the existing vector
                // rather than storing value.
                AddHistory("ExtrusionVector", value);
                ((gPoint)ExtrusionVector).CopyFrom(value);
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("TxtStyle"), GlobalizedDescription("The Text Style of the cells.")]
        public vdTextstyle TxtStyle
        {
            get
            {
                return mTxtStyle;
            }
            set
            {
                AddHistory("txtStyle", value);
                mTxtStyle = value;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("Rows"), GlobalizedDescription("Get the count of the Rows")]
        public int Rows
        {
            get
            {
                // Read-only. It counts rows added through AddRow, AddColumn, MatchProperties or
                // DeSerialize.
                return mRows;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("Columns"), GlobalizedDescription("Get the count of the Columns.")]
        public int Columns
        {
            get
            {
                return mColumns;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("HorAlignment"), GlobalizedDescription("Horizontal Alignment for the texts of the cells.")]
        public HorizontalAlignmentConstants HorAlignment
        {
            get { return mHorAlignment; }
            set
            {
                if (mHorAlignment == value)
                    return;
                AddHistory("HorAlignment", value);
                mHorAlignment = value;
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("CellWidthsArray"), GlobalizedDescription("This is a double array that holds widths of the Columns of the table. The number of the doubles must be equal to the Columns of the table.")]
        [Browsable(false)]
        public DoubleArray CellWidthsArray
        {
            get
            {
                // Created on first read, so callers such as UseDifferentCells and Serialize never
                // see null.
                if (mCellWidthsArray == null)
                    mCellWidthsArray = new DoubleArray();
                return mCellWidthsArray;
            }
            set
            {
                AddHistory("CellWidthsArray", value);
                // Stores a clone, so later changes to the caller's array do not affect the table.
                mCellWidthsArray = (DoubleArray)value.Clone();
                FixCellWidthHeightValues(true);
            }
        }

        [GlobalizedCategory("Draw")]
        [GlobalizedDisplayName("UseDifferentCells"), GlobalizedDescription("If this value is true then different widths are being used to draw the table.")]
        public bool UseDifferentCells
        {
            get
            {
                // Reports false whenever the width array does not have one entry per column, even
                // if mUseDifferentCells is set.
                if (CellWidthsArray.Count != Columns)
                    return false;

                return mUseDifferentCells;
            }
            set
            {
                // The value is ignored unless the width array already has exactly Columns entries.
                // For example, with 3 columns and 2 widths nothing changes, so CellWidthsArray has
                // to be filled first.
                if (CellWidthsArray.Count != Columns)
                    return;

                AddHistory("UseDifferentCells", value);
                mUseDifferentCells = value;
                FixCellWidthHeightValues(true);
            }
        }

        #endregion

        #region "Overrides"

        /// <summary>
        /// Draws the table's own figure through base.Draw, then, only if that succeeds, draws each
        /// cell inside the table's coordinate system. Cancellation by pending messages or by
        /// ListEnd is passed back to the caller.
        /// </summary>
        public override VectorDraw.Render.vdRender.DrawStatus Draw(VectorDraw.Render.vdRender render)
        {
            VectorDraw.Render.vdRender.DrawStatus RetDrawStatus = VectorDraw.Render.vdRender.DrawStatus.OK;
            if (mCells == null)
                return VectorDraw.Render.vdRender.DrawStatus.NOTOK;
            // When ListStart reports true, the render's current status is returned without
            // drawing.
            if (this.ListStart(render))
                return render.StatusDraw;
            VectorDraw.Render.vdRender.DrawStatus RetVal = base.Draw(render);
            if (RetVal == VectorDraw.Render.vdRender.DrawStatus.OK)
            {
                bool mPush = false;
                double hg = 0;
                Box soBox;
                Matrix m;
                // The bounding box is moved into the extrusion plane so that its height is
                // measured in the table's own plane for the align-to-view size.
                if (AlignToViewSize > 0)
                {
                    soBox = new Box(this.BoundingBox);
                    m = new Matrix();
                    m.ApplyWCS2ECS(this.ExtrusionVector);
                    soBox.TransformBy(m);
                    hg = soBox.Height;
                }
                // mPush records whether a view-alignment transform was actually pushed, so only
                // that case is popped later.
                if (this.AlignToView == true)
                    mPush = render.PushAlignToView(VectorDraw.Render.vdRender.MatrixPushFlag.PreMultiply, InsertionPoint, ExtrusionVector, AlignToViewSize, hg, Rotation);
                // Cells are drawn in table space, so their coordinates are relative to the
                // insertion point, rotation and extrusion.
                render.PushMatrix(this.ECSMatrix);

                foreach (vdArray<vdCell> array in mCells)
                {
                    foreach (vdCell cell in array)
                    {
                        // Any pending message cancels drawing. The inner loop breaks here and the
                        // outer loop breaks on the check below.
                        if (!render.IsMessageQueEmpty())
                        {
                            RetVal = vdRender.DrawStatus.CANCEL;
                            break;
                        }
                        // Each cell is drawn between PushDrawFigureList and PopDrawFigureList,
                        // keeping that list paired for every cell.
                        render.PushDrawFigureList(cell);
                        cell.Draw(render);
                        render.PopDrawFigureList();
                    }
                    if (RetVal == vdRender.DrawStatus.CANCEL)
                        break;
                }
                // Runs even after a cancel, so the matrix stack stays balanced.
                render.PopMatrix();
                if (mPush)
                {
                    render.PopAlignToView();
                }
            }
            // AfterDraw and ListEnd run whether or not the cells were drawn.
            AfterDraw(render);
            if (this.ListEnd(render))
            {
                RetVal = RetDrawStatus = render.StatusDraw;
            }
            // A cancel reported by ListEnd takes precedence over the cell drawing result.
            if (RetDrawStatus == vdRender.DrawStatus.CANCEL)
                return RetDrawStatus;

            return RetVal;
        }

        /// <summary>
        /// Computed once and cached in mBoundBox until it is emptied. It spans from the table
        /// origin to the far corner, x equal to the right edge of the last column and y equal to
        /// -Rows * CellHeight, because rows grow downward. For example, with 3 columns of width 5
        /// and 2 rows of height 3 the corner is (15,-6), which is then moved to world space by the
        /// ECS matrix.
        /// </summary>
        public override VectorDraw.Geometry.Box BoundingBox
        {
            get
            {
                if (this.mBoundBox.IsEmpty && mCells != null)
                {
                    this.mBoundBox = new VectorDraw.Geometry.Box();
                    this.mBoundBox.AddPoint(new gPoint());
                    // Pointing mCurrentColumn at the last column makes GetCellInsertionPoint and
                    // CellWidth return that column's start and width, and it leaves mCurrentColumn
                    // changed afterwards.
                    mCurrentColumn = mColumns - 1;
                    this.mBoundBox.AddPoint(new gPoint(GetCellInsertionPoint() + CellWidth, (-Rows) * CellHeight, 0));
                    this.mBoundBox.TransformBy(this.ECSMatrix);
                    // Marks the box as view-dependent when either alignment setting is active.
                    this.mBoundBox.AlignToView = AlignToView || AlignToViewSize > 0;
                }
                return this.mBoundBox;
            }
        }

        public override void Invalidate()
        {
            base.Invalidate();

            // A view-aligned table's on-screen extent depends on the view, so the whole document
            // area is invalidated.
            if ((this.Document != null) && BoundingBox.AlignToView)
            {
                this.Document.Invalidate(System.Drawing.Rectangle.Empty);
            }
        }

        /// <summary>
        /// Cached in mEcsMatrix. It is built by rotating about Z, then applying the extrusion
        /// plane, then translating to the insertion point; changing this order changes where the
        /// table lands.
        /// </summary>
        public override VectorDraw.Geometry.Matrix ECSMatrix
        {
            get
            {
                if (this.mEcsMatrix != null)
                    return this.mEcsMatrix;
                this.mEcsMatrix = new VectorDraw.Geometry.Matrix();
                this.mEcsMatrix.RotateZMatrix(Rotation);
                this.mEcsMatrix.ApplyECS2WCS(this.ExtrusionVector);
                this.mEcsMatrix.TranslateMatrix(this.InsertionPoint.x, this.InsertionPoint.y, this.InsertionPoint.z);
                return this.mEcsMatrix;
            }
        }

        /// <summary>
        /// Updates the table through the base class and then each cell in row order.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (mCells == null)
                return;
            foreach (vdArray<vdCell> array in mCells)
            {
                foreach (vdCell cell in array)
                {
                    cell.Update();
                }
            }
        }

        /// <summary>
        /// Applies mat by moving the insertion point and taking scale and rotation from the
        /// combined matrix. An identity matrix returns immediately, so no history is recorded.
        /// </summary>
        public override void Transformby(VectorDraw.Geometry.Matrix mat)
        {
            if (mat.IsUnitMatrix())
                return;
            // Multiplying the current ECS by mat gives the table's final placement, so the scales
            // and Z angle read below are absolute values, not increments.
            VectorDraw.Geometry.Matrix finalMat = ECSMatrix * mat;
            MatrixProperties matProp = finalMat.Properties;
            this.InsertionPoint = mat.Transform(this.InsertionPoint);
            // In per-column mode the CellWidth setter does nothing, which is why the width array
            // is scaled separately below.
            CellWidth *= matProp.Scales.x;
            CellHeight *= matProp.Scales.y;
            if (UseDifferentCells)
            {
                for (int i = 0; i < CellWidthsArray.Count; i++)
                {
                    // The array is scaled in place through the getter, not through the
                    // CellWidthsArray setter, so FixCellWidthHeightValues is called explicitly
                    // afterwards.
                    CellWidthsArray[i] *= matProp.Scales.x;
                }
                FixCellWidthHeightValues(true);
            }
            // Text height changes only when the y scale differs from 1. Its absolute value is
            // used, so a mirrored table keeps a positive height.
            if (!Globals.AreEqual(matProp.Scales.y, 1, Globals.DefaultScaleEquality))
                TextHeight *= Math.Abs(matProp.Scales.y);
            // Rotation is replaced with the combined matrix's Z angle, not added to the old value.
            this.Rotation = matProp.Zangle;
            base.Transformby(mat);
        }

        /// <summary>
        /// One grip, at the table origin moved to world space, which is the insertion point. It is
        /// cached in mGipPoints.
        /// </summary>
        public override VectorDraw.Geometry.gPoints GetGripPoints()
        {
            if (mGipPoints != null)
                return mGipPoints;
            mGipPoints = new gPoints();
            gPoint gr = new gPoint();
            mGipPoints.Add(gr);
            ECSMatrix.Transform(mGipPoints);
            return mGipPoints;
        }

        /// <summary>
        /// Returns null without a document. Otherwise it collects the exploded figures of every
        /// cell, including hidden merged ones; cells that explode to null contribute nothing.
        /// </summary>
        public override vdEntities Explode()
        {
            if (Document == null)
                return null;

            vdEntities entities = new vdEntities();
            entities.SetUnRegisterDocument(this.Document);

            foreach (vdArray<vdCell> array in mCells)
            {
                foreach (vdCell cell in array)
                {
                    vdEntities cellEntities = cell.Explode();
                    if (cellEntities != null)
                    {
                        foreach (vdFigure fig in cellEntities)
                        {
                            entities.AddItem(fig);
                        }
                    }
                }
            }
            return entities;
        }

        /// <summary>
        /// When the table joins a document, it takes that document's active text style, replacing
        /// any previous one, and adds the table, cell and cell-ID types to the document's
        /// activator. Every cell is then attached to the document and registered.
        /// </summary>
        protected override void OnDocumentSelected(vdDocument document)
        {
            base.OnDocumentSelected(document);


            mTxtStyle = document.ActiveTextStyle;

            document.Activator.AddType(typeof(vdTable));
            document.Activator.AddType(typeof(vdCell));
            document.Activator.AddType(typeof(TableCellID));

            if (mCells != null)
            {
                foreach (vdArray<vdCell> array in mCells)
                {
                    foreach (vdCell cell in array)
                    {
                        cell.SetUnRegisterDocument(document);
                        cell.Register();
                    }
                }
            }
        }

        public override void GetTableDependecies(vdTableDependeciesArgs args)
        {
            base.GetTableDependecies(args);

            // Stops early when the base search already found the object; deleted tables report no
            // dependencies.
            if (args.IsObjectFound)
                return;

            if (this.Deleted)
                return;

            // The text style is the only dependency added beyond the base class.
            args.AddItem(TxtStyle);
            if (TxtStyle != null)
                TxtStyle.GetTableDependecies(args);

        }

        /// <summary>
        /// Copies settings and cloned cells from another vdTable; any other source type only gets
        /// the base class copy.
        /// </summary>
        public override void MatchProperties(vdPrimary _from, vdDocument thisdocument)
        {
            base.MatchProperties(_from, thisdocument);
            vdTable s1 = _from as vdTable;
            if (s1 == null)
                return;

            // Across documents, a copy of the source style is inserted into this document's
            // TextStyles, so the table never points at a style owned by another document.
            if (Document != null && !(object.ReferenceEquals(Document, s1.Document)))
            {
                TxtStyle = Document.TextStyles.InsertCopyOf(s1.TxtStyle);
            }
            else
            {
                if (s1.TxtStyle != null)
                    TxtStyle = s1.TxtStyle;
            }

            // These go through the public setters, so each one adds history, and CellWidth is
            // ignored if this table is already in per-column mode.
            CellHeight = s1.CellHeight;
            CellWidth = s1.CellWidth;
            TextHeight = s1.TextHeight;
            BackGroundColor = s1.BackGroundColor;
            TextColor = s1.TextColor;
            Rotation = s1.Rotation;
            AlignToView = s1.AlignToView;
            AlignToViewSize = s1.AlignToViewSize;
            ExtrusionVector = s1.ExtrusionVector;
            InsertionPoint = s1.InsertionPoint;

            vdArray<vdCell> temp;
            // Cloned rows are appended to whatever mCells already holds and mRows is incremented
            // per row, so calling this on a table that already has cells adds rows to them.
            foreach (vdArray<vdCell> array in s1.mCells)
            {
                temp = new vdArray<vdCell>(array.Count);
                foreach (vdCell cell in array)
                {
                    // Each cell is cloned from the source document and reattached to this table
                    // through TableOwner.
                    vdCell mCell = cell.Clone(s1.Document) as vdCell;
                    mCell.TableOwner = this;
                    temp.AddItem(mCell);
                }
                mCells.AddItem(temp);
                mRows++;
                // mColumns ends up equal to the cell count of the last copied row.
                mColumns = temp.Count;
            }

            if (s1.CellWidthsArray.Count != 0)
            {
                // Source widths are appended with AddRange, then merged widths are recomputed.
                CellWidthsArray.AddRange(s1.CellWidthsArray);
                FixCellWidthHeightValues(true);
            }
            
            // Set last, because the UseDifferentCells setter only accepts a value once
            // CellWidthsArray has one width per column.
            UseDifferentCells = s1.UseDifferentCells;
        }
        /// <summary>
        /// Writes the table fields, skipping several that hold default values, then writes the
        /// cells row by row.
        /// </summary>
        public override void Serialize(VectorDraw.Serialize.Serializer serializer)
        {
            base.Serialize(serializer);
            if (mExtrusionVector != null)
            {
                // The default extrusion (0,0,1) is not written; DeSerialize then leaves the field
                // null and the getter recreates it.
                if (!mExtrusionVector.Is001())
                    serializer.Serialize(mExtrusionVector, "ExtrusionVector");
            }
            serializer.Serialize(mInsertionPoint, "InsertionPoint");
            if (mRotation != 0)
                serializer.Serialize(mRotation, "Rotation");
            // Columns and Rows are written as stored counters; the cell grid itself comes from the
            // row entries below.
            serializer.Serialize(mColumns, "Columns");
            serializer.Serialize(mRows, "Rows");
            serializer.Serialize(TxtStyle, "TxtStyle");

            if (mCellHeight != 0)
                serializer.Serialize(mCellHeight, "CellHeight");
            if (mCellWidth != 0)
                serializer.Serialize(mCellWidth, "CellWidth");
            if (mTextHeight != 0)
                serializer.Serialize(mTextHeight, "TextHeight");
            // Colors equal to Color.Empty are skipped, so reading back keeps the field initializer
            // defaults, Yellow and Red.
            if (BackGroundColor != System.Drawing.Color.Empty)
                serializer.Serialize(mBackGroundColor, "BackGroundColor");
            if (TextColor != System.Drawing.Color.Empty)
                serializer.Serialize(mTextColor, "TextColor");
            if (mAlignToView)
                serializer.Serialize(mAlignToView, "AlignToView");
            if (mAlignToViewSize > 0)
                serializer.Serialize(mAlignToViewSize, "AlignToViewSize");

            if (mUseDifferentCells)
                serializer.Serialize(UseDifferentCells, "UseDifferentCells");
            if (CellWidthsArray.Count != 0)
                serializer.Serialize(mCellWidthsArray, "CellWidthsArray");
            //because i use a vdArray<vdArray<cell>> i must first serialize the count of 
            //the current array then the count of the arrays things like that.
            foreach (vdArray<vdCell> array in mCells)
            {
                // Each row is written as "_Count" followed by its cells as "_item". For example, 2
                // rows of 3 give _Count, _item×3, _Count, _item×3, and DeSerialize depends on
                // exactly this order.
                serializer.Serialize(array.Count, "_Count");
                foreach (vdCell cells in array)
                {
                    serializer.Serialize(cells, "_item");
                }
            }
        }

        /// <summary>
        /// Returns true for every field name it recognizes, after letting the base class try first;
        /// any other name returns false.
        /// </summary>
        public override bool DeSerialize(VectorDraw.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            if (fieldname == "ExtrusionVector")
                mExtrusionVector = (Vector)value;
            else if (fieldname == "InsertionPoint")
                mInsertionPoint = (gPoint)value;
            else if (fieldname == "Rotation")
                mRotation = (double)value;
            else if (fieldname == "Columns")
                mColumns = (int)value;
            else if (fieldname == "Rows")
                mRows = (int)value;
            else if (fieldname == "TxtStyle")
                mTxtStyle = (vdTextstyle)value;
            else if (fieldname == "CellHeight")
                mCellHeight = (double)value;
            else if (fieldname == "CellWidth")
                mCellWidth = (double)value;
            else if (fieldname == "TextHeight")
                mTextHeight = (double)value;
            else if (fieldname == "BackGroundColor")
                mBackGroundColor = (System.Drawing.Color)value;
            else if (fieldname == "TextColor")
                mTextColor = (System.Drawing.Color)value;
            else if (fieldname == "AlignToView")
                mAlignToView = (bool)value;
            else if (fieldname == "AlignToViewSize")
                mAlignToViewSize = (int)value;

            else if (fieldname == "UseDifferentCells")
                mUseDifferentCells = (bool)value;
            else if (fieldname == "CellWidthsArray")
                mCellWidthsArray = (DoubleArray)value;

            else if (fieldname == "_Count")
            {
                // A "_Count" entry starts a new, empty row with the given capacity.
                mCells.AddItem(new vdArray<vdCell>((int)value));
            }
            else if (fieldname == "_item" && value != null)
            {
                // Each "_item" is appended to the row created by the latest "_Count", so a row
                // entry has to come before its cells.
                vdCell cell = (vdCell)value;

                if (cell != null)
                {
                    // Each read cell is reattached to this table before it is stored.
                    cell.TableOwner = this;
                    mCells[mCells.Count - 1].AddItem(cell);
                }
            }
            else
                return false;
            return true;
        }
        #endregion

        #region "Private"
        /// <summary>
        /// Recomputes stored sizes of merged cells. WidthFix true handles cells merged across
        /// columns (isMerged &gt;= 1); false handles cells merged down rows (isMerged &lt; 0).
        /// Cells that are not merged keep their values.
        /// </summary>
        private void FixCellWidthHeightValues(bool WidthFix)
        {
            if (mCells == null)
                return;

            if (WidthFix)
            {
                //if we are using the cellwidthsarray to draw the table 
                if (mUseDifferentCells)
                {
                    foreach (vdArray<vdCell> array in mCells)
                    {
                        foreach (vdCell cell in array)
                        {
                            double cellwidth = 0;
                            // With widths {4,6,8}, a column-0 cell with isMerged 2 sums entries 0
                            // to 2 and gets 18.
                            if (cell.isMerged >= 1)
                            {
                                for (int i = 0; i < cell.isMerged + 1; i++)
                                {
                                    cellwidth += mCellWidthsArray[cell.CellID.Column + i];
                                }
                                cell.CellWidth = cellwidth;
                            }
                        }
                    }
                }
                else
                {
                    foreach (vdArray<vdCell> array in mCells)
                    {
                        foreach (vdCell cell in array)
                        {
                            if (cell.isMerged >= 1)
                            {
                                mCurrentColumn = cell.CellID.Column;
                                // With CellWidth 5 and isMerged 1 the cell becomes 10 wide.
                                cell.CellWidth = (cell.isMerged + 1) * CellWidth;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (vdArray<vdCell> array in mCells)
                {
                    foreach (vdCell cell in array)
                    {
                        if (cell.isMerged < 0)
                        {
                            mCurrentColumn = cell.CellID.Column;
                            // isMerged counts down for row merges, so -2 with CellHeight 3 gives
                            // (2+1)*3 = 9.
                            cell.CellHeight = (Math.Abs(cell.isMerged) + 1) * CellHeight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the x offset of mCurrentColumn's left edge in table space. In per-column mode it
        /// sums the widths before that column, so {4,6,8} at column 2 gives 10; otherwise it
        /// multiplies the column by CellWidth, so column 2 with width 5 also gives 10.
        /// </summary>
        internal double GetCellInsertionPoint()
        {
            if (mUseDifferentCells)
            {
                double temp = 0;
                int i = 0;
                foreach (double width in mCellWidthsArray)
                {
                    if (i == this.mCurrentColumn)
                        break;
                    temp += width;
                    i++;
                }
                return temp;
            }
            else return (this.mCurrentColumn) * CellWidth;
        }

        /// <summary>
        /// Builds one cell that copies this table's settings through MatchProperties, stamps its
        /// row and column and owner, and appends it to CellRow. The caller is responsible for
        /// placing CellRow into mCells.
        /// </summary>
        private void AddCell(vdArray<vdCell> CellRow, string text, int row, int column)
        {
            vdCell cell = new vdCell(Document);
            cell.MatchProperties(this, Document);
            cell.CellID = new TableCellID(row, column);
            cell.TableOwner = this;
            // Text starting with "@" sets a fill instead of text; the cell is marked filled before
            // the rest is parsed.
            if (text.StartsWith("@"))
            {
                try
                {
                    cell.IsFilled = true;
                    // "@-1" clears the background and "@1" to "@255" use that palette entry. Other
                    // integers such as "@0" or "@300" keep the background copied from the table
                    // but still set the cell filled.
                    int index = int.Parse(text.Substring(1, text.Length - 1));
                    if (index == -1)
                    {
                        cell.BackGroundColor = System.Drawing.Color.Empty;
                    }
                    else if (index > 0 && index < 256)
                    {
                        cell.BackGroundColor = Document.Palette[index].AsSystemColor();
                    }
                }
                catch
                {
                    // When the rest is not an integer, it is read as a color name, so "@Blue"
                    // gives a blue fill.
                    string colname = text.Substring(1, text.Length - 1);
                    Color col = Color.FromName(colname);
                    cell.IsFilled = true;
                    cell.BackGroundColor = col;

                }
            }
            else
                cell.TextString = text;

            CellRow.AddItem(cell);
        }
        #endregion

        #region "internal, public ,protected"
        /// <summary>
        /// Merges cell2 into cell1 along a row. It refuses null cells, cells in different rows,
        /// cells owned by another table, a cell1 already merged down rows, and an already hidden
        /// cell2.
        /// </summary>
        private bool MergeRowCells(vdCell cell1, vdCell cell2)
        {
            if (cell1 == null || cell2 == null)
                return false;
            if (cell1.CellID.Row != cell2.CellID.Row)
                return false;
            if (!cell1.TableOwner.Equals(this))
                return false;
            if (!cell2.TableOwner.Equals(this))
                return false;
            if (cell1.isMerged < 0)
                return false;
            if (cell2.isCellVisible == false)
                return false;

            cell1.isMerged += 1;
            cell2.isCellVisible = false;
            // mCurrentColumn is set to cell2's column, so in per-column mode CellWidth returns
            // that column's width before it is added.
            mCurrentColumn = cell2.CellID.Column;
            double width = CellWidth;
            cell1.CellWidth += width;
            return true;
        }

        /// <summary>
        /// Merges cell2 into cell1 down a column. It refuses a cell1 already merged across columns,
        /// so a cell is merged in only one direction at a time.
        /// </summary>
        private bool MergeColumnCells(vdCell cell1, vdCell cell2)
        {

            if (cell1 == null || cell2 == null)
                return false;
            if (cell1.CellID.Column != cell2.CellID.Column)
                return false;
            if (!cell1.TableOwner.Equals(this))
                return false;
            if (!cell2.TableOwner.Equals(this))
                return false;
            if (cell1.isMerged > 0)
                return false;
            if (cell2.isCellVisible == false)
                return false;

            // Each vertical merge lowers isMerged by one and adds cell2's current height to cell1.
            cell1.isMerged -= 1;
            cell2.isCellVisible = false;
            cell1.CellHeight += cell2.CellHeight;
            return true;
        }
        /// <summary>
        /// Adds one row to the table
        /// </summary>
        /// <param name="items">array of strings or colors
        /// if the string is in the form @1, @2 it means that they are Colors,
        /// other wise it is string
        /// </param>
        public bool AddRow(StringArray items)
        {
            // The first row sets the column count; later rows must match it or nothing is added.
            if (mCells == null)
                return false;
            int count = items.Count;
            if (mColumns != 0)
            {
                if (mColumns != count)
                    return false;
            }
            // The new row's index is the old row count, so cells get IDs (mRows-1, i).
            mRows++;
            mColumns = count;
            vdArray<vdCell> array = new vdArray<vdCell>(count);
            for (int i = 0; i < count; i++)
            {
                AddCell(array, items[i], mRows - 1, i);
            }
            mCells.AddItem(array);
            return true;
        }

        /// <summary>
        /// Adds one column to the table.
        /// </summary>
        /// <param name="items">array of strings or colors
        /// if the string is in the form @1, @2, it means that they are Colors
        /// other wise it is string
        /// </param>
        public bool AddColumn(StringArray items)
        {
            // On an empty table each item becomes its own one-cell row. Otherwise the item count
            // must equal Rows and one cell is appended to each existing row; any other count
            // returns false and changes nothing.
            if (mCells == null)
                return false;
            int count = items.Count;
            if (mRows == 0)
            {
                mRows = count;
                mColumns++;
                for (int i = 0; i < count; i++)
                {
                    vdArray<vdCell> array = new vdArray<vdCell>();
                    AddCell(array, items[i], i, mColumns - 1);
                    mCells.AddItem(array);
                }
                return true;
            }
            else
            {
                if (mRows == count)
                {
                    mRows = count;
                    mColumns++;
                    for (int i = 0; i < count; i++)
                    {
                        vdArray<vdCell> array = mCells[i];
                        AddCell(array, items[i], i, mColumns - 1);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the cell of the table
        /// </summary>
        /// <param name="row"> the row of the cell</param>
        /// <param name="column">the column of the cell</param>
        public vdCell GetCell(int row, int column)
        {
            // Returns null when the row or column is past the end; only the upper end is checked.
            if (row > mCells.Count - 1)
                return null;
            vdArray<vdCell> arr = mCells[row];
            if (column > arr.Count - 1)
                return null;
            return arr[column];
        }
        /// <summary>
        /// Merges cells.
        /// </summary>
        /// <param name="cell"> The cell from which the merge will start.</param>
        /// <param name="HowMany"> How many cells to merge.</param>
        /// <param name="RowMerge">If set to <c>true</c> [row merge].</param>
        public bool Merge(vdCell cell, int HowMany, bool RowMerge)
        {

            // Merges the HowMany cells to the right of cell (RowMerge true) or below it (false).
            // The span must fit, so with 4 columns, column 1 and HowMany 2, columns 2 and 3 are
            // merged, while HowMany 3 returns false. Single-cell merges that succeed stay in place
            // even if a later one fails, and the result is then false.
            if (cell == null)
                return false;
            if (cell.TableOwner == null || cell.TableOwner.Document == null)
                return false;
            int row = cell.CellID.Row;
            int column = cell.CellID.Column;

            if (RowMerge)
            {
                if (this.Columns <= column + HowMany)
                    return false;
                // The undo group is opened only after the range check, and it wraps every single
                // merge so they undo as one step.
                cell.TableOwner.Document.UndoHistory.StoreUndoGroup(true, "Merge");
                vdArray<vdCell> Array = mCells[row];
                bool RetMerge = true;
                for (int i = 1; i <= HowMany; i++)
                {
                    vdCell cell2 = Array[column + i];
                    bool stat = MergeRowCells(cell, cell2);
                    if (stat == false)
                        RetMerge = false;
                }
                cell.TableOwner.Document.UndoHistory.StoreUndoGroup(false);
                return RetMerge;
            }
            if (this.Rows <= row + HowMany)
                return false;
            cell.TableOwner.Document.UndoHistory.StoreUndoGroup(true, "Merge");
            bool res = true;
            for (int i = 1; i <= HowMany; i++)
            {
                vdCell cell2 = GetCell(row + i, column);
                bool stat = MergeColumnCells(cell, cell2);
                if (stat == false)
                    res = false;
            }
            cell.TableOwner.Document.UndoHistory.StoreUndoGroup(false);
            return res;
        }

        /// <summary>
        /// UnMerges the specified cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        public bool UnMerge(vdCell cell)
        {
            // Reverses a merge. Hidden neighbours become visible again, isMerged returns to 0, and
            // the merged width or height is set to 0. Each direction runs in its own undo group.
            if (cell == null)
                return false;
            if (cell.TableOwner == null || cell.TableOwner.Document == null)
                return false;
            if (!cell.TableOwner.Equals(this))
                return false;
            if (cell.misMerged == 0)
                return false;
            if (cell.misMerged > 0)
            {
                int w = cell.isMerged;

                vdArray<vdCell> array = mCells[cell.CellID.Row];
                // The hidden cells to the right must all exist in the row; otherwise nothing
                // changes.
                if (array.Count <= cell.CellID.Column + w)
                    return false;
                cell.TableOwner.Document.UndoHistory.StoreUndoGroup(true, "unMerge");
                cell.isMerged = 0;
                cell.CellWidth = 0;
                for (int i = cell.CellID.Column + 1; i <= cell.CellID.Column + w; i++)
                {
                    vdCell cel = array[i];
                    cel.isCellVisible = true;
                }
                cell.TableOwner.Document.UndoHistory.StoreUndoGroup(false);
                return true;
            }
            else
            {
                int h = Math.Abs(cell.isMerged);
                // The hidden cells below must all exist; otherwise nothing changes.
                if (mCells.Count <= cell.CellID.Row + h)
                    return false;
                cell.TableOwner.Document.UndoHistory.StoreUndoGroup(true, "unMerge");
                cell.isMerged = 0;
                cell.CellHeight = 0;
                for (int i = cell.CellID.Row + 1; i <= cell.CellID.Row + h; i++)
                {
                    vdCell cel = mCells[i][cell.CellID.Column];
                    cel.isCellVisible = true;
                }
                cell.TableOwner.Document.UndoHistory.StoreUndoGroup(false);
                return true;
            }
        }

        /// <summary>
        /// UnMerges all.
        /// </summary>
        public bool UnMergeAll()
        {
            // Undoes every merge inside one outer undo group; each UnMerge call opens its own
            // group within it. After the null checks it returns true even if some UnMerge calls
            // refuse.
            if (mCells == null)
                return false;
            if (this.Document == null)
                return false;
            this.Document.UndoHistory.StoreUndoGroup(true, "unMerge");
            foreach (vdArray<vdCell> array in mCells)
            {
                foreach (vdCell cell in array)
                {
                    if (cell.isMerged != 0)
                        UnMerge(cell);
                }
            }
            this.Document.UndoHistory.StoreUndoGroup(false);

            return true;
        }
        #endregion
    }
}
