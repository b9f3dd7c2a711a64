// The sewer network engine: reaches walked from the heads to the outlet, peak rain flow by the rational (corrivazione) or storage (invaso) method, uniform-flow depth and velocity, optional upsizing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace selbeZa
{
    public class FgnNet
    {
        public static string[] _ListofTipo = new string[] { "nera", "bianca", "mista" };
        public static string[] _ListofAmbito = new string[] { "urbano", "extraurbano" };
        public static string[] _ListofFormula = new string[] { "Gauckler-Strickler", "Manning-Strickler", "Chezy-Bazin", "Chezy-Kutter" };
        public static string[] _ListofFormulaK = new string[] { "Desbordes", "Ciaponi e Papiri" };
        public static string[] _ListofMetodiDiretti = new string[] { "Corrivazione", "Invaso" };
        public static string[] _ListofMetodiEstesi = new string[] { "Corrivazione", "Invaso" };
        public static string[] _ListofMetodiEstesi0 = _ListofMetodiEstesi;

        public enum Err { None, NonConverge, SezInsuffQPioggia, SezInsuffQmax, BiforcateStructure, Metodo }

        public enum TipoKparam { Desbordes, Ciaponi }

        protected enum Metodo { Corrivazione, Invaso, InvasoK, Iannelli, Razionale }

        public class Errore
        {
            public Err errno = Err.None;
            public string objName = "";
            public string msg = "";
        }

        public class Risultato
        {
            public List<string> messages = new List<string>();
            public int numChangeSez;
        }

        public class Picchetto
        {
            public string Nome;
            public double X, Y, Z;
        }

        /// <summary>A reach: slope i (fraction), length L (m), own area A (ha) with runoff coefficient Phi, small storage Wp (m³/ha),
        /// runoff time tr (min), external flow Qe (m³/s). Results (index 0): flow Q (m³/s), velocity V (m/s), depth h (m); tc (h), W (m³).</summary>
        public class Tratto
        {
            public string Nome, Origine, Recapito, Sezione;
            public double i, L, A, Phi, Wp, tr, k, Qe;
            public double[] Q = new double[1], V = new double[1], h = new double[1];
            public bool bChanged;
            public int tipoScar;
            public double Qscar, Qs;
            public double Atot, PhiA, QeTot, tc, W, Qtolta, I;
            public List<Picchetto> vertici = new List<Picchetto>();
        }

        public Errore err = new Errore();
        public Risultato result = new Risultato();
        public List<Tratto> Tratti = new List<Tratto>();
        protected readonly List<Picchetto> nodi = new List<Picchetto>();
        protected readonly Dictionary<string, sezIdr> sezioni = new Dictionary<string, sezIdr>();
        protected readonly Dictionary<string, Func<double, sezIdr>> forme = new Dictionary<string, Func<double, sezIdr>>();
        protected readonly List<string> log = new List<string>();
        protected Metodo metodo = Metodo.Corrivazione;
        protected double precisione = 0.001, a, n = 0.5;
        protected bool bRidimensiona;

        public FgnNet() { }

        public FgnNet(bool bLog) { }

        public void setPrecisione(double p) { if (p > 0) precisione = p; }

        public void setRidimensiona() { bRidimensiona = true; }

        public void setMetodoCorrivazione() { metodo = Metodo.Corrivazione; }

        public void setMetodoInvaso() { metodo = Metodo.Invaso; }

        public void setMetodoInvasoK(int tipo) { metodo = Metodo.InvasoK; }

        public void setMetodoIannelli(double cotecchia) { metodo = Metodo.Iannelli; }

        /// <summary>h = a·t^n, h in mm and t in hours.</summary>
        public void setLeggePioggiaMonomia1(double a, double n)
        {
            this.a = a;
            this.n = n;
        }

        public Picchetto AddNodo(string nome, double x, double y, double z)
        {
            Picchetto p = new Picchetto { Nome = nome, X = x, Y = y, Z = z };
            nodi.Add(p);
            return p;
        }

        static sezIdr.TipoFormulaPL formula(string s)
        {
            sezIdr.TipoFormulaPL f;
            return Enum.TryParse(s, out f) ? f : sezIdr.TipoFormulaPL.GS;
        }

        protected void addSezione(string nome, Func<double, sezIdr> f)
        {
            forme[nome] = f;
            sezioni[nome] = f(1);
        }

        public void AddSezioneCirc(string nome, double D, string scab, double c) { addSezione(nome, s => new sezCirc(nome, D * s, formula(scab), c)); }

        public void AddSezioneOvoid(string nome, double H, string scab, double c) { addSezione(nome, s => new sezOvoid(nome, H * s, formula(scab), c)); }

        public void AddSezioneSwiss(string nome, double H, string scab, double c) { addSezione(nome, s => new sezSwiss(nome, H * s, formula(scab), c)); }

        public void AddSezioneRett(string nome, double B, double H, int chiusa, string scab, double c) { addSezione(nome, s => new sezRett(nome, B * s, H, chiusa, formula(scab), c)); }

        public void AddSezioneTrap(string nome, double B, double H, double m, string scab, double c) { addSezione(nome, s => new sezTrap(nome, B * s, H, m, formula(scab), c)); }

        public void AddSezioneScat(string nome, int fondello, double B, double H, double bf, double hf, string scab, double c, double cf)
        {
            addSezione(nome, s => new sezScat(nome, fondello, B * s, H * s, bf, hf, formula(scab), c, cf));
        }

        public sezIdr getSezione(string nome)
        {
            sezIdr s;
            return sezioni.TryGetValue(nome, out s) ? s : null;
        }

        public Tratto AddTratto(string nome, string origine, string recapito, string sezione, double i, double L, double A, double phi, double Wp, double tr, double k, double Qe)
        {
            Tratto t = new Tratto { Nome = nome, Origine = origine, Recapito = recapito, Sezione = sezione, i = i, L = L, A = A, Phi = phi, Wp = Wp, tr = tr, k = k, Qe = Qe };
            Tratti.Add(t);
            return t;
        }

        public int getTrattiCount() { return Tratti.Count; }

        public static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };

        /// <summary>A spill weir at the end of the reach; modo (_ListofQScar) tells what Q is: the spilled flow (m³/s), its % of the
        /// arriving rain flow, k with k·Qn spilled, or k with k·Qn let through (Qn the dry-weather flow).</summary>
        public void AddScaricatoreTratto(string nome, string tratto, string modo, double Q)
        {
            Tratto t = Tratti.FirstOrDefault(x => x.Nome.Equals(tratto));
            if (t == null) return;
            t.tipoScar = Array.IndexOf(_ListofQScar, modo) + 1;
            t.Qscar = Q;
        }

        /// <summary>The flow spilled at the end of reach i (1-based).</summary>
        public double getQtotscarTratto(int i) { return Tratti[i - 1].Qs; }

        protected void fail(Err e, string obj, string msg)
        {
            err.errno = e;
            err.objName = obj;
            err.msg = msg;
            log.Add("ERRORE " + obj + ": " + msg);
            throw new InvalidOperationException(msg);
        }

        /// <summary>Reaches ordered so that every reach comes after those flowing into it; a node left by two reaches is a bifurcation.</summary>
        protected List<Tratto> ordina()
        {
            foreach (var g in Tratti.GroupBy(t => t.Origine))
                if (g.Count() > 1) fail(Err.BiforcateStructure, g.First().Nome, "più tratti partono dal nodo " + g.Key);
            List<Tratto> l = new List<Tratto>();
            HashSet<Tratto> fatti = new HashSet<Tratto>(), aperti = new HashSet<Tratto>();
            Action<Tratto> visita = null;
            visita = t =>
            {
                if (fatti.Contains(t)) return;
                if (!aperti.Add(t)) fail(Err.BiforcateStructure, t.Nome, "la rete contiene un anello");
                foreach (Tratto u in monte(t)) visita(u);
                fatti.Add(t);
                l.Add(t);
            };
            foreach (Tratto t in Tratti) visita(t);
            return l;
        }

        protected IEnumerable<Tratto> monte(Tratto t) { return Tratti.Where(u => u.Recapito.Equals(t.Origine)); }

        /// <summary>Mean intensity (mm/h) over a duration t (h).</summary>
        protected virtual double intensita(double t) { return t <= 0 ? 0 : a * Math.Pow(t, n - 1); }

        /// <summary>
        /// Walks the reaches from the heads to the outlet. Each carries its area plus all upstream areas (φ·A summed).
        /// Corrivazione: tc = the longest of the upstream times (or the reach's own runoff time) plus L/V; Q = ΣφA·i(tc)/360.
        /// Invaso: u = 2168·n·(φ·a)^(1/n)/w^(1/n-1) [l/s·ha], a in m, w the specific volume (small storages plus the wetted volume of
        /// the reaches upstream and of this one) in m. Depth and velocity are those of uniform flow; V (or h) is iterated to the precision.
        /// </summary>
        public virtual void Calculate()
        {
            if (metodo == Metodo.InvasoK || metodo == Metodo.Iannelli) fail(Err.Metodo, "", "metodo di calcolo non disponibile in questo motore");
            log.Add("Calcolo rete: " + Tratti.Count + " tratti, metodo " + metodo);
            foreach (Tratto t in ordina())
            {
                sezIdr sez = getSezione(t.Sezione);
                if (sez == null) fail(Err.SezInsuffQmax, t.Nome, "sezione " + t.Sezione + " non definita");
                List<Tratto> up = monte(t).ToList();
                t.Atot = t.A + up.Sum(u => u.Atot);
                t.PhiA = t.Phi * t.A + up.Sum(u => u.PhiA);
                t.QeTot = t.Qe + up.Sum(u => u.QeTot);
                t.Qtolta = up.Sum(u => u.Qtolta + u.Qs);
                double tc0 = up.Count == 0 ? t.tr / 60 : Math.Max(t.tr / 60, up.Max(u => u.tc));
                double W0 = t.Wp * t.A + up.Sum(u => u.W);
                for (int giro = 0; ; giro++)
                {
                    sez = getSezione(t.Sezione);
                    double V = 1, h = sez.getHTot() / 2, Q = 0;
                    bool ok = false;
                    for (int it = 0; it < 200 && !ok; it++)
                    {
                        double Qp = portataPioggia(t, up, tc0, W0, sez, V, h);
                        Q = Math.Max(0, Qp + t.QeTot - t.Qtolta);
                        double h1 = sez.getHu(Q, t.i), V1 = sez.getA(h1) > 0 ? Q / sez.getA(h1) : 0;
                        ok = Math.Abs(V1 - V) <= precisione * Math.Max(V1, 1e-6) && Math.Abs(h1 - h) <= precisione * Math.Max(h1, 1e-6);
                        V = V1;
                        h = h1;
                    }
                    if (!ok) fail(Err.NonConverge, t.Nome, "il calcolo non converge");
                    if (Q > sez.getQu(h, t.i) * (1 + precisione))
                    {
                        if (!bRidimensiona || giro > 60) fail(Err.SezInsuffQPioggia, t.Nome, string.Format("Q={0:0.###} mc/s oltre la portata della sezione", Q));
                        string nome = t.Sezione.StartsWith(t.Nome + "#") ? t.Sezione : t.Nome + "#" + t.Sezione;
                        Func<double, sezIdr> f = forme[t.Sezione];
                        double s = Math.Pow(1.1, giro + 1);
                        forme[nome] = f;
                        sezioni[nome] = f(s);
                        if (!t.bChanged) result.numChangeSez++;
                        t.bChanged = true;
                        t.Sezione = nome;
                        continue;
                    }
                    t.Q[0] = Q;
                    t.V[0] = V;
                    t.h[0] = h;
                    if (t.tipoScar > 0)
                        t.Qs = Math.Max(0, Math.Min(Q, new[] { t.Qscar, t.Qscar / 100 * (Q - t.QeTot), t.Qscar * t.QeTot, Q - t.Qscar * t.QeTot }[t.tipoScar - 1]));
                    if (t.Qs > 0)
                    {
                        result.messages.Add(string.Format("Scaricatore a valle di {0}: sfiora {1:0.###} mc/s", t.Nome, t.Qs));
                    }
                    log.Add(string.Format("{0}: A={1:0.###} ha Q={2:0.####} mc/s V={3:0.###} m/s h={4:0.###} m tc={5:0.###} h", t.Nome, t.Atot, Q, V, h, t.tc));
                    break;
                }
            }
        }

        /// <summary>The rain flow (m³/s) of the reach for the current velocity V and depth h; sets tc, W and the intensity I.</summary>
        protected virtual double portataPioggia(Tratto t, List<Tratto> up, double tc0, double W0, sezIdr sez, double V, double h)
        {
            t.tc = tc0 + t.L / Math.Max(V, 0.01) / 3600;
            t.W = W0 + sez.getA(h) * t.L;
            if (metodo == Metodo.Corrivazione)
            {
                t.I = intensita(t.tc);
                return t.PhiA * t.I / 360;
            }
            double w = t.Atot > 0 ? t.W / (t.Atot * 10000) : 0, phi = t.Atot > 0 ? t.PhiA / t.Atot : 0;
            double u = w > 0 ? 2168 * n * Math.Pow(phi * a / 1000, 1 / n) / Math.Pow(w, 1 / n - 1) : 0;
            t.I = u * 0.36 / Math.Max(phi, 1e-9);
            return u * t.Atot / 1000;
        }

        public void saveLog(string filename) { File.WriteAllLines(filename, log); }
    }
}
