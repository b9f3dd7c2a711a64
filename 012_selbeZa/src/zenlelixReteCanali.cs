/*
 * Defines the channel-network object type, a csiReteTrasporto subclass with type code 5017. It
 * gives the host its view modes, its menu commands and which command is enabled in which mode, all
 * gated by csiTaskManager.isSS or isEI and by application flags such as GR.4 and GR.7. The wizard
 * round trip fills a csiWizardDataDefNet in getWizardData. setWizardData then writes that object's
 * name, type, default channel and rain-law parameters back into the component. loadExternalData
 * reads key=value text into the name, the type and two modelling properties. Printing hands
 * printRelazioneCalcolo or printRelazioneLeggePioggia to a print process; the calculation report
 * first writes its sub-documents (rain law, method, resistance formula, section types) into the
 * output folder and then renders the main template from that folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace selbeZa {
    /*
	classe principale di tipo delle reti di canali
    indice 5017; gruppo OT: trasporto       
    */
    public class csiReteCanali : csiReteTrasporto {
        /// <summary>
        /// This overload does not call init; only the indexed constructor below does.
        /// </summary>
        public csiReteCanali(csiComponent component):base(component) { }

        public csiReteCanali(csiComponent component,int index) : base(component,index) { init(); }

        public override void init() {
            base.init();

            // Runs after base.init, so this DefNet type list is the value that init leaves in
            // place.
            _ListofTipo = DefNet._ListofTipo;
        }

        // Imposta i valori di default di tipo,strutture,componenti links etc associati.
		public override void setDefault(){
			base.setDefault();
        }

        // Decodifica l'oggetto corrente
        public override string objectName() {
            return "ReteCanali";
        }        
        // Identifica l'oggetto in modo univoco
        public override int csiType() { return 5017; }
        
        // modo icon: nil=0,selected=1,removed=2,solved=3
        public override int getIcon(int mode) { return 177; }

        // Carica messaggi myErr
        public override List<csiObjectMsgLink> check() {
            // Reports no messages by returning null rather than an empty list.
            return null;
        }

        /// <summary>
        /// Only the plan draw mode yields entries; any other drawmode gets an empty list. Example:
        /// under isEI with GR.7 and GR.4 both set, the list is Modello, Definizione profili,
        /// Verifica idraulica, Progetto. Under isSS it is Modello, plus Verifica idraulica only
        /// when the extension is "can".
        /// </summary>
        public override List<string> getViewMode(int drawmode) {
            List<string> ret = new List<string>();
            if(drawmode == (int)viewModeType.Plan) {
                ret.Add("Modello");                        
                if(csiTaskManager.isSS()) {
                    if(getExt().Equals("can"))
                        ret.Add("Verifica idraulica");
                }
                else if(csiTaskManager.isEI()) {
                    if(csiTaskManager.app.getFlag("GR.7"))
                        ret.Add("Definizione profili");
                    if(csiTaskManager.app.getFlag("GR.4"))
                        ret.Add("Verifica idraulica");
                    ret.Add("Progetto");
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the wizard defaults: a fresh name from getNextName for this type with an empty
        /// base string, then extra fields from the sub-component.
        /// </summary>
        public override object getWizardData() {
            csiWizardDataDefNet wiz = new csiWizardDataDefNet(component);
            wiz.Nome = component.getNextName(csiType(),""); // nome NON specificato

            // Sub-component fields are added only when there is exactly one sub-component; with
            // zero or several this step is skipped.
            if(component.subComponents.Count == 1)
                if(!object.Equals(component.subComponents[0],null)) 
					component.subComponents[0].initWizardData(wiz);
            return wiz;
        }
        // esegue le operazioni necessarie al seguito del wizard NON chiamato    
        public override void setWizardData(object data) {
            // The cast throws unless data is a csiWizardDataDefNet, such as the object built by
            // getWizardData.
            csiWizardDataDefNet wiz = (csiWizardDataDefNet)data;
            // Name and type are written to the object of this type at index 1 in the component.
            csiReteCanali e = (csiReteCanali)component.getObject(csiType(),1);
            e.Nome = wiz.Nome;
            e.Tipo = wiz.Tipo;

            // Impostazioni dati default
			if(!object.Equals(wiz.canale,null))
				component.setDefaultObject(wiz.canale);

            // The rain-law object is fetched as type 3122, index 1; if it is absent, all rain-law
            // fields are skipped.
            csiLeggePioggia lp = (csiLeggePioggia)component.getObject(3122,1);
            if(!object.Equals(lp,null)) {            
                // wiz.legpio is a position in LegPio._ListofTipoLeggePioggia and sets the
                // description. Only positions 0 and 1 copy coefficients: 0 fills a and n, while 1
                // fills _a, _n, a1, n1 and to. Any other position changes only the description.
                lp.Descrizione = LegPio._ListofTipoLeggePioggia[wiz.legpio];
                if(wiz.legpio == 0) {
                    lp.a = wiz.legpio1_a;
                    lp.n = wiz.legpio1_n;
                }            
                else if(wiz.legpio == 1) {
                    lp._a = wiz.legpio2_a;
                    lp._n = wiz.legpio2_n;
                    lp.a1 = wiz.legpio2_a1;
                    lp.n1 = wiz.legpio2_n1;
                    lp.to = wiz.legpio2_to;
                }                
            }
            // The whole wizard object goes to the sole sub-component, mirroring the check in
            // getWizardData.
            if(component.subComponents.Count == 1)
                component.subComponents[0].applyWizardData(data);            
		}
        // Carica i dati dal file di testo indicato
        public override bool loadExternalData(string filename) {
			if (!System.IO.File.Exists(filename))
				return false;

			System.IO.FileInfo fi = new System.IO.FileInfo(filename);
			long length = fi.Length;
			// The reader is closed in the finally block, so it is released even when parsing
			// throws.
			System.IO.StreamReader reader = new System.IO.StreamReader(@filename);
			try {
			String line = reader.ReadLine();
			int index = 0;
			while (!object.Equals(line,null)) {
				// Blank lines and lines starting with '#' are treated as comments and skipped.
				if(line.Equals("") || line[0] == '#') {
					line = reader.ReadLine();
					continue;
				}                
				// Splits on '=' and drops empty pieces. "Passo=0.2" gives two parts and is used.
				// "a=b=c" gives three parts and "Nome=" gives one, so both are ignored.
				String[] strings = line.Split(new char[] { '=' },StringSplitOptions.RemoveEmptyEntries);
				if(strings.Length == 2) {
					string name = strings[0];
					string value = strings[1];
					if(name.Equals("Nome"))
						setVar("Nome",value);
					else if(name.Equals("Tipo"))
						Tipo = value;
					else if(name.StartsWith("Affondamento"))
						Zini = Convert.ToDouble(value);
					else if(name.StartsWith("Passo"))
						deltaZ = Convert.ToDouble(value);
                        
					index++;
				}
				line = reader.ReadLine();
			}
			}
			finally {
				reader.Close();
			}
			return true;
        }

        // restituisce true se l'attributo del componente può essere utilizzato nel viewmode specificato
        // default: tutte le modalità
        public override bool isEnabledChild(string child,csiDrawMode mode) {
            // Children are enabled only in the Modello, Default or empty view mode; every other
            // view mode disables them.
            if(!mode.viewmodeName.Equals("Modello") && !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default") )
                return false;

            return true;
        }

		/// <summary>
		/// Extends the base command dictionary, or a new one when the base returns null. Entries
		/// are keyed by title, so a title the base already holds would make Add throw.
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands() {
			Dictionary<string,csiActionCommand> list = base.getCommands();
			if (list == null)
				list = new Dictionary<string,csiActionCommand>();
			csiActionCommand cmd;
            // Definisci Profilo is added when CheckFlag passes for GR.7; its action number is the
            // entry count before it plus one.
            if(csiActionCommand.CheckFlag(component,this,"GR.7",false)) {
                cmd = new csiActionCommand(component, this);							// define profile
                cmd.cmd = (int)cmRef.cmLink;
                cmd.cmd_cad = (int)cmCAD.acLink;
                cmd.ot_type = csiType();								// tipo dell'ogg
                cmd.objID = ID;											// identificativo dell'ogg
                cmd.icon = 328;
                cmd.action = list.Count + 1;
                cmd.title = "Definisci Profilo";
                cmd.bCADView = true;
                list.Add(cmd.title,cmd);
            }
            // The Calcolo command uses the same condition as the Verifica idraulica view mode and
            // its enable test in isEnabledCommand, so command, mode and enablement stay in step.
            if((csiTaskManager.isSS() && getExt().Equals("can")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.4"))) {
                cmd = new csiActionCommand(component, this);							// esegui calcolo
                cmd.cmd = (int)cmRef.cmObj;
                cmd.ot_type = 3133;
                cmd.objID = 1;
                cmd.icon = 1055;
                cmd.title = "Calcolo";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                list.Add(cmd.title,cmd);
            }            
            // Progetto and Computo are offered only under isEI and get no explicit action number.
            if(csiTaskManager.isEI()) {
                cmd = new csiActionCommand(component, this);							// progetto
                cmd.cmd = (int)cmRef.cmObj;
                cmd.ot_type = 0xC7E;
                cmd.objID = 1;
                cmd.icon = 1192;
                cmd.title = "Progetto";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataTreeView = true;
                list.Add(cmd.title,cmd);
                
                cmd = new csiActionCommand(component, this);							// computo
                cmd.cmd = (int)cmRef.cmObj;
                cmd.ot_type = 0xF8;
                cmd.objID = 1;
                cmd.icon = 270;
                cmd.title = "Computo";
                cmd.bDataEditView = true;
                cmd.bDataTreeView = true;
                list.Add(cmd.title,cmd);
            } 
            return list;		
		}

        /// <summary>
        /// Tests the view mode first, then the title. Most title tests are substring checks, so any
        /// title containing Proprietà or Check is enabled in every mode listed here. A view mode
        /// not listed enables every command.
        /// </summary>
        public override bool isEnabledCommand(string title,csiDrawMode mode) {
            if(mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default")) {
                if(title.Contains("Proprietà"))
                    return true;			
                else if(title.Contains("Check"))		
                    return true;			
                else if(title.Contains("schema"))		
                    return true;			
                else if(title.Equals("Crea Profilo semplificato"))		
                    return csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.7");			
                else 
                    return false;
            }
            else if(mode.viewmodeName.Equals("Definizione profili")) {
                // In profile definition mode, Definisci Profilo also needs at least one object of
                // type 127 in the component.
                if(title.Contains("Proprietà"))
                    return true;			
                else if(title.Contains("Check"))		
                    return true;			
                else if(title.Equals("Definisci Profilo") && component.getDataCount(127) > 0)	
                    return csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.7");			
                else 
                    return false;
            }
            else if(mode.viewmodeName.StartsWith("Verifica idraulica")) {
                // Verifica idraulica modes are matched by prefix, and Calcolo repeats the
                // condition used in getCommands.
                if(title.Contains("Proprietà"))
                    return true;			
                else if(title.Contains("Check"))		
                    return true;
                else if(title.Contains("Vertici"))		
                    return true;
                else if(title.Contains("Calcolo"))		
                    return (csiTaskManager.isSS() && getExt().Equals("can")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.4"));			
                else 
                    return false;
            }
            else if(mode.viewmodeName.StartsWith("Verifica statica")) {
                if(title.Contains("Proprietà"))
                    return true;			
                else if(title.Contains("Check"))
                    return true;			
                else 
                    return false;
			}			
            else if(mode.viewmodeName.Equals("Analisi")) {
                if(title.Contains("Proprietà"))
                    return true;			
                else if(title.Contains("Check"))		
                    return true;			
                else if(title.Contains("Analisi"))		
                    return true;			
                else if(title.Contains("Esplora"))		
                    return true;			
                else 
                    return false;
			}			
            else if(mode.viewmodeName.Equals("Progetto")) {
                if(title.Contains("Proprietà"))
                    return true;			
                else if(title.Contains("Check"))		
                    return true;			
                else if(title.Contains("Progetto"))		
                    return true;			
                else if(title.Contains("Esplora"))		
                    return true;			
                else 
                    return false;
			}			
            else
                return true;
        }

        /// <summary>
        /// Every view mode is reported as enabled for this type.
        /// </summary>
        public override bool isEnabledViewMode(string title,csiDrawMode mode) { return true; }

		// esecuzione azione remota
		// action: 0 = genrico esegui; altro: eseguito comando di menu
        // params: parametri passati dal chiamante in funzione del comando;
        public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3) {
			// Maps the action number back to a title through a freshly built getCommands list, so
			// the numbering must match what getCommands produces.
			string title = component.getCommandKey(getCommands(),action);			
			// Any title containing Check is forwarded to the component's check command.
			if(title.Contains("Check")) {
				component.ExecuteAction(this,(int)cmRef.cmChecks);
                return true;            
			}            
            else if(title.Equals("Definisci Profilo")) {
				// Creates an open-channel profile with an empty string and the caller's param3.
				// The success message appears only when a profile comes back, and the action
				// counts as handled either way.
				csiProfilo profilo = csiProfilo.add(component,(int)sezType.srOpenChannel,"",param3);
                if(profilo != null)
                    csiActionCommand.ShowMessage(component,this,"Profilo <" + profilo.Nome + "> creato con successo");
                return true;           
            }
            else
                return base.ExecuteAction(sender,action,param1,param2,param3);
        }

        // calcolo lunghezze e pendenze
        public void checkLunghezzePendenzeCalcolo() {
            // When automatic length or slope is on, each channel's Lunghezza is copied into
            // lunghezza_calc and its pendenza into pendenza_calc. printRelazioneCalcolo runs this
            // first so that the report uses current values.
            if(LungCalcAutom || PendCalcAutom) {
                csiObject[] list = component.getObjects(127);			// canali della rete
                foreach(csiObject ogg in list) {
                    csiCanale canale = ogg as csiCanale;
                    if(LungCalcAutom)
                        canale.setVar("lunghezza_calc",canale.Lunghezza);
                    if(PendCalcAutom)
                        canale.setVar("pendenza_calc",canale.pendenza);
                }            
            }
        }
		
		// #typestart#
		// type=double;um=m;step=0.1;min=0;max=10
		[Range("[0;10]"),
		SdMAttribute(uSdM.m,uSdM.m),
		DisplayName("Affondamento dei canali"),
		Description("Affondamento di default del primo vertice del canale (quota scorrimento)"),
		Category("M) Modellazione")]
		public double Zini {
			get { return getVarD("Zini"); }
			// Stores only values accepted by checkRange (declared range 0 to 10 m); otherwise the
			// old value stays and showRange is called.
			set { if(checkRange("Zini",value))setVar("Zini",value);else showRange("Zini"); }
		}
		// #typestart#
		// type=double;um=m;step=0.1;min=0;max=1
		[Range("[0;1]"),
		SdMAttribute(uSdM.m,uSdM.m),
		DisplayName("Passo di elevazione del canale"),
		Description("Passo di elevazione con i comandi sposta giù/su"),
		Category("M) Modellazione")]
		public double deltaZ {
			get { return getVarD("deltaZ"); }
			// Same guarded pattern as Zini, with a declared range of 0 to 1 m.
			set { if(checkRange("deltaZ",value))setVar("deltaZ",value);else showRange("deltaZ"); }
		}
		
		public override void draw(csiDrawMode mode) {
			// These are static fields on csiEMTrasporto, so they are reset to null before each
			// draw of this network.
			csiEMTrasporto.territorio = null;
			csiEMTrasporto.rif = null;
			base.draw(mode);
		}

        // Stampa
        public override string printDocument(int index,string title,int mode) {
            string basepath = component.getOutputPath();
            // Template path is the output path, then the model extension minus its first
            // character, then \object.Template.<index>.docx. Example: extension ".can" and index 1
            // give <output>can\object.Template.1.docx.
            string template = basepath + component.getModelExt().Substring(1) + "\\" + @"object.Template." + index.ToString() + @".docx";
            csiActionCommand ofrmStatus = new csiActionCommand(component,this);
            // Only indices 1 and 5 start a print, and every path returns an empty string; the
            // report delegate is handed to PrintProcess.
            switch(index) {
				case 1:
                    // If the network is not yet calculated, the user must confirm; answering no
                    // cancels the print.
                    if(!component.bCalculate)
                        if(!csiActionCommand.ShowQueryYesNo(component,this,"La rete non è calcolata. Continuare?"))
                            return "";
                    ofrmStatus.PrintProcess(title,new csiPrintDocument.printDocDelegate(printRelazioneCalcolo),template,mode);
                    break;
                case 5:
                    ofrmStatus.PrintProcess(title,new csiPrintDocument.printDocDelegate(printRelazioneLeggePioggia),template,mode);
                    break;
            }
            return "";
        }
       
        // Stampa relazione di calcolo
        public string printRelazioneCalcolo(string template,int mode) {
            // Progress is reported through component.printProcess (0 to 100) and
            // printProcessLabel. Returns the final file path, the temporary output path if copying
            // fails, or an empty string when a required object, compartment or template is
            // missing.
            component.printProcess = 0;
			component.printProcessLabel = "Check tipologie...";
            checkLunghezzePendenzeCalcolo();
            component.printProcess = 5;
            component.printProcessLabel = "Legge di pioggia...";
			
            string basepath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
			
            // Needs the object of type 3133, from which Metodo, FormulaQ and Formula are read, and
            // the rain law; without either the report stops with an empty string.
            csiObject dcalc = component.getObject(3133,1);					// metodo di calcolo
            if(object.Equals(dcalc,null))
                return "";
            csiLeggePioggia leg = component.getObject(3122,1) as csiLeggePioggia;
            if(object.Equals(leg,null))
                return "";            
            // The rain-law template is chosen by the position of the description in the type list.
            // Position 2 gives LeggePioggia2.docx, while position 4 needs a compartment-specific
            // file instead.
            int tipolegge = ExtStrings.indexOf(leg.Descrizione,LegPio._ListofTipoLeggePioggia); 			
            component.printProcess = 10;
            String tlegge = "";
            if(tipolegge != 4)
                tlegge = basepath + "LeggePioggia" + tipolegge.ToString() + ".docx";
            else {
                // One is subtracted from the position, so the list's first entry maps to -1 and is
                // rejected as unknown. Position 3 gives LeggePioggia4_2.docx.
                int icomp = ExtStrings.indexOf(leg.Compartimento,LegPio._ListofCompartimenti) - 1;									
                if(icomp == -1) {
                    csiActionCommand.ShowMessage(component,this,"Compartimento sconosciuto: " + leg.Compartimento);
                    return "";
                }
                tlegge = basepath + @"LeggePioggia4_" + icomp.ToString() + ".docx";
            }
            // A missing rain-law template stops the report with a message.
            if(!System.IO.File.Exists(tlegge)) {
                csiActionCommand.ShowMessage(component,this,"Impossibile trovare il template: " + tlegge);
                return "";
            }
            component.printProcess = 15;
            
            // converto legge pioggia 
            csiPrintDocument ofrmPrint = new csiPrintDocument(component,"LeggePioggia",leg.index);
            // The rain-law template is rendered, then copied over LeggePioggia.docx in the same
            // folder, replacing any earlier copy.
            ofrmPrint.setFormatExt("docx");
            ofrmPrint.open(tlegge);
            ofrmPrint.expandTables(true);
            ofrmPrint.convertText();
            ofrmPrint.close();
            // copia file legge pioggia
            System.IO.File.Copy(ofrmPrint.getOutput(),basepath + "LeggePioggia.docx",true);
		
            //scelgo metodo di calcolo
            component.printProcessLabel = "Metodo di calcolo...";
			// Method and flow formula are positions in DefNet lists, and the matching fragment is
			// copied to Metodo.docx. Metodo_3 copies Metodo4.docx, and Metodo_4 picks Metodo3a to
			// 3d by FormulaQ. Without a match, Metodo.docx is not rewritten and keeps any earlier
			// content.
			int metodo = ExtStrings.indexOf(dcalc.getVarS("Metodo"),DefNet._ListofMetodo);
			int formulaq = ExtStrings.indexOf(dcalc.getVarS("FormulaQ"),DefNet._ListofFormulaQ);
            if(metodo == (int)DefNet.metCalcolo.Metodo_1)
                System.IO.File.Copy(basepath + "Metodo1.docx",basepath + "Metodo.docx",true);
            else if(metodo == (int)DefNet.metCalcolo.Metodo_2)
                System.IO.File.Copy(basepath + "Metodo2.docx",basepath + "Metodo.docx",true);                                     
            else if(metodo == (int)DefNet.metCalcolo.Metodo_3)
                System.IO.File.Copy(basepath + "Metodo4.docx",basepath + "Metodo.docx",true);                                     
            else if(metodo == (int)DefNet.metCalcolo.Metodo_4) {
                if(formulaq == (int)DefNet.fttCoefficienteMinimi.Metodo_3a)
                    System.IO.File.Copy(basepath + "Metodo3a.docx",basepath + "Metodo.docx",true);                                     
                else if(formulaq == (int)DefNet.fttCoefficienteMinimi.Metodo_3b)
                    System.IO.File.Copy(basepath + "Metodo3b.docx",basepath + "Metodo.docx",true);                                     
                else if(formulaq == (int)DefNet.fttCoefficienteMinimi.Metodo_3c)
                    System.IO.File.Copy(basepath + "Metodo3c.docx",basepath + "Metodo.docx",true);                                     
                else if(formulaq == (int)DefNet.fttCoefficienteMinimi.Metodo_3d)
                    System.IO.File.Copy(basepath + "Metodo3d.docx",basepath + "Metodo.docx",true);                                     
            }
		
            // formula di resistenza			
            component.printProcessLabel = "Formula di resistenza...";
			int formula = ExtStrings.indexOf(dcalc.getVarS("Formula"),DefNet._ListofFormula);
            // The fragment is picked by the Formula position, e.g. position 1 copies
            // formulaResistenza1.docx; if the source file is missing, File.Copy throws.
            System.IO.File.Copy(basepath + "formulaResistenza"+formula.ToString()+".docx",basepath + "formulaResistenza.docx",true);
			
            // stampo tipologie utilizzate
            component.ClearUtilizzoTipologie();
            // Usage flags are cleared on the component and on its type sub-component before the
            // loop below marks the shapes that are used.
            if(!object.Equals(component.cmpTipologie,null))
                component.cmpTipologie.ClearUtilizzoTipologie();
            // check file tipologie
            string[] filenames = new string[] { "Rettangolare aperta","Trapezia","Poligonale aperta" };

            // For each of the three shape names whose list template exists, usage is marked for
            // Canale. The template is rendered with filter 208 Utilizzata=true and saved as
            // <shape>.docx; shapes without a template are skipped.
            foreach(string filename in filenames) {
                string ftipologia = basepath + "list.Tipologia.Forma2D." + filename + ".docx";
                if(System.IO.File.Exists(ftipologia)) {			             
                    component.UpdateUtilizzoTipologie(filename,"Canale");
                    csiPrintDocument ofrmPrintTipologia = new csiPrintDocument(component,"Tipologia",1);
                    ofrmPrintTipologia.setFormatExt("docx");
                    ofrmPrintTipologia.addFilter(208,"Utilizzata=true");
                    ofrmPrintTipologia.open(ftipologia);
                    ofrmPrintTipologia.expandTables(true);
                    ofrmPrintTipologia.convertText();
                    ofrmPrintTipologia.close();
                    // copia file tipologia
                    System.IO.File.Copy(ofrmPrintTipologia.getOutput(),basepath + filename + ".docx",true);
                }
            }
            component.printProcess = 20;
            csiPrintDocument ofrmPrint2 = new csiPrintDocument(component,"ReteDeflusso",index);
            // The format comes from configuration: Document.ViewFormat (default pdf), replaced by
            // Document.EditFormat (default docx) when mode is 1.
            ofrmPrint2.setFormatExt(csiConfig.getValue("Document.ViewFormat","pdf"));
            if(mode == 1)
                ofrmPrint2.setFormatExt(csiConfig.getValue("Document.EditFormat","docx"));
            // The final name joins active file name parts 3 and 2, then ".Relazione di calcolo."
            // and the chosen extension.
            string output = component.getActiveFileName(3) + component.getActiveFileName(2);
            output += ".Relazione di calcolo."+ofrmPrint2.formatExt;
            // The main template is opened with basepath, the folder where every fragment above was
            // written.
            if(ofrmPrint2.open(template,basepath,null)) {
                component.printProcessLabel = "Inclusione file...";
                ofrmPrint2.checkInclude();			
                component.printProcess = 25;
                component.printProcessLabel = "Conversione blocchi...";
                ofrmPrint2.expandBlocks();
                component.printProcess = 30;
                component.printProcessLabel = "Conversione tabelle...";
                ofrmPrint2.expandTables(true);
                component.printProcess = 70;
                component.printProcessLabel = "Conversione testo...";
                ofrmPrint2.convertText();
                component.printProcess = 90;								
                component.printProcessLabel = "Chiusura...";
                ofrmPrint2.close();
                component.printProcess = 100;                
                // Copies the generated file to the final name and deletes the temporary one; if
                // either step throws, the temporary path is returned instead.
                try {
                    System.IO.File.Copy(ofrmPrint2.getOutput(),output,true);
                    System.IO.File.Delete(ofrmPrint2.getOutput());
                    return output;
                }
                catch {
                    return ofrmPrint2.getOutput();
                }                
            }
            else {
                // When the template cannot be opened, progress is set to 100 with an error label
                // and an empty string is returned.
                component.printProcessLabel = "Impossibile creare il documento";                
                component.printProcess = 100;
            }
            return "";
        }

        /// <summary>
        /// Renders the rain-law report straight from the template and returns an empty string when
        /// there is no rain-law object. mode 0 uses the view format and any other mode the edit
        /// format.
        /// </summary>
        public string printRelazioneLeggePioggia(string template,int mode) {            
            csiLeggePioggia leg = component.getObject(3122,1) as csiLeggePioggia;
            if(object.Equals(leg,null))
                return "";
            // A station of type 5012 whose Nome equals the rain law's Stazione becomes the current
            // object before rendering; if none is found, the current object is left unchanged.
            csiStazionePioggia stazione = component.getObject(5012,"Nome",leg.Stazione) as csiStazionePioggia;
            if(!object.Equals(stazione,null))
                component.setCurrentObject(5012,stazione.index);
            csiPrintDocument ofrmPrintLegge = new csiPrintDocument(component,"LeggePioggia",1);
            if(mode == 0)
                ofrmPrintLegge.setFormatExt(csiConfig.getValue("Document.ViewFormat","pdf"));
            else
                ofrmPrintLegge.setFormatExt(csiConfig.getValue("Document.EditFormat","docx"));
            string output = component.getActiveFileName(3) + component.getActiveFileName(2);
            output += ".Relazione legge di pioggia."+ofrmPrintLegge.formatExt;
            ofrmPrintLegge.open(template);
            // This report advances progress through setProcess rather than component.printProcess.
            ofrmPrintLegge.setProcess(30);
            ofrmPrintLegge.testConditionalBlocks();
            ofrmPrintLegge.setProcess(50);
            ofrmPrintLegge.expandBlocks();
            ofrmPrintLegge.setProcess(60);
            ofrmPrintLegge.expandTables(true);
            ofrmPrintLegge.setProcess(80);
			ofrmPrintLegge.convertText();
            ofrmPrintLegge.trim();
            ofrmPrintLegge.setProcess(100);
            ofrmPrintLegge.close();            
            // Same copy-then-delete step as the calculation report, falling back to the temporary
            // path on failure.
            try {
                System.IO.File.Copy(ofrmPrintLegge.getOutput(),output,true);
                System.IO.File.Delete(ofrmPrintLegge.getOutput());
                return output;
            }
            catch {
                return ofrmPrintLegge.getOutput();
            }                
        }
    }
}
