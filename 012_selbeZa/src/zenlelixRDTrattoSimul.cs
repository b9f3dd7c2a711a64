/*
 * Stores one simulation result for a network stretch: its name, type, time label, and flow,
 * velocity, depth and volume. Records are made through the static add, which builds the data row,
 * applies defaults, writes the values and registers the object with the component. getCommands
 * adds property, refresh and chart actions, and checkActionCommand fixes the list-view columns.
 * getChartData finds the pipe with the same name and asks the component for the simulated series
 * of the chosen quantity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{

  /// <summary>
  /// Classe contenente i risultati di simulazione relativi ad un tratto.
  /// </summary>
  public class csiRDTrattoSimul : csiObject
  {
    #region Category constants

    private const string catGenerale = "A) Generale";
    private const string catRisultati = "R) Risultati";
    #endregion

    #region Costruttori
    /// <summary>
    /// Neither loads nor initialises. add uses this form and creates the row itself.
    /// </summary>
    public csiRDTrattoSimul(csiComponent component) : base(component) { }
    public csiRDTrattoSimul(csiComponent component, int index) : base(component, index) { init(); }

    /// <summary>
    /// Runs init only when bInit is true.
    /// </summary>
    public csiRDTrattoSimul(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

    #endregion

    #region Parameters
    /// <summary>Nome del tratto</summary>
    [Description("Nome"), Category(catGenerale), Position(1, 1, 1), Json(true)]
    public string Nome { get { return getVarS("Nome"); } }

    /// <summary>Tipo del Tratto</summary>
    [Description("Tipo"), Category(catGenerale)]
    public string Tipo { get { return getVarS("Tipo"); } }

    /// <summary>Tempo</summary>
    [Description("Tempo"), Category(catGenerale)]
    public string Tempo { get { return getVarS("Tempo"); } }

    /// <summary>Portata Risultato Idraulico</summary>
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DisplayName(@"Portata")]
    [Description("Portata"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ResQ { get { return getVarD("ResQ"); } }

    /// <summary>Velocità Risultato Idraulico</summary>
    [SdMAttribute(uSdM.m, uSdM.ft), DisplayName(@"Velocità")]
    [Description("Velocità"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ResV { get { return getVarD("ResV"); } }

    /// <summary>Tirante Risultato Idraulico</summary>
    [SdMAttribute(uSdM.mc, uSdM.mc), DisplayName(@"Tirante")]
    [Description("Tirante idrico"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Resh { get { return getVarD("Resh"); } }

    /// <summary>Volume Risultato Idraulico</summary>
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), DisplayName(@"Volume")]

    [Description("Volume"), Category(catRisultati), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double ResVol { get { return getVarD("ResVol"); } }

    #endregion

    #region Methods
    /// <summary>Inizializzatore del record.</summary>
    public override void setDefault()
    {
      base.setDefault();
    }

    /// <summary>Metodo di inizializzazione dello step di calcolo idraulico.</summary>
    public override void init()
    {
      base.init();
    }
    /// <summary><inheritdoc/></summary>
    public override string objectName() { return "RDTrattoSimul"; }
    public override string objectListName() { return "Tratti"; }
    /// <summary><inheritdoc/></summary>
    public override int csiType() { return (int)csiDefine.OBJECT_TYPE.OT_RD_TRATTOSIMUL; }
    /// <summary><inheritdoc/></summary>
    public override int getIcon(int mode) { return (int)csiIconIndexer.icons.RESULT; }
    /// <summary><inheritdoc/></summary>
    public override String getTooltip(csiDrawMode mode)
    {
      // Joins type and name with a dot; for example, Tipo "C" and Nome "T1" give "C.T1".
      string s = Tipo + "." + Nome;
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
    /// <summary>Aggiunge un nuovo risultato di tratto.</summary>
    public static csiRDTrattoSimul add(csiComponent component, string Nome, string tipo, string tempo, double Q, double V, double h, double Vol)
    {
      // All result properties are read-only, so this is the only place shown that fills them. The
      // row is created first, defaults come next, and the explicit values follow so defaults
      // cannot replace them.
      csiRDTrattoSimul obj = new csiRDTrattoSimul(component);
      obj.createDataRow();
      obj.setDefault();
      obj.setVar("Nome", Nome);
      obj.setVar("Tipo", tipo);
      obj.setVar("Tempo", tempo);
      obj.setVar("ResQ", Q);
      obj.setVar("ResV", V);
      obj.setVar("Resh", h);
      obj.setVar("ResVol", Vol);
      // The object is registered only once all values are written.
      component.addNewObject(obj);
      return obj;
    }
    #endregion

    #region Commands
    /// <summary><inheritdoc/></summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      // Starts from the base commands, or from an empty dictionary when the base returns null.
      // Titles are keys, so none may repeat a base title.
      Dictionary<string, csiActionCommand> list = base.getCommands();
      if (list == null) list = new Dictionary<string, csiActionCommand>();
      csiActionCommand ac = new csiActionCommand(component, this);
      ac.cmd = (int)csiAction.ACT_GOTOPROPERTY;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.title = "Proprietà";
      ac.icon = (int)csiIconIndexer.icons.ZOOM;
      ac.bCADView = true;
      ac.bDataListView = true;
      list.Add(ac.title, ac);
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
      list.Add(ac.title, ac);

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
      list.Add(ac.title, ac);
      return list;
    }
    /// <summary><inheritdoc/></summary>
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == (int)csiAction.ACT_VIEW)
      {
        // Only a list view of this type gets the fixed column order. Every other command comes
        // back unchanged.
        if (ac.mode == (int)deDataViewType.LIST)
          ac.columns = "Nome;Tempo;Tipo;ResQ;ResV;Resh;ResVol";
      }
      return ac;
    }
    #endregion

    #region Public methods
    public override string[] getChartList()
    {
      // The order matches getChartData: Portata is 1, Tirante 2, Velocità 3 and Volume 4, so depth
      // comes before velocity.
      return new string[] { "Portata", "Tirante", "Velocità", "Volume" };
    }

    public override csiChartData getChartData(csiChartMode mode)
    {
      csiChartData cd = null;
      // The series comes from the OT_CONDOTTA object with the same Nome, not from this row. If no
      // such pipe exists, or the mode is outside 1 to 4, the result is null.
      var o = component.getObject(csiDefine.OT_CONDOTTA, "Nome", Nome);
      if (o != null)
      {
        // For example, mode 3 requests the ResV series and mode 2 the Resh series.
        if (mode.mode == 1)
          cd = component.getSimulChartData(mode, o, "ResQ");
        else if (mode.mode == 2)
          cd = component.getSimulChartData(mode, o, "Resh");
        else if (mode.mode == 3)
          cd = component.getSimulChartData(mode, o, "ResV");
        else if (mode.mode == 4)
          cd = component.getSimulChartData(mode, o, "ResVol");
      }
      return cd;
    }
    #endregion

  }
}
