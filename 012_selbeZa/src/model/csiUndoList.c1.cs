// The CAD view's changes on the undo list.
namespace selbeZa
{
    public partial class csiUndoList
    {
        public void push(csiUndoCommand c)
        {
            push(c.undoTitle, () => c.apply(-1), () => c.apply(1));
        }
    }
}
