// The map (GIS) side of the command managers, as far as the main window uses it: the window the map views belong
// to, and the switch that keeps the map view from building its own menu bar (the ribbon holds its commands).
using System.Windows.Forms;

namespace melnoMexGIS
{
    public static class edsCommandManager
    {
        public static Form mainForm;
    }

    public class frmMAP : Form
    {
        public static bool bMenu = true;
    }
}
