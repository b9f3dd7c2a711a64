/*
 * Holds the building-level calculation settings and results as named variables of one object
 * (isSingle returns true), shows them in a property grid, and drives the calculation and report
 * printing. getCommands builds a title-keyed command table, and ExecuteAction relies on its
 * numbering to route an action id to calculateEdimur or AssegnaSolaiAiMuri on the owning
 * csiEdiMod. Derived values are chained: H comes from the main csiEdificio's structural height, T1
 * from H, and Sd_SLV/Sd_SLD from T1, q and the first csiNTC18Sisma object, so H must be current
 * before T1 is derived. printDocument picks a .docx template by index and passes one of the two
 * print methods to PrintProcess; each method fills the template and moves the result next to the
 * active file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Newtonsoft.Json;

using selbeZa;

namespace selbeZa
{
    public class csiCalcoloEdificio : csiObject
    {
        /// <summary>
        /// Each category name starts with a letter and ')' so the property grid, which sorts
        /// categories alphabetically, shows them in A, M, P, Q, R, S, V order.
        /// </summary>
        public const string catStruttura = "A) Struttura";
        public const string catModello = "M) Modello";
        public const string catComportamentoSismico = "P) Comportamento sismico";
        public const string catOpzioniVerifiche = "Q) Opzioni verifiche";
        public const string catRisultati = "R) Risultati";
        public const string catSpettro = "S) Spettro";
        public const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// Holds the owning component already cast to csiEdiMod. Every constructor performs this
        /// cast, so passing a component of another type throws InvalidCastException at
        /// construction.
        /// </summary>
        private csiEdiMod _component;

        /// <summary>
        /// Unlike the other two constructors, this one never calls init(), so the base
        /// initialisation done there is skipped.
        /// </summary>
        public csiCalcoloEdificio(csiComponent component)
            : base(component, 0)
        {
            this._component = (csiEdiMod)component;
        }


        public csiCalcoloEdificio(csiComponent component, int index)
            : base(component, index)
        {
            this._component = (csiEdiMod)component;

            init();
        }

        /// <summary>
        /// Calls init() only when bInit is true. With true it behaves exactly like the two-argument
        /// constructor.
        /// </summary>
        public csiCalcoloEdificio(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            this._component = (csiEdiMod)component;
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "CalcoloEdificio";
        }

        public override int csiType()
        {
            return (int)csiOType.oCalcoloEdificio;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1191;
        }

        /// <summary>
        /// Builds a fresh dictionary on every call, keyed by title. ExecuteAction calls this again
        /// and relies on the same numbering, so the entry order and the condition here must stay in
        /// step with it.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;

            // The seismic-options view entry exists only for the "edimur" extension. Because later
            // ids are cmds.Count + 1, it shifts them: with it, Calcola is 2 and Assegna solai ai
            // muri is 3; without it, they are 1 and 2.
            if (getExt() == "edimur")
            {
                ac = new csiActionCommand(this.component, this);
                ac.cmd = (int)csiActionCommand.csiActionID.aView;
                ac.ot_type = (int)csiOType.oNTC18Sisma;
                ac.objID = 1;
                ac.icon = 1146;
                ac.title = "Opzioni sismiche";
                ac.bDataEditView = true;
                cmds.Add(ac.title, ac);
            }
            // Unlike the seismic-options entry, this one sets bSend2obj and targets this object's
            // own type and ID.
            ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.icon = 1055;
            ac.title = "Calcola";
            ac.bDataEditView = true;
            cmds.Add(ac.title, ac);

            ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.icon = 1055;
            ac.title = "Assegna solai ai muri";
            ac.bDataEditView = true;
            cmds.Add(ac.title, ac);

            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to a title by rebuilding the command table, so the
            // comparisons below must use exactly the titles set in getCommands.
            String cmd = this.component.getCommandKey(this.getCommands(), action);
            if (cmd.Equals("Calcola"))
            {
                csiActionCommand mAC = new csiActionCommand(this.component, sender);
                // The calculation runs through CalculateProcess with the owning csiEdiMod's
                // calculateEdimur as the work delegate, and the action is reported as handled.
                mAC.CalculateProcess("Calcola", new executeProcess2DelegateI(((csiEdiMod)this.component).calculateEdimur), 0);
                return true;
            }
            else if (cmd.Equals("Assegna solai ai muri"))
            {
                ((csiEdiMod)this.component).AssegnaSolaiAiMuri();
                return true;
            }

            // Any other title, including "Opzioni sismiche", falls through to the base class
            // handling.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Reads the first csiNTC18Sisma object and evaluates the design spectrum at the SLV limit
        /// state for the current q and T1, dividing the result by 9.81. It returns 0 when no
        /// seismic object exists, so Sd_SLV reads 0 until one is defined.
        /// </summary>
        private double getSd_SLV()
        {
            csiNTC18Sisma Sisma = (csiNTC18Sisma)this.component.getObject((int)csiOType.oNTC18Sisma, 1);
            if (Sisma != null)
                return NTC18.Sisma.Sd(NTC18.SL.SLV, Sisma.ag_g_SLV, Sisma.Fo_SLV, Sisma.Tc_SLV, Sisma.Topografia,Sisma.Suolo, this.q, this.T1) / 9.81;
            return 0;
        }
        /// <summary>
        /// Same as getSd_SLV but uses the SLD limit state with its own ag_g, Fo and Tc values;
        /// topography, soil, q and T1 are shared between the two.
        /// </summary>
        private double getSd_SLD()
        {
            csiNTC18Sisma Sisma = (csiNTC18Sisma)this.component.getObject((int)csiOType.oNTC18Sisma, 1);
            if (Sisma != null)
                return NTC18.Sisma.Sd(NTC18.SL.SLD, Sisma.ag_g_SLD, Sisma.Fo_SLD, Sisma.Tc_SLD, Sisma.Topografia, Sisma.Suolo, this.q, this.T1) / 9.81;
            return 0;
        }
        /// <summary>
        /// Returns a derived value for T1 or H and otherwise returns value unchanged. T1 uses the
        /// stored H, not a freshly computed one: for H = 16, T1 = 0.05 × 16^0.75 = 0.05 × 8 = 0.4.
        /// For H, a missing main csiEdificio also falls through to returning value.
        /// </summary>
        public override double calc(Object sender, string varname, double value)
        {
            if (varname == "T1") // 0.05 x H^0.75
                return 0.05 * Math.Pow(this.H, 0.75);
            else if (varname == "H")
            {
                csiEdificio Edificio = (csiEdificio)this.component.getMainObject();
                if (Edificio != null) return Edificio.getAltezzaStrutturale();
            }
            return value;
        }
        /// <summary>
        /// Ignores name and refreshes the read-only Np with the count of csiOType.oPiano objects in
        /// the component. This is the only place in the class that writes Np.
        /// </summary>
        public override Boolean recalc(string name)
        {
            setVar("Np", this.component.getDataCount((int)csiOType.oPiano));
            return true;
        }
        /// <summary>
        /// H is written first because the T1 line reads this.H back. Without a main csiEdificio, H
        /// keeps its stored value and T1 is derived from that.
        /// </summary>
        public void calcAutomatic()
        {
            csiEdificio Edificio = (csiEdificio)this.component.getMainObject();
            if (Edificio != null) setVar("H", Edificio.getAltezzaStrutturale());
            setVar("T1", 0.05 * Math.Pow(this.H, 0.75));
        }
        
        [Category(catVerifiche), Description("Stato della verifica")]
        public string Verifica
        {
            get
            {
                return getVarS("Verifica");
            }
            set
            {
                setVar("Verifica", value);
            }
        }

        /// <summary>
        /// Setting H does not recompute T1; calcAutomatic or calc derive T1 from it.
        /// </summary>
        [Category(catStruttura), Description("Altezza della struttura")]
        [DisplayName("Altezza della struttura")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get
            {
                return getVarD("H");
            }
            set
            {
                setVar("H", value);
            }
        }
        /// <summary>
        /// Np has no setter, so the grid shows it read-only and its value comes from recalc.
        /// </summary>
        [DisplayName("Numero di piani")]
        [Description("Numero di piani della struttura")]
        [Category(catStruttura)]
        public int Np
        {
            get
            {
                return getVarI("Np");
            }
        }

        /// <summary>
        /// Read by getSd_SLV and getSd_SLD, so changing T1 changes Sd_SLV and Sd_SLD the next time
        /// they are read.
        /// </summary>
        [Category(catComportamentoSismico), Description("Periodo di vibrazione principale della struttura")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("1° periodo di vibrazione")]
        [Decimal(3), SdM(uSdM.sec, uSdM.sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T1
        {
            get
            {
                return getVarD("T1");
            }
            set
            {
                setVar("T1", value);
            }
        }
        [Category(catComportamentoSismico), Description("Fattore di comportamento della struttura fuori piano")]
        [DisplayName("Fattore di comportamento fuori piano")]
        public double qa
        {
            get
            {
                return getVarD("qa");
            }
            set
            {
                setVar("qa", value);
            }
        }
        /// <summary>
        /// q, not qa, is the behaviour factor that enters the spectrum calculation in getSd_SLV and
        /// getSd_SLD.
        /// </summary>
        [Category(catComportamentoSismico), Description("Fattore di comportamento della struttura nel piano")]
        [DisplayName("Fattore di comportamento nel piano")]
        public double q
        {
            get
            {
                return getVarD("q");
            }
            set
            {
                setVar("q", value);
            }
        }
        [Category(catComportamentoSismico), Description("Coefficiente correttivo sismico per le azioni nel piano")]
        [DisplayName("Coeff.correttivo nel piano")]
        public double lambda
        {
            get
            {
                return getVarD("lambda");
            }
            set
            {
                setVar("lambda", value);
            }
        }
        [Category(catComportamentoSismico), Description("Carico limite del terreno di fondazione")]
        [DisplayName("Carico limite terreno")]
        [SdM(uSdM.bar, uSdM.bar)]
        public double qlim
        {
            get
            {
                return getVarD("qlim");
            }
            set
            {
                setVar("qlim", value);
            }
        }

        /// <summary>
        /// Option lists for the drop-downs supplied by objStringConverter. Element [0] of each list
        /// is also the fallback that the matching property passes to getCheckString. Most lists
        /// hold a single entry, so their drop-down offers one choice.
        /// </summary>
        static public String[] _ListofSelezione =
        {
            "Tutti gli elementi",
            "Esplora dati"
        };
        static public String[] _ListofElementiResistentiVerticali =
        {
            "Maschi murari + fasce di piano rigide"
        };
        static public String[] _ListofElementiResistentiOrizzontali =
        {
            "Tutti i piani rigidi e connessi ai maschi"
        };
        static public String[] _ListofVerifichePF =
        {
            "Senza variazione sismica dello sforzo normale"
        };
        static public String[] _ListofVerificheT =
        {
            "fvk"
        };
        static public String[] _ListofVerificheFP =
        {
            "Resistenza a pressoflessione"
        };
        static public String[] _ListofTipoMuratura =
        {
            "Ordinaria"
        };


        /// <summary>
        /// getCheckString receives the first entry of the matching list as its fallback value; the
        /// same pattern is used by ElemRO, TipoMuratura, VerPF, VerT and VerFP.
        /// </summary>
        [Category(catModello), Description("Elementi resistenti verticali")]
        [DisplayName("Elementi verticali")]
        [TypeConverter(typeof(objStringConverter))]
        public string ElemRV
        {
            get
            {
                return getCheckString("ElemRV", _ListofElementiResistentiVerticali[0]);
            }
            set
            {
                setVar("ElemRV", value);
            }
        }

        [Category(catModello), Description("Elementi resistenti orizzontali")]
        [DisplayName("Elementi orizzontali")]
        [TypeConverter(typeof(objStringConverter))]
        public string ElemRO
        {
            get
            {
                return getCheckString("ElemRO", _ListofElementiResistentiOrizzontali[0]);
            }
            set
            {
                setVar("ElemRO", value);
            }
        }

        [Category(catModello), Description("Tipo di muratura")]
        [DisplayName("Tipo di muratura")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoMuratura
        {
            get
            {
                return getCheckString("TipoMuratura", _ListofTipoMuratura[0]);
            }
            set
            {
                setVar("TipoMuratura", value);
            }
        }
        [Category(catModello), Description("Eccentricità accidentale del centro di massa")]
        [DisplayName("Eccentricità accidentale")]
        public double ecc
        {
            get
            {
                return getVarD("ecc");
            }
            set
            {
                setVar("ecc", value);
            }
        }

        [Category(catOpzioniVerifiche), Description("Verifiche a pressoflessione nel piano")]
        [DisplayName("Pressoflessione nel piano")]
        [TypeConverter(typeof(objStringConverter))]
        public string VerPF
        {
            get
            {
                return getCheckString("VerPF", _ListofVerifichePF[0]);
            }
            set
            {
                setVar("VerPF", value);
            }
        }

        [Category(catOpzioniVerifiche), Description("Verifiche a taglio nel piano")]
        [DisplayName("Taglio nel piano")]
        [TypeConverter(typeof(objStringConverter))]
        public string VerT
        {
            get
            {
                return getCheckString("VerT", _ListofVerificheT[0]);
            }
            set
            {
                setVar("VerT", value);
            }
        }

        [Category(catOpzioniVerifiche), Description("Verifiche fuori dal piano")]
        [DisplayName("Fuori dal piano")]
        [TypeConverter(typeof(objStringConverter))]
        public string VerFP
        {
            get
            {
                return getCheckString("VerFP", _ListofVerificheFP[0]);
            }
            set
            {
                setVar("VerFP", value);
            }
        }

        /// <summary>
        /// Every read recomputes the value through getSd_SLV, stores it under "Sd_SLV" via setVarD,
        /// and returns what setVarD returns. The stored value therefore reflects the last time the
        /// property was read, not the last change to q or T1.
        /// </summary>
        [Category(catSpettro), Description("Spettro di progetto SLV")]
        [DisplayName("Sd SLV")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Sd_SLV
        {
            get
            {
                return setVarD("Sd_SLV", getSd_SLV());
            }
        }

        /// <summary>
        /// Uses the same recompute-and-store-on-read pattern as Sd_SLV, for the SLD spectrum.
        /// </summary>
        [Category(catSpettro), Description("Spettro di progetto SLD")]
        [DisplayName("Sd SLD")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Sd_SLD
        {
            get
            {
                return setVarD("Sd_SLD", getSd_SLD());
            }
        }

        /// <summary>
        /// None of Impegno1–Impegno5 has a setter; this class only reads them from the variables of
        /// the same names.
        /// </summary>
        [Category(catVerifiche), Description("Valore dell'impegno per verifiche nel piano")]
        [DisplayName("Impegno nel piano")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno1
        {
            get
            {
                return getVarD("Impegno1");
            }
        }

        [Category(catVerifiche), Description("Valore dell'impegno per verifiche fuori dal piano")]
        [DisplayName("Impegno fuori piano")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno2
        {
            get
            {
                return getVarD("Impegno2");
            }
        }

        [Category(catVerifiche), Description("Valore dell'impegno per verifiche deformazioni e rigidezze")]
        [DisplayName("Impegno deformazioni")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno3
        {
            get
            {
                return getVarD("Impegno3");
            }
        }

        [Category(catVerifiche), Description("Valore dell'impegno per verifiche locali")]
        [DisplayName("Impegno locale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno4
        {
            get
            {
                return getVarD("Impegno4");
            }
        }

        [Category(catVerifiche), Description("Valore dell'impegno per verifiche fondazioni")]
        [DisplayName("Impegno fondazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno5
        {
            get
            {
                return getVarD("Impegno5");
            }
        }
        /// <summary>
        /// Builds the template path from the output path, the model extension without its first
        /// character and the index, so index 2 ends in "\object.Template.2.docx". Index 1 prints
        /// the calculation report and index 2 the calculation model; any other index does nothing.
        /// The method returns an empty string in every case.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand ac = new csiActionCommand(this.component, this);
            string sOutPath = this.component.getOutputPath();
            string template = sOutPath + this.component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
             switch (index)
            {
                case 1:
                    ac.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 2:
                    ac.PrintProcess(title, printModelloDiCalcolo, template, mode);
                    break;
            }

            return "";
        }
        public string printRelazioneCalcolo(string template, int mode)
        {
            Dictionary<string, string> par = new Dictionary<string, string>();

            // The $PIANO_FONDAZIONE placeholder gets the lowest floor's Nome and is left out when
            // no floor exists.
            csiPiano p = csiPiano.getPianoInferiore(this.component);
            if (p != null)
                par.Add("$PIANO_FONDAZIONE", p.Nome);

            // aggiorna flags utilizzo
            this.component.UpdateUtilizzoTipologie();
            if (this.component.cmpTipologie != null)
                this.component.cmpTipologie.UpdateUtilizzoTipologie();
            // This report also refreshes usage for "Muro", which printModelloDiCalcolo does not.
            this.component.UpdateUtilizzoTipologie("Muro");

            csiPrintDocument p1 = new csiPrintDocument(this.component, this.objectName(), 1);

            // imposta formati a partire dalle opzioni utente
            if (mode == csiTask.cmdMODE_VIEW)
                p1.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                p1.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // costruisci path di destinazione
            string sOut = this.component.getActiveFileName(csiPathFile.ckDir) +
              this.component.getActiveFileName(csiPathFile.ckFileNameWithoutExt) + ".Relazione di calcolo." + p1.formatExt;
            // The steps run in this order: opening, conditional blocks, block expansion, table
            // expansion, text conversion and trim. setProcess reports 30 to 100 between them, and
            // the output is copied only after close().
            p1.open(template, par);
            p1.setProcess(30);
            p1.testConditionalBlocks();
            p1.setProcess(50);
            p1.expandBlocks();
            p1.setProcess(60);
            p1.expandTables(true);
            p1.setProcess(80);
            p1.convertText();
            p1.trim();
            p1.setProcess(100);
            p1.close();
            // Moves the generated file to sOut, overwriting any existing file. If either the copy
            // or the delete throws, the intermediate output path is returned instead, so the
            // caller still receives the path of the generated file.
            try
            {
                System.IO.File.Copy(p1.getOutput(), sOut, true);
                System.IO.File.Delete(p1.getOutput());
                return sOut;
            }
            catch
            {
                return p1.getOutput();
            }
        }
        public string printModelloDiCalcolo(string template, int mode)
        {
            // aggiorna flags utilizzo
            this.component.UpdateUtilizzoTipologie();
            if (this.component.cmpTipologie != null)
                this.component.cmpTipologie.UpdateUtilizzoTipologie();

            csiPrintDocument p1 = new csiPrintDocument(this.component, this.objectName(), 1);

            if (mode == csiTask.cmdMODE_VIEW)
                p1.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                p1.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string sOut = this.component.getActiveFileName(csiPathFile.ckDir) + 
                          this.component.getActiveFileName(csiPathFile.ckFileNameWithoutExt) + ".Modello di calcolo." + p1.formatExt;
            p1.open(template);
            p1.setProcess(30);
            p1.testConditionalBlocks();
            p1.setProcess(50);
            p1.expandBlocks();
            p1.setProcess(60);
            p1.expandTables(true);
            p1.setProcess(80);
            p1.convertText();
            p1.trim();
            p1.setProcess(100);
            p1.close();
            // As in the report, any failure to copy or delete returns the intermediate output
            // path.
            try
            {
                System.IO.File.Copy(p1.getOutput(), sOut, true);
                System.IO.File.Delete(p1.getOutput());
                return sOut;
            }
            catch
            {
                return p1.getOutput();
            }
        }

        /// <summary>
        /// Supplies drop-down lists for the string properties that use it, choosing the list by the
        /// property's name.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true makes the grid accept only entries from the list, not free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "ElemRV")
                {
                    return new TypeConverter.StandardValuesCollection(csiCalcoloEdificio._ListofElementiResistentiVerticali);
                }
                else if (context.PropertyDescriptor.Name == "ElemRO")
                {
                    return new TypeConverter.StandardValuesCollection(csiCalcoloEdificio._ListofElementiResistentiOrizzontali);
                }
                else if (context.PropertyDescriptor.Name == "TipoMuratura")
                {
                    return new TypeConverter.StandardValuesCollection(csiCalcoloEdificio._ListofTipoMuratura);
                }
                else if (context.PropertyDescriptor.Name == "VerPF")
                {
                    return new TypeConverter.StandardValuesCollection(csiCalcoloEdificio._ListofVerifichePF);
                }
                else if (context.PropertyDescriptor.Name == "VerT")
                {
                    return new TypeConverter.StandardValuesCollection(csiCalcoloEdificio._ListofVerificheT);
                }
                else if (context.PropertyDescriptor.Name == "VerFP")
                {
                    return new TypeConverter.StandardValuesCollection(csiCalcoloEdificio._ListofVerificheFP);
                }
                // Any other property name yields null, meaning no standard values.
                return null;
            }
        } // objStringConverter
    }
}
