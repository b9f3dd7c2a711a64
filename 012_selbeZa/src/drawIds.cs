// Codes of the drainage network's drawing: object types, views, layer styles, draw modes and CAD editing.
namespace selbeZa
{
    public static class drawObject
    {
        public enum ID
        {
            nodoSWMM = objectType.tRDNodo,
            tubo = objectType.tRDTratto,
            areaSWMM = objectType.tRDBacino
        }
    }

    public static class drawView
    {
        public enum ID
        {
            nAll = csiDrawMode.WorldCAD,
            longitudinal = csiDrawMode.LOCAL,
            item = csiDrawMode.SECTION,
            gis = csiDrawMode.LatLng
        }
    }

    public static class drawLayer
    {
        public enum ID { normal = 0 }
    }

    public enum DrawModeType
    {
        modFlat = csiDrawMode.WorldCAD,
        mod3DView = csiDrawMode.View3D,
        modProfile = csiDrawMode.LOCAL,
        modRelationView = csiDrawMode.LogSchema,
        /// <summary>A profile's path drawn in plan through its vertices.</summary>
        modVertex = 6
    }

    public enum csiCad2DMode { cbsDrawMode = 1 }

    public enum csiCad2DAct { dntModify = 1 }
}
