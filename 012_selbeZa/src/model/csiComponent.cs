// One open model: its objects by type and ID, their tables, messages, paths, loading and saving.
using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    public partial class csiComponent
    {
        public delegate Dictionary<string, string> handleCommandFunction(csiActionCommand action);

        public csiComponent(string path) : this(path, "") { }

        public csiComponent(string path, string name)
        {
        }
    }
}
