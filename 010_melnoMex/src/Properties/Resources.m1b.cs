// The project's images (Properties.Resources) that the list and tree views use. The project ships no image files of its
// own: each one is read from the program's image folder (EdsDIR\images\<name>.png), null when it is not there.
using System.Drawing;
using selbeZa;

namespace melnoMex.Properties
{
    internal static partial class Resources
    {
        internal static Bitmap cancel { get { return csiComponent.getImage("cancel"); } }

        internal static Bitmap print_16x16x32b { get { return csiComponent.getImage("print_16x16x32b"); } }

        internal static Bitmap data_link { get { return csiComponent.getImage("data_link"); } }
    }
}
