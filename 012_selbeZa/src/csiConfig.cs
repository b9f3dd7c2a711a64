// Program settings as key/value pairs, kept in <program folder>/etc/config.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace selbeZa
{
    /// <summary>
    /// The program folder is the parent of the exe folder (csiTaskManager.EdsDIR). The file is
    /// read on first use; setValue changes memory only, save writes the file and close also
    /// drops the values so the next read reloads them. Keys ignore letter case.
    /// </summary>
    public static partial class csiConfig
    {
        private static Dictionary<string, string> values = null;

        private static string getFileName()
        {
            return Path.Combine(Path.Combine(csiTaskManager.EdsDIR, "etc"), "config.xml");
        }

        private static void load()
        {
            values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string fileName = getFileName();
            if (File.Exists(fileName))
                foreach (XElement item in XDocument.Load(fileName).Root.Elements("item"))
                    values[(string)item.Attribute("key")] = (string)item.Attribute("value");
        }

        // The stored text is converted to the type of the default; a missing key gives the default.
        public static T getValue<T>(string key, T defaultValue)
        {
            if (values == null)
                load();
            string s;
            if (!values.TryGetValue(key, out s))
                return defaultValue;
            return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
        }

        public static void setValue<T>(string key, T value)
        {
            if (values == null)
                load();
            values[key] = Convert.ToString((object)value, CultureInfo.InvariantCulture);
        }

        public static void save()
        {
            if (values == null)
                return;
            string fileName = getFileName();
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            new XElement("config", values.Select(kv =>
                new XElement("item", new XAttribute("key", kv.Key), new XAttribute("value", kv.Value)))).Save(fileName);
        }

        public static void close()
        {
            save();
            values = null;
        }

        // csiConfig: the keys of the settings, for the configuration dialog.
        public static string[] getKeys()
        {
            if (values == null)
                load();
            return values.Keys.OrderBy(k => k).ToArray();
        }
    }
}
