// A named numeric parameter, and the named list of them an object hands out (getParameters).
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiParameter
    {
        public string name;
        public double value;

        public csiParameter(string name, double value)
        {
            this.name = name;
            this.value = value;
        }

        public partial class ParametersList : List<csiParameter>
        {
            public string name;

            public ParametersList(string name)
            {
                this.name = name;
            }

            public void set(string name, double value)
            {
                csiParameter p = Find(x => x.name == name);
                if (p == null) Add(new csiParameter(name, value));
                else p.value = value;
            }

            // A parameter list read back by name, and its entries as the callers count them.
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
