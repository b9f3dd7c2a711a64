// Application command codes that objects put on their commands (a configuration mask, a calculation script).
namespace selbeZa
{
    public static class act
    {
        public enum appCmd
        {
            showConfigurationMask = cmdType.cmd_modifica,
            runScript = cmdType.cmd_extended
        }
    }
}
