/*
 * Loads the embedded "acad.ctb" resource bytes from the vdxFcnv.Resources path when the class is
 * first used.
 */
using VectorDraw.Serialize;

namespace vdxFcnv.Resources
{
    internal static class ResourcesEx
    {
        const string ResorcePath = "vdxFcnv.Resources";

        public static byte[] acad_ctb = vdResourceManager.GetResourceBytes(typeof(ResourcesEx), "acad.ctb", ResorcePath);
    }
}
