// How and where an object is drawn: the target view and the drawing/view modes.
namespace selbeZa
{
    public partial class csiDrawMode
    {
        public const int WorldCAD = 0;
        public const int View3D = 1;
        public const int LOCAL = 2;
        public const int SECTION = 3;
        public const int LogSchema = 4;
        public const int LatLng = 10;
        public const int DRAW_HINT = 5;

        public static class emode
        {
            public const int model = WorldCAD;
            public const int graphic = LOCAL;
            public const int gis = LatLng;
        }

        public enum eDrawMode { d2 = WorldCAD, d3 = View3D }

        public enum csiDrawModeTipo { DRAW = WorldCAD, DRAWDYN = DRAW_HINT }

        public int drawmode;
        public bool bShowChildreen;
        public bool bShowContainer;
        public int viewmode;
        public string viewmodeName = "";
        public object viewObjectOptions;
        public int qualitymode;
        public bool bOnlyModified;
        public string tags = "";
        public string EsportaLayer = "";
        public int curLayOut;
        public bool bReference;
        public csiObject parent;

        public csiDrawMode() { }
    }
}
