// String to number as the map replies are read ("1,5" or "1.5").
namespace selbeZa
{
    public static class ExtStringConvert
    {
        public static double ToDouble(this string s) { return ExtConvert.ToDouble(s); }
    }
}
