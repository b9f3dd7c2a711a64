// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here. This file holds the first
// type of each namespace that the program's files import; their members come as the files that call them are built.
namespace VectorDraw.Professional.vdObjects
{
    /// <summary>A drawing: its layers, blocks, styles and entities, in memory.</summary>
    public class vdDocument { }
}

namespace VectorDraw.Professional.ActionUtilities
{
    /// <summary>The user-input helper of a document (points, distances, selections).</summary>
    public class vdActionUtility { }
}

namespace VectorDraw.Geometry
{
    /// <summary>A point in space.</summary>
    public class gPoint
    {
        public double x, y, z;
        public gPoint() { }
        public gPoint(double x, double y, double z = 0) { this.x = x; this.y = y; this.z = z; }
    }
}

namespace VectorDraw.Generics
{
    /// <summary>A growable list of items.</summary>
    public class vdArray<T> : System.Collections.Generic.List<T> { }
}
