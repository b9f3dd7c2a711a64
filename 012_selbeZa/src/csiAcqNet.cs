// The water-supply network model ("acq", module AcqNet = 4): a pressure network (nodes, pipes, EPANET analysis of
// csiRetiPressione) with its design object csiProgettoReteAcquedotto and the design tools it calls: network
// statistics, manholes along the pipes, the delivery flows of the delivery manholes, thrust blocks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace selbeZa
{
    public partial class csiAcqNet : csiRetiPressione
    {
        public csiAcqNet(string path) : base(path)
        {
        }

        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiAcquedotto(this));
            registerObject(new csiProgettoReteAcquedotto(this));
            registerObject(new csiCondotta(this));
            registerObject(new csiProfiloConsumoIdrico(this));
            registerObject(new csiPozzettoAcquedotto(this));
            registerObject(new csiBloccoAncoraggio(this));
            createDataSet();
        }

        public override string getInfo() { return "Acquedotto"; }
        public override int getCodeApp() { return 4; }
        public override string getDriverName() { return "AcqNet"; }
        public override string getObjectPrefix() { return ""; }
        public override csiObject getMainObject() { return getObject(5020, 1); }

        public override void onLoad(bool bNew)
        {
            checkSingleObj(5020);
            base.onLoad(bNew);
            checkSingleObj(3171);
            setModified(false);
        }

        /// <summary>The exports brineLix makes of a water network, as the application's flags allow them: KML and IFC.</summary>
        public override csiMenu[] getExportTask()
        {
            csiApp appmng = csiTaskManager.GetApp();
            string ext = getModelExt();
            List<csiMenu> list = new List<csiMenu>(base.getExportTask());
            if (appmng != null)
            {
                if (appmng.getFlagExportGIS(ext))
                    list.Add(new csiMenu("KML", "ExportKml", getImage("export16"), getImage("export32")));
                if (appmng.getFlagExportBIM(ext))
                    list.Add(new csiMenu("IFC", "ExportIfc", getImage("ifc16"), getImage("ifc32")));
            }
            return list.ToArray();
        }

        /// <summary>The Excel workbook brineLix reads back into a water network, as the application's flags allow it.</summary>
        public override csiMenu[] getImportTask()
        {
            csiApp appmng = csiTaskManager.GetApp();
            List<csiMenu> list = new List<csiMenu>(base.getImportTask());
            if (appmng != null && appmng.getFlagImportExcel(getModelExt()))
                list.Add(new csiMenu("Excel", "ImportXls", getImage("xls_imp16"), getImage("xls_imp32")));
            return list.ToArray();
        }

        csiProgettoReteAcquedotto getProgetto() { return (csiProgettoReteAcquedotto)getObject(3171, 1); }

        /// <summary>The pipes (type 1104 "condotta"): the CAD's current selection when bEsploraDati, else all.</summary>
        List<csiRPTratto> getCondotte(bool bEsploraDati)
        {
            csiObject[] objs = bEsploraDati ? getSelectionObjects("c$", 1104) : getObjects(1104);
            if (objs == null) return new List<csiRPTratto>();
            return objs.Cast<csiRPTratto>().Where(t => t.Tipo == "" || t.Tipo == "condotta").ToList();
        }

        static ReteInPressione.Tubo tubo(csiRPTratto t)
        {
            return new ReteInPressione.Tubo { obj = t, coords = t.loadCoords(0), D = t.Diametro, L = t.Lunghezza, V = t.V, DH = t.DH };
        }

        csiObject[] getPozzetti(IEnumerable<csiRPTratto> condotte)
        {
            HashSet<string> links = new HashSet<string>(condotte.Select(t => t.getLink()));
            return getObjects(csiPozzettoAcquedotto.OT_POZZETTOACQUEDOTTO).Where(p => links.Contains(p.Link)).ToArray();
        }

        /// <summary>
        /// v[0] length, v[1] delivered flow, v[2..3] min/max slope %, v[4] manholes, v[5] intake, v[6] feed, v[7]
        /// delivery manholes, v[8] pipes, v[9] fittings (151), v[10] pumps (148), v[11] thrust blocks (152), v[12]
        /// special pieces (153), v[13] pipes with deliveries along them, v[14] pipe volume, v[15..16] min/max head
        /// loss, v[17..18] min/max velocity.
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            List<csiRPTratto> condotte = getCondotte(bEsploraDati);
            double[] v = ReteInPressione.statistiche(condotte.Select(tubo).ToList());
            csiObject[] pozzetti = getPozzetti(condotte);
            v[4] = pozzetti.Length;
            foreach (csiPozzettoAcquedotto p in pozzetti)
            {
                if (p.Funzione == "presa") v[5]++;
                else if (p.Funzione == "alimentazione") v[6]++;
                else if (p.Funzione == "erogazione") { v[7]++; v[1] += p.Q; }
            }
            v[8] = condotte.Count;
            v[9] = getDataCount(151);
            v[10] = getDataCount(148);
            v[11] = getDataCount(152);
            v[12] = getDataCount(153);
            v[13] = condotte.Count(t => pozzetti.Any(p => p.Link == t.getLink() && ((csiPozzettoAcquedotto)p).Funzione == "erogazione"));
            return v;
        }

        /// <summary>
        /// Sets the manholes of the design's criterion along the pipes (of the selection, with "Esplora dati"), with
        /// the design's typology; places that already hold one are skipped.
        /// </summary>
        public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            clearMessages();
            csiProgettoReteAcquedotto prj = getProgetto();
            int n = 0;
            foreach (csiRPTratto t in getCondotte(prj.Selezione.Equals(csiProgettoReteAcquedotto._ListofSelezione[1])))
            {
                foreach (KeyValuePair<string, point3D> pos in ReteInPressione.posizioniPozzetti(t, t.loadCoords(0), prj.PosizionePozzetti, prj.PassoPozzetti))
                {
                    if (pos.Value == null || ReteInPressione.esiste(getObjects(csiPozzettoAcquedotto.OT_POZZETTOACQUEDOTTO), pos.Value)) continue;
                    csiPozzettoAcquedotto p = new csiPozzettoAcquedotto(this);
                    p.createDataRow();
                    p.setDefault();
                    p.Nome = getNextName(p.csiType(), "P");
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

        /// <summary>The design's peak flow shared in equal parts by the delivery manholes (of the selection).</summary>
        public void calcolaErogazionePozzetti(bool bEsploraDati)
        {
            csiPozzettoAcquedotto[] erog = getPozzetti(getCondotte(bEsploraDati)).Cast<csiPozzettoAcquedotto>().Where(p => p.Funzione == "erogazione").ToArray();
            if (erog.Length == 0) return;
            double q = getProgetto().Qpunta / erog.Length;
            foreach (csiPozzettoAcquedotto p in erog) p.Q = q;
        }

        /// <summary>
        /// Places the thrust blocks the pipes need at the design's test pressure (Hmax·kPc in bar), deviation and
        /// minimum thrust; places that already hold a block are skipped. Returns the number placed.
        /// </summary>
        public int posizionamentoBlocchiAncoraggio(bool bEsploraDati)
        {
            csiProgettoReteAcquedotto prj = getProgetto();
            double Pc = prj.Hmax * prj.kPc * ReteInPressione.BAR_M;
            int n = 0;
            foreach (ReteInPressione.Blocco b in ReteInPressione.blocchi(getCondotte(bEsploraDati).Select(tubo).ToList(), Pc, prj.DevAngolareMin, prj.Rmin))
            {
                if (ReteInPressione.esiste(getObjects(152), b.p)) continue;
                csiBloccoAncoraggio.add(this, 152, b, Pc);
                n++;
            }
            return n;
        }

        // csiAcqNet: the water-supply network written as an EPANET .INP file beside the model (menu ExportEpanet), and
        // copied into a new plain pressure-network model (menu ExportPressNet).
        /// <summary>Writes the network as EPANET input, model.INP, as the network's own Esporta command does.</summary>
        public void ExportToEpanet()
        {
            csiRPRete rete = getRete();
            if (rete == null)
            {
                csiActionCommand.ShowMessage(this, this, "Nessuna rete da esportare");
                return;
            }
            string filename = Path.ChangeExtension(getActiveFileName(0), ".INP");
            if (!rete.exportINP(filename)) csiActionCommand.ShowMessage(this, this, "Impossibile salvare: " + filename);
            else csiActionCommand.ShowMessage(this, this, filename + " salvato con successo");
        }

        /// <summary>The types of a pressure network: network, nodes, pipes, patterns, curves, controls, quality.</summary>
        static readonly int[] tipiRetePressione = { 5075, 1101, 1104, 1111, 1112, 1113, 1110 };

        /// <summary>
        /// Makes a "Reti in pressione" model beside this one (same name, that domain's extension) holding a
        /// copy of the network's objects. An existing file is overwritten only after the user confirms;
        /// without the domain nothing happens.
        /// </summary>
        public void ExportToPressNet()
        {
            csiDomainInfo domain = csiTaskManager.findDomain("Reti in pressione");
            if (domain == null) return;
            string filename = Path.ChangeExtension(getActiveFileName(0), domain.extension);
            if (File.Exists(filename))
                if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
            csiComponent cmp = csiTaskManager.CreateNewComponent(domain, filename, false);
            if (cmp != null) copyReteTo(cmp);
        }

        /// <summary>Copies the objects of the pressure-network types into cmp; its single network object takes the values of this one's.</summary>
        public void copyReteTo(csiComponent cmp)
        {
            foreach (int ot in tipiRetePressione)
                foreach (csiObject o in getObjects(ot))
                {
                    csiObject n = ot == 5075 && cmp.getDataCount(ot) > 0 ? cmp.getObject(ot, 1) : cmp.getObject(ot, 0);
                    if (n == null) continue;
                    n.createDataRow();
                    n.copyFrom(o);
                    if (n.ID == 0) cmp.addNewObject(n);
                }
        }
    }
}
