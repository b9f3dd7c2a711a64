// The CAD view's calls on the component: the object types its data explorer lists, and refreshing the other views.
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The object types the sub-components list in the data explorer.</summary>
        public int[] getDataTypesExplore()
        {
            return subComponents.SelectMany(s => s.getDataTypesExplore()).Distinct().ToArray();
        }

        /// <summary>Refreshes the views other than the CAD views (the object trees and lists).</summary>
        public void updateDrawObjects()
        {
            foreach (IEdsView v in views.ToArray())
                if (v.getTypeView() != 1) v.RefreshView();
        }
    }
}
