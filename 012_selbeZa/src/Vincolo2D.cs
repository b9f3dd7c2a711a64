// The restraint of a plane-frame joint (translation X, translation Y, rotation) and its editor.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace selbeZa
{
    /// <summary>
    /// Stored as "XYR" with 1 for a blocked movement ("110" = hinge); Struct2D names it v+R+Y+X ("v011").
    /// </summary>
    public class Vincolo2D
    {
        /// <summary>
        /// true means the movement is blocked; ToString writes these in X, Y, rotation order.
        /// </summary>
        public bool bloccaX, bloccaY, bloccaRotazione;

        public Vincolo2D(string s)
        {
            s = s ?? "";
            // A missing character or anything but '1' leaves the movement free, so "1" blocks only
            // X and null blocks nothing.
            bloccaX = s.Length > 0 && s[0] == '1';
            bloccaY = s.Length > 1 && s[1] == '1';
            bloccaRotazione = s.Length > 2 && s[2] == '1';
        }

        static char c(bool b) { return b ? '1' : '0'; }

        public override string ToString() { return new string(new char[] { c(bloccaX), c(bloccaY), c(bloccaRotazione) }); }

        /// <summary>
        /// The flags are reversed here: stored "110" (X and Y blocked) gives "v011".
        /// </summary>
        public string ToStringStruct2D() { return new string(new char[] { 'v', c(bloccaRotazione), c(bloccaY), c(bloccaX) }); }
    }

    /// <summary>Three check boxes for the blocked movements of a joint.</summary>
    public class edsVincolo2DEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            Vincolo2D v = value as Vincolo2D;
            // Without the editor service, or for a value that is not a Vincolo2D, the value comes
            // back unchanged.
            if (svc == null || v == null) return value;
            using (CheckedListBox box = new CheckedListBox { CheckOnClick = true })
            {
                box.Items.Add("Blocca X", v.bloccaX);
                box.Items.Add("Blocca Y", v.bloccaY);
                box.Items.Add("Blocca rotazione", v.bloccaRotazione);
                // This call returns only when the drop-down closes, so the checks read below are
                // the user's final choice.
                svc.DropDownControl(box);
                // A new object is returned and the edited value is left as it was; "" starts it
                // with all movements free.
                Vincolo2D r = new Vincolo2D("");
                r.bloccaX = box.GetItemChecked(0);
                r.bloccaY = box.GetItemChecked(1);
                r.bloccaRotazione = box.GetItemChecked(2);
                return r;
            }
        }
    }
}
