/*
 * Keeps a rainfall intensity–duration law as named variables on a csiObject and shows each law
 * type's parameters as grouped property-grid properties, hiding the groups that don't match the
 * chosen Descrizione. The Calcola command runs calcola, which loads a station's yearly maxima into
 * a LegPio.Stazione, stores growth factors for the return periods T1–T5 and copies a and n from
 * the probability object for the design period T. getIp first pushes a and n into the static
 * LegPio state and then evaluates intensity, so setLegPio must run before any LegPio.getI call.
 * loadExternalData fills the same properties from key=value text, and printDocument turns a docx
 * template into a report file. The static lists are shared by all instances and feed
 * objStringConverter's drop-downs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Data.SqlClient;

namespace selbeZa
{
    /// <summary>
    /// isSingle returns true, and printRelazioneLeggePioggia fetches the type-3122 object at index
    /// 1 rather than using this instance.
    /// </summary>
    public class csiLeggePioggia : csiObject
    {
        /// <summary>
        /// The letter and number prefixes give the category labels a fixed order when they are
        /// sorted as text.
        /// </summary>
        const string catPro = "P) Legge di probabilità pluviometrica";
        const string catParamIdrologici = "I) Parametri idrologici";
        const string catITratto = "I.1) Legge monomia ad un tratto h=a*t^n";
        const string catIITratto = "I.2) Legge monomia a due tratti t<=to e t>to";
        const string cat3P = "I.3) Legge a tre parametri i=a/(b+t)^m";
        const string catVAPI = "I.4) Regionalizzazione VAPI";
        const string catOpzioni = "O) Opzioni";
        const string catSimul = "S) Simulazione";
        /// <summary>
        /// Stays null until the first init fills it. It is shared by every instance, by the
        /// Stazione getter's default and by objStringConverter.
        /// </summary>
        public static string[] _ListofStazioni = null;
        /// <summary>
        /// Entry 0 is the default Descrizione. It is also the law type for which invalidateCalc
        /// treats changes to a and n as invalidating. init may replace this with the Plus list.
        /// </summary>
        public static string[] _ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggia;
        /// <summary>
        /// Entry 0, "uniforme", is the default for formap.
        /// </summary>
        public static string[] _ListofTipoFormaPioggia = new string[] { "uniforme", "triangolare", "chicago" };
        /// <summary>
        /// Unlike the other constructors, this one never calls init, so the static lists and the
        /// tp/dp defaults are left as they are.
        /// </summary>
        public csiLeggePioggia(csiComponent component) : base(component, 0)
        {
        }

        public csiLeggePioggia(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object without refreshing the shared station list.
        /// </summary>
        public csiLeggePioggia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // Rebuilds station names from the Nome field of type-5012 objects, the same type and
            // field that calcola and the report use to find the station by name.
            _ListofStazioni = component.fillStringList(_ListofStazioni, 5012, "Nome", true);
            // The swap is static and nothing here restores the base list, so after one init in
            // these conditions every instance offers the Plus law types.
            if (csiTaskManager.isEI() || getExt().Equals("legpio"))
                _ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggiaPlus;
            // Simulation expects hh:mm text. An empty value, or one containing '.', is replaced:
            // tp "1.5" becomes "2:00" and dp "" becomes "0:05", while tp "1:30" is kept.
            if(csiTaskManager.isEI() && getApp().getFlag("Simulazione"))
            {
                if (tp.Equals("") || tp.Contains("."))
                    tp = "2:00";
                if (dp.Equals("") || dp.Contains("."))
                    dp = "0:05";
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            // The defaults only set the one-segment law h=a*t^n. The two-segment, three-parameter
            // and VAPI values stay at whatever the base defaults give.
            a = 62;
            n = 0.50;
        }

        public override string objectName()
        {
            return "LeggePioggia";
        }
        public override int csiType()
        {
            return 3122;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override int getIcon(int mode)
        {
            return 1180;
        }

        /// <summary>
        /// Builds the full hide list and then removes entries. The simulation fields and
        /// rotX/rotY/ribalta start hidden. Each law group is hidden unless Descrizione equals its
        /// exact literal. For example, "a tre parametri" leaves only __a, b and m visible. A
        /// Descrizione matching none of the four literals hides every parameter group.
        /// </summary>
        public override string[] getHideProperties()
        {
            string extDefault = component.getModelExt();
            List<string> list = new List<string>();
            list.AddRange(new string[] { "formap", "tp","dp"});
            list.Add("rotX");
            list.Add("rotY");
            list.Add("ribalta");

            if(!Descrizione.Equals("monomia ad un tratto"))
            {
                list.Add("a");
                list.Add("n");
            }
            if(!Descrizione.Equals("monomia a due tratti"))
            {
                list.Add("_a");
                list.Add("_n");
                list.Add("a1");
                list.Add("n1");
                list.Add("to");
            }
            if (!Descrizione.Equals("a tre parametri"))
            {
                list.Add("__a");
                list.Add("b");
                list.Add("m");
            }
            if (!Descrizione.Equals("vapi"))
            {
                list.Add("Compartimento");
                list.Add("ParametriVAPI");
                list.Add("ValoriVAPI");
            }
            // This test uses the component's model extension, whereas the other tests use
            // getExt(). T, T1–T5 and Kt1–Kt5 show only when that model extension contains legpio.
            if (!extDefault.Contains("legpio"))
            {
                list.AddRange(new string[] { "T","T1","T2","T3","T4","T5","Kt1","Kt2","Kt3","Kt4","Kt5" });
            }
            // The simulation fields are un-hidden only here. This step relies on the component
            // being a csiRetiDeflusso whenever the extension is defnet.
            if(getExt() == "defnet")
            {
                if ((component as csiRetiDeflusso).IsSimulation())
                {
                    list.Remove("formap");
                    list.Remove("tp");
                    list.Remove("dp");
                }
            }
            // Puppini and Fantoli stay hidden unless ExtStrings.existsString matches the extension
            // against the list fgn;def;legpio.
            if(!ExtStrings.existsString(getExt(),"fgn;def;legpio"))
                list.AddRange(new string[] { "Puppini", "Fantoli" });
            return list.ToArray();
        }

        /// <summary>
        /// Adds the Calcola command after the base commands, in legpio, or in fgn when the "legge
        /// di pioggia" flag is set. ExecuteAction resolves actions through the dictionary key, so
        /// the title must stay "Calcola".
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            // The base may return null. A fresh dictionary keeps Count and Add usable below.
            if (object.Equals(dict, null))
                dict = new Dictionary<string, csiActionCommand>();
            if (getExt().Equals("legpio") || (getExt().Equals("fgn") && getApp().getFlag("legge di pioggia")))
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                // Count + 1 numbers the command right after the base ones. With three base
                // commands, for example, Calcola gets 4.
                cmd.cmd = dict.Count + 1;
                cmd.bDataEditView = true;
                cmd.icon = 1055;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Calcola";
                cmd.bRefreshView = true;
                dict.Add(cmd.title, cmd);
            }
            return dict;
        }

        /// <summary>
        /// No validation: every check mode passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string[] getConfigurationParametersForModify()
        {
            return new string[] { "Descrizione", "a", "n" };
        }
        /// <summary>
        /// Rebuilds the command dictionary so that the action number maps to the same key
        /// getCommands assigned. Any other action returns false and is left to the caller.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Calcola"))
            {
                calcola();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false only when the file is missing. Blank lines and lines starting with '#' are
        /// skipped, and other lines are split on '=' with empty parts dropped. "a=62" sets a to 62.
        /// "a=" gives one part and "x=1=2" gives three, so both are ignored, as are unknown keys.
        /// Keys must match exactly, so "a = 62" yields key "a " and sets nothing. Compartimento
        /// resets ValoriVAPI when it changes, so a ValoriVAPI line only survives if it comes after
        /// the Compartimento line. Parse errors from Convert throw out of the method.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
                return false;
            FileInfo fileInfo = new FileInfo(filename);
            long size = fileInfo.Length;
            using StreamReader streamReader = new StreamReader(filename);
            string text = streamReader.ReadLine();
            int num = 0;
            while (object.Equals(text, null) == false)
            {
                if (text.Equals("") || text[0] == '#')
                {
                    text = streamReader.ReadLine();
                    continue;
                }
                string[] array = text.Split(new char[]
                {
                    '='
                }, StringSplitOptions.RemoveEmptyEntries);
                if (array.Length == 2)
                {
                    string text2 = array[0];
                    string text3 = array[1];
                    if (text2.Equals("Descrizione"))
                        Descrizione = text3;
                    else if (text2.Equals("a"))
                        a = Convert.ToDouble(text3);
                    else if (text2.Equals("n"))
                        n = Convert.ToDouble(text3);
                    else if (text2.Equals("_a"))
                        _a = Convert.ToDouble(text3);
                    else if (text2.Equals("_n"))
                        _n = Convert.ToDouble(text3);
                    else if (text2.Equals("to"))
                        to = Convert.ToDouble(text3);
                    else if (text2.Equals("a1"))
                        a1 = Convert.ToDouble(text3);
                    else if (text2.Equals("n1"))
                        n1 = Convert.ToDouble(text3);
                    else if (text2.Equals("Puppini"))
                        Puppini = Convert.ToBoolean(text3);
                    else if (text2.Equals("Fantoli"))
                        Fantoli = Convert.ToBoolean(text3);
                   else if (text2.Equals("__a"))
                        __a = Convert.ToDouble(text3);
                    else if (text2.Equals("b"))
                        b = Convert.ToDouble(text3);
                    else if (text2.Equals("m"))
                        m = Convert.ToDouble(text3);
                    else if (text2.Equals("Compartimento"))
                        Compartimento = text3;
                    else if (text2.Equals("ValoriVAPI"))
                        ValoriVAPI = text3;
                    num++;
                }
                text = streamReader.ReadLine();
            }
            return true;
        }
        /// <summary>
        /// LegPio is static, so these values are shared. Only the one-segment a and n are pushed;
        /// the other law types' parameters are not.
        /// </summary>
        public void setLegPio()
        {
            LegPio.a = a;
            LegPio.n = n;
        }
        /// <summary>
        /// Calls setLegPio first so that LegPio.getI evaluates with this object's current a and n,
        /// not with values left by another caller.
        /// </summary>
        public double getIp(double t)
        {
            setLegPio();
            return LegPio.getI(t);
        }
        /// <summary>
        /// A change to Descrizione always invalidates. A change to a or n invalidates only when
        /// Descrizione is entry 0 of the current law list. For example, name "a" under that law
        /// returns true, and name "b" returns false.
        /// </summary>
        public override bool invalidateCalc(string name)
        {
            if (ExtStrings.existsString(name, "Descrizione"))
                return true;
            else if (Descrizione.Equals(_ListofTipoLeggePioggia[0]) && ExtStrings.existsString(name, "a;n"))
                return true;
            return false;
        }

        /// <summary>
        /// Clears the component's calculated flag only when it is set and the change invalidates
        /// it. The method always reports success.
        /// </summary>
        public override bool recalc(string name)
        {
            if(component.bCalculate && invalidateCalc(name))
                component.bCalculate = false;
            return true;
        }
        /// <summary>
        /// Finds the station by its Stazione name, then collects the type-5011 records whose
        /// Stazione field matches. Each record adds its anno and the fields h1 to h24 and h15m to
        /// h60m to a LegPio.Stazione built with the station's quota. The growth factors for T1–T5
        /// are stored, then a and n are taken from the probability object for T. If the station has
        /// no records, nothing changes and no message is shown.
        /// </summary>
        public void calcola()
        {            
            csiObject objS = component.getObject(5012, "Nome", Stazione);
            if (objS != null)
            {
                csiObject[] objsP = component.getObjects(5011, "Stazione", Stazione);
                if (objsP != null && objsP.Length > 0)
                {
                    LegPio.Stazione stazione = new LegPio.Stazione(Stazione, objS.getVarD("quota"));
                    // The index is 1-based, so the record is read at i - 1, in the order
                    // getObjects returned the records.
                    for (int i = 1; i <= objsP.Length; i++)
                    {
                        csiObject objPioggiaAnnale = objsP[i - 1];
                        stazione.addAnno(
                            objPioggiaAnnale.getVarI("anno"),
                            objPioggiaAnnale.getVarD("h1"), objPioggiaAnnale.getVarD("h3"),
                            objPioggiaAnnale.getVarD("h6"), objPioggiaAnnale.getVarD("h12"),
                            objPioggiaAnnale.getVarD("h24"), objPioggiaAnnale.getVarD("h15m"),
                            objPioggiaAnnale.getVarD("h30m"), objPioggiaAnnale.getVarD("h45m"),
                            objPioggiaAnnale.getVarD("h60m")
                            );
                    }
                    // The order T1..T5 fixes the mapping: Kt[0] belongs to T1 and Kt[4] to T5.
                    double[] Tr = new double[5] {T1,T2,T3,T4,T5};
                    try
                    {
                        stazione.Calculate(Tr);
                    }
                    catch
                    {
                        // On failure the method returns early, so Kt1–Kt5, a and n keep their
                        // earlier values.
                        csiActionCommand.ShowMessage(component, this, "Impossibile elaborare la legge");
                        return;
                    }
                    try
                    {
                        // A failure here is ignored, so the Kt values from Calculate are still
                        // written below.
                        stazione.Calculate_min(Tr);
                    }
                    catch
                    {
                    }
                    // Kt1–Kt5 have no setters, so calcola writes them by variable name.
                    setVar("Kt1", stazione.Kt[0]);
                    setVar("Kt2", stazione.Kt[1]);
                    setVar("Kt3", stazione.Kt[2]);
                    setVar("Kt4", stazione.Kt[3]);
                    setVar("Kt5", stazione.Kt[4]);
                    // The type-5034 object is matched on its T field as text: a design T of 20
                    // looks for "20". If none matches, a and n are left unchanged.
                    csiProbabilitaPioggia prob = (csiProbabilitaPioggia)component.getObject(5034, "T", T.ToString());
                    
                    if (prob != null)
                    {
                        // Rounds to two decimals, for example 38.4567 to 38.46, before storing.
                        setVar("a", Math.Round(prob.a, 2));
                    }
                    if (prob != null)
                    {
                        setVar("n", Math.Round(prob.n, 2));
                    }

                }
            }
            else
                csiActionCommand.ShowMessage(component, this, "Stazione di pioggia non assegnata");
        }
        public override string[] getChartList()
        {
            return new string[] { "t", "h" };
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chartData = new csiChartData();
            chartData.Title = "Curva di probabilità pluviometrica";
            return chartData;
        }
        /// <summary>
        /// Drives getHideProperties and invalidateCalc. Values must equal those methods' literals
        /// or list entry 0 exactly. The default is entry 0 of the current static list.
        /// </summary>
        [Category(catParamIdrologici)]
        [Description("Legge di pioggia")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Descrizione
        {
            get
            {
                return getCheckString("Descrizione", _ListofTipoLeggePioggia[0]);
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        /// <summary>
        /// This is the one-segment a. setLegPio pushes it into LegPio, and calcola overwrites it
        /// when a probability object for T exists.
        /// </summary>
        [Category(catITratto)]
        [Description("Parametro a")]
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double a
        {
            get
            {
                return getVarD("a");
            }
            set
            {
                setVarRange("a", value);
            }
        }
        [Category(catITratto)]
        [Description("Parametro n")]
        [Range("[0;1]")]
        public double n
        {
            get
            {
                return getVarD("n");
            }
            set
            {
                setVarRange("n", value);
            }
        }
        /// <summary>
        /// Stored under "_a" but shown as "a", so the two-segment group reuses the label of the
        /// one-segment law without sharing its value.
        /// </summary>
        [DisplayName("a")]
        [Category(catIITratto)]
        [Description("Parametro a t>to")]
        [Range("[0;300]")]
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        public double _a
        {
            get
            {
                return getVarD("_a");
            }
            set
            {
                setVarRange("_a", value);
            }
        }
        [DisplayName("n")]
        [Category(catIITratto)]
        [Description("Parametro n t>to")]
        [Range("[0;1]")]
        public double _n
        {
            get
            {
                return getVarD("_n");
            }
            set
            {
                setVarRange("_n", value);
            }
        }
        /// <summary>
        /// The attributes give minutes as the unit and 0–60 as the range for the breakpoint between
        /// the two segments.
        /// </summary>
        [DisplayName("To")]
        [Range("[0;60]")]
        [Category(catIITratto)]
        [Description("Parametro to")]
        [SdMAttribute(uSdM.min, uSdM.min)]
        public double to
        {
            get
            {
                return getVarD("to");
            }
            set
            {
                setVarRange("to", value);
            }
        }
        /// <summary>
        /// a1 and n1 have no DisplayName, so the grid shows them under their own names next to the
        /// relabelled _a and _n.
        /// </summary>
        [Range("[0;300]")]
        [Category(catIITratto)]
        [Description("Parametro a' t>to")]
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        public double a1
        {
            get
            {
                return getVarD("a1");
            }
            set
            {
                setVarRange("a1", value);
            }
        }
        [Range("[0;1]")]
        [Category(catIITratto)]
        [Description("Parametro n' t>to")]
        public double n1
        {
            get
            {
                return getVarD("n1");
            }
            set
            {
                setVarRange("n1", value);
            }
        }
        /// <summary>
        /// Loaded from a file through Convert.ToBoolean, which accepts only "true" or "false" in
        /// any letter case.
        /// </summary>
        [Category(catOpzioni)]
        [Description("Considera l'effetto della riduzione dell'area proposta da Puppini su a,n")]
        [TypeConverter(typeof(selbeZa.edsBooleanConverter))]
        public bool Puppini
        {

            get
            {
                return getVarB("Puppini");
            }
            set
            {
                setVar("Puppini", value);
            }
        }
        [Category(catOpzioni)]
        [Description("Considera la variazione di n proposta da Fantoli no=4/3n")]
        [TypeConverter(typeof(selbeZa.edsBooleanConverter))]
        public bool Fantoli
        {
            get
            {
                return getVarB("Fantoli");
            }
            set
            {
                setVar("Fantoli", value);
            }
        }
        /// <summary>
        /// calcola and printRelazioneLeggePioggia look up the station by this exact name. The
        /// default is the first entry of the shared station list.
        /// </summary>
        [Category(catPro)]
        [Description("Stazione di calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string Stazione
        {
            get
            {
                return getCheckString("Stazione", _ListofStazioni[0]);
            }
            set
            {
                setVar("Stazione", value);
            }
        }
        /// <summary>
        /// The design return period: calcola uses it only to pick the probability object. It is not
        /// one of the T1–T5 passed to Calculate.
        /// </summary>
        [Category(catPro)] 
        [Description("Periodo di ritorno di progetto")]
        public int T
        {
            get 
            { 
                return getCheckInt("T", 20); 
            }
            set 
            { 
                setVarRange("T", value);
            }
        }
        /// <summary>
        /// T1–T5 default to 1, 20, 30, 50 and 100 and are passed to Calculate in that order.
        /// </summary>
        [Category(catPro)]
        [Description("1° Tempo di ritorno da calcolare")]
        public int T1
        {
            get
            {
                return getCheckInt("T1", 1);
            }
            set
            {
                setVarRange("T1", value);
            }
        }
        [Category(catPro)]
        [Description("2° Tempo di ritorno da calcolare")]
        public int T2
        {
            get
            {
                return getCheckInt("T2", 20);
            }
            set
            {
                setVarRange("T2", value);
            }
        }
        [Category(catPro)]
        [Description("3° Tempo di ritorno da calcolare")]
        public int T3
        {
            get
            {
                return getCheckInt("T3", 30);
            }
            set
            {
                setVarRange("T3", value);
            }
        }
        [Category(catPro)]
        [Description("4° Tempo di ritorno da calcolare")]
        public int T4
        {
            get
            {
                return getCheckInt("T4", 50);
            }
            set
            {
                setVarRange("T4", value);
            }
        }
        [Category(catPro)]
        [Description("5° Tempo di ritorno da calcolare")]
        public int T5
        {
            get
            {
                return getCheckInt("T5", 100);
            }
            set
            {
                setVarRange("T5", value);
            }
        }

        /// <summary>
        /// Kt1–Kt5 are read-only in the grid and shown to four decimals. Only calcola fills them,
        /// matching T1–T5 in order.
        /// </summary>
        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        [Description("Fattore di crescita n°1")]
        public double Kt1
        {
            get
            {
                return getVarD("Kt1");
            }
        }

        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        [Description("Fattore di crescita n°2")]
        public double Kt2
        {
            get
            {
                return getVarD("Kt2");
            }
        }

        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        [Description("Fattore di crescita n°3")]
        public double Kt3
        {
            get
            {
                return getVarD("Kt3");
            }
        }

        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        [Description("Fattore di crescita n°4")]
        public double Kt4
        {
            get
            {
                return getVarD("Kt4");
            }
        }

        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        [Description("Fattore di crescita n°5")]
        public double Kt5
        {
            get
            {
                return getVarD("Kt5");
            }
        }
        /// <summary>
        /// __a, b and m are written with setVar, whereas the other law parameters go through
        /// setVarRange.
        /// </summary>
        [Category(cat3P)]
        [DisplayName("a")]
        [Description("Parametro a")]
        [Range("[0;300]")]
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        public double __a
        {
            get
            {
                return getVarD("__a");
            }
            set
            {
                setVar("__a", value);
            }
        }

        [Category(cat3P)]
        [Description("Parametro b")]
        public double b
        {
            get
            {
                return getVarD("b");
            }
            set
            {
                setVar("b", value);
            }
        }

        [Category(cat3P)]
        [Description("Parametro m")]
        public double m
        {
            get
            {
                return getVarD("m");
            }
            set
            {
                setVar("m", value);
            }
        }

        /// <summary>
        /// The ValoriVAPI default comes from LegPio._ListofCompartimenti[0].
        /// </summary>
        [Category(catVAPI)]
        [TypeConverter(typeof(objStringConverter))]
        [Description("Compartimento")]
        public string Compartimento
        {
            get
            {
                return getCheckString("Compartimento", LegPio._ListofCompartimenti[0]);
            }
            set
            {
                string old = getVarS("Compartimento");
                setVar("Compartimento", value);
                // ValoriVAPI is reset to LegPio's defaults only when the compartment actually
                // changes. Setting the same value again keeps the values the user edited.
                if (!value.Equals(old))
                    setVar("ValoriVAPI", LegPio.getVAPIDefaultValues(value));
            }
        }
        /// <summary>
        /// Recomputed from Compartimento on every read and passed through setVarS, so it always
        /// follows the current compartment.
        /// </summary>
        [Category(catVAPI)]
        [DisplayName("Parametri")]
        [Description("Parametri")]
        public string ParametriVAPI
        {
            get
            {
                return setVarS("ParametriVAPI", LegPio.getParametriVAPI(Compartimento));
            }
        }

        [Category(catVAPI)]
        [DisplayName("Valori")]
        [Description("Valori dei parametri separati da ';'. Cfr.help")]
        public string ValoriVAPI
        {
            get
            {
                return getVarS("ValoriVAPI");
            }
            set
            {
                setVar("ValoriVAPI", value);
            }
        }
        /// <summary>
        /// Visible only in defnet simulation. The value is limited to _ListofTipoFormaPioggia by
        /// objStringConverter.
        /// </summary>
        [DisplayName("Forma della pioggia")]
        [Description("Forma della pioggia")]
        [Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        public string formap
        {
            get
            {
                return getCheckString("formap", _ListofTipoFormaPioggia[0]);
            }
            set
            {
                setVar("formap", value);
            }
        }
        /// <summary>
        /// tp and dp are kept as hh:mm text. init replaces empty or dotted values in simulation
        /// mode.
        /// </summary>
        [DisplayName("Durata della pioggia")]
        [Description("Durata della pioggia del formato hh:mm")]
        [Category(catSimul)]
        public string tp
        {
            get
            {
                return getVarS("tp");
            }
            set
            {
                setVar("tp", value);
            }
        }
        [DisplayName("Passo della pioggia")]
        [Description("Passo della pioggia del formato hh:mm")]
        [Category(catSimul)]
        public string dp
        {
            get
            {
                return getVarS("dp");
            }
            set
            {
                setVar("dp", value);
            }
        }

        /// <summary>
        /// The template path is the output path, then the model extension without its first
        /// character, then "\object.Template.&lt;index&gt;.docx". For example, ".legpio" with index
        /// 1 gives "legpio\object.Template.1.docx" under the output path. Only index 1 has a
        /// report. The method always returns "", because the report is built through PrintProcess
        /// and the delegate.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string binPath = component.getOutputPath();
            string templatePath = binPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);
            switch (index) 
            {
                case 1:
                    cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneLeggePioggia), templatePath, mode);
                    break;

                default:
                    csiActionCommand.ShowMessage(component, this, "Impossibile creare il template: " + templatePath);
                    break;
            }
            return "";
        }
        /// <summary>
        /// Works from the type-3122 object at index 1 and its station, and makes that station the
        /// current type-5012 object before the template is processed. Without a station, it shows a
        /// message and returns "".
        /// </summary>
        public string printRelazioneLeggePioggia(string template, int mode)
        {
            csiLeggePioggia objLegPio = (csiLeggePioggia)component.getObject(3122, 1);
            if (object.Equals(objLegPio, null))
                return "";
            csiStazionePioggia objSta = (csiStazionePioggia)component.getObject(5012, "Nome", objLegPio.Stazione);
            if (object.Equals(objSta, null) == false)
                component.setCurrentObject(5012, objSta.index);
            else
            {
                csiActionCommand.ShowMessage(component, this, "La legge di pioggia non ha una stazione di pioggia assegnata");
                return "";
            }
            csiPrintDocument print = new csiPrintDocument(component, "LeggePioggia", 1);
            // Mode 0 uses the configured view format (default pdf); any other mode uses the edit
            // format (default docx). The chosen extension also ends the output file name.
            if (mode == 0)
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string fileOut = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione legge di pioggia." + print.formatExt;
            // The expansion steps run in a fixed order between open and close. Each step reports
            // progress: 30, 50, 60, 80 and 100.
            print.open(template);
            print.setProcess(30);
            print.testConditionalBlocks();
            print.setProcess(50);
            print.expandBlocks();
            print.setProcess(60);
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);
            print.close();
            // Copies the result next to the active file, then removes the temporary output. If
            // either step throws, the method returns the temporary path instead, even when the
            // copy already succeeded.
            try
            {
                File.Copy(print.getOutput(), fileOut, true);
                File.Delete(print.getOutput());
                return fileOut;
            }
            catch
            {
                return print.getOutput();
            }
        }

        /// <summary>
        /// Turns the string properties into drop-downs that accept only listed values, choosing the
        /// list by property name. It returns null for any other property.
        /// </summary>
        class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Descrizione"))
                    return new StandardValuesCollection(_ListofTipoLeggePioggia);
                else if (context.PropertyDescriptor.Name.Equals("Stazione"))
                    return new StandardValuesCollection(_ListofStazioni);
                else if (context.PropertyDescriptor.Name.Equals("Compartimento"))
                    return new StandardValuesCollection(LegPio._ListofCompartimenti);
                else if (context.PropertyDescriptor.Name.Equals("formap"))
                    return new StandardValuesCollection(_ListofTipoFormaPioggia);
                return null;
            }
        }
    }
}
