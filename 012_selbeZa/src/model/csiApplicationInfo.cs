// The suite configuration read from application.xml: its domains (model kinds) and the applications of each.
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// A domain's applications list starts empty for each instance, and the constructor does not
    /// fill it, so callers append the applications after construction.
    /// </summary>
    public class csiDomainInfo
    {
        public string name;
        public int code;
        public string driver;
        public string extension;
        public List<csiApplicationInfo> applications = new List<csiApplicationInfo>();

        public csiDomainInfo(string name, int code, string driver, string extension)
        {
            this.name = name;
            this.code = code;
            this.driver = driver;
            this.extension = extension;
        }
    }

    /// <summary>
    /// Holds one application's identity strings from its four constructor arguments, plus optional
    /// parts that start filled in.
    /// </summary>
    public class csiApplicationInfo
    {
        public string title;
        public string modelName;
        public string code;
        public string name;
        /// <summary>
        /// mainObject starts as an empty string rather than null, and both lists below start empty,
        /// so readers can use them without null checks.
        /// </summary>
        public string mainObject = "";
        public List<csiConfigObject> configObjs = new List<csiConfigObject>();
        public List<csiActionObject> startupActions = new List<csiActionObject>();

        public csiApplicationInfo(string title, string modelName, string code, string name)
        {
            this.title = title;
            this.modelName = modelName;
            this.code = code;
            this.name = name;
        }
    }
}
