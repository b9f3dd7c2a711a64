// A block with its own tooltip, for the shapes of the structural joints.
namespace selbeZa
{
    public static class csiShape2DExt
    {
        public static csiShape2D addAuxiliaryBlock(this csiShape2D shape, double x, double y, string name, double sx, double sy, double angle, string layer, string tooltip)
        {
            csiShape2D b = shape.addAuxiliaryBlock(x, y, name, sx, sy, angle, layer);
            b.setTooltip(tooltip);
            return b;
        }
    }
}
