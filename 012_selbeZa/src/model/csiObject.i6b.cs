// A data row for an object: a fresh one, or the one it is bound to; the model coordinates; the unit a property declares.
using System.Reflection;
using edsLibrary.Attributes;

namespace selbeZa
{
    public partial class csiObject
    {
        /// <summary>bNew gives the object a new detached row even when it already has one (a clone then no longer shares its original's row).</summary>
        public void createDataRow(bool bNew)
        {
            if (bNew) row = null;
            createDataRow();
        }

        public point3D[] loadCoords() { return loadCoords(csiDrawMode.WorldCAD); }

        /// <summary>The unit the property's SdM attribute gives for the system (0 SI, 1 imperial, 2 the SI variant).</summary>
        public uSdM getSdM(string varname, int sistema)
        {
            PropertyInfo p = GetType().GetProperty(varname);
            SdMAttribute a = p == null ? null : p.GetCustomAttribute<SdMAttribute>();
            return a == null ? default(uSdM) : a.getSdM(sistema);
        }
    }
}
