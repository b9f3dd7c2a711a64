/*
 * Shows a component's data nodes as a tree inside a form that serves as one of the application's
 * views, and builds the commands offered for the selected node. createTree takes the main node and
 * the flat, level-tagged node list from the component held by the ProjectTreeViewModel and nests
 * them into TreeNodes. Selecting a node or entering the form rebuilds both the form's own context
 * menu and the shared tree command menus held by csiTaskManager, then asks the main form to
 * refresh its menus. Menu clicks go through tagContext: the strip's ItemClicked handler stores the
 * item's Tag, and each Click handler passes it to the model. Load, activation, enter, closing and
 * close events are forwarded to the model's matching on…View methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
	/// <summary>
	/// Tree editor form for one csiComponent; the IEdsView members let the rest of the application
	/// refresh, focus, close and persist this view.
	/// </summary>
	public class frmTreeViewEditor : Form, IEdsView
	{
		// Task context
		public selbeZa.ProjectTreeViewModel context = null;
		/// <summary>
		/// Tag of the last context menu item clicked; the Click handlers below read it from here
		/// rather than from their sender.
		/// </summary>
		public object tagContext = null;
		private IContainer components = null;
		internal System.Windows.Forms.TreeView csiTreeView;
		internal System.Windows.Forms.ImageList ImageList;
		internal System.Windows.Forms.ContextMenuStrip NodeContextMenuStrip;
		private Panel InfoPanel;
		private Label InfoLabel;
		private Label RTLabel;
		//-----------------------------------------------------------------------
		// IView Interface
		//-----------------------------------------------------------------------
		public frmTreeViewEditor(csiComponent component)
		{
			// Designer setup runs before the model is created, so the tree and image list already
			// exist when the model is attached.
			InitializeComponent();
			context = new selbeZa.ProjectTreeViewModel(component);
		}
		public int getTypeView()
		{
			return 0;
		}
		/// <summary>
		/// Closes the view whatever component is passed in.
		/// </summary>
		public void deleteCsiRef(selbeZa.csiComponent c)
		{
			this.Close();
		}
		public object getComponent()
		{
			return context.component;
		}
		/// <summary>
		/// The object argument is ignored; every refresh rebuilds the whole tree.
		/// </summary>
		public void RefreshView(selbeZa.csiObject obj)
		{
			RefreshView();
		}
		public void RefreshView()
		{
			// The model is notified before the tree is rebuilt, so createTree sees whatever state
			// onRefreshView leaves behind.
			context.onRefreshView(this);
			// The status icon at the bottom right is shown only while the component's bEvHubRun
			// flag is set.
			this.RTLabel.Visible = context.component.bEvHubRun;
			createTree();
			this.csiTreeView.ExpandAll();
		}
		public void ActivateView()
		{
			this.Focus();
		}
		public void CloseView()
		{
			this.Close();
		}
		public int getObjType()
		{
			return 0;
		}
		public selbeZa.IEdsView getAssociateView() { return null; }
		//-----------------------------------------------------------------------
		// Change Name of the filename associated with the current project
		//-----------------------------------------------------------------------
		public static string ChangePathName(string filename, string newname)
		{
			// Keeps the directory and extension and swaps the base name, e.g. "dir\\old.ext" with
			// "new" gives "dir\\new.ext"; a bare "old.ext" has an empty directory, so the result
			// begins with a backslash.
			string path = System.IO.Path.GetDirectoryName(filename);
			string fext = System.IO.Path.GetExtension(filename);
			string fpath = path + "\\" + newname + fext;
			return fpath;
		}
		//-----------------------------------------------------------------------
		public void OnSaveAsProject()
		{
			// Uses the same file name forms as createTree (argument 1 for text, 3 for tooltip) and
			// needs createTree to have run, since it reads the root node at index 0.
			this.Text = context.component.getActiveFileName(1);
			TreeNode node = csiTreeView.Nodes[0];
			node.Text = context.component.getActiveFileName(1);
			node.ToolTipText = context.component.getActiveFileName(3);
		}
		//-----------------------------------------------------------------------
		public void getData(selbeZa.csiObject obj)
		{
		}
		//-----------------------------------------------------------------------
		public void getData(selbeZa.csiOpenViewInfo obj)
		{
			// Fills in this view's kind and its current window position and size; objType and
			// objID are always zero for this editor.
			obj.editor = "TreeView";
			obj.objType = 0;
			obj.objID = 0;
			obj.X = this.Location.X;
			obj.Y = this.Location.Y;
			obj.Width = this.Size.Width;
			obj.Height = this.Size.Height;
		}
		//-----------------------------------------------------------------------
		public void setData(selbeZa.csiObject obj)
		{
		}
		//-----------------------------------------------------------------------
		public void ToogleMDI()
		{
			// Toggles between being a child window of the main form and a free-standing window.
			if (this.MdiParent == null)
				this.MdiParent = (Form)selbeZa.csiTaskManager.mainForm;
			else
				MdiParent = null;
		}
		//-----------------------------------------------------------------------
		// Tree View Drawing
		//-----------------------------------------------------------------------
		public void createTree()
		{
			int nImage;
			int idx;
			int level = 1;
			selbeZa.csiDataNode node;
			selbeZa.csiComponent v = context.component;
			TreeNode mainNode, tnode;
			selbeZa.csiDataNode subNode;
			List<selbeZa.csiDataNode> nodes;
			// One slot per depth, holding the most recent node added at that depth; slot 0 is the
			// root, so node levels from 1 to 5 fit.
			TreeNode[] lnodes = new TreeNode[6] { null, null, null, null, null, null };
			csiTreeView.Nodes.Clear();
			nodes = v.getDataNodes();
			subNode = v.getMainNode();
			// Commands are cleared on every rebuild, so the Add below cannot hit an existing key
			// and the main node ends up with exactly these two entries.
			subNode.commands.Clear();
			mainNode = new TreeNode("");

			selbeZa.csiActionCommand editCommand = new selbeZa.csiActionCommand(v, this);
			editCommand.cmd = 6;
			editCommand.ot_type = 304;
			editCommand.icon = 14;
			subNode.commands.Add("Modifica", editCommand);

			selbeZa.csiActionCommand ac = new selbeZa.csiActionCommand(v, this);
			ac.cmd = 3;
			ac.filename = v.getActiveFileName(3);
			ac.icon = 321;
			// Indexer assignment rather than Add, so this entry replaces any command with the same
			// key.
			subNode.commands["Apri in gestione risorse"] = ac;

			// Bisogna Rimuovere i Nodi prima di disegnare
			csiTreeView.Nodes.Clear();
			nImage = subNode.image;
			// An image number is looked up under the key "<n>.bmp" and then "_<n>.bmp"; e.g. image
			// 86 resolves to index 14, and a number with neither key leaves index -1.
			idx = ImageList.Images.IndexOfKey(nImage.ToString() + ".bmp");
			if (idx == -1)
				idx = ImageList.Images.IndexOfKey("_" + nImage.ToString() + ".bmp");
			mainNode.ImageIndex = idx;
			mainNode.SelectedImageIndex = idx;
			mainNode.Text = subNode.caption;
			mainNode.Tag = subNode;
			csiTreeView.Nodes.Add(mainNode);
			lnodes[0] = mainNode;
			// Nodes must arrive in depth-first order: each is attached under the latest node one
			// level up, so levels 1, 2, 2, 1 put the second and third under the first and the
			// first and fourth under the root.
			for (int i = 1; i <= nodes.Count; i++)
			{
				node = (selbeZa.csiDataNode)nodes[i - 1];
				tnode = new TreeNode(node.caption);
				level = node.level;
				nImage = node.image;
				idx = ImageList.Images.IndexOfKey(nImage.ToString() + ".bmp");
				if (idx == -1)
					idx = ImageList.Images.IndexOfKey("_" + nImage.ToString() + ".bmp");
				tnode.ImageIndex = idx;
				tnode.SelectedImageIndex = idx;
				tnode.Tag = node;
				// If no node has yet filled the parent slot, the TreeNode is built but not
				// attached, yet it still becomes the parent for deeper nodes that follow.
				if (lnodes[level - 1] != null)
					lnodes[level - 1].Nodes.Add(tnode);
				lnodes[level] = tnode;
			}
			// Replaces the caption set on the root earlier with the active file name, and adds the
			// other name form as a tooltip.
			mainNode.Text = v.getActiveFileName(1);
			mainNode.ToolTipText = v.getActiveFileName(3);
		}
		private void createNodeContextMenu()
		{
			// With no selection both menus are left as they were; once past the tag check both are
			// rebuilt from scratch.
			if (csiTreeView.SelectedNode == null)
				return;
			selbeZa.csiComponent v = context.component;

			// Create New Table Node Menu Context
			this.NodeContextMenuStrip.Items.Clear();
			// The shared command menu is cleared before the tag check, so a node without a
			// csiDataNode tag leaves it empty.
			selbeZa.csiTaskManager.menu.mnuTreeCmd.items.Clear();
			selbeZa.csiDataNode node = (selbeZa.csiDataNode)csiTreeView.SelectedNode.Tag;
			if (node == null)
				return;
			// Rimuove le funzioni di importazione
			selbeZa.csiMenu im = selbeZa.csiTaskManager.menu.mnuTree.items.Find(m => m.text == "Importa");
			if (im != null)
				selbeZa.csiTaskManager.menu.mnuTree.items.Remove(im);
			// Rimuove le funzioni di esportazione
			selbeZa.csiMenu em = selbeZa.csiTaskManager.menu.mnuTree.items.Find(m => m.text == "Esporta");
			if (em != null)
				selbeZa.csiTaskManager.menu.mnuTree.items.Remove(em);
			// Rimuove le funzioni di limitazione demo
			selbeZa.csiMenu lm = selbeZa.csiTaskManager.menu.mnuTree.items.Find(m => m.text == "Limiti");
			if (lm != null)
				selbeZa.csiTaskManager.menu.mnuTree.items.Remove(lm);

			// Aggiunge le funzioni di importazione
			selbeZa.csiMenu[] impm = v.getImportTask();
			if (impm != null && impm.Length != 0)
			{
				selbeZa.csiMenu importm = new selbeZa.csiMenu("Importa", "0", csiComponent.getImage("import16"), csiComponent.getImage("import32"));
				importm.items.AddRange(impm);
				selbeZa.csiTaskManager.menu.mnuTree.items.Add(importm);
			}
			// Aggiunge le funzioni di esportazione
			selbeZa.csiMenu[] expm = v.getExportTask();
			if (expm != null && expm.Length != 0)
			{
				selbeZa.csiMenu exportm = new selbeZa.csiMenu("Esporta", "0", csiComponent.getImage("export16"), csiComponent.getImage("export32"));
				exportm.items.AddRange(expm);
				selbeZa.csiTaskManager.menu.mnuTree.items.Add(exportm);
			}
			// Aggiunge le funzioni di limitazione Demo
			if (selbeZa.csiTaskManager.demo)
				selbeZa.csiTaskManager.menu.mnuTree.items.Add(new selbeZa.csiMenu("Limiti", "DemoLimits", csiComponent.getImage("demo16"), csiComponent.getImage("demo32")));

			// Each default action gets a local item tagged with the action object and a shared
			// menu entry with id "DefaultTreeAction.<caption>"; captions not listed below get no
			// icons.
			foreach (selbeZa.csiActionDataNode m in node.defaultActions)
			{
				ToolStripMenuItem runMenuItem = new ToolStripMenuItem(m.caption, null, DefaultAction_Click);
				runMenuItem.Tag = m;
				this.NodeContextMenuStrip.Items.Add(runMenuItem);
				Bitmap icon16 = null; Bitmap icon32 = null;
				if (m.caption == "Lista")
				{
					icon16 = csiComponent.getImage("list16");
					icon32 = csiComponent.getImage("list32");
				}
				else if (m.caption == "Schede")
				{
					icon16 = csiComponent.getImage("property16");
					icon32 = csiComponent.getImage("property32");
				}
				else if (m.caption == "Modifica")
				{
					icon16 = csiComponent.getImage("docx16");
					icon32 = csiComponent.getImage("docx32");
				}
				else if (m.caption == "Proprietà")
				{
					icon16 = csiComponent.getImage("property16");
					icon32 = csiComponent.getImage("property32");
				}
				else if (m.caption == "Modifica template")
				{
					icon16 = csiComponent.getImage("modify16");
					icon32 = csiComponent.getImage("modify32");
				}
				else if (m.caption == "Visualizza")
				{
					string format = csiConfig.getValue("Document.ViewFormat", "pdf").ToLower();
					icon16 = csiComponent.getImage("pdf16");
					icon32 = csiComponent.getImage("pdf32");
				}
				else if (m.caption == "Apri")
				{
					icon16 = csiComponent.getImage("new16");
					icon32 = csiComponent.getImage("new32");
				}
				else if (m.caption == "Apri Excel")
				{
					icon16 = csiComponent.getImage("xls16");
					icon32 = csiComponent.getImage("xls32");
				}
				else if (m.caption == "Salva Excel")
				{
					icon16 = csiComponent.getImage("xls_exp16");
					icon32 = csiComponent.getImage("xls_exp32");
				}
				else if (m.caption == "Importa Excel")
				{
					icon16 = csiComponent.getImage("xls_imp16");
					icon32 = csiComponent.getImage("xls_imp32");
				}
				selbeZa.csiTaskManager.menu.mnuTreeCmd.items.Add(new selbeZa.csiMenu(m.caption, "DefaultTreeAction." + m.caption, icon16, icon32));
			}
			// Commands whose cmd is 17 or whose bDataTreeView is false are skipped.
			if (node.commands != null)
				if (node.commands.Count > 0)
				{
					List<selbeZa.csiMenu> mmenus = new List<selbeZa.csiMenu>();
					if (this.NodeContextMenuStrip.Items.Count > 0)
						this.NodeContextMenuStrip.Items.Add(new ToolStripSeparator());
					foreach (string key in node.commands.Keys)
					{
						selbeZa.csiActionCommand m;
						if (node.commands.TryGetValue(key, out m))
						{
							if (m.cmd != 17 && m.bDataTreeView)
							{
								// Ungrouped commands go into both menus, tagged and identified by
								// their dictionary key; the "_<icon>l" image falls back to
								// "_<icon>" when missing.
								if (m.menu_group.Equals(""))
								{
									ToolStripMenuItem runMenuItem = new ToolStripMenuItem(key, null, ActionCommand_Click);
									runMenuItem.Tag = key;
									Bitmap icon3232 = csiComponent.getImage("_" + m.icon.ToString());
									Bitmap icon1616 = csiComponent.getImage("_" + m.icon.ToString() + "l");
									if (icon1616 == null)
										icon1616 = icon3232;
									runMenuItem.Image = icon3232;
									this.NodeContextMenuStrip.Items.Add(runMenuItem);
									if (m.tooltip == null)
										selbeZa.csiTaskManager.menu.mnuTreeCmd.items.Add(new selbeZa.csiMenu(key, "TreeAction." + key, icon3232, icon1616));
									else
										selbeZa.csiTaskManager.menu.mnuTreeCmd.items.Add(new selbeZa.csiMenu(key, "TreeAction." + key, m.tooltip, icon3232, icon1616));
								}
								else
								{
									// Grouped commands are gathered into one submenu per
									// menu_group, identified by the command title; the group takes
									// the icons of its first command.
									selbeZa.csiMenu g = mmenus.Find(g1 => g1.text == m.menu_group);
									if (g != null)
									{
										Bitmap icon3232 = csiComponent.getImage("_" + m.icon.ToString());
										Bitmap icon1616 = csiComponent.getImage("_" + m.icon.ToString() + "l");
										if (icon1616 == null)
											icon1616 = icon3232;
										g.items.Add(new selbeZa.csiMenu(m.title, "TreeAction." + m.title, icon3232, icon1616));
									}
									else
									{
										Bitmap icon3232 = csiComponent.getImage("_" + m.icon.ToString());
										Bitmap icon1616 = csiComponent.getImage("_" + m.icon.ToString() + "l");
										if (icon1616 == null)
											icon1616 = icon3232;
										g = new selbeZa.csiMenu(m.menu_group, "0", icon3232, icon1616);
										g.items.Add(new selbeZa.csiMenu(m.title, "TreeAction." + m.title, icon3232, icon1616));
										mmenus.Add(g);
									}
								}

							}
						}
					}
					// Group submenus reach only the shared menu, after all ungrouped entries, and
					// never the form's own context strip.
					foreach (selbeZa.csiMenu m in mmenus)
						selbeZa.csiTaskManager.menu.mnuTreeCmd.items.Add(m);
				}
			// The separator appears only when both default and user actions exist.
			if (node.actions.Count > 0 && node.defaultActions.Count > 0)
				this.NodeContextMenuStrip.Items.Add(new ToolStripSeparator());
			foreach (selbeZa.csiActionDataNode m in node.actions)
			{
				ToolStripMenuItem runMenuItem = new ToolStripMenuItem(m.caption, null, UserAction_Click);
				// The tag is the action value, prefixed with appCode and a dot when appCode is
				// non-empty; UserAction_Click passes this string on.
				if (m.appCode.Equals(""))
					runMenuItem.Tag = m.action.ToString();
				else
					runMenuItem.Tag = m.appCode + "." + m.action.ToString();
				this.NodeContextMenuStrip.Items.Add(runMenuItem);
				selbeZa.csiTaskManager.menu.mnuTreeCmd.items.Add(new selbeZa.csiMenu(m.caption, "TreeAction." + m.caption));
			}
			(selbeZa.csiTaskManager.mainForm as selbeZa.ICsiMenu).updateMenu("tree.commands", v, this);
		}
		//-----------------------------------------------------------------------
		// INTERNAL VIEW
		//-----------------------------------------------------------------------
		private void frmTreeViewEditor_Load(object sender, EventArgs e)
		{
			// The tree is built before the saved window bounds are applied; each config lookup
			// falls back to the current value.
			createTree();
			this.Width = csiConfig.getValue("TreeView.Width", this.Width);
			this.Height = csiConfig.getValue("TreeView.Height", this.Height);
			this.Left = csiConfig.getValue("TreeView.Left", this.Left);
			this.Top = csiConfig.getValue("TreeView.Top", this.Top);
			context.onLoadView(this);
		}
		private void frmTreeViewEditor_FormClosed(object sender, FormClosedEventArgs e)
		{
			context.onCloseView(this);
		}
		private void frmTreeViewEditor_Activated(object sender, EventArgs e)
		{
			context.onActivatedView(this);
		}
		private void frmTreeViewEditor_Enter(object sender, EventArgs e)
		{
			// Menus are rebuilt for the current selection before the model is told the view was
			// entered.
			createNodeContextMenu();
			context.onEnterView(this);
		}
		private void frmTreeViewEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Nasconde il Form nel caso di Archivio Correlato
			if (e.CloseReason == CloseReason.UserClosing && context.component.isArchivio(""))
			{
				// On a user close of a component for which isArchivio("") is true, the form is
				// hidden and the model notified instead of closing; in other cases a false result
				// from checkModified cancels the close.
				e.Cancel = true;
				this.Hide();
				context.onClosingView(this);
			}
			else
				if (!context.checkModified())
				e.Cancel = true;
		}
		private void csiTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Every selection change rebuilds both menus for the newly selected node.
			createNodeContextMenu();
		}
		private void csiTreeView_Click(object sender, EventArgs e)
		{
			this.InfoLabel.Text = context.component.getStatusInfo();
		}
		private void csiTreeView_DoubleClick(object sender, EventArgs e)
		{
			// Double-click runs the selected node's default action, then refreshes the status text
			// just as a single click does.
			context.onDefaultActionCommand((selbeZa.csiDataNode)csiTreeView.SelectedNode.Tag);
			this.InfoLabel.Text = context.component.getStatusInfo();
		}

		private void NodeContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Stores the clicked item's Tag: a csiActionDataNode, a command key or an action
			// string, according to which builder created the item.
			this.tagContext = e.ClickedItem.Tag;
		}
		private void ActionCommand_Click(object sender, EventArgs e)
		{
			// A true result from the model means the tree may have changed, so the whole view is
			// rebuilt.
			if (context.onActionCommand((string)tagContext, (selbeZa.csiDataNode)csiTreeView.SelectedNode.Tag))
				RefreshView();
		}
		private void DefaultAction_Click(object sender, EventArgs e)
		{
			context.onDefaultActionCommand((selbeZa.csiActionDataNode)tagContext);
		}
		private void UserAction_Click(object sender, EventArgs e)
		{
			context.onUserActionCommand((string)tagContext);
		}
		#region Disposed
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container, which owns the context menu strip and the image
			// list.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTreeViewEditor));
			this.csiTreeView = new System.Windows.Forms.TreeView();
			this.NodeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.InfoPanel = new System.Windows.Forms.Panel();
			this.RTLabel = new System.Windows.Forms.Label();
			this.InfoLabel = new System.Windows.Forms.Label();
			this.InfoPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// csiTreeView
			// 
			this.csiTreeView.AllowDrop = true;
			this.csiTreeView.ContextMenuStrip = this.NodeContextMenuStrip;
			this.csiTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.csiTreeView.ImageIndex = 0;
			this.csiTreeView.ImageList = this.ImageList;
			this.csiTreeView.Location = new System.Drawing.Point(0, 0);
			this.csiTreeView.Name = "csiTreeView";
			this.csiTreeView.SelectedImageIndex = 0;
			this.csiTreeView.ShowNodeToolTips = true;
			this.csiTreeView.Size = new System.Drawing.Size(284, 245);
			this.csiTreeView.TabIndex = 7;
			this.csiTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.csiTreeView_AfterSelect);
			this.csiTreeView.Click += new System.EventHandler(this.csiTreeView_Click);
			this.csiTreeView.DoubleClick += new System.EventHandler(this.csiTreeView_DoubleClick);
			// 
			// NodeContextMenuStrip
			// 
			this.NodeContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.NodeContextMenuStrip.Name = "ContextMenuStrip1";
			this.NodeContextMenuStrip.Size = new System.Drawing.Size(61, 4);
			this.NodeContextMenuStrip.Text = "Calcola";
			this.NodeContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.NodeContextMenuStrip_ItemClicked);
			// 
			// ImageList
			// 
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList.Images.SetKeyName(0, "2.bmp");
			this.ImageList.Images.SetKeyName(1, "19.bmp");
			this.ImageList.Images.SetKeyName(2, "35.bmp");
			this.ImageList.Images.SetKeyName(3, "39.bmp");
			this.ImageList.Images.SetKeyName(4, "76.bmp");
			this.ImageList.Images.SetKeyName(5, "77.bmp");
			this.ImageList.Images.SetKeyName(6, "78.bmp");
			this.ImageList.Images.SetKeyName(7, "79.bmp");
			this.ImageList.Images.SetKeyName(8, "80.bmp");
			this.ImageList.Images.SetKeyName(9, "81.bmp");
			this.ImageList.Images.SetKeyName(10, "82.bmp");
			this.ImageList.Images.SetKeyName(11, "83.bmp");
			this.ImageList.Images.SetKeyName(12, "84.bmp");
			this.ImageList.Images.SetKeyName(13, "85.bmp");
			this.ImageList.Images.SetKeyName(14, "86.bmp");
			this.ImageList.Images.SetKeyName(15, "100.bmp");
			this.ImageList.Images.SetKeyName(16, "118.bmp");
			this.ImageList.Images.SetKeyName(17, "119.bmp");
			this.ImageList.Images.SetKeyName(18, "121.bmp");
			this.ImageList.Images.SetKeyName(19, "128.bmp");
			this.ImageList.Images.SetKeyName(20, "129.bmp");
			this.ImageList.Images.SetKeyName(21, "130.bmp");
			this.ImageList.Images.SetKeyName(22, "134.bmp");
			this.ImageList.Images.SetKeyName(23, "122.bmp");
			this.ImageList.Images.SetKeyName(24, "123.bmp");
			this.ImageList.Images.SetKeyName(25, "124.bmp");
			this.ImageList.Images.SetKeyName(26, "125.bmp");
			this.ImageList.Images.SetKeyName(27, "128.bmp");
			this.ImageList.Images.SetKeyName(28, "131.bmp");
			this.ImageList.Images.SetKeyName(29, "132.bmp");
			this.ImageList.Images.SetKeyName(30, "133.bmp");
			this.ImageList.Images.SetKeyName(31, "134.bmp");
			this.ImageList.Images.SetKeyName(32, "136.bmp");
			this.ImageList.Images.SetKeyName(33, "137.bmp");
			this.ImageList.Images.SetKeyName(34, "138.bmp");
			this.ImageList.Images.SetKeyName(35, "139.bmp");
			this.ImageList.Images.SetKeyName(36, "140.bmp");
			this.ImageList.Images.SetKeyName(37, "147.bmp");
			this.ImageList.Images.SetKeyName(38, "159.bmp");
			this.ImageList.Images.SetKeyName(39, "160.bmp");
			this.ImageList.Images.SetKeyName(40, "164.bmp");
			this.ImageList.Images.SetKeyName(41, "165.bmp");
			this.ImageList.Images.SetKeyName(42, "172.bmp");
			this.ImageList.Images.SetKeyName(43, "176.bmp");
			this.ImageList.Images.SetKeyName(44, "177.bmp");
			this.ImageList.Images.SetKeyName(45, "178.bmp");
			this.ImageList.Images.SetKeyName(46, "183.bmp");
			this.ImageList.Images.SetKeyName(47, "188.bmp");
			this.ImageList.Images.SetKeyName(48, "189.bmp");
			this.ImageList.Images.SetKeyName(49, "191.bmp");
			this.ImageList.Images.SetKeyName(50, "194.bmp");
			this.ImageList.Images.SetKeyName(51, "196.bmp");
			this.ImageList.Images.SetKeyName(52, "199.bmp");
			this.ImageList.Images.SetKeyName(53, "208.bmp");
			this.ImageList.Images.SetKeyName(54, "219.bmp");
			this.ImageList.Images.SetKeyName(55, "228.bmp");
			this.ImageList.Images.SetKeyName(56, "235.bmp");
			this.ImageList.Images.SetKeyName(57, "236.bmp");
			this.ImageList.Images.SetKeyName(58, "237.bmp");
			this.ImageList.Images.SetKeyName(59, "238.bmp");
			this.ImageList.Images.SetKeyName(60, "239.bmp");
			this.ImageList.Images.SetKeyName(61, "240.bmp");
			this.ImageList.Images.SetKeyName(62, "242.bmp");
			this.ImageList.Images.SetKeyName(63, "244.bmp");
			this.ImageList.Images.SetKeyName(64, "245.bmp");
			this.ImageList.Images.SetKeyName(65, "247.bmp");
			this.ImageList.Images.SetKeyName(66, "248.bmp");
			this.ImageList.Images.SetKeyName(67, "249.bmp");
			this.ImageList.Images.SetKeyName(68, "250.bmp");
			this.ImageList.Images.SetKeyName(69, "251.bmp");
			this.ImageList.Images.SetKeyName(70, "259.bmp");
			this.ImageList.Images.SetKeyName(71, "264.bmp");
			this.ImageList.Images.SetKeyName(72, "270.bmp");
			this.ImageList.Images.SetKeyName(73, "299.bmp");
			this.ImageList.Images.SetKeyName(74, "300.bmp");
			this.ImageList.Images.SetKeyName(75, "337.bmp");
			this.ImageList.Images.SetKeyName(76, "342.bmp");
			this.ImageList.Images.SetKeyName(77, "345.bmp");
			this.ImageList.Images.SetKeyName(78, "347.bmp");
			this.ImageList.Images.SetKeyName(79, "354.bmp");
			this.ImageList.Images.SetKeyName(80, "371.bmp");
			this.ImageList.Images.SetKeyName(81, "377.bmp");
			this.ImageList.Images.SetKeyName(82, "387.bmp");
			this.ImageList.Images.SetKeyName(83, "390.bmp");
			this.ImageList.Images.SetKeyName(84, "398.bmp");
			this.ImageList.Images.SetKeyName(85, "401.bmp");
			this.ImageList.Images.SetKeyName(86, "428.bmp");
			this.ImageList.Images.SetKeyName(87, "429.bmp");
			this.ImageList.Images.SetKeyName(88, "432.bmp");
			this.ImageList.Images.SetKeyName(89, "434.bmp");
			this.ImageList.Images.SetKeyName(90, "436.bmp");
			this.ImageList.Images.SetKeyName(91, "441.bmp");
			this.ImageList.Images.SetKeyName(92, "442.bmp");
			this.ImageList.Images.SetKeyName(93, "443.bmp");
			this.ImageList.Images.SetKeyName(94, "451.bmp");
			this.ImageList.Images.SetKeyName(95, "452.bmp");
			this.ImageList.Images.SetKeyName(96, "456.bmp");
			this.ImageList.Images.SetKeyName(97, "457.bmp");
			this.ImageList.Images.SetKeyName(98, "460.bmp");
			this.ImageList.Images.SetKeyName(99, "462.bmp");
			this.ImageList.Images.SetKeyName(100, "503.bmp");
			this.ImageList.Images.SetKeyName(101, "505.bmp");
			this.ImageList.Images.SetKeyName(102, "509.bmp");
			this.ImageList.Images.SetKeyName(103, "511.bmp");
			this.ImageList.Images.SetKeyName(104, "527.bmp");
			this.ImageList.Images.SetKeyName(105, "540.bmp");
			this.ImageList.Images.SetKeyName(106, "544.bmp");
			this.ImageList.Images.SetKeyName(107, "551.bmp");
			this.ImageList.Images.SetKeyName(108, "1001.bmp");
			this.ImageList.Images.SetKeyName(109, "1002.bmp");
			this.ImageList.Images.SetKeyName(110, "1003.bmp");
			this.ImageList.Images.SetKeyName(111, "1004.bmp");
			this.ImageList.Images.SetKeyName(112, "1005.bmp");
			this.ImageList.Images.SetKeyName(113, "1006.bmp");
			this.ImageList.Images.SetKeyName(114, "1007.bmp");
			this.ImageList.Images.SetKeyName(115, "1008.bmp");
			this.ImageList.Images.SetKeyName(116, "1009.bmp");
			this.ImageList.Images.SetKeyName(117, "1010.bmp");
			this.ImageList.Images.SetKeyName(118, "1011.bmp");
			this.ImageList.Images.SetKeyName(119, "1012.bmp");
			this.ImageList.Images.SetKeyName(120, "1013.bmp");
			this.ImageList.Images.SetKeyName(121, "1020.bmp");
			this.ImageList.Images.SetKeyName(122, "1021.bmp");
			this.ImageList.Images.SetKeyName(123, "1022.bmp");
			this.ImageList.Images.SetKeyName(124, "1023.bmp");
			this.ImageList.Images.SetKeyName(125, "1024.bmp");
			this.ImageList.Images.SetKeyName(126, "1025.bmp");
			this.ImageList.Images.SetKeyName(127, "1026.bmp");
			this.ImageList.Images.SetKeyName(128, "1027.bmp");
			this.ImageList.Images.SetKeyName(129, "1028.bmp");
			this.ImageList.Images.SetKeyName(130, "1029.bmp");
			this.ImageList.Images.SetKeyName(131, "1030.bmp");
			this.ImageList.Images.SetKeyName(132, "1031.bmp");
			this.ImageList.Images.SetKeyName(133, "1032.bmp");
			this.ImageList.Images.SetKeyName(134, "1033.bmp");
			this.ImageList.Images.SetKeyName(135, "1034.bmp");
			this.ImageList.Images.SetKeyName(136, "1037.bmp");
			this.ImageList.Images.SetKeyName(137, "1038.bmp");
			this.ImageList.Images.SetKeyName(138, "1042.bmp");
			this.ImageList.Images.SetKeyName(139, "1043.bmp");
			this.ImageList.Images.SetKeyName(140, "1044.bmp");
			this.ImageList.Images.SetKeyName(141, "1045.bmp");
			this.ImageList.Images.SetKeyName(142, "1046.bmp");
			this.ImageList.Images.SetKeyName(143, "1047.bmp");
			this.ImageList.Images.SetKeyName(144, "1048.bmp");
			this.ImageList.Images.SetKeyName(145, "1049.bmp");
			this.ImageList.Images.SetKeyName(146, "1050.bmp");
			this.ImageList.Images.SetKeyName(147, "1051.bmp");
			this.ImageList.Images.SetKeyName(148, "1052.bmp");
			this.ImageList.Images.SetKeyName(149, "1053.bmp");
			this.ImageList.Images.SetKeyName(150, "1054.bmp");
			this.ImageList.Images.SetKeyName(151, "1060.bmp");
			this.ImageList.Images.SetKeyName(152, "1068.bmp");
			this.ImageList.Images.SetKeyName(153, "200.bmp");
			this.ImageList.Images.SetKeyName(154, "201.bmp");
			this.ImageList.Images.SetKeyName(155, "233.bmp");
			this.ImageList.Images.SetKeyName(156, "234.bmp");
			this.ImageList.Images.SetKeyName(157, "1074.bmp");
			this.ImageList.Images.SetKeyName(158, "1075.bmp");
			this.ImageList.Images.SetKeyName(159, "1076.bmp");
			this.ImageList.Images.SetKeyName(160, "1077.bmp");
			this.ImageList.Images.SetKeyName(161, "197.bmp");
			this.ImageList.Images.SetKeyName(162, "291.bmp");
			this.ImageList.Images.SetKeyName(163, "292.bmp");
			this.ImageList.Images.SetKeyName(164, "293.bmp");
			this.ImageList.Images.SetKeyName(165, "294.bmp");
			this.ImageList.Images.SetKeyName(166, "295.bmp");
			this.ImageList.Images.SetKeyName(167, "296.bmp");
			this.ImageList.Images.SetKeyName(168, "181.bmp");
			this.ImageList.Images.SetKeyName(169, "180.bmp");
			this.ImageList.Images.SetKeyName(170, "1112.bmp");
			this.ImageList.Images.SetKeyName(171, "1113.bmp");
			this.ImageList.Images.SetKeyName(172, "1114.bmp");
			this.ImageList.Images.SetKeyName(173, "1115.bmp");
			this.ImageList.Images.SetKeyName(174, "114.bmp");
			this.ImageList.Images.SetKeyName(175, "1116.bmp");
			this.ImageList.Images.SetKeyName(176, "1117.bmp");
			this.ImageList.Images.SetKeyName(177, "1120.bmp");
			this.ImageList.Images.SetKeyName(178, "1121.bmp");
			this.ImageList.Images.SetKeyName(179, "1122.bmp");
			this.ImageList.Images.SetKeyName(180, "1123.bmp");
			this.ImageList.Images.SetKeyName(181, "1124.bmp");
			this.ImageList.Images.SetKeyName(182, "1125.bmp");
			this.ImageList.Images.SetKeyName(183, "1126.bmp");
			this.ImageList.Images.SetKeyName(184, "1127.bmp");
			this.ImageList.Images.SetKeyName(185, "1110.bmp");
			this.ImageList.Images.SetKeyName(186, "165.bmp");
			this.ImageList.Images.SetKeyName(187, "299.bmp");
			this.ImageList.Images.SetKeyName(188, "300.bmp");
			this.ImageList.Images.SetKeyName(189, "1119.bmp");
			this.ImageList.Images.SetKeyName(190, "1129.bmp");
			this.ImageList.Images.SetKeyName(191, "1128.bmp");
			this.ImageList.Images.SetKeyName(192, "1130.bmp");
			this.ImageList.Images.SetKeyName(193, "1132.bmp");
			this.ImageList.Images.SetKeyName(194, "1133.bmp");
			this.ImageList.Images.SetKeyName(195, "1134.bmp");
			this.ImageList.Images.SetKeyName(196, "1131.bmp");
			this.ImageList.Images.SetKeyName(197, "465.bmp");
			this.ImageList.Images.SetKeyName(198, "1136.bmp");
			this.ImageList.Images.SetKeyName(199, "1090.bmp");
			this.ImageList.Images.SetKeyName(200, "1139.bmp");
			this.ImageList.Images.SetKeyName(201, "1140.bmp");
			this.ImageList.Images.SetKeyName(202, "1141.bmp");
			this.ImageList.Images.SetKeyName(203, "1144.bmp");
			this.ImageList.Images.SetKeyName(204, "1145.bmp");
			this.ImageList.Images.SetKeyName(205, "1146.bmp");
			this.ImageList.Images.SetKeyName(206, "461.bmp");
			this.ImageList.Images.SetKeyName(207, "463.bmp");
			this.ImageList.Images.SetKeyName(208, "1103.bmp");
			this.ImageList.Images.SetKeyName(209, "1147.bmp");
			this.ImageList.Images.SetKeyName(210, "478.bmp");
			this.ImageList.Images.SetKeyName(211, "1148.bmp");
			this.ImageList.Images.SetKeyName(212, "1075.bmp");
			this.ImageList.Images.SetKeyName(213, "378.bmp");
			this.ImageList.Images.SetKeyName(214, "1154.bmp");
			this.ImageList.Images.SetKeyName(215, "1065.bmp");
			this.ImageList.Images.SetKeyName(216, "1155.bmp");
			this.ImageList.Images.SetKeyName(217, "1155.bmp");
			this.ImageList.Images.SetKeyName(218, "1156.bmp");
			this.ImageList.Images.SetKeyName(219, "1157.bmp");
			this.ImageList.Images.SetKeyName(220, "1158.bmp");
			this.ImageList.Images.SetKeyName(221, "1138.bmp");
			this.ImageList.Images.SetKeyName(222, "1159.bmp");
			this.ImageList.Images.SetKeyName(223, "1160.bmp");
			this.ImageList.Images.SetKeyName(224, "1161.bmp");
			this.ImageList.Images.SetKeyName(225, "1164.bmp");
			this.ImageList.Images.SetKeyName(226, "1165.bmp");
			this.ImageList.Images.SetKeyName(227, "1166.bmp");
			this.ImageList.Images.SetKeyName(228, "1180.bmp");
			this.ImageList.Images.SetKeyName(229, "1181.bmp");
			this.ImageList.Images.SetKeyName(230, "1188.bmp");
			this.ImageList.Images.SetKeyName(231, "390.bmp");
			this.ImageList.Images.SetKeyName(232, "14.bmp");
			this.ImageList.Images.SetKeyName(233, "1189.bmp");
			this.ImageList.Images.SetKeyName(234, "1190.bmp");
			this.ImageList.Images.SetKeyName(235, "1191.bmp");
			this.ImageList.Images.SetKeyName(236, "1192.bmp");
			this.ImageList.Images.SetKeyName(237, "1197.bmp");
			this.ImageList.Images.SetKeyName(238, "1195.bmp");
			this.ImageList.Images.SetKeyName(239, "1196.bmp");
			this.ImageList.Images.SetKeyName(240, "1199.bmp");
			this.ImageList.Images.SetKeyName(241, "1206.bmp");
			this.ImageList.Images.SetKeyName(242, "1207.bmp");
			this.ImageList.Images.SetKeyName(243, "1209.bmp");
			this.ImageList.Images.SetKeyName(244, "1211.bmp");
			this.ImageList.Images.SetKeyName(245, "1212.bmp");
			this.ImageList.Images.SetKeyName(246, "1210.bmp");
			this.ImageList.Images.SetKeyName(247, "1214.bmp");
			this.ImageList.Images.SetKeyName(248, "1217.bmp");
			this.ImageList.Images.SetKeyName(249, "1219.bmp");
			this.ImageList.Images.SetKeyName(250, "1220.bmp");
			this.ImageList.Images.SetKeyName(251, "1082.bmp");
			this.ImageList.Images.SetKeyName(252, "1223.bmp");
			this.ImageList.Images.SetKeyName(253, "1224.bmp");
			this.ImageList.Images.SetKeyName(254, "1225.bmp");
			this.ImageList.Images.SetKeyName(255, "1226.bmp");
			this.ImageList.Images.SetKeyName(256, "1227.bmp");
			this.ImageList.Images.SetKeyName(257, "1230.bmp");
			this.ImageList.Images.SetKeyName(258, "1231.bmp");
			this.ImageList.Images.SetKeyName(259, "1232.bmp");
			this.ImageList.Images.SetKeyName(260, "1234.bmp");
			this.ImageList.Images.SetKeyName(261, "1235.bmp");
			this.ImageList.Images.SetKeyName(262, "1237.bmp");
			this.ImageList.Images.SetKeyName(263, "1063.bmp");
			this.ImageList.Images.SetKeyName(264, "1064.bmp");
			this.ImageList.Images.SetKeyName(265, "431.bmp");
			this.ImageList.Images.SetKeyName(266, "1072.bmp");
			this.ImageList.Images.SetKeyName(267, "1239.bmp");
			this.ImageList.Images.SetKeyName(268, "1240.bmp");
			this.ImageList.Images.SetKeyName(269, "1241.bmp");
			this.ImageList.Images.SetKeyName(270, "1242.bmp");
			this.ImageList.Images.SetKeyName(271, "1243.bmp");
			this.ImageList.Images.SetKeyName(272, "1244.bmp");
			this.ImageList.Images.SetKeyName(273, "1245.bmp");
			this.ImageList.Images.SetKeyName(274, "1246.bmp");
			this.ImageList.Images.SetKeyName(275, "1247.bmp");
			this.ImageList.Images.SetKeyName(276, "1248.bmp");
			this.ImageList.Images.SetKeyName(277, "1249.bmp");
			this.ImageList.Images.SetKeyName(278, "1251.bmp");
			this.ImageList.Images.SetKeyName(279, "1257.bmp");
			this.ImageList.Images.SetKeyName(280, "1258.bmp");
			this.ImageList.Images.SetKeyName(281, "1259.bmp");
			this.ImageList.Images.SetKeyName(282, "1260.bmp");
			this.ImageList.Images.SetKeyName(283, "1261.bmp");
			this.ImageList.Images.SetKeyName(284, "1262.bmp");
			this.ImageList.Images.SetKeyName(285, "1263.bmp");
			this.ImageList.Images.SetKeyName(286, "1264.bmp");
			this.ImageList.Images.SetKeyName(287, "179.bmp");
			this.ImageList.Images.SetKeyName(288, "153.bmp");
			this.ImageList.Images.SetKeyName(289, "1265.bmp");
			this.ImageList.Images.SetKeyName(290, "153.bmp");
			this.ImageList.Images.SetKeyName(291, "62.bmp");
			this.ImageList.Images.SetKeyName(292, "1266.bmp");
			this.ImageList.Images.SetKeyName(293, "1267.bmp");
			this.ImageList.Images.SetKeyName(294, "1274.bmp");
			this.ImageList.Images.SetKeyName(295, "1275.bmp");
			this.ImageList.Images.SetKeyName(296, "1276.bmp");
			this.ImageList.Images.SetKeyName(297, "287.bmp");
			this.ImageList.Images.SetKeyName(298, "1278.bmp");
			this.ImageList.Images.SetKeyName(299, "1062.bmp");
			this.ImageList.Images.SetKeyName(300, "1282.bmp");
			this.ImageList.Images.SetKeyName(301, "1293.bmp");
			this.ImageList.Images.SetKeyName(302, "1294.bmp");
			this.ImageList.Images.SetKeyName(303, "1295.bmp");
			this.ImageList.Images.SetKeyName(304, "1296.bmp");
			this.ImageList.Images.SetKeyName(305, "1089.bmp");
			this.ImageList.Images.SetKeyName(306, "1301.bmp");
			this.ImageList.Images.SetKeyName(307, "1142.bmp");
			this.ImageList.Images.SetKeyName(308, "1303.bmp");
			this.ImageList.Images.SetKeyName(309, "1305.bmp");
			this.ImageList.Images.SetKeyName(310, "1304.bmp");
			this.ImageList.Images.SetKeyName(311, "1061.bmp");
			this.ImageList.Images.SetKeyName(312, "1306.bmp");
			this.ImageList.Images.SetKeyName(313, "1308.bmp");
			this.ImageList.Images.SetKeyName(314, "1309.bmp");
			this.ImageList.Images.SetKeyName(315, "1310.bmp");
			this.ImageList.Images.SetKeyName(316, "1311.bmp");
			this.ImageList.Images.SetKeyName(317, "1313.bmp");
			this.ImageList.Images.SetKeyName(318, "1314.bmp");
			this.ImageList.Images.SetKeyName(319, "1315.bmp");
			this.ImageList.Images.SetKeyName(320, "1316.bmp");
			this.ImageList.Images.SetKeyName(321, "1317.bmp");
			this.ImageList.Images.SetKeyName(322, "1318.bmp");
			this.ImageList.Images.SetKeyName(323, "1319.bmp");
			this.ImageList.Images.SetKeyName(324, "1321.bmp");
			this.ImageList.Images.SetKeyName(325, "1329.bmp");
			this.ImageList.Images.SetKeyName(326, "1332.bmp");
			this.ImageList.Images.SetKeyName(327, "1331.bmp");
			this.ImageList.Images.SetKeyName(328, "71.bmp");
			this.ImageList.Images.SetKeyName(329, "15.bmp");
			this.ImageList.Images.SetKeyName(330, "120.bmp");
			this.ImageList.Images.SetKeyName(331, "1334.bmp");
			this.ImageList.Images.SetKeyName(332, "1330.bmp");
			this.ImageList.Images.SetKeyName(333, "1336.bmp");
			this.ImageList.Images.SetKeyName(334, "97.bmp");
			this.ImageList.Images.SetKeyName(335, "1337.bmp");
			this.ImageList.Images.SetKeyName(336, "1338.bmp");
			this.ImageList.Images.SetKeyName(337, "1339.bmp");
			this.ImageList.Images.SetKeyName(338, "1340.bmp");
			this.ImageList.Images.SetKeyName(339, "1341.bmp");
			this.ImageList.Images.SetKeyName(340, "1342.bmp");
			// 
			// InfoPanel
			// 
			this.InfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.InfoPanel.Controls.Add(this.RTLabel);
			this.InfoPanel.Controls.Add(this.InfoLabel);
			this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.InfoPanel.Location = new System.Drawing.Point(0, 245);
			this.InfoPanel.Name = "InfoPanel";
			this.InfoPanel.Size = new System.Drawing.Size(284, 19);
			this.InfoPanel.TabIndex = 8;
			// 
			// RTLabel
			// 
			this.RTLabel.Image = global::melnoMex.Properties.Resources.data_link;
			this.RTLabel.Location = new System.Drawing.Point(253, 0);
			this.RTLabel.Name = "RTLabel";
			this.RTLabel.Size = new System.Drawing.Size(24, 19);
			this.RTLabel.TabIndex = 1;
			this.RTLabel.Visible = false;
			// 
			// InfoLabel
			// 
			this.InfoLabel.AutoSize = true;
			this.InfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InfoLabel.Location = new System.Drawing.Point(0, 0);
			this.InfoLabel.Name = "InfoLabel";
			this.InfoLabel.Size = new System.Drawing.Size(0, 13);
			this.InfoLabel.TabIndex = 0;
			// 
			// frmTreeViewEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Controls.Add(this.csiTreeView);
			this.Controls.Add(this.InfoPanel);
			this.KeyPreview = true;
			this.Name = "frmTreeViewEditor";
			this.ShowIcon = false;
			this.Text = "edsTreeViewEditor";
			this.Activated += new System.EventHandler(this.frmTreeViewEditor_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTreeViewEditor_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTreeViewEditor_FormClosed);
			this.Load += new System.EventHandler(this.frmTreeViewEditor_Load);
			this.Enter += new System.EventHandler(this.frmTreeViewEditor_Enter);
			this.InfoPanel.ResumeLayout(false);
			this.InfoPanel.PerformLayout();
			this.ResumeLayout(false);

	  }

	  #endregion
  }
}
