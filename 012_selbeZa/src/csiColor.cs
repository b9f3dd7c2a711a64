// Drawing colour: RGB with alpha, or the CAD's by-layer, by-block and foreground colours.
using System;

namespace selbeZa
{
    /// <summary>
    /// Holds a drawing colour either as RGB bytes with an alpha (255 by default) or as one of three
    /// CAD flags. The string constructor reads back what ToString writes: "ByLayer", "ByBlock",
    /// "Foreground" or "R G B". Each static property returns a new instance on every read, so
    /// changing one never alters another.
    /// </summary>
    public class csiColor
    {
        public byte Red;
        public byte Green;
        public byte Blue;
        public byte Alpha = 255;
        public bool ByLayer;
        public bool ByBlock;
        public bool Foreground;

        public csiColor() { }

        public csiColor(byte r, byte g, byte b) { Red = r; Green = g; Blue = b; }

        /// <summary>
        /// Dal testo di ToString: "ByLayer", "ByBlock", "Foreground" o "R G B"; altrimenti nero
        /// </summary>
        public csiColor(string s)
        {
            // Null becomes empty. Empty or unmatched text leaves all flags false and RGB at 0 0 0,
            // which is black.
            s = (s ?? "").Trim();
            ByLayer = s == "ByLayer";
            ByBlock = s == "ByBlock";
            Foreground = s == "Foreground";
            // Empty entries are dropped, so "255  128 0" with a double space still gives three
            // parts. A part above 255 or one that is not a number fails TryParse and leaves the
            // colour black.
            string[] v = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (v.Length == 3 && byte.TryParse(v[0], out byte r) && byte.TryParse(v[1], out byte g) && byte.TryParse(v[2], out byte b))
            {
                Red = r; Green = g; Blue = b;
            }
        }

        public bool isByLayer() { return ByLayer; }

        public override string ToString()
        {
            if (ByLayer) return "ByLayer";
            if (ByBlock) return "ByBlock";
            if (Foreground) return "Foreground";
            // Alpha is not written, so a colour read back from this text always has alpha 255.
            return Red + " " + Green + " " + Blue;
        }

        public static csiColor foreground { get { return new csiColor { Foreground = true }; } }
        public static csiColor byLayer { get { return new csiColor { ByLayer = true }; } }
        public static csiColor byBlock { get { return new csiColor { ByBlock = true }; } }
        public static csiColor black { get { return new csiColor(0, 0, 0); } }
        public static csiColor white { get { return new csiColor(255, 255, 255); } }
        public static csiColor red { get { return new csiColor(255, 0, 0); } }
        public static csiColor green { get { return new csiColor(0, 255, 0); } }
        public static csiColor blue { get { return new csiColor(0, 0, 255); } }
        public static csiColor yellow { get { return new csiColor(255, 255, 0); } }
        public static csiColor acqua { get { return new csiColor(0, 255, 255); } }
        public static csiColor fucsia { get { return new csiColor(255, 0, 255); } }
        public static csiColor grey { get { return new csiColor(192, 192, 192); } }
        public static csiColor orange { get { return new csiColor(255, 128, 0); } }
    }
}
