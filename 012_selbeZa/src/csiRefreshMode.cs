// Which views a property change redraws: the 2D drawing, the 3D view, the extensions (menus, tabs).
namespace selbeZa
{
    public class csiRefreshMode
    {
        public bool bDraw2D, bDraw3D, bExtension;

        public csiRefreshMode(bool bDraw2D, bool bDraw3D, bool bExtension)
        {
            this.bDraw2D = bDraw2D;
            this.bDraw3D = bDraw3D;
            this.bExtension = bExtension;
        }
    }
}
