/*
 * Holds network-wide statistics for a channel network and shows them in a property grid, reporting
 * a single object for the component (isSingle returns true). The constructor casts the component
 * to csiDefNet and can run init, which refills the two static choice lists from the component's
 * objects. The Aggiorna command calls update, which asks csiDefNet for an array of statistics and
 * stores each value as a variable that the read-only properties read back. The Selezione property
 * gets its dropdown from ProgettoReteCanaliStringConverter, which serves the static
 * _ListofSelezione. Because both lists are static, every instance shares them and the most recent
 * init decides their content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiProgettoReteCanali : csiObject
    {
        // STATIC ==============================================================
        public static string[] _ListofSelezione = { "Tutta la rete", "Esplora dati" };
        /// <summary>
        /// Placeholder until init stores what fillStringList returns for the hierarchy objects.
        /// </summary>
        public static string[] _ListofGerarchia = { "(non assegnato)" };

        // VARIABILI DI ISTANZA ================================================
        csiDefNet _component;

        // COSTRUTTORE =========================================================
        public csiProgettoReteCanali(csiComponent component)
            : base((csiComponent)component, 0)
        {
            // This overload skips init, so the static lists keep whatever an earlier init left in
            // them.
            _component = (csiDefNet)component;
        }
        public csiProgettoReteCanali(csiComponent component, int index) : base((csiComponent)component, index)
        {
            _component = (csiDefNet)component;
            init();
        }
        public csiProgettoReteCanali(csiComponent component, int index, bool bInit) : base((csiComponent)component, index)
        {
            _component = (csiDefNet)component;
            // bInit lets a caller build the object without refilling the shared lists.
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();
            // The current array is passed in and the result replaces it, ranked by the "Nome"
            // field of hierarchy objects.
            _ListofGerarchia = component.fillStringList(_ListofGerarchia, (int)csiDefNet.ObjNetType.OTYPE_CSI_GERARCHIA, "Nome", true);
            List<String> profili = new List<string>();
            csiObject[] items = component.getObjects((int)csiDefNet.ObjNetType.OTYPE_CSI_SEZEXPLORE);
            if (items != null)
            {
                foreach (csiObject item in items)
                {
                    // Explore sections whose name starts with "_" are left out of the selection
                    // list.
                    if (!item.getVarS("Nome").StartsWith("_"))
                        profili.Add("profilo " + item.getVarS("Nome"));
                }
            }
            // The shared list is rebuilt every time, so it offers only this project's profiles.
            // Inserting at 0 twice puts "Tutta la rete" first and "Esplora dati" second. For
            // profiles A and B the list becomes ["Tutta la rete", "Esplora dati", "profilo A",
            // "profilo B"], keeping indices 0 and 1 where update and Selezione expect them.
            profili.Insert(0, "Esplora dati");
            profili.Insert(0, "Tutta la rete");
            _ListofSelezione = profili.ToArray();

        }
        public override void setDefault()
        {
            // Adds nothing to the base defaults.
            base.setDefault();
        }
        // GET =================================================================
        public override string objectName()
        {
            return "ProgettoReteCanali";
        }
        public override int csiType()
        {
            return (int)csiDefNet.ObjNetType.OTYPE_CSI_PROGRETERETECANALI;
        }
        public override bool isSingle()
        {
            // Reports a single object of this type for the component.
            return true;
        }
        public override int getIcon(int mode)
        {
            return 1192;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The dictionary is rebuilt on every call and keyed by title, so ExecuteAction can map
            // an action number back to a title.
            Dictionary<String, csiActionCommand> cmdList = new Dictionary<string, csiActionCommand>();
            // AGGIORNA ->
            csiActionCommand ac = new csiActionCommand(component, this);
            // The dictionary is empty here, so Aggiorna gets command number 1.
            ac.cmd = cmdList.Count + 1;
            // Only Aggiorna sets bSend2obj; Esplora dati uses the shared COMMAND_RICERCA_DATI code
            // instead.
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bDataEditView = true;
            cmdList.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiDefNet.csiCommands.COMMAND_RICERCA_DATI;
            ac.ot_type = csiType();
            ac.title = "Esplora dati";
            ac.icon = 320;
            ac.bDataEditView = true;
            cmdList.Add(ac.title, ac);
            
            return cmdList;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The title is looked up first, but action 99 is checked before it is used.
            string title = component.getCommandKey(this.getCommands(), action);
            // ---------->>> TIPO NEL PANNELLO
            if (action == 99)
                return recalc(param3);
            // ---------->>> AGGIORNA STATISTICHE RETE
            else if (title.Equals("Aggiorna"))
            {
                // update stores the new statistics and refresh then shows them.
                this.update();
                this.refresh();
                return true;
            } // ---------->>> CALCOLO PENDENZE
            else if (title.Contains("pendenze"))
            {
                // Runs only after the user confirms; the question names the current Selezione.
                if (csiActionCommand.ShowQueryYesNo(component,this,"Calcolare le pendenze in: " + this.Selezione + "?"))
                {
                    // The cast requires the component to be a csiFgnNet; calcolo_pendenze runs
                    // through CalculateProcess with parameter 0.
                    csiActionCommand.CalculateProcess(component,this, "Calcolo pendenze", new executeProcess2DelegateI(((csiFgnNet)this.component).calcolo_pendenze), 0);
                }
                return true;
            }
            // Any other command, including Esplora dati, is handled by the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override double calc(object sender, string varname, double value)
        {
            // Returns the value unchanged, so no variable is recalculated here.
            return (value);
        }

        public void update()
        {
            // Passes true only when Selezione equals "Esplora dati"; "Tutta la rete" and the
            // profile entries pass false.
            double[] values = _component.calcStatisticheRete(this.Selezione.Equals(_ListofSelezione[1]));
            // Lengths, areas, Phi, flow and volume are rounded to two decimals, so 123.456 is
            // stored as 123.46.
            setVar("Lunghezza", Math.Round(values[0], 2));
            setVar("SuperficieBacino", Math.Round(values[1], 2));
            setVar("Phi", Math.Round(values[2], 2));
            // Counts are cast to int, which truncates, so 12.9 becomes 12.
            setVarI("NumCanali", (int)values[3]);
            setVarI("NumSollevamenti", (int)values[4]);
            setVarI("NumScaricatori", (int)values[5]);
            // Slopes and the point and area counts are stored without rounding.
            setVar("Pmin",(double)values[6]);
            setVar("Pmax", values[7]);
            setVar("NumPunti", values[8]);
            setVar("NumAreeColanti", values[9]);
            setVar("Qmax", Math.Round(values[10], 2));
            setVar("Volume", Math.Round(values[11], 2));
        }
        // PROPERTY-GRID ========================================================

        //--------------------------------------
        // A) Generale
        //--------------------------------------
        public const string catGenerale = "A) Generale";
        [Description("Seleziona tutta la rete o una parte di essa")]
        [Category(catGenerale)]
        [TypeConverter(typeof(ProgettoReteCanaliStringConverter))]
        public String Selezione
        {
            // When getCheckString finds no valid stored value, index 0 of the shared list, "Tutta
            // la rete" after init, is passed as the fallback.
            get { return getCheckString("Selezione", _ListofSelezione[0]); }
            // Values come from the converter's exclusive list, so the grid offers only the current
            // entries.
            set { setVar("Selezione", value); }
        }

        //--------------------------------------
        // K) Elementi
        //--------------------------------------
        public const string catElementi = "K) Elementi";
        [DisplayName("Punti")]
        [Description("Numero di pozzetti totali")]
        [Category(catElementi)]
        public int NumPunti
        {
            // Read-only; update writes this count as a double and it is read back here with
            // getVarI.
            get { return getVarI("NumPunti"); }
        }
        [DisplayName("Aree colanti")]
        [Description("Numero di aree colanti")]
        [Category(catElementi)]
        public int NumAreeColanti
        {
            get { return getVarI("NumAreeColanti"); }
        }
        [DisplayName("Canali")]
        [Description("Numero di canali")]
        [Category(catElementi)]
        public int NumCanali
        {
            get { return getVarI("NumCanali"); }
        }
        [DisplayName("Scaricatori")]
        [Description("Numero di scaricatori")]
        [Category(catElementi)]
        public int NumScaricatori
        {
            get { return getVarI("NumScaricatori"); }
        }
        [DisplayName("Sollevamenti")]
        [Description("Numero di sollevamenti")]
        [Category(catElementi)]
        public int NumSollevamenti
        {
            get { return getVarI("NumSollevamenti"); }
        }
        [DisplayName("Profili")]
        [Description("Numero di profili")]
        [Category(catElementi)]
        public int NumProfili
        {
            // update does not write NumProfili, so this shows whatever value the variable already
            // holds.
            get { return getVarI("NumProfili"); }
        }


        //--------------------------------------
        // S) Statistiche
        //--------------------------------------
        public const string catStatistiche = "S) Statistiche";

        /// <summary>
        /// Shown with uSdM.ha as both units.
        /// </summary>
        [SdM(uSdM.ha, uSdM.ha)]
        [DisplayName("Superficie bacino")]
        [Description("Estensione del bacino")]
        [Category(catStatistiche)]
        public double SuperficieBacino
        {
            get { return getVarD("SuperficieBacino"); }
        }
        [DisplayName("Coefficiente di deflusso medio")]
        [Description("Phi medio del bacino")]
        [Category(catStatistiche)]
        public double Phi
        {
            // Rounded to two decimals by update.
            get { return getVarD("Phi"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza della rete")]
        [Category(catStatistiche)]
        [Json(useProperty:true)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [Description("Volume invasato della rete")]
        [Category(catStatistiche)]
        public double Volume
        {
            get { return getVarD("Volume"); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Salto totale")]
        [Description("Salto totale")]
        [Category(catStatistiche)]
        public double Salto
        {
            // update does not write Salto, so it shows the stored value.
            get { return getVarD("Salto"); }
        }
        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category(catStatistiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(0)]
        public double Tc
        {
            // Decimal(0) shows the time with no decimals; update does not write Tc.
            get { return getVarD("Tc"); }
        }
        [DisplayName("Pendenza minima")]
        [Description("Pendenza minima dei canali [%]")]
        [Category(catStatistiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmin
        {
            // Stored by update without rounding.
            get { return getVarD("Pmin"); }
        }
        [DisplayName("Pendenza massima")]
        [Description("Pendenza massima dei canali [%]")]
        [Category(catStatistiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmax
        {
            get { return getVarD("Pmax"); }
        }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima nella rete")]
        [Category(catStatistiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            // Rounded to two decimals by update before it is shown here.
            get { return getVarD("Qmax"); }
        }

    }
}

namespace selbeZa
{
    /// <summary>
    /// Turns the Selezione property into a dropdown that takes only listed values.
    /// </summary>
    class ProgettoReteCanaliStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // True makes the property grid show a list of standard values.
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True limits input to the listed values, so typing any other text is not accepted.
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Switches on the owning type's name, so only the types listed below get values; any
            // other type or property gets null.
            switch (context.PropertyDescriptor.ComponentType.Name)
            {
                case "csiProgettoReteCanali":
                // csiProgettoReteDeflusso shares the same static list defined in
                // csiProgettoReteCanali.
                case "csiProgettoReteDeflusso":
                    {
                        switch (context.PropertyDescriptor.Name)
                        {
                            // Returns the shared array as it stands when the dropdown opens, so it
                            // reflects the last init run.
                            case "Selezione": return new StandardValuesCollection(csiProgettoReteCanali._ListofSelezione);
                        }
                    }
                    break;
            }
            return null;
        }
    }
}
