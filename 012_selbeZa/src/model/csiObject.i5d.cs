// The name other objects are associated to this one by, and a redraw in a given draw mode.
namespace selbeZa
{
    public partial class csiObject
    {
        /// <summary>The link name ("CollettoreScarico.C1") that associated objects hold in their "Associa a".</summary>
        public string getAssociationName() { return getLinkName(); }

        public void redraw(IEdsCADView view, int drawmode)
        {
            if (view != null) redraw(new csiDrawMode(view, drawmode, true, true));
        }
    }
}
