/*
 * Shows objects of one type as a tree whose levels come from the objects' level variables, and
 * implements the IEdsView contract so the component can refresh, focus or close it. Load registers
 * the view with the component and then calls createTree. createTree reads a sample object, builds
 * one root node per distinct first-level value, and makeSubTree recurses to add children for each
 * further level. makeSubTree finds a node's children with a filter that makeFilter builds from the
 * node's ancestor values. Each node's Tag holds the link string of one object with that value.
 * Editing, deleting, inserting and drag-and-drop all resolve that link back to an object and
 * rebuild the tree afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public partial class frmTreeViewObject : System.Windows.Forms.Form, IEdsView
    {
        /// <summary>
        /// Must be set before the form loads; Load registers the view with it and every query goes
        /// through it.
        /// </summary>
        public csiComponent component;

        /// <summary>
        /// Object type queried for the tree, the table command and new-object creation.
        /// </summary>
        public int ot_type = 0;
        public int objID = 0;
        /// <summary>
        /// Sample object set by createTree; its position variable orders every query, and the Help
        /// and Import buttons use it.
        /// </summary>
        public csiObject csiObj;
        /// <summary>
        /// Names of the level variables, root level first; set by createTree from the first object
        /// returned and read by makeFilter and makeSubTree.
        /// </summary>
        public string[] livelli;

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.TreeView dataTreeView;
        private System.Windows.Forms.Panel InfoPanel;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton ViewTableToolStripButton;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip nodeContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem EliminaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton HelpToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem NewToolStripMenuItem;
        private ToolStripButton LoadToolStripButton;
        private OpenFileDialog openFileDialog1;

        public frmTreeViewObject()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Switches the form between being an MDI child of the main form and a free window.
        /// </summary>
        public void ToogleMDI()
        {
            if (MdiParent == null)
            {
                MdiParent = (Form)csiTaskManager.mainForm;
            }
            else
            {
                MdiParent = null;
            }
        }

        public void createTree()
        {
            // Reads the object at index 1 when the type has data, and falls back to index 0
            // otherwise. csiObj supplies the position variable that orders every query below.
            if (component.getDataCount(ot_type) > 0)
            {
                csiObj = component.getObject(ot_type, 1);
            }
            else
            {
                csiObj = component.getObject(ot_type, 0);
            }

            //
            // Struttura
            //

            for (int i = 1; i <= csiObj.getNProperties(); i++)
            {
                string propName = csiObj.getPropertyName(i);

                if (propName.Equals("ID") || propName.Equals("Pos")) continue;
                if (!csiObj.getBrowsableAttribute(i)) continue;

                csiObj.getDisplayNameAttribute(i);
                int refType = csiObj.getRefTypeAttribute(i);
                csiObj.getRefValueAttribute(i);

                csiObj.getDescriptionAttribute(i);
                uSdM dim = csiObj.getSdM(i, 0);
                csiObj.isReadOnlyProperty(i);
            }

            //
            //Nodi dell'Albero
            //
            TreeNode newNode;

            // The tree is rebuilt from scratch on every call, which is how updateTree refreshes
            // it.
            this.dataTreeView.Nodes.Clear();

            // An empty filter returns all objects of the type, ordered by the position variable.
            csiObject[] objs = component.getObjectsFS(ot_type, "", ((IEdsTreeObject)csiObj).getVarPos());

            if (objs != null)
            {
                livelli = ((IEdsTreeObject)objs[0]).getVarsLevel();
                // Without level names no node can be built, so the tree is left empty.
                if ((livelli == null) || (livelli.Length == 0)) return;

                foreach (csiObject obj in objs)
                {
                    IEdsTreeObject treeObj = (IEdsTreeObject)obj;
                    string var10 = obj.getVarS(livelli[0]);

                    // Nodes are keyed by their displayed value, so objects sharing a first-level
                    // value collapse into one node. E.g. values "A", "A", "B" give two roots, and
                    // root A carries the link of the first "A" object in position order.
                    if (dataTreeView.Nodes.IndexOfKey(var10) == -1)//Variabile non ancora inserita
                    {
                        newNode = new TreeNode(var10);
                        newNode.Name = var10;
                        newNode.Tag = obj.getLink();

                        // The image list acts as a cache keyed by "_" plus the level's icon value;
                        // an image is fetched from the component only the first time its key
                        // appears.
                        string imgkey = ("_" + treeObj.getIconsLevel()[0].ToString());
                        if (imageList.Images.IndexOfKey(imgkey) == -1)
                        {
                            imageList.Images.Add(imgkey, csiComponent.getImage(imgkey));
                        }

                        newNode.ImageIndex = imageList.Images.IndexOfKey(imgkey);
                        newNode.SelectedImageIndex = newNode.ImageIndex;

                        dataTreeView.Nodes.Add(newNode);
                    }
                }
                makeSubTree(dataTreeView.Nodes);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value like O'Neil stays inside the quoted literal as O''Neil;
        /// a null value stays null and becomes an empty literal when concatenated.
        /// </summary>
        static string escapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds an AND filter from the node's level down to the root, taking every value from the
        /// object behind the node. E.g. a level-2 node with levels L1, L2, L3 yields "L3='c' AND
        /// L2='b' AND L1='a'". Returns "" when the link no longer resolves to an object.
        /// </summary>
        string makeFilter(TreeNode node)
        {
            csiObject obj = csiObjectLink.getCsiObject(component, (string)node.Tag);

            if (object.Equals(obj, null)) return "";

            int iLevel = node.Level;
            string filter = "";
            for (; iLevel >= 0; iLevel--)
            {
                if (filter.Equals(""))
                {
                    filter = livelli[iLevel] + "='" + escapeFilterValue(obj.getVarS(livelli[iLevel])) + "'";
                }
                else
                {
                    filter = filter + " AND " + livelli[iLevel] + "='" + escapeFilterValue(obj.getVarS(livelli[iLevel])) + "'";
                }
            }
            return filter;
        }

        void makeSubTree(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Siblings share one level, so returning here stops the whole collection; nodes at
                // the last level get no children.
                if (node.Level >= (livelli.Length - 1)) return;

                string filter = makeFilter(node);

                csiObject[] objs = component.getObjectsFS(ot_type, filter, ((IEdsTreeObject)csiObj).getVarPos());
                if (!object.Equals(objs, null))
                {
                    foreach (csiObject obj in objs)
                    {
                        IEdsTreeObject treeObj = (IEdsTreeObject)obj;
                        // Children are grouped by the next level's value, deduplicated per parent
                        // the same way as the roots.
                        string var10 = obj.getVarS(livelli[node.Level + 1]);

                        if (node.Nodes.IndexOfKey(var10) == -1)
                        {
                            TreeNode newNode = new TreeNode(var10);
                            newNode.Name = var10;
                            newNode.Tag = obj.getLink();

                            string imgkey = ("_" + treeObj.getIconsLevel()[node.Level + 1].ToString());
                            if (imageList.Images.IndexOfKey(imgkey) == -1)
                            {
                                imageList.Images.Add(imgkey, csiComponent.getImage(imgkey));
                            }

                            newNode.ImageIndex = imageList.Images.IndexOfKey(imgkey);
                            newNode.SelectedImageIndex = newNode.ImageIndex;

                            node.Nodes.Add(newNode);
                        }
                    }
                }
                // Recursion depth is bounded by the number of levels, since the check above stops
                // at the last one.
                makeSubTree(node.Nodes);
            }
        }

        public void updateTree()
        {
            createTree();
        }

        /// <summary>
        /// Opens the data editor for the object behind the selected node; does nothing if no node
        /// is selected or the link no longer resolves.
        /// </summary>
        public void updateNode()
        {
            if (dataTreeView.SelectedNode != null)
            {
                string link = (string)dataTreeView.SelectedNode.Tag;
                csiObject obj = csiObjectLink.getCsiObject(component, link);
                if (obj != null)
                {
                    IEdsTreeObject treeObj = (IEdsTreeObject)obj;
                    csiActionCommand.ShowDataEdit(component, this, obj.csiType(), obj.ID);
                }
            }
        }

        //
        //Function for IEdsView
        //

        public void deleteCsiRef(csiComponent component)
        {
            Close();
        }

        public object getComponent()
        {
            return component;
        }

        public int getTypeView()
        {
            return 0;
        }

        public void RefreshView(csiObject obj)
        {
            this.RefreshView();
        }

        //
        //Chiamata dall'apoi quando il set di visualizzatori di una certa estensione è caricato
        //
        public void RefreshView()
        {
        }

        public void ActivateView()
        {
            this.Focus();
        }

        public void OnSaveAsProject()
        { }

        public int getObjType()
        {
            return 0;
        }

        public void CloseView()
        {
            Close();
        }

        public void getData(csiObject csiObj)
        { }

        public void getData(csiOpenViewInfo obj)
        { }

        public void setData(csiObject csiObj)
        { }

        public IEdsView getAssociateView()
        {
            return null;
        }

        //
        // Button Event Handler
        //

        private void ViewTableToolStripButton_Click(object sender, EventArgs e)
        {
            //Visualizza DataGridView
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = this.ot_type;
            component.handleCommand(ac);
        }

        private void dataTreeView_DoubleClick(object sender, EventArgs e)
        {
            updateNode();
        }

        private void EliminaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeView.SelectedNode != null)
            {
                string link = (string)dataTreeView.SelectedNode.Tag;
                if (!link.Equals(""))
                {
                    // Deletes the object named by the node's link, then rebuilds the whole tree so
                    // its branches match the remaining data.
                    component.removeObject(csiObjectLink.getType(link),
                        csiObjectLink.getObjID(link));
                    updateTree();
                }
            }
        }

        private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            updateNode();
        }

        private void HelpToolStripButton_Click(object sender, EventArgs e)
        {
            if (!object.Equals(csiObj, null))
            {
                // An empty string means no help is available; a value starting with "http" goes to
                // the static ShowHelp, any other value to an action command instance.
                string ss = component.createHelpObject(csiObj, "object");
                if (!ss.Equals(""))
                {
                    if (ss.StartsWith("http"))
                    {
                        csiActionCommand.ShowHelp(component, this, ss);
                    }
                    else
                    {
                        csiActionCommand csiAC = new csiActionCommand(component, this);
                        csiAC.ShowHelp(ss);
                    }
                }
            }
        }

        /// <summary>
        /// "Importa dati": loads a file the objects of the type read (canLoadExternalData shows the button) and
        /// rebuilds the tree.
        /// </summary>
        private void LoadToolStripButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = csiObj.getFilterImportData(0);
            // The import runs only after the dialog returns OK, and the tree is rebuilt only when
            // the import reports success.
            if (openFileDialog1.ShowDialog() == DialogResult.OK && csiObj.loadExternalData(openFileDialog1.FileName))
                createTree();
        }

        /// <summary>
        /// Inserts a new object right after the selected one and in the same branch. The selected
        /// object's level values are copied into the default object, and its position plus one
        /// becomes the target slot.
        /// </summary>
        private void NewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeView.SelectedNode == null) return;

            String link = (String)dataTreeView.SelectedNode.Tag;
            if (link.Equals("")) return;

            csiObject tmpObj = component.getObject(csiObjectLink.getType(link), "ID", csiObjectLink.getObjID(link).ToString());

            if (object.Equals(tmpObj, null)) return;

            IEdsTreeObject treeObj = (IEdsTreeObject)tmpObj;
            // E.g. a selected object at position 4 gives pos 5.
            int pos = tmpObj.getVarI(treeObj.getVarPos()) + 1;

            //
            // Creo Oggetto di default incollando i tipi del sottolivello
            //
            csiObject defaultObj = component.getDefaultObject2(ot_type);

            IEdsTreeObject defaultTreeObj = (IEdsTreeObject)defaultObj;

            // This local array shadows the field, so the tree's stored levels are left unchanged.
            string[] livelli = defaultTreeObj.getVarsLevel();

            if (!object.Equals(livelli, null))
            {
                foreach (string liv in livelli)
                {
                    defaultObj.setVar(liv, tmpObj.getVar(liv));
                }
            }

            component.setDefaultObject(defaultObj);

            //
            // Cerco di inserire il nuovo oggetto
            //
            int lastID = component.getDataCount(csiObjectLink.getType(link));
            component.ExecuteAction(this, 198, ot_type, 0, "");

            //
            // Posiziono il nuovo elemento e aggiorno l'albero
            //
            if (component.getDataCount(csiObjectLink.getType(link)) > lastID)
            {
                (((IEdsTreeObject)component.getObject(csiObjectLink.getType(link), lastID + 1))).reOrder(pos);
                updateTree();
            }
        }

        //
        //Gestione del Drag and Drop
        //

        private void dataTreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // The dragged TreeNode itself is the drag payload, and only a move is offered.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// DragEnter fires each time the pointer enters the tree; when the payload is a TreeNode
        /// whose link resolves, action 181 runs first and then action 192 with the dragged object's
        /// type and ID.
        /// </summary>
        private void dataTreeView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;

            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                string var = (string)((TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode")).Tag;

                csiObject obj = csiObjectLink.getCsiObject(component, var);
                if (!object.Equals(obj, null))
                {
                    component.ExecuteAction(this, 181, 0, 0, "");
                    component.ExecuteAction(this, 192, obj.csiType(), obj.ID, "");
                }
            }
        }

        /// <summary>
        /// The drop runs action 191 for this view's type and then rebuilds the tree to show the new
        /// order.
        /// </summary>
        private void dataTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            component.ExecuteAction(this, 191, ot_type, 0, "");
            updateTree();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTreeViewObject));
            this.dataTreeView = new System.Windows.Forms.TreeView();
            this.nodeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EliminaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.InfoPanel = new System.Windows.Forms.Panel();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ViewTableToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.HelpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.LoadToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.nodeContextMenuStrip.SuspendLayout();
            this.InfoPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            this.dataTreeView.AllowDrop = true;
            this.dataTreeView.ContextMenuStrip = this.nodeContextMenuStrip;
            this.dataTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTreeView.ImageIndex = 0;
            this.dataTreeView.ImageList = this.imageList;
            this.dataTreeView.Location = new System.Drawing.Point(0, 25);
            this.dataTreeView.Name = "dataTreeView";
            this.dataTreeView.SelectedImageIndex = 0;
            this.dataTreeView.ShowNodeToolTips = true;
            this.dataTreeView.Size = new System.Drawing.Size(284, 217);
            this.dataTreeView.TabIndex = 9;
            this.dataTreeView.DoubleClick += new System.EventHandler(this.dataTreeView_DoubleClick);
            this.dataTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataTreeView_DragDrop);
            this.dataTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataTreeView_DragEnter);
            this.dataTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.dataTreeView_ItemDrag);
            this.nodeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewToolStripMenuItem,
            this.UpdateToolStripMenuItem,
            this.EliminaToolStripMenuItem});
            this.nodeContextMenuStrip.Name = "nodeContextMenuStrip";
            this.nodeContextMenuStrip.Size = new System.Drawing.Size(122, 70);
            this.NewToolStripMenuItem.Name = "NewToolStripMenuItem";
            this.NewToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.NewToolStripMenuItem.Text = "Nuovo";
            this.NewToolStripMenuItem.Click += new System.EventHandler(this.NewToolStripMenuItem_Click);
            this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
            this.UpdateToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.UpdateToolStripMenuItem.Text = "Modifica";
            this.UpdateToolStripMenuItem.Click += new System.EventHandler(this.UpdateToolStripMenuItem_Click);
            this.EliminaToolStripMenuItem.Name = "EliminaToolStripMenuItem";
            this.EliminaToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.EliminaToolStripMenuItem.Text = "Elimina";
            this.EliminaToolStripMenuItem.Click += new System.EventHandler(this.EliminaToolStripMenuItem_Click);
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.InfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.InfoPanel.Controls.Add(this.InfoLabel);
            this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.InfoPanel.Location = new System.Drawing.Point(0, 242);
            this.InfoPanel.Name = "InfoPanel";
            this.InfoPanel.Size = new System.Drawing.Size(284, 19);
            this.InfoPanel.TabIndex = 10;
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InfoLabel.Location = new System.Drawing.Point(0, 0);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(0, 13);
            this.InfoLabel.TabIndex = 0;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ViewTableToolStripButton,
            this.HelpToolStripButton,
            this.LoadToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(284, 25);
            this.toolStrip1.TabIndex = 11;
            this.toolStrip1.Text = "toolStrip1";
            this.ViewTableToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ViewTableToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ViewTableToolStripButton.Image")));
            this.ViewTableToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ViewTableToolStripButton.Name = "ViewTableToolStripButton";
            this.ViewTableToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ViewTableToolStripButton.Visible = false;
            this.ViewTableToolStripButton.Click += new System.EventHandler(this.ViewTableToolStripButton_Click);
            this.HelpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("HelpToolStripButton.Image")));
            this.HelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpToolStripButton.Name = "HelpToolStripButton";
            this.HelpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HelpToolStripButton.ToolTipText = "Help";
            this.HelpToolStripButton.Click += new System.EventHandler(this.HelpToolStripButton_Click);
            this.LoadToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LoadToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LoadToolStripButton.Image")));
            this.LoadToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadToolStripButton.Name = "LoadToolStripButton";
            this.LoadToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.LoadToolStripButton.Text = "Importa dati";
            this.LoadToolStripButton.Click += new System.EventHandler(this.LoadToolStripButton_Click);
            this.openFileDialog1.FileName = "openFileDialog1";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.dataTreeView);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.InfoPanel);
            this.Name = "frmTreeViewObject";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmTreeViewObject";
            this.Load += new System.EventHandler(this.frmTreeViewObject_Load);
            this.nodeContextMenuStrip.ResumeLayout(false);
            this.InfoPanel.ResumeLayout(false);
            this.InfoPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Registration comes first, then createTree, which sets csiObj; the Help and Import
        /// buttons depend on csiObj, so they are configured last.
        /// </summary>
        private void frmTreeViewObject_Load(object sender, EventArgs e)
        {
            this.component.addRefView(this);

            createTree();

            if (!object.Equals(csiObj, null))
            {
                // Help is enabled when either list help or object help exists.
                HelpToolStripButton.Enabled = (!component.createHelpObject(csiObj, "list").Equals("")) ||
                    (!component.createHelpObject(csiObj, "object").Equals(""));
                LoadToolStripButton.Visible = (csiObj.canLoadExternalData(0));
            }
        }
    }
}
