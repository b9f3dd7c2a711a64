/*
 * Models one drainage catchment as an object whose properties all read and write named variables
 * of a backing data row through getVar/setVar, so the property grid, copyFrom and the data lists
 * share one store. The outline is kept as a single semicolon-separated string in the "Coordinate"
 * variable. loadCoords parses it and saveCoords writes it, and every vertex edit reloads, changes
 * and saves that string, leaving the result cached in the coords field. Which properties are shown
 * depends on whether the network is in simulation mode and on the network's calculation method.
 * Placing the shape computes Area from the outline and offers a default rain and outlet. The
 * static lists filled in init and setDefault feed the drop-down editors through
 * objStringConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Serves both as a property-grid object and as an editable polyline. Geometry methods work on
    /// 1-based vertex indexes and return 0 when nothing is found.
    /// </summary>
    public class csiRDBacino : csiObject, ICsiPolyline, ICsiObject
    {
        /// <summary>
        /// Cache of the last vertex list loaded or saved. Edit methods always reload it from
        /// "Coordinate" first. getLunghezza, getVertex, getNumVertex, getProg and getRotZVertex
        /// load it only when it is null, so they see whatever was cached last.
        /// </summary>
        public point3D[] coords = null;

        [DescriptionAttribute("Nome")]
        [CategoryAttribute(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                // Only a value that passes the primary-key check is stored. Otherwise the old name
                // stays and showPrimaryKey is called.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [DescriptionAttribute("Stile")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            get
            {
                // Until init or setDefault has filled the shared style list, no stored value is
                // read and the placeholder text is returned. Once filled, the stored value goes
                // through getCheckString with the list's first entry.
                if (_ListofStili != null)
                    return getCheckString("Stile", _ListofStili[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("Stile", value);
                // Redraws at once so the shape takes on the new style. Every copyFrom and add also
                // triggers this redraw, because they go through this setter.
                redraw();
            }
        }

        [DescriptionAttribute("Descrizione")]
        [CategoryAttribute(catGenerale)]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        [DescriptionAttribute("Tag")]
        [CategoryAttribute(catGenerale)]
        public string Tag
        {
            get
            {
                return getVarS("Tag");
            }
            set
            {
                setVar("Tag", value);
            }
        }
        /// <summary>
        /// Category names carry letter prefixes because the property grid orders categories
        /// alphabetically, so "A) Generale" comes before "C) Geometria", "D) Dati", the H groups
        /// and "R) Risultati".
        /// </summary>
        const string catGenerale = "A) Generale";

        [DisplayName("Pioggia")]
        [DescriptionAttribute("Pioggia")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Pioggia
        {
            get
            {
                // Same pattern as Stile: the placeholder is returned while the shared rain list is
                // null. The list is filled with the names of the type 1003 objects.
                if (_ListofPioggia != null)
                    return getCheckString("Pioggia", _ListofPioggia[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("Pioggia", value);
            }
        }

        [DisplayName("Recapito")]
        [DescriptionAttribute("Recapito")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                // The outlet list holds link names built by getRecapiti. Before it exists, the
                // getter returns the placeholder that setLocation and the converter also treat as
                // "no outlet".
                if (_ListofRecapito != null && _ListofRecapito.Length > 0)
                    return getCheckString("Recapito", _ListofRecapito[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("Recapito", value);
            }
        }
        [DisplayName("Infiltrazione")]
        [DescriptionAttribute("Modello di infiltrazione")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Infiltrazione
        {
            get
            {
                // Reads the shared SWMM list with no null guard, so that list must exist before
                // this property is read. getHideProperties and copyFrom both read it.
                return getCheckString("Infiltrazione", SWMM._ListofInfiltrationRD[0]);
            }
            set
            {
                setVar("Infiltrazione", value);
            }
        }

        /// <summary>
        /// These three category names group the infiltration parameters. Only the Horton group is
        /// declared by properties here.
        /// </summary>
        const string catHorton = "H.1) Infiltrazione Horton";
        const string catGreenAmpt = "H2) Infiltrazione Green-Ampt";
        const string catCurveNumber = "H.3) Infiltrazione Curve Number";

        const string catParametri = "D) Dati";

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Area")]
        [System.ComponentModel.Category(catParametri)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Area
        {
            get
            {
                return getVarD("Area");
            }
            set
            {
                setVar("Area", value);
            }
        }
        [System.ComponentModel.DisplayName("Coefficiente di afflusso")]
        [System.ComponentModel.Description("Coefficiente di afflusso")]
        [System.ComponentModel.Category(catParametri)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Phi
        {
            get
            {
                return getVarD("Phi");
            }
            set
            {
                setVar("Phi", value);
            }
        }
        /// <summary>
        /// setVarRange applies the [0;100] range declared here. Wp is shown only when the network
        /// method contains "Invaso", and Tr otherwise (see getHideProperties).
        /// </summary>
        [Range("[0;100]")]
        [System.ComponentModel.DisplayName("Volume piccoli invasi")]
        [System.ComponentModel.Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
        [System.ComponentModel.Category(catParametri)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Wp
        {
            get
            {
                return getVarD("Wp");
            }
            set
            {
                setVarRange("Wp", value);
            }
        }
        /// <summary>
        /// An integer number of minutes kept within [0;60] by setVarRange. It is hidden whenever
        /// the calculation method contains "Invaso".
        /// </summary>
        [Range("[0;60]")]
        [DisplayName("Tempo di ruscellamento")]
        [Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
        [CategoryAttribute(catParametri)]
        [Position(-1, -1, 0)]
        public int Tr
        {
            get
            {
                return getVarI("Tr");
            }
            set
            {
                setVarRange("Tr", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Larghezza")]
        [System.ComponentModel.Category(catParametri)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza
        {
            get
            {
                return getVarD("Larghezza");
            }
            set
            {
                setVar("Larghezza", value);
            }
        }
        [System.ComponentModel.DisplayName("Pendenza %")]
        [System.ComponentModel.Description("Pendenza media del bacino in %")]
        [System.ComponentModel.Category(catParametri)]
        public double Pendenza
        {
            get
            {
                return getVarD("Pendenza");
            }
            set
            {
                setVar("Pendenza", value);
            }
        }
        [System.ComponentModel.DisplayName("% Area impermeabile")]
        [System.ComponentModel.Description("Percentuale di area impermeabile %")]
        [System.ComponentModel.Category(catParametri)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PercAreaImp
        {
            get
            {
                return getVarD("PercAreaImp");
            }
            set
            {
                setVar("PercAreaImp", value);
            }
        }
        [System.ComponentModel.DisplayName("Scabrezza area impermeabile")]
        [System.ComponentModel.Description("Coeff. di scabrezza (Manning) per le aree impermeabili")]
        [System.ComponentModel.Category(catParametri)]
        public double KImp
        {
            get
            {
                return getVarD("KImp");
            }
            set
            {
                setVar("KImp", value);
            }
        }
        [System.ComponentModel.DisplayName("Scabrezza area permeabile")]
        [System.ComponentModel.Description("Coeff. di scabrezza (Manning) per le aree permeabili")]
        [System.ComponentModel.Category(catParametri)]
        public double KPerm
        {
            get
            {
                return getVarD("KPerm");
            }
            set
            {
                setVar("KPerm", value);
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Profondità depressione impermeabile")]
        [System.ComponentModel.Description("Profondità della depressione nelle aree impermeabili")]
        [System.ComponentModel.Category(catParametri)]
        public double DImp
        {
            get
            {
                return getVarD("DImp");
            }
            set
            {
                setVar("DImp", value);
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Profondità depressione permeabile")]
        [System.ComponentModel.Description("Profondità della depressione nelle aree permeabili")]
        [System.ComponentModel.Category(catParametri)]
        public double DPerm
        {
            get
            {
                return getVarD("DPerm");
            }
            set
            {
                setVar("DPerm", value);
            }
        }
        [System.ComponentModel.DisplayName("% area impermeabile senza depressioni")]
        [System.ComponentModel.Description("% dell'area impermeabile senza depressioni")]
        [System.ComponentModel.Category(catParametri)]
        public double ZDImp
        {
            get
            {
                return getVarD("ZDImp");
            }
            set
            {
                setVar("ZDImp", value);
            }
        }
        [System.ComponentModel.DisplayName("Infiltrazione iniziale")]
        [System.ComponentModel.Description("Infiltrazione iniziale")]
        [System.ComponentModel.Category(catHorton)]
        public double InfilIni
        {
            get
            {
                return getVarD("InfilIni");
            }
            set
            {
                setVar("InfilIni", value);
            }
        }
        [System.ComponentModel.DisplayName("Infiltrazione finale")]
        [System.ComponentModel.Description("Infiltrazione finale alla saturazione")]
        [System.ComponentModel.Category(catHorton)]
        public double InfilEnd
        {
            get
            {
                return getVarD("InfilEnd");
            }
            set
            {
                setVar("InfilEnd", value);
            }
        }
        [System.ComponentModel.DisplayName("Decadimento")]
        [System.ComponentModel.Description("Costante di decadimento")]
        [System.ComponentModel.Category(catHorton)]
        public double KDecay
        {
            get
            {
                return getVarD("KDecay");
            }
            set
            {
                setVar("KDecay", value);
            }
        }
        [System.ComponentModel.DisplayName("Giorni di tempo asciutto")]
        [System.ComponentModel.Description("Giorni di tempo asciutto")]
        [System.ComponentModel.Category(catHorton)]
        public double DryTime
        {
            get
            {
                return getVarD("DryTime");
            }
            set
            {
                setVar("DryTime", value);
            }
        }
        [System.ComponentModel.DisplayName("Volume massimo")]
        [System.ComponentModel.Description("Volume massimo di infiltrazione")]
        [System.ComponentModel.Category(catHorton)]
        public double InfilMaxVol
        {
            get
            {
                return getVarD("InfilMaxVol");
            }
            set
            {
                setVar("InfilMaxVol", value);
            }
        }

        /// <summary>
        /// Has no setter. Each read parses the stored string anew through loadCoords(0), so it
        /// never shows the coords cache.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Coordinate")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(0, 1, 0), Extended(false), Json(true)]
        public point3D[] Coordinate
        {
            get
            {
                return loadCoords(0);
            }
        }


        const string catRisultati = "R) Risultati";
        [DisplayName("Tempo simulazione")]
        [Description("Tempo simulazione")]
        [CategoryAttribute(catRisultati)]
        public string TempoSimul
        {
            get
            {
                // Each read stores the simulation's current date text into "TempoSimul" and
                // returns what setVarS gives back. Showing the property therefore also writes the
                // row.
                return setVarS("TempoSimul", component.getSimulObject().DataCorrente.ToString());
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Pioggia")]
        [Description("Pioggia caduta")]
        [CategoryAttribute(catRisultati)]
        public double ResPioggia
        {
            get
            {
                // The four Res* values are simulation results that the property grid shows.
                // getChartData charts them by these same variable names.
                return getVarD("ResPioggia");
            }
            set
            {
                setVar("ResPioggia", value);
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Deflusso")]
        [Description("Deflusso")]
        [CategoryAttribute(catRisultati)]
        public double ResDeflusso
        {
            get
            {
                return getVarD("ResDeflusso");
            }
            set
            {
                setVar("ResDeflusso", value);
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Infiltrazione")]
        [Description("Infiltrazione")]
        [CategoryAttribute(catRisultati)]
        public double ResInfiltrazione
        {
            get
            {
                return getVarD("ResInfiltrazione");
            }
            set
            {
                setVar("ResInfiltrazione", value);
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Evaporazione")]
        [Description("Evaporazione")]
        [CategoryAttribute(catRisultati)]
        public double ResEvaporazione
        {
            get
            {
                return getVarD("ResEvaporazione");
            }
            set
            {
                setVar("ResEvaporazione", value);
            }
        }

        /// <summary>
        /// Does no init. The static add uses it and fills the row itself with createDataRow and
        /// setDefault.
        /// </summary>
        public csiRDBacino(csiComponent component) : base(component)
        {

        }
        /// <summary>
        /// Binds to an existing row by index and then fills the shared drop-down lists.
        /// </summary>
        public csiRDBacino(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiRDBacino(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
            // A zero runoff coefficient is replaced by 0.5. This runs whether or not init ran, so
            // a stored 0 can never be seen through this constructor.
            if (Phi == 0)
                Phi = 0.5;
        }
        /// <summary>
        /// The order matters here. The name is set first, then copyFrom overwrites style,
        /// description, links and every numeric parameter with those of the component's template
        /// object of this type. Last, the two shared lists are reset to the single placeholder
        /// entry. Those lists are static, so the reset affects every catchment until init runs
        /// again.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            // Asks the component for the next free "Nome" with the prefix "B". The Nome setter
            // still checks it as a primary key.
            Nome = component.getNextName(csiType(), "Nome", "B");
            setVar("Stile", "Bacino");
            copyFrom(component.getObject(csiType()));

            _ListofRecapito = new string[1] { "(non assegnato)" };
            _ListofPioggia = new string[1] { "(non assegnato)" };
        }
        public override void init()
        {
            base.init();

            // Fills the shared style list from type 258 rows whose "Elemento" matches this
            // object's name. A blank or placeholder style is then forced to "Bacino".
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", "Bacino");
            // The rain list is rebuilt from the names of the type 1003 objects. The outlet list is
            // rebuilt by getRecapiti, which leaves out this catchment.
            _ListofPioggia = component.fillStringList(_ListofPioggia, 1003, "Nome", true);
            _ListofRecapito = getRecapiti();
        }
        public override string objectName()
        {
            return "RDBacino";
        }
        public override string objectListName()
        {
            return "Bacini";
        }
        public override int csiType()
        {
            return 1004;
        }
        public override int csiParent()
        {
            return 5076;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        public override int getIcon(int mode)
        {
            return 1207;
        }
        public override string getName()
        {
            return Nome;
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        /// <summary>
        /// Reads the flat "x;y;z;x;y;z…" string as triples and rounds each value to 6 decimals. For
        /// example, "1;2;0;3;4;0" gives (1,2,0) and (3,4,0). An empty string, or fewer than three
        /// tokens, gives an empty array, never null. The token count must be a multiple of three,
        /// because each step reads three tokens starting at i-1.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            List<point3D> pts = new List<point3D>();
            string sc = getVarS("Coordinate");
            if (!object.Equals(sc, null) && !sc.Equals(""))
            {
                string[] sb = sc.Split(';');
                if (sb.Length >= 3)
                {
                    // i is the 1-based position of the x token and moves three at a time. ii
                    // counts points but nothing reads it.
                    for (int i = 1, ii = 1; i <= sb.Length; i += 3, ii++)
                    {
                        double x = ExtConvert.ToDouble(sb[i - 1]);
                        double y = ExtConvert.ToDouble(sb[i]);
                        double z = ExtConvert.ToDouble(sb[i + 1]);
                        pts.Add(new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6)));
                    }
                }
            }
            return pts.ToArray();
        }
        /// <summary>
        /// Does nothing when there is no data row, so createDataRow must run first. Otherwise it
        /// joins all vertices as "x;y;z" separated by ";", the format loadCoords reads. It also
        /// keeps the given array as the coords cache.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (row == null) return;
            string coo = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) coo += ";";
                coo += coords[i - 1].x + ";" + coords[i - 1].y + ";" + coords[i - 1].z;
            }
            setVar("Coordinate", coo);
            this.coords = coords;
        }
        /// <summary>
        /// Builds lines such as "Bacino.B1", an optional description, "S=1250.5 mq Phi=0.5" and
        /// "-&gt;" plus the outlet. Values are formatted with at most two decimals.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = objectGoodName() + "." + Nome;
            if (!Descrizione.Equals(""))
                tooltip = tooltip + "\n" + Descrizione;
            tooltip = tooltip + "\nS=" + Area.ToString("0.##") + " mq Phi=" + Phi.ToString("0.##");
            tooltip = tooltip + "\n->" + Recapito;
            return tooltip;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // An insert is rejected when a row of this type already has a matching "Nome". For any
            // mode, an empty Nome is rejected. Everything else passes.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Name already present");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Name missing");
            else
                return csiCheck.getTrue();

        }
        /// <summary>
        /// Starts from the base list and adds names by mode. Outside simulation it hides all SWMM
        /// inputs and results and keeps only the rational-method data, then hides Tr for "Invaso"
        /// methods and Wp for the others. In simulation it hides Phi, Wp and Tr, and hides the
        /// Horton fields unless the infiltration model is the first or second entry of the SWMM
        /// list.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lh = new List<string>(base.getHideProperties());
            if (!(component as csiRetiDeflusso).IsSimulation())
            {
                lh.Add("TempoSimul");
                lh.AddRange(new string[] { "Larghezza", "Pendenza", "PercAreaImp", "KImp", "KPerm", "DImp", "DPerm", "ZDImp", "Pioggia", "Infiltrazione" });
                lh.AddRange(new string[] { "InfilIni", "InfilEnd", "KDecay", "DryTime", "InfilMaxVol" });
                lh.AddRange(new string[] { "ResPioggia", "ResDeflusso", "ResInfiltrazione", "ResEvaporazione" });

                // The method is read as a text expression resolved against the component, so the
                // result depends on the network object's MetodoCalcolo value.
                string m = csiParser.resolve(component, "RDRete.MetodoCalcolo");
                if (m.Contains("Invaso"))
                    lh.AddRange(new string[] { "Tr" });
                else
                    lh.AddRange(new string[] { "Wp" });
            }
            else
            {
                lh.AddRange(new string[] { "Phi", "Wp", "Tr" });
                if (!Infiltrazione.Equals(SWMM._ListofInfiltrationRD[0])
                    && !Infiltrazione.Equals(SWMM._ListofInfiltrationRD[1]))
                    lh.AddRange(new string[] { "InfilIni", "InfilEnd", "KDecay", "DryTime", "InfilMaxVol" });
            }
            return lh.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }

        /// <summary>
        /// The argument must be a csiRDBacino, or the cast throws. Nome and coordinates are not
        /// copied. Every value goes through its setter, so Stile redraws, and Wp and Tr are clamped
        /// by their ranges.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiRDBacino rd = (csiRDBacino)csiObj;
            Stile = rd.Stile;
            Descrizione = rd.Descrizione;
            Tag = rd.Tag;

            Pioggia = rd.Pioggia;
            Recapito = rd.Recapito;

            Infiltrazione = rd.Infiltrazione;

           
            Phi= rd.Phi;
            Wp= rd.Wp;
            Tr= rd.Tr;
           

            Larghezza = rd.Larghezza;
            Pendenza = rd.Pendenza;

            PercAreaImp = rd.PercAreaImp;
            KImp = rd.KImp;
            KPerm = rd.KPerm;
            DImp = rd.DImp;
            DPerm = rd.DPerm;
            ZDImp = rd.ZDImp;

            InfilIni = rd.InfilIni;
            InfilEnd = rd.InfilEnd;
            KDecay = rd.KDecay;
            DryTime = rd.DryTime;
            InfilMaxVol = rd.InfilMaxVol;
        }

        /// <summary>
        /// Only "Area" is worked out: it is the surface of the stored outline from getSuperficie
        /// with the factor 0.01. For any other variable the value passed in is returned unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Area"))
            {
                return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
            }
            return value;
        }

        public override bool hasChangeGeometry()
        {
            return true;
        }

        /// <summary>
        /// Lists the properties offered for bulk editing outside simulation. The compare list names
        /// "ResQ", which is not a property here.
        /// </summary>
        public override string[] getConfigurationParametersForModify()
        {
            //return default parameters
            return new string[] { "Pioggia", "Area", "Phi", "Wp", "Tr"};
        }
        public override string[] getConfigurationParametersForCompare()
        {
            //return default parameters
            return new string[] { "ResQ" };
        }

        /// <summary>
        /// Builds a catchment in code. The row has to exist before setDefault writes variables and
        /// before saveCoords, which returns early without a row. The explicit name, style, rain and
        /// outlet then override the template values. The object is registered with the component
        /// only at the end.
        /// </summary>
        public static csiRDBacino add(csiComponent component, string Nome, string Pioggia, string Recapito, List<point3D> vertices)
        {
            csiRDBacino rd = new csiRDBacino(component);

            rd.createDataRow();
            rd.setDefault();
            rd.Nome = Nome;
            rd.Stile = "Bacino";
            rd.Pioggia = Pioggia;
            rd.Recapito = Recapito;
            rd.saveCoords(0, vertices.ToArray());

            component.addNewObject(rd);
            return rd;
        }
        /// <summary>
        /// Starts from the base commands, or an empty map if the base returns null. Titles are the
        /// keys, and Dictionary.Add throws on a repeated key, so these titles must not clash with
        /// the base ones. The "Grafico" chart command is added only in simulation mode.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;

            ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            // Properties command, shown in the CAD view and the data list.
            cmds.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 17;
            ac.cmd_cad = 6;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.drawmode = 1;
            // "Aggiorna" and "Localizza" share cmd 17 and differ by cmd_cad (6 and 15). Only
            // "Aggiorna" sets drawmode 1.
            cmds.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 17;
            ac.cmd_cad = 15;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Localizza";
            ac.icon = 320;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            cmds.Add(ac.title, ac);

            if ((component as csiRetiDeflusso).IsSimulation())
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 12;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Grafico";
                ac.icon = 250;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.bGISView = true;
                cmds.Add(ac.title, ac);
            }

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string title = component.getCommandKey(getCommands(), action);

            // Action 98 with a non-empty string stores it unparsed as the new "Coordinate" and
            // redraws. Every action, this one included, is then passed on to the base.
            if (action == 98 && param3 != "")
            {
                setVarS("Coordinate", param3);
                redraw();
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// For the data-list command (cmd 1), picks the columns to match the visible properties: Wp
        /// or Tr beside Area and Phi outside simulation, and the SWMM surface data in simulation.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (!(component as csiRetiDeflusso).IsSimulation())
                {
                    string m = csiParser.resolve(component, "RDRete.MetodoCalcolo");
                    if (m.Contains("Invaso"))
                        ac.columns = "Nome;Recapito;Area;Phi;Wp";
                    else
                        ac.columns = "Nome;Recapito;Area;Phi;Tr";
                }
                else
                    ac.columns = "Nome;Recapito;Area;Larghezza;Pendenza;PercAreaImp;Pioggia";
            }
            return ac;
        }

        //==============================================
        // ICsiPolyline
        //==============================================
        public void setLine(point3D pt1, point3D pt2)
        {
            // Replaces the whole outline with copies of the two points, so later edits to pt1 and
            // pt2 do not reach the stored shape.
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }
        /// <summary>
        /// index is 1-based. The offset applies to x and y only, and z keeps its value.
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(mode.drawmode, coords);
        }
        /// <summary>
        /// Removes the 1-based vertex through Polygon.removeVertex, passes the list through
        /// trasform2Standard, then saves to draw mode 0.
        /// </summary>
        public virtual void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (object.Equals(coords, null)) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            csiRifInfo rif = getRif();
            // x and y arrive in view coordinates. Subtracting the reference point turns them into
            // the local coordinates that are stored.
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode.drawmode, coords);
        }
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            // The new vertex is placed at vertex index plus the given offset. Unlike insertVertex,
            // the result is not passed through trasform2Standard.
            if (index < 1 || index > coords.Length) return;// we don't use ""Length + 1" syntax because we want to lock the insert operation before the last vertex
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode.drawmode, coords);
        }
        public virtual void invertVertex()
        {
            coords = loadCoords(0);
            // Reverses the vertex order in place on the freshly loaded array, then saves it.
            Array.Reverse(coords);
            saveCoords(0, coords);
        }
        /// <summary>
        /// Rotates the outline so vertex index comes first while the cyclic order is kept. For
        /// example, with 4 vertices and index 3 the new order is 3,4,1,2.
        /// </summary>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            List<point3D> ptc = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                ptc.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                ptc.Add(new point3D(coords[i - 1]));
            saveCoords(mode.drawmode, ptc.ToArray());
        }

        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        /// <summary>
        /// The reference built here is all zeros, so the subtraction keeps the given values. The
        /// two-value point constructor is used, so Z is not carried over. After saving, a CAD edit
        /// (draw mode 0) updates the GIS copy only when isGis is true, and a GIS edit (draw mode
        /// 10) always updates the CAD side.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            /*
             * X,Y,Z - array of geometry points relative to 0.0,0,0  
             */
            double v = 1;

            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);

            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);

            saveCoords(mode.drawmode, coords);
            if (mode.drawmode == 0)
            {
                if (isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, coords);
            }
            else if (mode.drawmode == 10)
                csiGeoreferenziazione.updateObjByGIS(component, this, coords);

            return true;
        }

        /// <summary>
        /// Acts only for draw modes 0 and 10 and always returns true. Points are stored as given
        /// with z = 0, and the two views are synchronised as in the other overload. Area is then
        /// recomputed from the new outline, the first type 1003 object becomes the rain, and the
        /// user is asked for an outlet if none is assigned.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {

            /* X,Y,Z - array of geometry points relative to 0.0,0.0,0.0 */

            csiRifInfo rif = getRif();
            if (mode.drawmode == 0 || mode.drawmode == 10)
            {
                point3D[] coordsOld = loadCoords(mode.drawmode);

                coords = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);

                saveCoords(mode.drawmode, coords);
                if (mode.drawmode == 0)
                {
                    if (isGis())
                        csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                }
                else if (mode.drawmode == 10)
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);

                // Writes Area through setVar, the same surface calc returns for "Area", so the
                // stored value follows each new outline.
                setVar("Area", csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));
                if (component.getDataCount(1003) > 0)
                {
                    csiRDPioggia pg = (csiRDPioggia)component.getObject(1003, 1);
                    if (pg != null) Pioggia = pg.Nome;
                }
                // The prompt lists getRecapiti. The preselected entry is the first candidate,
                // unless a type 1001 object lies inside the outline. An empty answer leaves the
                // outlet unassigned.
                if (Recapito == "" || Recapito == "(non assegnato)")
                {
                    string[] a = getRecapiti();
                    if (a != null && a.Length > 0)
                    {
                        string res = a[0];
                        csiObject recapito = getBestRecapito();
                        if (recapito != null) res = recapito.getGoodLinkName();
                        res = csiActionCommand.getInputList(component, this, "Seleziona il recapito", a, res, 300);
                        if (res != "")
                            Recapito = res;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Prepares the component's template object of this type with a fresh row and defaults,
        /// then asks the view to start command 24 with it. onAfterGraphCreate runs either way. The
        /// method returns false when switchCommand returns an object and true when it returns null.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 24;
            ac.target = req.view;
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.ot_type = csiType();
            ac.component = component;
            if (component.switchCommand(req.view, ac) != null)
            {
                onAfterGraphCreate(req);
                return false;
            }
            else
            {
                onAfterGraphCreate(req);
                return true;
            }
        }
        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            
        }
        public override  csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        /// <summary>
        /// Opens this object's layer, draws the references of its link, and in CAD mode (0) draws
        /// the area shape positioned by the drawing object's reference. The previous layer is
        /// restored at the end, so later drawing is not left on this layer.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject component_csiobj = component.getDrawObject(mode.view);

            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string olddrawlayer = mode.view.changeLayer(getLayerName(mode));

            component.drawReferences(mode, getLink());

            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(component_csiobj);
                csiShape2D sh = getShape2D(mode, rif);
                if (sh != null) 
                    sh.draw(mode.cadView());
            }
            mode.view.changeLayer(olddrawlayer);
        }

        public override string[] getChartList()
        {
            return new string[] { "Pioggia", "Deflusso", "Infiltrazione", "Evaporazione" };
        }

        /// <summary>
        /// mode.mode 1 to 4 matches the order of getChartList: rain, runoff, infiltration,
        /// evaporation. Each reads the matching Res* series from the simulation. Any other mode
        /// returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chartdata = null;

            if (mode.mode == 1)
                chartdata = component.getSimulChartData(mode, this, "ResPioggia");
            else if (mode.mode == 2)
                chartdata = component.getSimulChartData(mode, this, "ResDeflusso");
            else if (mode.mode == 3)
                chartdata = component.getSimulChartData(mode, this, "ResInfiltrazione");
            else if (mode.mode == 4)
                chartdata = component.getSimulChartData(mode, this, "ResEvaporazione");
            return chartdata;
        }

        /// <summary>
        /// These lists are static, so all catchments share them. init and setDefault rebuild them,
        /// and the last object to do so sets what every drop-down shows.
        /// </summary>
        public static String[] _ListofPioggia = null;
        public static String[] _ListofRecapito = null;
        public static String[] _ListofStili = null;
        /// <summary>
        /// Turns the Stile, Pioggia, Recapito and Infiltrazione fields into closed drop-down lists,
        /// chosen by property name. Free text is refused because GetStandardValuesExclusive returns
        /// true. A property without a list returns null.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Pioggia")) return new StandardValuesCollection(_ListofPioggia);
                else if (context.PropertyDescriptor.Name.Equals("Recapito")) return new StandardValuesCollection(_ListofRecapito);
                else if (context.PropertyDescriptor.Name.Equals("Stile")) return new StandardValuesCollection(_ListofStili);
                else if (context.PropertyDescriptor.Name.Equals("Infiltrazione")) return new StandardValuesCollection(SWMM._ListofInfiltrationRD);
                else return null;
            }
        }

        /// <summary>
        /// Lists outlet candidates as link names: every type 1001 object first, then every other
        /// catchment whose "Nome" differs from this one. A catchment therefore never lists itself.
        /// When neither type has objects, the result is an empty array.
        /// </summary>
        public string[] getRecapiti()
        {
            List<string> lr = new List<string>();
            csiObject[] nLot = component.getObjects(1001);
            if (nLot != null)
            {
                foreach (csiObject lot in nLot)
                    lr.Add(lot.getGoodLinkName());
            }
            nLot = component.getObjects(1004);
            if (nLot != null)
            {
                foreach (csiObject lot in nLot)
                {
                    if (lot.getVarS("Nome") != Nome)
                        lr.Add(lot.getGoodLinkName());
                }
            }
            return lr.ToArray();
        }
        /// <summary>
        /// Returns the first type 1001 object whose own point (getX(0), getY(0)) falls inside this
        /// outline, or null. The outline is reloaded for each candidate.
        /// </summary>
        public csiObject getBestRecapito()
        {
            csiObject[] nLot = component.getObjects(1001);
            if (nLot != null)
            {
                foreach (csiObject l in nLot)
                {
                    if (csiRappresentazioneArea.containsPoint(loadCoords(0), new point2D(l.getX(0), l.getY(0))))
                        return l;
                }
            }
            return null;
        }

        //==============================================
        //Georeferenziazione funzioni implementate dalla classe csiObject
        //==============================================
        public virtual bool isGis()
        {
            // Both the app's GIS flag for this object's extension and the component's
            // georeferencing ability are needed.
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }

        public virtual double getLunghezza()
        {
            return getLunghezza(true);
        }
        /// <summary>
        /// Sums the segments of the open vertex chain. No closing segment back to the first vertex
        /// is added. For example, (0,0,0) to (3,4,0) to (3,4,12) gives 5 + 12 = 17 in 3D, and 5 in
        /// 2D. It uses the coords cache, loading it only when null.
        /// </summary>
        public virtual double getLunghezza(bool b3D)
        {
            double s = 0;
            if (object.Equals(coords, null)) coords = loadCoords(0);
            if (object.Equals(coords, null)) return s;


            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    s += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    s += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }

            return s;
        }
        /// <summary>
        /// Splits the points into X and Y arrays, dropping z, and returns what
        /// geometry.calcGeometriaPolilinea computes from them. A null input returns null.
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            if (object.Equals(points, null)) return null;
            double[] X = new double[points.Length];
            double[] Y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                X[i - 1] = points[i - 1].x;
                Y[i - 1] = points[i - 1].y;
            }

            return geometry.calcGeometriaPolilinea(X, Y);

        }
        /// <summary>
        /// Returns the 1-based index of the first vertex within eps of (x, y) on both axes, so the
        /// match area is a square and not a circle. Returns 0 when nothing matches or the list is
        /// empty.
        /// </summary>
        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            if (object.Equals(coords, null) || coords.Length == 0) return 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                double dif_x = Math.Abs(coords[i - 1].x - x);
                double dif_y = Math.Abs(coords[i - 1].y - y);
                if (dif_x <= eps && dif_y <= eps) return i;
            }
            return 0;
        }
        /// <summary>
        /// Linear search by distance from geometry.getDist with its flag set to true, starting from
        /// vertex 1. On a tie the earlier vertex wins because the test is a strict less-than.
        /// </summary>
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            if (object.Equals(coords, null) || coords.Length == 0) return 0;
            point3D pt = new point3D(x, y, 0);
            int k = 1;
            double d = geometry.getDist(pt, coords[0], true);
            for (int i = 2; i <= coords.Length; i++)
            {
                double d2 = geometry.getDist(pt, coords[i - 1], true);
                if (d2 < d)
                {
                    d = d2;
                    k = i;
                }
            }
            return k;
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            // Global coordinates are shifted by the drawing object's reference point before the
            // search. Local ones are used as they are.
            if (bLocal) return getNearestVertex(coords, x, y);
            csiObject component_csiobj = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(component_csiobj);
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }
        /// <summary>
        /// Finds the nearest vertex, then adds to that vertex's progressive the distance to the
        /// point times the cosine of the direction of an adjacent segment. The first vertex uses
        /// the next segment and the last vertex uses the previous one. An inner vertex uses
        /// whichever neighbour is closer to the point. The result is 0 when no vertex is found.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double p = 0;
            coords = loadCoords(mode.drawmode);
            int i = getNearestVertex(mode, coords, x, y, bLocal);
            if (i == 0) return p;
            if (!bLocal)
            {
                csiRifInfo rif = getRif(component.getDrawObject(mode.view));
                x -= rif.x;
                y -= rif.y;
            }
            double d1 = geometry.getDist(x, y, coords[i - 1].x, coords[i - 1].y);
            double d2 = 0;
            if (i == 1)
            {
                d2 = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i].x, coords[i].y);
                p = getProg(i, false) + d1 * Math.Cos(d2);
            }
            else if (i == getNumVertex())
            {
                d2 = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);
                p = getProg(i, false) + d1 * Math.Cos(d2);
            }
            else
            {
                double d1s = geometry.getDist(x, y, coords[i - 2].x, coords[i - 2].y);
                double d2s = geometry.getDist(x, y, coords[i].x, coords[i].y);
                if (d2s < d1s) d2 = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i].x, coords[i].y);
                else d2 = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);
                p = getProg(i, false) + d1 * Math.Cos(d2);
            }
            return p;
        }
        /// <summary>
        /// Splits the chain at vertex i. A clone with this object's data takes vertices i to n and
        /// is added to the component. This object keeps vertices 1 to i, so vertex i appears in
        /// both parts.
        /// </summary>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            csiElement csiElemClone = (csiElement)clone();
            if (!object.Equals(csiElemClone, null))
            {
                csiElemClone.setDefault();
                csiElemClone.copyFrom(this);

                csiElemClone.coords = loadCoords(mode.drawmode);
                List<point3D> ptc = new List<point3D>();
                for (int j = i; j <= csiElemClone.coords.Length; j++)
                    ptc.Add(new point3D(csiElemClone.coords[j - 1]));
                csiElemClone.saveCoords(mode.drawmode, ptc.ToArray());
                component.addNewObject(csiElemClone);

                ptc.Clear();
                coords = loadCoords(mode.drawmode);
                for (int j = 1; j <= i; j++)
                    ptc.Add(new point3D(coords[j - 1]));
                saveCoords(mode.drawmode, ptc.ToArray());
            }
        }
        /// <summary>
        /// Loads the outline and tests the first vertex against (x, y) with a tolerance of 0.01 on
        /// each axis. isEndVertex does the same with the last vertex. An empty outline gives false.
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            double delta = 0.01;
            coords = loadCoords(0);
            if (object.Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[0].x - x) > delta || Math.Abs(coords[0].y - y) > delta) return false;
            return true;
        }
        public bool isEndVertex(double x, double y)
        {
            double delta = 0.01;
            coords = loadCoords(0);
            if (object.Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > delta || Math.Abs(coords[coords.Length - 1].y - y) > delta) return false;
            return true;
        }
        /// <summary>
        /// Gives segment directions in degrees at 1-based vertex i. r1 is the incoming segment, set
        /// only when a following vertex exists, and r2 is the outgoing one. pos 0 takes r1, or r2
        /// when r1 is 0. pos 1 and 2 return one of them, and pos 3 returns the turn r2 - r1. For
        /// example, at (0,0),(1,0),(1,1) with i = 2: r1 = 0 and r2 = 90, so pos 0 gives 90.
        /// </summary>
        public double getRotZVertex(int i, int pos)
        {
            double r = 0;
            double r1 = 0;
            double r2 = 0;
            if (object.Equals(coords, null)) coords = loadCoords(0);
            if ((i > 1) && (coords.Length >= (i + 1)))
                r1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
            if (i < coords.Length)
                r2 = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;


            if (pos == 0)
            {
                if (r1 != 0)
                    r = r1;
                else if (r2 != 0)
                    r = r2;
                else
                    r = 0;
            }
            else if (pos == 1) r = r1;
            else if (pos == 2) r = r2;
            else if (pos == 3) r = r2 - r1;
            else
                r = 0;

            return r;
        }
        /// <summary>
        /// These accessors fill the cache only when it is null and index it directly. The first and
        /// last vertex need at least one vertex, and getVertex takes a 1-based index.
        /// </summary>
        public point3D getFirstVertex()
        {
            if (object.Equals(coords, null)) coords = loadCoords(0);
            if (object.Equals(coords, null)) return null;
            return coords[0];
        }
        public point3D getLastVertex()
        {
            if (object.Equals(coords, null)) coords = loadCoords(0);
            if (object.Equals(coords, null)) return null;
            return coords[coords.Length - 1];
        }
        public point3D getVertex(int i)
        {
            if (object.Equals(coords, null)) coords = loadCoords(0);
            if (object.Equals(coords, null)) return null;
            return coords[i - 1];
        }
        public int getNumVertex()
        {
            if (object.Equals(coords, null)) coords = loadCoords(0);
            if (object.Equals(coords, null)) return 0;
            return coords.Length;
        }
        /// <summary>
        /// Called after expandVertex with the vertex count from before the expansion. It does
        /// nothing here.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
            //redefine this function in a derived class if do need it
        }
        /// <summary>
        /// Adds the 3D midpoint after every vertex except the last. For example, 3 vertices become
        /// 5, and (0,0,0),(2,0,0) becomes (0,0,0),(1,0,0),(2,0,0). The result is saved before the
        /// hook runs.
        /// </summary>
        public void expandVertex()
        {
            List<point3D> ptc = new List<point3D>();
            coords = loadCoords(0);
            int numVertexBefore = coords.Length;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D pt1 = coords[i - 1];
                    point3D pt2 = coords[i];
                    point3D pte = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
                    ptc.Add(pt1);
                    ptc.Add(pte);
                }
                else
                    ptc.Add(coords[i - 1]);
            }
            saveCoords(0, ptc.ToArray());
            onExpandVertex(numVertexBefore);
        }

        /// <summary>
        /// Running length along the chain up to 1-based vertex v, in 2D or 3D. For example, at
        /// (0,0),(3,4),(3,10), v = 3 gives 5 + 6 = 11. A v beyond the vertex count returns the
        /// total length.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double p = 0;
            if (object.Equals(coords, null)) coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) p += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (i == v)
                {
                    return p;
                }
            }
            return p;
        }

        /// <summary>
        /// Walks the cached coords without reloading and returns the first 1-based vertex whose
        /// progressive is within geometry.PREC of prog. Returns 0 when there is none.
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            double p = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) p += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (Math.Abs(prog - p) < geometry.PREC)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Finds the first segment whose end progressive passes prog, then steps the remaining
        /// distance from its start along the segment angle. For example, at (0,0),(10,0) with prog
        /// 4 the result is (4,0). Progressive 0 or values at or past the total length fall back to
        /// the first vertex. The z of the result is always 0.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double p = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) p += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (p - prog > 0)
                {
                    double newDist = prog - getProg(i - 1, b3D);
                    point3D pn = new point3D(0, 0);
                    double ang = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);

                    pn.x = coords[i - 2].x + newDist * Math.Cos(ang);
                    pn.y = coords[i - 2].y + newDist * Math.Sin(ang);

                    return pn;
                }
            }
            return new point3D(coords[0].x, coords[0].y, 0);
        }

        /// <summary>
        /// For each element except the one named excludeName, adds "I.name" when its first vertex
        /// matches pt in 2D within prec, or "E.name" when its last vertex does. Each element must
        /// be a csiElement and have at least one vertex.
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> ls = new List<string>();
            if (!object.Equals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement el = (csiElement)elements[i - 1];
                    if (el.Nome.Equals(excludeName)) continue;
                    el.coords = el.loadCoords(0);
                    if (el.coords[0].Equal2D(pt, prec))
                        ls.Add("I." + el.getName());
                    else if (el.coords[el.coords.Length - 1].Equal2D(pt, prec))
                        ls.Add("E." + el.getName());
                }
            }
            return ls.ToArray();
        }
        //==============================================
        // ICSiPointSeries
        //==============================================
        public virtual int getTypeVertex()
        {
            return 154;
        }
        /// <summary>
        /// Creates one vertex object per outline point, linked to this catchment. Each is named
        /// "Nome.i", records its 1-based position in LinkPos, and uses the default type. X and Y
        /// are the absolute coordinates, reference added, divided by 100.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = getRif();
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice v = new csiVertice(component);
                v.createDataRow();
                v.setDefault();
                v.Tipologia = component.getDefaultTipologia(v.csiType()).Nome;
                v.Link = getLink();
                v.LinkPos = i.ToString();
                v.Nome = Nome + "." + i.ToString();
                v.X = (rif.x + coords[i - 1].x) / 100;
                v.Y = (rif.y + coords[i - 1].y) / 100;
                component.addNewObject(v);
            }
        }
        /// <summary>
        /// Opens the data list of the vertex type (see getTypeVertex) under a title built from this
        /// catchment's name.
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = getTypeVertex();
            ac.title = "Vertici di " + objectGoodName() + "." + Nome;
            component.switchCommand(ac);
        }
        /// <summary>
        /// Draws the component's objects of the vertex type by their 1-based index, and does
        /// nothing when there is at most one. With bOnlyInternal the first and last are skipped.
        /// For example, n = 5 draws objects 2 to 4.
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int n = component.getDataCount(getTypeVertex());
            if (n <= 1) return;
            int jj = 1;
            int j = n;
            if (bOnlyInternal)
            {
                jj = 2;
                j = n - 1;
            }
            for (int i = jj; i <= j; i++)
                ((csiVertice)component.getObject(getTypeVertex(), i)).draw(mode);
        }
        /// <summary>
        /// Only marks the object for redraw when the base point moves. The overload with points
        /// does the same.
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            UpdateDraw = true;
        }
        /// <summary>
        /// Returns [minX, minY, maxX, maxY] of the freshly loaded outline. The local array hides
        /// the coords field, which this.coords reaches explicitly. An empty outline returns the
        /// starting values unchanged, with min at 1e10 and max at -1e10.
        /// </summary>
        public double[] getBounds()
        {
            double[] coords = new double[] { 10000000000.0, 10000000000.0, -10000000000.0, -10000000000.0 };
            this.coords = loadCoords(0);
            foreach (point3D p in this.coords)
            {
                if (p.x < coords[0]) coords[0] = p.x;
                if (p.x > coords[2]) coords[2] = p.x;
                if (p.y < coords[1]) coords[1] = p.y;
                if (p.y > coords[3]) coords[3] = p.y;
            }
            return coords;
        }
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            UpdateDraw = true;
        }
    }
}
