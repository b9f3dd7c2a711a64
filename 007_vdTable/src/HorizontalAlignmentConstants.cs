/*
 * Defines four horizontal alignment choices with explicit integer values 0 through 3.
 */
using VectorDraw.Serialize;
using VectorDraw.Generics;
using VectorDraw.Geometry;
namespace vdTable
{
    public enum HorizontalAlignmentConstants
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Table = 3
    }
}
