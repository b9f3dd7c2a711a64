// What an object editor offers for inclusion: the title and the selectable objects.
namespace selbeZa._csiClasses
{
    public class csiSwapData
    {
        public string title = "";
        public object[] selections = new object[0];
    }
}
