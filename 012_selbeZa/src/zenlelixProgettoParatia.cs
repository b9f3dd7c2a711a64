/*
 * Holds the project settings of a retaining-wall object, builds its command menu and runs its
 * calculation. ExecuteAction turns an action number into a command title through getCommands, then
 * either opens an editor or, for "Predimensiona" and "Verifica", runs calculate in mode 0 or 1
 * through csiActionCommand.ExecuteProcess. calculate gathers materials, seismic options, soil
 * layers, tie rows, combinations and loads from component into a Paratia engine object and runs
 * it. It then writes per-combination results back onto the combination objects and the smallest
 * safety factors into krr and kStab. Two static fields are shared by all instances:
 * _ListofCombinazioni, refilled by each init, and paratie, the engine cache keyed by wall name.
 */
namespace selbeZa
{
    //csiProgettoParatia
    public class csiProgettoParatia : csiObject
    {
        #region  lista tipi di Paratie
        /// <summary>
        /// Turns the "Combinazione" property into a closed drop-down: standard values are supported
        /// and exclusive, so the grid accepts only names from _ListofCombinazioni.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only a property named exactly "Combinazione" gets the list; every other property
                // gets null, so it has no drop-down values.
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiProgettoParatia._ListofCombinazioni);
                return null;
            }
        }
        /// <summary>
        /// Static, so every instance and every converter reads one list. It stays null until init
        /// first runs fillStringList.
        /// </summary>
        public static string[] _ListofCombinazioni = null;

        #endregion
        //---------------------------- category names----------------------------
        private const string catArmature = "B) Armature";
        private const string catArmatureCalcolo = "B.1) Armature di calcolo";
        private const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        private const string catCombinazioni = "C) Combinazioni";
        private const string catInviluppo = "I) Inviluppo";


        #region init

        /// <summary>
        /// Passes index 0 to the base and skips init, so the static combination list and the two
        /// table strings are not set up by this constructor.
        /// </summary>
        public csiProgettoParatia(csiComponent component) : base(component, 0) { }

        public csiProgettoParatia(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object without running init, for example when only the row
        /// data is needed.
        /// </summary>
        public csiProgettoParatia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Reads the "Nome" column of data type 501 into the shared list. That is the same data
            // type generaCombinazioni clears and refills, so the drop-down follows the last
            // generated set after the next init.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
            // An empty or "0" value means no table was saved yet. The default table from
            // getTableTab2_5_I("") is turned back into text and stored, so the editor in
            // ExecuteAction always has data to parse.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
                tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));
            // Same seeding for table 2.6.I, stored in tab2_6_I.
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals(""))
                tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }
        #endregion
        #region virtual

        public override string objectName()
        {
            return "ProgettoParatia";
        }
        public override int csiType()
        {
            // Type code the framework uses to find this object. getCommands reuses it as ot_type
            // for the commands that act on this object itself.
            return 3323;
        }
        public override bool isSingle()
        {
            // Reports a single-instance object; calculate and getParatia likewise fetch their
            // companion objects by fixed index 1.
            return true;
        }
        public override string find(object sender, string varname, string value)
        {
            // For the client and designer fields, the lookup opens a list selector and returns the
            // chosen record's Nominativo. A cancelled selection (null) clears the field to "". Any
            // other variable keeps the value passed in.
            if (varname.Equals("Committente") ||
                varname.Equals("Progettista"))
            {
                csiAnagrafica ana = (csiAnagrafica)csiActionCommand.SelectByListEditor(component,this, "Seleziona da lista", 100, "", true);
                if (!object.Equals(ana, null))
                    return ana.Nominativo;
                else return "";
            }
            else return value;
        }
        /// <summary>
        /// Builds the menu as a dictionary keyed by title, so two commands with the same title
        /// would make Add throw. ExecuteAction maps an action number back to one of these titles
        /// through getCommandKey.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> list = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            // cmd 6 with this object's type and ID opens this object's own property page.
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            //------------------
            cmd = new csiActionCommand(component, this);
            // cmd 1 with ot_type 140 opens a list of data of that type.
            cmd.cmd = 1;
            cmd.ot_type = 140;
            cmd.icon = 361;
            cmd.title = "Combinazioni GEO";
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);
            //------------------
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3152;
            cmd.icon = 1037;
            cmd.title = "Stati limite";
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);
            //------------------
            cmd = new csiActionCommand(component, this);
            // Commands flagged bSend2obj get their number from the list size, so the order of Adds
            // sets their numbers. Three entries exist here, so this one is 4. Inserting a command
            // above shifts every later number.
            cmd.cmd = list.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza combinazioni";
            list.Add(cmd.title, cmd);
            //------------------
            cmd = new csiActionCommand(component, this);
            // objID 1 points at the single seismic-options object that calculate also loads with
            // getObject(3338, 1).
            cmd.cmd = 6;
            cmd.ot_type = 3338;
            cmd.objID = 1;
            cmd.icon = 1146;
            cmd.title = "Sisma";
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);
            //------------------
            cmd = new csiActionCommand(component, this);
            // Opens materials object 1, the same one calculate reads for the concrete and steel
            // names.
            cmd.cmd = 6;
            cmd.ot_type = 3147;
            cmd.objID = 1;
            cmd.icon = 390;
            cmd.title = "Materiali";
            cmd.bDataEditView = true;
            list.Add(cmd.title, cmd);
            //------------------
            cmd = new csiActionCommand(component, this);
            // The combination list, data type 503, which calculate requires to be non-empty. The
            // columns string sets the grid columns, including the Combinazione drop-down served by
            // objStringConverter.
            cmd.cmd = 1;
            cmd.ot_type = 503;
            cmd.icon = 361;
            cmd.title = "Combinazioni";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDisabledMode = true;
            cmd.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            list.Add(cmd.title, cmd);
             
            //------------------
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Seven commands precede this one, so Predimensiona is number 8. ExecuteAction
            // resolves it by title, not number.
            cmd.cmd = list.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 446;
            cmd.title = "Predimensiona";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            list.Add(cmd.title, cmd);
            //------------------
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Numbered 9 by the same rule; runs calculate in mode 1.
            cmd.cmd = list.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Verifica";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            list.Add(cmd.title, cmd);
            //------------------
            
            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action is turned into a command title first; every branch below except action 99
            // compares against that title.
            string usercmd = component.getCommandKey(getCommands(), action);

            // Action 99 is checked before any title and passes param3, the changed property name,
            // to recalc.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (usercmd.Equals("Carichi"))
            {
                VisualizzaCarichi();
                return true;
            }
            else if (usercmd.Equals("Armature"))
            {
                VisualizzaArmature();
                return true;
            }
            else if (usercmd.Equals("Predimensiona"))
            {
                // Messages are cleared before the run so checkMessages afterwards reports only
                // this calculation. Exceptions thrown by calculate for missing inputs land in the
                // catch and are shown to the user.
                component.clearMessages();
                try
                {
                    csiActionCommand.ExecuteProcess(component, this, "Predimensiona", this.calculate, 0);
                }
                catch (System.Exception exc)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + exc.Message);
                }
                component.checkMessages("Calcolo Muro");
                return true;
            }
            else if (usercmd.Equals("Verifica"))
            {
                component.clearMessages();
                try
                {
                    // Mode 1 makes calculate use the wall's stored height and call the engine's
                    // verifica instead of calculate.
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", this.calculate, 1);
                }
                catch (System.Exception exc)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + exc.Message);
                }
                component.checkMessages("Calcolo Muro");
                return true;
            }
            else if (usercmd.Equals("Genera armature"))
            {
                // Armature rows of type 119 are cleared first, then updateArmature runs.
                generaArmature();
                updateArmature();
                return true;
            }
            else if (usercmd.Equals("Genera combinazioni risultanti"))
            {
                generaCombinazioni();
                return true;
            }
            else if (usercmd.Contains("combinazioni"))
            {
                System.Data.DataTable tab = NTC08.getTableTab2_5_I(tab2_5_I);
                if (tab != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", tab, null))
                    {
                        tab2_5_I = NTC08.getDataTab2_5_I(tab);
                    }
                return true;
            }
            else if (usercmd.Contains("azioni"))
            {
                System.Data.DataTable tab = NTC08.getTableTab2_6_I(tab2_6_I);
                if (tab != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", tab, null))
                    {
                        tab2_6_I = NTC08.getDataTab2_6_I(tab);
                    }
                return true;
            }
            // Titles no branch handles go to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion
        public csiParatia getParatia()
        {
            // The wall is always object 1 of type 651; callers use the result without a null
            // check.
            return (csiParatia)component.getObject(651, 1);
        }
        /// <summary>
        /// Prepares a default load row linked to the wall so new rows in the load view inherit its
        /// Link. calculate later selects loads by that same Link. It then opens the load list
        /// read-only.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiParatia parent = getParatia();
            csiCarico data = (csiCarico)component.getObject(136);
            if (data != null)
            {
                data.createDataRow(false);
                data.init();
                data.setDefault();
                data.Link = parent.getLink();
                component.setDefaultObject(data);
            }
            //elenco delle posizioni disponibili
            csiCarico.setPosizioni(new string[] { "SommitàParatia" });

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 136;
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 147;
            cmd.bRO = true;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Same pattern as VisualizzaCarichi for type 119 rows: a default row linked to the wall,
        /// static lists of bar types and positions, and a command filtered by the wall's link.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiParatia parent = getParatia();
            csiFerroCA data = (csiFerroCA)component.getObject(119);
            if (data != null)
            {
                data.createDataRow(false);
                data.init();
                data.setDefault();
                data.Link = parent.getLink();
                component.setDefaultObject(data);
            }
            //elenco dei tipi di ferri disponibili
            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
            //elenco delle armature disponibili
            csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });

            // Built with the wall as owner, not this object, and cmd.link limits the view to rows
            // of this wall.
            csiActionCommand cmd = new csiActionCommand(component,parent);
            cmd.cmd = 54;
            cmd.ot_type = 119;
            cmd.bRO = true;
            cmd.link = parent.getLink();
            cmd.title = "Armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 1077;
            component.switchCommand(cmd);
        }
        #region public properties
        /// <summary>
        /// Hidden flag that calculate sets to false at the start and to true only after a full
        /// successful run.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsCalc { get { return getVarB("IsCalc"); } set { setVar("IsCalc", value); } }

        [System.ComponentModel.DisplayName("% Spinta passiva")]
        [System.ComponentModel.Description("Percentuale di spinta passiva da considerare nel calcolo[%]")]
        [System.ComponentModel.Category("A) Generale")]
        public double SpintaPassiva { get { return getVarD("SpintaPassiva"); } set { setVar("SpintaPassiva", value); } }

        /// <summary>
        /// SdMAttribute pairs a metric and an imperial unit for display; the stored value is an
        /// int.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Copriferro")]
        [System.ComponentModel.Description("Copriferro")]
        [System.ComponentModel.Category(catArmature)]
        public int Copr { get { return getVarI("Copr"); } set { setVar("Copr", value); } }

        [System.ComponentModel.DisplayName("Lunghezza di ancoraggio")]
        [System.ComponentModel.Description("Lunghezza di ancoraggio [num.diametri]")]
        [System.ComponentModel.Category(catArmature)]
        public int Lancor { get { return getVarI("Lancor"); } set { setVar("Lancor", value); } }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Diametro staffe paramento")]
        [System.ComponentModel.Description("Diametro staffe del paramento")]
        [System.ComponentModel.Category(catArmatureCalcolo)]
        public int DstaffeParam { get { return getVarI("DstaffeParam"); } set { setVar("DstaffeParam", value); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Passo staffe paramento")]
        [System.ComponentModel.Description("Passo staffe del paramento")]
        [System.ComponentModel.Category(catArmatureCalcolo)]
        public int PassoStaffeParam { get { return getVarI("PassoStaffeParam"); } set { setVar("PassoStaffeParam", value); } }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Diametro staffe fondazione")]
        [System.ComponentModel.Description("Diametro staffe della fondazione")]
        [System.ComponentModel.Category(catArmatureCalcolo)]
        public int DstaffeFondaz { get { return getVarI("DstaffeFondaz"); } set { setVar("DstaffeFondaz", value); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Passo staffe fondazione")]
        [System.ComponentModel.Description("Passo staffe della fondazione")]
        [System.ComponentModel.Category(catArmatureCalcolo)]
        public int PassoStaffeFondaz { get { return getVarI("PassoStaffeFondaz"); } set { setVar("PassoStaffeFondaz", value); } }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Diametro ripartitori")]
        [System.ComponentModel.Description("Diametro ferri ripartitori")]
        [System.ComponentModel.Category(catArmatureFuoriCalcolo)]
        public int Drip { get { return getVarI("Drip"); } set { setVar("Drip", value); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Passo ripartitori")]
        [System.ComponentModel.Description("Passo ferri ripartitori")]
        [System.ComponentModel.Category(catArmatureFuoriCalcolo)]
        public int PassoRip { get { return getVarI("PassoRip"); } set { setVar("PassoRip", value); } }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Diametro legature")]
        [System.ComponentModel.Description("Diametro legature")]
        [System.ComponentModel.Category(catArmatureFuoriCalcolo)]
        public int Dleg { get { return getVarI("Dleg"); } set { setVar("Dleg", value); } }

        [System.ComponentModel.DisplayName("Numero legature")]
        [System.ComponentModel.Description("Numero di legature a metro lineare")]
        [System.ComponentModel.Category(catArmatureFuoriCalcolo)]
        public int Nleg { get { return getVarI("Nleg"); } set { setVar("Nleg", value); } }

        /// <summary>
        /// Read-only in the grid; calculate writes it with setVar as the smallest overturning
        /// factor over the combinations.
        /// </summary>
        [System.ComponentModel.DisplayName("Sicurezza a ribaltamento")]
        [System.ComponentModel.Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib")]
        [System.ComponentModel.Category(catInviluppo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double krr { get { return getVarD("krr"); } }

        /// <summary>
        /// Written the same way from the "stabilità globale" combinations.
        /// </summary>
        [System.ComponentModel.DisplayName("Sicurezza globale")]
        [System.ComponentModel.Description("Coefficiente di stabilità globale")]
        [System.ComponentModel.Category(catInviluppo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kStab { get { return getVarD("kStab"); } }

        /// <summary>
        /// Table 2.5.I kept as a serialized string; NTC08 turns it into a DataTable and back when
        /// edited.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string tab2_5_I { get { return getVarS("tab2_5_I"); } set { setVar("tab2_5_I", value); } }

        [System.ComponentModel.Browsable(false)]
        public string tab2_6_I { get { return getVarS("tab2_6_I"); } set { setVar("tab2_6_I", value); } }
        #endregion

        #region public methods
        /// <summary>
        /// Only a change to Lancor or Copr triggers updateArmature. The method returns false in
        /// every case.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Lancor") ||
                name.Equals("Copr"))
                updateArmature();
            return false;
        }
        /// <summary>
        /// Static cache of engine objects keyed by the wall's Nome, filled at the end of a
        /// successful calculate and read by selectCombinazione. Renaming a wall makes later lookups
        /// miss its cached entry.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Paratia> paratie = new System.Collections.Generic.Dictionary<string, Paratia>();
        public void generaCombinazioni()
        {
            // Existing type 501 data is removed first, so repeated runs do not pile up duplicates.
            // Each group adds nine checks: overturning, sliding, bearing, structural, global
            // stability, two cracking and two stress cases.
            component.clearData(501);
            #region statiche
            csiCombinazioneMuroSostegno.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
            csiCombinazioneMuroSostegno.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
            csiCombinazioneMuroSostegno.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica9", "tensioni RARA", "statica", "Base");
            #endregion
            #region sismiche+
            // The seismic groups repeat the nine checks for the "sismica+" and "sismica-"
            // analyses, so 27 rows are created in all.
            csiCombinazioneMuroSostegno.add(component, "Sismica1+", "ribaltamento", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica2+", "scorrimento", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica3+", "portanza", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica4+", "SLU strutturale", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica5+", "stabilità globale", "sismica+", "SLV_R2");
            csiCombinazioneMuroSostegno.add(component, "Sismica6+", "fessurazione QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica7+", "fessurazione FREQ", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica8+", "tensioni QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica9+", "tensioni RARA", "sismica+", "Base");
            #endregion
            #region sismiche-
            csiCombinazioneMuroSostegno.add(component, "Sismica1-", "ribaltamento", "sismica-", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica2-", "scorrimento", "sismica-", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica3-", "portanza", "sismica-", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica4-", "SLU strutturale", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica5-", "stabilità globale", "sismica-", "SLV_R2");
            csiCombinazioneMuroSostegno.add(component, "Sismica6-", "fessurazione QPERM", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica7-", "fessurazione FREQ", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica8-", "tensioni QPERM", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica9-", "tensioni RARA", "sismica-", "Base");
            #endregion
        }
        public void generaArmature()
        {
            csiParatia parent = getParatia();
            csiFerroCA data = null;

            // Removes every type 119 row, not only rows linked to this wall.
            component.clearData(119);
        }
        public void updateArmature()
        {
            double L = 0;
            double B = 0;
            double B1 = 0;
            double d1 = 0;
            double d2 = 0;
            double d3 = 0;

            csiParatia parent = getParatia();
        }
        public bool calculate(int mode)
        {
            // Messages are cleared again here because ExecuteProcess can call this method
            // directly.
            component.clearMessages();
            if (mode == 0) component.addMessage("******** PREDIMENSIONA PARATIA ********");
            else component.addMessage("******** VERIFICA PARATIA ********");
            // Cleared before any check, so a failed or aborted run leaves the object marked as not
            // calculated.
            IsCalc = false;

            csiParameter.ParametersList parameters = null;
            #region legge i dati da component
            csiCombinazioneParatia comb = null;
            component.addMessage("#MATERIALI");

            csiOpzioniMateriali opzMat =(csiOpzioniMateriali)component.getObject(3147,1);
            // Missing inputs in this block raise ApplicationException; ExecuteAction catches it
            // and shows the text. Later failures add an error and return false instead.
            if (opzMat == null)
            {
                throw new System.ApplicationException("Materiali non disponibili");
            }
            if (object.Equals(opzMat.Calcestruzzo, null))
            {
                throw new System.ApplicationException("Calcestruzzo non assegnato");
            }
            if (object.Equals(opzMat.Acciaio, null))
            {
                throw new System.ApplicationException("Acciaio non assegnato");
            }
            component.addMessage("Calcestruzzo: " + opzMat.Calcestruzzo);
            component.addMessage("Acciaio: " + opzMat.Acciaio);

            csiParatia parent = getParatia();
            // At least one armature row (type 119) and one combination (type 503) must exist
            // before the engine is built.
            if (component.getDataCount(119) == 0) throw new System.ApplicationException("Armature non presenti");
            if (component.getDataCount(503) == 0) throw new System.ApplicationException("Combinazioni non presenti");

            csiNTC18SismaParatie sisma = (csiNTC18SismaParatie)component.getObject(3338, 1);
            if (sisma == null) throw new System.ApplicationException("Opzioni sismiche non presenti");
            csiNTC18StatiLimite oLS = (csiNTC18StatiLimite)component.getObject(3152, 1);
            if (oLS == null) throw new System.ApplicationException("Opzioni stati limite non presenti");
            #region Sondaggi e strati
            component.addMessage("#TERRENO");
            // The uphill soil survey is found by matching its Nome to the wall's TerrenoMonte.
            csiSondaggio sondaggio = (csiSondaggio)component.getObject(175, "Nome", parent.TerrenoMonte);
            if (sondaggio == null) throw new System.ApplicationException("Terreno di monte non presente");
            #endregion
            #region Tiranti

            component.addMessage("#TIRANTI");
            // Type 3331 rows are tie rows; each one only logs its bar count. Whether any exist
            // sets FTipo further down.
            csiObject[] ftd = component.getObjects(3331);
           
            if (ftd != null && ftd.Length > 0)
            {
                
                foreach (csiObject tddd in ftd)
                {
                    csiFilaTiranti td = tddd as csiFilaTiranti;
                    component.addMessage(string.Format("Tirante: {0}", td.NumTondini));
                }
            }
            #endregion
            #endregion

            Paratia paratia = new Paratia();
            // A wall already in the paratie cache reuses that engine object; otherwise a new one
            // is created. Either way init(true) rebuilds the design layers before use.
            if (!paratie.TryGetValue(parent.Nome, out paratia))
            paratia = new Paratia(csiTaskManager.test);
            paratia.init(true);//creazione degli strati di progetto
            // The foundation layer is appended last; the survey layers below are inserted in front
            // of it.
            paratia.StratiMonte.Add(new Paratia.StratoTerreno(50, 2, 0, 30, 20, 0));//aggiungo una fondazione
            Paratia.StratoTerreno stv = new Paratia.StratoTerreno(50, 2, 0, 30, 0, 0);
            // The downhill layer is shifted by the wall's level difference, so with Dislivello 3
            // and a base y of 0 it starts at y 3.
            stv.y = stv.y + parent.Dislivello;
            paratia.StratiValle.Add(stv);
            // Material parameters come from the type tables by the names on the materials object.
            // An unknown name stops the run with false.
            csiTipo tipo = component.getTipo("Calcestruzzi", opzMat.Calcestruzzo);
            if (tipo != null) paratia.matCls = tipo.getParameters();
            else
            {
                component.addError("Materiale calcestruzzo non assegnato");
                return false;
            }
            tipo = component.getTipo("Acciai", opzMat.Acciaio);
            if (tipo != null) paratia.matFeB = tipo.getParameters();
            else
            {
                component.addError("Materiale acciaio non assegnato");
                return false;
            }
            component.addMessage("#GEOMETRIA");
            paratia.FTipo = 0;
            // 1 when at least one tie row exists, 0 otherwise.
            if (ftd != null &&ftd.Length > 0) paratia.FTipo = 1;

            // Any section type other than "Rettangolare" is passed as 1.
            paratia.FSezione = parent.Tipo.Equals("Rettangolare") ? 0 : 1;

            // In design mode the height is 0 so the engine sizes it. The height the engine ends
            // with is copied back to parent.HParatia, rounded to 2 decimals, after the run.
            if (mode == 0)//predimensionamento
            {
                paratia.FH = 0;
                paratia.Ft = 20;
                paratia.Fa = 1;
            }
            else
            {
                paratia.FH = parent.HParatia;
                paratia.Ft = 0;
                paratia.Fa = 0;
            }
            paratia.FDH = parent.Dislivello;
            paratia.FPeso = 1;
            paratia.FCs = 1;
            paratia.Kh_SLV = sisma.Kh_SLV;
            paratia.Kh_SLD = sisma.Kh_SLD;
            paratia.FLunghezza = parent.Lunghezza;
            paratia.Fspessore = parent.Spessore;
            paratia.FDiaPali = parent.DiamPali;
            paratia.FIntPali = parent.IntPali;
            paratia.FCordoloB = parent.BCordolo;
            paratia.FCordoloH = parent.HCordolo;
            component.addMessage("Dislivello: " + parent.Dislivello.ToString() + " m");
            component.addMessage("Tipo: " + parent.Tipo);

            csiStratoTerreno stratoMonte = null;
            // Soil layers of type 134 are those whose Sondaggio field equals the survey's Nome.
            csiObject[] objs = component.getObjects(134, "Sondaggio", sondaggio.Nome);
            if (objs == null || objs.Length == 0)
            {
                component.addError("Strati non presenti");
                return false;
            }
            else
            {
                // The first layer lays out the depths of all the survey's layers, which the
                // engine takes from the ground down, the foundation under them.
                stratoMonte = (csiStratoTerreno)objs[0];
                stratoMonte.updateQuote();
                // Each insert goes at Count-1, just before the foundation, so survey order is
                // kept. With layers A and B the list ends [..., A, B, foundation].
                foreach (csiStratoTerreno s in objs)
                    paratia.StratiMonte.Insert(paratia.StratiMonte.Count - 1, new Paratia.StratoTerreno(s.Spessore, s.gamma, s.coesione, s.phi, s.delta, s.getVarD("QuotaInizio")));
                // The foundation layer's y is set to the end depth of the last survey layer,
                // placing it right under the soil.
                paratia.StratiMonte[paratia.StratiMonte.Count - 1].y = objs[objs.Length - 1].getVarD("QuotaFine");
                #region combinazioni di carico
                component.addMessage("#COMBINAZIONI DI CARICO");
                // objs now holds the combinations and is reused by the results loop below.
                objs = component.getObjects(503);
                if (objs != null && objs.Length > 0)
                {
                    foreach (csiObject obj in objs)
                    {
                        comb = (csiCombinazioneParatia)obj;
                        // Disabled combinations are reset and left out of the engine. An enabled
                        // one with no parameter rows stops the whole run.
                        if (!comb.Disabilitato)
                        {
                            component.addMessage(string.Format("-combinazione {0}: {1}-{2}-{3}", comb.Nome, comb.Analisi, comb.Verifica, comb.Combinazione));
                            parameters = comb.getParameters();
                            if (parameters.dati.Count == 0)
                            {
                                component.addError("Combinazione di carico non corretta: " + comb.Nome);
                                return false;
                            }
                            paratia.addCombinazione(comb.Nome, comb.Verifica, comb.Analisi, parameters, sisma.getParameters());
                        }
                        else comb.reset();
                    }
                }
                // If no combination is enabled this throws, and the error goes up to
                // ExecuteAction.
                if (paratia.getCombinazioneCount() == 0) throw new System.ApplicationException("Tutte le combinazioni sono disabilitate");

                component.addMessage("Numero di combinazioni: " + paratia.getCombinazioneCount().ToString());
                #endregion
                #region carichi
                component.addMessage("#CARICHI UNIFORMI");
                // Only loads whose Link matches the wall are used. Disabled and zero loads are
                // skipped, but the logged count still includes them.
                csiObject[] loads = component.getObjects(136, "Link", parent.getLink());
                if (loads != null && loads.Length > 0)
                {
                    foreach (csiObject obj in loads)
                    {
                        csiCarico load = (csiCarico)obj;
                        if (load.Disabilitato || load.Valore == 0) continue;
                        // Each value is divided by 10 before summing, so loads of 20 and 5 give Fq
                        // 2.5 on top of what Fq already held.
                        paratia.Fq += load.Valore / 10;
                    }
                }
                if (loads != null && loads.Length > 0) component.addMessage("Numero di carichi applicati: " + loads.Length.ToString());
                else component.addMessage("Nessun carico applicato");
                #endregion
                #region esegue il calcolo
                component.addMessage("#VERIFICA");
                try
                {
                    if (mode == 0) paratia.calculate();
                    else paratia.verifica();
                }
                catch (System.Exception exc)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + exc.Message);
                    component.addError("Errore di calcolo: " + exc.Message);
                    // The engine log is saved even on failure, to a file in the temp path named
                    // after the active model.
                    paratia.saveLog(component.getTempPath() + this.component.getActiveFileName(2) + this.component.getModelExt() + ".log");
                    return false;
                }
                paratia.saveLog(component.getTempPath() + this.component.getActiveFileName(2) + this.component.getModelExt() + ".log");
                // Both minima start at 1000 and fall to the smallest factor found. Overturning
                // factors 1.8 and 2.3 give krr 1.8; with no overturning combination krr stays
                // 1000.
                double k = 1000;
                double k1 = 1000;
                // Loops over every combination, disabled ones included. Each is reset, and only
                // those for which the engine returns parameters get new values.
                foreach (csiObject obj in objs)
                {
                    comb = (csiCombinazioneParatia)obj;
                    comb.reset();
                    parameters = paratia.getParametersCombinazione(comb.Nome);
                    if (parameters != null)
                    {
                        // Force results are multiplied by 10, the inverse of the /10 used on
                        // loads: an engine Gp of 3.5 is stored as 35. ka, ksisma, AltezzaC, Rd and
                        // Ed are copied unscaled.
                        double convForce = 10;
                        comb.setVar("ka", parameters.get("ka", 0));
                        comb.setVar("ksisma", parameters.get("ksisma", 0));
                        comb.setVar("Gp", parameters.get("Gp", 0) * convForce);
                        comb.setVar("Ppt", parameters.get("Ppt", 0) * convForce);
                        comb.setVar("Ppq", parameters.get("Ppq", 0) * convForce);
                        comb.setVar("InerziaGmV", parameters.get("InerziaGmV", 0) * convForce);
                        comb.setVar("InerziaPptV", parameters.get("InerziaPptV", 0) * convForce);
                        comb.setVar("InerziaGmH", parameters.get("InerziaGmH", 0) * convForce);
                        comb.setVar("InerziaPptH", parameters.get("InerziaPptH", 0) * convForce);
                        comb.setVar("SpintaTm_H", parameters.get("SpintaTm_H", 0) * convForce);
                        comb.setVar("SpintaTv_H", parameters.get("SpintaTv_H", 0) * convForce);
                        comb.setVar("SpintaQm_H", parameters.get("SpintaQm_H", 0) * convForce);
                        comb.setVar("SpintaQv_H", parameters.get("SpintaQv_H", 0) * convForce);
                        comb.setVar("SpintaC_H", parameters.get("SpintaC_H", 0) * convForce);
                        comb.setVar("SpintaN_H", parameters.get("SpintaN_H", 0) * convForce);
                        comb.setVar("SpintaA_H", parameters.get("SpintaA_H", 0) * convForce);
                        comb.setVar("SpintaP_H", parameters.get("SpintaP_H", 0) * convForce);
                        comb.setVar("SpintaW_H", parameters.get("SpintaW_H", 0) * convForce);
                        comb.setVar("SpintaS_H", parameters.get("SpintaS_H", 0) * convForce);
                        comb.setVar("SpintaG_H", parameters.get("SpintaG_H", 0) * convForce);
                        comb.setVar("SpintaTm_V", parameters.get("SpintaTm_V", 0) * convForce);
                        comb.setVar("SpintaTv_V", parameters.get("SpintaTv_V", 0) * convForce);
                        comb.setVar("SpintaQm_V", parameters.get("SpintaQm_V", 0) * convForce);
                        comb.setVar("SpintaQv_V", parameters.get("SpintaQv_V", 0) * convForce);
                        comb.setVar("SpintaC_V", parameters.get("SpintaC_V", 0) * convForce);
                        comb.setVar("SpintaN_V", parameters.get("SpintaN_V", 0) * convForce);
                        comb.setVar("SpintaA_V", parameters.get("SpintaA_V", 0) * convForce);
                        comb.setVar("SpintaP_V", parameters.get("SpintaP_V", 0) * convForce);
                        comb.setVar("SpintaS_V", parameters.get("SpintaS_V", 0) * convForce);
                        comb.setVar("SpintaG_V", parameters.get("SpintaG_V", 0) * convForce);
                        comb.setVar("Snv", parameters.get("Snv", 0) * convForce);
                        comb.setVar("Taglio", parameters.get("Taglio", 0) * convForce);
                        comb.setVar("AltezzaC", parameters.get("AltezzaC", 0));
                        comb.setVar("Rd", parameters.get("Rd", 0) );
                        comb.setVar("Ed", parameters.get("Ed", 0) );

                        // Only overturning and global-stability combinations set k, and each feeds
                        // its own minimum.
                        if (comb.Verifica.Equals("ribaltamento"))
                        {
                            comb.setVar("k", parameters.get("krr", 0));
                            if (comb.getVarD("k") < k) k = comb.getVarD("k");
                        }
                        else if (comb.Verifica.Equals("stabilità globale"))
                        {
                            comb.setVar("k", parameters.get("kStab", 0));
                            if (comb.getVarD("k") < k1) k1 = comb.getVarD("k");
                        }
                    }
                }
                setVar("krr", k);
                setVar("kStab", k1);
                parent.HParatia = System.Math.Round(paratia.FH, 2);
                // If saving the log, caching or selecting fails, the method returns false with
                // IsCalc still false and an error message.
                try
                {
                    paratia.saveLog(component.getTempPath() + this.component.getActiveFileName(2) + this.component.getModelExt() + ".log");
                    paratie[parent.Nome] = paratia;
                    selectCombinazione(component, parent.Nome, "Inviluppo");
                    component.addMessage("Altezza totale paratia: " + paratia.FH.ToString("0.##"));
                }
                catch (System.Exception exc)
                {
                    component.addError("Errore di calcolo: " + exc.Message);
                    return false;
                }
                
                #endregion
                // Reached only after every step has succeeded; this is the only place IsCalc
                // becomes true.
                IsCalc = true;
                return true;
            }
        }

        /// <summary>
        /// Looks up the cached engine by wall name and returns at once if that wall has not been
        /// calculated yet.
        /// </summary>
        public static void selectCombinazione(csiComponent component,string NomeParatia, string NomeComb)
        {
            
            Paratia paratia = null;
            // The same ×10 force factor as in calculate, with a 0.1 factor for moments.
            double convForce = 10;
            double convMomento = 0.1;
            if (!paratie.TryGetValue(NomeParatia, out paratia))
            {
                return;
            }
        }
        #endregion
    }
}
