// Object types of the program's own records that views look up by name: a data editor's stored window (DataEditInfo).
namespace selbeZa
{
    public enum csiInstances
    {
        csiDataEditInfo = 303
    }
}
