/*
 * Stores the settings for a sewer-network calculation as named variables of the owning component
 * and shows them as property-grid properties. The nested converter fills their dropdowns from
 * static lists that init refreshes. getHideProperties and getCommands both read Fognatura.Tipo, so
 * a "nera" network loses the method, coefficient, precision and rainfall options. A recalc action
 * for a listed property clears the component's calculated flag and marks the result NON CALCOLATO.
 * Calcola first calculates every Fognatura sub-model and then the network itself, while
 * loadExternalData can preset the options from a key=value text file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using StringList = System.Collections.Generic.List<string>;

namespace selbeZa
	{

	public class csiCalcoloReteFognatura : csiObject
		{
		public const string catVerifiche = "V) Verifiche";
		public const string catStato = "S) Stato";

		/// <summary>
		/// Unlike the other constructors this one does not call init, so the shared method and
		/// configuration lists are left as they are.
		/// </summary>
		public csiCalcoloReteFognatura (csiComponent component) : base(component, 0)
			{
			}

		public csiCalcoloReteFognatura (csiComponent component, int index) : base(component, index)
			{
			init();
			}

		public csiCalcoloReteFognatura (csiComponent component, int index, bool bInit) : base(component, index)
			{
			init();
			}

		public override void setDefault ()
			{
			base.setDefault();
			// 0.27 is the lower bound of the Range declared on Cotecchia.
			Cotecchia = 0.27;
			}

		public override void init ()
			{
			base.init();
			// __ListofMetodo is static, so this choice is shared by every instance; when neither
			// task test holds, the list keeps its single placeholder entry.
			if (csiTaskManager.isSS())
				__ListofMetodo = FgnNet._ListofMetodiDiretti;
			else if (csiTaskManager.isEI())
				__ListofMetodo = FgnNet._ListofMetodiEstesi;

			// The first entry is overwritten with "modello", which the Configurazione getter uses
			// as its default.
			_ListofConfigurazione = component.fillStringList(_ListofConfigurazione, 156, "Nome", true);
			if (_ListofConfigurazione != null && _ListofConfigurazione.Length > 0)
				_ListofConfigurazione[0] = "modello";
			}

		public override string objectName ()
			{
			return "CalcoloReteFognatura";
			}

		public override int csiType ()
			{
			return 3134;
			}

		public override bool isSingle ()
			{
			return true;
			}

		public override string[] getHideProperties ()
			{
			StringList p = new StringList ();
			string Tipo = csiParser.resolve(component, "Fognatura.Tipo");

			// Configurazione is shown only in EI tasks where flag GR.8 is set.
			if (csiTaskManager.isSS() || (csiTaskManager.isEI() && !getApp().getFlag("GR.8")))
				{
				p.Add("Configurazione");
			}

			// Outside "nera", each coefficient is shown only for its own method: with Metodo
			// "Invaso-K", FormulaK stays visible and Cotecchia is hidden; with "Invaso-Iannelli"
			// it is the other way round; any other method hides both.
			if (Tipo.ToLower().Equals("nera"))
				{
				p.AddRange (new[] {
					"Metodo",
					"Cotecchia",
					"FormulaK",
					"Precisione"
				});
				}
			else
				{
				if (!Metodo.Equals("Invaso-K")) p.Add("FormulaK");
				if (!Metodo.Equals("Invaso-Iannelli")) p.Add("Cotecchia");
				}
			return p.ToArray();
			}

		public override string[] getConfigurationParametersForModify ()
			{
			return new string[]{"Metodo" };
			}

		public override bool invalidateCalc (string name)
			{
			// Only names accepted by ExtStrings.existsString against this semicolon-separated list
			// make a finished calculation stale.
			if (ExtStrings.existsString(name, "Metodo;Formula;Precisione"))
				{
				return true;
				}
			return false;
			}

		/// <summary>
		/// Always returns true; the flag is only cleared here, so while bCalculate is false every
		/// call rewrites verifica, whatever property name it gets.
		/// </summary>
		public override bool recalc (string name)
			{
			if (component.bCalculate && invalidateCalc(name))
				{
				component.bCalculate = false;
				}

			if (!component.bCalculate)
				{
				verifica = "NON CALCOLATO";
				}

			return true;
			}

		/// <summary>
		/// Choices offered for the SchemaPioggia property.
		/// </summary>
		public static string[] _ListofCalcoloPioggia = new [] {
			"Legge di pioggia", 
			"Stazioni di pioggia"
		};

		/// <summary>
		/// Each attached model whose Tipo is "Fognatura" is calculated through CalculateProcess
		/// with 0 as its final argument, and ExecuteAction runs this before the main network.
		/// </summary>
		public void calculateSubModel ()
			{
			csiObject[] arrModels = component.getObjects(149);
			if (arrModels != null)
				{
				foreach (var o in arrModels)
					{
					csiModel m = o as csiModel;
					if (m.Tipo == "Fognatura")
						{
						csiComponent fgn = m.getComponent();
						if (fgn != null)
							{
							csiActionCommand.CalculateProcess(fgn, this, "Calcola", (fgn as csiFgnNet).calculate, 0);
							}
						}
					}
				}
			}
		
		/// <summary>
		/// Placeholder until init replaces it; the Metodo getter uses element 0 as its fallback.
		/// </summary>
		public static string[] __ListofMetodo = new string[1] {
			"(non assegnato)"
		};

		/// <summary>
		/// Null until init fills it; the Configurazione getter then returns "modello".
		/// </summary>
		public static string[] _ListofConfigurazione = null;

		/// <summary>
		/// Marks the values as exclusive, so only listed entries can be picked; the list is chosen
		/// by property name, and any other name gets null.
		/// </summary>
		class objStringConverter : System.ComponentModel.StringConverter
			{
			public override bool GetStandardValuesSupported (System.ComponentModel.ITypeDescriptorContext context)
				{
				return true;
				}
			public override bool GetStandardValuesExclusive (System.ComponentModel.ITypeDescriptorContext context)
				{
				return true;
				}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues (System.ComponentModel.ITypeDescriptorContext context)
				{
				if (context.PropertyDescriptor.Name.Equals("Formula"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(FgnNet._ListofFormula);
				else if (context.PropertyDescriptor.Name.Equals("Metodo"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(__ListofMetodo);
				else if (context.PropertyDescriptor.Name.Equals("FormulaK"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(FgnNet._ListofFormulaK);
				else if (context.PropertyDescriptor.Name.Equals("SchemaPioggia"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofCalcoloPioggia);
				else if (context.PropertyDescriptor.Name.Equals("Configurazione"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofConfigurazione);
				else return null;
				}
			}

		/// <summary>
		/// Commands are keyed by title, and ExecuteAction maps an action back to its title, so the
		/// "Calcola" title must match the check there.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands ()
			{
			var acts = new Dictionary<string, csiActionCommand>();
			csiActionCommand c;
			string Tipo = csiParser.resolve (component, "Fognatura.Tipo");
			
			// Sent to this object itself, identified by its own type and ID.
			c = new csiActionCommand(component, this);
			c.bSend2obj = true;
			c.cmd = (int)csiActionCommand.eCommand.active_document;
			c.ot_type = csiType();
			c.objID = ID;
			c.icon = 1055;
			c.title = "Calcola";
			c.bDataEditView = true;
			c.bCADView = true;
			c.bRefreshView = false;
			acts.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.cmd = (int)csiActionCommand.eCommand.goto_command;
			c.ot_type = 115;
			c.mode = 2;
			c.title = "Verifiche collettori";
			c.icon = component.getObject(c.ot_type).getIcon(4);
			c.bCADView = true;
			// Opened as a read-only view.
			c.bRO = true;
			acts.Add(c.title, c);

			// The rainfall command points at the object of type 3122 with index 1 and exists only
			// for networks that are not "nera".
			if (!Tipo.ToLower().Equals("nera"))
				{
				c = new csiActionCommand(component, this);
				c.cmd = (int)csiActionCommand.eCommand.display_id;
				c.ot_type = 3122;
				c.objID = component.getObject(c.ot_type, 1).ID;
				c.title = "Legge pioggia";
				c.icon = 1180;
				c.bCADView = true;
				c.bDataEditView = true;
				acts.Add(c.title, c);
				}

			// Requires an EI task, the "fgn" extension, a network that is not "nera" and flag
			// GR.17.
			if (csiTaskManager.isEI() && getExt().Equals("fgn") && !Tipo.ToLower().Equals("nera"))
				{
				if (getApp().getFlag("GR.17"))
					{
					c = new csiActionCommand(component, this);
					c.cmd = (int)csiActionCommand.eCommand.goto_command;
					c.ot_type = 5012;
					c.title = "Stazioni pioggia";
					c.icon = 86;
					c.bCADView = true;
					c.bDataEditView = true;
					acts.Add(c.title, c);
					}
				}
			return acts;
			}

		public override bool ExecuteAction (object sender, int action, int param1, int param2, string param3)
			{
			// For recalc actions, param3 carries the name of the changed property.
			if (action == (int)csiActionCommand.eCommand.recalc)
				{
				return recalc(param3);
				}

			else
				{
				string fName = component.getCommandKey(getCommands(), action);
				if (fName == "Calcola")
					{
					// In demo mode a model that fails checkModelDemo is not calculated; true is
					// still returned, so the action counts as handled.
					if (csiTaskManager.demo && !component.checkModelDemo())
						{
						csiActionCommand.ShowMessage(component, this, "Impossibile calcolare. Limiti nella versione dimostrativa");
						return true;
						}
					else
						{
						// Sub-models are calculated before the main network, which is then run
						// with recaptureDoc.
						calculateSubModel();
						csiActionCommand.CalculateProcess(component, this, "Calcola", (component as csiFgnNet).calculate, (int)csiActionCommand.eCommand.recaptureDoc);
						return true;
						}
					}
				else return base.ExecuteAction (sender, action, param1, param2, param3);
				}
			}

		public override bool loadExternalData (string filename)
			{
			if (!System.IO.File.Exists(filename))
				return false;

			var fileInfo = new System.IO.FileInfo(filename);
			var len = fileInfo.Length;

			using System.IO.StreamReader fin = new System.IO.StreamReader(filename);

			string s;
			s = fin.ReadLine();
			int i = 0;
			while (s != null)
				{
				if (s.Equals("") || s[0] == '#')
					{
					s = fin.ReadLine();
					continue;
					}

				// Only lines that split into exactly two non-empty parts are used: "a=b=c" gives
				// three parts and "=5" gives one, so both are skipped.
				string[] sValue = s.Split(new[]{ '='}, StringSplitOptions.RemoveEmptyEntries);
				if (sValue.Length == 2)
					{
					string sProp = sValue[0], sVal = sValue[1];

					if (sProp.Equals("Metodo"))
						{
						setVar("Metodo", sVal);
						}
					else if (sProp.Equals("Cotecchia"))
						Cotecchia = Convert.ToDouble(sVal);
					else if (sProp.Equals("FormulaK"))
						FormulaK = sVal;
					else if (sProp.Equals("Formula"))
						Formula = sVal;
					else if (sProp.StartsWith("Precisione"))
						Precisione = Convert.ToDouble(sVal);
					i++;
					}
				s = fin.ReadLine();
				}

			return true;
			}

		[System.ComponentModel.Description("Indica con quale configurazione verrà eseguito il calcolo")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Configurazione
			{
			get
				{
				// Before init has built the list, "modello" is returned without reading the stored
				// value.
				if (_ListofConfigurazione == null || _ListofConfigurazione.Length == 0)
					return "modello";

				return getCheckString ("Configurazione", _ListofConfigurazione[0]);
				}
			set
				{
				string prev = getVarS ("Configurazione");

				setVar("Configurazione", value);
				}
			}


		[System.ComponentModel.Description("Metodo di calcolo")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Metodo
			{
			get
				{
				return getCheckString ("Metodo", __ListofMetodo [0]);
				}

			set
				{
				setVar("Metodo", value);
				}
			}

		[System.ComponentModel.Description("Coefficiente di Cotecchia per il metodo di Iannelli")]
		[System.ComponentModel.Category("D) Calcolo")]
		[Range("[0.27;0.33]")]
		[csiFlags(true, true)]
		public double Cotecchia
			{
			get
				{
				return getVarD ("Cotecchia");
				}
			set
				{
				setVarRange("Cotecchia", value);
				}
			}

		[System.ComponentModel.Description("Formula per la stima del coefficiente K di invaso")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Desbordes;Ciaponi e Papiri")]
		[csiFlags(true, true)]
		public string FormulaK
			{
			get
				{
				return getCheckString("FormulaK", FgnNet._ListofFormulaK[0]);
				}
			set
				{
				setVar("FormulaK", value);
				}
			}

		[System.ComponentModel.Description("Formula di resistenza per la verifica dei collettori")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
		[csiFlags(true, true)]
		public string Formula
			{
			get
				{
				return getCheckString("Formula", FgnNet._ListofFormula[0]);
				}
			set
				{
				setVar("Formula", value);
				}
			}

		/// <summary>
		/// The half-open range allows 0.0001 but excludes 1.
		/// </summary>
		[Range("[0.0001;1[")]
		[System.ComponentModel.Description("Precisione di calcolo")]
		[System.ComponentModel.Category("D) Calcolo")]
		public double Precisione
			{
			get
				{
				double P = getVarD ("Precisione");

				// A stored 0 is replaced by 0.001, which this call also returns.
				if (P == 0.0)
					{
					P = 0.001;
					setVar ("Precisione", P);
					}

				return P;
				}
			set
				{
				setVarRange ("Precisione", value);
				}
			}

		[System.ComponentModel.Description("Dotazione l/(ab x g)")]
		[System.ComponentModel.Category("D) Calcolo")]
		public double Dotazione
			{
			get
				{
				return getVarD ("Dotazione");
				}
			set
				{
				setVarRange ("Dotazione", value);
				}
			}

		[System.ComponentModel.DisplayName("Coefficiente di punta")]
		[System.ComponentModel.Description("Coefficiente di punta")]
		[System.ComponentModel.Category("D) Calcolo")]
		public double Kp
			{
			get
				{
				return getVarD ("Kp");
				}
			set
				{
				setVarRange ("Kp", value);
				}
			}

		/// <summary>
		/// Range is 0 to 10 m/s, and 0 turns the maximum-speed check off.
		/// </summary>
		[SdM(uSdM.m_sec, uSdM.m_sec)]
		[Range("[0;10]")]
		[System.ComponentModel.DisplayName("V<=Vmax")]
		[System.ComponentModel.Description("Imposta la velocità massima ammissimile nel collettore\r\n0=verifica disabilitata")]
		[System.ComponentModel.Category("V) Verifiche")]
		public double Vmax
			{
			get
				{
				return getVarD ("Vmax");
				}
			set
				{
				setVarRange ("Vmax", value);
				}
			}

		/// <summary>
		/// Same 0 to 10 m/s range, where 0 turns the minimum-speed check off.
		/// </summary>
		[SdM(uSdM.m_sec, uSdM.m_sec)]
		[Range("[0;10]")]
		[System.ComponentModel.DisplayName("V>=Vmin")]
		[System.ComponentModel.Description("Imposta la velocità minima ammissimile nel collettore\r\n0=verifica disabilitata")]
		[System.ComponentModel.Category("V) Verifiche")]
		public double Vmin
			{
			get
				{
				return getVarD ("Vmin");
				}
			set
				{
				setVarRange ("Vmin", value);
				}
			}

		/// <summary>
		/// Fill degree is a percentage from 0 to 100, and 0 turns the check off.
		/// </summary>
		[Range("[0;100]")]
		[System.ComponentModel.DisplayName("Gr<=Grmax")]
		[System.ComponentModel.Description("Imposta il grado di riempimento massimo ammissimile nel collettore [%]\r\n0=verifica disabilitata")]
		[System.ComponentModel.Category("V) Verifiche")]
		public double Grmax
			{
			get
				{
				return getVarD ("Grmax");
				}
			set
				{
				setVarRange ("Grmax", value);
				}
			}

		/// <summary>
		/// Same percentage range, where 0 turns the minimum-fill check off.
		/// </summary>
		[Range("[0;100]")]
		[System.ComponentModel.DisplayName("Gr>=Grmin")]
		[System.ComponentModel.Description("Imposta il grado di riempimento minimo ammissimile nel collettore [%]\r\n0=verifica disabilitata")]
		[System.ComponentModel.Category("V) Verifiche")]
		public double Grmin
			{
			get
				{
				return getVarD ("Grmin");
				}
			set
				{
				setVarRange ("Grmin", value);
				}
			}
		[System.ComponentModel.DisplayName("Stato della verifica")]
		[System.ComponentModel.Description("Stato della verifica\nNON CALCOLATO se qualche parametro è stato aggiornato dall'ultima verifica effettuata")]
		[System.ComponentModel.Category("D) Calcolo")]
		public string verifica
			{
			get
				{
				string R = getVarS ("verifica");
				// A stored "0" or an empty value is shown as "non disponibile"; recalc writes "NON
				// CALCOLATO" once settings change.
				if (R.Equals("0") || R.Equals(""))
					return "non disponibile";

				return R;
				}
			set
				{
				setVar("verifica", value);
				}
			}
		}
	}
