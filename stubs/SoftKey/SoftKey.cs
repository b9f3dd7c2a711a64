// Stand-in for the outside licence client (local key store MatrixLib.dll and the licence server), which can't be had
// here. It always refuses: no key checks out, no server is known, nothing is activated.
using System;
using System.Linq;

namespace selbeZa
{
    public static class SoftKey
    {
        public class LicenseConfig
        {
            public string server;
        }

        public class AuthenticateObject
        {
            public bool bError = true;
            public string message = "";
            public string flags = "-1";
            public bool bScadenza;
            public DateTime? scadenza;

            public long getFlag() { return Convert.ToInt64(flags); }

            public bool isDemo() { return false; }

            public string info { get { return message; } }

            public long getExtendedFlag() { return 0; }

            public int getScadenzaDD() { return 0; }

            public int getScadenzaMM() { return 0; }

            public int getScadenzaYY() { return 0; }
        }

        private static AuthenticateObject refused(string message)
        {
            return new AuthenticateObject { message = message };
        }

        /// <summary>No licence server is known to the stand-in.</summary>
        public static LicenseConfig getLicenseConfig() { return null; }

        public static AuthenticateObject checkSWKey(string dllName, int appCode, string version, string productKey)
        {
            return refused("licence refused");
        }

        public static AuthenticateObject authenticateLicense6(string server, string email, string productKey, string appCode, string version, string installationCode, string activationCode)
        {
            return refused("licence refused");
        }

        /// <summary>No key is ever written to the local store.</summary>
        public static bool activateSWKey(string dllName, int appCode, string version, string productKey, long flag, int flagEx, int dd, int mm, int yy) { return false; }

        public static bool checkFreeRegistration(string server, string email, string appCode, string version) { return false; }

        public static bool sendEmailLink(string server, string email, string productKey, string appCode, string version) { return false; }

        public static bool sendStatus(string server, string user, long status1, long status2) { return false; }

        public static bool deactivateLocal(string dllName, short appCode) { return false; }

        public static short[] getInstallationCode(string dllName) { return new short[0]; }

        public static short[] getActivationCode(string dllName, short[] installationCode) { return new short[0]; }

        public static string CodeToString(short[] code) { return string.Join("-", code.Select(c => c.ToString("X4"))); }

        public static string checkProductWith(string productKey) { return productKey; }
    }
}
