// The sewer network component (app "fgn", code 2): its object types, the network calculation on the FgnNet engine (the way
// csiRDRete.runClassic drives it), the design tools (manholes, slopes, alignment, cover and static checks) and the statistics.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Globalization;
using System.IO;

namespace selbeZa
{
    public partial class csiFgnNet : csiComponent
    {
        public csiFgnNet(string path)
            : base(path)
        {
        }

        /// <summary>The base objects are registered first, then this module's prototypes, the subcomponents' and the data set.</summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiFognatura(this));
            registerObject(new csiCollettoreScarico(this));
            registerObject(new csiPozzettoFogna(this));
            registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe", "Sollevamento");
            registerObject(new csiScaricatore(this), "Manufatti.scaricatori", "Scolmatore");
            registerObject(new csiAreaColante(this));
            registerObject(new csiLeggePioggia(this));
            registerObject(new csiCalcoloReteFognatura(this));
            registerObject(new csiProgettoReteFognatura(this));
            registerObject(new csiVerificaStaticaTubo(this));
            registerObject(new csiGeneraPozzetti(this));
            registerObject(new csiTerritorio(this));
            registerObject(new csiStazionePioggia(this));
            registerObject(new csiMassimiAnnualiPioggia(this));
            registerObject(new csiProbabilitaPioggia(this));
            registerObject(new csiProfilo(this));
            registerObject(new csiModel(this));

            if (!object.Equals(wizardData, null)) wizardData = null;
            foreach (ISubComponent subComp in subComponents)
            {
                if (!object.Equals(subComp, null))
                {
                    subComp.setComponent(this);
                    subComp.registerObjects();
                }
            }
            createDataSet();
            warnings = new List<csiObjectMsgLink>();
        }

        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = base.getObject(ot_type, index, bInit);
            if (!object.Equals(obj, null)) obj.createDataRow();
            return obj;
        }

        public override string getVersion() { return "1.0.1"; }

        public override string getInfo() { return "Fognatura"; }

        public override int getCodeApp() { return 2; }

        public override string getDriverName() { return "FgnNet"; }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(5000);
            checkSingleObj(3122);
            checkSingleObj(3134);
            checkSingleObj(3169);
            setCurrentObject(5000, 1);
            setModified(false);
        }

        public override csiObject getMainObject() { return getObject(5000, 1); }

        /// <summary>The node a collector end lies on: collectors meet where their ends share the plan position (to the cm).</summary>
        static string nodo(point3D p) { return Math.Round(p.x, 2).ToString("0.00") + ";" + Math.Round(p.y, 2).ToString("0.00"); }

        double terreno(double x, double y)
        {
            csiTerritorio t = getTerritorio() as csiTerritorio;
            return t == null ? 0 : t.getZ(x, y, uSdM.m, false);
        }

        List<csiCollettoreScarico> collettori()
        {
            List<csiCollettoreScarico> l = new List<csiCollettoreScarico>();
            foreach (csiObject o in getObjects(115)) if (o is csiCollettoreScarico && o.loadCoords(0).Length >= 2) l.Add((csiCollettoreScarico)o);
            return l;
        }

        /// <summary>The collectors ordered so that each comes after those flowing into it (by shared end points).</summary>
        List<csiCollettoreScarico> ordinaCollettori()
        {
            List<csiCollettoreScarico> tutti = collettori(), l = new List<csiCollettoreScarico>();
            Func<csiCollettoreScarico, string> ini = k => nodo(k.loadCoords(0)[0]);
            Func<csiCollettoreScarico, string> fin = k => { point3D[] c = k.loadCoords(0); return nodo(c[c.Length - 1]); };
            while (l.Count < tutti.Count)
            {
                csiCollettoreScarico k = tutti.FirstOrDefault(x => !l.Contains(x) && tutti.All(u => u == x || l.Contains(u) || !fin(u).Equals(ini(x))));
                if (k == null) k = tutti.First(x => !l.Contains(x));
                l.Add(k);
            }
            return l;
        }

        /// <summary>The height of a collector's section (m), 0 without a typology.</summary>
        static double altezzaSezione(csiCollettoreScarico k)
        {
            csiTipologia t = k.getTipologia();
            csiForma2D g = t == null ? null : t.Forma2D;
            if (g == null) return 0;
            return g.Tipo.StartsWith("Circolare") ? Math.Max(g.getLunghezza(uSdM_L.m), g.getAltezza(uSdM_L.m)) : g.getAltezza(uSdM_L.m);
        }

        /// <summary>The full area of a collector's section (m²): a circle of its height, or its width times its height.</summary>
        static double areaSezione(csiCollettoreScarico k)
        {
            csiTipologia t = k.getTipologia();
            csiForma2D g = t == null ? null : t.Forma2D;
            if (g == null) return 0;
            double H = altezzaSezione(k);
            return g.Tipo.StartsWith("Circolare") ? Math.PI * H * H / 4 : g.getLunghezza(uSdM_L.m) * H;
        }

        /// <summary>
        /// Calcolo: sizes the rain (or, for a "nera" network, the external) flows of the collectors with the method, resistance
        /// formula and precision of the calculation object (3134) and the rain law (3122), then checks each collector's velocity
        /// and fill against the limits set there. Results go to the collectors' Q, V, h, Riempimento and VerificaIdraulica.
        /// </summary>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            clearMessages();
            csiFognatura rete = getMainObject() as csiFognatura;
            csiCalcoloReteFognatura c = getObject(3134, 1) as csiCalcoloReteFognatura;
            if (rete == null || c == null)
            {
                addError("Impossibile trovare la rete!");
                return messages;
            }
            csiObject[] objs = getObjects(115);
            if (objs == null || objs.Length == 0)
            {
                addError("Non sono presenti collettori!");
                return messages;
            }
            bCalculate = false;
            c.verifica = "Verifica non disponibile";
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";
            addMessage("#PARAMETRI DELLA RETE");
            bool nera = rete.Tipo.ToLower().Equals("nera");

            FgnNet fgn = new FgnNet(true);
            fgn.setPrecisione(c.Precisione);
            if (!nera)
            {
                if (c.Metodo.Equals("Invaso")) fgn.setMetodoInvaso();
                else if (c.Metodo.Equals("Invaso-K")) fgn.setMetodoInvasoK(c.FormulaK.StartsWith("Ciaponi") ? (int)FgnNet.TipoKparam.Ciaponi : (int)FgnNet.TipoKparam.Desbordes);
                else if (c.Metodo.Equals("Corrivazione")) fgn.setMetodoCorrivazione();
                else if (c.Metodo.Equals("Invaso-Iannelli")) fgn.setMetodoIannelli(c.Cotecchia);
                else addError("Metodo di calcolo <" + c.Metodo + "> non previsto in questa versione");
                addMessage("Metodo di calcolo: " + c.Metodo);

                csiLeggePioggia lp = getObject(3122, 1) as csiLeggePioggia;
                if (lp == null) addError("Impossibile trovare la legge di pioggia!");
                else if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
                {
                    fgn.setLeggePioggiaMonomia1(lp.a, lp.n);
                    addMessage("Legge di pioggia monomia: a=" + lp.a.ToString() + " n=" + lp.n.ToString());
                }
                else addError("Legge di pioggia non supportata");
            }
            else addMessage("Rete nera: portate delle sole utenze");

            int f = Math.Max(0, Array.IndexOf(FgnNet._ListofFormula, c.Formula));
            string nameDBcoeff = new[] { "GS", "MS", "CB", "CK" }[f], labelDBcoeff = new[] { "Kgs", "Kms", "Kcb", "Kck" }[f];
            addMessage("Formula di resistenza: " + c.Formula);

            rete.checkLunghezzePendenzeCalcolo();
            HashSet<string> nodi = new HashSet<string>(), sezioni = new HashSet<string>();
            foreach (csiObject o in objs)
            {
                csiCollettoreScarico k = (csiCollettoreScarico)o;
                k.setVar("Q", 0);
                k.setVar("V", 0);
                k.setVar("h", 0);
                k.setVar("Riempimento", 0);
                k.setVarS("VerificaIdraulica", "Non disponibile");

                point3D[] p = k.loadCoords(0);
                if (p.Length < 2)
                {
                    addError("Il collettore <" + k.Nome + "> non ha geometria", k.csiType(), k.ID);
                    continue;
                }
                string n1 = nodo(p[0]), n2 = nodo(p[p.Length - 1]);
                if (nodi.Add(n1)) fgn.AddNodo(n1, p[0].x, p[0].y, p[0].z);
                if (nodi.Add(n2)) fgn.AddNodo(n2, p[p.Length - 1].x, p[p.Length - 1].y, p[p.Length - 1].z);

                csiTipologia tip = k.getTipologia();
                csiForma2D g = tip == null ? null : tip.Forma2D;
                if (g == null)
                {
                    addError("Il collettore <" + k.Nome + "> non ha una tipologia valida", k.csiType(), k.ID);
                    continue;
                }
                if (!sezioni.Contains(tip.Nome))
                {
                    double gran = tip.getParameter(labelDBcoeff);
                    if (gran == 0)
                    {
                        addError("La tipologia " + tip.Nome + " non ha un coefficiente di scabrezza valido", 208, tip.ID);
                        continue;
                    }
                    double B = g.getLunghezza(uSdM_L.m), H = g.getAltezza(uSdM_L.m);
                    if (g.Tipo.StartsWith("Circolare")) fgn.AddSezioneCirc(tip.Nome, Math.Max(B, H), nameDBcoeff, gran);
                    else if (g.Tipo.StartsWith("Ovoidale")) fgn.AddSezioneOvoid(tip.Nome, H, nameDBcoeff, gran);
                    else if (g.Tipo.StartsWith("Svizzera")) fgn.AddSezioneSwiss(tip.Nome, H, nameDBcoeff, gran);
                    else if (g.Tipo.StartsWith("Scatolare")) fgn.AddSezioneScat(tip.Nome, g.Tipo.EndsWith("centrale") ? 1 : g.Tipo.EndsWith("laterale") ? 2 : 0, B, H, tip.getParameter("LarghezzaFondello"), tip.getParameter("AltezzaFondello"), nameDBcoeff, gran, gran);
                    else if (g.Tipo.StartsWith("Rettangolare")) fgn.AddSezioneRett(tip.Nome, B, H, g.Tipo.EndsWith("chiusa") ? 1 : 0, nameDBcoeff, gran);
                    else if (g.Tipo.Equals("Trapezia")) fgn.AddSezioneTrap(tip.Nome, B, H, Math.Tan(g.getInclinazione() * Math.PI / 180d), nameDBcoeff, gran);
                    else
                    {
                        addError("La tipologia " + g.Tipo + " non è supportata", 208, tip.ID);
                        continue;
                    }
                    sezioni.Add(tip.Nome);
                }
                double L = k.getVarD("lunghezza_calc"), i = k.getVarD("pendenza_calc");
                if (L <= 0) L = k.Lunghezza;
                if (i == 0) i = k.pendenza;
                if (i <= 0) addError("La pendenza di calcolo non è corretta", k.csiType(), k.ID);
                double Ac = nera ? 0 : k.getVarD("Ac");
                if (!nera && Ac == 0) addWarning("Collettore <" + k.Nome + "> con Ac=0", k.csiType(), k.ID);
                fgn.AddTratto(k.Nome, n1, n2, tip.Nome, i, L, Ac, k.getVarD("Phi"), k.getVarD("Wp"), k.getVarD("tr"), 1.0, k.getVarD("Qe"));
            }
            addMessage("Numero di collettori: " + objs.Length.ToString());

            if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                c.verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(c.verifica);
                return messages;
            }

            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            addMessage("#CALCOLO");
            try
            {
                fgn.Calculate();
                fgn.saveLog(getTempPath() + getActiveFileName(2) + getModelExt() + ".log");
            }
            catch (Exception e)
            {
                int ote = 0, oid = 0;
                if (!fgn.err.objName.Equals(""))
                {
                    csiObject obj = getObject(115, "Nome", fgn.err.objName);
                    if (obj != null) { ote = obj.csiType(); oid = obj.ID; }
                }
                if (fgn.err.errno == FgnNet.Err.NonConverge) addError("Non converge nel collettore: <" + fgn.err.objName + "> " + fgn.err.msg, ote, oid);
                else if (fgn.err.errno == FgnNet.Err.SezInsuffQPioggia || fgn.err.errno == FgnNet.Err.SezInsuffQmax) addError("Sezione insufficiente nel collettore: <" + fgn.err.objName + "> " + fgn.err.msg, ote, oid);
                else if (fgn.err.errno == FgnNet.Err.BiforcateStructure) addError("Rete biforcata: <" + fgn.err.objName + "> " + fgn.err.msg, ote, oid);
                else addError("Errore di calcolo: " + e.Message);
                fgn.saveLog(getTempPath() + getActiveFileName(2) + getModelExt() + ".log");
                c.verifica = "ATTENZIONE CI SONO ERRORI";
                return messages;
            }
            foreach (string s in fgn.result.messages) addMessage(s);

            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica collettori";
            addMessage("#VERIFICHE COLLETTORI");
            // Every collector went into the engine in order (a skipped one stopped the run), so reach n is objs[n].
            for (int n = 0; n < fgn.Tratti.Count; n++)
            {
                FgnNet.Tratto t = fgn.Tratti[n];
                csiCollettoreScarico k = (csiCollettoreScarico)objs[n];
                double H = fgn.getSezione(t.Sezione).getHTot(), gr = H > 0 ? t.h[0] / H * 100 : 0;
                k.setVar("Q", t.Q[0]);
                k.setVar("V", t.V[0]);
                k.setVar("h", t.h[0]);
                k.setVar("Riempimento", gr);
                List<string> ko = new List<string>();
                if (c.Vmax > 0 && t.V[0] > c.Vmax) ko.Add("V>Vmax(" + t.V[0].ToString("0.##") + ">" + c.Vmax.ToString() + ")");
                if (c.Vmin > 0 && t.V[0] < c.Vmin) ko.Add("V<Vmin(" + t.V[0].ToString("0.##") + "<" + c.Vmin.ToString() + ")");
                if (c.Grmax > 0 && gr > c.Grmax) ko.Add("Gr>Grmax(" + gr.ToString("0.#") + ">" + c.Grmax.ToString() + ")");
                if (c.Grmin > 0 && gr < c.Grmin) ko.Add("Gr<Grmin(" + gr.ToString("0.#") + "<" + c.Grmin.ToString() + ")");
                k.setVarS("VerificaIdraulica", ko.Count == 0 ? "Verifica soddisfatta" : string.Join(" ", ko));
                if (ko.Count > 0) addWarning(k.objectName() + "." + k.Nome + ": " + string.Join(" ", ko), k.csiType(), k.ID);
                addMessage("Collettore<" + k.Nome + "> Q=" + t.Q[0].ToString("0.####") + " mc/s V=" + t.V[0].ToString("0.##") + " m/s h=" + t.h[0].ToString("0.###") + " m");
            }

            executeProcess = 100;
            executeProcessLabel = "";
            int nWarnings = getCountMessages(csiObjectMsgLink.Tipo.warning);
            if (nWarnings > 0) c.verifica = "ATTENZIONE " + nWarnings.ToString() + " avvertenze";
            else
            {
                c.verifica = "Verifica OK";
                addMessage("Calcolo effettuato con successo");
            }
            bCalculate = true;
            return messages;
        }

        /// <summary>
        /// Calcolo pendenze: from the heads down, each collector starts at the head depth (Zini below ground) or at the lowest
        /// end of the collectors arriving at its start, and falls with the ground slope kept between Imin and Imax (%); the
        /// inverts go to the vertices' z and the slope to pendenza_calc.
        /// </summary>
        public List<csiObjectMsgLink> calcolo_pendenze(int mode)
        {
            clearMessages();
            csiProgettoReteFognatura prg = getObject(3169, 1) as csiProgettoReteFognatura;
            if (prg == null) { addError("Impossibile trovare il progetto della rete!"); return messages; }
            double imin = prg.Imin / 100, imax = prg.Imax > 0 ? prg.Imax / 100 : double.MaxValue;
            Dictionary<string, double> fondo = new Dictionary<string, double>();
            foreach (csiCollettoreScarico k in ordinaCollettori())
            {
                point3D[] c = k.loadCoords(0);
                double L = k.Lunghezza;
                if (L <= 0) continue;
                string n1 = nodo(c[0]), n2 = nodo(c[c.Length - 1]);
                double g1 = terreno(c[0].x, c[0].y), g2 = terreno(c[c.Length - 1].x, c[c.Length - 1].y);
                double z1 = fondo.ContainsKey(n1) ? fondo[n1] : g1 - prg.Zini;
                double i = Math.Min(imax, Math.Max(imin, (g1 - g2) / L));
                double prog = 0;
                for (int v = 0; v < c.Length; v++)
                {
                    if (v > 0) prog += Math.Sqrt(Math.Pow(c[v].x - c[v - 1].x, 2) + Math.Pow(c[v].y - c[v - 1].y, 2));
                    c[v].z = z1 - i * prog;
                }
                k.saveCoords(0, c);
                k.setVar("pendenza_calc", i);
                fondo[n2] = fondo.ContainsKey(n2) ? Math.Min(fondo[n2], c[c.Length - 1].z) : c[c.Length - 1].z;
                addMessage("Collettore <" + k.Nome + ">: pendenza " + (i * 100).ToString("0.###") + "%");
            }
            return messages;
        }

        /// <summary>
        /// Posizionamento pozzetti: a manhole at the collectors' points the design's criterion names (every PassoPozzetti metres
        /// from the start and at both ends, every vertex, the end vertices or the inner ones), unless one is already there.
        /// </summary>
        public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            clearMessages();
            csiProgettoReteFognatura prg = getObject(3169, 1) as csiProgettoReteFognatura;
            string criterio = prg == null ? "Vertici di estremità" : prg.PosizionePozzetti;
            int n = 0;
            foreach (csiCollettoreScarico k in collettori())
            {
                point3D[] c = k.loadCoords(0);
                List<point3D> punti = new List<point3D>();
                if (criterio.Equals("Tutti i vertici")) punti.AddRange(c);
                else if (criterio.Equals("Vertici interni")) punti.AddRange(c.Skip(1).Take(c.Length - 2));
                else punti.AddRange(new[] { c[0], c[c.Length - 1] });
                if (criterio.Equals("Progressiva") && prg.PassoPozzetti > 0)
                    for (double s = prg.PassoPozzetti; s < k.Lunghezza - geometry.PREC; s += prg.PassoPozzetti) punti.Add(puntoA(c, s));
                foreach (point3D p in punti)
                {
                    bool esiste = false;
                    foreach (csiObject o in getObjects(116))
                        if (Math.Abs(o.getX() - p.x) <= geometry.PREC && Math.Abs(o.getY() - p.y) <= geometry.PREC) { esiste = true; break; }
                    if (esiste) continue;
                    csiPozzetto.add(this, p.x, p.y, terreno(p.x, p.y));
                    n++;
                }
            }
            addMessage("Pozzetti inseriti: " + n.ToString());
            return messages;
        }

        static point3D puntoA(point3D[] c, double s)
        {
            for (int v = 1; v < c.Length; v++)
            {
                double d = Math.Sqrt(Math.Pow(c[v].x - c[v - 1].x, 2) + Math.Pow(c[v].y - c[v - 1].y, 2));
                if (s <= d && d > 0) return new point3D(c[v - 1].x + (c[v].x - c[v - 1].x) * s / d, c[v - 1].y + (c[v].y - c[v - 1].y) * s / d, c[v - 1].z + (c[v].z - c[v - 1].z) * s / d);
                s -= d;
            }
            return c[c.Length - 1];
        }

        /// <summary>Allineamento collettori: each collector starts at the invert of the lowest collector ending where it starts.</summary>
        public List<csiObjectMsgLink> allineamento_collettori(int mode)
        {
            clearMessages();
            List<csiCollettoreScarico> l = ordinaCollettori();
            Dictionary<string, double> fondo = new Dictionary<string, double>();
            int n = 0;
            foreach (csiCollettoreScarico k in l)
            {
                point3D[] c = k.loadCoords(0);
                string n1 = nodo(c[0]), n2 = nodo(c[c.Length - 1]);
                if (fondo.ContainsKey(n1) && Math.Abs(c[0].z - fondo[n1]) > geometry.PREC)
                {
                    c[0].z = fondo[n1];
                    k.saveCoords(0, c);
                    n++;
                }
                fondo[n2] = fondo.ContainsKey(n2) ? Math.Min(fondo[n2], c[c.Length - 1].z) : c[c.Length - 1].z;
            }
            addMessage("Collettori allineati: " + n.ToString());
            return messages;
        }

        /// <summary>Verifica ricoprimenti: the cover over the crown (ground less invert and section height) at every vertex
        /// must lie between the design's RicMin and RicMax (each 0 = not checked).</summary>
        public List<csiObjectMsgLink> verificaRicoprimenti(int mode)
        {
            clearMessages();
            csiProgettoReteFognatura prg = getObject(3169, 1) as csiProgettoReteFognatura;
            if (prg == null) { addError("Impossibile trovare il progetto della rete!"); return messages; }
            int ko = 0;
            foreach (csiCollettoreScarico k in collettori())
            {
                double H = altezzaSezione(k);
                point3D[] c = k.loadCoords(0);
                for (int v = 0; v < c.Length; v++)
                {
                    double r = terreno(c[v].x, c[v].y) - c[v].z - H;
                    if (prg.RicMin > 0 && r < prg.RicMin) { addWarning("Collettore <" + k.Nome + "> vertice " + (v + 1) + ": ricoprimento " + r.ToString("0.##") + " < " + prg.RicMin.ToString(), k.csiType(), k.ID); ko++; }
                    else if (prg.RicMax > 0 && r > prg.RicMax) { addWarning("Collettore <" + k.Nome + "> vertice " + (v + 1) + ": ricoprimento " + r.ToString("0.##") + " > " + prg.RicMax.ToString(), k.csiType(), k.ID); ko++; }
                }
            }
            if (ko == 0) addCommentMessage("RICOPRIMENTI VERIFICATI");
            return messages;
        }

        /// <summary>
        /// Verifiche statiche: drops the static checks after the first and prepares one per collector, linked to it, at the
        /// cover of its deepest vertex (not beyond the design's RicVS when that is set), and checks it. The first record is the settings one
        /// (the network's list and drawing show only ID>1), created when missing.
        /// </summary>
        public List<csiObjectMsgLink> verificheStatiche(int mode)
        {
            clearMessages();
            csiProgettoReteFognatura prg = getObject(3169, 1) as csiProgettoReteFognatura;
            for (int id = getDataCount(3124); id > 1; id--) removeObject(3124, id);
            checkSingleObj(3124);
            foreach (csiCollettoreScarico k in collettori())
            {
                double H = altezzaSezione(k);
                double r = k.loadCoords(0).Max(p => terreno(p.x, p.y) - p.z - H);
                if (prg != null && prg.RicVS > 0) r = Math.Min(r, prg.RicVS);
                csiVerificaStaticaTubo v = new csiVerificaStaticaTubo(this);
                v.createDataRow();
                v.Nome = "VS_" + k.Nome;
                v.Link = k.getLink();
                v.Ricoprimento = r;
                v.recalc("Ricoprimento");
                addNewObject(v);
            }
            addMessage("Verifiche statiche predisposte: " + collettori().Count.ToString());
            return messages;
        }

        /// <summary>
        /// v[0] length, v[1] drained area (m²), v[2]/v[3] lowest/highest slope, v[4] manholes, v[5] drop manholes, v[6]
        /// collectors, v[7] pumps, v[8] weirs, v[9] area-weighted Phi, v[10] total drop, v[11] users, v[12] volume of the
        /// sections, v[13] highest flow, v[14] topographic points, v[15] drained areas, v[16] consumption areas (no such
        /// objects here: 0), v[17] profiles. With bEsploraDati only the collectors selected in the data explorer count.
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            double[] v = new double[18];
            DataTable t = getDataTable(115);
            List<csiCollettoreScarico> l = collettori().Where(k => !bEsploraDati || (t.Columns.Contains("selected") && k.getVarB("selected"))).ToList();
            if (l.Count > 0) v[2] = double.MaxValue;
            double phiA = 0;
            foreach (csiCollettoreScarico k in l)
            {
                v[0] += k.Lunghezza;
                v[1] += k.getVarD("Ac") * 10000;
                phiA += k.getVarD("Ac") * 10000 * k.getVarD("Phi");
                v[2] = Math.Min(v[2], k.pendenza);
                v[3] = Math.Max(v[3], k.pendenza);
                v[12] += areaSezione(k) * k.Lunghezza;
                v[13] = Math.Max(v[13], k.getVarD("Q"));
            }
            if (v[1] > 0) v[9] = phiA / v[1];
            v[4] = getDataCount(116);
            foreach (csiObject p in getObjects(116))
                if (p.getVarD("Salto") > 0) { v[5]++; v[10] += p.getVarD("Salto"); }
            v[6] = l.Count;
            v[7] = getDataCount(173);
            v[8] = getDataCount(174);
            v[11] = getDataCount(496);
            v[14] = getDataCount(523);
            v[15] = getDataCount(530);
            v[17] = getDataCount(5026);
            return v;
        }

        // The sewer network as a SWMM input file: collectors become conduits between junctions at their end points (the
        // outfall is the node no collector leaves), each collector's catchment a subcatchment draining into its upstream node,
        // rained on by a design storm from the rain law.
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

        // csiFgnNet: the sewer network copied into a new runoff-network model (menu ExportDefNet), as the runoff
        // networks are exported to sewers and channels (csiRetiDeflusso.ExportToFgn / ExportToCan).
        /// <summary>
        /// Makes a "ReteDeflusso" model beside this one (same name, that domain's extension) where each
        /// collector becomes a channel with its name and coordinates. An existing file is overwritten only
        /// after the user confirms; without the domain nothing happens.
        /// </summary>
        public void ExportToDefNet()
        {
            csiDomainInfo domain = csiTaskManager.findDomain("ReteDeflusso");
            if (domain == null) return;
            string filename = Path.ChangeExtension(getActiveFileName(0), domain.extension);
            if (File.Exists(filename))
                if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
            csiComponent cmp = csiTaskManager.CreateNewComponent(domain, filename, false);
            if (cmp != null) makeDefNetRete(cmp);
        }

        public void makeDefNetRete(csiComponent cmp)
        {
            foreach (csiObject item in getObjects(115))
                csiCanale.add(cmp, item.getVarS("Nome"), item.loadCoords(0));
        }

        /// <summary>The exports brineLix makes of a sewer network, as the application's flags allow them: Excel, KML, IFC and SWMM.</summary>
        public override csiMenu[] getExportTask()
        {
            csiApp appmng = csiTaskManager.GetApp();
            string ext = getModelExt();
            List<csiMenu> list = new List<csiMenu>(base.getExportTask());
            if (appmng != null)
            {
                if (appmng.getFlagExportExcel(ext))
                    list.Add(new csiMenu("Excel", "ExportXls", getImage("xls_exp16"), getImage("xls_exp32")));
                if (appmng.getFlagExportGIS(ext))
                    list.Add(new csiMenu("KML", "ExportKml", getImage("export16"), getImage("export32")));
                if (appmng.getFlagExportBIM(ext))
                    list.Add(new csiMenu("IFC", "ExportIfc", getImage("ifc16"), getImage("ifc32")));
                list.Add(new csiMenu("SWMM", "ExportSWMM", getImage("swmm16"), getImage("swmm32")));
            }
            return list.ToArray();
        }

        /// <summary>The Excel workbook brineLix reads back into a sewer network, as the application's flags allow it.</summary>
        public override csiMenu[] getImportTask()
        {
            csiApp appmng = csiTaskManager.GetApp();
            List<csiMenu> list = new List<csiMenu>(base.getImportTask());
            if (appmng != null && appmng.getFlagImportExcel(getModelExt()))
                list.Add(new csiMenu("Excel", "ImportXls", getImage("xls_imp16"), getImage("xls_imp32")));
            return list.ToArray();
        }
    }
}
