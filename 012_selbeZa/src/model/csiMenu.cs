// Menu items built in code (csiMenu) and the program's named menus (edsMenu).
namespace selbeZa
{
    public partial class csiMenu
    {
    }
}
