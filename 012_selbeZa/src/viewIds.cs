// The view an object is asked to draw for: the document (CAD) view, whose getTypeView is 1, and the draw modes of a
// tree of check points (the model's plan, its children's local drawing, the schematic list).
namespace selbeZa
{
    public enum eViewingType { eViewDocument = 1 }

    public static class csiDrawTreeMode
    {
        public const int drawCAD = csiDrawMode.WorldCAD;
        public const int drawTree = csiDrawMode.LOCAL;
        public const int drawList = csiDrawMode.LogSchema;
    }
}
