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
        }
    }
}
