/*
 * Holds the inputs and results of a seismic action estimate for one building as named variables on
 * a csiObject, edited in a property grid. init copies position and municipality from the site
 * node. The "Parametri sismici" command runs an external program that returns ag, Fo and Tc*.
 * recalc then feeds those values, with soil and topography, into Sisma to get the spectrum periods
 * Tb, Tc and Td, a first period T1, a structure factor q, the spectral value Sd(T1) and an
 * equivalent horizontal force Fh. Every property reads and writes through getVar/setVar by string
 * key, so those keys must stay in step with init and recalc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using NTC18;

namespace selbeZa
{
    public class csiCalcAzioniSisma: csiObject
    {
        /// <summary>
        /// The letter prefixes fix the order of the categories when the grid sorts them by name;
        /// the bracketed text is guidance shown to the user.
        /// </summary>
        private const string catPosizione="A) Posizione (impostare da sito)";
        private const string catCostruzione="B) Costruzione";
        private const string catSismici="C) Parametri sismici (lanciare calcolo)";
        private const string catSuolo="D) Caratteristiche suolo";
        private const string catSpettro="E) Spettro di risposta elastico";
        private const string catEdificio="F) Edificio";

        public csiCalcAzioniSisma(csiComponent component)
            : base(component,0)
        {
            
        }
        public csiCalcAzioniSisma(csiComponent component, int index)
            : base(component,index)
        {
            
           
        }
        /// <summary>
        /// Only this constructor can run init, and only when bInit is true; the other two leave
        /// init to be called elsewhere.
        /// </summary>
        public csiCalcAzioniSisma(csiComponent component, int index, bool bInit)
            : base(component,index)
        {
            
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();

            // base.init runs first. Latitude, longitude and Comune are then copied only when a
            // site exists; with no site these keys keep what they held.
            csiSito sito = (csiSito)component.getSito();
            if (sito != null)
            {
                setVar("Lat", sito.PosizioneGeo.lat);
                setVar("Lng", sito.PosizioneGeo.lon);
                setVarS("Comune", sito.Comune);
            }                            
        }
        public override void setDefault()
        {
            base.setDefault();
            // ag is assigned after base.setDefault, so this value is the one left in place.
            ag = 0.150;
        }
        public override string objectName()
        {
            return "CalcAzioniSisma";
        }
        public override int csiType()
        {
            return 3275;
        }
        public override int getIcon(int mode)
        {
            return 1146;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Builds a fresh dictionary on every call, with one entry keyed by its title; cmd follows
        /// the count, so this command is number 1. ExecuteAction calls this again and maps the
        /// incoming action back to the title, so the title here and the string compared there must
        /// match.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> l = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = l.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Parametri sismici";
            cmd.bDataEditView = true;
            l.Add(cmd.title, cmd);
          

            return l;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {

            string s = component.getCommandKey(getCommands(), action);

            // The command acts only when both coordinates are non-zero and the user confirms the
            // query; otherwise nothing changes. After this branch, control still continues to the
            // recalc check and then to the base handler.
            if (s == "Parametri sismici")
            {
                    if (Lat != 0 && Lng != 0)
                    {
                        if (csiActionCommand.ShowQueryYesNo(component, this, "La procedura utilizza automaticamente il software del Consiglio Superiore dei Lavori Pubblici per calcolare i parametri sismici. In alternativa è possibile calcolarli automaticamente con il file Excel. Continuare?"))
                        {
                            // cu comes from the use class and is sent to the external program
                            // together with VN, so a change to ClasseUso or VN needs a new run of
                            // this command.
                            double cu = Sisma.getCu(this.ClasseUso);

                            // The wait state is switched on before the call and off after it.
                            // RunProcess hands back the program's output as a string, so the call
                            // waits for the program to finish.
                            csiActionCommand.SetWaitOn(component, this);
                            // Arguments are one space-separated string: latitude, longitude, VN,
                            // cu, then the quoted spreadsheet path. The program's text output is
                            // the only result used.
                            string sResult = csiTaskManager.RunProcess(component, csiTaskManager.GetEdsPath() + "\\bin\\parasisma.exe", String.Format("{0} {1} {2} {3}  \"{4}\"",Lat,Lng,VN,cu,csiTaskManager.getEtcPath() + "\\Spettri-NTCver.1.0.3.xlsx"));
                            csiActionCommand.SetWaitOff(component, this);
                            
                            // Null or empty output leaves ag, Fo and Tc* untouched, and so does a
                            // null from getParameters, which also receives the coordinates and the
                            // chosen limit state.
                            if (sResult!=null && sResult!="")
                            {
                                spettri.nodeParameter np = spettri.getParameters(sResult, Lat, Lng, this.StatoLimite);
                                if (np != null)
                                {
                                    this.ag = np.ag;
                                    this.Fo = np.Fo;
                                    this.Tc_star = np.Tc;
                                    // recalc is not called in this branch, so Tb, Tc, Td, T1, q,
                                    // SdT1 and Fh keep their previous values until an ONRECALC
                                    // action arrives.
                                    refresh();
                                }
                            }
                            
                        }
                        
                        
                    }
                
            }
            

           
           
            // param3 is passed to recalc as the name that triggered it. recalc's result is
            // ignored, and the action always counts as handled.
            if (action == (int)CMD.ONRECALC)
            {
                recalc(param3);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
       
       
       public override bool recalc(string name)
        {

            // On "@create" nothing is computed, so a new object gets no results at creation.
            if (name.Equals("@create"))
                return false;


            // If any of ag, Fo or Tc* is still 0, recalc stops here and every stored result keeps
            // its previous value.
            if (this.ag == 0 || this.Fo == 0 || this.Tc_star == 0) return false;

            
            // Inputs are placed on Sisma before Sisma.calc runs, and calc must follow all of them
            // for Tb, Tc and Td to match this object. Sisma is reached from the nested converter
            // without an instance, so this state is not private to this object.
            Sisma.suolo = Suolo;
            Sisma.topografia = Topografia;

            Sisma.ag = ag;
            Sisma.Fo = Fo;
            Sisma.Tc_star = Tc_star;
            Sisma.calc();

            setVar("Tb", Sisma.Tb);
            setVar("Tc", Sisma.Tc);
            setVar("Td", Sisma.Td);

            // T1 = 0.075 · H^(3/4), with H = Altezza in metres. For example, H = 16 gives 16^0.75
            // = 8 and T1 = 0.6 s; Altezza 0 gives T1 = 0. A value typed into T1 is replaced here.
            double ct = 0.075;
            T1 = ct * Math.Pow(Altezza, (3.0 / 4.0));
            double alpha_u_alpha_1 = 0.8;
            double kr = 1.05;
            // The fixed constants make q = 3.0 · 1.05 · 0.8 = 2.52 on every run, so a value typed
            // into q is replaced too.
            double q0 = 3.0 * kr;
            q = q0 * alpha_u_alpha_1;

            // eta = 1/q, about 0.397 for q = 2.52. It is set on Sisma before Se is called with the
            // SLV limit state, T1 and q.
            Sisma.eta = 1 / q;

            SdT1 = Sisma.Se(SL.SLV, T1, q);

            double lambda = 0.75;

            // Fh = SdT1 · W · 0.75 / 9.81: the spectral acceleration divided by 9.81, times the
            // weight and 0.75. For example, SdT1 = 1.962 m/s² and W = 1000 kN give 0.2 · 0.75 ·
            // 1000 = 150 kN.
            Fh = SdT1 * W * lambda / 9.81;


            return true;
        }

       #region PROPERTIES
       /// <summary>
       /// Comune, Lat and Lng have only getters; init is the code that fills them from the site.
       /// </summary>
       [Description("Comune\nmodificare dal nodo sito")]
       [Category(catPosizione)]
       public string Comune
       {
           get
           {
               return getVarS("Comune");
           }           
       }

       [DisplayName("Latitudine")]
       [Description("Latitudine da impostazione sito")]
       [Category(catPosizione)]
       public double Lat
       {
           get { return getVarD("Lat"); }           
       }

       [DisplayName("Longitudine")]
       [Description("Longitudine da impostazione sito")]
       [Category(catPosizione)]
       public double Lng
       {
           get { return getVarD("Lng"); }            
       }

       /// <summary>
       /// ag, Fo and Tc* are written by the command from the external output, but their setters
       /// also let the user type them; recalc needs only all three to be non-zero.
       /// </summary>
       [SdM(uSdM.m_s2, uSdM.m_s2)]
       [Description("Valore dell'accellerazione sismica al suolo")]
       [Category(catSismici)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       [Decimal(3)]
       public double ag
       {
           get { return getVarD("ag"); }
           set { setVar("ag",value); }
       }

       [SdM(uSdM.sec, uSdM.sec)]
       [DisplayName("Tc*")]
       [Description("Valore di Tc*")]
       [Category(catSismici)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       [Decimal(3)]
       public double Tc_star
       {
           get { return getVarD("Tc_star"); }
           set { setVar("Tc_star",value); }
       }
       [Description("Coefficiente di amplificazione Fo")]
       [Category(catSismici)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       [Decimal(3)]
       public double Fo
       {
           get 
           {
               double val = getVarD("Fo");
               return val; 

           }
           set 
            {
                setVar("Fo",value); 
            }
       }

       [Description("Tipo di costruzione")]
       [Category(catCostruzione)]
       [TypeConverter(typeof(objStringConverter))]
       public string Costruzione
       {
           get
           {
               // Each choice property passes the first entry of its Sisma list alongside the key.
               // The same list is what objStringConverter offers in the drop-down for that
               // property name.
               return getCheckString("Costruzione", Sisma._ListofTipoCostruzione[0]);                
           }
           set
           {
               setVar("Costruzione", value);
           }
       }
       [DisplayName("Classe d'uso")]
       [Description("Classe d'uso")]
       [Category(catCostruzione)]
       [TypeConverter(typeof(objStringConverter))]
       public string ClasseUso
       {
           get
           {
               return getCheckString("ClasseUso", Sisma._ListofClasseUso[0]);
           }
           set
           {
               setVar("ClasseUso", value);
           }
       }
       [DisplayName("Stato limite")]
       [Description("Stato limiti")]
       [Category(catCostruzione)]
       [TypeConverter(typeof(objStringConverter))]
       public string StatoLimite
       {
           get
           {               
               return getCheckString("StatoLimite", Sisma._ListofStatiLimite[0]);
           }
           set
           {
               setVar("StatoLimite", value);
           }
       }
       [DisplayName("Vita nominale")]
       [Description("Vita nominale")]
       [Category(catCostruzione)]       
       public int VN
       {
           get { return getVarI("VN");
             }
           set { setVar("VN",value);
           }
       }
       [DisplayName("Vita di riferimento")]
       [Description("Vita di riferimento VR")]
       [Category(catCostruzione)]       
       public double VR
       {
           // Recomputed on every read from ClasseUso and VN, stored under "VR" and returned
           // rounded to two decimals. For example, VN 50 with a cu of 1.5 gives 75.00, and VN 0
           // gives 0.
           get
           {
               double cu = Sisma.getCu(ClasseUso);               
               double val = cu * (double)VN;
               return setVarD("VR", Math.Round(val, 2));
           }
           
       }
       [DisplayName("Tempo di ritorno")]
       [Description("Tempo di ritorno TR")]
       [Category(catCostruzione)]              
       public double TR
       {
           get
           {
               // Chains through VR and the value getVPr returns for the limit state. Like VR, it
               // is stored under "TR" and rounded on every read, so it follows ClasseUso, VN and
               // StatoLimite without a recalc.
               double vpr = Sisma.getVPr(this.StatoLimite);
               double val = Sisma.getTr(this.VR,vpr);
               return setVarD("TR", Math.Round(val, 2));
           }
       }
       [DisplayName("Categoria del suolo")]
       [Description("Categoria suolo")]
       [Category(catSuolo)]
       [TypeConverter(typeof(objStringConverter))]
       public string Suolo
       {
           get
           {
               return getCheckString("Suolo", Sisma._ListofCatSuolo[0]);
           }
           set
           {
               setVar("Suolo", value);
           }
       }
       [Description("Topografia")]
       [Category(catSuolo)]
       [TypeConverter(typeof(objStringConverter ))]
       public string Topografia
       {
           get
           {
               return getCheckString("Topografia", Sisma._ListofTopografia[0]);
           }
           set
           {
               setVar("Topografia", value);
           }
       }
       [SdM(uSdM.sec, uSdM.sec)]
       [Description("Valore di Tb")]
       [Category(catSpettro)]
       [Decimal(3)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       public double Tb
       {
           // Tb, Tc and Td have no setter; only recalc writes them, copied from Sisma after calc.
           get { return getVarD("Tb"); }           
       }       
       
       [SdM(uSdM.sec, uSdM.sec)]
       [Description("Valore di Tc")]
       [Category(catSpettro)]
       [Decimal(3)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       public double Tc
       {
           get { return getVarD("Tc"); }           
       }       
       
       [SdM(uSdM.sec, uSdM.sec)]
       [Description("Valore di Td")]
       [Category(catSpettro)]
       [Decimal(3)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       public double Td
       {
           get { return getVarD("Td"); }           
       }

       [SdM(uSdM.m, uSdM.m)]
       [Description("Altezza del fabbricato dal piano di fondazione")]
       [Category(catEdificio)]       
       public double Altezza
       {
           get { return getVarD("Altezza"); }
           set { setVar("Altezza",value); }
       }
       [DisplayName("Tipo di struttura")]
       [Description("Tipo di struttura")]
       [Category(catEdificio)]
       [TypeConverter(typeof(objStringConverter))]
       public string Struttura
       {
           get
           {
               return getCheckString("Struttura", Sisma._ListofTipoStruttura[0]);
           }
           set { setVar("Struttura", value); }
       }
       [SdM(uSdM.sec, uSdM.sec)]
       [DisplayName("1° Periodo di vibrazione")]
       [Description("Primo periodo di vibrazione")]
       [Category(catEdificio)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       public double T1
       {
           get { return getVarD("T1"); }
           set { setVar("T1", value); }
       }
       [DisplayName("Fattore di struttura")]
       [Description("Fattore di struttura")]
       [Category(catEdificio)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]       
       public double q
       {
           get { return getVarD("q"); }
           set { setVar("q", value); }
       }
       [SdM(uSdM.m_s2, uSdM.m_s2)]
       [DisplayName("Sd(T1)")]
       [Description("Spettro elastico del primo periodo di vibrazione")]
       [Category(catEdificio)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       public double SdT1
       {
           get { return getVarD("SdT1"); }
           set { setVar("SdT1", value); }
       }
       /// <summary>
       /// W is input only. Fh scales linearly with it, so W = 0 gives Fh = 0.
       /// </summary>
       [SdM(uSdM.kN, uSdM.kN)]
       [Description("Peso della costruzione")]
       [Category(catEdificio)]
       public double W
       {
           get { return getVarD("W"); }
           set { setVar("W", value); }
       }
       [SdM(uSdM.kN, uSdM.kN)]
       [Description("Forza statica equivalente da ripartire ad ogni impalcato con la formula:\r\nFi=Fh ziWi/Sum(zjWj)")]
       [Category(catEdificio)]
       [TypeConverter(typeof(edsLibraryDoubleConverter))]
       public double Fh
       {
           get { return getVarD("Fh"); }
           set { setVar("Fh", value); }
       }




       #endregion

        /// <summary>
        /// Gives the choice properties a fixed drop-down. Both overrides return true, so the grid
        /// lists the values and accepts only those. The list is chosen by property name, so
        /// renaming a property loses its drop-down.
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
                // Property names not in this chain get null, which means no list.
                if (context.PropertyDescriptor.Name == "Suolo") return new StandardValuesCollection(Sisma._ListofCatSuolo);
                else if (context.PropertyDescriptor.Name == "Topografia") return new StandardValuesCollection(Sisma._ListofTopografia);
                else if (context.PropertyDescriptor.Name == "Costruzione") return new StandardValuesCollection(Sisma._ListofTipoCostruzione);
                else if (context.PropertyDescriptor.Name == "ClasseUso") return new StandardValuesCollection(Sisma._ListofClasseUso);
                else if (context.PropertyDescriptor.Name == "StatoLimite") return new StandardValuesCollection(Sisma._ListofStatiLimite);
                else if (context.PropertyDescriptor.Name == "Struttura") return new StandardValuesCollection(Sisma._ListofTipoStruttura);
                else return null;

            }
        }

    }
}
