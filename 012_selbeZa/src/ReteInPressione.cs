// Design tools shared by the pressure networks (water supply csiAcqNet, irrigation csiIrrNet): network statistics,
// manhole places along the pipes and the thrust blocks the pipes' bends, ends, branches and reductions need.
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public static class ReteInPressione
    {
        /// <summary>bar per metre of water column.</summary>
        public const double BAR_M = 0.0980665;

        /// <summary>A pipe as the tools see it: its line, diameter (mm) and results.</summary>
        public class Tubo
        {
            public csiObject obj;
            public point3D[] coords;
            public double D, L, V, DH;
        }

        /// <summary>A thrust block the network needs: where, what kind, the pipe data it takes and its thrust (kN).</summary>
        public class Blocco
        {
            public string TipoPosizione;
            public point3D p;
            public double diametro, diametro2, alfa, R;
            public csiObject tubo;
        }

        /// <summary>Deviation (degrees) of the line a-b-c at b: 0 straight on, 90 a right angle.</summary>
        public static double deviazione(point3D a, point3D b, point3D c)
        {
            double d = Math.Abs(Math.Atan2(c.y - b.y, c.x - b.x) - Math.Atan2(b.y - a.y, b.x - a.x)) * 180 / Math.PI;
            return d > 180 ? 360 - d : d;
        }

        /// <summary>
        /// The statistics of the pipes: 0 length, 2-3 min/max slope (%), 14 volume (m³), 15-16 min/max head loss,
        /// 17-18 min/max velocity (19 values; the callers fill the counts).
        /// </summary>
        public static double[] statistiche(List<Tubo> tubi)
        {
            double[] v = new double[19];
            if (tubi.Count == 0) return v;
            v[2] = v[15] = v[17] = double.MaxValue;
            foreach (Tubo t in tubi)
            {
                v[0] += t.L;
                double lp = geometry.calcLenPolilinea(t.coords);
                if (t.coords != null && t.coords.Length > 1 && lp > 0)
                {
                    double p = Math.Abs(t.coords[t.coords.Length - 1].z - t.coords[0].z) / lp * 100;
                    v[2] = Math.Min(v[2], p);
                    v[3] = Math.Max(v[3], p);
                }
                v[14] += Math.PI * Math.Pow(t.D / 1000, 2) / 4 * t.L;
                v[15] = Math.Min(v[15], t.DH);
                v[16] = Math.Max(v[16], t.DH);
                v[17] = Math.Min(v[17], t.V);
                v[18] = Math.Max(v[18], t.V);
            }
            if (v[2] == double.MaxValue) v[2] = 0;
            return v;
        }

        /// <summary>
        /// The places of the manholes on a line by criterion: "Tutti i vertici", "Vertici di estremità", "Vertici interni"
        /// (LinkPos "v&lt;n&gt;"), else "Progressiva", one every passo from the start, ends excluded (LinkPos "p&lt;m&gt;").
        /// </summary>
        public static List<KeyValuePair<string, point3D>> posizioniPozzetti(csiObject linea, point3D[] c, string criterio, double passo)
        {
            List<KeyValuePair<string, point3D>> r = new List<KeyValuePair<string, point3D>>();
            if (c == null || c.Length < 2) return r;
            int n = c.Length;
            if (criterio == "Tutti i vertici" || criterio == "Vertici di estremità" || criterio == "Vertici interni")
            {
                for (int i = 1; i <= n; i++)
                {
                    bool estremo = i == 1 || i == n;
                    if (criterio == "Vertici di estremità" && !estremo) continue;
                    if (criterio == "Vertici interni" && estremo) continue;
                    r.Add(new KeyValuePair<string, point3D>("v" + i, c[i - 1]));
                }
            }
            else if (passo > 0)
            {
                double L = geometry.calcLenPolilinea(c);
                for (double p = passo; p < L - geometry.PREC; p += passo)
                    r.Add(new KeyValuePair<string, point3D>(string.Format("p{0:F2}", p), csiRappresentazioneMultiLinea.getPointByProg(linea, p)));
            }
            return r;
        }

        /// <summary>
        /// The thrust blocks at test pressure Pc (bar): bends of a pipe's line and of two pipes meeting at deviation
        /// of at least devMin degrees ("curva"), two pipes of different diameter ("riduzione"), a pipe ending alone
        /// ("estremità", full section), three or more pipes meeting ("diramazione", the smallest branch); those whose
        /// thrust is below Rmin (kN) are left out.
        /// </summary>
        public static List<Blocco> blocchi(List<Tubo> tubi, double Pc, double devMin, double Rmin)
        {
            List<Blocco> r = new List<Blocco>();
            List<KeyValuePair<point3D, Tubo>> estremi = new List<KeyValuePair<point3D, Tubo>>();
            foreach (Tubo t in tubi)
            {
                point3D[] c = t.coords;
                if (c == null || c.Length < 2) continue;
                for (int i = 1; i < c.Length - 1; i++)
                {
                    double dev = deviazione(c[i - 1], c[i], c[i + 1]);
                    if (dev > 0 && dev >= devMin)
                        r.Add(new Blocco { TipoPosizione = "curva", p = c[i], diametro = t.D, alfa = dev, R = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(t.D, Pc, dev), tubo = t.obj });
                }
                estremi.Add(new KeyValuePair<point3D, Tubo>(c[0], t));
                estremi.Add(new KeyValuePair<point3D, Tubo>(c[c.Length - 1], t));
            }
            List<int> fatti = new List<int>();
            for (int i = 0; i < estremi.Count; i++)
            {
                if (fatti.Contains(i)) continue;
                point3D p = estremi[i].Key;
                List<int> nodo = new List<int>();
                for (int j = i; j < estremi.Count; j++)
                    if (geometry.getDist(p.x, p.y, estremi[j].Key.x, estremi[j].Key.y) < geometry.PREC) nodo.Add(j);
                fatti.AddRange(nodo);
                Tubo t1 = estremi[nodo[0]].Value;
                if (nodo.Count == 1)
                    r.Add(new Blocco { TipoPosizione = "estremità", p = p, diametro = t1.D, R = BloccoAncoraggio.calcSpintaDiramazione(t1.D, Pc), tubo = t1.obj });
                else if (nodo.Count == 2)
                {
                    Tubo t2 = estremi[nodo[1]].Value;
                    if (Math.Abs(t1.D - t2.D) > geometry.PREC)
                        r.Add(new Blocco { TipoPosizione = "riduzione", p = p, diametro = Math.Max(t1.D, t2.D), diametro2 = Math.Min(t1.D, t2.D), R = BloccoAncoraggio.calcSpintaCambioDiametro(t1.D, t2.D, Pc), tubo = t1.obj });
                    else
                    {
                        double dev = deviazione(vicino(estremi[nodo[0]]), p, vicino(estremi[nodo[1]]));
                        if (dev > geometry.PREC && dev >= devMin)
                            r.Add(new Blocco { TipoPosizione = "curva", p = p, diametro = t1.D, alfa = dev, R = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(t1.D, Pc, dev), tubo = t1.obj });
                    }
                }
                else
                {
                    Tubo tmin = nodo.Select(k => estremi[k].Value).OrderBy(t => t.D).First();
                    r.Add(new Blocco { TipoPosizione = "diramazione", p = p, diametro = tmin.D, R = BloccoAncoraggio.calcSpintaDiramazione(tmin.D, Pc), tubo = tmin.obj });
                }
            }
            return r.Where(b => b.R >= Rmin).ToList();
        }

        // The vertex next to a pipe's end, along the pipe.
        static point3D vicino(KeyValuePair<point3D, Tubo> e)
        {
            point3D[] c = e.Value.coords;
            return ReferenceEquals(e.Key, c[0]) ? c[1] : c[c.Length - 2];
        }

        /// <summary>True when an object of the list stands at p (in plan).</summary>
        public static bool esiste(csiObject[] objs, point3D p)
        {
            return objs != null && objs.Any(o => geometry.getDist(o.getVarD("X"), o.getVarD("Y"), p.x, p.y) < geometry.PREC);
        }
    }
}
