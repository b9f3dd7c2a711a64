// The drawing side of csiObject: the ICsiObject members and what draws on or removes from a view.
namespace selbeZa
{
    public partial class csiObject : ICsiObject
    {
        /// <summary>The application the object's model is open in.</summary>
        public csiApp getApp() { return component == null ? null : component.app; }

        /// <summary>Redraws the object on every CAD view that shows its model.</summary>
        public void redraw()
        {
            if (component == null) return;
            foreach (IEdsView v in component.views.ToArray())
                redraw(v as IEdsCADView);
        }

        public void redraw(IEdsCADView view)
        {
            if (view != null) redraw(new csiDrawMode(view, view.getDrawMode(), true, true));
        }

        public void redraw(csiDrawMode mode)
        {
            if (mode == null || mode.view == null) return;
            removeFromDraw(mode.view);
            draw(mode);
            UpdateDraw = false;
        }

        public virtual void removeFromDraw(IEdsDrawView view) { if (view != null) view.removeLink(csiType(), ID); }
        public virtual csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) { return null; }
        public virtual csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif) { return null; }
        public virtual object getViewOptionObject(IEdsView view) { return null; }
    }
}
