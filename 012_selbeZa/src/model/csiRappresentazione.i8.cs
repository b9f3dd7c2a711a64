// Multiline representation: length and vertex of the stored polyline (plan coordinates).
namespace selbeZa
{
    public static partial class csiRappresentazioneMultiLinea
    {
        public static double getLunghezza(csiObject obj)
        {
            return obj.getProg(int.MaxValue, false);
        }

        /// <summary>1-based vertex; null outside the polyline.</summary>
        public static point3D getVertex(csiObject obj, int index)
        {
            point3D[] p = obj.loadCoords(0);
            if (p == null || index < 1 || index > p.Length) return null;
            return p[index - 1];
        }
    }
}
