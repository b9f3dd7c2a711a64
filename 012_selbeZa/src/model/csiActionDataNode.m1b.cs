// csiActionDataNode: the application an action of a tree node goes to ("" for the model's own).
namespace selbeZa
{
    public partial class csiActionDataNode
    {
        public string appCode = "";
    }
}
