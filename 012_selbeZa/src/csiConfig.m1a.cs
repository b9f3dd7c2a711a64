// csiConfig: the keys of the settings, for the configuration dialog.
using System.Linq;

namespace selbeZa
{
    public static partial class csiConfig
    {
        public static string[] getKeys()
        {
            if (values == null)
                load();
            return values.Keys.OrderBy(k => k).ToArray();
        }
    }
}
