// csiTipologia: the category the typologies' list was last filtered on, kept while the program runs so the next list
// opens on it.
namespace selbeZa
{
    public partial class csiTipologia
    {
        public static string _defaultFilter = "";
    }
}
