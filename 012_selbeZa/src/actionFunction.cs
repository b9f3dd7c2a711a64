// The command codes a model object's commands use by name: open its form, list its data, and the list view's mode.
namespace selbeZa
{
    public enum actionFunction
    {
        canDataListView = csiTask.cmdMODE_VIEW,
        uAddData = csiActionCommand.cmd_SHOW_LIST_EDITOR,
        uOpenForm = csiActionCommand.cmd_EDIT_OBJECT
    }
}
