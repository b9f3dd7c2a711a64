/*
 * Links a drainage-network model to the SWMM format and simulator. It registers the network's
 * object kinds, builds a SWMM model or INP file from them, and rebuilds rain, catchment, node and
 * reach objects from an imported INP file. makeModelSWMM drives export: it creates the _data
 * report, then calls the option, rain, node, link, catchment, curve, series and pattern builders
 * in that order, so every builder that writes to _data must run only inside that call. Simulation
 * results read from a SWMM object are written to a text or binary file, loaded into the record
 * object and replayed with play_simulate, after checkSimulationObject has set the simulation's
 * start and length. Reaches can also be copied into new sewer or channel components, and demo
 * limits cap reaches and nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;

namespace selbeZa { 
    // ------------------------------------------------------
    // COMPONENTE DI CALCOLO Reti di deflusso CON AGGREGAZIONE di csiObject
    // ------------------------------------------------------
    public class csiRetiDeflusso : csiComponent
    {
        /// <summary>
        /// Report text for one export. makeModelSWMM creates it anew and closes it to a .txt file
        /// at the end, and the rain, catchment, node and link builders add their sections in
        /// between. It stays null until the first export, so those builders can't be called on
        /// their own.
        /// </summary>
        TextDocument _data;

        /// <summary>public constructor</summary>
        /// <param name="path">path file di calcolo</param>
        public csiRetiDeflusso(string path) : base(path, "")
        {
        }

        /// <summary>registrazione degli oggetti</summary>
        /// <remarks>
        /// Nell'override dei metodi chiamare sempre il metodo base prima di aggiungere i propri
        ///  dovendo passare per le chiamate registerObject
        /// </remarks>
        public override void registerObjects()
        {
            base.registerObjects();
            //oggetti secondari
            registerObject(new csiRDPioggia(this));
            registerObject(new csiRDBacino(this));
            registerObject(new csiRDNodo(this));
            registerObject(new csiRDTratto(this));
            registerObject(new csiRDTimePattern(this));
            registerObject(new csiRDTimeSeries(this));
            registerObject(new csiRDRete(this));
            registerObject(new csiSimulazione(this));
            registerObject(new csiSimulRec(this));
            registerObject(new csiRDNodoSimul(this));
            registerObject(new csiRDTrattoSimul(this));
            registerObject(new csiRDBacinoSimul(this));
            registerObject(new csiCurveTab(this));
            registerObject(new csiProfilo(this));
            registerObject(new csiEtichetta(this));
            // wizardData non serve a questa componente: viene annullato
            if (!Equals(wizardData, null)) wizardData = null;  
            // carica i sottocomponenti di dati mancanti
            foreach (ISubComponent c in subComponents)
            {
                // Null entries in subComponents are skipped. Each other entry is attached to this
                // component with setComponent before it registers its own objects.
                if (!Equals(c, null))
                {
                    c.setComponent(this);
                    c.registerObjects();
                }
            }
            // CREAZIONE DIZIONARIO DATI
            createDataSet();
            // Each registration replaces the warning list with a new, empty one.
            warnings = new List<csiObjectMsgLink>();
        }
        /// <summary>immagine dell'oggetto principale</summary>
        /// <returns>indice immagine</returns>
        public override int getRootImage() { return 177; }
        /// <summary>crea nuovo oggetto con istanza di dati</summary>
        /// <param name="ot_type">tipologia oggetto</param>
        /// <param name="index">indice oggetto</param>
        /// <param name="bInit">true - crea solo un'altra istanza di visualizzazione</param>
        /// <returns>oggetto creato - riferimento a nuova istanza di dati</returns>
        /// <remarks>la nuova istanza creata sarà in ogni caso associata a un nuovo csiObjectData</remarks>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            // Five type codes are built here as the specific network class, always with true as
            // the third argument whatever bInit is. Any other code, for example 5076, goes to the
            // base with bInit unchanged.
            csiObject res = null;
            switch (ot_type)
            {
                case 1003: res = new csiRDPioggia(this, index, true); break;
                case 1001: res = new csiRDNodo(this, index, true); break;
                case 1002: res = new csiRDTratto(this, index, true); break;
                case 1014: res = new csiRDTimePattern(this, index, true); break;
                case 1015: res = new csiRDTimeSeries(this, index, true); break;
                default: res = base.getObject(ot_type, index, bInit); break;
            }
            // The data row is created here for whichever branch produced the object, so objects
            // returned by the base get one too. A null result is returned as it is.
            if (res != null) res.createDataRow();
            return res;
        }

        // ------------------------------------------------------
        // OVERRIDE METHODS
        // ------------------------------------------------------
        /// <summary>Restituisce la versione della programma di calcolo</summary>
        /// <returns>versione del programma</returns>
        public override string getVersion() { return "1.0.1"; }
        /// <summary>Recupero informazioni da parte dell'utente</summary>
        /// <returns>stringa informativa</returns>
        public override string getInfo() { return "Reti di deflusso"; }
        /// <summary>codice applicazione</summary>
        public override int getCodeApp() { return 123; }
        /// <summary>nome della programma di calcolo</summary>
        public override string getDriverName() { return "RetiDeflusso"; }
        /// <summary>aggiornamento dati dopo il caricamento</summary>
        /// <param name="bNew">true = nuovo</param>
        public override void onLoad(bool bNew)
        {
            // The order matters. Base loading runs first, then checkSingleObj makes sure object
            // 5076 exists. The modified flag is cleared last, so creating that object while
            // loading does not leave a new or just-opened model marked as changed.
            base.onLoad(bNew);
            checkSingleObj(5076);   //crea se non esiste
            setModified(false);
        }
        /// <summary>oggetto principale della componente</summary>
        /// <returns></returns>
        public override csiObject getMainObject() { return getObject(5076, 1); }
        /// <summary>restituisce il prefisso da utilizzare per gli oggetti</summary>
        /// <returns></returns>
        public override string getObjectPrefix() { return "RD"; }
        /// <summary>test per filtrare la creazione di nodi</summary>
        /// <param name="node">descrittore di tipo nodo</param>
        /// <returns>true=possibile</returns>
        public override bool canAddNode(csiDataNode node)
        {
            // IsSimulation is asked once. Nodes of type 1003, 267, 1015 or 1014, or captioned
            // "Serie e curve", may be added only when it is true, so a node of type 1015 gives
            // false for a network not in simulation mode. Any other node is left to the base rule.
            bool bSimul = IsSimulation();
            if (node.ot_type == 1003) return bSimul;
            else if (node.ot_type == 267) return bSimul; //curve
            else if (node.ot_type == 1015) return bSimul; //serie
            else if (node.ot_type == 1014) return bSimul; //pattern
            else if (node.caption == "Serie e curve") return bSimul;
            return base.canAddNode(node);
        }
        /// <summary>restituisce la lista di funzioni per esportare o importare file</summary>
        /// <returns>lista</returns>
        public override csiMenu[] getExportTask()
        {
            // The base menu entries come first. The sewer and channel entries are added whenever
            // the application manager is found, and the IFC entry only when its flag "GR.14" is
            // also set. With no manager, only the base entries are returned.
            csiApp appmng = csiTaskManager.GetApp();
            string ext = getModelExt();
            List<csiMenu> list = new List<csiMenu>(base.getExportTask());
            if (appmng != null)
            {
                if (appmng.getFlag("GR.14"))
                    list.Add(new csiMenu("IFC", "ExportIfc", csiComponent.getImage("ifc16"), csiComponent.getImage("ifc32")));
                list.Add(new csiMenu("Fognature", "ExportFgn", csiComponent.getImage("_177"), csiComponent.getImage("_177l")));
                list.Add(new csiMenu("Reti di canali", "ExportCan", csiComponent.getImage("_177"), csiComponent.getImage("_177l")));
            }
            return list.ToArray();
        }

        /// <summary>carica il componete da swmm</summary>
        /// <param name="swmm">modello swmm</param>
        public void fill(SWMM swmm)
        {
            // The existing rain, catchment, node and reach objects are removed before anything is
            // read, so the import replaces these four kinds rather than merging them. Curves,
            // series, patterns and the network object are kept.
            clearData(1003);  //pioggia
            clearData(1004);  //bacini
            clearData(act_Export2Excel);  //nodi
            clearData(1002);  //tratti
            Title = swmm.title;
            csiRDRete rete = (csiRDRete)getObject(5076, 1);
            if (rete != null)
            {
                // Only LPS and CMS are accepted, mapped to l/sec and mc/sec. The check runs after
                // the clears and the title change, so when it throws those steps are already done.
                // Without a network object the check is skipped, and a file in any flow unit
                // imports.
                if (Equals(swmm.options.FLOW_UNITS, "LPS")) rete.UdmQ = "l/sec";
                else if (Equals(swmm.options.FLOW_UNITS, "CMS")) rete.UdmQ = "mc/sec";
                else throw new Exception("E' possibile importare esclusivamente file con unità di misura LPS e CMS");
                rete.ModelloInfiltrazione = SWMM.InfiltrationModelSWMM2RD(swmm.options.INFILTRATION);
            }
            // Rain gauges are created from their name alone.
            foreach (SWMM.RainGage raingage in swmm.raingages) csiRDPioggia.add(this, raingage.name);
            // The outlet is stored as a prefixed link name: "RDNodo." when the SWMM model has a
            // node with that ID, otherwise "RDBacino.". An outlet J1 that is a node therefore
            // becomes "RDNodo.J1", the form that export later resolves with getCsiObjectByName.
            foreach (SWMM.Subcatchment bacino in swmm.subcatchments) csiRDBacino.add(this, bacino.Name, bacino.Rgage, (swmm.findNode(bacino.OutID) != null ? "RDNodo." : "RDBacino.") + bacino.OutID, bacino.vertices);
            // Only entries of the SWMM junctions list become nodes here.
            foreach (SWMM.Junction nodo in swmm.junctions) csiRDNodo.add(this, nodo.Name, nodo.x, nodo.y, "", nodo.Tag, nodo.Elev, nodo.Ymax, nodo.Y0, nodo.Ysur, 0);
            foreach (SWMM.Conduit tratto in swmm.conduits)
            {
                // A conduit whose start or end node ID is not in the SWMM model gets an error
                // entry and is skipped, while the rest of the import goes on.
                SWMM.Node no1 = swmm.findNode(tratto.Node1);
                SWMM.Node no2 = swmm.findNode(tratto.Node2);
                if (no1 == null || no2 == null) { addError("tratto errato"); continue; }
                // The reach's polyline is the start node's position, then the conduit's own
                // vertices, then the end node's position. Export drops the first and last points
                // again, so a conduit with two inner vertices is stored with four points and
                // written back with two.
                List<point3D> vtx = new List<point3D>();
                vtx.Add(new point3D(no1.x, no1.y));
                vtx.AddRange(tratto.vertices);
                vtx.Add(new point3D(no2.x, no2.y));
                // Lunghezza is set to the conduit length from the file once add has returned the
                // new reach.
                csiRDTratto.add(this, tratto.Name, tratto.Node1, tratto.Node2, vtx).Lunghezza = tratto.Length;
            }
            csiTerritorio terr = (csiTerritorio)getObject(113, 1);
            if (terr != null)
            {
            }
        }
        /// <summary>importa file swmm</summary>
        /// <param name="filename">path file</param>
        public void importINP(string filename)
        {
            // The whole file is read into lines, which SWMM.import parses, and fill then replaces
            // the component's data with the parsed model. A missing or unreadable file throws from
            // ReadAllLines before any data is touched.
            string[] list = File.ReadAllLines(filename);
            if (list != null)
            {
                SWMM swmm = new SWMM();
                swmm.import(list);
                fill(swmm);
            }
        }
        /// <summary>esporta il modello in inp</summary>
        /// <param name="filename">path file</param>
        /// <returns>esito operazione</returns>
        public bool exportINP(string filename)
        {
            // Each stage returns false on any exception: building the model, which also writes the
            // .DatiS report, and turning it into lines. A null model, returned when there is no
            // network object, also ends as false through the failed call on it. Writing the file
            // is outside both try blocks, so an I/O failure propagates. A null line array returns
            // true with no file written.
            SWMM inp = null;
            try
            {
                inp = makeModelSWMM();
            }
            catch { return false; }
            string[] list = null;
            try
            {
                list = inp.getAsInpFile();
            }
            catch (Exception) { return false; }
            if (list != null)
                File.WriteAllLines(filename, list);
            return true;
        }
        public SWMM makeModelSWMM()
        {
            // Stops before _data is created when there is no network object, so no report file is
            // written in that case.
            csiRDRete rete = (csiRDRete)getMainObject();
            if (rete == null) return null;
            _data = new TextDocument();
            // The report header repeats the network summary that retrieveResultsSWMM2 writes at
            // the top of its results report.
            _data.add(string.Format("EvnoVo idraulica: 2025"));
            _data.add(string.Format("Applicazione: Reti di deflusso"));
            _data.add(string.Format("Rete: {0}", rete.Nome));
            _data.add(string.Format("Simulazione rete"));
            _data.add(string.Format("FormulaResistenza: {0}", rete.FormulaResistenza));
            _data.add(string.Format("Numero di nodi: {0}", rete.Nodi));
            _data.add(string.Format("Numero di tratti: {0}", rete.Tratti));
            _data.add(string.Format("Inizio simulazione: {0}", rete.OraInizioSimulazione));
            _data.add(string.Format("Fine simulazione: {0}", rete.OraFineSimulazione));
            _data.add(string.Format("Passo simulazione: {0}", rete.Passo));
            SWMM swmm = new SWMM();
            swmm.title = "EXPORT FROM EVNOVO IDRAULICA: " + getActiveFileName(0) + " - " + Title;
            // The map extent is set only when getBounds returns exactly four points, taken from
            // the first and third of them.
            point3D[] bounds = csiGeoControlPoint.getBounds(this, false);
            if (bounds != null && bounds.Length == 4)
                swmm.setMap(bounds[0].x, bounds[0].y, bounds[2].x, bounds[2].y);
            // Options come first. The node builders run before the link builders, and catchments
            // come after both, so the report sections follow this same order. A reach with an
            // unknown section shape throws out of this call before the report is closed, and then
            // no report file is written.
            makeOptionsSWMM(swmm);
            makeModelRainGageSWMM(swmm);
            makeModelNodesSWMM(swmm);
            makeModelLinksSWMM(swmm);
            makeModelSubcatchmentSWMM(swmm);
            makeCurvesSWMM(swmm);
            makeTimeSeriesSWMM(swmm);
            makePatternsSWMM(swmm);
            // The report file goes next to the active file: its name is built with
            // ExtPath.AppendTo and ".DatiS", then its extension is changed to .txt.
            _data.close(Path.ChangeExtension(ExtPath.AppendTo(getActiveFileName(0), ".DatiS"), ".txt"));
            return swmm;
        }

        void makeModelRainGageSWMM(SWMM swmm)
        {
            // Every rain object first gets a gauge entry with empty fields. The same name is
            // passed again below with the INTENSITY series when the format and law type allow it.
            _data.addSeparator();
            _data.add("MODELLO PIOGGIA");
            csiObject[] list = getObjects(1003);  //csiRDPioggia
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDPioggia obj = item as csiRDPioggia;
                    swmm.addRainGageTimeSeries(obj.Nome, "", "", 0, "");   // add raingage for result
                    // The format "Legge di pioggia" builds the intensity from a law. Any other
                    // format reads the stored series instead.
                    if (obj.Formato.Equals("Legge di pioggia"))
                    {
                        // Both durations are turned into hours. durataTp and passoT become the
                        // first two Ietogramma arguments, and passoT is also written, as HH:MM, as
                        // the gauge interval.
                        double durataTp = ExtDateTime.getTotalHours(obj.tp);
                        double passoT = ExtDateTime.getTotalHours(obj.dp);
                        // For the first law type, a LeggePioggia is made from a and n, and the
                        // shape comes from formap: "chicago", "triangolare", or any other value,
                        // which gives the rectangular shape. Each point of the resulting F map is
                        // added to the series named Nome + "_Serie", with its key formatted by
                        // getHHMM.
                        if (obj.TipoLegPio.Equals(LegPio._ListofTipoLeggePioggia[0]))
                        {
                            LeggePioggia lp = new LeggePioggia(obj.a, obj.n);
                            Ietogramma ieto = null;
                            if (obj.formap.Equals("chicago")) ieto = new Ietogramma(durataTp, passoT, lp, Ietogramma.IetoType.chicago);
                            else if (obj.formap.Equals("triangolare")) ieto = new Ietogramma(durataTp, passoT, lp, Ietogramma.IetoType.triang);
                            else ieto = new Ietogramma(durataTp, passoT, lp, Ietogramma.IetoType.rett);
                            foreach (KeyValuePair<double, double> point in ieto.F)
                                swmm.addTimeSerieTIME(obj.Nome + "_Serie", ExtDateTime.getHHMM(point.Key), point.Value);   // add timeserie
                            swmm.addRainGageTimeSeries(obj.Nome, "INTENSITY", ExtDateTime.getHHMM(passoT), 1, obj.Nome + "_Serie");   // add timeserie
                        }
                        else if (obj.TipoLegPio.Equals(LegPio._ListofTipoLeggePioggia[1]))
                        {
                            // The second law type only points the gauge at Nome + "_Serie" and
                            // adds no series points here. Any other type keeps just the first
                            // gauge entry with empty fields.
                            swmm.addRainGageTimeSeries(obj.Nome, "INTENSITY", ExtDateTime.getHHMM(passoT), 1, obj.Nome + "_Serie");   // add timeserie
                        }
                        else { }
                    }
                    else
                    {
                        // Stored series are read with 1-based indices, and each time from getT is
                        // divided by 3600 before getHHMM, so 5400 is passed as 1.5. The gauge
                        // interval is fixed at "0:05" in this branch.
                        Ietogramma ing = new Ietogramma(obj.SerieTemporale);
                        for (int j = 1; j <= ing.getN(); j++)
                            swmm.addTimeSerieTIME(obj.Nome + "_Serie", ExtDateTime.getHHMM(ing.getT(j) / 3600), ing.getI(j));   // add timeserie
                        swmm.addRainGageTimeSeries(obj.Nome, "INTENSITY", "0:05", 1, obj.Nome + "_Serie");   // add timeserie
                    }
                }
            }
        }
        void makeOptionsSWMM(SWMM swmm)
        {
            // Without a network object, the options are left as they were.
            csiRDRete rete = (csiRDRete)getObject(5076, 1);
            if (rete == null) return;
            swmm.options.FLOW_UNITS = "LPS";
            // CMS is chosen only when UdmQ is exactly "mc/sec". Every other value, including an
            // empty one, exports as LPS.
            if (rete.UdmQ == "mc/sec") swmm.options.FLOW_UNITS = "CMS";
            swmm.options.INFILTRATION = SWMM.InfiltrationModelRD2SWMM(rete.ModelloInfiltrazione);
            swmm.options.FLOW_ROUTING = SWMM.RoutingModelRD2SWMM(rete.ModelloRouting);
            swmm.options.LINK_OFFSETS = SWMM.LinkOffsetRD2SWMM(rete.OffsetTratti);
            swmm.options.FORCE_MAIN_EQUATION = "H-W";
            swmm.options.IGNORE_RAINFALL = false;
            swmm.options.IGNORE_SNOWMELT = false;
            swmm.options.IGNORE_GROUNDWATER = false;
            swmm.options.IGNORE_ROUTING = false;
            swmm.options.IGNORE_QUALITY = false;
            swmm.options.ALLOW_PONDING = rete.Allagamenti;
            swmm.options.SKIP_STEADY_STATE = false;
            // Both dates come from the current clock, so the run is placed on today and bounded by
            // the network's start and end times. Reporting starts with the run.
            swmm.options.START_DATE = DateTime.Now;
            swmm.options.START_TIME = rete.OraInizioSimulazione;
            swmm.options.END_DATE = DateTime.Now;
            swmm.options.END_TIME = rete.OraFineSimulazione;
            swmm.options.REPORT_START_DATE = swmm.options.START_DATE;
            swmm.options.REPORT_START_TIME = swmm.options.START_TIME;
            swmm.options.SWEEP_START = "01/01";
            swmm.options.SWEEP_END = "12/31";
            swmm.options.DRY_DAYS = 0;
            // Passo is used in two forms: as written for the report, wet and dry steps, and
            // converted to whole seconds for ROUTING_STEP. If getTotalSeconds gives 300 for it,
            // ROUTING_STEP becomes "300".
            int step = ExtDateTime.getTotalSeconds(rete.Passo);
            swmm.options.REPORT_STEP = rete.Passo;
            swmm.options.WET_STEP = rete.Passo;
            swmm.options.DRY_STEP = rete.Passo;
            swmm.options.ROUTING_STEP = step.ToString();
            swmm.options.LENGTHENING_STEP = 0;
            swmm.options.VARIABLE_STEP = 0.75;
            swmm.options.INERTIAL_DAMPING = "NONE";
            swmm.options.NORMAL_FLOW_LIMITED = "BOTH";
            swmm.options.MIN_SURFAREA = 0;
            swmm.options.MIN_SLOPE = 0;
            swmm.options.TEMPDIR = "";
        }
        void makeCurvesSWMM(SWMM swmm)
        {
            csiObject[] curves = getObjects(267);  //csiCurveTab
            if (curves != null)
            {
                foreach (csiObject item2 in curves)
                {
                    csiCurveTab obj2 = item2 as csiCurveTab;
                    string type = obj2.Tipo;
                    // A type starting with "Pump type" keeps whatever follows those nine
                    // characters after "PUMP", so "Pump type3" becomes "PUMP3". Other types pass
                    // unchanged.
                    if (type.StartsWith("Pump type")) type = "PUMP" + type.Substring(9);
                    // Curves with no point list are left out. The points are copied in order as
                    // value1, value2 pairs.
                    if (obj2.Curva != null)
                    {
                        SWMM.Curve curve = new SWMM.Curve(obj2.Nome, type);
                        for (int j = 1; j <= obj2.Curva.Count; j++) curve.addPoint(obj2.Curva[j - 1].value1, obj2.Curva[j - 1].value2);
                        swmm.curves.Add(curve);
                    }
                }
            }
        }
        void makeTimeSeriesSWMM(SWMM swmm)
        {
            csiObject[] serie = getObjects(1015);  //csiRDTimeSeries
            if (serie != null)
            {
                foreach (csiObject item3 in serie)
                {
                    csiTimeSerie obj3 = item3 as csiTimeSerie;
                    // Each value becomes its own TimeSerie entry under the object's name, dated
                    // with ToShortDateString, whose format follows the current culture.
                    if (obj3.Serie != null)
                    {
                        for (int j = 1; j <= obj3.Serie.Count; j++)
                        {
                            TimeValue time = obj3.Serie[j - 1];
                            SWMM.TimeSerie timeserie = new SWMM.TimeSerie(obj3.Nome, time.data.ToShortDateString(), "", "0", time.value);
                            swmm.timeseries.Add(timeserie);
                        }
                    }
                }
            }
        }
        void makePatternsSWMM(SWMM swmm)
        {
            csiObject[] list = getObjects(1014);  //csiRDTimePattern
            if (list != null)
            {
                foreach (csiObject item4 in list)
                {
                    csiTimePattern obj4 = item4 as csiTimePattern;
                    string type = obj4.Tipo;
                    // Patterns without values are skipped, and the multipliers keep their stored
                    // order.
                    if (obj4.Pattern != null)
                    {
                        SWMM.Pattern pattern = new SWMM.Pattern(obj4.Nome, type);
                        for (int j = 1; j <= obj4.Pattern.Count; j++) pattern.Multiplier.Add(obj4.Pattern[j - 1].value);
                        swmm.patterns.Add(pattern);
                    }
                }
            }
        }

        void makeModelSubcatchmentSWMM(SWMM swmm)
        {
            _data.addSeparator();
            _data.add("BACINI");
            csiObject[] list = getObjects(1004);
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDBacino obj = item as csiRDBacino;
                    string recapito = "";
                    // The outlet is looked up once by its link name, then taken as a node or else
                    // as a catchment: making the outlet catchment rebuilds the shared outlet list,
                    // after which Recapito may read otherwise. A catchment whose outlet resolves
                    // to neither is warned about and left out entirely, including its subarea and
                    // polygon.
                    csiObject orecapito = csiObjectLink.getCsiObjectByName(this, obj.Recapito);
                    csiRDNodo nodod = orecapito as csiRDNodo;
                    if (nodod != null) recapito = nodod.Nome;
                    else
                    {
                        csiRDBacino baciod = orecapito as csiRDBacino;
                        if (baciod != null) recapito = baciod.Nome;
                    }
                    if (Equals(recapito, ""))
                    {
                        addWarning(string.Format("Il recapito {0} del bacino {1} non esiste!", obj.Recapito, obj.Nome));
                        continue;
                    }
                    // Area is divided by 10000 before it is written, so 25000 goes out as 2.5.
                    // Every catchment written here routes its subarea to "OUTLET".
                    swmm.addSubcatchment(obj.Nome, obj.Pioggia, recapito, obj.Area / 10000, obj.PercAreaImp, obj.Larghezza, obj.Pendenza, 0, obj.getLinkName());
                    swmm.addSubarea(obj.Nome, obj.KImp, obj.KPerm, obj.DImp, obj.DPerm, obj.ZDImp, "OUTLET");
                    // Horton infiltration parameters are added only when Infiltrazione is one of
                    // the names in SWMM._ListofInfiltrationRD. Otherwise the catchment gets no
                    // infiltration entry from here.
                    if (ExtStrings.existsString(obj.Infiltrazione, SWMM._ListofInfiltrationRD))
                        swmm.addInfiltrationHorton(obj.Nome, obj.InfilIni, obj.InfilEnd, obj.KDecay, obj.DryTime, obj.InfilMaxVol);
                    // Export reloads the outline into the object's coords field, replacing what it
                    // held. Each point then becomes a polygon vertex under the catchment's name.
                    obj.coords = obj.loadCoords(0);
                    if (obj.coords != null)
                    {
                        foreach (point3D p in obj.coords)
                        {
                            SWMM.linkPoint lpoly = new SWMM.linkPoint(obj.Nome, p.x, p.y);
                            swmm.polygons.Add(lpoly);
                        }
                    }
                }
            }
        }


        void makeModelLinksSWMM(SWMM swmm)
        {
            // Each link builder writes its own table to _data. The reach kind is told apart by
            // Tipo: "generico", "strozzatura", "stramazzo" and "scarico".
            makeModelConduitsSWMM(swmm);
            makeModelPumpsSWMM(swmm);
            makeModelOrificeSWMM(swmm);
            makeModelWeirsSWMM(swmm);
            makeModelOutletsSWMM(swmm);
        }
        void makeModelConduitsSWMM(SWMM swmm)
        {
            // Stops before opening its table when there is no network object, since the roughness
            // formula is read from that object.
            csiRDRete rete = (csiRDRete)getMainObject();
            if (rete == null) return;
            _data.startTable("TRATTI", new string[] { "Nome", "Sezione" });
            // Only reaches with Tipo "generico" become conduits. When none are found, an error is
            // added and the empty table is still closed.
            csiObject[] list = getObjects(1002, "Tipo", "generico");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDTratto obj = item as csiRDTratto;
                    double scabrezza = obj.Scabrezza;
                    // Roughness is converted with getKms when the network formula contains
                    // Gauckler, Kutter or Bazin, checked in that order. Any other formula passes
                    // Scabrezza unchanged.
                    if (rete.FormulaResistenza.Contains("Gauckler")) scabrezza = sezIdr.getKms(sezIdr.TipoFormulaPL.GS, obj.Scabrezza);
                    else if (rete.FormulaResistenza.Contains("Kutter")) scabrezza = sezIdr.getKms(sezIdr.TipoFormulaPL.CK, obj.Scabrezza);
                    else if (rete.FormulaResistenza.Contains("Bazin")) scabrezza = sezIdr.getKms(sezIdr.TipoFormulaPL.CB, obj.Scabrezza);
                    swmm.addConduit(obj.Nome, obj.Origine, obj.Recapito, obj.Lunghezza, scabrezza, obj.Qini, obj.Qend, 0, item.getLinkName());
                    _data.addRowTable(obj.Nome, obj.Forma);
                    // The conduit is already added when the shape is checked, and a shape outside
                    // the five names throws, which ends the whole export. Closed and open
                    // rectangles both take height then width, and the trapezoid uses PendSponde
                    // for both side slopes.
                    switch (obj.Forma)
                    {
                        case "Circolare":
                            swmm.addXSectionCircular(obj.Nome, obj.Altezza);
                            break;
                        case "Ovoidale":
                            swmm.addXSectionEgg(obj.Nome, obj.Altezza);
                            break;
                        case "Scatolare":
                            swmm.addXSectionRectangularClosed(obj.Nome, obj.Altezza, obj.Larghezza);
                            break;
                        case "Rettangolare":
                            swmm.addXSectionRectangularOpen(obj.Nome, obj.Altezza, obj.Larghezza);
                            break;
                        case "Trapezia":
                            swmm.addXSectionTrapezoidal(obj.Nome, obj.Altezza, obj.Larghezza, obj.PendSponde, obj.PendSponde);
                            break;
                        default: throw new Exception("Sezione <" + obj.Forma + "> non applicabile nel tratto: " + obj.Nome);
                    }
                    point3D[] points = obj.loadCoords(0);
                    // il primo punto non va considerato perchè è quello del nodo
                    // anche l'ultimo non va considerato perchè è quello del nodo finale 
                    if (points != null && points.Length > 2)
                    {
                        // Indices run 1-based up to Length. With four stored points, only the
                        // second and third are written as vertices.
                        for (int j = 1; j <= points.Length; j++)
                            if (j != 1 && j != points.Length)
                                swmm.addVertex(obj.Nome, points[j - 1].x, points[j - 1].y);
                    }
                }
            }
            else addError("Non sono presenti tratti nella rete!");
            _data.endTable();
        }
        void makeModelPumpsSWMM(SWMM swmm)
        {
            
        }
        void makeModelOrificeSWMM(SWMM swmm)
        {
            csiRDRete rete = (csiRDRete)getMainObject();
            if (rete == null) return;
            _data.startTable("TRATTI STROZZATURA", new string[] { "Nome" });
            // Reaches with Tipo "strozzatura" become orifices with the fixed values "SIDE" and
            // "CIRCULAR" and no cross-section from the reach. Unlike conduits, finding none adds
            // no error.
            csiObject[] list = getObjects(1002, "Tipo", "strozzatura");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDTratto obj = item as csiRDTratto;
                    swmm.addOrifice(obj.Nome, obj.Origine, obj.Recapito, "SIDE", "CIRCULAR", item.getLinkName());
                    _data.addRowTable(obj.Nome);
                    point3D[] points = obj.loadCoords(0);
                    // il primo punto non va considerato perchè è quello del nodo
                    // anche l'ultimo non va considerato perchè è quello del nodo finale 
                    if (points != null && points.Length > 2)
                    {
                        for (int j = 1; j <= points.Length; j++)
                            if (j != 1 && j != points.Length)
                                swmm.addVertex(obj.Nome, points[j - 1].x, points[j - 1].y);
                    }
                }
            }
            _data.endTable();
        }
        void makeModelWeirsSWMM(SWMM swmm)
        {
            csiRDRete rete = (csiRDRete)getMainObject();
            if (rete == null) return;
            _data.startTable("TRATTI STRAMAZZO", new string[] { "Nome" });
            // Reaches with Tipo "stramazzo" become weirs with the fixed value "TRANSVERSE". Only
            // their name, end nodes, link name and inner vertices are taken.
            csiObject[] list = getObjects(1002, "Tipo", "stramazzo");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDTratto obj = item as csiRDTratto;
                    swmm.addWeir(obj.Nome, obj.Origine, obj.Recapito, "TRANSVERSE", item.getLinkName());
                    _data.addRowTable(obj.Nome);
                    point3D[] points = obj.loadCoords(0);
                    // il primo punto non va considerato perchè è quello del nodo
                    // anche l'ultimo non va considerato perchè è quello del nodo finale 
                    if (points != null && points.Length > 2)
                    {
                        for (int j = 1; j <= points.Length; j++)
                            if (j != 1 && j != points.Length)
                                swmm.addVertex(obj.Nome, points[j - 1].x, points[j - 1].y);
                    }
                }
            }
            _data.endTable();
        }
        void makeModelOutletsSWMM(SWMM swmm)
        {
            csiRDRete rete = (csiRDRete)getMainObject();
            if (rete == null) return;
            _data.startTable("TRATTI SCARICO", new string[] { "Nome" });
            // Reaches with Tipo "scarico" become outlets that take C1, C2 and FlapGate from the
            // reach, with 0 passed before them.
            csiObject[] list = getObjects(1002, "Tipo", "scarico");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDTratto obj = item as csiRDTratto;
                    swmm.addFunctionalOutlet(obj.Nome, obj.Origine, obj.Recapito, 0, obj.C1, obj.C2, obj.FlapGate, item.getLinkName());
                    _data.addRowTable(obj.Nome);
                    point3D[] points = obj.loadCoords(0);
                    // il primo punto non va considerato perchè è quello del nodo
                    // anche l'ultimo non va considerato perchè è quello del nodo finale 
                    if (points != null && points.Length > 2)
                    {
                        for (int j = 1; j <= points.Length; j++)
                            if (j != 1 && j != points.Length)
                                swmm.addVertex(obj.Nome, points[j - 1].x, points[j - 1].y);
                    }
                }
            }
            _data.endTable();
        }

        void makeModelNodesSWMM(SWMM swmm)
        {
            // Node kinds are told apart by Tipo: "giunzione", "scarico", "deviatore" and
            // "accumulo". Each builder adds coordinates and a report row for every node it
            // handles.
            makeModelJunctionsSWMM(swmm);
            makeModelOutfallsSWMM(swmm);
            makeModelDividersSWMM(swmm);
            makeModelStoragesSWMM(swmm);
        }
        void makeModelJunctionsSWMM(SWMM swmm)
        {
            _data.startTable("NODI GIUNZIONE", new string[] { "Nome", "Elevazione" });
            csiObject[] list = getObjects(act_Export2Excel, "Tipo", "giunzione");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDNodo obj = item as csiRDNodo;
                    swmm.addJunction(obj.Nome, obj.Elevazione, obj.MaxAltezza, obj.LivIniziale, obj.SuppAltezza, obj.AreaAllagabile, item.getLinkName());
                    swmm.addCoord(obj.Nome, obj.X, obj.Y);
                    // An inflow is added only for a positive Qe; zero or a negative value gives
                    // none.
                    if (obj.Qe > 0) swmm.addInflow(obj.Nome, obj.Qe);
                    // Elevation is printed with at most two decimals, in the current culture.
                    _data.addRowTable(obj.Nome, obj.Elevazione.ToString("0.##"));
                }
            }
            _data.endTable();
        }
        void makeModelOutfallsSWMM(SWMM swmm)
        {
            _data.startTable("NODI SCARICO", new string[] { "Nome", "Elevazione" });
            csiObject[] list = getObjects(act_Export2Excel, "Tipo", "scarico");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDNodo obj = item as csiRDNodo;
                    // Every node of this kind is written as a free outfall.
                    SWMM.Outfall jun = swmm.addOutfallFree(obj.Nome, obj.Elevazione, false, item.getLinkName());
                    swmm.addCoord(obj.Nome, obj.X, obj.Y);
                    _data.addRowTable(obj.Nome, obj.Elevazione.ToString("0.##"));
                }
            }
            _data.endTable();
        }
        void makeModelStoragesSWMM(SWMM swmm)
        {
            _data.startTable("NODI ACCUMULO", new string[] { "Nome", "Elevazione" });
            csiObject[] list = getObjects(act_Export2Excel, "Tipo", "accumulo");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDNodo obj = item as csiRDNodo;
                    SWMM.Storage str = null;
                    // The vessel shape picks the storage form: "Rettangolare" uses length and
                    // width, "Circolare" uses the diameter. Any other shape adds no storage, yet
                    // the node still gets coordinates and a report row below.
                    if (obj.FormaVasca == "Rettangolare") str = swmm.addStoragePyramidal(obj.Nome, obj.Elevazione, obj.LivelloMax, 0, item.getLinkName(), obj.LungVasca, obj.LargVasca);
                    else if (obj.FormaVasca == "Circolare") str = swmm.addStorageCylindrical(obj.Nome, obj.Elevazione, obj.LivelloMax, 0, item.getLinkName(), obj.DiamVasca);
                    swmm.addCoord(obj.Nome, obj.X, obj.Y);
                    _data.addRowTable(obj.Nome, obj.Elevazione.ToString("0.##"));
                }
            }
            _data.endTable();
        }
        void makeModelDividersSWMM(SWMM swmm)
        {
            _data.startTable("NODI DIVISORE", new string[] { "Nome", "Elevazione" });
            csiObject[] list = getObjects(act_Export2Excel, "Tipo", "deviatore");
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDNodo obj = item as csiRDNodo;
                    // The node holds no diverted link nor rule, so it is written as a junction,
                    // which the links to it find.
                    swmm.addJunction(obj.Nome, obj.Elevazione, obj.MaxAltezza, obj.LivIniziale, obj.SuppAltezza, obj.AreaAllagabile, item.getLinkName());
                    swmm.addCoord(obj.Nome, obj.X, obj.Y);
                    _data.addRowTable(obj.Nome, obj.Elevazione.ToString("0.##"));
                }
            }
            _data.endTable();
        }

        /// <summary>recupera tutti i risultati di simulazione del programma SWMM da un file temporaneo</summary>
        /// <param name="swmm">simulatore SWMM</param>
        public void retrieveResultsSWMM(SWMM swmm)
        {
            // recupero step di simulazione valore in secondi
            checkSimulationObject();
            // The base time is DataInizio plus the hours and minutes of OraInizio; any seconds in
            // OraInizio are not added.
            csiSimulazione simobj = (csiSimulazione)getObject(177, 1);
            DateTime tempo1 = simobj.DataInizio;
            tempo1 = tempo1.AddHours(ExtDateTime.getHours(simobj.OraInizio));
            tempo1 = tempo1.AddMinutes(ExtDateTime.getMinutes(simobj.OraInizio));
            // esportazione in file - formattazione in modo da poter riutilizzare il metodo play_simulate poi del csiComponent
            DateTime tempoInizio = DateTime.Now;
            // Results go to the active file's name with extension .simul, rewritten on each call,
            // as semicolon-separated lines of time, name and key=value.
            string filename = Path.ChangeExtension(getActiveFileName(0), "simul");
            // apertura file in write
            TextWriter ftesto = File.CreateText(filename);
            if (Equals(ftesto, null)) return;
            //intestazione
            string sTempName, sTest;
            string sTempo = "";
            ftesto.WriteLine("#Simulazione: " + swmm.title);
            ftesto.WriteLine("#Numero nodes: " + swmm.NnodeResults.ToString());
            ftesto.WriteLine("#Numero links: " + swmm.NlinkResults.ToString());
            ftesto.WriteLine("#Numero di periodi di simulazione: " + swmm.Nperiods.ToString());
            for (int j = 1; j <= swmm.Nperiods; j++)
            {
                ftesto.WriteLine("#Periodo: " + j.ToString());
                // Period j is placed (j - 1) report steps after tempo1, so the first period falls
                // on tempo1. With a 300 s step, the third period is 600 s later.
                int n = swmm.reportStep * (j - 1);    // calcolo step temporale del periodo
                tempoInizio = tempo1.AddSeconds(n);
                sTempo = tempoInizio.ToString("dd/MM/yyyy-HH:mm:ss");

                //subcs
                int k = 1;
                while (k <= swmm.subcIDs.Length)
                {
                    // An ID mapped to an empty name is skipped. Only catchments whose name starts
                    // with "Area" are written, with rainfall, evap, infil and runoff.
                    sTest = swmm.subcIDs[k - 1];
                    swmm.subcNames.TryGetValue(sTest, out sTest);
                    if (sTest.Equals(""))
                    {
                        // Not in sel set so skip
                        k++;
                        continue;
                    }
                    double rainfall = swmm.subcResultData[j - 1, k - 1, 0];
                    double runon = swmm.subcResultData[j - 1, k - 1, 1];
                    double evap = swmm.subcResultData[j - 1, k - 1, 2];
                    double infil = swmm.subcResultData[j - 1, k - 1, 3];
                    double runoff = swmm.subcResultData[j - 1, k - 1, 4];
                    double gwater = swmm.subcResultData[j - 1, k - 1, 5];
                    double netflow = swmm.subcResultData[j - 1, k - 1, 6];
                    double snow = swmm.subcResultData[j - 1, k - 1, 7];
                    if (sTest.StartsWith("Area"))
                    {
                        // The invariant culture keeps a point as the decimal separator whatever
                        // the machine's settings, so the file reads the same everywhere.
                        ftesto.WriteLine(sTempo + ";" + sTest + ";rainfall=" + rainfall.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        ftesto.WriteLine(sTempo + ";" + sTest + ";evap=" + evap.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        ftesto.WriteLine(sTempo + ";" + sTest + ";infil=" + infil.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        ftesto.WriteLine(sTempo + ";" + sTest + ";runoff=" + runoff.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    k++;
                }
                //nodes
                int  r = 1;
                while (r <= swmm.nodesIDs.Length)
                {
                    sTest = swmm.nodesIDs[r - 1];
                    swmm.nodeNames.TryGetValue(sTest, out sTest);
                    if (sTest.Equals(""))
                    {
                        r++;
                        continue;
                    }
                    double depth = swmm.nodesResultData[j - 1, r - 1, 0];
                    // The head column is divided by 100 before use. Only nodes whose name starts
                    // with "Giunzione" are written, with that head as h.
                    double head = swmm.nodesResultData[j - 1, r - 1, 1] / 100;
                    double volume = swmm.nodesResultData[j - 1, r - 1, 2];
                    double lateralFlow = swmm.nodesResultData[j - 1, r - 1, 3];
                    double totalFlow = swmm.nodesResultData[j - 1, r - 1, 4];
                    double overFlow = swmm.nodesResultData[j - 1, r - 1, 5];
                    if (sTest.StartsWith("Giunzione"))
                    {
                        ftesto.WriteLine(sTempo + ";" + sTest + ";h=" + head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    r++;
                }
                //links
                int t = 1;
                // The link loop is bounded by swmm.links rather than by the length of linksIDs.
                while (t <= swmm.links)
                {
                    sTest = swmm.linksIDs[t - 1];
                    swmm.linkNames.TryGetValue(sTest, out sTest);
                    if (sTest.Equals(""))
                    {
                        // Not in sel set so skip
                        t++;
                        continue;
                    }
                    // Flow passes through getConvSimulMC_SEC and is written with up to five
                    // decimals, while depth and velocity are written with two.
                    double flow = swmm.getConvSimulMC_SEC(swmm.linksResultData[j - 1, t - 1, 0]);
                    double depth = swmm.getConvSimulM(swmm.linksResultData[j - 1, t - 1, 1]);
                    double velocity = swmm.getConvSimulM_SEC(swmm.linksResultData[j - 1, t - 1, 2]);
                    ftesto.WriteLine(sTempo + ";" + sTest + ";Q=" + flow.ToString("0.#####", System.Globalization.CultureInfo.InvariantCulture));
                    ftesto.WriteLine(sTempo + ";" + sTest + ";h=" + depth.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    ftesto.WriteLine(sTempo + ";" + sTest + ";V=" + velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    t++;
                }
            }            
            // chiusura file
            ftesto.Close();
            // caricamento dati di esportazione su oggetto dati
            clearData(178);       // cancello tutti gli oggetti di tipo csiSimulRec
            // Earlier records are cleared before the new file is loaded into the record object.
            // Playback then moves from tempo1 to one second later.
            csiObject src = getObject(178);
            src.loadExternalData(filename);
            // chiamata azione di spostamento in avanti
            play_simulate(tempo1, tempo1.AddSeconds(1), true);
        }

        public void retrieveResultsSWMM2(SWMM swmm, bool bReport)
        {
            // Unlike retrieveResultsSWMM, an end time that is not after the start stops here with
            // a message, before any file is written.
            if (!checkSimulationObject())
            {
                csiActionCommand.ShowMessage(this, this, "Durata della simulazione non valida");
                return;
            }
            // recupero step di simulazione valore in secondi
            csiSimulazione simobj = (csiSimulazione)getObject(177, 1);
            DateTime tempo1 = simobj.DataInizio;
            tempo1 = tempo1.AddHours(ExtDateTime.getHours(simobj.OraInizio));
            tempo1 = tempo1.AddMinutes(ExtDateTime.getMinutes(simobj.OraInizio));
            // esportazione in file - formattazione in modo da poter riutilizzare il metodo play_simulate poi del csiComponent
            csiRDRete rete = (csiRDRete)getMainObject();
            if (rete == null) return;
            DateTime tempoInizio = DateTime.Now;
            // Binary results go to the active file's name with extension .simul2, which
            // FileMode.Create creates or truncates.
            string filename = Path.ChangeExtension(getActiveFileName(0), "simul2");
            FileStream fs = File.Open(filename, FileMode.Create);
            if (fs == null) return;
            BinaryWriter bw = new BinaryWriter(fs);
            if (bw == null) return;
            HeaderSimulRec hr = new HeaderSimulRec();
            hr.init(3);
            SimulRec rec = new SimulRec();
            //intestazione
            string sTest;
            string sTempo = "";
            int version = 240364;
            // The header is written before the results are checked. Version and counts are cast to
            // short, so a count above 32767 does not keep its value.
            hr.write(bw, (short)version, (short)swmm.Nperiods, (short)swmm.NsubcatchResults, (short)swmm.NnodeResults, (short)swmm.NlinkResults);
            double qmax = 0;
            string qMaxTratto = "";
            string qmIng = "";
            // With no periods, nodes or links, the method reports an error and closes the writer.
            // The file is left holding only the header, and nothing is loaded.
            if (swmm.Nperiods == 0 || swmm.nodesIDs.Length == 0 || swmm.links == 0)
            {
                addError("Errore: recupero risultati dal simulatore impossibile!");
                bw.Close();
                return;
            }
            // The network summary goes both to the message list and to the start of the results
            // report.
            addMessage(string.Format("Simulazione rete"));
            addMessage(string.Format("Rete: {0}", rete.Nome));
            addMessage(string.Format("FormulaResistenza: {0}", rete.FormulaResistenza));
            addMessage(string.Format("Numero di nodi: {0}", rete.Nodi));
            addMessage(string.Format("Numero di tratti: {0}", rete.Tratti));
            addMessage(string.Format("Inizio simulazione: {0}", rete.OraInizioSimulazione));
            addMessage(string.Format("Fine simulazione: {0}", rete.OraFineSimulazione));
            addMessage(string.Format("Passo simulazione: {0}", rete.Passo));
            TextDocument doc = new TextDocument();
            doc.add(string.Format("EvnoVo idraulica: 2025"));
            doc.add(string.Format("Applicazione: Reti di deflusso"));
            doc.add(string.Format("Rete: {0}", rete.Nome));
            doc.add(string.Format("Simulazione rete"));
            doc.add(string.Format("FormulaResistenza: {0}", rete.FormulaResistenza));
            doc.add(string.Format("Numero di nodi: {0}", rete.Nodi));
            doc.add(string.Format("Numero di tratti: {0}", rete.Tratti));
            doc.add(string.Format("Inizio simulazione: {0}", rete.OraInizioSimulazione));
            doc.add(string.Format("Fine simulazione: {0}", rete.OraFineSimulazione));
            doc.add(string.Format("Passo simulazione: {0}", rete.Passo));
            // pulizia dei risultati precedenti
            clearData(1007);
            clearData(1005);
            clearData(1006);
            doc.addSeparator();
            for (int j = 1; j <= swmm.Nperiods; j++)
            {
                // Here period j sits j report steps after tempo1, so the first results fall one
                // step after the start; with a 300 s step, period 1 is at +300 s. Playback below
                // starts one Passo after tempo1.
                int n = swmm.reportStep * j;    // calcolo step temporale del periodo
                tempoInizio = tempo1.AddSeconds(n);
                sTempo = tempoInizio.ToString("dd/MM/yyyy-HH:mm:ss");
                doc.add(string.Format("Risultati al tempo: " + sTempo));
                doc.startTable("B A C I N I", new string[] { "Nome", "Pioggia", "Deflusso", "Infil", "Evap" });

                //subcatches
                int k = 1;
                while (k <= swmm.subcIDs.Length)
                {
                    sTest = swmm.subcIDs[k - 1];
                    swmm.subcNames.TryGetValue(sTest, out sTest);
                    if (sTest.Equals(""))
                    {
                        // Not in sel set so skip
                        k++;
                        continue;
                    }
                    double rainfall = swmm.subcResultData[j - 1, k - 1, 0];
                    double runon = swmm.subcResultData[j - 1, k - 1, 1];
                    double evap = swmm.subcResultData[j - 1, k - 1, 2];
                    double infil = swmm.subcResultData[j - 1, k - 1, 3];
                    double runoff = swmm.subcResultData[j - 1, k - 1, 4];
                    double gwater = swmm.subcResultData[j - 1, k - 1, 5];
                    double netflow = swmm.subcResultData[j - 1, k - 1, 6];
                    double snow = swmm.subcResultData[j - 1, k - 1, 7];
                    // Records carry the mapped name, while the result object and the report row
                    // use the raw ID from subcIDs.
                    rec.write(bw, sTempo, sTest, "ResPioggia", rainfall.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResEvaporazione", evap.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResInfiltrazione", infil.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResDeflusso", runoff.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    csiRDBacinoSimul.add(this, swmm.subcIDs[k - 1], sTempo, rainfall, runoff, infil, evap);
                    doc.addRowTable(swmm.subcIDs[k - 1], rainfall.ToString("0.##"), runoff.ToString("0.##"), infil.ToString("0.##"), evap.ToString("0.##"));
                    k++;
                }
                doc.endTable();
                doc.startTable("N O D I", new string[] { "Nome", "Altezza", "Prf.", "Carico", "Volume" });
                //nodes
                int r = 1;
                while (r <= swmm.nodesIDs.Length)
                {
                    sTest = swmm.nodesIDs[r - 1];
                    swmm.nodeNames.TryGetValue(sTest, out sTest);
                    if (sTest.Equals(""))
                    {
                        r++;
                        continue;
                    }
                    double depth = swmm.nodesResultData[j - 1, r - 1, 0];
                    double head = swmm.nodesResultData[j - 1, r - 1, 1] / 100;
                    double volume = swmm.nodesResultData[j - 1, r - 1, 2];
                    double lateralFlow = swmm.nodesResultData[j - 1, r - 1, 3];
                    double totalFlow = swmm.nodesResultData[j - 1, r - 1, 4];
                    double overFlow = swmm.nodesResultData[j - 1, r - 1, 5];
                    rec.write(bw, sTempo, sTest, "ResLivello", depth.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResCarico", head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResVolume", volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResAfflussoLat", lateralFlow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResAfflussoTot", totalFlow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResOverflow", overFlow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    // Every node result is stored as type "giunzione", whatever kind the node had.
                    csiRDNodoSimul.add(this, swmm.nodesIDs[r - 1], "giunzione", sTempo, depth, head, volume);
                    doc.addRowTable(swmm.nodesIDs[r - 1], depth.ToString("0.##"), head.ToString("0.##"), volume.ToString("0.##"));
                    r++;
                }
                doc.endTable();
                doc.startTable("T R A T T I", new string[] { "Nome", "Q", "h", "V", "Vol" });
                //links
                int t = 1;
                while (t <= swmm.links)
                {
                    sTest = swmm.linksIDs[t - 1];
                    swmm.linkNames.TryGetValue(sTest, out sTest);
                    if (sTest.Equals(""))
                    {
                        // Not in sel set so skip
                        t++;
                        continue;
                    }
                    // Flow goes through getConvSimulLPS here. The report rows are formatted in the
                    // current culture, while the binary records use the invariant one.
                    double q = swmm.getConvSimulLPS(swmm.linksResultData[j - 1, t - 1, 0]);
                    double h = swmm.getConvSimulM(swmm.linksResultData[j - 1, t - 1, 1]);
                    double v = swmm.getConvSimulM_SEC(swmm.linksResultData[j - 1, t - 1, 2]);
                    double vol = swmm.linksResultData[j - 1, t - 1, 3];
                    double area = swmm.linksResultData[j - 1, t - 1, 4];
                    rec.write(bw, sTempo, sTest, "ResQ", q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "Resh", h.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResV", v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(bw, sTempo, sTest, "ResVol", vol.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    csiRDTrattoSimul.add(this, swmm.linksIDs[t - 1], "generico", sTempo, q, h, v, vol);
                    doc.addRowTable(swmm.linksIDs[t - 1], q.ToString("0.##"), h.ToString("0.##"), v.ToString("0.##"), vol.ToString("0.##"));
                    // The peak uses a strict comparison and qmax starts at 0, so a run whose flows
                    // never exceed 0 reports no peak. On ties, the first link and period found are
                    // kept. Only the time of day of the peak is kept, for example "00:15:00".
                    if (q > qmax)
                    {
                        qmax = q;
                        qMaxTratto = sTest;
                        qmIng = tempoInizio.ToString("HH:mm:ss");
                    }
                    t++;
                }
                doc.endTable();
                doc.addSeparator();
            }
            // The writer is closed before the file is read back as binary records.
            bw.Close();
            if (!Equals(qMaxTratto, "")) 
                addMessage(string.Format("Qmax {0} l/s nel tratto {1} al tempo {2}", qmax.ToString("0.##"), qMaxTratto, qmIng));
            doc.close(Path.ChangeExtension(ExtPath.AppendTo(getActiveFileName(0), ".TabulatiS"), ".txt"));
            // caricamento dati di esportazione su oggetto dati
            clearData(178);       // cancello tutti gli oggetti di tipo csiSimulRec
            csiObject src = getObject(178);
            if (src != null)
            {
                ((src as csiSimulRec)).loadExternalDataBin(filename, 1);
                // chiamata azione di spostamento in avanti
                try
                {
                	// Playback starts one Passo after tempo1, and the simulation's current date is
                	// set to match. Any exception in these steps is swallowed, so the loaded
                	// results stay in place even if this part fails.
                	double step = ExtDateTime.getTotalSeconds(rete.Passo);
                	play_simulate(tempo1.AddSeconds(step), true);
                	csiSimulazione simulationObject = getSimulObject();
                	if (simulationObject != null) simulationObject.DataCorrente = tempo1.AddSeconds(step);
                }
                catch { }
            }
        }
        /// <summary>verifica o inserimento oggetto per la simulazione</summary>
        /// <returns>false = durate temporali negative o nulle</returns>
        public bool checkSimulationObject()
        {
            // Duration is end minus start, in seconds. When it is zero or negative, the simulation
            // object is left untouched and false is returned.
            csiRDRete rete = (csiRDRete)getObject(5076, 1);
            int tempo1 = ExtDateTime.getTotalSeconds(rete.OraInizioSimulazione);
            int tempo2 = ExtDateTime.getTotalSeconds(rete.OraFineSimulazione);
            int diff = tempo2 - tempo1;
            if (diff <= 0) return false;
            // The duration is split into hours, minutes and seconds: 9015 s gives 2, 30 and 15, so
            // "02:30:15". Hours above 99 print in full, because "00" sets only the minimum width.
            int ore = diff / 3600;
            int amp = diff % 3600;
            int minuti = amp / 60;
            int secondi = diff % 60;
            string sTempoTotale = ore.ToString("00") + ":" + minuti.ToString("00") + ":" + secondi.ToString("00");
            string sPasso = rete.Passo;
            csiSimulazione simul = (csiSimulazione)getObject(177, 1);
            // A missing simulation object is created from "0:00" with this length and step. An
            // existing one is reset to today's midnight at both ends, with start "0:00", so its
            // times measure the span from the start of today.
            if (simul == null) csiSimulazione.add(this, "0:00", sTempoTotale, sPasso);
            else
            {
                simul.DataInizio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                simul.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                simul.OraInizio = "0:00";
                simul.OraFine = sTempoTotale;
                simul.Passo = sPasso;
            }
            return true;
        }

        public bool IsSimulation()
        {
            // False when there is no network object; otherwise the network object decides.
            csiRDRete rete = (csiRDRete)getObject(5076, 1);
            if (rete != null) return rete.IsSimulation();
            return false;
        }

        public string getProfilo(string nodoIni, string nodoEnd)
        {
            string sp = "";
            string curr = nodoIni;
            csiRDTratto dt = (csiRDTratto)getObject(1002, "Origine", curr);
            if (dt != null)
            {
                // Each reach adds its getLink text. Asked from A to C on A→B→C, the result is the
                // A→B link, ";", then the B→C link.
                sp += dt.getLink();
                // Walks reach by reach from nodoIni, taking for each node the reach found by
                // Origine, until one delivers to nodoEnd. Links are joined with ";". If no reach
                // leaves nodoIni, or the walk reaches a node no reach leaves before nodoEnd, the
                // result is empty.
                while (!Equals(dt.Recapito, nodoEnd))
                {
                    curr = dt.Recapito;
                    dt = (csiRDTratto)getObject(1002, "Origine", curr);
                    if (dt == null) return "";
                    sp += ";" + dt.getLink();
                }
            }
            return sp;
        }


        public override void initDemoParameters()
        {
            // Defaults are added only to an empty table, so values already present survive
            // repeated calls.
            if (demoParameters.Count == 0)
            {
                demoParameters.Add("NumTratti", new csiDemoParameter("Numero massimo di tratti", 3));
                demoParameters.Add("LmaxTratti", new csiDemoParameter("Lunghezza massima dei tratti", 50.0));
                demoParameters.Add("NumNodi", new csiDemoParameter("Numero massimo di nodi", 10));
            }
        }
        public override int getMaxElementiDemo(int ot_type)
        {
            csiDemoParameter p = null;
            // Reaches use the NumTratti limit and the node type uses the NumNodi limit. Any other
            // type, or a missing entry, gives 10000.
            if (ot_type == 1002)
            {
                if (demoParameters.TryGetValue("NumTratti", out p)) return p.valueI;
            }
            else if (ot_type == act_Export2Excel)
            {
                if (demoParameters.TryGetValue("NumNodi", out p)) return p.valueI;
            }
            return 10000;
        }
        public override bool checkModelDemo()
        {
            // The model fails the demo check only when a count is above its limit; a count equal
            // to the limit still passes.
            if (getMaxElementiDemo(1002) < getDataCount(1002)) return false;
            if (getMaxElementiDemo(act_Export2Excel) < getDataCount(act_Export2Excel)) return false;
            return true;
        }

        /// <summary>export fognatura</summary>
        public void ExportToFgn()
        {
            // Nothing happens when the "Fognatura" domain is not found. The new file sits next to
            // the active file with extension .fgn, and an existing file stops the export unless
            // the user answers yes.
            csiDomainInfo domain = csiTaskManager.findDomain("Fognatura");
            if (domain != null)
            {
                string filename = Path.ChangeExtension(getActiveFileName(0), "fgn");
                if (File.Exists(filename))
                    if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
                csiComponent cmp = csiTaskManager.CreateNewComponent(domain, filename, false);
                if (cmp != null)
                {
                    makeFgnRete(cmp);
                }
            }
        }
        void makeFgnRete(csiComponent cmp)
        {
            csiRDRete rete = (csiRDRete)getMainObject();
            // Every reach, whatever its Tipo, becomes a collector in the new component, taking its
            // Nome and stored points.
            csiObject[] list = getObjects(1002);
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDTratto obj = item as csiRDTratto;
                    csiCollettoreScarico.add(cmp, item.getVarS("Nome"), item.loadCoords(0));
                }
            }
        }

        /// <summary>esportazione da modello di acque meteoriche in modello di reti di canali</summary>
        public void ExportToCan()
        {
            // Nothing happens when the "Rete di canali" domain is not found. The new file takes
            // the extension .can next to the active file, and an existing file stops the export
            // unless the user answers yes.
            csiDomainInfo domain = csiTaskManager.findDomain("Rete di canali");
            if (domain != null)
            {
                string filename = Path.ChangeExtension(getActiveFileName(0), "can");
                if (File.Exists(filename))
                    if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
                csiComponent cmp = csiTaskManager.CreateNewComponent(domain, filename, false);
                if (cmp != null)
                {
                    makeCanRete(cmp);
                }
            }
        }
        void makeCanRete(csiComponent cmp)
        {
            csiRDRete rete = (csiRDRete)getMainObject();
            // Every reach, whatever its Tipo, becomes a channel in the new component, taking its
            // Nome and stored points.
            csiObject[] list = getObjects(1002);
            if (list != null)
            {
                foreach (csiObject item in list)
                {
                    csiRDTratto obj = item as csiRDTratto;
                    csiCanale.add(cmp, item.getVarS("Nome"), item.loadCoords(0));
                }
            }
        }

    }
}
