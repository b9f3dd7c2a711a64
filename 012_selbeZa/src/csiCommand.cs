// A data command as an object's checkActionCommand reads it: opening its table (cmd) in read mode (mode 0, the general list).
namespace selbeZa
{
    public static partial class csiCommand { public const int open = (int)cmdType.cmd_showlist; }

    public enum csiCommandMode { read = 0 }
}
