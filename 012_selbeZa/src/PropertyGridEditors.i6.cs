// Editors of the pressure-network properties: a pattern of multipliers "[m1;m2;...]" and a list of points, both edited as text.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace selbeZa
{
    public class edsPatternEditor : edsTextEditor { }

    /// <summary>Edits a point3D[] as text, one point "x;y;z" a line.</summary>
    public class edsCoordsEditor : edsTextEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            point3D[] pts = value as point3D[] ?? new point3D[0];
            string text = string.Join(Environment.NewLine, pts.Select(p => string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", p.x, p.y, p.z)));
            string res = base.EditValue(context, provider, text) as string;
            if (res == null || res == text) return value;
            return res.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Split(';').Select(ExtConvert.ToDouble).ToArray())
                .Select(v => new point3D(v[0], v[1], v.Length > 2 ? v[2] : 0)).ToArray();
        }
    }
}
