/*
 * Defines the road-network object type, a csiReteTrasporto subclass with type code 3183. It offers
 * the Modello and Planimetria plan modes and an Analizza command that runs AnalisiTracciati on the
 * component. check walks each road (type 192) and that road's route elements (type 198, matched by
 * name). It writes limits from Strade helpers into the component messages and warns on straights
 * outside the length range or circular curves below the minimum radius. Property hiding, recalc
 * and draw adjust base behaviour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace selbeZa {
    /*
	classe principale di tipo delle reti aperte in pressione di tipo viabilità
    indice 3183; gruppo OT: trasporto       
    */
    public class csiReteStradale : csiReteTrasporto {
        public csiReteStradale(csiComponent component):base(component) { }
        public csiReteStradale(csiComponent component,int index) : base(component,index) { init(); }
        /// <summary>
        /// Lets the caller skip init by passing false; the two-argument overload always calls init
        /// and the one-argument overload never does.
        /// </summary>
        public csiReteStradale(csiComponent component,int index,bool bInit) : base(component,index) { if(bInit) init(); }

        public override void init() {
            base.init();

            _ListofTipo = Strade._ListofTipoRete;
        }

        // Imposta i valori di default di tipo,strutture,componenti links etc associati.
		public override void setDefault(){
			base.setDefault();
        }

        // Decodifica l'oggetto corrente
        public override string objectName() {return "ReteStradale"; }
        // Identifica l'oggetto in modo univoco
        public override int csiType() { return 3183; }
        
        // modo icon: nil=0,selected=1,removed=2,solved=3
        public override int getIcon(int mode) { return 1251; }

        /// <summary>
        /// Only the plan draw mode has view modes, Modello and Planimetria; any other mode gets an
        /// empty list.
        /// </summary>
        public override List<string> getViewMode(int drawmode) {
            List<string> ret = new List<string>();
            if(drawmode == (int)viewModeType.Plan) {
                ret.Add("Modello");
                ret.Add("Planimetria");
            }
            return ret;
        }

        public override List<csiObjectMsgLink> check() {
            // Messages are cleared first, so the returned component.messages holds only this
            // check's output.
            component.clearMessages();		// resetta messaggi
            component.addMessage("CHECK NORMATIVA");
            component.addMessage("-check elementi di tracciato");

             // checka tutti i tracciati
            csiObject[] strade = component.getObjects(192);
            if(strade != null) {
                foreach(csiObject ogg in strade) {
                    csiStrada strada = ogg as csiStrada;
                    component.addMessage("STRADA: " + strada.Nome);
                    component.addMessage("Vp max: " + strada.Vmax.ToString());
                    component.addMessage("Vp min: " + strada.Vmin.ToString());
                    // Straight-length limits depend only on Vmax, and radius limits on Tipo and
                    // Ambito. RStar and R25 are only reported; the element tests use lmin, lmax
                    // and rmin.
                    double lmax = Strade.getLRmax(strada.Vmax);
                    double lmin = Strade.getLRmin(strada.Vmax);
                    double rmin = Strade.getRmin(strada.Tipo,strada.Ambito);
                    double rststar = Strade.getRstar(strada.Tipo,strada.Ambito);
                    double r25 = Strade.getR25(strada.Tipo,strada.Ambito);
                    component.addMessage("Lrettifilo min: " + ExtConvert.ToString(lmin));
                    component.addMessage("Lrettifilo max: " + ExtConvert.ToString(lmax));
                    component.addMessage("Rmin: " + ExtConvert.ToString(rmin));
                    component.addMessage("RStar: " + ExtConvert.ToString(rststar));
                    component.addMessage("R25: " + ExtConvert.ToString(r25));
                    // check elementi
                    csiObject[] elementi = component.getObjects(198,"Elemento",strada.Nome);
                    if(elementi != null) {
                        foreach(csiObject olmt in elementi) {
                            csiElementoTracciato elmt = olmt as csiElementoTracciato;
                            // Type names are compared exactly and case-sensitively, and other
                            // element types are not tested. Example: with lmin 50 and lmax 2000, a
                            // 40 m straight gets one warning and a 300 m straight gets none.
                            if(elmt.Tipo.Equals("rettifilo")) {
                                if(elmt.Lunghezza < lmin)
                                    component.addWarning(new csiObjectMsgLink("il rettifilo ha una lunghezza inferiore a quella minima: " + ExtConvert.ToString(elmt.Lunghezza),elmt.csiType(),elmt.ID));
                                if(elmt.Lunghezza > lmax)
                                    component.addWarning(new csiObjectMsgLink("il rettifilo ha una lunghezza superiore a quella massima: " + ExtConvert.ToString(elmt.Lunghezza),elmt.csiType(),elmt.ID));
                            }
                            else if(elmt.Tipo.Equals("curva circolare")) {
                                if(elmt.Raggio < rmin)
                                    component.addWarning(new csiObjectMsgLink("la curva circolare ha un raggio inferiore a quello minimo: " + ExtConvert.ToString(elmt.Raggio),elmt.csiType(),elmt.ID));
                            }
                        }
                    }
                }
            }
            return component.messages;     // -> restituito dalla procedura                                    
        }

        public override bool recalc(string name) {
            // Recalculation is needed when the base asks for it or when the changed name is Rete.
            if(base.recalc(name))
                return true;
            if(name.Equals("Rete"))
                return true;
            else
                return false;
        }
        
        // recupera i nomi delle proprietà da nascondere all'editor
        public override string[] getHideProperties() {
            // Starts from the base hidden list, adds LungCalcAutom and PendCalcAutom, and makes
            // LargSezione and NPuntiSezione visible if the base had hidden them.
            List<string> strings = new List<string>(base.getHideProperties());
            strings.AddRange(new string[] { "LungCalcAutom","PendCalcAutom" });
            strings.Remove("LargSezione");
            strings.Remove("NPuntiSezione");
            return strings.ToArray();
        }

        public override Dictionary<string,csiActionCommand> getCommands() {
            Dictionary<string,csiActionCommand> list = base.getCommands();
            if(object.Equals(list,null))
                list = new Dictionary<string,csiActionCommand>();
            csiActionCommand cmd;
            cmd = new csiActionCommand(component,this);							// analisi tracciati
            // The command number is the entry count before it plus one, and bSend2obj marks it for
            // delivery to this object.
            cmd.cmd = list.Count+1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();						// tipo dell'ogg
            cmd.objID = ID;							// identificativo dell'ogg
            cmd.icon = 1191;
            cmd.title = "Analizza";
            cmd.tooltip = "Analizza tracciati";
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;         
            list.Add(cmd.title,cmd);
            return list;		
        }

		// esecuzione azione remota
		// action: 0 = genrico esegui; altro: eseguito comando di menu
        // params: parametri passati dal chiamante in funzione del comando;
        public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3) {
			string cmd = component.getCommandKey(getCommands(),action);          
			// Any title starting with Analizza runs the analysis through CalculateProcess with
			// argument 0; all other actions go to the base.
			if(cmd.StartsWith("Analizza")) {
				csiActionCommand ofrmStatus = new csiActionCommand(component,sender);
                // The component is cast to csiRoadNet, and any other component type throws
                // InvalidCastException.
                ofrmStatus.CalculateProcess("Calcola",new executeProcess2DelegateI(((csiRoadNet)component).AnalisiTracciati),0);
                return true;
            }
            return base.ExecuteAction(sender,action,param1,param2,param3);
        }
		
		// #typestart#
		// type=double;um=m;step=0.1;min=0;max=2
		[Range("[0;2]"),
		SdMAttribute(uSdM.m,uSdM.m),
		DisplayName("Quota di default"),
		Description("Quota di default per i nuovi elementi rispetto alla quota del terreno"),
		Category("M) Modellazione")]
		public double Zini {
			get { return getVarD("Zini"); }
			// Stores only values accepted by checkRange (declared range 0 to 2 m); otherwise
			// showRange is called.
			set { if(checkRange("Zini",value))setVar("Zini",value);else showRange("Zini"); }
		}
		// #typestart#
		// type=double;um=m;step=0.1;min=0;max=1
		[Range("[0;1]"),
		SdMAttribute(uSdM.m,uSdM.m),
		DisplayName("Passo di elevazione altimetrico"),
		Description("Passo di elevazione altimetrico utilizzato con i comandi sposta giù/su"),
		Category("M) Modellazione")]
		public double deltaZ {
			get { return getVarD("deltaZ"); }
			// Same guarded setter pattern, with a declared range of 0 to 1 m.
			set { if(checkRange("deltaZ",value))setVar("deltaZ",value);else showRange("deltaZ"); }
		}
		
		// Disegna l'oggetto in Vista Autocad
		public override void draw(csiDrawMode mode) {
			// In profile definition mode the base draw is skipped. Profiles with no elements or a
			// single element are passed over, and for each other profile the view switches to the
			// layer named by objectListName.
			if(getViewModeLabel(mode).Equals("Definizione profili")) {
				for(int i=1;i<=component.getDataCount((int)csiGeoObjectType.ogProfilo);i++) {
					csiProfilo profilo = component.getObject((int)csiGeoObjectType.ogProfilo,i) as csiProfilo;
					if(object.Equals(profilo.Elementi,null) || profilo.Elementi.Length <= 1)
						continue;
					mode.view.changeLayer(profilo.objectListName());
				}
			}
			else
                base.draw(mode);
        }
    }
}
