/*
 * Exposes a static flag whose getter always returns true and whose setter ignores the value.
 */
using System.Resources;
using VectorDraw.Geometry;
using VectorDraw.Generics;
#region vdxFcnv namespace

namespace vdxFcnv
{
    public static class Dump
    {
        public static bool StartUp
        {
            get { return true; }
            set { }
        }
    }

}
#endregion
