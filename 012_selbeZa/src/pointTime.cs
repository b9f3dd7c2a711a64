// A value at a time, and a series of them as text "date|value;date|value..." (dates and numbers in the
// invariant format, as csiTimeSerie stores them).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace selbeZa
{
    public class pointTime
    {
        public DateTime time;
        public double value;

        public pointTime(DateTime time, double value)
        {
            this.time = time;
            this.value = value;
        }

        /// <summary>
        /// Each point becomes time|value in invariant format; the "s" pattern keeps whole seconds
        /// only, and "R" lets the value parse back exactly. A null array gives an empty string.
        /// </summary>
        public static string pack(pointTime[] points)
        {
            List<string> l = new List<string>();
            if (points != null)
                foreach (pointTime p in points)
                    l.Add(p.time.ToString("s", CultureInfo.InvariantCulture) + "|" + p.value.ToString("R", CultureInfo.InvariantCulture));
            return string.Join(";", l);
        }

        public static pointTime[] unpack(string s)
        {
            List<pointTime> l = new List<pointTime>();
            // Null or empty text gives an empty array and empty items between separators are
            // skipped; an item without '|' or with unreadable text throws instead of being
            // skipped.
            foreach (string item in (s ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = item.Split('|');
                l.Add(new pointTime(DateTime.Parse(v[0], CultureInfo.InvariantCulture), double.Parse(v[1], CultureInfo.InvariantCulture)));
            }
            return l.ToArray();
        }
    }
}
