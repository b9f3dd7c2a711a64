/*
 * Holds the design settings and summary statistics of an irrigation network as one record whose
 * values live in named variables read and written through getVar and setVar. init binds the owning
 * component as a csiIrrNet, fills defaults, rebuilds the shared selection list from the profiles
 * and then calls update. update asks the network for its statistics and stores them behind the
 * read-only result properties. Selezione becomes a boolean, true when it equals the second list
 * entry, that is passed to the network's statistics and placement routines. getCommands builds the
 * action menu, ExecuteAction dispatches on the chosen command's title, and the nested converter
 * feeds the two drop-down lists from the static arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa {
  public class csiProgettoReteIrrigua : csiObject
  {
    // Esplora dati fa riferimento alla corrente selezione oppure alle condotte selezionate
    private csiIrrNet _component;

    #region Costruttori

    /// <summary>
    /// Uses index 0 and keeps the component as the typed network reference, but does not run init,
    /// so defaults, the selection list and the statistics are not set up here. The cast throws
    /// InvalidCastException if the component is not a csiIrrNet.
    /// </summary>
    public csiProgettoReteIrrigua(csiComponent component) : base(component, 0)
    {
      _component = (csiIrrNet)component;
    }

    /// <summary>
    /// Runs init, which also sets the typed network reference. With the three-argument form and
    /// bInit false, _component stays null and update returns without effect until init runs.
    /// </summary>
    public csiProgettoReteIrrigua(csiComponent component, int index) : base(component, index)
    {
      init();
    }

    public csiProgettoReteIrrigua(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit) init();
    }

    #endregion

    #region Category constants

    public const string catGenerale = "A) Generale";
    public const string catBlocchi = "B) Blocchi";
    public const string catPozzetti = "P) Pozzetti";
    #endregion

    #region Parameters

    /// <summary>
    /// Static, so all instances share it. init replaces it with the two fixed entries followed by
    /// one "profilo" entry per profile. Entry 1, "Esplora dati", is the value the code compares
    /// against to limit work to the explored data.
    /// </summary>
    public static string[] _ListofSelezione = new string[] { "Tutta la rete", "Esplora dati" };

    /// <summary>
    /// Esprime il tipo di selezione con cui valutare le statistiche
    /// </summary>
    [Description("Seleziona tutta la rete o una parte di essa"),
     Category(catGenerale), TypeConverter(typeof(objStringConverter))]
    public string Selezione
    {
      // Falls back to entry 0, "Tutta la rete", as the default. The drop-down comes from
      // objStringConverter, which reads this static array.
      get { return getCheckString("Selezione", _ListofSelezione[0]); }
      set { setVar("Selezione", value); }
    }

    /// <summary>
    /// Definisce l'altezza piezometrica massima lungo la rete
    /// </summary>
    [Description("Altezza piezometrica massima (idrostatica)"), Category(catBlocchi),
    TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName(@"Hmax")]
    public double Hmax
    {
      get { return getVarD("Hmax"); }
      set { setVarRange("Hmax", value); }
    }

    /// <summary>
    /// Spinta minima al di sotto della quale non si considerano i blocchi
    /// </summary>
    [Description("Spinta minima al di sotto della quale non si considerano i blocchi"), Category(catBlocchi), DisplayName(@"Spinta minima")]
    public double Rmin
    {
      get { return getVarD("Rmin"); }
      set { setVarRange("Rmin", value); }
    }

    /// <summary>
    /// Deviazione angolare minima sotto la quale non si aggiungono blocchi
    /// </summary>
    [Description("Deviazione angolare minima [°]"), Category(catBlocchi), DisplayName(@"Deviazione angolare")]
    public double DevAngolareMin
    {
      get { return getVarD("DevAngolareMin"); }
      set { setVarRange("DevAngolareMin", value); }
    }

    /// <summary>
    /// Coefficiente di collaudo utilizzato per stimare la pressione massima che sollecita i blocchi
    /// </summary>
    [Description("Coefficiente moltiplicativo per il calcolo della pressione di collaudo"), Category(catBlocchi)]
    [DisplayName(@"Coefficiente di collaudo")]
    public double kPc
    {
      get { return getVarD("kPc"); }
      set { setVarRange("kPc", value); }
    }

    /// <summary>
    /// Coefficiente di sicurezza minimo richiesto per verificare il blocco rispetto allo scorrimento
    /// </summary>
    [Description("Coefficiente di sicurezza a scorrimento"), Category(catBlocchi)]
    [DisplayName(@"Coefficiente di sicurezza")]
    public double etaSc
    {
      get { return getVarD("etaSc"); }
      set { setVarRange("etaSc", value); }
    }

    /// <summary>
    /// Coefficiente di attrito cls/terreno
    /// </summary>
    [Description("coefficiente di attrito cls/terreno"), Category(catBlocchi)]
    [DisplayName(@"Coefficiente di attrito")]
    public double f
    {
      get { return getVarD("f"); }
      set { setVarRange("f", value); }
    }

    /// <summary>
    /// Entry 0, "Progressiva", is the default criterion. It is also the only criterion under which
    /// getHideProperties leaves PassoPozzetti visible.
    /// </summary>
    public static string[] _ListofCriterioPozzetti = new string[] { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };

    /// <summary>
    /// Criterio di posizionamento pozzetti
    /// </summary>
    [Description("Definisce il criterio di posizionamento dei pozzetti"), Category(catPozzetti)]
    [DisplayName(@"Posizione")]
    [TypeConverter(typeof(objStringConverter)), Refresh(true)]
    public string PosizionePozzetti
    {
      get { return getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0]); }
      set { setVar("PosizionePozzetti", value); }
    }
    /// <summary>
    /// Passo di posizionamento dei pozzetti
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Passo dei pozzetti"), Category(catPozzetti)]
    [DisplayName(@"Passo")]
    public double PassoPozzetti
    {
      // init treats a stored 0 as unset and writes 25 in its place.
      get { return getVarD("PassoPozzetti"); }
      set { setVar("PassoPozzetti", value); }
    }

    /// <summary>
    /// Nome della tipologia di pozzetti da utilizzare
    /// </summary>
    [Description("Tipologia di pozzetto"), Category(catPozzetti)]
    [DisplayName(@"Tipologia")]
    [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string TipologiaPozzetto
    {
      // Normally filled through find, which offers tipologie filtered to PozzettoAcquedotto
      // elements and returns the chosen name.
      get { return getVarS("TipologiaPozzetto"); }
      set { setVar("TipologiaPozzetto", value); }
    }
    #endregion

    #region Hide properties
    public override string[] getHideProperties()
    {
      List<string> list = new List<string>(base.getHideProperties());
      // Compares against the literal "Progressiva", not the array entry. With "Tutti i vertici"
      // selected the step is hidden; with "Progressiva" it stays shown.
      if (!PosizionePozzetti.Equals("Progressiva"))
        list.Add("PassoPozzetti");
      return list.ToArray();
    }
    #endregion

    #region Public methods
    public override string objectName() { return "ProgettoReteIrrigua"; }
    public override int csiType() { return csiDefine.OT_PROGETTORETEIRR; }
    public override bool isSingle() { return true; }
    public override int getIcon(int mode) { return (int)csiIconIndexer.icons.RI_CALCOLA; }

    #region Elementi della rete
    [Description("Numero di condotte"), Category("E) Elementi"), DisplayName(@"Condotte"), Json(true)]
    public int NumCondotte
    {
      // NumCondotte through NumPozzettiPresa only read what update stored, so they change only
      // when update runs, at init or through the Aggiorna command.
      get { return getVarI("NumCondotte"); }
    }
    [Description("Numero di aree irrigue"), Category("E) Elementi"), DisplayName(@"Aree irrigue"), Json(true)]
    public int NumAreeIrrigue
    {
      get { return getVarI("NumAreeIrrigue"); }
    }
    [Description("Numero di distretti"), Category("E) Elementi"), DisplayName(@"Distretti"), Json(true)]
    public int NumDistretti
    {
      get { return getVarI("NumDistretti"); }
    }
    [Description("Numero di comizi"), Category("E) Elementi"), DisplayName(@"Comizi"), Json(true)]
    public int NumComizi
    {
      get { return getVarI("NumComizi"); }
    }
    [Description("Numero di pozzetti"), Category("E) Elementi"), DisplayName(@"Pozzetti totali"), Json(true)]
    public int NumPozzetti
    {
      get { return getVarI("NumPozzetti"); }
    }
    [Description("Numero di pozzetti di presa"), Category("E) Elementi"), DisplayName(@"Pozzetti di presa"), Json(true)]
    public int NumPozzettiPresa
    {
      get { return getVarI("NumPozzettiPresa"); }
    }
    [Description("Numero di apparecchiature"), Category("E) Elementi"), DisplayName(@"Apparecchiature"), Json(true)]
    public int NumApparecchiature
    {
      // Unlike the counters above, each read recounts the objects of the given type in the
      // component, stores the count with setVarI and returns what setVarI gives back. A read
      // therefore overwrites the value update wrote from the statistics. The same holds for the
      // three getters below.
      get { return setVarI("NumApparecchiature", component.getDataCount(liuc.Cmp_IrrBase.OT_IRRAPPARECCHIATURA)); }
    }
    [Description("Numero di pompe"), Category("E) Elementi"), DisplayName(@"Pozzetti di pompe"), Json(true)]
    public int NumPompe
    {
      get { return setVarI("NumPompe", component.getDataCount(liuc.Cmp_IrrBase.OT_IRRPOMPA)); }
    }
    [Description("Numero di blocchi di ancoraggio"), Category("E) Elementi"), DisplayName(@"Blocchi di ancoraggio"), Json(true)]
    public int NumBlocchiAncoraggio
    {
      get { return setVarI("NumBlocchiAncoraggio", component.getDataCount(liuc.Cmp_IrrBase.OT_IRRBLOCCO_ANCORAGGIO)); }
    }
    [Description("Numero di pezzi speciali"), Category("E) Elementi"), DisplayName(@"Pezzi speciali"), Json(true)]
    public int NumPezziSpeciali
    {
      get { return setVarI("NumPezziSpeciali", component.getDataCount(liuc.Cmp_IrrBase.OT_IRRPEZZOSPECIALE)); }
    }
    #endregion

    #region Risultati statistiche sulla rete
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Lunghezza della rete"), Category("S) Statistiche"),
    Json(true)]
    public double Lunghezza
    {
      // The statistics below are read-only here. update writes Lunghezza, Qe, Pmin and Pmax from
      // calcStatisticheRete.
      get { return getVarD("Lunghezza"); }
    }
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DisplayName(@"Q erogata"), Description("Portata erogata"), Category("S) Statistiche"),
    TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qe
    {
      get { return getVarD("Qe"); }
    }
    [Description("Pendenza minima delle condotte [%]"), Category("S) Statistiche"),
    DisplayName(@"Pendenza minima")]
    public double Pmin
    {
      get { return getVarD("Pmin"); }
    }
    [Description("Pendenza massima delle condotte [%]"), Category("S) Statistiche"),
    DisplayName(@"Pendenza massima")]
    public double Pmax
    {
      get { return getVarD("Pmax"); }
    }
    [SdMAttribute(uSdM.mc, uSdM.mc), DisplayName(@"Volume condotte"), Description("Volume delle condotte"), Category("S) Statistiche"),
    TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double VolCond
    {
      get { return getVarD("VolCond"); }
    }
    [SdMAttribute(uSdM.mca, uSdM.mca),
     DisplayName(@"Perdita minima"), Description("Perdita minima nelle condotte"), Category("S) Statistiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DHmin
    {
      get { return getVarD("DHmin"); }
    }
    [SdMAttribute(uSdM.mca, uSdM.mca),
     DisplayName(@"Perdita massima"), Description("Perdita massima nelle condotte [%]"), Category("S) Statistiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DHmax
    {
      get { return getVarD("DHmax"); }
    }
    [SdMAttribute(uSdM.mca, uSdM.mca),
     DisplayName(@"Velocità minima"), Description("Velocità minima nelle condotte"), Category("S) Statistiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Vmin
    {
      get { return getVarD("Vmin"); }
    }
    [SdMAttribute(uSdM.mca, uSdM.mca),
     DisplayName(@"Velocità massima"), Description("Velocità massima nelle condotte [%]"), Category("S) Statistiche"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Vmax
    {
      get { return getVarD("Vmax"); }
    }
    #endregion

    /// <summary>
    /// Any variable whose name contains "Abitanti" gets the inhabitant count of the territory at
    /// the coordinates loaded at index 0. Every other variable gets its incoming value back
    /// unchanged.
    /// </summary>
    public override double calc(object sender, string varname, double value)
    {
      if (varname.Contains("Abitanti"))
      {
        return ((csiTerritorio)component.getTerritorio()).getNumAbitanti(component.getTerritorio().loadCoords(0));
      }
      return value;
    }

    public override void init()
    {
      base.init();
      // update needs this typed reference and returns early without it.
      _component = (csiIrrNet)component;
      if (PassoPozzetti == 0)
        PassoPozzetti = 25;
      List<string> lst = new List<string>();
      var profili = component.getObjects(csiDefine.OT_PROFILO);
      // A null result is skipped, which leaves only the two fixed entries.
      if (profili != null)
      {
        // A profile whose Nome starts with an underscore (ordinal compare) is left out. Each
        // remaining profile adds "profilo " plus its name.
        foreach (var prof in profili)
          if (!prof.getVarS("Nome").StartsWith("_", StringComparison.Ordinal))
          lst.Add("profilo " + prof.getVarS("Nome"));
      }
      // The shared list is rebuilt every time, also with no qualifying profile. For profiles "A"
      // and "_B" the result is {"Tutta la rete", "Esplora dati", "profilo A"}. The two inserts at
      // 0 are in reverse so that the fixed entries end up at positions 0 and 1.
      lst.Insert(0, "Esplora dati");
      lst.Insert(0, "Tutta la rete");
      // Replacing the static array changes the drop-down for every instance, because
      // objStringConverter reads it on each call.
      _ListofSelezione = lst.ToArray();
      // Takes the network object at index 0 and publishes its modifiable configuration elements
      // into a static list of csiParametroConfigurazione. This needs that object to exist and to
      // be a csiReteIrrigua.
      csiParametroConfigurazione._ListofTipoElemento = ((csiReteIrrigua)component.getObject(csiDefine.OT_RETEIRRIGUA, 0)).getConfigurationElementsForModify();
      // Runs last, so the statistics use the selection list and the typed reference set above.
      update();
    }
    #endregion


    public override void setDefault()
    {
      // The base runs first, so the friction coefficient 0.3, the test coefficient 1.5 and the
      // sliding safety factor 3 set here take precedence over any base default.
      base.setDefault();
      f = 0.3;
      kPc = 1.5;
      etaSc = 3;
    }

    public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
    {
      // A new dictionary is built on each call, keyed by title, so titles must be unique.
      System.Collections.Generic.Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
      csiActionCommand ac = new csiActionCommand(component, this);
      // list.Count + 1 numbers commands by position; Aggiorna gets 1 because the list is still
      // empty.
      ac.cmd = list.Count + 1;
      ac.bSend2obj = true;
      ac.ot_type = csiType();
      ac.title = "Aggiorna";
      ac.icon = (int)csiIconIndexer.icons.RI_AGGIORNA;
      ac.bDataEditView = true;
      list.Add(ac.title, ac);
      ac = new csiActionCommand(component, this);
      ac.cmd = (int)eObjAction.eoaView;
      ac.ot_type = csiType();
      ac.title = "Esplora dati";
      ac.icon = (int)eIcons.TABLE;
      ac.bDataEditView = true;
      list.Add(ac.title, ac);
      // Configurazioni exists only when isEI() is true. It targets OT_CONFIGURAZIONE with cmd 1
      // and adds one entry before the placement commands.
      if (csiTaskManager.isEI())
      {
        ac = new csiActionCommand(component, this);
        ac.cmd = 1;
        ac.ot_type = csiDefine.OT_CONFIGURAZIONE;
        ac.icon = (int)eIcons.LINE;
        ac.title = "Configurazioni";
        ac.bDataEditView = true;
        list.Add(ac.title, ac);
      }
      ac = new csiActionCommand(component, this); ;
      // Count is 2 or 3 here, so Posizionamento pozzetti gets cmd 3 without Configurazioni and 4
      // with it. Posizionamento blocchi then gets 4 or 5.
      ac.cmd = list.Count + 1;
      ac.bSend2obj = true;
      ac.bCADView = true;
      ac.bDataEditView = true;
      ac.icon = (int)csiIconIndexer.icons.RI_POZZETTINATURALI;
      ac.title = "Posizionamento pozzetti";
      list.Add(ac.title, ac);
      ac = new csiActionCommand(component, this); ;
      ac.cmd = list.Count + 1;
      ac.bSend2obj = true;
      ac.bCADView = true;
      ac.bDataEditView = true;
      ac.icon = (int)csiIconIndexer.icons.RI_BLOCCO_ANCORAGGIO;
      ac.title = "Posizionamento blocchi";
      list.Add(ac.title, ac);

      return list;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      // Maps the action number back to a title using a freshly built command list. Dispatch is by
      // title, so it does not depend on which cmd numbers the isEI branch produced.
      string key = component.getCommandKey(getCommands(), action);
      // The argument is true only when Selezione is "Esplora dati", which limits block placement
      // to the explored data. Returning true marks the action as handled.
      if (key.Equals("Posizionamento blocchi"))
      {
        ((csiIrrNet)component).posizionamentoBlocchiAncoraggio(Selezione.Equals(_ListofSelezione[1]));
        return true;
      }
      else if (key.Equals("Calcola erogazioni automatiche"))
      {
        ((csiIrrNet)component).calcolaErogazionePozzetti(Selezione.Equals(_ListofSelezione[1]));
        return true;
      }
      else if (key.Equals("Posizionamento pozzetti"))
      {
        // Asks for confirmation, naming the current selection. On No nothing runs, but the action
        // still counts as handled.
        if (csiActionCommand.ShowQueryYesNo(component, this, "Inserire automaticamente i pozzetti in: " + this.Selezione + "?"))
        {
          // Hands the network's posizionamento_pozzetti to CalculateProcess, with this title and 0
          // as its last argument.
          csiActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti", ((csiIrrNet)component).posizionamento_pozzetti, 0);
        }
        return true;
      }
      else if (key.Equals("Aggiorna"))
      {
        // Statistics are recomputed before refresh so the redrawn properties show the new values.
        update();
        refresh();
        return true;
      }
      // Titles not handled here go to the base class.
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    public override string find(object sender, string varname, string value)
    {
      if (varname.Equals("TipologiaPozzetto"))
      {
        var o = getDefaultClass("Tipologia");
        string tipo = "";
        if (o != null)
          tipo = getDefaultClass("Tipologia").ToString();
        // Only tipologie whose Elemento is PozzettoAcquedotto are offered.
        string where = "Elemento='PozzettoAcquedotto'";
        csiTipologia tip = null;
        // The list source depends on the file's tipotipologie. "misto" uses the base tipologie
        // component together with the archive; "condiviso" uses the shared cmpTipologie when it is
        // not null. Any other case, including "condiviso" with no shared component, uses this
        // component.
        if (component.getFileInfo().tipotipologie.Equals("misto"))
          tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona",
              (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA, where, true, component.getCmpArchivio("tipologie"), false);
        else if (component.getFileInfo().tipotipologie.Equals("condiviso") &&
          component.cmpTipologie != null)
          tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona",
              (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA, where, true);
        else
          tip = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona",
              (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA, where, true);
        // A null result or an empty name keeps the current value.
        if (tip != null && !tip.Nome.Equals(""))
          return tip.getVarS("Nome");
        return value;
      }
      // Variables other than TipologiaPozzetto pass through unchanged.
      return value;
    }

    #region Commands
    public void update()
    {
      if (_component == null)
        return;
      // The result is expected to hold at least 14 values in this fixed order. Indices 4 to 13 are
      // counts truncated by the int cast; for example, 12.0 becomes 12.
      double[] res = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));
      // Rounded to two decimals; for example, 1532.4567 is stored as 1532.46.
      setVar("Lunghezza", Math.Round(res[0], 2));
      setVar("Qe", res[1]);
      setVar("Pmin", res[2]);
      setVar("Pmax", res[3]);
      setVarI("NumPozzetti", (int)res[4]);
      setVarI("NumPozzettiPresa", (int)res[5]);
      setVarI("NumDistretti", (int)res[6]);
      setVarI("NumComizi", (int)res[7]);
      setVarI("NumCondotte", (int)res[8]);
      // Indices 9 to 12 are stored here, but the matching property getters recount on each read
      // and overwrite them.
      setVarI("NumApparecchiature", (int)res[9]);
      setVarI("NumPompe", (int)res[10]);
      setVarI("NumBlocchiAncoraggio", (int)res[11]);
      setVarI("NumPezziSpeciali", (int)res[12]);
      setVarI("NumAreeIrrigue", (int)res[13]);

    }
    #endregion

    /// <summary>
    /// Supplies the fixed drop-down lists for the two string properties that name it as their
    /// TypeConverter.
    /// </summary>
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
      {
        return true;
      }

      public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
      {
        // Exclusive standard values make the grid accept only list entries, not free text.
        return true;
      }

      public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
      {
        // Reads the static arrays on each call, so a list rebuilt by init is picked up directly.
        // Any other property gets null.
        if (context.PropertyDescriptor.Name.Equals("Selezione"))
          return new StandardValuesCollection(_ListofSelezione);
        else if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti"))
          return new StandardValuesCollection(_ListofCriterioPozzetti);
        return null;
      }
    }
  }
}
