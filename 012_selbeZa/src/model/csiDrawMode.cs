// How and where an object is drawn: the target view and the drawing/view modes.
namespace selbeZa
{
    public partial class csiDrawMode
    {
    }
}
