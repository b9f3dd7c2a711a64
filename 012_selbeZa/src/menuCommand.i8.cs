// Action number an object receives when one of its properties was edited (the property name comes as param3).
namespace selbeZa
{
    public enum menuCommand
    {
        PROPERTY_CHANGED = reservedCommands.cmResult
    }
}
