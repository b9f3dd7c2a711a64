// Bearing capacity of a shallow foundation (Brinch Hansen with Vesic and De Beer factors), in N/mm² from kN, m, kPa.
using System;

namespace selbeZa
{
    public static class Qlim
    {
        /// <summary>
        /// Vertical load only, so the three inclination factors passed to qlim are all 1.
        /// </summary>
        public static double Qlim_BrinchHansen_Vesic_Beer(double gamma, double D, double phi, double c, double B, double L)
        {
            return qlim(gamma, D, phi, c, B, L, 1, 1, 1);
        }

        public static double Qlim_BrinchHansen_Vesic_Beer2(double gamma, double D, double phi, double c, double B, double L, double V, double H)
        {
            double b = Math.Min(B, L), l = Math.Max(B, L);
            double ca = (phi > 0) ? c * b * l / Math.Tan(phi) : 0;
            // The load ratio k is 1 minus H over (V + ca). For example, H = 100, V = 400 and ca =
            // 0 give k = 0.75.
            double k = 1 - H / (V + ca);
            // The value -1 marks a case with no result: no vertical load, or a horizontal load at
            // or beyond what V plus the cohesion term can take.
            if (V <= 0 || k <= 0) return -1;
            // The exponent m runs from 1.5 for a square base (b = l) toward 2 for a long strip
            // (b/l near 0).
            double m = (2 + b / l) / (1 + b / l);
            double iq = Math.Pow(k, m);
            double ig = Math.Pow(k, m + 1);
            double ic = (phi > 0) ? iq - (1 - iq) / (Nc(phi) * Math.Tan(phi)) : 1 - m * H / (b * l * c * Nc(phi));
            if (ic < 0) return -1;
            return qlim(gamma, D, phi, c, B, L, ic, iq, ig);
        }

        static double Nq(double phi) { return Math.Exp(Math.PI * Math.Tan(phi)) * Math.Pow(Math.Tan(Math.PI / 4 + phi / 2), 2); }
        /// <summary>
        /// When phi is 0, Nc takes its limit pi + 2 (about 5.14), so tan(phi) is never used as a
        /// divisor.
        /// </summary>
        static double Nc(double phi) { return (phi > 0) ? (Nq(phi) - 1) / Math.Tan(phi) : Math.PI + 2; }
        static double Ng(double phi) { return 2 * (Nq(phi) + 1) * Math.Tan(phi); }

        static double qlim(double gamma, double D, double phi, double c, double B, double L, double ic, double iq, double ig)
        {
            double b = Math.Min(B, L), l = Math.Max(B, L);
            double nq = Nq(phi), nc = Nc(phi), ng = Ng(phi);
            double sq = 1 + b / l * Math.Tan(phi), sc = 1 + b / l * nq / nc, sg = 1 - 0.4 * b / l;
            // The depth ratio is D/b while D is at most b, then atan(D/b) in radians. For example,
            // D = 2 and b = 1 give about 1.107.
            double k = (D <= b) ? D / b : Math.Atan(D / b);
            double dq = 1 + 2 * Math.Tan(phi) * Math.Pow(1 - Math.Sin(phi), 2) * k;
            double dc = (phi > 0) ? dq - (1 - dq) / (nc * Math.Tan(phi)) : 1 + 0.4 * k;
            double q = gamma * D;
            return (c * nc * sc * dc * ic + q * nq * sq * dq * iq + 0.5 * gamma * b * ng * sg * ig) / 1000;
        }
    }
}
