// Multiline representation: the ends and the vertex count of the stored polyline.
namespace selbeZa
{
    public static partial class csiRappresentazioneMultiLinea
    {
        /// <summary>The first vertex; null without points.</summary>
        public static point3D getFirstVertex(csiObject obj) { return getVertex(obj, 1); }

        /// <summary>The last vertex; null without points.</summary>
        public static point3D getLastVertex(csiObject obj) { return getVertex(obj, getNumVertex(obj)); }

        public static int getNumVertex(csiObject obj)
        {
            point3D[] p = obj.loadCoords(0);
            return p == null ? 0 : p.Length;
        }
    }
}
