// Unit-of-measure helpers: the label shown for a uSdM.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text;

namespace selbeZa
{
    public static partial class SdM
    {
        /// <summary>
        /// Display labels, looked up first for a whole enum name and then for each '_'-separated
        /// part of it; "undefined" gets an empty label.
        /// </summary>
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
            // The whole name is tried before splitting, so names that themselves contain '_'
            // (grado_sg, grado_sd, grado_c) get their own label instead of being read as a
            // quotient.
            if (nomi.TryGetValue(nome, out string s)) return s;
            // Each part missing from nomi is kept as written; for example, N_mq splits into "N"
            // and "mq", which become "N/m²".
            return string.Join("/", nome.Split('_').Select(p => nomi.TryGetValue(p, out string q) ? q : p));
        }

        // Unit-of-measure conversions: the kind of quantity of a unit and a value written in every unit of its kind.
        // unit -> kind and factor to the kind's first unit (m, m², m³, kg, Pa, m/s, m³/s, rad, J, W)
        static readonly Dictionary<uSdM, Tuple<uSdM_Type, double>> units = new Dictionary<uSdM, Tuple<uSdM_Type, double>>();

        /// <summary>
        /// Registers the unit's kind and factor; a later call for the same unit replaces the
        /// earlier entry.
        /// </summary>
        static void unit(uSdM u, uSdM_Type t, double f) { units[u] = Tuple.Create(t, f); }

        /// <summary>
        /// Fills units before any use of getType or getConversionTable; a unit not listed here has
        /// kind undefined and appears in no table.
        /// </summary>
        static SdM()
        {
            uSdM_Type L = uSdM_Type.lunghezza, A = uSdM_Type.area, V = uSdM_Type.volume, M = uSdM_Type.massa,
                P = uSdM_Type.pressione, S = uSdM_Type.velocità, Q = uSdM_Type.portata, G = uSdM_Type.angolo,
                E = uSdM_Type.energia, W = uSdM_Type.potenza, T = uSdM_Type.temperatura;
            // Each factor turns a value in the unit into the kind's first unit: a value in that
            // unit times the factor gives the value in the first unit, so 3 km is 3 × 1000 = 3000
            // m.
            unit(uSdM.m, L, 1); unit(uSdM.mm, L, 0.001); unit(uSdM.cm, L, 0.01); unit(uSdM.km, L, 1000);
            unit(uSdM.inch, L, 0.0254); unit(uSdM.ft, L, 0.3048); unit(uSdM.yd, L, 0.9144); unit(uSdM.mi, L, 1609.344);
            unit(uSdM.mq, A, 1); unit(uSdM.mmq, A, 1e-6); unit(uSdM.cmq, A, 1e-4); unit(uSdM.kmq, A, 1e6);
            unit(uSdM.ha, A, 1e4); unit(uSdM.ftsq, A, 0.09290304);
            unit(uSdM.mc, V, 1); unit(uSdM.litri, V, 0.001); unit(uSdM.cm3, V, 1e-6); unit(uSdM.cf, V, 0.028316846592);
            unit(uSdM.kg, M, 1); unit(uSdM.g, M, 0.001); unit(uSdM.qli, M, 100); unit(uSdM.t, M, 1000);
            unit(uSdM.Pa, P, 1); unit(uSdM.kPa, P, 1e3); unit(uSdM.MPa, P, 1e6); unit(uSdM.bar, P, 1e5);
            unit(uSdM.mbar, P, 100); unit(uSdM.atm, P, 101325); unit(uSdM.mca, P, 9806.65); unit(uSdM.mmH2O, P, 9.80665);
            unit(uSdM.N_mq, P, 1); unit(uSdM.N_mmq, P, 1e6); unit(uSdM.N_cmq, P, 1e4); unit(uSdM.kN_mq, P, 1e3);
            unit(uSdM.m_sec, S, 1); unit(uSdM.km_h, S, 1 / 3.6); unit(uSdM.mm_sec, S, 0.001);
            unit(uSdM.mc_sec, Q, 1); unit(uSdM.litri_sec, Q, 0.001); unit(uSdM.litri_min, Q, 0.001 / 60);
            unit(uSdM.litri_h, Q, 0.001 / 3600); unit(uSdM.mc_h, Q, 1 / 3600.0);
            unit(uSdM.rad, G, 1); unit(uSdM.grado_sd, G, Math.PI / 180); unit(uSdM.grado_sg, G, Math.PI / 180); unit(uSdM.grado_c, G, Math.PI / 200);
            // No energy unit has factor 1, so no entry here is a base unit; conversions still work
            // because only the ratio of two factors is used.
            unit(uSdM.kcal, E, 4186.8); unit(uSdM.kWh, E, 3.6e6); unit(uSdM.MJ, E, 1e6);
            unit(uSdM.W, W, 1); unit(uSdM.mW, W, 0.001); unit(uSdM.kW, W, 1e3); unit(uSdM.MW, W, 1e6); unit(uSdM.kcal_h, W, 4186.8 / 3600);
            // The factors of 1 are placeholders for the kind only; temperatures are offset scales,
            // so their values go through toKelvin and fromKelvin instead.
            unit(uSdM.gradoc, T, 1); unit(uSdM.gradoK, T, 1); unit(uSdM.gradoF, T, 1);
        }

        /// <summary>The kind of quantity of the unit (undefined for a unit with no conversions).</summary>
        public static uSdM_Type getType(uSdM u)
        {
            Tuple<uSdM_Type, double> k;
            return units.TryGetValue(u, out k) ? k.Item1 : uSdM_Type.undefined;
        }

        /// <summary>
        /// Kelvin and any other unit pass through unchanged; for example, 100 °F gives (100 - 32) ×
        /// 5 / 9 + 273.15 ≈ 310.93 K.
        /// </summary>
        static double toKelvin(double v, uSdM u) { return u == uSdM.gradoc ? v + 273.15 : u == uSdM.gradoF ? (v - 32) * 5 / 9 + 273.15 : v; }

        /// <summary>
        /// This is the inverse of toKelvin, so 310.93 K returns to about 100 °F.
        /// </summary>
        static double fromKelvin(double k, uSdM u) { return u == uSdM.gradoc ? k - 273.15 : u == uSdM.gradoF ? (k - 273.15) * 9 / 5 + 32 : k; }

        /// <summary>One line "value unit" for each unit of the kind, the value given in u converted to it.</summary>
        public static string getConversionTable(uSdM_Type type, uSdM u, double value)
        {
            Tuple<uSdM_Type, double> from;
            // A unit that is unregistered or of another kind gives just the value and its label,
            // with up to 4 decimals and no line end.
            if (!units.TryGetValue(u, out from) || from.Item1 != type) return value.ToString("0.####", CultureInfo.CurrentCulture) + " " + getString(u);
            StringBuilder sb = new StringBuilder();
            // The units include u itself, so the table also repeats the given value.
            foreach (KeyValuePair<uSdM, Tuple<uSdM_Type, double>> to in units.Where(p => p.Value.Item1 == type))
            {
                // value × from / to goes through the kind's first unit; for example, 2 km gives 2
                // × 1000 / 1609.344 ≈ 1.2427 mi.
                double v = type == uSdM_Type.temperatura ? fromKelvin(toKelvin(value, u), to.Key) : value * from.Item2 / to.Value.Item2;
                // The current culture decides the decimal separator; up to 6 decimals are kept.
                sb.AppendLine(v.ToString("0.######", CultureInfo.CurrentCulture) + " " + getString(to.Key));
            }
            return sb.ToString();
        }
    }
}
