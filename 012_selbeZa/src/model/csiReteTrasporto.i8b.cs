// The label of the view mode a network is drawn in.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiReteTrasporto
    {
        // viewmode is 1-based; 0 or out of range gives the first mode, no modes give "".
        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            List<string> modes = getViewMode(mode.drawmode);
            if (modes == null || modes.Count == 0) return "";
            return mode.viewmode > 0 && mode.viewmode <= modes.Count ? modes[mode.viewmode - 1] : modes[0];
        }
    }
}
