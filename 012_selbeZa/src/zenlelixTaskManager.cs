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
    public class zenlelixTaskManager
    {
        public const string AppKey = "2025";
        public const string SSregKey = "SOFTWARE\\2025";
        public const string EIregKey = "SOFTWARE\\EI2025";
        public static string EdsDIR = "";
        public static string EdsSharedDIR = "";
        public static Object mainForm = null;
        public static edsMenu menu;
        public static zenlelixComponent activeDomain = null;
        public static IEdsView activeView = null;
        /// <summary>
        /// Open components. Every component holds a reference to this same list, set by
        /// notifyDomains.
        /// </summary>
        public static List<zenlelixComponent> Domains = new List<zenlelixComponent>();
        public static List<zenlelixDomainInfo> DomainsInfo = new List<zenlelixDomainInfo>();
        public static List<zenlelixToolInfo> ToolsInfo = new List<zenlelixToolInfo>();
        public static Dictionary<string, zenlelixArchiveInfo> Archives = new Dictionary<string, zenlelixArchiveInfo>();
        public static string mainName = "";
        public static zenlelixProductInfo product = null;
        public static string mainTitle = "";
        public static zenlelixApp app = null;
        public static zenlelixUser user = null;
        public static bool debug = false;
        public static bool test = false;
        public static bool demo = false;
        public static bool free = false;
        public static bool subscription = false;
        public static bool standard = false;
        public static zenlelixComponent.handleCommandFunction handleCommand;
        public static zenlelixComponent.handleCommandFunction handleCommandCAD;
        public static zenlelixComponent.handleCommandFunction handleCommandGIS;
        public static zenlelixComponent.handleCommandFunction handleCommandBIM;
        public static zenlelixComponent.handleCommandFunction handleCommandBridge;
        public static zenlelixComponent last = null;
        /// <summary>
        /// Stays true until CheckScadenzaByServer completes every check.
        /// </summary>
        public static bool bHybernate = true;
        public static List<string> extension = new List<string>();
        public static List<string> modelName = new List<string>();
        public static zenlelixVersionInfo versionInfo;
        private static System.Timers.Timer registerTimer;
        private static System.Timers.Timer authenticateTimer;
        public static zenlelixComponent cmpResources = null;
        public static List<string> toOpen = new List<string>();
        public static Dictionary<string, string> extOutput = new Dictionary<string, string>();

        /// <summary>
        /// EdsDIR is the parent of the executable's folder, e.g. a base of "...\suite\bin\" gives
        /// "...\suite". Every "\bin\", "\etc\", "\modules\" and "\shared\" path in this class is
        /// built from it.
        /// </summary>
        static zenlelixTaskManager() 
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
            
            zenlelixComponent.loadLimits();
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
			    user = new zenlelixUser();
		    user.username = email;
	    }
        
        public static int getToolCount()
        {
            return ToolsInfo.Count;
        }

        public static zenlelixToolInfo getTool(int index)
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
                zenlelixDomainInfo info = DomainsInfo[i - 1];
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

        public static zenlelixVersionInfo getMonoDomainVersionInfo()
        {
            if (isMonoDomain())
            {
                return new zenlelixVersionInfo(app.getCode(), app.getVersion());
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

        public static zenlelixVersionInfo getMultiDomainVersionInfo()
        {
            if (DomainsInfo.Count > 0)
            {
                return new zenlelixVersionInfo(app.getCode(), app.getVersion());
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
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.driver;
            return "";
        }

        public static zenlelixDomainInfo findDomain(string name)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.name.Equals(name))
                    return info;
            return null;
        }

        public static zenlelixComponent findActiveDomain(string filename)
        {
            foreach (zenlelixComponent c in Domains)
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
                zenlelixDomainInfo info = DomainsInfo[i - 1];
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
                zenlelixDomainInfo domain = DomainsInfo[i - 1];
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
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.extension;
            return "";
        }

        public static int getDomainApplicationCount(int code)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications.Count;
            return 0;
        }

        public static string getDomainApplicationModelName(int code, int app)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].modelName;
            return "";
        }

        public static string getDomainApplicationTitle(int code, int app)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].title;
            return "";
        }

        public static string getDomainApplicationCode(int code, int app)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].code;
            return "";
        }

        public static zenlelixApplicationInfo getDomainApplication(int code, int app)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1];
            return null;
        }

        public static zenlelixApplicationInfo getDomainApplicationByExt(string ext)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if (ext.Contains(info.extension))
                    return info.applications[0];
            return null;
        }

        public static List<zenlelixConfigObject> getDomainApplicationConfigObjs(int code, string ext, int app)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if ((info.code == code) && (info.extension.Equals(ext)))
                    return info.applications[app - 1].configObjs;
            return null;
        }

        public static List<zenlelixActionObject> getDomainApplicationStartupActions(int code, string ext, int app)
        {
            foreach (zenlelixDomainInfo info in DomainsInfo)
                if ((info.code == code) && (info.extension.Equals(ext)))
                    return info.applications[app - 1].startupActions;
            return null;
        }

        public static void notifyDomains()
        {
            // Components share the list instance, not a copy, so they see later Add and Remove
            // calls. Reassigning after each change also covers components created since the last
            // call.
            foreach (zenlelixComponent c in Domains)
                c.components = Domains;
        }

        public static zenlelixComponent getDomainByFilename(string filename)
        {
            foreach (zenlelixComponent c in Domains)
            {
                // File names compare with an exact, case-sensitive string match, so the same path
                // in a different letter case is not found.
                if (c.getActiveFileName(0).Equals(filename))
                    return c;
            }
            return null;
        }

        public static zenlelixComponent createDomainByFile(int TypeZenlelixFile, bool bAddTaskList, string tArchivio)
        {
            // A negative file type stands for the same module as its absolute value.
            int ot = Math.Abs(TypeZenlelixFile);

            zenlelixComponent component = createDomain(ot, bAddTaskList, tArchivio);

            if (component == null)
            {
                zenlelixActionCommand.ShowMessage(null, null, "impossibile creare il modello!");
                return null;
            }

            // Archive modes from the configuration apply only to ordinary documents; an archive
            // component (non-empty tArchivio) keeps its own. The keys must equal the Name
            // attributes of the ArchiveItem entries.
            if (tArchivio.Equals(""))
            {
                zenlelixArchiveInfo ai = null;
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

        public static zenlelixComponent createDomain(int code, bool bAddTaskList, string tArchivio)
        {
           zenlelixComponent component = null;

            zenlelixModules moduli = (zenlelixModules) code;
            if (moduli == zenlelixModules.Library)
                component = new zenlelixComponent(EdsDIR, tArchivio);
            else
            {
                // Type.GetType with a namespace-qualified name only searches the calling assembly
                // and mscorlib. The module class must therefore live in this assembly and be named
                // "selbeZa.zenlelix" plus the enum member name. A code with no enum member turns
                // into its digits, e.g. 57 gives "selbeZa.zenlelix57", which is not found and
                // yields null.
                Type domainType = Type.GetType("selbeZa.zenlelix" + moduli.ToString(), false);
                if (domainType != null)
                    component = (zenlelixComponent) Activator.CreateInstance(domainType, EdsDIR);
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

        public static zenlelixComponent getComponentAutomatic(zenlelixModules module)
        {
            try
            {
                zenlelixComponent component = null;
                // A missing type makes Type.GetType return null and CreateInstance throw; the
                // catch turns that into null. The component is not added to Domains.
                component = (zenlelixComponent)Activator.CreateInstance(Type.GetType("selbeZa.zenlelix" + module.ToString()), EdsDIR);
                if (component != null)
                    return component;
            }
            catch (Exception)
            {
                
            }
            return null;
        }

        public static void removeDomain(zenlelixComponent component)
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
                        zenlelixDomainInfo domain = null;
                        int ott = 0;
                        string name = "";
                        string driver = "";
                        // The extension defaults to "zenlelix" when the attribute is absent.
                        string extension = "zenlelix";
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
                            domain = new zenlelixDomainInfo(name, ott, driver, extension);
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
                                    zenlelixApplicationInfo application = new zenlelixApplicationInfo(title, modelName, code, appName);
                                    if (!appMainObject.Equals(""))
                                        application.mainObject = appMainObject;

                                    foreach (XmlNode reregNode in appNode.ChildNodes)
                                    {
                                        if (reregNode.Name.Equals("RegisterObj"))
                                        {
                                            zenlelixConfigObject co = new zenlelixConfigObject();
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
                                                        zenlelixObjectAccess ca = new zenlelixObjectAccess(0, true, true, true, true, true, true, true, true);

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
                                            zenlelixActionObject ca = new zenlelixActionObject();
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
                            Archives.Add(name, new zenlelixArchiveInfo(name, fileName, md));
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
                            ToolsInfo.Add(new zenlelixToolInfo(title, fileName, open, parameters, bPassword, bUpdate));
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

                    product = new zenlelixProductInfo(name, url, urlHelp, urlTutorial, limits, urlUpdate);
                }
            }
        }

        public static void RemoveDomain(zenlelixComponent component)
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
                zenlelixDomainInfo info = DomainsInfo[i - 1];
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
                    zenlelixComponent component = OpenZenlelixComponent(null, tempname, true, true);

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
            // getAppName, getHelpMenu, getMonoApplicationVersionInfo and OpenZenlelixComponent all
            // come through here. They all throw until a configuration with at least one domain has
            // been loaded.
            if (DomainsInfo.Count == 0)
                throw new Exception("Non è presente nessun dominio! Contattare l'assistenza");

            // Every domain must have at least one application. The first domain's first
            // application is read before the loop, and applications[0] of each domain inside it;
            // an empty list throws ArgumentOutOfRangeException.
            string cod = DomainsInfo[0].applications[0].code;
            foreach (zenlelixDomainInfo info in DomainsInfo)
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

        public static zenlelixVersionInfo getMonoApplicationVersionInfo()
        {
            if (isMonoApplication())
            {
                ISubComponent application = app.appClass;
                if (!Equals(application, null))
                    return new zenlelixVersionInfo(app.getCode(), app.getVersion());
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

        public static zenlelixComponent openArchivio(string tipo)
        {
            zenlelixComponent compArchivio = null;

            // The archive path comes from the "Archivi.<tipo>" setting and falls back to the
            // configured archive file.
            string tipoFile = zenlelixConfig.getValue("Archivi." + tipo, getArchivioPath(tipo));
            if (File.Exists(tipoFile))
            {
                int ot = zenlelixComponent.getTypeZenlelixFile(tipoFile);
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
                                zenlelixActionCommand.ShowMessage(null, null, "Impossibile leggere il file: " + ex.Message);
                            }
                        }
                    }
                }
            }

            return compArchivio;
        }

        public static zenlelixComponent OpenArchivioComponent(string filename, string tipo)
        {
            zenlelixComponent comp = null;
            int ot = zenlelixComponent.getTypeZenlelixFile(filename);
            if (ot < 0)
            {
                zenlelixActionCommand.ShowMessage(last, last, "Il file non è valido");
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
                zenlelixActionCommand cmd = new zenlelixActionCommand(comp, last);
                cmd.ShowError("Impossibile leggere il file: " + ex.Message);
                // A component is returned even when loading failed, and it stays in Domains.
                return comp;
            }
            catch (Exception ex)
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand(comp, last);
                cmd.ShowError("Impossibile leggere il file: " + ex.Message);
                return comp;
            }
            string ext = Path.GetExtension(filename);
            comp.LoadViews(getFileNameXMLIni(null));
            comp.LoadXMLIni(getFileNameXMLIni(null), "Archivio.Library." + tipo, ext);

            zenlelixActionCommand.ShowTreeView(comp, last, comp.getActiveFileName(1));

            comp.AppName = getAppName();
            comp.DocumentAuthor = zenlelixConfig.getValue("Document.Author", "");

            return comp;
        }

        public static zenlelixComponent NewZenlelixComponent(string domainName)
        {
            zenlelixDomainInfo info = findDomain(domainName);
            if (info != null)
            {
                try
                {
                    return CreateNewComponent(info);
                }
                catch (Exception ex)
                {
                    zenlelixActionCommand.ShowMessage(last, last, "Impossibile creare il componente: " + ex.Message);
                }
            }
            return null;
        }

        public static zenlelixComponent CreateNewComponent(zenlelixDomainInfo domainInfo)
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
                string fileName = zenlelixActionCommand.SaveFileDialog(zenlelixTaskManager.last, zenlelixTaskManager.mainForm, title, filter);
                if (fileName != "")
                {
                    string miofile = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default.dwg";
                    File.Copy(miofile, fileName, true);
                    string cadName = Path.ChangeExtension(fileName, "cad");

                    zenlelixComponent failed = CreateNewComponent(domainInfo, cadName, false);
                    if (failed != null)
                        zenlelixActionCommand.ShowCAD2D(failed, mainForm, fileName);
                }
                return null;
            }
            else
            {
                string title = "Salva componente";
                string filter = "Documento " + domainInfo.name + "|*." + domainInfo.extension;
                string ext = domainInfo.extension;
                string fileName = zenlelixActionCommand.SaveFileDialog(zenlelixTaskManager.last, mainForm, title, filter);

                return CreateNewComponent(domainInfo, fileName, true);
            }
        }
    
        public static zenlelixComponent CreateNewComponent(zenlelixDomainInfo domainInfo, string fileName, bool bStartWorkflow)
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
                zenlelixComponent component = OpenZenlelixComponent(mainForm, fileName, true, bhide);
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
    
        public static zenlelixComponent OpenZenlelixComponent(object sender, string filename, bool bNew, bool bHide)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                zenlelixActionCommand.ShowMessage(null, null, "Impossibile caricare il file: " + filename);
                return null;
            }

            zenlelixComponent component = null;
            int ot = zenlelixComponent.getTypeZenlelixFile(filename);
            if (ot < 0)
            {
                zenlelixActionCommand.ShowMessage(null, null, "Il file non è valido");
                return null;
            }
            else
            {
                // A file type with no configured driver is refused before any component is
                // created.
                if (getDomainDriver(Math.Abs(ot)).Equals(""))
                {
                    zenlelixActionCommand.ShowMessage(null, null, "Impossibile caricare il file: " + filename);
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

            List<zenlelixConfigObject> listConfig = getDomainApplicationConfigObjs(ot, ext.Substring(1), 1);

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
                    component.handleCommand = new zenlelixComponent.handleCommandFunction(zenlelixConsoleCommandManager.handleCommand);

                component.subComponents.Add(new edsApp(component));

                if (!Equals(listConfig, null))
                {
                    foreach (zenlelixConfigObject co in listConfig)
                    {
                        // First pass: a config type the component does not know yet is registered
                        // by name before registerObjects runs.
                        co.ot_type = component.getZenlelixTypeByName(co.typename);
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
                    foreach (zenlelixConfigObject co in listConfig)
                    {
                        if (co.ot_type == 0)
                            co.ot_type = component.getZenlelixTypeByName(co.typename);
                    }
                }

                if (!Equals(listConfig, null))
                {
                    foreach (zenlelixConfigObject co in listConfig)
                    {
                        if (co.accesslist.Count > 0)
                        {
                            foreach (zenlelixObjectAccess oa in co.accesslist)
                            {
                                // Each access entry is copied with the owning config type's name
                                // and number in place of its own. The copy is then merged into the
                                // access list of the type the entry names.
                                oa.ot_type = component.getZenlelixTypeByName(oa.typename);
                                List<zenlelixObjectAccess> l = component.getAccessList(oa.ot_type);
                                if (!Equals(l, null))
                                {
                                    zenlelixObjectAccess x = new zenlelixObjectAccess(oa);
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
                    foreach (zenlelixConfigObject co in listConfig)
                    {
                        // Only config objects that resolved to a positive type are indexed.
                        // Unresolved ones stay out of zenlelixConfigObjects and are also skipped by
                        // the single-object check below.
                        if (co.ot_type > 0)
                            component.zenlelixConfigObjects.Add(co.ot_type, co);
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
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, mainForm);
                cmd.ShowError("Impossibile leggere il file: " + ex.Message);
                return component;
            }
            catch (Exception ex)
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, mainForm);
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
                foreach (zenlelixConfigObject co in listConfig)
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
                zenlelixActionCommand.ShowMessage(component, null, "Configurazione errata. Contattare l'assistenza");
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
                zenlelixActionCommand.ShowTreeView(component, mainForm, component.getActiveFileName(1));

            component.AppName = getAppName();
            component.DocumentAuthor = zenlelixConfig.getValue("Document.Author", "");

            if (!bHide)
            {
                if (zenlelixConfig.getValue("SaveViews", false))
                    component.loadOpenViews();
            }

            List<zenlelixActionObject> listAction = getDomainApplicationStartupActions(ot, ext.Substring(1), 1);
            if (listAction != null)
            {
                // Startup actions run on every open, including hidden opens of shared archives.
                foreach (zenlelixActionObject ca in listAction)
                    ca.run(component);
            }

            app.onOpen(component.getModelExt());

            // last always points at the most recently opened component and is used as owner for
            // later messages.
            last = component;
            
            return component;
        }

        private static void LoadSharedFiles(zenlelixComponent component)
        {
            zenlelixFileInfo info = component.getFileInfo();
            if (info != null)
            {
                // For each external archive, an empty path opens the suite archive of that kind,
                // and a set path opens that file hidden. Territorio has no suite default.
                if (info.isTipologieExternal())
                {
                    if (info.tipologie.Equals(""))
                        component.cmpTipologie = openArchivio("tipologie");
                    else
                        component.cmpTipologie = OpenZenlelixComponent(null, info.tipologie, false, true);
                }
                if (info.isAnagraficaExternal())
                {
                    if (info.anagrafica.Equals(""))
                        component.cmpAnagrafica = openArchivio("anagrafica");
                    else
                        component.cmpAnagrafica = OpenZenlelixComponent(null, info.anagrafica, false, true);
                }
                if (info.isPrezziExternal())
                {
                    if (info.prezzi.Equals(""))
                        component.cmpPrezzi = openArchivio("prezzi");
                    else
                        component.cmpPrezzi = OpenZenlelixComponent(null, info.prezzi, false, true);
                }
                if (info.isTerritorioExternal())
                {
                    if (!info.territorio.Equals(""))
                        component.cmpTerritorio = OpenZenlelixComponent(null, info.territorio, false, true);
                }
                // These modes overwrite the ones createDomainByFile took from the configuration.
                component.dbmAnagrafica = info.getDbmMode("anagrafica");
                component.dbmTipologie = info.getDbmMode("tipologie");
                component.dbmPrezzi = info.getDbmMode("prezzi");
            }
        }

        public static string getArchivioPath(string tipo)
        {
            zenlelixArchiveInfo ai = null;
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
            menu.mnuMain = new zenlelixMenu("Generale", "0", new ImageSource("exit"));
            menu.mnuMain.items.Add(new zenlelixMenu("Nuovo", "NewModel", new ImageSource("new")));
            menu.mnuMain.items.Add(new zenlelixMenu("Apri", "OpenModel", new ImageSource("open")));
            menu.mnuMain.items.Add(new zenlelixMenu("Progetti recenti", "OpenRecently", new ImageSource("recent")));
            menu.mnuMain.items.Add(new zenlelixMenu("Esci", "Exit", new ImageSource("exit")));

            menu.mnuMainArchivi = new zenlelixMenu("Apri Archivio", "0", new ImageSource("typologies"));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Comuni", "ArchivioComuni", new ImageSource("comuni")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Tipi", "ArchivioTipi", new ImageSource("types")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Tipologie", "ArchivioTipologie", new ImageSource("typologies")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Anagrafica", "ArchivioAnagrafica", new ImageSource("anagrafica")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Prezzi", "ArchivioPrezzi", new ImageSource("price")));

            menu.mnuMainView = new zenlelixMenu("Visualizza", "0");
            menu.mnuMainView.items.Add(new zenlelixMenu("Sovrapponi", "Overlapped"));
            menu.mnuMainView.items.Add(new zenlelixMenu("Affianca Orizzontalmente", "Tiled"));

            menu.mnuMainService = new zenlelixMenu("Servizio", "0", new ImageSource("options"));
            menu.mnuMainService.items.Add(new zenlelixMenu("Attivazione", "SelectActivation", new ImageSource("activation")));
            menu.mnuMainService.items.Add(new zenlelixMenu("Configurazione", "Configure", new ImageSource("configure")));
            menu.mnuMainService.items.Add(new zenlelixMenu("Opzioni", "Options", new ImageSource("options")));
            
            zenlelixMenu dirs = new zenlelixMenu("Cartelle di installazione", "0", new ImageSource("openfind"));
            dirs.items.Add(new zenlelixMenu("Blocchi cad", "Install.DirBlocks", new ImageSource("160")));
            dirs.items.Add(new zenlelixMenu("Tipologie", "Install.DirTipologie", new ImageSource("typologies")));
            dirs.items.Add(new zenlelixMenu("Immagini mappa", "Install.DirMapImages", new ImageSource("globe")));
            dirs.items.Add(new zenlelixMenu("Esempi", "Install.DirExamples", new ImageSource("371")));
            dirs.items.Add(new zenlelixMenu("Template di stampa", "Install.DirPrintTemplates", new ImageSource("docx")));
            menu.mnuMainService.items.Add(dirs);

            menu.mnuMainHelp = new zenlelixMenu("?", "0", new ImageSource("info"));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Help", "Help", new ImageSource("help")));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Filmati", "Video", new ImageSource("video")));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Manuale", "Manual", new ImageSource("manuale")));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Sito", "Site", new ImageSource("website")));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Informazioni", "Info", new ImageSource("info")));

            // tree
            menu.mnuTree = new zenlelixMenu("Progetto", "0", new ImageSource("save"));
            menu.mnuTree.items.Add(new zenlelixMenu("Salva", "Save", new ImageSource("save")));
            menu.mnuTree.items.Add(new zenlelixMenu("Aggiorna", "RefreshTree", new ImageSource("update")));

            zenlelixMenu menuExtra = new zenlelixMenu("Extra", "0", new ImageSource("saveas"));
            menuExtra.items.Add(new zenlelixMenu("Salva come", "SaveAs", new ImageSource("saveas")));
            menuExtra.items.Add(new zenlelixMenu("Salva default", "SaveAsDefault", new ImageSource("save")));
            // test must already be set when the menu is built; initialize assigns it before
            // calling loadMenu.
            if (test)
                menuExtra.items.Add(new zenlelixMenu("Salva Json", "SaveAsJson", new ImageSource("save")));
            menuExtra.items.Add(new zenlelixMenu("Apri default", "OpenDefault", new ImageSource("open")));
            menuExtra.items.Add(new zenlelixMenu("Stili", "ShowStyles", zenlelixComponent.getImage("_35"), zenlelixComponent.getImage("_35l")));
            menuExtra.items.Add(new zenlelixMenu("Stili Etichetta", "ShowTagStyles", zenlelixComponent.getImage("_1062"), zenlelixComponent.getImage("_1062l")));
            menu.mnuTree.items.Add(menuExtra);

            menu.mnuTree.items.Add(new zenlelixMenu("Limiti", "DemoLimits", new ImageSource("demo")));

            menu.mnuTreeCmd = new zenlelixMenu("Azioni", "0");

            //list
            menu.mnuList = new zenlelixMenu("Generale", "0", new ImageSource("list"));
            menu.mnuList.items.Add(new zenlelixMenu("Nuovo", "List.New", new ImageSource("new")));
            menu.mnuList.items.Add(new zenlelixMenu("Elimina", "List.Remove", new ImageSource("trash")));
            menu.mnuList.items.Add(new zenlelixMenu("Opzioni", "List.Options", new ImageSource("options")));
            menu.mnuList.items.Add(new zenlelixMenu("Importa dati", "List.Import", new ImageSource("import")));
            menu.mnuList.items.Add(new zenlelixMenu("Esporta dati", "List.Export", new ImageSource("export")));
            menu.mnuList.items.Add(new zenlelixMenu("Visualizza", "List.PrintPdf", new ImageSource("pdf")));
            menu.mnuList.items.Add(new zenlelixMenu("Modifica", "List.PrintDoc", new ImageSource("docx")));
            menu.mnuList.items.Add(new zenlelixMenu("Default", "List.ChangeDefault", "Cambia default", new ImageSource("property")));
            menu.mnuList.items.Add(new zenlelixMenu("Cerca", "List.Search", new ImageSource("search")));
            menu.mnuList.items.Add(new zenlelixMenu("Sposta su", "List.Up", new ImageSource("up")));
            menu.mnuList.items.Add(new zenlelixMenu("Sposta giù", "List.Down", new ImageSource("down")));
            menu.mnuList.items.Add(new zenlelixMenu("Help", "List.Help", new ImageSource("help")));
            menu.mnuList.items.Add(new zenlelixMenu("Undo", "List.Undo", new ImageSource("undo")));
            menu.mnuList.items.Add(new zenlelixMenu("Redo", "List.Redo", new ImageSource("redo")));

            menu.mnuListFilters = new zenlelixMenu("Filtri", "0", new ImageSource("filter"));
            menu.mnuListFilters.items.Add(new zenlelixMenu("Seleziona", "List.Filter", new ImageSource("filter")));
            menu.mnuListFilters.items.Add(new zenlelixMenu("Disabilita", "Filter.Disable", new ImageSource("filter")));
            zenlelixMenu mnuListRowFilters = new zenlelixMenu("Filtri", "0", new ImageSource("filter"));
            mnuListRowFilters.items.Add(new zenlelixMenu("=", "Filter.E", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new zenlelixMenu("<=", "Filter.LE", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new zenlelixMenu(">=", "Filter.GE", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new zenlelixMenu("<", "Filter.L", new ImageSource("filter")));
            mnuListRowFilters.items.Add(new zenlelixMenu(">", "Filter.G", new ImageSource("filter")));
            menu.mnuListFilters.items.Add(mnuListRowFilters);

            menu.mnuListCmd = new zenlelixMenu("Azioni", "0");

            //edit
            menu.mnuEdit = new zenlelixMenu("Generale", "0", new ImageSource("edit"));
            menu.mnuEdit.items.Add(new zenlelixMenu("Help", "Edit.Help", new ImageSource("help")));
            menu.mnuEdit.items.Add(new zenlelixMenu("Visualizza", "Edit.PrintPdf", new ImageSource("pdf")));
            menu.mnuEdit.items.Add(new zenlelixMenu("Modifica", "Edit.PrintDoc", new ImageSource("docx")));
            menu.mnuEdit.items.Add(new zenlelixMenu("Proprietà estese", "Edit.ToogleProps", new ImageSource("tags")));

            menu.mnuEditNavigator = new zenlelixMenu("Naviga", "0", new ImageSource("first"));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Primo", "Navigator.First", new ImageSource("first")));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Precedente", "Navigator.Previous", new ImageSource("previous")));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Successivo", "Navigator.Next", new ImageSource("next")));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Ultimo", "Navigator.Last", new ImageSource("last")));

            menu.mnuEditCmd = new zenlelixMenu("Azioni", "0");

            // cad

            // generale
            menu.mnuCadGenerale = new zenlelixMenu("Generale", "0", new ImageSource("CadDefault"));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Salva", "Cad.Save", new ImageSource("save")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Esporta", "Cad.Export", new ImageSource("export")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Stampa", "Cad.Print", new ImageSource("print")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Apri in VdfCad", "Cad.VdfCAD", new ImageSource("vdfCAD")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Apri in Cad", "Cad.Default", new ImageSource("CadDefault")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Impostazioni", "Cad.Properties", new ImageSource("cad.selectedproperty")));

            menu.mnuCadModifica = new zenlelixMenu("Modifica", "0", new ImageSource("cad.undo"));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Undo", "Cad.Undo", new ImageSource("cad.undo")));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Redo", "Cad.Redo", new ImageSource("cad.redo")));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Taglia", "Cad.Cut", new ImageSource("cad.cut")));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Copia", "Cad.Copy", new ImageSource("cad.copy")));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Incolla", "Cad.Paste", new ImageSource("cad.paste")));

            menu.mnuCadStrumenti = new zenlelixMenu("Strumenti", "0", new ImageSource("cad.area"));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Posizione", "Cad.Position", new ImageSource("cad.position")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Distanza", "Cad.Dist", new ImageSource("cad.dist")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Area", "Cad.Area", new ImageSource("cad.area")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Porta in primo piano", "Cad.BringToFront", new ImageSource("cad.bringtofront")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Porta sullo sfondo", "Cad.SendToBack", new ImageSource("cad.sendtoback")));
            
            menu.mnuCadFormato = new zenlelixMenu("Formato", "0", new ImageSource("cad.layers"));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Layers", "Cad.Layers", new ImageSource("cad.layers")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Modalità OSNAP", "Cad.OSNAP", new ImageSource("cad.osnaps")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili di testo", "Cad.TextStyles", new ImageSource("cad.textstyles")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili di punto", "Cad.PointStyles", new ImageSource("cad.pointstyle")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili quotature", "Cad.DimStyles", new ImageSource("cad.dimstyles")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili multilinea", "Cad.MultilineStyles", new ImageSource("cad.multilinestyles")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Riferimenti esterni", "Cad.XRef", new ImageSource("cad.xrefs")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Gestione immagini", "Cad.Images", new ImageSource("cad.image.manager")));

            menu.mnuCadNavigator = new zenlelixMenu("Naviga", "0", new ImageSource("first"));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Primo", "Cad.First", new ImageSource("first")));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Precedente", "Cad.Previous", new ImageSource("previous")));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Successivo", "Cad.Next", new ImageSource("next")));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Ultimo", "Cad.Last", new ImageSource("last")));

            
            menu.mnuCadModel = new zenlelixMenu("Model", "0", new ImageSource("cad.setupview"));
            menu.mnuCadModel.items.Add(new zenlelixMenu("Modello|Definizione profili|Verifica idraulica", "CadSottovista"));
            menu.mnuCadModel.items.Add(new zenlelixMenu("Rigenera", "Cad.Regen", new ImageSource("regen")));
            menu.mnuCadModel.items.Add(new zenlelixMenu("On/Off", "Cad.ToogleBackground", "On/Off sfondo", new ImageSource("cad.tooglebackground")));

            zenlelixMenu mnuCadModelView = new zenlelixMenu("Vista", "Cad", new ImageSource("cad.setupview"));
            mnuCadModelView.items.Add(new zenlelixMenu("Impostazione disegno", "Cad.SetBackground", new ImageSource("options")));
            mnuCadModelView.items.Add(new zenlelixMenu("Filtro colore", "Cad.FiltroColore", new ImageSource("cad.filtrocolore")));
            mnuCadModelView.items.Add(new zenlelixMenu("Tema", "Cad.Tema", new ImageSource("cad.thema")));
            mnuCadModelView.items.Add(new zenlelixMenu("Esplora dati", "Cad.DataExplorer", new ImageSource("cad.exploredata")));
            mnuCadModelView.items.Add(new zenlelixMenu("Blocca/Sblocca", "ToogleMDI", new ImageSource("lock")));
            mnuCadModelView.items.Add(new zenlelixMenu("Cmd", "Cad.ToogleCmdLine", new ImageSource("cmd")));
            mnuCadModelView.items.Add(new zenlelixMenu("Inserisci vista", "Cad.InsertView", new ImageSource("cad.setupview")));
            mnuCadModelView.items.Add(new zenlelixMenu("Esporta DTM", "Cad.ExportDTM", new ImageSource("454")));
            menu.mnuCadModel.items.Add(mnuCadModelView);
            menu.mnuCadModel.items.Add(new zenlelixMenu("Salva", "Cad.Save", new ImageSource("save")));
            menu.mnuCadModel.items.Add(new zenlelixMenu("Layers", "Cad.Layers", new ImageSource("cad.layers")));

            menu.mnuCadCmd = new zenlelixMenu("Azioni", "0");
            menu.mnuCadCreate = new zenlelixMenu("Crea", "0");
            menu.mnuCadSelection = new zenlelixMenu("Selezione", "0");

            // disegna
            menu.mnuCadDisegna = new zenlelixMenu("Disegna", "0", new ImageSource("draw"));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Linea", "Cad.Line", new ImageSource("Line")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Arco", "Cad.Arc", new ImageSource("cad.arc")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Cerchio", "Cad.Circle", new ImageSource("cad.circle")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Ellisse", "Cad.Ellipse", new ImageSource("cad.ellipse")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Rettangolo", "Cad.Rect", new ImageSource("cad.rect")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Polilinea", "Cad.Polyline", new ImageSource("cad.polyline")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Testo", "Cad.Text", new ImageSource("cad.text")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Testo multiline", "Cad.MText", new ImageSource("cad.mtext")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Immagine", "Cad.Image", new ImageSource("cad.image")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Linea di costruzione", "Cad.XLine", new ImageSource("XLine")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Multilinea", "Cad.Multiline", new ImageSource("cad.multiline")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Quotatura orizzontale", "Cad.DimRotatedHor", new ImageSource("cad.dimH")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Quotatura verticale", "Cad.DimRotatedVer", new ImageSource("cad.dimV")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Inserisci blocco", "Cad.Insert", new ImageSource("cad.insert.block")));

            // trasforma
            menu.mnuCadTrasforma = new zenlelixMenu("Trasforma", "0", new ImageSource("Erase"));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Elimina", "Cad.Erase", new ImageSource("Erase")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Copia", "Cad.Copy", new ImageSource("cad.copy")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Sposta", "Cad.Move", new ImageSource("cad.move")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Trim", "Cad.Trim", new ImageSource("Trim")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Estendi", "Cad.Extend", new ImageSource("cad.extend")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Break", "Cad.Break", new ImageSource("cad.break")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Scala", "Cad.Scale", new ImageSource("Scale")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Dividi", "Cad.Divide", new ImageSource("cad.divide")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Specchio", "Cad.Mirror", new ImageSource("cad.mirror")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Offset", "Cad.Offset", new ImageSource("cad.offset")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Serie", "Cad.Array", new ImageSource("cad.array")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Esplodi", "Cad.Explode", new ImageSource("cad.explode")));

            // visualizza
            menu.mnuCadVisualizza = new zenlelixMenu("Visualizza", "0", new ImageSource("ZoomW"));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Finestra", "Cad.ZoomW", new ImageSource("ZoomW")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Estensione", "Cad.ZoomE", new ImageSource("ZoomE")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom In", "Cad.ZoomIn", new ImageSource("ZoomIn")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Out", "Cad.ZoomOut", new ImageSource("ZoomOut")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Previous", "Cad.ZoomP", new ImageSource("cad.zoomP")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Pan", "Cad.Pan", new ImageSource("Pan")));

            // 3d
            menu.mnuCad3D = new zenlelixMenu("3D", "0", new ImageSource("cad3d.orbit"));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Orbita", "Cad3D.View3DVRot", new ImageSource("cad3d.orbit")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Nascondi", "Cad3D.View3DHide", new ImageSource("cad3d.hide")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Ombra lati", "Cad3D.View3DShadeOn", new ImageSource("cad3d.shadeon")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Ombra", "Cad3D.View3DShade", new ImageSource("cad3d.shade")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Wire", "Cad3D.View3DWire", new ImageSource("cad3d.wire")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Render", "Cad3D.View3DRender", new ImageSource("cad3d.render")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Indietro", "Cad3D.View3DVBack", new ImageSource("cad3d.back")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Sotto", "Cad3D.View3DVBottom", new ImageSource("cad3d.bottom")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Di fronte", "Cad3D.View3DVFront", new ImageSource("cad3d.front")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Sinistra", "Cad3D.View3DVLeft", new ImageSource("cad3d.left")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Right", "Cad3D.View3DVRight", new ImageSource("cad3d.right")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Top", "Cad3D.View3DVTop", new ImageSource("cad3d.top")));

            // map
            menu.mnuMapModel = new zenlelixMenu("Vista", "0", new ImageSource("map"));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Zoom territorio", "Map.ZoomC", new ImageSource("ZoomE")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Rigenera", "Map.Regen", new ImageSource("Regen")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Attiva Territorio", "Map.ToogleC", new ImageSource("1281")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Google Earth", "Map.ExportToGE", new ImageSource("globe")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Imposta territorio", "Map.SetToContainer", new ImageSource("")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Cambia mappa", "Map.ToogleTypeMap", new ImageSource("319")));
            menu.mnuMapCmd = new zenlelixMenu("Azioni", "0");
            menu.mnuMapCreate = new zenlelixMenu("Crea", "0");
            menu.mnuMapSelection = new zenlelixMenu("Selezione", "0");

            // barre
            menu.mainBarra = new zenlelixMenu("mainBarra", "0");
            menu.mainBarra.items.Add(new zenlelixMenu("Nuovo", "NewModel", zenlelixComponent.getImage("new")));
            menu.mainBarra.items.Add(new zenlelixMenu("Apri", "OpenModel", zenlelixComponent.getImage("open")));
            menu.mainBarra.items.Add(new zenlelixMenu("Salva", "SaveModel", zenlelixComponent.getImage("save")));
            menu.mainBarra.items.Add(new zenlelixMenu("Aiuto", "MainHelp", zenlelixComponent.getImage("help")));
            menu.mainBarra.items.Add(new zenlelixMenu("-", "0"));
            menu.mainBarra.items.Add(new zenlelixMenu("GIS", "GISTool", zenlelixComponent.getImage("_2005")));
            menu.mainBarra.items.Add(new zenlelixMenu("Cad", "CADTool", zenlelixComponent.getImage("_2006")));
            menu.mainBarra.items.Add(new zenlelixMenu("Ifc", "IfcTool", zenlelixComponent.getImage("_2007")));
            menu.mainBarra.items.Add(new zenlelixMenu("Epanet", "EPANETTool", zenlelixComponent.getImage("_2008")));
            menu.mainBarra.items.Add(new zenlelixMenu("Swmm", "SWMMTool", zenlelixComponent.getImage("_2009")));

            menu.resourceBarra = new zenlelixMenu("resourceBarra", "0");

            // The resources model is opened hidden from the shared folder, which is why
            // UpdateSharedLibraries runs before loadMenu in initialize. EI and SS cannot start
            // without it. Other products go on with cmpResources null, and executeTool then does
            // nothing.
            cmpResources = zenlelixTaskManager.OpenZenlelixComponent(mainForm, zenlelixTaskManager.getSharedPath() + "\\standard.mapps", false, true);
            if ((zenlelixTaskManager.isEI() || zenlelixTaskManager.isSS()) & cmpResources == null)
                throw new ApplicationException("Ci sono problemi nella installazione del software (#80). Contattare il servizio di assistenza");

            if (zenlelixTaskManager.isEI())
            {
                cmpResources.subComponents.Add(new edsApp(cmpResources));

                zenlelixMenu pl = new zenlelixMenu("Pelo libero", "0", zenlelixComponent.getImage("_76"), zenlelixComponent.getImage("_76l"));
                // Tags of the form "<kind>|<argument>" are run by executeTool. Kind 0 edits the
                // single object of the named type, 1 opens a help page from the module's help
                // folder, 2 opens a file, and 3 opens the list editor of the named type. A tag of
                // "0" marks a submenu or a separator.
                pl.items.Add(new zenlelixMenu("Verifica circolare", "0|VerIdrUniformePeloLiberoCirc", zenlelixComponent.getImage("_76"), zenlelixComponent.getImage("_76l")));
                pl.items.Add(new zenlelixMenu("Verifica rettangolare", "0|VerIdrUniformePeloLiberoRett", zenlelixComponent.getImage("_165"), zenlelixComponent.getImage("_165l")));
                pl.items.Add(new zenlelixMenu("Verifica trapezia", "0|VerIdrUniformePeloLiberoTrap", zenlelixComponent.getImage("_82"), zenlelixComponent.getImage("_82l")));
                menu.resourceBarra.items.Add(pl);
                menu.resourceBarra.items.Add(new zenlelixMenu("Pressione", "0|VerIdrPermanentePressioneCirc", zenlelixComponent.getImage("_1330"), zenlelixComponent.getImage("_1330l")));
                menu.resourceBarra.items.Add(new zenlelixMenu("Portate bacini", "0|CalcPortataBacino", zenlelixComponent.getImage("VerQBacini16"), zenlelixComponent.getImage("VerQBacini32")));
                menu.resourceBarra.items.Add(new zenlelixMenu("Adduzioni sanitarie", "0|CalcAddSan", zenlelixComponent.getImage("sink16"), zenlelixComponent.getImage("sink32")));
                menu.resourceBarra.items.Add(new zenlelixMenu("Scarichi sanitari", "0|CalcScarSan", zenlelixComponent.getImage("wc16"), zenlelixComponent.getImage("wc32")));
                menu.resourceBarra.items.Add(new zenlelixMenu("Sollevamento fogna", "0|CalcSollevamentoFogna", zenlelixComponent.getImage("pump16"), zenlelixComponent.getImage("pump32")));
                menu.resourceBarra.items.Add(new zenlelixMenu("Invarianza", "0|CalcInvarianza", zenlelixComponent.getImage("_292"), zenlelixComponent.getImage("_292l")));
                zenlelixMenu caditoia = new zenlelixMenu("Stradale", "0", zenlelixComponent.getImage("_1227"), zenlelixComponent.getImage("_1227l"));
                caditoia.items.Add(new zenlelixMenu("Bocca di lupo", "0|CalcCaditoiaBoccaDiLupo", zenlelixComponent.getImage("_1227"), zenlelixComponent.getImage("_1227l")));
                caditoia.items.Add(new zenlelixMenu("Griglia", "0|CalcCaditoiaGriglia", zenlelixComponent.getImage("_1226"), zenlelixComponent.getImage("_1226l")));
                caditoia.items.Add(new zenlelixMenu("Cunetta", "0|CalcCunettaStradaleTriangolare", zenlelixComponent.getImage("_1224"), zenlelixComponent.getImage("_1224l")));
                menu.resourceBarra.items.Add(caditoia);
                menu.resourceBarra.items.Add(new zenlelixMenu("Formule resistenza", "1|doc.FormuleResistenza.html", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));
                menu.resourceBarra.items.Add(new zenlelixMenu("Coefficienti scabrezza", "1|doc.CoefficientiScabrezza.html", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));
                zenlelixMenu epanet = new zenlelixMenu("Epanet", "0", zenlelixComponent.getImage("epanet16"), zenlelixComponent.getImage("epanet32"));
                epanet.items.Add(new zenlelixMenu("Apri", "EPANETTool", zenlelixComponent.getImage("epanet16"), zenlelixComponent.getImage("epanet32")));
                epanet.items.Add(new zenlelixMenu("Manuale", "1|docs\\epanet.pdf", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));
                menu.resourceBarra.items.Add(epanet);
                zenlelixMenu swmm = new zenlelixMenu("SWMM", "0", zenlelixComponent.getImage("swmm16"), zenlelixComponent.getImage("swmm32"));
                swmm.items.Add(new zenlelixMenu("Apri", "SWMMTool", zenlelixComponent.getImage("swmm16"), zenlelixComponent.getImage("swmm32")));
                swmm.items.Add(new zenlelixMenu("Manuale", "1|docs\\swmm.pdf", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));
                menu.resourceBarra.items.Add(swmm);
            }
            else if (zenlelixTaskManager.isSS())
            {
                cmpResources.subComponents.Add(new edsApp(cmpResources));

                // Studiotools
                menu.mnuStudioTools = new zenlelixMenu("StudioTool", "0");
                menu.mnuStudioTools.items.Add(new zenlelixMenu("Anagrafica", "3|Anagrafica", zenlelixComponent.getImage("_1332"), zenlelixComponent.getImage("_1332l")));
                menu.mnuStudioTools.items.Add(new zenlelixMenu("Compenso", "0|CalcCompensoDM17", zenlelixComponent.getImage("_259"), zenlelixComponent.getImage("_259l")));
                menu.mnuStudioTools.items.Add(new zenlelixMenu("Fattura", "0|CalcFatturaProfessionista", zenlelixComponent.getImage("_347"), zenlelixComponent.getImage("_347l")));
                menu.mnuStudioTools.items.Add(new zenlelixMenu("Uomini giorno", "0|CalcUominiGiorno", zenlelixComponent.getImage("_452"), zenlelixComponent.getImage("_452l")));

                menu.mnuStudioToolsHelp = new zenlelixMenu("StudioToolHelp", "0");
                menu.mnuStudioToolsHelp.items.Add(new zenlelixMenu("DM17", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "docs\\Allegato_DM_17_06_2016.pdf"));

                menu.mnuStudioToolsApp = new zenlelixMenu("StudioToolApp", "0");
                menu.mnuStudioToolsApp.items.Add(new zenlelixMenu("Studiotools", "Component.open", zenlelixComponent.getImage("studiotools16"), zenlelixComponent.getImage("studiotools32"),
                    zenlelixTaskManager.EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));

                // HydroCalc
                menu.mnuHydroCalc = new zenlelixMenu("HydroCalc", "0");
                menu.mnuHydroCalc.items.Add(new zenlelixMenu("Circolare", "0|VerIdrUniformePeloLiberoCirc", zenlelixComponent.getImage("_76"), zenlelixComponent.getImage("_76l")));
                menu.mnuHydroCalc.items.Add(new zenlelixMenu("Rettangolare", "0|VerIdrUniformePeloLiberoRett", zenlelixComponent.getImage("_1051"), zenlelixComponent.getImage("_1051l")));
                menu.mnuHydroCalc.items.Add(new zenlelixMenu("Trapezia", "0|VerIdrUniformePeloLiberoTrap", zenlelixComponent.getImage("_82"), zenlelixComponent.getImage("_82l")));
                menu.mnuHydroCalc.items.Add(new zenlelixMenu("Perdite", "0|VerIdrPermanentePressioneCirc", zenlelixComponent.getImage("_1330"), zenlelixComponent.getImage("_1330l")));
                menu.mnuHydroCalc.items.Add(new zenlelixMenu("Bacini", "0|CalcPortataBacino", zenlelixComponent.getImage("_1166"), zenlelixComponent.getImage("_1166l")));

                menu.mnuHydroCalcHelp = new zenlelixMenu("HydroCalcHelp", "0");
                menu.mnuHydroCalcHelp.items.Add(new zenlelixMenu("Coefficienti scabrezza", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "doc.CoefficientiScabrezza.html"));
                menu.mnuHydroCalcHelp.items.Add(new zenlelixMenu("Formule resistenza", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "doc.FormuleResistenza.html"));

                menu.mnuHydroCalcApp = new zenlelixMenu("HydroCalcApp", "0");
                menu.mnuHydroCalcApp.items.Add(new zenlelixMenu("HydroCalc", "Component.open", zenlelixComponent.getImage("hydrocalc16"), zenlelixComponent.getImage("hydrocalc32"),
                    zenlelixTaskManager.EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));

                // StruCalc
                menu.mnuStruCalc = new zenlelixMenu("StruCalc", "0");
                menu.mnuStruCalc.items.Add(new zenlelixMenu("Sito", "0|Sito", zenlelixComponent.getImage("_457"), zenlelixComponent.getImage("_457l")));
                menu.mnuStruCalc.items.Add(new zenlelixMenu("Neve", "0|CalcAzioniNeve", zenlelixComponent.getImage("_1145"), zenlelixComponent.getImage("_1145l")));
                menu.mnuStruCalc.items.Add(new zenlelixMenu("Vento", "0|CalcAzioniVento", zenlelixComponent.getImage("_1144"), zenlelixComponent.getImage("_1144l")));
                menu.mnuStruCalc.items.Add(new zenlelixMenu("Sisma", "0|CalcAzioniSisma", zenlelixComponent.getImage("_1146"), zenlelixComponent.getImage("_1146l")));
                menu.mnuStruCalc.items.Add(new zenlelixMenu("Verifica Rett", "0|CalcSLERettCAFS", "Verifica sezione rettangolare soggetta a flessione semplice",
                    zenlelixComponent.getImage("_1103"), zenlelixComponent.getImage("_1103l")));
                menu.mnuStruCalc.items.Add(new zenlelixMenu("Solaio LT", "0|CalcSolaioLT", zenlelixComponent.getImage("_188"), zenlelixComponent.getImage("_188l")));

                menu.mnuStruCalcHelp = new zenlelixMenu("StruCalcHelp", "0");
                menu.mnuStruCalcHelp.items.Add(new zenlelixMenu("NTC2018", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "docs/NTC-2018 - dm 17 gennaio 2018.pdf"));
                menu.mnuStruCalcHelp.items.Add(new zenlelixMenu("Profilati IPE", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "doc.IPE.html"));

                menu.mnuStruCalcApp = new zenlelixMenu("StruCalcApp", "0");
                menu.mnuStruCalcApp.items.Add(new zenlelixMenu("StruCalc", "Component.open", zenlelixComponent.getImage("strucalc16"), zenlelixComponent.getImage("strucalc32"),
                    zenlelixTaskManager.EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));

                // ImpCalc
                menu.mnuImpCalc = new zenlelixMenu("ImpCalc", "0");
                menu.mnuImpCalc.items.Add(new zenlelixMenu("Pluviali", "0|CalcPluviali", zenlelixComponent.getImage("_1023"), zenlelixComponent.getImage("_1023l")));
                menu.mnuImpCalc.items.Add(new zenlelixMenu("Adduzioni sanitarie", "0|CalcAddSan", zenlelixComponent.getImage("sink16"), zenlelixComponent.getImage("sink32")));
                menu.mnuImpCalc.items.Add(new zenlelixMenu("Scarichi sanitari", "0|CalcScarSan", zenlelixComponent.getImage("wc16"), zenlelixComponent.getImage("wc32")));
                menu.mnuImpCalc.items.Add(new zenlelixMenu("Carichi termici", "0|CalcCarichiTermici", zenlelixComponent.getImage("_1133"), zenlelixComponent.getImage("_1133l")));
                menu.mnuImpCalc.items.Add(new zenlelixMenu("Calorifero", "0|CalcCalorifero", zenlelixComponent.getImage("_1130"), zenlelixComponent.getImage("_1130l")));

                menu.mnuImpCalcHelp = new zenlelixMenu("ImpCalcHelp", "0");
                menu.mnuImpCalcHelp.items.Add(new zenlelixMenu("Trasmittanze", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "doc.TrasmittanzeSuperfici.html"));

                menu.mnuImpCalcApp = new zenlelixMenu("ImpCalcApp", "0");
                menu.mnuImpCalcApp.items.Add(new zenlelixMenu("ImpCalc", "Component.open", zenlelixComponent.getImage("impcalc16"), zenlelixComponent.getImage("impcalc32"),
                    zenlelixTaskManager.EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));

                // GeoCalc
                menu.mnuGeoCalc = new zenlelixMenu("GeoCalc", "0");
                menu.mnuGeoCalc.items.Add(new zenlelixMenu("Sito", "0|Sito", zenlelixComponent.getImage("_457"), zenlelixComponent.getImage("_457l")));
                menu.mnuGeoCalc.items.Add(new zenlelixMenu("Carico limite", "0|CalcQlim", zenlelixComponent.getImage("_1267"), zenlelixComponent.getImage("_1267l")));
                menu.mnuGeoCalc.items.Add(new zenlelixMenu("Tiranti", "0|CalcTiranti", "Calcolo tiranti", zenlelixComponent.getImage("_234"), zenlelixComponent.getImage("_234l")));
                menu.mnuGeoCalc.items.Add(new zenlelixMenu("Portanza palo", "0|CalcPortanzaPalo", "Calcolo portanza palo", zenlelixComponent.getImage("_200"), zenlelixComponent.getImage("_200l")));
                menu.mnuGeoCalc.items.Add(new zenlelixMenu("Muro c.a.", "0|CalcMuroCA", "Calcolo muro a mensola in c.a.", zenlelixComponent.getImage("_197"), zenlelixComponent.getImage("_197l")));
                menu.mnuGeoCalc.items.Add(new zenlelixMenu("Parametri", "0|StimaParametriKStat", "Stima parametri K statistici",
                    zenlelixComponent.getImage("_291"), zenlelixComponent.getImage("_291l")));
                menu.mnuGeoCalc.items.Add(new zenlelixMenu("Sondaggi", "3|Sondaggio", zenlelixComponent.getImage("_1075"), zenlelixComponent.getImage("_1075l")));

                menu.mnuGeoCalcHelp = new zenlelixMenu("GeoCalcHelp", "0");

                menu.mnuGeoCalcApp = new zenlelixMenu("GeoCalcApp", "0");
                menu.mnuGeoCalcApp.items.Add(new zenlelixMenu("GeoCalc", "Component.open", zenlelixComponent.getImage("geocalc16"), zenlelixComponent.getImage("geocalc32"),
                    zenlelixTaskManager.EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));

                // TopoCalc
                menu.mnuTopoCalc = new zenlelixMenu("TopoCalc", "0");
                menu.mnuTopoCalc.items.Add(new zenlelixMenu("Clotoide", "0|CalcClotoide", zenlelixComponent.getImage("_1331"), zenlelixComponent.getImage("_1331l")));
                menu.mnuTopoCalc.items.Add(new zenlelixMenu("Trasforma", "0|CalcConversioniGeo", "Trasforma coordinate geografiche",
                    zenlelixComponent.getImage("_457"), zenlelixComponent.getImage("_457l")));
                menu.mnuTopoCalc.items.Add(new zenlelixMenu("Angoli", "0|CalcConversioniAngoli", "Conversione angoli", zenlelixComponent.getImage("_1306"), zenlelixComponent.getImage("_1306l")));
                menu.mnuTopoCalc.items.Add(new zenlelixMenu("Triangolo", "0|CalcTriangolo", zenlelixComponent.getImage("_1155"), zenlelixComponent.getImage("_1155l")));
                menu.mnuTopoCalc.items.Add(new zenlelixMenu("Strade", "0|CalcParametriStradali", "Calcolo parametri stradali",
                    zenlelixComponent.getImage("_1082"), zenlelixComponent.getImage("_1082l")));

                menu.mnuTopoCalcHelp = new zenlelixMenu("TopoCalcHelp", "0");
                menu.mnuTopoCalcHelp.items.Add(new zenlelixMenu("DM2001", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "docs\\DM2001.Strade.pdf"));

                menu.mnuTopoCalcApp = new zenlelixMenu("TopoCalcApp", "0");
                menu.mnuTopoCalcApp.items.Add(new zenlelixMenu("TopoCalc", "Component.open", zenlelixComponent.getImage("topocalc16"), zenlelixComponent.getImage("topocalc32"),
                    zenlelixTaskManager.EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));

                // For SS, resource bar entries appear only for domains enabled in the licence. The
                // same group check guards the roughness table entry below.
                if (app.getOneDomainEnabled(new string[] { "hydrocalc", "fgn", "acq", "def", "veridr" }))
                    menu.resourceBarra.items.Add(new zenlelixMenu("HydroCalc", "Component.open", zenlelixComponent.getImage("hydrocalc16"), zenlelixComponent.getImage("hydrocalc32"),
                        zenlelixTaskManager.EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));
                if (app.getDomainEnabled("geocalc"))
                    menu.resourceBarra.items.Add(new zenlelixMenu("GeoCalc", "Component.open", zenlelixComponent.getImage("geocalc16"), zenlelixComponent.getImage("geocalc32"),
                        zenlelixTaskManager.EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));
                if (app.getDomainEnabled("strucalc"))
                    menu.resourceBarra.items.Add(new zenlelixMenu("StruCalc", "Component.open", zenlelixComponent.getImage("strucalc16"), zenlelixComponent.getImage("strucalc32"),
                        zenlelixTaskManager.EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));
                if (app.getDomainEnabled("impcalc"))
                    menu.resourceBarra.items.Add(new zenlelixMenu("Impcalc", "Component.open", zenlelixComponent.getImage("impcalc16"), zenlelixComponent.getImage("impcalc32"),
                        zenlelixTaskManager.EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));
                if (app.getDomainEnabled("topocalc"))
                    menu.resourceBarra.items.Add(new zenlelixMenu("Topocalc", "Component.open", zenlelixComponent.getImage("topocalc16"), zenlelixComponent.getImage("topocalc32"),
                        zenlelixTaskManager.EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));
                if (app.getDomainEnabled("studiotools"))
                    menu.resourceBarra.items.Add(new zenlelixMenu("Studiotools", "Component.open", zenlelixComponent.getImage("studiotools16"), zenlelixComponent.getImage("studiotools32"),
                        zenlelixTaskManager.EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));
                if (app.getOneDomainEnabled(new string[] { "hydrocalc", "fgn", "acq", "def", "veridr" }))
                    menu.resourceBarra.items.Add(new zenlelixMenu("Coefficienti scabrezza", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "doc.CoefficientiScabrezza.html"));
                if (app.getOneDomainEnabled(new string[] { "strucalc", "solacc" }))
                    menu.resourceBarra.items.Add(new zenlelixMenu("Profilati IPE", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"),
                    "doc.IPE.html"));
            }

            return menu;
        }

        public static zenlelixMenu findMenuItem(string tag)
        {
            // Only the top level of four main menus is searched. Nested items, such as the
            // installation folders, and the archive menu are never found. The first match wins.
            foreach (zenlelixMenu m in menu.mnuMain.items)
            {
                if (m.tag == tag)
                    return m;
            }

            foreach (zenlelixMenu m in menu.mnuMainView.items)
            {
                if (m.tag == tag)
                    return m;
            }

            foreach (zenlelixMenu m in menu.mnuMainService.items)
            {
                if (m.tag == tag)
                    return m;
            }

            foreach (zenlelixMenu m in menu.mnuMainHelp.items)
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

        public static zenlelixVersionInfo getVersionInfo()
        {
            return new zenlelixVersionInfo(app.getCode(), app.getVersion());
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

        public static string getFileNameXMLIni(zenlelixComponent component)
        {
            // Without a component, the suite-wide tree.xml in etc is used.
            if (!Equals(component, null))
                return component.getFileNameXMLIni();
            else
                return EdsDIR + "\\etc\\tree.xml";
        }

        public static zenlelixApp GetApp()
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
            string fromname = EdsDIR + "\\bin\\zenlelixList.exe";
            int app = zenlelixTaskManager.app.getCode();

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
            zenlelixVersionInfo v = getVersionInfo();
            int code = v.appCode;
            string version = v.getCompactVersion();
            string productKey = zenlelixConfig.getValue("Protection.ProductKey", "");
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
            zenlelixActionCommand.updateRegister(activeDomain, mainForm);
        }

        private static void OnAutenticateTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            zenlelixActionCommand.checkAuthenticate(activeDomain, mainForm);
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
                            int ott = cmpResources.getZenlelixTypeByName(cmds[1]);
                            if (ott > 0)
                            {
                                // Makes sure the single object of that type exists, then edits the
                                // one at index 1.
                                cmpResources.checkSingleObj(ott);
                                zenlelixObject zenlelixObj = cmpResources.getObject(ott, 1);
                                if (!Equals(zenlelixObj, null))
                                    zenlelixActionCommand.ShowDataEdit(cmpResources, mainForm, zenlelixObj.zenlelixType(), zenlelixObj.ID);
                            }
                        }
                        else if (t == 1)
                            zenlelixActionCommand.ShowHtml(cmpResources, mainForm, EdsDIR + "\\modules\\" + app.code + "\\help\\" + cmds[1]);
                        else if (t == 2)
                            OpenZenlelixComponent(mainForm, cmds[1], false, false);
                        else if (t == 3)
                        {
                            int ott = cmpResources.getZenlelixTypeByName(cmds[1]);
                            if (ott > 0)
                            {
                                zenlelixObject zenlelixObj = cmpResources.getObject(ott, 0);
                                if (!Equals(zenlelixObj, null))
                                    zenlelixActionCommand.ShowListEditor(cmpResources, mainForm, ott, zenlelixObj.objectListName(), true);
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
            string productKey = setProductKeyWith(zenlelixConfig.getValue("Protection.ProductKey", ""));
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
            DateTime cd = zenlelixTaskManager.GetCurrentTime();
            // scadenza is nullable, and a null expiry makes the lifted comparison false, so it
            // counts as not expired. The current time comes from GetCurrentTime, which falls back
            // to the local clock when there is no connection.
            if (v < cd)
                return;

            bHybernate = false;
        }

        public static void newElement(zenlelixComponent component, int ot_type, string filter)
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
                zenlelixActionCommand.ShowMessage(component, mainForm, "Impossibile aggiungere altri elementi max: " + n.ToString());
        }

        public static void showEditHelp(zenlelixObject zenlelixObj)
        {
            if (!Equals(zenlelixObj, null))
            {
                string templateName = zenlelixObj.component.createHelpObject(zenlelixObj, "object");
                if (!templateName.Equals(""))
                {
                    // Gestione http
                    if (templateName.StartsWith("http"))
                    {
                        zenlelixActionCommand.ShowHelp(zenlelixObj.component, mainForm, templateName);
                    }
                    else
                    {
                        if (!File.Exists(templateName))
                            templateName = templateName = zenlelixObj.component.createHelpObject(zenlelixObj, "object");

                        if (File.Exists(templateName))
                        {
                            zenlelixActionCommand cmd = new zenlelixActionCommand(zenlelixObj.component, mainForm);
                            cmd.ShowHelp(templateName);
                        }
                    }
                }
            }
        }

        public static void editPrint(zenlelixObject zenlelixObj, int mode)
        {
            if (!Equals(zenlelixObj, null))
            {
                // Printing needs a data edit template at index 0; without one nothing happens.
                if (!zenlelixObj.getDataEditTemplate(0).Equals(""))
                {
                    zenlelixActionCommand cmd = new zenlelixActionCommand(zenlelixObj.component, mainForm);
                    cmd.cmd = 27;
                    cmd.ot_type = zenlelixObj.zenlelixType();
                    cmd.objID = zenlelixObj.ID;
                    cmd.mode = mode;
                    zenlelixObj.component.switchCommand(cmd);
                }
            }
        }

        public static Task<int> RunProcessAsync(zenlelixComponent component, string filename, string arguments, string key)
        {
            var tcs = new TaskCompletionSource<int>();
            Process process = new Process()
            {
                StartInfo = {
                    FileName = filename,
                    Arguments = arguments,
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                },
                EnableRaisingEvents = true
            };
            process.Exited += (sender, args) =>
            {
                tcs.SetResult(process.ExitCode);
                string r = process.StandardOutput.ReadToEnd();
                process.Dispose();
                string e;
                // Once the process has exited, its output replaces or adds the entry for key.
                if (!extOutput.TryGetValue(key, out e))
                    extOutput.Add(key, r);
                else
                    extOutput[key] = r;
            };

            // Earlier output under the same key is removed before the start, so a reader checking
            // extOutput does not pick up the previous run's result.
            extOutput.Remove(key);

            process.Start();
            return tcs.Task;
        }

        public static string RunProcess(zenlelixComponent component, string filename, string arguments)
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
