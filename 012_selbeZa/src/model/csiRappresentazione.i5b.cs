// Whether a plane point falls inside an area outline (issue 5, round 2).
namespace selbeZa
{
    public static partial class csiRappresentazioneArea
    {
        /// <summary>Ray-casting test of p against the closed outline c (x,y only).</summary>
        public static bool containsPoint(point3D[] c, point2D p)
        {
            if (c == null || c.Length < 3) return false;
            bool inside = false;
            for (int i = 0, j = c.Length - 1; i < c.Length; j = i++)
            {
                if ((c[i].y > p.y) != (c[j].y > p.y) &&
                    p.x < (c[j].x - c[i].x) * (p.y - c[i].y) / (c[j].y - c[i].y) + c[i].x)
                    inside = !inside;
            }
            return inside;
        }
    }
}
