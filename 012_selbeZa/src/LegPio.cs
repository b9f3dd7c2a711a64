// Rain statistics: the Gumbel fit of a station's annual maxima (growth factors, h = a·t^n per return period), the monomial law and hyetographs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace selbeZa
{
    public class LegPio
    {
        public static string[] _ListofTipoLeggePioggia = new string[] { "monomia ad un tratto", "monomia a due tratti", "a tre parametri" };
        public static string[] _ListofTipoLeggePioggiaPlus = new string[] { "monomia ad un tratto", "monomia a due tratti", "a tre parametri", "vapi" };
        // The regional (VAPI) parameter sets are not part of the project's data: only the unassigned entry.
        public static string[] _ListofCompartimenti = new string[] { "(non assegnato)" };

        public static string getParametriVAPI(string compartimento) { return ""; }

        public static string getVAPIDefaultValues(string compartimento) { return ""; }

        /// <summary>The current law h = a·t^n (h in mm, t in hours).</summary>
        public static double a;
        public static double n;

        /// <summary>Mean intensity (mm/h) over a duration t (hours): a·t^(n-1).</summary>
        public static double getI(double t) { return new LeggePioggia(a, n).getI(t); }

        /// <summary>Gumbel frequency factor for the return period T (years), method of moments.</summary>
        public static double getKGumbel(double T)
        {
            return -Math.Sqrt(6) / Math.PI * (0.5772 + Math.Log(-Math.Log(1 - 1 / T)));
        }

        /// <summary>
        /// A rain gauge's annual maxima for 1, 3, 6, 12, 24 hours and 15, 30, 45, 60 minutes (mm). Calculate fits each
        /// duration with a Gumbel law: growth factor Kt = 1 + CV·K(T) (CV averaged over the durations), h_d(T) = mean_d·(1 + CV_d·K(T)),
        /// then a, n of h = a·t^n by least squares in log-log (t in hours).
        /// </summary>
        public class Stazione
        {
            public string Nome;
            public double Quota;
            public double[] Kt, a, n, a_min, n_min;
            readonly List<double[]> anni = new List<double[]>();
            static readonly double[] durate = { 1, 3, 6, 12, 24 };
            static readonly double[] durateMin = { 0.25, 0.5, 0.75, 1 };

            public Stazione(string nome, double quota)
            {
                Nome = nome;
                Quota = quota;
            }

            public void addAnno(int anno, double h1, double h3, double h6, double h12, double h24, double h15m, double h30m, double h45m, double h60m)
            {
                anni.Add(new double[] { anno, h1, h3, h6, h12, h24, h15m, h30m, h45m, h60m });
            }

            // Mean and coefficient of variation of the non-zero maxima in column c.
            bool stat(int c, out double m, out double cv)
            {
                double[] x = anni.Select(r => r[c]).Where(v => v > 0).ToArray();
                m = cv = 0;
                if (x.Length < 2) return false;
                m = x.Average();
                double mm = m;
                cv = Math.Sqrt(x.Sum(v => (v - mm) * (v - mm)) / (x.Length - 1)) / m;
                return true;
            }

            void fit(double[] Tr, double[] d, int c0, out double[] ra, out double[] rn, bool bKt)
            {
                ra = new double[Tr.Length];
                rn = new double[Tr.Length];
                List<double> t = new List<double>(), m = new List<double>(), cv = new List<double>();
                for (int i = 0; i < d.Length; i++)
                {
                    double mi, ci;
                    if (!stat(c0 + i, out mi, out ci)) continue;
                    t.Add(d[i]); m.Add(mi); cv.Add(ci);
                }
                if (t.Count < 2) throw new InvalidOperationException("Dati insufficienti per la stazione " + Nome);
                if (bKt) Kt = Tr.Select(T => 1 + cv.Average() * getKGumbel(T)).ToArray();
                for (int k = 0; k < Tr.Length; k++)
                {
                    double K = getKGumbel(Tr[k]);
                    double[] x = t.Select(v => Math.Log(v)).ToArray();
                    double[] y = t.Select((v, i) => Math.Log(m[i] * (1 + cv[i] * K))).ToArray();
                    double xm = x.Average(), ym = y.Average();
                    double sxy = 0, sxx = 0;
                    for (int i = 0; i < x.Length; i++) { sxy += (x[i] - xm) * (y[i] - ym); sxx += (x[i] - xm) * (x[i] - xm); }
                    rn[k] = sxy / sxx;
                    ra[k] = Math.Exp(ym - rn[k] * xm);
                }
            }

            public void Calculate(double[] Tr) { fit(Tr, durate, 1, out a, out n, true); }

            public void Calculate_min(double[] Tr) { fit(Tr, durateMin, 6, out a_min, out n_min, false); }
        }
    }

    /// <summary>The monomial law h = a·t^n: depth h (mm) and mean intensity i = h/t (mm/h) for a duration t (hours).</summary>
    public class LeggePioggia
    {
        public double a, n;

        public LeggePioggia(double a, double n)
        {
            this.a = a;
            this.n = n;
        }

        public double getH(double t) { return t <= 0 ? 0 : a * Math.Pow(t, n); }

        public double getI(double t) { return t <= 0 ? 0 : a * Math.Pow(t, n - 1); }
    }

    /// <summary>
    /// A hyetograph: F maps the start of each step (hours) to its intensity (mm/h). From a law: rectangular (the mean intensity of
    /// the whole duration), triangular (peak at mid duration, same depth), Chicago (peak at mid duration; every window centred on the
    /// peak holds the law's depth for its length). From a series: "time;value" pairs (time as h:mm or hours).
    /// </summary>
    public class Ietogramma
    {
        public enum IetoType { rett, triang, chicago }

        public SortedDictionary<double, double> F = new SortedDictionary<double, double>();

        public Ietogramma(double durata, double passo, LeggePioggia lp, IetoType tipo)
        {
            int N = Math.Max(1, (int)Math.Round(durata / passo));
            double H = lp.getH(durata), tp = durata / 2;
            for (int k = 0; k < N; k++)
            {
                double t0 = k * passo, t1 = t0 + passo, h;
                if (tipo == IetoType.rett) h = H * passo / durata;
                else if (tipo == IetoType.triang) h = triang(t1, durata, H) - triang(t0, durata, H);
                else h = chicago(t1, tp, lp) - chicago(t0, tp, lp);
                F[t0] = h / passo;
            }
        }

        // Cumulative depth of the triangle with peak at mid duration.
        static double triang(double t, double D, double H)
        {
            double x = t / D;
            return H * (x <= 0.5 ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x));
        }

        // Cumulative depth of the Chicago hyetogram centred on tp: h(2|t-tp|)/2 on either side of the peak.
        static double chicago(double t, double tp, LeggePioggia lp)
        {
            double d = t - tp;
            return d >= 0 ? lp.getH(tp * 2) / 2 + lp.getH(2 * d) / 2 : lp.getH(tp * 2) / 2 - lp.getH(-2 * d) / 2;
        }

        public Ietogramma(string serie)
        {
            string[] v = serie.Split(new char[] { ';', '\n', '\r', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i + 1 < v.Length; i += 2)
                F[hours(v[i])] = double.Parse(v[i + 1], CultureInfo.InvariantCulture);
        }

        static double hours(string s)
        {
            string[] p = s.Split(':');
            if (p.Length == 1) return double.Parse(s, CultureInfo.InvariantCulture);
            return int.Parse(p[0]) + int.Parse(p[1]) / 60.0 + (p.Length > 2 ? int.Parse(p[2]) / 3600.0 : 0);
        }

        public int getN() { return F.Count; }

        /// <summary>Start of step j (1-based) in seconds.</summary>
        public double getT(int j) { return F.Keys.ElementAt(j - 1) * 3600; }

        public double getI(int j) { return F.Values.ElementAt(j - 1); }

        /// <summary>The intensity of the step holding time t (0 past the end).</summary>
        public double getF(double t)
        {
            double v = 0, last = 0;
            foreach (KeyValuePair<double, double> p in F)
            {
                if (p.Key > t + 1e-9) return v;
                v = p.Value;
                last = p.Key;
            }
            return F.Count > 1 && t - last > F.Keys.ElementAt(1) - F.Keys.ElementAt(0) + 1e-9 ? 0 : v;
        }
    }
}
