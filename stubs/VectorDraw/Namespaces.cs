// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here: the generic list type.
namespace VectorDraw.Generics
{
    /// <summary>A growable list of items.</summary>
    public class vdArray<T> : System.Collections.Generic.List<T> { }
}
