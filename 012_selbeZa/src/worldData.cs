// The placement of a raster image in the world (the data of its world file): origin, size in pixels and
// the size of a pixel in world units.
namespace selbeZa.GIS
{
    public class worldData
    {
        public double OrgX, OrgY;
        public double dx = 1, dy = 1;
        public int width, height;
    }
}
