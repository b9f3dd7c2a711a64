// The base of every model object: identity, the variable store every property goes through, and the virtual members subclasses override.
using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    public partial class csiObject
    {
        public csiComponent component;

        public csiObject(csiComponent component) : this(component, 0) { }

        public csiObject(csiComponent component, int index)
        {
            this.component = component;
        }
    }
}
