using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using static System.Windows.Forms.ListView;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.Net.Http;
using selbeZa.templates;
using Newtonsoft.Json;
using System.Xml.Serialization;
using selbeZa.Properties;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;

namespace selbeZa
{
    /// <summary>
    /// Static coordinator for the whole suite. All state lives in static fields shared by every
    /// window and component, and the timer handlers reach it from pool threads.
    /// </summary>
    public class csiTaskManager
    {
        public const string AppKey = "2025";
        public const string SSregKey = "SOFTWARE\\2025";
        public const string EIregKey = "SOFTWARE\\EI2025";
        public static string EdsDIR = "";
        public static string EdsSharedDIR = "";
        public static Object mainForm = null;
        public static edsMenu menu;
        public static csiComponent activeDomain = null;
        public static IEdsView activeView = null;
        /// <summary>
        /// Open components. Every component holds a reference to this same list, set by
        /// notifyDomains.
        /// </summary>
        public static List<csiComponent> Domains = new List<csiComponent>();
        public static List<csiDomainInfo> DomainsInfo = new List<csiDomainInfo>();
        public static List<csiToolInfo> ToolsInfo = new List<csiToolInfo>();
        public static Dictionary<string, csiArchiveInfo> Archives = new Dictionary<string, csiArchiveInfo>();
        public static string mainName = "";
        public static csiProductInfo product = null;
        public static string mainTitle = "";
        public static csiApp app = null;
        public static csiUser user = null;
        public static bool debug = false;
        public static bool test = false;
        public static bool demo = false;
        public static bool free = false;
        public static bool subscription = false;
        public static bool standard = false;
        public static csiComponent.handleCommandFunction handleCommand;
        public static csiComponent.handleCommandFunction handleCommandCAD;
        public static csiComponent.handleCommandFunction handleCommandGIS;
        public static csiComponent.handleCommandFunction handleCommandBIM;
        public static csiComponent.handleCommandFunction handleCommandBridge;
        public static csiComponent last = null;
        /// <summary>
        /// Stays true until CheckScadenzaByServer completes every check.
        /// </summary>
        public static bool bHybernate = true;
        public static List<string> extension = new List<string>();
        public static List<string> modelName = new List<string>();
        public static csiVersionInfo versionInfo;
        private static System.Timers.Timer registerTimer;
        private static System.Timers.Timer authenticateTimer;
        public static csiComponent cmpResources = null;
        public static List<string> toOpen = new List<string>();
        public static Dictionary<string, string> extOutput = new Dictionary<string, string>();

        /// <summary>
        /// EdsDIR is the parent of the executable's folder, e.g. a base of "...\suite\bin\" gives
        /// "...\suite". Every "\bin\", "\etc\", "\modules\" and "\shared\" path in this class is
        /// built from it.
        /// </summary>
        static csiTaskManager() 
        { 
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            EdsDIR = d.Parent.FullName;
            EdsSharedDIR = EdsDIR;
        }
        public static void initialize(bool bTest, object f)
        {
            test = bTest;

            mainForm = f;

            // app must be assigned before initialize is called, because it is dereferenced here
            // with no null check.
            if (!app.isMultiDomain())
                LoadConfig(app.getDriverName());
            else 
                LoadConfig("", false);

            // This must follow LoadConfig: getMonoApplicationVersionInfo goes through
            // isMonoApplication, which throws while DomainsInfo is empty.
            versionInfo = getMonoApplicationVersionInfo();

            try
            {
                // Any error while seeding the shared folder is ignored so that startup continues.
                // Files copied before the error remain.
                UpdateSharedLibraries();
            }
            catch
            {

            }

            // loadMenu needs standard.mapps in the shared folder, which UpdateSharedLibraries has
            // just seeded.
            loadMenu();

            // n counts the log switches. "/log" alone, or "/logstart" alone, only prepares
            // system.log under temp; both together also start logging.
            int n = 0;
            if (ExtStrings.existsString("/log", Environment.GetCommandLineArgs()))
                n++;
            if (ExtStrings.existsString("/logstart", Environment.GetCommandLineArgs()))
                n++;

            if (n > 0)
                Log.init(EdsDIR + "\\temp\\system.log", false);

            if (n > 1)
            {
                Log.start();
            }
            
            csiComponent.loadLimits();
        }

        /// <summary>
        /// Builds the licence code from the product prefix, AppKey and mode: SS with "sub" gives
        /// "SS2025sub". Products other than SS and EI get "".
        /// </summary>
        public static string getLicenseAppCode(string mode)
        {
            if (isSS())
                return "SS" + AppKey + mode;
            else if (isEI())
                return "EI" + AppKey + mode;

            return "";
        }

        /// <summary>
        /// Products other than SS and EI get an empty version.
        /// </summary>
        public static string getLicenseVersion()
        {
            if (isSS())
                return "5.0";
            else if (isEI())
                return "9.0";

            return "";
        }

        public static void checkSpettri()
        {
        }

        public static void checkRegister()
        {
            RegistryKey rk;
            // For SS the key is only opened, so a missing key leaves every mode flag untouched.
            // Every other product code creates the EI key, which needs write access to HKLM.
            if (isSS())
                rk = Registry.LocalMachine.OpenSubKey(SSregKey);
            else
                rk = Registry.LocalMachine.CreateSubKey(EIregKey);

            if (rk != null)
            {
                if (isSS())
                {
                    // Counters are reset before reading, so a value that cannot be read ends up at
                    // its reset state rather than keeping a previous one.
                    app.resetStatus();
                    try
                    {
                        // The cast unboxes, so it only succeeds for a QWORD registry value. A
                        // DWORD value or a missing name throws, is caught, and leaves that status
                        // counter at its reset value.
                        long p1 = (long) rk.GetValue("p1");
                        app.setStatus(1, p1);
                    }
                    catch
                    {

                    }
                    try
                    {
                        long p1 = (long) rk.GetValue("p2");
                        app.setStatus(2, p1);
                    }
                    catch
                    {

                    }

                }

                string s = (string) rk.GetValue("Mode");
                // The mode flags are only ever set to true here, never cleared. A value other than
                // the four known names sets none of them.
                if (s != null)
                {
                    if (s.Equals("free"))
                        free = true;
                    if (s.Equals("demo"))
                        demo = true;
                    if (s.Equals("subscription"))
                        subscription = true;
                    if (s.Equals("standard"))
                        standard = true;
                }

                rk.Close();
            }
        }

        /// <summary>
        /// Status counters are sent for SS subscriptions and for demo mode of any product. They are
        /// reset only after the server confirms, so a failed send keeps them for the next call.
        /// </summary>
        public static void sendStatus()
        {
            if ((isSS() && subscription) || demo)
            {
                SoftKey.LicenseConfig lic = SoftKey.getLicenseConfig();
                if (lic != null)
                {
                    // Without a user the status is sent with an empty user name.
                    string username = "";
                    if (user != null)
                        username = user.username;
                    bool b = SoftKey.sendStatus(lic.server, username, app.getStatus(1), app.getStatus(2));
                    if (b)
                        app.resetStatus();
                }
            }
        }

        /// <summary>
        /// Only one mode is stored, with the precedence free, subscription, demo, then standard:
        /// with free and demo both set, "free" is written. CreateSubKey needs write access to HKLM.
        /// </summary>
        public static void registerLicenseMode()
        {
            RegistryKey rk;
            if (isSS())
                rk = Registry.LocalMachine.CreateSubKey(SSregKey);
            else
                rk = Registry.LocalMachine.CreateSubKey(EIregKey);

            if (free)
                rk.SetValue("Mode", "free");
            else if (subscription)
                rk.SetValue("Mode", "subscription");
            else if (demo)
                rk.SetValue("Mode", "demo");
            else
                rk.SetValue("Mode", "standard");

            rk.Close();
        }

        public static void UpdateSharedLibraries()
        {
            // Each library is copied from etc into shared only when it is absent, so copies the
            // user has changed are never overwritten. A source file missing from etc throws and
            // stops the loop, leaving the later libraries uncopied.
            string[] libs = { "anagrafica.ana", "base.btip", "tipologie.tip", "comuni.comuni", "standard.mapps", "materiali.prz" };
            string os = EdsDIR + "\\etc";
            string ds = EdsDIR + "\\shared";

            if (!Directory.Exists(ds))
                Directory.CreateDirectory(ds);

            foreach (string lib in libs)
                if (!File.Exists(ds + "\\" + lib))
                    File.Copy(os + "\\" + lib, ds + "\\" + lib);
        }

        /// <summary>
        /// The user is created on first use, and the email is stored as its user name.
        /// </summary>
        public static void UpdateUserWithEmail(string email)
        {
		    if (user == null)
			    user = new csiUser();
		    user.username = email;
	    }
        
        public static int getToolCount()
        {
            return ToolsInfo.Count;
        }

        public static csiToolInfo getTool(int index)
        {
            // The index is 1-based: getTool(1) returns the first tool, and 0 throws
            // ArgumentOutOfRangeException. The same holds for the other index accessors below.
            return ToolsInfo[index - 1];
        }

        /// <summary>
        /// Counts the domains enabled by the licence, or test-enabled in test mode, and skips any
        /// extension containing "mapps". Names and extensions are appended to modelName and
        /// extension; the lists are not cleared here.
        /// </summary>
        public static int calcNumDomini()
        {
            int c = 0;

            int i = 1;
            while (i <= DomainsInfo.Count)
            {
                csiDomainInfo info = DomainsInfo[i - 1];
                if (info.extension.Contains("mapps"))
                {
                    i++;
                    continue;
                }
                bool found = false;
                if (!found)
                    if (app.getDomainEnabled(info.extension))
                        found = true;
                if (!found)
                    if (test)
                        if (app.getDomainTest(info.extension))
                            found = true;

                if (found)
                {
                    modelName.Add(info.name);
                    extension.Add(info.extension);
                    c++;
                }

                i++;
            }
            return c;
        }

        public static bool isMonoDomain()
        {
            // Exactly one configured domain counts as mono; zero does not.
            if (DomainsInfo.Count == 1)
                return true;
            return false;
        }

        public static csiVersionInfo getMonoDomainVersionInfo()
        {
            if (isMonoDomain())
            {
                return new csiVersionInfo(app.getCode(), app.getVersion());
            }
            return null;
        }

        public static string getMonoDomainName()
        {
            if (isMonoDomain())
                return DomainsInfo[0].name;
            else
                return "";
        }

        public static string getMonoDomainDriver()
        {
            if (isMonoDomain())
                return DomainsInfo[0].driver;
            else
                return "";
        }

        public static csiVersionInfo getMultiDomainVersionInfo()
        {
            if (DomainsInfo.Count > 0)
            {
                return new csiVersionInfo(app.getCode(), app.getVersion());
            }
            return null;
        }

        public static int getDomainCount()
        {
            return DomainsInfo.Count;
        }

        public static string getDomainName(int index)
        {
            return DomainsInfo[index - 1].name;
        }

        public static int getDomainType(int index)
        {
            return DomainsInfo[index - 1].code;
        }

        public static string getDomainDriverByIndex(int index)
        {
            return DomainsInfo[index - 1].driver;
        }

        public static string getDomainDriver(int code)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.driver;
            return "";
        }

        public static csiDomainInfo findDomain(string name)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.name.Equals(name))
                    return info;
            return null;
        }

        public static csiComponent findActiveDomain(string filename)
        {
            foreach (csiComponent c in Domains)
            {
                if (c.getActiveFileName(0).Equals(filename))
                    return c;
            }

            return null;
        }

        public static int getDomainIndex(int code)
        {
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                csiDomainInfo info = DomainsInfo[i - 1];
                if (info.code == code)
                    return i;
            }
            // Returns the 1-based position, or 0 when no domain has the code.
            return 0;
        }

        public static string getDomainExtension(string drivername)
        {
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                csiDomainInfo domain = DomainsInfo[i - 1];
                // Driver names compare case-insensitively using the current culture, and the first
                // match wins.
                if (domain.driver.Equals(drivername, StringComparison.CurrentCultureIgnoreCase))
                {
                    return domain.extension;
                }
            }
            return "";
        }

        public static string getDomainExtension(int code)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.extension;
            return "";
        }

        public static int getDomainApplicationCount(int code)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications.Count;
            return 0;
        }

        public static string getDomainApplicationModelName(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].modelName;
            return "";
        }

        public static string getDomainApplicationTitle(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].title;
            return "";
        }

        public static string getDomainApplicationCode(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].code;
            return "";
        }

        public static csiApplicationInfo getDomainApplication(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1];
            return null;
        }

        public static csiApplicationInfo getDomainApplicationByExt(string ext)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (ext.Contains(info.extension))
                    return info.applications[0];
            return null;
        }

        public static List<csiConfigObject> getDomainApplicationConfigObjs(int code, string ext, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if ((info.code == code) && (info.extension.Equals(ext)))
                    return info.applications[app - 1].configObjs;
            return null;
        }

        public static List<csiActionObject> getDomainApplicationStartupActions(int code, string ext, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if ((info.code == code) && (info.extension.Equals(ext)))
                    return info.applications[app - 1].startupActions;
            return null;
        }

        public static void notifyDomains()
        {
            // Components share the list instance, not a copy, so they see later Add and Remove
            // calls. Reassigning after each change also covers components created since the last
            // call.
            foreach (csiComponent c in Domains)
                c.components = Domains;
        }

        public static csiComponent getDomainByFilename(string filename)
        {
            foreach (csiComponent c in Domains)
            {
                // File names compare with an exact, case-sensitive string match, so the same path
                // in a different letter case is not found.
                if (c.getActiveFileName(0).Equals(filename))
                    return c;
            }
            return null;
        }

        public static csiComponent createDomainByFile(int TypeCsiFile, bool bAddTaskList, string tArchivio)
        {
            // A negative file type stands for the same module as its absolute value.
            int ot = Math.Abs(TypeCsiFile);

            csiComponent component = createDomain(ot, bAddTaskList, tArchivio);

            if (component == null)
            {
                csiActionCommand.ShowMessage(null, null, "impossibile creare il modello!");
                return null;
            }

            // Archive modes from the configuration apply only to ordinary documents; an archive
            // component (non-empty tArchivio) keeps its own. The keys must equal the Name
            // attributes of the ArchiveItem entries.
            if (tArchivio.Equals(""))
            {
                csiArchiveInfo ai = null;
                if (Archives.TryGetValue("tipologie", out ai))
                    component.dbmTipologie = ai.mode;
                if (Archives.TryGetValue("anagrafica", out ai))
                    component.dbmAnagrafica = ai.mode;
				if (Archives.TryGetValue("prezzi", out ai))
					component.dbmPrezzi = ai.mode;
			}
            
            component.product = product;
            component.bDebugMode = debug;

            return component;
        }

        public static csiComponent createDomain(int code, bool bAddTaskList, string tArchivio)
        {
           csiComponent component = null;

            csiModules moduli = (csiModules) code;
            if (moduli == csiModules.Library)
                component = new csiComponent(EdsDIR, tArchivio);
            else
            {
                // Type.GetType with a namespace-qualified name only searches the calling assembly
                // and mscorlib. The module class must therefore live in this assembly and be named
                // "selbeZa.csi" plus the enum member name. A code with no enum member turns
                // into its digits, e.g. 57 gives "selbeZa.csi57", which is not found and
                // yields null.
                Type domainType = Type.GetType("selbeZa.csi" + moduli.ToString(), false);
                if (domainType != null)
                    component = (csiComponent) Activator.CreateInstance(domainType, EdsDIR);
            }

            if (!Equals(component, null) & bAddTaskList)
            {
                Domains.Add(component);
                notifyDomains();
            }

            // last is updated even when creation failed or the component was not added to Domains.
            last = component;

            return component;
        }

        public static csiComponent getComponentAutomatic(csiModules module)
        {
            try
            {
                csiComponent component = null;
                // A missing type makes Type.GetType return null and CreateInstance throw; the
                // catch turns that into null. The component is not added to Domains.
                component = (csiComponent)Activator.CreateInstance(Type.GetType("selbeZa.csi" + module.ToString()), EdsDIR);
                if (component != null)
                    return component;
            }
            catch (Exception)
            {
                
            }
            return null;
        }

        public static void removeDomain(csiComponent component)
        {
            Domains.Remove(component);
            notifyDomains();
        }

        public static void loadDomains(string FileName)
        {
            XmlDocument doc = new XmlDocument();

            // An empty name loads the suite-wide configuration in etc.
            if (FileName.Equals(""))
                FileName = EdsDIR + "\\etc\\application.xml";

            try
            {
                doc.Load(FileName);
            }
            catch (Exception ex)
            {
                new ApplicationException("Impossibile caricare il file di configurazione. Contattare l'assistenza: " + ex.Message);
            }

            // Only DomainsInfo is cleared; Archives, ToolsInfo and product keep what earlier loads
            // left.
            DomainsInfo.Clear();

            XmlNodeList nodes = doc.SelectNodes("ApplicationDataSet/Domains");
            foreach (XmlNode node in nodes)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.Name == "Name")
                        mainName = attr.Value;
                    else if (attr.Name == "Title")
                        mainTitle = attr.Value;
                }
                
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.Name == "DomainItem")
                    {
                        csiDomainInfo domain = null;
                        int ott = 0;
                        string name = "";
                        string driver = "";
                        // The extension defaults to "csi" when the attribute is absent.
                        string extension = "csi";
                        foreach (XmlAttribute attr in child.Attributes)
                        {
                            if (attr.Name == "Name")
                                name = attr.Value;
                            else if (attr.Name == "Code")
                                ott = Convert.ToInt16(attr.Value);
                            else if (attr.Name == "Driver")
                                driver = attr.Value;
                            else if (attr.Name == "Extension")
                                extension = attr.Value;
                        }

                        // An item with neither a positive code nor a name is dropped, and so are
                        // its applications, because the same test guards them below. domain is
                        // therefore non-null whenever an application is added.
                        if ((ott > 0) || (!name.Equals("")))
                        {
                            domain = new csiDomainInfo(name, ott, driver, extension);
                            DomainsInfo.Add(domain);
                        }

                        foreach (XmlNode appNode in child.ChildNodes)
                        {
                            if (appNode.Name == "ApplicationItem")
                            {
                                string title = "";
                                string modelName = "";
                                string code = "";
                                string appName = "";
                                string state = "";
                                string appMainObject = "";

                                foreach (XmlAttribute attr in appNode.Attributes)
                                {
                                    if (attr.Name == "Title")
                                        title = attr.Value;
                                    else if (attr.Name == "ModelName")
                                        modelName = attr.Value;
                                    else if (attr.Name == "AppCode")
                                        code = attr.Value;
                                    else if (attr.Name == "AppName")
                                        appName = attr.Value;
                                    else if (attr.Name == "MainObject")
                                        appMainObject = attr.Value;
                                }

                                if ((ott > 0) || (!name.Equals("")))
                                {
                                    csiApplicationInfo application = new csiApplicationInfo(title, modelName, code, appName);
                                    if (!appMainObject.Equals(""))
                                        application.mainObject = appMainObject;

                                    foreach (XmlNode reregNode in appNode.ChildNodes)
                                    {
                                        if (reregNode.Name.Equals("RegisterObj"))
                                        {
                                            csiConfigObject co = new csiConfigObject();
                                            foreach (XmlAttribute attr in reregNode.Attributes)
                                            {
                                                if (attr.Name == "typename")
                                                    co.typename = attr.Value;
                                                else if (attr.Name == "checkSingle")
                                                    co.bCheckSingle = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "style")
                                                    co.bStile = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "styleUpdate")
                                                    co.bStileUpdate = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "label")
                                                    co.bEtichetta = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "theme")
                                                    co.bTema = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "compute")
                                                    co.bComputo = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "explore")
                                                    co.bExplore = Convert.ToBoolean(attr.Value);
                                            }

                                            // A register object without a typename is dropped
                                            // together with its access entries.
                                            if (!co.typename.Equals(""))
                                            {
                                                foreach (XmlNode accessNode in reregNode.ChildNodes)
                                                {
                                                    if (accessNode.Name.Equals("AccessObj"))
                                                    {
                                                        // All eight flags start true; the XML can only
                                                        // change individual ones.
                                                        csiObjectAccess ca = new csiObjectAccess(0, true, true, true, true, true, true, true, true);

                                                        foreach (XmlAttribute attr in accessNode.Attributes)
                                                        {
                                                            if (attr.Name == "typename")
                                                                ca.typename = attr.Value;
                                                            else if (attr.Name == "DrawNew")
                                                                ca.bDrawNew = Convert.ToBoolean(attr.Value);
                                                            else if (attr.Name == "DrawShow")
                                                                ca.bDrawShow = Convert.ToBoolean(attr.Value);
                                                            else if (attr.Name == "ShowChildreen")
                                                                ca.bShowChildreen = Convert.ToBoolean(attr.Value);
                                                        }

                                                        if (!ca.typename.Equals(""))
                                                            co.accesslist.Add(ca);
                                                    }
                                                }
                                                application.configObjs.Add(co);
                                            }
                                        }
                                        else if (reregNode.Name.Equals("ActionObj"))
                                        {
                                            csiActionObject ca = new csiActionObject();
                                            foreach (XmlAttribute attr in reregNode.Attributes)
                                            {
                                                if (attr.Name == "typename")
                                                    ca.typename = attr.Value;
                                                else if (attr.Name == "action")
                                                    ca.action = Convert.ToInt16(attr.Value);
                                            }
                                            if (!ca.typename.Equals(""))
                                                application.startupActions.Add(ca);
                                        }
                                    }

                                    domain.applications.Add(application);
                                }
                            }
                        }
                    }
                }
            }

            nodes = doc.SelectNodes("ApplicationDataSet/Archives");
            foreach (XmlNode node in nodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.Name == "ArchiveItem")
                    {
                        string name = "";
                        string fileName = "";
                        string mode = "ie";

                        // Attributes are visited in document order, and a Name attribute resets
                        // fileName and mode to that archive's defaults. A File or Mode attribute
                        // therefore only takes effect when it comes after Name. File="x.tip"
                        // Name="tipologie" ends with "tipologie.tip", while Name="tipologie"
                        // File="x.tip" keeps "x.tip".
                        foreach (XmlAttribute attr in child.Attributes)
                        {
                            if (attr.Name == "Name")
                            {
                                name = attr.Value;
                                if (name.Equals("tipologie"))
                                {
                                    fileName = "tipologie.tip";
                                    mode = "ie";
                                }
                                else if (name.Equals("tipibase"))
                                {
                                    fileName = "base.btip";
                                    mode = "ie";
                                }
                                else if (name.Equals("comuni"))
                                {
                                    fileName = "comuni.comuni";
                                    mode = "e";
                                }
                                else if (name.Equals("anagrafica"))
                                {
                                    fileName = "anagrafica.ana";
                                    mode = "ie";
                                }
                                else if (name.Equals("prezzi"))
                                {
                                    fileName = "prezzi.prz";
                                    mode = "ie";
                                }
                                else if (name.Equals("sicurezza"))
                                {
                                    fileName = "sicurezza.sic";
                                    mode = "e";
                                }
                                else if (name.Equals("manutenzione"))
                                {
                                    fileName = "manutenzione.man";
                                    mode = "e";
                                }
                                else if (name.Equals("riferimenti"))
                                {
                                    fileName = "riferimenti.rif";
                                    mode = "ie";
                                }
 
                           }
                            else if (attr.Name == "File")
                                fileName = attr.Value;
                            else if (attr.Name == "Mode")
                                mode = attr.Value;
                        }

                        if (!name.Equals(""))
                        {
                            // Mode letters map to numbers: "i" gives 1, "e" gives 2, and "ie" or
                            // any other text gives 0. The default "ie" therefore stores 0.
                            int md = 0;
                            if (mode.Equals("i"))
                                md = 1;
                            else if (mode.Equals("e"))
                                md = 2;
                            // Dictionary.Add throws ArgumentException for a Name already present
                            // in Archives. That covers a name repeated in this file and one left
                            // from an earlier load, since only DomainsInfo is cleared above.
                            Archives.Add(name, new csiArchiveInfo(name, fileName, md));
                        }
                    }
                }
            }

            nodes = doc.SelectNodes("ApplicationDataSet/Tools");
            foreach (XmlNode node in nodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.Name.Equals("ToolItem"))
                    {
                        string title = "";
                        string fileName = "";
                        string open = "";
                        string parameters = "";
                        bool bPassword = false;
                        bool bUpdate = false;

                        foreach (XmlAttribute attr in child.Attributes)
                        {
                           if (attr.Name.Equals("Title"))
                                title = attr.Value;
                            else if (attr.Name.Equals("FileName"))
                                fileName = attr.Value;
                            else if (attr.Name.Equals("Open"))
                                open = attr.Value;
                            else if (attr.Name.Equals("Parameters"))
                                parameters = attr.Value;
                            else if (attr.Name.Equals("Password"))
                            {
                                // The flag is on only for "SI" in any letter case; any other value
                                // leaves it off.
                                if (attr.Value.ToUpper().Equals("SI"))
                                    bPassword = true;
                            }
                            else if (attr.Name.Equals("Update"))
                            {
                                if (attr.Value.ToUpper().Equals("SI"))
                                    bUpdate = true;
                            }
                        }

                        // Tools whose file is not found in the bin folder are left out silently,
                        // and so are those without a title or file name.
                        if (!title.Equals("") && !fileName.Equals("") && File.Exists(EdsDIR + "\\bin\\" + fileName))
                        {
                            ToolsInfo.Add(new csiToolInfo(title, fileName, open, parameters, bPassword, bUpdate));
                        }
                    }
                }
            }

            nodes = doc.SelectNodes("ApplicationDataSet/Product");
            if (!Equals(nodes, null) && (nodes.Count > 0))
            {
                string name = "";
                string url = "";
                string urlHelp = "";
                string urlTutorial = "";
                string limits = "";
                string urlUpdate = "";

                // Only the first Product node is read.
                foreach (XmlAttribute attr in nodes[0].Attributes)
                {
                    if (attr.Name == "Name")
                        name = attr.Value;
                    else if (attr.Name == "Url")
                        url = attr.Value;
                    else if (attr.Name == "UrlHelp")
                        urlHelp = attr.Value;
                    else if (attr.Name == "UrlTutorial")
                        urlTutorial = attr.Value;
                }

                foreach (XmlNode child in nodes[0].ChildNodes)
                {
                    if (child.Name.Equals("Limits"))
                    {
                        // Limits are kept as raw inner XML. UrlUpdate is taken from the Limits
                        // element, not from Product.
                        limits = child.InnerXml;

                        foreach (XmlAttribute attr in child.Attributes)
                        {
                            if (attr.Name == "UrlUpdate")
                                urlUpdate = attr.Value;
                        }
                    }
                }

                // Without a Name the product is not replaced and keeps any earlier value.
                if (!name.Equals(""))
                {
                    // $INSTALLDIR is expanded only in the help URL, e.g.
                    // "$INSTALLDIR\help\index.html" becomes EdsDIR + "\help\index.html".
                    if (!urlHelp.Equals(""))
                        urlHelp = urlHelp.Replace("$INSTALLDIR", EdsDIR);

                    product = new csiProductInfo(name, url, urlHelp, urlTutorial, limits, urlUpdate);
                }
            }
        }

        public static void RemoveDomain(csiComponent component)
        {
            removeDomain(component);
        }

        public static bool isEI()
        {
            return (app.getCode() == 120);
        }

        public static bool isSS()
        {
            return (app.getCode() == 121);
        }
        public static bool isAM()
        {
            return (app.getCode() == 122);
        }

        public static void execTest()
        {
            string r = "";

            string logname = EdsDIR + "\\test\\log.txt";

            // Test per tutti i domini
            int i = 1;
            while (i <= DomainsInfo.Count)
            {
                csiDomainInfo info = DomainsInfo[i - 1];
                // The test run skips these model and archive extensions and any domain disabled in
                // the licence. A domain is tested only when test\<ext>.test exists.
                if (info.extension.Equals("mapps") || info.extension.Equals("edi")
                    || info.extension.Equals("piano") || info.extension.Equals("terrain"))
                {
                    i++;
                    continue;
                }

                if (info.extension.Equals("ana") || info.extension.Equals("tip") || info.extension.Equals("btip")
                    || info.extension.Equals("prz"))
                {
                    i++;
                    continue;
                }

                if (!app.getDomainEnabled(info.extension))
                {
                    i++;
                    continue;
                }

                string stestname = EdsDIR + "\\test\\" + info.extension + ".test";
                if (File.Exists(stestname))
                {
                    // creo una copia del modello dentro la temp
                    string fromname = EdsDIR + "\\modules\\" + info.applications[0].code + "\\models\\default." + info.extension;
                    // GetTempFileName creates an empty .tmp file; the copy goes to the same name
                    // with the domain's extension instead.
                    string tempname = Path.ChangeExtension(Path.GetTempFileName(), info.extension);
                    File.Copy(fromname, tempname, true);

                    // The model is opened as new and hidden, so no tree view is shown and comuni
                    // and the shared archives are not opened before Load.
                    csiComponent component = OpenCsiComponent(null, tempname, true, true);

                    if (component != null)
                    {
                        r = r + "----- " + info.extension.ToUpper() + "\r\n";
                        r = r + component.testStandard();
                    }
                }

                i++;
            }

            // The log is overwritten on every run, with one "----- EXT" block per tested domain,
            // e.g. "----- FGN" followed by that model's test output.
            File.WriteAllText(logname, r);

        }

        public static string getAppName()
        {
            // Returns the mono application name first, then the mono domain name, and otherwise a
            // fixed suite name.
            if (isMonoApplication())
                return getMonoApplicationName();
            else if (isMonoDomain())
                return getMonoDomainName();
            else
                return "EvnoVo.NET";
        }

        public static string getApplicationTitle()
        {
            // Name "A" with title "B" gives "A-B"; an empty title gives just "A".
            if (!mainTitle.Equals(""))
                return mainName + "-" + mainTitle;
            return mainName;
        }

        public static bool isMonoApplication()
        {
            // getAppName, getHelpMenu, getMonoApplicationVersionInfo and OpenCsiComponent all
            // come through here. They all throw until a configuration with at least one domain has
            // been loaded.
            if (DomainsInfo.Count == 0)
                throw new Exception("Non è presente nessun dominio! Contattare l'assistenza");

            // Every domain must have at least one application. The first domain's first
            // application is read before the loop, and applications[0] of each domain inside it;
            // an empty list throws ArgumentOutOfRangeException.
            string cod = DomainsInfo[0].applications[0].code;
            foreach (csiDomainInfo info in DomainsInfo)
            {
                if (info.applications.Count > 1)
                    return false;
                if (!info.applications[0].code.Equals(cod))
                    return false;
                // This write happens for every domain that passes both checks, before later
                // domains are looked at. A call that returns false may therefore still have
                // changed app.code.
                if (app != null)
                    app.code = info.applications[0].code;
            }
            return true;
        }

        public static string getMonoApplicationCode()
        {
            return DomainsInfo[0].applications[0].code;
        }

        public static string getMonoApplicationName()
        {
            if (isMonoApplication())
            {
                return DomainsInfo[0].applications[0].name;
            }
            return "";
        }

        public static string getMonoApplicationTitle()
        {
            if (isMonoApplication())
            {
                return DomainsInfo[0].applications[0].title;
            }
            return "";
        }

        public static csiVersionInfo getMonoApplicationVersionInfo()
        {
            if (isMonoApplication())
            {
                ISubComponent application = app.appClass;
                if (!Equals(application, null))
                    return new csiVersionInfo(app.getCode(), app.getVersion());
                // In a mono application a missing appClass throws; otherwise the method returns
                // null.
                throw new Exception("impossibile creare l'applicazione " + DomainsInfo[0].applications[0].code);
            }
            return null;
        }

        public static string getMultiApplicationCode(int domain, int app)
        {
            return DomainsInfo[domain - 1].applications[app - 1].code;
        }

        public static string getMultiApplicationName(int domain, int app)
        {
            return DomainsInfo[domain - 1].applications[app - 1].name;
        }

        public static string getMultiApplicationTitle(int domain, int app)
        {
            return DomainsInfo[domain - 1].applications[app - 1].title;
        }

        public static csiComponent openArchivio(string tipo)
        {
            csiComponent compArchivio = null;

            // The archive path comes from the "Archivi.<tipo>" setting and falls back to the
            // configured archive file.
            string tipoFile = csiConfig.getValue("Archivi." + tipo, getArchivioPath(tipo));
            if (File.Exists(tipoFile))
            {
                int ot = csiComponent.getTypeCsiFile(tipoFile);
                // Only files of type 0 open as archives; other types return null.
                if (ot == 0)
                {
                    // An archive that is already open is reused rather than loaded twice.
                    compArchivio = getDomainByFilename(tipoFile);
                    if (compArchivio == null)
                    {
                        compArchivio = createDomain(0, true, tipo);
                        if (compArchivio != null)
                        {
                            compArchivio.setRootImage(114);
                            compArchivio.handleCommand = handleCommand;
                            compArchivio.handleCommandCAD = handleCommandCAD;
                            compArchivio.handleCommandGIS = handleCommandGIS;
                            compArchivio.handleCommandBridge = handleCommandBridge;
                            compArchivio.handleCommandBIM = handleCommandBIM;
                            compArchivio.subComponents.Add(new edsApp(compArchivio));
                            compArchivio.registerObjects();
                            compArchivio.createDataSet();

                            compArchivio.LoadXMLIni(getFileNameXMLIni(null), "Archivio.Library." + tipo, "");
                            try
                            {
                                // Only EvaluateException is caught. In that case the component is
                                // still returned and stays in Domains; other exceptions propagate.
                                compArchivio.Load(tipoFile);
                            }
                            catch (EvaluateException ex)
                            {
                                csiActionCommand.ShowMessage(null, null, "Impossibile leggere il file: " + ex.Message);
                            }
                        }
                    }
                }
            }

            return compArchivio;
        }

        public static csiComponent OpenArchivioComponent(string filename, string tipo)
        {
            csiComponent comp = null;
            int ot = csiComponent.getTypeCsiFile(filename);
            if (ot < 0)
            {
                csiActionCommand.ShowMessage(last, last, "Il file non è valido");
                return comp;
            }
            // The empty tArchivio makes the configuration's archive modes apply.
            comp = createDomainByFile(ot, true, "");
            if (Equals(comp, null))
                return comp;

            try
            {
                comp.Load(filename, false);
            }
            catch (EvaluateException ex)
            {
                csiActionCommand cmd = new csiActionCommand(comp, last);
                cmd.ShowError("Impossibile leggere il file: " + ex.Message);
                // A component is returned even when loading failed, and it stays in Domains.
                return comp;
            }
            catch (Exception ex)
            {
                csiActionCommand cmd = new csiActionCommand(comp, last);
                cmd.ShowError("Impossibile leggere il file: " + ex.Message);
                return comp;
            }
            string ext = Path.GetExtension(filename);
            comp.LoadViews(getFileNameXMLIni(null));
            comp.LoadXMLIni(getFileNameXMLIni(null), "Archivio.Library." + tipo, ext);

            csiActionCommand.ShowTreeView(comp, last, comp.getActiveFileName(1));

            comp.AppName = getAppName();
            comp.DocumentAuthor = csiConfig.getValue("Document.Author", "");

            return comp;
        }

        public static csiComponent NewCsiComponent(string domainName)
        {
            csiDomainInfo info = findDomain(domainName);
            if (info != null)
            {
                try
                {
                    return CreateNewComponent(info);
                }
                catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(last, last, "Impossibile creare il componente: " + ex.Message);
                }
            }
            return null;
        }

        public static csiComponent CreateNewComponent(csiDomainInfo domainInfo)
        {
            // The domain name compares case-insensitively. The CAD branch copies the default
            // drawing to the chosen .dwg and then creates a model beside it with the same base
            // name: "plan.dwg" gives "plan.cad". It always returns null; the new model is shown
            // through ShowCAD2D instead.
            if (domainInfo.name.ToLower() == "cad")
            {
                string title = "Salva file dwg";
                string filter = "File dwg|*.dwg";
                string ext = "dwg";
                string fileName = csiActionCommand.SaveFileDialog(csiTaskManager.last, csiTaskManager.mainForm, title, filter);
                if (fileName != "")
                {
                    string miofile = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default.dwg";
                    File.Copy(miofile, fileName, true);
                    string cadName = Path.ChangeExtension(fileName, "cad");

                    csiComponent failed = CreateNewComponent(domainInfo, cadName, false);
                    if (failed != null)
                        csiActionCommand.ShowCAD2D(failed, mainForm, fileName);
                }
                return null;
            }
            else
            {
                string title = "Salva componente";
                string filter = "Documento " + domainInfo.name + "|*." + domainInfo.extension;
                string ext = domainInfo.extension;
                string fileName = csiActionCommand.SaveFileDialog(csiTaskManager.last, mainForm, title, filter);

                return CreateNewComponent(domainInfo, fileName, true);
            }
        }
    
        public static csiComponent CreateNewComponent(csiDomainInfo domainInfo, string fileName, bool bStartWorkflow)
        {
		    // An empty file name returns null without creating anything.
		    if (!fileName.Equals(""))
            {
                string ext = domainInfo.extension;
                string miofile = "";
                if (isMonoApplication())
                    miofile = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + ext;
                else
                    miofile = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + ext;
                // The chosen file is overwritten by the module's default model.
                File.Copy(miofile, fileName, true);

                // Verifica esistenza defaults
                if (File.Exists(fileName + ".default"))
                    File.Delete(fileName + ".default");
                if (File.Exists(miofile + ".default"))
                    File.Copy(miofile + ".default", fileName + ".default", true);
		
                bool bhide = false;
                // cad models open hidden.
                if (ext == "cad")
                    bhide = true;
                csiComponent component = OpenCsiComponent(mainForm, fileName, true, bhide);
                // The workflow starts only when the open succeeded and the caller asked for it.
                if (component != null & bStartWorkflow)
                    component.startWorkflow();

                return component;
            }
            return null;
	    }
    
        public static bool checkSubComponent(ISubComponent[] subComponents)
        {
            // True if at least one entry is non-null; an empty array gives false.
            foreach (ISubComponent sc in subComponents)
                if (!Equals(sc, null))
                    return true;

            return false;
	    }
    
        public static csiComponent OpenCsiComponent(object sender, string filename, bool bNew, bool bHide)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                csiActionCommand.ShowMessage(null, null, "Impossibile caricare il file: " + filename);
                return null;
            }

            csiComponent component = null;
            int ot = csiComponent.getTypeCsiFile(filename);
            if (ot < 0)
            {
                csiActionCommand.ShowMessage(null, null, "Il file non è valido");
                return null;
            }
            else
            {
                // A file type with no configured driver is refused before any component is
                // created.
                if (getDomainDriver(Math.Abs(ot)).Equals(""))
                {
                    csiActionCommand.ShowMessage(null, null, "Impossibile caricare il file: " + filename);
                    return null;
                }
            }

            string ext = Path.GetExtension(filename);

            bool bApp = false;
            // ext keeps its leading dot, so Substring(1) turns ".fgn" into "fgn". A file name with
            // no extension gives "", and Substring(1) then throws ArgumentOutOfRangeException.
            bApp = app.getDomainEnabled(ext.Substring(1));
            if ((!bApp) & (test))
                if (app.getDomainTest(ext.Substring(1)))
                    bApp = true;
            // A domain that is not enabled, and not test-enabled in test mode, returns null
            // without any message, unlike the checks above.
            if (!bApp)
                return null;

            List<csiConfigObject> listConfig = getDomainApplicationConfigObjs(ot, ext.Substring(1), 1);

            // The component is added to Domains here, before Load. The early returns after a load
            // or view error below leave it registered.
            component = createDomainByFile(ot, true, "");
            if (component != null)
            {
                component.FileName = filename;
                component.handleCommand = handleCommand;
                component.handleCommandCAD = handleCommandCAD;
                component.handleCommandGIS = handleCommandGIS;
                component.handleCommandBridge = handleCommandBridge;
                component.handleCommandBIM = handleCommandBIM;

                // When no handler has been assigned, commands go to the console command manager.
                if (handleCommand == null)
                    component.handleCommand = new csiComponent.handleCommandFunction(csiConsoleCommandManager.handleCommand);

                component.subComponents.Add(new edsApp(component));

                if (!Equals(listConfig, null))
                {
                    foreach (csiConfigObject co in listConfig)
                    {
                        // First pass: a config type the component does not know yet is registered
                        // by name before registerObjects runs.
                        co.ot_type = component.getCsiTypeByName(co.typename);
                        if (co.ot_type == 0)
                            component.registerObject(co.typename, false);
                    }
                }

                // registerObjects has to come after the loop above, so that the types added there
                // are part of the registration.
                component.registerObjects();

                if (!Equals(listConfig, null))
                {
                    // Second pass: types registered in the first pass only get their type number
                    // now. Entries already resolved keep theirs.
                    foreach (csiConfigObject co in listConfig)
                    {
                        if (co.ot_type == 0)
                            co.ot_type = component.getCsiTypeByName(co.typename);
                    }
                }

                if (!Equals(listConfig, null))
                {
                    foreach (csiConfigObject co in listConfig)
                    {
                        if (co.accesslist.Count > 0)
                        {
                            foreach (csiObjectAccess oa in co.accesslist)
                            {
                                // Each access entry is copied with the owning config type's name
                                // and number in place of its own. The copy is then merged into the
                                // access list of the type the entry names.
                                oa.ot_type = component.getCsiTypeByName(oa.typename);
                                List<csiObjectAccess> l = component.getAccessList(oa.ot_type);
                                if (!Equals(l, null))
                                {
                                    csiObjectAccess x = new csiObjectAccess(oa);
                                    x.typename = co.typename;
                                    x.ot_type = co.ot_type;

                                    int ott = oa.ot_type;
                                    component.checkObjectAccessList(l, x);

                                    component.checkAccessList(ott, l);
                                }
                            }
                        }
                    }
                }

                if (!Equals(listConfig, null))
                {
                    foreach (csiConfigObject co in listConfig)
                    {
                        // Only config objects that resolved to a positive type are indexed.
                        // Unresolved ones stay out of csiConfigObjects and are also skipped by
                        // the single-object check below.
                        if (co.ot_type > 0)
                            component.csiConfigObjects.Add(co.ot_type, co);
                    }
                }
            }

            if (Equals(component, null))
                return null;

            component.app = app;
            component.bTesting = test;
            app.bTest = test;

            // Comuni and the shared archives are opened before Load only for visible opens.
            // Tipibase is opened for hidden ones too.
            if (!bHide)
            {
                try
                {
                    component.cmpComuni = openArchivio("comuni");
                }
                catch (EvaluateException)
                {
                }
                try
                {
                    LoadSharedFiles(component);
                }
                catch (EvaluateException)
                {
                }
            }
            try
            {
                component.cmpTipiBase = openArchivio("tipibase");
            }
            catch (EvaluateException)
            {
            }

            try
            {
                component.Load(filename, bNew);
            }
            catch (EvaluateException ex)
            {
                csiActionCommand cmd = new csiActionCommand(component, mainForm);
                cmd.ShowError("Impossibile leggere il file: " + ex.Message);
                return component;
            }
            catch (Exception ex)
            {
                csiActionCommand cmd = new csiActionCommand(component, mainForm);
                cmd.ShowError("Impossibile leggere il file: " + ex.Message);
                return component;
            }

            try
            {
                // LoadSharedFiles runs again after Load regardless of bHide, so hidden opens also
                // get their external archives.
                LoadSharedFiles(component);
            }
            catch (EvaluateException)
            {
            }

            if (!Equals(listConfig, null))
            {
                foreach (csiConfigObject co in listConfig)
                {
                    if ((co.ot_type > 0) && (co.bCheckSingle))
                        component.checkSingleObj(co.ot_type);
                }
            }

            string fileNameViews = EdsDIR + "\\modules\\" + component.app.code + "\\etc\\tree.xml";
            try
            {
                // Mono application and mono domain read tree views from the module's own tree.xml.
                // A multi-domain setup reads the component's ini file instead. Any exception ends
                // the open with null.
                if (isMonoApplication())
                    component.LoadViews(fileNameViews);
                else if (isMonoDomain())
                    component.LoadViews(fileNameViews);
                else
                    component.LoadViews(component.getFileNameXMLIni());
            }
            catch (Exception)
            {
                csiActionCommand.ShowMessage(component, null, "Configurazione errata. Contattare l'assistenza");
                return null;
            }

            int n = component.getTreeViewsCount();
            if (isMonoApplication() && (n > 1))
            {
                string nameApp = getMonoApplicationName() + "." + component.getDriverName();
                // The section name joins the application name, the driver and the extension with
                // its dot: name "A", driver "D" and ext ".x" give "A.D.x".
                nameApp = nameApp + ext;
                component.LoadXMLIni(fileNameViews, nameApp, ext);
            }
            else if (isMonoDomain() && (n > 1))
            {
            }
            else
            {
                // Outside the two mono cases, the code of the first domain's first application
                // takes the place of the name. The path still comes from component.app.code.
                string nameApp = getMonoApplicationCode() + "." + component.getDriverName();
                nameApp = nameApp + ext;
                component.LoadXMLIni(fileNameViews, nameApp, ext);
            }

            if (!bHide)
                csiActionCommand.ShowTreeView(component, mainForm, component.getActiveFileName(1));

            component.AppName = getAppName();
            component.DocumentAuthor = csiConfig.getValue("Document.Author", "");

            if (!bHide)
            {
                if (csiConfig.getValue("SaveViews", false))
                    component.loadOpenViews();
            }

            List<csiActionObject> listAction = getDomainApplicationStartupActions(ot, ext.Substring(1), 1);
            if (listAction != null)
            {
                // Startup actions run on every open, including hidden opens of shared archives.
                foreach (csiActionObject ca in listAction)
                    ca.run(component);
            }

            app.onOpen(component.getModelExt());

            // last always points at the most recently opened component and is used as owner for
            // later messages.
            last = component;
            
            return component;
        }

        private static void LoadSharedFiles(csiComponent component)
        {
            csiFileInfo info = component.getFileInfo();
            if (info != null)
            {
                // For each external archive, an empty path opens the suite archive of that kind,
                // and a set path opens that file hidden. Territorio has no suite default.
                if (info.isTipologieExternal())
                {
                    if (info.tipologie.Equals(""))
                        component.cmpTipologie = openArchivio("tipologie");
                    else
                        component.cmpTipologie = OpenCsiComponent(null, info.tipologie, false, true);
                }
                if (info.isAnagraficaExternal())
                {
                    if (info.anagrafica.Equals(""))
                        component.cmpAnagrafica = openArchivio("anagrafica");
                    else
                        component.cmpAnagrafica = OpenCsiComponent(null, info.anagrafica, false, true);
                }
                if (info.isPrezziExternal())
                {
                    if (info.prezzi.Equals(""))
                        component.cmpPrezzi = openArchivio("prezzi");
                    else
                        component.cmpPrezzi = OpenCsiComponent(null, info.prezzi, false, true);
                }
                if (info.isTerritorioExternal())
                {
                    if (!info.territorio.Equals(""))
                        component.cmpTerritorio = OpenCsiComponent(null, info.territorio, false, true);
                }
                // These modes overwrite the ones createDomainByFile took from the configuration.
                component.dbmAnagrafica = info.getDbmMode("anagrafica");
                component.dbmTipologie = info.getDbmMode("tipologie");
                component.dbmPrezzi = info.getDbmMode("prezzi");
            }
        }

        public static string getArchivioPath(string tipo)
        {
            csiArchiveInfo ai = null;
            if (Archives.TryGetValue(tipo, out ai))
            {
                // A bare file name lives in the shared folder: "tipologie.tip" gives EdsDIR +
                // "\shared\tipologie.tip". A name with a directory is used as is, and an unknown
                // kind gives "".
                if (Path.GetDirectoryName(ai.filename).Equals(""))
                    return getSharedPath() + "\\" + ai.filename;
                return ai.filename;
            }
            return "";
        }

        public static string GetArchivioPath(string tipo)
        {
            return getArchivioPath(tipo);
        }

        public static edsMenu loadMenu()
        {
            menu = new edsMenu();

            //main
            menu.mnuMain = new csiMenu("Generale", "0", new ImageSource("exit"));
            menu.mnuMain.items.Add(new csiMenu("Nuovo", "NewModel", new ImageSource("new")));
            menu.mnuMain.items.Add(new csiMenu("Apri", "OpenModel", new ImageSource("open")));
            menu.mnuMain.items.Add(new csiMenu("Progetti recenti", "OpenRecently", new ImageSource("recent")));
            menu.mnuMain.items.Add(new csiMenu("Esci", "Exit", new ImageSource("exit")));

            menu.mnuMainArchivi = new csiMenu("Apri Archivio", "0", new ImageSource("typologies"));
            menu.mnuMainArchivi.items.Add(new csiMenu("Comuni", "ArchivioComuni", new ImageSource("comuni")));
            menu.mnuMainArchivi.items.Add(new csiMenu("Tipi", "ArchivioTipi", new ImageSource("types")));
            menu.mnuMainArchivi.items.Add(new csiMenu("Tipologie", "ArchivioTipologie", new ImageSource("typologies")));
            menu.mnuMainArchivi.items.Add(new csiMenu("Anagrafica", "ArchivioAnagrafica", new ImageSource("anagrafica")));
            menu.mnuMainArchivi.items.Add(new csiMenu("Prezzi", "ArchivioPrezzi", new ImageSource("price")));

            menu.mnuMainView = new csiMenu("Visualizza", "0");
            menu.mnuMainView.items.Add(new csiMenu("Sovrapponi", "Overlapped"));
            menu.mnuMainView.items.Add(new csiMenu("Affianca Orizzontalmente", "Tiled"));

            menu.mnuMainService = new csiMenu("Servizio", "0", new ImageSource("options"));
            menu.mnuMainService.items.Add(new csiMenu("Attivazione", "SelectActivation", new ImageSource("activation")));
            menu.mnuMainService.items.Add(new csiMenu("Configurazione", "Configure", new ImageSource("configure")));
            menu.mnuMainService.items.Add(new csiMenu("Opzioni", "Options", new ImageSource("options")));
            
            csiMenu dirs = new csiMenu("Cartelle di installazione", "0", new ImageSource("openfind"));
            dirs.items.Add(new csiMenu("Blocchi cad", "Install.DirBlocks", new ImageSource("160")));
            dirs.items.Add(new csiMenu("Tipologie", "Install.DirTipologie", new ImageSource("typologies")));
            dirs.items.Add(new csiMenu("Immagini mappa", "Install.DirMapImages", new ImageSource("globe")));
            dirs.items.Add(new csiMenu("Esempi", "Install.DirExamples", new ImageSource("371")));
            dirs.items.Add(new csiMenu("Template di stampa", "Install.DirPrintTemplates", new ImageSource("docx")));
            menu.mnuMainService.items.Add(dirs);

            menu.mnuMainHelp = new csiMenu("?", "0", new ImageSource("info"));
            menu.mnuMainHelp.items.Add(new csiMenu("Help", "Help", new ImageSource("help")));
            menu.mnuMainHelp.items.Add(new csiMenu("Filmati", "Video", new ImageSource("video")));
            menu.mnuMainHelp.items.Add(new csiMenu("Manuale", "Manual", new ImageSource("manuale")));
            menu.mnuMainHelp.items.Add(new csiMenu("Sito", "Site", new ImageSource("website")));
            menu.mnuMainHelp.items.Add(new csiMenu("Informazioni", "Info", new ImageSource("info")));

            // tree
            menu.mnuTree = new csiMenu("Progetto", "0", new ImageSource("save"));
            menu.mnuTree.items.Add(new csiMenu("Salva", "Save", new ImageSource("save")));
            menu.mnuTree.items.Add(new csiMenu("Aggiorna", "RefreshTree", new ImageSource("update")));

            csiMenu menuExtra = new csiMenu("Extra", "0", new ImageSource("saveas"));
            menuExtra.items.Add(new csiMenu("Salva come", "SaveAs", new ImageSource("saveas")));
            menuExtra.items.Add(new csiMenu("Salva default", "SaveAsDefault", new ImageSource("save")));
            // test must already be set when the menu is built; initialize assigns it before
            // calling loadMenu.
            if (test)
                menuExtra.items.Add(new csiMenu("Salva Json", "SaveAsJson", new ImageSource("save")));
            menuExtra.items.Add(new csiMenu("Apri default", "OpenDefault", new ImageSource("open")));
            menuExtra.items.Add(new csiMenu("Stili", "ShowStyles", csiComponent.getImage("_35"), csiComponent.getImage("_35l")));
            menuExtra.items.Add(new csiMenu("Stili Etichetta", "ShowTagStyles", csiComponent.getImage("_1062"), csiComponent.getImage("_1062l")));
            menu.mnuTree.items.Add(menuExtra);

            menu.mnuTree.items.Add(new csiMenu("Limiti", "DemoLimits", new ImageSource("demo")));

            menu.mnuTreeCmd = new csiMenu("Azioni", "0");

            //list
            menu.mnuList = new csiMenu("Generale", "0", new ImageSource("list"));
            menu.mnuList.items.Add(new csiMenu("Nuovo", "List.New", new ImageSource("new")));
            menu.mnuList.items.Add(new csiMenu("Elimina", "List.Remove", new ImageSource("trash")));
            menu.mnuList.items.Add(new csiMenu("Opzioni", "List.Options", new ImageSource("options")));
            menu.mnuList.items.Add(new csiMenu("Importa dati", "List.Import", new ImageSource("import")));
            menu.mnuList.items.Add(new csiMenu("Esporta dati", "List.Export", new ImageSource("export")));
            menu.mnuList.items.Add(new csiMenu("Visualizza", "List.PrintPdf", new ImageSource("pdf")));
            menu.mnuList.items.Add(new csiMenu("Modifica", "List.PrintDoc", new ImageSource("docx")));
            menu.mnuList.items.Add(new csiMenu("Default", "List.ChangeDefault", "Cambia default", new ImageSource("property")));
            menu.mnuList.items.Add(new csiMenu("Cerca", "List.Search", new ImageSource("search")));
            menu.mnuList.items.Add(new csiMenu("Sposta su", "List.Up", new ImageSource("up")));
            menu.mnuList.items.Add(new csiMenu("Sposta giù", "List.Down", new ImageSource("down")));
            menu.mnuList.items.Add(new csiMenu("Help", "List.Help", new ImageSource("help")));
            menu.mnuList.items.Add(new csiMenu("Undo", "List.Undo", new ImageSource("undo")));
            menu.mnuList.items.Add(new csiMenu("Redo", "List.Redo", new ImageSource("redo")));

            menu.mnuListFilters = new csiMenu("Filtri", "0", new ImageSource("filter"));
            menu.mnuListFilters.items.Add(new csiMenu("Seleziona", "List.Filter", new ImageSource("filter")));
            menu.mnuListFilters.items.Add(new csiMenu("Disabilita", "Filter.Disable", new ImageSource("filter")));
            csiMenu mnuListRowFilters = new csiMenu("Filtri", "0", new ImageSource("filter"));
            mnuListRowFilters.items.Add(new csiMenu("=", "Filter.E", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new csiMenu("<=", "Filter.LE", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new csiMenu(">=", "Filter.GE", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new csiMenu("<", "Filter.L", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new csiMenu(">", "Filter.G", new ImageSource("filter")));
            menu.mnuListFilters.items.Add(mnuListRowFilters);

            menu.mnuListCmd = new csiMenu("Azioni", "0");

            //edit
            menu.mnuEdit = new csiMenu("Generale", "0", new ImageSource("edit"));
            menu.mnuEdit.items.Add(new csiMenu("Help", "Edit.Help", new ImageSource("help")));
            menu.mnuEdit.items.Add(new csiMenu("Visualizza", "Edit.PrintPdf", new ImageSource("pdf")));
            menu.mnuEdit.items.Add(new csiMenu("Modifica", "Edit.PrintDoc", new ImageSource("docx")));
            menu.mnuEdit.items.Add(new csiMenu("Proprietà estese", "Edit.ToogleProps", new ImageSource("tags")));

            menu.mnuEditNavigator = new csiMenu("Naviga", "0", new ImageSource("first"));
            menu.mnuEditNavigator.items.Add(new csiMenu("Primo", "Navigator.First", new ImageSource("first")));
            menu.mnuEditNavigator.items.Add(new csiMenu("Precedente", "Navigator.Previous", new ImageSource("previous")));
            menu.mnuEditNavigator.items.Add(new csiMenu("Successivo", "Navigator.Next", new ImageSource("next")));
            menu.mnuEditNavigator.items.Add(new csiMenu("Ultimo", "Navigator.Last", new ImageSource("last")));

            menu.mnuEditCmd = new csiMenu("Azioni", "0");

            // cad

            // generale
            menu.mnuCadGenerale = new csiMenu("Generale", "0", new ImageSource("CadDefault"));
            menu.mnuCadGenerale.items.Add(new csiMenu("Salva", "Cad.Save", new ImageSource("save")));
            menu.mnuCadGenerale.items.Add(new csiMenu("Esporta", "Cad.Export", new ImageSource("export")));
            menu.mnuCadGenerale.items.Add(new csiMenu("Stampa", "Cad.Print", new ImageSource("print")));
            menu.mnuCadGenerale.items.Add(new csiMenu("Apri in VdfCad", "Cad.VdfCAD", new ImageSource("vdfCAD")));
            menu.mnuCadGenerale.items.Add(new csiMenu("Apri in Cad", "Cad.Default", new ImageSource("CadDefault")));
            menu.mnuCadGenerale.items.Add(new csiMenu("Impostazioni", "Cad.Properties", new ImageSource("cad.selectedproperty")));

            menu.mnuCadModifica = new csiMenu("Modifica", "0", new ImageSource("cad.undo"));
            menu.mnuCadModifica.items.Add(new csiMenu("Undo", "Cad.Undo", new ImageSource("cad.undo")));
            menu.mnuCadModifica.items.Add(new csiMenu("Redo", "Cad.Redo", new ImageSource("cad.redo")));
            menu.mnuCadModifica.items.Add(new csiMenu("Taglia", "Cad.Cut", new ImageSource("cad.cut")));
            menu.mnuCadModifica.items.Add(new csiMenu("Copia", "Cad.Copy", new ImageSource("cad.copy")));
            menu.mnuCadModifica.items.Add(new csiMenu("Incolla", "Cad.Paste", new ImageSource("cad.paste")));

            menu.mnuCadStrumenti = new csiMenu("Strumenti", "0", new ImageSource("cad.area"));
            menu.mnuCadStrumenti.items.Add(new csiMenu("Posizione", "Cad.Position", new ImageSource("cad.position")));
            menu.mnuCadStrumenti.items.Add(new csiMenu("Distanza", "Cad.Dist", new ImageSource("cad.dist")));
            menu.mnuCadStrumenti.items.Add(new csiMenu("Area", "Cad.Area", new ImageSource("cad.area")));
            menu.mnuCadStrumenti.items.Add(new csiMenu("Porta in primo piano", "Cad.BringToFront", new ImageSource("cad.bringtofront")));
            menu.mnuCadStrumenti.items.Add(new csiMenu("Porta sullo sfondo", "Cad.SendToBack", new ImageSource("cad.sendtoback")));
            
            menu.mnuCadFormato = new csiMenu("Formato", "0", new ImageSource("cad.layers"));
            menu.mnuCadFormato.items.Add(new csiMenu("Layers", "Cad.Layers", new ImageSource("cad.layers")));
            menu.mnuCadFormato.items.Add(new csiMenu("Modalità OSNAP", "Cad.OSNAP", new ImageSource("cad.osnaps")));
            menu.mnuCadFormato.items.Add(new csiMenu("Stili di testo", "Cad.TextStyles", new ImageSource("cad.textstyles")));
            menu.mnuCadFormato.items.Add(new csiMenu("Stili di punto", "Cad.PointStyles", new ImageSource("cad.pointstyle")));
            menu.mnuCadFormato.items.Add(new csiMenu("Stili quotature", "Cad.DimStyles", new ImageSource("cad.dimstyles")));
            menu.mnuCadFormato.items.Add(new csiMenu("Stili multilinea", "Cad.MultilineStyles", new ImageSource("cad.multilinestyles")));
            menu.mnuCadFormato.items.Add(new csiMenu("Riferimenti esterni", "Cad.XRef", new ImageSource("cad.xrefs")));
            menu.mnuCadFormato.items.Add(new csiMenu("Gestione immagini", "Cad.Images", new ImageSource("cad.image.manager")));

            menu.mnuCadNavigator = new csiMenu("Naviga", "0", new ImageSource("first"));
            menu.mnuCadNavigator.items.Add(new csiMenu("Primo", "Cad.First", new ImageSource("first")));
            menu.mnuCadNavigator.items.Add(new csiMenu("Precedente", "Cad.Previous", new ImageSource("previous")));
            menu.mnuCadNavigator.items.Add(new csiMenu("Successivo", "Cad.Next", new ImageSource("next")));
            menu.mnuCadNavigator.items.Add(new csiMenu("Ultimo", "Cad.Last", new ImageSource("last")));

            
            menu.mnuCadModel = new csiMenu("Model", "0", new ImageSource("cad.setupview"));
            menu.mnuCadModel.items.Add(new csiMenu("Modello|Definizione profili|Verifica idraulica", "CadSottovista"));
            menu.mnuCadModel.items.Add(new csiMenu("Rigenera", "Cad.Regen", new ImageSource("regen")));
            menu.mnuCadModel.items.Add(new csiMenu("On/Off", "Cad.ToogleBackground", "On/Off sfondo", new ImageSource("cad.tooglebackground")));

            csiMenu mnuCadModelView = new csiMenu("Vista", "Cad", new ImageSource("cad.setupview"));
            mnuCadModelView.items.Add(new csiMenu("Impostazione disegno", "Cad.SetBackground", new ImageSource("options")));
            mnuCadModelView.items.Add(new csiMenu("Filtro colore", "Cad.FiltroColore", new ImageSource("cad.filtrocolore")));
            mnuCadModelView.items.Add(new csiMenu("Tema", "Cad.Tema", new ImageSource("cad.thema")));
            mnuCadModelView.items.Add(new csiMenu("Esplora dati", "Cad.DataExplorer", new ImageSource("cad.exploredata")));
            mnuCadModelView.items.Add(new csiMenu("Blocca/Sblocca", "ToogleMDI", new ImageSource("lock")));
            mnuCadModelView.items.Add(new csiMenu("Cmd", "Cad.ToogleCmdLine", new ImageSource("cmd")));
            mnuCadModelView.items.Add(new csiMenu("Inserisci vista", "Cad.InsertView", new ImageSource("cad.setupview")));
            mnuCadModelView.items.Add(new csiMenu("Esporta DTM", "Cad.ExportDTM", new ImageSource("454")));
            menu.mnuCadModel.items.Add(mnuCadModelView);
            menu.mnuCadModel.items.Add(new csiMenu("Salva", "Cad.Save", new ImageSource("save")));
            menu.mnuCadModel.items.Add(new csiMenu("Layers", "Cad.Layers", new ImageSource("cad.layers")));

            menu.mnuCadCmd = new csiMenu("Azioni", "0");
            menu.mnuCadCreate = new csiMenu("Crea", "0");
            menu.mnuCadSelection = new csiMenu("Selezione", "0");

            // disegna
            menu.mnuCadDisegna = new csiMenu("Disegna", "0", new ImageSource("draw"));
            menu.mnuCadDisegna.items.Add(new csiMenu("Linea", "Cad.Line", new ImageSource("Line")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Arco", "Cad.Arc", new ImageSource("cad.arc")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Cerchio", "Cad.Circle", new ImageSource("cad.circle")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Ellisse", "Cad.Ellipse", new ImageSource("cad.ellipse")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Rettangolo", "Cad.Rect", new ImageSource("cad.rect")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Polilinea", "Cad.Polyline", new ImageSource("cad.polyline")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Testo", "Cad.Text", new ImageSource("cad.text")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Testo multiline", "Cad.MText", new ImageSource("cad.mtext")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Immagine", "Cad.Image", new ImageSource("cad.image")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Linea di costruzione", "Cad.XLine", new ImageSource("XLine")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Multilinea", "Cad.Multiline", new ImageSource("cad.multiline")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Quotatura orizzontale", "Cad.DimRotatedHor", new ImageSource("cad.dimH")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Quotatura verticale", "Cad.DimRotatedVer", new ImageSource("cad.dimV")));
            menu.mnuCadDisegna.items.Add(new csiMenu("Inserisci blocco", "Cad.Insert", new ImageSource("cad.insert.block")));

            // trasforma
            menu.mnuCadTrasforma = new csiMenu("Trasforma", "0", new ImageSource("Erase"));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Elimina", "Cad.Erase", new ImageSource("Erase")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Copia", "Cad.Copy", new ImageSource("cad.copy")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Sposta", "Cad.Move", new ImageSource("cad.move")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Trim", "Cad.Trim", new ImageSource("Trim")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Estendi", "Cad.Extend", new ImageSource("cad.extend")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Break", "Cad.Break", new ImageSource("cad.break")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Scala", "Cad.Scale", new ImageSource("Scale")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Dividi", "Cad.Divide", new ImageSource("cad.divide")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Specchio", "Cad.Mirror", new ImageSource("cad.mirror")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Offset", "Cad.Offset", new ImageSource("cad.offset")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Serie", "Cad.Array", new ImageSource("cad.array")));
            menu.mnuCadTrasforma.items.Add(new csiMenu("Esplodi", "Cad.Explode", new ImageSource("cad.explode")));

            // visualizza
            menu.mnuCadVisualizza = new csiMenu("Visualizza", "0", new ImageSource("ZoomW"));
            menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Finestra", "Cad.ZoomW", new ImageSource("ZoomW")));
            menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Estensione", "Cad.ZoomE", new ImageSource("ZoomE")));
            menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom In", "Cad.ZoomIn", new ImageSource("ZoomIn")));
            menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Out", "Cad.ZoomOut", new ImageSource("ZoomOut")));
            menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Previous", "Cad.ZoomP", new ImageSource("cad.zoomP")));
            menu.mnuCadVisualizza.items.Add(new csiMenu("Pan", "Cad.Pan", new ImageSource("Pan")));

            // 3d
            menu.mnuCad3D = new csiMenu("3D", "0", new ImageSource("cad3d.orbit"));
            menu.mnuCad3D.items.Add(new csiMenu("Orbita", "Cad3D.View3DVRot", new ImageSource("cad3d.orbit")));
            menu.mnuCad3D.items.Add(new csiMenu("Nascondi", "Cad3D.View3DHide", new ImageSource("cad3d.hide")));
            menu.mnuCad3D.items.Add(new csiMenu("Ombra lati", "Cad3D.View3DShadeOn", new ImageSource("cad3d.shadeon")));
            menu.mnuCad3D.items.Add(new csiMenu("Ombra", "Cad3D.View3DShade", new ImageSource("cad3d.shade")));
            menu.mnuCad3D.items.Add(new csiMenu("Wire", "Cad3D.View3DWire", new ImageSource("cad3d.wire")));
            menu.mnuCad3D.items.Add(new csiMenu("Render", "Cad3D.View3DRender", new ImageSource("cad3d.render")));
            menu.mnuCad3D.items.Add(new csiMenu("Indietro", "Cad3D.View3DVBack", new ImageSource("cad3d.back")));
            menu.mnuCad3D.items.Add(new csiMenu("Sotto", "Cad3D.View3DVBottom", new ImageSource("cad3d.bottom")));
            menu.mnuCad3D.items.Add(new csiMenu("Di fronte", "Cad3D.View3DVFront", new ImageSource("cad3d.front")));
            menu.mnuCad3D.items.Add(new csiMenu("Sinistra", "Cad3D.View3DVLeft", new ImageSource("cad3d.left")));
            menu.mnuCad3D.items.Add(new csiMenu("Right", "Cad3D.View3DVRight", new ImageSource("cad3d.right")));
            menu.mnuCad3D.items.Add(new csiMenu("Top", "Cad3D.View3DVTop", new ImageSource("cad3d.top")));

            // map
            menu.mnuMapModel = new csiMenu("Vista", "0", new ImageSource("map"));
            menu.mnuMapModel.items.Add(new csiMenu("Zoom territorio", "Map.ZoomC", new ImageSource("ZoomE")));
            menu.mnuMapModel.items.Add(new csiMenu("Rigenera", "Map.Regen", new ImageSource("Regen")));
            menu.mnuMapModel.items.Add(new csiMenu("Attiva Territorio", "Map.ToogleC", new ImageSource("1281")));
            menu.mnuMapModel.items.Add(new csiMenu("Google Earth", "Map.ExportToGE", new ImageSource("globe")));
            menu.mnuMapModel.items.Add(new csiMenu("Imposta territorio", "Map.SetToContainer", new ImageSource("")));
            menu.mnuMapModel.items.Add(new csiMenu("Cambia mappa", "Map.ToogleTypeMap", new ImageSource("319")));
            menu.mnuMapCmd = new csiMenu("Azioni", "0");
            menu.mnuMapCreate = new csiMenu("Crea", "0");
            menu.mnuMapSelection = new csiMenu("Selezione", "0");

            // barre
            menu.mainBarra = new csiMenu("mainBarra", "0");
            menu.mainBarra.items.Add(new csiMenu("Nuovo", "NewModel", csiComponent.getImage("new")));
            menu.mainBarra.items.Add(new csiMenu("Apri", "OpenModel", csiComponent.getImage("open")));
            menu.mainBarra.items.Add(new csiMenu("Salva", "SaveModel", csiComponent.getImage("save")));
            menu.mainBarra.items.Add(new csiMenu("Aiuto", "MainHelp", csiComponent.getImage("help")));
            menu.mainBarra.items.Add(new csiMenu("-", "0"));
            menu.mainBarra.items.Add(new csiMenu("GIS", "GISTool", csiComponent.getImage("_2005")));
            menu.mainBarra.items.Add(new csiMenu("Cad", "CADTool", csiComponent.getImage("_2006")));
            menu.mainBarra.items.Add(new csiMenu("Ifc", "IfcTool", csiComponent.getImage("_2007")));
            menu.mainBarra.items.Add(new csiMenu("Epanet", "EPANETTool", csiComponent.getImage("_2008")));
            menu.mainBarra.items.Add(new csiMenu("Swmm", "SWMMTool", csiComponent.getImage("_2009")));

            menu.resourceBarra = new csiMenu("resourceBarra", "0");

            // The resources model is opened hidden from the shared folder, which is why
            // UpdateSharedLibraries runs before loadMenu in initialize. EI and SS cannot start
            // without it. Other products go on with cmpResources null, and executeTool then does
            // nothing.
            cmpResources = csiTaskManager.OpenCsiComponent(mainForm, csiTaskManager.getSharedPath() + "\\standard.mapps", false, true);
            if ((csiTaskManager.isEI() || csiTaskManager.isSS()) & cmpResources == null)
                throw new ApplicationException("Ci sono problemi nella installazione del software (#80). Contattare il servizio di assistenza");

            if (csiTaskManager.isEI())
            {
                cmpResources.subComponents.Add(new edsApp(cmpResources));

                csiMenu pl = new csiMenu("Pelo libero", "0", csiComponent.getImage("_76"), csiComponent.getImage("_76l"));
                // Tags of the form "<kind>|<argument>" are run by executeTool. Kind 0 edits the
                // single object of the named type, 1 opens a help page from the module's help
                // folder, 2 opens a file, and 3 opens the list editor of the named type. A tag of
                // "0" marks a submenu or a separator.
                pl.items.Add(new csiMenu("Verifica circolare", "0|VerIdrUniformePeloLiberoCirc", csiComponent.getImage("_76"), csiComponent.getImage("_76l")));
                pl.items.Add(new csiMenu("Verifica rettangolare", "0|VerIdrUniformePeloLiberoRett", csiComponent.getImage("_165"), csiComponent.getImage("_165l")));
                pl.items.Add(new csiMenu("Verifica trapezia", "0|VerIdrUniformePeloLiberoTrap", csiComponent.getImage("_82"), csiComponent.getImage("_82l")));
                menu.resourceBarra.items.Add(pl);
                menu.resourceBarra.items.Add(new csiMenu("Pressione", "0|VerIdrPermanentePressioneCirc", csiComponent.getImage("_1330"), csiComponent.getImage("_1330l")));
                menu.resourceBarra.items.Add(new csiMenu("Portate bacini", "0|CalcPortataBacino", csiComponent.getImage("VerQBacini16"), csiComponent.getImage("VerQBacini32")));
                menu.resourceBarra.items.Add(new csiMenu("Adduzioni sanitarie", "0|CalcAddSan", csiComponent.getImage("sink16"), csiComponent.getImage("sink32")));
                menu.resourceBarra.items.Add(new csiMenu("Scarichi sanitari", "0|CalcScarSan", csiComponent.getImage("wc16"), csiComponent.getImage("wc32")));
                menu.resourceBarra.items.Add(new csiMenu("Sollevamento fogna", "0|CalcSollevamentoFogna", csiComponent.getImage("pump16"), csiComponent.getImage("pump32")));
                menu.resourceBarra.items.Add(new csiMenu("Invarianza", "0|CalcInvarianza", csiComponent.getImage("_292"), csiComponent.getImage("_292l")));
                csiMenu caditoia = new csiMenu("Stradale", "0", csiComponent.getImage("_1227"), csiComponent.getImage("_1227l"));
                caditoia.items.Add(new csiMenu("Bocca di lupo", "0|CalcCaditoiaBoccaDiLupo", csiComponent.getImage("_1227"), csiComponent.getImage("_1227l")));
                caditoia.items.Add(new csiMenu("Griglia", "0|CalcCaditoiaGriglia", csiComponent.getImage("_1226"), csiComponent.getImage("_1226l")));
                caditoia.items.Add(new csiMenu("Cunetta", "0|CalcCunettaStradaleTriangolare", csiComponent.getImage("_1224"), csiComponent.getImage("_1224l")));
                menu.resourceBarra.items.Add(caditoia);
                menu.resourceBarra.items.Add(new csiMenu("Formule resistenza", "1|doc.FormuleResistenza.html", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
                menu.resourceBarra.items.Add(new csiMenu("Coefficienti scabrezza", "1|doc.CoefficientiScabrezza.html", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
                csiMenu epanet = new csiMenu("Epanet", "0", csiComponent.getImage("epanet16"), csiComponent.getImage("epanet32"));
                epanet.items.Add(new csiMenu("Apri", "EPANETTool", csiComponent.getImage("epanet16"), csiComponent.getImage("epanet32")));
                epanet.items.Add(new csiMenu("Manuale", "1|docs\\epanet.pdf", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
                menu.resourceBarra.items.Add(epanet);
                csiMenu swmm = new csiMenu("SWMM", "0", csiComponent.getImage("swmm16"), csiComponent.getImage("swmm32"));
                swmm.items.Add(new csiMenu("Apri", "SWMMTool", csiComponent.getImage("swmm16"), csiComponent.getImage("swmm32")));
                swmm.items.Add(new csiMenu("Manuale", "1|docs\\swmm.pdf", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
                menu.resourceBarra.items.Add(swmm);
            }
            else if (csiTaskManager.isSS())
            {
                cmpResources.subComponents.Add(new edsApp(cmpResources));

                // Studiotools
                menu.mnuStudioTools = new csiMenu("StudioTool", "0");
                menu.mnuStudioTools.items.Add(new csiMenu("Anagrafica", "3|Anagrafica", csiComponent.getImage("_1332"), csiComponent.getImage("_1332l")));
                menu.mnuStudioTools.items.Add(new csiMenu("Compenso", "0|CalcCompensoDM17", csiComponent.getImage("_259"), csiComponent.getImage("_259l")));
                menu.mnuStudioTools.items.Add(new csiMenu("Fattura", "0|CalcFatturaProfessionista", csiComponent.getImage("_347"), csiComponent.getImage("_347l")));
                menu.mnuStudioTools.items.Add(new csiMenu("Uomini giorno", "0|CalcUominiGiorno", csiComponent.getImage("_452"), csiComponent.getImage("_452l")));

                menu.mnuStudioToolsHelp = new csiMenu("StudioToolHelp", "0");
                menu.mnuStudioToolsHelp.items.Add(new csiMenu("DM17", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "docs\\Allegato_DM_17_06_2016.pdf"));

                menu.mnuStudioToolsApp = new csiMenu("StudioToolApp", "0");
                menu.mnuStudioToolsApp.items.Add(new csiMenu("Studiotools", "Component.open", csiComponent.getImage("studiotools16"), csiComponent.getImage("studiotools32"),
                    csiTaskManager.EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));

                // HydroCalc
                menu.mnuHydroCalc = new csiMenu("HydroCalc", "0");
                menu.mnuHydroCalc.items.Add(new csiMenu("Circolare", "0|VerIdrUniformePeloLiberoCirc", csiComponent.getImage("_76"), csiComponent.getImage("_76l")));
                menu.mnuHydroCalc.items.Add(new csiMenu("Rettangolare", "0|VerIdrUniformePeloLiberoRett", csiComponent.getImage("_1051"), csiComponent.getImage("_1051l")));
                menu.mnuHydroCalc.items.Add(new csiMenu("Trapezia", "0|VerIdrUniformePeloLiberoTrap", csiComponent.getImage("_82"), csiComponent.getImage("_82l")));
                menu.mnuHydroCalc.items.Add(new csiMenu("Perdite", "0|VerIdrPermanentePressioneCirc", csiComponent.getImage("_1330"), csiComponent.getImage("_1330l")));
                menu.mnuHydroCalc.items.Add(new csiMenu("Bacini", "0|CalcPortataBacino", csiComponent.getImage("_1166"), csiComponent.getImage("_1166l")));

                menu.mnuHydroCalcHelp = new csiMenu("HydroCalcHelp", "0");
                menu.mnuHydroCalcHelp.items.Add(new csiMenu("Coefficienti scabrezza", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "doc.CoefficientiScabrezza.html"));
                menu.mnuHydroCalcHelp.items.Add(new csiMenu("Formule resistenza", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "doc.FormuleResistenza.html"));

                menu.mnuHydroCalcApp = new csiMenu("HydroCalcApp", "0");
                menu.mnuHydroCalcApp.items.Add(new csiMenu("HydroCalc", "Component.open", csiComponent.getImage("hydrocalc16"), csiComponent.getImage("hydrocalc32"),
                    csiTaskManager.EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));

                // StruCalc
                menu.mnuStruCalc = new csiMenu("StruCalc", "0");
                menu.mnuStruCalc.items.Add(new csiMenu("Sito", "0|Sito", csiComponent.getImage("_457"), csiComponent.getImage("_457l")));
                menu.mnuStruCalc.items.Add(new csiMenu("Neve", "0|CalcAzioniNeve", csiComponent.getImage("_1145"), csiComponent.getImage("_1145l")));
                menu.mnuStruCalc.items.Add(new csiMenu("Vento", "0|CalcAzioniVento", csiComponent.getImage("_1144"), csiComponent.getImage("_1144l")));
                menu.mnuStruCalc.items.Add(new csiMenu("Sisma", "0|CalcAzioniSisma", csiComponent.getImage("_1146"), csiComponent.getImage("_1146l")));
                menu.mnuStruCalc.items.Add(new csiMenu("Verifica Rett", "0|CalcSLERettCAFS", "Verifica sezione rettangolare soggetta a flessione semplice",
                    csiComponent.getImage("_1103"), csiComponent.getImage("_1103l")));
                menu.mnuStruCalc.items.Add(new csiMenu("Solaio LT", "0|CalcSolaioLT", csiComponent.getImage("_188"), csiComponent.getImage("_188l")));

                menu.mnuStruCalcHelp = new csiMenu("StruCalcHelp", "0");
                menu.mnuStruCalcHelp.items.Add(new csiMenu("NTC2018", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "docs/NTC-2018 - dm 17 gennaio 2018.pdf"));
                menu.mnuStruCalcHelp.items.Add(new csiMenu("Profilati IPE", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "doc.IPE.html"));

                menu.mnuStruCalcApp = new csiMenu("StruCalcApp", "0");
                menu.mnuStruCalcApp.items.Add(new csiMenu("StruCalc", "Component.open", csiComponent.getImage("strucalc16"), csiComponent.getImage("strucalc32"),
                    csiTaskManager.EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));

                // ImpCalc
                menu.mnuImpCalc = new csiMenu("ImpCalc", "0");
                menu.mnuImpCalc.items.Add(new csiMenu("Pluviali", "0|CalcPluviali", csiComponent.getImage("_1023"), csiComponent.getImage("_1023l")));
                menu.mnuImpCalc.items.Add(new csiMenu("Adduzioni sanitarie", "0|CalcAddSan", csiComponent.getImage("sink16"), csiComponent.getImage("sink32")));
                menu.mnuImpCalc.items.Add(new csiMenu("Scarichi sanitari", "0|CalcScarSan", csiComponent.getImage("wc16"), csiComponent.getImage("wc32")));
                menu.mnuImpCalc.items.Add(new csiMenu("Carichi termici", "0|CalcCarichiTermici", csiComponent.getImage("_1133"), csiComponent.getImage("_1133l")));
                menu.mnuImpCalc.items.Add(new csiMenu("Calorifero", "0|CalcCalorifero", csiComponent.getImage("_1130"), csiComponent.getImage("_1130l")));

                menu.mnuImpCalcHelp = new csiMenu("ImpCalcHelp", "0");
                menu.mnuImpCalcHelp.items.Add(new csiMenu("Trasmittanze", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "doc.TrasmittanzeSuperfici.html"));

                menu.mnuImpCalcApp = new csiMenu("ImpCalcApp", "0");
                menu.mnuImpCalcApp.items.Add(new csiMenu("ImpCalc", "Component.open", csiComponent.getImage("impcalc16"), csiComponent.getImage("impcalc32"),
                    csiTaskManager.EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));

                // GeoCalc
                menu.mnuGeoCalc = new csiMenu("GeoCalc", "0");
                menu.mnuGeoCalc.items.Add(new csiMenu("Sito", "0|Sito", csiComponent.getImage("_457"), csiComponent.getImage("_457l")));
                menu.mnuGeoCalc.items.Add(new csiMenu("Carico limite", "0|CalcQlim", csiComponent.getImage("_1267"), csiComponent.getImage("_1267l")));
                menu.mnuGeoCalc.items.Add(new csiMenu("Tiranti", "0|CalcTiranti", "Calcolo tiranti", csiComponent.getImage("_234"), csiComponent.getImage("_234l")));
                menu.mnuGeoCalc.items.Add(new csiMenu("Portanza palo", "0|CalcPortanzaPalo", "Calcolo portanza palo", csiComponent.getImage("_200"), csiComponent.getImage("_200l")));
                menu.mnuGeoCalc.items.Add(new csiMenu("Muro c.a.", "0|CalcMuroCA", "Calcolo muro a mensola in c.a.", csiComponent.getImage("_197"), csiComponent.getImage("_197l")));
                menu.mnuGeoCalc.items.Add(new csiMenu("Parametri", "0|StimaParametriKStat", "Stima parametri K statistici",
                    csiComponent.getImage("_291"), csiComponent.getImage("_291l")));
                menu.mnuGeoCalc.items.Add(new csiMenu("Sondaggi", "3|Sondaggio", csiComponent.getImage("_1075"), csiComponent.getImage("_1075l")));

                menu.mnuGeoCalcHelp = new csiMenu("GeoCalcHelp", "0");

                menu.mnuGeoCalcApp = new csiMenu("GeoCalcApp", "0");
                menu.mnuGeoCalcApp.items.Add(new csiMenu("GeoCalc", "Component.open", csiComponent.getImage("geocalc16"), csiComponent.getImage("geocalc32"),
                    csiTaskManager.EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));

                // TopoCalc
                menu.mnuTopoCalc = new csiMenu("TopoCalc", "0");
                menu.mnuTopoCalc.items.Add(new csiMenu("Clotoide", "0|CalcClotoide", csiComponent.getImage("_1331"), csiComponent.getImage("_1331l")));
                menu.mnuTopoCalc.items.Add(new csiMenu("Trasforma", "0|CalcConversioniGeo", "Trasforma coordinate geografiche",
                    csiComponent.getImage("_457"), csiComponent.getImage("_457l")));
                menu.mnuTopoCalc.items.Add(new csiMenu("Angoli", "0|CalcConversioniAngoli", "Conversione angoli", csiComponent.getImage("_1306"), csiComponent.getImage("_1306l")));
                menu.mnuTopoCalc.items.Add(new csiMenu("Triangolo", "0|CalcTriangolo", csiComponent.getImage("_1155"), csiComponent.getImage("_1155l")));
                menu.mnuTopoCalc.items.Add(new csiMenu("Strade", "0|CalcParametriStradali", "Calcolo parametri stradali",
                    csiComponent.getImage("_1082"), csiComponent.getImage("_1082l")));

                menu.mnuTopoCalcHelp = new csiMenu("TopoCalcHelp", "0");
                menu.mnuTopoCalcHelp.items.Add(new csiMenu("DM2001", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "docs\\DM2001.Strade.pdf"));

                menu.mnuTopoCalcApp = new csiMenu("TopoCalcApp", "0");
                menu.mnuTopoCalcApp.items.Add(new csiMenu("TopoCalc", "Component.open", csiComponent.getImage("topocalc16"), csiComponent.getImage("topocalc32"),
                    csiTaskManager.EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));

                // For SS, resource bar entries appear only for domains enabled in the licence. The
                // same group check guards the roughness table entry below.
                if (app.getOneDomainEnabled(new string[] { "hydrocalc", "fgn", "acq", "def", "veridr" }))
                    menu.resourceBarra.items.Add(new csiMenu("HydroCalc", "Component.open", csiComponent.getImage("hydrocalc16"), csiComponent.getImage("hydrocalc32"),
                        csiTaskManager.EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));
                if (app.getDomainEnabled("geocalc"))
                    menu.resourceBarra.items.Add(new csiMenu("GeoCalc", "Component.open", csiComponent.getImage("geocalc16"), csiComponent.getImage("geocalc32"),
                        csiTaskManager.EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));
                if (app.getDomainEnabled("strucalc"))
                    menu.resourceBarra.items.Add(new csiMenu("StruCalc", "Component.open", csiComponent.getImage("strucalc16"), csiComponent.getImage("strucalc32"),
                        csiTaskManager.EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));
                if (app.getDomainEnabled("impcalc"))
                    menu.resourceBarra.items.Add(new csiMenu("Impcalc", "Component.open", csiComponent.getImage("impcalc16"), csiComponent.getImage("impcalc32"),
                        csiTaskManager.EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));
                if (app.getDomainEnabled("topocalc"))
                    menu.resourceBarra.items.Add(new csiMenu("Topocalc", "Component.open", csiComponent.getImage("topocalc16"), csiComponent.getImage("topocalc32"),
                        csiTaskManager.EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));
                if (app.getDomainEnabled("studiotools"))
                    menu.resourceBarra.items.Add(new csiMenu("Studiotools", "Component.open", csiComponent.getImage("studiotools16"), csiComponent.getImage("studiotools32"),
                        csiTaskManager.EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));
                if (app.getOneDomainEnabled(new string[] { "hydrocalc", "fgn", "acq", "def", "veridr" }))
                    menu.resourceBarra.items.Add(new csiMenu("Coefficienti scabrezza", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "doc.CoefficientiScabrezza.html"));
                if (app.getOneDomainEnabled(new string[] { "strucalc", "solacc" }))
                    menu.resourceBarra.items.Add(new csiMenu("Profilati IPE", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"),
                    "doc.IPE.html"));
            }

            return menu;
        }

        public static csiMenu findMenuItem(string tag)
        {
            // Only the top level of four main menus is searched. Nested items, such as the
            // installation folders, and the archive menu are never found. The first match wins.
            foreach (csiMenu m in menu.mnuMain.items)
            {
                if (m.tag == tag)
                    return m;
            }

            foreach (csiMenu m in menu.mnuMainView.items)
            {
                if (m.tag == tag)
                    return m;
            }

            foreach (csiMenu m in menu.mnuMainService.items)
            {
                if (m.tag == tag)
                    return m;
            }

            foreach (csiMenu m in menu.mnuMainHelp.items)
            {
                if (m.tag == tag)
                    return m;
            }

            return null;
        }

        public static DateTime GetCurrentTime()
        {
            using (var httpClient = new System.Net.Http.HttpClient())
            {
                try
                {
                    // Network time comes from the Date header of an HTTP response, which has
                    // one-second resolution. .Result blocks the calling thread until the headers
                    // arrive. No connection, a request error, or a missing header (the cast of a
                    // null Date throws) falls back to the local clock.
                    var response = httpClient.GetAsync("https://google.com", HttpCompletionOption.ResponseHeadersRead).Result;
                    DateTimeOffset date = (DateTimeOffset)response.Headers.Date;
                    return date.ToLocalTime().DateTime;
                }
                catch
                {
                    return DateTime.Now;
                }
            }
        }

        public static csiVersionInfo getVersionInfo()
        {
            return new csiVersionInfo(app.getCode(), app.getVersion());
        }

        public static string getAppUrlHelp()
        {
            if (!Equals(product, null))
                return product.urlHelp;
            return "";
        }

        public static string getAppUrlTutorial()
        {
            if (!Equals(product, null))
                return product.urlTutorial;
            return "";
        }

        public static string getHelpMenu(string caption)
        {
            string filename = "";
            // A mono application looks in its module's help folder first and falls back to the
            // general one; a mono domain always uses the general one. Caption "Nuovo" gives
            // help\Nuovo.txt, and a missing file gives "".
            if (isMonoApplication())
                filename = EdsDIR + "\\modules\\" + getMonoApplicationCode() + "\\help\\" + caption + ".txt";
            if (isMonoDomain() || !File.Exists(filename))
                filename = EdsDIR + "\\help\\" + caption + ".txt";

            if (File.Exists(filename))
            {
                return File.ReadAllText(filename);
            }
            return "";
        }

        public static string getEtcPath()
        {
            return EdsDIR + "\\etc";
        }

        public static string getSharedPath()
        {
            return EdsDIR + "\\shared";
        }

        public static string getFileNameXMLIni(csiComponent component)
        {
            // Without a component, the suite-wide tree.xml in etc is used.
            if (!Equals(component, null))
                return component.getFileNameXMLIni();
            else
                return EdsDIR + "\\etc\\tree.xml";
        }

        public static csiApp GetApp()
        {
            return app;
        }

        public static string GetEdsPath()
        {
            return EdsDIR;
        }

        public bool IsDebug()
        {
            return debug;
        }

        public string GetApplicationCode()
        {
            return DomainsInfo[0].applications[0].code;
        }

        public static object GetMainForm()
        {
            return mainForm;
        }

        public static void LaunchListService(string filename, int ot_type)
        {
            string fromname = EdsDIR + "\\bin\\csiList.exe";
            int app = csiTaskManager.app.getCode();

            Process process = new Process();
            process.StartInfo.FileName = fromname;
            // The file name is quoted so that a path with spaces stays one argument, e.g. ` EI
            // "C:\a b\m.x" 5`.
            process.StartInfo.Arguments = " EI \"" + filename + "\" " + ot_type.ToString();
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.WorkingDirectory = Path.GetDirectoryName(fromname);
            process.Start();
        }

        public static bool checkRelativeExists(string path)
        {
            // An empty path or a bare file name is looked up in the bin folder, e.g. "tool.exe"
            // becomes EdsDIR + "\bin\tool.exe".
            if (path == "" || Path.GetDirectoryName(path) == "")
                return File.Exists(EdsDIR + "\\bin\\" + path);
            else if (Path.GetDirectoryName(path).StartsWith("..\\"))
                return File.Exists(EdsDIR + path.Substring(2));
            else
                return File.Exists(path);
        }

        /// <summary>
        /// Returns true when the key check fails or yields nothing, and false when it succeeds.
        /// </summary>
        public static bool checkLocalActivation()
        {
            csiVersionInfo v = getVersionInfo();
            int code = v.appCode;
            string version = v.getCompactVersion();
            string productKey = csiConfig.getValue("Protection.ProductKey", "");
            string dllName = EdsDIR + "\\bin\\MatrixLib.dll";

            SoftKey.AuthenticateObject ao = SoftKey.checkSWKey(dllName, code, version, productKey);
            int ret = -1;
            if ((ao != null) && !ao.bError)
                ret = 0;

            return (ret == -1);
        }

        public static void LoadConfig(string key)
        {
            LoadConfig(key, true);
        }

        public static void LoadConfig(string key, bool bMonoApp)
        {
            if (!key.Equals(""))
            {
                // Both branches read the module's own application.xml, so bMonoApp does not change
                // which file is loaded.
                if (bMonoApp)
                    loadDomains(EdsDIR + "\\modules\\" + key + "\\etc\\application.xml");
                else
                    loadDomains(EdsDIR + "\\modules\\" + key + "\\etc\\application.xml");
            }
            else
                loadDomains("");
        }

        public static void ExecuteCommands(string filename)
        {
            if (filename != "")
            {                
            }
        }

        public static void SetTimers()
        {
            // 60 * 1000 ms is one minute, and 60 * 60 * 1000 = 3,600,000 ms is one hour; both
            // timers repeat. Elapsed is raised on a thread-pool thread, so the handlers run off
            // the UI thread.
            registerTimer = new System.Timers.Timer(60 * 1000);
            registerTimer.Elapsed += OnRegisterTimedEvent;
            registerTimer.AutoReset = true;
            registerTimer.Enabled = true;
   
            authenticateTimer = new System.Timers.Timer(60 * 60 * 1000);
            authenticateTimer.Elapsed += OnAutenticateTimedEvent;
            authenticateTimer.AutoReset = true;
            authenticateTimer.Enabled = true;
        }

        /// <summary>
        /// Runs every minute with whatever activeDomain holds at that moment.
        /// </summary>
        private static void OnRegisterTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            csiActionCommand.updateRegister(activeDomain, mainForm);
        }

        private static void OnAutenticateTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            csiActionCommand.checkAuthenticate(activeDomain, mainForm);
        }

        public static void executeTool(object sender, string cmdTool)
        {
            if (!Equals(cmpResources, null))
            {
                if (!cmdTool.Equals(""))
                {
                    string[] cmds = cmdTool.Split('|');
                    // A tag must split into exactly two parts; "Component.open" or "a|b|c" do
                    // nothing. Convert.ToInt16 throws when the first part is not a number.
                    if ((cmds != null) && (cmds.Length == 2))
                    {
                        int t = Convert.ToInt16(cmds[0]);
                        if (t == 0)
                        {
                            int ott = cmpResources.getCsiTypeByName(cmds[1]);
                            if (ott > 0)
                            {
                                // Makes sure the single object of that type exists, then edits the
                                // one at index 1.
                                cmpResources.checkSingleObj(ott);
                                csiObject csiObj = cmpResources.getObject(ott, 1);
                                if (!Equals(csiObj, null))
                                    csiActionCommand.ShowDataEdit(cmpResources, mainForm, csiObj.csiType(), csiObj.ID);
                            }
                        }
                        else if (t == 1)
                            csiActionCommand.ShowHtml(cmpResources, mainForm, EdsDIR + "\\modules\\" + app.code + "\\help\\" + cmds[1]);
                        else if (t == 2)
                            OpenCsiComponent(mainForm, cmds[1], false, false);
                        else if (t == 3)
                        {
                            int ott = cmpResources.getCsiTypeByName(cmds[1]);
                            if (ott > 0)
                            {
                                csiObject csiObj = cmpResources.getObject(ott, 0);
                                if (!Equals(csiObj, null))
                                    csiActionCommand.ShowListEditor(cmpResources, mainForm, ott, csiObj.objectListName(), true);
                            }
                        }
                    }
                }
            }
        }

        public static string setProductKeyWith(string productKey)
        {
            if (productKey.Length != 16)
                return productKey;
            // Groups a 16-character key into four blocks of four: "0123456789ABCDEF" becomes
            // "0123-4567-89AB-CDEF". Any other length, including an already grouped 19-character
            // key, is returned unchanged, and null throws.
            string s = string.Format("{0}{1}{2}{3}-{4}{5}{6}{7}-{8}{9}{10}{11}-{12}{13}{14}{15}", productKey[0], productKey[1], productKey[2], productKey[3],
                            productKey[4], productKey[5], productKey[6], productKey[7], productKey[8], productKey[9], productKey[10], productKey[11],
                            productKey[12], productKey[13], productKey[14], productKey[15]);
            return s;
        }

        public static void CheckScadenzaByServer(string SoftKeyFilename, string email)
        {
            SoftKey.AuthenticateObject ao = null;
            string productKey = setProductKeyWith(csiConfig.getValue("Protection.ProductKey", ""));
            string flags = "0";
            // bHybernate is set before any check and cleared only at the very end. Every early
            // return, exception or server error therefore leaves it true.
            bHybernate = true;
            SoftKey.LicenseConfig config = null;
            long count;

            try
            {
                config = SoftKey.getLicenseConfig();
                short[] installCode = SoftKey.getInstallationCode(SoftKeyFilename);
                string code = getLicenseAppCode("");
                // Subscription takes precedence over demo when both flags are set. With neither,
                // the plain code is sent, e.g. "SS2025" for SS.
                if (subscription)
                    code = getLicenseAppCode("sub");
                else if (demo)
                    code = getLicenseAppCode("demo");

                ao = SoftKey.authenticateLicense6(config.server, email, productKey, code, versionInfo.getCompactVersion(), SoftKey.CodeToString(installCode),
                            SoftKey.CodeToString(SoftKey.getActivationCode(SoftKeyFilename, installCode)));
            }
            catch (Exception)
            {
                // Any exception while reading the licence configuration or the installation code,
                // or while calling the server, ends here with bHybernate still true.
                return;
            }
            if (Equals(ao, null))
                return;
            if (ao.bError)
                return;

            flags = ao.flags;
            if (ao.getFlag() > (long)Int64.MaxValue)
                return;
            count = (long)ao.getFlag();
            DateTime? v = ao.scadenza;
            DateTime cd = csiTaskManager.GetCurrentTime();
            // scadenza is nullable, and a null expiry makes the lifted comparison false, so it
            // counts as not expired. The current time comes from GetCurrentTime, which falls back
            // to the local clock when there is no connection.
            if (v < cd)
                return;

            bHybernate = false;
        }

        public static void newElement(csiComponent component, int ot_type, string filter)
        {
            int n = component.getNumMaxObjects(ot_type);
            // -1 means no limit; otherwise the current count must stay below the maximum.
            if ((n == -1) || (n > component.getDataCount(ot_type)))
            {
                string textSearch = "";
                // Search text is taken from the filter: "LINK='abc'" gives "abc" and "NAME=abc"
                // gives "abc". "A=B=C" splits into three parts and gives none.
                if (filter.StartsWith("LINK='"))
                {
                    textSearch = filter.Substring(6);
                    if (textSearch[textSearch.Length - 1] == '\'')
                        textSearch = textSearch.Substring(0, textSearch.Length - 1);
                }
                else if (filter.Contains("="))
                {
                    string[] s = filter.Split('=');
                    if (s != null && (s.Length == 2))
                        textSearch = s[1];
                }

                // Action 198 is used when there is no search text, 200 when there is.
                if (textSearch.Equals(""))
                    component.ExecuteAction(mainForm, 198, ot_type, 0, "");
                else
                    component.ExecuteAction(mainForm, 200, ot_type, 0, textSearch);
            }
            else
                csiActionCommand.ShowMessage(component, mainForm, "Impossibile aggiungere altri elementi max: " + n.ToString());
        }

        public static void showEditHelp(csiObject csiObj)
        {
            if (!Equals(csiObj, null))
            {
                string templateName = csiObj.component.createHelpObject(csiObj, "object");
                if (!templateName.Equals(""))
                {
                    // Gestione http
                    if (templateName.StartsWith("http"))
                    {
                        csiActionCommand.ShowHelp(csiObj.component, mainForm, templateName);
                    }
                    else
                    {
                        if (!File.Exists(templateName))
                            templateName = templateName = csiObj.component.createHelpObject(csiObj, "object");

                        if (File.Exists(templateName))
                        {
                            csiActionCommand cmd = new csiActionCommand(csiObj.component, mainForm);
                            cmd.ShowHelp(templateName);
                        }
                    }
                }
            }
        }

        public static void editPrint(csiObject csiObj, int mode)
        {
            if (!Equals(csiObj, null))
            {
                // Printing needs a data edit template at index 0; without one nothing happens.
                if (!csiObj.getDataEditTemplate(0).Equals(""))
                {
                    csiActionCommand cmd = new csiActionCommand(csiObj.component, mainForm);
                    cmd.cmd = 27;
                    cmd.ot_type = csiObj.csiType();
                    cmd.objID = csiObj.ID;
                    cmd.mode = mode;
                    csiObj.component.switchCommand(cmd);
                }
            }
        }

        public static Task<int> RunProcessAsync(csiComponent component, string filename, string arguments, string key)
        {
            var tcs = new TaskCompletionSource<int>();
            Process process = new Process()
            {
                StartInfo = {
                    FileName = filename,
                    Arguments = arguments,
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                }
            };
            Task<string> output = null;
            process.Exited += (sender, args) =>
            {
                string r = output.Result;
                int exitCode = process.ExitCode;
                process.Dispose();
                string e;
                // Once the process has exited, its output replaces or adds the entry for key
                // before the task completes.
                lock (extOutput)
                {
                    if (!extOutput.TryGetValue(key, out e))
                        extOutput.Add(key, r);
                    else
                        extOutput[key] = r;
                }
                tcs.SetResult(exitCode);
            };

            // Earlier output under the same key is removed before the start, so a reader checking
            // extOutput does not pick up the previous run's result.
            lock (extOutput) extOutput.Remove(key);

            process.Start();
            // The output is drained while the process runs, so a child that fills the pipe
            // buffer does not stall; the exit is watched only once the read has started.
            output = process.StandardOutput.ReadToEndAsync();
            process.EnableRaisingEvents = true;
            return tcs.Task;
        }

        public static string RunProcess(csiComponent component, string filename, string arguments)
        {
            Process process = new Process();
            process.StartInfo.FileName = filename;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;

            try
            {
                process.Start();
            }
            catch
            {
                return "";
            }

            // Standard output is read to the end before WaitForExit. Waiting first can block for
            // good once the child fills the pipe buffer and stalls on its next write.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            // A non-zero exit code discards the captured output, so callers cannot tell a failed
            // run from one that printed nothing. A start failure also yields "".
            if (process.ExitCode != 0)
            {
                return "";
            }

            return output;
        }
    }
}
