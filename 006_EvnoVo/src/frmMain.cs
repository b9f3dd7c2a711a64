/*
 * Builds and drives the application's main MDI window, whose ribbon is generated from the menu
 * tree held in csiTaskManager.menu. On load it sets up recent-file handling and initializes
 * csiTaskManager. It then builds the ribbon through makeMenu, makeTab, addPanel and addMenuItem,
 * runs the remaining startup steps and opens any queued components. Views then report activity to
 * updateMenu with a topic string such as "cad.selection". updateMenu hides the context tabs,
 * rebuilds the panels whose menus changed through updatePanel, and shows and activates the
 * matching tab. Ribbon controls keep their csiMenu in Tag, and onClickMenu reads it back and hands
 * it to csiTaskManager.menu.OnClick.
 */
using System;
using System.Windows.Forms;
using selbeZa;
using melnoMex;
using melnoMexGIS;
using brineLix;

namespace EvnoVo
{
	/// <summary>
	/// The tab fields stay null until makeMenu fills them, and hideTabs and updateMenu use the
	/// context tabs without null checks, so neither may run before makeMenu has completed.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form, ICsiMenu
	{
		#region Windows Form Designer generated code
		private Ribbon _mainRibbon;
		private RibbonTab _tabHome;
		/// <summary>
		/// Assigned only when csiTaskManager.isEI() is true; otherwise it stays null.
		/// </summary>
		private RibbonTab _tabResource;
		/// <summary>
		/// This and the other five calculation tabs exist only when csiTaskManager.isSS() is true,
		/// which is why the "options.close" handling in updateMenu checks each of them for null.
		/// </summary>
		private RibbonTab _tabStudio;
		private RibbonTab _tabStruCalc;
		private RibbonTab _tabHydroCalc;
		private RibbonTab _tabImpCalc;
		private RibbonTab _tabGeoCalc;
		private RibbonTab _tabTopoCalc;
		private RibbonTab _tabTree;
		private RibbonTab _tabCAD;
		private RibbonTab _tabCADModel;
		private RibbonTab _tabCADElement;
		private RibbonTab _tabCAD3D;
		private RibbonTab _tabMapModel;
		private RibbonTab _tabMapElement;
		private RibbonTab _tabList;
		private RibbonTab _tabEdit;

		private System.ComponentModel.IContainer components;
		#endregion

		private void frmMain_Resize(object sender, System.EventArgs e)
		{

		}

		private void frmMain_Shown(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Registers this form as mainForm in the three edsCommandManager classes right after the
		/// controls are created, before the Load event runs.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();
			melnoMex.edsCommandManager.mainForm = this;
			melnoMexGIS.edsCommandManager.mainForm = this;
			brineLix.edsCommandManager.mainForm = this;
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// The registry key is built from getAppTitle(false) on csiTaskManager.app with no null
			// check, so app has to be set before Load runs.
			MRUManager.mruManager = new MRUManager();
			MRUManager.mruManager.Initialize(this,null, "Software\\Norvalix\\" + csiTaskManager.app.getAppTitle(false));

			//solo se SHIFT premuto ri-legge dal file del progetto e crea tutti i componenti
			csiTaskManager.initialize((Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift, this );

			// Must follow csiTaskManager.initialize because it reads csiTaskManager.menu and app;
			// every ribbon field used by the updateMenu call further down is created here.
			makeMenu();
			csiTaskManager.checkRegister();

			melnoMex.edsCommandManager.checkAuthenticate();

			// FISICAMENTE TOLGO L'HYBERNATE
			if (csiTaskManager.isAM())
			{
				// updateMenu enables the Nuovo, Apri and Progetti recenti buttons and shows the
				// Archivi panel only while bHybernate is false, so clearing it before the forced
				// refresh below makes that first refresh show them.
				csiTaskManager.bHybernate = false;
			}

			// forza un aggiornamento del menù perché la gestione del tasto SHIFT inibisce tutto 
			updateMenu("start", null,null);

			//calcola il numero di domini per gestire la dialog di selezione
			csiTaskManager.calcNumDomini();

			// lancia il visualizzatore dei tutor
			melnoMex.edsCommandManager.ShowTutor(this, "tutor", false);

			//file di alcuni progetti che devono essere aperti all'avvio dell'applicativo
			melnoMex.edsCommandManager.ShowTutor(this, "start", false);


			csiTaskManager.SetTimers();

			// mo cambio il titolo della main form alla fine del caricamento comprendendo un'eventuale nome di un progetto caricato
			if (csiTaskManager.app != null)
			{
				this.Text = csiTaskManager.app.getAppTitle(true);
			}

			// invia la notifica che c'è un app
			csiTaskManager.sendStatus();

			// apre un progetto (licenze condivise)
			foreach (string s in csiTaskManager.toOpen)
			{
				// Runs after the ribbon and title are ready; an empty toOpen list opens nothing.
				csiTaskManager.OpenCsiComponent(csiTaskManager.mainForm, s, false, false);
			}
		}

		/// <summary>
		/// The FormClosingEventArgs is passed on unchanged, so onClosing can cancel the close
		/// through e.Cancel.
		/// </summary>
		private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// esegue il salvataggio della licenza
			melnoMex.edsCommandManager.onClosing(sender, e);
		}

		/// <summary>
		/// Writes the registry before Application.Exit, which closes the remaining forms and ends
		/// the message loop.
		/// </summary>
		private void frmMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// fa l'ultimo salvataggio su registry
			melnoMex.edsCommandManager.updateRegister();

			// quit dell'applicativo
			Application.Exit();
		}

		private void makeMenu()
		{
			// la main form prende il nome dell'applicativo
			this.Text = csiTaskManager.app.getAppTitle(true);

			// apre subito l'archivio dei comuni ed eventualmente le tipologie
			csiTaskManager.openArchivio("comuni");
			// Both archives are opened before any tab is built, so the menus read below can
			// already reflect them.
			csiTaskManager.openArchivio("tipibase");

			// Built in a local variable and stored in _mainRibbon only after every tab has been
			// added and styled.
			Ribbon mainRibbon = new Ribbon();

			// makeTab gives each tab a first panel from the tab's root menu, and addPanel appends
			// the others. Panel names matter because updatePanel later finds panels by their Text;
			// for example, updateMenu("tree.commands") rebuilds this tree's "Azioni" panel and its
			// "Generale" panel.
			RibbonTab tab = makeTab("Home", "Generale", csiTaskManager.menu.mnuMain);
			addPanel(tab, "Archivi", csiTaskManager.menu.mnuMainArchivi);
			addPanel(tab, "Servizio", csiTaskManager.menu.mnuMainService);
			addPanel(tab, "Guida", csiTaskManager.menu.mnuMainHelp);
			mainRibbon.Tabs.Add(tab);
			_tabHome = tab;

			if (csiTaskManager.isSS())
			{
				tab = makeTab("Studio", "Schede", csiTaskManager.menu.mnuStudioTools);
				addPanel(tab, "Info", csiTaskManager.menu.mnuStudioToolsHelp);
				addPanel(tab, "App", csiTaskManager.menu.mnuStudioToolsApp);
				mainRibbon.Tabs.Add(tab);
				_tabStudio = tab;
				// The visibility keys read here with default true are read again in updateMenu on
				// "options.close", so the two places must use the same key names.
				_tabStudio.Visible = csiConfig.getValue("Toolbox.Studio", true);

				tab = makeTab("Idraulica", "Schede", csiTaskManager.menu.mnuHydroCalc);
				addPanel(tab, "Info", csiTaskManager.menu.mnuHydroCalcHelp);
				addPanel(tab, "App", csiTaskManager.menu.mnuHydroCalcApp);
				mainRibbon.Tabs.Add(tab);
				_tabHydroCalc = tab;
				_tabHydroCalc.Visible = csiConfig.getValue("Toolbox.Idraulica", true);

				tab = makeTab("Strutture", "Schede", csiTaskManager.menu.mnuStruCalc);
				addPanel(tab, "Info", csiTaskManager.menu.mnuStruCalcHelp);
				addPanel(tab, "App", csiTaskManager.menu.mnuStruCalcApp);
				mainRibbon.Tabs.Add(tab);
				_tabStruCalc = tab;
				_tabStruCalc.Visible = csiConfig.getValue("Toolbox.Strutture", true);

				tab = makeTab("Geotecnica", "Schede", csiTaskManager.menu.mnuGeoCalc);
				addPanel(tab, "Info", csiTaskManager.menu.mnuGeoCalcHelp);
				addPanel(tab, "App", csiTaskManager.menu.mnuGeoCalcApp);
				mainRibbon.Tabs.Add(tab);
				_tabGeoCalc = tab;
				_tabGeoCalc.Visible = csiConfig.getValue("Toolbox.Geotecnica", true);

				tab = makeTab("Impianti", "Schede", csiTaskManager.menu.mnuImpCalc);
				addPanel(tab, "Info", csiTaskManager.menu.mnuImpCalcHelp);
				addPanel(tab, "App", csiTaskManager.menu.mnuImpCalcApp);
				mainRibbon.Tabs.Add(tab);
				_tabImpCalc = tab;
				_tabImpCalc.Visible = csiConfig.getValue("Toolbox.Impianti", true);

				tab = makeTab("Topografia", "Schede", csiTaskManager.menu.mnuTopoCalc);
				addPanel(tab, "Info", csiTaskManager.menu.mnuTopoCalcHelp);
				addPanel(tab, "App", csiTaskManager.menu.mnuTopoCalcApp);
				mainRibbon.Tabs.Add(tab);
				_tabTopoCalc = tab;
				_tabTopoCalc.Visible = csiConfig.getValue("Toolbox.Topografia", true);
			}
			if (csiTaskManager.isEI())
			{
				// The Risorse tab holds only its single panel, built from resourceBarra.
				tab = makeTab("Risorse", "Risorse", csiTaskManager.menu.resourceBarra);
				mainRibbon.Tabs.Add(tab);
				_tabResource = tab;
			}

			tab = makeTab("Progetto", "Generale", csiTaskManager.menu.mnuTree);
			addPanel(tab, "Azioni", csiTaskManager.menu.mnuTreeCmd);

			mainRibbon.Tabs.Add(tab);
			_tabTree = tab;

			tab = makeTab("Edit", "Generale", csiTaskManager.menu.mnuEdit);
			addPanel(tab, "Naviga", csiTaskManager.menu.mnuEditNavigator);
			addPanel(tab, "Azioni", csiTaskManager.menu.mnuEditCmd);

			mainRibbon.Tabs.Add(tab);
			_tabEdit = tab;

			tab = makeTab("Lista", "Generale", csiTaskManager.menu.mnuList);
			addPanel(tab, "Filtri", csiTaskManager.menu.mnuListFilters);
			addPanel(tab, "Azioni", csiTaskManager.menu.mnuListCmd);

			mainRibbon.Tabs.Add(tab);
			_tabList = tab;

			tab = makeTab("CAD", "Generale", csiTaskManager.menu.mnuCadGenerale);
			addPanel(tab, "Modifica", csiTaskManager.menu.mnuCadModifica);
			addPanel(tab, "Visualizza", csiTaskManager.menu.mnuCadVisualizza);
			addPanel(tab, "Strumenti", csiTaskManager.menu.mnuCadStrumenti);
			addPanel(tab, "Formato", csiTaskManager.menu.mnuCadFormato);
			addPanel(tab, "Disegna", csiTaskManager.menu.mnuCadDisegna);
			addPanel(tab, "Trasforma", csiTaskManager.menu.mnuCadTrasforma);
			mainRibbon.Tabs.Add(tab);
			_tabCAD = tab;

			// The first panel of CAD.Model is named "Vista". updateMenu rebuilds it from
			// mnuCadModel and also looks at Panels[0] of this tab to find the "Inserisci vista"
			// entry.
			tab = makeTab("CAD.Model", "Vista", csiTaskManager.menu.mnuCadModel);
			addPanel(tab, "Azioni", csiTaskManager.menu.mnuCadCmd);
			addPanel(tab, "Crea", csiTaskManager.menu.mnuCadCreate);
			addPanel(tab, "Naviga", csiTaskManager.menu.mnuCadNavigator);
			mainRibbon.Tabs.Add(tab);
			_tabCADModel = tab;

			// The element tabs hold only a "Selezione" panel, which is rebuilt on each selection
			// topic.
			tab = makeTab("CAD.Element", "Selezione", csiTaskManager.menu.mnuCadSelection);
			mainRibbon.Tabs.Add(tab);
			_tabCADElement = tab;

			tab = makeTab("CAD.3D", "3D", csiTaskManager.menu.mnuCad3D);
			mainRibbon.Tabs.Add(tab);
			_tabCAD3D = tab;

			tab = makeTab("Map.Model", "Vista", csiTaskManager.menu.mnuMapModel);
			mainRibbon.Tabs.Add(tab);
			_tabMapModel = tab;

			tab = makeTab("Map.Element", "Selezione", csiTaskManager.menu.mnuMapSelection);
			mainRibbon.Tabs.Add(tab);
			_tabMapElement = tab;

			// Setting Parent adds the ribbon to this form's controls.
			mainRibbon.Height = 120;
			mainRibbon.Parent = this;
			mainRibbon.OrbVisible = false;
			mainRibbon.CaptionBarVisible = false;
			if (csiTaskManager.isSS())
			{
				mainRibbon.ThemeColor = RibbonTheme.Black;
			}
			else
			{
				mainRibbon.ThemeColor = RibbonTheme.Blue;
			}

			// The hideTabs call that follows starts every context tab hidden. Home, the
			// calculation tabs and Risorse stay visible until a view reports through updateMenu.
			_mainRibbon = mainRibbon;

			// parto con alcuni tab nascosti
			hideTabs(false, false, false, false, false);

			// così il dataeditor non crea la TAB
			frmDataEditor.bMenu = false;
			frmMAP.bMenu = false;
		}

		/// <summary>
		/// ActiveChanged sends a RibbonTab sender to onClickMenu, which passes the tab's current
		/// Text, not the csiMenu in Tag. Because updateMenu renames tabs, OnClick can receive a
		/// caption such as "Progetto " plus a file name.
		/// </summary>
		public RibbonTab makeTab(string tabName, string panelName, csiMenu sourceMenu)
		{
			RibbonTab r = new RibbonTab(tabName);
			r.ActiveChanged += new EventHandler(onClickMenu);
			r.Tag = sourceMenu;

			addPanel(r, panelName, sourceMenu);

			return r;
		}

		// metodo per fare un pannello su un tab. impostando il pannello viene creato tutto il menù a cascata
		public RibbonPanel addPanel(RibbonTab tab, string panelName, csiMenu sourceMenu)
		{
			// The panel keeps its menu in Tag. A ButtonMoreClick reaches onClickMenu, which uses
			// the Tag of the panel's first item.
			RibbonPanel panel = new RibbonPanel(panelName);
			panel.Tag = sourceMenu;
			panel.ButtonMoreVisible = false;
			panel.ButtonMoreClick += new EventHandler(onClickMenu);
			panel.Visible = sourceMenu.bEnabled;
			panel.Image = sourceMenu.large_image;

			foreach (csiMenu menu in sourceMenu.items)
			{
				// Separator entries ("-") and disabled entries are left out entirely, not shown
				// greyed out.
				csiMenu mnu = menu as csiMenu;

				if (mnu.text == "-")
				{
					// al momento non uso la gestione per riga con spazio
				}
				else
				{
					if(mnu.bEnabled)
						addMenuItem(panel, mnu);
				}
			}
			// The panel is shown only when at least one control was added, so a menu with only
			// separators or disabled entries gives a hidden panel. Unlike updatePanel, this
			// ignores sourceMenu.bEnabled.
			panel.Visible = panel.Items.Count > 0;
			tab.Panels.Add(panel);

			return panel;
		}

		/// <summary>
		/// Turns one menu entry into one of three controls. An entry with children becomes a
		/// drop-down button. Text containing "|" becomes a combo box. Anything else becomes a plain
		/// button.
		/// </summary>
		public void addMenuItem(RibbonPanel panel, csiMenu item)
		{
			if (item.items.Count > 0)
			{
				// The drop-down button gets no Tag and no Click handler, so clicking it only opens
				// its list; its children are added as plain buttons, one level deep, even if they
				// have children of their own.
				RibbonButton bb = new RibbonButton();

				bb.Text = item.text;
				bb.Style = RibbonButtonStyle.DropDown;
				// When imageSource is set, both sizes come from IconManager by its name; otherwise
				// the menu's own image and large_image are used.
				if (item.imageSource != null)
				{
					bb.SmallImage = IconManager.GetIcon(item.imageSource.name, false);
					bb.LargeImage = IconManager.GetIcon(item.imageSource.name, true);
				}
				else
				{
					bb.SmallImage = item.image;
					bb.LargeImage = item.large_image;
				}

				foreach (csiMenu menu in item.items)
				{
					csiMenu mnu = menu as csiMenu;

					RibbonButton bb1 = new RibbonButton(mnu.text);
					bb1.Tag = mnu;
					bb1.Click += new EventHandler(onClickMenu);
					if (mnu.imageSource != null)
					{
						bb1.SmallImage = IconManager.GetIcon(mnu.imageSource.name, false);
						bb1.LargeImage = IconManager.GetIcon(mnu.imageSource.name, true);
					}
					else
					{
						bb1.SmallImage = mnu.image;
						bb1.LargeImage = mnu.large_image;
					}
					bb1.ToolTip = mnu.tooltip;
					// Children are added even when disabled and show as greyed-out buttons, unlike
					// top-level entries, which the callers skip.
					bb1.Enabled = mnu.bEnabled;

					bb.DropDownItems.Add(bb1);
				}
				panel.Items.Add(bb);
				return;
			}
			else
			{
				// non supporto ancora il menù con il + (mnuTree) usare invece >
				if (item.text.Contains("|"))
				{
					// Each "|"-separated label becomes one combo entry, and a leading "#" marks
					// the default. For "A|#B|C" the labels are "A", "#B", "C"; at i = 2 the "#" is
					// stripped and idef = 1, so the combo lists A, B, C with B selected.
					if (item.bEnabled)
					{
						int idef = 0;
						// combo
						string[] labels = item.text.Split('|');
						if (labels.Length > 1)
						{
							RibbonComboBox cb = new RibbonComboBox();
							cb.Tag = item;
							cb.AllowTextEdit = false;
							// A choice in the list reaches onClickMenu with the combo as sender,
							// which appends the picked index and text to the menu's tag.
							cb.DropDownItemClicked += new RibbonComboBox.RibbonItemEventHandler(onClickMenu);
							cb.Enabled = item.bEnabled;

							for (int i = 1; i <= labels.Length; i++)
							{
								string label = labels[i - 1];
								if (label.StartsWith("#"))
								{
									// default
									label = label.Substring(1);
									// If several labels start with "#", the last one wins; with
									// none, the first entry is selected.
									idef = i - 1; // default la metto 1 meno perché index
								}

								cb.DropDownItems.Add(new RibbonButton(label));

							}
							if (cb.DropDownItems.Count > 0)
							{
								cb.SelectedIndex = idef;
								panel.Items.Add(cb);
							}
						}
					}
				}
				else
				{
					// A plain button carries its csiMenu in Tag so onClickMenu can hand it to
					// OnClick.
					RibbonButton bb = new RibbonButton(item.text);
					bb.Tag = item;
					bb.Click += new EventHandler(onClickMenu);
					if (item.imageSource != null)
					{
						bb.SmallImage = IconManager.GetIcon(item.imageSource.name, false);
						bb.LargeImage = IconManager.GetIcon(item.imageSource.name, true);
					}
					else
					{
						bb.SmallImage = item.image;
						bb.LargeImage = item.large_image;
					}

					bb.ToolTip = item.tooltip;
					bb.Enabled = item.bEnabled;
					panel.Items.Add(bb);
				}
			}
		}

		// aggiorna il panel internamente se non servono miglioramenti necessita poi di updateMenu
		public RibbonPanel updatePanel(RibbonTab tab, string panelName, csiMenu sourceMenu)
		{
			// Panels are matched by exact Text and the first match is used. If no panel has that
			// name, a new one is added at the end of the tab. For example, Map.Model is built with
			// only "Vista", so the first "map.commands" creates its "Azioni" panel there.
			RibbonPanel p = tab.Panels.Find(delegate(RibbonPanel p1)
			{ return p1.Text.Equals(panelName); }
			);
			if (p != null)
			{
				// The old controls are discarded and rebuilt with the same filtering rules as
				// addPanel.
				p.Items.Clear();
				foreach (csiMenu menu in sourceMenu.items)
				{
					csiMenu mnu = menu as csiMenu;
					if (mnu.text == "-")
					{
						// al momento non uso la gestione per riga con spazio
					}
					else
					{
						if(mnu.bEnabled)
							addMenuItem(p, mnu);
					}
				}
				// Here the panel also hides when the source menu itself is disabled.
				p.Visible = sourceMenu.bEnabled && p.Items.Count > 0;

				return p;
			}
			return addPanel(tab, panelName, sourceMenu);
		}

		public void updateMenu(string topic, object o, object view)
		{
			RibbonButton b1;
			// o may be a csiObject or a csiComponent; for a csiObject, o2 becomes the object's
			// component, so o2 is set in both cases.
			csiObject o1 = o as csiObject;
			csiComponent o2 = o as csiComponent;

			if (o1 != null)
			{
				o2 = o1.component;
			}
			// Returns before hideTabs and before the Home button refresh at the end, so only the
			// element tab changes.
			if (topic.Equals("cad.selection.clear"))
			{
				_tabCADElement.Visible = false;
				return;
			}
			// il cambio filtri non necessita di veder la hideTabs
			if (topic.StartsWith("list.changefilter"))
			{
				// For this topic o must be the new filter text as a string, and the filter menu
				// must have at least one item.
				csiTaskManager.menu.mnuListFilters.items[0].text = (string)o;
				updatePanel(_tabList, "Filtri", csiTaskManager.menu.mnuListFilters);
				return;
			}

			// prima di attivare il tab specifico li mette tutti a false
			// rimanendo con quello giusto a TRUE
			hideTabs(false, false, false, false, false);

			// Topics are matched by prefix, and hideTabs above has just hidden every context tab.
			// Each branch shows only its own tabs, makes one active and, for most topics, records
			// the view as csiTaskManager.activeView; that is null when the view is not an
			// IEdsView.
			if (topic.StartsWith("tree.activate") || topic.StartsWith("tree.commands"))
			{
				if (topic.StartsWith("tree.commands"))
				{
					updatePanel(_tabTree, "Azioni", csiTaskManager.menu.mnuTreeCmd);

					// ricarea anche il menù root perché potrebbe aver cambiato gli items in tempi diversi
					updatePanel(_tabTree, "Generale", csiTaskManager.menu.mnuTree);
				}

				// tolgo agli oggetti il nome che lo rende univoco per UI
				// magari metto il titolo del file
				if (o2 != null)
				{
					// The caption prefix depends on whether the component reports itself as an
					// archive: "Archivio" for an archive, "Progetto" otherwise.
					if (!o2.isArchivio(""))
					{
						_tabTree.Text = "Progetto " + o2.getActiveFileName(1);
					}
					else
					{
						_tabTree.Text = "Archivio " + o2.getActiveFileName(1);
					}
				}

				_tabTree.Visible = true;
				_mainRibbon.ActiveTab = _tabTree;

				csiTaskManager.activeView = view as IEdsView;
			}
			else
				if (topic.StartsWith("list.activate") || topic.StartsWith("list.commands"))
				{
					if (topic.StartsWith("list.commands"))
					{
						updatePanel(_tabList, "Azioni", csiTaskManager.menu.mnuListCmd);
					}
					updatePanel(_tabList, "Filtri", csiTaskManager.menu.mnuListFilters);

					// per storico salvato ripropone il nome della lista su file
					if (o1 != null)
					{
						_tabList.Text = "Lista " + o1.objectGoodName();
					} 

					// IsSubclassOf is false for an object whose exact type is csiObject, so only
					// derived objects get these buttons adjusted. The buttons are found by a
					// caption substring in the tab's first panel and are changed only when a
					// component is known.
					if (o != null && o.GetType().IsSubclassOf(typeof(csiObject)))
					{

						// abilita/disabilita in base al tipo di oggetto che sta guardando
						b1 = (RibbonButton)_tabList.Panels[0].Items.Find(delegate(RibbonItem b) { return b.Text.Contains("Sposta su"); });
						if (b1 != null && o2 != null)
						{
							b1.Visible = ((csiObject)o).isLogicPos();
						}

						b1 = (RibbonButton)_tabList.Panels[0].Items.Find(delegate(RibbonItem b) { return b.Text.Contains("Sposta giù"); });
						if (b1 != null && o2 != null)
						{
							b1.Visible = ((csiObject)o).isLogicPos();
						}

						b1 = (RibbonButton)_tabList.Panels[0].Items.Find(delegate(RibbonItem b) { return b.Text.Contains("Importa dati"); });
						if (b1 != null && o2 != null)
						{
							b1.Visible = ((csiObject)o).canLoadExternalData(0);
						}
						b1 = (RibbonButton)_tabList.Panels[0].Items.Find(delegate(RibbonItem b) { return b.Text.Contains("Esporta dati"); });
						if (b1 != null && o2 != null)
						{
							b1.Visible = ((csiObject)o).canSaveExternalData(0);
						}
					}

					_tabList.Visible = true;
					_mainRibbon.ActiveTab = _tabList;

					csiTaskManager.activeView = view as IEdsView;
				}
				else
					if (topic.StartsWith("edit.activate") || topic.StartsWith("edit.commands"))
					{
						if (topic.StartsWith("edit.commands"))
						{
							updatePanel(_tabEdit, "Azioni", csiTaskManager.menu.mnuEditCmd);
						}
						if (o1 != null)
						{
							_tabEdit.Text = "Scheda " + o1.objectGoodName();

							// The Naviga panel is hidden when the object reports itself as single.
							RibbonPanel pBrowse = _tabEdit.Panels.Find(delegate(RibbonPanel p) { return p.Text == "Naviga"; });
							if (pBrowse != null)
							{
								pBrowse.Visible = !o1.isSingle();
							}

							// Matched by exact caption, unlike the substring lookups on the Lista
							// tab.
							b1 = (RibbonButton)_tabEdit.Panels[0].Items.Find(delegate(RibbonItem p) { return p.Text == "Proprietà estese"; });
							if(b1 != null)
								b1.Visible = o1.hasExtrasProps();
						}

						_tabEdit.Visible = true;
						_mainRibbon.ActiveTab = _tabEdit;

						csiTaskManager.activeView = view as IEdsView;
					}
					else
					if (topic.StartsWith("cad.activate") || topic.StartsWith("cad.commands") || topic.StartsWith("cad.create") || topic.StartsWith("cad.changeViewMode"))
					{
						// "commands" and "changeViewMode" rebuild Azioni, "create" rebuilds Crea,
						// every topic except "changeViewMode" rebuilds Vista, and Naviga is always
						// rebuilt.
						if (topic.StartsWith("cad.commands") || topic.StartsWith("cad.changeViewMode"))
						{
							updatePanel(_tabCADModel, "Azioni", csiTaskManager.menu.mnuCadCmd);
						}
						else
							if (topic.StartsWith("cad.create"))
							{
								updatePanel(_tabCADModel, "Crea", csiTaskManager.menu.mnuCadCreate);
							}

						if (!topic.StartsWith("cad.changeViewMode"))
						{
							updatePanel(_tabCADModel, "Vista", csiTaskManager.menu.mnuCadModel);
						}

						updatePanel(_tabCADModel, "Naviga", csiTaskManager.menu.mnuCadNavigator);

						if (o1 != null)
						{
							_tabCAD.Text = "CAD";
							_tabCADModel.Text = "CAD " + o1.objectGoodName();
						}

						if (o != null && o.GetType().IsSubclassOf(typeof(csiObject)))
						{
							// Looks for "Inserisci vista" in the drop-down that is the last item
							// of the first panel, so that entry must stay last in mnuCadModel.
							RibbonPanel p = _tabCADModel.Panels[0]; // insert
							if (p != null && p.Items.Count > 0)
							{
								RibbonButton b = (RibbonButton)p.Items[p.Items.Count - 1]; // insert view
								if (b != null)
								{
									b1 = (RibbonButton)b.DropDownItems.Find(delegate(RibbonItem b0) { return b0.Text.Contains("Inserisci vista"); });
									if (b1 != null && o2 != null)
									{
										// The entry is shown only for objects whose csiType()
										// returns 112.
										b1.Visible = ((csiObject)o).csiType() == 112;
									}
								}
							}
						}
						_tabCAD.Visible = true;
						// When the last model's extension is ".cad", CAD.Model stays hidden and
						// CAD remains the active tab; for any other extension, CAD.Model is shown
						// and made active.
						_tabCADModel.Visible = csiTaskManager.last.getModelExt() != ".cad";
						_mainRibbon.ActiveTab = _tabCAD;

						if (csiTaskManager.last.getModelExt() != ".cad")
						{
							_mainRibbon.ActiveTab = _tabCADModel;
						}

						// The view is cast to IEdsCADView and used without a null check, so views
						// sending these topics must implement it.
						if ((view as IEdsCADView).is3D())
						{
							_tabCAD3D.Visible = true;
						}
						csiTaskManager.activeView = view as IEdsView;
					}
					else
						if (topic.Equals("cad.selection"))
						{
							_tabCAD.Visible = true;
							_tabCADModel.Visible = true;
							if ((view as IEdsCADView).is3D())
							{
								_tabCAD3D.Visible = true;
							}
							if (o1 != null)
							{
								_tabCADElement.Text = "CAD " + o1.objectGoodName();
							}

							RibbonPanel p1 = updatePanel(_tabCADElement, "Selezione", csiTaskManager.menu.mnuCadSelection);
							// When the selection menu adds nothing, the element tab stays hidden
							// and CAD.Model becomes active instead.
							_tabCADElement.Visible = p1.Items.Count > 0;
							if (p1.Items.Count > 0)
							{
								_mainRibbon.ActiveTab = _tabCADElement;
							}
							else
							{
								_mainRibbon.ActiveTab = _tabCADModel;
							}
						}
						else
							if (topic.StartsWith("map.activate") || topic.StartsWith("map.commands") || topic.StartsWith("map.create") || topic.StartsWith("map.changeViewMode"))
							{
								if (topic.StartsWith("map.commands") || topic.StartsWith("map.changeViewMode"))
								{
									updatePanel(_tabMapModel, "Azioni", csiTaskManager.menu.mnuMapCmd);
								}
								else
									if (topic.StartsWith("map.create"))
									{
										updatePanel(_tabMapModel, "Crea", csiTaskManager.menu.mnuMapCreate);
									}

								if (!topic.StartsWith("map.changeViewMode"))
								{
									updatePanel(_tabMapModel, "Vista", csiTaskManager.menu.mnuMapModel);
								}
								if (o1 != null)
								{
									_tabMapModel.Text = "Mappa " + o1.objectGoodName();
									_tabMapElement.Text = "Mappa Selezione";
								}

								// Only the map model tab is shown here; the selection tab waits
								// for a "map.selection" topic.
								_tabMapModel.Visible = true;
								_mainRibbon.ActiveTab = _tabMapModel;

								csiTaskManager.activeView = view as IEdsView;
							}
							else
								if (topic.StartsWith("map.selection"))
								{
									// Prefix match, unlike "cad.selection"; an empty selection
									// panel falls back to the model tab.
									_tabMapModel.Visible = true;
									RibbonPanel p1 = updatePanel(_tabMapElement, "Selezione", csiTaskManager.menu.mnuMapSelection);
									_tabMapElement.Visible = p1.Items.Count > 0;

									if (p1.Items.Count > 0)
									{
										_mainRibbon.ActiveTab = _tabMapElement;
									}
									else
									{
										_mainRibbon.ActiveTab = _tabMapModel;
									}
								}
			// se cambia le opzioni di scelta del tab di default
			if (topic == "options.close")
			{
				// This topic matches none of the branches above, so the context tabs stay hidden
				// while the calculation tabs are reread from the same configuration keys used in
				// makeMenu.
				if (_tabStudio != null)
				{
					_tabStudio.Visible = csiConfig.getValue("Toolbox.Studio", true);
				}
				if (_tabHydroCalc != null)
				{
					_tabHydroCalc.Visible =  csiConfig.getValue("Toolbox.Idraulica", true);
				}
				if (_tabStruCalc != null)
				{
					_tabStruCalc.Visible = csiConfig.getValue("Toolbox.Strutture", true);
				}
				if (_tabGeoCalc != null)
				{
					_tabGeoCalc.Visible = csiConfig.getValue("Toolbox.Geotecnica", true);
				}
				if (_tabImpCalc != null)
				{
					_tabImpCalc.Visible =  csiConfig.getValue("Toolbox.Impianti", true);
				}
				if (_tabTopoCalc != null)
				{
					_tabTopoCalc.Visible =  csiConfig.getValue("Toolbox.Topografia", true);
				}
			}
			// 12.11.2020 pezza per riattivare il corretto tab alla chiusura di una scheda
			if (topic.Contains(".close") && view != ActiveMdiChild)
			{
				// When a closing topic does not come from the active MDI child, that child has
				// ActivateView called on it; nothing happens when there is no active child or it
				// is not an IEdsView.
				IEdsView v = ActiveMdiChild as IEdsView;
				if (v != null)
				{
					v.ActivateView();
				}
			}
			// 03.07.2021 disabilitazione per uso archivio
			b1 = (RibbonButton)_tabHome.Panels[0].Items.Find(delegate(RibbonItem b) { return b.Text.StartsWith("Nuovo"); });
			// Runs for every topic except the two early returns. The Nuovo, Apri and Progetti
			// recenti buttons are found by caption prefix in the first Home panel, and they,
			// together with the Archivi panel, follow bHybernate.
			if (b1 != null)
			{
				b1.Enabled = !csiTaskManager.bHybernate;
			}
			b1 = (RibbonButton)_tabHome.Panels[0].Items.Find(delegate(RibbonItem b) { return b.Text.StartsWith("Apri"); });
			if (b1 != null)
			{
				b1.Enabled = !csiTaskManager.bHybernate;
			}
			b1 = (RibbonButton)_tabHome.Panels[0].Items.Find(delegate(RibbonItem b) { return b.Text.StartsWith("Progetti recenti"); });
			if (b1 != null)
			{
				b1.Enabled = !csiTaskManager.bHybernate;
			}
			RibbonPanel p0 = _tabHome.Panels.Find(delegate(RibbonPanel p) { return p.Text == "Archivi"; });
			if (p0 != null)
			{
				p0.Visible = !csiTaskManager.bHybernate;
			}

		}

		/// <summary>
		/// The CAD flag drives all four CAD tabs and the map flag both map tabs; Home, the
		/// calculation tabs and Risorse are never touched here.
		/// </summary>
		public void hideTabs(bool bTree, bool bList, bool bEdit, bool bCAD, bool bMap)
		{
			_tabTree.Visible = bTree;
			_tabList.Visible = bList;
			_tabEdit.Visible = bEdit;

			_tabCAD.Visible = bCAD;
			_tabCADModel.Visible = bCAD;
			_tabCADElement.Visible = bCAD;
			_tabCAD3D.Visible = bCAD;

			_tabMapModel.Visible = bMap;
			_tabMapElement.Visible = bMap;

		}

		public void onClickMenu(Object sender, System.EventArgs e)
		{
			Object o = null;
			// Dispatches on the runtime type name, so a subclass with a different name matches
			// none of the cases and nothing is sent.
			if (sender.GetType().Name.Equals("RibbonButton"))
			{
				// A drop-down parent button has no Tag, so o stays null and OnClick is not called.
				o = (csiMenu)((RibbonButton)sender).Tag;
			}
			if (sender.GetType().Name.Equals("RibbonComboBox"))
			{
				// Builds a new csiMenu from the combo's menu and appends the 1-based index and the
				// picked text to its tag; picking the second entry "B" adds ".2.B".
				o = new csiMenu((csiMenu)((RibbonComboBox)sender).Tag);
				csiMenu m = o as csiMenu;
				// salva il nome cambiato sul tag perché devo uscire da qua con un semplice csiMenu
				m.tag += "." + (((RibbonComboBox)sender).SelectedIndex + 1).ToString() + "." + ((RibbonItemEventArgs)e).Item.Text;
			}
			else
				if (sender.GetType().Name.Equals("RibbonPanel"))
				{
					RibbonPanel b = sender as RibbonPanel;
					if (b.Items.Count > 0)
					{
						// A panel sends the Tag of its first item, which has to be a RibbonButton
						// for this cast.
						o = ((RibbonButton)b.Items[0]).Tag;
					}
				}
				else
					if (sender.GetType().Name.Equals("RibbonTab"))
					{
						// A tab sends its current caption string, not a csiMenu.
						o = ((RibbonTab)sender).Text;
					}

			if (o != null)
			{
				csiTaskManager.menu.OnClick(o);
			}
		}

		#region Codice generato da Progettazione Windows Form
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// IsMdiContainer makes views open as MDI children, which updateMenu relies on through
		/// ActiveMdiChild; KeyPreview lets the form see key presses before the focused control.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.SuspendLayout();
			//
			// frmMain
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(694, 402);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Name = "frmMain";
			this.Text = "EvnoVo";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
