/*
 * Models a fire-fighting pipe that joins two network nodes, building on csiCondottaPressione. The
 * static add creates the data row, applies defaults, places two coordinates on the base points of
 * the origin and destination elements, stores their link names and registers the object with the
 * component. init fills the origin and destination pick-lists held in static fields of
 * csiEMTrasporto from the type codes returned by getTipiOrigine and getTipiRecapito. Tooltip text,
 * hidden properties, list columns and the command set are tailored to this pipe kind.
 * getVerificaIdraulica compares velocity V with the configured ImpiantoAntincendio.Vmax and writes
 * the outcome into the VerificaIdraulica variable.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace selbeZa
{
    /// <summary>
    /// Classe csiCondottaAntincendio : punto collegamento impianto antincendio
    /// </summary>
    public class csiCondottaAntincendio : csiCondottaPressione
    {
        /// <summary>
        /// Does not call init; add relies on this and calls createDataRow and setDefault itself, so
        /// the shared pick-lists are not rebuilt when a pipe is drawn.
        /// </summary>
        public csiCondottaAntincendio(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Always runs init, so the static origin and destination pick-lists are rebuilt each time
        /// an existing object is loaded through this constructor.
        /// </summary>
        public csiCondottaAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets the caller skip init, for example when many objects are loaded and rebuilding the
        /// shared pick-lists for each one is not wanted.
        /// </summary>
        public csiCondottaAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// init(): override, inizializza parametri variabili
        /// </summary>
        public override void init()
        {
            // The base initialisation runs first, so any value it gives bImpianti is overwritten
            // by the assignment that follows.
            base.init();
            bImpianti = true;
            // The pick-lists are static, so every call replaces them for all objects; the link
            // names offered come from the type codes listed in getTipiOrigine and getTipiRecapito.
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
        }
        /// <summary>
        /// objectName(): override, restituisce il tipo della classe
        /// </summary>
        public override string objectName()
        {
            return "CondottaAntincendio";
        }
        /// <summary>
        /// objectListName(): override, restituisce il tipo della collection
        /// </summary>
        public override string objectListName()
        {
            return "CondotteAntincendio";
        }
        /// <summary>
        /// csiType(): override, restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            // The same code is passed as a literal to getFirstTipologia in add and used as ot_type
            // of the Connetti command through csiType(), so a change here must be matched in add.
            return 573;
        }
        /// <summary>
        /// getTooltip(): override, restitusce il tolltip da assegnare al grafico
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Text is built only when viewmode is 1 or lower; every other view mode gets an empty
            // tooltip.
            string sTP = "";
            csiTipologia tp = getTipologia();            
            if (drawmode.viewmode <= 1)
            {
                sTP += "Condotta " + Nome;
                if (Disabilitato) sTP += " (disabilitata)";
                if (!Tags.Equals("")) sTP += " [" + Tags + "]";
                // The tipologia line is skipped when its name is the "(non assegnato)"
                // placeholder.
                if (!tp.Nome.Equals("(non assegnato)"))sTP += "\r\n" + tp.Nome;
                if (!tp.Descrizione.Equals("")) sTP += "\r\n" + tp.Descrizione;
                // The "0.##" format keeps at most two decimals and drops trailing zeros, so a
                // length of 12.5 prints as "L=12.5 m" and 12.0 as "L=12 m".
                sTP += "\r\nL=" + Lunghezza.ToString("0.##") + " m";
                sTP += "\r\n" + Origine + "-->" + Recapito;
                double iSlope = Math.Round(Math.Abs(DH * 1000.0 / Lunghezza), 0);
                // Qo is multiplied by 60 for the l/min label, so Qo = 2.5 is shown as "Q=150
                // l/min".
                sTP += "\r\nQ=" + (Qo * 60.0).ToString("0.##") + " l/min V=" + V.ToString("0.##") + " m/s DH=" + DH.ToString("0.##") + " mca";
            }
            return sTP;
        }
        /// <summary>
        /// isInPiano(): restituisce vero se l'oggetto appartiene al piano
        /// </summary>
        public override bool isInPiano(csiObject piano)
        {
            // Membership is an exact, case-sensitive match between the plan's Nome and this pipe's
            // Piano value.
            return (piano.getVarS("Nome").Equals(Piano));
        }
        /// <summary>
        /// getNewObjectList(): override, restituisce nuovi oggetti in base ai riferimenti dell'oggetto
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            // No creation options are offered for this pipe type.
            return null;
        }
        /// <summary>
        /// getHideProperties(): override, restituisce la lista delle proprietà da nascondere
        /// </summary>
        public override string[] getHideProperties()
        {
            // Starts from the base list so that only the Piano entry changes; List.Remove does
            // nothing if the base list does not contain it.
            List<string> lp = new List<string>(base.getHideProperties());
            lp.Remove("Piano");
            
            return lp.ToArray();
        }
        /// <summary>
        /// add(): aggiunge un oggetto alla collection dal disegno dei punti
        /// </summary>
        public static csiCondottaAntincendio add(csiComponent component, string Name, csiElement Origine, csiElement Recapito)
        {
            // Uses the constructor that skips init, so the static pick-lists are left as they are.
            csiCondottaAntincendio CA = new csiCondottaAntincendio(component);
            CA.createDataRow();
            CA.setDefault();
            // The requested name is applied only when no object of this type already uses it;
            // otherwise the name left by setDefault stays.
            if (component.getObject(CA.csiType(), "Nome", Name)==null)CA.Nome = Name;
            // The pipe is a straight two-point segment whose ends sit on the base points of the
            // origin and destination elements; saveCoords then stores the points under index 0.
            CA.coords = new point3D[2];            
            CA.coords[0] = Origine.getBasePoint();
            CA.coords[1] = Recapito.getBasePoint();
            CA.saveCoords(0, CA.coords);
            // Endpoints are kept as link-name strings, which getTooltip prints and getTipoRecapito
            // compares against "(non assegnato)".
            CA.Origine = Origine.getLinkName();
            CA.Recapito= Recapito.getLinkName();
            // Takes the first tipologia of this type found under "Materiali.tubazioni" as the
            // starting material.
            CA.Tipologia = component.getFirstTipologia(573, "Materiali.tubazioni").Nome;
            // The object is registered only after name, coordinates, links and tipologia are all
            // set.
            component.addNewObject(CA);
            return CA;
        }
        public override string getNomeFormula()
        {
            return "Hazen-Williams";
        }
        /// <summary>
        /// getTipoRecapito(): override, restituisce il tipi di linkname del recapito base
        /// </summary>
        public override int getTipoRecapito()
        {
            // Returns 0 when no destination is set; any assigned destination yields 143 whatever
            // element it actually names.
            if (Recapito.Equals("(non assegnato)")) return 0;
            else
            {
                return 143;
            }
        }
        /// <summary>
        /// getTipiOrigine(): override, restituisce la lista dei tipi delle origini
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            // Origins may be elements of types 143, 575 or 571; init turns this list into the
            // origin pick-list.
            List<int> li = new List<int>();
            li.Add(143);
            li.Add(575);
            li.Add(571);
            return li;
        }
        public override List<int> getTipiRecapito()
        {
            // Destinations accept the origin types plus 567.
            List<int> li = new List<int>();
            li.Add(143);
            li.Add(571);
            li.Add(567);
            li.Add(575);
            return li;
        }
        public override List<int> getTipoElementiInterni()
        {
            // Type 148 is the only inner element; the "Inserisci" branch of ExecuteAction loops
            // over this list to match command titles.
            List<int> li = new List<int>();
            li.Add(148);            
            return li;
        }
        public override List<int> getTipoElementiEsterni()
        {
            List<int> li = new List<int>();
            li.Add(143);
            li.Add(571);
            li.Add(575);            
            return li;
        }
        /// <summary>
        /// getVerificaIdraulica(: override, restituisce la verifica idraulica
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            // Passes when V is at most Vmax: with Vmax = 2 and V = 2.5 the status becomes
            // "Velocità troppo alta >2", while V = 2 keeps "Verifica soddisfatta"; bResult becomes
            // false only in the first case.
            csiVerificaIdraulica vh = new csiVerificaIdraulica();
            vh.V = V;
            vh.Vmax = csiParser.resolveD(component, "ImpiantoAntincendio.Vmax");                        
            vh.bResult = true; vh.status = "Verifica soddisfatta";            
            bool vdh = (vh.V > vh.Vmax);            
            if (vdh) { vh.bResult = false; vh.status = "Velocità troppo alta >" + vh.Vmax.ToString(); }
            // The status is also stored in the object's VerificaIdraulica variable, so that value
            // reflects the latest check.
            setVarS("VerificaIdraulica", vh.status);            
            return vh;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For list command 1 in mode 0, the grid shows these five columns in this order.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Lunghezza;Qo;Stile";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands that do not apply to this pipe are dropped from the base set; Remove on a
            // key that is absent has no effect, so the list holds whatever the base returns.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (cmds == null) cmds = new Dictionary<string, csiActionCommand>();            
            cmds.Remove("Inserisci elemento interno");
            cmds.Remove("Visualizza elementi interni");
            cmds.Remove("Collega al precedente");
            cmds.Remove("Allinea al precedente");
            cmds.Remove("Sezione trasversale");
            cmds.Remove("Disegna profilo");
            cmds.Remove("Sposta su");
            cmds.Remove("Sposta giù");
            csiActionCommand cL = new csiActionCommand(component, this);            
            // The command number is one past the count left after removal, for example 6 when five
            // commands remain; ExecuteAction later finds it again by title through getCommandKey.
            cL.bSend2obj = true; cL.cmd = cmds.Count + 1; cL.ot_type = csiType(); cL.title = "Connetti"; cL.bMultipleAction = true; cL.bRefreshView = false;
            cmds.Add(cL.title, cL);
            return cmds;
        }
        public override bool isEnabledInView(csiObject view)
        {
            // In a view of type 400, which is cast to csiPiano, the pipe is enabled only on
            // external plans; every other view enables it.
            if (view.csiType() == 400) return ((csiPiano)view).bEsterno;
            else return true;
        }
        /// <summary>
        /// ExecuteAction(): override, esegue l'azione specifica
        /// </summary>            
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {         
            // The action number is mapped back to a title using a freshly built command
            // dictionary, so getCommands must produce the same numbering each time it is called.
            string cmd_name = component.getCommandKey(getCommands(), action);
            // Connetti is handled here by returning true, so the base implementation never
            // receives it.
            if (cmd_name.StartsWith("Connetti"))
            {                
                return true;
            }
            else if (cmd_name.StartsWith("Inserisci"))
            {
                IEdsView view = (IEdsView)sender;
                // A command matches when its title equals "Inserisci " followed by the objectName
                // of one of the inner element types; inner types that resolve to no object are
                // skipped.
                foreach (int i in getTipoElementiInterni())
                {
                    csiObject obj = component.getObject(i);
                    if (obj != null)
                        if (("Inserisci " + obj.objectName()).Equals(cmd_name))
                        {
                            int tV = view.getTypeView();
                            switch (tV)
                            {
                                case 1:
                                    {
                                        // In view type 1 the insertion is delegated to component
                                        // action 187, passing the inner type, this pipe's type and
                                        // its ID as text, and the pipe is then redrawn.
                                        component.ExecuteAction(sender, 187, i, csiType(), ID.ToString());
                                        csiActionCommand.Redraw(component, sender, csiType(), ID);
                                        break;
                                    }                                    
                                case 2:
                                case 3:
                                    {
                                        string rq = csiActionCommand.getInputNumber(component, this, "Quantità", "[1;5]", "1");
                                        // An empty answer to the quantity prompt, limited to the
                                        // range 1 to 5, ends the command before the fitting type
                                        // is asked for.
                                        if (rq.Equals("")) return true;
                                        string tp = csiActionCommand.getInputList(component, this, "Tipo", new string[] { "Curva45", "Curva90", "Curva90L", "Pezzo a T" }, "Curva45");
                                        try
                                        {
                                            int nH = Convert.ToInt16(rq);
                                            if (nH > 0)
                                            {                                                
                                                
                                            }
                                        }
                                        catch { }
                                        break;
                                    }                                    
                            }
                        }
                }
                // True is returned even when no inner type matched the command title.
                return true;
            }
            else if (cmd_name.StartsWith("Visualizza"))
            {
                // Inner elements are rebuilt before the list command of type 210 opens, so the
                // list shows the current state.
                makeElementiInterni();
                csiActionCommand cmdListRef = new csiActionCommand(component, this);
                cmdListRef.cmd = 1; cmdListRef.ot_type = 210;
                cmdListRef.title = "Elementi interni a " + getLinkName();
                component.switchCommand(cmdListRef);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// onBeforeGraphCreate(): override, imposta stile e tipologia di default del nuovo oggetto
        /// </summary>        
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Applies only when the request carries an action command with an object attached.
            if (req.ac != null && req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "CondottaAntincendio");
                // Stile is always overwritten, while Tipologia defaults to AZ25 only when it is
                // still empty.
                if (req.ac.csiObj.getVarS("Tipologia").Equals("")) req.ac.csiObj.setVar("Tipologia", "AZ25");
            }
        }
        /// <summary>
        /// Extra length from fittings and valves, stored in the La variable and shown in metres or
        /// feet according to the unit attribute.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza aggiuntiva"), Description("Lunghezza aggiuntiva in funzione degli accessori (pezzi speciali e valvole) presenti in linea"), Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double La { get { return getVarD("La"); } set { setVar("La", value); } }
    }
}
