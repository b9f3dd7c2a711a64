/*
 * Stores one simulation result for a basin: its name, a time label, and the rain, runoff,
 * infiltration and evaporation depths. Records are made through the static add, which builds the
 * data row, applies defaults, writes the values and registers the object with the component.
 * getCommands adds property, refresh and chart actions, and checkActionCommand fixes the list-view
 * columns. getChartData finds the basin with the same name and asks the component for the
 * simulated series of the chosen quantity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
  /// <summary>
  /// Classe contenente i risultati di simulazione relativi ad un bacino.
  /// </summary>
  public class csiRDBacinoSimul : csiObject
  {
    #region Category constants

    private const string catGenerale = "A) Generale";
    private const string catRisultati = "R) Risultati";
    #endregion

    #region Costruttori
    /// <summary>
    /// Neither loads nor initialises. add uses this form and creates the row itself.
    /// </summary>
    public csiRDBacinoSimul(csiComponent component) : base(component) { }
    /// <summary>
    /// The index forms run init, unless bInit is false.
    /// </summary>
    public csiRDBacinoSimul(csiComponent component, int index) : base(component, index) { init(); }

    public csiRDBacinoSimul(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if (bInit) init();
    }


    #endregion

    #region Parameters
    /// <summary>Nome del bacino</summary>
    [Description("Nome"), Category(catGenerale), Position(1, 1, 1), Json(true)]
    public string Nome { get { return getVarS("Nome"); } }

    /// <summary>Tempo</summary>
    [Description("Tempo"), Category(catGenerale)]
    public string Tempo { get { return getVarS("Tempo"); } }

    /// <summary>Pioggia Risultato Idrologico</summary>

    [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName(@"Pioggia")]
    [Description("Pioggia caduta"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ResPioggia
    {
      // The four results can be set here, while Nome and Tempo have no setter and get their values
      // only through add.
      get { return getVarD("ResPioggia"); }
      set { setVar("ResPioggia", value); }
    }

    /// <summary>Deflusso Risultato Idrologico</summary>
    [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName(@"Deflusso")]
    [Description("Deflusso"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ResDeflusso
    {
      get { return getVarD("ResDeflusso"); }
      set { setVar("ResDeflusso", value); }
    }

    /// <summary>Infiltrazione Risultato Idrologico</summary>
    [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName(@"Infiltrazione")]
    [Description("Infiltrazione"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ResInfiltrazione
    {
      get { return getVarD("ResInfiltrazione"); }
      set { setVar("ResInfiltrazione", value); }
    }

    /// <summary>Evaporazione Risultato Idrologico</summary>
    [SdMAttribute(uSdM.mm, uSdM.inch), DisplayName(@"Evaporazione")]
    [Description("Evaporazione"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ResEvaporazione
    {
      get { return getVarD("ResEvaporazione"); }
      set { setVar("ResEvaporazione", value); }
    }
    #endregion

    #region Methods
    /// <summary>Inizializzatore del record.</summary>
    public override void setDefault()
    {
      base.setDefault();
    }

    /// <summary>Metodo di inizializzazione dello step di calcolo idrologico.</summary>
    public override void init()
    {
      base.init();
    }

    /// <summary><inheritdoc/></summary>
    public override string objectName() { return "RDBacinoSimul"; }
    public override string objectListName() { return "Bacini"; }
    /// <summary><inheritdoc/></summary>
    public override int csiType() { return (int)csiDefine.OBJECT_TYPE.OT_RD_BACINOSIMUL; }
    /// <summary><inheritdoc/></summary>
    public override int getIcon(int mode) { return (int)csiIconIndexer.icons.RESULT; }
    /// <summary><inheritdoc/></summary>
    public override System.String getTooltip(csiDrawMode mode)
    {
      // The tooltip is the basin name alone.
      string s = Nome;
      return s;
    }
    /// <summary><inheritdoc/></summary>
    public override string[] getHideProperties()
    {
      // Hides nothing beyond what the base hides.
      List<string> list = new List<string>(base.getHideProperties());
      return list.ToArray();
    }

    /// <summary><inheritdoc/></summary>
    public override csiCheck getCheck(csiObject.checkMode mode)
    {
      // Every record passes the check, whatever the mode.
      csiCheck check = csiCheck.getTrue();
      return check;
    }
    /// <summary>Aggiunge un nuovo risultato di bacino.</summary>
    public static csiRDBacinoSimul add(csiComponent component, string Nome, string tempo, double pioggia, double deflusso, double infil, double evap)
    {
      // The row is created before any value is written. The explicit values come after setDefault
      // so defaults cannot replace them, and the object is added to the component only once it is
      // complete.
      csiRDBacinoSimul obj = new csiRDBacinoSimul(component);
      obj.createDataRow();
      obj.setDefault();
      obj.setVar("Nome", Nome);
      obj.setVar("Tempo", tempo);
      obj.setVar("ResPioggia", pioggia);
      obj.setVar("ResDeflusso", deflusso);
      obj.setVar("ResInfiltrazione", infil);
      obj.setVar("ResEvaporazione", evap);
      component.addNewObject(obj);
      return obj;
    }
    #endregion

    #region Commands
    /// <summary><inheritdoc/></summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      // Starts from the base commands, or from an empty dictionary when the base returns null.
      // Titles are keys, so they must not repeat any title the base already added.
      Dictionary<string, csiActionCommand> lst = base.getCommands();
      if (lst == null) lst = new Dictionary<string, csiActionCommand>();
      csiActionCommand ac = new csiActionCommand(component, this);
      ac.cmd = (int)csiAction.ACT_GOTOPROPERTY;
      ac.ot_type = csiType();
      // objID ties each command to this particular record.
      ac.objID = ID;
      ac.title = "Proprietà";
      ac.icon = (int)csiIconIndexer.icons.ZOOM;
      ac.bCADView = true;
      ac.bDataListView = true;
      lst.Add(ac.title, ac);
      ac = new csiActionCommand(component, this);
      ac.cmd = (int)csiAction.ACT_REFRESH;
      // Aggiorna issues ACT_REFRESH and uses ACT_GOTOPROPERTY as its CAD-side command.
      ac.cmd_cad = (int)csiAction.ACT_GOTOPROPERTY;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.title = "Aggiorna";
      ac.icon = (int)csiIconIndexer.icons.UpdateFromDocument;
      ac.bCADView = true;
      ac.bDataEditView = true;
      ac.drawmode = 1; //flag per ribassare cad view
      lst.Add(ac.title, ac);

      ac = new csiActionCommand(component, this);
      // Grafico is offered in the edit, CAD, list and GIS views.
      ac.cmd = (int)csiAction.ACT_GRAPH;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.title = "Grafico";
      ac.icon = (int)csiIconIndexer.icons.CHART;
      ac.bDataEditView = true;
      ac.bCADView = true;
      ac.bDataListView = true;
      ac.bGISView = true;
      lst.Add(ac.title, ac);
      return lst;
    }
    /// <summary><inheritdoc/></summary>
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      // Only a list view of this type gets the fixed column order. Every other command comes back
      // unchanged.
      if (ac.cmd == (int)csiAction.ACT_VIEW)
      {
        if (ac.mode == (int)deDataViewType.LIST)
          ac.columns = "Nome;Tempo;Tipo;ResPioggia;ResDeflusso;ResInfiltrazione;ResEvaporazione";
      }
      return ac;
    }
    #endregion
    public override string[] getChartList()
    {
      // The order matches the modes in getChartData: Pioggia is 1, Deflusso 2, Infiltrazione 3 and
      // Evaporazione 4.
      return new string[] { "Pioggia", "Deflusso", "Infiltrazione", "Evaporazione" };
    }

    public override csiChartData getChartData(csiChartMode mode)
    {
      csiChartData cd = null;
      // The series comes from the OT_BACINO object with the same Nome, not from this row. If no
      // such basin exists, or the mode is outside 1 to 4, the result is null.
      var o = component.getObject(csiDefine.OT_BACINO, "Nome", Nome);
      if (o != null)
      {
        // For example, mode 2 requests the ResDeflusso series for that basin.
        if (mode.mode == 1)
          cd = component.getSimulChartData(mode, o, "ResPioggia");
        else if (mode.mode == 2)
          cd = component.getSimulChartData(mode, o, "ResDeflusso");
        else if (mode.mode == 3)
          cd = component.getSimulChartData(mode, o, "ResInfiltrazione");
        else if (mode.mode == 4)
          cd = component.getSimulChartData(mode, o, "ResEvaporazione");
      }
      return cd;
    }

  }
}
