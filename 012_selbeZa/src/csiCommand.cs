// A data command as an object's checkActionCommand reads it: opening its table (cmd) in read mode (mode 0, the general list).

namespace selbeZa
{
    public enum csiCommandMode { read = 0 }

    // The command codes the property sheet sends: to the command manager (OpenFormDefaultObject), to the component
    // (openListViewExplore, resetViewRef, updateCopyPageObj, setpageobj) and to the edited object (updateUI: true when the
    // object changed what the sheet shows).
    public static partial class csiCommand
    {
        public const int open = (int)cmdType.cmd_showlist;

        public enum Cmd
        {
            OpenFormDefaultObject = csiActionCommand.cmd_SET_DEFAULT_OBJECT,
            updateUI = 2201,
            resetViewRef = 2202,
            updateCopyPageObj = 2203,
            setpageobj = 2204,
            openListViewExplore = 2205
        }
    }
}
