// Embedded retaining walls (paratie), cantilever or anchored, by limit equilibrium (NTC 2018 §6.5.3.1.2, §7.11.6.3):
// Coulomb thrust coefficients per soil layer (Rankine when the wall friction is nil), Mononobe-Okabe seismic active
// coefficient, embedment from the moment equilibrium about the toe (cantilever, Blum) or about the anchor (free earth
// support), then the checks of each load combination. Forces in t, lengths in m, per metre of wall; depths z from the
// head of the wall, downwards; the uphill ground at z = 0 (a uniform load on it adds to the overburden), the downhill one at z = FDH.
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class Paratia
    {
        public static string[] _ListofAnalisi = { "statica", "sismica+", "sismica-" };
        public static string[] _ListofVerifica = { "ribaltamento", "SLU strutturale", "stabilità globale" };

        /// <summary>Unit weight of reinforced concrete [t/m³].</summary>
        const double gammaCls = 2.5;
        /// <summary>Integration step along the wall [m].</summary>
        const double dz = 0.01;

        /// <summary>A soil layer: thickness h [m], unit weight gamma [t/m³], cohesion c [t/m²], friction angle phi and wall friction delta [°], top depth y [m].</summary>
        public class StratoTerreno
        {
            public double h, gamma, c, phi, delta, y;

            public StratoTerreno(double h, double gamma, double c, double phi, double delta, double y)
            {
                this.h = h; this.gamma = gamma; this.c = c; this.phi = phi; this.delta = delta; this.y = y;
            }

            /// <summary>Active coefficient (Coulomb, vertical wall, level ground): cos²φ / (cosδ·(1 + √(sin(φ+δ)·sinφ/cosδ))²).</summary>
            public double ka() { return kas(0, 0); }

            /// <summary>Passive coefficient (Coulomb, vertical wall, level ground): cos²φ / (cosδ·(1 - √(sin(φ+δ)·sinφ/cosδ))²).</summary>
            public double kp()
            {
                double f = rad(phi), d = rad(delta);
                double r = 1 - Math.Sqrt(Math.Sin(f + d) * Math.Sin(f) / Math.Cos(d));
                return Math.Pow(Math.Cos(f), 2) / (Math.Cos(d) * r * r);
            }

            /// <summary>
            /// Seismic active coefficient (Mononobe-Okabe, vertical wall, level ground): θ = atan(kh/(1+kv)),
            /// cos²(φ-θ) / (cosθ·cos(θ+δ)·(1 + √(sin(φ+δ)·sin(φ-θ)/cos(θ+δ)))²), sin(φ-θ) taken as 0 when θ > φ.
            /// </summary>
            public double kas(double kh, double kv)
            {
                double f = rad(phi), d = rad(delta), t = Math.Atan2(kh, 1 + kv);
                double s = Math.Max(0, Math.Sin(f - t));
                double r = 1 + Math.Sqrt(Math.Sin(f + d) * s / Math.Cos(t + d));
                return Math.Pow(Math.Cos(f - t), 2) / (Math.Cos(t) * Math.Cos(t + d) * r * r);
            }

            public bool contains(double z) { return z >= y && z < y + h; }

            static double rad(double a) { return a * Math.PI / 180; }
        }

        /// <summary>A load combination: its check, analysis, partial factors and seismic coefficients, and what it gave.</summary>
        class Combinazione
        {
            public string nome, verifica, analisi;
            public csiParameter.ParametersList fattori, sisma, risultati;
        }

        public List<StratoTerreno> StratiMonte = new List<StratoTerreno>();
        public List<StratoTerreno> StratiValle = new List<StratoTerreno>();
        public csiParameter.ParametersList matCls, matFeB;

        /// <summary>0 cantilever, 1 anchored.</summary>
        public int FTipo;
        /// <summary>0 rectangular diaphragm (thickness Fspessore), 1 row of piles (FDiaPali every FIntPali).</summary>
        public int FSezione;
        /// <summary>Total height of the wall [m]: given to check it, found when sizing.</summary>
        public double FH;
        /// <summary>Increase of the embedment found by the equilibrium [%] (Blum's allowance for the counter-thrust).</summary>
        public double Ft;
        /// <summary>Depth of the anchor below the head [m] (anchored wall).</summary>
        public double Fa;
        /// <summary>Level difference held by the wall [m].</summary>
        public double FDH;
        /// <summary>Factor on the self weight of the wall.</summary>
        public double FPeso;
        /// <summary>Safety factor dividing the passive coefficients.</summary>
        public double FCs;
        public double Kh_SLV, Kh_SLD;
        /// <summary>Uniform load on the uphill ground [t/m²].</summary>
        public double Fq;
        public double FLunghezza, Fspessore, FDiaPali, FIntPali, FCordoloB, FCordoloH;

        readonly bool test;
        readonly List<Combinazione> combinazioni = new List<Combinazione>();
        readonly List<string> log = new List<string>();

        public Paratia() : this(false) { }

        /// <summary>In test mode the log also lists the pressures along the wall.</summary>
        public Paratia(bool test) { this.test = test; }

        /// <summary>Clears the combinations, the log and the load; bStrati also clears the soil layers of both sides.</summary>
        public void init(bool bStrati)
        {
            combinazioni.Clear();
            log.Clear();
            Fq = 0;
            if (bStrati)
            {
                StratiMonte.Clear();
                StratiValle.Clear();
            }
        }

        public void addCombinazione(string nome, string verifica, string analisi, csiParameter.ParametersList fattori, csiParameter.ParametersList sisma)
        {
            combinazioni.Add(new Combinazione { nome = nome, verifica = verifica, analisi = analisi, fattori = fattori, sisma = sisma });
        }

        public int getCombinazioneCount() { return combinazioni.Count; }

        /// <summary>The results of the named combination, null when it has none.</summary>
        public csiParameter.ParametersList getParametersCombinazione(string nome)
        {
            Combinazione c = combinazioni.Find(x => x.nome == nome);
            return c == null ? null : c.risultati;
        }

        public void saveLog(string filename) { File.WriteAllLines(filename, log); }

        #region terreno
        static StratoTerreno strato(List<StratoTerreno> strati, double z)
        {
            return strati.Find(s => s.contains(z));
        }

        /// <summary>Vertical stress at depth z from the layers above it [t/m²].</summary>
        static double sigma(List<StratoTerreno> strati, double z)
        {
            double s = 0;
            foreach (StratoTerreno st in strati)
                s += st.gamma * Math.Max(0, Math.Min(z, st.y + st.h) - st.y);
            return s;
        }

        /// <summary>Horizontal and vertical seismic coefficients of the combination: the check's own (Rib, Stab) or else the SLV ones; none in a static analysis.</summary>
        void coefficientiSismici(Combinazione c, out double kh, out double kv)
        {
            kh = 0; kv = 0;
            if (!c.analisi.StartsWith("sismica")) return;
            string k = c.verifica == "ribaltamento" ? "Rib" : c.verifica == "stabilità globale" ? "Stab" : "SLV";
            kh = c.sisma == null ? Kh_SLV : c.sisma.get("Kh_" + k, Kh_SLV);
            kv = c.sisma == null ? 0 : c.sisma.get("Kv_" + k, 0);
            if (c.analisi == "sismica-") kv = -kv;
        }
        #endregion

        #region analisi
        /// <summary>
        /// The pressures along the wall down to the toe zt, their resultants and moments, and the design values of the
        /// combination's check. Rotation about the toe (cantilever) or the anchor (anchored):
        /// krr = Mstab/Mrib, Ed = γG1,sfav·Mrib, Rd = Mstab/γR.
        /// </summary>
        csiParameter.ParametersList analizza(Combinazione c, double zt, bool bLog)
        {
            double kh, kv;
            coefficientiSismici(c, out kh, out kv);
            double gG = c.fattori.get("G1_sfav", 1);
            double cs = FCs > 0 ? FCs : 1;
            double za = FTipo == 1 ? Fa : zt;

            double Tm = 0, Qm = 0, Tv = 0, C = 0, A = 0, P = 0, S = 0, Av = 0, Sv = 0, Pv = 0;
            double Mrib = 0, Mstab = 0;
            int n = (int)Math.Ceiling(zt / dz - 1e-9);
            double[] p = new double[n];
            for (int i = 0; i < n; i++)
            {
                double z0 = i * dz, z1 = Math.Min(zt, z0 + dz), l = z1 - z0, z = (z0 + z1) / 2;
                double arm = FTipo == 1 ? z - za : zt - z;
                double pa = 0, ps = 0, pp = 0;
                StratoTerreno m = strato(StratiMonte, z);
                if (m != null)
                {
                    double sv = sigma(StratiMonte, z), ka = m.ka();
                    double t = ka * sv, q = ka * Fq;
                    pa = Math.Max(0, t + q - 2 * m.c * Math.Sqrt(ka));
                    ps = kh == 0 ? 0 : Math.Max(0, m.kas(kh, kv) * (1 + kv) - ka) * (sv + Fq);
                    double tanD = Math.Tan(m.delta * Math.PI / 180);
                    Tm += t * l; Qm += q * l; C += (pa - t - q) * l; A += pa * l; S += ps * l;
                    Av += pa * tanD * l; Sv += ps * tanD * l;
                }
                StratoTerreno v = strato(StratiValle, z);
                if (v != null)
                {
                    double sv = sigma(StratiValle, z), kp = v.kp() / cs;
                    pp = kp * sv + 2 * v.c * Math.Sqrt(kp);
                    Tv += kp * sv * l; P += pp * l;
                    Pv += pp * Math.Tan(v.delta * Math.PI / 180) * l;
                }
                Mrib += (pa + ps) * l * arm;
                Mstab += pp * l * arm;
                p[i] = gG * (pa + ps) - pp;
                if (bLog && test) log.Add(string.Format("  z={0:0.00} pa={1:0.###} ps={2:0.###} pp={3:0.###}", z, pa, ps, pp));
            }

            // Bending along the wall under the design net pressure: the anchor takes what the soil does not
            // balance; a cantilever's leftover at the toe is the counter-thrust.
            double T = 0;
            if (FTipo == 1) foreach (double q in p) T += q * dz;
            double V = 0, M = 0, Vmax = 0, Mmax = 0;
            for (int i = 0; i < n; i++)
            {
                double z = i * dz;
                if (FTipo == 1 && z <= za && z + dz > za) V -= T;
                V += p[i] * dz;
                M += V * dz;
                Vmax = Math.Max(Vmax, Math.Abs(V));
                Mmax = Math.Max(Mmax, Math.Abs(M));
            }

            double area = FSezione == 0 ? Fspessore : (FIntPali > 0 ? Math.PI * FDiaPali * FDiaPali / 4 / FIntPali : 0);
            double Gp = gammaCls * (area * zt + FCordoloB * FCordoloH) * FPeso;
            StratoTerreno s0 = strato(StratiMonte, 0);

            csiParameter.ParametersList r = new csiParameter.ParametersList(c.nome);
            r.set("ka", s0 == null ? 0 : s0.ka());
            r.set("kp", StratiValle.Count > 0 ? StratiValle[0].kp() / cs : 0);
            r.set("ksisma", s0 == null || kh == 0 ? 0 : s0.kas(kh, kv));
            r.set("Gp", Gp);
            r.set("InerziaGmH", kh * Gp);
            r.set("InerziaGmV", kv * Gp);
            r.set("SpintaTm_H", Tm);
            r.set("SpintaQm_H", Qm);
            r.set("SpintaTv_H", Tv);
            r.set("SpintaC_H", C);
            r.set("SpintaA_H", A);
            r.set("SpintaP_H", P);
            r.set("SpintaS_H", S);
            r.set("SpintaG_H", A + S - P);
            r.set("SpintaA_V", Av);
            r.set("SpintaS_V", Sv);
            r.set("SpintaP_V", Pv);
            r.set("SpintaG_V", Av + Sv - Pv);
            r.set("Snv", Gp * (1 + kv) + Av + Sv - Pv);
            r.set("Taglio", Vmax);
            r.set("Mmax", Mmax);
            r.set("T", T);
            r.set("AltezzaC", s0 == null || s0.c == 0 ? 0 : 2 * s0.c / (s0.gamma * Math.Sqrt(s0.ka())));
            r.set("Mrib", Mrib);
            r.set("Mstab", Mstab);
            r.set("krr", Mrib > 0 ? Mstab / Mrib : 0);
            double Hd = A + S;
            r.set("kStab", Hd > 0 ? P / Hd : 0);
            if (c.verifica == "ribaltamento")
            {
                r.set("Ed", gG * Mrib);
                r.set("Rd", Mstab / c.fattori.get("RibBlk", 1));
            }
            else if (c.verifica == "stabilità globale")
            {
                r.set("Ed", gG * Hd);
                r.set("Rd", P / c.fattori.get("TauBlk", 1));
            }
            else
            {
                // The reinforcement is not given to the engine: the structural check gives the design moment only.
                r.set("Ed", Mmax);
                r.set("Rd", 0);
            }
            return r;
        }

        /// <summary>Rd - Ed of the rotation of combination c with the toe at zt.</summary>
        double margine(Combinazione c, double zt)
        {
            csiParameter.ParametersList r = analizza(new Combinazione { nome = c.nome, verifica = "ribaltamento", analisi = c.analisi, fattori = c.fattori, sisma = c.sisma }, zt, false);
            return r.get("Rd", 0) - r.get("Ed", 0);
        }

        /// <summary>
        /// Sizes the embedment: the least depth below the excavation at which every rotation check (all combinations
        /// when none is a rotation check) is in equilibrium, Rd = Ed, increased by Ft %; then checks the wall.
        /// </summary>
        public void calculate()
        {
            log.Add("PREDIMENSIONAMENTO PARATIA " + (FTipo == 1 ? "ancorata" : "a sbalzo"));
            List<Combinazione> rib = combinazioni.FindAll(x => x.verifica == "ribaltamento");
            if (rib.Count == 0) rib = combinazioni;
            double zmax = FDH;
            foreach (StratoTerreno s in StratiValle) zmax = Math.Max(zmax, s.y + s.h);
            double d0 = 0;
            foreach (Combinazione c in rib)
            {
                double lo = Math.Max(FDH, FTipo == 1 ? Fa : 0) + dz, hi = lo;
                while (margine(c, hi) < 0)
                {
                    lo = hi;
                    hi += 1;
                    if (hi > zmax) throw new ApplicationException("Equilibrio non raggiunto entro gli strati di valle: " + c.nome);
                }
                while (hi - lo > dz)
                {
                    double mid = (lo + hi) / 2;
                    if (margine(c, mid) < 0) lo = mid; else hi = mid;
                }
                log.Add(string.Format("{0}: infissione di equilibrio {1:0.00} m", c.nome, hi - FDH));
                d0 = Math.Max(d0, hi - FDH);
            }
            FH = FDH + d0 * (1 + Ft / 100);
            log.Add(string.Format("Infissione {0:0.00} m (+{1}%), altezza paratia {2:0.00} m", d0 * (1 + Ft / 100), Ft, FH));
            verifica();
        }

        /// <summary>Checks the wall of height FH under every combination.</summary>
        public void verifica()
        {
            if (FH <= FDH) throw new ApplicationException("Altezza della paratia non superiore al dislivello");
            log.Add(string.Format("VERIFICA PARATIA H={0:0.00} m, dislivello {1:0.00} m, lunghezza {2:0.00} m", FH, FDH, FLunghezza));
            foreach (Combinazione c in combinazioni)
            {
                c.risultati = analizza(c, FH, true);
                log.Add(string.Format("{0} ({1}, {2}): Sa={3:0.###} Sp={4:0.###} Ss={5:0.###} Mrib={6:0.###} Mstab={7:0.###} Mmax={8:0.###} Rd={9:0.###} Ed={10:0.###}",
                    c.nome, c.verifica, c.analisi, c.risultati.get("SpintaA_H", 0), c.risultati.get("SpintaP_H", 0), c.risultati.get("SpintaS_H", 0),
                    c.risultati.get("Mrib", 0), c.risultati.get("Mstab", 0), c.risultati.get("Mmax", 0), c.risultati.get("Rd", 0), c.risultati.get("Ed", 0)));
            }
        }
        #endregion
    }
}
