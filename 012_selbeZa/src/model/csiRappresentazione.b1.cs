namespace selbeZa
{
    public static partial class csiRappresentazioneMultiLinea
    {
        /// <summary>The points of an outline written as text "x;y;z;x;y;z..." (invariant culture); null when there are none.</summary>
        public static point3D[] loadCoords(csiComponent component, string coords)
        {
            string[] v = (coords ?? "").Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (v.Length < 3) return null;
            point3D[] p = new point3D[v.Length / 3];
            for (int i = 0; i < p.Length; i++)
                p[i] = new point3D(ExtConvert.ToDouble(v[3 * i]), ExtConvert.ToDouble(v[3 * i + 1]), ExtConvert.ToDouble(v[3 * i + 2]));
            return p;
        }
    }
}
