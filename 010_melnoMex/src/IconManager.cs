using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

namespace melnoMex
{
    /// <summary>
    /// Stateless; every successful call returns a new Bitmap, which the caller owns and should
    /// dispose.
    /// </summary>
    public static class IconManager
    {
        /// <summary>
        /// Get icon based on image ID
        /// Loads from embedded resources
        /// </summary>
        public static Bitmap GetIcon(int imageId, bool large = false)
        {
            string fileExtension = ".png";
            string prefix = large ? "l" : "";
            
            // Try to load from embedded resources first
            string resourceName = string.Format("{0}{1}{2}", imageId, prefix, fileExtension);
            // For example, imageId 42 with large true gives
            // "melnoMex.Resources.Icons._32x32.42l.png", and with large false gives
            // "melnoMex.Resources.Icons._16x16.42.png".
            string fullResourcePath = "melnoMex.Resources.Icons._" + (large ? "32x32" : "16x16") + "." + resourceName;
            
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                using (var stream = assembly.GetManifestResourceStream(fullResourcePath))
                {
                    // GetManifestResourceStream returns null for an unknown name, so a missing
                    // icon reaches the default lookup here without an exception.
                    if (stream != null)
                    {
                        return new Bitmap(stream);
                    }
                }
            }
            catch (Exception)
            {
                // Resource not found, try fallback
            }
            
            // Fallback: default icon
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // This default is the small icon whatever large requests.
                using (var stream = assembly.GetManifestResourceStream("melnoMex.Resources.Icons._16x16.default.png"))
                {
                    if (stream != null)
                        return new Bitmap(stream);
                }
            }
            catch { }
            
            // Return null if no icon found - caller should handle null
            return null;
        }

        /// <summary>
        /// Get icon by name
        /// </summary>
        public static Bitmap GetIcon(string name, bool large = false)
        {
            string size = large ? "32x32" : "16x16";
            // For example, "save" with large false gives
            // "melnoMex.Resources.Icons._16x16.save.png".
            string fullResourcePath = "melnoMex.Resources.Icons._" + size + "." + name + ".png";
            
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                using (var stream = assembly.GetManifestResourceStream(fullResourcePath))
                {
                    if (stream != null)
                    {
                        return new Bitmap(stream);
                    }
                }
            }
            catch (Exception)
            {
                // Resource not found
            }
            
            // Try default icon
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Unlike the ID overload, this default follows the requested size.
                using (var stream = assembly.GetManifestResourceStream("melnoMex.Resources.Icons._" + 
                    (large ? "32x32" : "16x16") + ".default.png"))
                {
                    if (stream != null)
                        return new Bitmap(stream);
                }
            }
            catch { }
            
            // Null when neither the named nor the default icon loads, so callers must check.
            return null;
        }
    }
}
