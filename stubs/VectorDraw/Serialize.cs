// Stand-in for part of the outside CAD engine (VectorDraw), which can't be had here: only what this program's
// code calls, written from its callers. Resources are read from the calling assembly's embedded resources.
using System;
using System.Drawing;
using System.IO;

namespace VectorDraw.Serialize
{
    public static class vdResourceManager
    {
        /// <summary>Bytes of the embedded resource "path.name" of type's assembly; empty when it is missing.</summary>
        public static byte[] GetResourceBytes(Type type, string name, string path)
        {
            using (Stream s = type.Assembly.GetManifestResourceStream(path + "." + name))
            {
                if (s == null) return new byte[0];
                var ms = new MemoryStream();
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>The embedded image "path.name" (or "path.culture.name"); a blank 16x16 bitmap when it is missing.</summary>
        public static Bitmap GetResourceBitmap(Type type, string name, string path, string culture, bool makeTransparent)
        {
            byte[] data = string.IsNullOrEmpty(culture) ? new byte[0] : GetResourceBytes(type, culture + "." + name, path);
            if (data.Length == 0) data = GetResourceBytes(type, name, path);
            if (data.Length == 0) return new Bitmap(16, 16);
            var bmp = new Bitmap(new MemoryStream(data));
            if (makeTransparent) bmp.MakeTransparent();
            return bmp;
        }
    }
}
