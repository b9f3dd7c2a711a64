/*
 * Adds sewer-specific behaviour to the transport-network base. init and two property setters copy
 * the automatic manhole-height settings into static fields of csiPozzetto, so those statics change
 * whenever this object is initialised or those properties are set. View modes, commands and
 * command enabling all use the same checks: isSS with the file extension, or isEI with application
 * flags. getViewMode, getCommands, isEnabledCommand and ExecuteAction therefore have to agree on
 * mode names and command titles. printRelazioneCalcolo first writes helper documents under fixed
 * names in the output folder, then fills the main template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
	/// <summary>
	/// Settings are stored as named variables through the base getVar/setVar calls; the property
	/// wrappers below add range checks and side effects on shared statics.
	/// </summary>
	public class csiFognatura : csiReteTrasporto
	{
		/// <summary>
		/// Unlike the indexed constructor, this one does not call init, so the static type list and
		/// the csiPozzetto statics keep whatever values they already had.
		/// </summary>
		public csiFognatura(csiComponent component) : base(component)
		{
		}

		public csiFognatura(csiComponent component, int index) : base(component, index)
		{
			this.init();
		}

		/// <summary>
		/// Overwrites statics shared by all instances: the base class's type list becomes the sewer
		/// list, and csiPozzetto's automatic-height flag and drop take this object's current
		/// values.
		/// </summary>
		public override void init()
		{
			base.init();
			csiReteTrasporto._ListofTipo = FgnNet._ListofTipo;
			csiPozzetto.bHautom = this.pozzHautom;
			csiPozzetto.DHAutom = this.pozzDH;
		}

		public override void setDefault()
		{
			base.setDefault();
			// Assigned after base.setDefault, so any Ambito set there is replaced.
			this.Ambito = "urbano";
		}

		public override string objectName()
		{
			return "Fognatura";
		}

		public override int csiType()
		{
			return 5000;
		}

		public override int getIcon(int mode)
		{
			return 177;
		}

		public override object getViewOptionObject(IEdsView view)
		{
			// A new option object is built on every call; only the internal-vertex flag is seeded,
			// from the static csiEMTrasporto.bVisualizzaVertici, while the block name and scale
			// keep their field defaults (empty and 10).
			csiFognatura.csiViewOption csiViewOption = new csiFognatura.csiViewOption();
			csiViewOption.VisualizzaVerticiInterni = csiEMTrasporto.bVisualizzaVertici;
			return csiViewOption;
		}

		/// <summary>
		/// Only draw mode 0 yields modes; any other draw mode gets an empty list. Under isSS the
		/// extra mode depends on the file extension (prffgn adds profile definition, fgn adds
		/// hydraulic check). Under isEI each mode depends on its own flag, and only isEI can add
		/// the static check mode. These strings are matched again in isEnabledCommand and
		/// isEnabledChild.
		/// </summary>
		public override List<string> getViewMode(int drawmode)
		{
			List<string> list = new List<string>();
			if (drawmode == 0)
			{
				list.Add("Modello");
				if (csiTaskManager.isSS())
				{
					if (this.getExt().Equals("prffgn"))
					{
						list.Add("Definizione profili");
					}
					if (this.getExt().Equals("fgn"))
					{
						list.Add("Verifica idraulica");
					}
				}
				else
				{
					if (csiTaskManager.isEI())
					{
						if (csiTaskManager.app.getFlag("GR.7"))
						{
							list.Add("Definizione profili");
						}
						if (csiTaskManager.app.getFlag("GR.4"))
						{
							list.Add("Verifica idraulica");
						}
						if (csiTaskManager.app.getFlag("GR.16"))
						{
							list.Add("Verifica statica");
						}
					}
				}
			}
			return list;
		}

		public override int getBIMManagerType()
		{
			return 300;
		}

		/// <summary>
		/// Only the Comune variable triggers a lookup. It opens a list editor over object type 108,
		/// then returns the Nome of whichever object is current afterwards, or an empty string if
		/// none is. Every other variable returns the incoming value unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			string result;
			if (varname.Equals("Comune"))
			{
				csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);
				csiActionCommand.SelectByListEditor("Seleziona da lista comuni", 108, "", true);
				// The choice is read back through getCurrentObject, so the result reflects the
				// editor's current object rather than a return value of SelectByListEditor.
				csiComune csiComune = (csiComune)this.component.getObject(108, this.component.getCurrentObject(108));
				if (!object.Equals(csiComune, null))
				{
					result = csiComune.Nome;
				}
				else
				{
					result = "";
				}
			}
			else
			{
				result = value;
			}
			return result;
		}

		public override string[] getConfigurationElementsForModify()
		{
			return new string[]
			{
				"CollettoreScarico",
				"CalcoloReteFognatura",
				"LeggePioggia"
			};
		}

		/// <summary>
		/// The wizard's default name is replaced by getNextName only when more than one object of
		/// this type already exists. For example, a count of 1 keeps the default and a count of 2
		/// asks for the next name. A single non-null sub-component may then fill its own fields.
		/// </summary>
		public override object getWizardData()
		{
			csiWizardDataFgnNet csiWizardDataFgnNet = new csiWizardDataFgnNet(this.component);
			if (this.component.getDataCount(this.csiType()) > 1)
			{
				csiWizardDataFgnNet.Nome = this.component.getNextName(this.csiType(), "");
			}
			if (this.component.subComponents.Count == 1)
			{
				if (this.component.subComponents[0] != null)
				{
					this.component.subComponents[0].initWizardData(csiWizardDataFgnNet);
				}
			}
			return csiWizardDataFgnNet;
		}

		/// <summary>
		/// Copies the general fields first. Dotazione, Kp and Cp are then written into calculation
		/// objects only for fgn files: under isEI into types 3134, 3168 and 3169 (only Dotazione
		/// and Kp for 3134), and under isSS into type 3134 alone.
		/// </summary>
		public override void setWizardData(object data)
		{
			csiWizardDataFgnNet csiWizardDataFgnNet = (csiWizardDataFgnNet)data;
			this.Comune = csiWizardDataFgnNet.Comune;
			this.Nome = csiWizardDataFgnNet.Nome;
			this.Tipo = csiWizardDataFgnNet.Tipo;
			this.Ambito = csiWizardDataFgnNet.Ambito;
			if (csiTaskManager.isEI() && this.getExt().Equals("fgn"))
			{
				// Each target object is optional; when getObject returns null that target is
				// skipped and the rest are still written.
				csiObject calcObject = this.component.getObject(3134, 1);
				if (!object.Equals(calcObject, null))
				{
					calcObject.setVar("Dotazione", csiWizardDataFgnNet.Dotazione);
					calcObject.setVar("Kp", csiWizardDataFgnNet.Kp);
				}
				csiObject secondObject = this.component.getObject(3168, 1);
				if (!object.Equals(secondObject, null))
				{
					secondObject.setVar("Dotazione", csiWizardDataFgnNet.Dotazione);
					secondObject.setVar("Kp", csiWizardDataFgnNet.Kp);
					secondObject.setVar("Cp", csiWizardDataFgnNet.Cp);
				}
				csiObject thirdObject = this.component.getObject(3169, 1);
				if (!object.Equals(thirdObject, null))
				{
					thirdObject.setVar("Dotazione", csiWizardDataFgnNet.Dotazione);
					thirdObject.setVar("Kp", csiWizardDataFgnNet.Kp);
					thirdObject.setVar("Cp", csiWizardDataFgnNet.Cp);
				}
				// Only the isEI branch writes the AmbienteSimulazione flag.
				csiObject csiObject = this.component.getObject(184, 1);
				if (csiObject != null)
				{
					csiObject.setVar("AmbienteSimulazione", csiWizardDataFgnNet.bAmbienteSimulazione);
				}
			}
			else
			{
				if (csiTaskManager.isSS() && this.getExt().Equals("fgn"))
				{
					csiObject calcObject = this.component.getObject(3134, 1);
					if (!object.Equals(calcObject, null))
					{
						calcObject.setVar("Dotazione", csiWizardDataFgnNet.Dotazione);
						calcObject.setVar("Kp", csiWizardDataFgnNet.Kp);
					}
				}
			}
			// When the wizard supplies a collettore it becomes the component's default object;
			// otherwise the current default is kept.
			if (csiWizardDataFgnNet.collettore != null)
			{
				this.component.setDefaultObject(csiWizardDataFgnNet.collettore);
			}
			// legpio indexes LegPio._ListofTipoLeggePioggia for the description, so it must lie
			// within that list. Values 0, 1 and 2 each copy their own group of coefficients, and
			// any other valid index changes only the description. For example, legpio 1 copies
			// legpio2_a, legpio2_n, legpio2_a1, legpio2_n1 and legpio2_to into _a, _n, a1, n1 and
			// to.
			csiLeggePioggia csiLeggePioggia = (csiLeggePioggia)this.component.getObject(3122, 1);
			if (!object.Equals(csiLeggePioggia, null))
			{
				csiLeggePioggia.Descrizione = LegPio._ListofTipoLeggePioggia[csiWizardDataFgnNet.legpio];
				if (csiWizardDataFgnNet.legpio == 0)
				{
					csiLeggePioggia.a = csiWizardDataFgnNet.legpio1_a;
					csiLeggePioggia.n = csiWizardDataFgnNet.legpio1_n;
				}
				else
				{
					if (csiWizardDataFgnNet.legpio == 1)
					{
						csiLeggePioggia._a = csiWizardDataFgnNet.legpio2_a;
						csiLeggePioggia._n = csiWizardDataFgnNet.legpio2_n;
						csiLeggePioggia.a1 = csiWizardDataFgnNet.legpio2_a1;
						csiLeggePioggia.n1 = csiWizardDataFgnNet.legpio2_n1;
						csiLeggePioggia.to = csiWizardDataFgnNet.legpio2_to;
					}
					else
					{
						if (csiWizardDataFgnNet.legpio == 2)
						{
							csiLeggePioggia.__a = csiWizardDataFgnNet.legpio3_a;
							csiLeggePioggia.b = csiWizardDataFgnNet.legpio3_b;
							csiLeggePioggia.m = csiWizardDataFgnNet.legpio3_m;
						}
					}
				}
			}
			// When the territory's first point is off the origin, OnMoveTerritorio receives its
			// negated coordinates. A first point at (1500, 300), for instance, gives a move of
			// (-1500, -300), which brings that point to (0,0).
			double x = this.territorio.getX(0);
			double y = this.territorio.getY(0);
			if (x != 0.0 || y != 0.0)
			{
				point3D move = new point3D(-x, -y);
				this.component.OnMoveTerritorio(move);
			}
			// Forwarding comes last, after this object's fields, the calculation objects and the
			// territory move have been handled.
			if (this.component.subComponents.Count == 1)
			{
				this.component.subComponents[0].applyWizardData(data);
			}
		}

		/// <summary>
		/// Starts from the base commands and adds entries keyed by title. Dictionary.Add throws on
		/// a duplicate key, so no title added here may already come from the base. ExecuteAction
		/// later turns an action number back into one of these titles through getCommandKey.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> dictionary = base.getCommands();
			if (object.Equals(dictionary, null))
			{
				dictionary = new Dictionary<string, csiActionCommand>();
			}
			if ((csiTaskManager.isSS() && this.getExt().Equals("prffgn")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.7")))
			{
				csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);
				csiActionCommand.cmd = 17;
				csiActionCommand.cmd_cad = 11;
				csiActionCommand.ot_type = this.csiType();
				csiActionCommand.objID = this.ID;
				csiActionCommand.icon = 328;
				// action is the count before this entry plus one; with three base commands it
				// becomes 4.
				csiActionCommand.action = dictionary.Count + 1;
				csiActionCommand.title = "Definisci Profilo";
				csiActionCommand.text = "Seleziona i collettori:";
				csiActionCommand.bCADView = true;
				dictionary.Add(csiActionCommand.title, csiActionCommand);
			}
			if ((csiTaskManager.isSS() && this.getExt().Equals("fgn")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.4")))
			{
				csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);
				csiActionCommand.cmd = 6;
				csiActionCommand.ot_type = 3134;
				csiActionCommand.objID = 1;
				csiActionCommand.icon = 1055;
				csiActionCommand.title = "Calcolo";
				csiActionCommand.bDataEditView = true;
				csiActionCommand.bCADView = true;
				dictionary.Add(csiActionCommand.title, csiActionCommand);
			}
			if (csiTaskManager.isSS() && this.getExt().Equals("fgn") && csiTaskManager.app.getDomainEnabled("prffgn"))
			{
				csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);
				// Here the running count goes into cmd instead of action; with four entries
				// already present, cmd becomes 5.
				csiActionCommand.cmd = dictionary.Count + 1;
				csiActionCommand.bSend2obj = true;
				csiActionCommand.ot_type = this.csiType();
				csiActionCommand.objID = this.ID;
				csiActionCommand.title = "Esporta profili";
				csiActionCommand.bDataEditView = true;
				csiActionCommand.icon = 248;
				dictionary.Add(csiActionCommand.title, csiActionCommand);
			}
			if (csiTaskManager.isEI())
			{
				if (csiTaskManager.app.getFlag("GR.8"))
				{
					csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);
					csiActionCommand.cmd = 6;
					csiActionCommand.ot_type = 3169;
					csiActionCommand.objID = 1;
					csiActionCommand.icon = 1192;
					csiActionCommand.title = "Progetto";
					csiActionCommand.bDataEditView = true;
					csiActionCommand.bCADView = true;
					dictionary.Add(csiActionCommand.title, csiActionCommand);
				}
				if (csiTaskManager.app.getFlag("GR.9"))
				{
					csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);
					csiActionCommand.cmd = 6;
					csiActionCommand.ot_type = 248;
					csiActionCommand.objID = 1;
					csiActionCommand.icon = 270;
					csiActionCommand.title = "Computo";
					csiActionCommand.bDataEditView = true;
					dictionary.Add(csiActionCommand.title, csiActionCommand);
				}
				if (csiTaskManager.app.getFlag("GR.16"))
				{
					// Lists type 3124 filtered by ID>1, the same filter draw uses when marking
					// structural checks, so record 1 appears in neither place.
					csiActionCommand csiActionCommand = new csiActionCommand(this.component, this);
					csiActionCommand.cmd = 1;
					csiActionCommand.ot_type = 3124;
					csiActionCommand.icon = 1119;
					csiActionCommand.title = "Verifiche statiche";
					csiActionCommand.filter = "ID>1";
					csiActionCommand.bDataEditView = true;
					csiActionCommand.bCADView = true;
					dictionary.Add(csiActionCommand.title, csiActionCommand);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Decides by view-mode name first, then by command title. The model view (Modello, empty
		/// or Default) enables properties, Check entries and anything containing schema. It also
		/// enables Profilo semplificato when the file is prffgn or profiles are licensed under
		/// isEI. The profile and hydraulic modes also allow their own command; the static mode
		/// allows only properties and Check; any other mode enables everything.
		/// </summary>
		public override bool isEnabledCommand(string title, csiDrawMode mode)
		{
			bool result;
			if (!mode.viewmodeName.Equals("Modello") && !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default"))
			{
				if (mode.viewmodeName.Equals("Definizione profili"))
				{
					if (title.Contains("Proprietà"))
					{
						result = true;
					}
					else
					{
						if (title.Contains("Check"))
						{
							result = true;
						}
						else
						{
							// Definisci Profilo is enabled only when at least one object of type
							// 115 exists.
							if (title.Equals("Definisci Profilo") && this.component.getDataCount(115) > 0)
							{
								result = (this.getExt().Equals("prffgn") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.7")));
							}
							else
							{
								result = false;
							}
						}
					}
				}
				else
				{
					// StartsWith is used here, so any mode name that begins with Verifica
					// idraulica, even with a suffix, gets the same treatment.
					if (mode.viewmodeName.StartsWith("Verifica idraulica"))
					{
						if (title.Contains("Proprietà"))
						{
							result = true;
						}
						else
						{
							if (title.Contains("Check"))
							{
								result = true;
							}
							else
							{
								if (title.Contains("Calcolo"))
								{
									result = (csiTaskManager.isSS() && this.getExt().Equals("fgn") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.4")));
								}
								else
								{
									result = false;
								}
							}
						}
					}
					else
					{
						if (mode.viewmodeName.StartsWith("Verifica statica"))
						{
							result = (title.Contains("Proprietà") || title.Contains("Check"));
						}
						else
						{
							result = true;
						}
					}
				}
			}
			else
			{
				if (title.Contains("Proprietà"))
				{
					result = true;
				}
				else
				{
					if (title.Contains("Check"))
					{
						result = true;
					}
					else
					{
						if (title.Contains("schema"))
						{
							result = true;
						}
						else
						{
							result = (title.Equals("Profilo semplificato") && (this.getExt().Equals("prffgn") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("GR.7"))));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Children are shown only in the model view; every analysis mode hides them.
		/// </summary>
		public override bool isEnabledChild(string child, csiDrawMode mode)
		{
			return mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default");
		}

		public override bool isEnabledViewMode(string title, csiDrawMode mode)
		{
			return true;
		}

		/// <summary>
		/// Rebuilds the command dictionary and maps the action number back to its title, so titles
		/// here must match getCommands or the base. Titles handled here return true without calling
		/// the base. Generazione pozzetti and any unrecognised title reach base.ExecuteAction.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			bool result;
			string text = this.component.getCommandKey(this.getCommands(), action);
			// Contains is used, so any title that includes Check runs component action 2001.
			if (text.Contains("Check"))
			{
				this.component.ExecuteAction(this, 2001);
				result = true;
			}
			else
			{
				if (text.Equals("Definisci Profilo"))
				{
					// param3 carries the selection, and an empty string is reported as a cancelled
					// profile. When getCheckProfilo returns an empty string, the profile is
					// reported as invalid and nothing is created.
					if (!param3.Equals(""))
					{
						string profilo = this.component.getCheckProfilo(param3);
						if (profilo.Equals(""))
						{
							csiActionCommand.ShowMessage(this.component, this, "Profilo non valido");
						}
						else
						{
							csiProfilo RecordP = csiProfilo.add(this.component, 1, "", profilo);
							if (RecordP != null)
							{
								// The new profile is redrawn in the sending view, and the view's
								// theme is deactivated and reactivated before the success message.
								RecordP.redraw(sender as IEdsCADView, 3);
								(sender as IEdsCADView).activateTheme(false);
								(sender as IEdsCADView).activateTheme(true);
								csiActionCommand.ShowMessage(this.component, this, "Profilo <" + RecordP.Nome + "> creato con successo");
							}
						}
					}
					else
					{
						csiActionCommand.ShowMessage(this.component, this, "Profilo annullato");
					}
					result = true;
				}
				else
				{
					if (text.Equals("Esporta profili"))
					{
						// Exports by copying the active model file unchanged, over a file of the
						// same name (the save dialog has confirmed it), as the optional .default
						// companion file is. The exported copy is then opened as a component.
						string exportFile = csiActionCommand.SaveFileDialog(this.component, this, "Seleziona nome", "file profili *prffgn|*.prffgn");
						if (!exportFile.Equals(""))
						{
							string activeFileName = this.component.getActiveFileName(0);
							File.Copy(activeFileName, exportFile, true);
							if (File.Exists(activeFileName + ".default"))
							{
								File.Copy(activeFileName + ".default", exportFile + ".default", true);
							}
							csiActionCommand.openComponent(this.component, this, exportFile);
						}
						result = true;
					}
					else
					{
						if (text.Equals("Utenze"))
						{
							// param3 is a link string resolved to an object. Selection of type 496
							// is cleared, the entries associated with that object under Associa a
							// and matching Utenza.* are selected, and they are shown in a list
							// editor.
							if (!param3.Equals(""))
							{
								csiObject csiObject = csiObjectLink.getCsiObject(this.component, param3);
								if (!object.Equals(csiObject, null))
								{
									this.component.resetSelectedData(496);
									this.component.selectedObjectsAssociate(csiObject.getAssociationName(), "Associa a", "Utenza.*");
									csiActionCommand.ShowListEditorSelected(this.component, this, 496, "Utenze collegate");
								}
							}
							result = true;
						}
						else
						{
							if (text.Equals("Generazione pozzetti"))
							{
								// The object of type 3175 is opened for editing only when param3
								// splits on semicolons into exactly two parts, as in "a;b". In
								// every case the action is also passed to the base afterwards.
								if (!object.Equals(param3, null))
								{
									string[] array = param3.Split(new char[]
									{
										';'
									});
									if (array.Length == 2)
									{
										csiGeneraPozzetti csiGeneraPozzetti = (csiGeneraPozzetti)this.component.getObject(3175, 1);
										if (!object.Equals(csiGeneraPozzetti, null))
										{
											new csiActionCommand(this.component, this).EditObject(3175, 1, "", false);
										}
									}
								}
							}
							result = base.ExecuteAction(sender, action, param1, param2, param3);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Reads a key=value settings file line by line, skipping blank lines and lines starting
		/// with #. A line must split into exactly two non-empty parts, so a value that itself
		/// contains = is ignored. Keys and values are not trimmed. Nome, Tipo and Ambito are
		/// matched exactly, Affondamento and Passo by prefix, so "Passo [m]=0.25" sets deltaZ to
		/// 0.25. Returns false only when the file does not exist.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			bool result;
			if (!File.Exists(filename))
			{
				result = false;
			}
			else
			{
				using StreamReader streamReader = new StreamReader(filename);
				string text = streamReader.ReadLine();
				while (!object.Equals(text, null))
				{
					if (text.Equals("") || text[0] == '#')
					{
						text = streamReader.ReadLine();
						continue;
					}
					string[] array = text.Split(new char[]
					{
						'='
					}, StringSplitOptions.RemoveEmptyEntries);
					if (array.Length == 2)
					{
						string key = array[0];
						string value = array[1];
						if (key.Equals("Nome"))
						{
							this.setVar("Nome", value);
						}
						else
						{
							if (key.Equals("Tipo"))
							{
								this.Tipo = value;
							}
							else
							{
								if (key.Equals("Ambito"))
								{
									this.Ambito = value;
								}
								else
								{
									if (key.StartsWith("Affondamento"))
									{
										this.Zini = Convert.ToDouble(value);
									}
									else
									{
										if (key.StartsWith("Passo"))
										{
											this.deltaZ = Convert.ToDouble(value);
										}
									}
								}
							}
						}
					}
					text = streamReader.ReadLine();
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// When automatic length or slope is on, copies each collector's Lunghezza into
		/// lunghezza_calc and its pendenza into pendenza_calc; with both off, nothing changes. The
		/// as-cast requires every object of type 115 to be a csiCollettoreScarico.
		/// </summary>
		public void checkLunghezzePendenzeCalcolo()
		{
			if (this.LungCalcAutom || this.PendCalcAutom)
			{
				csiObject[] objects = this.component.getObjects(115);
				int num = objects.Length;
				for (int i = 0; i < num; i++)
				{
					csiCollettoreScarico csiCollettoreScarico = objects[i] as csiCollettoreScarico;
					if (this.LungCalcAutom)
					{
						csiCollettoreScarico.setVar("lunghezza_calc", csiCollettoreScarico.Lunghezza);
					}
					if (this.PendCalcAutom)
					{
						csiCollettoreScarico.setVar("pendenza_calc", csiCollettoreScarico.pendenza);
					}
				}
			}
		}

		/// <summary>
		/// Falls back to the first entry of FgnNet._ListofAmbito when no value is stored. The
		/// nested converter offers that same list as the only choices.
		/// </summary>
		[Description("Ambito della fognatura"), Category("A) Generale"), TypeConverter(typeof(csiFognatura.objStringConverter)), RefKey(1, "Condominiale;Urbano;Intercomunale")]
		public string Ambito
		{
			get
			{
				return base.getCheckString("Ambito", FgnNet._ListofAmbito[0]);
			}
			set
			{
				base.setVar("Ambito", value);
			}
		}

		/// <summary>
		/// The setter stores only values accepted by checkRange (the attribute gives 0 to 10 m).
		/// Otherwise the old value is kept and showRange reports the limits.
		/// </summary>
		[DisplayName("Affondamento dei collettori"), Description("Affondamento di default del primo vertice del collettore"), SdM(uSdM.m, uSdM.m), Range("[0;10]"), Category("M) Modellazione")]
		public double Zini
		{
			get
			{
				return base.getVarD("Zini");
			}
			set
			{
				if (base.checkRange("Zini", value))
				{
					base.setVar("Zini", value);
				}
				else
				{
					base.showRange("Zini");
				}
			}
		}

		[DisplayName("Passo di elevazione del collettore"), Description("Passo di elevazione con i comandi sposta giù/su"), SdM(uSdM.m, uSdM.m), Range("[0;1]"), Category("M) Modellazione")]
		public double deltaZ
		{
			get
			{
				return base.getVarD("deltaZ");
			}
			set
			{
				if (base.checkRange("deltaZ", value))
				{
					base.setVar("deltaZ", value);
				}
				else
				{
					base.showRange("deltaZ");
				}
			}
		}

		/// <summary>
		/// Setting the flag also re-copies pozzDH into csiPozzetto.DHAutom, so both statics stay in
		/// step even when only the flag changes.
		/// </summary>
		[DisplayName("Assegnazione automatica altezza pozzetti"), Description("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti"), Category("M) Modellazione"), TypeConverter(typeof(edsBooleanConverter))]
		public bool pozzHautom
		{
			get
			{
				return base.getVarB("pozzHautom");
			}
			set
			{
				base.setVar("pozzHautom", value);
				csiPozzetto.bHautom = value;
				csiPozzetto.DHAutom = this.pozzDH;
			}
		}

		/// <summary>
		/// Only accepted values reach csiPozzetto.DHAutom; a rejected value leaves both the stored
		/// and the static value unchanged.
		/// </summary>
		[DisplayName("Abbassamento pozzetti"), Description("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica"), SdM(uSdM.m, uSdM.m), Range("[0;2]"), Category("M) Modellazione")]
		public double pozzDH
		{
			get
			{
				return base.getVarD("pozzDH");
			}
			set
			{
				if (base.checkRange("pozzDH", value))
				{
					base.setVar("pozzDH", value);
					csiPozzetto.DHAutom = value;
				}
				else
				{
					base.showRange("pozzDH");
				}
			}
		}

		/// <summary>
		/// When true, draw also renders the main objects of linked sub-models.
		/// </summary>
		[DisplayName("Utilizza sottoreti"), Description("Consente di gestire più reti"), Category("M) Modellazione"), TypeConverter(typeof(edsBooleanConverter))]
		public bool sottoreti
		{
			get
			{
				return base.getVarB("sottoreti");
			}
			set
			{
				base.setVar("sottoreti", value);
			}
		}

		[DisplayName("Utilizza nodi"), Description("Utilizza i pozzetti come nodi"), Category("M) Modellazione"), TypeConverter(typeof(edsBooleanConverter))]
		public bool usaNodi
		{
			get
			{
				return base.getVarB("usaNodi");
			}
			set
			{
				base.setVar("usaNodi", value);
			}
		}

		/// <summary>
		/// The reference and territory statics of csiPozzetto and csiEMTrasporto are cleared before
		/// the base draw, so it starts without values left by an earlier call.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			csiPozzetto.rif = null;
			csiPozzetto.territorio = null;
			csiEMTrasporto.territorio = null;
			csiEMTrasporto.rif = null;
			base.draw(mode);
			// In draw mode 0 with view mode 4, each structural check (type 3124, ID above 1) whose
			// link resolves to an object of type 115 is drawn as a radius-5 circle at the linked
			// vertex. The circle is green when Verifica is soddisfatta and red otherwise.
			if (mode.drawmode == 0 && mode.viewmode == 4)
			{
				string layerName = this.component.getObject(3124).getLayerName(mode);
				mode.view.addLayer(layerName, csiColor.foreground, 0, true);
				if (mode.view.isOnLayer(layerName))
				{
					mode.view.changeLayer(layerName);
					csiObject[] objectsFS = this.component.getObjectsFS(3124, "ID>1", "");
					if (objectsFS != null && objectsFS.Length != 0)
					{
						for (int i = 1; i <= objectsFS.Length; i++)
						{
							csiVerificaStaticaTubo csiVerificaStaticaTubo = objectsFS[i - 1] as csiVerificaStaticaTubo;
							if (csiVerificaStaticaTubo.ID > 1 && !csiVerificaStaticaTubo.Link.Equals(""))
							{
								csiObject csiObject = csiObjectLink.getCsiObject(this.component, csiVerificaStaticaTubo.Link);
								if (csiObject != null && csiObject.csiType() == 115)
								{
									// The link position is one-based, hence the rpos - 1 index:
									// position 3 picks array[2]. The length check skips positions
									// beyond the coordinate list.
									int rpos = Convert.ToInt16(csiObjectLink.getPos(this.component, csiVerificaStaticaTubo.Link));
									point3D[] array = csiObject.loadCoords(mode.drawmode);
									if (array != null && array.Length >= rpos)
									{
										IEdsCADView cAD = mode.view as IEdsCADView;
										(cAD as IEdsDrawView).setLink(csiVerificaStaticaTubo.csiType(), csiVerificaStaticaTubo.ID);
										cAD.setTooltip(csiVerificaStaticaTubo.getTooltip(mode));
										if (csiVerificaStaticaTubo.Verifica == "soddisfatta")
										{
											cAD.setColor(csiColor.green);
										}
										else
										{
											cAD.setColor(csiColor.red);
										}
										cAD.addCircle(array[rpos - 1].x, array[rpos - 1].y, 5.0);
										mode.view.changeLayer(layerName);
									}
								}
							}
						}
					}
					mode.view.changeLayer("0");
				}
			}
			// Each object of type 149 names a sub-model file relative to getActiveFileName(3).
			// Only sub-models already open as domains are drawn, through their main object and
			// with the same draw mode.
			if (this.sottoreti)
			{
				csiObject[] objects = this.component.getObjects(149);
				if (objects != null && objects.Length != 0)
				{
					string activeFileName = this.component.getActiveFileName(3);
					for (int i = 0; i < objects.Length; i++)
					{
						csiModel csiModel = objects[i] as csiModel;
						if (csiModel != null)
						{
							csiComponent domainByFilename = csiTaskManager.getDomainByFilename(activeFileName + csiModel.Riferimento);
							if (domainByFilename != null)
							{
								csiObject mainObject = domainByFilename.getMainObject();
								if (mainObject != null)
								{
									mainObject.draw(mode);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds output path + model extension without its first character +
		/// \object.Template.&lt;index&gt;.docx. When Tipo sits at position 1, 2 or 3 of
		/// FgnNet._ListofTipo, ExtPath.AppendTo adds a, b or c; any other position keeps the plain
		/// name. printRelazioneCalcolo applies the same suffix rule.
		/// </summary>
		public override string getDocumentTemplate(int index)
		{
			string outputPath = this.component.getOutputPath();
			string text = outputPath + this.component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
			int num = ExtStrings.indexOf(this.Tipo, FgnNet._ListofTipo);
			if (num == 1)
			{
				text = ExtPath.AppendTo(text, "a");
			}
			else
			{
				if (num == 2)
				{
					text = ExtPath.AppendTo(text, "b");
				}
				else
				{
					if (num == 3)
					{
						text = ExtPath.AppendTo(text, "c");
					}
				}
			}
			return text;
		}

		/// <summary>
		/// Index 1 produces the calculation report, first asking for confirmation when the network
		/// is not calculated. Index 2 produces the rainfall report, and any other index only shows
		/// a message. The unsuffixed template is passed on, and the method always returns an empty
		/// string.
		/// </summary>
		public override string printDocument(int index, string title, int mode)
		{
			string outputPath = this.component.getOutputPath();
			string template = outputPath + this.component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
			csiActionCommand command = new csiActionCommand(this.component, this);
			switch (index)
			{
			case 1:
				if (!this.component.bCalculate)
				{
					if (!csiActionCommand.ShowQueryYesNo(this.component, this, "La rete non è calcolata. Continuare?"))
					{
						return "";
					}
				}
				command.PrintProcess("Stampa RELAZIONE DI CALCOLO", new csiPrintDocument.printDocDelegate(this.printRelazioneCalcolo), template, mode);
				break;
			case 2:
				command.PrintProcess(title, new csiPrintDocument.printDocDelegate(this.printRelazioneLeggePioggia), template, mode);
				break;
			default:
				csiActionCommand.ShowMessage(this.component, this, "Impossibile creare il template: " + template);
				break;
			}
			return "";
		}

		/// <summary>
		/// First refreshes calculation lengths and slopes. It then renders the rainfall-law part,
		/// copies the method and resistance-formula parts to fixed names, renders tables of the
		/// section shapes in use and finally fills the main report. Returns the report path, an
		/// empty string when a required object or template is missing, or the temporary output when
		/// the final copy fails.
		/// </summary>
		public string printRelazioneCalcolo(string template, int mode)
		{
			this.checkLunghezzePendenzeCalcolo();
			this.component.printProcess = 0;
			this.component.printProcessLabel = "Check tipologie...";
			this.component.printProcess = 5;
			this.component.printProcessLabel = "Legge di pioggia...";
			string outputDir = this.component.getOutputPath() + this.component.getModelExt().Substring(1) + "\\";
			csiObject csiObject = this.component.getObject(3134, 1);
			string result;
			if (csiObject == null)
			{
				result = "";
			}
			else
			{
				csiLeggePioggia csiLeggePioggia = (csiLeggePioggia)this.component.getObject(3122, 1);
				if (csiLeggePioggia == null)
				{
					result = "";
				}
				else
				{
					int tipoLegge = ExtStrings.indexOf(csiLeggePioggia.Descrizione, LegPio._ListofTipoLeggePioggia);
					this.component.printProcess = 10;
					string templateLegge;
					// Law types other than 4 use LeggePioggia<type>.docx. Type 4 uses the
					// compartment's position in LegPio._ListofCompartimenti minus one, so position
					// 3 gives LeggePioggia4_2.docx, while position 0 gives -1 and is reported as
					// an unknown compartment.
					if (tipoLegge != 4)
					{
						templateLegge = outputDir + "LeggePioggia" + tipoLegge.ToString() + ".docx";
					}
					else
					{
						int compartimento = ExtStrings.indexOf(csiLeggePioggia.Compartimento, LegPio._ListofCompartimenti) - 1;
						if (compartimento == -1)
						{
							csiActionCommand.ShowMessage(this.component, this, "Compartimento sconosciuto: " + csiLeggePioggia.Compartimento);
							result = "";
							return result;
						}
						templateLegge = outputDir + "LeggePioggia4_" + compartimento.ToString() + ".docx";
					}
					if (!File.Exists(templateLegge))
					{
						csiActionCommand.ShowMessage(this.component, this, "Impossibile trovare il template: " + templateLegge);
						result = "";
					}
					else
					{
						this.component.printProcess = 15;
						csiPrintDocument csiPrintDocument = new csiPrintDocument(this.component, "LeggePioggia", csiLeggePioggia.index);
						csiPrintDocument.setFormatExt("docx");
						csiPrintDocument.open(templateLegge);
						csiPrintDocument.expandTables(true);
						csiPrintDocument.convertText();
						csiPrintDocument.close();
						// The rendered rainfall part always overwrites the fixed name
						// LeggePioggia.docx in the output folder.
						File.Copy(csiPrintDocument.getOutput(), outputDir + "LeggePioggia.docx", true);
						this.component.printProcessLabel = "Metodo di calcolo...";
						string metodo = csiObject.getVarS("Metodo");
						string formulaK = csiObject.getVarS("FormulaK");
						// Metodo selects which MetodoN file is copied to Metodo.docx. An unlisted
						// method, or Invaso-K with a FormulaK other than the two shown, copies
						// nothing and leaves Metodo.docx as it is.
						if (metodo.Equals("Invaso"))
						{
							File.Copy(outputDir + "Metodo1.docx", outputDir + "Metodo.docx", true);
						}
						else
						{
							if (metodo.Equals("Corrivazione"))
							{
								File.Copy(outputDir + "Metodo2.docx", outputDir + "Metodo.docx", true);
							}
							else
							{
								if (metodo.Equals("Invaso-K"))
								{
									if (formulaK.Equals("Desbordes"))
									{
										File.Copy(outputDir + "Metodo3a.docx", outputDir + "Metodo.docx", true);
									}
									else
									{
										if (formulaK.Equals("Ciaponi e Papiri"))
										{
											File.Copy(outputDir + "Metodo3b.docx", outputDir + "Metodo.docx", true);
										}
									}
								}
								else
								{
									if (metodo.Equals("Invaso-Iannelli"))
									{
										File.Copy(outputDir + "Metodo4.docx", outputDir + "Metodo.docx", true);
									}
								}
							}
						}
						this.component.printProcessLabel = "Formula di resistenza...";
						int formula = ExtStrings.indexOf(csiObject.getVarS("Formula"), FgnNet._ListofFormula);
						// The formula's position in FgnNet._ListofFormula picks
						// formulaResistenza<n>.docx. The source file must exist, since this copy
						// has no File.Exists check and File.Copy throws otherwise.
						File.Copy(outputDir + "formulaResistenza" + formula.ToString() + ".docx", outputDir + "formulaResistenza.docx", true);
						// Usage flags are cleared on the component and on cmpTipologie before each
						// shape marks the types used by CollettoreScarico. The shape tables,
						// filtered on Utilizzata=true for type 208, therefore list only types in
						// use now.
						this.component.ClearUtilizzoTipologie();
						if (this.component.cmpTipologie != null)
						{
							this.component.cmpTipologie.ClearUtilizzoTipologie();
						}
						string[] forme = new string[]
						{
							"Circolare cava",
							"Ovoidale",
							"Scatolare",
							"Scatolare con fondello centrale",
							"Scatolare con fondello laterale",
							"Trapezia"
						};
						// Only shapes whose list.Tipologia.Forma2D.<shape>.docx template exists
						// are rendered, each to <shape>.docx.
						for (int i = 0; i < forme.Length; i++)
						{
							string forma = forme[i];
							string formaTemplate = outputDir + "list.Tipologia.Forma2D." + forma + ".docx";
							if (File.Exists(formaTemplate))
							{
								this.component.UpdateUtilizzoTipologie(forma, "CollettoreScarico");
								csiPrintDocument tipologiaDocument = new csiPrintDocument(this.component, "Tipologia", 1);
								tipologiaDocument.setFormatExt("docx");
								tipologiaDocument.addFilter(208, "Utilizzata=true");
								tipologiaDocument.open(formaTemplate);
								tipologiaDocument.expandTables(true);
								tipologiaDocument.convertText();
								tipologiaDocument.close();
								File.Copy(tipologiaDocument.getOutput(), outputDir + forma + ".docx", true);
							}
						}
						this.component.printProcess = 20;
						int tipo = ExtStrings.indexOf(this.Tipo, FgnNet._ListofTipo);
						if (tipo == 1)
						{
							template = ExtPath.AppendTo(template, "a");
						}
						else
						{
							if (tipo == 2)
							{
								template = ExtPath.AppendTo(template, "b");
							}
							else
							{
								if (tipo == 3)
								{
									template = ExtPath.AppendTo(template, "c");
								}
							}
						}
						csiPrintDocument reportDocument = new csiPrintDocument(this.component, "Fognatura", this.index);
						// The format comes from configuration: Document.ViewFormat (default pdf)
						// normally, Document.EditFormat (default docx) when mode is 1.
						reportDocument.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
						if (mode == 1)
						{
							reportDocument.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
						}
						string outputFile = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) + ".Relazione di calcolo." + reportDocument.formatExt;
						// Includes are resolved before conditional blocks, and blocks are expanded
						// before tables and text, so included parts go through every later
						// expansion step.
						if (reportDocument.open(template, this.component.getOutputPath() + "fgn\\", (Dictionary<string, string>)null))
						{
							this.component.printProcessLabel = "Inclusione file...";
							reportDocument.checkInclude();
							this.component.printProcess = 10;
							this.component.printProcessLabel = "Conversione blocchi...";
							reportDocument.testConditionalBlocks(2);
							this.component.printProcess = 25;
							this.component.printProcessLabel = "Espansione blocchi...";
							reportDocument.expandBlocks();
							this.component.printProcess = 30;
							this.component.printProcessLabel = "Conversione tabelle...";
							reportDocument.expandTables(true);
							this.component.printProcess = 70;
							this.component.printProcessLabel = "Conversione testo...";
							reportDocument.convertText();
							this.component.printProcess = 90;
							this.component.printProcessLabel = "Chiusura...";
							reportDocument.close(true);
							this.component.printProcess = 100;
							// If copying to the final name fails, the temporary output path is
							// returned instead and that file is left in place.
							try
							{
								File.Copy(reportDocument.getOutput(), outputFile, true);
								File.Delete(reportDocument.getOutput());
								result = outputFile;
							}
							catch
							{
								result = reportDocument.getOutput();
							}
						}
						else
						{
							this.component.printProcessLabel = "Impossibile creare il documento";
							this.component.printProcess = 100;
							result = "";
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Requires the law's Stazione to name an existing station of type 5012, which is made
		/// current before the template is filled. Without it, a message is shown and an empty
		/// string is returned.
		/// </summary>
		public string printRelazioneLeggePioggia(string template, int mode)
		{
			csiLeggePioggia csiLeggePioggia = (csiLeggePioggia)this.component.getObject(3122, 1);
			string result;
			if (object.Equals(csiLeggePioggia, null))
			{
				result = "";
			}
			else
			{
				csiStazionePioggia csiStazionePioggia = (csiStazionePioggia)this.component.getObject(5012, "Nome", csiLeggePioggia.Stazione);
				if (!object.Equals(csiStazionePioggia, null))
				{
					this.component.setCurrentObject(5012, csiStazionePioggia.index);
				}
				else
				{
					csiActionCommand.ShowMessage(this.component, this, "La legge di pioggia non ha una stazione di pioggia assegnata");
					result = "";
					return result;
				}
				csiPrintDocument csiPrintDocument = new csiPrintDocument(this.component, "LeggePioggia", 1);
				// Mode 0 uses the view format and any other mode the edit format, whereas the
				// calculation report switches only on mode 1.
				if (mode == 0)
				{
					csiPrintDocument.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
				}
				else
				{
					csiPrintDocument.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
				}
				string text = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) + ".Relazione legge di pioggia." + csiPrintDocument.formatExt;
				csiPrintDocument.open(template);
				csiPrintDocument.setProcess(30);
				csiPrintDocument.testConditionalBlocks();
				csiPrintDocument.setProcess(50);
				csiPrintDocument.expandBlocks();
				csiPrintDocument.setProcess(60);
				csiPrintDocument.expandTables(true);
				csiPrintDocument.setProcess(80);
				csiPrintDocument.convertText();
				csiPrintDocument.trim();
				csiPrintDocument.setProcess(100);
				csiPrintDocument.close();
				try
				{
					File.Copy(csiPrintDocument.getOutput(), text, true);
					File.Delete(csiPrintDocument.getOutput());
					result = text;
				}
				catch
				{
					result = csiPrintDocument.getOutput();
				}
			}
			return result;
		}

		/// <summary>
		/// Option bag for the property grid; public backing fields also expose the same values
		/// directly.
		/// </summary>
		public class csiViewOption
		{
			[TypeConverter(typeof(edsBooleanConverter)), DisplayName("Visualizza vertici interni"), Description("Visualizza i vertici interni con il blocco di riferimento"), Category("B) Planimetria")]
			public bool VisualizzaVerticiInterni
			{
				get
				{
					return this._VisualizzaVerticiInterni;
				}
				set
				{
					this._VisualizzaVerticiInterni = value;
				}
			}

			[DisplayName("Nome del blocco vertice"), Description("Nome del blocco per la visualizzazione del vertice interno"), Category("B) Planimetria"), TypeConverter(typeof(csiFognatura.objStringConverter))]
			public string BloccoVertice
			{
				get
				{
					return this._BloccoVertice;
				}
				set
				{
					this._BloccoVertice = value;
				}
			}

			[DisplayName("Scala del blocco vertice"), Description("Scala del blocco per la visualizzazione del vertice interno"), Category("B) Planimetria")]
			public double ScalaBloccoVertice
			{
				get
				{
					return this._ScalaBloccoVertice;
				}
				set
				{
					this._ScalaBloccoVertice = value;
				}
			}

			public bool _VisualizzaVerticiInterni = false;

			public string _BloccoVertice = "";

			public double _ScalaBloccoVertice = 10.0;
		}

		/// <summary>
		/// Offers exclusive drop-down lists chosen by property name: Tipo and Ambito come from
		/// FgnNet lists, Comune from the Nome column of the edited object's component. For Comune,
		/// context.Instance must be a csiObject. Any other property gets null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				TypeConverter.StandardValuesCollection result;
				if (context.PropertyDescriptor.Name == "Tipo")
				{
					result = new TypeConverter.StandardValuesCollection(FgnNet._ListofTipo);
				}
				else
				{
					if (context.PropertyDescriptor.Name == "Ambito")
					{
						result = new TypeConverter.StandardValuesCollection(FgnNet._ListofAmbito);
					}
					else
					{
						if (context.PropertyDescriptor.Name == "Comune")
						{
							result = new TypeConverter.StandardValuesCollection(((csiObject)context.Instance).component.getDataColumnsValues("Comune", "Nome"));
						}
						else
						{
							result = null;
						}
					}
				}
				return result;
			}
		}
	}
}
