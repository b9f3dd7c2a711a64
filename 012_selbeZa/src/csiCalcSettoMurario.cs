/*
 * Models a masonry wall pier (setto murario) and runs its in-plane combined bending and shear
 * check. Geometry, loads and masonry properties are stored as named variables through get/setVar.
 * recalc copies them into the EdiMur SettoMurario and TipoMuratura types, runs
 * EdiMur.verificaSettoNelPiano for the seismic SLV combination, and writes stiffness, ultimate
 * values, design actions, utilisation and verdict back as variables. These are shown by read-only
 * properties and by the tooltip. checkMateriali derives design strengths and moduli from the
 * linked tipologia, and the static add creates a pier tied to a wall.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;

namespace selbeZa {
  public class csiCalcSettoMurario : csiCalcObject {
    public const string catGeometria = "B) Geometria";
    public const string catMuratura = "C) Caratteristiche muratura";
    public const string catCarichi = "D) Carichi";
    public const string catResistenza = "E) Rigidezza e resistenza";
    public const string catRisultati = "R) Risultati";
    public const string catVerifichePiano = "V) Verifiche a pressoflessione e taglio nel piano";
    /// <summary>
    /// This constructor does not call init, while the index overload always does and the bool
    /// overload does so on request.
    /// </summary>
    public csiCalcSettoMurario(csiComponent component) : base(component, 0) {
    }
    public csiCalcSettoMurario(csiComponent component, int index) : base(component, index) {
      init();
    }
    public csiCalcSettoMurario(csiComponent component, int index, bool bInit) : base(component, index) {
      if (bInit) init();
    }
    public override void setDefault() {
      base.setDefault();
    }
    public override void init() {
      base.init();
    }
    public override string objectName() {
      return "CalcSettoMurario";
    }
    public override int csiType() {
      // The type code is the plain pier type, the same one add uses to fetch its template object.
      return (int)csiOT.SettoMurario;
    }
    public override int getIcon(int mode) {
      return 128;
    }
    /// <summary>
    /// The extra lines depend on the view mode name; any other mode shows only
    /// "CalcSettoMurario.&lt;Nome&gt;". Values use at most two decimals, so L = 4.5 shows as
    /// "L=4.5" and K = 1234.567 as "K=1234.57".
    /// </summary>
    public override string getTooltip(csiDrawMode mode) {
      string text = objectName() + "." + Nome;
      if (mode.viewmodeName=="Geometria setti") {
        text += "\r\n" + string.Format("L={0:0.##} A={1:0.##}", L, A);
        text += "\r\n" + string.Format("K={0:0.##}", K);
        text += "\r\n" + string.Format("Peso={0:0.##} Q={1:0.##}", GG, Q);
      } else if (mode.viewmodeName == "Verifiche nel piano") {
        text += "\r\n" + string.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned, Med, Ved);
        text += "\r\n" + string.Format("Impegno={0:0.##}", Impegno);
        text += "\r\n" + Verifica;
      }
      return text;
    }
    /// <summary>
    /// Nome is hidden from the property grid because add generates it.
    /// </summary>
    public override string[] getHideProperties() {
      List<string> prop = new List<string>(base.getHideProperties());
      prop.Add("Nome");
      return prop.ToArray();
    }
    public override Dictionary<string,csiActionCommand> getCommands() {
      Dictionary<string, csiActionCommand> dict = base.getCommands();
      if (dict == null) dict = new Dictionary<string, csiActionCommand>();
      return dict;
    }  
    /// <summary>
    /// Takes the type's object at index 0 as a template. It gives it a new data row and defaults,
    /// then names it with the next free name for the prefix "&lt;wall name&gt;-" (or "-" with no
    /// wall). With wall "M1" the prefix is "M1-". Muro and Piano are set only when a wall is given.
    /// L, H and Lp are written directly, and the object is then registered with the component.
    /// </summary>
    public static csiSettoMurario add(csiComponent component, csiMuro muro, double x, double L, double H, double Lp) {
      csiSettoMurario set1 = (csiSettoMurario)component.getObject((int)csiOT.SettoMurario, 0);
      set1.createDataRow();
      set1.setDefault();
      set1.Nome = component.getNextName((int)csiOT.SettoMurario, (muro != null ? muro.Nome : "") + "-");
      if (muro != null) {
        set1.Muro = muro.Nome;
        set1.Piano = muro.getPiano();
      }
      set1.setVar("L", L);
      set1.setVar("H", H);
      set1.setVar("Lp", Lp);
      component.addNewObject(set1);
      return set1;
    }
    /// <summary>
    /// Runs only when a tipologia is linked. The strengths are divided by fc and the moduli are
    /// also multiplied by rf. Because * and / bind left to right, E = ((cm·E)/fc)·rf. With cm = 1,
    /// fc = 1.35, rf = 0.5 and E = 1500, this gives about 555.6. The results go to tod, fd, G and
    /// E; recalc later overwrites tod and fd with EdiMur's values.
    /// </summary>
    public void checkMateriali(double cm, double fc, double rf) {
      csiTipologia tipology = getTipologia();
      if (tipology != null) {
        double tod = cm * tipology.getParameter("tau0") / fc;
        double fd= cm * tipology.getParameter("fm") / fc;
        double E = cm * tipology.getParameter("E") / fc*rf;
        double G = cm * tipology.getParameter("G") / fc*rf;
        setVarD("tod", tod);
        setVarD("fd", fd);
        setVarD("G", G);
        setVarD("E", E);
      }
    }
    /// <summary>
    /// Skips the calculation when the object is just created, when only the description changed, or
    /// when no name is given. Otherwise it always recomputes everything and returns true.
    /// </summary>
    public override bool recalc(string name) {
      if (name.Equals("@create") || name == "Descrizione" || name == "") {
        return true;
      }
      //calcoli
      EdiMur.TipoMuratura tmur = new EdiMur.TipoMuratura("M1",0, ps, fm, tau0, E, G);
      EdiMur.SettoMurario set1 = new EdiMur.SettoMurario(0, L, t);
      // A single height H is used for all three of the pier's height fields.
      set1.h = set1.h1 = set1.h2 = H;
      // Loads go into slot 1 of the EdiMur arrays, while the results used below are read from slot
      // 0.
      const int StatoLimite = 1;
      const int VerticalAction = 0;
      set1.Nbalc[StatoLimite] = Qb;
      set1.N2d[StatoLimite] = Qs;
      set1.Nt[StatoLimite] = Q;
      set1.V[StatoLimite] = Vt;
      // set1 is passed by ref, so the check fills its result arrays in place before they are read
      // back.
      EdiMur.verificaSettoNelPiano(EdiMur.combinazione.sismica_SLV, ref set1,tmur, 2.16);
      setVar("GG", set1.Pp[StatoLimite]);
      setVar("N", set1.Nb[StatoLimite]);
      setVar("K", set1.Kx);
      setVar("Vu", set1.Vt[VerticalAction]);
      setVar("Mu", set1.Mu[VerticalAction]);
      setVar("tod", set1.fvd);
      setVar("fd", set1.fmd);
      setVar("B", set1.Zc[VerticalAction]);
      setVar("Ned", set1.Ned[VerticalAction]);
      setVar("Ved", set1.Ved[VerticalAction]);
      setVar("Med", set1.Med[VerticalAction]);
      setVar("Ved", set1.Ved[VerticalAction]);
      setVar("Impegno", set1.TSF[VerticalAction]);
      setVar("Verifica", set1.verifiche[VerticalAction]);
      return true;
    }
    /// <summary>
    /// Read-only; it holds the stiffness Kx last written by recalc.
    /// </summary>
    [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
    [DisplayName("Rigidezza")]
    [Description("Rigidezza")]
    [Category(catResistenza)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double K {
      get {
        return getVarD("K");
      }
    }
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Lunghezza")]
    [Description("Lunghezza del setto")]
    [Category(catGeometria)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double L {
      get {
        return getVarD("L");  
      }
      set {
        setVar("L", value);
      }
    }
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Altezza")]
    [Description("Altezza del setto")]
    [Category(catGeometria)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double H {
      get {
        return getVarD("H");
      }
      set {
        setVar("H", value);
      }
    }
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Spessore")]
    [Description("Spessore del setto")]
    [Category(catGeometria)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double t {
      get {
        return getVarD("t");
      }
      set {
        setVar("t", value);
      }
    }
    /// <summary>
    /// Computed on read as L·t, stored under "A" and returned; L = 4 and t = 0.3 give 1.2.
    /// </summary>
    [SdMAttribute(uSdM.mq, uSdM.mq)]
    [DisplayName("Area in pianta")]
    [Description("Area in pianta del setto")]
    [Category(catGeometria)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double A {
      get {
        return setVarD("A",L * t); 
      }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Carico muro")]
    [Description("Carico totale sul muro")]
    [Category(catCarichi)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Q {
      get {
        return getVarD("Q");
      }
      set {
        setVar("Q",value);
      }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Carico solai")]
    [Description("Carico dovuto ai solai")]
    [Category(catCarichi)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qs {
      get {
        return getVarD("Qs");
      }
      set {
        setVar("Qs", value);
      }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Carico balconi")]
    [Description("Carico dovuto ai balconi")]
    [Category(catCarichi)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qb {
      get {
        return getVarD("Qb");
      }
      set {
        setVar("Qb", value);
      }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Peso proprio fascia")]
    [Description("Peso proprio della fascia di piano")]
    [Category(catCarichi)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double P {
      get {
        return getVarD("P");
      }
      set {
        setVar("P", value);
      }
    }
    /// <summary>
    /// Read-only, filled by recalc from the pier's Pp value in slot 1.
    /// </summary>
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Peso proprio setto")]
    [Description("Peso proprio del setto murario: 1/2")]
    [Category(catCarichi)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double GG {
      get { return getVarD("GG"); }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Sforzo normale")]
    [Description("Sforzo normale")]
    [Category(catCarichi)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double N {
      get {
        return getVarD("N");
      }
    }
    [SdMAttribute(uSdM.MPa, uSdM.MPa)]
    [DisplayName("Resistenza a taglio")]
    [Description("Resistenza media a taglio della muratura")]
    [Category(catResistenza)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double tod {
      get {
        return getVarD("tod");
      }
    }
    [SdMAttribute(uSdM.MPa, uSdM.MPa)]
    [DisplayName("Resistenza a compressione")]
    [Description("Resistenza media a compressione della muratura")]
    [Category(catResistenza)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double fd {
      get {
        return getVarD("fd");
      }
    }
    /// <summary>
    /// N/A, stored under "sigma" on every read, and 0 when the area is not positive. N = 120 with A
    /// = 1.2 gives 100.
    /// </summary>
    [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
    [DisplayName("Tensione normale")]
    [Description("Tensione normale al setto")]
    [Category(catResistenza)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double sigma {
      get {
        double v=0.0;
        if (A > 0) v = N / A;
        return setVarD("sigma", v);
      }
    }

    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Azione tagliante")]
    [Description("Azione tagliante")]
    [Category(catCarichi)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Vt {
      get     {
        return getVarD("Vt");
      }
      set {
        setVar("Vt",value);
      }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Taglio ultimo")]
    [Description("Taglio ultimo")]
    [Category(catResistenza)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Vu {
      get
      {
        return getVarD("Vu");
      }
    }
    [SdMAttribute(uSdM.kNm, uSdM.kNm)]
    [DisplayName("Momento ultimo")]
    [Description("Momento ultimo")]
    [Category(catResistenza)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Mu {
      get
      {
        return getVarD("Mu");
      }
    }

    [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
    [DisplayName("Peso specifico")]
    [Description("Peso specifico")]
    [Category(catMuratura)]
    public double ps {
      get {
        return getVarD("ps");
      }
      set {
        setVar("ps",value);
      }
    }
    [SdMAttribute(uSdM.MPa, uSdM.MPa)]
    [DisplayName("Resistenza a compressione")]
    [Description("Resistenza a compressione media")]
    [Category(catMuratura)]
    public double fm {
      get { return getVarD("fm"); }
      set { setVar("fm", value); }
    }
    [SdMAttribute(uSdM.MPa, uSdM.MPa)]
    [DisplayName("Resistenza a taglio")]
    [Description("Resistenza a taglio media")]
    [Category(catMuratura)]
    public double tau0 {
      get { return getVarD("tau0"); }
      set { setVar("tau0", value); }
    }
    [SdMAttribute(uSdM.MPa, uSdM.MPa)]
    [DisplayName("Modulo E")]
    [Description("Modulo di elasticità normale")]
    [Category(catMuratura)]
    public double E {
      get { return getVarD("E"); }
      set { setVar("E", value); }
    }
    [SdMAttribute(uSdM.MPa, uSdM.MPa)]
    [DisplayName("Modulo G")]
    [Description("Modulo di elasticità tangenziale")]
    [Category(catMuratura)]
    public double G {
      get { return getVarD("G"); }
      set { setVar("G",value); }
    }
    /// <summary>
    /// Read from the Zc result in slot 0.
    /// </summary>
    [DisplayName("L'/L")]
    [Description("Rapporto tra la zona compressa e la lunghezza del setto\nSe è pari a 1 il setto è totalmente compresso")]
    [Category(catVerifichePiano)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double B {
      get {
        return getVarD("B");
      }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Ned")]
    [Description("Valore dello sforzo normale di progetto")]
    [Category(catVerifichePiano)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Ned {
      get {
        return getVarD("Ned");
      }
    }
    [SdMAttribute(uSdM.kN, uSdM.kN)]
    [DisplayName("Ved")]
    [Description("Valore del taglio di progetto")]
    [Category(catVerifichePiano)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Ved {
      get {
        return getVarD("Ved");
      }
    }
    [SdMAttribute(uSdM.kNm, uSdM.kNm)]
    [DisplayName("Med")]
    [Description("Valore del momento di progetto")]
    [Category(catVerifichePiano)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Med {
      get {
        return getVarD("Med");
      }
    }
    /// <summary>
    /// Taken from the TSF result in slot 0.
    /// </summary>
    [DisplayName("Impegno")]
    [Description("Valore dell'impegno")]
    [Category(catVerifichePiano)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Impegno {
      get {
        return getVarD("Impegno");
      }
    }
    /// <summary>
    /// Text verdict from the check, appended as the last tooltip line in "Verifiche nel piano"
    /// mode.
    /// </summary>
    [DisplayName("Verifica")]
    [Description("Stato della verifica")]
    [Category(catVerifichePiano)]
    public string Verifica {
      get {
        return getVarS("Verifica");
      }
    }
    private class objStringConverter : StringConverter {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
        return true;
      }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
        return true;
      }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
        return null;
      }
    }
  }
}
