/*
 * Manages a drainage-channel network component. It registers its object kinds, builds objects from
 * numeric type codes, keeps the single network, rain-law and calculation records present on load,
 * and checks, imports and exports the channel data. The calculate method reads the channels (type
 * 127), the rain law (3122) and the options (3133), resets each channel's results, builds a DefNet
 * model of nodes, sections and reaches, runs it and writes flows and hydraulic checks back to the
 * channels. The SWMM and HEC-RAS exporters share private fields: makeModelSWMM and makeModelHECRAS
 * fill those fields first, then call helper builders that read them, so the helpers depend on that
 * order. Standard-file import loads fixed-name files from one folder; it first fills the single
 * records, then clears and reloads points, channels and profiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using csiSQL;
using System.Data.OleDb;
using System.Linq;

namespace selbeZa
{
    public partial class csiDefNet : csiComponent
    {
        //ActionIDs
        private const int ACT_CHECKRETE = 2001;
        //Variabili private
        private csiTerritorio territorio = null;
        /// <summary>
        /// Set by importStandardFiles from getRete(); the fields below it hold state shared between
        /// an export entry method and its helper builders.
        /// </summary>
        private csiReteCanali rete = null;
        /// <summary>
        /// Model under construction: makeModelSWMM creates a new one on every call, and the
        /// make...SWMM helpers add their sections to it.
        /// </summary>
        private SWMM swmm = null;
        /// <summary>
        /// Rain-station objects (type 5012, read as csiStazionePioggia), set by makeModelRainSWMM,
        /// where each one becomes an SWMM rain gage.
        /// </summary>
        private csiObject[] stazioni = null;
        /// <summary>
        /// Area objects (type 530, read as csiAreaColante), set by both make-model methods before
        /// the subcatchment builder loops over them.
        /// </summary>
        private csiObject[] areeColanti = null;
        /// <summary>
        /// Channel objects (type 127, read as csiCanale), set by both make-model methods; the link,
        /// subcatchment and geometry builders iterate over this array.
        /// </summary>
        private csiObject[] canali = null;
        private csiLeggePioggia lp = null;
        private csiCalcoloReteCanali calcOptions = null;
        /// <summary>
        /// Gage name chosen from the rain law. makeModelRainSWMM sets it and
        /// makeModelSubcatchmentSWMM assigns it to every subcatchment, so rain must be built first.
        /// When neither law kind matches, it keeps its earlier value, which is empty at first.
        /// </summary>
        private string curRainGage = "";

        /// <summary>
        /// HEC-RAS model plus its plan and steady-flow records, set by makeModelHECRAS and read by
        /// makePlanHECRAS, makeFlowHECRAS and makeGeometryHECRAS.
        /// </summary>
        private HECRAS hecras = null;
        private csiHecRasPlan hecrasPlan = null;
        private csiHecRasSteadyFlow hecrasSteadyFlow = null;


        /// <summary>
        /// Only hands the path to the base constructor; no fields are set here.
        /// </summary>
        public csiDefNet(string path)
            : base(path)
        {                        
        }

        public override void registerObjects()
        {
            // Base kinds are registered first, and this component's kinds are added after them.
            base.registerObjects();
            registerObject(new csiReteCanali(this));
            registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe","Sollevamento");
            registerObject(new csiScaricatore(this), "Manufatti.scaricatori","Scolmatore");
            registerObject(new csiCalcoloReteCanali(this));
            registerObject(new csiLeggePioggia(this));
            registerObject(new csiCalcoloReteCanali(this));
            registerObject(new csiProgettoReteCanali(this));
            registerObject(new csiHecRasPlan(this));
            registerObject(new csiHecRasSteadyFlow(this));
            registerObject(new csiHecRasJunction(this));
            registerObject(new csiHecRasStation(this));
            registerObject(new csiMassimiAnnualiPioggia(this));
            registerObject(new csiStatisticaPioggia(this));
            registerObject(new csiProbabilitaPioggia(this));
            registerObject(new csiDatoEventoPioggia(this));
            registerObject(new csiCanale(this));
            registerObject(new csiStazionePioggia(this));
            registerObject(new csiAreaColante(this));
            registerObject(new csiPuntoTopografico(this));
            registerObject(new csiProfilo(this));
            registerObject(new csiTerritorio(this));

            // Leftover wizard data is dropped, so the check at the end builds a new
            // csiWizardDataDefNet unless a sub-component sets one in between.
            if (!object.Equals(wizardData, null)) wizardData = null; //Clear always cdx defined data

            // Only an instance whose runtime type is exactly csiDefNet wires up the sub-components
            // and builds the data set here; for a derived class this block is skipped.
            if (this.GetType().Name.Equals("csiDefNet"))
            {
                foreach (ISubComponent subComp in subComponents)
                {
                    if (!object.Equals(subComp, null))
                    {
                        // Each sub-component receives this component before it registers its own
                        // kinds; null entries are skipped.
                        subComp.setComponent(this);
                        subComp.registerObjects();
                    }
                }
                // The data set is created only after every kind, including the sub-components'
                // kinds, has been registered.
                createDataSet();
            }

            if (object.Equals(wizardData, null)) wizardData = new csiWizardDataDefNet(this);
            // The warnings list is replaced with a new empty one, so warnings from before this
            // call are discarded.
            warnings = new List<csiObjectMsgLink>();
        }

        /// <summary>
        /// Builds the object for a numeric type code with the given index and hands any unlisted
        /// code to the base class. Of the codes listed here, only pump lifting (173) and overflow
        /// (174) receive bInit. Every non-null result, including objects from the base class, has
        /// its data row created before it is returned.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;
            switch (ot_type)
            {
                case 5017:
                    obj = new csiReteCanali(this, index);
                    break;
                case 173:
                    obj = new csiSollevamento(this, index, bInit);
                    break;
                case 174:
                    obj = new csiScaricatore(this, index, bInit);
                    break;
                case 3122:
                    obj = new csiLeggePioggia(this, index);
                    break;
                case 3133:
                    obj = new csiCalcoloReteCanali(this, index);
                    break;
                case 3198:
                    obj = new csiProgettoReteCanali(this, index);
                    break;
                case 1201:
                    obj = new csiHecRasJunction(this, index);
                    break;
                case 1206:
                    obj = new csiHecRasStation(this, index);
                    break;
                case 5011:
                    obj = new csiMassimiAnnualiPioggia(this, index);
                    break;
                case 5018:
                    obj = new csiStatisticaPioggia(this, index);
                    break;
                case 5034:
                    obj = new csiProbabilitaPioggia(this, index);
                    break;
                case 5041:
                    obj = new csiDatoEventoPioggia(this, index);
                    break;
                default:
                    obj = base.getObject(ot_type, index,bInit);
                    break;
            }
            if (!object.Equals(obj, null)) obj.createDataRow();
            return obj;
        }

        /// <summary>
        /// Version, info text, application code and driver name are fixed constants returned to the
        /// framework.
        /// </summary>
        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "ReteDeflusso";
        }

        public override int getCodeApp()
        {
            return 28;
        }

        public override string getDriverName()
        {
            return "DefNet";
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cmd = new csiActionCommand(this, sender);
            switch (action)
            {
                // The check action is fully handled here and returns at once; every other action
                // goes to the base implementation.
                case ACT_CHECKRETE:
                    check();
                    return;
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onLoad(bool bNew)
        {
            // After the base load, codes 5017, 3122, 3133, 3198, 1208 and 1209 are each passed to
            // checkSingleObj, then record 1 of the network type is made current.
            base.onLoad(bNew);
            checkSingleObj(5017);
            checkSingleObj(3122);
            checkSingleObj(3133);
            checkSingleObj(3198);
            checkSingleObj(1208);
            checkSingleObj(1209);
            setCurrentObject(5017, 1);
            // Cleared last, so the changes made by the calls above do not leave the document
            // flagged as modified.
            setModified(false);
        }

        public override csiObject getMainObject()
        {
            // Record 1 of type 5017 is the main object; getRete returns the same record cast to
            // csiReteCanali.
            return getObject(5017, 1);
        }

        public csiReteCanali getRete()
        {
            return (csiReteCanali)getObject(5017, 1);
        }

        public csiCalcoloReteCanali getCalcoloRete()
        {
            return (csiCalcoloReteCanali)getObject(3133, 1);
        }

        public string getNomeRete()
        {
            return ((csiReteCanali)getMainObject()).Nome;
        }

        public override void importFrom(string filename, int mode)
        {

        }

        /// <summary>Ritorna un vettore che descrive la rete di bonifica
        /// v[0]=lungheza totale di percorso
        /// v[1]=area totale di drenaggio
        /// v[2]=coefficiente di drenaggio medio della rete
        /// v[3]=numero dei canali della rete
        /// v[4]=numero dei sollevamenti della rete
        /// v[5]=numero degli scaricatori della rete
        /// v[6]=minima pendenza
        /// v[7]=massima pendenza
        /// v[8]=numero di punti topografici
        /// v[9]=numero di aree colanti
        /// v[10]=portata massima
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            // Entries not set below stay 0.
            double[] v = new double[12];
            // Channels are read as csiCanale, and length, area, weighted coefficient, slope range
            // and peak flow are gathered in one pass.
            csiObject[] objs = getObjects(127);
            if (objs != null)
            {
                // The minimum slope starts at double.MaxValue only when at least one channel
                // exists, so with no channels v[6] stays 0. v[7] and v[10] start at 0, so slopes
                // or flows that are all negative never raise them.
                if (objs.Length > 0) v[6] = double.MaxValue;
                foreach (csiCanale an in objs)
                {
                    v[0] += an.Lunghezza;

                    v[1] += an.Ac;
                    // Sum of Ac*Phi, turned into an area-weighted mean below: areas 2 and 3 with
                    // Phi 0.5 and 0.8 give (1 + 2.4) / 5 = 0.68.
                    v[2] += an.Ac * an.Phi;

                    if (an.pendenza < v[6]) v[6] = an.pendenza;
                    if (an.pendenza > v[7]) v[7] = an.pendenza;

                    if (an.Qo > v[10]) v[10] = an.Qo;
                }
                // The weighted sum is divided only when the total area is positive, which avoids
                // dividing by zero.
                if (v[1] > 0) v[2] /= v[1];
                v[3] = objs.Length;
            }
            // The counts of pump lifting (173), overflows (174) and types 523 and 530 come from
            // data counts, not from the channel loop.
            v[4] = this.getDataCount(173);
            v[5] = this.getDataCount(174);
            v[8] = getDataCount(523);
            v[9] = getDataCount(530);
            return v;
        }

        /// <summary>
        /// Rebuilds the message list. Each channel whose input check fails adds a message linked to
        /// its type and ID, and a closing comment reports whether any model-check messages were
        /// recorded.
        /// </summary>
        public List<csiObjectMsgLink> check()
        {
            clearMessages();
            // An empty network adds a message without returning; the loop below then runs zero
            // times.
            if (this.getDataCount(127) == 0) this.addCheckMessage("Non sono presenti canali");
            // Indices run from 1 to the count, matching the 1-based getObject indexing used
            // throughout this class.
            for (int i = 1; i <= getDataCount(127); i++)
            {
                csiObject obj = getObject(127, i);
                csiCheck c = obj.getCheck(csiObject.checkMode.input);
                // A null check result counts as passing and adds nothing.
                if (!object.Equals(c, null))
                {
                    if (!c.bResult)
                        addCheckMessage(obj.objectName() + "." + obj.getName() + ": " + c.status, obj.csiType(), obj.ID);
                }
            }
            // The closing comment depends only on the number of checkmodel-type messages.
            if(this.getCountMessages(csiObjectMsgLink.Tipo.checkmodel)==0) this.addCommentMessage("CONTROLLO EFFETTUATO");
            else this.addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
            return messages;

        }

        /// <summary>
        /// recapito: Pozzetto.P1
        /// </summary>
        public bool checkRecapito(string recapito)
        {
            if (recapito.Equals("(non assegnato)")) return false;
            string[] parsing = recapito.Split('.');
            if (parsing.Length != 2) return false;
            int ot_type = 0;
            if (parsing[0].Equals("Pozzetto")) ot_type = 116;
            if (ot_type != 0) return (this.getDataCount(ot_type, "Nome", parsing[1]) > 0);
            return false;
        }

        public DefNet makeNet()
        {
            return null;
        }

        public override void importStandardFiles(string path)
        {
            // Phase 1 reuses the existing single records; any of them may be null, which only
            // skips its file.
            territorio = (csiTerritorio)getTerritorio();
            rete = getRete();
            csiCalcoloReteCanali calcolo = getCalcoloRete();
            csiLeggePioggia leggiPioggia= (csiLeggePioggia)getObject(3122, 1);

            //Fase 1
            clearMessages();

            // Paths are built with a backslash separator. Each file is optional, and a missing
            // file leaves its record unchanged with no warning.
            string filename = path + "\\territorio.txt";
            if (File.Exists(filename))
                if (territorio != null && !territorio.loadExternalData(filename)) addWarning("Impossibile caricare i dati del territorio");

            filename = path + "\\rete.txt";
            if (File.Exists(filename))
                if (rete != null && !rete.loadExternalData(filename)) addWarning("Impossibile caricare i dati della rete");

            filename = path + "\\calcolo.txt";
            if (File.Exists(filename))
                if (calcolo != null && !calcolo.loadExternalData(filename)) addWarning("Impossibile caricare i dati del calcolo");

            filename = path + "\\legge_pioggia.txt";
            if (File.Exists(filename))
                if (leggiPioggia != null && !leggiPioggia.loadExternalData(filename)) addWarning("Impossibile caricare i dati della legge di pioggia");

            // Section types come from XML and are loaded in phase 1, before the channel file read
            // in phase 2.
            filename = path + "\\tipologie_sezioni.xml";
            if (File.Exists(filename))
                if (!getObject(208).loadExternalData(filename)) addWarning("Impossibile caricare i dati delle tipologie");

            //Fase 2
            clearData(523);
            // Points (523), channels and profiles (5026) are emptied even when their files are
            // missing, so a folder without canali.txt leaves the network with no channels.
            clearData(127);
            clearData(5026);

            filename = path + "\\punti.txt";
            if (File.Exists(filename))
                if (!getObject(523).loadExternalData(filename)) addWarning("Impossibile caricare i dati dei punti topografici");

            filename = path + "\\canali.txt";
            if (File.Exists(filename))
                if (!getObject(127).loadExternalData(filename)) addWarning("Impossibile caricare i dati dei canali");

            filename = path + "\\profili.txt";
            if(File.Exists(filename))
            {
                // The profile is object 0 of type 5026, and its Tipo is set to 3 before loading so
                // the load runs with that setting.
                csiProfilo pro = (csiProfilo)getObject(5026, 0);
                if (pro != null)
                {
                    pro.Tipo = 3;
                    if (!pro.loadExternalData(filename)) 
                        addWarning("Impossibile caricare i dati dei profili");
                }
            }

        }

        public override void export2Kml(string filename)
        {
            XmlTextWriter wr = new XmlTextWriter(filename, Encoding.UTF8);
            if (wr == null) return;
            wr.Close();
        }

        public override void export2Excel(string filename)
        {
            // Saves first, so the external converter reads the current file from disk. The
            // converter receives a fixed first argument, then the active file name and the target
            // name, each in quotes.
            Save();
            csiActionCommand.ShellCommand(this, this, base.getBinPath() + "Def2Xls.exe", "_240364 \"" + getActiveFileName(0) + "\" \"" + filename + "\"",false);
        }

        /// <summary>
        /// Costruisce un modello di input in formato SWMM
        /// </summary>
        private SWMM makeModelSWMM()
        {
            // The fields are refreshed on every call because the helper builders read them instead
            // of taking parameters.
            territorio = (csiTerritorio)getTerritorio();
            calcOptions = (csiCalcoloReteCanali)getObject(3133, 1);
            areeColanti = getObjects(530);
            canali = getObjects(127);

            swmm = new SWMM();
            swmm.title = "EXPORT FROM EVNOVO RETI DI BONIFICA: "+getActiveFileName(0);
            // Order matters. Rain goes first because it sets curRainGage for the subcatchments.
            // Links come before subcatchments because makeModelLinksSWMM writes each channel's
            // start-junction name into can.Origine, which then becomes the subcatchment outlet.
            makeModelRainSWMM();
            makeModelLinksSWMM();
            makeModelSubcatchmentSWMM();
            return swmm;
        }

        private void fill(SWMM swmm)
        {
            csiReteCanali rete = null;
            // Stations, areas, channels and type 3244 are emptied before they are refilled from
            // the parsed model.
            clearData(5012);
            clearData(530);
            clearData(127);
            clearData(3244);
            foreach (SWMM.RainGage rg in swmm.raingages)
            {
                // One station is added for each rain gage, named after the gage.
                csiStazionePioggia stp = csiStazionePioggia.add(this,rg.name);
            }
            foreach (SWMM.Subcatchment c in swmm.subcatchments)
            {
                // Subcatchment vertices are scaled by a factor of 100 when they become area
                // outlines.
                csiAreaColante area = csiAreaColante.add(this,c.Name,point3D.toScale(c.vertices.ToArray(),100d));
            }
            foreach (SWMM.Conduit l in swmm.conduits)
            {
                point3D[] vertici = swmm.getLinkPolyline(l);
                if (vertici != null)
                {
                }
            }

        }

        public bool ImportFromSwmmInp(string filename)
        {
            // ReadAllLines runs outside the try, so a missing or unreadable file throws to the
            // caller instead of returning false.
            string[] lines = File.ReadAllLines(filename);
            if (lines != null)
            {
                SWMM swmm = new SWMM();
                try
                {
                    swmm.import(lines);
                    fill(swmm);
                }
                catch (Exception e)
                {
                    // A parse or fill failure returns false, but data that fill has already
                    // cleared stays cleared.
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Salva i dati in un file di input SWMM
        /// </summary>
        public bool SaveAsSWMMInp(string filename)
        {
            // The model is built outside the try, so failures while building propagate. Only the
            // text generation is guarded, and a null result still returns true without writing
            // anything.
            SWMM swmm = makeModelSWMM();
            string[] lines=null;
            try
            {
                lines = swmm.getAsInpFile();
            }
            catch (Exception e)
            {
                return false;
            }
            if (lines != null) File.WriteAllLines(filename, lines);
            return true;
        }

        private void makeModelRainSWMM()
        {
            //Legge di pioggia nelle stazioni
            stazioni = getObjects(5012);
            // Only record 1 of the rain law is used; with no law, only the stations become gages.
            lp = (csiLeggePioggia)getObject(3122, 1);
            if(lp!=null)
            {
                // The monomial laws produce the TS1 series: a rectangular hyetograph of duration 6
                // in steps of 1.
                double deltaT = 6d; //Intensità massima di tipo ritangolare
                double deltaT1 = 1d; //Incremento

                // The law kind is picked by comparing Descrizione with the first two entries of
                // LegPio._ListofTipoLeggePioggia. Any other kind adds no TS1 series and leaves
                // curRainGage unchanged.
                if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[0]))
                {
                    // Ietogramma builds the hyetograph from a and n, and each key/value pair of
                    // its F becomes one TS1 point, with the key written as text.
                    LeggePioggia swmmLP = new LeggePioggia(lp.a, lp.n);
                    Ietogramma hc = new Ietogramma(deltaT, deltaT1, swmmLP, Ietogramma.IetoType.rett);
                    foreach (KeyValuePair<double,double> v in hc.F)
                        swmm.addTimeSerieTIME("TS1", v.Key.ToString(), v.Value);

                    curRainGage = "LP_Monomia";
                    // With deltaT1 = 1, both "0.##" here and plain ToString in the second branch
                    // give the interval text "1".
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", deltaT1.ToString("0.##"), 1d, "TS1");
                }
                else if (lp.Descrizione.Equals(LegPio._ListofTipoLeggePioggia[1]))
                {
                    // Six hours are past to (an hour at most), so the branch for t>to, a' and n',
                    // gives the series.
                    Ietogramma hc = new Ietogramma(deltaT, deltaT1, new LeggePioggia(lp.a1, lp.n1), Ietogramma.IetoType.rett);
                    foreach (KeyValuePair<double,double> v in hc.F)
                        swmm.addTimeSerieTIME("TS1", v.Key.ToString(), v.Value);

                    curRainGage = "LP_2Tratti";
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", deltaT1.ToString(), 1d, "TS1");
                }
            }

            //Stazioni SWMM
            if (stazioni != null)
            {
                foreach (csiStazionePioggia stp in stazioni)
                {
                    // Every station becomes an intensity gage with a 0:15 interval and an empty
                    // series name.
                    swmm.addRainGageTimeSeries(stp.Nome,"INTENSITY","0:15",1d,"");
                }
            }
        }

        /// <summary>
        /// Builds a subcatchment, subarea and Horton infiltration for each area that drains to an
        /// existing channel. It then does the same for each channel with positive Ac that no area
        /// drains to, naming these "&lt;Nome&gt;_Ac". Areas whose Recapito is empty, "(non
        /// assegnato)" or not a channel link name are left out.
        /// </summary>
        private void makeModelSubcatchmentSWMM()
        {
            string k_nome = "";

            string codice = "";
            // Read once, so every subcatchment uses the gage built in the rain step.
            string nomeRain = curRainGage;
            string nomeOutlet = "";
            double Len = 0;
            double N = 0;
            double width = 0;
            // Defaults shared by every subcatchment; only the name, outlet, area, pervious share
            // and width change per item.
            double xImperv = 0.01;
            double dStore = 0;
            double sImperv = 0.01;
            double sPerv = 0.1;
            double fPerv = 0.05;
            double ctoPerv = 0.05;
            double sInfil = 25;
            string outNameType = "OUTLET";

            // Horton values shared by all subcatchments: the rate falls from 3 to 0.5 with decay
            // 4, drain time is 7, and a maximum volume of 0 is passed, in the units noted beside
            // them.
            double maxRate = 3; //mm/h
            double minRate = 0.5;
            double decay = 4;  //1/h
            double drainTime = 7; //giorni
            double maxInfilVol = 0; // mm

            List<string> nomiSost = new List<string>();

            if (areeColanti != null)
            {
                foreach (csiObject eo in areeColanti)
                {
                    csiAreaColante area = (csiAreaColante)eo;
                    if (!area.Recapito.Equals("") && !area.Recapito.Equals("(non assegnato)"))
                    {
                        // Recapito is resolved as a link name among the channels (type 127).
                        csiCanale can = (csiCanale)getElementByLinkName(127, area.Recapito);
                        if (can != null)
                        {
                            k_nome = area.Nome;
                            // The outlet is the channel's Origine, which makeModelLinksSWMM has
                            // just set to the junction at the channel's first vertex.
                            nomeOutlet = can.Origine;
                            // The area goes in the slot named Len, and N is the pervious share 1 -
                            // Phi, so Phi 0.7 gives 0.3. The width is the square root of the area,
                            // so 10000 gives 100.
                            Len = area.Superficie;
                            N = 1-area.Phi;
                            width = Math.Sqrt(area.Superficie);
                            xImperv = 0.01;
                            swmm.addSubcatchment(k_nome, nomeRain, nomeOutlet, Len, N, width, xImperv, dStore, area.getLinkName());
                            swmm.addSubarea(k_nome, sImperv, sPerv, fPerv, ctoPerv, sInfil, outNameType);
                            swmm.addInfiltrationHorton(k_nome, maxRate, minRate, decay, drainTime, maxInfilVol);
                            // Recording the channel here keeps the second loop from adding a
                            // separate "_Ac" subcatchment for it.
                            nomiSost.Add(can.Nome);
                        }
                    }
                }
            }


            if (canali != null)
            {
                foreach (csiObject eo in canali)
                {
                    csiCanale can = (csiCanale)eo;
                    if (can.Ac > 0 && !nomiSost.Contains(can.Nome))
                    {
                        k_nome = can.Nome+"_Ac";
                        nomeOutlet = can.Origine;
                        Len = can.Ac;
                        N = 1-can.Phi;
                        width = Math.Sqrt(can.Ac);
                        xImperv = 0.01;
                        swmm.addSubcatchment(k_nome, nomeRain, nomeOutlet, Len, N, width, xImperv, dStore, can.getLinkName());
                        swmm.addSubarea(k_nome, sImperv, sPerv, fPerv, ctoPerv, sInfil, outNameType);
                        swmm.addInfiltrationHorton(k_nome, maxRate, minRate, decay, drainTime, maxInfilVol);
                    }
                }
            }

        }

        /// <summary>
        /// For each channel, finds or creates an SWMM junction at each end, then adds a conduit
        /// between them, its interior vertices and an open rectangular section. An end within 0.1
        /// of an existing junction reuses it, so channels meeting at a point share one node. New
        /// junctions are named from the channel's 1-based position: the 3rd channel gives "3i" and
        /// "3e".
        /// </summary>
        private void makeModelLinksSWMM()
        {
            int i = 0;
            string nomeDBcoeff = "MS";
            // Roughness is read from the Kms parameter of the section type, whatever formula the
            // calculation options select.
            string labelDBcoeff = "Kms";
            if (canali != null)
            {
                foreach (csiObject oc in canali)
                {
                    //ricerca dell'origine
                    i = i + 1;
                    csiCanale can = (csiCanale)oc;
                    csiForma2D geometria = can.getTipologia().Forma2D;
                    // Coordinates are reloaded so the first, last and interior vertices read below
                    // reflect the stored geometry.
                    can.coords = can.loadCoords();
                    string nomeLink = "";
                    double hOffset = 0;
                    // Section height and width in metres; a zero height only adds a warning and
                    // the channel is still exported.
                    double hydMax = geometria.getAltezza(uSdM_L.m);
                    double wMax = geometria.getLunghezza(uSdM_L.m);
                    if (hydMax == 0) addWarning("Il progetto del canale: " + can.Nome + " ha altezza nulla");
                    double gran = can.getTipologia().getParameter(labelDBcoeff);
                    // continue skips only this channel, so the later channels are still exported.
                    if (gran == 0)
                    {
                        addError("coefficiente di Manning non corretto nel canale: " + can.Nome);
                        continue;
                    }
                    point3D c1 = csiRappresentazioneMultiLinea.getFirstVertex(can);
                    if (object.Equals(c1, null))
                    {
                        continue;
                    }

                    // Ground level at the first vertex comes from the territory model, and invert
                    // = ground - z - height. For example, ground 10, z 1 and height 2 give invert
                    // 7 and ymax1 = 10 - 7 = 3, that is z + height.
                    double z1 = territorio.getZ(c1.x, c1.y, uSdM.m, false);
                    double initDepth = 0;
                    double surDepth = 0;
                    double aPonded = 0;
                    double invert1 = z1 - c1.z - hydMax;
                    double ymax1 = z1 - invert1;

                    nomeLink = "";
                    SWMM.Junction jOld = swmm.findJunction(c1.x, c1.y, .1);
                    string nomeOrig = "";
                    // When no junction lies near, a new one is created with zero initial,
                    // surcharge and ponded values and the channel's link name. Otherwise the
                    // existing junction's name is reused and its levels are kept.
                    if (object.Equals(jOld, null))
                    {
                        nomeOrig = i.ToString()+"i";
                        nomeLink = can.getLinkName();
                        swmm.addJunction(nomeOrig, invert1, ymax1, initDepth, surDepth, aPonded, nomeLink);
                        swmm.addCoord(nomeOrig,c1.x,c1.y);
                    }
                    else
                    {
                        nomeOrig = jOld.Name;
                    }

                    double co = 0;
                    // Offsets are passed as elevations only when LINK_OFFSETS starts with ELEV;
                    // otherwise both ends get 0.
                    if (swmm.options.LINK_OFFSETS.StartsWith("ELEV")) co = invert1;

                    //Secondo capo
                    nomeLink = "";
                    point3D c2 = csiRappresentazioneMultiLinea.getLastVertex(can);
                    if (object.Equals(c2, null))
                    {
                        continue;
                    }

                    // The second end uses the same depth formula and the same 0.1 search as the
                    // first.
                    double z2 = territorio.getZ(c2.x, c2.y, uSdM.m, false);
                    double invert2 = z2 - c2.z - hydMax;
                    double ymax2 = z2 - invert2;

                    string nomeDest = "";
                    SWMM.Junction jEnd = swmm.findJunction(c2.x, c2.y, .1);

                    if (object.Equals(jEnd, null))
                    {
                        nomeDest = i.ToString()+"e";
                        nomeLink = can.getLinkName();
                        swmm.addJunction(nomeDest, invert2, ymax2, initDepth, surDepth, aPonded, nomeLink);
                        swmm.addCoord(nomeDest, c2.x, c2.y);
                    }
                    else
                    {
                        nomeDest = jEnd.Name;
                    }

                    double co1 = 0;
                    if (swmm.options.LINK_OFFSETS.StartsWith("ELEV")) co1 = invert2;
                    // The conduit takes the channel's length and the Kms roughness, and hOffset
                    // stays 0.
                    swmm.addConduit(can.Nome, nomeOrig,nomeDest,can.Lunghezza, gran, co, co1, hOffset, can.getLinkName());

                    // Writing Origine back to the channel lets the subcatchment step use this
                    // junction as its outlet.
                    can.Origine = nomeOrig;

                    //Aggiungo i vertici                        
                    for (int nvert = 2; nvert <= csiRappresentazioneMultiLinea.getNumVertex(can) - 1; nvert++)
                    {
                        // Only interior vertices, from 2 to count - 1, are added, since the ends
                        // are already junctions; null vertices are skipped.
                        point3D vertice = can.getVertex(nvert);
                        if (object.Equals(vertice, null)) continue;
                        swmm.addVertex(can.Nome, vertice.x, vertice.y);
                    }

                    // The section is an open rectangle sized by the full height and width of the
                    // section type, whatever its actual shape.
                    swmm.addXSectionRectangularOpen(can.Nome, hydMax, wMax);
                }
            }
        }


        private HECRAS makeModelHECRAS()
        {
            // Same field refresh as for SWMM, plus the plan (1208) and steady-flow (1209) records.
            // The plan and flow are added first under ids p01 and f01, and the plan also refers to
            // geometry g01, which is added last.
            territorio = (csiTerritorio)getTerritorio();
            calcOptions = (csiCalcoloReteCanali)getObject(3133, 1);
            hecrasPlan = (csiHecRasPlan)getObject(1208,1);
            hecrasSteadyFlow = (csiHecRasSteadyFlow)getObject(1209, 1);
            areeColanti = getObjects(530);
            canali = getObjects(127);

            hecras = new HECRAS();
            hecras.project.title = "EXPORT FROM EVNOVO RETI DI BONIFICA: " + getActiveFileName(0);
            makePlanHECRAS();
            makeFlowHECRAS();
            makeGeometryHECRAS();
            return hecras;
        }

        private void fill(HECRAS swmm)
        {
            clearData(5012);
            clearData(530);
            clearData(127);
            clearData(3244);
            foreach (HECRAS.Geom.Reach r in swmm.geoms[0].reachs)
            {
            }

        }

        public bool ImportFromHecRasPrj(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            if (lines != null)
            {
                HECRAS swmm = new HECRAS();
                try
                {
                    fill(swmm);
                }
                catch (Exception e)
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Salva i dati in formato .prj HECRAS
        /// </summary>
        public bool SaveAsHecRasPrj(string filename)
        {
            // Every part is turned into lines inside the try, so any failure writes nothing and
            // returns false.
            HECRAS hecras = makeModelHECRAS();
            string[] prj = null;
            string[] plan = null;
            string[] geom = null;
            string[] flow = null;
            try
            {
                prj = hecras.getAsPrjFile();
                plan = hecras.getCurPlan().getAsStrings();
                geom = hecras.getCurGeom().getAsStrings();
                flow = hecras.getCurFlow().getAsStrings();

            }
            catch (Exception e)
            {
                return false;
            }
            // The project file goes to filename; geometry, flow and plan share its base name, with
            // the extension replaced by each part's file value through Path.ChangeExtension.
            if (prj != null) File.WriteAllLines(filename, prj);
            if (geom != null) File.WriteAllLines(Path.ChangeExtension(filename,hecras.getCurGeom().file), geom);
            if (flow != null) File.WriteAllLines(Path.ChangeExtension(filename, hecras.getCurFlow().file), flow);
            if (plan != null) File.WriteAllLines(Path.ChangeExtension(filename, hecras.getCurPlan().file), plan);
            return true;
        }

        private void makePlanHECRAS()
        {
            // Plan p01 refers to geometry g01 and flow f01, the ids used by makeGeometryHECRAS and
            // makeFlowHECRAS. hecrasPlan is read directly, so record 1208 must exist.
            hecras.addPlan("p01", hecrasPlan.PlanTitle, hecrasPlan.ShortIdentifier, hecrasPlan.TypeFlow, "g01","f01");
        }

        private void makeFlowHECRAS()
        {
            hecras.addSteadyFlow("f01", hecrasSteadyFlow.Title);
        }

        /// <summary>
        /// Adds geometry g01. Each channel with a section type and a hydraulic section gets a reach
        /// along its scaled coordinates and three stations per coordinate segment, built with
        /// getSection fractions 0, 0.5 and 1. All stations of a channel reuse the same
        /// cross-section points, with the main channel from the first to the last point and Manning
        /// values 0.07, 0.04 and 0.07.
        /// </summary>
        private void makeGeometryHECRAS()
        {
            hecras.addGeometry("g01");
            // The geometry just added is taken back as the current one, and reaches and stations
            // are added to it.
            HECRAS.Geom geom = hecras.getCurGeom();

            if (canali != null)
            {
                foreach (csiObject co in canali)
                {
                    csiCanale canale = (csiCanale)co;
                    csiTipologia geoCanale = canale.getTipologia();
                    if (object.Equals(geoCanale, null))
                    {
                        continue;
                    }

                    // The section of the channel's tipologia, from the left top down and round to the right top.
                    sezIdr sez = canale.getSezIdr();
                    // Section points are copied as new point3D values built from their x and y; a
                    // missing section skips the channel.
                    point3D[] arr = sez == null ? null : sez.getPunti().Select(p => new point3D(p.x, p.y)).ToArray();

                    if (arr == null) continue;

                    //Reach aggiunta del tratto
                    canale.coords = canale.loadCoords();
                    // Coordinates are reloaded and scaled by 0.01, and the reach is drawn through
                    // these scaled points.
                    canale.coords = point3D.toScale(canale.coords, 0.01);
                    //aggiungo il reach
                    geom.addReach(canale.Nome,canale.Categoria, point2D.getList2D(canale.coords), ""); 

                    // Every getSection call receives l = 10 and m = 5.
                    double l = 10;
                    int m = (int)5;
                    // progr is declared inside the channel loop, so each channel's station names
                    // restart at "1".
                    double progr = 1;
                    point2D[] pts = point2D.getList2D(arr);
                    double minX = pts.Min(p => p.x);
                    // Adds |minX| to every x, so a section whose leftmost x is -2.5 is moved to
                    // start at 0.
                    for(int i=1;i<= pts.Length;i++) pts[i - 1].x+=Math.Abs(minX);

                    // Runs over segments 1 to Length - 1. A channel with 4 coordinates has 3
                    // segments and gets stations "1" to "9"; one with fewer than 2 coordinates
                    // gets a reach but no stations.
                    for (int i = 1; i < canale.coords.Length; i++)
                    {
                        //aggiungo uno station
                        HECRAS.Geom.Station nextStation = new HECRAS.Geom.Station((progr).ToString(), canale.Nome);
                        point3D[] cutLine = canale.getSection(i,0,l,m);
                        nextStation.setCutLine(cutLine);
                        nextStation.setCrossSection(pts);
                        nextStation.setMainChannel(pts[0].x, pts[pts.Length - 1].x);
                        nextStation.setManning(0.07, 0.04,0.07);
                        geom.stations.Add(nextStation);
                        progr++;

                        nextStation = new HECRAS.Geom.Station((progr).ToString(), canale.Nome);
                        cutLine = canale.getSection(i, 0.5,l,m);
                        nextStation.setCutLine(cutLine);
                        nextStation.setCrossSection(pts);
                        nextStation.setMainChannel(pts[0].x, pts[pts.Length - 1].x);
                        nextStation.setManning(0.07, 0.04, 0.07);
                        geom.stations.Add(nextStation);
                        progr++;

                        nextStation = new HECRAS.Geom.Station((progr).ToString(), canale.Nome);
                        cutLine = canale.getSection(i,1,l,m);
                        nextStation.setCutLine(cutLine);
                        nextStation.setCrossSection(pts);
                        nextStation.setMainChannel(pts[0].x, pts[pts.Length - 1].x);
                        nextStation.setManning(0.07, 0.04, 0.07);
                        geom.stations.Add(nextStation);
                        progr++;
                    }
                
                }
            }

        }

        /// <summary>
        /// Costruisce un Modello di rete per i calcoli
        /// </summary>
        public DefNet saveNet(int mode)
        {
            DefNet net = new DefNet();

            int count = 1;
            // The count is re-read on every pass, and node IDs use the channel's 1-based index.
            while (count <= getDataCount(127))
            {
                csiCanale can = (csiCanale)getObject(127, count);
                string strCan = can.objectName() + "." + can.Nome;

                point3D c1 = csiRappresentazioneMultiLinea.getFirstVertex(can);
                if (c1 == null) { count++; continue; }
                string ID1 = count.ToString() + "_1";
                string ID2 = count.ToString() + "_2";
                // Coordinates are divided by 100 and the slope goes from percent to a fraction
                // (0.5 becomes 0.005). A channel's ends are named "<index>_1" and "<index>_2";
                // an end where another channel's end stands is that channel's node.
                DefNet.Picchetto node1 = net.AddNodo(ID1, c1.x / 100, c1.y / 100, c1.z);
                if (node1 == null) { count++; continue; }

                c1 = csiRappresentazioneMultiLinea.getLastVertex(can);
                if (c1 == null) { count++; continue; }
                DefNet.Picchetto node2 = net.AddNodo(ID2, c1.x / 100, c1.y / 100, c1.z);
                if (node2 == null) { count++; continue; }

                int tratti = net.getTrattiCount();
                try
                {
                    DefNet.Tratto trat = net.AddTratto(can.Nome, node1.Nome, node2.Nome, can.getTipologia().Nome, can.pendenza / 100, can.Lunghezza, 0, 0, 0, 0);
                    if (trat == null) return net;
                }
                catch (Exception e)
                {
                    return net;
                }
                count++;
            }

            return net;
        }

        /// <summary>
        /// Calcolo
        /// </summary>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            clearMessages();
            string s;
            // Defaults for the resistance formula; the formula match below replaces them, and a
            // formula that matches nothing keeps GS/Kgs.
            string nameDBcoeff = "GS";
            string labelDBcoeff = "Kgs";
            List<string> tipologieUsate = new List<string>();

            csiReteCanali rc = (csiReteCanali)getObject(5017, 1);
            if (rc == null)
            {
                addError("Impossibile trovare la rete!");
                return messages;
            }

            csiLeggePioggia lp = (csiLeggePioggia)getObject(3122, 1);
            if (lp == null)
            {
                addError("Impossibile trovare la legge di pioggia!");
                return messages;
            }

            addMessage("#PARAMETRI DELLA RETE");
            csiCalcoloReteCanali c = (csiCalcoloReteCanali)getObject(3133, 1);
            if (c == null) return null;
            csiObject[] canali = getObjects(127);
            if (canali == null || canali.Length==0)
            {
                addError("Non sono presenti canali!");
                return messages;
            }

            // Code and label change together: the label selects the roughness value read from each
            // section type, and the code is passed alongside that value to the section builders.
            if (c.Formula.Equals(DefNet._ListofFormula[0])) //"GAUCKLER_STRICKLER") //GRAND
            {
                nameDBcoeff = "GS";
                labelDBcoeff = "Kgs";
            }
            else if (c.Formula.Equals(DefNet._ListofFormula[1])) //"MANNING_STRICKLER") //MAN
            {
                nameDBcoeff = "MS";
                labelDBcoeff = "Kms";
            }
            else if (c.Formula.Equals(DefNet._ListofFormula[2]))//"CHEZY_BOSSE") //CHZ
            {
                nameDBcoeff = "CB";
                labelDBcoeff = "Kcb";
            }
            else if (c.Formula.Equals(DefNet._ListofFormula[3])) //"CHEZY_KUTTER") //CHK
            {
                nameDBcoeff = "CK";
                labelDBcoeff = "Kck";
            }
            // bCalculate stays false until the end of a full run, so any early return leaves the
            // results marked as not calculated.
            bCalculate = false;
            addMessage("Metodo di calcolo: " + c.Metodo);
            if (c.Metodo.Equals("Razionale"))
                addMessage("Formula per il calcolo delle portate: " + c.FormulaQ);
            addMessage("Formula di resistenza: " + c.Formula);

            ClearViews(0, 127);
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";

            // This default text is kept if the run stops before the final verdict is written.
            c.verifica = "Verifica non disponibile";
            // Every channel's results are zeroed before the model is built, so values from an
            // earlier run are not shown after a failure.
            for (int i = 1; i <= canali.Length; i++)
            {
                csiCanale cx = (csiCanale)canali[i - 1];
                cx.Qo = 0;
                cx.setVarD("u", 0);
                cx.setVarD("tc", 0);
                cx.setVarD("intensit\u00e0", 0);
                cx.setVarD("SumAc", 0);
                cx.setVarD("AvgPhi", 0);
                cx.setVarD("Wo", 0);
                cx.setVarD("intensit\u00e0", 0);
                cx.setVarD("SumAc", 0);
                cx.setVarD("AvgPhi", 0);
                cx.setVarD("Wo", 0);
                cx.setVarD("Franco",0);
                cx.setVarS("VerificaIdraulica", "Non disponibile");
            }

            //Creo la rete di deflusso
            DefNet model = null;

            try
            {
                model = new DefNet(true);
            }
            catch (Exception e1)
            {
                // A failure to create the model is reported with its message and ends the run.
                addError("Impossibile usare il modulo di calcolo: " + e1.Message);
                return messages;
            }
            model.setPrecisione(c.Precisione);
            addMessage("Precisione: " + c.Precisione.ToString());
            // The method choice is honoured only when csiTaskManager.isEI() is true; otherwise the
            // rational method is used whatever c.Metodo says. An unknown method adds an error, and
            // that error stops the run before calculation.
            if (csiTaskManager.isEI())
            {
                if (c.Metodo.Equals("Invaso-Iannelli"))
                    model.setMetodoIannelli(c.Cotecchia);
                else if (c.Metodo.Equals("Invaso"))
                    model.setMetodoInvaso();
                else if (c.Metodo.Equals("Corrivazione"))
                    model.setMetodoCorrivazione();
                else if (c.Metodo.Equals("Razionale"))
                    model.setMetodoRazionale();
                else addError("Metodo di calcolo <" + c.Metodo + "> non previsto in questa versione");
            }
            else

                model.setMetodoRazionale();

            // The rain law is matched on literal Descrizione strings, not on the LegPio list used
            // by the SWMM export. The two-part law passes a, n, the threshold to, and the second
            // pair _a, _n.
            if (lp.Descrizione.Equals("monomia ad un tratto"))
            {
                model.setLeggePioggiaMonomia1(lp.a, lp.n);
                addMessage("Legge di pioggia monomia: a=" + lp.a.ToString() + " n=" + lp.n.ToString());
            }
            else if (lp.Descrizione.Equals("monomia a due tratti"))
            {
                model.setLeggePioggiaMonomia2(lp.a, lp.n, Convert.ToDouble(lp.to), lp._a, lp._n);
                addMessage("Legge di pioggia binomia: a=" + lp.a.ToString() + " n=" + lp.n.ToString() + " a'=" + lp._a.ToString() + " n'=" + lp._n.ToString());
            }
            else if (csiTaskManager.isEI() && lp.Descrizione.Equals("a tre parametri"))
            {
                // The three-parameter and VAPI laws need isEI() and are meant for Corrivazione;
                // with any other method an error is added, which later stops the run.
                model.setLeggePioggia3Parametri(lp.a, lp.b, lp.m);
                if (!c.Metodo.Equals("Corrivazione")) addError("Legge di pioggia a 3 parametri disponibile solo per il metodo della Corrivazione");
            }
            else if (csiTaskManager.isEI() && lp.Descrizione.Equals("vapi"))
            {
                model.setLeggePioggiaVAPI(lp.Compartimento, lp.ValoriVAPI);
                if (!c.Metodo.Equals("Corrivazione")) addError("Legge di pioggia VAPI disponibile solo per il metodo della Corrivazione");
            }

            else
                addError("Legge di pioggia non supportata");

            // The Puppini and Fantoli flags are passed on whichever law was chosen.
            model.setPuppini(lp.Puppini);
            if (lp.Puppini) addMessage("Puppini attivo");
            model.setFantoli(lp.Fantoli);
            if (lp.Fantoli) addMessage("Fantoli attivo");
            for (int i = 1; i <= canali.Length; i++)
            {
                csiObject ox = canali[i - 1];
                csiCanale can = ox as csiCanale;
                // getTipologia().Forma2D is read before the vertex checks, so every channel needs
                // a section type.
                csiForma2D geom = can.getTipologia().Forma2D;
                s = can.objectName() + "." + can.Nome;

                point3D c1 = csiRappresentazioneMultiLinea.getFirstVertex(can);
                if (c1 == null)
                {
                    continue;
                }

                // Nodes are named "<i>_1" and "<i>_2" from the channel's 1-based position; unlike
                // saveNet, coordinates are passed unscaled.
                string ID1 = i.ToString() + "_1";
                string ID2 = i.ToString() + "_2";

                DefNet.Picchetto node1 = model.AddNodo(ID1, c1.x, c1.y, c1.z);
                if (node1 == null) continue;

                c1 = csiRappresentazioneMultiLinea.getLastVertex(can);
                if (c1 == null) continue;
 
                DefNet.Picchetto node2 = model.AddNodo(ID2, c1.x, c1.y, c1.z);
                if (node2 == null) continue;

                int tratti = model.getTrattiCount();

                csiTipologia tipologia = can.getTipologia();
                // Each section type is added to the model once, keyed by Nome, and later channels
                // of the same type reuse it.
                if (!tipologieUsate.Contains(tipologia.Nome))
                {
                    double gran_1 = tipologia.getParameter(labelDBcoeff);
                    // A zero roughness for the chosen label skips the channel without recording
                    // its type, so every later channel of that type reports the same error.
                    if (gran_1 == 0)
                    {
                        addError("La tipologia "+tipologia.Nome+" non ha un coefficiente di scabrezza valido", 208, can.getTipologia().ID);
                        continue;
                    }
                    // The shape decides the section. Box and rectangular sections take width and
                    // height. A trapezoid also takes the side slope, as the tangent of
                    // getInclinazione in degrees, so 45 gives 1. A polygonal section passes the
                    // shape's points.
                    if (geom.Tipo.Equals("Scatolare"))
                        model.AddSezioneScat(tipologia.Nome, geom.getLunghezza(uSdM_L.m), geom.getAltezza(uSdM_L.m), nameDBcoeff, gran_1);
                    else if (geom.Tipo.Equals("Trapezia"))
                        model.AddSezioneTrap(tipologia.Nome, geom.getLunghezza(uSdM_L.m), geom.getAltezza(uSdM_L.m), Math.Tan(geom.getInclinazione() * Math.PI / 180d), nameDBcoeff, gran_1);
                    else if (geom.Tipo.StartsWith("Rettangolare"))
                        model.AddSezioneRett(tipologia.Nome, geom.getLunghezza(uSdM_L.m), geom.getAltezza(uSdM_L.m), nameDBcoeff, gran_1);
                    else if (geom.Tipo.StartsWith("Poligonale") && tipologia.Forma2D != null && tipologia.Forma2D.Punti != null)
                        model.AddSezioneGenerica(tipologia.Nome, tipologia.Forma2D.Punti, nameDBcoeff, gran_1);
                    else
                        addError("La tipologia "+geom.Tipo+" non è supportata", 208, can.getTipologia().ID);
                    // Recorded even when the shape is unsupported, so that error is reported only
                    // for the first channel of the type.
                    tipologieUsate.Add(tipologia.Nome);
                }

                double Ac, Phi, Wp, tr;
                DefNet.Tratto trat;
                try
                {
                    Ac = can.Ac;
                    Phi = can.Phi;
                    Wp = can.Wp;
                    tr = can.tr;
                    // With automatic length or slope turned on, the drawn values overwrite the
                    // channel's calculation values before they are used.
                    if (rc.LungCalcAutom) can.lunghezza_calc = can.Lunghezza;
                    if (rc.PendCalcAutom) can.pendenza_calc = can.pendenza;
                    // The slope is in percent and must lie in (0, 10]. It is divided by 100 for
                    // the model, so 2 becomes 0.02, and an error here blocks the calculation
                    // later.
                    if (can.pendenza_calc <= 0 || can.pendenza_calc > 10) addError("La pendenza di calcolo non è corretta", 127, can.ID);
                    if (Ac == 0) addWarning("Canale <" + can.Nome + "> con Ac=0",can.csiType(),can.ID);
                    trat = model.AddTratto(can.Nome, node1.Nome, node2.Nome, tipologia.Nome, can.pendenza_calc / 100, can.lunghezza_calc, Ac, Phi, Wp, tr);
                    // A rejected reach or an exception stops the run at once, before the checks
                    // and the calculation.
                    if (ReferenceEquals(trat, null))
                    {
                        addError("Impossibile inserire il canale <"+can.Nome+">", can.csiType(), can.ID);
                        return messages;
                    }
                }
                catch (Exception e)
                {
                    addError("Impossibile inserire il canale <" + can.Nome + ">: "+e.Message, can.csiType(), can.ID);
                    return messages;
                }

                //Vertici del tratto
                for (int nvert = 2; nvert <= csiRappresentazioneMultiLinea.getNumVertex(can) - 1; nvert++)
                {
                    // Interior vertices only, from 2 to count - 1, are added to the reach, since
                    // its ends are the nodes.
                    point3D vertice = can.getVertex(nvert);
                    if (object.Equals(vertice, null)) continue;
                    model.AddVerticeTratto(can.Nome, new point3D(vertice.x, vertice.y, vertice.z));
                }
            }


            addMessage("Numero di canali: " + canali.Length.ToString());

            for (int i = 1; i <= canali.Length; i++)
            {
                // Verify-mode check of each channel; failures are added as errors and block the
                // run below.
                csiObject o = getObject(127, i);
                csiCheck c1 = o.getCheck(csiObject.checkMode.verify);
                if (!object.Equals(c1, null))
                {
                    if (!c1.bResult)
                        addError(o.objectName() + "." + o.getName() + ": " + c1.status, o.csiType(), o.ID);
                }
            }

            // Mode 1 stops on any warning or error, while other modes stop only on errors, so an
            // Ac = 0 warning lets mode 0 go on.
            if (mode == 1 && (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 || getCountMessages(csiObjectMsgLink.Tipo.error) != 0))
            {
                executeProcess = 100;
                c.verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                addCommentMessage(c.verifica);
                return messages;
            }
            else if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                c.verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(c.verifica);
                return messages;
            }

            // Every channel must have become a reach. A channel skipped above without an error
            // makes the counts differ, and this throws to the caller instead of returning
            // messages.
            if (canali.Length != model.Tratti.Count) throw new ApplicationException("Errore durante la generazione del modello");

            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            //MESSAGGIO
            addMessage("#CALCOLO");
            try
            {
                model.Calculate();
                // The log is saved to the same temp path on success and on failure, built from the
                // active file name and the model extension.
                model.saveLog(getTempPath() + getActiveFileName(2) + getModelExt() + ".log");
            }
            catch (Exception e1)
            {
                int t1 = 0;
                int t2 = 0;
                // The failing reach's name in model.err is looked up among the channels by Nome so
                // the error links to that channel; otherwise type and ID stay 0.
                if(!model.err.objName.Equals(""))
                {
                    csiObject oi = getObject(127,"Nome",model.err.objName);
                    if (!object.Equals(oi, null))
                    {
                        t1 = oi.csiType();
                        t2 = oi.ID;
                    }
                }
                // Known error codes get their own text: non-convergence, and insufficient section
                // for rain flow or for maximum flow, which share one text. Any other failure shows
                // the exception message.
                if (model.err.errno == DefNet.Err.NonConverge)
                    addError("Non converge nel tratto: <"+model.err.objName+"> "+model.err.msg,t1,t2);
                else if (model.err.errno == DefNet.Err.SezInsuffQPioggia)
                    addError("Sezione insufficiente nel tratto: <" + model.err.objName + "> " + model.err.msg, t1, t2);
                else if (model.err.errno == DefNet.Err.SezInsuffQmax)
                    addError("Sezione insufficiente nel tratto: <" + model.err.objName + "> " + model.err.msg, t1, t2);
                else addError("Errore di calcolo: " + e1.Message);
                model.saveLog(getTempPath() + getActiveFileName(2) + getModelExt() + ".log");
                return messages;
            }

            executeProcess = 60;
            executeProcessLabel = "Calcolo portate";
            addMessage("#VERIFICHE CANALI");
            // Results are read by 1-based index, taking reach n as channel n; this holds because
            // reaches were added in channel order and the count check above found them equal.
            for (int n = 1; n <= getDataCount(127); n++)
            {
                csiCanale can = (csiCanale)getObject(127, n);
                can.Qo = model.getQtotTratto(n);
                can.setVarD("u", model.getUTratto(n));
                can.setVarD("tc", model.getDurataCriticaTratto(n));
                can.setVarD("intensit\u00e0", model.getIntensit\u00e0Tratto(n));
                can.setVarD("SumAc", model.getSumAcTratto(n));
                can.setVarD("AvgPhi", model.getAvgPhiTratto(n));
                can.setVarD("Wo", model.getWoTratto(n));

                addMessage("Canale<" + can.Nome + "> Q/Qmax="+can.Qo.ToString("0.####")+"/"+can.Qmax.ToString("0.####")+" mc/s Ac/Actot="+can.Ac.ToString("0.####")+"/"+can.SumAc.ToString("0.####"));
            }

            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            for (int n = 1; n <= getDataCount(127); n++)
            {
                csiProduct cp = (csiProduct)getObject(127, n);
                // Only channels with a verification object are checked. V above Vmax or Franco
                // below Fmin turns a pass into a fail with that text, or is appended to an
                // existing failure, and a limit of 0 or less turns its test off. For example, V =
                // 2.3 with Vmax = 2 gives "V>Vmax(2.3>2)".
                csiVerifica v = cp.getVerifica(0);
                if (!object.Equals(v, null))
                {
                    if (c.Vmax>0)
                    {
                        if (cp.getVarD("V")>c.Vmax)
                        {
                            string s1 = "V>Vmax(" + cp.getVarD("V").ToString("0.##") + ">"+c.Vmax.ToString()+")";
                            if (v.bResult)
                            {
                                v.bResult = false;
                                v.status = s1;
                            }
                            else v.status = v.status + " " + s1;
                        }
                    }

                    if (c.Fmin >0)
                    {
                        if (cp.getVarD("Franco") < c.Fmin)
                        {
                            string s1 = "Franco<Fmin(" + cp.getVarD("Franco").ToString("0.##") + "<" + c.Fmin.ToString() + ")";
                            if (v.bResult)
                            {
                                v.bResult = false;
                                v.status = s1;
                            }
                            else v.status = v.status + " " + s1;
                        }
                    }

                    cp.setVarS("VerificaIdraulica", v.status);
                    // A failed check becomes a warning linked to the channel; a passing channel
                    // has veridr() called on it.
                    if (!v.bResult) addWarning(cp.objectName() + "." + cp.Nome + ": " + v.status, cp.csiType(), cp.ID);
                    else ((csiCanale)cp).veridr();
                }
            }

            executeProcess = 100;
            executeProcessLabel = "";
            // The final verdict comes from the message counts: errors and warnings, errors only,
            // warnings only, or OK. For example, 3 warnings give "ATTENZIONE 3 avvertenze".
            int nWarnings = this.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nErrors = this.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nErrors > 0 && nWarnings > 0) c.verifica = "ATTENZIONE " + nErrors.ToString() + " errori " + nWarnings.ToString() + " avvertenze";
            else
                if (nErrors > 0) c.verifica = "ATTENZIONE " + nErrors.ToString() + " errori";
            else
                    if (nWarnings > 0) c.verifica = "ATTENZIONE " + nWarnings.ToString() + " avvertenze";
            else
            {
                c.verifica = "Verifica OK";
                addMessage("Calcolo effettuato con successo");
            }
            // Set to true even when warnings remain; only the early returns leave it false.
            bCalculate = true;
            return messages;
        }

        public override void initDemoParameters()
        {
            // Filled only when empty, so later calls keep the existing values.
            if (demoParameters.Count == 0)
            {
                demoParameters.Add("NumCanali", new csiDemoParameter("Numero massimo di canali", 3));
                demoParameters.Add("LmaxCanali", new csiDemoParameter("Lunghezza massima dei canali", 50.0));
            }
        }

        public override int getMaxElementiDemo(int ot_type)
        {
            // Only channels have a demo limit, NumCanali, which is 3 as set above; other types, or
            // a missing entry, get 10000.
            csiDemoParameter p = null;
            if (ot_type == 127)
            {
                if (demoParameters.TryGetValue("NumCanali", out p)) return p.valueI;
            }
            return 10000;
        }

        public override bool checkModelDemo()
        {
            // Fails only when the channel count is above the limit; exactly the limit passes, so 3
            // channels with limit 3 are accepted.
            if (getMaxElementiDemo(127) < getDataCount(127)) return false;
            return true;
        }

    }

}
