// The view side of csiDrawMode: the view drawn on, the view it belongs to, and the constructors that take them.
namespace selbeZa
{
    public partial class csiDrawMode
    {
        public IEdsDrawView view;
        public IEdsView associateView;

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer)
            : this(view, drawmode, bShowChildreen, bShowContainer, 0, "") { }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName)
            : this(view, drawmode, bShowChildreen, bShowContainer, viewmode, viewmodeName, null, 0, false) { }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode)
            : this(view, drawmode, bShowChildreen, bShowContainer, viewmode, viewmodeName, viewObjectOptions, qualitymode, false) { }

        public csiDrawMode(IEdsDrawView view, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode, bool bOnlyModified)
        {
            this.view = view;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName ?? "";
            this.viewObjectOptions = viewObjectOptions;
            this.qualitymode = qualitymode;
            this.bOnlyModified = bOnlyModified;
        }

        public IEdsCADView cadView()
        {
            return view as IEdsCADView;
        }

        public IEdsGISView gisView()
        {
            return view as IEdsGISView;
        }

        public string getLinkView()
        {
            IEdsEditView ev = associateView as IEdsEditView;
            if (ev == null || ev.getObj() == null) return "";
            return ev.getObj().getLink();
        }
    }
}
