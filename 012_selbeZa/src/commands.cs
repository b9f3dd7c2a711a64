// Command codes that building objects test in checkActionCommand.
namespace selbeZa
{
    public static class commands
    {
        public enum csiCMD
        {
            add = cmdMode.ID.newObject
        }
    }
}
