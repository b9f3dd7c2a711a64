// The project images the forms and the list and tree views name (melnoMex.Properties.Resources): the program's images folder serves them
// (csiComponent.getImage: <EdsDIR>\images\<name>.png); an image that is not there is null and the control shows none.
using System.Drawing;
using selbeZa;

namespace melnoMex.Properties
{
    internal class Resources
    {
        static Bitmap image(string name) { return csiComponent.getImage(name); }

        internal static Bitmap cancel { get { return image("cancel"); } }
        internal static Bitmap OK { get { return image("OK"); } }
        internal static Bitmap _335 { get { return image("_335"); } }
        internal static Bitmap _1087 { get { return image("_1087"); } }
        internal static Bitmap Categoria { get { return image("Categoria"); } }
        internal static Bitmap print_16x16x32b { get { return image("print_16x16x32b"); } }
        internal static Bitmap data_link { get { return image("data_link"); } }
    }
}
