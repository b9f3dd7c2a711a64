// Descriptions read from the configuration (version, archives, product, user) and small numbering helpers.
using System;

namespace selbeZa
{
    public class csiVersionInfo
    {
        public int appCode;
        private string version;

        public csiVersionInfo(int appCode, string version)
        {
            this.appCode = appCode;
            this.version = version;
        }

        // Major and minor only: "5.0.12.3" gives "5.0".
        public string getCompactVersion()
        {
            string[] parts = version.Split('.');
            return parts.Length >= 2 ? parts[0] + "." + parts[1] : parts[0];
        }
    }

    public class csiArchiveInfo
    {
        public string name;
        public string filename;
        // 0 internal and external ("ie"), 1 internal ("i"), 2 external ("e").
        public int mode;

        public csiArchiveInfo(string name, string filename, int mode)
        {
            this.name = name;
            this.filename = filename;
            this.mode = mode;
        }
    }

    public class csiProductInfo
    {
        public string name;
        public string url;
        public string urlHelp;
        public string urlTutorial;
        public string limits;
        public string urlUpdate;

        public csiProductInfo(string name, string url, string urlHelp, string urlTutorial, string limits, string urlUpdate)
        {
            this.name = name;
            this.url = url;
            this.urlHelp = urlHelp;
            this.urlTutorial = urlTutorial;
            this.limits = limits;
            this.urlUpdate = urlUpdate;
        }

        // The folder of urlHelp with its trailing separator: "c:\suite\help\index.html" gives "c:\suite\help\".
        public string getUrlHelpPath()
        {
            return urlHelp.Substring(0, urlHelp.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
        }
    }

    public class csiUser
    {
        public string username;
    }

    public static class csiNumerator
    {
        // Column-style labels: 1 gives "A", 26 "Z", 27 "AA".
        public static string getAAA(int n)
        {
            string s = "";
            for (; n > 0; n = (n - 1) / 26)
                s = (char)('A' + (n - 1) % 26) + s;
            return s;
        }
    }
}
