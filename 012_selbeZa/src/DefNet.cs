// The open-channel network engine: the sewer engine's walk with the rational and time-area (corrivazione) methods, two-branch and three-parameter rain laws, Puppini's areal reduction and polygonal sections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class DefNet : FgnNet
    {
        public static new string[] _ListofFormula = FgnNet._ListofFormula;

        /// <summary>The methods in the order of metCalcolo (1-based positions, as ExtStrings.indexOf gives them).</summary>
        public static string[] _ListofMetodo = new string[] { "Invaso", "Corrivazione", "Invaso-Iannelli", "Razionale" };

        /// <summary>Concentration-time formulas offered with the rational method, in the order of fttCoefficienteMinimi.</summary>
        public static string[] _ListofFormulaQ = new string[] { "Giandotti", "Kirpich", "Pasini", "Ventura" };

        public enum metCalcolo { Metodo_1 = 1, Metodo_2, Metodo_3, Metodo_4 }

        public enum fttCoefficienteMinimi { Metodo_3a = 1, Metodo_3b, Metodo_3c, Metodo_3d }

        enum Legge { Monomia1, Monomia2, TreParametri }

        Legge legge = Legge.Monomia1;
        double to, a2, n2, b, m;
        bool bPuppini;
        readonly Dictionary<Tratto, List<double[]>> contributi = new Dictionary<Tratto, List<double[]>>();

        public DefNet() { }

        public DefNet(bool bLog) : base(bLog) { }

        /// <summary>An open rectangular channel.</summary>
        public void AddSezioneRett(string nome, double B, double H, string scab, double c) { AddSezioneRett(nome, B, H, 0, scab, c); }

        /// <summary>A closed box culvert without a low-flow channel.</summary>
        public void AddSezioneScat(string nome, double B, double H, string scab, double c) { AddSezioneScat(nome, 0, B, H, 0, 0, scab, c, c); }

        public void setMetodoRazionale() { metodo = Metodo.Razionale; }

        /// <summary>h = a·t^n from the duration to (hours) on, h = a'·t^n' below it.</summary>
        public void setLeggePioggiaMonomia2(double a, double n, double to, double a2, double n2)
        {
            setLeggePioggiaMonomia1(a, n);
            this.to = to;
            this.a2 = a2;
            this.n2 = n2;
            legge = Legge.Monomia2;
        }

        /// <summary>i = a/(b+t)^m, i in mm/h and t in hours.</summary>
        public void setLeggePioggia3Parametri(double a, double b, double m)
        {
            this.a = a;
            this.b = b;
            this.m = m;
            legge = Legge.TreParametri;
        }

        public void setLeggePioggiaVAPI(string compartimento, string valori)
        {
            result.messages.Add("Legge VAPI: parametri regionali non disponibili");
        }

        public void setPuppini(bool b) { bPuppini = b; }

        public void setFantoli(bool b)
        {
            if (b) result.messages.Add("Correzione di Fantoli non disponibile: non applicata");
        }

        /// <summary>A node at (x, y): where a channel's end stands already (to the cm, as the sewer's nodes), that node.</summary>
        public new Picchetto AddNodo(string nome, double x, double y, double z)
        {
            Picchetto p = nodi.FirstOrDefault(q => Math.Round(q.X, 2) == Math.Round(x, 2) && Math.Round(q.Y, 2) == Math.Round(y, 2));
            return p ?? base.AddNodo(nome, x, y, z);
        }

        public Tratto AddTratto(string nome, string origine, string recapito, string sezione, double i, double L, double A, double phi, double Wp, double tr)
        {
            return AddTratto(nome, origine, recapito, sezione, i, L, A, phi, Wp, tr, 1, 0);
        }

        public void AddSezioneGenerica(string nome, point2D[] punti, string scab, double c)
        {
            sezIdr.TipoFormulaPL f;
            if (!Enum.TryParse(scab, out f)) f = sezIdr.TipoFormulaPL.GS;
            addSezione(nome, s => new sezGen(nome, punti.Select(p => new point2D(p.x * s, p.y)).ToArray(), f, c));
        }

        public void AddVerticeTratto(string nome, point3D p)
        {
            Tratto t = Tratti.FirstOrDefault(x => x.Nome.Equals(nome));
            if (t != null) t.vertici.Add(new Picchetto { Nome = nome, X = p.x, Y = p.y, Z = p.z });
        }

        protected override double intensita(double t)
        {
            if (t <= 0) return 0;
            if (legge == Legge.TreParametri) return a / Math.Pow(b + t, m);
            if (legge == Legge.Monomia2 && t < to) return a2 * Math.Pow(t, n2 - 1);
            return base.intensita(t);
        }

        /// <summary>
        /// Razionale: ΣφA·i(tc)/360 at the longest travel time. Corrivazione: each area j reaches the section within its time τj and
        /// contributes linearly until then, so Q(θ) = i(θ)·Σ φjAj·min(1, θ/τj)/360, at the duration θ giving the largest flow.
        /// With Puppini, a and n (of both branches) are reduced for the drained area A (ha): a·(1 − 0.052·A/100 + 0.002·(A/100)²), n + 0.0175·A/100.
        /// </summary>
        protected override double portataPioggia(Tratto t, List<Tratto> up, double tc0, double W0, sezIdr sez, double V, double h)
        {
            if (metodo != Metodo.Razionale && metodo != Metodo.Corrivazione) return base.portataPioggia(t, up, tc0, W0, sez, V, h);
            double a0 = a, n0 = n, a20 = a2, n20 = n2;
            if (bPuppini)
            {
                double x = t.Atot / 100, r = 1 - 0.052 * x + 0.002 * x * x;
                a = a0 * r;
                n = n0 + 0.0175 * x;
                a2 = a20 * r;
                n2 = n20 + 0.0175 * x;
            }
            try
            {
                double dt = t.L / Math.Max(V, 0.01) / 3600;
                t.tc = tc0 + dt;
                t.W = W0 + sez.getA(h) * t.L;
                List<double[]> c = new List<double[]> { new double[] { t.Phi * t.A, t.tr / 60 + dt } };
                foreach (Tratto u in up)
                    foreach (double[] k in contributi[u]) c.Add(new double[] { k[0], k[1] + dt });
                contributi[t] = c;
                if (metodo == Metodo.Razionale)
                {
                    t.I = intensita(t.tc);
                    return t.PhiA * t.I / 360;
                }
                double best = 0, theta = t.tc;
                foreach (double th in c.Select(k => k[1]).Where(x => x > 0))
                {
                    double q = intensita(th) * c.Sum(k => k[0] * Math.Min(1, k[1] > 0 ? th / k[1] : 1)) / 360;
                    if (q > best) { best = q; theta = th; }
                }
                t.tc = theta;
                t.I = intensita(theta);
                return best;
            }
            finally
            {
                a = a0;
                n = n0;
                a2 = a20;
                n2 = n20;
            }
        }

        public double getQtotTratto(int i) { return Tratti[i - 1].Q[0]; }

        /// <summary>Specific flow (l/s·ha) of the drained area.</summary>
        public double getUTratto(int i) { Tratto t = Tratti[i - 1]; return t.Atot > 0 ? t.Q[0] * 1000 / t.Atot : 0; }

        public double getDurataCriticaTratto(int i) { return Tratti[i - 1].tc; }

        public double getIntensitàTratto(int i) { return Tratti[i - 1].I; }

        public double getSumAcTratto(int i) { return Tratti[i - 1].Atot; }

        public double getAvgPhiTratto(int i) { Tratto t = Tratti[i - 1]; return t.Atot > 0 ? t.PhiA / t.Atot : 0; }

        public double getWoTratto(int i) { return Tratti[i - 1].W; }
    }
}
