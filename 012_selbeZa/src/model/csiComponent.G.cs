// The command handlers the program installs on a component.
namespace selbeZa
{
    public partial class csiComponent
    {
        public handleCommandFunction handleCommand;
        public handleCommandFunction handleCommandCAD;
    }
}
