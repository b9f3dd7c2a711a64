using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCombinazioneParatia : csiObject
	{
        public static string[] _ListofAnalisi;
        public static string[] _ListofCombinazioni;

        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

		public csiCombinazioneParatia(csiComponent component)
          : base(component, 0)
        { }
		public csiCombinazioneParatia(csiComponent component, int index)
            : base(component, index) 
		{ init(); }
        public csiCombinazioneParatia(csiComponent component, int index, bool bInit)
            : base(component, index)
        { if(bInit) init(); }
		public override void setDefault()
		{
			base.setDefault();

			Disabilitato = false;

			Nome = component.getNextName(csiType(), "");
		}
        public override void init()
        {
            base.init();
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Nome", false);
        }
		public override String objectName() { return "CombinazioneParatia"; }
		public override int csiType() { return 503; }
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
				return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
			else return csiCheck.getTrue();
		}
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoGEO res = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (res != null) return res.Nome; else return "";
            }
            else return value;
        }
        public override String[] getHideProperties()
        {
            System.Collections.Generic.List<string> res = new System.Collections.Generic.List<string>(base.getHideProperties());
            res.AddRange(new string[] { 
                "AltezzaC", "QQ1", "QQ2", "SpintaN_H", "SpintaN_V" });
            bool bFaldaMonte = false, bFaldaValle = false;
            int nQ = 0;
            csiParatia obj = (csiParatia)this.component.getObject(651, 1);
            if (obj != null)
            {
                bFaldaMonte = !obj.FaldaMonte.Equals("Assente");
                bFaldaValle = !obj.FaldaValle.Equals("Assente");
                nQ = this.component.getDataCount(136, "Link", obj.getLink());
            }
            if (this.Analisi == "statica") res.AddRange(new string[] {
                "InerziaGmV", "InerziaGmH",  "InerziaPptV", "InerziaPptH",
                "ksisma", "SpintaS_H", "SpintaS_V"});
            if (!bFaldaMonte && !bFaldaValle) res.AddRange(new string[] { "SpintaW_H", "SpintaW_V" });
            if (nQ == 0) res.AddRange(new string[] { "SpintaQm_H", "SpintaQm_V", "SpintaQv_H", "SpintaQv_V","Ppq" });
            return res.ToArray();
        }
        public static csiCombinazioneParatia add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            csiCombinazioneParatia obj = new csiCombinazioneParatia(component);
            obj.createDataRow();
            obj.setDefault();

            obj.Nome = Nome;
            obj.Verifica = Verifica;
            obj.Analisi = Analisi;
            obj.Combinazione = comb;

            component.addNewObject(obj);

            return obj;
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> res = base.getCommands();
            if (res == null) res = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

            csiActionCommand ac;
            ac = new csiActionCommand(this.component, (object)this);
            ac.cmd = (int)actionFunction.uOpenForm; ac.ot_type = this.csiType(); ac.objID = this.ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bDataEditView = true;
            ac.bGISView = true;
            res.Add(ac.title, ac);
            return res;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                case (int)actionFunction.uAddData:
                    if (ac.mode == (int)actionFunction.canDataListView)
                    {
                        ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k;Disabilitato";
                    }
                    break;
                default:
                    break;
            }
            return ac;
        }
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList res = new csiParameter.ParametersList(this.Nome);
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)this.component.getObject(140, "Nome", this.Combinazione);
            if (comb != null) return comb.getParameters();
            else return res;
        }
        public void reset()
        {
            this.setVar("ka", 0);
            this.setVar("kp", 0);
            this.setVar("ksisma", 0);
            this.setVar("Gp", 0);
            this.setVar("Ppt", 0);
            this.setVar("InerziaGmV", 0);
            this.setVar("InerziaPptV", 0);
            this.setVar("InerziaGmH", 0);
            this.setVar("InerziaPptH", 0);
            this.setVar("SpintaTm_H", 0);
            this.setVar("SpintaTv_H", 0);
            this.setVar("SpintaQm_H", 0);
            this.setVar("SpintaQv_H", 0);
            this.setVar("SpintaC_H", 0);
            this.setVar("SpintaA_H", 0);
            this.setVar("SpintaP_H", 0);
            this.setVar("SpintaW_H", 0);
            this.setVar("SpintaS_H", 0);
            this.setVar("SpintaG_H", 0);
            this.setVar("SpintaTm_V", 0);
            this.setVar("SpintaTv_V", 0);
            this.setVar("SpintaQm_V", 0);
            this.setVar("SpintaQv_V", 0);
            this.setVar("SpintaC_V", 0);
            this.setVar("SpintaA_V", 0);
            this.setVar("SpintaP_V", 0);
            this.setVar("SpintaS_V", 0);
            this.setVar("SpintaG_V", 0);
            this.setVar("Snv", 0);
            this.setVar("Taglio", 0);
            this.setVar("QQ1",0);
            this.setVar("QQ2",0);
            this.setVar("Rd", 0);
            this.setVar("Ed", 0);
            this.setVar("k", 0);
        }
        #region "Proprietà"


        [DescriptionAttribute("Nome"), Position(1, 1, 1), CategoryAttribute("A) Generale")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                if (checkPrimaryKey("Nome", value))
                    this.setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [DescriptionAttribute("Abilita/Disabilita la combinazione"), 
         TypeConverter(typeof(edsBooleanConverter)),
         CategoryAttribute("A) Generale")]
        public bool Disabilitato
        {
            get
            {
                String val = getVarS("Disabilitato");
                if (val.Equals("0") || val.Equals("")) return false; else return getVarB("Disabilitato");
            }
            set
            {
                this.setVar("Disabilitato", value);
            }
        }
        [DescriptionAttribute("Tipo di analisi"), 
         TypeConverter(typeof(objStringConverter)),
         CategoryAttribute("A) Generale")]
        public String Analisi
        {
            get { return getCheckString("Analisi", Paratia._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }
        [DescriptionAttribute("Tipo di verifica"), 
         TypeConverter(typeof(objStringConverter)),
         CategoryAttribute("A) Generale")]
        public String Verifica
        {
            get { return getCheckString("Verifica", Paratia._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                    return new TypeConverter.StandardValuesCollection(Paratia._ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                    return new TypeConverter.StandardValuesCollection(Paratia._ListofVerifica);
                else return null;
            }
        }
        [DescriptionAttribute("Combinazione"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
         CategoryAttribute("A) Generale")]
        public String Combinazione
        {
            get 
            {
                if ((_ListofCombinazioni != null) && (_ListofCombinazioni.Length > 0)) 
                    return getCheckString("Combinazione", _ListofCombinazioni[0]);
                else return getVarS("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }

        [DescriptionAttribute("Coeff. spinta attiva in condizioni statiche"), DisplayName("Coeff. spinta attiva statica"),
        CategoryAttribute(catKSpinte), DecimalAttribute(3), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double ka
        {
            get { return getVarD("ka"); }
        }
        [DescriptionAttribute("Coeff. spinta passiva in condizioni statiche"), DisplayName("Coeff. spinta passiva statica"),
        CategoryAttribute(catKSpinte), DecimalAttribute(3), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double kp
        {
            get { return getVarD("kp"); }
        }
        [DescriptionAttribute("Coeff. spinta attiva in condizioni sismiche"), DisplayName("Coeff. spinta attiva sismica"),
        CategoryAttribute(catKSpinte), DecimalAttribute(3), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double ksisma
        {
            get { return getVarD("ksisma"); }
        }

        [ DescriptionAttribute("Peso della paratia"), DisplayName("Peso paratia"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catPesi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Gp
        {
            get { return getVarD("Gp"); }
        }
        [ DescriptionAttribute("Peso del terreno stabilizzante"), DisplayName("Peso terreno"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catPesi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Ppt
        {
            get { return getVarD("Ppt"); }
        }
        [DescriptionAttribute("Peso del sovraccarico stabilizzante"), DisplayName("Peso sovraccarico"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catPesi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Ppq
        {
            get { return getVarD("Ppq"); }
        }

        [ DescriptionAttribute("Componente verticale dell'inerzia della paratia"), DisplayName("Inerzia paratia verticale"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catInerzie), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double InerziaGmV
        {
            get { return getVarD("InerziaGmV"); }
        }
        [ DescriptionAttribute("Componente verticale dell'inerzia del terrapieno"), DisplayName("Inerzia terrapieno verticale"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catInerzie), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double InerziaPptV
        {
            get { return getVarD("InerziaPptV"); }
        }
        [ DescriptionAttribute("Componente orizzontale dell'inerzia della paratia"), DisplayName("Inerzia paratia orizzontale"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catInerzie), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double InerziaGmH
        {
            get { return getVarD("InerziaGmH"); }
        }
        [ DescriptionAttribute("Componente orizzontale dell'inerzia del terrapieno"), DisplayName("Inerzia terrapieno orizzontale"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catInerzie), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double InerziaPptH
        {
            get { return getVarD("InerziaPptH"); }
        }

        [ DescriptionAttribute("Componente orizzontale spinta del terreno di monte"), DisplayName("Spinta terreno monte"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaTm_H
        {
            get { return getVarD("SpintaTm_H"); }
        }
        [ DescriptionAttribute("Componente orizzontale spinta del terreno di valle"), DisplayName("Spinta terreno valle"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaTv_H
        {
            get { return getVarD("SpintaTv_H"); }
        }
        [ DescriptionAttribute("Componente orizzontale spinta del sovraccarico a monte"), DisplayName("Spinta sovraccarico a monte"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaQm_H
        {
            get { return getVarD("SpintaQm_H"); }
        }
        [DescriptionAttribute("Componente orizzontale spinta del sovraccarico a valle"), DisplayName("Spinta sovraccarico a valle"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaQv_H
        {
            get { return getVarD("SpintaQv_H"); }
        }
        [DescriptionAttribute("Componente orizzontale spinta coesione"), DisplayName("Spinta coesione"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaC_H
        {
            get { return getVarD("SpintaC_H"); }
        }
        [DescriptionAttribute("Componente orizzontale spinta negativa"), DisplayName("Spinta negativa"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaN_H
        {
            get { return getVarD("SpintaN_H"); }
        }
        [DescriptionAttribute("Componente orizzontale della spinta attiva"), DisplayName("Spinta attiva"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaA_H
        {
            get { return getVarD("SpintaA_H"); }
        }
        [DescriptionAttribute("Componente orizzontale della spinta passiva"), DisplayName("Spinta passiva"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaP_H
        {
            get { return getVarD("SpintaP_H"); }
        }
        [DescriptionAttribute("Spinta idrostatica"), DisplayName("Spinta idrostatica"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaW_H
        {
            get { return getVarD("SpintaW_H"); }
        }
        [DescriptionAttribute("Componente orizzontale spinta sismica"), DisplayName("Spinta sismica"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaS_H
        {
            get { return getVarD("SpintaS_H"); }
        }
        [DescriptionAttribute("Componente orizzontale spinta globale"), DisplayName("Spinta globale"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteH), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaG_H
        {
            get { return getVarD("SpintaG_H"); }
        }

        [ DescriptionAttribute("Componente verticale spinta del terreno di monte"), DisplayName("Spinta terreno monte"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaTm_V
        {
            get { return getVarD("SpintaTm_V"); }
        }
        [ DescriptionAttribute("Componente verticale spinta del terreno di valle"), DisplayName("Spinta terreno valle"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaTv_V
        {
            get { return getVarD("SpintaTv_V"); }
        }
        [ DescriptionAttribute("Componente verticale spinta del sovraccarico a monte"), DisplayName("Spinta sovraccarico a monte"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaQm_V
        {
            get { return getVarD("SpintaQm_V"); }
        }
        [DescriptionAttribute("Componente verticale spinta del sovraccarico a valle"), DisplayName("Spinta sovraccarico a valle"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaQv_V
        {
            get { return getVarD("SpintaQv_V"); }
        }
        [DescriptionAttribute("Componente verticale spinta coesione"), DisplayName("Spinta coesione"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaC_V
        {
            get { return getVarD("SpintaC_V"); }
        }
        [DescriptionAttribute("Componente verticale spinta negativa"), DisplayName("Spinta negativa"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaN_V
        {
            get { return getVarD("SpintaN_V"); }
        }
        [DescriptionAttribute("Componente verticale della spinta attiva"), DisplayName("Spinta attiva"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaA_V
        {
            get { return getVarD("SpintaA_V"); }
        }
        [DescriptionAttribute("Componente verticale della spinta passiva"), DisplayName("Spinta passiva"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaP_V
        {
            get { return getVarD("SpintaP_V"); }
        }
        [DescriptionAttribute("Componente verticale spinta sismica"), DisplayName("Spinta sismica"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaS_V
        {
            get { return getVarD("SpintaS_V"); }
        }
        [DescriptionAttribute("Componente verticale spinta globale"), DisplayName("Spinta globale"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catSpinteV), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double SpintaG_V
        {
            get { return getVarD("SpintaG_V"); }
        }
        
        [DescriptionAttribute("Risultante delle forze verticali"), DisplayName("N"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catRisultanti), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Snv
        {
            get { return getVarD("Snv"); }
        }
        [DescriptionAttribute("Risultante delle forze orizzontali"),DisplayName("Taglio"), SdMAttribute(uSdM.kN, uSdM.kN),
        CategoryAttribute(catRisultanti), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Taglio
        {
            get { return getVarD("Taglio"); }
        }
        
        [DescriptionAttribute("Pressione max sul terreno di fondazione\r\nverifica portanza"), DisplayName("Pressione max"), SdMAttribute(uSdM.kNm, uSdM.kNm),
        CategoryAttribute(catPressioniFondazione), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double QQ1
        {
            get { return getVarD("QQ1"); }
        }
        [DescriptionAttribute("Pressione min sul terreno di fondazione\r\nverifica portanza"), DisplayName("Pressione min"), SdMAttribute(uSdM.kNm, uSdM.kNm),
        CategoryAttribute(catPressioniFondazione), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double QQ2
        {
            get { return getVarD("QQ2"); }
        }
        [DescriptionAttribute("Altezza critica in caso di presenza di coesione"),DisplayName("Altezza critica"),
        CategoryAttribute(catVerifiche), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double AltezzaC
        {
            get { return getVarD("AltezzaC"); }
        }
        [DescriptionAttribute("Resistenza di progetto"),
        CategoryAttribute(catVerifiche), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Rd
        {
            get { return getVarD("Rd"); }
        }
        [DescriptionAttribute("Azione di progetto"),
        CategoryAttribute(catVerifiche), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Ed
        {
            get { return getVarD("Ed"); }
        }
        [DescriptionAttribute("Coefficiente di sicurezza per la verifica"), DisplayName("Coefficiente di Sicurezza"),
        CategoryAttribute(catVerifiche), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double k
        {
            get { return getVarD("k"); }
        }

        #endregion
    }
}
