// A parameter list read back by name, and its entries as the callers count them.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiParameter
    {
        public partial class ParametersList
        {
            /// <summary>The entries of the list.</summary>
            public List<csiParameter> dati { get { return this; } }

            /// <summary>The value of the named parameter, or def when the list has none of that name.</summary>
            public double get(string name, double def)
            {
                csiParameter p = Find(x => x.name == name);
                return p == null ? def : p.value;
            }
        }
    }
}
