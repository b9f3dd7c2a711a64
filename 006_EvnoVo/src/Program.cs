using System;
using System.Windows.Forms;
using selbeZa;

namespace EvnoVo
{
    public static class Program
    {
        /// <summary>
        /// EvnoVo is the hydraulic product: its application is appEvnoVoIdraulica. The main window's Load reads it
        /// first, so it is set before the window is made, with the command manager that handles the menus' and the
        /// models' commands and brineLix's, which handles their exports and imports.
        /// </summary>
        public static void initialize()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiTaskManager.handleCommand = new csiComponent.handleCommandFunction(melnoMex.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandCAD = new csiComponent.handleCommandFunction(lorveTro.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandBridge = new csiComponent.handleCommandFunction(brineLix.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandGIS = new csiComponent.handleCommandFunction(melnoMexGIS.edsCommandManager.handleCommand);
        }

        [STAThread]
        static void Main()
        {
            initialize();
            Application.Run(new frmMain());
        }
    }
}
