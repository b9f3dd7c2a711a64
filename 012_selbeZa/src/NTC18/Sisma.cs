// Seismic actions per NTC 2018 §3.2: soil and topography amplification, spectrum periods and ordinates, return period, seismic coefficients of walls.
using System;

namespace NTC18
{
    /// <summary>
    /// Shared calculator: set suolo, topografia, ag (m/s²), Fo, Tc_star (and beta, eta), call calc(), read S, Tb, Tc, Td, Kh, Kv.
    /// </summary>
    public class Sisma
    {
        protected Sisma() { }

        public const double g = 9.81;

        public static string[] _ListofCatSuolo = { "A", "B", "C", "D", "E" };
        public static string[] _ListofTopografia = { "T1", "T2", "T3", "T4" };
        public static string[] _ListofClasseUso = { "Classe I", "Classe II", "Classe III", "Classe IV" };
        public static string[] _ListofStatiLimite = { "SLO", "SLD", "SLV", "SLC" };
        public static string[] _ListofTipoCostruzione = { "Costruzioni temporanee e provvisorie", "Costruzioni con livelli di prestazioni ordinari", "Costruzioni con livelli di prestazioni elevati" };
        public static string[] _ListofTipoStruttura = { "Strutture a telaio in c.a.", "Strutture a telaio in acciaio", "Strutture a telaio composte acciaio-calcestruzzo", "Altre strutture" };

        public static string suolo = "A";
        public static string topografia = "T1";
        public static double ag;
        public static double Fo;
        public static double Tc_star;
        public static double beta = 1;
        public static double eta = 1;

        public static double Ss, Cc, St, S, Tb, Tc, Td, Kh, Kv;

        /// <summary>
        /// Ss, Cc (Tab. 3.2.IV), St (Tab. 3.2.V), S = Ss·St, Tc = Cc·Tc*, Tb = Tc/3, Td = 4·ag/g + 1.6; Kh = beta·S·ag/g, Kv = Kh/2 (§7.11.6.2.1).
        /// </summary>
        public static void calc()
        {
            double a = ag / g;
            double FoA = Fo * a;
            string cat = (suolo ?? "A").Trim().ToUpper();
            cat = cat.Length > 0 ? cat.Substring(0, 1) : "A";
            switch (cat)
            {
                case "B": Ss = clamp(1.40 - 0.40 * FoA, 1.00, 1.20); Cc = cc(1.10, -0.20); break;
                case "C": Ss = clamp(1.70 - 0.60 * FoA, 1.00, 1.50); Cc = cc(1.05, -0.33); break;
                case "D": Ss = clamp(2.40 - 1.50 * FoA, 0.90, 1.80); Cc = cc(1.25, -0.50); break;
                case "E": Ss = clamp(2.00 - 1.10 * FoA, 1.00, 1.60); Cc = cc(1.15, -0.40); break;
                default: Ss = 1.0; Cc = 1.0; break;
            }
            string top = (topografia ?? "T1").Trim().ToUpper();
            St = top.StartsWith("T4") ? 1.4 : top.StartsWith("T2") || top.StartsWith("T3") ? 1.2 : 1.0;
            S = Ss * St;
            Tc = Cc * Tc_star;
            Tb = Tc / 3;
            Td = 4 * a + 1.6;
            Kh = beta * S * a;
            Kv = 0.5 * Kh;
        }

        static double clamp(double v, double min, double max) { return Math.Max(min, Math.Min(max, v)); }
        static double cc(double k, double e) { return Tc_star > 0 ? k * Math.Pow(Tc_star, e) : 1.0; }

        /// <summary>
        /// Horizontal spectrum ordinate (m/s²) at period T from the last calc(), with the current eta (1/q for design);
        /// at the ultimate limit states (SLV, SLC) with q > 1 not below 0.2·ag (§3.2.3.5).
        /// </summary>
        public static double Se(int sl, double T, double q)
        {
            double p = ag * S * eta * Fo;
            double se;
            if (T < Tb) se = p * (T / Tb + 1 / (eta * Fo) * (1 - T / Tb));
            else if (T < Tc) se = p;
            else if (T < Td) se = p * Tc / T;
            else se = p * Tc * Td / (T * T);
            if ((sl == SL.SLV || sl == SL.SLC) && q > 1) se = Math.Max(se, 0.2 * ag);
            return se;
        }

        /// <summary>
        /// Design ordinate Sd(T) in m/s² for a site given ag in g, Fo, Tc*, topography and soil, with behaviour factor q.
        /// </summary>
        public static double Sd(int sl, double ag_g, double Fo, double Tc_star, string topografia, string suolo, double q, double T)
        {
            Sisma.ag = ag_g * g;
            Sisma.Fo = Fo;
            Sisma.Tc_star = Tc_star;
            Sisma.topografia = topografia;
            Sisma.suolo = suolo;
            calc();
            eta = q > 0 ? 1 / q : 1;
            return Se(sl, T, q);
        }

        /// <summary>
        /// Coefficient of use Cu for the class of use (Tab. 2.4.II): I 0.7, II 1.0, III 1.5, IV 2.0.
        /// </summary>
        public static double getCu(string classeUso)
        {
            int i = Array.IndexOf(_ListofClasseUso, classeUso);
            double[] cu = { 0.7, 1.0, 1.5, 2.0 };
            return i >= 0 ? cu[i] : 1.0;
        }

        /// <summary>
        /// Probability of exceedance in the reference period for the limit state (Tab. 3.2.I): SLO 81%, SLD 63%, SLV 10%, SLC 5%.
        /// </summary>
        public static double getVPr(string statoLimite)
        {
            int i = Array.IndexOf(_ListofStatiLimite, statoLimite);
            double[] p = { 0.81, 0.63, 0.10, 0.05 };
            return i >= 0 ? p[i] : 0.10;
        }

        /// <summary>
        /// Return period TR = -VR / ln(1 - PVR) (§3.2.1).
        /// </summary>
        public static double getTr(double VR, double PVR)
        {
            return -VR / Math.Log(1 - PVR);
        }
    }
}
