/*
 * Models a fire compartment and works out its design fire load and required fire-resistance class
 * from the materials linked to it. calculateAnalitico2007, which recalc runs, sums mass ×
 * calorific value × wood factor over the csiMaterialeAntincendio objects (type 3324) whose
 * Compartimento equals this Nome. It divides the sum by Superficie and scales it by the area,
 * risk-class and protection-measure factors. The results are written to Qf, Qfd and mREI in that
 * order, because getClasseResistenza reads the stored Qfd. The grid choices for the list
 * properties come from the static _Listof arrays through objStringConverter, and getdnDM2007
 * matches the chosen text against positions in those same arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace selbeZa {
    public class csiCompartimentoAntincendio : csiObject {
        /// <summary>
        /// The letter prefixes make the grid's alphabetical category order run A to D.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catMisure= "B) Misure di protezione";
        private const string catMateriali = "C) Materiali";
        private const string catElementi = "D) Elementi";

        public csiCompartimentoAntincendio(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCompartimentoAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiCompartimentoAntincendio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// In the "impcalc" context only the analytic method is offered. The array is static, so
        /// the shorter list applies to every compartment from then on. TipoCalcolo's fallback stays
        /// "Analitico" because it is the first element in both lists.
        /// </summary>
        public override void init()
        {
            if (getExt().Equals("impcalc")) {
               _ListofTipoCalcoloMateriali = new string[] { "Analitico" };
            }
        }
        public override string objectName()
        {
            return "CompartimentoAntincendio";
        }
        public override int csiType() { return 3320; }
        public override string primaryKey()
        {
            return "Nome";
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        /// <summary>
        /// Uniqueness is tested only on insert: any existing type-3320 record with this Nome
        /// rejects the new one. The empty-name test runs in every mode, but after the duplicate
        /// test, so an insert with an empty name that already exists reports "Nome già utilizzato".
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Returns the typed value unchanged for every variable.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            return value;
        }
        public override int getIcon(int mode)
        {
            return 270;
        }
        
        /// <summary>
        /// Extends the base command set. "Proprietà" takes the fixed number 6 and shows in the CAD,
        /// list and GIS views, and "Materiali" is numbered after everything already present.
        /// Example: with two base commands, Proprietà raises the count to 3 and Materiali gets 4.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> coll = base.getCommands();
            csiActionCommand cmd = null;
            cmd = new csiActionCommand(component, this); cmd.cmd = 6; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Proprietà"; cmd.icon = 14; cmd.bCADView = true; cmd.bDataListView = true; cmd.bGISView = true; coll.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this); cmd.cmd = coll.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Materiali"; cmd.icon = 1338; cmd.bDataEditView = true; cmd.bDataListView = true; coll.Add(cmd.title, cmd);
            return coll;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // The title test comes before action 99. It opens the material list (type 3324)
            // filtered to this compartment, with single quotes in Nome doubled so that the quoted
            // literal stays intact: Sala d'attesa becomes Compartimento='Sala d''attesa'.
            if (key == "Materiali") {
                csiActionCommand.ShowListEditor(component, this, 3324, "Materiali", false, "Compartimento='" + Nome.Replace("'", "''") + "'");
                return true;
            }
            else if (action == 99) {
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // metodi pubblici
        public double getdq1DM2007()
        {
            // Area bands have exclusive upper bounds: 499 gives 1.0, 500 gives 1.2, and 10000 or
            // more gives 2.0. Zero or negative areas give 1.0, while NaN fails every test and
            // gives 2.0.
            if (Superficie < 500) return 1.0;
            if (Superficie < 1000) return 1.2;
            if (Superficie < 2500) return 1.4;
            if (Superficie < 5000) return 1.6;
            if (Superficie < 10000) return 1.8;
            return 2.0;
        }
        public double getdq2DM2007() {
            if (ClasseRischio.Equals("I")) return 0.8;
            if (ClasseRischio.Equals("II")) return 1.0;
            if (ClasseRischio.Equals("III")) return 1.2;
            return 1.0;
        }
        public double getdnDM2007() {
            // Starts at 1 and multiplies in one factor for each active measure, so the result
            // never rises above 1. Entry 0 of each S6 list, or text found in neither list, adds no
            // factor.
            double dn = 1;
            // Options are matched by their position in the lists, so reordering a list changes the
            // factors. Example: S6 level III option 2 (0.80) with S7 and S8 gives 0.80 × 0.85 ×
            // 0.90 = 0.612.
            if (S6LivelloIII.Equals(_ListofS6LivelloIII[1])) dn *= 0.90;
            else if (S6LivelloIII.Equals(_ListofS6LivelloIII[2])) dn *= 0.80;

            // Level IV options 1 and 2 give 0.6 and options 3 and 4 give 0.8, and this factor
            // combines with the level III one. Example: level III option 2, level IV option 3, and
            // S7, S8 and S9 give 0.80 × 0.8 × 0.85 × 0.90 × 0.9 ≈ 0.441.
            if (S6LivelloIV.Equals(_ListofS6LivelloIV[1])) dn *= 0.6;
            else if (S6LivelloIV.Equals(_ListofS6LivelloIV[2])) dn *= 0.6;
            else if (S6LivelloIV.Equals(_ListofS6LivelloIV[3])) dn *= 0.8;
            else if (S6LivelloIV.Equals(_ListofS6LivelloIV[4])) dn *= 0.8;
            if (S7) dn *= 0.85;
            if (S8) dn *= 0.90;
            if (S9) dn *= 0.9;
            return dn;
        }
        /// <summary>
        /// Reads the stored Qfd property, so it reflects the last value written there and does not
        /// recompute anything.
        /// </summary>
        public int getClasseResistenza()
        {
            // Upper bounds are inclusive: Qfd 450 gives 30 and 450.1 gives 45. NaN fails every
            // test and lands on 240.
            if (Qfd <= 100.0) return 0;
            else if (Qfd <= 200.0) return 15;
            else if (Qfd <= 300.0) return 20;
            else if (Qfd <= 450.0) return 30;
            else if (Qfd <= 600.0) return 45;
            else if (Qfd <= 900.0) return 60;
            else if (Qfd <= 1200.0) return 90;
            else if (Qfd <= 1800.0) return 120;
            else if (Qfd <= 2400.0) return 180;
            else return 240;
        }
        /// <summary>
        /// The name is ignored: any recalculation request reruns the full analytic calculation and
        /// reports success.
        /// </summary>
        public override bool recalc(string name)
        {
            calculateAnalitico2007();
            return true;
        }
        public void calculateAnalitico2007() {
            double dq1 = getdq1DM2007();
            double dq2 = getdq2DM2007();
            double dn = getdnDM2007();
            double Qfasterisco = 0;
            double QfasteriscoX=0;
            // Materials are selected by Compartimento equal to this Nome, so renaming the
            // compartment without updating its materials drops them from the sum.
            csiObject[] materiali = component.getObjects(3324, "Compartimento", Nome);
            if (materiali != null && materiali.Length > 0) {
                // The foreach casts each fetched object to csiMaterialeAntincendio, so type 3324
                // must yield only that class or an InvalidCastException is thrown. Each term is
                // getMassa × getPCI × h, where h is 0.8 when isLegno is true and n stays 1.
                foreach (csiMaterialeAntincendio materiale in materiali) {
                    double G = materiale.getMassa();
                    double H = materiale.getPCI();
                    double h = materiale.isLegno() ? 0.8 : 1.0;
                    double n = 1.0;
                    QfasteriscoX += G * H * h * n;
                }
            }
            // Dividing by the area gives the specific load. With Superficie 0 the result is
            // infinity, or NaN when there are no materials, and getClasseResistenza then returns
            // 240 either way. Example: 1000 × 17.5 + 200 × 40 = 25500, which over 100 gives 255.
            QfasteriscoX /= Superficie;
            // Continuing the example with area factor 1.0, class II (1.0) and only S7 (0.85): Qfd
            // = 255 × 0.85 = 216.75, which falls in the band up to 300 and gives class 20.
            Qfasterisco = QfasteriscoX * dq1 * dq2 * dn;
            // Qf keeps the load before the factors are applied. Qfd has to be stored before
            // getClasseResistenza runs, because that method reads the property and not the local
            // value.
            Qf = QfasteriscoX;
            Qfd = Qfasterisco;
            mREI = getClasseResistenza();
            materiali = component.getObjects(3325, "Compartimento", Nome);
            if (materiali != null && materiali.Length > 0) {
                foreach (csiStrutturaAntincendio materiale in materiali) {
                }
            }
        }
        // proprietà
        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        public static string[] _ListofTipoIncendio = new string[]{"Generalizzato","Localizzato"};
        /// <summary>
        /// Supplies drop-down choices to the grid. Exclusive standard values limit input to the
        /// list, and the list is picked by the property's name; a property not named here gets
        /// null.
        /// </summary>
        private class objStringConverter :
            StringConverter
        {
            public override bool GetStandardValuesSupported(
               ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(
               ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(
               ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoIncendio"))
                    return new StandardValuesCollection(csiCompartimentoAntincendio._ListofTipoIncendio);
                else if (context.PropertyDescriptor.Name.Equals("ClasseRischio"))
                    return new StandardValuesCollection(csiCompartimentoAntincendio._ListofClasseRischio);
                else if (context.PropertyDescriptor.Name.Equals("S6LivelloIII"))
                    return new StandardValuesCollection(csiCompartimentoAntincendio._ListofS6LivelloIII);
                else if (context.PropertyDescriptor.Name.Equals("S6LivelloIV"))
                    return new StandardValuesCollection(csiCompartimentoAntincendio._ListofS6LivelloIV);
                else if (context.PropertyDescriptor.Name.Equals("TipoCalcolo"))
                    return new StandardValuesCollection(csiCompartimentoAntincendio._ListofTipoCalcoloMateriali);
                else
                    return null;
            }
        }

        [DisplayName("Tipo incendio"), Description("Tipo di incendio"), Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string TipoIncendio
        {
            // getCheckString receives the first list entry, "Generalizzato", as its fallback; the
            // other list properties follow the same pattern with their own entry 0.
            get { return getCheckString("TipoIncendio", _ListofTipoIncendio[0]); }
            set { setVar("TipoIncendio", value); }
        }
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [Description("Superficie"), Category(catGenerale)]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        public static string[] _ListofClasseRischio = new string[] { "I", "II", "III"};
        /// <summary>
        /// Matches _ListofClasseRischio by index: entries 0, 1 and 2 describe classes I, II and
        /// III.
        /// </summary>
        public static string[] _ListofDescrizioneClasseRischio = new string[] { "Aree che presentano un basso rischio di incendio", 
            "Aree che presentano un moderato rischio di incendio", 
            "Aree che presentano un alto rischio di incendio"};
        [DisplayName("Classe di rischio"), Description("Classe di rischio"), Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string ClasseRischio
        {
            // getdq2DM2007 compares this text exactly, so only a value equal to "I" or "III" moves
            // the factor away from 1.0.
            get { return getCheckString("ClasseRischio", _ListofClasseRischio[0]); }
            set { setVar("ClasseRischio", value); }
        }
       
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("S5 Gestione della sicurezza antincendio"), Description("S5 Gestione della sicurezza antincendio con livello minimo di prestazione II"), Category(catMisure)]
        public bool S5
        {
            get { return getVarB("S5"); }
            set { setVar("S5", value); }
        }
        /// <summary>
        /// Entry 0 is the getter fallback for both S6 properties and adds no factor in getdnDM2007.
        /// </summary>
        public static string[] _ListofS6LivelloIII = new string[] { "Nessun controllo", "Rete di idranti con protezione interna", "Rete di idranti con protezione interna ed esterna" };
        public static string[] _ListofS6LivelloIV = new string[] { "Nessun controllo", 
            "Sistema automatico con acqua e schiuma e rete di idranti con protezione interna", 
            "Altro sistema automatico e rete di idranti con protezione interna",
            "Sistema automatico con acqua e schiuma e rete di idranti con protezione interna ed esterna", 
            "Altro sistema automatico e rete di idranti con protezione interna e esterna"};
        [DisplayName("S6 Livello III"), Description("S6 Livello III"), Category(catMisure),
        TypeConverter(typeof(objStringConverter))]
        public string S6LivelloIII
        {
            get { return getCheckString("S6LivelloIII", _ListofS6LivelloIII[0]); }
            set { setVar("S6LivelloIII", value); }
        }

        [DisplayName("S6 Livello IV"), Description("S6 Livello IV"), Category(catMisure),
        TypeConverter(typeof(objStringConverter))]
        public string S6LivelloIV
        {
            get { return getCheckString("S6LivelloIV", _ListofS6LivelloIV[0]); }
            set { setVar("S6LivelloIV", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("S7 Rilevazione ed allarme"), Description("S7 Rilevazione ed allarme con livello minimo di prestazione III"), Category(catMisure)]
        public bool S7
        {
            get { return getVarB("S7"); }
            set { setVar("S7", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("S8 Controlli di fumo e calore"), Description("S8 Controlli di fumo e calore con livello minimo di prestazione III"), Category(catMisure)]
        public bool S8
        {
            get { return getVarB("S8"); }
            set { setVar("S8", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("S9 Operatività antincendio"), Description("S9 Operatività antincendio con soluzione conforme al livello di prestazione IV"), Category(catMisure)]
        public bool S9
        {
            get { return getVarB("S9"); }
            set { setVar("S9", value); }
        }

        /// <summary>
        /// init replaces this with a one-element list when the context is "impcalc".
        /// </summary>
        public static string[] _ListofTipoCalcoloMateriali = new string[] { "Analitico", "Statistico" };
        [DisplayName("Tipo calcolo"), Description("Tipo di calcolo"), Category(catMateriali),
        TypeConverter(typeof(objStringConverter))]
        public string TipoCalcolo
        {
            get { return getCheckString("TipoCalcolo", _ListofTipoCalcoloMateriali[0]); }
            set { setVar("TipoCalcolo", value); }
        }
        /// <summary>
        /// Written by calculateAnalitico2007 as the specific load before the dq1, dq2 and dn
        /// factors.
        /// </summary>
        [DisplayName("Carico di incendio"), Description("Carico di incendio specifico MJ/mq"), Category(catMateriali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qf
        {
            get { return getVarD("Qf"); }
            set { setVar("Qf", value); }
        }
        /// <summary>
        /// Written by calculateAnalitico2007 as the factored design load; getClasseResistenza reads
        /// it from here.
        /// </summary>
        [DisplayName("Carico di incendio di progetto"), Description("Carico di incendio specifico di progetto MJ/mq"), Category(catMateriali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfd
        {
            get { return getVarD("Qfd"); }
            set { setVar("Qfd", value); }
        }
        /// <summary>
        /// Set from getClasseResistenza on each recalculation. eREI below has the same display name
        /// but sits in the elements category under its own variable.
        /// </summary>
        [DisplayName("Classe di resistenza"), Description("Classe di resistenza al fuoco"), Category(catMateriali)]
        public int mREI
        {
            get { return getVarI("mREI"); }
            set { setVar("mREI", value); }
        }
        [DisplayName("Classe di resistenza"), Description("Classe di resistenza al fuoco"), Category(catElementi)]
        public int eREI
        {
            get { return getVarI("eREI"); }
            set { setVar("eREI", value); }
        }
        /// <summary>
        /// None of the element flags from here down is read by calculateAnalitico2007.
        /// </summary>
        [DisplayName("Murature non portanti"), Description("Murature non portanti in blocchi"), Category(catElementi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Murature
        {
            get { return getVarB("Murature"); }
            set { setVar("Murature", value); }
        }
        [DisplayName("Murature portanti"), Description("Murature portanti in blocchi"), Category(catElementi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool MuraturePortanti
        {
            get { return getVarB("MuraturePortanti"); }
            set { setVar("MuraturePortanti", value); }
        }
        [DisplayName("Solette e solai"), Description("Solette piene e solai alleggeriti"), Category(catElementi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Solette
        {
            get { return getVarB("Solette"); }
            set { setVar("Solette", value); }
        }
        [DisplayName("Travi, pilastri e pareti"), Description("Travi, pilastri e pareti in cls"), Category(catElementi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool TraviPilastri
        {
            get { return getVarB("TraviPilastri"); }
            set { setVar("TraviPilastri", value); }
        }

    }
}
