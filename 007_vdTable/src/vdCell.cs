/*
 * Draws one table cell as a figure: a rectangle outline, an optional solid fill and one line of
 * text cut to fit the cell width. The owning table supplies the position: its insertion point for
 * the cell's column and its row height feed ECSMatrix. Several calls set the table's
 * mCurrentColumn to this cell's column before querying the table. Width, height, text height,
 * style, colors and alignment fall back to the table when left at zero, Empty, null or Table.
 * Outline, text box, character count and text matrix are cached until Update clears them.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using VectorDraw.Geometry;

using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;

using VectorDraw.Render;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;

namespace vdTable
{
    public class vdCell : vdFigure, IvdProxyFigure
    {
        /// <summary>
        /// Tolerance below which CellWidth, CellHeight and TextHeight count as unset, so their
        /// getters fall back to the owning table; a stored 5e-8 behaves like 0.
        /// </summary>
        private double mEquality = 1e-07;

        /// <summary>
        /// Cached outline built by Segments, kept until Update clears it.
        /// </summary>
        private gPoints mSegments;

        private TableCellID mCellID = new TableCellID(0, 0);

        /// <summary>
        /// Owning table. While it is null, Draw reports NotCompleated and Explode returns null.
        /// Getters that dereference it, such as BackGroundColor without a local color, cannot be
        /// read.
        /// </summary>
        private vdTable mTableOwner = null;

        private string mTextString = "";

        private bool mIsFilled = false;

        private System.Drawing.Color mBackGroundColor = System.Drawing.Color.Empty;

        private bool misCellVisible = true;

        private System.Drawing.Color mTextColor = System.Drawing.Color.Empty;

        private vdTextstyle mTxtStyle;

        private double mCellWidth = 0;

        private double mCellHeight = 0;

        private double mTextHeight = 0;

        private gPoint mMidPoint = null;

        /// <summary>
        /// DeSerialize writes this directly, bypassing the history that the isMerged setter
        /// records.
        /// </summary>
        internal int misMerged = 0;

        /// <summary>
        /// Table is the marker for inheriting the owner's alignment.
        /// </summary>
        private HorizontalAlignmentConstants mHorAlignment = HorizontalAlignmentConstants.Table;

        private VectorDraw.Geometry.Box mTextBox;

        private VectorDraw.Geometry.Matrix mTextECSMatrix;

        /// <summary>
        /// -1 means the visible character count has not been measured yet; Update resets it to -1.
        /// </summary>
        private int mNumberOfChars = -1;

        /// <summary>
        /// Text actually drawn or exploded: TextString cut to the measured character count. TextBox
        /// measures this string, not TextString.
        /// </summary>
        private string mDisplayString = "";

        public vdCell() : base() { }

        public vdCell(VectorDraw.Professional.vdObjects.vdDocument Doc)
            : base()
        {
            this.SetUnRegisterDocument(Doc);
            this.setDocumentDefaults();
        }

        #region Interface

        private VectorDraw.Geometry.Matrix TextECSMatrix
        {
            get
            {
                // Built once and cached. The plain matrix returned when there is no document or
                // usable style is cached too, so it stays in effect until Update clears it.
                if (mTextECSMatrix != null)
                    return mTextECSMatrix;
                mTextECSMatrix = new VectorDraw.Geometry.Matrix();
                if (this.TableOwner == null || this.TableOwner.Document == null)
                    return mTextECSMatrix;

                if (TxtStyle == null || TxtStyle.GrTextStyle.IsClear())
                {
                    return mTextECSMatrix;
                }
                // Combines three parts: a scale from style units to TextHeight, a shift of the
                // measured text box by the scaled deltas so its alignment anchor comes to the
                // origin, and a move of that anchor to its place in the cell.
                grTextStyle info = TxtStyle.GrTextStyle;
                //we have to rotate and scale the text here:
                double delta_x = 0;
                double delta_y = 0;

                double textWidth = this.TextBox.Width;

                delta_y = info.TopLeftOffsetY + info.Ascent / 2;

                // A margin of three pixels of the active render, so its size in drawing units
                // changes with the zoom; Explode uses the same margin.
                double offestFromTheEdge = this.TableOwner.Document.ActiveRender.PixelSize * 3;

                gPoint move = null;

                // Example for Center with a text box whose Left is 0 and Width 10, in a cell 20
                // wide and 6 high: delta_x is -5 and move is (10, -3), so the text's middle lands
                // on the cell's centre line. Left keeps the box's left edge offestFromTheEdge
                // inside the cell, and Right does the same for its right edge.
                switch (this.HorAlignment)
                {
                    case HorizontalAlignmentConstants.Left:

                        delta_x = -this.TextBox.Left;
                        move = new gPoint((offestFromTheEdge), -CellHeight / 2, 0);
                        break;

                    case HorizontalAlignmentConstants.Center:

                        delta_x = -this.TextBox.Left - textWidth / 2;
                        move = new gPoint(CellWidth / 2, -CellHeight / 2, 0);
                        break;

                    case HorizontalAlignmentConstants.Right:
                        delta_x = -this.TextBox.Left - textWidth;
                        move = new gPoint((CellWidth - offestFromTheEdge), -CellHeight / 2, 0);
                        break;

                    // Inherited Table alignment with no owner, and any other value, is laid out as
                    // Center.
                    default:
                        delta_x = -this.TextBox.Left - textWidth / 2;
                        move = new gPoint(CellWidth / 2, -CellHeight / 2, 0);
                        break;
                }

                // Glyphs are measured against Ascent, so TextHeight 2 with Ascent 1 gives scale 2,
                // and the deltas, which are in style units, are doubled to match.
                double scale = this.TextHeight / this.TxtStyle.GrTextStyle.Ascent;

                // A near-zero scale is replaced by DefaultScaleEquality so the matrix keeps a
                // nonzero scale.
                if (Globals.AreEqual(scale, 0, Globals.DefaultScaleEquality))
                    scale = Globals.DefaultScaleEquality;

                this.mTextECSMatrix.ScaleMatrix(scale, scale, 1);

                this.mTextECSMatrix.TranslateMatrix(delta_x * scale, delta_y * scale, 0);

                this.mTextECSMatrix.TranslateMatrix(move);

                return mTextECSMatrix;
            }
        }

        private VectorDraw.Geometry.Box TextBox
        {
            get
            {
                // Measures mDisplayString, so Draw sets that string before the first access. Once
                // cached, the box is not remeasured until Update. With no usable style an empty
                // box is returned and not cached.
                if (this.mTextBox != null)
                    return mTextBox;
                if (this.TxtStyle == null || this.TxtStyle.GrTextStyle.IsClear())
                {
                    return new Box();
                }

                mTextBox = this.TxtStyle.GrTextStyle.GetBaseTextBox(this.mDisplayString, new grTextStyleExtra());
                return mTextBox;
            }
        }

        private VectorDraw.Geometry.gPoint MidPoint
        {
            get
            {
                // Selects this cell's column on the table before asking for the insertion point;
                // this happens on every access, even when the point is already cached.
                this.mTableOwner.mCurrentColumn = this.CellID.Column;

                double x = this.mTableOwner.GetCellInsertionPoint();

                if (this.mMidPoint != null)
                    return mMidPoint;

                // Centre of the cell: x is the column's insertion x plus half the width; y is the
                // row offset (using the table's row height) minus half this cell's height.
                mMidPoint = new gPoint(x + CellWidth / 2, -CellID.Row * this.mTableOwner.CellHeight - CellHeight / 2, 0);

                return mMidPoint;
            }
        }

        public int isMerged
        {
            get { return misMerged; }
            internal set
            {
                // History is recorded before the field changes, as in the other setters.
                this.AddHistory("isMerged", value);
                misMerged = value;
            }
        }

        /// <summary>
        /// Gets the Width of this cell
        /// </summary>
        public double CellWidth
        {
            get
            {
                double tmp = this.mCellWidth;

                // An unset width (zero within mEquality) is taken from the table for this cell's
                // column, with the table's current column set first. Without a table the stored
                // zero is returned.
                if (Globals.AreEqual(tmp, 0, this.mEquality))
                {
                    if (this.mTableOwner != null)
                    {
                        this.mTableOwner.mCurrentColumn = CellID.Column;
                        tmp = this.mTableOwner.CellWidth;
                    }
                    else
                        tmp = this.mCellWidth;
                }
                else
                    tmp = this.mCellWidth;

                return tmp;
            }

            internal set
            {
                this.AddHistory("CellWidth", value);
                this.mCellWidth = value;
            }


        }

        /// <summary>
        /// Gets the Height of this cell
        /// </summary>
        public double CellHeight
        {
            get
            {

                double tmp = this.mCellHeight;

                // Same fallback as CellWidth, but the table's height is read without selecting a
                // column.
                if (Globals.AreEqual(tmp, 0, this.mEquality))
                {
                    if (this.mTableOwner != null)
                    {
                        tmp = this.mTableOwner.CellHeight;
                    }
                    else
                        tmp = this.mCellHeight;
                }
                else
                    tmp = this.mCellHeight;

                return tmp;
            }
            internal set
            {
                this.AddHistory("CellHeight", value);
                this.mCellHeight = value;
            }
        }

        /// <summary>
        /// Table that owns this cell
        /// </summary>
        public vdTable TableOwner
        {
            get { return this.mTableOwner; }
            internal set { this.mTableOwner = value; }
        }

        /// <summary>
        /// Gets the text  of this cell 
        /// </summary>
        public string TextString
        {
            get
            {
                return this.mTextString;
            }
            set
            {
                // An unchanged string records no history. A null value throws, because Equals is
                // called on it.
                if (value.Equals(this.mTextString))
                    return;
                this.AddHistory("TextString", value);
                this.mTextString = value;

            }
        }

        /// <summary>
        /// Background color of the cell
        /// </summary>
        public System.Drawing.Color BackGroundColor
        {
            get 
            {
                // Color.Empty means inherit: the table's color is returned, which needs a table
                // when the cell has no color of its own.
                if (this.mBackGroundColor != Color.Empty) return this.mBackGroundColor;
                return this.TableOwner.BackGroundColor;
            }
            set 
            {
                this.AddHistory("BackGroundColor", value);
                this.mBackGroundColor = value;
            }
        }

        public bool IsFilled
        {
            get { return mIsFilled; }
            set 
            {
                // Assigning the current value is ignored and adds no history entry.
                if (this.mIsFilled.Equals(value))
                    return;

                this.AddHistory("IsFilled",value);
                this.mIsFilled = value;
            
            }
        }

        /// <summary>
        /// Cellid of this cell
        /// </summary>
        public TableCellID CellID
        {
            get { return mCellID; }
            // Stores a copy, so later changes to the passed ID do not move the cell.
            internal set { this.mCellID = new TableCellID(value.Row, value.Column); }
        }

        /// <summary>
        /// IsCellVisible
        /// </summary>
        public bool isCellVisible
        {
            get { return this.misCellVisible; }
            set 
            {
                if (this.misCellVisible.Equals(value))
                    return;

                this.AddHistory("isCellVisible",value);
                this.misCellVisible = value; 
            }
        }

        /// <summary>
        /// Color of the text in this cell
        /// </summary>
        public System.Drawing.Color TextColor
        {
            get 
            {
                if (this.mTextColor != Color.Empty) return this.mTextColor;
                return this.TableOwner.TextColor;
            }
            set 
            {
                this.AddHistory("TextColor", value);
                this.mTextColor = value;
            }
        }

        /// <summary>
        /// TextStyle of this cell
        /// </summary>
        public vdTextstyle TxtStyle
        {
            get 
            {
                // A null local style means the table's style is used.
                if (this.mTxtStyle == null && this.mTableOwner != null)
                {
                    return this.mTableOwner.TxtStyle;
                }

                    return mTxtStyle; 
                
            }
            set
            {
                // Compared against the effective style. Assigning the table's own style while
                // inheriting therefore changes nothing, and the cell keeps following the table.
                if (object.ReferenceEquals(this.TxtStyle, value))
                    return;

                this.AddHistory("Style", value);
                this.mTxtStyle = value;
                
            }
        }

        /// <summary>
        /// TextHeight for this cel
        /// </summary>
        public double TextHeight
        {
            get 
            {
                double tmp = this.mTextHeight;
                // Zero means inherit from the table, which must then be set. In both cases the
                // result is clamped to CellHeight, so a table height of 3 in a cell 2 high gives
                // 2.
                if (Globals.AreEqual(tmp, 0, this.mEquality))
                {

                    tmp = this.TableOwner.TextHeight;
                    
                }

                if (tmp > this.CellHeight)
                    tmp = this.CellHeight;

                return tmp;
            }

            internal set
            {
                this.AddHistory("TextHeight", value);
                this.mTextHeight = value;
            }
        }

        /// <summary>
        /// HorizontalAlignment for this cell
        /// </summary>
        public HorizontalAlignmentConstants HorAlignment
        {
            get 
            {
                // Table means inherit. With no owner the Table value itself is returned, and the
                // layout switches treat it as Center.
                if (this.mHorAlignment == HorizontalAlignmentConstants.Table && this.TableOwner != null)
                    return this.TableOwner.HorAlignment;
                else
                    return this.mHorAlignment;
            }
            set 
            {
                if (mHorAlignment == value)
                    return;
                this.AddHistory("HorAlignment", value);
                this.mHorAlignment = value;            
            }
        }

        private gPoints Segments()
        {
            // Closed rectangle in cell-local coordinates, from the top-left origin to (CellWidth,
            // -CellHeight), with the first point repeated to close it; the cell grows downward.
            // Width and height are read only when the cache is built.
            if (this.mSegments != null)
            {
                return mSegments;
            }

            this.mSegments = new gPoints();

            this.mSegments.Add(new gPoint(0, 0, 0));

            this.mSegments.Add(new gPoint(this.CellWidth, 0, 0));
            this.mSegments.Add(new gPoint(this.CellWidth, -this.CellHeight, 0));
            this.mSegments.Add(new gPoint(0, -this.CellHeight, 0));

            this.mSegments.Add(new gPoint(0, 0, 0));

            return mSegments;
        }

        private int CalculateNumberofChars(string s)
        {
            // A cached count is returned whatever s is, so the result follows the string measured
            // first until Update resets it.
            if (this.mNumberOfChars != -1)
                return mNumberOfChars;

            // Without a table nothing is cached and 0 is returned.
            if (this.TableOwner == null)
                return 0;

            mNumberOfChars = 0;

            double width = this.CellWidth;

            vdText txt = new vdText(this.TableOwner.Document);

            txt.Style = this.TxtStyle;

            txt.Height = TextHeight;

            mNumberOfChars = s.Length;

            // Starts from the whole string and drops one trailing character at a time until the
            // scaled width, ignoring trailing spaces, is below CellWidth. Example: "ABCD" at 3
            // units per character in a cell 10 wide measures 12 with four characters and 9 with
            // three, giving 3.
            while (true)
            {
                txt.TextString = s.Substring(0, mNumberOfChars);

                VectorDraw.Geometry.Box bbox = txt.Style.GrTextStyle.GetBaseTextBox(txt.TextString.TrimEnd(new char[] {' ' }), txt.CreateExtra());

                // The measured width is in style units; it is scaled by Height over Ascent, as in
                // TextECSMatrix.
                double tW = bbox.Width * (txt.Height / txt.Style.GrTextStyle.Ascent);

                if (tW < width)
                    break;

                mNumberOfChars--;
            }

            return mNumberOfChars;

        }
        #region vdFigure Overrides

        public override vdRender.DrawStatus Draw(VectorDraw.Render.vdRender render)
        {
            // Without a table nothing is drawn and the draw is reported incomplete; a hidden cell
            // counts as completed.
            if (this.mTableOwner == null)
                return vdRender.DrawStatus.NotCompleated;

            if (misCellVisible == false)
                return VectorDraw.Render.vdRender.DrawStatus.Compleated;

            // Selects this cell's column on the table before ECSMatrix or CellWidth may query it.
            this.mTableOwner.mCurrentColumn = this.mCellID.Column;

             mSegments = Segments();
                            
            // Outline, fill and text are all drawn in cell-local coordinates under this matrix.
            render.PushMatrix(this.ECSMatrix);

            // The fill is drawn before the outline, so the outline stays visible on top of it.
            if (this.mIsFilled == true)
            {
                render.PushPenstyle(BackGroundColor, false);

                render.DrawSolidPolygon(this, mSegments, vdRender.PolygonType.Simple);

                render.PopPenstyle();
            }

            render.DrawPLine(this, mSegments);

            if (this.mTextString != "")
            {
                // The display string is rebuilt from TextString on each draw, but the character
                // count is cached, so new text is cut by the old count until Update runs.
                this.mDisplayString = this.TextString;

                this.mNumberOfChars = this.CalculateNumberofChars(this.mDisplayString);

                if (this.mDisplayString.Length > this.mNumberOfChars)
                    mDisplayString = this.mDisplayString.Substring(0,this.mNumberOfChars);

                render.PushPenstyle(TextColor,false);

                // Pushed inside the cell matrix, so the text transform is relative to the cell's
                // top-left corner. The pops below undo both in reverse order.
                render.PushMatrix(TextECSMatrix);

                render.DrawString(this, this.TxtStyle.GrTextStyle, new grTextStyleExtra(), mDisplayString, this.TextBox);

                render.PopMatrix();

                render.PopPenstyle();
            }

            render.PopMatrix();

            return vdRender.DrawStatus.Compleated;
        }

        public override VectorDraw.Geometry.Matrix ECSMatrix
        {
            get
            {
                // Without a table this returns null, since mEcsMatrix is still null, and nothing
                // is cached.
                if (mEcsMatrix != null || this.mTableOwner == null)
                    return this.mEcsMatrix;

                mEcsMatrix = new VectorDraw.Geometry.Matrix();

                this.mTableOwner.mCurrentColumn = mCellID.Column;

                // Moves the cell to its column's insertion x and down by Row times the table's row
                // height; row 2 with a table CellHeight of 5 gives y = -10. This cell's own height
                // plays no part in the offset.
                this.mEcsMatrix.TranslateMatrix(this.mTableOwner.GetCellInsertionPoint(), -mCellID.Row * this.mTableOwner.CellHeight, 0);

                return mEcsMatrix;
            }
        }

        public override void Update()
        {
            base.Update();

            // Clears the cell's lazily built values so the next Draw or Explode recomputes them;
            // call it after changing size, text, style or alignment.
            mSegments = null;

            mNumberOfChars = -1;

            mMidPoint = null;

            mTextECSMatrix = null;

            mTextBox = null;
        }

        public override VectorDraw.Geometry.Box BoundingBox
        {
            get
            {
                if (mBoundBox.IsEmpty)
                {
                    mBoundBox = new VectorDraw.Geometry.Box();

                    VectorDraw.Geometry.gPoints p2 = this.Segments();

                    if (p2.Count == 0)
                    {
                        mBoundBox.Empty();
                        return mBoundBox;
                    }

                    // Segments are cell-local, so the box is carried through the cell matrix and
                    // then the table's matrix to reach drawing coordinates. Without a table it
                    // stays cell-local.
                    mBoundBox.AddPoints(p2);

                    if (this.TableOwner != null)
                    {
                        mBoundBox.TransformBy(this.ECSMatrix);

                        mBoundBox.TransformBy(this.TableOwner.ECSMatrix);

                        mBoundBox.AlignToView = this.TableOwner.AlignToView || this.TableOwner.AlignToViewSize > 0;
                    }
                }
                return mBoundBox;
            }
        }
        #endregion

        #region IvdProxyFigure Interface

        public override vdEntities Explode()
        {
            // Returns null without a table or for a hidden cell, so callers get no entities for
            // those.
            if (this.TableOwner == null)
                return null;

            if (this.isCellVisible == false)
                return null;

            vdEntities ents = new vdEntities();

            ents.SetUnRegisterDocument(this.TableOwner.Document);

            VectorDraw.Professional.vdFigures.vdPolyline pline = new vdPolyline();

            // The polyline takes its general properties from the table, not from the cell.
            if (this.TableOwner != null)
                pline.MatchProperties(this.TableOwner, this.Document);
            else
                pline.MatchProperties(this, this.Document);

            pline.VertexList.AddRange(this.Segments());

            // A filled cell becomes a solid hatch on the polyline, using the cell's own color or
            // else the table's.
            if (this.mIsFilled == true)
            {
                pline.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid);
                if (this.mBackGroundColor != System.Drawing.Color.Empty)
                    pline.HatchProperties.FillColor.SystemColor = this.BackGroundColor;
                else
                    pline.HatchProperties.FillColor.SystemColor = this.TableOwner.BackGroundColor;
            }

            // Same cell-then-table transform as BoundingBox, so the exploded entities sit where
            // the cell was drawn.
            pline.Transformby(this.ECSMatrix);

            pline.Transformby(this.mTableOwner.ECSMatrix);

            ents.AddItem(pline);

            if (this.TextString != "")
            {
                vdText text = new vdText(this.TableOwner.Document);
                text.setDocumentDefaults();

                // Same truncation as in Draw, sharing the cached character count.
                this.mDisplayString = this.TextString;

                this.mNumberOfChars = this.CalculateNumberofChars(this.mDisplayString);

                if (this.mDisplayString.Length > this.mNumberOfChars)
                    this.mDisplayString = this.mDisplayString.Substring(0,this.mNumberOfChars);

                text.TextString = this.mDisplayString;

                text.Style = this.TxtStyle;

                text.Height = this.TextHeight;

                if (this.mTextColor != System.Drawing.Color.Empty)
                    text.PenColor.SystemColor = this.TextColor;
                else
                    text.PenColor.SystemColor = this.TableOwner.TextColor;

                double offestFromTheEdge = this.TableOwner.Document.ActiveRender.PixelSize * 3;
                 
                // Places the text with vdText justification at the anchor TextECSMatrix uses:
                // vertically centred at half the cell height, and horizontally left, centre or
                // right, with the three-pixel margin at the edges.
                switch(this.HorAlignment)
                {
                    case HorizontalAlignmentConstants.Left:

                        text.InsertionPoint = new gPoint(offestFromTheEdge, -CellHeight / 2, 0);
                        text.VerJustify = VdConstVerJust.VdTextJustifyMid;
                        text.HorJustify = VdConstHorJust.VdTextHorLeft;
                        break;

                    case HorizontalAlignmentConstants.Center:

                        text.InsertionPoint = new gPoint(CellWidth / 2,-CellHeight/2, 0);
                        text.VerJustify = VdConstVerJust.VdTextJustifyMid;
                        text.HorJustify = VdConstHorJust.VdTextHorCenter;
                        break;

                    case HorizontalAlignmentConstants.Right:
                        
                        text.InsertionPoint = new gPoint((CellWidth - offestFromTheEdge),-CellHeight/2, 0);
                        text.VerJustify = VdConstVerJust.VdTextJustifyMid;
                        text.HorJustify = VdConstHorJust.VdTextHorRight;
                        break;

                    default :

                        text.InsertionPoint = new gPoint(CellWidth / 2,-CellHeight/2, 0);
                        text.VerJustify = VdConstVerJust.VdTextJustifyMid;
                        text.HorJustify = VdConstHorJust.VdTextHorCenter;
                        break;
                }

                text.Transformby(this.ECSMatrix);

                text.Transformby(this.mTableOwner.ECSMatrix);

                ents.AddItem(text);
            }
            return ents;
        }

        public override void GetTableDependecies(VectorDraw.Professional.vdPrimaries.vdTableDependeciesArgs args)
        {
            base.GetTableDependecies(args);

            // Stops if the base already found the searched object or if the cell is deleted.
            if (args.IsObjectFound) return;

            if (this.Deleted)
                return;

            // Reports the effective style, which may be the table's, and then searches that style
            // for its own dependencies.
            args.AddItem(this.TxtStyle);

            if (this.TxtStyle != null)
                this.TxtStyle.GetTableDependecies(args);

        }
        #endregion

        public override void MatchProperties(vdPrimary _from, VectorDraw.Professional.vdObjects.vdDocument thisdocument)
        {
            base.MatchProperties(_from, thisdocument);

            vdCell fromCell = _from as vdCell;

            if (fromCell == null)
                return;

            // Across documents, the source style is copied into this document's style table.
            // Within one document the style object is shared, and a null source style leaves this
            // cell's style as it is.
            if (this.Document != null && !object.ReferenceEquals(this.Document, fromCell.Document))
                    this.TxtStyle = this.Document.TextStyles.InsertCopyOf(fromCell.TxtStyle);
            else
            {
                if (fromCell.TxtStyle != null)
                    this.TxtStyle = fromCell.TxtStyle;
            }

            this.TextString = fromCell.TextString;

            // Sizes are copied from the raw fields, so an inherited zero stays inherited.
            // Alignment and colors are read through getters, so inherited values become fixed
            // local ones on this cell.
            this.CellWidth = fromCell.mCellWidth;

            this.CellHeight = fromCell.mCellHeight;

            this.TextHeight = fromCell.mTextHeight;

            this.HorAlignment = fromCell.HorAlignment;

            this.BackGroundColor = fromCell.BackGroundColor;

            this.IsFilled = fromCell.IsFilled;

            this.TextColor = fromCell.TextColor;

            this.isCellVisible = fromCell.isCellVisible;

            this.isMerged = fromCell.isMerged;

            this.CellID = new TableCellID(fromCell.CellID.Row, fromCell.CellID.Column);
            
        }

        public override string ToString()
        {
            return "Row[" + this.CellID.Row.ToString() + "] , Column[" + this.CellID.Column.ToString() + "] : " + this.TextString;
        }

        #region IVDSerialise Members

        public override void Serialize(VectorDraw.Serialize.Serializer serializer)
        {
            base.Serialize(serializer);

            // The cell ID is always written. Every other value is written only when set locally,
            // so omitted fields keep their defaults on load and go on inheriting from the table.
            serializer.Serialize(this.CellID, "CellID");

            if (this.mTxtStyle != null)
                serializer.Serialize(this.TxtStyle, "TxtStyle"); 

            if (this.mBackGroundColor != Color.Empty)
                serializer.Serialize(this.mBackGroundColor, "BackGroundColor");

            if (this.isMerged != 0)
                serializer.Serialize(this.isMerged, "isMerged");

            if (this.mCellWidth != 0)
                serializer.Serialize(this.CellWidth, "CellWidth");

            if (this.mCellHeight != 0)
                serializer.Serialize(this.CellHeight, "CellHeight");

            if (this.TextString != "")
                serializer.Serialize(this.mTextString, "TextString");

            if (this.mTextColor != Color.Empty)
                serializer.Serialize(this.mTextColor, "TextColor");

            if (this.isCellVisible == false)
                serializer.Serialize(this.isCellVisible, "isCellVisible");

            if (this.mIsFilled)
                serializer.Serialize(this.IsFilled, "IsFilled");

            // This reads the raw field, so an inherited text height is left out and keeps
            // following the table after loading.
            if (this.mTextHeight != 0)
                serializer.Serialize(this.mTextHeight, "TextHeight");

            if (this.mHorAlignment != HorizontalAlignmentConstants.Table)
                serializer.Serialize(this.mHorAlignment, "HorAlignment");

        }

        public override bool DeSerialize(VectorDraw.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            // Fields are assigned directly, bypassing the setters, so loading records no history.
            // An unknown name returns false so the caller can handle it.
            if (base.DeSerialize(deserializer, fieldname, value)) 
                return true;

            // Keeps the loaded ID object as it is, instead of copying it as the CellID setter
            // does.
            if (fieldname == "CellID")
                this.mCellID = (TableCellID)value; 

            else if (fieldname == "isMerged")
                this.misMerged = (int)value;

            else if (fieldname == "TxtStyle")
                this.mTxtStyle = (VectorDraw.Professional.vdPrimaries.vdTextstyle)value;

            else if (fieldname == "CellWidth")
                this.mCellWidth = (double)value;

            else if (fieldname == "CellHeight")
                this.mCellHeight = (double)value;

            else if (fieldname == "TextString")
                this.mTextString = (string)value;

            else if (fieldname == "BackGroundColor")
                this.mBackGroundColor = (System.Drawing.Color)value;

            else if (fieldname == "TextColor")
                this.mTextColor = (System.Drawing.Color)value;

            else if (fieldname == "isCellVisible")
                this.misCellVisible = (bool)value;

            else if (fieldname == "IsFilled")
                this.mIsFilled = (bool)value;

            else if (fieldname == "TextHeight")
                this.mTextHeight = (double)value;

            else if (fieldname == "HorAlignment")
                this.mHorAlignment = (HorizontalAlignmentConstants)value;

            else
                return false;
            
            return true;
        }

        #endregion
    }
}
#endregion
