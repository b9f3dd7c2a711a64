using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace selbeZa
{
    /// <summary>
    /// Classe statica per la gestione del system.log
    /// Abilitato in fase di debug
    /// </summary>
    public class Log
    {
        /// <summary>
        /// All state is static, so there is one log per process.
        /// </summary>
        public static bool bActive = false;
        public static bool bInMemory = true;
        public static bool[] flags = { true };
        public static List<string> entries = null;
        public static string path = "";
        public static string filename = "";
        public static StreamWriter sw = null;

        public static DateTime startSession;

        //
        // cancello tutto quello che non è in memoria al momento
        //
        public static void init(string spath, bool InMemory)
        {
            // init must run before add in memory mode because entries starts null. Calling it
            // again discards earlier entries.
            entries = new List<string>();
            path = spath;
            bInMemory = InMemory;
        }

        public static void clear()
        {
            entries.Clear();
        }

        public static void start()
        {
            // In file mode the file is recreated with a header line, and any earlier content is
            // lost.
            filename = path + ".log";
            startSession = DateTime.Now;
            bActive = true; // si parte

            if (!bInMemory)
            {
                // scrivo in file subito
                sw = new StreamWriter(filename);
                sw.WriteLine("SYSTEM_LOG");
                sw.Close();
            }
        }

        public static void stop()
        {
            bActive = false; // si ferma
        }

        /// <summary>
        /// Aggiunte nel log un nuovo messaggio definito da stringa.
        /// </summary>
        /// <param name="msg">Messaggio stringa.</param>
		public static void add(string msg)
        {

            if (bActive)
            {
                TimeSpan exec = DateTime.Now - startSession;

                // Time since start as hh:mm:ss, and TimeSpan.Hours wraps after 24 hours. Example:
                // 1 h 2 min 3 s gives 01:02:03.
                string str = exec.Hours.ToString("00") + ":" + exec.Minutes.ToString("00") + ":" + exec.Seconds.ToString("00") + "\t" + msg;

                if (bInMemory)
                    entries.Add(str);
                else
                    File.AppendAllText(filename, str + "\n");
            }
        }

        /// <summary>
        /// Aggiunte una riga di log solo se è specificato il flags corrispondente.
        /// </summary>
        /// <param name="msg">Rigfa stringa di log.</param>
        /// <param name="flag">Flag di log specifico.</param>
        public static void add(string msg, int flag)
        {
            // flag is 1-based. flags has one element by default, so only flag 1 is valid unless
            // the array is replaced.
            if (bActive && flags[flag - 1])
                add(msg);
        }

        /// <summary>
        /// Save current system.log in memory.
        /// </summary>
        public static void save()
        {
            // Overwrites the file with all entries; in memory mode no header line is written.
            if (bInMemory && !filename.Equals("") && entries != null)
                File.WriteAllLines(filename, entries.ToArray());
        }
    }
}
