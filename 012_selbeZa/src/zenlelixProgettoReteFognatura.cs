/*
 * Holds one sewer-network design object whose values live in the base object's named variable
 * store, and shows them in a property grid grouped by category. init fills the shared static
 * choice lists from hierarchy objects (type 925) and profile objects (type 5026), and the nested
 * converter offers those lists as drop-down values. getCommands builds the command table, and
 * ExecuteAction maps the chosen action back to a title to decide what to run. Most commands run a
 * process on the owning csiFgnNet component after a yes/no prompt naming the current
 * Selezione. recalc derives the sewer flows, and update copies the component's statistics array
 * into the read-only statistic variables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
  /// <summary>
  /// Property values are not kept in fields; every property reads and writes a named variable of
  /// the base object, so the names passed to getVar/setVar must match across getters, recalc and
  /// update.
  /// </summary>
  public class csiProgettoReteFognatura : csiObject
  {
   
    /// <summary>
    /// The letter prefixes make the categories sort in the intended order, because the property
    /// grid sorts category names alphabetically.
    /// </summary>
    public const string catGenerale = "A) Generale";
    public const string catDimensionamento = "D) Dimensionamento";
    public const string catPozzetti = "E) Pozzetti";
    public const string catAltimetria = "F) Altimetria";
    public const string catElementi = "K) Elementi";
    public const string catRicoprimenti = "M) Ricoprimenti";
    public const string catStatistiche = "S) Statistiche";

    /// <summary>
    /// Owning component cast to csiFgnNet in every constructor; a component of another type
    /// makes the cast throw InvalidCastException. The process commands and update call into it.
    /// </summary>
    private csiFgnNet _component = null;

    /// <summary>
    /// Static, so all instances share it and init replaces it for all of them. update relies on
    /// index 1 being "Esplora dati"; init keeps both fixed entries at indexes 0 and 1.
    /// </summary>
    public static string[] _ListofSelezione = { "Tutta la rete", "Esplora dati" };
    /// <summary>
    /// Starting entry only; init and the Gerarchia getter replace the array with the "Nome" values
    /// of type 925 objects.
    /// </summary>
    public static string[] _ListofGerarchia = { "(non assegnato)" };

    /// <summary>
    /// The first entry, "Progressiva", is the default for PosizionePozzetti and is the only choice
    /// that keeps PassoPozzetti visible.
    /// </summary>
    public static string[] _ListofCriterioPozzetti = { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };

    /// <summary>
    /// Skips init, so the static choice lists keep whatever contents they already have.
    /// </summary>
    public csiProgettoReteFognatura(csiComponent component) : base(component)
    {
      _component = (csiFgnNet)component;
    }
    public csiProgettoReteFognatura(csiComponent component, int index) : base(component, index)
    {
      _component = (csiFgnNet)component;
      init();
    }
    /// <summary>
    /// Same as the indexed constructor, but lets the caller decide whether init runs.
    /// </summary>
    public csiProgettoReteFognatura(csiComponent component, int index, bool bInit) : base(component, index)
    {
      _component = (csiFgnNet)component;
      if (bInit) init();
    }
    public override void init() {
      base.init();
      // Rebuilds the hierarchy list before the profile scan, so both lists are current after init.
      _ListofGerarchia = _component.fillStringList(_ListofGerarchia, 925, "Nome", true);

      List<string> ltemp = new List<string>();
      csiObject[] pfilo = _component.getObjects(5026);
      if (pfilo != null)  // profili disponibili
      {
        foreach (csiObject o in pfilo)
          if (!o.getVarS("Nome").StartsWith("_", StringComparison.Ordinal)) ltemp.Add("profilo " + o.getVarS("Nome"));
      }
      // _ListofSelezione is rebuilt every time, also with no visible profiles. Example: profiles
      // "A", "_B" and "C" give {"Tutta la rete", "Esplora dati", "profilo A", "profilo C"},
      // because each Insert at 0 pushes the earlier one down.
      ltemp.Insert(0, "Esplora dati");  // inserimento infomazioni profili disponibili
      ltemp.Insert(0, "Tutta la rete");
      _ListofSelezione = ltemp.ToArray();
    }

    public override void setDefault() {
    base.setDefault();
      
    }
    public override string objectName()
    {
      return "ProgettoReteFognatura";
    }
    public override int csiType()
    {
      // Numeric type code of this object; getCommands puts it into ot_type of the commands that
      // target this object.
      return 3169;
    }


    public override bool isSingle() { return true; }
    /// <summary>
    /// Returns the names of properties to hide: Gerarchia unless flag GR.8 is set, and
    /// PassoPozzetti unless the position criterion is "Progressiva".
    /// </summary>
    public override string[] getHideProperties()
    {
      // recupero i flag
      List<string> l = new List<string>();

      if (!csiActionCommand.CheckFlag(component, this, "GR.8", false)) l.Add(nameof(Gerarchia));
      if (!PosizionePozzetti.Equals("Progressiva")) l.Add(nameof(PassoPozzetti));

      return l.ToArray();
    }

    /// <summary>
    /// Commands are keyed by title, and most cmd numbers come from cmds.Count + 1 at insertion. The
    /// numbers therefore depend on which conditional commands were added before. Without isEI:
    /// Aggiorna 1, Esplora dati 62, Posizionamento pozzetti 3, Calcolo pendenze 4, Verifica
    /// ricoprimenti 5, Verifiche statiche 6. ExecuteAction rebuilds this table on every call and
    /// looks the title up by action number, so the numbering and the titles must stay consistent.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
      csiActionCommand act;

      act = new csiActionCommand(component, this);
      act.cmd = cmds.Count + 1;
      act.bSend2obj = true;
      act.ot_type = csiType();
      act.title = "Aggiorna";
      act.icon = 1087;
      act.bDataEditView = true;
      cmds.Add(act.title, act);

      act = new csiActionCommand(component, this);
      // Fixed command number rather than a position-based one.
      act.cmd = 62;
      act.ot_type = csiType();
      act.title = "Esplora dati";
      act.icon = 320;
      act.bDataEditView = true;
      cmds.Add(act.title, act);
            
      if (csiTaskManager.isEI())
      {
        act = new csiActionCommand(component, this);
        act.cmd = 1;  // parametri dell'eseguibile
        act.ot_type = 156;
        act.icon = 1325;
        act.title = "Configurazioni";
        act.bDataEditView = true;
        cmds.Add(act.title, act);
      }

      act = new csiActionCommand(component, this);
      act.cmd = cmds.Count + 1;
      act.bSend2obj = true;
      act.bCADView = true;
      act.bDataEditView = true;
      act.icon = 465;
      act.title = "Posizionamento pozzetti";
      cmds.Add(act.title, act);

      act = new csiActionCommand(component, this);
      act.cmd = cmds.Count + 1;
      act.bSend2obj = true;
      act.bCADView = true;
      act.bDataEditView = true;
      act.icon = 1324;
      act.title = "Calcolo pendenze";
      cmds.Add(act.title, act);

      // gerarchia usata per il dimensionamento
      if (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.8"))
      {
        act = new csiActionCommand(component, this);
        act.cmd = 91;
        // Restricts the managed items to categories under "Materiali.Tubazioni.".
        act.filter = "Categoria like 'Materiali.Tubazioni.%'";
        act.bDataEditView = true;
        act.icon = 1197;
        act.ot_type = 208;
        act.ot_type2 = 925;
        act.title = "Gestione Gerarchie";
        cmds.Add(act.title, act);
      }

        act = new csiActionCommand(component, this);
      act.cmd = cmds.Count + 1;
      act.bSend2obj = true;
      act.bCADView = true;
      act.bDataEditView = true;
      act.icon = 1335;
      act.title = "Verifica ricoprimenti";
      cmds.Add(act.title, act);

      act = new csiActionCommand(component, this);
      act.cmd = cmds.Count + 1;
      act.bSend2obj = true;
      act.bCADView = true;
      act.bDataEditView = true;
      act.icon = 1119;
      act.title = "Verifiche statiche";
      cmds.Add(act.title, act);
            
      return cmds;
    }

    /// <summary>
    /// Resolves the action number to a command title and dispatches on it. Some titles are matched
    /// exactly and others by substring ("pozzetti", "pendenze"), so a new title containing one of
    /// those words would be caught by the earlier branch. Every handled branch returns true whether
    /// or not the user confirmed, so base.ExecuteAction only sees unmatched actions.
    /// </summary>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {

      string currCommand = component.getCommandKey(getCommands(), action);

      // Action 99 is handled before any title check and passes param3 to recalc as the variable
      // name.
      if(action == 99) return recalc(param3);

      else if (currCommand.Equals("Aggiorna"))
      {
        // Statistics are recomputed first, so refresh shows the new values.
        update();
        refresh();
        return true;
      }

      // aggiunta App 3.6.4 - Posizionamento pozzetti
      else if (currCommand.Contains("pozzetti"))
      {
        // The process runs only on a "yes" answer; the prompt names the current Selezione so the
        // user sees which part of the network is affected.
        if (csiActionCommand.ShowQueryYesNo(component, this, "Inserire automaticamente i pozzetti in: " + Selezione + "?"))
        {
         // The actual work is done by the component's method, passed as a delegate with parameter
         // 0.
         csiActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti",
           new executeProcess2DelegateI(_component.posizionamento_pozzetti), 0);
        }
        return true;
      }
      else if (currCommand.Contains("pendenze"))
      {
        if (csiActionCommand.ShowQueryYesNo(component, this, "Calcolare le pendenze in: " + Selezione + "?"))
        {
          csiActionCommand.CalculateProcess(component, this, "Calcolo pendenze",
            new executeProcess2DelegateI(_component.calcolo_pendenze), 0);
        }
        return true;
      }

      // allineamento
      else if (currCommand.Contains("Allineamento"))
        {
          if (csiActionCommand.ShowQueryYesNo(component, this, "Allineare i collettori in: " + Selezione + "?"))
           csiActionCommand.CalculateProcess(component, this, "Allineamento collettori",
              new executeProcess2DelegateI(_component.allineamento_collettori), 0);
          return true;
      }

      else if (currCommand.Equals("Verifica ricoprimenti"))
      {
        // Runs without a confirmation prompt, unlike the other process commands.
        csiActionCommand.CalculateProcess(component, this, "Verifica ricoprimenti", new executeProcess2DelegateI(_component.verificaRicoprimenti), 0);
        return true;
      }

      else if (currCommand.Equals("Verifiche statiche"))
      {
        // The prompt states that previous static checks are deleted before new ones are prepared,
        // so a "no" leaves them untouched.
        if (csiActionCommand.ShowQueryYesNo(component, this, "Eliminare le verifiche statiche precedenti e predisporre nuove verifiche?"))
          csiActionCommand.CalculateProcess(component, this, "Verifiche statiche", new executeProcess2DelegateI(_component.verificheStatiche), 0);
        return true;
      }


      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// For any variable whose name contains "Abitanti", returns the inhabitant count the territory
    /// computes from its own loaded coordinates and ignores the incoming value. Any other variable
    /// passes through unchanged.
    /// </summary>
    public override double calc(object sender, string varname, double value)
    {
      if (varname.Contains("Abitanti")) return ((csiTerritorio)_component.getTerritorio()).getNumAbitanti(_component.getTerritorio().loadCoords());
      else return value;
    }

    /// <summary>
    /// The name argument is ignored; all three flows are always recomputed. The order matters:
    /// QpuntaFgn reads QpuntaAcq, which is set just before. Example: Dotazione 250, Abitanti 3456
    /// give QmediaAcq 10 l/s. With Kp 2.5, QpuntaAcq is 25. With Cp 0.8, QmediaFgn is 8 and
    /// QpuntaFgn is 20.
    /// </summary>
    public override bool recalc(string name)
    {
      setVarD("QpuntaAcq", QmediaAcq * Kp);
      setVarD("QmediaFgn", QmediaAcq * Cp);
      setVarD("QpuntaFgn", QpuntaAcq * Cp);

      return true;
    }

    public void progettoSalti()
    {

    }

    /// <summary>
    /// The statistics array is read by fixed position, so it must hold at least 18 values in the
    /// order used below. The explore-data mode is chosen when Selezione equals the second list
    /// entry. Pmin, Pmax and the four element counts at the end are stored unrounded, and Tc is not
    /// written here.
    /// </summary>
    public void update() {
      double[] stats = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));

     setVar("Lunghezza",   Math.Round(stats[0], 2));
      // Dividing by 10000 turns square metres into hectares, matching the ha unit declared on
      // SuperficieBacino; 125000 becomes 12.5.
      setVar("SuperficieBacino", Math.Round(stats[1] / 10000.0, 2));
      setVar("Pmin", stats[2]);
      setVar("Pmax", stats[3]);

      // The cast truncates toward zero, so a fractional count such as 4.9 is stored as 4.
      setVarI("NumPozzetti", (int)stats[4]);
      setVarI("NumPozzettiSalto", (int)stats[5]);
      setVarI("NumCollettori", (int)stats[6]);
      setVarI("NumSollevamenti", (int)stats[7]);
      setVarI("NumScaricatori", (int)stats[8]);

      setVar("Phi", Math.Round(stats[9], 2));
      setVar("Salto", Math.Round(stats[10], 2));
      setVar("UtenzeServite", Math.Round(stats[11], 0));
      setVar("Volume", Math.Round(stats[12], 2));
      setVar("Qmax", Math.Round(stats[13], 2));

      setVar("NumPunti", stats[14]);
      setVar("NumAreeColanti", stats[15]);
      setVar("NumAreeConsumo", stats[16]);
      setVar("NumProfili", stats[17]);
    }

    // A) Generale
    [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
    [Description("Numero di abitanti equivalenti della rete esistente" +
    "\nValore utilizzato nel progetto della rete")]
    [Category(catGenerale)]
    public int Abitanti
    {
      get { return getVarI("Abitanti"); }
      set { setVarRange("Abitanti", value); }
    }
    [Description("Dotazione l/(ab x g)" +
    "\nValore utilizzato nel progetto della rete")]
    [Category(catGenerale)]
    public double Dotazione
    {
      get { return getVarD("Dotazione"); }
      set { setVarRange("Dotazione", value); }
    }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [DisplayName("Qmedia in acquedotto")]
    [Description("Portata media in acquedotto" +
      "\nValore utilizzato nel progetto della rete")]
    [Category(catGenerale)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double QmediaAcq
    {
      // Computed on every read and stored through setVarD, whose return value is returned. Daily
      // supply per inhabitant times inhabitants, divided by the 86400 seconds in a day, gives l/s.
      // Example: 250 × 3456 / 86400 = 10.
      get { return setVarD("QmediaAcq", Dotazione * Abitanti / 86400.0); }
    }
    [DisplayName("Coefficiente di punta")]
    [Description("Coefficiente di punta relativo alla Qnera" +
    "\nValore tipico 2/2.5 che aumenta anche a 5 per numero di utenze molto basso")]
    [Category(catGenerale)]
    public double Kp
    {
      get { return getVarD("Kp"); }
      set { setVarRange("Kp", value); }
    }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [DisplayName("Qpunta in acquedotto")]
    [Description("Portata di punta in acquedotto" +
      "\nValore utilizzato nel progetto della rete")]
    [Category(catGenerale)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double QpuntaAcq
    {
      // Read-only; only recalc updates this value.
      get { return getVarD("QpuntaAcq"); }
    }
    [DisplayName("Coefficiente di parzializzazione")]
    [Description("Coefficiente di parzializzazione" +
      "\nValore utilizzato nel progetto della rete" +
      "\nValore tipico 0.8 =>80% dell\'acqua proveniente dall\'acquedotto ritorna in fognatura")]
    [Category(catGenerale)]
    public double Cp
    {
      get { return getVarD("Cp"); }
      set { setVarRange("Cp", value); }
    }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [DisplayName("Qmedia in fognatura")]
    [Description("Portata media" +
      "\nValore utilizzato nel progetto della rete")]
    [Category(catGenerale)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double QmediaFgn
    {
      get { return getVarD("QmediaFgn"); }
    }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [DisplayName("Qpunta in fognatura")]
    [Description("Portata di punta" +
      "\nValore utilizzato nel progetto della rete")]
    [Category(catGenerale)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double QpuntaFgn
    {
      get { return getVarD("QpuntaFgn"); }
    }

    [Description("Seleziona tutta la rete o una parte di essa")]
    [Category(catGenerale)]
    [TypeConverter(typeof(objStringConverter))]
    public string Selezione
    {
      // The first list entry is passed as the fallback value to getCheckString.
      get { return getCheckString("Selezione", _ListofSelezione[0]); }
      set { setVar("Selezione", value); }
    }

    // Gerarchia
    [Description("Gerarchia usata per il dimensionamento")]
    [Category(catDimensionamento)]
    [TypeConverter(typeof(objStringConverter))]
    public string Gerarchia
    {
      get {
        // Rebuilt on every read, so the drop-down follows the current set of type 925 objects.
        _ListofGerarchia = component.fillStringList(_ListofGerarchia, 925, "Nome", true);
        return getCheckString("Gerarchia", _ListofGerarchia[0]);
      }
      set { setVar("Gerarchia", value); }
    }

    //
    // E) Pozzetti
    //
    [DisplayName("Posizione")]
    [Description("Definisce il criterio di posizionamento dei pozzetti")]
    [Category(catPozzetti)]
    [TypeConverter(typeof(objStringConverter))]
    [Refresh(true, false, false)]
    public string PosizionePozzetti
    {
      // The value read here also decides in getHideProperties whether PassoPozzetti is shown.
      get { return getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0]); }
      set { setVar("PosizionePozzetti", value); }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Passo")]
    [Description("Passo dei pozzetti")]
    [Category(catPozzetti)]
    public double PassoPozzetti
    {
      // Shown only while PosizionePozzetti is "Progressiva".
      get { return getVarD("PassoPozzetti");  }
      set { setVar("PassoPozzetti", value); }
    }

    //
    // F) Altimetria
    //
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Affondamento capifogna")]
    [Description("Affondamento dei collettori capifogna")]
    [Category(catAltimetria)]
    public double Zini
    {
      get { return getVarD("Zini"); }
      set { setVar("Zini", value); }
    }
    [DisplayName("Pendenza minima")]
    [Description("Pendenza minima del collettore [%]")]
    [Category(catAltimetria)]
    public double Imin
    {
      // Expressed in percent, as the description states.
      get { return getVarD("Imin"); }
      set { setVar("Imin", value); }
    }

    [DisplayName("Pendenza massima")]
    [Description("Pendenza massima del collettore [%]")]
    [Category(catAltimetria)]
    public double Imax
    {
      get { return getVarD("Imax"); }
      set { setVar("Imax", value); }
    }

    //
    // M) Ricoprimenti
    //
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Ricoprimento minimo")]
    [Description("Ricoprimento minimo sulla generatrice superiore del collettore")]
    [Category(catRicoprimenti)]
    public double RicMin
    {
      get { return getVarD("RicMin"); }
      set { setVar("RicMin", value); }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Ricoprimento verifica statica")]
    [Description("Vengono eseguite le verifica statica per un valore del ricoprimento non superiore a questo valore")]
    [Category(catRicoprimenti)]
    public double RicVS
    {
      get { return getVarD("RicVS"); }
      set { setVar("RicVS", value); }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Ricoprimento massimo")]
    [Description("Ricoprimento massimo sulla generatrice superiore del collettore")]
    [Category(catRicoprimenti)]
    public double RicMax
    {
      get { return getVarD("RicMax"); }
      set { setVar("RicMax", value); }
    }

    //
    // K) Elementi
    //
    [DisplayName("Punti")]
    [Description("Numero di pozzetti totali")]
    [Category(catElementi)]
    public int NumPunti
    {
      // This and the other read-only statistic getters only return what update stored, so they
      // stay stale until "Aggiorna" runs.
      get { return getVarI("NumPunti"); }
    }

    [DisplayName("Aree colanti")]
    [Description("Numero di aree colanti")]
    [Category(catElementi)]
    public int NumAreeColanti
    {
      get { return getVarI("NumAreeColanti"); }
    }

    [DisplayName("Aree di consumo")]
    [Description("Numero di aree di consumo")]
    [Category(catElementi)]
    public int NumAreeConsumo
    {
      get { return getVarI("NumAreeConsumo"); }
    }

    [DisplayName("Pozzetti")]
    [Description("Numero di pozzetti totali")]
    [Category(catElementi)]
    public int NumPozzetti
    {
      get { return getVarI("NumPozzetti"); }
    }

    [DisplayName("Pozzetti di salto")]
    [Description("Numero di pozzetti di salto")]
    [Category(catElementi)]
    public int NumPozzettiSalto
    {
      get { return getVarI("NumPozzettiSalto"); }
    }

    [DisplayName("Collettori")]
    [Description("Numero di collettori")]
    [Category(catElementi)]
    public int NumCollettori
    {
      get { return getVarI("NumCollettori"); }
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
      get { return getVarI("NumProfili"); }
    }

    [SdMAttribute(uSdM.ha, uSdM.ha)]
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
      get { return getVarD("Phi"); }
    }

    [DisplayName("Utenze")]
    [Description("Numero di utenze servite")]
    [Category(catStatistiche)]
    public int UtenzeServite
    {
      get { return getVarI("UtenzeServite"); }
    }
    
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Lunghezza della rete")]
    [Category(catStatistiche)]
    [Json(true)]
    public double Lunghezza
    {
      get { return getVarD("Lunghezza"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [Description("Volume invasato della rete")]
    [Category(catStatistiche)]
    public double Volume
    {
      get { return getVarD("Volume"); }
    }
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Salto totale")]
    [Description("Salto totale")]
    [Category(catStatistiche)]
    public double Salto
    {
      get { return getVarD("Salto"); }
    }
    [SdMAttribute(uSdM.min, uSdM.min)]
    [DisplayName("Tempo di corrivazione")]
    [Description("Tempo di corrivazione")]
    [Category(catStatistiche)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Decimal(0)]
    public double Tc
    {
      // Nothing in this class writes "Tc"; update and recalc leave it alone.
      get { return getVarD("Tc"); }
    }
    [DisplayName("Pendenza minima")]
    [Description("Pendenza minima dei collettori [%]")]
    [Category(catStatistiche)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Pmin
    {
      get { return getVarD("Pmin"); }
    }

    [DisplayName("Pendenza massima")]
    [Description("Pendenza massima dei collettori [%]")]
    [Category(catStatistiche)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Pmax
    {
      get { return getVarD("Pmax"); }
    }

    [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
    [DisplayName("Portata massima")]
    [Description("Portata massima nella rete")]
    [Category(catStatistiche)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qmax
    {
      get { return getVarD("Qmax"); }
    }

    /// <summary>
    /// Because the standard values are exclusive, the grid offers a fixed drop-down instead of free
    /// text. The list is chosen by property name and is read from the static arrays on each call,
    /// so changes made by init or the Gerarchia getter show up. Any other property name gets null.
    /// </summary>
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Selezione")) return new StandardValuesCollection(_ListofSelezione);
        else if (context.PropertyDescriptor.Name.Equals("Gerarchia")) return new StandardValuesCollection(_ListofGerarchia);
        else if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti")) return new StandardValuesCollection(_ListofCriterioPozzetti);
        else return null;
      }
    }
  }
}
