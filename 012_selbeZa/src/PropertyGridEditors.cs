// Type converters and editors for the property grid of the model objects.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Shows a number with the decimals of its Decimal attribute and the SI unit of its SdM
    /// attribute ("12,50 m"); reads it back with or without the unit.
    /// </summary>
    public class edsLibraryDoubleConverter : DoubleConverter
    {
        static string unita(ITypeDescriptorContext context)
        {
            SdMAttribute sdm = context?.PropertyDescriptor?.Attributes[typeof(SdMAttribute)] as SdMAttribute;
            return sdm == null ? "" : SdM.getString(sdm.getSdM(0));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && (value is double || value is int))
            {
                double d = Convert.ToDouble(value);
                DecimalAttribute dec = context?.PropertyDescriptor?.Attributes[typeof(DecimalAttribute)] as DecimalAttribute;
                string s = dec == null ? d.ToString(culture) : d.ToString("F" + dec.Decimali, culture);
                string u = unita(context);
                return u == "" ? s : s + " " + u;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s)
            {
                s = s.Trim();
                string u = unita(context);
                if (u != "" && s.EndsWith(u)) s = s.Substring(0, s.Length - u.Length).Trim();
                double d = double.Parse(s, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture);
                Type t = context?.PropertyDescriptor?.PropertyType;
                return t == null || t == typeof(double) ? d : Convert.ChangeType(d, t, culture);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>Text of a grid cell rounded to n decimals; text that is not a number is returned as it is.</summary>
        public static string ConvertTo(string name, string val, int n)
        {
            return double.TryParse(val, out double d) ? d.ToString("F" + n) : val;
        }
    }

    /// <summary>Shows true/false as Si/No.</summary>
    public class edsBooleanConverter : BooleanConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool b) return b ? "Si" : "No";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s)
            {
                if (s.Trim().Equals("Si", StringComparison.OrdinalIgnoreCase)) return true;
                if (s.Trim().Equals("No", StringComparison.OrdinalIgnoreCase)) return false;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>Text of a grid cell ("True"/"False") as Si/No; any other text is returned as it is.</summary>
        public static string ConvertTo(string name, string val)
        {
            return bool.TryParse(val, out bool b) ? (b ? "Si" : "No") : val;
        }
    }

    /// <summary>
    /// Shows the first line of a text of several lines followed by "..."; the grid cell is read-only
    /// and the text is changed with edsTextEditor.
    /// </summary>
    public class edsMultilineStringConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is string s)
            {
                string[] righe = s.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                return righe.Length > 1 ? righe[0] + " ..." : s;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>Edits a text of several lines in a dialog.</summary>
    public class edsTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null) return value;
            using (Form f = new Form())
            {
                f.Text = context?.PropertyDescriptor?.DisplayName;
                f.Size = new Size(500, 350);
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowInTaskbar = false;
                TextBox testo = new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = value as string };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                Button annulla = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                Panel pulsanti = new Panel { Dock = DockStyle.Bottom, Height = 28 };
                pulsanti.Controls.AddRange(new Control[] { ok, annulla });
                f.Controls.Add(testo);
                f.Controls.Add(pulsanti);
                f.CancelButton = annulla;
                if (svc.ShowDialog(f) == DialogResult.OK) return testo.Text;
            }
            return value;
        }
    }

    /// <summary>
    /// Picks a colour with the colour dialog. The property's colour type is read from its text
    /// "R G B" and built again with its (byte R, byte G, byte B) constructor.
    /// </summary>
    public class edsColorEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Type t = value?.GetType() ?? context?.PropertyDescriptor?.PropertyType;
            if (t == null) return value;
            using (ColorDialog dlg = new ColorDialog { FullOpen = true })
            {
                string[] rgb = (value?.ToString() ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (rgb.Length == 3 && byte.TryParse(rgb[0], out byte r) && byte.TryParse(rgb[1], out byte g) && byte.TryParse(rgb[2], out byte b))
                    dlg.Color = Color.FromArgb(r, g, b);
                if (dlg.ShowDialog() == DialogResult.OK)
                    return Activator.CreateInstance(t, dlg.Color.R, dlg.Color.G, dlg.Color.B);
            }
            return value;
        }
    }

    /// <summary>Picks a date from a calendar dropped down under the grid cell; the time of day is kept.</summary>
    public class csiDateTimeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null) return value;
            DateTime data = value is DateTime d ? d : DateTime.Today;
            using (MonthCalendar cal = new MonthCalendar { MaxSelectionCount = 1 })
            {
                if (data >= cal.MinDate && data <= cal.MaxDate) cal.SetDate(data);
                bool scelta = false;
                cal.DateSelected += (s, e) => { scelta = true; svc.CloseDropDown(); };
                svc.DropDownControl(cal);
                if (scelta) return cal.SelectionStart.Date + data.TimeOfDay;
            }
            return value;
        }
    }

    /// <summary>Picks a file name (path of a resource or of a file to write); the file need not exist.</summary>
    public class edsReferenceFileNameEditor : FileNameEditor
    {
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.CheckFileExists = false;
        }
    }

    /// <summary>A "..." button that lets the object find the value (a picker or a search of its own: csiObject.find).</summary>
    public class edsFindObjectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = context?.Instance as csiObject;
            if (obj == null) return value;
            return obj.find(context, context.PropertyDescriptor.Name, Convert.ToString(value));
        }
    }

    /// <summary>A "..." button that lets the object compute the value (csiObject.calc).</summary>
    public class edsCalcObjectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = context?.Instance as csiObject;
            if (obj == null) return value;
            double d = obj.calc(context, context.PropertyDescriptor.Name, Convert.ToDouble(value));
            return value is int ? (object)(int)d : d;
        }
    }

    // Property-grid editors of the drainage objects: the time series a rain takes (picked by the object) and the section shape list.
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

    // Editors of the pressure-network properties: a pattern of multipliers "[m1;m2;...]" and a list of points, both edited as text.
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

    // Property-grid editor for a geographic position: the program's position dialog (csiActionCommand.getInputLatLon, as
    // the building wizard asks for its site), starting from the present position.
    public class edsLatLonEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = context == null ? null : context.Instance as csiObject;
            LatLon p = value as LatLon ?? new LatLon(0, 0);
            point2D r = csiActionCommand.getInputLatLon(obj == null ? null : obj.component, this, p.lat, p.lon);
            return r == null ? value : new LatLon(r.x, r.y);
        }
    }
}
