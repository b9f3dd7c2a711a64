// csiComponent members the pressure-network and thrust-block objects use.
namespace selbeZa
{
    public partial class csiComponent
    {
        public enum cmdListMode { listEditor = 1 }

        /// <summary>The prefix of the names of the objects the component creates.</summary>
        public virtual string getObjectPrefix() { return ""; }

        /// <summary>Imports an outside file into the model (the components that read one override it).</summary>
        public virtual void importFrom(string filename, int mode) { }

        /// <summary>The export commands the component offers besides the standard ones.</summary>
        public virtual csiMenu[] getExportTask() { return new csiMenu[0]; }
    }
}
