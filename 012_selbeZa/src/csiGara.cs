/*
 * Holds the settings of a tender as named values stored through the base object's getVar and
 * setVar, shows them in a property grid, and picks a winning participant by one of two criteria:
 * lowest price, where offers are ranked by Ribasso against an anomaly threshold, or most
 * advantageous offer, where technical, time and price scores are added. The grid gets its
 * drop-down choices from GareStringConverter, and getHideProperties hides the fields of the
 * criterion not chosen. The Calcola command goes through recalc, which first runs check to load
 * participants, commissioners and technical elements into private arrays that the calc and crea
 * methods then read, so check must run before them. Reset clears results, two numbered actions
 * create score records to fill in, and printDocument renders an award report or a
 * pairwise-comparison matrix from a docx template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Drawing.Design;

namespace selbeZa
{
  /// <summary>
  /// Tender object. Its results are written back as stored values by the calc methods rather than
  /// computed in getters, except the Num counts, which are recounted on each read.
  /// </summary>
  public class csiGara : csiObject
  {
    /// <summary>
    /// Criteria offered for Criterio. recalc compares with entry 0 to run calcPrezzoMinimo and with
    /// entry 1 to run calcOffertaEconomica, while getHideProperties and printVerbaleAggiudicazione
    /// test the substrings "basso", "vantaggiosa" and "Offerta", so editing these texts changes
    /// both which fields show and which calculation runs.
    /// </summary>
    public static string[] _ListofCriteri = { "Prezzo più basso", "Offerta economicamente più vantaggiosa" };
    public static string[] _ListofMetodi = { "Aggregativo-compensatore" };
    /// <summary>
    /// Choices for AssegnaCoefficienti. calcPunteggioOffertaTecnica runs the pairwise calculation
    /// when ExtStrings.indexOf returns 1 for the chosen text, and calcDiscrezionale otherwise; the
    /// callers in this class use that result as a 1-based position, with 0 when the text is not
    /// found.
    /// </summary>
    public static string[] _ListofCriterioCoefficienti = { "Confronto a coppie", "Discrezionale" };

    /// <summary>
    /// Price formulas in display form. The 1-based position of FormulaPrezzo in this array is the
    /// case number calcPunteggioOffertaEconomica evaluates, so the order matters. The array is
    /// static, shared by every instance, and ExecuteAction replaces it with the output of
    /// getFormulePrezzo, which keeps the same order with numbers filled in.
    /// </summary>
    public static string[] _ListofFormulePrezzo = { "Pb-k*Pb[Pmax-Pi]/[Pmax-Pmin]", "Pb-k*Pb*[Pi-Pmin]/[Pmax-Pmin]", "Pb-k*Pb*[Pi-Pmin]/[BA-Pmin]", "Pb*Pmin/Pi", "Pb*[1+(Pmax/BA)]/[1+Pi/BA]", "[BA+Pmin]/[BA+Pi]" };
    /// <summary>
    /// Time formula, replaced by getFormuleTempo with Durata filled in; position 1 is case 1 in
    /// calcPunteggioOffertaTempo.
    /// </summary>
    public static string[] _ListofFormuleTempo = { "(BA-Ti)/(BA-Tmin)" };

    /// <summary>
    /// Turns the string properties tagged with it into drop-down lists, picking the list by
    /// property name.
    /// </summary>
    public class GareStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        // Exclusive means the grid accepts only values from the list, with no free text.
        return true;
      }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        // Reads the static arrays at call time, so lists rebuilt by ExecuteAction appear the next
        // time a drop-down opens; any other property name gets null.
        if (context.PropertyDescriptor.Name == "Metodo")
          return new StandardValuesCollection(_ListofMetodi);
        else if (context.PropertyDescriptor.Name == "Criterio")
          return new StandardValuesCollection(_ListofCriteri);
        else if (context.PropertyDescriptor.Name == "FormulaPrezzo")
          return new StandardValuesCollection(_ListofFormulePrezzo);
        else if (context.PropertyDescriptor.Name == "FormulaTempo")
          return new StandardValuesCollection(_ListofFormuleTempo);
        else if (context.PropertyDescriptor.Name == "AssegnaCoefficienti")
          return new StandardValuesCollection(_ListofCriterioCoefficienti);
        else
          return null;
      }
    };

    /// <summary>
    /// Category titles for the grid; the leading letters keep them in A, B, C, R order when sorted
    /// by name.
    /// </summary>
    private const string catAppalto = "A) Appalto";
    private const string catPrezzoMinimo = "B) Prezzo più basso";
    private const string catOffertaEconomica = "C) Offerta economicamente più vantaggiosa";
    private const string catRiepilogo = "R) Riepilogo";

    /// <summary>
    /// Working arrays shared by the calc and crea methods. check fills partecipanti on each call,
    /// but commissari and elementi only when Criterio is the second criterion; until then they are
    /// null.
    /// </summary>
    private csiObject[] commissari = null;
    private csiObject[] partecipanti = null;
    private csiObject[] elementi = null;
    /// <summary>
    /// punteggi is loaded by calcPunteggioOffertaTecnica after the technical score records are
    /// rebuilt; punteggiCoppie by calcPunteggiACoppie from the pair records.
    /// </summary>
    private csiObject[] punteggi = null;
    private csiObject[] punteggiCoppie = null;

    #region COSTRUTTORE_PROPERTY
    /// <summary>
    /// Edited through edsFindObjectEditor; find supplies the name from the chosen csiAnagrafica
    /// record and writes the four hidden address fields below.
    /// </summary>
    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [DescriptionAttribute("Ente")]
    [CategoryAttribute(catAppalto)]
    public string Ente { get { return getVarS("Ente"); } set { setVar("Ente", value); } }
    /// <summary>
    /// Read-only and hidden; written only by find when Ente is chosen.
    /// </summary>
    [DescriptionAttribute("Indirizzo")]
    [CategoryAttribute("B) Posizione"), Browsable(false)]
    public string EnteIndirizzo { get { return getVarS("EnteIndirizzo"); } }
    [DescriptionAttribute("Comune")]
    [CategoryAttribute("A) Generale"), Browsable(false)]
    public string EnteComune { get { return getVarS("EnteComune"); } }
    [DescriptionAttribute("Provincia")]
    [CategoryAttribute("B) Posizione"), Browsable(false)]
    public string EnteProvincia { get { return getVarS("EnteProvincia"); } }
    [DescriptionAttribute("CAP")]
    [CategoryAttribute("B) Posizione"), Browsable(false)]
    public string EnteCAP { get { return getVarS("EnteCAP"); } }

    [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(edsMultilineStringConverter))]
    [DescriptionAttribute("Oggetto")]
    [CategoryAttribute(catAppalto)]
    public string Oggetto { get { return getVarS("Oggetto"); } set { setVar("Oggetto", value); } }

    [DescriptionAttribute("C.I.G.")]
    [CategoryAttribute(catAppalto)]
    public string CIG { get { return getVarS("CIG"); } set { setVar("CIG", value); } }
    [DescriptionAttribute("C.U.P.")]
    [CategoryAttribute(catAppalto)]
    public string CUP { get { return getVarS("CUP"); } set { setVar("CUP", value); } }
    [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
    [DisplayName("Data")]
    [DescriptionAttribute("Data di scadenza")]
    [CategoryAttribute(catAppalto)]
    public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }

    /// <summary>
    /// Read through getCheckString with _ListofCriteri[0] as the default. Changing it switches the
    /// field set returned by getHideProperties, and a recalc named _CRITERIO resets Aggiudicatario.
    /// </summary>
    [DisplayName("Criterio selezione offerta")]
    [DescriptionAttribute("Criterio di selezione della migliore offerta")]
    [CategoryAttribute(catAppalto)]
    [TypeConverter(typeof(GareStringConverter))]
    [Refresh(true, false, false)]
    public string Criterio { get { return getCheckString("Criterio", _ListofCriteri[0]); } set { setVar("Criterio", value); } }
    [Range("[1000;10000000]")]
    [DisplayName("Lavori a corpo")]
    [DescriptionAttribute("Importo lavori a corpo [euro]")]
    [CategoryAttribute(catAppalto)]
    public double ImportoLavCorpo { get { return getVarD("ImportoLavCorpo"); } set { setVarRange("ImportoLavCorpo", value); } }
    [Range("[1000;10000000]")]
    [DisplayName("Lavori a misura")]
    [DescriptionAttribute("Importo lavori a misura [euro]")]
    [CategoryAttribute(catAppalto)]
    public double ImportoLavMisura { get { return getVarD("ImportoLavMisura"); } set { setVarRange("ImportoLavMisura", value); } }
    [Range("[1000;10000000]")]
    [DisplayName("Lavori per la sicurezza")]
    [DescriptionAttribute("Importo lavori per la sicurezza [euro]")]
    [CategoryAttribute(catAppalto)]
    public double ImportoLavSicurezza { get { return getVarD("ImportoLavSicurezza"); } set { setVarRange("ImportoLavSicurezza", value); } }
    /// <summary>
    /// BA in the price formulas. A recalc named ImportoGara resets Aggiudicatario, and an action-99
    /// change to it rebuilds _ListofFormulePrezzo with the new amount.
    /// </summary>
    [Range("[1000;10000000]")]
    [DisplayName("Importo a base di gara")]
    [DescriptionAttribute("Importo a base di gara [euro]")]
    [CategoryAttribute(catAppalto)]
    public double ImportoGara { get { return getVarD("ImportoGara"); } set { setVarRange("ImportoGara", value); } }
    /// <summary>
    /// Tender duration in days; used as Ti in calcPunteggioOffertaTempo and written into the time
    /// formula by getFormuleTempo.
    /// </summary>
    [Range("[10;1000]")]
    [DescriptionAttribute("Durata dell'appalto [giorni]")]
    [CategoryAttribute(catAppalto)]
    public int Durata { get { return getVarI("Durata"); } set { setVarRange("Durata", value); } }

    /// <summary>
    /// Written by calcPrezzoMinimo and zeroed by reset; having no setter, it shows read-only in the
    /// grid.
    /// </summary>
    [DisplayName("Numero di offerte")]
    [DescriptionAttribute("Numero di offerte selezionate")]
    [CategoryAttribute(catPrezzoMinimo)]
    public int nOfferte { get { return getVarI("nOfferte"); } }
    /// <summary>
    /// Sum over every entry of the Ribasso-ordered valid list not marked Escluso, including those
    /// marked Anomalo by the 10% trim.
    /// </summary>
    [DisplayName("Somma ribassi")]
    [DescriptionAttribute("Somma dei ribassi relativi alle offerte non escluse")]
    [CategoryAttribute(catPrezzoMinimo)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Decimal(4)]
    public double sommaRibassi { get { return getVarD("sommaRibassi"); } }
    [DisplayName("Media ribassi")]
    [DescriptionAttribute("Media aritmetica dei ribassi relativi alle offerte non escluse")]
    [CategoryAttribute(catPrezzoMinimo)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Decimal(4)]
    public double mediaRibassi { get { return getVarD("mediaRibassi"); } }
    /// <summary>
    /// Average excess over mediaRibassi of the offers still Valido and above it; 0 when none is
    /// above.
    /// </summary>
    [DisplayName("Media scarti")]
    [DescriptionAttribute("Media aritmetica degli scarti relativi alle offerte non escluse")]
    [CategoryAttribute(catPrezzoMinimo)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Decimal(4)]
    public double mediaScarti { get { return getVarD("mediaScarti"); } }
    /// <summary>
    /// mediaRibassi plus mediaScarti; offers still Valido above it become Anomalo.
    /// </summary>
    [DisplayName("Soglia anomalia")]
    [DescriptionAttribute("Soglia di anomalia")]
    [CategoryAttribute(catPrezzoMinimo)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Decimal(4)]
    public double sogliaAnomalia { get { return getVarD("sogliaAnomalia"); } }
    /// <summary>
    /// Ribasso of the winner, set by either calculation.
    /// </summary>
    [DisplayName("Ribasso aggiudicato")]
    [DescriptionAttribute("Ribasso offerto dalla ditta aggiudicataria")]
    [CategoryAttribute(catPrezzoMinimo)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Decimal(4)]
    public double ribassoAggiudicato { get { return getVarD("ribassoAggiudicato"); } }

    [DisplayName("Metodo di calcolo")]
    [DescriptionAttribute("Metodo di calcolo dell'offerta tecnica")]
    [CategoryAttribute(catOffertaEconomica)]
    [TypeConverter(typeof(GareStringConverter))]
    public string Metodo { get { return getCheckString("Metodo", _ListofMetodi[0]); } set { setVar("Metodo", value); } }
    /// <summary>
    /// The first choice runs calcPunteggiACoppie, any other calcDiscrezionale.
    /// </summary>
    [DisplayName("Assegnazione coefficienti")]
    [DescriptionAttribute("Criterio di assegnazione dei coefficienti")]
    [CategoryAttribute(catOffertaEconomica)]
    [TypeConverter(typeof(GareStringConverter))]
    public string AssegnaCoefficienti { get { return getCheckString("AssegnaCoefficienti", _ListofCriterioCoefficienti[0]); } set { setVar("AssegnaCoefficienti", value); } }
    /// <summary>
    /// check requires it to equal the total Punti of the technical elements, and OffertaTecnica +
    /// OffertaTempo + OffertaEconomica to be 100.
    /// </summary>
    [Range("[0;100]")]
    [DisplayName("Punteggio max offerta tecnica")]
    [DescriptionAttribute("Punteggio max dell'offerta tecnica")]
    [CategoryAttribute(catOffertaEconomica)]
    public int OffertaTecnica { get { return getVarI("OffertaTecnica"); } set { setVarRange("OffertaTecnica", value); } }
    /// <summary>
    /// Counts toward the total of 100 in check; an action-99 change to it or to Durata rebuilds the
    /// time formula.
    /// </summary>
    [Range("[0;100]")]
    [DisplayName("Punteggio max offerta tempo")]
    [DescriptionAttribute("Punteggio max dell'offerta tempo")]
    [CategoryAttribute(catOffertaEconomica)]
    public int OffertaTempo { get { return getVarI("OffertaTempo"); } set { setVarRange("OffertaTempo", value); } }
    [DisplayName("Formula per il punteggio del tempo")]
    [DescriptionAttribute("Formula per il punteggio del tempo")]
    [CategoryAttribute(catOffertaEconomica)]
    [TypeConverter(typeof(GareStringConverter))]
    public string FormulaTempo { get { return getCheckString("FormulaTempo", _ListofFormuleTempo[0]); } set { setVar("FormulaTempo", value); } }
    /// <summary>
    /// Pb in the price formulas; an action-99 change to it, to k or to ImportoGara rebuilds the
    /// price formulas.
    /// </summary>
    [Range("[0;100]")]
    [DisplayName("Punteggio max dell'offerta economica")]
    [DescriptionAttribute("Punteggio max dell'offerta economica")]
    [CategoryAttribute(catOffertaEconomica)]
    public int OffertaEconomica { get { return getVarI("OffertaEconomica"); } set { setVarRange("OffertaEconomica", value); } }
    [DisplayName("Formula per il punteggio del prezzo")]
    [DescriptionAttribute("Formula per il punteggio del prezzo")]
    [CategoryAttribute(catOffertaEconomica)]
    [TypeConverter(typeof(GareStringConverter))]
    public string FormulaPrezzo { get { return getCheckString("FormulaPrezzo", _ListofFormulePrezzo[0]); } set { setVar("FormulaPrezzo", value); } }
    /// <summary>
    /// Passed to calcPunteggioOffertaEconomica and shown in getFormulePrezzo; when it is 0, the
    /// displayed formulas drop the k term.
    /// </summary>
    [Range("[0;1]")]
    [DisplayName("\"Coefficiente della formula del prezzo")]
    [DescriptionAttribute("Coefficiente della formula del prezzo")]
    [CategoryAttribute(catOffertaEconomica)]
    public double k { get { return getVarD("k"); } set { setVarRange("k", value); } }
    /// <summary>
    /// Each read counts the participant records and stores the count through setVarI, whose result
    /// is returned, so reading it also writes the stored value.
    /// </summary>
    [DisplayName("Partecipanti")]
    [DescriptionAttribute("Numero di partecipanti")]
    [CategoryAttribute(catRiepilogo)]
    public int NumPartecipanti { get { return setVarI("NumPartecipanti", component.getDataCount(csiType_Partecipante)); } }
    [DisplayName("Commissari")]
    [DescriptionAttribute("Numero di commissari")]
    [CategoryAttribute(catRiepilogo)]
    public int NumCommissari { get { return setVarI("NumCommissari", component.getDataCount(csiType_Commissario)); } }
    [DisplayName("Elementi dell'offerta tecnica")]
    [DescriptionAttribute("Numero di elementi dell'offerta tecnica")]
    [CategoryAttribute(catRiepilogo)]
    public int NumElementiOffertaTecnica { get { return setVarI("NumElementiOffertaTecnica", component.getDataCount(csiType_ElementoOffertaTecnica)); } }


    /// <summary>
    /// Winner's name: set by find, calcPrezzoMinimo and calcOffertaEconomica, cleared by reset and
    /// set to _NON_ASSEGNATO by recalc. The hidden address fields follow it only when find sets it,
    /// or when a calculation finds a csiAnagrafica with the same Nominativo.
    /// </summary>
    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    [DescriptionAttribute("Aggiudicatario")]
    [CategoryAttribute(catRiepilogo)]
    [Refresh(true, false, false)]
    public string Aggiudicatario { get { return getVarS("Aggiudicatario"); } set { setVar("Aggiudicatario", value); } }
    [DescriptionAttribute("Indirizzo")]
    [CategoryAttribute(catRiepilogo), Browsable(false)]
    public string AggiudicatarioIndirizzo { get { return getVarS("AggiudicatarioIndirizzo"); } }
    [DescriptionAttribute("Comune")]
    [CategoryAttribute(catRiepilogo), Browsable(false)]
    public string AggiudicatarioComune { get { return getVarS("AggiudicatarioComune"); } }
    [DescriptionAttribute("Provincia")]
    [CategoryAttribute(catRiepilogo), Browsable(false)]
    public string AggiudicatarioProvincia { get { return getVarS("AggiudicatarioProvincia"); } }
    [DescriptionAttribute("CAP")]
    [CategoryAttribute(catRiepilogo), Browsable(false)]
    public string AggiudicatarioCAP { get { return getVarS("AggiudicatarioCAP"); } }

    /// <summary>
    /// Counts participant records whose Stato is "Escluso"; nothing in this class assigns that
    /// state, and calcPrezzoMinimo only skips it.
    /// </summary>
    [DisplayName("Esclusi")]
    [DescriptionAttribute("Numero di offerte escluse")]
    [CategoryAttribute(catRiepilogo)]
    public int NumEsclusi { get { return setVarI("NumEsclusi", component.getDataCount(csiType_Partecipante, "Stato", "Escluso")); } }
    /// <summary>
    /// Counts Stato "Anomalo", which the trim and the threshold in calcPrezzoMinimo assign.
    /// </summary>
    [DisplayName("Anomali")]
    [DescriptionAttribute("Numero di offerte anomale")]
    [CategoryAttribute(catRiepilogo)]
    public int NumAnomali { get { return setVarI("NumAnomali", component.getDataCount(csiType_Partecipante, "Stato", "Anomalo")); } }
    #endregion COSTRUTTORE_PROPERTY

    #region METODI_BASE
    /// <summary>
    /// The first constructor uses index 0 without init, the second always calls init, the third
    /// only when bInit is true; init has an empty body here, so they differ only in index.
    /// </summary>
    public csiGara(csiComponent component) : base(component, 0) { }
    public csiGara(csiComponent component, int index) : base(component, index) { init(); }
    public csiGara(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
    public override void setDefault()
    {
      base.setDefault();
    }
    public override void init()
    {
    }

    public override string objectName()
    {
      return "Gara";
    }
    public override int csiType()
    {
      return csiType_Gara;
    }
    /// <summary>
    /// Same icon whatever the mode.
    /// </summary>
    public override int getIcon(int mode)
    {
      return 1112;
    }
    public override bool isSingle()
    {
      return true;
    }
    /// <summary>
    /// Returns 1 for the two properties whose value find picks from the csiAnagrafica list, 0 for
    /// the rest.
    /// </summary>
    public override int getArchivioMode(string key)
    {
      if (key.Equals("Ente") || key.Equals("Aggiudicatario"))
        return 1;
      else
        return 0;
    }
    /// <summary>
    /// Builds the list from substrings of Criterio. "Prezzo più basso" contains "basso" but not
    /// "vantaggiosa", so the nine advantageous-offer fields are hidden; the other criterion hides
    /// the seven lowest-price fields; a text with neither substring hides both sets.
    /// </summary>
    public override string[] getHideProperties()
    {
      List<string> hideProperties = new List<string>();

      // Prezzo più basso
      if (!Criterio.Contains("basso"))
      {
        hideProperties.Add("nOfferte");
        hideProperties.Add("sommaRibassi");
        hideProperties.Add("mediaRibassi");
        hideProperties.Add("mediaScarti");
        hideProperties.Add("sogliaAnomalia");
        hideProperties.Add("ribassoAggiudicato");
        hideProperties.Add("NumAnomali");
      }
      // Offerta economicamente più vantaggiosa
      if (!Criterio.Contains("vantaggiosa"))
      {
        hideProperties.Add("Metodo");
        hideProperties.Add("AssegnaCoefficienti");
        hideProperties.Add("OffertaTecnica");
        hideProperties.Add("OffertaTempo");
        hideProperties.Add("FormulaTempo");
        hideProperties.Add("OffertaEconomica");
        hideProperties.Add("FormulaPrezzo");
        hideProperties.Add("k");
        hideProperties.Add("NumElementiOffertaTecnica");
      }

      return hideProperties.ToArray();
    }
    public override bool isCalcObj()
    {
      return true;
    }
    #endregion

    /// <summary>
    /// Called for the fields using edsFindObjectEditor. For Ente and Aggiudicatario it opens the
    /// csiAnagrafica selection list; on a pick it copies the four address values and returns
    /// Nominativo as the new value, and on cancel it returns "" and leaves the earlier address
    /// fields as they were. Any other field keeps its value.
    /// </summary>
    public override string find(object sender, string varname, string value)
    {
      if (varname.Equals("Ente"))
      {
        csiAnagrafica e = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", csiType_Anagrafica, "", true);
        if (e != null)
        {
          setVar("EnteIndirizzo", e.Indirizzo);
          setVar("EnteComune", e.Comune);
          setVar("EnteProvincia", e.Provincia);
          setVar("EnteCAP", e.CAP);
          return e.Nominativo;
        }
        else
          return "";
      }
      else if (varname.Equals("Aggiudicatario"))
      {
        csiAnagrafica e = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", csiType_Anagrafica, "", true);
        if (e != null)
        {
          setVar("AggiudicatarioIndirizzo", e.Indirizzo);
          setVar("AggiudicatarioComune", e.Comune);
          setVar("AggiudicatarioProvincia", e.Provincia);
          setVar("AggiudicatarioCAP", e.CAP);
          return e.Nominativo;
        }
        else
          return "";
      }
      else
        return value;
    }
    /// <summary>
    /// Builds the three commands keyed by title. ExecuteAction turns an action number back into a
    /// title through component.getCommandKey, so the titles "Reset" and "Calcola" must match the
    /// strings it tests; Dictionary.Add throws if a title repeats.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<String, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
      csiActionCommand command = null;

      command = new csiActionCommand(component, this);
      // Fixed number 6, outside the Count + 1 numbering of the other two.
      command.cmd = 6;
      command.ot_type = csiType();
      command.objID = ID;
      command.title = "Proprietà";
      command.icon = 14;
      command.bDataListView = true;
      commands.Add(command.title, command);

      //2
      command = new csiActionCommand(component, this);
      command.bSend2obj = true;
      // Count is 1 here, so Reset gets number 2.
      command.cmd = commands.Count + 1;
      command.title = "Reset";
      command.bDataEditView = true;
      command.bDataListView = true;
      command.bDataTreeView = false;
      command.bNoObjAction = true;
      command.bListAction = true;
      command.icon = 1215;
      commands.Add(command.title, command);

      //3
      command = new csiActionCommand(component, this);
      command.bSend2obj = true;
      // Count is 2 here, so Calcola gets number 3.
      command.cmd = commands.Count + 1;
      command.title = "Calcola";
      command.bDataEditView = true;
      command.bDataListView = true;
      command.bDataTreeView = false;
      command.icon = 1055;
      commands.Add(command.title, command);

      return commands;
    }
    /// <summary>
    /// Title matches are tested first; other numbers go to the switch: 1 creates the score matrix,
    /// 3 the comparison pairs, 4 does nothing, 99 handles a changed property named in param3, and
    /// anything else goes to the base class.
    /// </summary>
    public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
    {
      string key = component.getCommandKey(getCommands(), action);
      if (key == "Reset")
      {
        reset();
        return true;
      }
      else if (key == "Calcola")
      {
        recalc(_CALCOLA);
        // Shows the data editor for this object after the calculation.
        csiActionCommand.ShowDataEdit(component, this, csiType());
        return true;
      }
      switch (action)
      {
        case 1:
          creaMatricePunteggi(false);
          return true;
        case 3:
          creaCoppieDiConfronto(false);
          return true;
        case 4:
          return true;
        case 99:
          // Rebuilds the formula list from the new values while keeping the chosen position. The
          // index is read before the list is replaced, because indexOf searches the old texts:
          // with "Pb*Pmin/Pi" chosen, i is 4, and once OffertaEconomica is 30 the choice becomes
          // "30*Pmin/Pi". A value not found gives 0 and falls back to the first entry.
          if (param3.Equals("Durata") || param3.Equals("OffertaTempo"))
          {
            int i = ExtStrings.indexOf(FormulaTempo, _ListofFormuleTempo);
            _ListofFormuleTempo = getFormuleTempo();
            if (i > 0)
              FormulaTempo = _ListofFormuleTempo[i - 1];
            else
              FormulaTempo = _ListofFormuleTempo[0];
          }
          else
            if (param3.Equals("OffertaEconomica") || param3.Equals("k") || param3.Equals("ImportoGara"))
          {
            int i = ExtStrings.indexOf(FormulaPrezzo, _ListofFormulePrezzo);
            _ListofFormulePrezzo = getFormulePrezzo();
            if (i > 0)
              FormulaPrezzo = _ListofFormulePrezzo[i - 1];
            else
              FormulaPrezzo = _ListofFormulePrezzo[0];
          }
          return true;
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// Clears the award results and puts every participant back to Stato "Valido" with zero Ribasso
    /// and scores; both calculations select only participants in "Valido". The winner's address
    /// fields are not cleared.
    /// </summary>
    public void reset()
    {
      setVar("Aggiudicatario", "");
      setVar("nOfferte", 0);
      setVar("sommaRibassi", 0);
      setVar("mediaRibassi", 0);
      setVar("mediaScarti", 0);
      setVar("sogliaAnomalia", 0);
      setVar("ribassoAggiudicato", 0);

      csiObject[] objPartecipanti = component.getObjects(csiType_Partecipante);
      if (objPartecipanti != null && objPartecipanti.Length != 0)
        foreach (csiObject o in objPartecipanti)
        {
          csiPartecipanteGara p = o as csiPartecipanteGara;
          o.setVar("Stato", "Valido");
          o.setVar("Ribasso", 0);
          p.PunteggioOffertaEconomica = 0;
          p.PunteggioOffertaTecnica = 0;
          p.PunteggioOffertaTempo = 0;
          p.PunteggioTotale = 0;
        }
    }
    //Calcola le formule per il tempo
    public string[] getFormuleTempo()
    {
      // Single entry, matching the length of _ListofFormuleTempo; Durata 120 gives
      // "(120-Ti)/(120-Tmin)".
      string[] formule = new string[1];
      formule[0] = "(" + Durata.ToString() + "-Ti)/(" + Durata.ToString() + "-Tmin)";
      return formule;
    }

    //Calcola le formule per il prezzo
    public string[] getFormulePrezzo()
    {
      // Sized from the current list so each text stays at the position of its case in
      // calcPunteggioOffertaEconomica. With OffertaEconomica 30 and k 0.5, prodotto is "15" and
      // entry 0 reads "30-15*[Pmax-Pi]/[Pmax-Pmin]"; with k 0 it reads "30*[Pmax-Pi]/[Pmax-Pmin]".
      // Numbers are formatted by ToString in the current culture.
      string[] formule = new string[_ListofFormulePrezzo.Length];
      string importoGara = ImportoGara.ToString();
      string offertaEconomica = OffertaEconomica.ToString();
      string prodotto = (k * OffertaEconomica).ToString();
      if (k != 0)
      {
        formule[0] = offertaEconomica + "-" + prodotto + "*[Pmax-Pi]/[Pmax-Pmin]";
        formule[1] = offertaEconomica + "-" + prodotto + "*[Pi-Pmin]/[Pmax-Pmin]";
        formule[2] = offertaEconomica + "-" + prodotto + "*[Pi-Pmin]/[" + ImportoGara.ToString() + "-Pmin]";
      }
      else
      {
        formule[0] = offertaEconomica + "*[Pmax-Pi]/[Pmax-Pmin]";
        formule[1] = offertaEconomica + "*[Pi-Pmin]/[Pmax-Pmin]";
        formule[2] = offertaEconomica + "*[Pi-Pmin]/[" + ImportoGara.ToString() + "-Pmin]";
      }
      formule[3] = offertaEconomica + "*Pmin/Pi";
      formule[4] = offertaEconomica + "*[1+(Pmax/" + importoGara + ")]/[1+Pi/" + ImportoGara.ToString() + "]";
      formule[5] = "[" + importoGara + "+Pmin]/[" + importoGara + "+Pi]";

      return formule;
    }
    //Crea le coppie di confronto per i punteggi dell'offerta tecnica
    public void creaCoppieDiConfronto(bool bRandom)
    {
      // check loads the working arrays and stops on any message; it fills commissari and elementi
      // only under the second criterion, and the loops below read both.
      if (!check())
        return;
      string message = (!bRandom) ? "Elimino le precedenti coppie di confronto e creo le nuove coppie di confronto?" : "Elimino le precedenti coppie di confronto e creo le nuove coppie di confronto con punteggi random da 1 a 6 assegnati?";
      if (!csiActionCommand.ShowQueryYesNo(component, this, message))
        return;
      Random random = new Random();
      component.clearData(csiType_PunteggioACoppieOffertaTecnica);
      // After confirmation, all pair records are gone and one is made per commissioner, element
      // and unordered pair of participants with i before j, so 2 commissioners, 3 elements and 4
      // participants give 2·3·6 = 36 records. The sign of Punteggio tells the winner: positive for
      // PartecipanteA, negative for PartecipanteB, as calcPunteggiACoppie and
      // printMatriceTriangolare read it.
      foreach (csiObject commissario in commissari)
        foreach (csiObject elemento in elementi)
          for (int i = 1; i <= partecipanti.Length; i++)
          {
            csiObject partecipanteA = partecipanti[i - 1];
            for (int j = i + 1; j <= partecipanti.Length; j++)
            {
              if (i == j)
                continue;
              csiObject partecipanteB = partecipanti[j - 1];
              csiPunteggioACoppieOffertaTecnica cppo = new csiPunteggioACoppieOffertaTecnica(component);
              cppo.createDataRow();
              cppo.setDefault();
              cppo.Commissario = commissario.getVarS("Nominativo");
              cppo.ElementoTecnico = elemento.getVarS("Descrizione");
              cppo.PartecipanteA = partecipanteA.getVarS("Nominativo");
              cppo.PartecipanteB = partecipanteB.getVarS("Nominativo");
              if (bRandom)
              {
                // Rounding NextDouble()*6 gives 0 to 6, and the sign is flipped about half the
                // time, so random values run from -6 to 6.
                cppo.Punteggio = Math.Round(random.NextDouble() * 6);
                if (random.NextDouble() < 0.5)
                  cppo.Punteggio *= -1;
              }
              component.addNewObject(cppo);
            }
          }
      int nCoppieConfronto = component.getDataCount(csiType_PunteggioACoppieOffertaTecnica);
      csiActionCommand.ShowMessage(component, this, "Create " + nCoppieConfronto.ToString() + " coppie di confronto");
    }

    //Crea la matrice per l'assegnamento del punteggio
    public void creaMatricePunteggi(bool bRandom)
    {
      // Same guard and confirmation as creaCoppieDiConfronto, then one technical score record per
      // commissioner, element and participant: 2 commissioners, 3 elements and 4 participants give
      // 24. In random mode Punteggio is NextDouble(), in [0, 1).
      if (!check())
        return;
      string message = (!bRandom) ? "Elimino i precedenti punteggi e creo le nuove voci di punteggio?" : "Elimino i precedenti punteggi e creo le nuove voci con punteggi random tra 0 a 1 assegnati?";
      if (!csiActionCommand.ShowQueryYesNo(component, this, message))
        return;
      Random random = new Random();
      component.clearData(csiType_PunteggioOffertaTecnica);
      foreach (csiObject commissario in commissari)
      {
        foreach (csiObject elemento in elementi)
        {
          foreach (csiObject partecipante in partecipanti)
          {
            csiPunteggioOffertaTecnica po = new csiPunteggioOffertaTecnica(component);
            po.createDataRow();
            po.setDefault();
            po.Commissario = commissario.getVarS("Nominativo");
            po.Partecipante = partecipante.getVarS("Nominativo");
            po.ElementoTecnico = elemento.getVarS("Descrizione");
            if (bRandom)
              po.Punteggio = random.NextDouble();
            component.addNewObject(po);
          }
        }
      }
      int nVociPunteggio = component.getDataCount(csiType_PunteggioOffertaTecnica);
      if (!bRandom)
        csiActionCommand.ShowMessage(component, this, "Create " + nVociPunteggio.ToString() + " voci di punteggio");
      else
        csiActionCommand.ShowMessage(component, this, "Create " + nVociPunteggio.ToString() + " voci di punteggio con assegnati numeri random");

    }

    //Calcola Tmin
    public double calcTmin()
    {
      // Shortest Durata over all participants regardless of Stato, read from partecipanti as last
      // loaded by check; 0 when it is null or empty.
      if (Equals(partecipanti, null) || partecipanti.Length == 0)
        return 0;
      double tmin = partecipanti[0].getVarI("Durata");
      foreach (csiObject o in partecipanti)
      {
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        if (p.Durata < tmin)
          tmin = p.Durata;
      }
      return tmin;
    }

    //Calcola Pmin
    public double calcPmin()
    {
      if (Equals(partecipanti, null) || partecipanti.Length == 0)
        return 0;
      // Lowest OffertaEconomica over all participants regardless of Stato; 0 when there are none.
      double pmin = partecipanti[0].getVarD("OffertaEconomica");
      foreach (csiObject o in partecipanti)
      {
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        if (p.OffertaEconomica < pmin)
          pmin = p.OffertaEconomica;
      }
      return pmin;
    }

    //Calcola Pmax
    public double calcPmax()
    {
      // Highest OffertaEconomica, under the same rules as calcPmin.
      if (partecipanti == null || partecipanti.Length == 0)
        return 0;
      double pmax = partecipanti[0].getVarD("OffertaEconomica");
      foreach (csiObject o in partecipanti)
      {
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        if (p.OffertaEconomica > pmax)
          pmax = p.OffertaEconomica;
      }
      return pmax;
    }

    //Ottiene punteggi degli elementi offerta tecnica per confronto a coppie
    public void calcPunteggiACoppie()
    {
      // Replaces all technical score records with coefficients from the pair records. For each
      // commissioner and element, a participant's sum takes the absolute points of the pairs it
      // wins: as PartecipanteA when Punteggio is positive, as PartecipanteB when negative; a 0
      // adds to neither. The first pass finds the largest sum, the second stores each sum in
      // Punteggi and the sum over that largest in Punteggio. Example: X beats Y by 3, Z beats X by
      // 2, Y beats Z by 1 gives X 3, Y 1, Z 2, divided by 3.
      punteggiCoppie = component.getObjects(csiType_PunteggioACoppieOffertaTecnica);
      component.clearData(csiType_PunteggioOffertaTecnica);
      foreach (csiObject commissario in commissari)
      {
        foreach (csiObject elemento in elementi)
        {
          // Reset for each commissioner and element, so the divisor belongs to one element.
          int massimo = 0;
          foreach (csiObject partecipanteA in partecipanti)
          {
            int somma = 0;
            // Matching uses Nominativo and Descrizione text, so participants or elements sharing a
            // name share points.
            foreach (csiObject coppia in punteggiCoppie)
              if (coppia.getVarS("Commissario").Equals(commissario.getVarS("Nominativo")) &&
                 coppia.getVarS("ElementoTecnico").Equals(elemento.getVarS("Descrizione")))
              {
                int punteggio = coppia.getVarI("Punteggio");
                if (coppia.getVarS("PartecipanteA").Equals(partecipanteA.getVarS("Nominativo")) && (punteggio == 1 || punteggio > 0))
                  somma += Math.Abs(punteggio);
                else if (coppia.getVarS("PartecipanteB").Equals(partecipanteA.getVarS("Nominativo")) && (punteggio == 1 || punteggio < 0))
                  somma += Math.Abs(punteggio);
              }
            if (massimo < somma)
              massimo = somma;
          }
          foreach (csiObject partecipanteA in partecipanti)
          {
            csiPunteggioOffertaTecnica po = new csiPunteggioOffertaTecnica(component);
            po.createDataRow();
            po.setDefault();
            po.Commissario = commissario.getVarS("Nominativo");
            po.Partecipante = partecipanteA.getVarS("Nominativo");
            po.ElementoTecnico = elemento.getVarS("Descrizione");
            po.Punteggi = 0;
            foreach (csiObject coppia in punteggiCoppie)
              if (coppia.getVarS("Commissario").Equals(commissario.getVarS("Nominativo")) &&
                 coppia.getVarS("ElementoTecnico").Equals(elemento.getVarS("Descrizione")))
              {
                int punteggio = coppia.getVarI("Punteggio");
                if (coppia.getVarS("PartecipanteA").Equals(partecipanteA.getVarS("Nominativo")) && (punteggio == 1 || punteggio > 0))
                  po.Punteggi += Math.Abs(punteggio);
                else if (coppia.getVarS("PartecipanteB").Equals(partecipanteA.getVarS("Nominativo")) && (punteggio == 1 || punteggio < 0))
                  po.Punteggi += Math.Abs(punteggio);
              }
            // When nobody won a pair, from all ties or no records, every coefficient is 0 instead
            // of a division by zero.
            if (massimo != 0)
              po.Punteggio = po.Punteggi / massimo;
            else
              po.Punteggio = 0;
            po.Punteggio = po.Punteggio;
            component.addNewObject(po);
          }
        }
      }
      csiActionCommand.ShowMessage(component, this, "Calcolo effettuato con successo");
    }
    /// <summary>
    /// Leaves the existing technical score records as stored, so calcPunteggioOffertaTecnica uses
    /// their Punteggio values directly.
    /// </summary>
    public void calcDiscrezionale()
    {
      csiActionCommand.ShowMessage(component, this, "Calcolo effettuato con successo");
    }
    //Calcolo del punteggio per la parte tempo
    public void calcPunteggioOffertaTempo(int tipo)
    {
      // Ti here is the tender Durata and Tmin the shortest offered duration, so the score is 1 for
      // the shortest offer and 0 for one equal to Durata: with Durata 120 and offers 100 and 90,
      // Tmin is 90 and the scores are 20/30 and 1. Only tipo 1 is handled; other values leave
      // scores as they were. If Tmin equals Durata, the double division by zero yields NaN or
      // infinity instead of throwing.
      double Ti;
      double Tmin;

      Ti = Durata;
      Tmin = calcTmin();

      foreach (csiObject o in partecipanti)
      {
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        double durata = p.Durata;
        switch (tipo)
        {
          case 1:
            p.PunteggioOffertaTempo = (Ti - durata) / (Ti - Tmin);
            break;
        }
      }
    }
    //Calcolo del punteggio per l'offerta economica
    public void calcPunteggioOffertaEconomica(int tipo, double k)
    {
      // Pb is the maximum price score and BA the base amount; tipo is the 1-based position of
      // FormulaPrezzo, and any value outside 1 to 6 leaves the score unchanged. Example for case
      // 4: Pb 30, Pmin 900 and an offer of 1000 give 30·900/1000 = 27. The parameter k hides the k
      // property inside this method.
      double Pb = OffertaEconomica;
      double BA = ImportoGara;
      double Pmin = calcPmin();
      double Pmax = calcPmax();


      foreach (csiObject o in partecipanti)
      {
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        double Pi = p.OffertaEconomica;
        switch (tipo)
        {
          case 1:
            p.PunteggioOffertaEconomica = (Pb - k * Pb) * (Pmax - Pi) / (Pmax - Pmin);
            break;
          case 2:
            p.PunteggioOffertaEconomica = (Pb - k * Pb) * (Pi - Pmin) / (Pmax - Pmin);
            break;
          case 3:
            p.PunteggioOffertaEconomica = (Pb - k * Pb) * (Pi - Pmin) / (BA - Pmin);
            break;
          case 4:
            p.PunteggioOffertaEconomica = Pb * Pmin / Pi;
            break;
          case 5:
            p.PunteggioOffertaEconomica = Pb * (1 + Pmax / BA) / (1 + Pi / BA);
            break;
          case 6:
            p.PunteggioOffertaEconomica = (BA + Pmin) / (BA + Pi);
            break;
          default:
            break;
        }
        // Ribasso is refreshed for each participant whatever the case; calcOffertaEconomica later
        // copies the winner's Ribasso into ribassoAggiudicato.
        p.setVar("Ribasso", p.getRibasso());
      }
    }
    //Calcola la somma dei punteggi dell'offerta tecnica
    public void calcPunteggioOffertaTecnica()
    {
      // Chooses the coefficient source, then reloads the records into punteggi, since
      // calcPunteggiACoppie has just rebuilt them.
      if (ExtStrings.indexOf(AssegnaCoefficienti, _ListofCriterioCoefficienti) == 1)
        calcPunteggiACoppie();
      else
        calcDiscrezionale();
      punteggi = component.getObjects(csiType_PunteggioOffertaTecnica);

      // First pass: for each element, PunteggioMax is the highest average over participants, an
      // average being the sum of Punteggio over that participant's records for the element divided
      // by the number of commissioners.
      foreach (csiObject o in elementi)
      {
        csiElementoOffertaTecnica e = (csiElementoOffertaTecnica)o;
        e.PunteggioMax = 0;
        foreach (csiObject o2 in partecipanti)
        {
          csiPartecipanteGara p = (csiPartecipanteGara)o2;
          double somma = 0;
          foreach (csiObject o3 in punteggi)
          {
            csiPunteggioOffertaTecnica p2 = (csiPunteggioOffertaTecnica)o3;
            if (p2.Partecipante.Equals(p.Nominativo) && p2.ElementoTecnico.Equals(e.Descrizione))
              somma += p2.Punteggio;
          }
          somma /= commissari.Length;
          if (e.PunteggioMax < somma)
            e.PunteggioMax = somma;
        }
      }
      // Second pass: per element, each participant scores its average over PunteggioMax times
      // Punti, so the best average earns all of Punti. With Punti 20 and averages 0.8 and 0.4,
      // PunteggioMax is 0.8 and the scores are 20 and 10. Elements with PunteggioMax 0 are
      // skipped, with a message for each participant.
      foreach (csiObject o in partecipanti)
      {
        double punteggioOffertaTecnica = 0;
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        foreach (csiObject o2 in elementi)
        {
          csiElementoOffertaTecnica e = (csiElementoOffertaTecnica)o2;
          if (e.PunteggioMax == 0)
          {
            component.addMessage("Punteggio max per l'elemento = 0");
            continue;
          }
          double elementoPunti = 0;
          foreach (csiObject o3 in punteggi)
          {
            csiPunteggioOffertaTecnica p2 = (csiPunteggioOffertaTecnica)o3;
            if (p2.Partecipante.Equals(p.Nominativo) && p2.ElementoTecnico.Equals(e.Descrizione))
              elementoPunti += p2.Punteggio;
          }
          elementoPunti /= commissari.Length;
          elementoPunti /= e.PunteggioMax;

          punteggioOffertaTecnica += elementoPunti * e.Punti;

        }
        p.PunteggioOffertaTecnica = punteggioOffertaTecnica;
      }
      // Third pass: replaces the per-element records. The running total goes back to 0 after each
      // element, so each record holds that element's share only, rounded to 2 decimals; an element
      // with PunteggioMax 0 gives 0.
      component.clearData(csiType_PunteggioElementoOffertaTecnica);
      foreach (csiObject o in partecipanti)
      {
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        double punteggioOffertaTecnica = 0;
        foreach (csiObject o2 in elementi)
        {
          csiElementoOffertaTecnica e = (csiElementoOffertaTecnica)o2;
          double elementoPunti = 0;
          foreach (csiObject o3 in punteggi)
          {
            csiPunteggioOffertaTecnica p2 = (csiPunteggioOffertaTecnica)o3;
            if (p2.Partecipante.Equals(p.Nominativo) && p2.ElementoTecnico.Equals(e.Descrizione))
              elementoPunti += p2.Punteggio;
          }
          elementoPunti /= commissari.Length;
          elementoPunti = (e.PunteggioMax != 0) ? elementoPunti / e.PunteggioMax : 0;

          punteggioOffertaTecnica += elementoPunti * e.Punti;
          csiPunteggioElementoOffertaTecnica peot = new csiPunteggioElementoOffertaTecnica(component, 0);
          peot.createDataRow();
          peot.setDefault();
          peot.setVar("Partecipante", p.Nominativo);
          peot.ElementoTecnico = e.Descrizione;
          peot.Punteggio = Math.Round(punteggioOffertaTecnica, 2);
          component.addNewObject(peot);
          punteggioOffertaTecnica = 0;

        }
      }
    }
    //Calcola il prezzo minimo
    public void calcPrezzoMinimo()
    {
      // Lowest-price award. Only participants in Stato "Valido" are considered and at least one is
      // required; their Ribasso is refreshed before the list is ordered by it.
      csiObject[] obj = component.getObjects(csiType_Partecipante, "Stato", "Valido");
      if (obj == null || obj.Length == 0)
      {
        csiActionCommand.ShowMessage(component, this, "Ci devono essere almeno un partecipante valido");
        return;
      }
      foreach (csiObject o in obj)
        o.setVar("Ribasso", ((csiPartecipanteGara)o).getRibasso());

      // The trim is 10% of the valid offers rounded up: 13 offers give t 1.3, truncated to 1 and
      // raised to 2; 5 offers give 0.5, so 1.
      double t = obj.Length * 0.1;
      int numOfferteAEscludere = (int)Math.Truncate(t);

      if (t - (int)t > 0)
        numOfferteAEscludere++;


      // Reloads the valid participants ordered by Ribasso; the two loops below mark the entries at
      // both ends of this order Anomalo.
      obj = component.getObjectsFS(csiType_Partecipante, "Stato='Valido'", "Ribasso");

      for (int i = 1; i <= numOfferteAEscludere; i++)
        obj[i - 1].setVar("Stato", "Anomalo");
      for (int i = obj.Length; i > obj.Length - numOfferteAEscludere; i--)
        obj[i - 1].setVar("Stato", "Anomalo");

      // The trimmed entries are Anomalo, not Escluso, and the list held only valid ones, so every
      // entry counts and nOfferte equals the list length. Example: ribassi 10, 12, 14, 20 trim 10
      // and 20 and give sum 56 and mean 14; no remaining valid offer exceeds 14, so mediaScarti is
      // 0 and sogliaAnomalia 14.
      int nOfferte = 0;
      double sommaRibassi = 0;
      for (int i = 1; i <= obj.Length; i++)
        if (!obj[i - 1].getVarS("Stato").Equals("Escluso"))
        {
          sommaRibassi += obj[i - 1].getVarD("Ribasso");
          nOfferte++;
        }
      setVar("nOfferte", nOfferte);
      setVar("sommaRibassi", sommaRibassi);


      double mediaRibassiAggiudicato = 0;
      if (nOfferte > 0)
        mediaRibassiAggiudicato = sommaRibassi / nOfferte;
      setVar("mediaRibassi", mediaRibassiAggiudicato);

      // Scarti use only offers still Valido and above the mean.
      int nDifferenze = 0;
      double sommaDifferenze = 0;
      for (int i = 1; i <= obj.Length; i++)
        if (obj[i - 1].getVarS("Stato") == "Valido")
        {
          double dif = obj[i - 1].getVarD("Ribasso");
          if (dif > mediaRibassiAggiudicato)
          {
            sommaDifferenze += dif - mediaRibassiAggiudicato;
            nDifferenze++;
          }
        }
      if (nDifferenze > 0)
        sommaDifferenze /= nDifferenze;
      setVar("mediaScarti", sommaDifferenze);

      setVar("sogliaAnomalia", mediaRibassiAggiudicato + sommaDifferenze);

      // sogliaAnomalia is read back from the value stored just above.
      for (int i = 1; i <= obj.Length; i++)
        if (obj[i - 1].getVarS("Stato") == "Valido")
        {
          double ribasso = obj[i - 1].getVarD("Ribasso");
          if (ribasso > sogliaAnomalia)
            obj[i - 1].setVar("Stato", "Anomalo");
        }

      // Scans from the end of the Ribasso order and awards the last entry still Valido, copying
      // its name and Ribasso and, when a csiAnagrafica with that Nominativo exists, its address;
      // the return stops after that one. If none is left, the earlier Aggiudicatario stays.
      for (int i = obj.Length; i >= 1; i--)
        if (obj[i - 1].getVarS("Stato") == "Valido")
        {
          obj[i - 1].setVar("Stato", "Aggiudicatario");
          setVar("Aggiudicatario", obj[i - 1].getVar("Nominativo"));
          csiAnagrafica agg = (csiAnagrafica)component.getObject(csiType_Anagrafica, "Nominativo", Aggiudicatario);
          if (agg != null)
          {
            setVar("AggiudicatarioIndirizzo", agg.Indirizzo);
            setVar("AggiudicatarioComune", agg.Comune);
            setVar("AggiudicatarioProvincia", agg.Provincia);
            setVar("AggiudicatarioCAP", agg.CAP);
          }
          setVar("ribassoAggiudicato", obj[i - 1].getVarD("Ribasso"));
          return;
        }
    }
    //Calcola l'aggiudicatario delle'offerta economicamente più vantaggiosa
    public void calcOffertaEconomica()
    {
      // Computes time, price and technical scores for all participants and adds them into
      // PunteggioTotale, then awards the "Valido" participant first in descending total order.
      // With no valid participant, nothing is awarded.
      calcPunteggioOffertaTempo(ExtStrings.indexOf(FormulaTempo, _ListofFormuleTempo));
      calcPunteggioOffertaEconomica(ExtStrings.indexOf(FormulaPrezzo, _ListofFormulePrezzo), k);
      calcPunteggioOffertaTecnica();

      foreach (csiObject o in partecipanti)
      {
        csiPartecipanteGara p = (csiPartecipanteGara)o;
        p.PunteggioTotale = p.PunteggioOffertaTecnica + p.PunteggioOffertaTempo + p.PunteggioOffertaEconomica;
      }

      csiObject[] obj = component.getObjectsFS(csiType_Partecipante, "Stato='Valido'", "PunteggioTotale DESC");
      if (obj == null || obj.Length == 0)
        return;

      obj[0].setVar("Stato", "Aggiudicatario");
      setVar("Aggiudicatario", obj[0].getVar("Nominativo"));
      csiAnagrafica agg = (csiAnagrafica)component.getObject(csiType_Anagrafica, "Nominativo", Aggiudicatario);
      if (agg != null)
      {
        setVar("AggiudicatarioIndirizzo", agg.Indirizzo);
        setVar("AggiudicatarioComune", agg.Comune);
        setVar("AggiudicatarioProvincia", agg.Provincia);
        setVar("AggiudicatarioCAP", agg.CAP);
      }
      setVar("ribassoAggiudicato", obj[0].getVarD("Ribasso"));
    }
    /// <summary>
    /// _CALCOLA runs check and, if it passes, the calculation of the chosen criterion; a failed
    /// check leaves its messages in the component. A change named ImportoGara or _CRITERIO sets
    /// Aggiudicatario to _NON_ASSEGNATO. Every path returns true.
    /// </summary>
    public override bool recalc(string name)
    {
      if (name.Equals(_CALCOLA))
      {
        if (!check())
          return true;
        if (Criterio.Equals(_ListofCriteri[0]))
          calcPrezzoMinimo();
        else
          if (Criterio.Equals(_ListofCriteri[1]))
          calcOffertaEconomica();
      }
      else if (name.Equals("ImportoGara") || name.Equals(_CRITERIO))
      {
        setVar("Aggiudicatario", _NON_ASSEGNATO);
      }
      return true;
    }


    //Controlla la gara
    public bool check()
    {
      // Clears earlier messages so the count below reflects only this check, and loads the working
      // arrays as a side effect the calc and crea methods rely on. The second criterion also needs
      // commissioners, elements whose Punti total OffertaTecnica, and weights totalling 100: 60
      // technical, 10 time and 30 price pass with elements of 25, 25 and 10 points.
      component.clearMessages();
      partecipanti = component.getObjects(csiType_Partecipante);
      if (partecipanti == null || partecipanti.Length == 0)
        component.addMessage("Non ci sono partecipanti");
      if (Criterio.Equals(_ListofCriteri[1]))
      {
        commissari = component.getObjects(csiType_Commissario);
        elementi = component.getObjects(csiType_ElementoOffertaTecnica);
        if (commissari == null || commissari.Length == 0)
          component.addMessage("Non ci sono commissari");
        if (elementi == null || elementi.Length == 0)
          component.addMessage("Non ci sono elementi di offerta");
        else
        {
          int totaleElementi = 0;
          foreach (csiObject o in elementi)
            totaleElementi += o.getVarI("Punti");
          if (totaleElementi != OffertaTecnica)
            component.addMessage("I punti degli elementi tecnici(" + totaleElementi.ToString() + ") non sono pari ai punti dell'offerta tecnica(" + OffertaTecnica.ToString() + ")");
        }
        if (OffertaTempo + OffertaEconomica + OffertaTecnica != 100)
          component.addMessage("Le offerte tecnica,tempo ed economica devono raggiungere il valore del 100% (" + OffertaTempo.ToString() + "," + OffertaEconomica.ToString() + "," + OffertaTecnica.ToString() + ")");
      }
      // Any message fails the check, with "Controllo GARA" appended.
      if (component.getCountMessages() > 0)
      {
        component.addMessage("Controllo GARA");
        return false;
      }
      else
        return true;
    }
    /// <summary>
    /// The template is object.Template.&lt;index&gt;.docx under the gare folder of the output path.
    /// Mode 2 opens it in the document editor and returns null; otherwise index 1 prints the award
    /// report and 2 the comparison matrix through PrintProcess, any other index prints nothing, and
    /// "" is returned.
    /// </summary>
    public override string printDocument(int index, string title, int mode)
    {
      string sFile = component.getOutputPath();
      string template = component.getOutputPath() + @"gare\object.Template." + index.ToString() + @".docx";
      csiActionCommand ac = new csiActionCommand(component, this);
      if (mode == 2)
      {
        ac.ShowDocumentEditor(template, false);
        return null;
      }
      switch (index)
      {
        case 1:
          ac.PrintProcess(title, printVerbaleAggiudicazione, template, mode);
          break;
        case 2:
          ac.PrintProcess(title, printMatriceTriangolare, template, mode);
          break;
      }
      return "";
    }
    /// <summary>
    /// Stops with a message when Criterio contains "Offerta", which holds for the
    /// advantageous-offer criterion. The format comes from the Document.ViewFormat setting, default
    /// pdf, or in mode 1 from Document.EditFormat, default docx.
    /// </summary>
    public string printVerbaleAggiudicazione(string template, int mode)
    {
      if (Criterio.Contains("Offerta"))
      {
        csiActionCommand.ShowMessage(component, this, "In questa versione il verbale è disponibile solo per il criterio di gara al massimo ribasso");
        return "";
      }
      csiPrintDocument pd = new csiPrintDocument(component, "Gara", 1);
      pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
      if (mode == 1)
        pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
      pd.open(template);
      pd.expandTables(true);
      pd.convertText();
      pd.close();
      return pd.getOutput();
    }

    //Stampa Matrice Triangolare's Parser
    public string printMatriceTriangolare(string template, int mode)
    {
      // Draws, for the first commissioner only, one pair table and one summary table per technical
      // element that has pair records. Returns "" when there are no participants, commissioners or
      // elements.
      csiGara g = this;
      int numPartecipanti = g.NumPartecipanti;
      int numCommissari = g.NumCommissari;
      int numElementiOffertaTecnica = g.NumElementiOffertaTecnica;
      if (numPartecipanti == 0 || numCommissari == 0 || numElementiOffertaTecnica == 0)
        return "";

      int numCommissarioCorrente = 1;
      int numElementoOffertaTecnicaCorrente = 1;
      component.setCurrentObject(csiType_Commissario, numCommissarioCorrente);
      component.setCurrentObject(csiType_ElementoOffertaTecnica, numElementoOffertaTecnicaCorrente);

      // numCommissarioCorrente stays 1, so only this commissioner's pairs are printed.
      csiCommissarioGara commissarioCorrente = (csiCommissarioGara)component.getObject(csiType_Commissario, numCommissarioCorrente);
      csiObject[] partecipanti = component.getObjects(csiType_Partecipante);
      csiElementoOffertaTecnica elementoOffertaTecnicaCorrente = null;
      csiObject[] punteggiACoppie = null;
      int[] somme = new int[partecipanti.Length];
      double[] coefficienti = new double[partecipanti.Length];

      csiPrintDocument pd = new csiPrintDocument(component, "Gara", 1);
      pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
      if (mode == 1)
        pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
      pd.open(template);
      pd.convertText();
      for (int nElementi = 1; nElementi <= numElementiOffertaTecnica; nElementi++)
      {
        elementoOffertaTecnicaCorrente = (csiElementoOffertaTecnica)component.getObject(csiType_ElementoOffertaTecnica, nElementi);
        if (Equals(elementoOffertaTecnicaCorrente, null))
          continue;
        // Pair records of this commissioner and element; an element without any gets no tables.
        punteggiACoppie = component.getObjects(csiType_PunteggioACoppieOffertaTecnica, "Commissario", commissarioCorrente.Nominativo, "ElementoTecnico", elementoOffertaTecnicaCorrente.Descrizione, true);
        if (Equals(punteggiACoppie, null) || punteggiACoppie.Length == 0)
          continue;
        component.setCurrentObject(csiType_ElementoOffertaTecnica, nElementi);
        // Sums restart for each element.
        for (int i = 1; i <= numPartecipanti; i++)
          somme[i - 1] = 0;
        pd.appendText("ELEMENTO TECNICO: " + elementoOffertaTecnicaCorrente.Descrizione);
        // The pair table has numPartecipanti + 1 rows and numPartecipanti columns; row 1 is a grey
        // header with "OFF" and, from column 2, the labels csiNumerator.getAAA gives.
        if (pd.createNewTable(numPartecipanti + 1, numPartecipanti, 0, 30) > 0)
        {
          pd.setSingolBorderTable(1);
          for (int i = 1; i <= numPartecipanti; i++)
            for (int j = 1; j <= numPartecipanti; j++)
              pd.setCenterAlignmentTable(i, j);
          for (int j = 1; j <= numPartecipanti; j++)
          {
            pd.setBkTable(1, j, Color.Gray);
            if (j > 1)
              pd.setTextTable(1, j, csiNumerator.getAAA(j));
            else
              pd.setTextTable(1, j, "OFF");
          }
          // Row i holds the label of participant i-1 in column i-1 and bordered cells from column
          // i on; a pair A, B is written at row A + 1, column B, which for pairs created with A
          // before B falls in that bordered part.
          for (int i = 2; i <= numPartecipanti; i++)
          {
            pd.setTextTable(i, i - 1, csiNumerator.getAAA(i - 1));
            for (int j = i; j <= numPartecipanti; j++)
              pd.setSingolBorderTable(i, j);
          }
          for (int nCoppie = 1; nCoppie <= punteggiACoppie.Length; nCoppie++)
          {
            csiPunteggioACoppieOffertaTecnica coppia = (csiPunteggioACoppieOffertaTecnica)punteggiACoppie[nCoppie - 1];
            // Positions are 1-based, with 0 meaning the name was not found, in which case the pair
            // is skipped.
            int numPartecipanteA = csiComponent.indexOf(coppia.PartecipanteA, partecipanti, "Nominativo");
            int numPartecipanteB = csiComponent.indexOf(coppia.PartecipanteB, partecipanti, "Nominativo");
            if (numPartecipanteA == 0 || numPartecipanteB == 0)
              continue;
            // The winner gets the absolute points, converted by Convert.ToInt16, which rounds to
            // the nearest integer; a tie gives each side 1. The cell shows the winner's label
            // followed by the points, or both labels joined by "-" for a tie.
            if (coppia.Punteggio > 0)
              somme[numPartecipanteA - 1] += Convert.ToInt16(coppia.Punteggio);
            else if (coppia.Punteggio < 0)
              somme[numPartecipanteB - 1] -= Convert.ToInt16(coppia.Punteggio);
            else if (coppia.Punteggio == 0)
            {
              somme[numPartecipanteA - 1]++;
              somme[numPartecipanteB - 1]++;
            }

            if (coppia.Punteggio > 0)
              pd.setTextTable(numPartecipanteA + 1, numPartecipanteB, csiNumerator.getAAA(numPartecipanteA) + Math.Abs(coppia.Punteggio).ToString());
            else if (coppia.Punteggio < 0)
              pd.setTextTable(numPartecipanteA + 1, numPartecipanteB, csiNumerator.getAAA(numPartecipanteB) + Math.Abs(coppia.Punteggio).ToString());
            else if (coppia.Punteggio == 0)
              pd.setTextTable(numPartecipanteA + 1, numPartecipanteB, csiNumerator.getAAA(numPartecipanteA) + "-" + csiNumerator.getAAA(numPartecipanteB));
          }
        }
        // The Coeff. column repeats each participant's sum.
        for (int i = 1; i <= numPartecipanti; i++)
          coefficienti[i - 1] = somme[i - 1];
        // Summary table: a header row with Part., Somma and Coeff., plus one row per participant.
        if (pd.createNewTable(numPartecipanti + 1, 3, 0, 60) > 0)
        {
          for (int i = 1; i <= numPartecipanti + 1; i++)
            pd.setSingolBorderTable(i);
          for (int i = 1; i <= numPartecipanti + 1; i++)
            for (int j = 1; j <= 2; j++)
              pd.setCenterAlignmentTable(i, j);
          pd.setTextTable(1, 1, "Part.");
          pd.setTextTable(1, 2, "Somma");
          pd.setTextTable(1, 3, "Coeff.");
          for (int i = 2; i <= numPartecipanti + 1; i++)
          {
            pd.setTextTable(i, 1, csiNumerator.getAAA(i - 1));
            pd.setTextTable(i, 2, somme[i - 2].ToString());
            pd.setTextTable(i, 3, coefficienti[i - 2].ToString());
          }
        }
      }
      pd.close();
      return pd.getOutput();
    }
    #region CONSTANTS
    /// <summary>
    /// Type codes passed to component lookups to select record kinds; csiType reports csiType_Gara.
    /// </summary>
    private const int csiType_Commissario = 333;
    private const int csiType_ElementoOffertaTecnica = 334;
    private const int csiType_PunteggioOffertaTecnica = 335;
    private const int csiType_PunteggioElementoOffertaTecnica = 379;
    private const int csiType_Partecipante = 332;
    private const int csiType_Anagrafica = 100;
    private const int csiType_PunteggioACoppieOffertaTecnica = 337;
    private const int csiType_Gara = 331;
    /// <summary>
    /// Name recalc receives from the Calcola command; _CRITERIO and _NON_ASSEGNATO are the change
    /// name and the placeholder winner it handles.
    /// </summary>
    private const string _CALCOLA = "@calc";
    private const string _CRITERIO = "Criterio";
    private const string _NON_ASSEGNATO = "(non assegnato)";
    #endregion
  }

}
