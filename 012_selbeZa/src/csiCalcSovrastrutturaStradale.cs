/*
 * Computes the thickness of a road pavement from the vehicle weight, the two semi-axes of the
 * wheel contact area, a pressure ratio and the bearing capacity of the subgrade. Inputs and
 * results are named variables read with getVarD and written with setVar, so the property grid and
 * the calculation share one store. The results QRuota, SpessoreTot and SpessoreFond have no
 * setters: they are written only by recalc, so they hold stale or default values until recalc has
 * run.
 */
namespace selbeZa
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  public class csiCalcSovrastrutturaStradale : csiCalcObject
  {
    #region constructors
    private const string catStrada = "B) Sovrastruttura stradale";
    /// <summary>
    /// Uses index 0 and, unlike the other two constructors, does not call init.
    /// </summary>
    public csiCalcSovrastrutturaStradale(csiComponent component) : base(component, 0)
    {
    }
    public csiCalcSovrastrutturaStradale(csiComponent component, int index) : base(component, index)
    {
      init();
    }
    public csiCalcSovrastrutturaStradale(csiComponent component, int index, bool bInit) : base(component, index)
    {
      // Lets the caller create the object without init, for example when the data are loaded
      // afterwards.
      if (bInit) init();
    }
    #endregion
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
    public override int getIcon(int mode)
    {
      return 1337;
    }
    public override string objectName()
    {
      return "CalcSovrastrutturaStradale";
    }
    public override int csiType()
    {
      return 3335;
    }
    /// <summary>
    /// Ricalcolo dello spessore della sovrastruttura
    /// per autostrade, strade extraurbane, strade urbane(?)
    /// </summary>
    public override bool recalc(string name)
    {
      double pauto = Pauto;            // Peso autoveicolo (t)
      double a = SemiasseMaggiore;    // Semiasse maggiore sezione di appoggio (cm)
      double b = SemiasseMinore;      // Semiasse minore sezione di appoggio (cm)
      double m = RappPressioni;      // Rapporto pressione max / pressione uniforme
      double p = CapQ;              // Capacità portante del terreno di sedime (daN/cm²)
      // Multiplies by 100, then by 2/3, then halves: with Pauto = 30 the chain is 30 → 3000 → 6000
      // → 2000 → 1000.
      double qRuota = pauto * 100 * 2 / 3 / 2;  // Carico di sezione d'impronta sulla ruota (kN)
      // Solves h² + 2(a + b/2)h + ab = m·q/(π·p) for its positive root; with m = 1, q = 1000, p =
      // 1, a = b = 10 this gives sqrt(318.3 − 100 + 225) − 15 ≈ 6.05. A negative radicand makes
      // Math.Sqrt return NaN, and p = 0 makes the quotient infinite.
      double h = Math.Sqrt(m * qRuota / (Math.PI * p) - a * b + Math.Pow(a + b / 2, 2)) - (a + b / 2);
      setVar("QRuota", qRuota);
      setVar("SpessoreTot", h);
      // Reads h back through the SpessoreTot property, so the line above must store it first; the
      // result is the total thickness minus the bituminous layers and can be negative if
      // BinderUsura exceeds h.
      setVar("SpessoreFond", SpessoreTot - BinderUsura);
      return true;
    }
    /// <summary>
    /// Returns the property names to hide from the editor; only Nome is listed.
    /// </summary>
    public override string[] getHideProperties()
    {
      List<string> ret = new List<string>();
      ret.Add("Nome");
      return ret.ToArray();
    }
    [SdM(uSdM.qli, uSdM.qli)]
    [DisplayName("Peso autoveicolo")]
    [Description("Peso autoveicolo")]
    [Category(catStrada)]
    public double Pauto
    {
      get { return getVarD("Pauto"); }
      set { setVar("Pauto", value); }
    } // Pauto
    [SdM(uSdM.cm, uSdM.cm)]
    [DisplayName("Binder+usura")]
    [Description("Spessore conglomerato bituminoso")]
    [Category(catStrada)]
    public double BinderUsura
    {
      get { return getVarD("BinderUsura"); }
      set { setVar("BinderUsura", value); }
    } // BinderUsura
    [SdM(uSdM.daN_cmq, uSdM.daN_cmq)]
    [DisplayName("Capacità portante terreno")]
    [Description("Capacità portante del terreno di sedime")]
    [Category(catStrada)]
    public double CapQ
    {
      get { return getVarD("CapQ"); }
      set { setVar("CapQ", value); }
    } // CapQ
    [SdM(uSdM.cm, uSdM.cm)]
    [DisplayName("Semiasse maggiore")]
    [Description("Semiasse maggiore sezione di appoggio")]
    [Category(catStrada)]
    public double SemiasseMaggiore
    {
      get { return getVarD("SemiasseMaggiore"); }
      set { setVar("SemiasseMaggiore", value); }
    } // SemiasseMaggiore
    [SdM(uSdM.cm, uSdM.cm)]
    [DisplayName("Semiasse minore")]
    [Description("Semiasse minore sezione di appoggio")]
    [Category(catStrada)]
    public double SemiasseMinore
    {
      get { return getVarD("SemiasseMinore"); }
      set { setVar("SemiasseMinore", value); }
    } // SemiasseMinore
    [DisplayName("Rapporto pressioni")]
    [Description("Rapporto pressione max/pressione uniforme")]
    [Category(catStrada)]
    public double RappPressioni
    {
      get { return getVarD("RappPressioni"); }
      set { setVar("RappPressioni", value); }
    } // RappPressioni
    [SdM(uSdM.kN, uSdM.kN)]
    [DisplayName("Carico sezione impronta ruota")]
    [Description("Carico della sezione di impronta sulla ruota")]
    [Category(catStrada)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double QRuota
    {
      // Written by recalc from Pauto; setting Pauto alone does not update it.
      get { return getVarD("QRuota"); }
    } // QRuota
    [SdM(uSdM.cm, uSdM.cm)]
    [DisplayName("Spessore totale")]
    [Description("Spessore totale sovrastruttura arrotondato")]
    [Category(catStrada)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double SpessoreTot
    {
      // Holds the unrounded h from recalc, in cm.
      get { return getVarD("SpessoreTot"); }
    } // SpessoreTot
    [SdM(uSdM.cm, uSdM.cm)]
    [DisplayName("Spessore fondazione")]
    [Description("Spessore di fondazione in misto")]
    [Category(catStrada)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double SpessoreFond
    {
      get { return getVarD("SpessoreFond"); }
    } // SpessoreFond
    #region Dato jolly string
    private class objStringConverter : System.ComponentModel.StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        return null;
      }
    }
    #endregion // Dato jolly string definition
  }
} // selbeZa.csiCalcSovrastrutturaStradale
