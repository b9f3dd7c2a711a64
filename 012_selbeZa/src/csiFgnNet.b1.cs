// The sewer network as a SWMM input file: collectors become conduits between junctions at their end points (the
// outfall is the node no collector leaves), each collector's catchment a subcatchment draining into its upstream node,
// rained on by a design storm from the rain law.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace selbeZa
{
    public partial class csiFgnNet
    {
        /// <summary>
        /// Writes the network as a SWMM .inp file. Options: "DurataSym" simulation hours, "tp" rain duration (h), "dp" rain
        /// step (h), "formap" storm shape ("uniforme", "triangolare", "chicago": peak at half the duration); the storm's depth
        /// is the rain law's a·tp^n (mm).
        /// </summary>
        public bool SaveAsSWMMInp(string filename, Dictionary<string, string> options)
        {
            Func<string, double, double> opt = (k, d) => options != null && options.ContainsKey(k) && options[k] != "" ? ExtConvert.ToDouble(options[k]) : d;
            double durata = opt("DurataSym", 6), tp = opt("tp", 1), dp = opt("dp", 5 / 60d);
            string forma = options != null && options.ContainsKey("formap") ? options["formap"] : "uniforme";

            SWMM swmm = new SWMM();
            csiObject rete = getMainObject();
            swmm.title = rete == null ? "" : rete.getName();
            swmm.options.END_DATE = swmm.options.START_DATE.AddHours(durata).Date;
            swmm.options.END_TIME = swmm.options.START_DATE.AddHours(durata).ToString("HH:mm:ss", CultureInfo.InvariantCulture);

            // Nodes: a manhole's name where there is one at the point, else N1, N2 ...
            List<csiCollettoreScarico> ks = collettori();
            Dictionary<string, string> nomi = new Dictionary<string, string>();
            Dictionary<string, double> fondo = new Dictionary<string, double>();
            Dictionary<string, point3D> punti = new Dictionary<string, point3D>();
            Func<point3D, string> nome = p =>
            {
                string key = nodo(p);
                if (!nomi.ContainsKey(key))
                {
                    csiObject pz = getObjects(116).FirstOrDefault(o => Math.Abs(o.getX() - p.x) < 0.01 && Math.Abs(o.getY() - p.y) < 0.01);
                    nomi[key] = pz != null ? pz.getName() : "N" + (nomi.Count + 1).ToString();
                    fondo[key] = p.z;
                    punti[key] = p;
                }
                fondo[key] = Math.Min(fondo[key], p.z);
                return nomi[key];
            };
            foreach (csiCollettoreScarico k in ks)
            {
                point3D[] c = k.loadCoords(0);
                nome(c[0]);
                nome(c[c.Length - 1]);
            }
            HashSet<string> monte = new HashSet<string>(ks.Select(k => nodo(k.loadCoords(0)[0])));
            foreach (string key in nomi.Keys)
            {
                point3D p = punti[key];
                double z = fondo[key], hmax = Math.Max(0, terreno(p.x, p.y) - z);
                if (monte.Contains(key)) swmm.addJunction(nomi[key], z, hmax, 0, 0, 0, "");
                else swmm.addOutfallFree(nomi[key], z, false, "");
                swmm.addCoord(nomi[key], p.x, p.y);
            }

            // Rain gage and design storm (intensity series, mm/h).
            csiLeggePioggia lp = getObject(3122, 1) as csiLeggePioggia;
            double a = lp == null ? 0 : lp.a, n = lp == null ? 0.5 : lp.n, htot = a * Math.Pow(tp, n);
            Func<double, double> H = t =>
            {
                double x = Math.Min(Math.Max(t / tp, 0), 1);
                if (forma == "triangolare") return htot * (x <= 0.5 ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x));
                if (forma == "chicago") return x <= 0.5 ? htot / 2 - a * Math.Pow(2 * (tp / 2 - t), n) / 2 : htot / 2 + a * Math.Pow(2 * (t - tp / 2), n) / 2;
                return htot * x;
            };
            Func<double, string> hmm = t => { int m = (int)Math.Round(t * 60); return (m / 60).ToString() + ":" + (m % 60).ToString("00"); };
            swmm.addRainGageTimeSeries("R1", "INTENSITY", hmm(dp), 1.0, "P1");
            int passi = (int)Math.Ceiling(tp / dp - 1e-3);
            for (int i = 0; i < passi; i++)
            {
                double t1 = i * dp, t2 = Math.Min(tp, (i + 1) * dp);
                swmm.addTimeSerieTIME("P1", hmm(t1), t2 > t1 ? (H(t2) - H(t1)) / (t2 - t1) : 0);
            }
            swmm.addTimeSerieTIME("P1", hmm(passi * dp), 0);

            foreach (csiCollettoreScarico k in ks)
            {
                point3D[] c = k.loadCoords(0);
                string k1 = nodo(c[0]), k2 = nodo(c[c.Length - 1]);
                csiTipologia tip = k.getTipologia();
                double ks_ = tip == null ? 0 : tip.getParameter("Kgs");
                swmm.addConduit(k.Nome, nomi[k1], nomi[k2], k.Lunghezza, ks_ > 0 ? 1 / ks_ : 0.013, c[0].z - fondo[k1], c[c.Length - 1].z - fondo[k2], 0, "");
                for (int i = 1; i < c.Length - 1; i++) swmm.addVertex(k.Nome, c[i].x, c[i].y);
                csiForma2D g = tip == null ? null : tip.Forma2D;
                double Hs = altezzaSezione(k);
                if (g == null || g.Tipo.StartsWith("Circolare")) swmm.addXSectionCircular(k.Nome, Hs);
                else if (g.Tipo.StartsWith("Ovoidale")) swmm.addXSectionEgg(k.Nome, Hs);
                else if (g.Tipo.Equals("Trapezia")) { double s = Math.Tan(g.getInclinazione() * Math.PI / 180d); swmm.addXSectionTrapezoidal(k.Nome, Hs, g.getLunghezza(uSdM_L.m), s, s); }
                else swmm.addXSectionRectangularClosed(k.Nome, Hs, g.getLunghezza(uSdM_L.m));
                if (k.Ac > 0)
                {
                    // The runoff coefficient is the impervious share; the pervious part takes in all the rain.
                    string sc = "S_" + k.Nome;
                    swmm.addSubcatchment(sc, "R1", nomi[k1], k.Ac, k.Phi * 100, Math.Sqrt(k.Ac * 10000), Math.Max(0.5, k.pendenza * 100), 0, "");
                    swmm.addSubarea(sc, 0.013, 0.1, k.Wp / 10, 0, 0, "OUTLET");
                    swmm.addInfiltrationHorton(sc, 1000, 1000, 4, 7, 0);
                }
            }

            string[] lines = swmm.getAsInpFile();
            File.WriteAllLines(filename, lines);
            return true;
        }
    }
}
