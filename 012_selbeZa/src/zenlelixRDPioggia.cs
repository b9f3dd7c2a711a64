/*
 * Describes a rain station as an editable record of the program's data component. Each property
 * reads and writes a named value through the base class's getVar/setVar storage, and unset choice
 * fields fall back to the first entry of their list. The property grid is shaped at run time: init
 * fills the shared static choice lists depending on whether the component is a simulation,
 * getHideProperties hides fields that the chosen format and law type do not use, and
 * objStringConverter offers the lists as fixed drop-downs. For charts, getChartList names the
 * shapes, getChartData turns the tp/dp strings into seconds, and getIetogramma builds the
 * hyetograph that is sampled into columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRDPioggia : csiObject
    {
        /// <summary>
        /// The static lists are shared by every station; objStringConverter hands them to the grid
        /// as the only allowed values for the property of the same name.
        /// </summary>
        public static string[] _ListofDataSourceType = new[] { "Serie temporale" };
        public static string[] _ListofTipoFormaPioggia = new[] { "uniforme", "triangolare", "chicago" };
        /// <summary>
        /// Replaced in init: a simulation component gets both formats, otherwise only "Legge di
        /// pioggia", so the Formato drop-down changes for all stations at once.
        /// </summary>
        public static string[] _ListofFormato = new[] { "Legge di pioggia", "Ietogramma" };
        /// <summary>
        /// Only when this is true does getShape2D add a visible circle; with the default false, a
        /// station's shape carries just its link and tooltip.
        /// </summary>
        public static bool bDraw = false;

        public static string[] _ListofGenerazionePioggia = new[] { "automatica", "serie temporale" };
        /// <summary>
        /// Starts with a single placeholder; init in simulation mode passes it to fillStringList
        /// together with the time-series category, so the names of the component's time series can
        /// be added.
        /// </summary>
        public static string[] _ListofSeriePioggia = new[] { "(non assegnato)" };

        // Properties
        private const string catGenerale = "A) Generale";
        /// <summary>
        /// The letter and number prefixes make the property grid, which sorts categories
        /// alphabetically, show the groups in this order.
        /// </summary>
        private const string catPosizione = "B) Posizione";
        private const string catIetogramma = "I) Ietogramma";
        private const string catParamIdrologici = "I) Parametri idrologici";
        private const string catITratto = "I.1) Legge monomia ad un tratto h=a*t^n";
        private const string catIITratto = "I.2) Legge monomia a due tratti t<=to e t>to";
        private const string cat3P = "I.3) Legge a tre parametri i=a/(b+t)^m";
        private const string catVAPI = "I.4) Regionalizzazione VAPI";
        private const string catOpzioni = "O) Opzioni";
        private const string catPro = "P) Legge di probabilità pluviometrica";
        private const string catSimul = "S) Simulazione";

        //Nome
        [Description("Nome"), Category(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }

        //Posizione
        [SdM(uSdM.m, uSdM.ft), DisplayName("X"), Description("Coordinata X"), Category(catPosizione), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X { get { return getVarD("X"); } set { setVar("X", value); } }

        /// <summary>
        /// Coordinates are written by setLocation, which stores drawing positions relative to the
        /// reference origin divided by 100.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), DisplayName("Y"), Description("Coordinata Y"), Category(catPosizione), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
        Description("Descrizione"), Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        [Description("Tag"), Category(catGenerale), Extended(true)]
        public string Tag { get { return getVarS("Tag"); } set { setVar("Tag", value); } }

        /// <summary>
        /// Falls back to the first entry of _ListofFormato when nothing valid is stored. Refresh is
        /// set because changing it changes which properties getHideProperties hides.
        /// </summary>
        [DisplayName("Formato"), Description("Formato dei dati di pioggia"), Category(catGenerale),
        TypeConverter(typeof(csiRDPioggia.objStringConverter)), Refresh(true, false, false)]
        public string Formato { get { return getCheckString("Formato", _ListofFormato[0]); } set { setVar("Formato", value); } }

        [Category(catIetogramma), DisplayName("Serie temporale"), Description("Valori della serie temporale"), Editor(typeof(edsTimeSeriesEditor), typeof(UITypeEditor))]
        public string SerieTemporale { get { return getVarS("SerieTemporale"); } set { setVar("SerieTemporale", value); } }

        //Legge Pioggia
        [Category(catGenerale), DisplayName("Tipo legge"), Description("Tipo di legge di pioggia"),
        TypeConverter(typeof(csiRDPioggia.objStringConverter)), Refresh(true, false, false)]
        public string TipoLegPio { get { return getCheckString("TipoLegPio", LegPio._ListofTipoLeggePioggiaPlus[0]); } set { setVar("TipoLegPio", value); } }

        /// <summary>
        /// setVarRange is used where a Range attribute gives limits, such as [0;300] here, while
        /// the three-parameter law's b and m below use plain setVar.
        /// </summary>
        [Category(catITratto), SdM(uSdM.mm_h, uSdM.mm_h), Description("Parametro a"), Range("[0;300]")]
        public double a { get { return getVarD("a"); } set { setVarRange("a", value); } }

        [Category(catITratto), Description("Parametro n"), Range("[0;1]")]
        public double n { get { return getVarD("n"); } set { setVarRange("n", value); } }

        [Category(catIITratto), DisplayName("a"), SdM(uSdM.mm_h, uSdM.mm_h), Description("Parametro a t>to"), Range("[0;300]")]
        public double _a { get { return getVarD("_a"); } set { setVarRange("_a", value); } }

        [Category(catIITratto), DisplayName("n"), Description("Parametro n t>to"), Range("[0;1]")]
        public double _n { get { return getVarD("_n"); } set { setVarRange("_n", value); } }

        [Category(catIITratto), DisplayName("To"), SdM(uSdM.min, uSdM.min), Description("Parametro to"), Range("[0;60]")]
        public double to { get { return getVarD("to"); } set { setVarRange("to", value); } }

        [Category(catIITratto), SdM(uSdM.mm_h, uSdM.mm_h), Description("Parametro a' t>to"), Range("[0;300]")]
        public double a1 { get { return getVarD("a1"); } set { setVarRange("a1", value); } }

        [Category(catIITratto), Description("Parametro n' t>to"), Range("[0;1]")]
        public double n1 { get { return getVarD("n1"); } set { setVarRange("n1", value); } }

        [Category(catOpzioni), Description("Considera l'effetto della riduzione dell'area proposta da Puppini su a,n"), System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Puppini { get { return getVarB("Puppini"); } set { setVar("Puppini", value); } }

        [Category(catOpzioni), Description("Considera la variazione di n proposta da Fantoli no=4/3n"), System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Fantoli { get { return getVarB("Fantoli"); } set { setVar("Fantoli", value); } }

        /// <summary>
        /// Return periods default to 20, 1, 20, 30, 50 and 100 when no value is stored.
        /// getHideProperties adds T, T1 to T5 and Kt1 to Kt5 to the hidden list in both Formato
        /// branches, so they never show in the grid.
        /// </summary>
        [Category(catPro), Description("Periodo di ritorno di progetto")]
        public int T { get { return getCheckInt("T", 20); } set { setVarRange("T", value); } }

        [Category(catPro), Description("1° Tempo di ritorno da calcolare")]
        public int T1 { get { return getCheckInt("T1", 1); } set { setVarRange("T1", value); } }

        [Category(catPro), Description("2° Tempo di ritorno da calcolare")]
        public int T2 { get { return getCheckInt("T2", 20); } set { setVarRange("T2", value); } }

        [Category(catPro), Description("3° Tempo di ritorno da calcolare")]
        public int T3 { get { return getCheckInt("T3", 30); } set { setVarRange("T3", value); } }

        [Category(catPro), Description("4° Tempo di ritorno da calcolare")]
        public int T4 { get { return getCheckInt("T4", 50); } set { setVarRange("T4", value); } }

        [Category(catPro), Description("5° Tempo di ritorno da calcolare")]
        public int T5 { get { return getCheckInt("T5", 100); } set { setVarRange("T5", value); } }

        /// <summary>
        /// The growth factors have only getters: this class never writes them and only reads what
        /// is stored under Kt1 to Kt5.
        /// </summary>
        [Category(catPro), Description("Fattore di crescita n°1"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt1 { get { return getVarD("Kt1"); } }

        [Category(catPro), Description("Fattore di crescita n°2"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt2 { get { return getVarD("Kt2"); } }

        [Category(catPro), Description("Fattore di crescita n°3"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt3 { get { return getVarD("Kt3"); } }

        [Category(catPro), Description("Fattore di crescita n°4"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt4 { get { return getVarD("Kt4"); } }

        [Category(catPro), Description("Fattore di crescita n°5"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt5 { get { return getVarD("Kt5"); } }


        //leggi pioggia cond.3p
        [Category(cat3P), DisplayName("a"), SdM(uSdM.mm_h, uSdM.mm_h), Description("Parametro a"), Range("[0;300]")]
        public double __a { get { return getVarD("__a"); } set { setVar("__a", value); } }

        [Category(cat3P), Description("Parametro b")]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }

        [Category(cat3P), Description("Parametro m")]
        public double m { get { return getVarD("m"); } set { setVar("m", value); } }

        [System.ComponentModel.Category(catVAPI), Description("Compartimento"), System.ComponentModel.TypeConverter(typeof(csiRDPioggia.objStringConverter))]
        public string Compartimento
        {
            get
            {
                return getCheckString("Compartimento", LegPio._ListofCompartimenti[0]);
            }
            set
            {
                // The old value is read before writing so the VAPI values are reset only on a real
                // change. Picking the same compartment again keeps values the user has edited.
                string oldvalue = getVarS("Compartimento");
                setVar("Compartimento", value);
                // A change of compartment overwrites ValoriVAPI with that compartment's defaults.
                // Because of this, copyFrom assigns ValoriVAPI after Compartimento.
                if (!value.Equals(oldvalue)) setVar("ValoriVAPI", LegPio.getVAPIDefaultValues(value));
            }
        }

        /// <summary>
        /// The getter calls setVarS with the parameter names for the current compartment and
        /// returns its result, so the value follows Compartimento and cannot be set from the grid.
        /// </summary>
        [System.ComponentModel.Category(catVAPI), DisplayName("Parametri"), Description("Parametri")]
        public string ParametriVAPI { get { return setVarS("ParametriVAPI", LegPio.getParametriVAPI(Compartimento)); } }

        [System.ComponentModel.Category(catVAPI), DisplayName("Valori"), Description("Valori dei parametri separati da ';'. Cfr.help")]
        public string ValoriVAPI { get { return getVarS("ValoriVAPI"); } set { setVar("ValoriVAPI", value); } }


        [Category(catSimul), DisplayName("Generazione pioggia"), Description("Modalità di generazione dati pioggia"),
        TypeConverter(typeof(csiRDPioggia.objStringConverter)), Refresh(true, false, false)]
        public string GenerazionePioggia { get { return getCheckString("GenerazionePioggia", _ListofGenerazionePioggia[0]); } set { setVar("GenerazionePioggia", value); } }

        [Category(catSimul), DisplayName("Ietogramma pioggia"), Description("Ietogramma pioggia"), TypeConverter(typeof(csiRDPioggia.objStringConverter))]
        public string SeriePioggia
        {
            get
            {
                // With no series list the getter returns an empty string instead of indexing into
                // the list.
                if (_ListofSeriePioggia != null)
                    return getCheckString("SeriePioggia", _ListofSeriePioggia[0]);
                else
                    return "";
            }
            set { setVar("SeriePioggia", value); }
        }

        [Category(catSimul), DisplayName("Forma della pioggia"), Description("Forma della pioggia"), TypeConverter(typeof(csiRDPioggia.objStringConverter))]
        public string formap
        {
            get { return getCheckString("formap", _ListofTipoFormaPioggia[0]); }
            set { setVar("formap", value); }
        }

        [Category(catSimul), DisplayName("Durata della pioggia"), Description("Durata della pioggia del formato hh:mm")]
        public string tp { get { return getVarS("tp"); } set { setVar("tp", value); } }

        [Category(catSimul), DisplayName("Passo della pioggia"), Description("Passo della pioggia del formato hh:mm")]
        public string dp { get { return getVarS("dp"); } set { setVar("dp", value); } }

        /// <summary>
        /// This constructor skips init, so the static lists stay as they are; add uses it and then
        /// creates the row and defaults itself.
        /// </summary>
        public csiRDPioggia(csiComponent component) : base(component) { }
        public csiRDPioggia(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Same as the two-argument constructor, except that init runs only when bInit is true.
        /// </summary>
        public csiRDPioggia(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) this.init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Asks the component for the next name for this data type on the "Nome" key, after the
            // base defaults are applied.
            Nome = component.getNextName(csiType(), "Nome", "");
        }

        public override void init()
        {
            base.init();
            // component must be a csiRetiDeflusso, otherwise the cast yields null and this
            // line throws. The lists are static, so this replaces the choices for every station,
            // not just this one.
            if ((component as csiRetiDeflusso).IsSimulation())
            {
                // Simulation mode restores the full format list, which a previous init outside
                // simulation may have cut down to one entry.
                _ListofFormato = new[] { "Legge di pioggia", "Ietogramma" };
                // The list is refilled from the component's time-series category, keyed on "Nome".
                _ListofSeriePioggia = component.fillStringList(_ListofSeriePioggia, (int)csiResults.csiInfoCat.serietemporale, "Nome", true);
            }
            else
                _ListofFormato = new[] { "Legge di pioggia" };
        }

        public override string objectName()
        {
            return "RDPioggia";
        }

        public override string objectListName()
        {
            return "Stazioni Pioggia";
        }

        public override int csiType()
        {
            return csiComponent.csiDataType.pioggia;
        }

        public override int getIcon(int mode)
        {
            return csiToolsBarItem.csiicon.iTableApp;
        }

        public override string getName()
        {
            return Nome;
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string s;
            // Tooltip text is objectGoodName() followed by a dot and the station name.
            s = objectGoodName() + "." + Nome;
            return s;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name check runs only on insert; in other modes only an empty name is
            // rejected.
            if (mode == checkMode.insert && (component.getDataCount(csiType(), "Nome", Nome)) > 0) return csiCheck.getFalse("Nome già presente");
            if (Nome.Equals("")) return csiCheck.getFalse("Nome mancante");
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only SerieTemporale opens a picker over the time-series category. Other fields
            // return their typed value unchanged.
            if (varname.Equals("SerieTemporale"))
            {
                csiRDTimeSeries f = (csiRDTimeSeries)csiActionCommand.SelectByListEditor(component, this, "Seleziona una serie temporale:", (int)csiResults.csiInfoCat.serietemporale);
                // An empty string is returned when no series is chosen in the list editor.
                if (f != null) return f.Nome;
                return "";
            }
            else
                return value;
        }

        public override string[] getHideProperties()
        {
            // Starts from the base class's hidden list and adds to it. Names may end up in the
            // list more than once, for example GenerazionePioggia.
            List<string> l = new List<string>(base.getHideProperties());
            bool issimul = (component as csiRetiDeflusso).IsSimulation();
            // GenerazionePioggia is added here before any branch, so it is hidden in every case.
            l.Add("GenerazionePioggia");
            // With a rainfall law, only the parameter group matching TipoLegPio stays visible. For
            // example "vapi" hides a/n, the two-segment and three-parameter groups, and leaves
            // Compartimento, ParametriVAPI and ValoriVAPI shown.
            if (Formato == "Legge di pioggia")
            {
                l.AddRange(new[] { "TipoSorgente", "SerieTemporale" });
                // Outside simulation, the shape, duration, step, format choice and coordinates are
                // hidden as well.
                if (!issimul) l.AddRange(new[] { "formap", "tp", "dp", "Formato", "X", "Y" });
                if (!TipoLegPio.Equals("monomia ad un tratto")) { l.Add("a"); l.Add("n"); }
                if (!TipoLegPio.Equals("monomia a due tratti")) { l.Add("_a"); l.Add("_n"); l.Add("a1"); l.Add("n1"); l.Add("to"); }
                if (!TipoLegPio.Equals("a tre parametri")) { l.Add("__a"); l.Add("b"); l.Add("m"); }
                if (!TipoLegPio.Equals("vapi")) { l.Add("Compartimento"); l.Add("ParametriVAPI"); l.Add("ValoriVAPI"); }
                l.AddRange(new[] { "Stazione", "T", "T1", "T2", "T3", "T4", "T5", "Kt1", "Kt2", "Kt3", "Kt4", "Kt5" });
            }
            else
                l.AddRange(new[] { "TipoLegPio", "a", "n", "_a", "_n", "to", "a1", "n1", "Puppini", "Fantoli", "T", "T1", "T2", "T3", "T4", "T5", "Kt1", "Kt2", "Kt3", "Kt4", "Kt5", "__a", "b", "m", "Compartimento", "ParametriVAPI", "ValoriVAPI", "formap", "tp", "dp" });
            if (issimul)
            {
                // In simulation, "automatica" hides the series picker; the other choice hides the
                // shape, duration and step fields.
                if (GenerazionePioggia == "automatica") l.AddRange(new[] { "SeriePioggia" }); else l.AddRange(new[] { "formap", "tp", "dp" });
            }
            else
            {
                l.AddRange(new[] { "GenerazionePioggia", "SeriePioggia" });
            }
            return l.ToArray();
        }

        public override string[] getConfigurationParametersForModify()
        {
            // Only the description and the one-segment parameters a and n are offered when
            // modifying configuration.
            return new[] { "Descrizione", "a", "n" };
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiRDPioggia nObj = (csiRDPioggia)csiObj;
            Descrizione = nObj.Descrizione;
            // Each assignment goes through the property setter. Range checks from setVarRange and
            // the Compartimento reset apply while copying.
            Formato = nObj.Formato;
            SerieTemporale = nObj.SerieTemporale;

            TipoLegPio = nObj.TipoLegPio;
            a = nObj.a;
            n = nObj.n;

            //.12p
            _a = nObj._a;
            _n = nObj._n;
            to = nObj.to;
            a1 = nObj.a1;
            n1 = nObj.n1;

            //.3p
            __a = nObj.__a;
            m = nObj.m;
            b = nObj.b;

            //VAPI
            Compartimento = nObj.Compartimento;
            // Assigned after Compartimento so the source's values replace the defaults that the
            // Compartimento setter may just have written.
            ValoriVAPI = nObj.ValoriVAPI;

            //serie pioggia
            SeriePioggia = nObj.SeriePioggia;

            //Ietogramma
            formap = nObj.formap;
            tp = nObj.tp;
            dp = nObj.dp;
        }

        public static csiRDPioggia add(csiComponent component, string Nome)
        {
            // Order matters: the data row must exist before setDefault writes values into it. The
            // given name then replaces the generated one before the object is added to the
            // component.
            csiRDPioggia p = new csiRDPioggia(component);
            p.createDataRow();
            p.setDefault();
            p.Nome = Nome;
            component.addNewObject(p);
            return p;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = csiActionCommand.cmdEnum.dataNew;
            cmd.target = req.view;
            // The first stored object of this type, index 0, is used as the template; it gets a
            // fresh data row and defaults before the dataNew command is dispatched.
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            // Reports success only when switchCommand returns null.
            if (component.switchCommand(req.view, cmd) != null) return false; else return true;
        }

        public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            csiObject rect = component.getDrawObject(mode.view);
            csiRifInfo rif = null;
            // In GIS mode the coordinates are left unchanged. Otherwise positions become relative
            // to the reference origin divided by 100: X 1250 with rif.x 250 stores 10. With no
            // reference nothing is written, and the method still returns true.
            if (mode.drawmode != csiDrawMode.emode.gis)
            {
                rif = getRif(rect);
                if (rif != null)
                {
                    this.X = (X - rif.x) / 100;
                    this.Y = (Y - rif.y) / 100;
                }
            }
            return (true);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D(this);
            shape.setLink(csiType(), ID);
            shape.setTooltip(getTooltip(mode));
            if (bDraw != false)
                shape.addCircle(X, Y, 10, PenStyle.solid, getTooltip(mode), csiColor.fucsia);
            return (shape);
        }

        public override void draw(csiDrawMode mode)
        {
            string layer;
            csiObject rect = component.getDrawObject(mode.view);
            // The layer is created if needed and made current. The previous layer name is kept so
            // it can be restored at the end.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            layer = mode.view.changeLayer(getLayerName(mode));
            component.drawReferences(mode, getLink());
            // The shape is drawn only in graphic mode; in other modes only the references are
            // drawn.
            if (mode.drawmode == csiDrawMode.emode.graphic)
            {
                csiRifInfo rif = getRif(rect);
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null)
                    shape.draw(mode.cadView());
            }
            mode.view.changeLayer(layer);
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands, or an empty dictionary when there are none. Commands
            // are keyed by title, so Dictionary.Add throws if the base already holds "Aggiorna" or
            // "Ietogramma".
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (dict == null) dict = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac = new csiActionCommand(component, this);
            ac.cmd = csiActionCommand.cmdEnum.dataAction;
            ac.cmd_cad = csiActionCommand.cmdCadEnum.solveOT;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = csiImageList.csiIconList.icalsetting;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.drawmode = csiDrawMode.emode.model;
            dict.Add(ac.title, ac);
            // The "Ietogramma" command opens the data view for this object type and ID and is
            // offered in the data-edit and GIS views.
            ac = new csiActionCommand(component, this);
            ac.cmd = csiActionCommand.cmdEnum.dataOT;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Ietogramma";
            ac.icon = csiImageList.csiIconList.idrologia;
            ac.bDataEditView = true;
            ac.bGISView = true;
            dict.Add(ac.title, ac);
            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /* modifica dei comandi */
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActionCommand.cmdEnum.dataEditView)
            {
                // Mode 0 of the data edit view lists only name, description and format.
                if (ac.mode == 0) ac.columns = "Nome;Descrizione;Formato";
            }
            return ac;
        }

        /* metodi di servizio */
        Ietogramma getIetogramma(string forma, double durata, double passo)
        {
            // Synthetic shapes always use the one-segment law built from a and n, even when
            // another law type is selected. Durata and passo are in hours here.
            LeggePioggia l = new LeggePioggia(a, n);
            Ietogramma i = null;
            if (forma.Equals("chicago")) i = new Ietogramma(durata, passo, l, Ietogramma.IetoType.chicago);
            else if (forma.Equals("triangolare")) i = new Ietogramma(durata, passo, l, Ietogramma.IetoType.triang);
            else if (forma.Equals("uniforme")) i = new Ietogramma(durata, passo, l, Ietogramma.IetoType.rett);
            else i = new Ietogramma(SerieTemporale);
            return i;
        }

        /* Opzioni grafiche */
        public override string[] getChartList()
        {
            // The law format offers one chart per synthetic shape; the other format offers a
            // single "utente" chart taken from the time series.
            if (Formato == "Legge di pioggia")
                return _ListofTipoFormaPioggia;
            else
                return new[] {
                            "utente"
                        };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData res = new csiChartData();
            // Chart modes start at 1, so mode 1 picks the first entry of getChartList.
            string type = getChartList()[mode.mode - 1];
            // Duration is turned from hours into seconds and step from minutes into seconds. For
            // example, 2 hours and 5 minutes give durata 7200 and passo 300, and getIetogramma
            // then gets 2 and about 0.0833 hours.
            double durata = ExtDateTime.getHours(tp) * 3600;
            double passo = ExtDateTime.getMinutes(dp) * 60;

            Ietogramma ieto = getIetogramma(type, durata / 3600, passo / 3600);

            res.Title = "Ietogramma " + type;

            csiSeriesDataChart s = null;
            s = new csiSeriesDataChart("Ietogramma", "t[sec]", "i[mm/h]", csiChartType.Column);
            csiRefreshMode r = new csiRefreshMode(false, true, false);
            res.minX = 0;
            if (type != "utente")
            {
                // A step under one second casts to zero, and then no points are added, because the
                // loop could not advance. With passo 300 and durata 7200 the loop samples j = 0,
                // 300, ..., 7200, which is 25 columns, each evaluated at j/3600 hours.
                if ((int)passo > 0)
                    for (int j = 0; j <= durata; j += (int)passo) s.addPoint(j, ieto.getF(j / 3600d));
            }
            else
            {
                // The user series is read with 1-based indices from 1 to getN, plotting each
                // stored time against its intensity.
                for (int j = 1; j <= ieto.getN(); j++) s.addPoint(ieto.getT(j), ieto.getI(j));
            }

            res.addSeries(s);

            return (res);
        }


        /// <summary>
        /// This class is used to display a standard value e. not standard values as strings with a combobox
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Supported and exclusive together make the grid show a drop-down that accepts only
            /// the listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Picks the list by the name of the property being edited. The Formato and
                // SeriePioggia lists are the static arrays init last set, and any other property
                // gets null.
                if (context.PropertyDescriptor.Name.Equals("Formato"))
                    return new TypeConverter.StandardValuesCollection(_ListofFormato);
                else
                if (context.PropertyDescriptor.Name.Equals("TipoSorgente"))
                    return new TypeConverter.StandardValuesCollection(_ListofDataSourceType);
                else
                if (context.PropertyDescriptor.Name.Equals("TipoLegPio"))
                    return new TypeConverter.StandardValuesCollection(LegPio._ListofTipoLeggePioggiaPlus);
                else
                if (context.PropertyDescriptor.Name.Equals("formap"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoFormaPioggia);
                else
                if (context.PropertyDescriptor.Name.Equals("GenerazionePioggia"))
                    return new TypeConverter.StandardValuesCollection(_ListofGenerazionePioggia);
                else
                if (context.PropertyDescriptor.Name.Equals("SeriePioggia"))
                    return new TypeConverter.StandardValuesCollection(_ListofSeriePioggia);
                else
                    return null;
            }
        }
    }
}
