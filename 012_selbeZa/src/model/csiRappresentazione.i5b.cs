// Area outlines: whether a point falls inside; polylines: progressive of a vertex, length and midpoint direction (issue 5, round 2).
namespace selbeZa
{
    public static partial class csiRappresentazioneArea
    {
        public static bool containsPoint(point3D[] c, point2D p)
        {
            return geometry.isPointInArea(c, p.x, p.y);
        }
    }

    public static partial class csiRappresentazioneMultiLinea
    {
        /// <summary>Progressive of the 1-based vertex v along the object's polyline.</summary>
        public static double getProg(csiObject obj, int v, bool b3D)
        {
            return obj.getProg(v, b3D);
        }

    }
}
