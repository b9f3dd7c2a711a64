// Steel floor beams at the ultimate limit state: each span a simply supported beam of a steel section under its design load
// (kN/m, m): bending and shear at a point of a span, the section they act on.
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>A steel section (rolled profile) with its base and height in cm.</summary>
    public class sezStructProfilato
    {
        public class Profilo
        {
            double b, h;
            public Profilo(double b, double h) { this.b = b; this.h = h; }
            public double getb() { return b; }
            public double geth() { return h; }
        }

        public Profilo profilato;

        public sezStructProfilato(double b, double h) { profilato = new Profilo(b, h); }
    }

    /// <summary>The actions of a check point: the section, the bending moment My (kNm) and the shear T (kN).</summary>
    public class verStruct
    {
        public object sez;
        public double My, T;

        public verStruct(object sez, double My, double T) { this.sez = sez; this.My = My; this.T = T; }
    }

    public class SolaioInAcciaio
    {
        readonly sezStructProfilato sez;
        readonly List<double> luci = new List<double>();
        readonly List<double> carichi = new List<double>();

        public SolaioInAcciaio(sezStructProfilato sez) { this.sez = sez; }

        /// <summary>Adds a span of length L (m) under the design load q (kN/m); spans are numbered from 1.</summary>
        public void addTratto(double L, double q)
        {
            luci.Add(L);
            carichi.Add(q);
        }

        /// <summary>The design load of span t (1-based), 0 outside the spans.</summary>
        public double getQ(int t)
        {
            return t >= 1 && t <= carichi.Count ? carichi[t - 1] : 0;
        }

        /// <summary>
        /// The actions at x (m from the left support) of span t: M = q·x·(L - x)/2, T = q·(L/2 - x); null outside the span.
        /// </summary>
        public verStruct getVerificaSLU(int t, double x)
        {
            if (t < 1 || t > luci.Count) return null;
            double L = luci[t - 1], q = carichi[t - 1];
            if (x < 0 || x > L) return null;
            return new verStruct(sez, q * x * (L - x) / 2, q * (L / 2 - x));
        }
    }
}
