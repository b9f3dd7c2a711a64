// The context a CAD view's drawing belongs to: its draw mode (the key of getSharedCad/setSharedCad).
namespace selbeZa
{
    public partial class csiDrawMode
    {
        public string getViewContext() { return drawmode.ToString(); }
    }
}
