// The territory's raster and elevation (DEM) backgrounds drawn under its CAD view: image files and their placement.
using selbeZa.GIS;

namespace selbeZa
{
    public partial class csiTerritorio
    {
        public static string raster = "", dem = "";
        public static worldData rasterWorld, demWorld;
    }
}
