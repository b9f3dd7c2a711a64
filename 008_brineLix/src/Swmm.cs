/*
 * Exposes the SWMM export of a sewer network: one export mode, no option labels, and a bit-mask
 * helper that works as in Ifc. export hands the file name and key-value options to
 * csiFgnNet.SaveAsSWMMInp, and open asks the component to run its SWMM export command.
 */
using System;
using System.Collections.Generic;
using selbeZa;
using System.Windows.Forms;

namespace brineLix
{
    public class Swmm
    {
        public static string[] getExportMode(csiComponent component)
        {
            return new string[] { "Opzioni SWMM" };
        }

        public static string[] getExportOptions(csiComponent component, int mode)
        {
            return null;
        }

        private static int getFlags(string[] options, string[] optionsList)
        {
            int flag = 0;
            if (options == null)
                return 0;

            for (int i = 1; i <= options.Length; i++)
            {
                int o = ExtStrings.indexOf(options[i - 1], optionsList);
                if (o > 0)
                    flag += (int)Math.Pow(2d, o - 1);
            }
            return flag;
        }

        /// <summary>
        /// The component must be a csiFgnNet; any other type gives null and the call throws.
        /// </summary>
        public static void export(csiComponent component, string filenameOut, Dictionary<string, string> options)
        {
            (component as csiFgnNet).SaveAsSWMMInp(filenameOut, options);
        }

        public static void open(csiComponent component, string filenameOut)
        {
            csiActionCommand ac = new csiActionCommand(component, (object)component);
            ac.cmd = cscCommands.cscCmdOpenSwmmExport;
            component.handleCommand(ac);
        }
    }
}
