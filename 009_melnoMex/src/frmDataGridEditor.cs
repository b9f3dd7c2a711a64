/*
 * Shows the rows of one object type of a csiComponent in a bound DataGridView window, with a
 * navigator toolbar, a context menu and a bottom action strip built from that type's metadata and
 * commands. On Load the form finds or creates its csiDataListInfo settings record (looked up by
 * type 302 and this list's ot_type). createGrid then builds the columns from property attributes
 * and binds bindingSource to the component's DataSet table, and the menus are filled from the
 * current object's commands. The row filter is rebuilt by UpdateFilter from the parent-combo
 * relation, baseFilter and the record's filtro, and RefreshView reapplies filter, columns, title
 * and bounds. Row commands turn a grid row into its csiObject through the row's ID and send it to
 * the object, the component or a named app.
 */
namespace melnoMex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using selbeZa;

    /// <summary>
    /// A WinForms Form that also implements IEdsListView and IEdsView. Load registers it with
    /// component.addRefView and FormClosed removes it with delRefView, so between those two events
    /// the component holds a reference to this window.
    /// </summary>
    public class frmDataGridEditor : Form, IEdsListView, IEdsView
    {

        private IContainer components;

        /// <summary>
        /// Shared by every list window. When false, Load hides the binding navigator with all its
        /// custom buttons, and makeActionCommands keeps the bottom action strip hidden even when it
        /// has commands.
        /// </summary>
        public static bool bMenu = true;

        private BindingSource bindingSource;
        private BindingNavigator bindingNavigator;
        private ToolStripButton bindingNavigatorAddNewItem;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorDeleteItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem propertyToolStripMenuItem;
        private ToolStripButton PrintToolStripButton;
        private ToolStripComboBox ParentToolStripComboBox;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem impostaComeCorrenteToolStripMenuItem;
        private ToolStripMenuItem NewObjectToolStripMenuItem;
        private ToolStripMenuItem PasteToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem CopyToolStripMenuItem;
        private ToolStripMenuItem DuplicateElementsToolStripMenuItem;
        private ToolStripMenuItem CopyToClipboardToolStripMenuItem;
        private ToolStripButton NewToolStripButton;
        private ToolStripButton HelpToolStripButton;
        private ToolStripButton OptionToolStripButton;
        private ToolStripMenuItem UpdateToolStripMenuItem;
        private ToolStripButton RemoveToolStripButton;
        private ToolStripButton LoadToolStripButton;
        private OpenFileDialog openFileDialog1;
        private ToolStripMenuItem ModifyToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem azioniToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem elementiToolStripMenuItem;
        private ToolStripButton changeDefaultToolStripButton;
        private ToolStripButton OpenFTPToolStripButton;
        private ToolStripButton CHelpToolStripButton;
        private ToolStripButton viewOptionToolStripButton;
        private ToolStripContainer toolStripContainer;
        private ToolStrip ActionToolStrip;
        private ToolStripMenuItem statisticheToolStripMenuItem;
        private DataGridView dataGridView;
        private ToolStripButton FindToolStripButton;
        private ToolStripMenuItem filtroToolStripMenuItem;
        private ToolStripMenuItem disattivaFiltroToolStripMenuItem;
        private ToolStripMenuItem attivaFiltroToolStripMenuItem;
        private ToolStripMenuItem FiltroUEToolStripMenuItem1;
        private ToolStripMenuItem filtroLEToolStripMenuItem1;
        private ToolStripButton XmlWriteToolStripButton;
        private SaveFileDialog saveFileDialog1;
        private ToolStripButton XMLDataEditToolStripButton;
        private ToolStripButton ActivateAllToolStripButton;
        private ToolStripMenuItem FiltroUToolStripMenuItem1;
        private ToolStripMenuItem filtroLToolStripMenuItem;

        private ToolStripButton ExportToolStripButton;
        private ToolStripButton UpToolStripButton;
        private ToolStripButton DownToolStripButton;
        private ToolStripMenuItem associaStripMenuItem;
        private ToolStripButton ReloadToolStripButton;
        /// <summary>
        /// One search window shared by all list windows. search() creates it only when it is null
        /// or disposed, so a second list reuses the window wired to the first list's grid. Closing
        /// any list closes and clears it.
        /// </summary>
        public static frmListSearch frmSearch = null;
        private ToolStripMenuItem TagsToolStripMenuItem;
        private ToolStripMenuItem CopyLinkToolStripMenuItem;
        private ToolStripButton btnExportExcel;
        private ToolStripMenuItem PasteElementToolStripMenuItem;
        private ToolStripMenuItem incollaFormatoToolStripMenuItem;
        private ToolStripMenuItem incollaComeGruppoToolStripMenuItem;
        /// <summary>
        /// Forwards to context, so the type lives in the DataListViewModel; the three-argument
        /// constructor replaces context and with it this value.
        /// </summary>
        public int ot_type { get { return context.ot_type; } set { context.ot_type = value; } }

        /// <summary>
        /// Read-only mode. It makes the whole grid read-only, makes createGrid use list positions
        /// instead of modify positions and plain text columns for every property, and makes cell
        /// validation and change propagation return early.
        /// </summary>
        public bool bRO = true;
        /// <summary>
        /// Relation term from the parent combo, in the form Col='value'. createGrid and
        /// ChangeParentFilter set it, and UpdateFilter leaves it out while the combo shows _ALL.
        /// </summary>
        public string relationshipFilter = "";
        /// <summary>
        /// Fixed filter set by whoever opens the list. UpdateFilter joins it into the row filter
        /// and newElement passes it to csiTaskManager.newElement.
        /// </summary>
        public string baseFilter = "";
        /// <summary>
        /// Sort expression set as bindingSource.Sort on Load and returned by getOrder; when it
        /// contains "Pos", createGrid also adds a hidden Pos column.
        /// </summary>
        public string baseOrder = "";
        /// <summary>
        /// Copy of objDataListInfo.filtro taken by UpdateFilter; when not empty, UpdateTitle
        /// appends it to the caption after "-&gt;".
        /// </summary>
        public string userFilter = "";
        public string userOrder = "";
        /// <summary>
        /// Headers or property names separated by ';' or ','. When not empty, UpdateColumns uses it
        /// instead of the settings record's campi.
        /// </summary>
        public string baseColumns = "";

        /// <summary>
        /// Five filters built by setSelectionFilters from the selected cells, one per comparison
        /// (=, &gt;=, &lt;=, &gt;, &lt;). Each item of the Filtro menu copies one of them into
        /// objDataListInfo.filtro.
        /// </summary>
        public string popupFilterE = "";
        public string popupFilterUE = "";
        public string popupFilterLE = "";
        public string popupFilterU = "";
        public string popupFilterL = "";


        /// <summary>
        /// Holds the list's component, object type, settings record and undo list.
        /// </summary>
        public DataListViewModel context = new DataListViewModel(null, 2);

        /// <summary>
        /// Designer setup comes first so the grid exists, then two extra grid handlers are
        /// attached: CellBeginEdit remembers the old value, and recordCellEdit runs at CellEndEdit
        /// next to the designer's empty handler and pushes the change to the undo list.
        /// </summary>
        public frmDataGridEditor()
        {
            this.InitializeComponent();
            this.dataGridView.CellBeginEdit += this.dataGridView_CellBeginEdit;
            this.dataGridView.CellEndEdit += this.recordCellEdit;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the grid and its handlers exist before the
        /// new DataListViewModel replaces the default context. Grid, menus and binding are built
        /// later, in Load.
        /// </summary>
        public frmDataGridEditor(csiComponent component, int ot_type, bool bRO) : this()
        {
            this.context = new DataListViewModel(component, ot_type);
            this.bRO = bRO;
        }

        public int getTypeView()
        {
            return 3;
        }

        /////////////////////////////////////////////////
        public void deleteCsiRef(csiComponent component)
        {
            this.Close();
        }

        /// <summary>
        /// Stored in context like ot_type. RefreshView, createGrid, Load and most handlers
        /// dereference it without a null check, so it must be set before the form loads.
        /// </summary>
        public csiComponent component { get { return context.component; } set { context.component = value; } }
        public Object getComponent()
        {
            return component;
        }

        ////////////////////////////////////////////////

        public const int ot_main = 99;


        public bool newobject = false;
        /// <summary>
        /// The working object, overwritten by many handlers. createGrid sets it to a sample object
        /// of the type, and clicks and command loops set it to the row they handle. Menus,
        /// CellFormatting, CellValidating and CopyLink read whatever it held last.
        /// </summary>
        public csiObject csiObj = null;
        /// <summary>
        /// Property index of the child column that links to the parent. It stays -1 until
        /// createGrid finds a shown parent relation, and while it is -1 ChangeParentFilter does
        /// nothing but return.
        /// </summary>
        private int indexChildField = -1;
        /// <summary>
        /// Index of the second link column, set only when the parent relation has four entries.
        /// </summary>
        private int indexChildField2;
        public string title;

        public bool bHideParentCombo = false;
        /// <summary>
        /// The full row filter last built by UpdateFilter. getFilter, printing, export,
        /// EditProperty and initLogicalPos read it, and it is null until UpdateFilter first runs.
        /// </summary>
        private string filter;

        public csiDataListInfo objDataListInfo { get { return context.objDataListInfo; } set { context.objDataListInfo = value; } }
        public Object csiViewOptionObject;

        /// <summary>
        /// When true, a double click makes the row current in the component and closes the window,
        /// instead of opening the properties.
        /// </summary>
        public bool bSelectMode = false;

        /// <summary>
        /// Passed to the print template lookup in Load and to the print command, and returned by
        /// getMode.
        /// </summary>
        public int mode = 0;

        public bool bDisabledMode = false;
        /// <summary>
        /// Flag that the ActivateAll button sends to component.disableList. Load seeds it from the
        /// first row, and each click flips it.
        /// </summary>
        bool bDisabled = false;

        /// <summary>
        /// Parent object type from csiParent(). 0 means no parent: the combo stays hidden and
        /// ChangeParentFilter skips setCurrentObjectByName.
        /// </summary>
        int parentType = 0;
        /// <summary>
        /// Second-key values from the parent table, in the same row order as the combo but without
        /// the leading _ALL, so combo index i maps to item i-1.
        /// </summary>
        List<Object> ComboBoxItem2 = null;
        /// <summary>
        /// Aggiorna la vista
        /// </summary>
        /// <param name="obj">Oggetto da aggiornare</param>
        public void RefreshView(csiObject obj)
        {
            this.RefreshView();
        }

        /// <summary>
        /// Reapplies filter, sort, columns, title and saved bounds, with
        /// component.setSyncronize(false) before the work and true after it. UpdateFilter runs
        /// before UpdateTitle so that the row count in the caption already reflects the new filter.
        /// </summary>
        public void RefreshView()
        {
            component.setSyncronize(false);

            this.UpdateFilter();
            this.UpdateSort();
            this.UpdateColumns();
            this.UpdateTitle();

            if (!Object.Equals(objDataListInfo, null))
            {
                // Moving the window to the saved bounds raises Move and Resize, whose handlers
                // write the same values back into the record through setBound.
                this.SetBounds(objDataListInfo.X, objDataListInfo.Y, objDataListInfo.Width, objDataListInfo.Height);
            }

            component.setSyncronize(true);
        }


        /// <summary>
        /// Aggiorna la toolbar se la vista è mdi
        /// </summary>
        public void ToogleMDI()
        {
            if (this.MdiParent == null)
            {
                this.MdiParent = (Form)selbeZa.csiTaskManager.mainForm;
            }
            else
            {
                this.MdiParent = null;
            }
        }

        /// <summary>
        /// A DragSize rectangle centred on the last mouse-down over a row. It is Rectangle.Empty
        /// when the press missed every row, which stops MouseMove from starting a drag.
        /// </summary>
        Rectangle dragBoxFromMouseDown;
        int rowIndexFromMouseDown;

        /// <summary>
        /// Focuses the window and sends the main menu the same list.activate notice, with csiObj
        /// and this view, that the Activated handler sends.
        /// </summary>
        public void ActivateView()
        {
            this.Focus();
            ((Form)csiTaskManager.mainForm as ICsiMenu).updateMenu("list.activate", (object)csiObj, (object)this);
        }

        public void OnSaveAsProject()
        {


        }

        /// <summary>
        /// Inserisce il valore corrente
        /// </summary>
        /// <param name="obj"></param>
        public void getData(csiObject obj)
        {
            // The cast throws if obj is not a csiDataListInfo. From here on the record is this
            // list's settings record.
            this.objDataListInfo = (csiDataListInfo)obj;

            this.objDataListInfo.X = this.Location.X;
            this.objDataListInfo.Y = this.Location.Y;
            this.objDataListInfo.Width = this.Size.Width;
            this.objDataListInfo.Height = this.Size.Height;


            // ordinamento gets the sorted column's DataPropertyName, not its header text; it is ""
            // when the grid has no sorted column.
            if (!Object.Equals(this.dataGridView.SortedColumn, null))
            {
                this.objDataListInfo.ordinamento = this.dataGridView.SortedColumn.DataPropertyName;

            }
            else
            {
                this.objDataListInfo.ordinamento = "";
            }

        }
        /// <summary>
        /// Describes this window so it can be opened again: editor "DataList", this type, objID
        /// fixed at 0 and the current location and size.
        /// </summary>
        public void getData(csiOpenViewInfo obj)
        {
            obj.editor = "DataList";
            obj.objType = this.ot_type;
            obj.objID = 0;
            obj.X = this.Location.X;
            obj.Y = this.Location.Y;
            obj.Width = this.Size.Width;
            obj.Height = this.Size.Height;

        }
        /// <summary>
        /// Imposta il valore
        /// </summary>
        /// <param name="obj">Valore</param>
        public void setData(csiObject obj)
        {

            this.objDataListInfo = (csiDataListInfo)obj;
            this.SetBounds(this.objDataListInfo.X, this.objDataListInfo.Y, this.objDataListInfo.Width, this.objDataListInfo.Height);

        }

        /// <summary>
        /// Restituisce il filtro
        /// </summary>
        public String getFilter(int mode)
        {
            return filter;

        }

        /// <summary>
        /// Restituisce l'ordinamento
        /// </summary>
        public String getOrder(int mode)
        {
            return baseOrder;
        }

        public void CloseView()
        {
            this.Close();

        }

        /// <summary>
        /// Restituisce il tipo del database corrente
        /// </summary>
        public int getObjType()
        {
            return this.ot_type;
        }

        /// <summary>
        /// restituisce la vista associa
        /// </summary>
        public IEdsView getAssociateView()
        {
            return null;

        }

        /// <summary>
        /// Creates the shared search window on first use or after it was disposed, giving it this
        /// grid, this view and this window's MDI parent. Otherwise it just shows the existing one,
        /// still wired to the list that created it.
        /// </summary>
        public void search()
        {
            if (frmSearch == null || frmSearch.IsDisposed)
            {
                frmSearch = new frmListSearch();
                frmSearch.MdiParent = this.MdiParent;
                frmSearch.grid = this.dataGridView;
                frmSearch.view = this;
                frmSearch.Show();
            }
            else
            {
                frmSearch.Show();
            }
        }

        /// <summary>
        /// A plain substring test on filtro: checking "A=1" is true when filtro is "A=12". It
        /// throws if objDataListInfo is null.
        /// </summary>
        public bool checkFilter(string filter)
        {
            if (this.objDataListInfo.filtro.Contains(filter) == true)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Adds a term to the user filter with ';' as separator and reapplies it. Example: filtro
        /// "A=1" and addFilter("B=2") give "A=1;B=2"; starting from "", the result is just "B=2".
        /// </summary>
        public void addFilter(string filter)
        {

            if (this.objDataListInfo.filtro.Equals(""))
            {
                this.objDataListInfo.filtro = filter;
            }
            else
            {
                
                this.objDataListInfo.filtro += ";" + filter;

            }
            UpdateFilter();

        }

        public void removeFilter(string filter)
        {
            // When the term is not a substring of filtro nothing changes and UpdateFilter does not
            // run.
            if (this.objDataListInfo.filtro.Contains(filter) == true)
            {
                // Every term equal to the filter is removed, and then the first ";;" left behind is collapsed.
                // Example: "A=1;B=2;C=3" minus "B=2" gives "A=1;C=3".
                this.objDataListInfo.filtro = string.Join(";", Array.FindAll(this.objDataListInfo.filtro.Split(';'), t => t != filter));
                
                if (!this.objDataListInfo.filtro.Equals(""))
                {
                    int index = this.objDataListInfo.filtro.IndexOf(";;");
                    if (index >= 0)
                    {
                       
                        this.objDataListInfo.filtro = this.objDataListInfo.filtro.Remove(index, 1);
                    }
                }

                UpdateFilter();
            }
        }

        /// <summary>
        /// Builds filter from three parts in the order relation, base and user; each later part is
        /// added as " AND (part) ". Example: relation Col='X', base Tipo=1 and user A&gt;2 give
        /// "Col='X' AND (Tipo=1)  AND (A&gt;2) ". With only a base filter the result is the bare
        /// base text.
        /// </summary>
        public void UpdateFilter()
        {

            /// filtro di base
            if (Object.Equals(this.baseFilter, null))
            {
                this.baseFilter = "";
            }

            /// filtro utente
            if (!Object.Equals(this.objDataListInfo, null))
            {
                userFilter = this.objDataListInfo.filtro;
            }
            else
            {
                userFilter = "";
            }

            this.filter = "";
            /// crea filtro
            if (!this.relationshipFilter.Equals("") &&  !this.ParentToolStripComboBox.Text.Equals("_ALL"))
            {
                this.filter = this.relationshipFilter;
            }

            if (!this.baseFilter.Equals(""))
            {
                if (!this.filter.Equals(""))
                {
                    this.filter = this.filter + " AND (" + this.baseFilter + ") ";
                }
                else
                {
                    this.filter = this.baseFilter;
                }
            }

            if (!userFilter.Equals(""))
            {
                if (!this.filter.Equals(""))
                {
                    this.filter = this.filter + " AND (" + this.userFilter + ") ";
                }
                else
                {
                    this.filter = userFilter;
                }
            }

            // An invalid expression from any of the parts is reported in a message box titled
            // "Errore" instead of leaving the method as an exception.
            try
            {
                this.bindingSource.Filter = this.filter;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Errore");
            }

        }


        public void UpdateSort()
        {


        }
        /// <summary>
        /// The Tag holds "type.title" as built by createMenuChildList, e.g. "12.Righe" gives type
        /// 12 and title Righe. Command 1 carries that type, title and this list's read-only flag.
        /// Before switchCommand, the current row's object becomes current in the component at its
        /// index plus 1. A current row is needed, since csiObj.csiType() is called on the result.
        /// </summary>
        private void ChildListComponent_Click(object sender, EventArgs e)
        {
            string[] param = ((ToolStripMenuItem)sender).Tag.ToString().Split('.');
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = Convert.ToInt32(param[0]);
            cmd.title = param[1];
            cmd.bRO = bRO;

            csiObj = getObjectByDataView(this.dataGridView.CurrentRow);
            component.setCurrentObject(csiObj.csiType(), csiObj.index + 1);
            component.switchCommand(cmd);
        }

        /// <summary>
        /// With several selected rows, tries the command on each one from the end of SelectedRows
        /// back to the start, and stops after the first row whose goAction returns true. With one
        /// row or none it runs on the current row's object, or on the type's object from
        /// component.getObject(ot_type) when no row is current, so list-wide commands work on an
        /// empty list.
        /// </summary>
        public void execCommand(String key)
        {
            if (this.dataGridView.SelectedRows.Count > 1)
            {
                /// in ordine inverso
                for (int i = this.dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    /// prova il comando su ciascuna riga
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[i - 1]);
                    if (goAction(csiObj, key) == true)
                    {
                        break;
                    }
                }

            }
            else
            {
                if (this.dataGridView.CurrentRow != null)
                {
                    csiObj = getObjectByDataView(this.dataGridView.CurrentRow);
                    if (!Object.Equals(csiObj, null))
                    {
                        this.goAction(csiObj, key);

                    }
                }
                else
                {
                    /// prova se il comando ha effetti sulla lista
                    goAction(component.getObject(ot_type), key);
                }

            }

        }

        /// <summary>
        /// Runs the association named by key through component.executeTipoAssociatione on every
        /// selected row when more than one is selected, otherwise on the current row only. Rows
        /// without an object are skipped.
        /// </summary>
        private void execAssociation(String key)
        {
            if (this.dataGridView.SelectedRows.Count > 1)
            {
                /// in ordine inverso
                for (int i = this.dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[i - 1]);
                    if (!Object.Equals(csiObj, null))
                    {
                        component.executeTipoAssociatione(csiObj, key);
                    }
                }

            }
            else
            {

                csiObj = getObjectByDataView(this.dataGridView.CurrentRow);
                if (!Object.Equals(csiObj, null))
                {

                    component.executeTipoAssociatione(csiObj, key);
                }
            }

        }

        /// <summary>
        /// Publishes the selection as "selected", a list of "type.ID" strings such as "12.345",
        /// then runs the association named in the menu Tag. Unlike updateSelection it does not call
        /// removeSelection first, and with no selected row it publishes nothing.
        /// </summary>
        private void AssociationCommand_Click(object sender, EventArgs e)
        {
            if (this.dataGridView.SelectedRows.Count >= 1)
            {
                List<string> selections = new List<string>();
                /// in ordine inverso
                for (int i = this.dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    /// prova il comando su ciascuna riga
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[i - 1]);
                    selections.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());

                }
                component.addSelection("selected", selections);
            }

            String cmd = (String)((ToolStripMenuItem)sender).Tag;
            this.execAssociation(cmd);
        }

        /// <summary>
        /// updateSelection runs first so the command can read the current "selected" list. For
        /// context menu items the Tag is the command key; for action strip items it is the command
        /// title, which goAction then looks up as a key.
        /// </summary>
        private void ActionCommand_Click(object sender, EventArgs e)
        {
            updateSelection();
            String cmd = (String)((ToolStripMenuItem)sender).Tag;
            this.execCommand(cmd);
        }

        /// <summary>
        /// Replaces the component's "selected" list. It is removed first and then, if at least one
        /// row is selected, filled with "type.ID" strings from the end of SelectedRows back to the
        /// start. With nothing selected the list stays removed. csiObj is left on SelectedRows[0],
        /// the last row visited.
        /// </summary>
        public void updateSelection()
        {
            component.removeSelection("selected");

            if (this.dataGridView.SelectedRows.Count >= 1)
            {
                List<string> selections = new List<string>();
                /// in ordine inverso
                for (int i = this.dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    /// prova il comando su ciascuna riga
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[i - 1]);
                    selections.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());

                }
                component.addSelection("selected", selections);
            }
        }

        /// <summary>
        /// Looks key up in the object's own command dictionary and dispatches by the command's
        /// flags. A command with bSend2obj runs on the object after CheckAction. Otherwise, with an
        /// empty action_app, cmd below 1000 goes to component.switchCommand and 1000 or above to
        /// component.ExecuteAction; with a named action_app the command runs on that app object, if
        /// the component finds one.
        /// </summary>
        public Boolean goAction(csiObject csiObj, String key)
        {

            if (Object.Equals(csiObj, null))
            {
                return false;
            }

            Dictionary<string, csiActionCommand> commands = csiObj.getCommands();

            csiActionCommand cmd = null;
            if (commands.TryGetValue(key, out cmd))
            {

                // Commands that are not list actions get this object's ID as objID before they
                // run.
                if (cmd.bListAction == false)
                {
                    cmd.objID = csiObj.ID;
                }

                if (cmd.bSend2obj == true)
                {

                    if (!Object.Equals(csiObj, null))
                    {
                        // CheckAction on the command number decides: bResult runs it at once,
                        // bQuery asks Yes/No with the status text, and anything else shows the
                        // status as the reason it cannot run.
                        csiCheck check = csiObj.CheckAction(cmd.cmd);
                        if (check.bResult == true)
                        {
                            component.clearMessages();
                            csiObj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                            // Messages are cleared before the action and checked after it,
                            // labelled "[file]->key", so whatever the action reports is shown with
                            // the command name.
                            component.checkMessages("[" + component.getActiveFileName(2) + "]->" + key);
                            if (cmd.bRefreshView == true)
                            {
                                RefreshView();
                            }

                        }
                        else if (check.bQuery == true)
                        {
                            if (MessageBox.Show(check.status, key, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                component.clearMessages();
                                csiObj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                                component.checkMessages("[" + component.getActiveFileName(2) + "]->" + key);
                                if (cmd.bRefreshView == true)
                                {
                                    RefreshView();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Impossibile eseguire il comando: " + check.status);
                        }
                    }
                }
                else
                {

                    if (cmd.action_app.Equals(""))
                    {
                        if (cmd.cmd < 1000)
                        {
                            component.switchCommand(cmd);
                        }
                        else
                        {

                            component.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                        }
                    }
                    else
                    {
                        csiObject csiApp = component.getApp(cmd.action_app);
                        if (!Object.Equals(csiApp, null))
                        {
                            csiApp.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
                        }
                    }
                }

            }
            // Returns true only for a command that was found and has no bMultipleAction; a missing
            // key returns false, so execCommand goes on to the next selected row.
            if (cmd != null)
            {
                return !cmd.bMultipleAction;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Builds the columns by hand, with AutoGenerateColumns off, from a sample object: row 1 of
        /// the type when data exists, index 0 otherwise. Each property with a non-zero position
        /// gets a column typed by getRefTypeAttribute. It then sets up the parent combo and
        /// relation filter, and at the end binds bindingSource to the component's DataSet table
        /// named by objectName(), so the data only appears once the columns exist.
        /// </summary>
        public void createGrid()
        {
            int type;
            bool bReadOnly = false;
            int pos;

            this.dataGridView.AutoGenerateColumns = false;

            string description;
            string name;
            string refvalues;
            DataGridViewTextBoxColumn txtText = null;


            if (this.component.getDataCount(ot_type) > 0)
            {
                csiObj = component.getObject(ot_type, 1);
            }
            else
            {
                csiObj = component.getObject(ot_type, 0);
            }


            // With no sample object the grid gets no columns and no binding, and Load goes on with
            // csiObj null.
            if (Object.Equals(csiObj, null))
            {
                return;
            }


            /// campi nascosti
            string[] hideName = csiObj.getHideProperties();

            // colonne visibili
            for (int a = 1; a <= csiObj.getNProperties(); a++)
            {

                // Properties are numbered from 1 in the csiObject accessors, so a runs from 1 to
                // getNProperties().
                name = csiObj.getPropertyName(a);

                // ID gets a hidden column at index 0, and UpdateColumns keeps it hidden as well.
                if (name.Equals("ID"))
                {
                    // ID interna
                    txtText = new DataGridViewTextBoxColumn();
                    txtText.DataPropertyName = "ID";
                    txtText.Visible = false;
                    txtText.Name = txtText.DataPropertyName;
                    this.dataGridView.Columns.Insert(0, txtText);
                }
                else if (name.Equals("Pos") && this.baseOrder.Contains("Pos"))
                {
                    // Pos interna
                    txtText = new DataGridViewTextBoxColumn();
                    txtText.DataPropertyName = "Pos";
                    txtText.Visible = false;
                    txtText.Name = txtText.DataPropertyName;
                    this.dataGridView.Columns.Insert(1, txtText);
                }
                else
                {
                    // Properties named by getHideProperties never get a column, whatever their
                    // other attributes.
                    if (hideName == null || !ExtStrings.existsString(name, hideName))
                    {
                        if (csiObj.getBrowsableAttribute(a))
                        {
                            
                            // Read-only lists use the list position, editable lists the modify
                            // position. A position of 0 means no column, and a negative one means
                            // append at the end.
                            if (this.bRO == true)
                            {
                                pos = csiObj.getListPositionAttribute(a);
                            }
                            else
                            {
                                pos = csiObj.getListModifyPositionAttribute(a);
                            }
                            if (pos != 0)
                            {
                                description = csiObj.getDisplayNameAttribute(a);
                                type = csiObj.getRefTypeAttribute(a);
                                refvalues = csiObj.getRefValueAttribute(a);
                                string tooltips = csiObj.getDescriptionAttribute(a);
                                uSdM astrUdm = csiObj.getSdM(a, 0);

                                bReadOnly = csiObj.isReadOnlyProperty(a);

                                // In read-only mode every column becomes a plain text box, so the
                                // combo types 1 to 3 apply only to editable lists.
                                if (this.bRO == true)
                                {
                                    type = 0;
                                }

                                if (type == 0)
                                {
                                    txtText = new DataGridViewTextBoxColumn();
                                    if (!Object.Equals(description, null))
                                    {
                                        txtText.HeaderText = description;
                                    }
                                    else
                                    {
                                        txtText.HeaderText = name;
                                    }
                                    // A non-zero unit is appended to the tooltip in brackets, e.g.
                                    // description "Length" with a unit X gives "Length[X]".
                                    if (astrUdm != 0)
                                    {
                                        txtText.ToolTipText = tooltips + "[" + astrUdm.ToString() + "]";
                                    }
                                    else
                                    {
                                        txtText.ToolTipText = tooltips;
                                    }
                                    txtText.DataPropertyName = name;
                                    txtText.ReadOnly = bReadOnly;
                                    txtText.Name = name;
                                    // Positions are 1-based: pos 3 inserts at index 2. A pos past
                                    // Count+1 is appended instead, e.g. with 2 columns pos 3 goes
                                    // to index 2 and pos 5 is added at the end.
                                    if (pos > 0)
                                    {
                                        if (pos > this.dataGridView.Columns.Count + 1)
                                        {
                                            this.dataGridView.Columns.Add(txtText);
                                        }
                                        else
                                        {
                                            this.dataGridView.Columns.Insert(pos - 1, txtText);
                                        }
                                    }
                                    else
                                    {
                                        this.dataGridView.Columns.Add(txtText);
                                    }
                                }
                                else if (type == 1)
                                {

                                    DataGridViewComboBoxColumn comboBoxColumn = null;
                                    comboBoxColumn = new DataGridViewComboBoxColumn();
                                    if (!Object.Equals(description, null))
                                    {
                                        comboBoxColumn.HeaderText = description;
                                    }
                                    else
                                    {
                                        comboBoxColumn.HeaderText = name;
                                    }
                                    comboBoxColumn.DataPropertyName = name;
                                    comboBoxColumn.ReadOnly = bReadOnly;
                                    comboBoxColumn.Name = name;
                                    // Type 1 holds fixed choices listed in refvalues separated by
                                    // ';', e.g. "A;B;C" gives three items.
                                    string[] values = refvalues.Split(';');
                                    for (int i = 1; i <= values.Length; i++)
                                    {
                                        comboBoxColumn.Items.Add(values[i - 1]);
                                    }

                                    if (pos > 0 && pos <= this.dataGridView.Columns.Count + 1)
                                    {
                                        this.dataGridView.Columns.Insert(pos - 1, comboBoxColumn);
                                    }
                                    else
                                    {
                                        this.dataGridView.Columns.Add(comboBoxColumn);
                                    }


                                }
                                else if (type == 2)
                                {
                                    DataGridViewComboBoxColumn comboBoxColumn = null;
                                    comboBoxColumn = new DataGridViewComboBoxColumn();
                                    if (!Object.Equals(description, null))
                                    {
                                        comboBoxColumn.HeaderText = description;
                                    }
                                    else
                                    {
                                        comboBoxColumn.HeaderText = name;
                                    }
                                    comboBoxColumn.DataPropertyName = name;
                                    comboBoxColumn.Name = name;
                                    comboBoxColumn.ReadOnly = bReadOnly;
                                    // Type 2 reads refvalues as "Table.Column": the combo lists
                                    // that column of a table in the same DataSet and uses it as
                                    // both display and stored value, e.g. "T.Nome" shows and
                                    // stores column Nome of table T.
                                    string[] values = refvalues.Split('.');
                                    comboBoxColumn.DataSource = component.getDataSet(ot_type).Tables[values[0]];
                                    comboBoxColumn.DisplayMember = values[1];
                                    comboBoxColumn.ValueMember = values[1];
                                    if (pos > 0 && pos <= this.dataGridView.Columns.Count + 1)
                                    {
                                        this.dataGridView.Columns.Insert(pos - 1, comboBoxColumn);
                                    }
                                    else
                                    {
                                        this.dataGridView.Columns.Add(comboBoxColumn);
                                    }



                                }

                                else if (type == 3)
                                {

                                    DataGridViewComboBoxColumn comboBoxColumn = null;
                                    comboBoxColumn = new DataGridViewComboBoxColumn();
                                    if (!Object.Equals(description, null))
                                    {
                                        comboBoxColumn.HeaderText = description;
                                    }
                                    else
                                    {
                                        comboBoxColumn.HeaderText = name;
                                    }
                                    comboBoxColumn.DataPropertyName = name;
                                    comboBoxColumn.Name = name;
                                    comboBoxColumn.ReadOnly = bReadOnly;
                                    // Type 3 initialises the sample object and asks it for a list
                                    // by the refvalues name; items stop at the first null entry.
                                    csiObj.init();
                                    string[] values = csiObj.getList(refvalues);
                                    for (int i = 1; i <= values.Length; i++)
                                    {
                                        if (Object.Equals(values[i - 1], null))
                                        {
                                            break;
                                        }
                                        comboBoxColumn.Items.Add(values[i - 1]);
                                    }
                                    if (pos > 0 && pos <= this.dataGridView.Columns.Count + 1)
                                    {
                                        this.dataGridView.Columns.Insert(pos - 1, comboBoxColumn);
                                    }
                                    else
                                    {
                                        this.dataGridView.Columns.Add(comboBoxColumn);
                                    }
                                }

                            }
                        }
                    }
                }
            }
            // Attaches the navigator to bindingSource; the designer has already made the same
            // assignment.
            this.bindingNavigator.BindingSource = this.bindingSource;


            this.UpdateTitle();


            // sui comandi di interrelazione
            csiObject csiObjType = component.getObject(ot_type);

            if (Object.Equals(csiObjType, null))
            {
                throw new Exception("Oggetto non registrato: " + ot_type);
            }

            parentType = csiObjType.csiParent();
            string[] parentRelation = csiObjType.csiParentRelation();
            // The combo is shown only when the opener did not hide it, the type has a parent type,
            // a relation exists and its first entry does not start with '$'.
            this.ParentToolStripComboBox.Visible = (bHideParentCombo == false)
                && (parentType > 0) && !Object.Equals(parentRelation, null)
                && !parentRelation[0].StartsWith("$");

            if (this.ParentToolStripComboBox.Visible)
            {

                // recupera tabella 
                string colChild = csiObjType.csiParentRelation()[0];
                string field = csiObjType.csiParentRelation()[1];
                string colChild2 = "";
                string field2 = "";
                // lista
                ComboBoxItem2 = new List<Object>();

                if (csiObjType.csiParentRelation().Length == 4)
                {
                    colChild2 = csiObjType.csiParentRelation()[2];
                    field2 = csiObjType.csiParentRelation()[3];
                    indexChildField2 = csiObj.getPropertyIndex(colChild2);
                }

                // _ALL goes in first, at index 0, so parent row r of the table appears at combo
                // index r+1.
                this.ParentToolStripComboBox.Items.Add("_ALL");
                DataTable dataTable = component.getDataTable(parentType);

                if (!Object.Equals(dataTable, null))
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        this.ParentToolStripComboBox.Items.Add(dataRow[field]);
                        if (!field2.Equals(""))
                        {
                            this.ComboBoxItem2.Add(dataRow[field2]);
                        }
                    }
                }

                this.indexChildField = csiObj.getPropertyIndex(colChild);
                // pSel, the component's current parent, is used as the combo index as it is; -1
                // leaves the selection and the relation filter unset.
                int pSel = component.getCurrentObject(parentType);

                if (pSel != -1)
                {
                    // An index the combo rejects throws and is swallowed, leaving no selection;
                    // the lines below then fall back to index 0.
                    if (this.ParentToolStripComboBox.Items.Count > 0 && pSel <= this.ParentToolStripComboBox.Items.Count)
                    {
                        try
                        {
                            // Setting SelectedIndex raises SelectedIndexChanged, so
                            // ChangeParentFilter already runs here, with indexChildField set a few
                            // lines above.
                            this.ParentToolStripComboBox.SelectedIndex = pSel;
                        }
                        catch
                        {

                        }

                    }
                    this.indexChildField = csiObj.getPropertyIndex(colChild);
                    // The relation term uses the combo text with single quotes doubled, e.g.
                    // parent O'Neil gives Col='O''Neil'.
                    this.relationshipFilter = csiObj.getProperties()[this.indexChildField].Name + "='" + this.ParentToolStripComboBox.Text.Replace("'", "''") + "'";
                    if (this.ParentToolStripComboBox.Items.Count > 0 && this.ParentToolStripComboBox.SelectedIndex == -1)
                    {
                        this.ParentToolStripComboBox.SelectedIndex = 0;
                    }
                }

                // For type 208 the combo reopens on csiTipologia._defaultFilter, the entry that
                // FormClosing saved when the last such list closed.
                if (ot_type == 208 && this.ParentToolStripComboBox.Items.Count > 0)
                {
                    int idm = this.ParentToolStripComboBox.Items.IndexOf(csiTipologia._defaultFilter);
                    if(idm >= 0)
                        this.ParentToolStripComboBox.SelectedIndex = idm;
                }
            }

            // componente
            this.UpdateFilter();
            this.UpdateSort();
            // DataMember is the table named by the sample object's objectName(), inside the
            // DataSet the component returns for this type.
            this.bindingSource.DataSource = this.component.getDataSet(this.ot_type);
            this.bindingSource.DataMember = csiObj.objectName();
            this.dataGridView.DataSource = this.bindingSource;

            // The grid-level ReadOnly follows bRO; in editable lists the per-column ReadOnly from
            // isReadOnlyProperty still applies.
            this.dataGridView.ReadOnly = this.bRO;
        }

        /// <summary>
        /// Rebuilds the Elementi submenu with one item per access entry of csiObj's type that has
        /// bAsChild, each tagged "type.listName" for ChildListComponent_Click. The menu is enabled
        /// only when it has items, and an access type with no object throws.
        /// </summary>
        private void createMenuChildList()
        {

            this.elementiToolStripMenuItem.Enabled = false;
            this.elementiToolStripMenuItem.DropDownItems.Clear();

            if (!Object.Equals(csiObj, null))
            {

                List<csiObjectAccess> access = component.getAccessObject(csiObj.csiType());
                if (!Object.Equals(access, null))
                {
                    for (int i = 1; i <= access.Count; i++)
                    {
                        csiObjectAccess access_obj = access[i - 1];
                        if (access_obj.bAsChild == true)
                        {
                            csiObject csiAccess = component.getObject(access_obj.ot_type);
                            if (csiAccess == null)
                            {
                                throw new Exception("Impossibile creare l'oggetto: " + access_obj.ot_type);
                            }
                            ToolStripMenuItem userButton = new ToolStripMenuItem(csiAccess.objectListName(), null, new EventHandler(ChildListComponent_Click));
                            userButton.Tag = csiAccess.csiType().ToString() + "." + csiAccess.objectListName();
                            this.elementiToolStripMenuItem.DropDownItems.Add(userButton);
                        }


                    }
                }
                elementiToolStripMenuItem.Enabled = this.elementiToolStripMenuItem.DropDownItems.Count > 0;



            }

        }

        /// <summary>
        /// Rebuilds the Azioni submenu from csiObj's commands, keyed and tagged by dictionary key.
        /// Command 17 never appears; commands without bMultipleAction are left out when several
        /// rows are selected; and a command needs at least one selected row unless it has
        /// bNoObjAction.
        /// </summary>
        private void createCommands()
        {

            this.azioniToolStripMenuItem.Enabled = false;
            this.azioniToolStripMenuItem.DropDownItems.Clear();

            if (!Object.Equals(csiObj, null))
            {
                Dictionary<string, csiActionCommand> cmds = csiObj.getCommands();
                if (cmds != null && cmds.Count > 0)
                {

                    foreach (string key in cmds.Keys)
                    {
                        csiActionCommand obj;
                        if (cmds.TryGetValue(key, out obj))
                        {
                            if (obj.cmd == 17)
                            {
                                ///usa solo per le chiamate lista
                            }
                            else if (!(this.dataGridView.SelectedRows.Count > 1 && obj.bMultipleAction == false))
                            {
                                if (this.dataGridView.SelectedRows.Count > 0 || obj.bNoObjAction == true)
                                {
                                    ToolStripMenuItem menu = new ToolStripMenuItem(key, null, new EventHandler(ActionCommand_Click));
                                    menu.Tag = key;
                                    this.azioniToolStripMenuItem.DropDownItems.Add(menu);
                                }
                            }


                        }
                    }
                    this.azioniToolStripMenuItem.Enabled = this.azioniToolStripMenuItem.DropDownItems.Count > 0;
                }
            }


        }

        /// <summary>
        /// Lists the association types whose Classe1 is this object's name. Each item shows
        /// Descrizione and Classe2 and is tagged with Nome for AssociationCommand_Click, and the
        /// menu stays hidden when none are found.
        /// </summary>
        private void createAssociations()
        {
            int nAssociate = 0;
            this.associaStripMenuItem.Visible = false;
            if (!Object.Equals(csiObj, null))
            {
                csiObject[] associations = component.getTipoAssociazioni(csiObj.objectName(), "Classe1");
                if (associations != null && associations.Length > 0)
                {
                    foreach (csiObject association in associations)
                    {
                        ToolStripMenuItem menu = new ToolStripMenuItem(association.getVarS("Descrizione") + " " + association.getVarS("Classe2"), null, new EventHandler(AssociationCommand_Click));
                        menu.Tag = association.getVarS("Nome");
                        this.associaStripMenuItem.DropDownItems.Add(menu);
                        nAssociate++;
                    }
                }
            }
            associaStripMenuItem.Visible = nAssociate > 0;
        }

        /// <summary>
        /// Rebuilds the bottom action strip and the main menu's list-command group from the
        /// commands flagged bDataListView, with the same selection rules as createCommands.
        /// Commands with a menu_group are gathered into one csiMenu per group, added after the
        /// ungrouped entries, and the group entry takes the icons of the first command placed in
        /// it. It ends by sending list.commands to the main menu.
        /// </summary>
        private void makeActionCommands()
        {
            // With no row selected it takes the type's index-0 object, so commands with
            // bNoObjAction still appear on an empty list.
            if (Object.Equals(csiObj, null) || this.dataGridView.SelectedRows.Count == 0)
            {
                csiObj = component.getObject(ot_type, 0);
            }
            else
            {
                csiObj = getObjectByDataView(this.dataGridView.SelectedRows[0]);
            }

            this.ActionToolStrip.Items.Clear();

            this.ActionToolStrip.Visible = false;
            if (!Object.Equals(csiObj, null))
            {
                // The main menu's group is cleared only when an object is available; otherwise it
                // keeps its previous entries.
                csiTaskManager.menu.mnuListCmd.items.Clear();

                Dictionary<string, csiActionCommand> cmds = csiObj.getCommands();
                if (cmds != null && cmds.Count > 0)
                {
                    List<csiMenu> sub_menus = new List<csiMenu>();
                    foreach (csiActionCommand obj in cmds.Values)
                    {
                        if (obj.bDataListView)
                        {
                            if (!(this.dataGridView.SelectedRows.Count > 1 && obj.bMultipleAction == false))
                            {
                                if (this.dataGridView.SelectedRows.Count > 0 || obj.bNoObjAction == true)
                                {
                                    ToolStripMenuItem menu = new ToolStripMenuItem(obj.title, null, new EventHandler(ActionCommand_Click));
                                    menu.DisplayStyle = ToolStripItemDisplayStyle.Image;
                                    menu.Tag = obj.title;
                                    menu.ToolTipText = obj.title;
                                    // Icons come from getImage("_" + icon) and a large variant
                                    // with suffix "l", which falls back to the small one; e.g.
                                    // icon 5 looks up "_5" and "_5l".
                                    Bitmap bmp = csiComponent.getImage("_" + obj.icon.ToString());
                                    menu.Image = bmp;
                                    Bitmap bmpl = csiComponent.getImage("_" + obj.icon.ToString() + "l");
                                    if (bmpl == null)
                                    {
                                        bmpl = bmp;
                                    }
                                    this.ActionToolStrip.Items.Add(menu);

                                    csiMenu subMenu = null;
                                    if (obj.menu_group == "")
                                    {
                                        csiTaskManager.menu.mnuListCmd.items.Add(new csiMenu(obj.title, "ListAction." + obj.title, bmp, bmpl));
                                    }
                                    else
                                    {
                                        // Groups are matched by caption, so commands with the same
                                        // menu_group share one submenu.
                                        subMenu = sub_menus.Find(g => g.text == obj.menu_group);
                                        if (subMenu != null)
                                        {
                                            subMenu.items.Add(new csiMenu(obj.title, "ListAction." + obj.title, bmp, bmpl));
                                        }
                                        else
                                        {
                                            subMenu = new csiMenu(obj.menu_group, "0", bmp, bmpl);
                                            subMenu.items.Add(new csiMenu(obj.title, "ListAction." + obj.title, bmp, bmpl));
                                            sub_menus.Add(subMenu);
                                        }


                                    }
                                }
                            }
                        }
                    }

                    foreach (csiMenu obj in sub_menus)
                    {
                        csiTaskManager.menu.mnuListCmd.items.Add(obj);
                    }

                }
            }

            // The strip shows only when bMenu is on and at least one command passed the filters
            // above.
            this.ActionToolStrip.Visible = bMenu && this.ActionToolStrip.Items.Count > 0;

            (csiTaskManager.mainForm as ICsiMenu).updateMenu("list.commands", component, this);
        }

        /// <summary>
        /// The order matters: register with the component, find or create the settings record,
        /// build grid and menus, set the toolbar from the sample object, then RefreshView. If
        /// building fails, a message is shown and Load returns early, so the toolbar setup and the
        /// final refresh do not happen.
        /// </summary>
        private void frmDataGridEditor_Load(object sender, EventArgs e)
        {

            // Registers the window with the component; FormClosed undoes this with delRefView.
            component.addRefView(this);


            // The settings record is the type-302 object whose objType equals this list's type,
            // compared as a string.
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());





            if (Object.Equals(objDataListInfo, null))
            {
                // A new record gets a data row, defaults and this type, takes the current geometry
                // and sort through getData, and only then is added to the component.
                objDataListInfo = new csiDataListInfo(this.component);
                objDataListInfo.createDataRow();
                objDataListInfo.setDefault();
                objDataListInfo.objType = ot_type;

                this.getData(objDataListInfo);

                /// aggiunge l'oggetto al componente
                component.addNewObject(objDataListInfo as csiObject);
            }
            else
            {
                this.setData(objDataListInfo);
            }

            try
            {
                this.createGrid();
                this.createCommands();
                this.createMenuChildList();
                this.createAssociations();
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare la lista");
                return;
            }

            /// usa help specifico per la lista
            if (csiObj != null)
            {
                // Help is enabled when either a list help or an object help exists, and printing
                // only when a template file is found for the current mode.
                HelpToolStripButton.Enabled = !component.createHelpObject(csiObj, "list").Equals("") || !component.createHelpObject(csiObj, "object").Equals("");
                PrintToolStripButton.Enabled = !component.getDataListTemplateFilename(csiObj, this.mode).Equals("");
                LoadToolStripButton.Visible = csiObj.canLoadExternalData(0);
                ExportToolStripButton.Visible = csiObj.canSaveExternalData(0);
                OpenFTPToolStripButton.Visible = csiObj.canLoadExternalData(1);
                OpenFTPToolStripButton.Visible = false;
                csiViewOptionObject = csiObj.getViewOptionObject(this);

                viewOptionToolStripButton.Visible = !object.Equals(csiViewOptionObject, null);

                NewToolStripButton.Enabled = component.canInsertNewObject(ot_type) && csiObj.canNew();
                RemoveToolStripButton.Enabled = component.canDeleteObject(ot_type);
                UpToolStripButton.Visible = csiObj.isLogicPos();
                DownToolStripButton.Visible = csiObj.isLogicPos();

                this.btnExportExcel.Visible = false;
                this.ReloadToolStripButton.Visible = this.component.IsExtDBTable(ot_type);

                // Types with logical positions have them initialised over the filter that
                // createGrid built.
                if (csiObj.isLogicPos())
                {
                    this.component.initLogicalPos(csiObj.csiType(), this.filter);
                }

            }

            makeActionCommands();


            // A given baseOrder becomes the binding sort, e.g. "Pos" orders rows by the hidden Pos
            // column, which the Up and Down buttons change.
            if (!this.baseOrder.Equals(""))
            {
                bindingSource.Sort = this.baseOrder;
            }

            this.ActivateAllToolStripButton.Visible = this.bDisabledMode;

            if (this.bDisabledMode)
            {
                if (this.component.getDataCount(this.ot_type) > 0)
                {
                    csiDataRow dataRow = this.component.getCsiDataRow(this.ot_type, 1);
                    if (!object.Equals(dataRow, null))
                    {



                        // bDisabled starts as the inverse of the first row's Disabilitato flag, so
                        // the first click of the ActivateAll button sends that inverse to
                        // disableList.
                        this.bDisabled = !dataRow.getB("Disabilitato");

                    }
                }
            }

            if (ParentToolStripComboBox.Visible)
            {
                // disabilita se una voce 
                ParentToolStripComboBox.Visible = ParentToolStripComboBox.Items.Count > 2;
            }

            // bMenu hides the whole navigator, including the custom buttons placed on it.
            bindingNavigator.Visible = bMenu;

            /// crea menu
            csiMenu mnu = csiTaskManager.menu.mnuListFilters.items.Find(p => p.tag == "List.Filter");
            if (Object.Equals(mnu, null) == false)
            {
                mnu.bEnabled = (this.ParentToolStripComboBox.Items.Count > 0);
                mnu.items.Clear();
                foreach (Object item in this.ParentToolStripComboBox.Items)
                {
                    mnu.items.Add(new csiMenu((string)item, "ListFilter." + (string)item,
                        csiComponent.getImage("filter16"),
                        csiComponent.getImage("filter32")));
                }
                if (this.ParentToolStripComboBox.Items.Count > 0)
                {
                    mnu.text = (string)this.ParentToolStripComboBox.Items[0];
                }
            }
            // The final refresh applies the saved filter, columns and bounds from the settings
            // record.
            if (!Object.Equals(this.objDataListInfo, null))
            {
                RefreshView();
            }
        }

        /// <summary>
        /// Detaches the grid from bindingSource, for example while an import changes the data;
        /// resumeData attaches it again.
        /// </summary>
        public void suspendData()
        {
            this.dataGridView.DataSource = null;
        }

        public void resumeData()
        {
            this.dataGridView.DataSource = this.bindingSource;
        }
        /// <summary>
        /// Each activation reruns RefreshView, so filter and columns are reapplied whenever the
        /// user comes back to the window. It then marks this view's domain active and sends
        /// list.activate to the main menu.
        /// </summary>
        private void frmDataGridEditor_Activated(object sender, EventArgs e)
        {
            if (!Object.Equals(this.objDataListInfo, null))
            {
                RefreshView();
            }

            csiActionCommand.SetActiveDomain(this.component, this);

            (csiTaskManager.mainForm as ICsiMenu).updateMenu("list.activate", csiObj, this);

        }

        /// <summary>
        /// Keeps the settings record's bounds in step with every resize, so a record saved later
        /// holds the current size.
        /// </summary>
        private void frmDataGridEditor_Resize(object sender, EventArgs e)
        {
            if (!Object.Equals(objDataListInfo, null))
            {
                objDataListInfo.setBound(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height);
            }
        }

        /// <summary>
        /// Same as Resize, for moves of the window.
        /// </summary>
        private void frmDataGridEditor_Move(object sender, EventArgs e)
        {
            if (!Object.Equals(objDataListInfo, null))
            {
                objDataListInfo.setBound(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height);
            }
        }

        /// <summary>
        /// Only for type 208, and only when the combo has entries, the selected parent entry is
        /// saved in csiTipologia._defaultFilter, which createGrid uses to reselect it next time.
        /// </summary>
        private void frmDataGridEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // salva il filtro dell'utente sulla temporanea  

            if (ot_type == 208 && this.ParentToolStripComboBox.Items.Count > 0)
            {
                csiTipologia._defaultFilter = (string)this.ParentToolStripComboBox.SelectedItem;

            }
        }
        /// <summary>
        /// Unregisters from the component, closes the shared search window even if another list
        /// opened it, and sends list.close with csiObj to the main menu.
        /// </summary>
        private void frmDataGridEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            component.delRefView(this);
            // It leaves its table too: a closed list follows its model no more.
            this.bindingSource.DataSource = null;

            if (frmSearch != null)
            {
                frmSearch.Close();
                frmSearch = null;
            }

            ((Form)csiTaskManager.mainForm as ICsiMenu).updateMenu("list.close", csiObj, this);
        }


        private void impostaComeCorrenteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Marks the row of the current cell as current, passing its grid index plus 1; the
            // grid index follows the filtered and sorted view.
            component.setCurrentObject(ot_type, this.dataGridView.CurrentCell.RowIndex + 1);
        }


        private void ParentToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeParentFilter();

        }

        /// <summary>
        /// Makes the chosen parent current by its key text and rebuilds relationshipFilter. With a
        /// second key, index i &gt; 0 pairs the combo text with ComboBoxItem2[i-1]: combo "A" at
        /// index 2 with second values x and y gives Col='A' AND Col2='y'. Choosing _ALL at index 0
        /// keeps the one-column form, which UpdateFilter then leaves out.
        /// </summary>
        private void ChangeParentFilter()
        {
            if (this.indexChildField == -1)
            {
                return;
            }
            if (!Object.Equals(csiObj, null))
            {

                // The child column name is read again from the sample object's properties at
                // indexChildField.
                string colChild = csiObj.getProperties()[this.indexChildField].Name;
                string keyvalue = this.ParentToolStripComboBox.Text;


                if (parentType != 0)
                {
                    // This also runs with "_ALL" as the key when that entry is chosen.
                    component.setCurrentObjectByName(parentType, keyvalue);
                }


                this.relationshipFilter = colChild + "='" + keyvalue.Replace("'", "''") + "'";

                /// condizione 2
                if (Object.Equals(this.ComboBoxItem2, null) == false && this.ComboBoxItem2.Count > 0 && this.ParentToolStripComboBox.SelectedIndex > 0)
                {
                    string colChild2 = csiObj.getProperties()[this.indexChildField2].Name;
                    string keyvalue2 = (string)ComboBoxItem2[this.ParentToolStripComboBox.SelectedIndex - 1];
                    // A null second value gives an empty quoted string, so the term becomes
                    // Col2=''.
                    this.relationshipFilter = colChild + "='" + keyvalue.Replace("'", "''") + "' AND " + colChild2 + "='" + keyvalue2?.Replace("'", "''") + "'";
                }



            }
            // UpdateFilter runs even when csiObj is null, using the relation filter as it was.
            UpdateFilter();

            UpdateSort();
            this.UpdateTitle();
        }

        // Se l'utente seleziona una nuova voce del combo, fa il requery.
        public void onChangeMainFilter(string cmd)
        {
            // An unknown cmd gives IndexOf -1, which clears the selection. When the index changes,
            // ChangeParentFilter runs twice: once through SelectedIndexChanged and once on the
            // next line.
            this.ParentToolStripComboBox.SelectedIndex = this.ParentToolStripComboBox.Items.IndexOf(cmd);
            ChangeParentFilter();
        }


        /// <summary>
        /// Rebuilds Azioni each time the menu opens, so it follows the current selection; Elementi
        /// is rebuilt only when a row is selected, otherwise it keeps its previous items.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {

            createCommands();
            if (dataGridView.SelectedRows.Count > 0)
            {
                createMenuChildList();
            }

        }

        /// <summary>
        /// Several selected rows go to action 190 as the selection "l1", built from the end of
        /// SelectedRows back to the start. A single row goes to action 199 with its type, ID and
        /// the current filter.
        /// </summary>
        private void EditProperty()
        {
            if (this.dataGridView.SelectedRows.Count > 1)
            {
                /// mostra proprietà per                 
                List<string> selections = new List<string>();
                /// in ordine inverso
                for (int i = this.dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    /// prova il comando su ciascuna riga
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[i - 1]);
                    selections.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());

                }
                component.addSelection("l1", selections);
                component.ExecuteAction(this, 190, 0, 0, "l1");
            }
            else
            {
                /// mostra proprietà della riga corrente
                csiObj = getObjectByDataView(dataGridView.CurrentRow);
                if (!Object.Equals(csiObj, null))
                {
                    component.ExecuteAction(this, 199, csiObj.csiType(), csiObj.ID, filter);
                }
            }
        }

        /// <summary>
        /// Sends command 28 through switchCommand with this type, the current filter and mode.
        /// </summary>
        private void PrintToolStripButton_Click(object sender, EventArgs e)
        {
            csiActionCommand cmd = new csiActionCommand(this.component, this);
            cmd.cmd = 28;
            cmd.ot_type = ot_type;
            cmd.filter = filter;
            cmd.mode = this.mode;
            component.switchCommand(cmd);
        }

        /// <summary>
        /// The caption is "file.title(count)", plus "-&gt;filter" when a user filter is set; the
        /// count is the bindingSource list after filtering, e.g. "F.Items(12)-&gt;A&gt;1".
        /// </summary>
        public void UpdateTitle()
        {

            if (this.userFilter.Equals(""))
            {
                this.Text = component.getActiveFileName(2) + "." + this.title + "(" + this.bindingSource.List.Count.ToString() + ")";
            }
            else
            {
                this.Text = component.getActiveFileName(2) + "." + this.title + "(" + this.bindingSource.List.Count.ToString() + ")->"
                    + this.userFilter;
            }
        }
        /// <summary>
        /// Decides which columns are visible. A non-empty baseColumns wins and matches on header or
        /// property name; otherwise the record's campi matches on header only, and an empty campi
        /// shows every column but ID and Pos. Each branch that runs hides ID, while Pos is forced
        /// hidden only in the empty-campi case.
        /// </summary>
        private void UpdateColumns()
        {
            if (!this.baseColumns.Equals(""))
            {

                // Example: "Nome;Prezzo" shows the columns whose header or property is Nome or
                // Prezzo and hides all others.
                string[] array = this.baseColumns.Split(new char[] { ';', ',' });
                for (int i = 1; i <= this.dataGridView.Columns.Count; i++)
                {

                    bool bVisible = false;
                    for (int j = 1; j <= array.Length; j++)
                    {
                        if (array[j - 1].Equals(this.dataGridView.Columns[i - 1].HeaderText) ||
                            array[j - 1].Equals(this.dataGridView.Columns[i - 1].DataPropertyName))
                        {
                            bVisible = true;
                            break;
                        }
                    }

                    /// non mostra colonna ID
                    if (this.dataGridView.Columns[i - 1].DataPropertyName.Equals("ID"))
                    {
                        this.dataGridView.Columns[i - 1].Visible = false;
                    }
                    else
                    {
                        this.dataGridView.Columns[i - 1].Visible = bVisible;

                    }

                }
            }
            else
            {

                // With neither baseColumns nor a settings record, visibility stays as createGrid
                // left it.
                if (Object.Equals(this.objDataListInfo, null))
                {
                    return;
                }

                if (this.objDataListInfo.campi.Equals(""))
                {
                    foreach (DataGridViewColumn column in this.dataGridView.Columns)
                    {
                        if (column.DataPropertyName.Equals("ID"))
                        {
                            column.Visible = false;
                        }
                        else if (column.DataPropertyName.Equals("Pos"))
                        {
                            column.Visible = false;
                        }
                        else
                        {
                            column.Visible = true;
                        }

                    }

                }
                else
                {

                    string[] array = this.objDataListInfo.campi.Split(new char[] { ';', ',' });
                    for (int i = 1; i <= this.dataGridView.Columns.Count; i++)
                    {

                        bool bVisible = false;
                        for (int j = 1; j <= array.Length; j++)
                        {
                            if (array[j - 1].Equals(this.dataGridView.Columns[i - 1].HeaderText))
                            {
                                bVisible = true;
                                break;
                            }
                        }

                        /// non mostra colonna ID
                        if (this.dataGridView.Columns[i - 1].DataPropertyName.Equals("ID"))
                        {
                            this.dataGridView.Columns[i - 1].Visible = false;
                        }
                        else
                        {
                            this.dataGridView.Columns[i - 1].Visible = bVisible;

                        }

                    }

                }
            }

        }

        /// <summary>
        /// Reads ID from the DataRow behind the grid row and looks the object up by ID within this
        /// list's type. A null row gives null; a row not bound to a DataRowView makes the cast
        /// throw.
        /// </summary>
        public csiObject getObjectByDataView(DataGridViewRow gridviewrow)
        {
            if (Object.Equals(gridviewrow, null))
            {
                return null;
            }
            DataRowView dataRowView = (DataRowView)gridviewrow.DataBoundItem;
            int ID = Convert.ToInt32(dataRowView.Row["ID"]);
            return component.getObject(ot_type, "ID", ID.ToString(), false);

        }

        /// <summary>
        /// One object per selected row, in SelectedRows order; nothing selected gives null, not an
        /// empty array.
        /// </summary>
        public csiObject[] getObjectsByDataView(DataGridView gridview)
        {
            if (gridview.SelectedRows.Count == 0)
            {
                return null;
            }

            csiObject[] csiObjects = new csiObject[gridview.SelectedRows.Count];
            for (int i = 1; i <= gridview.SelectedRows.Count; i++)
            {
                DataRowView dataRowView = (DataRowView)gridview.SelectedRows[i - 1].DataBoundItem;
                int ID = Convert.ToInt32(dataRowView.Row["ID"]);
                csiObjects[i - 1] = component.getObject(ot_type, "ID", ID.ToString());
            }
            return csiObjects;

        }

        /// <summary>
        /// Sends action 181 once, then action 192 for each selected row with the grid row index
        /// plus 1, not the object ID.
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            this.component.ExecuteAction(this, 181, 0, 0, "");

            for (int a = this.dataGridView.SelectedRows.Count; a > 0; a--)
            {
                var dRow = this.dataGridView.SelectedRows[a - 1];
                /// nuovo elemento a partire dal filtro base
                this.component.ExecuteAction(this, 192, this.ot_type, dRow.Index + 1, "");

            }
        }

        /// <summary>
        /// Writes the selected rows as tab-separated lines with every cell, hidden ID and Pos
        /// included, in SelectedRows order; cells 7, Nome and 3.5 become "7\tNome\t3.5". Nothing
        /// selected leaves the clipboard untouched.
        /// </summary>
        private void CopyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewRow dataGridViewRow;
            DataGridViewCell dataGridViewCell;
            if (dataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            Clipboard.Clear();
            StringBuilder str = new StringBuilder();
            for (int rowIdx = 1; rowIdx <= this.dataGridView.SelectedRows.Count; rowIdx++)
            {
                string row = "";
                dataGridViewRow = this.dataGridView.SelectedRows[rowIdx - 1];
                for (int colIdx = 1; colIdx <= dataGridViewRow.Cells.Count; colIdx++)
                {
                    dataGridViewCell = dataGridViewRow.Cells[colIdx - 1];
                    row += dataGridViewCell.Value;

                    if (colIdx < dataGridViewRow.Cells.Count)
                    {
                        row += "\t";
                    }
                }
                str.AppendLine(row);
            }
            Clipboard.SetText(str.ToString());
        }

        private void CopyToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Action 181 is sent once before the per-row 192 calls. The same sequence runs when a
            // drag starts, which is what lets a later drop paste.
            component.ExecuteAction(this, 181, 0, 0, "");

            for (int a = this.dataGridView.SelectedRows.Count; a > 0; a--)
            {
                csiObj = getObjectByDataView(this.dataGridView.SelectedRows[a - 1]);
                component.ExecuteAction(this, 192, csiObj.csiType(), csiObj.ID, "");
            }
        }

        /// <summary>
        /// For each target parent left in the dialog's elements, clones every selected row, sets
        /// the child link column to that parent and adds the clone. The dialog starts with all
        /// combo entries, _ALL included; 2 targets and 3 selected rows add 6 objects.
        /// </summary>
        private void DuplicateElementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDuplicateElements f = new frmDuplicateElements();

            f.Text = "Duplica " + csiObj.objectListName() + " in:";

            f.elements = new string[this.ParentToolStripComboBox.Items.Count];
            this.ParentToolStripComboBox.Items.CopyTo(f.elements, 0);

            if (f.ShowDialog() == DialogResult.OK)
            {
                /// recupera la relazione verso il padre corrente
                string colChild = component.getObject(ot_type).csiParentRelation()[0];
                if (!Object.Equals(colChild, null) && !colChild.Equals(""))
                {

                    for (int i = 1; i <= f.elements.Length; i++)
                    {
                        /// si crea i duplicati
                        for (int a = this.dataGridView.SelectedRows.Count; a > 0; a--)
                        {

                            csiObject csiChild;
                            /// copia l'oggetto ed imposta la relaziona verso il padre
                            csiChild = getObjectByDataView(this.dataGridView.SelectedRows[a - 1]).clone();
                            csiChild.setVar(colChild, f.elements[i - 1]);

                            /// aggiunge l'oggetto al componente
                            component.addNewObject(csiChild);
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Sends action 170 with the type and ID of each selected row's object, from the end of
        /// SelectedRows back to the start.
        /// </summary>
        private void incollaFormatoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int a = this.dataGridView.SelectedRows.Count; a > 0; a--)
            {
                csiObj = getObjectByDataView(this.dataGridView.SelectedRows[a - 1]);
                component.ExecuteAction(this, 170, csiObj.csiType(), csiObj.ID, "");

            }

        }

        /// <summary>
        /// Sends action 191 for this type, the same call a drop on the grid makes.
        /// </summary>
        private void PasteElementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            component.ExecuteAction(this, 191, this.ot_type, 0, "");
        }


        /// <summary>
        /// Makes the same call as PasteElementToolStripMenuItem_Click.
        /// </summary>
        private void incollaComeGruppoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            component.ExecuteAction(this, 191, this.ot_type, 0, "");
        }

        private void NewToolStripButton_Click(object sender, EventArgs e)
        {

            newElement();
        }
        /// <summary>
        /// Hands the component, this type and baseFilter to csiTaskManager.newElement; the toolbar
        /// button and the Nuovo menu item both come here.
        /// </summary>
        public void newElement()
        {

            csiTaskManager.newElement(component, ot_type, this.baseFilter);
        }

        /// <summary>
        /// Reloads the settings record, stores the current geometry and sort in it, then opens it
        /// for editing as a type-302 object.
        /// </summary>
        private void OptionToolStripButton_Click(object sender, EventArgs e)
        {
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());
            if (!Object.Equals(objDataListInfo, null))
            {

                /// aggiorna geometria
                this.getData(objDataListInfo);

                csiActionCommand cmd = new csiActionCommand(component, this);

                cmd.EditObject(302, objDataListInfo.ID, "", false);

            }

        }

        private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshView();
        }

        private void OpenFTPToolStripButton_Click(object sender, EventArgs e)
        {

        }

        private void viewOptionToolStripButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends command 36 through switchCommand for this type.
        /// </summary>
        private void changeDefaultToolStripButton_Click(object sender, EventArgs e)
        {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 36;
            cmd.ot_type = ot_type;
            component.switchCommand(cmd);

        }

        private void FindToolStripButton_Click(object sender, EventArgs e)
        {
            this.search();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hands the sample object, this type and the current filter to
        /// edsCommandManager.exportData.
        /// </summary>
        private void ExportToolStripButton_Click(object sender, EventArgs e)
        {
            csiActionCommand actionCommand = new csiActionCommand(component, this);

            actionCommand.csiObj = csiObj;
            actionCommand.ot_type = ot_type;
            actionCommand.filter = this.filter;

            edsCommandManager.exportData(actionCommand);

        }

        private void UpToolStripButton_Click(object sender, EventArgs e)
        {
            logicUp();
        }
        /// <summary>
        /// Swaps the Pos values of the current row and the row above in the underlying data, e.g.
        /// Pos 4 and 3 become 3 and 4. The row only moves on screen when the view is sorted on Pos,
        /// and nothing happens on the first row. The (int) casts need Pos stored as Int32.
        /// </summary>
        public void logicUp()
        {
            if (this.dataGridView.CurrentRow != null && this.dataGridView.CurrentRow.Index > 0)
            {

                DataRowView currentRow = (DataRowView)this.dataGridView.Rows[this.dataGridView.CurrentRow.Index].DataBoundItem;
                DataRowView prevRow = (DataRowView)this.dataGridView.Rows[this.dataGridView.CurrentRow.Index - 1].DataBoundItem;

                if (!Object.Equals(currentRow, null) && !Object.Equals(prevRow, null))
                {
                    int temp = (int)currentRow["Pos"];
                    currentRow["Pos"] = (int)prevRow["Pos"];
                    prevRow["Pos"] = temp;
                }

            }
        }
        private void DownToolStripButton_Click(object sender, EventArgs e)
        {
            logicDown();
        }

        /// <summary>
        /// The mirror of logicUp: it swaps Pos with the row below and does nothing on the last row.
        /// </summary>
        public void logicDown()
        {
            if (this.dataGridView.CurrentRow != null
                && this.dataGridView.CurrentRow.Index < (this.dataGridView.RowCount - 1))
            {
                DataRowView currentRow = (DataRowView)this.dataGridView.Rows[this.dataGridView.CurrentRow.Index].DataBoundItem;
                DataRowView nextRow = (DataRowView)this.dataGridView.Rows[this.dataGridView.CurrentRow.Index + 1].DataBoundItem;
                if (!Object.Equals(currentRow, null) && !Object.Equals(nextRow, null))
                {
                    int temp = (int)currentRow["Pos"];
                    currentRow["Pos"] = (int)nextRow["Pos"];
                    nextRow["Pos"] = temp;
                }

            }
        }

        /// <summary>
        /// Asks the component to reload its external table for this type; Load shows the button
        /// only when IsExtDBTable is true.
        /// </summary>
        private void ReloadToolStripButton_Click(object sender, EventArgs e)
        {
            this.component.RefreshExtTable(this.ot_type);
        }

        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            csiActionCommand.exportExcel(this.component, this, ot_type);
        }

        private void propertyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditProperty();

        }

        /// <summary>
        /// Shows the sum, mean, min and max of the selected numeric cells and of string cells that
        /// parse as double; cells that do not parse are skipped. The output precision is the
        /// largest number of decimals seen, and any exponent form switches to "E" format, with
        /// decimals 100 marking that case.
        /// </summary>
        private void statisticheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView.SelectedCells.Count > 0)
            {
                int nCaptured = 0;
                double tot = 0.0;
                double max = 0.0;
                double min = 0.0;
                int decimals = 0;
                foreach (DataGridViewCell cell in dataGridView.SelectedCells)
                {
                    // A cell counts as numeric when its ValueType is Double or any type whose name
                    // starts with System.Int.
                    if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.StartsWith("System.Int"))
                    {
                        double value = 0;
                        String stringValue = cell.Value.ToString();

                        ///precisione 
                        int cdecimals = 0;
                        if (stringValue.ToUpper().Contains("E"))
                        {
                            cdecimals = 100;
                        }
                        else if (stringValue.Contains("."))
                        {
                            // Decimals are the characters after the first '.', e.g. "3.250" gives
                            // 3 and later the format "0.###".
                            int idx = stringValue.IndexOf(".") + 1;
                            
                            cdecimals = stringValue.Substring(idx).Length;
                        }


                        if (cdecimals > decimals) 
                            decimals = cdecimals;

                        //parse
                        if (double.TryParse(stringValue, out value))
                        {
                            tot += value;
                            // The first parsed value seeds both min and max, so a selection of
                            // negative numbers still reports the right bounds.
                            if (nCaptured == 0)
                            {
                                min = value;
                                max = value;
                            }
                            else
                            {
                                if (value < min)
                                    min = value;
                                if (value > max)
                                    max = value;
                            }

                            nCaptured++;
                        }
                    }
                    else if (cell.ValueType.FullName.Equals("System.String"))
                    {
                        double value = 0;

                        String stringValue = cell.Value.ToString();

                        ///precisione 
                        int cdecimals = 0;
                        // For strings an "E" counts as an exponent only when the whole text
                        // parses, so text such as "Euro" does not switch to E format.
                        if (stringValue.ToUpper().Contains("E") && double.TryParse(stringValue, out value))
                        {
                            cdecimals = 100;
                        }
                        else if (stringValue.Contains("."))
                        {
                            int idx = stringValue.IndexOf(".") + 1;

                            cdecimals = stringValue.Substring(idx).Length;
                        }


                        if (cdecimals > decimals)
                            decimals = cdecimals;

                        //parse
                        if (double.TryParse(stringValue, out value))
                        {
                            tot += value;
                            if (nCaptured == 0)
                            {
                                min = value;
                                max = value;
                            }
                            else
                            {
                                if (value < min)
                                    min = value;
                                if (value > max)
                                    max = value;
                            }

                            nCaptured++;
                        }
                    }
                }
                if (nCaptured > 0)
                {
                    // Example, with '.' as decimal separator: cells 2.5 and 4.5 give the format
                    // "0.#" and Somma=7 Media=3.5 Min=2.5 Max=4.5 over 2 elements.
                    double med = tot / nCaptured;
                    string strFormat = "0";
                    if (decimals == 100)
                    {
                        strFormat = "E";
                    }
                    else if (decimals > 0)
                    {
                        strFormat += ".";
                        for (int i = 1; i <= decimals; i++)
                        {
                            strFormat += "#";
                        }
                    }

                    
                    
                    MessageBox.Show("Somma=" + tot.ToString(strFormat) + " "
                        + "Media=" + med.ToString(strFormat) + " Min=" + min.ToString(strFormat) + " Max=" + max.ToString(strFormat),
                        "Statistiche su (" + nCaptured.ToString() + ") elementi");
                }
            }
        }

        /// <summary>
        /// Saves the geometry, clears the user filter in the settings record and refreshes; the
        /// relation and base filters stay in force.
        /// </summary>
        private void disattivaFiltroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());

            if (!Object.Equals(objDataListInfo, null))
            {
                /// aggiorna geometria
                this.getData(objDataListInfo);

                /// aggiorna il filtro utente
                this.objDataListInfo.filtro = "";
                RefreshView();
            }

        }

        private void filtroToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            this.setSelectionFilters();
        }

        /// <summary>
        /// Builds the five comparison filters from the selected cells in SelectedCells order,
        /// joining terms with AND. Example: a Double cell Prezzo showing 10 and a string cell Nome
        /// holding O'Neil give popupFilterE "Prezzo=10 AND Nome='O''Neil'" and popupFilterU
        /// "Prezzo&gt;10".
        /// </summary>
        public void setSelectionFilters()
        {
            int n = 0;
            // All five are reset each time the Filtro menu opens, so each item applies the filter
            // of the selection at that moment.
            this.popupFilterE = "";
            this.popupFilterUE = "";
            this.popupFilterLE = "";
            this.popupFilterU = "";
            this.popupFilterL = "";
            foreach (DataGridViewCell cell in dataGridView.SelectedCells)
            {
                // Only Double and Int16 cells get the numeric comparisons, and each such cell adds
                // a term to all five filters.
                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16"))
                {

                    if (!this.popupFilterE.Equals(""))
                    {
                        this.popupFilterE += " AND ";
                    }

                    // EditedFormattedValue is the displayed text, so a value changed by
                    // CellFormatting, for example by a converter, enters the filter as shown.
                    this.popupFilterE += cell.OwningColumn.DataPropertyName
                        + "=" + cell.EditedFormattedValue?.ToString();

                    n++;
                }

                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16"))
                {
                    if (!this.popupFilterUE.Equals(""))
                    {
                        this.popupFilterUE += " AND ";
                    }

                    this.popupFilterUE += cell.OwningColumn.DataPropertyName
                        + ">=" + cell.EditedFormattedValue?.ToString();

                    n++;
                }

                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16"))
                {
                    if (!this.popupFilterU.Equals(""))
                    {
                        this.popupFilterU += " AND ";
                    }

                    this.popupFilterU += cell.OwningColumn.DataPropertyName
                        + ">" + cell.EditedFormattedValue?.ToString();

                    n++;
                }

                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16"))
                {
                    if (!this.popupFilterLE.Equals(""))
                    {
                        this.popupFilterLE += " AND ";
                    }

                    this.popupFilterLE += cell.OwningColumn.DataPropertyName
                        + "<=" + cell.EditedFormattedValue?.ToString();

                    n++;
                }

                if (cell.ValueType.FullName.Equals("System.Double") || cell.ValueType.FullName.Equals("System.Int16"))
                {
                    if (!this.popupFilterL.Equals(""))
                    {
                        this.popupFilterL += " AND ";
                    }

                    this.popupFilterL += cell.OwningColumn.DataPropertyName
                        + "<" + cell.EditedFormattedValue?.ToString();

                    n++;
                }

                if (cell.ValueType.FullName.Equals("System.String"))
                {
                    if (!this.popupFilterE.Equals(""))
                    {
                        this.popupFilterE += " AND ";
                    }

                    // String cells go only into the equality filter and use the raw Value, not the
                    // displayed text, in quotes with inner quotes doubled.
                    this.popupFilterE += cell.OwningColumn.DataPropertyName
                        + "=" + "'" + cell.Value?.ToString().Replace("'", "''") + "'";

                    n++;
                }


            }

            // The built filters become the tooltips of the matching items, so each filter can be
            // read before it is chosen.
            attivaFiltroToolStripMenuItem.ToolTipText = this.popupFilterE;
            FiltroUEToolStripMenuItem1.ToolTipText = this.popupFilterUE;
            filtroLEToolStripMenuItem1.ToolTipText = this.popupFilterLE;
            FiltroUToolStripMenuItem1.ToolTipText = this.popupFilterU;
            filtroLToolStripMenuItem.ToolTipText = this.popupFilterL;


        }


        /// <summary>
        /// Saves the geometry and replaces the user filter with popupFilterE, then refreshes; the
        /// previous user filter is replaced, not combined.
        /// </summary>
        private void attivaFiltroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());

            if (!Object.Equals(objDataListInfo, null))
            {
                /// aggiorna geometria
                this.getData(objDataListInfo);

                this.objDataListInfo.filtro = this.popupFilterE;
                RefreshView();
            }


        }

        /// <summary>
        /// Same steps as the "Filtro =" item, with popupFilterUE (&gt;=).
        /// </summary>
        private void FiltroUEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());

            if (!Object.Equals(objDataListInfo, null))
            {
                /// aggiorna geometria
                this.getData(objDataListInfo);

                this.objDataListInfo.filtro = this.popupFilterUE;
                RefreshView();
            }


        }

        /// <summary>
        /// Same steps, with popupFilterLE (&lt;=).
        /// </summary>
        private void filtroLEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());

            if (!Object.Equals(objDataListInfo, null))
            {
                /// aggiorna geometria
                this.getData(objDataListInfo);

                this.objDataListInfo.filtro = this.popupFilterLE;
                RefreshView();
            }

        }

        /// <summary>
        /// Same steps, with popupFilterU (&gt;).
        /// </summary>
        private void FiltroUToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());

            if (!Object.Equals(objDataListInfo, null))
            {
                /// aggiorna geometria
                this.getData(objDataListInfo);

                this.objDataListInfo.filtro = this.popupFilterU;
                RefreshView();
            }

        }

        /// <summary>
        /// Same steps, with popupFilterL (&lt;).
        /// </summary>
        private void filtroLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.objDataListInfo = (csiDataListInfo)component.getObject(302, "objType", ot_type.ToString());

            if (!Object.Equals(objDataListInfo, null))
            {
                /// aggiorna geometria
                this.getData(objDataListInfo);

                this.objDataListInfo.filtro = this.popupFilterL;
                RefreshView();
            }
        }

        /// <summary>
        /// Passes the current flag to disableList, then flips it, so successive clicks alternate
        /// the value sent.
        /// </summary>
        private void ActivateAllToolStripButton_Click(object sender, EventArgs e)
        {
            component.disableList(this.ot_type, this.bDisabled);
            this.bDisabled = !this.bDisabled;
        }

        /// <summary>
        /// Localizes the clicked row's object in the other views, then makes it current by its
        /// index, without the +1 that the Elementi command adds. Any exception ends the handler
        /// silently before that update.
        /// </summary>
        private void dataGridView_Click(object sender, EventArgs e)
        {
            try
            {
                csiObj = getObjectByDataView(this.dataGridView.CurrentRow);
                if (!Object.Equals(csiObj, null))
                {
                    /// aggiorna le viste come selezionate
                    csiActionCommand.Localize(component, this, csiObj.csiType(), csiObj.ID, false);

                }
            }
            catch
            {
                return;
            }
            if (!Object.Equals(csiObj, null))
            {
                /// aggiorna l'oggetto corrente
                component.setCurrentObject(csiObj.csiType(), csiObj.index);
            }

        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Updates the count in the caption. When the grid becomes empty the action strip is
        /// rebuilt from the index-0 object, because SelectionChanged only rebuilds while a row is
        /// selected.
        /// </summary>
        private void dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // aggiorna titolo dinamicamente
            UpdateTitle();
            if (this.dataGridView.Rows.Count == 0)
            {
                makeActionCommands();
            }
        }

        /// <summary>
        /// Turns each displayed value of a property column into text: null becomes "(null)", a
        /// DateTime its short date, and properties with an edsLibraryDoubleConverter or
        /// edsBooleanConverter attribute go through that converter. Columns whose property csiObj
        /// lacks keep the grid's own formatting.
        /// </summary>
        void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            // Nothing is formatted until a sample object exists.
            if (Object.Equals(csiObj, null))
            {
                return;

            }

            string name = this.dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            if (csiObj.getPropertyIndex(name) == -1)
            {
                return;

            }

            string val = "(null)";
            if (!Object.Equals(e.Value, null))
            {
                if (e.Value.GetType().FullName.Equals("System.DateTime"))
                {
                    val = ((DateTime)e.Value).ToShortDateString();
                }
                else
                {
                    val = e.Value.ToString();
                }
            }
            string converter = csiObj.getConverterAttribute(name);
            if (!Object.Equals(converter, null))
            {
                if (converter.Contains("edsLibraryDoubleConverter"))
                {
                    // getDec gives the property's number of decimals, passed with the text to the
                    // converter.
                    int n = csiObj.getDec(name);
                    val = edsLibraryDoubleConverter.ConvertTo(name, val, n);

                }
                else if (converter.Contains("edsBooleanConverter"))
                {
                    val = edsBooleanConverter.ConvertTo(name, val);
                }
            }
            e.Value = val;

        }



        /// <summary>
        /// Only in editable lists and on writable properties of csiObj: for the primary key column
        /// checkPrimaryKey tests the typed text, and a failure shows the key and cancels, which
        /// keeps the user in the cell.
        /// </summary>
        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (this.bRO)
            {
                return;
            }

            if (Object.Equals(csiObj, null))
            {
                return;

            }

            string name = this.dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            int idx = csiObj.getPropertyIndex(name);
            if (idx == -1)
            {
                return;
            }
            // isReadOnlyProperty takes a 1-based index while getPropertyIndex gives a 0-based one,
            // hence idx + 1.
            if (csiObj.isReadOnlyProperty(idx + 1) == true)
            {
                return;
            }

            if (name.Equals(csiObj.primaryKey()))
            {

                if (csiObj.checkPrimaryKey(name, Convert.ToString(e.FormattedValue)) == false)
                {
                    csiObj.showPrimaryKey(name);
                    e.Cancel = true;
                }
            }

        }

        /// <summary>
        /// Tells the component to update its views for csiObj using the refresh attribute of the
        /// changed property; read-only lists and columns csiObj does not have are skipped.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.bRO)
            {
                return;
            }

            if (Object.Equals(csiObj, null))
            {
                return;

            }

            string name = this.dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            int idx = csiObj.getPropertyIndex(name);
            if (idx == -1)
            {
                return;

            }
            this.component.UpdateViews(csiObj, csiObj.getRefreshAttribute(name), false);

        }

        /// <summary>
        /// Outside select mode a double click opens the properties through EditProperty.
        /// </summary>
        private void dataGridView_DoubleClick(object sender, EventArgs e)
        {
            if (!this.bSelectMode)
            {
                EditProperty();
            }
            else
            {
                // In select mode a double click with no current row does nothing.
                if (!Object.Equals(this.dataGridView.CurrentRow, null))
                {
                    csiObj = getObjectByDataView(this.dataGridView.CurrentRow);
                    this.component.setCurrentObject(csiObj.csiType(), csiObj.index);
                    this.Close();
                }

            }
        }

        /// <summary>
        /// Acts only with more than one selected row: the modifiable objects go, as "type.ID"
        /// strings, into the selection "l1" for action 178, and a warning is shown when none
        /// qualify. A single selection does nothing.
        /// </summary>
        private void ModifyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dataGridView.SelectedRows.Count > 1)
            {
                /// mostra proprietà per                 
                List<string> selections = new List<string>();
                /// in ordine inverso
                for (int i = this.dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    /// prova il comando su ciascuna riga
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[i - 1]);
                    if (this.component.canModifyObject(csiObj.csiType()))
                    {
                        selections.Add(csiObj.csiType().ToString() + "." + csiObj.ID.ToString());
                    }
                }
                if (selections.Count == 0)
                {
                    MessageBox.Show("Impossibile modificare gli oggetti selezionati", "Avvertenza");
                }
                else
                {
                    component.addSelection("l1", selections);
                    component.ExecuteAction(this, 178, 0, 0, "l1");
                }
            }
        }

        private void RemoveToolStripButton_Click(object sender, EventArgs e)
        {
            removeElement();
        }

        public int getMode()
        {
            return this.mode;
        }

        /// <summary>Takes back the last cell edit of the list (the list keeps its last 10).</summary>
        public void undo()
        {
            // The grid is repainted only when the undo list reports that an edit was taken back.
            if (context.undoList.undo()) this.dataGridView.Refresh();
        }

        /// <summary>Makes again the last cell edit taken back.</summary>
        public void redo()
        {
            // Likewise, repainted only when an edit was made again.
            if (context.undoList.redo()) this.dataGridView.Refresh();
        }

        /// <summary>
        /// Set at CellBeginEdit and used up at the next end of edit.
        /// </summary>
        private csiObject editObj = null;
        private object editValue = null;

        // The object and value of the cell the user starts editing, so that the edit can be taken back.
        private void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            editObj = getObjectByDataView(this.dataGridView.Rows[e.RowIndex]);
            // The old value is read from the object as the edit starts; with no object it is null
            // and nothing gets recorded later.
            editValue = editObj == null ? null : editObj.getVar(this.dataGridView.Columns[e.ColumnIndex].DataPropertyName);
        }

        // A cell edit that changed the value goes on the list's undo list.
        private void recordCellEdit(object sender, DataGridViewCellEventArgs e)
        {
            csiObject obj = editObj;
            // Cleared before anything else, so one begin matches at most one recorded edit and an
            // end without a begin records nothing.
            editObj = null;
            if (obj == null) return;
            string name = this.dataGridView.Columns[e.ColumnIndex].DataPropertyName;
            object oldValue = editValue;
            object newValue = obj.getVar(name);
            // Equal values, by object.Equals, push nothing; typing 5 over 5 leaves the undo list
            // as it was.
            if (object.Equals(oldValue, newValue)) return;
            // The two closures capture obj, name and both values, so they act on that object even
            // after csiObj has moved on.
            context.undoList.push(name, () => obj.setVar(name, oldValue), () => obj.setVar(name, newValue));
        }

        /// <summary>
        /// Several rows: confirm, then for each selected object ask the object's canRemove and then
        /// the component's. Objects refused outright are counted and skipped; the others, including
        /// those whose check only sets bQuery, are removed from drawing and from the component. A
        /// single row is decided by edsUtility.canRemove.
        /// </summary>
        public void removeElement()
        {
            if (this.dataGridView.SelectedRows.Count > 1)
            {
                /// chiede se cancellare 

                if (MessageBox.Show("Sei sicuro di voler eliminare " + dataGridView.SelectedRows.Count.ToString() + " oggetti?",
                "Conferma eliminazione", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                int n = 0;
                csiCheck check = null;

                this.UseWaitCursor = true;

                /// controllo accoppiamenti dal basso verso l'alto
                csiObject[] objs = getObjectsByDataView(dataGridView);
                for (int i = 1; i <= objs.Length; i++)
                {
                    // The component's canRemove is asked only when the object's own check does not
                    // refuse outright.
                    check = objs[i - 1].canRemove();
                    if (check.bResult == false && check.bQuery == false)
                    {
                        n++;
                    }
                    else
                    {
                        check = component.canRemove(objs[i - 1]);
                        if (check.bResult == false && check.bQuery == false)
                        {
                            n++;
                        }
                        else
                        {
                            objs[i - 1].removeFromDraw();
                            component.removeObject(objs[i - 1].csiType(), objs[i - 1].ID);
                        }
                    }

                }
                this.UseWaitCursor = false;

            }
            else
            {
                csiObj = getObjectByDataView(this.dataGridView.CurrentRow);
                if (!Object.Equals(csiObj, null))
                {
                    if (edsUtility.canRemove(component, csiObj))
                    {
                        csiObj.removeFromDraw();
                        component.removeObject(ot_type, csiObj.ID);
                    }
                }
            }
            // The grid is repainted whatever the outcome.
            dataGridView.Refresh();

        }

        private void TagsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            onTags();
        }

        /// <summary>
        /// Gathers the selected objects the component lets you modify and opens frmTags on them as
        /// a modal dialog, or shows a warning when none qualify.
        /// </summary>
        public void onTags()
        {
            if (this.dataGridView.SelectedRows.Count > 0)
            {
                /// mostra proprietà per                 
                List<csiObject> selections = new List<csiObject>();
                /// in ordine inverso
                for (int i = this.dataGridView.SelectedRows.Count; i > 0; i--)
                {
                    /// prova il comando su ciascuna riga
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[i - 1]);
                    if (this.component.canModifyObject(csiObj.csiType()))
                    {
                        selections.Add(csiObj);

                        string tags = csiObj.getVarS("Tags");

                    }
                }
                if (selections.Count == 0)
                {
                    MessageBox.Show("Impossibile modificare gli oggetti selezionati", "Avvertenza");
                }
                else
                {
                    frmTags tags = new frmTags();
                    tags.objs = selections.ToArray();
                    tags.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Rebuilds the action strip whenever at least one row is selected; an empty selection
        /// keeps the last strip until the grid runs out of rows.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (this.dataGridView.SelectedRows.Count > 0)
            {
                makeActionCommands();
            }
        }

        /// <summary>
        /// With exactly one selected cell, copies csiObj's link name, a dot and that column's
        /// property, e.g. "X.Prezzo". The object is csiObj as last set elsewhere, not read from the
        /// cell's row.
        /// </summary>
        private void CopyLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dataGridView.SelectedCells.Count == 1 && this.csiObj != null)
            {
                int col = this.dataGridView.SelectedCells[0].ColumnIndex;
                if (col >= 0 && col < this.dataGridView.Columns.Count)
                {
                    string prop = this.dataGridView.Columns[col].DataPropertyName;
                    Clipboard.Clear();
                    Clipboard.SetText(this.csiObj.getLinkName() + "." + prop);
                }
            }
        }

        /// <summary>
        /// F1 on the grid opens help\app.datalist.htm under component.edsPath.
        /// </summary>
        private void dataGridView_HelpRequested(System.Object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

            showHelp();


        }

        /// <summary>
        /// Shows the list help for csiObj; Load enables the button only when list or object help
        /// exists.
        /// </summary>
        private void HelpToolStripButton_Click(System.Object sender, System.EventArgs e)
        {
            component.showListHelp(csiObj);

        }

        private void showHelp()
        {
            (new csiActionCommand(component, this)).ShowHelp(component.edsPath + "\\help\\app.datalist.htm");
        }


        private void frmDataGridEditor_HelpRequested(System.Object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            showHelp();

        }

        /// <summary>
        /// Opens help\app.datalist.html under edsPath through the static ShowHelp, passing the
        /// button as sender.
        /// </summary>
        private void CHelpToolStripButton_Click(object sender, EventArgs e)
        {
            csiActionCommand.ShowHelp(component, sender, component.edsPath + "\\help\\app.datalist.html");

        }

        /// <summary>
        /// Handling the event, even with an empty body, keeps the grid from showing its own error
        /// dialog; the error is ignored.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            /// sopprime l'errore 

        }

        /// <summary>
        /// Detaches the grid while edsCommandManager imports data for this type and sample object,
        /// then attaches it again.
        /// </summary>
        private void LoadToolStripButton_Click(object sender, EventArgs e)
        {
            this.suspendData();
            edsCommandManager.importData(new csiActionCommand(component, this) { ot_type = ot_type, csiObj = csiObj });
            this.resumeData();
        }

        private void XmlWriteToolStripButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gestisce il drag e drop delle righe
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                && dragBoxFromMouseDown != Rectangle.Empty
                && !dragBoxFromMouseDown.Contains(e.X, e.Y)
                )
            {
                /// inserisce le operazoni di copia anche nell'app
                component.ExecuteAction(this, 181, 0, 0, "");

                // A drag queues the selection as a copy, so a drop can paste it through action
                // 191.
                for (int a = this.dataGridView.SelectedRows.Count; a > 0; a--)
                {
                    csiObj = getObjectByDataView(this.dataGridView.SelectedRows[a - 1]);
                    component.ExecuteAction(this, 192, csiObj.csiType(), csiObj.ID, "");
                }

                // Proceed with the drag and drop, passing in the list item.
                DragDropEffects dropEffect = this.dataGridView.DoDragDrop((DataGridViewRow)this.dataGridView.Rows[rowIndexFromMouseDown], DragDropEffects.Copy);

            }
        }


        private void dataGridView_MouseDown(object sender, MouseEventArgs e)
        {

            // Get the index of the item the mouse is below.
            rowIndexFromMouseDown = this.dataGridView.HitTest(e.X, e.Y).RowIndex;
            // A press on a header or on empty space gives RowIndex -1.
            if (rowIndexFromMouseDown != -1)
            {
                // Remember the point where the mouse down occurred. 
                // The DragSize indicates the size that the mouse can move 
                // before a drag event should be started.                
                Size dragSize = SystemInformation.DragSize;

                ///  Create a rectangle using the DragSize, with the mouse position being
                // at the center of the rectangle.
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
                // Reset the rectangle if the mouse is not over an item in the ListBox.
                dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Every drag over the grid is offered as a copy, whatever it carries.
        /// </summary>
        private void dataGridView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;


        }

        private void dataGridView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Only a DataGridViewRow payload, such as the one MouseMove sends, leads to a
                // paste; any exception during it is swallowed.
                if (e.Data.GetDataPresent(typeof(DataGridViewRow)))
                {
                    // The mouse locations are relative to the screen, so they must be 
                    // converted to client coordinates.

                    Point xy = this.dataGridView.PointToClient(new Point(e.X, e.Y));

                    // The dropped row is only checked for null. What gets pasted is the copy
                    // queued when the drag started.
                    if (e.Effect == DragDropEffects.Copy)
                    {
                        DataGridViewRow dRow = (DataGridViewRow)e.Data.GetData(typeof(DataGridViewRow));
                        if (dRow != null)
                        {
                            component.ExecuteAction(this, 191, this.ot_type, 0, "");
                        }
                    }

                }
            }
            catch (System.Exception)
            {

            }
        }

        private void frmDataGridEditor_Enter(object sender, EventArgs e)
        {

        }

        private void dataGridView_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposing the designer container also disposes bindingSource, bindingNavigator and
        /// contextMenuStrip, which were created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the navigator in the top panel holds the navigation items and all
        /// custom buttons, ActionToolStrip sits in the bottom panel, and the grid fills the content
        /// panel with the context menu attached. The grid does not let the user add rows but lets
        /// columns be reordered, and F5 on Aggiorna runs RefreshView. The constructor adds
        /// CellBeginEdit and the second CellEndEdit handler after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataGridEditor));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.bindingNavigator = new BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new ToolStripButton();
            this.bindingSource = new BindingSource(this.components);
            this.bindingNavigatorCountItem = new ToolStripLabel();
            this.bindingNavigatorDeleteItem = new ToolStripButton();
            this.CHelpToolStripButton = new ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new ToolStripButton();
            this.bindingNavigatorSeparator = new ToolStripSeparator();
            this.bindingNavigatorPositionItem = new ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new ToolStripButton();
            this.bindingNavigatorMoveLastItem = new ToolStripButton();
            this.bindingNavigatorSeparator2 = new ToolStripSeparator();
            this.NewToolStripButton = new ToolStripButton();
            this.RemoveToolStripButton = new ToolStripButton();
            this.changeDefaultToolStripButton = new ToolStripButton();
            this.OptionToolStripButton = new ToolStripButton();
            this.PrintToolStripButton = new ToolStripButton();
            this.HelpToolStripButton = new ToolStripButton();
            this.ParentToolStripComboBox = new ToolStripComboBox();
            this.LoadToolStripButton = new ToolStripButton();
            this.OpenFTPToolStripButton = new ToolStripButton();
            this.viewOptionToolStripButton = new ToolStripButton();
            this.FindToolStripButton = new ToolStripButton();
            this.XmlWriteToolStripButton = new ToolStripButton();
            this.XMLDataEditToolStripButton = new ToolStripButton();
            this.ActivateAllToolStripButton = new ToolStripButton();
            this.ExportToolStripButton = new ToolStripButton();
            this.UpToolStripButton = new ToolStripButton();
            this.DownToolStripButton = new ToolStripButton();
            this.ReloadToolStripButton = new ToolStripButton();
            this.btnExportExcel = new ToolStripButton();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.propertyToolStripMenuItem = new ToolStripMenuItem();
            this.ModifyToolStripMenuItem = new ToolStripMenuItem();
            this.NewObjectToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.CopyToolStripMenuItem = new ToolStripMenuItem();
            this.CopyToClipboardToolStripMenuItem = new ToolStripMenuItem();
            this.DuplicateElementsToolStripMenuItem = new ToolStripMenuItem();
            this.PasteToolStripMenuItem = new ToolStripMenuItem();
            this.PasteElementToolStripMenuItem = new ToolStripMenuItem();
            this.incollaFormatoToolStripMenuItem = new ToolStripMenuItem();
            this.incollaComeGruppoToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.associaStripMenuItem = new ToolStripMenuItem();
            this.filtroToolStripMenuItem = new ToolStripMenuItem();
            this.disattivaFiltroToolStripMenuItem = new ToolStripMenuItem();
            this.attivaFiltroToolStripMenuItem = new ToolStripMenuItem();
            this.FiltroUEToolStripMenuItem1 = new ToolStripMenuItem();
            this.FiltroUToolStripMenuItem1 = new ToolStripMenuItem();
            this.filtroLEToolStripMenuItem1 = new ToolStripMenuItem();
            this.filtroLToolStripMenuItem = new ToolStripMenuItem();
            this.TagsToolStripMenuItem = new ToolStripMenuItem();
            this.CopyLinkToolStripMenuItem = new ToolStripMenuItem();
            this.statisticheToolStripMenuItem = new ToolStripMenuItem();
            this.impostaComeCorrenteToolStripMenuItem = new ToolStripMenuItem();
            this.UpdateToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.azioniToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.elementiToolStripMenuItem = new ToolStripMenuItem();
            this.openFileDialog1 = new OpenFileDialog();
            this.toolStripContainer = new ToolStripContainer();
            this.ActionToolStrip = new ToolStrip();
            this.dataGridView = new DataGridView();
            this.saveFileDialog1 = new SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).BeginInit();
            this.bindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingNavigator
            // 
            this.bindingNavigator.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindingNavigator.BindingSource = this.bindingSource;
            this.bindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigator.DeleteItem = this.bindingNavigatorDeleteItem;
            this.bindingNavigator.Dock = DockStyle.None;
            this.bindingNavigator.ImageScalingSize = new Size(20, 20);
            this.bindingNavigator.Items.AddRange(new ToolStripItem[] {
            this.CHelpToolStripButton,
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorAddNewItem,
            this.NewToolStripButton,
            this.RemoveToolStripButton,
            this.changeDefaultToolStripButton,
            this.OptionToolStripButton,
            this.bindingNavigatorDeleteItem,
            this.PrintToolStripButton,
            this.HelpToolStripButton,
            this.ParentToolStripComboBox,
            this.LoadToolStripButton,
            this.OpenFTPToolStripButton,
            this.viewOptionToolStripButton,
            this.FindToolStripButton,
            this.XmlWriteToolStripButton,
            this.XMLDataEditToolStripButton,
            this.ActivateAllToolStripButton,
            this.ExportToolStripButton,
            this.UpToolStripButton,
            this.DownToolStripButton,
            this.ReloadToolStripButton,
            this.btnExportExcel});
            this.bindingNavigator.Location = new Point(3, 0);
            this.bindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigator.Name = "bindingNavigator";
            this.bindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigator.Size = new Size(776, 27);
            this.bindingNavigator.TabIndex = 0;
            this.bindingNavigator.Text = "bindingNavigator1";
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorAddNewItem.Image = ((Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorAddNewItem.Size = new Size(24, 24);
            this.bindingNavigatorAddNewItem.Text = "Aggiungi nuovo";
            this.bindingNavigatorAddNewItem.Visible = false;
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new Size(34, 24);
            this.bindingNavigatorCountItem.Text = "di {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Numero totale di elementi";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Image = ((Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new Size(24, 24);
            this.bindingNavigatorDeleteItem.Text = "Elimina";
            this.bindingNavigatorDeleteItem.Visible = false;
            // 
            // CHelpToolStripButton
            // 
            this.CHelpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.CHelpToolStripButton.Image = ((Image)(resources.GetObject("CHelpToolStripButton.Image")));
            this.CHelpToolStripButton.ImageTransparentColor = Color.Magenta;
            this.CHelpToolStripButton.Name = "CHelpToolStripButton";
            this.CHelpToolStripButton.Size = new Size(23, 24);
            this.CHelpToolStripButton.Text = "?";
            this.CHelpToolStripButton.ToolTipText = "Come si utilizza la lista";
            this.CHelpToolStripButton.Click += new EventHandler(this.CHelpToolStripButton_Click);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new Size(24, 24);
            this.bindingNavigatorMoveFirstItem.Text = "Sposta in prima posizione";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new Size(24, 24);
            this.bindingNavigatorMovePreviousItem.Text = "Sposta indietro";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new Size(6, 27);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Posizione";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Font = new Font("Segoe UI", 9F);
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new Size(50, 21);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Posizione corrente";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new Size(6, 27);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new Size(24, 24);
            this.bindingNavigatorMoveNextItem.Text = "Sposta avanti";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new Size(24, 24);
            this.bindingNavigatorMoveLastItem.Text = "Sposta in ultima posizione";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new Size(6, 27);
            // 
            // NewToolStripButton
            // 
            this.NewToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.NewToolStripButton.Image = ((Image)(resources.GetObject("NewToolStripButton.Image")));
            this.NewToolStripButton.ImageTransparentColor = Color.Magenta;
            this.NewToolStripButton.Name = "NewToolStripButton";
            this.NewToolStripButton.Size = new Size(24, 24);
            this.NewToolStripButton.ToolTipText = "Nuovo elemento";
            this.NewToolStripButton.Click += new EventHandler(this.NewToolStripButton_Click);
            // 
            // RemoveToolStripButton
            // 
            this.RemoveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.RemoveToolStripButton.Image = global::melnoMex.Properties.Resources.cancel;
            this.RemoveToolStripButton.ImageTransparentColor = Color.Magenta;
            this.RemoveToolStripButton.Name = "RemoveToolStripButton";
            this.RemoveToolStripButton.Size = new Size(24, 24);
            this.RemoveToolStripButton.Text = "Elimina";
            this.RemoveToolStripButton.Click += new EventHandler(this.RemoveToolStripButton_Click);
            // 
            // changeDefaultToolStripButton
            // 
            this.changeDefaultToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.changeDefaultToolStripButton.Image = ((Image)(resources.GetObject("changeDefaultToolStripButton.Image")));
            this.changeDefaultToolStripButton.ImageTransparentColor = Color.Magenta;
            this.changeDefaultToolStripButton.Name = "changeDefaultToolStripButton";
            this.changeDefaultToolStripButton.Size = new Size(24, 24);
            this.changeDefaultToolStripButton.Text = "Cambia valori di default per il nuovo elemento";
            this.changeDefaultToolStripButton.Click += new EventHandler(this.changeDefaultToolStripButton_Click);
            // 
            // OptionToolStripButton
            // 
            this.OptionToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.OptionToolStripButton.Image = ((Image)(resources.GetObject("OptionToolStripButton.Image")));
            this.OptionToolStripButton.ImageTransparentColor = Color.Magenta;
            this.OptionToolStripButton.Name = "OptionToolStripButton";
            this.OptionToolStripButton.Size = new Size(24, 24);
            this.OptionToolStripButton.ToolTipText = "Impostazioni lista";
            this.OptionToolStripButton.Click += new EventHandler(this.OptionToolStripButton_Click);
            // 
            // PrintToolStripButton
            // 
            this.PrintToolStripButton.CheckOnClick = true;
            this.PrintToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.PrintToolStripButton.Image = global::melnoMex.Properties.Resources.print_16x16x32b;
            this.PrintToolStripButton.ImageScaling = ToolStripItemImageScaling.None;
            this.PrintToolStripButton.ImageTransparentColor = Color.Magenta;
            this.PrintToolStripButton.Name = "PrintToolStripButton";
            this.PrintToolStripButton.Size = new Size(23, 24);
            this.PrintToolStripButton.Text = "...";
            this.PrintToolStripButton.ToolTipText = "Stampa lista";
            this.PrintToolStripButton.Click += new EventHandler(this.PrintToolStripButton_Click);
            // 
            // HelpToolStripButton
            // 
            this.HelpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.HelpToolStripButton.Image = ((Image)(resources.GetObject("HelpToolStripButton.Image")));
            this.HelpToolStripButton.ImageTransparentColor = Color.Magenta;
            this.HelpToolStripButton.Name = "HelpToolStripButton";
            this.HelpToolStripButton.Size = new Size(24, 24);
            this.HelpToolStripButton.ToolTipText = "Help";
            this.HelpToolStripButton.Click += new EventHandler(this.HelpToolStripButton_Click);
            // 
            // ParentToolStripComboBox
            // 
            this.ParentToolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ParentToolStripComboBox.Name = "ParentToolStripComboBox";
            this.ParentToolStripComboBox.Size = new Size(180, 27);
            this.ParentToolStripComboBox.SelectedIndexChanged += new EventHandler(this.ParentToolStripComboBox_SelectedIndexChanged);
            // 
            // LoadToolStripButton
            // 
            this.LoadToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.LoadToolStripButton.Image = ((Image)(resources.GetObject("LoadToolStripButton.Image")));
            this.LoadToolStripButton.ImageTransparentColor = Color.Magenta;
            this.LoadToolStripButton.Name = "LoadToolStripButton";
            this.LoadToolStripButton.Size = new Size(24, 24);
            this.LoadToolStripButton.Text = "Importa dati";
            this.LoadToolStripButton.Click += new EventHandler(this.LoadToolStripButton_Click);
            // 
            // OpenFTPToolStripButton
            // 
            this.OpenFTPToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.OpenFTPToolStripButton.Image = ((Image)(resources.GetObject("OpenFTPToolStripButton.Image")));
            this.OpenFTPToolStripButton.ImageTransparentColor = Color.Magenta;
            this.OpenFTPToolStripButton.Name = "OpenFTPToolStripButton";
            this.OpenFTPToolStripButton.Size = new Size(24, 24);
            this.OpenFTPToolStripButton.Text = "Importa da web";
            this.OpenFTPToolStripButton.Click += new EventHandler(this.OpenFTPToolStripButton_Click);
            // 
            // viewOptionToolStripButton
            // 
            this.viewOptionToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.viewOptionToolStripButton.Image = ((Image)(resources.GetObject("viewOptionToolStripButton.Image")));
            this.viewOptionToolStripButton.ImageTransparentColor = Color.Magenta;
            this.viewOptionToolStripButton.Name = "viewOptionToolStripButton";
            this.viewOptionToolStripButton.Size = new Size(24, 24);
            this.viewOptionToolStripButton.ToolTipText = "Opzioni di visualizzazione oggetto";
            this.viewOptionToolStripButton.Click += new EventHandler(this.viewOptionToolStripButton_Click);
            // 
            // FindToolStripButton
            // 
            this.FindToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.FindToolStripButton.Image = ((Image)(resources.GetObject("FindToolStripButton.Image")));
            this.FindToolStripButton.ImageTransparentColor = Color.Magenta;
            this.FindToolStripButton.Name = "FindToolStripButton";
            this.FindToolStripButton.Size = new Size(24, 24);
            this.FindToolStripButton.Text = "Cerca";
            this.FindToolStripButton.Click += new EventHandler(this.FindToolStripButton_Click);
            // 
            // XmlWriteToolStripButton
            // 
            this.XmlWriteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.XmlWriteToolStripButton.Image = ((Image)(resources.GetObject("XmlWriteToolStripButton.Image")));
            this.XmlWriteToolStripButton.ImageTransparentColor = Color.Magenta;
            this.XmlWriteToolStripButton.Name = "XmlWriteToolStripButton";
            this.XmlWriteToolStripButton.Size = new Size(24, 24);
            this.XmlWriteToolStripButton.Text = "Esporta in HTML";
            this.XmlWriteToolStripButton.Visible = false;
            this.XmlWriteToolStripButton.Click += new EventHandler(this.XmlWriteToolStripButton_Click);
            // 
            // XMLDataEditToolStripButton
            // 
            this.XMLDataEditToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.XMLDataEditToolStripButton.Image = ((Image)(resources.GetObject("XMLDataEditToolStripButton.Image")));
            this.XMLDataEditToolStripButton.ImageTransparentColor = Color.Magenta;
            this.XMLDataEditToolStripButton.Name = "XMLDataEditToolStripButton";
            this.XMLDataEditToolStripButton.Size = new Size(24, 24);
            this.XMLDataEditToolStripButton.Text = "HTML singolo";
            this.XMLDataEditToolStripButton.Visible = false;
            this.XMLDataEditToolStripButton.Click += new EventHandler(this.toolStripButton1_Click);
            // 
            // ActivateAllToolStripButton
            // 
            this.ActivateAllToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ActivateAllToolStripButton.Image = ((Image)(resources.GetObject("ActivateAllToolStripButton.Image")));
            this.ActivateAllToolStripButton.ImageTransparentColor = Color.Magenta;
            this.ActivateAllToolStripButton.Name = "ActivateAllToolStripButton";
            this.ActivateAllToolStripButton.Size = new Size(24, 24);
            this.ActivateAllToolStripButton.Click += new EventHandler(this.ActivateAllToolStripButton_Click);
            // 
            // ExportToolStripButton
            // 
            this.ExportToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ExportToolStripButton.Image = ((Image)(resources.GetObject("ExportToolStripButton.Image")));
            this.ExportToolStripButton.ImageTransparentColor = Color.Magenta;
            this.ExportToolStripButton.Name = "ExportToolStripButton";
            this.ExportToolStripButton.Size = new Size(24, 24);
            this.ExportToolStripButton.Text = "Esporta dati";
            this.ExportToolStripButton.Click += new EventHandler(this.ExportToolStripButton_Click);
            // 
            // UpToolStripButton
            // 
            this.UpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.UpToolStripButton.Image = ((Image)(resources.GetObject("UpToolStripButton.Image")));
            this.UpToolStripButton.ImageTransparentColor = Color.Magenta;
            this.UpToolStripButton.Name = "UpToolStripButton";
            this.UpToolStripButton.Size = new Size(24, 24);
            this.UpToolStripButton.ToolTipText = "Sposta su";
            this.UpToolStripButton.Click += new EventHandler(this.UpToolStripButton_Click);
            // 
            // DownToolStripButton
            // 
            this.DownToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.DownToolStripButton.Image = ((Image)(resources.GetObject("DownToolStripButton.Image")));
            this.DownToolStripButton.ImageTransparentColor = Color.Magenta;
            this.DownToolStripButton.Name = "DownToolStripButton";
            this.DownToolStripButton.Size = new Size(24, 24);
            this.DownToolStripButton.ToolTipText = "Sposta giù";
            this.DownToolStripButton.Click += new EventHandler(this.DownToolStripButton_Click);
            // 
            // ReloadToolStripButton
            // 
            this.ReloadToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ReloadToolStripButton.Image = ((Image)(resources.GetObject("ReloadToolStripButton.Image")));
            this.ReloadToolStripButton.ImageTransparentColor = Color.Magenta;
            this.ReloadToolStripButton.Name = "ReloadToolStripButton";
            this.ReloadToolStripButton.Size = new Size(24, 24);
            this.ReloadToolStripButton.ToolTipText = "Ricarica la tabella";
            this.ReloadToolStripButton.Click += new EventHandler(this.ReloadToolStripButton_Click);
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnExportExcel.Image = ((Image)(resources.GetObject("btnExportExcel.Image")));
            this.btnExportExcel.ImageTransparentColor = Color.Magenta;
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Size = new Size(24, 24);
            this.btnExportExcel.ToolTipText = "Esporta in Excel";
            this.btnExportExcel.Visible = false;
            this.btnExportExcel.Click += new EventHandler(this.btnExportExcel_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new Size(20, 20);
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.propertyToolStripMenuItem,
            this.ModifyToolStripMenuItem,
            this.NewObjectToolStripMenuItem,
            this.toolStripMenuItem2,
            this.PasteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.associaStripMenuItem,
            this.filtroToolStripMenuItem,
            this.TagsToolStripMenuItem,
            this.CopyLinkToolStripMenuItem,
            this.statisticheToolStripMenuItem,
            this.impostaComeCorrenteToolStripMenuItem,
            this.UpdateToolStripMenuItem,
            this.toolStripMenuItem3,
            this.azioniToolStripMenuItem,
            this.toolStripMenuItem4,
            this.elementiToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new Size(198, 330);
            this.contextMenuStrip.Opening += new CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // propertyToolStripMenuItem
            // 
            this.propertyToolStripMenuItem.Name = "propertyToolStripMenuItem";
            this.propertyToolStripMenuItem.Size = new Size(197, 22);
            this.propertyToolStripMenuItem.Text = "Proprietà...";
            this.propertyToolStripMenuItem.Click += new EventHandler(this.propertyToolStripMenuItem_Click);
            // 
            // ModifyToolStripMenuItem
            // 
            this.ModifyToolStripMenuItem.Name = "ModifyToolStripMenuItem";
            this.ModifyToolStripMenuItem.Size = new Size(197, 22);
            this.ModifyToolStripMenuItem.Text = "Modifica multipla...";
            this.ModifyToolStripMenuItem.Click += new EventHandler(this.ModifyToolStripMenuItem_Click);
            // 
            // NewObjectToolStripMenuItem
            // 
            this.NewObjectToolStripMenuItem.Name = "NewObjectToolStripMenuItem";
            this.NewObjectToolStripMenuItem.Size = new Size(197, 22);
            this.NewObjectToolStripMenuItem.Text = "Nuovo...";
            this.NewObjectToolStripMenuItem.Click += new EventHandler(this.NewToolStripButton_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] {
            this.CopyToolStripMenuItem,
            this.CopyToClipboardToolStripMenuItem,
            this.DuplicateElementsToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(197, 22);
            this.toolStripMenuItem2.Text = "Copia";
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Size = new Size(224, 22);
            this.CopyToolStripMenuItem.Text = "Copia elemento/i";
            this.CopyToolStripMenuItem.Click += new EventHandler(this.CopyToolStripMenuItem_Click_1);
            // 
            // CopyToClipboardToolStripMenuItem
            // 
            this.CopyToClipboardToolStripMenuItem.Name = "CopyToClipboardToolStripMenuItem";
            this.CopyToClipboardToolStripMenuItem.Size = new Size(224, 22);
            this.CopyToClipboardToolStripMenuItem.Text = "Copia come testo in appunti";
            this.CopyToClipboardToolStripMenuItem.Click += new EventHandler(this.CopyToClipboardToolStripMenuItem_Click);
            // 
            // DuplicateElementsToolStripMenuItem
            // 
            this.DuplicateElementsToolStripMenuItem.Name = "DuplicateElementsToolStripMenuItem";
            this.DuplicateElementsToolStripMenuItem.Size = new Size(224, 22);
            this.DuplicateElementsToolStripMenuItem.Text = "Duplica elemento/i...";
            this.DuplicateElementsToolStripMenuItem.Visible = false;
            this.DuplicateElementsToolStripMenuItem.Click += new EventHandler(this.DuplicateElementsToolStripMenuItem_Click);
            // 
            // PasteToolStripMenuItem
            // 
            this.PasteToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.PasteElementToolStripMenuItem,
            this.incollaFormatoToolStripMenuItem,
            this.incollaComeGruppoToolStripMenuItem});
            this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
            this.PasteToolStripMenuItem.Size = new Size(197, 22);
            this.PasteToolStripMenuItem.Text = "Incolla";
            // 
            // PasteElementToolStripMenuItem
            // 
            this.PasteElementToolStripMenuItem.Name = "PasteElementToolStripMenuItem";
            this.PasteElementToolStripMenuItem.Size = new Size(184, 22);
            this.PasteElementToolStripMenuItem.Text = "Incolla elemento";
            this.PasteElementToolStripMenuItem.Click += new EventHandler(this.PasteElementToolStripMenuItem_Click);
            // 
            // incollaFormatoToolStripMenuItem
            // 
            this.incollaFormatoToolStripMenuItem.Name = "incollaFormatoToolStripMenuItem";
            this.incollaFormatoToolStripMenuItem.Size = new Size(184, 22);
            this.incollaFormatoToolStripMenuItem.Text = "Incolla formato";
            this.incollaFormatoToolStripMenuItem.Click += new EventHandler(this.incollaFormatoToolStripMenuItem_Click);
            // 
            // incollaComeGruppoToolStripMenuItem
            // 
            this.incollaComeGruppoToolStripMenuItem.Name = "incollaComeGruppoToolStripMenuItem";
            this.incollaComeGruppoToolStripMenuItem.Size = new Size(184, 22);
            this.incollaComeGruppoToolStripMenuItem.Text = "Incolla come gruppo";
            this.incollaComeGruppoToolStripMenuItem.Visible = false;
            this.incollaComeGruppoToolStripMenuItem.Click += new EventHandler(this.incollaComeGruppoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(194, 6);
            // 
            // associaStripMenuItem
            // 
            this.associaStripMenuItem.Name = "associaStripMenuItem";
            this.associaStripMenuItem.Size = new Size(197, 22);
            this.associaStripMenuItem.Text = "Associa";
            // 
            // filtroToolStripMenuItem
            // 
            this.filtroToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.disattivaFiltroToolStripMenuItem,
            this.attivaFiltroToolStripMenuItem,
            this.FiltroUEToolStripMenuItem1,
            this.FiltroUToolStripMenuItem1,
            this.filtroLEToolStripMenuItem1,
            this.filtroLToolStripMenuItem});
            this.filtroToolStripMenuItem.Name = "filtroToolStripMenuItem";
            this.filtroToolStripMenuItem.Size = new Size(197, 22);
            this.filtroToolStripMenuItem.Text = "Filtro";
            this.filtroToolStripMenuItem.DropDownOpening += new EventHandler(this.filtroToolStripMenuItem_DropDownOpening);
            // 
            // disattivaFiltroToolStripMenuItem
            // 
            this.disattivaFiltroToolStripMenuItem.Name = "disattivaFiltroToolStripMenuItem";
            this.disattivaFiltroToolStripMenuItem.Size = new Size(120, 22);
            this.disattivaFiltroToolStripMenuItem.Text = "Disattiva";
            this.disattivaFiltroToolStripMenuItem.Click += new EventHandler(this.disattivaFiltroToolStripMenuItem_Click);
            // 
            // attivaFiltroToolStripMenuItem
            // 
            this.attivaFiltroToolStripMenuItem.Name = "attivaFiltroToolStripMenuItem";
            this.attivaFiltroToolStripMenuItem.Size = new Size(120, 22);
            this.attivaFiltroToolStripMenuItem.Text = "Filtro =";
            this.attivaFiltroToolStripMenuItem.Click += new EventHandler(this.attivaFiltroToolStripMenuItem_Click);
            // 
            // FiltroUEToolStripMenuItem1
            // 
            this.FiltroUEToolStripMenuItem1.Name = "FiltroUEToolStripMenuItem1";
            this.FiltroUEToolStripMenuItem1.Size = new Size(120, 22);
            this.FiltroUEToolStripMenuItem1.Text = "Filtro >=";
            this.FiltroUEToolStripMenuItem1.Click += new EventHandler(this.FiltroUEToolStripMenuItem1_Click);
            // 
            // FiltroUToolStripMenuItem1
            // 
            this.FiltroUToolStripMenuItem1.Name = "FiltroUToolStripMenuItem1";
            this.FiltroUToolStripMenuItem1.Size = new Size(120, 22);
            this.FiltroUToolStripMenuItem1.Text = "Filtro >";
            this.FiltroUToolStripMenuItem1.Click += new EventHandler(this.FiltroUToolStripMenuItem1_Click);
            // 
            // filtroLEToolStripMenuItem1
            // 
            this.filtroLEToolStripMenuItem1.Name = "filtroLEToolStripMenuItem1";
            this.filtroLEToolStripMenuItem1.Size = new Size(120, 22);
            this.filtroLEToolStripMenuItem1.Text = "Filtro <=";
            this.filtroLEToolStripMenuItem1.Click += new EventHandler(this.filtroLEToolStripMenuItem1_Click);
            // 
            // filtroLToolStripMenuItem
            // 
            this.filtroLToolStripMenuItem.Name = "filtroLToolStripMenuItem";
            this.filtroLToolStripMenuItem.Size = new Size(120, 22);
            this.filtroLToolStripMenuItem.Text = "Filtro <";
            this.filtroLToolStripMenuItem.Click += new EventHandler(this.filtroLToolStripMenuItem_Click);
            // 
            // TagsToolStripMenuItem
            // 
            this.TagsToolStripMenuItem.Name = "TagsToolStripMenuItem";
            this.TagsToolStripMenuItem.Size = new Size(197, 22);
            this.TagsToolStripMenuItem.Text = "Tags";
            this.TagsToolStripMenuItem.Click += new EventHandler(this.TagsToolStripMenuItem_Click);
            // 
            // CopyLinkToolStripMenuItem
            // 
            this.CopyLinkToolStripMenuItem.Name = "CopyLinkToolStripMenuItem";
            this.CopyLinkToolStripMenuItem.Size = new Size(197, 22);
            this.CopyLinkToolStripMenuItem.Text = "Copia Link";
            this.CopyLinkToolStripMenuItem.Click += new EventHandler(this.CopyLinkToolStripMenuItem_Click);
            // 
            // statisticheToolStripMenuItem
            // 
            this.statisticheToolStripMenuItem.Name = "statisticheToolStripMenuItem";
            this.statisticheToolStripMenuItem.Size = new Size(197, 22);
            this.statisticheToolStripMenuItem.Text = "Statistiche";
            this.statisticheToolStripMenuItem.Click += new EventHandler(this.statisticheToolStripMenuItem_Click);
            // 
            // impostaComeCorrenteToolStripMenuItem
            // 
            this.impostaComeCorrenteToolStripMenuItem.Name = "impostaComeCorrenteToolStripMenuItem";
            this.impostaComeCorrenteToolStripMenuItem.Size = new Size(197, 22);
            this.impostaComeCorrenteToolStripMenuItem.Text = "Imposta come corrente";
            this.impostaComeCorrenteToolStripMenuItem.Visible = false;
            this.impostaComeCorrenteToolStripMenuItem.Click += new EventHandler(this.impostaComeCorrenteToolStripMenuItem_Click);
            // 
            // UpdateToolStripMenuItem
            // 
            this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
            this.UpdateToolStripMenuItem.ShortcutKeyDisplayString = "F5";
            this.UpdateToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.UpdateToolStripMenuItem.Size = new Size(197, 22);
            this.UpdateToolStripMenuItem.Text = "Aggiorna";
            this.UpdateToolStripMenuItem.Click += new EventHandler(this.UpdateToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(194, 6);
            // 
            // azioniToolStripMenuItem
            // 
            this.azioniToolStripMenuItem.Name = "azioniToolStripMenuItem";
            this.azioniToolStripMenuItem.Size = new Size(197, 22);
            this.azioniToolStripMenuItem.Text = "Azioni";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(194, 6);
            // 
            // elementiToolStripMenuItem
            // 
            this.elementiToolStripMenuItem.Name = "elementiToolStripMenuItem";
            this.elementiToolStripMenuItem.Size = new Size(197, 22);
            this.elementiToolStripMenuItem.Text = "Elementi";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.BottomToolStripPanel
            // 
            this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.ActionToolStrip);
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.AllowDrop = true;
            this.toolStripContainer.ContentPanel.Controls.Add(this.dataGridView);
            this.toolStripContainer.ContentPanel.Size = new Size(1028, 411);
            this.toolStripContainer.Dock = DockStyle.Fill;
            this.toolStripContainer.Location = new Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new Size(1028, 463);
            this.toolStripContainer.TabIndex = 1;
            this.toolStripContainer.Text = "toolStripContainer1";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.bindingNavigator);
            // 
            // ActionToolStrip
            // 
            this.ActionToolStrip.Dock = DockStyle.None;
            this.ActionToolStrip.ImageScalingSize = new Size(20, 20);
            this.ActionToolStrip.Location = new Point(3, 0);
            this.ActionToolStrip.Name = "ActionToolStrip";
            this.ActionToolStrip.Size = new Size(111, 25);
            this.ActionToolStrip.TabIndex = 1;
            this.ActionToolStrip.Text = "toolStrip1";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowDrop = true;
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(224, 224, 224);
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ContextMenuStrip = this.contextMenuStrip;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new Size(1028, 411);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dataGridView_RowsRemoved);
            this.dataGridView.SelectionChanged += new EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.Click += new EventHandler(this.dataGridView_Click);
            this.dataGridView.DragDrop += new DragEventHandler(this.dataGridView_DragDrop);
            this.dataGridView.DragOver += new DragEventHandler(this.dataGridView_DragOver);
            this.dataGridView.HelpRequested += new HelpEventHandler(this.dataGridView_HelpRequested);
            this.dataGridView.DoubleClick += new EventHandler(this.dataGridView_DoubleClick);
            this.dataGridView.Enter += new EventHandler(this.dataGridView_Enter);
            this.dataGridView.MouseDown += new MouseEventHandler(this.dataGridView_MouseDown);
            this.dataGridView.MouseMove += new MouseEventHandler(this.dataGridView_MouseMove);
            // 
            // frmDataGridEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1028, 463);
            this.Controls.Add(this.toolStripContainer);
            this.Name = "frmDataGridEditor";
            this.ShowIcon = false;
            this.Text = "frmDataGridEditor";
            this.Activated += new EventHandler(this.frmDataGridEditor_Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmDataGridEditor_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.frmDataGridEditor_FormClosed);
            this.Load += new EventHandler(this.frmDataGridEditor_Load);
            this.HelpRequested += new HelpEventHandler(this.frmDataGridEditor_HelpRequested);
            this.Enter += new EventHandler(this.frmDataGridEditor_Enter);
            this.Move += new EventHandler(this.frmDataGridEditor_Move);
            this.Resize += new EventHandler(this.frmDataGridEditor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).EndInit();
            this.bindingNavigator.ResumeLayout(false);
            this.bindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
