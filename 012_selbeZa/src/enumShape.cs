// Draw modes of the pressure network's views (plan, 3D, profile, section, schema).
namespace selbeZa
{
    public enum enumShape
    {
        SH_DEFAULT = csiDrawMode.WorldCAD,
        SH_SOLID = csiDrawMode.View3D,
        SH_PROFILE = csiDrawMode.LOCAL,
        SH_SECTION = csiDrawMode.SECTION,
        SH_SCHEMA = csiDrawMode.LogSchema,
        SH_FLOW = SH_SCHEMA
    }
}
