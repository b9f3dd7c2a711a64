/*
 * Computes wind actions on a building at one chosen height z and keeps the inputs and results as
 * named variables edited in a property grid. init copies the municipality name and altitude from
 * the site. On each ONRECALC, recalc copies zone, return period, altitude, exposure category, roof
 * type, openings, heights and roof pitch into a Vento instance and runs its calc. It then stores
 * the exposure coefficient, the reference pressure and eight wall and roof pressures evaluated at
 * z, which read-only properties display. calc supplies a zone from the municipality's region and
 * province.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using NTC18;

namespace selbeZa
{
    public class csiCalcAzioniVento: csiObject 
    {
        /// <summary>
        /// As in the seismic class, the letter prefixes order the categories when the grid sorts
        /// them by name.
        /// </summary>
        private const string catVento= "A) Vento di riferimento";
        private const string catEdificio = "E) Vento su edificio";

        /// <summary>
        /// Created lazily in recalc and then reused. vref reads from it when present, so before the
        /// first recalc in a session vref shows only the stored value.
        /// </summary>
        private Vento vento = null;
        public csiCalcAzioniVento(csiComponent component)
            : base(component,0)
        {
            
        }
        public csiCalcAzioniVento(csiComponent component, int index)
            : base(component,index)
        {
            
           
        }
        public csiCalcAzioniVento(csiComponent component, int index, bool bInit)
            : base(component,index)
        {
            
        }
        

        
        public override void init()
        {
            base.init();
            // Comune and Hsito are copies written here from the site's Comune and Altitudine
            // variables.
            setVarS("Comune", component.getSito().getVarS("Comune"));
            setVarD("Hsito", component.getSito().getVarD("Altitudine"));
        }

        public override void setDefault()
        {
            // Zone 1 and a 50-year return period are assigned after base.setDefault, so they are
            // the values left.
            base.setDefault();
            this.Zona = 1;            
            Tr = 50;
        }
        public override string objectName()
        {
            return "CalcAzioniVento";
        }
        public override int csiType()
        {
            return 3273;
        }
        public override int getIcon(int mode)
        {
            return 1144;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {

            string s = component.getCommandKey(getCommands(), action);


            // Only ONRECALC is handled here; recalc's result is ignored, and every other action
            // goes to the base class.
            if (action == (int)CMD.ONRECALC)
            {
                recalc(param3);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        
       
        
        public override bool recalc(string name)
        {

            // On "@create" nothing is computed, so no results are stored when the object is
            // created.
            if (name.Equals("@create"))
                return false;

            // The same Vento is reused across runs, and every input below is reassigned before
            // each calc.
            if (vento == null) vento = new Vento();
            vento.zona = Zona;
            vento.Tr = Tr;
            vento.a_s = Hsito;
            // The choice strings are converted to their positions in the Vento lists, so Vento
            // receives the index, not the text. Reordering a list changes what a stored choice
            // means.
            vento.cat_Esp = ExtStrings.indexOf(Esposizione, Vento._ListofCatEsposizione);
            // ct and cd are fixed at 1 here and have no property in the grid.
            vento.ct = 1.00;            
            vento.cd = 1;
            vento.copertura = ExtStrings.indexOf(Copertura, Vento._ListofTipoCopertura);
            vento.aperture = ExtStrings.indexOf(Aperture, Vento._ListofTipoAperture);
            vento.Hcolmo = HColmo;
            vento.Hgronda = HGronda;
            vento.alfa = ifalda;

            // calc must run after all inputs are set and before any of the z-dependent functions
            // below are read.
            vento.calc();
                        
            // Every result is taken at the single height z, and a change to z shows only after the
            // next recalc. These keys are the ones the read-only properties read back.
            setVar("ce", vento.cev_z(z));
            setVar("qb", vento.qb);
            setVar("pe_psopra", vento.peParetiSopraventoEdi_z(z));
            setVar("pe_psotto", vento.peParetiSottoventoEdi_z(z));
            setVar("pi_psopra", vento.piParetiSopraventoEdi_z(z));
            setVar("pi_psotto", vento.piParetiSottoventoEdi_z(z));
            setVar("pe_csopra", vento.peCoperturaSopraventoEdi_z(z));
            setVar("pe_csotto", vento.peCoperturaSottoventoEdi_z(z));
            setVar("pi_csopra", vento.piCoperturaSopraventoEdi_z(z));
            setVar("pi_csotto", vento.piCoperturaSottoventoEdi_z(z));

            return true;
           
        }

        public override double calc(object sender, string varname, double value)
        {
            // For "Zona" it returns the zone Vento.getZona gives for the municipality's region and
            // province. With no municipality, or for any other name, the passed value is returned
            // unchanged.
            if (varname.Equals("Zona"))
            {
                csiComune c = component.getComune();
                if (c != null)
                    return Vento.getZona(csiComune.getRegione(c.Regione), c.Provincia);
            }

            return value;
        }

        #region PROPERTIES
       
        [Description("Comune\nModificare dal nodo sito")]
        [Category(catVento)]        
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        [DisplayName("Quota del sito")]
        [Description("Quota del sito [m.s.l.m.]\nmodificare dal nodo sito")]
        [Category(catVento)]        
        public double Hsito
        {
            get { return getVarD("Hsito"); }
            set { setVar("Hsito", value); }
        }
        /// <summary>
        /// Stored as an integer and passed to Vento unchanged by recalc.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Description("Zona da 1 a 9\nVedere help per identificare la zona\nPremere sul pulsantino per suggerimento")]
        [Category(catVento)]
        public int Zona
        {
            get { return getVarI("Zona"); }
            set { setVar("Zona", value); }
        }
        [DisplayName("Periodo di ritorno")]
        [Description("Periodo di ritorno [anni]")]
        [Category(catVento)]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set { setVar("Tr", value); }
        }
        [Description("Categoria di esposizione\nVedere help per la scelta")]
        [Category(catVento)]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get { return getCheckString("Esposizione", Vento._ListofCatEsposizione[0]); }
            set { setVar("Esposizione", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità di riferimento")]
        [Description("Velocità di riferimento")]
        [Category(catVento)]
        public double vref
        {
            get
            {
                // When vento exists, its vref is copied into the store on every read, so the value
                // follows the last recalc; otherwise the stored value is shown.
                if (vento!=null) return setVarD("vref",(double)vento.vref);
                else return getVarD("vref");
            }            
        }

        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pressione cinetica")]
        [Description("Pressione cinetica di riferimento")]
        [Category(catVento)]
        [TypeConverter(typeof(objStringConverter))]
        public double qb
        {
            // Written only by recalc. It also carries objStringConverter, whose name checks do not
            // include qb, so the converter returns null for it.
            get
            {
                return getVarD("qb");
            }
            
        }

        [Description("Tipo di copertura")]
        [Category(catEdificio)]
        [TypeConverter(typeof(objStringConverter))]
        public string Copertura
        {
            get { return getCheckString("Copertura", Vento._ListofTipoCopertura[0]); }
            set { setVar("Copertura", value); }
        }
        [Description("Aperture nelle pareti")]
        [Category(catEdificio)]
        [TypeConverter(typeof(objStringConverter))]        
        public string Aperture
        {
            get { return getCheckString("Aperture", Vento._ListofTipoAperture[0]); }
            set { setVar("Aperture", value);}
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Inclinazione falda")]
        [Description("Inclinazione della falda")]
        [Category(catEdificio)]
        public double ifalda
        {
            get{ return getVarD("ifalda");
            }
            set{setVar("ifalda", value);
                }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza gronda")]
        [Description("Altezza di gronda")]
        [Category(catEdificio)]
        public double HGronda
        {
            get
            {
                return getVarD("HGronda");
            }
            set
            {
                setVar("HGronda", value);
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza colmo")]
        [Description("Altezza del colmo")]
        [Category(catEdificio)]
        public double HColmo
        {
            get
            {
                return getVarD("HColmo");
            }
            set
            {
                setVar("HColmo",value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("z")]
        [Description("z di calcolo. Inserire da quota 0.00 (terreno) fino alla quota di colmo dell'edificio per calcolare i coefficienti e la pressione")]
        [Category(catEdificio)]
        public double z
        {
            // Input only; recalc evaluates the exposure coefficient and all eight pressures at
            // this height.
            get
            {
                return getVarD("z");
            }
            set
            {
                setVar("z",value);
            }
        }

        [DisplayName("ce(z)")]
        [Description("Coefficiente di esposizione variabile con la quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ce
        {
            // ce and the pressures below have no setter; they show what recalc last stored under
            // the matching key.
            get { return getVarD("ce"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pe pareti sopravento")]
        [Description("Pressione esterna pareti sopravento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pe_psopra
        {
            get { return getVarD("pe_psopra"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pe pareti sottovento")]
        [Description("Pressione esterna pareti sottovento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pe_psotto
        {
            get { return getVarD("pe_psotto"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pi pareti sopravento")]
        [Description("Pressione interna pareti sopravento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pi_psopra
        {
            get { return getVarD("pi_psopra"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pi pareti sottovento")]
        [Description("Pressione interna pareti sottovento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pi_psotto
        {
            get { return getVarD("pi_psotto"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pe copertura sopravento")]
        [Description("Pressione esterna copertura sopravento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pe_csopra
        {
            get { return getVarD("pe_csopra"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pe copertura sottovento")]
        [Description("Pressione esterna copertura sottovento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pe_csotto
        {
            get { return getVarD("pe_csotto"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pi copertura sopravento")]
        [Description("Pressione interna copertura sopravento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pi_csopra
        {
            get { return getVarD("pi_csopra"); }
        }
        [SdM(uSdM.N_mq, uSdM.N_mq)]
        [DisplayName("Pi copertura sottovento")]
        [Description("Pressione interna copertura sottovento alla quota z")]
        [Category(catEdificio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pi_csotto
        {
            get { return getVarD("pi_csotto"); }
        }
        #endregion
        /// <summary>
        /// Uses the same exclusive drop-down scheme as the seismic class, keyed on Copertura,
        /// Aperture and Esposizione. The lists offered are the same ones recalc searches with
        /// indexOf, so a value picked here is found there.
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
                // Property names not matched here get null, which means no list.
                if (context.PropertyDescriptor.Name.Equals("Copertura")) return new StandardValuesCollection(Vento._ListofTipoCopertura);
                else if (context.PropertyDescriptor.Name.Equals("Aperture")) return new StandardValuesCollection(Vento._ListofTipoAperture);
                else if (context.PropertyDescriptor.Name.Equals("Esposizione")) return new StandardValuesCollection(Vento._ListofCatEsposizione);
                else return null;

            }
        }
    }
}
