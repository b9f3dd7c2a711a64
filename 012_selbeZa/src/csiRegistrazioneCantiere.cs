// Building-site records: hours of a worker (type 365), materials (366) and equipment (367) used on a day; the total
// cost is quantity by unit cost.
using System;

namespace selbeZa
{
  /// <summary>
  /// A worker's time on one day: the date, the worker's name, and hours split three ways. Unlike
  /// the material and equipment records below, it has no cost total.
  /// </summary>
  public class csiRegistrazioneAddettoCantiere : csiObject
  {
    public csiRegistrazioneAddettoCantiere(csiComponent component) : base(component, 0) { }
    public csiRegistrazioneAddettoCantiere(csiComponent component, int index) : base(component, index) { }
    public override string objectName() { return "RegistrazioneAddettoCantiere"; }
    public override int csiType() { return 365; }

    public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
    public string Addetto { get { return getVarS("Addetto"); } set { setVar("Addetto", value); } }
    /// <summary>Ore ordinarie, straordinarie, di assenza.</summary>
    public double hOrd { get { return getVarD("hOrd"); } set { setVar("hOrd", value); } }
    public double hStr { get { return getVarD("hStr"); } set { setVar("hStr", value); } }
    public double hAss { get { return getVarD("hAss"); } set { setVar("hAss", value); } }
  }

  /// <summary>
  /// A material used on one day, with its quantity Qta, its unit cost Costo and a derived total.
  /// </summary>
  public class csiRegistrazioneMaterialeCantiere : csiObject
  {
    public csiRegistrazioneMaterialeCantiere(csiComponent component) : base(component, 0) { }
    public csiRegistrazioneMaterialeCantiere(csiComponent component, int index) : base(component, index) { }
    public override string objectName() { return "RegistrazioneMaterialeCantiere"; }
    public override int csiType() { return 366; }

    public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
    public string Materiale { get { return getVarS("Materiale"); } set { setVar("Materiale", value); } }
    public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
    public double Qta { get { return getVarD("Qta"); } set { setVar("Qta", value); } }
    public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }
    /// <summary>
    /// Computed on every read and never stored, so it always follows Qta and Costo. For example,
    /// Qta 12 at Costo 3.5 gives 42. It has no setter.
    /// </summary>
    public double CostoTot { get { return Qta * Costo; } }
  }

  /// <summary>
  /// Equipment used on one day; Udm holds the unit in which Qta is counted.
  /// </summary>
  public class csiRegistrazioneAttrezzaturaCantiere : csiObject
  {
    public csiRegistrazioneAttrezzaturaCantiere(csiComponent component) : base(component, 0) { }
    public csiRegistrazioneAttrezzaturaCantiere(csiComponent component, int index) : base(component, index) { }
    public override string objectName() { return "RegistrazioneAttrezzaturaCantiere"; }
    public override int csiType() { return 367; }

    public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
    public string Attrezzatura { get { return getVarS("Attrezzatura"); } set { setVar("Attrezzatura", value); } }
    public string Udm { get { return getVarS("Udm"); } set { setVar("Udm", value); } }
    public double Qta { get { return getVarD("Qta"); } set { setVar("Qta", value); } }
    public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }
    /// <summary>
    /// Same derivation as for materials, with no rounding: for example, 8 units at 25 each give
    /// 200.
    /// </summary>
    public double CostoTot { get { return Qta * Costo; } }
  }
}
