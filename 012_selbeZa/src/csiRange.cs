// An interval written as in [Range] attributes: "[min;max]".
using System.Globalization;

namespace selbeZa
{
    public static class csiRange
    {
        public static double getMin(string range) { return bound(range, 0); }
        public static double getMax(string range) { return bound(range, 1); }

        /// <summary>The i-th bound of "[a;b]"; 0 when the text is not an interval.</summary>
        static double bound(string range, int i)
        {
            string[] v = (range ?? "").Trim().TrimStart('[').TrimEnd(']').Split(';');
            double d;
            if (v.Length != 2 || !double.TryParse(v[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return 0;
            return d;
        }
    }
}
