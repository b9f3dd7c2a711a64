// Value lists stored as text in a model variable: curve points (x;y;x;y...), pattern multipliers ([m;m;...]) and timed values.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace selbeZa
{
    public class CurveTabCollection : List<CurveTabCollection.Point>
    {
        public class Point { public double value1, value2; }

        /// <summary>
        /// Brackets and spaces are trimmed off the ends and empty entries are dropped, so doubled
        /// separators are skipped; the values are then paired in order: "[1;2;3;4]" gives (1,2) and
        /// (3,4), and an odd last value is ignored.
        /// </summary>
        public CurveTabCollection(string text, char separator)
        {
            string[] v = text.Trim('[', ']', ' ').Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i + 1 < v.Length; i += 2)
                Add(new Point { value1 = ExtConvert.ToDouble(v[i]), value2 = ExtConvert.ToDouble(v[i + 1]) });
        }

        /// <summary>
        /// Writes the pairs back with the separator and '.' decimals but without brackets, so
        /// "[1;2;3;4]" comes back as "1;2;3;4".
        /// </summary>
        public string ToString(char separator)
        {
            List<string> s = new List<string>();
            foreach (Point p in this)
            {
                s.Add(p.value1.ToString(CultureInfo.InvariantCulture));
                s.Add(p.value2.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(separator.ToString(), s);
        }
    }

    public class PatternCollection : List<PatternCollection.Multiplier>
    {
        public class Multiplier { public double value; }

        /// <summary>
        /// Each non-empty entry becomes one multiplier, in order, after the same end trimming as
        /// the curve text.
        /// </summary>
        public PatternCollection(string text, char separator)
        {
            foreach (string v in text.Trim('[', ']', ' ').Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries))
                Add(new Multiplier { value = ExtConvert.ToDouble(v) });
        }
    }

    public class TimeValue
    {
        public DateTime data;
        public double value;
    }
}
