/*
 * Holds the seismic site data for two limit states, SLV and SLD, and keeps the derived S values in
 * step with it. The site object supplies latitude, longitude and altitude. update() feeds each
 * state's ag, Fo and Tc into the static NTC18.Sisma calculator one state at a time and reads S
 * straight back, so those static fields are shared state that depends on the call order. The
 * "Parametri sismici" command runs an external process on the coordinates, VN and Cu, parses the
 * text it returns into TR, ag, Fo and Tc for each state, and then calls update(). Edits to the ag,
 * Fo, Suolo or Topografia properties, which arrive as action 99, also trigger update().
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiNTC18Sisma : csiObject
    {
        public static string[] _ListofCombinazioni = null;
        /// <summary>
        /// These zone codes are the dropdown values for ZonaS and the source of its default. ZonaS
        /// itself is hidden by getHideProperties.
        /// </summary>
        public static string[] _ListofZonaSismica = { "1", "2", "2A", "2B", "3", "3A", "3B", "3S", "4" };

        /// <summary>
        /// Declaring the values exclusive limits the property grid to the listed entries. The list
        /// is chosen by property name, and any other name gets null.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Suolo")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofCatSuolo);
                if (context.PropertyDescriptor.Name.Equals("Topografia")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(NTC18.Sisma._ListofTopografia);
                if (context.PropertyDescriptor.Name.Equals("ZonaS")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiNTC18Sisma._ListofZonaSismica);
                return null;
            }
        }

        public csiNTC18Sisma(csiComponent component) : base(component, 0) { }
        public csiNTC18Sisma(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiNTC18Sisma(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Comune is copied from the site only here, while update() refreshes Lat, Lng and
        /// Altitudine on every call. Without a site, those values stay as stored.
        /// </summary>
        public override void init()
        {
            base.init();
            csiSito sito = (csiSito)component.getSito();
            if (sito != null)
            {
                setVar("Lat", sito.PosizioneGeo.lat);
                setVar("Lng", sito.PosizioneGeo.lon);
                setVarS("Comune", sito.Comune);
            }
            update();
        }

        public override string objectName() { return "NTC18Sisma"; }
        public override int csiType() { return 3114; }
        public override int getIcon(int mode) { return 1146; }
        public override bool isSingle() { return true; }
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            lst.Add("ZonaS");
            return lst.ToArray();
        }

        public virtual void update()
        {
            csiSito sito = (csiSito)component.getSito();
            if (sito != null)
            {
                setVar("Lat", sito.PosizioneGeo.lat);
                setVar("Lng", sito.PosizioneGeo.lon);
                Altitudine = sito.Altitudine;
            }

            // A Cu or CSP of 0 is replaced by 1. This way a new object, or one whose coefficient
            // was never set, still gets a neutral multiplier before Cu is passed to the external
            // process.
            if (Cu == 0) Cu = 1;
            if (CSP == 0) CSP = 1;

            // SLV            
            NTC18.Sisma.topografia = Topografia;
            NTC18.Sisma.suolo = Suolo;
            // ag is stored in units of g and converted to m/s² here. Example: 0.25 g becomes 0.25
            // * 9.81 = 2.4525.
            NTC18.Sisma.ag = ag_g_SLV * 9.81;
            NTC18.Sisma.Fo = Fo_SLV;
            NTC18.Sisma.Tc_star = Tc_SLV;
            NTC18.Sisma.calc();
            // S is read right after calc(), before the SLD inputs overwrite the shared fields.
            setVar("S_SLV", NTC18.Sisma.S);

            // SLD
            NTC18.Sisma.ag = ag_g_SLD * 9.81;
            NTC18.Sisma.Fo = Fo_SLD;
            NTC18.Sisma.Tc_star = Tc_SLD;
            NTC18.Sisma.calc();
            setVar("S_SLD", NTC18.Sisma.S);
        }
        /// <summary>
        /// Exports both peak accelerations in m/s², using the same conversion as update(). The
        /// other stored values are not included.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList parameters = new csiParameter.ParametersList("Sisma");
            parameters.set("ag_SLV", ag_g_SLV * 9.81);
            parameters.set("ag_SLD", ag_g_SLD * 9.81);
            return parameters;
        }

        #region PROPERTIES
        public const string catPosizione = "A) Posizione (impostare da Sito)";
        [System.ComponentModel.Description("Comune\nmodificare dal nodo sito")]
        [System.ComponentModel.Category(catPosizione)]
        public string Comune { get { return getVarS("Comune"); } }
        [System.ComponentModel.Description("Latitudine")]
        [System.ComponentModel.DisplayName("Latitudine")]
        [System.ComponentModel.Category(catPosizione)]
        public double Lat { get { return getVarD("Lat"); } }
        [System.ComponentModel.DisplayName("Longitudine")]
        [System.ComponentModel.Description("Longitudine")]
        [System.ComponentModel.Category(catPosizione)]
        public double Lng { get { return getVarD("Lng"); } }

        public const string catCaratteristiche = "B) Caratteristiche";
        [System.ComponentModel.Description("Altitudine s.l.m.")]
        [System.ComponentModel.Category(catCaratteristiche)]
        public double Altitudine
        {
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }
        [System.ComponentModel.DisplayName("Zona sismica")]
        [System.ComponentModel.Description("Zona sismica")]
        [System.ComponentModel.Category(catCaratteristiche)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string ZonaS
        {
            // The first zone code is passed to getCheckString as the default, and Suolo and
            // Topografia do the same with the first entries of the calculator's lists.
            get { return getCheckString("ZonaS", _ListofZonaSismica[0]); }
            set { setVar("ZonaS", value); }
        }
        [System.ComponentModel.DisplayName("Categoria suolo")]
        [System.ComponentModel.Description("Categoria suolo")]
        [System.ComponentModel.Category(catCaratteristiche)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Suolo
        {
            get { return getCheckString("Suolo", NTC18.Sisma._ListofCatSuolo[0]); }
            set { setVar("Suolo", value); }
        }
        [System.ComponentModel.Description("Topografia")]
        [System.ComponentModel.Category(catCaratteristiche)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Topografia
        {
            get { return getCheckString("Topografia", NTC18.Sisma._ListofTopografia[0]); }
            set { setVar("Topografia", value); }
        }

        public const string catSLV = "B) SLV (Pvr=10%)";
        public const string catSLD = "C) SLD (Pvr=63%)";
        [Decimal(0)]
        [Position(-1, 1, -1)]
        [System.ComponentModel.DisplayName("Tempo di ritorno")]
        [System.ComponentModel.Description("Tempo di ritorno")]
        [System.ComponentModel.Category(catSLV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double TR_SLV
        {
            get { return getVarD("TR_SLV"); }
            set { setVar("TR_SLV", value); }
        }
        [Decimal(0)]
        [Position(-1, 1, -1)]
        [System.ComponentModel.DisplayName("Tempo di ritorno")]
        [System.ComponentModel.Description("Tempo di ritorno")]
        [System.ComponentModel.Category(catSLD)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double TR_SLD
        {
            get { return getVarD("TR_SLD"); }
            set { setVar("TR_SLD", value); }
        }
        [Decimal(3)]
        [Position(-1, 1, -1)]
        [System.ComponentModel.DisplayName("ag(g)")]
        [System.ComponentModel.Description("accelerazione orizzontale massima")]
        [System.ComponentModel.Category(catSLV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ag_g_SLV
        {
            get { return getVarD("ag_g_SLV"); }
            set { setVar("ag_g_SLV", value); }
        }
        [Decimal(3)]
        [Position(-1, 1, -1)]
        [System.ComponentModel.DisplayName("ag(g)")]
        [System.ComponentModel.Description("accelerazione orizzontale massima")]
        [System.ComponentModel.Category(catSLD)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ag_g_SLD
        {
            get { return getVarD("ag_g_SLD"); }
            set { setVar("ag_g_SLD", value); }
        }
        [System.ComponentModel.DisplayName("Fo")]
        [System.ComponentModel.Description("fattore massimo di amplificazione spettro")]
        [System.ComponentModel.Category(catSLV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Fo_SLV
        {
            get { return getVarD("Fo_SLV"); }
            set { setVar("Fo_SLV", value); }
        }
        [System.ComponentModel.DisplayName("Tc")]
        [System.ComponentModel.Description("Periodo di inizio a velocità costante")]
        [System.ComponentModel.Category(catSLV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Tc_SLV
        {
            get { return getVarD("Tc_SLV"); }
            set { setVar("Tc_SLV", value); }
        }
        [System.ComponentModel.DisplayName("S")]
        [System.ComponentModel.Description("Prodotto del coefficiente stratigrafico e topografico per SLV")]
        [System.ComponentModel.Category(catSLV)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double S_SLV
        {
            // S_SLV and S_SLD are read-only here and are written only by update(). They are stale
            // until update() runs after their inputs change.
            get { return getVarD("S_SLV"); }
        }
        [System.ComponentModel.DisplayName("S")]
        [System.ComponentModel.Description("Prodotto del coefficiente stratigrafico e topografico per SLD")]
        [System.ComponentModel.Category(catSLD)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double S_SLD
        {
            get { return getVarD("S_SLD"); }
        }
        [System.ComponentModel.DisplayName("Fo")]
        [System.ComponentModel.Description("fattore massimo di amplificazione spettro")]
        [System.ComponentModel.Category(catSLD)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Fo_SLD
        {
            get { return getVarD("Fo_SLD"); }
            set { setVar("Fo_SLD", value); }
        }
        [System.ComponentModel.DisplayName("Tc")]
        [System.ComponentModel.Description("Periodo di inizio a velocità costante")]
        [System.ComponentModel.Category(catSLD)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Tc_SLD
        {
            get { return getVarD("Tc_SLD"); }
            set { setVar("Tc_SLD", value); }
        }

        [System.ComponentModel.DisplayName("Vita nominale")]
        [System.ComponentModel.Description("Vita nominale della costruzione")]
        [System.ComponentModel.Category(catCaratteristiche)]
        public double VN
        {
            get { return getVarD("VN"); }
            set { setVar("VN", value); }
        }
        [System.ComponentModel.DisplayName("Coeff.uso")]
        [System.ComponentModel.Description("Coefficiente d'uso della costruzione")]
        [System.ComponentModel.Category(catCaratteristiche)]
        public double Cu
        {
            get { return getVarD("Cu"); }
            set { setVar("Cu", value); }
        }
        [System.ComponentModel.DisplayName("CSP")]
        [System.ComponentModel.Description("Coeff.Incremento/decremento spettro di progetto")]
        [System.ComponentModel.Category(catCaratteristiche)]
        public double CSP
        {
            get { return getVarD("CSP"); }
            set { setVar("CSP", value); }
        }
        #endregion
        #region COMMANDS
        public const string catRib = "V.1) Verifica a ribaltamento";
        public const string catStab = "V.2) Verifica di stabilità";
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            // Command numbers come from the dictionary size at the time each command is created,
            // so the first command is 1 and the second is 2. The titles are the keys that
            // ExecuteAction compares against, so a title change must be made in both places.
            c.cmd = cmds.Count + 1;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1055;
            c.title = "Parametri sismici";
            c.bDataEditView = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = cmds.Count + 1;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 345;
            c.title = "Spettri XLS";
            c.bDataEditView = true;
            cmds.Add(c.title, c);
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command title through the same dictionary that
            // getCommands builds.
            string command = component.getCommandKey(getCommands(), action);
            if (command == "Parametri sismici")
            {
                // The command does nothing unless both coordinates are non-zero, so a site with
                // either coordinate exactly 0 is skipped without any message.
                if (Lat != 0 && Lng != 0)
                {
                    if (csiActionCommand.ShowQueryYesNo(component, this, "La procedura utilizza automaticamente il software del Consiglio Superiore dei Lavori Pubblici per calcolare i parametri sismici. In alternativa è possibile calcolarli automaticamente con il file Excel. Continuare?"))
                    {
                        csiActionCommand.SetWaitOn(component, this);
                        // The arguments are latitude, longitude, VN, Cu and the quoted spreadsheet
                        // path. The quotes keep the path as a single argument even if it contains
                        // spaces. A busy indicator is shown while the process runs.
                        string profile = csiTaskManager.RunProcess(component, "parasisma.exe", string.Format("{0} {1} {2} {3}  \"{4}\"", Lat, Lng, VN, Cu, csiTaskManager.getEtcPath() + "\\Spettri-NTCver.1.0.3.xlsx"));
                        csiActionCommand.SetWaitOff(component, this);
                        // A null or empty result leaves every stored value unchanged.
                        if ((profile!=null) && (profile != ""))
                        {
                            // SLD and SLV are parsed independently. If one is missing, the other
                            // is still applied. S_SLD and S_SLV are then recomputed by update().
                            spettri.nodeParameter pSLD = spettri.getParameters(profile, Lat, Lng, "SLD");
                            if (pSLD != null)
                            {
                                TR_SLD = pSLD.TR;
                                ag_g_SLD = pSLD.ag;
                                Fo_SLD = pSLD.Fo;
                                Tc_SLD = pSLD.Tc;
                                refresh();
                            }

                            spettri.nodeParameter pSLV = spettri.getParameters(profile, Lat, Lng, "SLV");
                            if (pSLV != null)
                            {
                                TR_SLV = pSLV.TR;
                                ag_g_SLV = pSLV.ag;
                                Fo_SLV = pSLV.Fo;
                                Tc_SLV = pSLV.Tc;
                                refresh();
                            }
                            // update() recomputes S_SLV and S_SLD from the values just stored. It
                            // also resets Lat and Lng from the site.
                            update();
                            refresh();
                        }
                    }
                }
            }
            else if (command == "Spettri XLS")
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Verrà avviato il file Excel 'Spettri-NTCver.1.0.3.xlsx' rilasciato dal Consiglio Superiore dei Lavori Pubblici per il calcolo dei parametri sismici. In alternativa è possibile scaricarlo da https://cslp.mit.gov.it/pareri/costruzioni-zona-sismica. Continuare?"))
                {
                    csiActionCommand.ShowDocumentEditor(component, this, csiTaskManager.getEtcPath() + "\\Spettri-NTCver.1.0.3.xlsx");
                }
            }
            if (action == 99)
            {
                // param3 is compared as a property name. The "ag" prefix already covers every
                // "ag_g" name, and the "Fo" prefix covers both Fo_SLV and Fo_SLD.
                if (param3.StartsWith("ag_g") || param3.StartsWith("ag") || param3.StartsWith("Fo") || param3.Equals("Suolo") || param3.Equals("Topografia"))
                {
                    update();
                    ((IEdsView)sender).RefreshView();
                }
            }
            // The base handler runs after every action, including the ones handled above.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
    }
}
