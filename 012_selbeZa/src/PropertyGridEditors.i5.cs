// Property-grid editors of the drainage objects: the time series a rain takes (picked by the object) and the section shape list.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace selbeZa
{
    /// <summary>A "..." button that lets the object pick one of its time series (csiObject.find).</summary>
    public class edsTimeSeriesEditor : edsFindObjectEditor { }

    /// <summary>A drop-down list of the section shapes.</summary>
    public class edsSezIdrEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null) return value;
            ListBox l = new ListBox { BorderStyle = BorderStyle.None };
            l.Items.AddRange(SWMM._ListofShapesRD);
            l.SelectedItem = value;
            l.Click += (s, e) => svc.CloseDropDown();
            svc.DropDownControl(l);
            return l.SelectedItem ?? value;
        }
    }
}
