/*
 * Describes an application to the host: its name and version, licence bits in config and configEx,
 * a list of feature names, two usage status words, and timing counters for the whole session and
 * for each module. Most virtual members return neutral defaults, so a derived application
 * overrides only what differs. A feature check goes from a name, through getFlag(String), to one
 * bit of config. Status bits are written with setStatus and read back by printStatus, and
 * onClose() adds the wall-clock time since construction to app_elapsed. The mod_ arrays stay null
 * unless a derived class allocates them, and a null funzioni makes every named feature count as
 * enabled.
 */
using System;
using System.Collections.Generic;

namespace selbeZa {
	public class csiApp {
		public string code;
		/// <summary>
		/// Read by derived classes to switch test-only domains on; the code shown never sets it.
		/// </summary>
		public Boolean bTest;

		public String Name = "";
		/// <summary>
		/// Licence bit field: feature position n for setFlag and getFlag(int) is bit n-1, so
		/// position 1 is the value 1 and position 5 is 16.
		/// </summary>
		public long config = 0;
		/// <summary>
		/// Read only through getFlagEx, which uses the same 1-based bit numbering as config.
		/// </summary>
		public long configEx = 0;
		/// <summary>
		/// Feature names that getFlag(String) searches; while this stays null, that method reports
		/// every feature as enabled.
		/// </summary>
		public String[] funzioni = null;
		public DateTime scadenza = new DateTime();
		/// <summary>
		/// Two usage words that getStatus and setStatus address 1-based, so i must be 1 or 2.
		/// </summary>
		public long[] status = new long[2];

		// statistiche
		public DateTime app_start;
		/// <summary>
		/// Whole seconds added by onClose(); fractions of a second are dropped at each addition.
		/// </summary>
		public UInt32 app_elapsed;
		/// <summary>
		/// Per-module statistics indexed by a slot from getIndex; they stay null until a derived
		/// class allocates them.
		/// </summary>
		public DateTime[] mod_start;
		public UInt16[] mod_opened;
		public UInt16[] mod_closed;
		public UInt32[] mod_elapsed;

		public csiApp(String Name) {
			this.Name = Name;
			// onClose() measures the session length from this moment.
			app_start = DateTime.Now;
		}
		public long getStatus(int i) {
			// The index is 1-based, so i of 0 or 3 throws IndexOutOfRangeException on the
			// two-element array.
			return status[i - 1];
		}
		public void resetStatus() {
			for(int i = 1; i <= status.Length; i++)
				status[i - 1] = 0;
		}
		public void setStatus(int i, int pos, Boolean active) {
			// The mask is 2^(pos-1): pos 1 gives 1 and pos 5 gives 16. pos 0 gives 0.5, which
			// Convert.ToInt64 rounds to 0, so no bit changes. pos 64 or more exceeds long and
			// makes Convert.ToInt64 throw OverflowException.
			long mask = Convert.ToInt64(Math.Pow(2, pos - 1));
			if (active)
				status[i - 1] |= mask;
			else
				status[i - 1] &= ~mask;
		}
		/// <summary>
		/// Replaces every bit of word i at once, unlike the per-bit overload above.
		/// </summary>
		public void setStatus(int i, long value) {
			status[i - 1] = value;
		}
		public virtual string printStatus(string[] exts) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (string ext in exts) {
				// Lists, one per line, each extension whose getIndex slot has its bit set in
				// status word 1, tested as 2^slot without the minus one. Extensions with no slot
				// are skipped, and the base getIndex gives no slot, so this version returns an
				// empty string unless getIndex is overridden.
				int iWhere = getIndex(ext);
				if (iWhere != -1) {
					long mask = Convert.ToInt64(Math.Pow(2, iWhere));
					if ((status[0] & mask) > 0) {
						sb.AppendLine(ext);
					}
				}
			}
			return sb.ToString();
		}
		public virtual String getAppTitle(Boolean bStatus) {
			String sTitle = "";
			sTitle = Name + " 2025";
			if (bStatus) {
				// The licence tag is picked from csiTaskManager in the order demo, subscription,
				// free; only the first true one is appended, and none at all when bStatus is
				// false.
				if (csiTaskManager.demo)
					sTitle += " (demo)";
				else if (csiTaskManager.subscription)
					sTitle += " (abbonamento)";
				else if (csiTaskManager.free)
					sTitle += " (free)";
			}
			return sTitle;
		}
		public virtual Boolean isTest() {
			return false;
		}
		public virtual long getTestFlags() {
			return 0;
		}

		public virtual string getLayerPrefix() {
			return "";
		}
		public static string getCompactVersion(string s) {
			string[] sSplit = s.Split('.');
			if (sSplit.Length >= 2)
				return sSplit[0] + "." + sSplit[1];
			else if (sSplit.Length == 1)
				return sSplit[0];
			else
				return "";
		}
		public virtual bool existWizard(int ot_type, string ext) {
			return false;
		}

		public virtual string newbyConvert(int ot_type, string ext) {
			return "";
		}
		public virtual int getTypeMainObject(string ext) {
			return 0;
		}
		public virtual string getCompactVersion() {
			// A derived class needs only to override getVersion; with the base getVersion
			// returning "", this also returns "".
			return getCompactVersion(getVersion());
		}
		public virtual String getVersion() {
			return "";
		}
		public virtual int getCode() {
			return 0;
		}
		public virtual csiColor getColor() {
			return csiColor.white;
		}
		public virtual Boolean isFree() {
			return false;
		}
		public virtual Boolean isFree(long flags) {
			return false;
		}
		public void setFlag(int pos, Boolean active) {
			long mask = Convert.ToInt64(Math.Pow(2, pos - 1));
			if (active)
				config |= mask;
			else
				config &= ~mask;
		}
		public Boolean getFlag(int pos) {
			long mask = Convert.ToInt64(Math.Pow(2, pos - 1));
			// Uses the same mask rule as setFlag and is true only when that bit of config is set.
			return (config & mask) > 0;
		}
		public Boolean getFlagEx(int pos) {
			long mask = Convert.ToInt64(Math.Pow(2, pos - 1));
			return (configEx & mask) > 0;
		}
		public virtual Boolean isMultiDomain() {
			return false;
		}
		public virtual Boolean getDomainEnabled(String ext) {
			return true;
		}
		public Boolean getOneDomainEnabled(String[] exts) {
			// Returns true at the first enabled extension, and an empty array gives false. Each
			// test goes through the virtual getDomainEnabled, so it follows the derived class's
			// rules.
			foreach (string ext in exts)
				if (getDomainEnabled(ext)) return true;
			return false;
		}
		public virtual int getModeArchivio(String ext, String tipoArchivio) {
			return -1;
		}
		public virtual Boolean getDomainTest(String ext) {
			return false;
		}
		public virtual String getGroup(String ext) {
			return "Default";
		}
		public virtual String getImageName() {
			return "img" + Name;
		}
		public virtual int getImageWidth() {
			return 200;
		}
		public virtual int getImageHeight() {
			return 200;
		}
		public virtual String getIconName() {
			return "ico" + Name;
		}
		public virtual String getDriverName() {
			return "";
		}
		public virtual Boolean getFlagImportGIS(String ext) {
			return false;
		}
		public virtual Boolean getFlagExportGIS(String ext) {
			return false;
		}
		public virtual Boolean getFlagGIS(String ext) {
			return false;
		}
		public virtual Boolean getFlagImportBIM(String ext) {
			return false;
		}
		public virtual Boolean getFlagExportBIM(String ext) {
			return false;
		}
		public virtual Boolean getFlagImportExcel(String ext) {
			return false;
		}
		public virtual bool getFlagExportExcel(String ext) {
			return false;
		}
		public virtual Boolean getFlagAdvancedImportCAD(String ext) {
			return false;
		}
		public virtual bool getFlagAdvancedExportCAD(String ext) {
			return false;
		}
		public virtual Boolean getFlagAdvancedComputo(String ext) {
			return false;
		}
		public virtual Boolean getFlagDatabase(String ext) {
			return false;
		}
		public virtual Boolean getFlagDTM(String ext) {
			return false;
		}
		public virtual Boolean getFlagExportJson(String ext) {
			return false;
		}
		public virtual Boolean isMonoDomain() {
			return true;
		}
		public virtual Boolean isMonoApplication() {
			return true;
		}
		public Boolean getFlag(String funcName) {
			if (funzioni != null) {
				// getFlag(int) takes the value from ExtStrings.indexOfContain as its 1-based bit
				// position. A result of 0 or less reports false without reading any bit.
				int iWhere = ExtStrings.indexOfContain(funcName, funzioni);
				if (iWhere > 0)
					return getFlag(iWhere);
				else
					return false;
			}
			else
				return true;
		}
		public virtual Int32 getIndex(String ext) {
			return -1;
		}
		public ISubComponent appClass = null;

		public virtual void onOpen(String ext) { // modalità stati: apertura
		}
		public virtual void onClose(String ext) { // modalità stati: chiusura
		}
		public virtual void onClose() {
			// A start still at MinValue is skipped. The cast to UInt32 drops fractional seconds,
			// so a span of 90.7 s adds 90.
			if (app_start != DateTime.MinValue) {
				TimeSpan ts = DateTime.Now.Subtract(app_start);
				app_elapsed += (UInt32)ts.TotalSeconds;
			}
		}
		public virtual String getProductUrl(string ext) {
			return "";
		}
	}

	/// <summary>
	/// Holds per-object-type defaults (category, typology and root name), a type name and code,
	/// on/off switches for what the type supports, and its access list.
	/// </summary>
	public class csiConfigObject {
		public String defaultCategoriaTipologia;
		public String defaultTipologia;
		public String defaultRadixName;
		public String typename = "";
		public int ot_type = 0;
		public Boolean bStile = false;
		public Boolean bStileUpdate = false;
		public Boolean bEtichetta = false;
		public Boolean bTema = false;
		public Boolean bComputo = false;
		public Boolean bVoceConfig = false;
		public Boolean bExplore = false;
		public Boolean bParametroConfig = false;
		public List<csiObjectAccess> accesslist = new List<csiObjectAccess>();
		public Boolean bCheckSingle = false;

		public csiConfigObject() {
		}
		/// <summary>
		/// The single-name form puts the typology in the "Varie" category. The no-argument form
		/// leaves all three default names null.
		/// </summary>
		public csiConfigObject(String defaultTipologia) {
			this.defaultTipologia = defaultTipologia;
			this.defaultCategoriaTipologia = "Varie";
		}
		public csiConfigObject(String defaultCategoriaTipologia, String defaultTipologia) {
			this.defaultCategoriaTipologia = defaultCategoriaTipologia;
			this.defaultTipologia = defaultTipologia;
		}
		public csiConfigObject(String defaultCategoriaTipologia, String defaultTipologia, String defaultRadixName) {
			this.defaultCategoriaTipologia = defaultCategoriaTipologia;
			this.defaultTipologia = defaultTipologia;
			this.defaultRadixName = defaultRadixName;
		}
	}
}
