// Property-grid editor for a geographic position: the point is picked on the map program (maps.getPoint).
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class edsLatLonEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (!maps.getPoint()) return value;
            return new LatLon(maps.pointLatLon[0], maps.pointLatLon[1]);
        }
    }
}
