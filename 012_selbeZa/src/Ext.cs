// Small helpers on strings, numbers, paths and "h:mm[:ss]" times used across the models.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace selbeZa
{
    public static class ExtStrings
    {
        // Positions are 1-based; 0 means not found (or no list).
        public static int indexOf(string s, string[] list)
        {
            if (list != null)
                for (int i = 1; i <= list.Length; i++)
                    if (list[i - 1] == s)
                        return i;
            return 0;
        }

        public static int indexOfContain(string s, string[] list)
        {
            if (list != null)
                for (int i = 1; i <= list.Length; i++)
                    if (list[i - 1] != null && list[i - 1].Contains(s))
                        return i;
            return 0;
        }

        public static bool existsString(string s, string[] list)
        {
            return indexOf(s, list) > 0;
        }

        // list is semicolon-separated, e.g. "edi;edimur".
        public static bool existsString(string s, string list)
        {
            return list != null && existsString(s, list.Split(';'));
        }

        // Drops enclosing double quotes: "\"Rete 1\"" gives "Rete 1".
        public static string withoutApex(this string s)
        {
            return s.Trim('"');
        }

        public static string ToString(double value, int decimals)
        {
            return value.ToString("F" + decimals);
        }
    }

    public static class ExtConvert
    {
        // Accepts both "1,5" and "1.5"; text that is not a number throws FormatException.
        public static double ToDouble(string s)
        {
            return double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static string ToString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class ExtPath
    {
        // Inserts text before the extension: "c:\a\rete.fgn" + ".Dati" gives "c:\a\rete.Dati.fgn".
        public static string AppendTo(string path, string text)
        {
            return Path.ChangeExtension(path, null) + text + Path.GetExtension(path);
        }
    }

    public static class ExtMath
    {
        public static double hypot(double a, double b)
        {
            return Math.Sqrt(a * a + b * b);
        }
    }

    /// <summary>
    /// Times written as "h:mm" or "h:mm:ss", e.g. "3:30:15".
    /// </summary>
    public static class ExtDateTime
    {
        private static int part(string time, int index)
        {
            string[] parts = time.Split(':');
            return index < parts.Length ? int.Parse(parts[index].Trim()) : 0;
        }

        public static int getHours(string time)
        {
            return part(time, 0);
        }

        public static int getMinutes(string time)
        {
            return part(time, 1);
        }

        public static int getTotalSeconds(string time)
        {
            return part(time, 0) * 3600 + part(time, 1) * 60 + part(time, 2);
        }

        public static double getTotalHours(string time)
        {
            return getTotalSeconds(time) / 3600.0;
        }

        // Hours to "h:mm", rounded to the minute: 1.5 gives "1:30".
        public static string getHHMM(double hours)
        {
            int minutes = (int)Math.Round(hours * 60);
            return string.Format("{0}:{1:00}", minutes / 60, minutes % 60);
        }
    }

    /// <summary>
    /// A dictionary whose Add does not throw on a repeated key: the last value wins.
    /// </summary>
    public class ExtDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public new void Add(TKey key, TValue value)
        {
            this[key] = value;
        }
    }

    // Position of a value in an integer list.
    public static class ExtList
    {
        // Positions are 1-based; 0 means not found (or no list), as ExtStrings.indexOf.
        public static int indexOf(int value, int[] list)
        {
            if (list != null)
                for (int i = 1; i <= list.Length; i++)
                    if (list[i - 1] == value)
                        return i;
            return 0;
        }
    }

    // String to number as the map replies are read ("1,5" or "1.5").
    public static class ExtStringConvert
    {
        public static double ToDouble(this string s) { return ExtConvert.ToDouble(s); }
    }
}
