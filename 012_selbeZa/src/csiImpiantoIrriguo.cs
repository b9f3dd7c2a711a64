/*
 * Models an irrigation plant as a property-grid object. Its properties read and cache counts and
 * statistics from the shared component, and its commands draw the plant, analyse water demand and
 * print reports. makeAnalisi checks each irrigated area against the available flow Qdisp. When the
 * plant's minimum flow exceeds Qdisp, it regroups the areas into sectors through
 * RaggruppaAreeInSettori. Choosing SettoreAttivo enables only that sector's sprinklers, which
 * generateModel then turns into EPANET junctions with nonzero demand. calculate writes the EPANET
 * input, runs the external solver and hands the output to retrieveResultsEPANET2, which stores
 * per-period node and link results in a simulation file and replays it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Irrigation plant object whose properties read and write named variables through the base
    /// getVar/setVar helpers, with variable names repeating the property names.
    /// </summary>
    public class csiImpiantoIrriguo : csiImpianto
    {
        /// <summary>
        /// Category label shared by the calculation properties so that they are grouped together in
        /// the property grid.
        /// </summary>
        public const string catCalcolo = "G) Calcolo";

        #region Attributi

        /// <summary>
        /// Read-only here: init writes this value from the areas' Qmin statistics, so reads return
        /// whatever init last stored.
        /// </summary>
        [sdLibrary.SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata minima"), Description("Portata minima")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmin
        {
            get { return getVarD("Qmin"); }
        }

        /// <summary>
        /// Flow available at the intake, in litres per minute according to its unit attribute;
        /// makeAnalisi compares each area's Qmin and the plant Qmin against it.
        /// </summary>
        [sdLibrary.SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata disponibile"), Description("Portata disponibile alla presa")]
        [Category(catCalcolo)]
        public double Qdisp
        {
            get { return getVarD("Qdisp"); }
            set { setVarD("Qdisp", value); }
        }

        private static List<string> _listTree = new List<string>();

        /// <summary>
        /// Choices for TipoAlimentazione; element 0 is passed to getCheckString as the fallback.
        /// </summary>
        public static string[] _TipoAlimentazione = { "acquedotto", "pozzo con pompa", "vasca con pompa" };

        /// <summary>
        /// Sector names offered for SettoreAttivo; starts with a single placeholder and is refilled
        /// by init from the sector objects. Being static, it is one list shared by every plant
        /// instance.
        /// </summary>
        public static string[] _ListofSettori = { "(non assegnato)" };

        /// <summary>
        /// Turns string properties into closed drop-down lists: exclusive standard values stop free
        /// text, and GetStandardValues picks the list by the property name. Properties other than
        /// Formula, TipoAlimentazione and SettoreAttivo get null, so no list is offered for them.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matching is by exact property name, so renaming one of these properties makes
                // this return null for it.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(AcqNet._ListofFormulaEx);
                else if (context.PropertyDescriptor.Name.Equals("TipoAlimentazione"))
                    return new StandardValuesCollection(_TipoAlimentazione);
                else if (context.PropertyDescriptor.Name.Equals("SettoreAttivo"))
                    return new StandardValuesCollection(_ListofSettori);
                else
                    return null;
            }
        }

        [DisplayName("Alimentazione")]
        [Description("Modalità di alimentazione della rete\n" +
                    "Acquedotto: impostare una presa a H assegnata\n" +
                    "Pozzo\n" +
                    "Pompaggio: impostare una vasca e una condotta con una pompa installata")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoAlimentazione
        {
            // Passes the first supply type as the fallback to getCheckString.
            get { return getCheckString("TipoAlimentazione", _TipoAlimentazione[0]); }
            set { setVar("TipoAlimentazione", value); }
        }

        [Description("Efficienza dell'impianto in %")]
        [Category(catCalcolo)]
        public int Efficienza
        {
            // init replaces a zero value with 80.
            get { return getVarI("Efficienza"); }
            set { setVarI("Efficienza", value); }
        }

        [DisplayName("Aree irrigue"), Description("Numero aree irrigue")]
        [Category("E) Elementi")]
        public int AreeIrrigue
        {
            get
            {
                // Counts the area objects, stores the count under "AreeIrrigue" and returns it, so
                // every read refreshes the stored value.
                return setVarI("AreeIrrigue", component.getDataCount(csiType_Irrigo.csiAreaIrrigua));
            }
        }

        [sdLibrary.SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Area irrigua"), Description("Area irrigua")]
        [Category("E) Elementi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaIrrigua
        {
            get
            {
                // Only element 1 of the returned statistics is used; a null array or one with
                // fewer than two entries stores and returns 0.
                double[] arr = component.getStatisticData2(csiType_Irrigo.csiAreaIrrigua, "SupArea");
                if (arr != null && arr.Length > 1)
                    return setVarD("AreaIrrigua", arr[1]);
                else
                    return setVarD("AreaIrrigua", 0);
            }
        }

        [DisplayName("Settori"), Description("Numero di settori")]
        [Category("E) Elementi")]
        public int Settori
        {
            get
            {
                // Same count-and-store pattern as AreeIrrigue, here over sector objects.
                return setVarI("Settori", component.getDataCount(csiType_Irrigo.csiSettoreIrriguo));
            }
        }

        [Description("Numero di irrigatori")]
        [Category("E) Elementi")]
        public int Irrigatori
        {
            get
            {
                return setVarI("Irrigatori", component.getDataCount(csiType_Irrigo.csiIrrigatore));
            }
        }

        [Description("Numero di comizi")]
        [Category("E) Elementi")]
        public int Comizi
        {
            get
            {
                return setVarI("Comizi", component.getDataCount(csiType_Irrigo.csiPianoIrriguo));
            }
        }

        [Description("Numero di condotte")]
        [Category("E) Elementi")]
        public int Condotte
        {
            // Counts pipes of the shared pipe type, not only irrigation pipes.
            get { return setVarI("Condotte", component.getDataCount(selbeZa.csiType._CondottaIdrica)); }
        }

        [sdLibrary.SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza condotte")]
        [Description("Lunghezza totale delle condotte")]
        [Category("E) Elementi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LenCondotte
        {
            get
            {
                // Like AreaIrrigua, uses element 1 of the pipe-length statistics and falls back to
                // 0 when that element is missing.
                double[] arr = component.getStatisticData2(selbeZa.csiType._CondottaIdrica, "Lunghezza");
                if (arr != null && arr.Length > 1)
                    return setVarD("LenCondotte", arr[1]);
                else
                    return setVarD("LenCondotte", 0);
            }
        }

        [Description("Verifica")]
        [Category("R) Risultati")]
        public string Verifica
        {
            // Read-only text result; nothing in this class writes it.
            get { return getVarS("Verifica"); }
        }

        [Description("Formula di resistenza")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Darcy-Weisbach-Colebrook;Gauckler-Strickler")]
        [csiFlags(true, true)]
        public string Formula
        {
            // The default comes from AcqNet._ListofFormula, while the drop-down shows
            // AcqNet._ListofFormulaEx; generateModel maps the chosen name to an EPANET headloss
            // code by its prefix.
            get { return getCheckString("Formula", AcqNet._ListofFormula[0]); }
            set { setVar("Formula", value); }
        }

        [DisplayName("Coefficiente irrigatori dinamici"), Description("Coefficiente da utilizzare negli irrigatori dinamici")]
        [Category(catCalcolo)]
        public double Kdinamico
        {
            // Emitter coefficient that generateModel gives to dynamic sprinklers; init sets 0.01
            // when it is zero.
            get { return getVarD("Kdinamico"); }
            set { setVar("Kdinamico", value); }
        }

        [DisplayName("Settore attivo"), Description("Settore attivo per la simulazione")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string SettoreAttivo
        {
            get { return getCheckString("SettoreAttivo", _ListofSettori[0]); }
            set
            {
                // The value is stored first because makeReteAttiva reads SettoreAttivo back to
                // find the sector whose sprinklers it enables.
                setVar("SettoreAttivo", value);
                makeReteAttiva();
            }
        }
        #endregion

        #region Funzioni del componente

        /// <summary>
        /// Binds the object to index 0 without calling init, so defaults, Qmin and the sector list
        /// stay as stored.
        /// </summary>
        public csiImpiantoIrriguo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiImpiantoIrriguo(csiComponent component, int index)
            : base(component, index)
        {
            // This constructor always runs init after binding to the given index.
            init();
        }

        public csiImpiantoIrriguo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // init runs only when bInit is true.
            if (bInit) init();
        }

        #region Virtual

        public override void init()
        {
            // Sets defaults and refreshes derived data. A zero Efficienza becomes 80 and a zero
            // Kdinamico becomes 0.01, so any nonzero value the user set survives.
            base.init();

            // Sets a static flag on csiEMTrasporto, so it affects every user of that class, not
            // only this plant.
            csiEMTrasporto.bLengthAutom = true;

            if (Efficienza == 0)
                Efficienza = 80;

            // Qmin is copied only when the statistics array has at least two entries; otherwise
            // the stored Qmin is kept unchanged.
            double[] Qmin = component.getStatisticData2(csiType_Irrigo.csiAreaIrrigua, "Qmin");
            if (Qmin != null && Qmin.Length > 1)
                this.setVar("Qmin", Qmin[1]);

            // Rebuilds the shared sector list from each sector's Nome, so SettoreAttivo offers the
            // sectors that existed when init last ran.
            _ListofSettori = component.fillStringList(_ListofSettori,
                csiType_Irrigo.csiSettoreIrriguo, "Nome", true);

            if (Kdinamico == 0)
                Kdinamico = 0.01;
        }

        public override object getWizardData()
        {
            // Returns a fresh wizard data object; setWizardData below ignores what the wizard
            // hands back.
            return new csiWizardDataImpianto(component);
        }

        public override void setWizardData(object data)
        {
        }

        public override string objectName() { return "ImpiantoIrriguo"; }

        public override string objectListName() { return "ImpiantiIrriguo"; }

        public override int csiType()
        {
            return csiType_Irrigo.csiImpiantoIrriguo;
        }

        public override int getIcon(int mode)
        {
            return csiResources.ICON_impiantoirriguo;
        }

        public override string find(object sender, string varname, string value)
        {
            // Returns the searched value unchanged; no lookup is done for this object.
            return value;
        }

        public override bool isInsertChildren(int drawmode)
        {
            // Children are inserted only in the default draw mode.
            return drawmode == csiConst.wmDefault;
        }

        public override string[] getHideProperties()
        {
            // Extends the base hidden list: Modalita is always hidden, and Comizi is hidden when
            // the component's extension is "irrigo".
            List<string> hide = new List<string>(base.getHideProperties());
            hide.Add("Modalita");
            if (getExt() == "irrigo")
                hide.Add("Comizi");

            return hide.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand actionPoint;

            // Starts from the base commands, drops "Piani" and adds "Disegna" and "Analizza", each
            // keyed by its title.
            commands.Remove("Piani");

            // Drawing command bound to this object's type and ID.
            actionPoint = new csiActionCommand(component, this);
            actionPoint.cmd = csiActionCommand.ADD_POINT;
            actionPoint.ot_type = csiType();
            actionPoint.objID = ID;
            actionPoint.title = "Disegna";
            actionPoint.icon = csiResources.ACTION_disegna_alt;
            actionPoint.bDataEditView = true;
            commands.Add(actionPoint.title, actionPoint);

            actionPoint = new csiActionCommand(component, this);
            actionPoint.bSend2obj = true;
            // The number is taken from the count before "Analizza" is added, so four entries give
            // 5. ExecuteAction maps numbers back to titles with getCommandKey on a freshly built
            // dictionary.
            actionPoint.cmd = commands.Count + 1;
            actionPoint.ot_type = this.csiType();
            actionPoint.icon = csiResources.ACTION_analizza;
            actionPoint.bDataEditView = true;
            actionPoint.bCADView = true;
            actionPoint.title = "Analizza";
            commands.Add(actionPoint.title, actionPoint);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Commands are rebuilt on each call, so the action number is looked up against the
            // same set that getCommands yields.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Analizza"))
            {
                csiActionCommand cmd = new csiActionCommand(component, sender);
                // "Analizza" runs makeAnalisi through CalculateProcess; every other action goes to
                // the base class.
                cmd.CalculateProcess("Analizza fabbisogno e genera settori", new executeProcess2DelegateI(makeAnalisi), CALCULATE_GRAPHANDUC);

                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand cmd = new csiActionCommand(component, this);

            string path = component.getOutputPath();
            // The template path is the output path plus the model extension without its first
            // character, e.g. extension ".abc" and index 2 give output path +
            // "abc\object.Template.2.docx".
            string fileName = path + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";

            // Indexes other than 1 to 3 print nothing, and the method returns an empty string in
            // every case.
            switch (index)
            {
                case 1:
                    cmd.PrintProcess(title, printRelazioneCalcolo, fileName, mode);
                    break;

                case 2:
                    // Tipologie usage is refreshed before the materials report so that its tables
                    // reflect current use.
                    component.UpdateUtilizzoTipologie();
                    cmd.PrintProcess(title, printRelazioneMateriali, fileName, mode);
                    break;

                case 3:
                    cmd.PrintProcess(title, printDichiarazioneConformità, fileName, mode);
                    break;
            }

            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            csiImpiantoGas imp = (csiImpiantoGas)component.getObject(csiType_Irrigo.csiImpiantoGas, 1);
            // Asks for confirmation when the plant is not calculated; answering no returns an
            // empty string and nothing is printed.
            if (!imp.Calcolato)
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?")) return "";

            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null)
                component.cmpTipologie.UpdateUtilizzoTipologie();

            csiPrintDocument doc = new csiPrintDocument(component, imp.objectName(), 1);

            // Mode 0 produces the viewing format (configured, default pdf); any other mode
            // produces the editing format (configured, default docx).
            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // The destination name is built from getActiveFileName(3) and getActiveFileName(2)
            // plus the report title and the chosen extension.
            string dest = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;

            // When the template fails to open, progress is set to 100 with an error label so the
            // print process ends, and an empty string is returned.
            if (!doc.open(template))
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
            // Template stages run in a fixed order with progress 30, 50, 60, 80 and 100:
            // conditional blocks, block expansion, tables, text conversion and trim, then close.
            doc.setProcess(30);
            doc.testConditionalBlocks();

            doc.setProcess(50);
            doc.expandBlocks();

            doc.setProcess(60);
            doc.expandTables(true);

            doc.setProcess(80);
            doc.convertText();
            doc.trim();

            doc.setProcess(100);
            doc.close();

            // Copies with overwrite, then deletes the temporary file. If either step throws, the
            // temporary output path is returned instead of the destination.
            try
            {
                System.IO.File.Copy(doc.getOutput(), dest, true);
                System.IO.File.Delete(doc.getOutput());
                return dest;
            }
            catch
            {
                return doc.getOutput();
            }
        }

        public string printRelazioneMateriali(string template, int mode)
        {
            // Same pipeline as printRelazioneCalcolo, without the calculated check or the
            // Tipologie refresh, saved as "Relazione dei materiali".
            csiPrintDocument doc = new csiPrintDocument(component, "ImpiantoGas", 1);

            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string dest = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + doc.formatExt;

            if (!doc.open(template))
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
            doc.setProcess(30);
            doc.testConditionalBlocks();

            doc.setProcess(50);
            doc.expandBlocks();

            doc.setProcess(60);
            doc.expandTables(true);

            doc.setProcess(80);
            doc.convertText();
            doc.trim();

            doc.setProcess(100);
            doc.close();

            try
            {
                System.IO.File.Copy(doc.getOutput(), dest, true);
                System.IO.File.Delete(doc.getOutput());
                return dest;
            }
            catch
            {
                return doc.getOutput();
            }
        }

        public string printDichiarazioneConformità(string template, int mode)
        {
            // Same pipeline with no expandBlocks step: only conditional blocks and tables are
            // processed before text conversion.
            csiPrintDocument doc = new csiPrintDocument(component, "DichiarazioneConformità", 1);

            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string dest = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + doc.formatExt;

            if (!doc.open(template))
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
            doc.setProcess(30);
            doc.testConditionalBlocks();

            doc.setProcess(50);
            doc.expandTables(true);

            doc.setProcess(80);
            doc.convertText();
            doc.trim();

            doc.setProcess(100);
            doc.close();

            try
            {
                System.IO.File.Copy(doc.getOutput(), dest, true);
                System.IO.File.Delete(doc.getOutput());
                return dest;
            }
            catch
            {
                return doc.getOutput();
            }
        }
        #endregion

        private void impostaIrrigatori(csiCondottaIrrigua condotta, bool bActive)
        {
            // Sets every sprinkler whose Link equals this pipe's link to enabled or disabled and
            // redraws it; a pipe with no sprinklers is left alone.
            csiObject[] listirr = component.getObjects(csiType_Irrigo.csiIrrigatore, "Link", condotta.getLink());
            if (listirr == null || listirr.Length == 0)
                return;

            foreach (csiIrrigatore irr in listirr)
            {
                irr.Disabilitato = !bActive;
                irr.redraw();
            }
        }

        private void makeReteAttiva()
        {
            // First disables and redraws every sprinkler, then re-enables only those on "con
            // irrigatori puntuali" pipes with an end inside an area of the active sector. When no
            // sector has the active name, the sector has no areas, or no such pipe exists, every
            // sprinkler stays disabled.
            csiObject[] listirr = component.getObjects(csiType_Irrigo.csiIrrigatore);
            if (listirr != null && listirr.Length > 0)
            {
                foreach (csiIrrigatore irr in listirr)
                {
                    irr.Disabilitato = true;
                    irr.redraw();
                }
            }

            csiSettoreIrriguo set = (csiSettoreIrriguo)component.getObject(csiType_Irrigo.csiSettoreIrriguo, "Nome", this.SettoreAttivo);
            if (set != null)
            {
                csiObject[] listarea = component.getObjects(csiType_Irrigo.csiAreaIrrigua, "Settore", set.Nome);
                if (listarea == null || listarea.Length == 0)
                    return;
                csiObject[] listcond = component.getObjects(selbeZa.csiType._CondottaIdrica, "Tipo", "con irrigatori puntuali");
                if (listcond == null || listcond.Length == 0)
                    return;

                foreach (csiObject cset in listcond)
                {
                    csiCondottaIrrigua cond = cset as csiCondottaIrrigua;
                    point3D[] pts = cond.loadCoords();
                    // Pipes with fewer than two points have no ends to test, so their sprinklers
                    // stay disabled.
                    if (pts ==null || pts.Length<2) 
                        continue;

                    point3D orig = pts[0];
                    point3D dest = pts[pts.Length-1];

                    foreach (csiObject aset in listarea)
                    {
                        csiAreaIrrigua area = aset as csiAreaIrrigua;
                        point3D[] coords = area.loadCoords();
                        // One end inside any single area is enough; the break stops the same
                        // pipe's sprinklers from being enabled again for each further matching
                        // area.
                        if (geometry.isPointInArea(coords, orig.x, orig.y) || geometry.isPointInArea(coords, dest.x, dest.y))
                        {
                            impostaIrrigatori(cond, true );
                            break;
                        }
                    }
                }
            }
        }

        private bool isSameNode(csiObject obj1, csiObject obj2)
        {
            // Two objects are the same network node only when their type, link and LinkPos string
            // all match; generateModel uses this to drop sprinklers that coincide with a pipe's
            // end nodes.
            if (obj1.csiType() != obj2.csiType())
                return false;
            if (obj1.getLink() != obj2.getLink())
                return false;
            if (obj1.getVarS("LinkPos") != obj2.getVarS("LinkPos"))
                return false; 

            return true;
        }

        #region Epanet

        public EPANET generateModel()
        {
            // Builds the EPANET network in litres per second. It runs in order: manholes,
            // sprinklers, plain pipes, pipes with point sprinklers, then pipes with distributed
            // sprinklers. Nodes come first because the pipe passes look junctions up by name.
            // Problems with pipe ends are reported through addMessage and the pipe is skipped.
            EPANET epanet = new EPANET();
            EPANET.Junction node;

            epanet.title = "WELTETIA Irrigo - " + this.Descrizione;
            epanet.options.UNITS = "LPS";
            // Names starting with "Hazen" give H-W, names starting with "Chezy" give C-M, and any
            // other formula name gives D-W.
            epanet.options.HEADLOSS = Formula.StartsWith("Hazen") ? "H-W" : Formula.StartsWith("Chezy") ? "C-M" : "D-W";

            csiObject[] pozzetti = component.getObjects(csiType_Irrigo.csiPozzettoIrriguo);
            if (pozzetti != null && pozzetti.Length > 0)
            {
                foreach (csiPozzettoIrriguo poz in pozzetti)
                {
                    // The manhole whose function is "presa irrigua" becomes a reservoir at head H;
                    // every other manhole becomes a junction at elevation Z with demand Q.
                    if (poz.Funzione == "presa irrigua")
                        epanet.addReservoir(poz.Nome, poz.H, "", poz.getLinkName());
                    else
                        epanet.addJunction(poz.Nome, poz.Z, poz.Q, "", poz.getLinkName());

                    epanet.addCoord(poz.Nome, poz.getX(), poz.getY());
                }
            }

            pozzetti = component.getObjects(csiType_Irrigo.csiIrrigatore);
            if (pozzetti != null && pozzetti.Length > 0)
            {
                foreach (csiIrrigatore poz in pozzetti)
                {
                    // Sprinkler flow is kept in litres per minute and the model uses l/s, so 30
                    // l/min becomes 0.5. A disabled sprinkler keeps its node, with zero demand.
                    double Q = poz.Qmin / 60;
                    if (poz.Disabilitato == true)
                        Q = 0;

                    // Sprinkler junctions get the prefix "IR" to keep them apart from manhole
                    // names, and every later lookup of a sprinkler node adds the same prefix.
                    node = epanet.addJunction("IR" + poz.Nome, poz.Z, Q, "", poz.getLinkName());
                    epanet.addCoord("IR" + poz.Nome, poz.getX(), poz.getY());
                    // Dynamic sprinklers also get an emitter with coefficient Kdinamico, so in
                    // EPANET their outflow depends on pressure.
                    if (node != null && poz.Tipo == "dinamico") epanet.addEmitter(node.ID, Kdinamico);
                }
            }

            // Pipes of any type other than the two sprinkler types join their origin and recipient
            // by those objects' Nome, with the drawn points as vertices. Pipes missing either end
            // are skipped without a message.
            pozzetti = component.getObjectsFS(selbeZa.csiType._CondottaIdrica, "Tipo<>'con irrigatori puntuali' AND Tipo<>'con irrigatori distribuiti'", "");
            if (pozzetti != null && pozzetti.Length > 0)
            {
                foreach (csiCondottaIrrigua cond in pozzetti)
                {
                    cond.coords = cond.loadCoords();
                    csiObject objorig = csiObjectLink.getCsiObjectByKeyName(component, cond.Origine);
                    csiObject objdest = csiObjectLink.getCsiObjectByKeyName(component, cond.Recapito);
                    if (objorig != null && objdest != null)
                    {
                        epanet.addPipe(cond.Nome,
                            objorig.getVarS("Nome"), objdest.getVarS("Nome"),
                            cond.Lunghezza, cond.diametroInterno,
                            cond.K, 0, "", cond.getLinkName());

                        if (cond.coords != null && cond.coords.Length > 0)
                        {
                            foreach (point3D coord in cond.coords)
                                epanet.addVertex(cond.Nome, coord.x, coord.y);
                        }
                    }
                }
            }

            // Pipes with point sprinklers must end at a sprinkler. Each one is split into one
            // EPANET pipe per intermediate sprinkler, named Nome_1, Nome_2 and so on, plus a
            // closing segment to the recipient.
            pozzetti = component.getObjectsFS(selbeZa.csiType._CondottaIdrica, "Tipo='con irrigatori puntuali'", "");
            if (pozzetti != null && pozzetti.Length > 0)
            {
                foreach (csiCondottaIrrigua cond in pozzetti)
                {
                    cond.coords = cond.loadCoords();
                    csiObject objorig = csiObjectLink.getCsiObjectByKeyName(component, cond.Origine);
                    csiObject objdest = csiObjectLink.getCsiObjectByKeyName(component, cond.Recapito);
                    if (objorig == null)
                    {
                        component.addMessage("La condotta " + cond.getVarS("Nome") + " non ha assegnato il nodo di origine");
                    }
                    else if (objdest == null)
                    {
                        component.addMessage("La condotta " + cond.getVarS("Nome") + " non ha assegnato il nodo di recapito");
                    }
                    else if (objdest.csiType() != csiType_Irrigo.csiIrrigatore)
                    {
                        component.addMessage("La condotta " + cond.getVarS("Nome") + " ha assegnato il nodo di recapito che non è un irrigatore");
                    }
                    else
                    {
                        string orig = objorig.getVarS("Nome");
                        string dest = objdest.getVarS("Nome");
                        double progold = 0;
                        double prog = 0;
                        csiIrrigatore item = null;
                        EPANET.Junction junctionorig = null;
                        EPANET.Junction junctiondest = null;

                        // Ends that are sprinklers are looked up with the "IR" prefix used when
                        // their junctions were added.
                        if (objorig.csiType() != csiType_Irrigo.csiIrrigatore)
                            junctionorig = epanet.findJunction(orig);
                        else
                            junctionorig = epanet.findJunction("IR" + orig);
                        if (objdest.csiType() != csiType_Irrigo.csiIrrigatore)
                            junctiondest = epanet.findJunction(dest);
                        else
                            junctiondest = epanet.findJunction("IR" + dest);

                        // Sprinklers on this pipe's link are sorted by their own comparison. A
                        // failed sort is ignored, and the segments then follow whatever order the
                        // array is in.
                        csiObject[] itemsirr = component.getObjectsFS(csiType_Irrigo.csiIrrigatore, "Link='" + cond.getLink() + "'", "");
                        if (itemsirr != null) 
                        {
                            try
                            {
                                Array.Sort(itemsirr);
                            }
                            catch (Exception) { }
                        }

                        // Sprinklers that are themselves the origin or recipient node are removed,
                        // so they do not become extra segments.
                        List<csiObject> itemsirr2 = new List<csiObject>();
                        if (itemsirr != null && itemsirr.Length > 0)
                        {
                            for (int i = 1; i <= itemsirr.Length; i++)
                                if (!isSameNode(itemsirr[i - 1], objorig) && !isSameNode(itemsirr[i - 1], objdest))
                                    itemsirr2.Add(itemsirr[i - 1]);
                        }

                        if (itemsirr2.Count > 0)
                        {
                            for (int i = 1; i <= itemsirr2.Count; i++)
                            {
                                item = itemsirr2[i - 1] as csiIrrigatore;
                                // LinkPos "p" plus a number is a progressive distance along the
                                // pipe, so "p12.5" gives 12.5. "v" plus a number is a 1-based
                                // vertex measured on the pipe's coordinates, so "v3" gives the
                                // third point's progressive. Anything else gives 0, and a vertex
                                // index out of range leaves prog at its previous value.
                                if (item.LinkPos != null && item.LinkPos.Length>1 && item.LinkPos[0] == 'p')
                                    prog = Convert.ToDouble(item.LinkPos.Substring(1));
                                else if (item.LinkPos != null && item.LinkPos.Length > 1 && item.LinkPos[0] == 'v')
                                {
                                    int vert = Convert.ToInt16(item.LinkPos.Substring(1));
                                    if (vert > 0 && vert <= cond.coords.Length)
                                    {
                                        point3D pt = new point3D(cond.coords[vert - 1].x, cond.coords[vert - 1].y);
                                        prog = geometry.getProgByPoint(cond.coords, pt.x, pt.y);
                                    }
                                }
                                else
                                    prog = 0;

                                // Each segment runs from the previous junction to this sprinkler,
                                // with the length between the previous and current progressives.
                                // Sprinklers at 10 and 25 on a 40 m pipe give segments of 10, 15
                                // and, at the close, 15.
                                junctiondest = epanet.findJunction("IR" + item.Nome);
                                if (junctiondest != null)
                                {
                                    epanet.addPipe(string.Format("{0}_{1}", cond.Nome, i), junctionorig.ID, junctiondest.ID,
                                        geometry.getLunghezzaByProg(cond.coords, progold, prog),
                                        cond.diametroInterno, cond.K, 0, "", cond.getLinkName());

                                    // Drawn vertices lying between the two progressives are added
                                    // to the segment; a sprinkler at progressive 0 gets none.
                                    if (cond.coords != null && cond.coords.Length > 0 && prog != 0)
                                    {
                                        int[] verticiold = geometry.getVerticiByProg(cond.coords, progold, prog);
                                        if (verticiold != null)
                                        {
                                            foreach (int vert in verticiold)
                                            {
                                                epanet.addVertex(string.Format("{0}_{1}", cond.Nome, i), cond.coords[vert-1].x, cond.coords[vert-1].y);
                                            }
                                        }
                                    }

                                    // The sprinkler just reached becomes the start of the next
                                    // segment. A sprinkler without a junction is skipped, and the
                                    // next segment starts from the last one found.
                                    orig = junctiondest.ID;
                                    junctionorig = junctiondest;
                                    progold = prog;
                                }
                            }
                        }
                        else
                        {
                            // Without intermediate sprinklers the pipe is added whole, with its
                            // own length and every drawn point as a vertex.
                            if (objorig.csiType() != csiType_Irrigo.csiIrrigatore)
                                junctionorig = epanet.findJunction(orig);
                            else
                                junctionorig = epanet.findJunction("IR" + orig);
                            if (objdest.csiType() != csiType_Irrigo.csiIrrigatore)
                                junctiondest = epanet.findJunction(dest);
                            else
                                junctiondest = epanet.findJunction("IR" + dest);

                            if (junctionorig != null && junctiondest != null)
                            {
                                epanet.addPipe(cond.Nome ?? "", junctionorig.ID, junctiondest.ID,
                                    cond.Lunghezza,
                                    cond.diametroInterno, cond.K, 0, "", cond.getLinkName());
                                for (int i = 1; i <= cond.coords.Length; i++)
                                    epanet.addVertex(cond.Nome ?? "", cond.coords[i - 1].x, cond.coords[i - 1].y);
                            }
                        }
                        // Closing segment from the last intermediate sprinkler to the recipient
                        // sprinkler, numbered one past the intermediates and measured up to the
                        // pipe's full length.
                        if (itemsirr2.Count > 0 && itemsirr != null && itemsirr.Length > 0)
                        {
                            item = objdest as csiIrrigatore;
                            prog = cond.getLunghezza(false);
                            junctiondest = epanet.findJunction("IR" + item.Nome);
                            if (item != null && junctiondest != null)
                            {
                                epanet.addPipe(string.Format("{0}_{1}", cond.Nome, itemsirr2.Count + 1), junctionorig.ID, junctiondest.ID,
                                    geometry.getLunghezzaByProg(cond.coords, progold, prog),
                                    cond.diametroInterno, cond.K, 0, "", cond.getLinkName());
                                if (cond.coords != null && cond.coords.Length > 0 && prog != 0)
                                {
                                    int[] verticiold = geometry.getVerticiByProg(cond.coords, progold, prog);
                                    if (verticiold != null)
                                    {
                                        foreach (int vert in verticiold)
                                            epanet.addVertex(string.Format("{0}_{1}", cond.Nome, itemsirr2.Count + 1), 
                                                cond.coords[vert - 1].x, cond.coords[vert - 1].y);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Pipes with distributed sprinklers may not end at a sprinkler. Their whole outflow is
            // set as the demand of the recipient junction instead of modelling each outlet.
            pozzetti = component.getObjectsFS(selbeZa.csiType._CondottaIdrica, "Tipo='con irrigatori distribuiti'", "");
            if (pozzetti != null && pozzetti.Length > 0)
            {
                foreach (csiCondottaIrrigua cond in pozzetti)
                {
                    cond.coords = cond.loadCoords();
                    csiObject objorig = csiObjectLink.getCsiObjectByKeyName(component, cond.Origine);
                    csiObject objdest = csiObjectLink.getCsiObjectByKeyName(component, cond.Recapito);
                    if (objorig == null)
                    {
                        component.addMessage("La condotta " + cond.getVarS("Nome") + " non ha assegnato il nodo di origine");
                    }
                    else if (objdest == null)
                    {
                        component.addMessage("La condotta " + cond.getVarS("Nome") + " non ha assegnato il nodo di recapito");
                    }
                    else if (objdest.csiType() == csiType_Irrigo.csiIrrigatore)
                    {
                        component.addMessage("La condotta " + cond.getVarS("Nome") + " non può avere un irrigatore come nodo di recapito");
                    }
                    else
                    {
                        int i = 0;

                        if (i == 0)
                        {
                            csiTipologia tip = cond.getTipologia();
                            if (tip != null)
                            {
                                // deltaIrr is divided by 100 and QIrr by 3600. The outlet count is
                                // length over spacing, and demand is outlet flow times count:
                                // deltaIrr 50, QIrr 3600 and length 10 give spacing 0.5, 20
                                // outlets, 1 per outlet and demand 20. Zero spacing, or no
                                // tipologia, adds no pipe.
                                double delta = tip.getParameter("deltaIrr") / 100.0;
                                double qirr = tip.getParameter("QIrr") / 3600.0;
                                double numIrr = delta != 0 ? cond.Lunghezza / (double)delta : 0;
                                double q = qirr * numIrr;
                                if (q > 0)
                                {
                                    csiPozzettoIrriguo pz = objdest as csiPozzettoIrriguo;
                                    EPANET.Junction dest = epanet.findJunction(pz.Nome);
                                    if (dest != null)
                                    {
                                        // This replaces, rather than adds to, the demand the
                                        // recipient manhole received in the first pass.
                                        dest.BaseDemand = q;
                                        // The origin may be a sprinkler, so its node name then
                                        // takes the "IR" prefix.
                                        string nodeorig = objorig.csiType() == csiType_Irrigo.csiIrrigatore ? "IR" + objorig.getVarS("Nome") : objorig.getVarS("Nome");
                                        epanet.addPipe(cond.Nome, nodeorig, objdest.getVarS("Nome"),
                                            cond.Lunghezza, cond.diametroInterno, cond.K, 0, "", cond.getLinkName());
                                        if (cond.coords != null && cond.coords.Length > 0)
                                        {
                                            foreach (point3D coord in cond.coords)
                                                epanet.addVertex(cond.Nome, coord.x, coord.y);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return epanet;
        }
        #endregion

        #region Calcolo
        public override bool recalc(string name)
        {
            // No recalculation happens here; success is reported for any name.
            return true;
        }
        #endregion

        #region Check

        public override System.Collections.Generic.List<csiObjectMsgLink> check(int mode)
        {
            // Checks pipes and manholes, skipping disabled ones, and logs a warning for each
            // failed check. It warns unless exactly one manhole is an intake, adds a closing
            // verdict, and returns the component's messages.
            int[] types = { selbeZa.csiType._CondottaIdrica, csiType_Irrigo.csiPozzettoIrriguo };

            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();

            int elCount = 0;
            for (int i = 1; i <= types.Length; i++)
                elCount += component.getDataCount(types[i - 1]);

            csiDrawMode mode1 = new csiDrawMode();

            int bPress = 0;
            // i counts only the enabled elements checked so far across both types, while elCount
            // counts all of them.
            for (int i = 0, j = 1; j <= types.Length; j++)
            {
                int ndata = component.getDataCount(types[j - 1]);
                for (int n = 1; n <= ndata; n++)
                {
                    csiProduct oc = (csiProduct)component.getObject(types[j - 1], n, true);
                    if (oc.Disabilitato)
                        continue;

                    csiCheck ck = oc.getCheck(csiObject.checkMode.verify);
                    if (!object.Equals(ck, null))
                        if (!ck.bResult)
                            component.addWarning("Warning: " + oc.getTooltip(mode1) + " " + ck.status, oc.csiType(), oc.ID);
                    if (types[j - 1] == csiType_Irrigo.csiPozzettoIrriguo)
                    {
                        if (oc.getVarS("Funzione") == "presa irrigua")
                            bPress++;
                    }

                    i++;
                    component.executeProcessLabel = "Check elementi (" + i + "/" + elCount + ")";
                    // Progress runs from 10 towards 80 in proportion to elements checked: 5 of 10
                    // gives 10 + 35 = 45.
                    component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(i) / elCount) * 100 * 0.7);
                }
                // One summary message per type that has any elements, giving its list name and
                // count.
                if (ndata > 0)
                    component.addMessage(component.getObject(types[j - 1]).objectListName()
                                + " n." + ndata);
            }
            // Both zero and several intake manholes break this rule, since generateModel makes
            // each intake a reservoir.
            if (bPress != 1)
                component.addWarning("Warning: deve esistere un solo pozzetto irriguo con funzione di presa");

            int warn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int err = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            // Any warning or error logged so far, including those just added, yields the "modify
            // before calculating" verdict.
            if (warn > 0 || err > 0) component.addWarning(
                    "WARNING(" + warn + ") ERROR(" + err + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;

            return component.messages;
        }

        /*    Inizializza i risultati all'inizio del calcolo
        */
        public void initRisultati()
        {
            // Sets Qo to 0 on each element of the condotte field; a null field leaves nothing to
            // reset.
            if (condotte != null)
            {
                for (int i = 1; i <= condotte.Length; i++)
                    condotte[i - 1].setVar("Qo", 0);
            }
        }
        #endregion

        private csiObject[] condotte = null;
        private csiObject[] pozzetti = null;

        public override System.Collections.Generic.List<csiObjectMsgLink> calculate(int mode)
        {
            // Runs a full EPANET analysis next to the active model file: old results are removed,
            // the .inp file is written, epanet2d.exe from the program path is run, and the output
            // is read back. bCalculate is reset here and set true only when the output reports no
            // error code, so code 6 still loads results but leaves the plant uncalculated.
            component.bCalculate = false;
            component.executeProcess = 0;
            component.executeProcessLabel = "Calcolo in corso...";
            component.clearMessages();

            string file = component.getActiveFileName(0);
            string exe = component.edsPath + "\\EPANET\\epanet2d.exe";
            string finp = System.IO.Path.ChangeExtension(file, "inp");
            string frpt = System.IO.Path.ChangeExtension(file, "rpt");
            string fout = System.IO.Path.ChangeExtension(file, "out");


            //Cancellazione dati precedenti
            if (mode == csiActionCommand.CALCOLO)
                component.addCommentMessage("Cancellazione dei dati precedenti");
            // Old report and output are deleted so that a stale .out cannot pass the existence
            // test below for this run.
            if (System.IO.File.Exists(frpt))
                System.IO.File.Delete(frpt);
            if (System.IO.File.Exists(fout))
                System.IO.File.Delete(fout);

            //Creazione file epanet
            if (mode == csiActionCommand.CALCOLO)
                component.addCommentMessage("Creazione del file dati epanet");
            component.executeProcess = 10;
            if (mode == csiActionCommand.CALCOLO)
                component.executeProcessLabel = "Creazione file...";
            EPANET epanet = null;
            // Model-building failures end the run with an error message rather than an exception.
            try
            {
                epanet = this.generateModel();
            }
            catch (Exception ex)
            {
                component.addError("Impossibile generare il modello: " + ex.Message);
                return component.messages;
            }
            if (epanet == null)
            {
                component.addError("Impossibile generare il modello");
                return component.messages;
            }

            // The model is written as text lines in EPANET input format.
            System.IO.File.WriteAllLines(finp, epanet.getAsInpFile());

            if (mode == csiActionCommand.CALCOLO)
                component.addCommentMessage("Esecuzione del processo Epanet...");
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = exe;
            // Arguments are the input, report and output paths, each quoted so paths with spaces
            // stay single arguments.
            proc.StartInfo.Arguments = "\"" + finp + "\" \"" + frpt + "\" \"" + fout + "\"";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            if (mode == csiActionCommand.CALCOLO)
                component.executeProcessLabel = "Esecuzione del processo Epanet...";
            proc.Start();
            // Standard output is read to the end before WaitForExit, since waiting first could
            // block if the solver filled the redirected output buffer.
            string output = proc.StandardOutput.ReadToEnd();
            if (mode == csiActionCommand.CALCOLO)
                component.addCommentMessage(output);
            proc.WaitForExit();

            component.executeProcess = 80;
            if (mode == csiActionCommand.CALCOLO)
                component.executeProcessLabel = "Processo eseguito...";
            // No output file means the solver failed; errors are then read from the report if it
            // exists, and a link to the report is added.
            if (System.IO.File.Exists(fout) == false)
            {
                if (mode == csiActionCommand.CALCOLO)
                    component.addCommentMessage("Errore nel recupero dei risultati");

                if (System.IO.File.Exists(frpt))
                {
                    epanet.loadErrors(frpt);

                    if (epanet.errors.Count > 0)
                    {
                        component.addMessage("Ci sono errori. Impossibile eseguire il calcolo");
                        foreach (EPANET.MsgError mex in epanet.errors)
                        {
                            // Errors carrying a link become messages tied to that object; the rest
                            // show their code with the body text or, when that is empty, the short
                            // message.
                            if (!mex.link.Equals(""))
                                component.addError(new csiObjectMsgLink(mex.bodymessage, mex.link));
                            else if (!mex.bodymessage.Equals(""))
                                component.addError(string.Format("[{0}]: {1}", mex.code, mex.bodymessage));
                            else
                                component.addError(string.Format("[{0}]: {1}", mex.code, mex.message));
                        }

                    }
                    component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", frpt));
                }
            }
            else
            {
                try
                {
                    int errorEPANET = epanet.loadOutput(System.IO.File.Open(fout, System.IO.FileMode.Open), false);
                    // Codes above 0 other than 6 stop here with the report. Code 6 is logged and
                    // results are still read, while 0 marks the plant calculated.
                    if (errorEPANET > 0 && errorEPANET != 6)
                    {
                        component.executeProcess = 100;
                        if (mode == csiActionCommand.CALCOLO)
                            component.addError("Errore EPANET: " + errorEPANET);
                        if (System.IO.File.Exists(frpt))
                        {
                            epanet.loadErrors(frpt);
                            component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", frpt));
                        }
                        return component.messages;
                    }
                    else if (errorEPANET == 6)
                    {
                        if (mode == csiActionCommand.CALCOLO)
                            component.addError("Warning EPANET: " + errorEPANET);
                    }
                    else
                    {
                        if (mode == csiActionCommand.CALCOLO)
                            component.addCommentMessage("Esecuzione di Epanet con successo");
                        component.bCalculate = true;
                    }

                    component.executeProcess = 85;
                    component.executeProcessLabel = "Recupero dei risultati...";
                    if (mode == csiActionCommand.CALCOLO)
                        component.addCommentMessage("Recupero dei risultati");

                    component.executeProcess = 100;

                    // Node and link results go to the simulation file and are replayed.
                    retrieveResultsEPANET2(epanet);

                    if (mode == csiActionCommand.CALCOLO)
                        component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", System.IO.Path.ChangeExtension(component.getActiveFileName(0), "rpt")));

                }
                catch (System.Exception ex)
                {
                    component.addError("Errore: " + ex.Message);
                }

                //check irrigatori
                var irrigatori = component.getObjects(csiType_Irrigo.csiIrrigatore, "Disabilitato", "False");
                if (irrigatori != null)
                    foreach (csiIrrigatore irrigatore in irrigatori)
                    {
                        if (irrigatore.H < irrigatore.Pmin)
                            component.addWarning($"pressione insufficiente all'irrigatore {irrigatore.Nome} {irrigatore.H:F2}<{irrigatore.Pmin:F2} mH2O");
                        if (irrigatore.Q < irrigatore.Qmin)
                            component.addWarning($"portata insufficiente all'irrigatore {irrigatore.Nome} {irrigatore.Q:F2}<{irrigatore.Qmin:F2} l/min");
                    }
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "Esecuzione completata";


            return component.messages;
        }

        /*    Recupera i risultati di epanet(dall'oggetto epanet) e li scrive sul dataset
        */
        public void retrieveResultsEPANET2(EPANET epanet)
        {
            // Creates or resets the simulation settings first; for an existing object the start
            // becomes today at midnight with time 0:00.
            checkSimulationObject();

            csiSimulazione sim = (csiSimulazione)component.getObject(csiType_Irrigo.csiSimulazione, 1);
            // The run start is the simulation date plus the hours and minutes of OraInizio.
            DateTime timeStart = sim.DataInizio;
            timeStart = timeStart.AddHours(ExtDateTime.getHours(sim.OraInizio));
            timeStart = timeStart.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));
            DateTime datetime = DateTime.Now;

            // Results are written to a binary .simul2 file beside the model, replacing any earlier
            // one.
            string fileName = System.IO.Path.ChangeExtension(component.getActiveFileName(0), "simul2");
            System.IO.FileStream fileOutHeader = System.IO.File.Open(fileName, System.IO.FileMode.Create);
            if (fileOutHeader == null) return;
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fileOutHeader);
            if (writer == null) return;

            HeaderSimulRec simulHdrRec = new HeaderSimulRec();
            simulHdrRec.init(2);
            SimulRec simulRec = new SimulRec();
            string needed = "";
            string datetimestr = "";
            int format = csiSimulazione.FORMAT_MOTISYS2;

            //Inseriamo l'header dei dati n periodi, n nodi, n pipe
            simulHdrRec.write(writer, (short)format, (short)epanet.Nperiods,
                (short)epanet.NnodeResults, (short)epanet.NlinkResults);

            for (int p = 1; p <= epanet.Nperiods; p++)
            {
                // Period p starts RepStart + RepStep × (p − 1) seconds after the run start;
                // RepStart 0 and RepStep 300 put period 3 at start + 600 s.
                int seconds = epanet.RepStart + epanet.RepStep * (p - 1);
                datetime = timeStart.AddSeconds(seconds);

                datetimestr = datetime.ToString("dd/MM/yyyy-HH:mm:ss");

                //Nodi
                for (int i = 1; i <= epanet.NnodeResults; i++)
                {
                    var name1 = epanet.nodeNamesResults[i - 1];
                    needed = name1;
                    // EPANET node names are mapped back to the object names recorded when the
                    // nodes were added; nodes mapped to an empty name are skipped.
                    epanet.nodeNames.TryGetValue(name1, out needed);
                    if (needed.Equals(""))
                        continue;

                    double Q = epanet.nodesResultData[p - 1, i - 1, 0];
                    double H = epanet.nodesResultData[p - 1, i - 1, 1];
                    double P = epanet.nodesResultData[p - 1, i - 1, 2];
                    double D = epanet.nodesResultData[p - 1, i - 1, 3];


                    // Each node writes five records per period. Q is converted from l/s to l/min,
                    // so 0.5 becomes 30, and head is written both as H and as ActualElevation.
                    // Values use invariant culture with at most two decimals.
                    simulRec.write(writer, datetimestr, needed,
                        "Q", (Q * 60).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "H", H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "ActualElevation", H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "Pr", P.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "Qh2o", D.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
                //Link
                List<string> namelist = new List<string>();
                for (int i = 1; i <= epanet.NlinkResults; i++)
                {
                    var name1 = epanet.linkNamesResults[i - 1];
                    needed = name1;
                    epanet.linkNames.TryGetValue(name1, out needed);
                    if (needed.Equals("") || namelist.Contains(needed))
                        continue;

                    namelist.Add(needed); //Non gestiamo ancora le pompe

                    // The pipe is needed for its length, which turns unit headloss into DH; links
                    // not found as pipes are skipped.
                    var pipe = epanet.findPipe(name1);
                    if (pipe == null) continue;

                    // Link result columns are read by fixed position: flow, velocity and unit
                    // headloss first, then the remaining values in the order they are written
                    // below.
                    double flow = epanet.linksResultData[p - 1, i - 1, 0];
                    double speed = epanet.linksResultData[p - 1, i - 1, 1];
                    double gin = epanet.linksResultData[p - 1, i - 1, 2];
                    double D = epanet.linksResultData[p - 1, i - 1, 3];
                    double S = epanet.linksResultData[p - 1, i - 1, 4];
                    double H = epanet.linksResultData[p - 1, i - 1, 5];
                    double R = epanet.linksResultData[p - 1, i - 1, 6];
                    double rt = epanet.linksResultData[p - 1, i - 1, 7];

                    // Flow goes from l/s to m³/h, so 2 l/s gives 7.2.
                    simulRec.write(writer, datetimestr, needed,
                        "Qo", (flow * 3600 / 1000).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    // EPANET gives the head loss per 1000 units of length; DH is the pipe's loss in
                    // metres: 1.5 m/km over 300 m gives 0.45.
                    simulRec.write(writer, datetimestr, needed,
                        "DH", (gin * pipe.Length / 1000).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "Qh2o", D.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "Stato", S.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "V", speed.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "Ka", rt.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    simulRec.write(writer, datetimestr, needed,
                        "ReactionRate", R.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));

                }
            }

            // Closing the writer also closes the file stream, which has to happen before
            // loadExternalDataBin reads the file.
            writer.Close();

            // Old simulation records are cleared, the file is loaded into the simulation record
            // object, and playback starts over one second from the run start.
            component.clearData(csiType_Irrigo.csiSimulRec);
            csiObject sr = component.getObject(csiType_Irrigo.csiSimulRec);
            if (sr != null)
            {
                (sr as csiSimulRec).loadExternalDataBin(fileName);
                component.play_simulate(timeStart, timeStart.AddSeconds(1), true);
            }
        }

        public void checkSimulationObject()
        {
            // Ensures a simulation object exists with a 5-minute step. A new one is added with
            // start 0:00, span 1:00 and step 0:05; an existing one is reset to today at midnight,
            // running from 0:00 to 23:59 with the same step.
            string Passo = "0:05";
            string Arco = "1:00";

            csiSimulazione obj = (csiSimulazione)component.getObject(177, 1);
            if (obj == null)
            {
                csiSimulazione.add(component, "0:00", Arco, Passo);
            }
            else
            {
                obj.DataInizio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                obj.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                obj.OraInizio = "0:00";
                obj.OraFine = "23:59";
                obj.Passo = Passo;
            }
        }

        /*    Raggruppa le aree in settori; restituisce un dizionario con i settori e il relativo raggruppamento
         */
        public static Dictionary<string, string> RaggruppaAreeInSettori(Dictionary<string, double> areeQmin, double Qdisp)
        {
            // Greedy grouping: areas are taken by decreasing Qmin and added to the current group
            // while the total stays within Qdisp. The first area that does not fit closes the
            // group and starts a new one, and an area above Qdisp alone gets its own sector. Keys
            // are "Settore_1", "Settore_2" and so on; values join area names with ", ". With Qdisp
            // 50 and A 40, B 30, C 20, D 10 this gives A, then B and C, then D.
            Dictionary<string, string> settori = new Dictionary<string, string>();

            // Ordina le aree in ordine decrescente di Qmin
            var arePriorita = areeQmin.OrderByDescending(a => a.Value).ToList();

            int settoreCounter = 1;
            List<string> settoreCorrente = new List<string>();
            double qCorrente = 0;

            foreach (var area in arePriorita)
            {
                string key = area.Key;
                double qMin = area.Value;

                // Se il fabbisogno dell'area è superiore alla Qdisp, crea un settore a parte
                if (qMin > Qdisp)
                {
                    settori[$"Settore_{settoreCounter++}"] = key;
                    continue;
                }

                // Controlla se aggiungendo l'area, il fabbisogno totale è entro la Qdisp
                if ((qCorrente + qMin) <= Qdisp)
                {
                    settoreCorrente.Add(key);
                    qCorrente += qMin;
                }
                else
                {
                    // Salva il settore corrente e inizia un nuovo raggruppamento
                    settori[$"Settore_{settoreCounter++}"] = string.Join(", ", settoreCorrente);

                    // Inizia un nuovo settore con l'area attuale
                    settoreCorrente = new List<string> { key };
                    qCorrente = qMin;
                }
            }

            // Aggiungi l'ultimo settore se rimanente
            if (settoreCorrente.Any())
                settori[$"Settore_{settoreCounter}"] = string.Join(", ", settoreCorrente);

            return settori;
        }

        public List<csiObjectMsgLink> makeAnalisi(int mode)
        {
            // Stops with messages when there are no areas, or when any single area needs more than
            // Qdisp, since no grouping could supply it. Only when the plant Qmin exceeds Qdisp are
            // sectors rebuilt from RaggruppaAreeInSettori, each area taking its sector's name.
            // Otherwise sectors stay as they are and are only counted.
            component.executeProcess = 0;
            component.executeProcessLabel = "Analisi in corso...";
            component.clearMessages();

            csiObject[] aree = component.getObjectsFS(csiType_Irrigo.csiAreaIrrigua, "", "Qmin");
            if (aree == null || aree.Length == 0)
            {
                component.addMessage("Non sono presenti aree irrigue");
                component.executeProcess = 100;
                component.executeProcessLabel = "Analisi completata";
                return component.messages;
            }

            bool bPass = true;
            for (int i = 1; i <= aree.Length; i++)
            {
                csiAreaIrrigua area = aree[i - 1] as csiAreaIrrigua;
                if (area.Qmin > Qdisp)
                {
                    component.addMessage($"L'area {area.Nome} ha una portata minima {area.Qmin:F2} > di quella disponibile {Qdisp:F2}");
                    bPass = false;
                }
            }

            if (!bPass)
            {
                component.addMessage("Alcune aree irrigue richiedono troppa acqua.");
                component.addMessage("Aumentare la durata o dividere in aree più piccole.");
                component.executeProcess = 100;
                component.executeProcessLabel = "Analisi completata";
                return component.messages;
            }

            // Uses the stored plant Qmin, which init fills from the area statistics.
            if (Qmin > Qdisp)
            {
                //dividere in aree (settori)
                component.addMessage($"Qmin {Qmin:F2} > Qdisp {Qdisp:F2} è necessario creare più settori");
                // Existing sectors are cleared so that the generated set replaces them; the
                // dictionary keys are not used, because csiSettoreIrriguo.add supplies each
                // sector's name.
                component.clearData(csiType_Irrigo.csiSettoreIrriguo);

                Dictionary<string, double> areeQmin = new Dictionary<string, double>();
                for (int i = 1; i <= aree.Length; i++)
                    areeQmin.Add(aree[i - 1].getVarS("Nome"), aree[i - 1].getVarD("Qmin"));

                Dictionary<string, string> settori = RaggruppaAreeInSettori(areeQmin, Qdisp);

                foreach (var kvp in settori)
                {
                    csiSettoreIrriguo csetto = csiSettoreIrriguo.add(component);

                    string aree2 = kvp.Value;
                    // Area names are split back on commas and trimmed, undoing the ", " join.
                    string[] aree1 = aree2.Split(',');
                    if (aree1 != null)
                    {
                        foreach (string key in aree1)
                        {
                            csiAreaIrrigua csiarea = (csiAreaIrrigua)component.getObject(csiType_Irrigo.csiAreaIrrigua, "Nome", key.Trim());
                            if (csiarea != null)
                                csiarea.Settore = csetto.Nome;
                        }
                    }
                }
            }

            // Reports the number of sector objects now present, whether or not sectors were
            // regenerated.
            component.addMessage(string.Format("Generati {0} settori", component.getDataCount(csiType_Irrigo.csiSettoreIrriguo)));

            component.executeProcess = 100;
            component.executeProcessLabel = "Analisi completata";


            return component.messages;
        }
        #endregion
    }
}
