/*
 * Checks a concrete anchor block on a pressurised pipe, keeping every input and result as a named
 * variable through getVar/setVar on the inherited data row. Inputs come from the property grid,
 * from defaults, and from find, where a soil pick copies phi, coesione and unit weight.
 * ExecuteAction sends property changes and the Aggiorna command to recalc, which works out
 * geometry, loads, moments and bearing capacity and writes the sliding, overturning and bearing
 * ratios and verdict strings back into the row. calcSpintaPassiva, calcMStab, calcMrib and
 * calcQlim read values that recalc stores first, so the order of recalc's writes matters. draw
 * renders plan, section or 3D views from the stored values, and printRelazioneCalcolo fills a
 * document template chosen by the soil flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Classe per la gestione della verifica di un blocco di ancoraggio
    /// </summary>
    public class csiVerificaBloccoAncoraggio : csiObject
    {
        #region Constructor
        /// <summary>
        /// Crea un nuovo oggetto su un archivio
        /// </summary>
        /// <param name="component">Componente</param>
        public csiVerificaBloccoAncoraggio(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="index">Index</param>
        public csiVerificaBloccoAncoraggio(csiComponent component, int index) : base(component, index)
        {
            // Unlike the one-argument constructor, this one runs init, which fills the soil list
            // and fetches the csiProgettoBlocchiAncoraggio and csiCombinazioneCaricoGEO objects.
            init();
        }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="index">Index</param>
        /// <param name="bInit"></param>
        public csiVerificaBloccoAncoraggio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // With bInit false, init is skipped and combGEO stays null until init is called;
            // recalc reads combGEO before it computes anything.
            if (bInit) init();
        }

        /// <summary>
        /// Inizializzazione proprietà dell'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
            // _ListofTerreni is static, so every init refills the one list shared by all
            // instances.
            _ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", false);
            // Both lookups ask for index 1 of the given type numbers; combGEO later supplies the
            // coefficients that recalc loads into SL.
            progetto = (csiProgettoBlocchiAncoraggio)component.getObject(5061, 1);
            combGEO = (csiCombinazioneCaricoGEO)component.getObject(140, 1);
        }

        /// <summary>
        /// Assegna valori di default all'oggetto
        /// </summary>
        public override void setDefault()
        {
            // Values are taken through copyFrom from whatever component.getObject(csiType())
            // returns, and only then is Nome replaced by the next free name with prefix "VER", so
            // a copied Nome never survives.
            base.setDefault();

            //Valori di default da database relativi all'oggetto
            copyFrom(component.getObject(csiType()));

            //Assegna valori di default per questi parametri se non vengono assegnati da database
            this.Nome = component.getNextName(csiType(), "VER");
        }
        #endregion
        #region Statics
        /// <summary>
        /// Assegna valori di default all'oggetto
        /// </summary>
        public static void setDefault(csiComponent component)
        {
            // Fetches the object of type 3241, the number csiType returns, builds a fresh row for
            // it, initialises it, applies the instance defaults and sets diametro to 500 before
            // handing it to setDefaultObject; if no object comes back nothing happens.
            csiVerificaBloccoAncoraggio oObj = (csiVerificaBloccoAncoraggio)component.getObject(3241);
            if (!Object.Equals(oObj, null))
            {
                oObj.createDataRow(false);
                oObj.init();
                oObj.setDefault();
                oObj.diametro = 500;
                component.setDefaultObject(oObj);
            }
        }
        #endregion
        #region Generic Overrides

        /// <summary>
        /// Nome della classe
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VerificaBloccoAncoraggio";
        }

        /// <summary>
        /// Classe della classe
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 3241;
        }

        /// <summary>
        /// Restituisce l'icona dell'oggetto
        /// </summary>
        /// <param name="mode">
        /// 0 = modalità normale
        /// 1 = modalità vuoto
        /// </param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1128;
        }

        /// <summary>
        /// Restituisce se l'oggetto è abilitato a determinate operazioni
        /// </summary>
        /// <param name="mode">Modalità di controllo</param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert, a name already used by an object of this type fails the check; in any
            // mode an empty Nome fails; otherwise it passes. The duplicate test runs only for
            // insert, so other modes do not test the name for clashes.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0)) return csiCheck.getFalse("Verifica già presente. Modificare il nome");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// Copies the geometry, pipe and soil inputs one by one after base.copyFrom. Fields not
        /// named here, such as coesione, Pt, TipoPosizione, InRelazione and the two soil flags, are
        /// not set by this method itself.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is any other csiObject subtype.
            csiVerificaBloccoAncoraggio csiObjTo = (csiVerificaBloccoAncoraggio)csiObj;
            this.Link = csiObjTo.Link;
            this.Nome = csiObjTo.Nome;
            this.Descrizione = csiObjTo.Descrizione;
            this.h = csiObjTo.h;
            this.H = csiObjTo.H;
            this.Ss = csiObjTo.Ss;
            this.Si = csiObjTo.Si;
            this.hs = csiObjTo.hs;
            this.hi = csiObjTo.hi;
            this.Lmax = csiObjTo.Lmax;
            this.Lmin = csiObjTo.Lmin;
            this.Pc = csiObjTo.Pc;
            this.diametro = csiObjTo.diametro;
            this.alfa = csiObjTo.alfa;
            this.diametro2 = csiObjTo.diametro2;
            this.Terreno = csiObjTo.Terreno;
            this.descTerreno = csiObjTo.descTerreno;
            this.phi = csiObjTo.phi;
            this.gamma_t = csiObjTo.gamma_t;
            this.fa = csiObjTo.fa;
            this.Kp = csiObjTo.Kp;
        }

        /// <summary>
        /// Restituisce il template per la modifica dell'oggetto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string getDataEditTemplate(int mode)
        {
            // Marks object 1 of this type as the component's current object before asking for the
            // file name; printRelazioneCalcolo calls this for each object it appends, so the side
            // effect happens there too.
            component.setCurrentObject(csiType(), 1);
            return component.getDataEditTemplateFilename(this, mode);
        }

        /// <summary>
        /// Restituisce la classe standard per i tipi scelti da db
        /// </summary>
        /// <param name="tipo">Nome del tipo</param>
        /// <returns></returns>
        public override object getDefaultClass(string tipo)
        {
            // Only the exact key "Terreno" maps to a class string here; every other type name is
            // passed to the base.
            if (tipo.Equals("Terreno"))
                return "Territorio.terreni";
            else return base.getDefaultClass(tipo);
        }

        /// <summary>
        /// Restituisce la modalità per il colonna filtro
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public override int getArchivioMode(string key)
        {
            // Any key beginning with "Terreno" uses the component's dbmTipologie mode; all other
            // keys get 0.
            if (key.StartsWith("Terreno")) return component.dbmTipologie;
            else return 0;
        }
        #endregion
        #region Find Value
        /// <summary>
        /// Servizio di get remoto dei parametri,se previsto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname">Nome della variabile</param>
        /// <param name="value">Stringa contenente i parametri</param>
        public override string find(object sender, string varname, string value)
        {
            // Handles picker requests, returning the text for the property. A cancelled pick
            // returns an empty string, and a variable name matching neither prefix gets value back
            // unchanged.
            if (varname.StartsWith("Tubazione"))
            {
                csiTipologia mat = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.Tubazioni.%'", true,component.getCmpArchivio("tipologie"),false);
                if (!Object.Equals(mat, null))
                    return mat.Nome;
                else return "";
            }
            else if (varname.StartsWith("Terreno"))
            {
                // On a soil pick, the description and the parameters "phi", "coesione" and "ps"
                // are written straight into descTerreno, phi, coesione and gamma_t; only the soil
                // name goes back as the return value.
                csiTipo mat = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista Tipologie", 262, "Categoria='Terreni'", true, null, false);
                if (!Object.Equals(mat, null))
                {
                    this.descTerreno = mat.Descrizione;
                    this.phi = mat.getParameter("phi");
                    this.coesione = mat.getParameter("coesione");
                    this.gamma_t = mat.getParameter("ps");
                    return mat.Nome;
                }
                else return "";
            }
            return value;
        }

        /// <summary>
        /// Restituisce il nome proprietà gestito com Key
        /// </summary>
        /// <returns></returns>
        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Restituisce le proprietà da nascondere
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>();
            // When UsaSpintaTerreno is set, UsaInclinazioneCarico is hidden, matching calcQlim and
            // printRelazioneCalcolo, which ignore that flag in the same case. An empty array hides
            // nothing.
            if (UsaSpintaTerreno) props.Add("UsaInclinazioneCarico");
            return props.ToArray();
        }

        #endregion

        #region Static

        /// <summary>
        /// Aggiunge una oggetto a livello di dati e di sistema
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="Nome">Nome della verifica</param>
        /// <returns></returns>
        public static csiVerificaBloccoAncoraggio add(csiComponent component,string Nome)
        {
            //Crea il blocco di ancoraggio con valori di default
            csiVerificaBloccoAncoraggio bloccoAncoraggio = new csiVerificaBloccoAncoraggio(component,0);
            // The row is created before setDefault, which writes Nome and the copied values
            // through the setters. An empty Nome keeps the generated "VER" name.
            bloccoAncoraggio.createDataRow();
            bloccoAncoraggio.setDefault();
            if (!Nome.Equals("")) bloccoAncoraggio.Nome = Nome;
            //Lo aggiunge anche alla lista interno
            component.addNewObject(bloccoAncoraggio);
            return bloccoAncoraggio;
        }
        #endregion

        #region commands
        /// <summary>
        /// Crea una lista di oggetti comando
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Builds the command set afresh on every call; ExecuteAction calls this again to map
            // an action number back to a title. Titles are the dictionary keys, so Dictionary.Add
            // throws ArgumentException if the base set already holds one of these titles.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand.cmdType.showDataEditor;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // The command number comes from the dictionary size at this point: with an empty base
            // set, Count is 1 here, so "Aggiorna" gets 2. Adding a command above this line shifts
            // the number.
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            //Inserisce l'azione per il ridisegno
            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand.cmdType.drawCADView;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna planimetria";
            cmd.icon = 1058;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            // The drawmode values 0, 3 and 1 on these three commands select the plan, section and
            // 3D branches in draw.
            cmd.drawmode = 0;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand.cmdType.drawCADView;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna sezione";
            cmd.icon = 1128;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.drawmode = 3;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand.cmdType.drawCADView;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.drawmode = 1;
            cmd.title = "Disegna 3D";
            cmd.icon = 413;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand.cmdType.showDataEditor;
            // Opens the editor on object 1 of type 3147, the type getPesoCls casts to
            // csiOpzioniMateriali, instead of on this object.
            cmd.ot_type = 3147;
            cmd.objID = 1;
            cmd.bNoObjAction = true;
            cmd.bListAction = true;
            cmd.icon = 390;
            cmd.title = "Opzioni materiali";
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            // "Salva verifica" is added only when the driver is not "Library" and this object has
            // index 1; its number is again Count + 1 at this point.
            if (!component.getDriverName().Equals("Library") && (index==1))
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.bRefreshView = false;
                cmd.bDataEditView = true;
                cmd.icon = 2;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Salva verifica";
                commands.Add(cmd.title, cmd);
            }

            return commands;
        }

        /// <summary>
        /// Esegue una azione 
        /// </summary>
        /// <param name="sender">oggetto sorgente</param>
        /// <param name="action">tipo di azione</param>
        /// <param name="param1">parametro 1</param>
        /// <param name="param2">parametro 2</param>
        /// <param name="param3">parametro 3</param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Property changes are recognised by action number before the key is looked at, and
            // recalc receives param3 as its name argument. Other actions are matched by the title
            // that getCommandKey returns; unmatched ones go to the base.
            string key = component.getCommandKey(getCommands(), action);
            if (action == (int)csiActionCommand.cmdType.changeProperty)
            {
                recalc(param3);
                return true;
            }
            else if (key.Equals("Reset"))
            {
                this.Nome = "";
                recalc("@reset");
                return true;
            }
            else if (key.Equals("Aggiorna"))
            {
                // The data edit views are updated only after recalc has written the new results;
                // this command was built with bRefreshView false.
                recalc("@refresh");
                component.UpdateDataEditViews(this);
                return true;
            }
            else if (key.StartsWith("Salva"))
            {
                return true;
            }
            else if (key.StartsWith("Progetta"))
            {
                progettaBlocco();
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Verifica azione da eseguire direttamente
        /// </summary>
        /// <param name="ac">Azione selezionata</param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the list-editor mode of showObjectList gets a fixed column set: name,
            // description, diameter and the three verdict strings recalc writes.
            if (ac.cmd == csiActionCommand.cmdType.showObjectList)
            {
                if (ac.mode == (int)csiComponent.cmdListMode.listEditor)
                    ac.columns = "Nome;Descrizione;diametro;VerScorrimento;VerRibaltamento;VerPortante";
            }
            return ac;
        }
        #endregion

        #region OnChange
        /// <summary>
        /// Azioni in caso di variazione tipo di terreno
        /// </summary>
        public void onChangeTipoTerreno()
        {
           
        }

        /// <summary>
        /// Azioni in caso di variazione materiale tubazione
        /// </summary>
        public void onChangeTubazione()
        {
            
        }

        /// <summary>
        /// Azioni in caso di variazione tipo condotta
        /// </summary>
        public void onChangeTipoCondotta()
        {

        }
        #endregion

        #region Public functions
        /// <summary>
        /// Calcolo del carico limite
        /// </summary>
        /// <returns></returns>
        public double calcQlim()
        {
            double _Qlim = 0;
            // The second formula, which also takes Wtot and R, is used only when soil thrust is
            // off and load inclination is on; every other flag pair uses the first. phi is stored
            // in degrees and converted here, e.g. 30° gives 0.5236 rad. Wtot and R are read from
            // the row, so recalc must store them before calling this.
            if (!UsaSpintaTerreno && UsaInclinazioneCarico)
                _Qlim=selbeZa.Qlim.Qlim_BrinchHansen_Vesic_Beer2(this.gamma_t, this.H, this.phi * Math.PI / 180, this.coesione, this.Lmax, this.hi, this.Wtot,this.R);
            else
                _Qlim = selbeZa.Qlim.Qlim_BrinchHansen_Vesic_Beer(this.gamma_t, this.H, this.phi * Math.PI / 180, this.coesione, this.Lmax, this.hi);
            return _Qlim;
        }

        /// <summary>
        /// Calcola il momento stabilizzante
        /// </summary>
        /// <param name="bSL">se true calcola Rd</param>
        /// <returns></returns>
        public double calcMStab(bool bSL)
        {
            double _Mstab = 0;
            // Weights of the upper part (pipe band plus top thickness, out to hs) and of the base
            // slab, each from getVolumeBlocco times the concrete unit weight.
            double _vol_s = this.getVolumeBlocco(1);
            double _p_s = _vol_s * this.getPesoCls();
            double _vol_i = this.getVolumeBlocco(2);
            double _p_i = _vol_i * this.getPesoCls();
            // z1 and z2 are the centroid distances from the Lmax face of the two trapezoids,
            // h/3·(a+2b)/(a+b). Example: Lmax 2, Lint 1.5, hs 1 gives z1 = 1/3·5/3.5 = 0.476 m;
            // Lmin 1, hi 2 gives z2 = 2/3·4/3 = 0.889 m.
            double _bsup = (this.Lmax + 2 * this.Lint)/(this.Lmax+this.Lint);
            double _ainf = (this.Lmax + 2 * this.Lmin) / (this.Lmax + this.Lmin);
            double z1 = this.hs/3*_bsup;
            double z2 = this.hi/3*_ainf;
            // Passive thrust acts with lever H/3. Example with Sp 0, upper weight 30.8 kN and
            // lower 19.8 kN: 30.8·0.476 + 19.8·0.889 = 32.3 kNm. With bSL the same sum goes to
            // SL.toRd with the favourable, permanent and overturning selectors. Sp is read from
            // the row, so recalc must have stored it.
            if (!bSL)
                _Mstab=this.Sp * this.H/3 + _p_s * z1 + _p_i * z2;
            else
                _Mstab = SL.toRd(this.Sp * this.H / 3 + _p_s * z1 + _p_i * z2,SL.tA.favorevole,SL.dA.permanente,SL.tR.ribaltamento);
            return _Mstab;
        }

        /// <summary>
        /// Calcola il momento ribaltante
        /// </summary>
        /// <param name="bSL">se true calcola Ed</param>
        /// <returns></returns>
        public double calcMrib(bool bSL)
        {
            // The hydrostatic thrust R acts at half the block height. Example: R 100 kN and block
            // height 1.1 m give 55 kNm. With bSL only R passes through SL.toEd before the lever is
            // applied.
            if (!bSL)
                return this.R * this.getHBlocco()/2;
            else
                return SL.toEd(this.R,SL.tA.sfavorevole,SL.dA.permanente)*this.getHBlocco()/2;
        }

        /// <summary>
        /// Calcola la spinta idrostatica
        /// </summary>
        /// <returns></returns>
        public double calcSpintaIdrostatica()
        {
            double _R = 0;
            // Matches substrings of TipoPosizione, and the branch order settles overlaps:
            // "diramazione" or "estremità" first, then "riduzione" (which also uses diametro2),
            // then "curva" (which uses alfa). A value matching none leaves the thrust at 0.
            if (this.TipoPosizione.Contains("diramazione") || this.TipoPosizione.Contains("estremità"))
                _R = BloccoAncoraggio.calcSpintaDiramazione(this.diametro, this.Pc);
            else if (this.TipoPosizione.Contains("riduzione"))
                _R = BloccoAncoraggio.calcSpintaCambioDiametro(this.diametro, this.diametro2, this.Pc);
            else if (this.TipoPosizione.Contains("curva"))
                _R = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(this.diametro, this.Pc, this.alfa);
            return _R;
        }

        /// <summary>
        /// Calcolo spinta passiva
        /// </summary>
        /// <returns></returns>
        public double calcSpintaPassiva()
        {
            double _Sp = 0;
            // Passive earth thrust on the block face from the cover depth r down to H, across
            // width Lmax: a Kp term plus a cohesion term. Example: gamma_t 18, H 1.5, r 0.4, Lmax
            // 2, Kp 3, coesione 0 gives 0.5·18·(2.25−0.16)·2·3 = 112.9 kN. r must already be
            // stored, which recalc does first.
            _Sp = 0.5 * this.gamma_t * (Math.Pow(this.H,2) - Math.Pow(this.r,2))*this.Lmax*this.Kp+2*this.coesione*(this.H-this.r)*this.Lmax*Math.Sqrt(this.Kp);
            return _Sp;
        }

        /// <summary>
        /// Ricalcola se il nome è diverso da vuoto
        /// </summary>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            // "@create" returns at once. Otherwise nothing is computed unless Nome is non-empty
            // and diametro is above 0, and in that case results stored by an earlier run stay as
            // they were. The return is true on every path.
            if (name.Equals("@create")) return true;
            if (this.Nome.Equals("") && !Link.Equals("")) reload();
            if (!this.Nome.Equals("")&& this.diametro>0)
            {
                //Combinazione di carico
                SL.setGammaA(combGEO.G1_fav, combGEO.G1_sfav, 1, 1, 1, 1);
                // Both SL coefficient calls take their values from combGEO and run before any
                // SL.toEd or SL.toRd call below, so init must have set combGEO.
                SL.setGammaR(combGEO.TauBlk, combGEO.RibBlk, combGEO.QlimBlk);
                //Calcola il volume del blocco
                setVarD("Lint", this.Lmax - (this.Lmax - this.Lmin) * this.hs / this.hi);
                double _Volume = getVolumeBlocco(0);
                double _hBlocco = getHBlocco();
                // Cover above the block is the laying depth minus the block height; H 1.5 with
                // block height 0.3 + 0.5 + 0.3 = 1.1 gives r = 0.4 m. It is stored now because
                // calcSpintaPassiva reads it.
                setVarD("r", (this.H - _hBlocco));
                //Calcola il peso specifico del Cls
                double _gammaCls = getPesoCls();
                //Calcola la spinta idrostatica del fluido
                double _SpeffIdro = calcSpintaIdrostatica();

                // Block weight is total volume times concrete unit weight: 2.3 m³ at 22 gives 50.6
                // kN.
                double _Wblocco = _Volume * _gammaCls;
                //Calcola la spinta passiva
                double _SpintaPassiva = this.UsaSpintaTerreno ? calcSpintaPassiva() : 0;
                //Calcola l'area dell'acqua interna alla tubazione
                double _AcquaInterna = (Math.PI * Math.Pow(this.diametro / 1000, 2) / 4);
                double _PesoForsu = this.Pt;
                // _PesoTubo is ten times that area, 1.96 for a 500 mm pipe; together with Pt it
                // forms the load per metre spread over the block width below.
                double _PesoTubo = 10 * _AcquaInterna;
                // Plan area of the lower trapezoid; Lmax 2, Lmin 1, hi 2 give 3 m².
                double _Abase = (this.Lmax + this.Lmin) * this.hi / 2;
                // Lint is the block width at depth hs, read off the straight taper from Lmax at
                // the front face to Lmin at depth hi. Example: Lmax 2, Lmin 1, hi 2, hs 1 gives 2
                // - 1*1/2 = 1.5 m. It is stored as "Lint" before the volume, and getVolumeBlocco,
                // calcMStab and the drawings all read it from there. The vertical load on the next
                // line adds the block weight to (Pt + _PesoTubo) times the mean of this width and
                // Lmin. Example: with Wblocco 60, Pt 2, _PesoTubo 1.96, _b 1.5, Lmin 1, Wtot = 60
                // + 3.96*1.25 = 64.95 kN.
                double _b = this.Lmax - (this.Lmax - this.Lmin) * this.hs / this.hi;

                //1 Carico totale in fondazione: Peso blocco + Acqua + Acqua
                double _Wtot = _Wblocco + (_PesoForsu + _PesoTubo) * ((_b + this.Lmin) / 2);

                //2 Tensioni sul terreno o posa
                double _sigmat_max = _Wtot / _Abase / 1000;
                // Without soil thrust, the base pressure is taken at the more loaded edge, using
                // eccentricity R/Wtot and the factor 1 + 6e/hi; with soil thrust the uniform
                // Wtot/Abase stays. Both are divided by 1000, turning kN/m² into N/mm². Example:
                // Wtot 64.95, Abase 3, R 100, hi 2 give e 1.54, factor 5.62 and 0.1217.
                if (!this.UsaSpintaTerreno)
                {
                    //In caso di carico non centrato nella fondazione
                    double _ecc = _SpeffIdro / _Wtot;
                    double _sigmat_min = _Wtot / _Abase * (1 - 6 * _ecc / (this.hi));
                    double _sigmat_max2 = _Wtot / _Abase * (1 + 6 * _ecc / (this.hi));
                    _sigmat_max = _sigmat_max2 / 1000;
                }
               

                
                // R, Sp and Wtot are written here, before calcMStab, calcMrib and calcQlim,
                // because those methods read them back through the properties rather than taking
                // arguments.
                setVarD("R", _SpeffIdro);
                setVarD("Sp", _SpintaPassiva);
                setVarD("Wtot", _Wtot);
                //Momento stabilizzante
                double _Mstab = calcMStab(false);

                //Momento ribaltante (secondo l'eurocodice il braccio del _Sp deve essere l'altezza del blocco e non il rinterro).
                //N.B. per alcune pose il calcolo risulterebbe troppo a favore di sicurezza
                double _Mrib = calcMrib(false);

                //3 calcolo del carico limite
                double _Qlim = calcQlim();

                //3 calcolo tensione resistente nel calcestruzzo
                double _sigma_cls = _SpeffIdro / (_b * diametro);

                // The full result set is written after the calculations for the grid, list, report
                // and drawings; R, Sp, Wtot, Lint and r repeat values already stored above.
                setVarD("Lint", _b);
                setVarD("gamma_cls", _gammaCls);
                setVarD("Area", _Abase);
                setVarD("R", _SpeffIdro);
                setVarD("Sp", _SpintaPassiva);
                setVarD("Wtot", _Wtot);
                setVarD("Mr", _Mrib);
                setVarD("Mstab", _Mstab);
                setVarD("sigma_cls",_sigma_cls);
                setVarD("r", (this.H - _hBlocco));
                setVarD("Volume", _Volume);
                setVarD("G", _Wblocco);
                setVarD("sigmat_max", _sigmat_max);
                //Scorrimento
                setVarD("Edscor",SL.toEd(this.R,SL.tA.sfavorevole,SL.dA.permanente));
                // At is computed by its getter as G·fa, so G must be stored (just above) before
                // this line reads this.At.
                setVarD("Rdscor", SL.toRd(this.Sp + this.At, SL.tA.favorevole, SL.dA.permanente,SL.tR.scorrimento));
                // The ratios are plain double divisions: an Ed of zero gives infinity or NaN
                // instead of an exception, and NaN fails the >= 1 test, giving "Rd<Ed".
                setVarD("fcScorrimento", Rdscor / Edscor);
                setVar("VerScorrimento", (this.fcScorrimento >= 1) ? "Soddisfatta" : "Rd<Ed");
                //Ribaltamento
                setVarD("Edrib", calcMrib(true));
                setVarD("Rdrib", calcMStab(true));
                setVarD("fcRibaltamento", Rdrib / Edrib);
                setVar("VerRibaltamento",(this.fcRibaltamento>=1)?"Soddisfatta":"Rd<Ed");
                //Schiacciamento
                bool bErr = false;
                // calcQlim signals failure with -1; Qlim is then stored as 0 and VerPortante gets
                // the explanatory message instead of a pass/fail verdict.
                if (_Qlim== -1)
                {
                    _Qlim = 0;
                    bErr = true;
                }
                setVarD("Qlim", _Qlim);
                // Edqlim and Rdqlim read sigmat_max and Qlim from the row, which is why both are
                // stored before these lines.
                setVarD("Edqlim", SL.toEd(this.sigmat_max, SL.tA.sfavorevole, SL.dA.permanente));
                setVarD("Rdqlim", SL.toRd(this.Qlim, SL.tR.carico_limite));
                setVarD("fsPortante", Rdqlim / Edqlim);
                if (!bErr)
                    setVar("VerPortante", (this.fsPortante>= 1) ? "Soddisfatta" : "Rd<Ed");
                else
                    setVar("VerPortante", "Non verificata: impossibile calcolare i coefficienti di inclinazione del carico");

            }
            return true;
        }

        /// <summary>
        /// Supplies computed defaults for h1, h and L1 from Lmax through BloccoAncoraggio; any
        /// other variable keeps the value passed in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("h1"))
            {
                return BloccoAncoraggio.getDefaulth1(this.Lmax);
            }
            else if (varname.Equals("h"))
            {
                return BloccoAncoraggio.getDefaulth(this.Lmax);
            }
            else if (varname.Equals("L1"))
            {
                return BloccoAncoraggio.getDefaultL1(this.Lmax);
            }
            return value;
        }

        /// <summary>
        /// Assegna le dimensioni in forma automatica al blocco
        /// </summary>
        public void progettaBlocco()
        {
  
        }

        /// <summary>
        /// Restituisce il numero del vertice (in caso di tubazione con punti multipli)
        /// </summary>
        /// <returns></returns>
        public int getVertice()
        {
            // Link is split on dots and the third part is the vertex number, e.g. "a.b.3" gives 3;
            // fewer than three parts give 0. A non-numeric third part makes Convert.ToInt16 throw
            // FormatException, and one outside the Int16 range throws OverflowException.
            string[] str = this.Link.Split('.');
            if (str.Length > 2)
                return Convert.ToInt16(str[2]);
            else return 0;
        }

        /// <summary>
        /// Restituisce il peso specifico del cls
        /// </summary>
        /// <returns></returns>
        public double getPesoCls()
        {
            // Starts at 22 and is replaced by the "ps" parameter of the concrete named in the
            // materials options only when both the options object and that concrete type are
            // found.
            double gamma = 22;
            csiOpzioniMateriali settings = (csiOpzioniMateriali)component.getObject(3147, 1);
            if (settings != null)
            {
                csiTipo tipo = component.getTipo("Calcestruzzi", settings.Calcestruzzo);
                if (tipo != null)
                    gamma = tipo.getParameter("ps");
            }
            return gamma;
        }

        /// <summary>
        /// Restituisce l'altezza della geometria del blocco
        /// </summary>
        /// <returns></returns>
        public double getHBlocco()
        {
            // Total height stacks the lower thickness, the pipe diameter converted from mm to m
            // and the upper thickness: 0.3 + 0.5 + 0.3 = 1.1 m.
            return this.Ss + this.diametro / 1000 + this.Si;
        }

        /// <summary>
        /// Calcola il volume del blocco
        /// </summary>
        /// <returns></returns>
        public double getVolumeBlocco(int k)
        {
            // k = 1 gives the upper part (plan out to hs between widths Lmax and Lint, height Ss
            // plus diameter), k = 2 the base slab (full plan to hi, height Si), any other k their
            // sum. Example: Lmax 2, Lmin 1, Lint 1.5, hi 2, hs 1, Si 0.3, Ss 0.3, 500 mm: Vs =
            // 1.75·0.8 = 1.4, Vi = 3·0.3 = 0.9, total 2.3 m³. Lint comes from the row and must be
            // stored first.
            double _Abase = (this.Lmax + this.Lmin) * this.hi / 2;
            double _Asup = (this.Lmax + this.Lint) * this.hs / 2;
            double _Vi = _Abase * this.Si;
            double _Vs = _Asup * (this.Ss + this.diametro / 1000);
            if (k == 1)
                return _Vs;
            else if (k == 2)
                return _Vi;
            else return _Vs + _Vi;
        }

        /// <summary>
        /// Ricarica i valori dal parent
        /// </summary>
        public void reload()
        {
            
        }
        #endregion Public functions

        #region print
        /// <summary>
        /// Only index 1 starts a print, handing printRelazioneCalcolo to PrintProcess as the
        /// generator; the method returns an empty string for every index.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string strOutputPath = component.getOutputPath();
            // Template path is the output path, then the model extension without its first
            // character, then "\object.Template.<index>.docx"; printRelazioneCalcolo later passes
            // it through ExtPath.AppendTo.
            string Template = strOutputPath+component.getModelExt().Substring(1)+"\\object.Template." + index.ToString()+".docx";
            csiActionCommand csiCmd = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    csiCmd.PrintProcess(title, printRelazioneCalcolo, Template, mode);
                    break;
            }
            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            // The suffix follows the same flag split as calcQlim: "a" with soil thrust, "b" with
            // neither flag, "c" with load inclination only.
            if (this.UsaSpintaTerreno)
                template = ExtPath.AppendTo(template, "a");
            else
            {
                if (!this.UsaInclinazioneCarico)
                    template = ExtPath.AppendTo(template, "b");
                else
                    template = ExtPath.AppendTo(template, "c");
            }
            //Carica il documento da stampare
            csiPrintDocument doc = new csiPrintDocument(component, "VerificaBloccoAncoraggio", 1);
            // Mode 0 asks for the view format (default "pdf") and any other mode for the edit
            // format (default "docx"); the extension also ends the output file name.
            if (mode == 0) doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // The output name joins two parts of the active file name with ".Relazione di
            // calcolo." and the chosen extension.
            string outFile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo."+doc.formatExt;
            if (doc.open(template))
            {
                // Processing runs in a fixed order: conditional blocks, block expansion, tables,
                // text conversion and trim, with setProcess reporting progress at 30, 50, 60, 80
                // and 100.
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
                //Pezzo aggiuntivo
                csiObject[] listObj = component.getObjectsFS(3241, "InRelazione=\'True\'", "");
                // Each object of this type flagged InRelazione is rendered from its own edit
                // template in the edit format and appended to the main document. Objects whose
                // template file is missing are skipped, and a null list appends nothing.
                if (listObj != null)
                {
                    foreach (csiObject obj in listObj)
                    {
                        string templFile = obj.getDataEditTemplate(0);
                        if (!System.IO.File.Exists(templFile)) continue;
                        csiPrintDocument printDoc= new csiPrintDocument(component,obj.objectName(),obj.index);
                        printDoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
                        printDoc.open(templFile);
                        printDoc.expandTables(true);
                        printDoc.convertText();
                        printDoc.close();
                        doc.appendDocument(printDoc.getOutput());
                    }
                }
                //fine pezzo agintivo
                doc.close();
                // The finished file is copied over outFile and the temporary output is deleted; if
                // either step throws, the temporary output path is returned instead.
                try
                {
                    System.IO.File.Copy(doc.getOutput(), outFile, true);
                    System.IO.File.Delete(doc.getOutput());
                    return outFile;
                }
                catch
                {
                    return doc.getOutput();
                }
            }
            else return "";
               
            
        }
        #endregion

        #region Per liste
        //Questi dichiarazione agiscono sulle liste degli oggetti
        [Description("Nome della verifica"), Category("A) Generali")]
        [Position(1, 1)]
        public string Nome
        {
            // Nome is the key property named by getPropKeyName, and the gate both for recalc and
            // for getCheck.
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Descrizione della verifica"), Category("A) Generali")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [DisplayName("Includi in relazione"), Category("A) Generali")]
        [Description("Include la verifica nella relazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InRelazione
        {
            // printRelazioneCalcolo selects objects with the filter InRelazione='True' to append
            // them to the report.
            get { return getVarB("InRelazione"); }
            set { setVar("InRelazione", value); }
        }
        #endregion

        #region Props
        //Parametri condotta/tubo
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità di posa"), Description("Profondità di posa del tubo"), Category("C) Tubazione")]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità di posa"), Description("Profondità di posa del blocco"), Category("D) Blocco")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore superiore"), Description("Spessore superiore del blocco"), Category("D) Blocco")]
        public double Ss
        {
            get { return getVarD("Ss"); }
            set { setVar("Ss", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore inferiore"), Description("Spessore inferiore del blocco"), Category("D) Blocco")]
        public double Si
        {
            get { return getVarD("Si"); }
            set { setVar("Si", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza massima"), Description("Larghezza massima del blocco"), Category("D) Blocco")]
        public double Lmax
        {
            get { return getVarD("Lmax"); }
            set { setVar("Lmax", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza intermedia"), Description("Larghezza intermedia del blocco"), Category("D) Blocco")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lint
        {
            // Read-only here: only recalc writes it, as the block width at depth hs, and
            // getVolumeBlocco, calcMStab and the drawings read it.
            get { return getVarD("Lint"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza minima"), Description("Larghezza minima del blocco"), Category("D) Blocco")]
        public double Lmin
        {
            get { return getVarD("Lmin"); }
            set { setVar("Lmin", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità superiore"), Description("Profondità superiore del blocco (min)"), Category("D) Blocco")]
        public double hs
        {
            get { return getVarD("hs"); }
            set { setVar("hs", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità inferiore"), Description("Profondità inferiore del blocco (max)"), Category("D) Blocco")]
        public double hi
        {
            get { return getVarD("hi"); }
            set { setVar("hi", value); }
        }
        [DisplayName("Coefficiente di attrito"), Description("Coefficiente di attrito blocco/cls"), Category("D) Blocco")]
        public double fa
        {
            get { return getVarD("fa"); }
            set { setVar("fa", value); }
        }
        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico"), Description("Peso specifico"), Category("D) Blocco")]
        public double gamma_cls
        {
            get { return getVarD("gamma_cls"); }
        }
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [Description("Area di base del blocco"), Category("G) Calcoli")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Area
        {
            get { return getVarD("Area"); }
        }
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("Volume del blocco"), Category("G) Calcoli")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso"), Description("Peso del blocco"), Category("G) Calcoli")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }
        [DisplayName("Tipo di posizione"), Description("Tipo di posizione del blocco sulla condotta"), Category("C) Tubazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoPosizione
        {
            // Passes the first list entry, "curva", to getCheckString along with the key;
            // objStringConverter limits grid entries to the four list values.
            get { return getCheckString("TipoPosizione",_ListofTipoPosizione[0]); }
            set { setVar("TipoPosizione", value); }
        }

        [SdMAttribute(uSdM.bar, uSdM.bar)]
        [DisplayName("Pressione"), Description("Pressione di collaudo"), Category("C) Tubazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pc
        {
            get { return getVarD("Pc"); }
            set { setVar("Pc", value); }
        }
         
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro"), Description("Diametro esterno"), Category("C) Tubazione")]
        public double diametro
        {
            // Stored in millimetres; every calculation and drawing divides by 1000 to get metres.
            get { return getVarD("diametro"); }
            set { setVar("diametro", value); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Angolo di curvatura"), Description("Eventuale angolo di curvatura"), Category("C) Tubazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double alfa
        {
            get { return getVarD("alfa"); }
            set { setVar("alfa", value); }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro secondario"), Description("Diametro in caso di riduzione/diramazione"), Category("C) Tubazione")]
        public double diametro2
        {
            get { return getVarD("diametro2"); }
            set { setVar("diametro2", value); }
        }
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Peso tubazione"), Description("Peso della tubazione"), Category("C) Tubazione")]
        public double Pt
        {
            get { return getVarD("Pt"); }
            set { setVar("Pt", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza ricoprimento"), Description("Altezza di ricoprimento"), Category("G) Calcoli")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double r
        {
            get { return getVarD("r"); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta idrostatica"), Description("Risultante spinta idrostatica"), Category("R) Risultanti")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double R
        {
            get { return getVarD("R"); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Spinta passiva"), Description("Risultante spinta passiva del terreno"), Category("R) Risultanti")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sp
        {
            get { return getVarD("Sp"); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza di attrito"), Description("Risultante forza di attrito sul piano di posa: G x fa"), Category("R) Risultanti")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double At
        {
            // The getter stores G·fa under "At" and returns setVarD's result, so reading At also
            // writes it; recalc relies on this when it builds Rdscor.
            get { return setVarD("At",G*fa); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico totale in fondazione"), Description("Carico verticale totale in fondazione(Pesi blocco,tubo,acqua)"), Category("R) Risultanti")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wtot
        {
            get { return getVarD("Wtot"); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Risultante forze stabilizzanti"), Description("Risultante forze stabilizzanti At+Sp"), Category("V.1) Verifica scorrimento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Stab
        {
            // Same pattern as At: reading Stab stores At + Sp and also rewrites At.
            get { return setVarD("Stab", At + Sp); }
        }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ribaltante"), Description("Momento ribaltante pari a R * Hblocco / 2"), Category("V.2) Verifica ribaltamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mr
        {
            get { return getVarD("Mr"); }
        }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Ed"), Description("Azione di ribaltamento pari a Mr*G1sfav"), Category("V.2) Verifica ribaltamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Edrib
        {
            get { return getVarD("Edrib"); }
        }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento stabilizzante"), Description("Momento stabilizzante"), Category("V.2) Verifica ribaltamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mstab
        {
            get { return getVarD("Mstab"); }
        }
        [DisplayName("Rd"), Description("Resistenza al ribaltamento pari a Mstab*G1sfav/gammaR"), Category("V.2) Verifica ribaltamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rdrib
        {
            get { return getVarD("Rdrib"); }
        }
        //Terreno
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Considera spinta terreno"), Description("Considera spinta terreno: blocco portante"), Category("E) Terreno")]
        public bool UsaSpintaTerreno
        {
            // Switches the base-pressure formula in recalc, the formula in calcQlim, the hidden
            // properties and the report template suffix.
            get { return getVarB("UsaSpintaTerreno"); }
            set { setVar("UsaSpintaTerreno", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Considera inclinazione del carico"), Description("Considera l'effetto derivante dall'inclinazione del carico"), Category("E) Terreno")]
        public bool UsaInclinazioneCarico
        {
            get { return getVarB("UsaInclinazioneCarico"); }
            set { setVar("UsaInclinazioneCarico", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Terreno"), Category("E) Terreno")]
        public string Terreno
        {
            get { return getVarS("Terreno"); }
            // Storing a new soil name also calls onChangeTipoTerreno.
            set { setVar("Terreno", value);onChangeTipoTerreno(); }
        }
        [DisplayName("Descrizione"), Description("Terreno"), Category("E) Terreno")]
        public string descTerreno
        {
            get { return getVarS("descTerreno"); }
            set { setVar("descTerreno", value); }
        }

        [DisplayName("Angolo di attrito"), Description("Angolo di attrito"), Category("E) Terreno")]
        public double phi
        {
            get { return getVarD("phi"); }
            set { setVar("phi", value); }
        }
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Coesione"), Description("Coesione"), Category("E) Terreno")]
        public double coesione
        {
            get { return getVarD("coesione"); }
            set { setVar("coesione", value); }
        }
        [DisplayName("Coefficiente di Spinta passiva"), Description("Coefficiente di spinta passiva"), Category("E) Terreno")]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVar("Kp", value); }
        }
        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [DisplayName("Peso specifico"), Description("Peso specifico"), Category("E) Terreno")]
        public double gamma_t
        {
            get { return getVarD("gamma_t"); }
            set { setVar("gamma_t", value); }
        }
         //Verifiche
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Pressione massima sul terreno"), Description("Pressione massima sul terreno"), Category("V.3) Verifica carico limite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigmat_max
        {
            get { return getVarD("sigmat_max"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Ed"), Description("Ed scorrimento R*G1sfav"), Category("V.1) Verifica scorrimento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Edscor
        {
            get { return getVarD("Edscor"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Rd"), Description("Rd scorrimento (Sp*G1fav+At*G1fav)/gammaR"), Category("V.1) Verifica scorrimento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rdscor
        {
            get { return getVarD("Rdscor"); }
        }
        [DisplayName("Coefficiente"), Description("Coefficiente di scorrimento Rd/Ed"), Category("V.1) Verifica scorrimento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fcScorrimento
        {
            get { return getVarD("fcScorrimento"); }
        }
        [DisplayName("Verifica"), Description("Verifica a scorrimento Rd/Ed>=1"), Category("V.1) Verifica scorrimento")]
        public string VerScorrimento
        {
            get { return getVarS("VerScorrimento"); }
        }
        [DisplayName("Coefficiente"), Description("Coefficiente di ribaltamento Rd/Ed"), Category("V.2) Verifica ribaltamento")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fcRibaltamento
        {
            get { return getVarD("fcRibaltamento"); }
        }
        [DisplayName("Verifica"), Description("Verifica a ribaltamento Rd/Ed>=1"), Category("V.2) Verifica ribaltamento")]
        public string VerRibaltamento
        {
            get { return getVarS("VerRibaltamento"); }
        }
        [SdMAttribute(uSdM.kg_cmq, uSdM.kg_cmq)]
        [Browsable(false)]
        [DisplayName("Tensione max nel cls"), Description("Tensione massima nel calcestruzzo"), Category("V.3) Verifica carico limite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigma_cls
        {
            get { return getVarD("sigma_cls"); }
        }
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Carico limite della fondazione"), Description("Carico limite della fondazione valutata con Brinch Hansen"), Category("V.3) Verifica carico limite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qlim
        {
            get { return getVarD("Qlim"); }
        }
        [DisplayName("Ed"), Description("Ed carico limite"), Category("V.3) Verifica carico limite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Edqlim
        {
            get { return getVarD("Edqlim"); }
        }
        [DisplayName("Rd"), Description("Rd carico limite"), Category("V.3) Verifica carico limite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rdqlim
        {
            get { return getVarD("Rdqlim"); }
        }
        [DisplayName("Verifica a capacità portante"), Description("Verifica a capacità portante del terreno Qlim/sigmat_max"), Category("V.3) Verifica carico limite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fsPortante
        {
            get { return getVarD("fsPortante"); }
        }
        [DisplayName("Verifica"), Description("Verifica capacita portante Rd/Ed>=1"), Category("V.3) Verifica carico limite")]
        public string VerPortante
        {
            get { return getVarS("VerPortante"); }
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Adds and activates this object's layer, draws its references, renders the view chosen by
        /// mode.drawmode (0 plan, 1 3D, 3 section) and restores the previous layer at the end. Any
        /// other drawmode draws only the references.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            //View
            csiObject viewObj = component.getDrawObject(mode.view);

            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string lastLayer = mode.view.changeLayer(getLayerName(mode));
            component.drawReferences(mode, this.getLink());
            //Disegna
            if (mode.drawmode == 0)
            {
                // These are exact string comparisons, unlike the substring matches in
                // calcSpintaIdrostatica; a TipoPosizione outside the four values draws no schema.
                if (this.TipoPosizione.Equals("curva"))
                    drawSchemaCurva(mode);
                else if (this.TipoPosizione.Equals("estremità"))
                    drawSchemaEstremita(mode);
                else if (this.TipoPosizione.Equals("riduzione"))
                    drawSchemaRiduzione(mode);
                else if (this.TipoPosizione.Equals("diramazione"))
                    drawSchemaDiramazione(mode);
            }
            else if (mode.drawmode == 1)
            {
                double _hBlocco = getHBlocco();
                // Three stacked prisms: the base slab from z 0 to Si over the full plan to hi,
                // then the pipe band from Si to Si plus the diameter and the top part up to the
                // block height, both over the shorter plan to hs that ends at width Lint.
                csiShape3D s1 = createBlockPart(Lmax, Lmin, hi, 0, Si, csiColor.blue);
                csiShape3D s2 = createBlockPart(Lmax, Lint, hs, Si, Si + this.diametro / 1000, csiColor.green);
                csiShape3D s3 = createBlockPart(Lmax, Lint, hs, Si + this.diametro / 1000, _hBlocco, csiColor.red);
                s1.drawSolid(mode.cadView());
                s2.drawSolid(mode.cadView());
                s3.drawSolid(mode.cadView());
                //Tubo
                csiShape3D tubo = new csiShape3D();
                tubo.setLink(this.csiType(), this.ID);
                tubo.setTooltip("Tubo");
                tubo.setColor(0, 255, 0);
                List<point3D> points = new List<point3D>();
                // The pipe axis runs along y from -2 to 2 at x = hs + radius and z = Si + radius,
                // with the radius in metres; a 500 mm pipe with hs 1 and Si 0.3 lies at x 1.25, z
                // 0.55.
                points.Add(new point3D(this.hs+this.diametro/2/1000, -2, this.Si+this.diametro/2/1000));
                points.Add(new point3D(this.hs + this.diametro / 2 / 1000, 2, this.Si + this.diametro / 2 / 1000));
                tubo.makePipeXY(points.ToArray(),this.diametro/2/1000,getLayerName(mode));
                tubo.drawSolid(mode.cadView());
                
                
            }
            else if (mode.drawmode == 3)
            {
                // The section is drawn only for "curva", with the ground at 3.2 and no horizontal
                // offset; other positions draw nothing in this mode.
                if (this.TipoPosizione.Equals("curva"))
                {
                    this.drawSezioneTerreno(mode, 3.2, 4, 0);
                    this.drawSezioneBlocco(mode, 3.2, 4, 0);
                    this.drawSezioneTubo(mode, 3.2, 4, 0);
                    this.drawVerifica(mode);
                }
            }

            mode.view.changeLayer(lastLayer);
        }

        /// <summary>
        /// Builds a prism whose plan is a trapezoid symmetric about y = 0, with width Lmax at x = 0
        /// and width Lmin at x = Lx, extruded from zMin to zMax. The parameters hide the properties
        /// of the same names, so inside this method Lmax and Lmin are the arguments.
        /// </summary>
        private csiShape3D createBlockPart(double Lmax, double Lmin, double Lx, double zMin, double zMax, csiColor color)
        {
            csiShape3D s1 = new csiShape3D();
            s1.color = color;
            s1.setLink(this.csiType(), this.ID);
            s1.setTooltip("Blocco");
            s1.addPoint(0, -Lmax / 2, zMin);
            s1.addPoint(Lx, -Lmin / 2, zMin);
            s1.addPoint(Lx, +Lmin / 2, zMin);
            s1.addPoint(0, +Lmax / 2, zMin);
            s1.addPoint(0, -Lmax / 2, zMax);
            s1.addPoint(Lx, -Lmin / 2, zMax);
            s1.addPoint(Lx, +Lmin / 2, zMax);
            s1.addPoint(0, +Lmax / 2, zMax);
            // Face indices count from 1 into the eight points: 1–4 are the bottom corners and 5–8
            // the matching top corners, giving four side faces, then bottom and top.
            s1.addFace(1, 2, 6, 5);
            s1.addFace(2, 3, 7, 6);
            s1.addFace(4, 3, 7, 8);
            s1.addFace(4, 1, 5, 8);
            s1.addFace(1, 2, 3, 4);
            s1.addFace(5, 6, 7, 8);
            return s1;
        }

        /// <summary>
        /// Disegno su blocco curvo
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaCurva(csiDrawMode mode)
        {
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            this.drawPlanimetriaTubo(mode);
            this.drawVerifica(mode);
        }

        /// <summary>
        /// Disegno su blocco estremità
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaEstremita(csiDrawMode mode)
        {
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            this.drawSezioneTerreno(mode, 3.2, 4, 6);
            this.drawSezioneBlocco(mode, 3.2, 4, 6);
            this.drawVerifica(mode);
        }

        /// <summary>
        /// Disegno su blocco riduzione
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaRiduzione(csiDrawMode mode)
        {
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            this.drawSezioneTerreno(mode, 3.2, 4, 6);
            this.drawSezioneBlocco(mode, 3.2, 4, 6);
            this.drawVerifica(mode);
        }

        /// <summary>
        /// Disegno su blocco diramazione
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaDiramazione(csiDrawMode mode)
        {
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            this.drawSezioneTerreno(mode, 3.2, 4, 6);
            this.drawSezioneBlocco(mode, 3.2, 4, 6);
            this.drawVerifica(mode);
        }

        /// <summary>
        /// Disegna la planimetria del terreno
        /// </summary>
        /// <param name="mode"></param>
        public void drawPlanimetriaTerreno(csiDrawMode mode)
        {
            csiShape2D shTerreno = new csiShape2D();
            shTerreno.color = csiColor.foreground;
            shTerreno.addText(3, 3.8, "PIANTA", 0.1, 0, "");
            shTerreno.draw(mode.cadView());
        }

        /// <summary>
        /// Disegna la planimetria del blocco
        /// </summary>
        /// <param name="mode"></param>
        public void drawPlanimetriaBlocco(csiDrawMode mode)
        {
            csiShape2D shBlocco = new csiShape2D();
            shBlocco.setLink(this.csiType(), this.ID);
            shBlocco.setTooltip("Blocco");
            // Plan of the lower trapezoid, width Lmax at x 0 narrowing to Lmin at x hi and centred
            // on y 0, shifted by (1, 1.5) before its dimension lines are added.
            shBlocco.setPolyline("", csiColor.foreground, new point3D[] { new point3D(0, -Lmax / 2), new point3D(0, Lmax / 2), new point3D(hi, Lmin / 2), new point3D(hi, -Lmin / 2) }, true, 0, "");
            shBlocco.translate(1, 1.5);
            shBlocco.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]", "");
            shBlocco.addMisureV(0, 0, -0.1, new double[] { Lmax }, "Lunghezza massima [Lmax]", "");
            shBlocco.addMisureV(hi, (Lmax - Lmin) / 2, 0.2, new double[] { Lmin }, "Lunghezza minima [Lmin]", "");
            shBlocco.draw(mode.cadView());

            // Second outline for the upper part, narrowing from Lmax to Lint at hs, hatched and
            // shifted by the same (1, 1.5) so it overlays the slab.
            csiShape2D shBloccoS = new csiShape2D();
            shBloccoS.setLink(this.csiType(), this.ID);
            shBloccoS.setTooltip("Blocco");
            //Quota superiore del blocco
            shBloccoS.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, -Lmax / 2), new point3D(0, Lmax / 2), new point3D(hs, Lint / 2), new point3D(hs, -Lint / 2) }, true, 0, "");
            shBloccoS.translate(1, 1.5);
            shBloccoS.draw(mode.cadView());
        }

        /// <summary>
        /// Disegna la planimetria del tubo
        /// </summary>
        /// <param name="mode"></param>
        public void drawPlanimetriaTubo(csiDrawMode mode)
        {
            double _dnTubo = this.diametro/1000;
            // The bend is drawn around a point two diameters along x, with arcs at radii of 1,
            // 1.4, 1.6 and 2 diameters and two dashed lines along the ±alfa directions between
            // radii 1 and 2 diameters.
            point2D _pSpint =new point2D(2*_dnTubo,0);
            double _dnTuboi = 1 * _dnTubo;
            double _dnTuboi1 = 1.4 * _dnTubo;
            double _dnTuboe1 = 1.6 * _dnTubo;
            double _dnTurboe2 = 2 * _dnTubo;
            // Example: diameter 500 mm and alfa 30° put p1 at (1 − 0.866, 0.5) = (0.134, 0.5) and
            // p3 at (0.567, 0.25).
            point2D p1 = new point2D(_pSpint.x - 2 * _dnTubo * Math.Cos(this.alfa*Math.PI/180), _pSpint.y + 2 * _dnTubo * Math.Sin(this.alfa * Math.PI / 180));
            point2D p2 = new point2D(_pSpint.x - 2 * _dnTubo * Math.Cos(this.alfa * Math.PI / 180), _pSpint.y - 2 * _dnTubo * Math.Sin(this.alfa * Math.PI / 180));
            point2D p3 = new point2D(_pSpint.x - 1 * _dnTubo * Math.Cos(this.alfa * Math.PI / 180), _pSpint.y + 1 * _dnTubo * Math.Sin(this.alfa * Math.PI / 180));
            point2D p4 = new point2D(_pSpint.x - 1 * _dnTubo * Math.Cos(this.alfa * Math.PI / 180), _pSpint.y - 1 * _dnTubo * Math.Sin(this.alfa * Math.PI / 180));
            csiShape2D shTubo = new csiShape2D();
            shTubo.setLink(this.csiType(),this.ID);
            shTubo.setTooltip("Tubo");
            // The arcs span from 180° − alfa to 180° + alfa, here 150° to 210° for alfa 30°, so
            // they are centred on the negative x direction.
            double a1 = (180+this.alfa) * Math.PI / 180;
            double a2 = (180-this.alfa) *Math.PI/180;
            shTubo.addArc(_pSpint.x, _pSpint.y, _dnTuboi, a2, a1, PenStyle.solid,"", csiColor.blue);
            shTubo.addArc(_pSpint.x, _pSpint.y, _dnTurboe2, a2,a1, PenStyle.solid,"", csiColor.blue);
            shTubo.addArc(_pSpint.x, _pSpint.y, _dnTuboi1, a2,a1, PenStyle.solid,"", csiColor.blue);
            shTubo.addArc(_pSpint.x, _pSpint.y, _dnTuboe1, a2,a1, PenStyle.solid,"", csiColor.blue);
            shTubo.addLine(p3.x, p3.y, p1.x, p1.y, PenStyle.dash, "", "", csiColor.blue);
            shTubo.addLine(p4.x, p4.y, p2.x, p2.y, PenStyle.dash, "", "", csiColor.blue);
            shTubo.translate(this.hi, 1.5);
            shTubo.draw(mode.cadView());
        }

        /// <summary>
        /// Disegna la sezione del terreno
        /// </summary>
        /// <param name="mode"></param>
        public void drawSezioneTerreno(csiDrawMode mode, double _quota_terreno, double _len_terreno,double _xSezione)
        {
            csiShape2D shTerreno = new csiShape2D();
            // The frame rectangle is added only when an x offset is given; callers pass 6 for the
            // side-by-side schemas and 0 for the section-only view.
            if (_xSezione!=0)
                shTerreno.addRect(0, 0, "Sezione", _xSezione, _len_terreno, 0, "");
            shTerreno.addLine(1, _quota_terreno, 5, _quota_terreno, PenStyle.solid, "Terreno", "");
            shTerreno.addText(3, 3.8, "SEZIONE TRASVERSALE", 0.1, 0, "");
            shTerreno.addText(_len_terreno, _quota_terreno, "Quota terreno", 0.05, 0, "");
            shTerreno.translate(_xSezione, 0);
            shTerreno.draw(mode.cadView());
        }

        /// <summary>
        /// Disegna la sezione del blocco
        /// </summary>
        /// <param name="mode"></param>
        public void drawSezioneBlocco(csiDrawMode mode, double _quota_terreno, double _len_terreno,double _xSezione)
        {
            double _dnTubo = this.diametro / 1000;

            csiShape2D shBlocco = new csiShape2D();
            shBlocco.setLink(this.csiType(), this.ID);
            shBlocco.setTooltip("Blocco");

            // Three stacked rectangles: the base slab of width hi and height Si, then the pipe
            // band and the top thickness, both of width hs.
            shBlocco.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, 0), new point3D(hi, 0), new point3D(hi, Si), new point3D(0, Si) }, true, 0, "");
            // Shifted so the block base sits H below the ground line (ground 3.2 and H 1.5 put it
            // at y 1.7) and one unit right of the section offset.
            shBlocco.translate(_xSezione+1, _quota_terreno - H);
            shBlocco.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]", "");
            shBlocco.addMisureH(0, 0, -0.2, new double[] { hs }, "Profondità superiore blocco [hs]", "");
            shBlocco.addMisureV(0, 0, -0.5, new double[] { H }, "Profondità di posa del blocco [H]", "");

            shBlocco.addMisureV(0, Si, -0.2, new double[] { h }, "Profondità di posa del tubo [h]", "");
            shBlocco.addMisureV(0, 0, -0.1, new double[] { Si, _dnTubo, Ss, r }, "Spessore inferiore blocco,diametro,spessore superiore blocco,rinterro", "");
            shBlocco.draw(mode.cadView());

            // The pipe band spans from Si to Si plus the diameter in metres and shares the slab's
            // shift.
            csiShape2D shBloccoS = new csiShape2D();
            shBloccoS.setLink(this.csiType(), this.ID);
            shBloccoS.setTooltip("Blocco");
            //Quota superiore del blocco
            shBloccoS.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, Si), new point3D(hs, Si), new point3D(hs, Si+_dnTubo), new point3D(0, Si+_dnTubo) }, true, 0, "");
            shBloccoS.translate(_xSezione+1, _quota_terreno - H);
            shBloccoS.draw(mode.cadView());

            // The top thickness Ss sits on the pipe band, so the stack reaches the block height
            // from getHBlocco.
            csiShape2D shBloccoSS = new csiShape2D();
            shBloccoSS.setLink(this.csiType(), this.ID);
            shBloccoSS.setTooltip("Blocco");
            //Spessore superiore
            shBloccoSS.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, Si + _dnTubo), new point3D(hs, Si + _dnTubo), new point3D(hs, Si + _dnTubo + Ss), new point3D(0, Si + _dnTubo + Ss) }, true, 0, "");
            shBloccoSS.translate(_xSezione+1, _quota_terreno - H);
            shBloccoSS.draw(mode.cadView());
        }

        /// <summary>
        /// Disegna la sezione del tubo
        /// </summary>
        /// <param name="mode"></param>
        public void drawSezioneTubo(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {
            double _dnTubo = this.diametro / 1000;
            double _rtubo = _dnTubo / 2;
            csiShape2D shTubo = new csiShape2D();
            shTubo.setLink(this.csiType(), this.ID);
            shTubo.setTooltip("Tubo DN"+this.diametro.ToString());
            shTubo.addCircle(0, 0, _rtubo, PenStyle.solid, "Tubo", csiColor.blue);
            // The circle centre lies hs plus one radius to the right of the block face and half a
            // diameter above depth h below the ground line.
            shTubo.translate(_xSezione + 1 + this.hs+_dnTubo/2, _quota_terreno - this.h + _dnTubo/2);
            shTubo.draw(mode.cadView());
        }

        public void drawVerifica(csiDrawMode mode)
        {
            double hText = 0.1;
            double xText = 0;
            double yText = 5;
            csiShape2D e = new csiShape2D();
            e.addText(xText, yText, "Verifica BLOCCO: "+this.Nome, hText, 0, "");
            e.addText(xText, yText - 2 * hText, "Verifica a scorrimento: " + this.fcScorrimento.ToString("0.0"), hText, 0, "");
            e.addText(xText, yText - 4 * hText, "Verifica a ribaltamento: " + this.fcRibaltamento.ToString("0.0"), hText, 0, "");
            e.addText(xText, yText - 6 * hText, "Verifica a portanza: " + this.fsPortante.ToString("0.0"), hText, 0, "");
            e.draw(mode.cadView());
        }
        #endregion

        /// <summary>
        /// Static, so the list filled by init is shared by all instances.
        /// </summary>
        private static string[] _ListofTerreni = null;
        /// <summary>
        /// Order matters: the first entry is the TipoPosizione fallback, and the converter offers
        /// the values in this order.
        /// </summary>
        private static string[] _ListofTipoPosizione = new string[] { "curva", "riduzione", "estremità", "diramazione" };

        /// <summary>
        /// These hold the same texts as the Category attributes on the properties.
        /// </summary>
        const string catGenerale = "A) Generali";
        const string catTubazione = "C) Tubazione";
        const string catBlocco = "D) Blocco";
        const string catTerreno = "E) Terreno";
        const string catCalcoli = "G) Calcoli";
        const string catRisultanti = "R) Risultanti";
        const string catVerificaScorrimento = "V.1) Verifica scorrimento";
        const string catVerificaRibaltamento = "V.2) Verifica ribaltamento";
        const string catVerificaCaricoLimite = "V.3) Verifica carico limite";
        private csiProgettoBlocchiAncoraggio progetto=null;
        /// <summary>
        /// Set in init and read by recalc for its coefficients; null until init runs.
        /// </summary>
        private csiCombinazioneCaricoGEO combGEO = null;

        #region Converters
        /// <summary>
        /// Makes the property grid show a closed drop-down with exclusive standard values, taken
        /// from _ListofTipoPosizione for TipoPosizione; for any other property GetStandardValues
        /// returns null.
        /// </summary>
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("TipoPosizione"))
                    return new StandardValuesCollection(_ListofTipoPosizione);
                
                else return null;
            }
        }
        #endregion
    }
}
