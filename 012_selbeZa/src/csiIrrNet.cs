// The collective irrigation network model ("irr", module IrrNet = 67): pipes (csiCondottaIrrigua), manholes
// (csiPozzettoIrriguo), districts and command areas ("comizi"), with its design object csiProgettoReteIrrigua, its
// plant csiImpiantoIrriguo (calculated by EPANET) and the tools it calls: network statistics, a command area's
// delivery, manholes along the pipes, thrust blocks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiIrrNet : csiComponent
    {
        public csiIrrNet(string path) : base(path, "")
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiReteIrrigua(this));
            registerObject(new csiProgettoReteIrrigua(this));
            registerObject(new csiCondottaIrrigua(this));
            registerObject(new csiPozzettoIrriguo(this));
            registerObject(new csiPresaIrrigua(this));
            registerObject(new csiDistrettoIrriguo(this));
            registerObject(new csiComizioIrriguo(this));
            registerObject(new csiBloccoAncoraggioIrriguo(this));
            registerObject(new csiImpiantoIrriguo(this));
            registerObject(new csiSimulazione(this));
            registerObject(new csiSimulRec(this));
            registerObject(new csiIrrigatore(this));
            registerObject(new csiAreaIrrigua(this));
            registerObject(new csiSettoreIrriguo(this));
            registerObject(new csiProfilo(this));
            registerObject(new csiTerritorio(this));
            foreach (ISubComponent c in subComponents)
            {
                if (c != null)
                {
                    c.setComponent(this);
                    c.registerObjects();
                }
            }
            createDataSet();
        }

        public override string getVersion() { return "1.0.1"; }
        public override string getInfo() { return "Rete irrigua"; }
        public override int getCodeApp() { return 67; }
        public override string getDriverName() { return "IrrNet"; }
        public override csiObject getMainObject() { return getObject(csiDefine.OT_RETEIRRIGUA, 1); }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(csiDefine.OT_RETEIRRIGUA);
            checkSingleObj(csiDefine.OT_PROGETTORETEIRR);
            checkSingleObj(csiType_Irrigo.csiImpiantoIrriguo);
            setModified(false);
        }

        csiProgettoReteIrrigua getProgetto() { return (csiProgettoReteIrrigua)getObject(csiDefine.OT_PROGETTORETEIRR, 1); }

        /// <summary>The pipes: the CAD's current selection when bEsploraDati, else all.</summary>
        List<csiCondottaIrrigua> getCondotte(bool bEsploraDati)
        {
            csiObject[] objs = bEsploraDati ? getSelectionObjects("c$", csiType._CondottaIdrica) : getObjects(csiType._CondottaIdrica);
            return objs == null ? new List<csiCondottaIrrigua>() : objs.Cast<csiCondottaIrrigua>().ToList();
        }

        static ReteInPressione.Tubo tubo(csiCondottaIrrigua t)
        {
            return new ReteInPressione.Tubo { obj = t, coords = t.loadCoords(0), D = t.diametro, L = t.Lunghezza, V = t.V, DH = t.DH };
        }

        /// <summary>
        /// v[0] length, v[1] delivered flow, v[2..3] min/max slope %, v[4] manholes, v[5] intakes, v[6] districts,
        /// v[7] command areas, v[8] pipes, v[9] fittings, v[10] pumps, v[11] thrust blocks, v[12] special pieces,
        /// v[13] irrigated areas, v[14] pipe volume, v[15..16] min/max head loss, v[17..18] min/max velocity.
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            List<csiCondottaIrrigua> condotte = getCondotte(bEsploraDati);
            double[] v = ReteInPressione.statistiche(condotte.Select(tubo).ToList());
            foreach (csiPozzettoIrriguo p in getObjects(csiType_Irrigo.csiPozzettoIrriguo))
            {
                v[4]++;
                if (p.Funzione == "presa irrigua") v[5]++;
                else v[1] += p.Q;
            }
            v[6] = getDataCount((int)selbeZaType.csiDistrettoIrriguo);
            v[7] = getDataCount((int)selbeZaType.csiComizioIrriguo);
            v[8] = condotte.Count;
            v[9] = getDataCount(liuc.Cmp_IrrBase.OT_IRRAPPARECCHIATURA);
            v[10] = getDataCount(liuc.Cmp_IrrBase.OT_IRRPOMPA);
            v[11] = getDataCount(liuc.Cmp_IrrBase.OT_IRRBLOCCO_ANCORAGGIO);
            v[12] = getDataCount(liuc.Cmp_IrrBase.OT_IRRPEZZOSPECIALE);
            v[13] = getDataCount(csiType_Irrigo.csiAreaIrrigua);
            return v;
        }

        // The delivery manholes of a command area: those (not intakes) that stand inside it.
        List<csiPozzettoIrriguo> getPozzettiComizio(csiComizioIrriguo c)
        {
            point3D[] area = c.loadCoords(0);
            List<csiPozzettoIrriguo> r = new List<csiPozzettoIrriguo>();
            if (area == null || area.Length < 3) return r;
            foreach (csiPozzettoIrriguo p in getObjects(csiType_Irrigo.csiPozzettoIrriguo))
                if (p.Funzione != "presa irrigua" && geometry.isPointInArea(area, p.X, p.Y)) r.Add(p);
            return r;
        }

        // The command area's minimum flow (from its demand) shared in equal parts by its delivery manholes.
        int erogaComizio(csiComizioIrriguo c)
        {
            c.recalc("Qmin");
            List<csiPozzettoIrriguo> pozzetti = getPozzettiComizio(c);
            foreach (csiPozzettoIrriguo p in pozzetti) p.Q = c.Qmin / pozzetti.Count;
            return pozzetti.Count;
        }

        /// <summary>
        /// "Calcola" of a command area: its minimum flow from demand, shift and efficiency, delivered by the manholes
        /// inside it.
        /// </summary>
        public List<csiObjectMsgLink> calculateComizioIrriguo(csiObject obj, int mode)
        {
            clearMessages();
            csiComizioIrriguo c = (csiComizioIrriguo)obj;
            int n = erogaComizio(c);
            if (n == 0)
                addWarning("Il comizio " + c.Nome + " non ha pozzetti di consegna", c.csiType(), c.ID);
            else
                addMessage(string.Format("Comizio {0}: S = {1:0.##} ha, Qmin = {2:0.##} l/s su {3} pozzetti", c.Nome, c.Superficie, c.Qmin, n));
            return messages;
        }

        /// <summary>The delivery of every command area (of the selection: those holding a selected manhole).</summary>
        public void calcolaErogazionePozzetti(bool bEsploraDati)
        {
            csiObject[] sel = bEsploraDati ? getSelectionObjects("c$", csiType_Irrigo.csiPozzettoIrriguo) : null;
            foreach (csiComizioIrriguo c in getObjects((int)selbeZaType.csiComizioIrriguo))
                if (!bEsploraDati || (sel != null && getPozzettiComizio(c).Any(p => sel.Any(s => s.ID == p.ID))))
                    erogaComizio(c);
        }

        /// <summary>
        /// Sets manholes (nodes) of the design's criterion along the pipes (of the selection, with "Esplora dati"),
        /// with the design's typology; places that already hold one are skipped.
        /// </summary>
        public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            clearMessages();
            csiProgettoReteIrrigua prj = getProgetto();
            int n = 0;
            foreach (csiCondottaIrrigua t in getCondotte(prj.Selezione.Equals(csiProgettoReteIrrigua._ListofSelezione[1])))
            {
                foreach (KeyValuePair<string, point3D> pos in ReteInPressione.posizioniPozzetti(t, t.loadCoords(0), prj.PosizionePozzetti, prj.PassoPozzetti))
                {
                    if (pos.Value == null || ReteInPressione.esiste(getObjects(csiType_Irrigo.csiPozzettoIrriguo), pos.Value)) continue;
                    csiPozzettoIrriguo p = new csiPozzettoIrriguo(this);
                    p.createDataRow();
                    p.setDefault();
                    p.Nome = getNextName(p.csiType(), "P");
                    p.Funzione = "nodo";
                    p.Tipologia = prj.TipologiaPozzetto;
                    p.X = pos.Value.x;
                    p.Y = pos.Value.y;
                    p.Z = pos.Value.z;
                    p.Link = t.getLink();
                    p.LinkPos = pos.Key;
                    addNewObject(p);
                    n++;
                }
            }
            addMessage("Inseriti " + n + " pozzetti");
            return messages;
        }

        /// <summary>
        /// Places the thrust blocks the pipes need at the design's test pressure (Hmax·kPc in bar), deviation and
        /// minimum thrust; places that already hold a block are skipped. Returns the number placed.
        /// </summary>
        public int posizionamentoBlocchiAncoraggio(bool bEsploraDati)
        {
            csiProgettoReteIrrigua prj = getProgetto();
            double Pc = prj.Hmax * prj.kPc * ReteInPressione.BAR_M;
            int n = 0;
            foreach (ReteInPressione.Blocco b in ReteInPressione.blocchi(getCondotte(bEsploraDati).Select(tubo).ToList(), Pc, prj.DevAngolareMin, prj.Rmin))
            {
                if (ReteInPressione.esiste(getObjects(liuc.Cmp_IrrBase.OT_IRRBLOCCO_ANCORAGGIO), b.p)) continue;
                csiBloccoAncoraggio.add(this, liuc.Cmp_IrrBase.OT_IRRBLOCCO_ANCORAGGIO, b, Pc);
                n++;
            }
            return n;
        }
    }
}
