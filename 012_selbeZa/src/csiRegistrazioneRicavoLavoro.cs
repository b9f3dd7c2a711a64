/*
 * Records income entries for a job, each a dated amount typed as invoicing or payment, with a
 * free-text reference. The static add method creates, fills and registers a payment entry in the
 * component. getRicavi collects all entries of type 643, turns each into a day offset and an
 * amount filtered by type, sorts them by day and can turn the amounts into running totals for the
 * cumulative payments chart.
 */
namespace selbeZa
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// Registrazione di un pagamento o della fatturazione di un incarico.
  /// Normalmente i pagamenti devono essere registrati dopo l'incasso effettivo ed
  /// includono tasse e contributi.
  /// Dal punto di vista contabile il ricavo di un lavoro può essere calcolato per competenza
  /// oppure per cassa, a seconda delle scelte fiscali.
  /// </summary>
  public class csiRegistrazioneRicavoLavoro : csiObject
  {
    #region constructors

    public csiRegistrazioneRicavoLavoro(csiComponent component) : base(component, 0)
    {
    }
    public csiRegistrazioneRicavoLavoro(csiComponent component, int index) : base(component, index)
    {
      init();
    }
    public csiRegistrazioneRicavoLavoro(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit) init();
    }
    public override void setDefault()
    {
      base.setDefault();
    }
    #region Data Model
    #endregion
    public override void init()
    {
      base.init();
    }
    static public csiRegistrazioneRicavoLavoro add(csiComponent component, DateTime data, double importo)
    {
      // Goes through the constructor that calls init; the data row is then created before
      // setDefault and the property setters run.
      csiRegistrazioneRicavoLavoro r = new csiRegistrazioneRicavoLavoro(component, 0);
      r.createDataRow();
      r.setDefault();
      r.Data = data;
      // Entries made through add are always payments; invoicing entries must set Tipo themselves.
      r.Tipo = "pagamento";
      r.Importo = importo;

      component.addNewObject(r);
      return r;
    }
    #endregion
    public override string objectName()
    {
      return "RegistrazioneRicavoLavoro";
    }
    public override int csiType()
    {
      return 643;
    }
    public override int getIcon(int mode)
    {
      return 118;
    }
    public override csiCheck getCheck(checkMode mode)
    {
      // Every entry passes the check whatever its values.
      return csiCheck.getTrue();
    }
    // Normalmente viene utilizzare questa funzione per generare i dati di pagamento
    // per calcolare il grafico dei pagamenti cumulati
    static public (int, double)[] getRicavi(csiComponent component, bool bPagati, bool bProgressivo, DateTime start)
    {
      // 643 is the value this class returns from csiType, so only income entries are collected.
      csiObject[] objects = component.getObjects(643);
      // Returns null, not an empty array, when the component has no entries.
      if (objects == null || objects.Length == 0) return null;
      (int, double)[] ret = new (int, double)[objects.Length];
      double d = 0;
      for (int i=1; i<=objects.Length; i++)
      {
        csiRegistrazioneRicavoLavoro r = objects[i - 1] as csiRegistrazioneRicavoLavoro;
        // Days from start; dates before start give negative offsets.
        ret[i - 1].Item1 = (r.Data - start).Days;
        // Entries of the other type keep their slot with amount 0, so every entry yields one
        // point.
        if(bPagati)
        {
          if (r.Tipo == "pagamento") d = r.Importo;
          else d = 0;
        } else if(!bPagati)
        {
          if (r.Tipo == "fatturazione") d = r.Importo;
          else d = 0;
        }
        ret[i - 1].Item2 = d;
      }
      // Sorting value tuples orders by day, then by amount for equal days.
      Array.Sort(ret);
      if(bProgressivo)
      {
        // Calcolo totali progressivi
        for (int j=ret.Length; j>1; j--)
        {
          for (int k=1; k<j; k++) ret[j - 1].Item2 += ret[k - 1].Item2;
        }
      }
      return ret;
    }
    /// <summary>
    /// Overview below applies to this property block: each property maps one named variable, and no
    /// property validates its input.
    /// </summary>
    [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Description("Data")]
    [Category("A) Generale")]
    public DateTime Data
    {
      get { return getVarDateTime("Data"); }
      set { setVar("Data", value); }
    } // Data
    [Description("Tipo ricavo: fatturazione o pagamento")]
    [Category("A) Generale")]
    [TypeConverter(typeof(objStringConverter))]
    public string Tipo
    {
      // Passes fatturazione, the first list entry, as the fallback value.
      get { return getCheckString("Tipo", _ListofTipo[0]); }
      set { setVar("Tipo", value); }
    } // Tipo
    /// <summary>
    /// The order matters: index 0 is the fallback in the Tipo getter, and the array is the
    /// exclusive choice list shown by the editor.
    /// </summary>
    public static string[] _ListofTipo = { "fatturazione", "pagamento" };
    [Description("Importo del pagamento (IVA e tasse comprese)")]
    [Category("A) Generale")]
    public double Importo
    {
      get { return getVarD("Importo"); }
      set { setVar("Importo", value); }
    } // Importo
    [Description("Documento di pagamento: fattura,assegno,bonifico")]
    [Category("A) Generale")]
    [TypeConverter(typeof(edsMultilineStringConverter))]
    [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string Riferimento
    {
      get { return getVarS("Riferimento"); }
      set { setVar("Riferimento", value); }
    } // Riferimento

    #region Dato jolly string
    private class objStringConverter : System.ComponentModel.StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        // Offers the list only for properties whose name starts with Tipo; any other property gets
        // no list.
        if (context.PropertyDescriptor.Name.StartsWith("Tipo")) return new StandardValuesCollection(_ListofTipo);
        else return null;
      }
    }
    #endregion // Dato jolly string definition
  }
}
