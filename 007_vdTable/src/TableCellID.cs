/*
 * Holds a cell's row and column as two integers and converts them to and from the comma-separated
 * text "row,column" that the serializer stores; for row 2 and column 5 ToString gives "2,5".
 */
using System;

using VectorDraw.Serialize;

namespace vdTable
{
    public class TableCellID : VectorDraw.Serialize.IFromString
    {

        private int mRow;

        private int mColumn;

        public TableCellID()
        {

        }

        public TableCellID(int row, int column)
        {
            this.Row = row;
            this.Column = column;
        }

        public int Row
        {
            get { return mRow; }
            internal set { mRow = value; }
        }


        public int Column
        {
            get { return mColumn; }

            internal set { mColumn = value; }
        }

        #region Serializable Implementation

        public void FromString(string str)
        {
            if (str == null)
                return;
            // A null string leaves the ID unchanged. "3" sets only Row and keeps the current
            // Column. A part that is not a number makes int.Parse throw.
            string[] val = str.Split(new char[] { ',' });
            if (val.Length > 0)
                this.Row = int.Parse(val[0]);
            if (val.Length > 1)
                this.Column = int.Parse(val[1]);
        }

        public string ToString(VectorDraw.Serialize.Serializer serializer)
        {
            return mRow.ToString() + "," + mColumn.ToString();
        }

        #endregion
    }
}
