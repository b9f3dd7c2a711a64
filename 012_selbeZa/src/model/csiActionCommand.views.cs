// The parts of the command record that name views, object requests and calculation delegates, and the menu click that becomes a command.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiActionCommand
    {
        public IEdsView view;
        public IEdsCADView cadView;
        public csiObjectMsgLink[] msglist;
        public csiObject.csiNewObjectRequest req;
        public executeProcess2DelegateI ep2I;
        public executeProcess2DelegateS ep2S;
        public executeProcess2DelegateOI ep2OI;
        public executeProcess2DelegateRefresh epRefresh;
        public executeProcessDelegateSI epSI;

        // The chosen object is the current one of its type in the component the list was taken from ("Archivio": 0 this, 1 the archive).
        public static csiObject SelectByListEditor(csiComponent component, object sender, string title, int ot_type, string filter = "", bool bRO = true, csiComponent cmpArchivio = null, bool bForceNew = false)
        {
            csiActionCommand ac = make(component, sender, cmd_SHOW_SELECT_EDITOR, title);
            ac.ot_type = ot_type;
            ac.filter = filter;
            ac.bRO = bRO;
            ac.cmpArchivio = cmpArchivio;
            ac.bForceNew = bForceNew;
            string archivio = answer(ac.send(), "Archivio");
            csiComponent c = archivio == "0" ? component : archivio == "1" ? cmpArchivio : null;
            int id = c == null ? 0 : c.getCurrentObject(ot_type);
            if (id > 0) return c.getObject(ot_type, id);
            return null;
        }

        public csiObject SelectByListEditor(string title, int ot_type, string filter, bool bRO)
        {
            return SelectByListEditor(component, sender, title, ot_type, filter, bRO);
        }

        public static void SetDefaultObjectProperty(csiComponent component, object sender, int ot_type, string propertyName, string propertyValue)
        {
            csiObject obj = component.getObject(ot_type, 0);
            if (obj != null) obj.setVar(propertyName, propertyValue);
        }

        public static void exportSwmm(csiComponent component, object sender)
        {
            csiActionCommand ac = make(component, sender, cmd_LAUNCH_SWMM, "");
            ac.filename = System.IO.Path.ChangeExtension(component.getActiveFileName(0), "inp");
            ac.send();
        }
        public static void CalculateProcess(csiComponent component, object sender, string title, executeProcess2DelegateI fCalc, int mode)
        {
            csiActionCommand ac = make(component, sender, cmd_CALCULATE_PROCESS, title);
            ac.ep2I = fCalc;
            ac.param1 = mode;
            ac.send();
        }

        public static void CalculateProcess(csiComponent component, object sender, string title, executeProcess2DelegateOI fCalc, csiObject obj, int mode)
        {
            csiActionCommand ac = make(component, sender, cmd_CALCULATE_PROCESS, title);
            ac.ep2OI = fCalc;
            ac.csiObj = obj;
            ac.param1 = mode;
            ac.send();
        }

        public void CalculateProcess(string title, executeProcess2DelegateI fCalc, int mode)
        {
            CalculateProcess(component, sender, title, fCalc, mode);
        }
    }

    public partial class edsMenu
    {
        // A clicked item (or, for a tab, its text) reaches the program's handler as a menu command.
        public void OnClick(object o)
        {
            csiMenu item = o as csiMenu;
            if (item == null) item = new csiMenu(o.ToString(), o.ToString());
            csiActionCommand ac = new csiActionCommand(csiTaskManager.activeDomain, csiTaskManager.mainForm);
            ac.cmd = csiActionCommand.cmd_MENU;
            ac.menu = item;
            if (csiTaskManager.handleCommand != null) csiTaskManager.handleCommand(ac);
        }
    }
}
