// Code for : AcquedottoNet 

using System;
using selbeZa;
using csiCad;
using csiSit;
using System.Collections.Generic;
using System.ComponentModel;
using csiProject;
using csiFM;
using System.Linq;
using csiFogna;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using MgdView;
using System.Dynamic;

namespace selbeZa {
	/// <summary>
	/// Project summary object for a water supply network (csiType 3171, one per component). It
	/// holds the design inputs and the anchor-block and manhole settings. It also holds the
	/// statistics that update() copies from the owning csiAcqNet, and it sends the placement
	/// commands back to that csiAcqNet.
	/// </summary>
	public class csiProgettoReteAcquedotto : csiObject {
		public const string catGenerale = "A) Generale";
		public const string catBlocchi = "B) Blocchi";
		public const string catPozzetti = "P) Pozzetti";

		/// <summary>
		/// The same component that was passed to the base class, cast to csiAcqNet. Every
		/// constructor sets it, so the placement and statistics calls can reach the network methods
		/// without casting again.
		/// </summary>
		csiAcqNet _component;

		#region " Costruttori "
		/// <summary>
		/// This constructor never calls init(), so the selection list and statistics stay as they
		/// are until init() or "Aggiorna" runs.
		/// </summary>
		public csiProgettoReteAcquedotto(csiComponent component)
			: base(component, 0) {
			_component = (csiAcqNet)component;
		}
		public csiProgettoReteAcquedotto(csiComponent component, int index)
			: base(component, index) {
			_component = (csiAcqNet)component;
			init();
		}
		/// <summary>
		/// Lets the caller skip init() when bInit is false.
		/// </summary>
		public csiProgettoReteAcquedotto(csiComponent component, int index, bool bInit)
			: base(component, index) {
			_component = (csiAcqNet)component;
			if (bInit)
				init();
		}

		/// <summary>
		/// The order matters here. The Selezione list must be rebuilt before update() runs, because
		/// update() compares Selezione with _ListofSelezione[1].
		/// </summary>
		public override void init() {
			base.init();

			// verifico che ci siano i dati minimi altrimenti li assegno
			if (PassoPozzetti == 0) PassoPozzetti = 25;
			// Builds the Selezione choices from the objects of type 5026, skipping any whose Nome
			// starts with '_'.
			List<string> list = new List<string>();
			csiObject[] profili = component.getObjects(5026);
			if (profili != null) {
				foreach (csiObject pc in profili) {
					if (!pc.getVarS("Nome").StartsWith("_", StringComparison.Ordinal)) list.Add("profilo " + pc.getVarS("Nome"));
				}
			}
			// The list is rebuilt every time, also when no name qualifies. The two Insert(0, ...) calls
			// run in reverse, so for a name "A" the result is ["Tutta la rete", "Esplora dati",
			// "profilo A"]. Index 1 is therefore always "Esplora dati", as in the default list.
			list.Insert(0, "Esplora dati");
			list.Insert(0, "Tutta la rete");
			// _ListofSelezione is static, so this replacement also shows up in every other
			// instance of this class.
			_ListofSelezione = list.ToArray();
			// Fills the static choice list of csiParametroConfigurazione from the first
			// csiAcquedotto object (type 5020, index 0) of the component.
			csiParametroConfigurazione._ListofTipoElemento = ((csiAcquedotto)component.getObject(5020, 0)).getConfigurationElementsForModify();

			// Recomputes the statistics every time init runs, so a newly built object opens with
			// current counts.
			update();
		}
		/// <summary>
		/// Default anchor-block parameters: friction coefficient f 0.3, test-pressure multiplier
		/// kPc 1.5 and sliding safety factor etaSc 3.
		/// </summary>
		public override void setDefault() {
			base.setDefault();
			f = 0.3;
			kPc = 1.5;
			etaSc = 3;
		}
		#endregion
		#region " Informazioni "
		public override string objectName() {
			return "ProgettoReteAcquedotto";
		}
		public override int csiType() {
			return 3171;
		}
		public override bool isSingle() {
			return true;
		}
		public override int getIcon(int mode) {
			return 1192;
		}
		#endregion

		#region " Gestione calculation incrementale "
		/// <summary>
		/// Backs the calculator editor on Abitanti. Any variable name containing "Abitanti" gets
		/// the number of inhabitants that the territory reports for the coordinates from
		/// loadCoords(0). All other values pass through unchanged.
		/// </summary>
		public override double calc(object sender, string varname, double value) {
			if (varname.Contains("Abitanti")) {
				return ((csiTerritorio)component.getTerritorio()).getNumAbitanti(component.getTerritorio().loadCoords(0));
			} else
				return value;
		}
		#endregion

		#region " Definizione dei Filtri Lista "
		/// <summary>
		/// PassoPozzetti only applies to the "Progressiva" criterion, so it is hidden for every
		/// other manhole placement criterion.
		/// </summary>
		public override string[] getHideProperties() {
			List<string> hide = new List<string>(base.getHideProperties());
			if (!PosizionePozzetti.Equals("Progressiva"))
				hide.Add("PassoPozzetti");
			return hide.ToArray();
		}
		#endregion

		#region " Gestione dei Singoli Item "
		/// <summary>
		/// Opens a typology picker filtered to Elemento='PozzettoAcquedotto'. The file's
		/// tipotipologie setting chooses the source: "misto" uses the base "tipologie" library
		/// together with the archive, "condiviso" uses the shared cmpTipologie when it exists, and
		/// any other case uses this component.
		/// </summary>
		public override string find(object sender, string varname, string value) {
			if (varname.Equals("TipologiaPozzetto")) {
				object oSel = getDefaultClass("Tipologia");
				string sel = "";
				if (oSel != null)
					sel = getDefaultClass("Tipologia").ToString();
				string sSQL = "Elemento='PozzettoAcquedotto'";

				csiTipologia t = null;
				if (component.getFileInfo().tipotipologie.Equals("misto"))
					t = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, sSQL, true, component.getCmpArchivio("tipologie"), false);
				else if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null)
					t = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", 208, sSQL, true);
				else
					t = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, sSQL, true);

				// A cancelled pick or a typology with an empty name returns the old value, so the
				// property keeps its previous content.
				if (t != null && !t.Nome.Equals(""))
					return t.getVarS("Nome");
				else
					return value;
			} else
				return value;
		}
		#endregion
		#region " Definizione dei Comandi "
		/// <summary>
		/// The command numbers depend on insertion order because several use _com.Count + 1.
		/// Without the EI flag, "Aggiorna" is 1, "Posizionamento pozzetti" is 3 and "Posizionamento
		/// blocchi" is 4. With it, "Configurazioni" is added and the last two become 4 and 5.
		/// ExecuteAction looks commands up by title, so its dispatch follows these numbers.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> _com = new Dictionary<string, csiActionCommand>();
			csiActionCommand ca = new csiActionCommand(component, this);
			ca.cmd = _com.Count + 1;
			ca.bSend2obj = true;
			ca.ot_type = csiType();
			ca.title = "Aggiorna";
			ca.icon = 1087;
			ca.bDataEditView = true;
			_com.Add(ca.title, ca);

			// "Esplora dati" uses the fixed number 62 instead of the running count.
			ca = new csiActionCommand(component, this);
			ca.cmd = 62;
			ca.ot_type = csiType();
			ca.title = "Esplora dati";
			ca.icon = 320;
			ca.bDataEditView = true;
			_com.Add(ca.title, ca);

			if (csiTaskManager.isEI()) {
				ca = new csiActionCommand(component, this);
				ca.cmd = 1;
				ca.ot_type = 156;
				ca.icon = 264;
				ca.title = "Configurazioni";
				ca.bDataEditView = true;
				_com.Add(ca.title, ca);
			}

			ca = new csiActionCommand(component, this);
			ca.cmd = _com.Count + 1;
			ca.bSend2obj = true;
			ca.bCADView = true;
			ca.bDataEditView = true;
			ca.icon = 465;
			ca.title = "Posizionamento pozzetti";
			_com.Add(ca.title, ca);

			ca = new csiActionCommand(component, this);
			ca.cmd = _com.Count + 1;
			ca.bSend2obj = true;
			ca.bCADView = true;
			ca.bDataEditView = true;
			ca.icon = 1128;
			ca.title = "Posizionamento blocchi";
			_com.Add(ca.title, ca);

			if (csiTaskManager.isEI() && csiTaskManager.app.getFlag("PR.8")) {
			}

			return _com;
		}

		/// <summary>
		/// Rebuilds the command table and turns the action number back into its title, so each
		/// branch below matches on the title. Titles not handled here go to the base class.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {

			string title = component.getCommandKey(getCommands(), action);

			if (title.Equals("Posizionamento blocchi")) {

				// The flag passed is true only when Selezione is "Esplora dati" (index 1).
				// Otherwise the whole network is processed.
				_component.posizionamentoBlocchiAncoraggio(Selezione.Equals(_ListofSelezione[1]));
				return true;

			} else if (title.Equals("Calcola erogazioni automatiche")) {

				_component.calcolaErogazionePozzetti(Selezione.Equals(_ListofSelezione[1]));
				return true;

			} else if (title.Equals("Posizionamento pozzetti")) {
				// Asks for confirmation first, then runs posizionamento_pozzetti as a process
				// through CalculateProcess with parameter 0. Choosing "No" still returns true, so
				// the action counts as handled.
				if (csiActionCommand.ShowQueryYesNo(component, this, "Inserire automaticamente i pozzetti in: " + Selezione + "?")) {
					csiActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti", new executeProcess2DelegateI(_component.posizionamento_pozzetti), 0);
				}
				return true;
			} else if (title.Equals("Aggiorna")) {
				// Recomputes the stored statistics before refresh(), so the redraw shows the new
				// values.
				update();
				refresh();
				return true;
			} else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Copies the 19-value result of calcStatisticheRete into the stored variables by fixed
		/// position. For example, res[0] is the length, rounded to 2 decimals, so 1234.567 is
		/// stored as 1234.57. The counts in res[4] to res[13] are truncated to int.
		/// </summary>
		public void update() {
			double[] res = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));
			setVar("Lunghezza", Math.Round(res[0], 2));
			setVar("Qe", res[1]);
			setVar("Pmin", res[2]);
			setVar("Pmax", res[3]);
			setVarI("NumPozzetti", (int)res[4]);
			setVarI("NumPozzettiPresa", (int)res[5]);
			setVarI("NumPozzettiAlimentazione", (int)res[6]);
			setVarI("NumPozzettiErogazione", (int)res[7]);
			setVarI("NumCondotte", (int)res[8]);
			setVarI("NumApparecchiature", (int)res[9]);
			setVarI("NumPompe", (int)res[10]);
			setVarI("NumBlocchiAncoraggio", (int)res[11]);
			setVarI("NumPezziSpeciali", (int)res[12]);
			setVarI("NumCondotteEroganti", (int)res[13]);
			setVar("VolCond", res[14]);
			setVar("DHmin", res[15]);
			setVar("DHmax", res[16]);
			setVar("Vmin", res[17]);
			setVar("Vmax", res[18]);
		}
		#endregion

		#region " Proprieta' "
		[Editor(typeof(selbeZa.edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Numero di abitanti equivalenti in fase di progetto")]
		[System.ComponentModel.Category(catGenerale)]
		public int Abitanti {
			get {
				return getVarI("Abitanti");
			}
			set {
				setVarRange("Abitanti", value);
			}
		}

		[System.ComponentModel.Description("Dotazione di progetto l/(ab x g)")]
		[System.ComponentModel.Category(catGenerale)]
		public double Dotazione {
			get {
				return getVarD("Dotazione");
			}
			set {
				setVarRange("Dotazione", value);
			}
		}

		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[System.ComponentModel.DisplayName(@"Portata media")]
		[System.ComponentModel.Description("Portata media di progetto")]
		[System.ComponentModel.Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmedia {
			get {
				// Average flow in l/s: the daily supply per inhabitant times inhabitants, divided
				// by the 86400 seconds in a day. For example, 250 × 1000 / 86400 ≈ 2.89. The
				// getter also writes the result back into the Qmedia variable.
				return setVarD("Qmedia", Dotazione * Abitanti / 86400);
			}
		}

		[System.ComponentModel.DisplayName(@"Coefficiente di punta")]
		[System.ComponentModel.Description("Coefficiente di punta")]
		[System.ComponentModel.Category(catGenerale)]
		public double Kp {
			get {
				return getVarD("Kp");
			}
			set {
				setVarRange("Kp", value);
			}
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[System.ComponentModel.DisplayName(@"Portata di punta")]
		[System.ComponentModel.Description("Portata di punta")]
		[System.ComponentModel.Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qpunta {
			get {
				// Peak flow is the average flow times the peak coefficient; for example, 2.89 ×
				// 1.5 ≈ 4.34 l/s. This getter also stores its result.
				return setVarD("Qpunta", Qmedia * Kp);
			}
		}

		/// <summary>
		/// Both lists are static and shared by every instance. Index 0 of each is the default value
		/// returned by the matching getter.
		/// </summary>
		public static string[] _ListofSelezione = new string[] { "Tutta la rete", "Esplora dati" };
		public static string[] _ListofCriterioPozzetti = new string[] { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };
		/// <summary>
		/// Offers the two static lists as a closed drop-down. Selezione and PosizionePozzetti get
		/// their own list, and any other property gets no standard values.
		/// </summary>
		class objStringConverter : StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				if (context.PropertyDescriptor.Name.Equals("Selezione"))
					return new TypeConverter.StandardValuesCollection(_ListofSelezione);
				else if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti"))
					return new TypeConverter.StandardValuesCollection(_ListofCriterioPozzetti);
				else
					return null;
			}
		}
		[System.ComponentModel.Description("Seleziona tutta la rete o una parte di essa")]
		[System.ComponentModel.Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Selezione {
			get {
				// Falls back to "Tutta la rete" when no value is stored yet.
				return getCheckString("Selezione", _ListofSelezione[0]);
			}
			set {
				setVar("Selezione", value);
			}
		}

		[DisplayName("Hmax")]
		[System.ComponentModel.Description("Altezza piezometrica massima (idrostatica)")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[System.ComponentModel.Category(catBlocchi)]
		public double Hmax {
			get {
				return getVarD("Hmax");
			}
			set {
				setVarRange("Hmax", value);
			}
		}

		[System.ComponentModel.DisplayName("Spinta minima")]
		[System.ComponentModel.Description("Spinta minima al di sotto della quale non si considerano i blocchi")]
		[System.ComponentModel.Category(catBlocchi)]
		public double Rmin {
			get {
				return getVarD("Rmin");
			}
			set {
				setVarRange("Rmin", value);
			}
		}

		[System.ComponentModel.DisplayName("Deviazione angolare")]
		[System.ComponentModel.Description("Deviazione angolare minima [°]")]
		[System.ComponentModel.Category(catBlocchi)]
		public double DevAngolareMin {
			get {
				return getVarD("DevAngolareMin");
			}
			set {
				setVarRange("DevAngolareMin", value);
			}
		}

		[System.ComponentModel.DisplayName("Coefficiente di collaudo")]
		[System.ComponentModel.Description("Coefficiente moltiplicativo per il calcolo della pressione di collaudo")]
		[System.ComponentModel.Category(catBlocchi)]
		public double kPc {
			get {
				return getVarD("kPc");
			}
			set {
				setVarRange("kPc", value);
			}
		}

		[System.ComponentModel.DisplayName("Coefficiente di sicurezza")]
		[System.ComponentModel.Description("Coefficiente di sicurezza a scorrimento")]
		[System.ComponentModel.Category(catBlocchi)]
		public double etaSc {
			get {
				return getVarD("etaSc");
			}
			set {
				setVarRange("etaSc", value);
			}
		}

		[System.ComponentModel.DisplayName("Coefficiente di attrito")]
		[System.ComponentModel.Description("coefficiente di attrito cls/terreno")]
		[System.ComponentModel.Category(catBlocchi)]
		public double f {
			get {
				return getVarD("f");
			}
			set {
				setVarRange("f", value);
			}
		}

		[System.ComponentModel.DisplayName("Posizione")]
		[System.ComponentModel.Description("Definisce il criterio di posizionamento dei pozzetti")]
		[System.ComponentModel.Category(catPozzetti)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string PosizionePozzetti {
			get {
				// Defaults to "Progressiva", the only criterion for which PassoPozzetti is shown.
				return getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0]);
			}
			set {
				setVar("PosizionePozzetti", value);
			}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[System.ComponentModel.DisplayName("Passo")]
		[System.ComponentModel.Description("Passo dei pozzetti")]
		[System.ComponentModel.Category(catPozzetti)]
		public double PassoPozzetti {
			get {
				return getVarD("PassoPozzetti");
			}
			set {
				// Unlike the other editable values here, this setter uses setVar, not setVarRange.
				// The value 0 is replaced by 25 the next time init runs.
				setVar("PassoPozzetti", value);
			}
		}

		[Editor(typeof(selbeZa.edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DisplayName("Tipologia")]
		[System.ComponentModel.Description("Tipologia di pozzetto")]
		[System.ComponentModel.Category(catPozzetti)]
		public string TipologiaPozzetto {
			get {
				return getVarS("TipologiaPozzetto");
			}
			set {
				setVar("TipologiaPozzetto", value);
			}
		}

		/// <summary>
		/// The counters in this category are read-only. NumCondotte through
		/// NumPozzettiAlimentazione return what update() stored last.
		/// </summary>
		[System.ComponentModel.DisplayName("Condotte")]
		[System.ComponentModel.Description("Numero di condotte")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumCondotte {
			get {
				return getVarI("NumCondotte");
			}
		}
		[System.ComponentModel.DisplayName("Condotte con erogazione")]
		[System.ComponentModel.Description("Numero di condotte con erogazione lungo il percorso")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumCondotteEroganti {
			get {
				return getVarI("NumCondotteEroganti");
			}
		}
		[System.ComponentModel.DisplayName("Pozzetti totali")]
		[System.ComponentModel.Description("Numero di pozzetti")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumPozzetti {
			get {
				return getVarI("NumPozzetti");
			}
		}
		[System.ComponentModel.DisplayName("Pozzetti di presa")]
		[System.ComponentModel.Description("Numero di pozzetti di presa")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumPozzettiPresa {
			get {
				return getVarI("NumPozzettiPresa");
			}
		}
		[System.ComponentModel.DisplayName("Pozzetti di erogazione")]
		[System.ComponentModel.Description("Numero di pozzetti di erogazione")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumPozzettiErogazione {
			get {
				return getVarI("NumPozzettiErogazione");
			}
		}
		[System.ComponentModel.DisplayName("Pozzetti di alimentazione")]
		[System.ComponentModel.Description("Numero di pozzetti di alimentazione")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumPozzettiAlimentazione {
			get {
				return getVarI("NumPozzettiAlimentazione");
			}
		}
		[System.ComponentModel.DisplayName("Apparecchiature")]
		[System.ComponentModel.Description("Numero di apparecchiature")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumApparecchiature {
			// Recounts the component's data of type 151 on every read and overwrites the value
			// update() stored from res[9]. The following three counters do the same for types 148,
			// 152 and 153.
			get {
				return setVarI("NumApparecchiature", component.getDataCount(151));
			}
		}
		[System.ComponentModel.DisplayName("Pozzetti di pompe")]
		[System.ComponentModel.Description("Numero di pompe")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumPompe {
			get {
				return setVarI("NumPompe", component.getDataCount(148));
			}
		}
		[System.ComponentModel.DisplayName("Blocchi di ancoraggio")]
		[System.ComponentModel.Description("Numero di blocchi di ancoraggio")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumBlocchiAncoraggio {
			get {
				return setVarI("NumBlocchiAncoraggio", component.getDataCount(152));
			}
		}
		[System.ComponentModel.DisplayName("Pezzi speciali")]
		[System.ComponentModel.Description("Numero di pezzi speciali")]
		[System.ComponentModel.Category("E) Elementi")]
		[Json(true)]
		public int NumPezziSpeciali {
			get {
				return setVarI("NumPezziSpeciali", component.getDataCount(153));
			}
		}


		/// <summary>
		/// The statistics below are read-only and stay unchanged until update() runs again.
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[System.ComponentModel.Description("Lunghezza della rete")]
		[System.ComponentModel.Category("S) Statistiche")]
		[Json(true)]
		public double Lunghezza {
			get {
				return getVarD("Lunghezza");
			}
		}

		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[System.ComponentModel.DisplayName(@"Q erogata")]
		[System.ComponentModel.Description("Portata erogata")]
		[System.ComponentModel.Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qe {
			get {
				return getVarD("Qe");
			}
		}

		[System.ComponentModel.DisplayName(@"Pendenza minima")]
		[System.ComponentModel.Description("Pendenza minima delle condotte [%]")]
		[System.ComponentModel.Category("S) Statistiche")]
		public double Pmin {
			get {
				return getVarD("Pmin");
			}
		}

		[System.ComponentModel.DisplayName(@"Pendenza massima")]
		[System.ComponentModel.Description("Pendenza massima delle condotte [%]")]
		[System.ComponentModel.Category("S) Statistiche")]
		public double Pmax {
			get {
				return getVarD("Pmax");
			}
		}

		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[System.ComponentModel.DisplayName(@"Volume condotte")]
		[System.ComponentModel.Description("Volume delle condotte")]
		[System.ComponentModel.Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double VolCond {
			get {
				return getVarD("VolCond");
			}
		}

		[SdMAttribute(uSdM.mca, uSdM.mca)]
		[System.ComponentModel.DisplayName(@"Perdita minima")]
		[System.ComponentModel.Description("Perdita minima nelle condotte")]
		[System.ComponentModel.Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DHmin {
			get {
				return getVarD("DHmin");
			}
		}

		[SdMAttribute(uSdM.mca, uSdM.mca)]
		[System.ComponentModel.DisplayName(@"Perdita massima")]
		[System.ComponentModel.Description("Perdita massima nelle condotte [%]")]
		[System.ComponentModel.Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DHmax {
			get {
				return getVarD("DHmax");
			}
		}

		[SdMAttribute(uSdM.mca, uSdM.mca)]
		[System.ComponentModel.DisplayName(@"Velocità minima")]
		[System.ComponentModel.Description("Velocità minima nelle condotte")]
		[System.ComponentModel.Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmin {
			get {
				return getVarD("Vmin");
			}
		}

		[SdMAttribute(uSdM.mca, uSdM.mca)]
		[System.ComponentModel.DisplayName(@"Velocità massima")]
		[System.ComponentModel.Description("Velocità massima nelle condotte [%]")]
		[System.ComponentModel.Category("S) Statistiche")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmax {
			get {
				return getVarD("Vmax");
			}
		}
		#endregion
	}
}

namespace selbeZa {
    /// <summary>
    /// Hourly water-consumption profile, identified by a unique Nome. It stores a daily supply, an
    /// hourly pattern string and whole-number Saturday and Sunday multipliers.
    /// </summary>
    public class csiProfiloConsumoIdrico : csiObject
    {
        protected PatternCollection _pattern = null;

        public csiProfiloConsumoIdrico(csiComponent component)
                : base(component, 0)
        {
        }
        public csiProfiloConsumoIdrico(csiComponent component, int index)
                : base(component, index)
        {
            init();
        }
        public csiProfiloConsumoIdrico(csiComponent component, int index, bool bInit)
                : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Fills in missing data. An empty ProfiloOrario becomes 24 ones, a flat profile with one
        /// factor per hour, and a Dotazione of 0 becomes 300.
        /// </summary>
        public override void init()
        {
            base.init();

            // verifico che ci siano i dati minimi altrimenti li assegno
            if (ProfiloOrario.Equals("")) ProfiloOrario = "[1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1;1]";
            if (Dotazione == 0) Dotazione = 300;

        }

        public override void setDefault()
        {
            base.setDefault();
            ProfiloSabato = 1;
            ProfiloDomenica = 1;
            Dotazione = 300;
        }

        public override string objectName()
        {
            return "ProfiloConsumoIdrico";
        }

        public override int csiType()
        {
            return 5074;
        }

        /// <summary>
        /// The only validation rule is that Nome must not be empty.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (Nome.Equals(""))
                return csiCheck.getFalse("Il nome non può essere vuoto");
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return 1142;
        }

        /// <summary>
        /// The copy gets a new unique name, built by getNextName from the source name plus "_", or
        /// from an empty prefix when the source has no name. This keeps the Nome primary key from
        /// clashing with the source.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiProfiloConsumoIdrico o2c = csiObj as csiProfiloConsumoIdrico;
            if (o2c.Nome.Equals("")) Nome = component.getNextName(csiType(), "");
            else Nome = component.getNextName(csiType(), o2c.Nome + "_");
            Descrizione = o2c.Descrizione;
            Dotazione = o2c.Dotazione;
            ProfiloOrario = o2c.ProfiloOrario;
            ProfiloSabato = o2c.ProfiloSabato;
            ProfiloDomenica = o2c.ProfiloDomenica;
        }

        /// <summary>
        /// Returns the hourly peak factor for dt. The value is read from the fixed 24-entry table
        /// below using dt.Hour (0–23), so every hour has an entry. It is then multiplied by the
        /// weekend coefficient on Saturday or Sunday. For example, a Saturday at 08:00 gives 1.2 ×
        /// ProfiloSabato, which is 1.2 with the default of 1.
        /// </summary>
        public double getKp(DateTime dt)
        {
            double kp = 1;
            double[] _default = { 0.1, 0.1, 0.1, 0.2, 0.3, 0.3, 0.4, 0.9, 1.2, 1.3, 1.1, 1, 0.8, 1.2, 1.2, 0.6, 0.3, 0.3, 0.4, 0.9, 1.2, 0.8, 0.3, 0.2 };
            kp = _default[dt.Hour];
            if (dt.DayOfWeek == DayOfWeek.Saturday)
                kp *= ProfiloSabato;
            else if (dt.DayOfWeek == DayOfWeek.Sunday)
                kp *= ProfiloDomenica;

            return kp;
        }

        #region Proprieta'
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category(@"A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            // A name that fails the primary-key check is not stored; showPrimaryKey is called
            // instead, and the old name stays.
            set
            {
                if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category(@"A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        [System.ComponentModel.Description("Dotazione in l/ab/persona del profilo di consumo")]
        [System.ComponentModel.Category(@"A) Generale")]
        public int Dotazione
        {
            get
            {
                return getVarI("Dotazione");
            }
            set
            {
                setVarRange("Dotazione", value);
            }
        }
        [Editor(typeof(edsPatternEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName(@"Profilo orario")]
        [System.ComponentModel.Description("Moltiplicatori orari tra 0 e 1")]
        [System.ComponentModel.Category(@"A) Generale")]
        public string ProfiloOrario
        {
            get
            {
                return getVarS("ProfiloOrario");
            }
            set
            {
                setVar("ProfiloOrario", value);
            }
        }
        [System.ComponentModel.DisplayName(@"Profilo del sabato")]
        [System.ComponentModel.Description("Coeff.moltiplicatore del sabato")]
        [System.ComponentModel.Category(@"A) Generale")]
        public int ProfiloSabato
        {
            get
            {
                return getVarI("ProfiloSabato");
            }
            set
            {
                setVarRange("ProfiloSabato", value);
            }
        }
        [System.ComponentModel.DisplayName(@"Profilo della domenica")]
        [System.ComponentModel.Description("Coeff.moltiplicatore della domenica")]
        [System.ComponentModel.Category(@"A) Generale")]
        public int ProfiloDomenica
        {
            get
            {
                return getVarI("ProfiloDomenica");
            }
            set
            {
                setVarRange("ProfiloDomenica", value);
            }
        }


        #endregion

    }
}

namespace selbeZa {
	/// <summary>
	/// Construction model component. It registers its subcomponents and adds a data row to each
	/// object it returns. For models whose extension contains "elektrico", it builds the standard
	/// price list, bill-of-quantities categories and quantity criteria from the typologies in use.
	/// </summary>
	public class csiBuildMod : csiComponent {
		public csiBuildMod(string path)
			: base(path, "") {
		}

		#region "Funzioni di init dati"
		/// <summary>
		/// Each non-null subcomponent is first pointed at this component and then asked to register
		/// its objects. createDataSet runs only after all of them have registered.
		/// </summary>
		public override void registerObjects() {
			base.registerObjects();
			foreach (ISubComponent sc in subComponents) {
				if (!object.Equals(sc, null)) {
					sc.setComponent(this);
					sc.registerObjects();
				}
			}
			createDataSet();
		}
		public override csiObject getObject(int ot_type, int index) {
			return getObject(ot_type, index, true);
		}
		/// <summary>
		/// The switch has no special cases, so every object comes from the base class. Each
		/// non-null object gets createDataRow() before it is returned.
		/// </summary>
		public override csiObject getObject(int ot_type, int index, bool bInit) {
			csiObject csiObj = null;
			switch (ot_type) {
				default:
					csiObj = base.getObject(ot_type, index, bInit);
					break;
			}
			if (!object.Equals(csiObj, null)) csiObj.createDataRow();
			return csiObj;
		}
		#endregion

		#region "Gestione versione e informazioni sul modello"
		public override string getVersion() {
			return "1.0.1";
		}
		public override string getInfo() {
			return "Costruzione";
		}
		public override int getCodeApp() {
			return 92;
		}
		public override string getDriverName() {
			return "BuildMod";
		}
		public override int getRootImage() {
			return 194;
		}
		#endregion

		#region "Report e funzioni di costruzione dei computi e dei prezziari"
		public override bool IsComputoStandard() {
			return true;
		}
		/// <summary>
		/// Does nothing unless the model extension contains "elektrico".
		/// </summary>
		public override void makeStandardComputo() {
			if (getModelExt().Contains("elektrico")) makeStandardComputoElektrico();
		}
		/// <summary>
		/// Creates the price-list and bill categories, then adds a price item for each used
		/// typology that has none yet. Typologies come first from each "Fognatura" model and then
		/// from this component. Finally it adds the quantity criteria.
		/// </summary>
		public void makeStandardComputoElektrico() {
			csiCategoriaElencoPrezzi.add(this, "Tubazioni");
			csiCategoriaElencoPrezzi.add(this, "Pozzetti");
			csiCategoriaElencoPrezzi.add(this, "Scavi");

			csiCategoriaComputo.add(this, "Condotte");
			csiCategoriaComputo.add(this, "Pozzetti");
			csiCategoriaComputo.add(this, "Scavi");

			csiObject[] lstComp = getObjects(149);
			if (lstComp != null) {
				foreach (csiObject obj in lstComp) {
					csiModel m = obj as csiModel;
					// Only models of type "Fognatura" are searched, and each one's typology usage
					// flags are refreshed before they are read.
					if (m.Tipo == "Fognatura") {
						csiComponent csiComp = m.getComponent();
						if (csiComp != null) {
							csiComp.UpdateUtilizzoTipologie();
							csiObject[] lstTip = csiComp.getObjects(208);
							if (lstTip != null) {
								foreach (csiObject objTip in lstTip) {
									csiTipologia t = objTip as csiTipologia;
									if (t.Utilizzata) {
										// Price items are matched on Nome, so a typology already
										// priced from an earlier model, or one with the same name
										// here, is not added twice.
										csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)getObject(101, "Nome", t.Nome);
										if (v == null) {
											string cat = "";
											// Only collectors and sewer manholes map to a
											// category. Typologies with any other Elemento get no
											// price item.
											if (t.Elemento.Equals("CollettoreScarico"))
												cat = "Tubazioni";
											else if (t.Elemento.Equals("PozzettoFogna"))
												cat = "Pozzetti";
											if (!cat.Equals(""))
												csiVoceElencoPrezzi.add(this, t.Nome, cat, t.Descrizione, t.Udm, t.Costo);
										} else {

										}
									}
								}
							}
						}
					}
				}
			}
			// Refreshes this component's own usage flags before reading them, just as it does for
			// each model above.
			UpdateUtilizzoTipologie();
			csiObject[] lstTipologie = getObjects(208);
			if (lstTipologie != null) {
				foreach (csiObject obj in lstTipologie) {
					csiTipologia t = obj as csiTipologia;
					if (t.Utilizzata) {
						csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)getObject(101, "Nome", t.Nome);
						if (v == null) {
							string cat = "";
							if (t.Elemento.Equals("CollettoreScarico"))
								cat = "Tubazioni";
							else if (t.Elemento.Equals("PozzettoFogna"))
								cat = "Pozzetti";
							if (!cat.Equals(""))
								csiVoceElencoPrezzi.add(this, t.Nome, cat, t.Descrizione, t.Udm, t.Costo);
						} else {

						}
					}
				}
				// The fixed "S1" excavation item, at 20 per mc, is added only when data of type
				// 483 exists. It is also inside the null check on the typology list, so it is
				// skipped when that list is null.
				if (getDataCount(483) > 0)
					csiVoceElencoPrezzi.add(this, "S1", "Scavi", "Scavo a sezione obbligata", "mc", 20);
			}
			// The criteria are created only if at least one price item exists. Collectors are
			// measured by Lunghezza into "Condotte", each sewer manhole counts 1 into "Pozzetti",
			// and profile segments use price "S1" with Vscavo into "Scavi".
			if (getDataCount(101) > 0) {
				csiCriterioComputo.add(this, "CollettoreScarico", "", "", "Lunghezza", "Condotte");
				csiCriterioComputo.add(this, "PozzettoFogna", "", "", "1", "Pozzetti");
				csiCriterioComputo.add(this, "TrattoProfilo", "S1", "", "Vscavo", "Scavi");
			} else {
				csiActionCommand.ShowMessage(this, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
			}

		}
		#endregion
	}
}
namespace selbeZa {
	/// <summary>
	/// Plant drawing element of type 3178. When defaulted, it copies its values from the
	/// component's object of that type and then takes a fresh name.
	/// </summary>
	public class csiPianta : csiElement {
		public csiPianta(csiComponent component)
			: base(component) {
		}

		public csiPianta(csiComponent component, int index)
			: base(component, index) {
			init();
		}

		public csiPianta(csiComponent component, int index, bool bInit)
			: base(component, index) {
			if (bInit) init();
		}

		/// <summary>
		/// copyFrom runs before the name is set, so the copied source's name is always replaced by
		/// the next free name for this type.
		/// </summary>
		public override void setDefault() {
			base.setDefault();
			// The component's object for this type supplies the starting values.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
		}

		#region " Informazioni "
		public override string objectName() {
			return "Pianta";
		}
		public override int csiType() {
			return 3178;
		}
		public override int getIcon(int mode) {
			return 1184;
		}
		#endregion

	}
}
