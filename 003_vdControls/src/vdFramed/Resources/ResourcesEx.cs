using System;
using System.Drawing;
using VectorDraw.Serialize;

namespace vdFramed.Resources
{
	/// <remarks>
	/// Summary description:this class retrieves the embeded resources 
	/// that are defined in the resource directory. 
	/// In a way this class is a manager between 
	/// the resources and resource manager.
	/// </remarks>
	internal static class ResourcesEx
        {
            /// <summary>
            /// Resource namespace passed along with each image file name below.
            /// </summary>
            const string ResorcePath  = "vdFramed.Resources";
           
        /// <summary>
        /// These bitmaps are loaded once, in this order, on first use of the class, and are shared
        /// by every caller, so disposing one affects all users. If any load throws, every access to
        /// the class throws TypeInitializationException.
        /// </summary>
        internal static Bitmap Grid = vdResourceManager.GetResourceBitmap(typeof(ResourcesEx), "Grid.Image.png", ResorcePath, String.Empty, false);
        internal static Bitmap Ortho = vdResourceManager.GetResourceBitmap(typeof(ResourcesEx), "Ortho.Image.png", ResorcePath, String.Empty, false);
        internal static Bitmap Osnap = vdResourceManager.GetResourceBitmap(typeof(ResourcesEx), "Osnap.Image.png", ResorcePath, String.Empty, false);
        internal static Bitmap Paper = vdResourceManager.GetResourceBitmap(typeof(ResourcesEx), "Paper.Image.png", ResorcePath, String.Empty, false);
        internal static Bitmap Snap = vdResourceManager.GetResourceBitmap(typeof(ResourcesEx), "Snap.Image.png", ResorcePath, String.Empty, false);
        }
}
