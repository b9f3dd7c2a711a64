// The project images (melnoMex.Properties.Resources) the list and tree views name: the program's images folder serves
// them (csiComponent.getImage: <EdsDIR>\images\<name>.png); an image that is not there is null and the control shows none.
// (The list's "cancel" is one the other forms name too.)
using System.Drawing;
using selbeZa;

namespace melnoMex.Properties
{
    internal partial class Resources
    {
        internal static Bitmap print_16x16x32b { get { return csiComponent.getImage("print_16x16x32b"); } }

        internal static Bitmap data_link { get { return csiComponent.getImage("data_link"); } }
    }
}
