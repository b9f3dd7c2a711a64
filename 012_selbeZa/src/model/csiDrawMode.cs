// How and where an object is drawn: the target view and the drawing/view modes.

namespace selbeZa
{
    public partial class csiDrawMode
    {
        /// <summary>
        /// Draw mode codes kept in drawmode. csiElement reads Lng2/Lat2 instead of X2/Y2 only when
        /// the mode equals LatLng, and it reads stored geometry with WorldCAD.
        /// </summary>
        public const int WorldCAD = 0;
        public const int View3D = 1;
        public const int LOCAL = 2;
        public const int SECTION = 3;
        public const int LogSchema = 4;
        /// <summary>
        /// LatLng is 10 while DRAW_HINT is 5, so the codes are not a dense 0..n range; compare
        /// against the names, not against an assumed order.
        /// </summary>
        public const int LatLng = 10;
        public const int DRAW_HINT = 5;

        /// <summary>
        /// Aliases for three of the codes: model is 0, graphic is 2 and gis is 10. A value set
        /// through emode.gis is therefore equal to LatLng.
        /// </summary>
        public static class emode
        {
            public const int model = WorldCAD;
            public const int graphic = LOCAL;
            public const int gis = LatLng;
        }

        /// <summary>
        /// Cast to int, d2 and d3 give 0 and 1, the same values as WorldCAD and View3D, so they can
        /// be stored straight into drawmode.
        /// </summary>
        public enum eDrawMode { d2 = WorldCAD, d3 = View3D }

        /// <summary>
        /// DRAW and DRAWDYN carry the values 0 and 5, the same as WorldCAD and DRAW_HINT.
        /// </summary>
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

        /// <summary>
        /// Leaves view null and drawmode at 0 (WorldCAD), while viewmodeName, tags and EsportaLayer
        /// keep their "" initializers.
        /// </summary>
        public csiDrawMode() { }

        // The context a CAD view's drawing belongs to: its draw mode (the key of getSharedCad/setSharedCad).
        public string getViewContext() { return drawmode.ToString(); }

        // The view side of csiDrawMode: the view drawn on, the view it belongs to, and the constructors that take them.
        public IEdsDrawView view;
        public IEdsView associateView;

        /// <summary>
        /// Every shorter constructor chains down to the nine-argument one, filling viewmode 0, name
        /// "", options null, quality 0 and bOnlyModified false.
        /// </summary>
        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer)
            : this(view, drawmode, bShowChildreen, bShowContainer, 0, "") { }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName)
            : this(view, drawmode, bShowChildreen, bShowContainer, viewmode, viewmodeName, null, 0, false) { }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode)
            : this(view, drawmode, bShowChildreen, bShowContainer, viewmode, viewmodeName, viewObjectOptions, qualitymode, false) { }

        /// <summary>
        /// tags, EsportaLayer, curLayOut, bReference, parent and associateView are not set here and
        /// keep their field defaults.
        /// </summary>
        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode, bool bOnlyModified)
        {
            this.view = view;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            // A null name is stored as "", so the constructors never leave viewmodeName null.
            this.viewmodeName = viewmodeName ?? "";
            this.viewObjectOptions = viewObjectOptions;
            this.qualitymode = qualitymode;
            this.bOnlyModified = bOnlyModified;
        }

        public IEdsCADView cadView()
        {
            // The "as" cast returns null when view is null or is not a CAD view, so callers must
            // check the result.
            return view as IEdsCADView;
        }

        public IEdsGISView gisView()
        {
            return view as IEdsGISView;
        }

        /// <summary>
        /// Returns "" when associateView is not an IEdsEditView or has no object; otherwise it
        /// returns the link of the object being edited.
        /// </summary>
        public string getLinkView()
        {
            IEdsEditView ev = associateView as IEdsEditView;
            if (ev == null || ev.getObj() == null) return "";
            return ev.getObj().getLink();
        }
    }
}
