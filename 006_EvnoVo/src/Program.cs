using System;
using System.Windows.Forms;
using selbeZa;

namespace EvnoVo
{
    static class Program
    {
        /// <summary>
        /// EvnoVo is the hydraulic product: its application is appEvnoVoIdraulica. The main window's Load reads it
        /// first, so it is set before the window is made.
        /// </summary>
        [STAThread]
        static void Main()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            Application.Run(new frmMain());
        }
    }
}
