// Small UI types: the external tools list entry, the list undo stack holder and the icon numbers objects and menus refer to.
namespace selbeZa
{
    public class csiToolInfo
    {
        public string title;
        public string fileName;
        public string open;
        public string parameters;
        public bool bPassword;
        public bool bUpdate;

        public csiToolInfo(string title, string fileName, string open, string parameters, bool bPassword, bool bUpdate)
        {
            this.title = title;
            this.fileName = fileName;
            this.open = open;
            this.parameters = parameters;
            this.bPassword = bPassword;
            this.bUpdate = bUpdate;
        }
    }

    public partial class csiUndoList
    {
        public csiComponent component;
        public int size;

        public csiUndoList(csiComponent component, int size)
        {
            this.component = component;
            this.size = size;
        }
    }

    public static class csiIconIndexer
    {
        public enum icons { RESULT = 7119, ZOOM = 7120, UpdateFromDocument = 7121, CHART = 7122, RI_CALCOLA = 7123, RI_AGGIORNA = 7124, RI_POZZETTINATURALI = 7125, RI_BLOCCO_ANCORAGGIO = 7126 }
    }

    public static class csiImageList
    {
        public static class csiIconList
        {
            public const int icalsetting = 7127;
            public const int idrologia = 7128;
        }
    }

    public static class csiImages2
    {
        public enum Enum { Section = 7129, Tipology = 7130, Weight = 7131 }
    }

    public static class csiIconsManager
    {
        public enum icons { muro = 7132 }
    }

    public static class csiToolsBarItem
    {
        public static class csiicon
        {
            public const int iTableApp = 7133;
        }
    }
}
