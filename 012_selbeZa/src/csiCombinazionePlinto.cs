/*
 * Holds one footing verification case: a unique name, an analysis type, a verification type and
 * the name of a type-140 load combination, plus weights, inertias, resultants, pressures and check
 * values kept in the base class's variable store. add creates and registers a case. The computed
 * fields have no setters and are set here only by reset, which zeroes them. The static
 * _ListofCombinazioni is refreshed from the type-140 names on each init and is shared by every
 * instance. The Analisi and Verifica choices come from lists on Muro and Plinto, and those two
 * values decide which fields getHideProperties hides.
 */
using System;
using System.Xml; // for XmlDocument and XmlNodeList
using System.Collections.Generic;
using System.ComponentModel;


namespace selbeZa
{
    public class csiCombinazionePlinto : csiObject
    {
        public static string[] _ListofAnalisi;
        /// <summary>
        /// Shared by all instances and replaced on every init; the Combinazione getter uses its
        /// first entry as the default, and reads the raw stored string when the list is null or
        /// empty.
        /// </summary>
        public static string[] _ListofCombinazioni;

        #region Categories
        /// <summary>
        /// Several attributes below repeat these titles as literal strings, such as "P) Pesi", so
        /// renaming a category means changing both places.
        /// </summary>
        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";
        #endregion

        /// <summary>
        /// The single-argument constructor skips init, so it does not refresh the shared
        /// combination list; add uses it and applies defaults itself.
        /// </summary>
        public csiCombinazionePlinto(csiComponent component) : base(component, 0) { }
        public csiCombinazionePlinto(csiComponent component, int index) : base(component, index) { init(); }
        public csiCombinazionePlinto(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        /// <summary>
        /// Disabilitato is set to false after the base defaults, so a new case starts enabled.
        /// </summary>
        public override void setDefault() { base.setDefault(); Disabilitato = false; }

        public override void init()
        {
            base.init();
            // The current array is passed in and the result assigned back, so the shared list
            // reflects the type-140 objects as of the latest init.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Nome", false);
        }


        public override string objectName() { return "CombinazionePlinto"; }
        public override int csiType() { return 653; }

        /// <summary>
        /// Nome acts as a primary key: in insert mode a name already used by any object of this
        /// type is refused, and in every mode an empty name is refused.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // controlla che 'Nome' sia una primary key
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// Only Combinazione opens a chooser over type-140 objects; if nothing is chosen it returns
        /// an empty string. Every other variable gets back the value it was given.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoGEO pc = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (pc != null) return pc.Nome;
                else return "";
            }

            return value;
        }

        /// <summary>
        /// Always hides AltezzaC, QQ1 and QQ2 on top of the base list. The other hides depend on
        /// the current Analisi and Verifica, whose comparisons are exact and case-sensitive, so the
        /// visible set changes when either is edited.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hidePropertyList = new List<string>(base.getHideProperties()); // utilities della classe
            hidePropertyList.AddRange(new string[] { "AltezzaC", "QQ1", "QQ2"});

            int nNoMicropali = 0;

            // Looks up the first type-652 object as a csiPlinto and, if it exists, counts the
            // type-136 objects that share its link.
            csiPlinto plinto = (csiPlinto)component.getObject(652, 1);
            if (plinto != null)
            {
                nNoMicropali = component.getDataCount(136, "Link", plinto.getLink());
            }

            // hide sismica properties
            if (this.Analisi == "statica") hidePropertyList.AddRange(new string[] { "InerziaGmV", "InerziaGmH", "InerziaPptV", "InerziaPptH", "ksisma" });

            // hide verifica ribaltamento properties
            if (this.Verifica == "ribaltamento") hidePropertyList.AddRange(new string[] { "Rd", "Ed" });

            return hidePropertyList.ToArray();
        }

        /// <summary>
        /// The row is created and defaults are applied before the given values are written, so
        /// setDefault cannot overwrite them, and addNewObject runs only after all four fields are
        /// set. A Nome rejected by checkPrimaryKey is not stored.
        /// </summary>
        public static csiCombinazionePlinto add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            csiCombinazionePlinto item = new csiCombinazionePlinto(component);
            item.createDataRow();
            item.setDefault();
            item.Nome = Nome;
            item.Verifica = Verifica;
            item.Analisi = Analisi;
            item.Combinazione = comb;
            component.addNewObject(item);
            return item;
        }

        /// <summary>
        /// Only the pre phase of ToXML is changed, limiting the export to the four inputs and the
        /// check values Rd, Ed and k, so weights, inertias, resultants and pressures are left out;
        /// every other command passes through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Gestione del comando ToXML
            if (ac.cmd == (int)csiActionCommand.cmdEum.ToXML)
            {
                if (ac.mode == (int)csiActionCommand.modeEum.pre) ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
            }
            return ac;
        }

        /// <summary>
        /// When a type-140 object named by Combinazione exists, its parameters are returned and the
        /// local list is dropped; otherwise the caller gets the list created with this case's Nome,
        /// to which nothing is added.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList parlist = new csiParameter.ParametersList(this.Nome);

            // verifica della combinazione
            // dati combinazione
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", this.Combinazione);
            if (comb != null)
            {   
                return comb.getParameters();
            }

            return parlist;
        }

        /// <summary>
        /// Zeroes the computed values before a new calculation; AltezzaC is not among them and
        /// keeps its last value.
        /// </summary>
        public void reset()
        {
            setVar("Gm", 0);
            setVar("Ppt", 0);
            setVar("InerziaGmV", 0);
            setVar("InerziaPptV", 0);
            setVar("InerziaGmH", 0);
            setVar("InerziaPptH", 0);
            setVar("Snv", 0);
            setVar("Taglio", 0);
            setVar("QQ1", 0);
            setVar("QQ2", 0);
            setVar("Rd", 0);
            setVar("Ed", 0);
            setVar("k", 0);
        }

        #region Public Properties

        [System.ComponentModel.Description("Nome"), System.ComponentModel.Category("A) Generale"), Position(1,1,1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // When checkPrimaryKey rejects the value it is not stored; showPrimaryKey is called
            // and the previous name stays.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        [System.ComponentModel.Description("Abilita/Disabilita la combinazione"), System.ComponentModel.Category("A) Generale"), Extended(true), TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            // An empty value or the text 0 reads as false before getVarB is consulted, so a case
            // whose flag was never set counts as enabled.
            get { string v = getVarS("Disabilitato"); if (v.Equals("0") || v.Equals("")) return false; else return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        [System.ComponentModel.Description("Tipo di analisi"), System.ComponentModel.Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
            // The first entry of Muro's analysis list is passed to getCheckString as the default,
            // and the converter offers that same list as the only choices.
            get { return getCheckString("Analisi", Muro._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }

        [System.ComponentModel.Description("Tipo di verifica"), System.ComponentModel.Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
            // Follows the same pattern with Plinto's verification list; when the value is
            // ribaltamento, getHideProperties hides Rd and Ed.
            get { return getCheckString("Verifica", Plinto._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Combinazione"), System.ComponentModel.Category("A) Generale")]
        public string Combinazione
        {
            get {
                // The length check keeps _ListofCombinazioni[0] from being read when no
                // combinations were loaded; in that case the stored name is returned as is.
                if (_ListofCombinazioni == null || _ListofCombinazioni.Length == 0) return getVarS("Combinazione");
                else return getCheckString("Combinazione", _ListofCombinazioni[0]);
            }
            set { setVar("Combinazione", value); }
        }

        /// <summary>
        /// Weights and inertias are shown in kN and have no setters; here they are set only to
        /// zero, by reset.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso plinto"), System.ComponentModel.Description("Peso del plinto"), System.ComponentModel.Category("P) Pesi"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gm
        {
            get { return getVarD("Gm"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso terreno"), System.ComponentModel.Description("Peso del terreno superiore"), System.ComponentModel.Category("P) Pesi"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ppt
        {
            get { return getVarD("Ppt"); }
        }

        /// <summary>
        /// The four inertia values are hidden together with ksisma when Analisi is statica.
        /// </summary>
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia plinto verticale"), System.ComponentModel.Description("Componente verticale dell'inerzia del plinto"), System.ComponentModel.Category("I) Inerzie"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmV
        {
            get { return getVarD("InerziaGmV"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia terreno verticale"), System.ComponentModel.Description("Componente verticale dell'inerzia del terreno"), System.ComponentModel.Category("I) Inerzie"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptV
        {
            get { return getVarD("InerziaPptV"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia plinto orizzontale"), System.ComponentModel.Description("Componente orizzontale dell'inerzia del plinto"), System.ComponentModel.Category("I) Inerzie"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmH
        {
            get { return getVarD("InerziaGmH"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Inerzia terreno orizzontale"), System.ComponentModel.Description("Componente orizzontale dell'inerzia del terreno"), System.ComponentModel.Category("I) Inerzie"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptH
        {
            get { return getVarD("InerziaPptH"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("N"), System.ComponentModel.Description("Risultante delle forze verticali"), System.ComponentModel.Category("T.1) Risultanti"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Snv
        {
            get { return getVarD("Snv"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("T"), System.ComponentModel.Category("T.1) Risultanti"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Taglio
        {
            get { return getVarD("Taglio"); }
        }

        /// <summary>
        /// QQ1 and QQ2 are always hidden by getHideProperties, even though reset still zeroes them.
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Pressione max"), System.ComponentModel.Description("Pressione max sul terreno di fondazione\r\nverifica portanza"), System.ComponentModel.Category("T.2) Pressioni sul terreno di fondazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ1
        {
            get { return getVarD("QQ1"); }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Pressione min"), System.ComponentModel.Description("Pressione min sul terreno di fondazione\r\nverifica portanza"), System.ComponentModel.Category("T.2) Pressioni sul terreno di fondazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ2
        {
            get { return getVarD("QQ2"); }
        }

        [DisplayName("Altezza critica"), System.ComponentModel.Description("Altezza critica in caso di presenza di coesione"), System.ComponentModel.Category("V) Verifiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AltezzaC
        {
            get { return getVarD("AltezzaC"); }
        }

        /// <summary>
        /// Rd, Ed and k are the only computed values in the XML export; for ribaltamento, Rd and Ed
        /// are hidden and only k stays visible.
        /// </summary>
        [System.ComponentModel.Description("Resistenza di progetto"), System.ComponentModel.Category("V) Verifiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rd
        {
            get { return getVarD("Rd"); }
        }

        [System.ComponentModel.Description("Azione di progetto"), System.ComponentModel.Category("V) Verifiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ed
        {
            get { return getVarD("Ed"); }
        }

        [DisplayName("Coefficiente di Sicurezza"), System.ComponentModel.Description("Coefficiente di sicurezza per la verifica"), System.ComponentModel.Category("V) Verifiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double k
        {
            get { return getVarD("k"); }
        }

        #endregion

        #region Converters
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// The exclusive flag turns both fields into closed dropdowns. The lists are read each
            /// time values are requested, so changes to Muro._ListofAnalisi or
            /// Plinto._ListofVerifica show up at once. Any other property gets null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Analisi")) return new TypeConverter.StandardValuesCollection(Muro._ListofAnalisi);
                if (context.PropertyDescriptor.Name.Equals("Verifica")) return new TypeConverter.StandardValuesCollection(Plinto._ListofVerifica);
                return null;
            }
        }

        #endregion
    }
    
}
