// Unit-of-measure helpers: the label shown for a uSdM.
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public static partial class SdM
    {
        static readonly Dictionary<string, string> nomi = new Dictionary<string, string>
        {
            { "undefined", "" }, { "mq", "m²" }, { "mc", "m³" }, { "cmq", "cm²" }, { "mmq", "mm²" }, { "kmq", "km²" },
            { "ftsq", "ft²" }, { "cf", "ft³" }, { "inch", "in" }, { "cm3", "cm³" }, { "cm4", "cm⁴" },
            { "litri", "l" }, { "sec", "s" }, { "ore", "h" }, { "s2", "s²" }, { "qli", "q" }, { "amp", "A" },
            { "mca", "m c.a." }, { "gradoc", "°C" }, { "gradoK", "K" }, { "gradoF", "°F" },
            { "grado_sg", "° sess." }, { "grado_sd", "° dec." }, { "grado_c", "gon" }, { "mqK", "m²K" }
        };

        /// <summary>Label of the unit: the enum name with '_' read as '/' and the parts written as units.</summary>
        public static string getString(uSdM u)
        {
            string nome = u.ToString();
            if (nomi.TryGetValue(nome, out string s)) return s;
            return string.Join("/", nome.Split('_').Select(p => nomi.TryGetValue(p, out string q) ? q : p));
        }
    }
}
