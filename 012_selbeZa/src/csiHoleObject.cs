// An opening (width w, height h, at x,y) cut in a container object such as a floor outline.
namespace selbeZa
{
    public class csiHoleObject
    {
        public csiObject container;
        public double w, x, y, h;

        public csiHoleObject(csiObject container, double w, double x, double y, double h)
        {
            this.container = container;
            this.w = w;
            this.x = x;
            this.y = y;
            this.h = h;
        }
    }
}
