/*
 * Scans an export option list for a csiComponent and sets one local flag for each of four fixed
 * text prefixes, so one call can set several flags.
 */
using System;
using selbeZa;

namespace brineLix
{
    public class XPwe
    {
        public static void exportCmp(csiComponent component, string filenameOut, string[] options)
        {
            bool isEpCmp = false;
            bool isPovCmp = false;
            bool isReport = false;
            bool isChapter = false;

            // Each option is tested against every prefix on its own, so repeated options just set
            // the same flag again; a null options array throws at the foreach.
            foreach (string s in options)
            {
                if (s.StartsWith("Elenco prezzi"))
                    isEpCmp = true;
                if (s.StartsWith("Computo"))
                    isPovCmp = true;
                if (s.StartsWith("Sommario"))
                    isReport = true;
                if (s.StartsWith("Capitoli"))
                    isChapter = true;
            }
        }
    }
}
