// Area outlines: a default rectangle and choosing the first vertex (issue 7).
namespace selbeZa
{
    public static partial class csiRappresentazioneArea
    {
        /// <summary>
        /// Gives the object a b x h rectangular outline from the origin.
        /// </summary>
        public static void createRectangle(csiObject obj, double b, double h)
        {
            obj.saveCoords(0, new point3D[] { new point3D(0, 0, 0), new point3D(b, 0, 0), new point3D(b, h, 0), new point3D(0, h, 0) });
        }

        /// <summary>
        /// Rotates the outline so that vertex index (0-based) becomes the first.
        /// </summary>
        public static void setFirstPointVertex(csiObject obj, csiDrawMode mode, int index)
        {
            point3D[] c = obj.loadCoords(mode.drawmode);
            if (c == null || index <= 0 || index >= c.Length) return;
            point3D[] r = new point3D[c.Length];
            for (int i = 0; i < c.Length; i++) r[i] = c[(i + index) % c.Length];
            obj.saveCoords(mode.drawmode, r);
        }
    }
}
