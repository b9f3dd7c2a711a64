using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using selbeZa;
using Microsoft.Web.WebView2.WinForms;
using System.ComponentModel;

namespace melnoMex
{
  public partial class frmDataEditor : Form , IEdsView
  {
    /// <summary>
    /// When not empty, SelectObject writes this value into the loaded object's "Link" variable
    /// every time it loads an object.
    /// </summary>
    public string Link = "";

    /// <summary>
    /// Pairs the component that owns the data with the object type code; every data call in the
    /// form goes through config.component and config.ot_type, so config must be set before Load.
    /// </summary>
    public class Config
    {
      public csiComponent component;
      public int        ot_type;
      public Config(csiComponent component, int ot_type)
      {
        this.component = component;
        this.ot_type   = ot_type;
      }
    }

    /// <summary>
    /// The values of mode: one object, the objects of a selection one by one, the objects of a selection modified
    /// together, the type's default object.
    /// </summary>
    public enum WidgetMode { SingleObject = 0, ViewSelection = 1, ModifySelection = 2, DefaultObject = 3 }

    /// <summary>
    /// Static, so it is shared by every editor instance; when false, ActionToolStrip is hidden and
    /// MainToolStrip stays visible only for insert, bulk-edit and default modes.
    /// </summary>
    public static bool bMenu = true;     // permette l'utilizzo del menu

    // Utilizzati obbligatoriamente

    public Config config;

    /// <summary>
    /// Mode 3 edits defaultCsiObject to set default values.
    /// </summary>
    public int mode;       // 0 singolo oggetto 1 oggetti selezionati      2 modifica multipla
    /// <summary>
    /// Object shown in mode 0; a value of 0 or less makes getObj create a fresh object with its own
    /// data row, and a value of 0 makes Load count nObjs as 1.
    /// </summary>
    public int objID;
    public int parentType;
    public int parentID;
    /// <summary>
    /// 1-based: in mode 0 it is recomputed from objID by getObjectIndex, in modes 1 and 2 it is the
    /// selection position passed to getDataSelection.
    /// </summary>
    public int index;                      // Puntatore al DataSelectionItems
    /// <summary>
    /// When true, SelectObject shows defaultCsiObject, Accept runs the insert check, navigation
    /// buttons are hidden and closing without an OK result asks for confirmation.
    /// </summary>
    public bool IsNew;
    /// <summary>
    /// Load also forces this to true when the component refuses changes to this type; it disables
    /// the whole PropertyGrid.
    /// </summary>
    public bool ReadOnly;

    /// <summary>
    /// Both arrays are allocated with 5 slots, in the initializers and again in the constructor,
    /// which is the bound this count must respect.
    /// </summary>
    public int         nDefaultValues = 0; // Non superare 5
    public string[]    _defaultColumns;
    public string[] _defaultValues  = new string[5];
    /// <summary>
    /// The caller must set this for IsNew and mode 3, because SelectObject calls recalc on it in
    /// mode 3 and AcceptNewObj calls getCheck on it.
    /// </summary>
    public csiObject   defaultCsiObject = null;

    /// <summary>
    /// Row filter of the mode-0 DataView; getObj also calls filter.Equals when objID &gt; 0 in mode
    /// 0, so it must not be null there, and an empty filter picks the four-argument getObject call.
    /// </summary>
    public string filter;
    /// <summary>
    /// The object bound to the PropertyGrid; replaced on each navigation and read by nearly every
    /// handler.
    /// </summary>
    public csiObject csiObj = null;
    /// <summary>
    /// If set, AcceptNewObj deletes this row when the insert check fails.
    /// </summary>
    private DataRow datarow;
    /// <summary>
    /// Total shown as the denominator in the title, e.g. "(3/10)"; computed once in Load.
    /// </summary>
    private int   nObjs = 0;
    public int actionDraw;
    /// <summary>
    /// Built only in mode 0 and read only by getCount in mode 0.
    /// </summary>
    private DataView dt = null;
    /// <summary>
    /// Key passed to every component selection call in modes 1 and 2.
    /// </summary>
    public string selection;

    private static csiObject objCopy = null;
    
    /// <summary>
    /// Per-type record holding the window bounds and the extended-properties flag; looked up by
    /// objType in Load and ExtendedToolStripButton_Click.
    /// </summary>
    private csiDataEditInfo objDataEditInfo = null;

    /// <summary>
    /// All objects of the selection in mode 2; getObj blanks properties on which they differ, and
    /// ApplyMultipleModify writes back to each of them.
    /// </summary>
    private csiObject[] objects = null;
    /// <summary>
    /// Names of properties changed in the grid, kept without duplicates; ApplyMultipleModify copies
    /// only these to the selected objects.
    /// </summary>
    private List<string> modified;

    /// <summary>
    /// When set, execCommand hands it to each action as action.view; getAssociateView returns it.
    /// </summary>
    public IEdsView view = null;

    /// <summary>
    /// The modified list is created here so PropertyGrid1_PropertyValueChanged can add names from
    /// the first edit on.
    /// </summary>
    public frmDataEditor()
    {
      InitializeComponent();

      nDefaultValues = 0;
      _defaultColumns = new string[5];
      _defaultValues = new string[5];

      modified = new List<string>();
    }
    #region System
    /// <summary>
    /// Identifies this view to the component as the data-editor kind.
    /// </summary>
    public int getTypeView()
    {
      return (int)csiComponent.eViewEditor.eVE_DataEditor;
    }

    /// <summary>
    /// Closes the form regardless of which component is passed.
    /// </summary>
    public void deleteCsiRef(csiComponent component)
    {
      Close();
    }

    /// <summary>
    /// Switches between being an MDI child of the main form and a free-floating window.
    /// </summary>
    public void ToogleMDI()
    {
      if (MdiParent == null) MdiParent = (Form)csiTaskManager.mainForm;
      else MdiParent = null;
    }
    #endregion
    #region Interface
    /// <summary>
    /// Returns null when no object is loaded.
    /// </summary>
    public object getComponent()
    {
      if (csiObj != null) return (object)csiObj.component;
      else return null;
    }

    /// <summary>
    /// Sets objID and reloads without localization; only in mode 0 does the new objID decide which
    /// object is loaded, since modes 1 and 2 load by index and mode 3 uses defaultCsiObject.
    /// </summary>
    public void RefreshView(csiObject obj)
    {
      objID = obj.ID;
      SelectObject(false);
    }

    /// <summary>    
    /// L'oggetto che ha lanciato il refreshview non centra con la view
    /// </summary>
    public void RefreshView()
    {
      // Rebinding the same object makes the grid reread every property value; the saved bounds are
      // then reapplied.
      PropertyGrid.SelectedObject = csiObj;

      if (objDataEditInfo != null)
        SetBounds(objDataEditInfo.X, objDataEditInfo.Y, objDataEditInfo.Width, objDataEditInfo.Height);
    }

    /// <summary>
    /// Focuses the form and tells the main form's menu, under "edit.activate", which object is now
    /// active.
    /// </summary>
    public void ActivateView()
    {
      Focus();
      ((ICsiMenu)(csiTaskManager.mainForm)).updateMenu("edit.activate", csiObj, this);  
    }

    public void OnSaveAsProject()
    {
    }

    /// <summary>
    /// Stores the current window bounds in the given record, which must be a csiDataEditInfo.
    /// </summary>
    public void getData(csiObject obj)
    {
      // The cast throws if obj is not a csiDataEditInfo; keeping the record here also makes later
      // Move and Resize events update it.
      objDataEditInfo = (csiDataEditInfo)obj;

      objDataEditInfo.X = Location.X;
      objDataEditInfo.Y = Location.Y;
      objDataEditInfo.Width = Size.Width;
      objDataEditInfo.Height = Size.Height;
    }

    /// <summary>
    /// Fills a descriptor of this open view: editor kind, object type, object ID and current
    /// bounds.
    /// </summary>
    public void getData(csiOpenViewInfo obj)
    {
      obj.editor = "DataEdit";
      obj.objType = config.ot_type;
      obj.objID = objID;
      obj.X = this.Location.X;
      obj.Y = this.Location.Y;
      obj.Width = this.Size.Width;
      obj.Height = this.Size.Height;
    }

    /// <summary>
    /// SetBounds raises Move and Resize, which write the same bounds back into the record.
    /// </summary>
    public void setData(csiObject obj)
    {
      objDataEditInfo = (csiDataEditInfo)obj;
      SetBounds(objDataEditInfo.X, objDataEditInfo.Y, objDataEditInfo.Width, objDataEditInfo.Height);
    }

    public void CloseView()
    {
      Close();
    }
    #endregion
    #region Methods

    public int getObjType()
    {
      return config.ot_type;
    }

    public IEdsView getAssociateView()
    {
      return this.view;
    }

    /// <summary>
    /// Looks key up in the loaded object's commands, so csiObj must be set; an unknown key does
    /// nothing, and a found command takes one of the routes below.
    /// </summary>
    public void execCommand(string key)
    {
      csiActionCommand action;
      if (csiObj.getCommands().TryGetValue(key, out action))
      {
        if (!object.Equals(this.view, null))    // Vista associata
          action.view = this.view;

        // Object-level actions are checked first by the object: a true bResult runs at once,
        // bQuery asks the user, anything else shows the status as an error.
        if (action.bSend2obj)
        {
          csiCheck check = csiObj.CheckAction(action.cmd);
          if (check.bResult)
          {
            // Clearing messages before and checking them after reports only messages raised by
            // this action, labelled with the file name and key.
            config.component.clearMessages();
            csiObj.ExecuteAction(this, action.cmd, action.param1, action.param2, action.param3);
            config.component.checkMessages("[" + config.component.getActiveFileName(2) + "]->" + key);

            if (action.bRefreshView)
              RefreshView();
            return;
          }

          // Here the view is refreshed after a confirmed action even when bRefreshView is false.
          if (check.bQuery)
          {
            if (MessageBox.Show(check.status, key, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              csiObj.ExecuteAction(this, action.cmd, action.param1, action.param2, action.param3);
              RefreshView();
              return;
            }
            return;
          }
          else MessageBox.Show("Impossibile eseguire il comando: " + check.status);
        }
        else
        {
          // Without an app name, command codes below 1000 go to switchCommand with this view
          // attached, higher codes to the component's ExecuteAction.
          if (action.action_app.Equals(""))
          {
            if (action.cmd < 1000)
            {
              action.view = this;
              config.component.switchCommand(action);
            }
            else config.component.ExecuteAction(this, action.cmd, action.param1, action.param2, action.param3);
          }
          else
          {
            // With an app name, the named app object runs the command; when the component returns
            // no such app, nothing happens.
            csiObject objApp = config.component.getApp(action.action_app);
            if (!object.Equals(objApp, null)) objApp.ExecuteAction(this, action.cmd, action.param1, action.param2, action.param3);
          }
        }
      }
    }
    #endregion
    #region MenuStrip
    /// <summary>
    /// Fills the "Elementi" submenu with one entry per type the component lists as accessible as
    /// child; each tag is "type.listName", which ChildListComponent_Click splits on '.'.
    /// </summary>
    private void createMenuChildList()
    {
      elementiToolStripMenuItem.Enabled = false;

      if (!object.Equals(csiObj, null))
      {
        List<csiObjectAccess> list = config.component.getAccessObject(csiObj.csiType());

        if (!object.Equals(list, null))
        {
          int pos = 1;
          for (int i = 1; i <= list.Count; i++)
          {
            csiObjectAccess accObj = list[i - 1];
            if (accObj.bAsChild)
            {
              csiObject child = config.component.getObject(accObj.ot_type);
              if (!object.Equals(child, null))
              {
                ToolStripMenuItem item = new ToolStripMenuItem( child.objectListName(), null, new EventHandler(this.ChildListComponent_Click));
                item.Tag = child.csiType() + "." + child.objectListName();
                elementiToolStripMenuItem.DropDownItems.Add(item);
                pos++;
                item = null;
                child = null;
                accObj = null;
              }
            }
          }
        }
        // Enabled only when at least one child entry was added.
        elementiToolStripMenuItem.Enabled = (elementiToolStripMenuItem.DropDownItems.Count > 0);
      }
    }

    /// <summary>
    /// Fills the "Azioni" submenu with the object's commands, keyed by caption.
    /// </summary>
    private void createCommands()
    {
      azioniToolStripMenuItem.Enabled = false;

      if (!object.Equals(csiObj, null))
      {
        Dictionary<string, csiActionCommand> commands = csiObj.getCommands();
        if (!object.Equals(commands, null) && commands.Count > 0)
        {
          foreach (string caption in commands.Keys)
          {
            csiActionCommand ac;

            if (commands.TryGetValue(caption, out ac))
            {
              // A command is left out only when it is OpenFormDefaultObject with no app name and
              // not sent to the object; any one of the three conditions keeps it.
              if (ac.cmd != ((int)csiCommand.Cmd.OpenFormDefaultObject) || !ac.action_app.Equals("") || ac.bSend2obj)
              {
                ToolStripMenuItem item = new ToolStripMenuItem(caption, null, new EventHandler(this.ActionCommand_Click));
                item.Tag = caption;
                azioniToolStripMenuItem.DropDownItems.Add(item);
              }
            }
          }
          azioniToolStripMenuItem.Enabled = (azioniToolStripMenuItem.DropDownItems.Count > 0);
        }
      }
    }

    /// <summary>
    /// Rebuilds ActionToolStrip and the shared edit-command menu from commands flagged
    /// bDataEditView. Ungrouped commands get a toolbar button and a top-level menu entry; grouped
    /// ones are collected into one menu per menu_group, added after the loop, and each group takes
    /// the icons of its first command. Icons are "_" plus the icon value, with an "l" suffix for
    /// the large one, falling back to the small image. With no loaded object the toolbar is left as
    /// it was.
    /// </summary>
    private void makeActionCommands()
    {
      if (csiObj != null)
      {
        ActionToolStrip.Items.Clear();

        Dictionary<string, csiActionCommand> commands = csiObj.getCommands();
        if (!object.Equals(commands,null))
        {
          csiTaskManager.menu.mnuEditCmd.items.Clear();
          if (commands.Count > 0) 
          {
            List<csiMenu> aGroups = new List<csiMenu>();

            foreach (csiActionCommand ac in commands.Values)
            {
              if (ac.bDataEditView)
              {
                if (ac.menu_group.Equals(""))
                {
                  ToolStripMenuItem item         = new ToolStripMenuItem(ac.title,null,new EventHandler(this.ActionCommand_Click));
                  item.DisplayStyle              = ToolStripItemDisplayStyle.Image;
                  item.Tag                       = ac.title;
                  item.ToolTipText               = ac.title;

                  Bitmap img   = csiComponent.getImage("_" + ac.icon.ToString());
                  Bitmap imgLg = csiComponent.getImage("_" + ac.icon.ToString() + "l");
                  if (imgLg == null) imgLg = img;

                  item.Image         = img;
                  ActionToolStrip.Items.Add(item);

                  csiTaskManager.menu.mnuEditCmd.items.Add(new csiMenu(ac.title,"EditAction." + ac.title,img,imgLg));
                }
                else
                {
                  csiMenu menu = aGroups.Find(g => g.text == ac.menu_group);
                  if (menu!=null)
                  {
                    Bitmap img   = csiComponent.getImage("_" + ac.icon.ToString());
                    Bitmap imgLg = csiComponent.getImage("_" + ac.icon.ToString() + "l");
                    if (imgLg == null) imgLg = img;

                    menu.items.Add(new csiMenu(ac.title,"EditAction." + ac.title,img,imgLg));
                  }
                  else
                  {
                    Bitmap img   = csiComponent.getImage("_" + ac.icon.ToString());
                    Bitmap imgLg = csiComponent.getImage("_" + ac.icon.ToString() + "l");
                    if (imgLg == null) imgLg = img;

                    menu = new csiMenu(ac.menu_group,"0",img,imgLg);
                    menu.items.Add(new csiMenu(ac.title,"EditAction." + ac.title,img,imgLg));
                    aGroups.Add(menu);
                  }
                }
              }
            }
          
            foreach(csiMenu m in aGroups)
            {
              csiTaskManager.menu.mnuEditCmd.items.Add(m);
            }
          }
        }
      }
      // Shown only when the static bMenu allows it and at least one button exists.
      ActionToolStrip.Visible = bMenu && (ActionToolStrip.Items.Count>0);
      if (csiObj!=null)
        ((ICsiMenu)(csiTaskManager.mainForm)).updateMenu("edit.commands",csiObj.component,this);
    }

    /// <summary>
    /// The tag holds the association's "Nome", set in createAssociations.
    /// </summary>
    private void AssociationCommand_Click(object sender, EventArgs e)
    {
      if (!object.Equals(csiObj, null))
      {
        config.component.executeTipoAssociatione(csiObj, (string)(((ToolStripMenuItem)sender).Tag));
      }
    }

    /// <summary>
    /// The tag must hold a numeric command code, since Convert.ToInt32 throws on anything else.
    /// </summary>
    private void DrawComponent_Click(object sender, EventArgs e)
    {
      string pos = ((ToolStripMenuItem)sender).Tag.ToString();
      config.component.ExecuteAction(this, Convert.ToInt32(pos), (int)config.ot_type, objID, "");
    }

    /// <summary>
    /// execCommand looks the tag text up as a key in the object's commands.
    /// </summary>
    private void ActionCommand_Click(object sender, EventArgs e)
    {
      string caption = (string)(((ToolStripMenuItem)sender).Tag);
      execCommand(caption);
    }

    /// <summary>
    /// Opens the list view of the child type: param[0] is the type code, param[1] the list name.
    /// </summary>
    private void ChildListComponent_Click(object sender, EventArgs e)
    {
      string[] param = ((ToolStripMenuItem)sender).Tag.ToString().Split('.');
      config.component.ExecuteAction(this, (int)(csiCommand.Cmd.openListViewExplore), Convert.ToInt32(param[0]), 0, param[1]);
    }
    #endregion

    #region Data
    /// <summary>
    /// Mode 0 counts rows of the filtered DataView, so it needs dt from Load; other modes count the
    /// selection.
    /// </summary>
    public int getCount()
    {
      if (mode == 0) return dt.Count;
      else return config.component.getCountSelection(this.selection);
    }

    /// <summary>
    /// Loads csiObj according to mode and returns it; in mode 3 and any other value it returns
    /// csiObj unchanged.
    /// </summary>
    public csiObject getObj()
    {
      if (mode == 0)                       // Modifica del singolo oggetto
      {
        if (objID > 0)
        {
          // An empty filter adds a fourth argument of true to the lookup; otherwise the
          // three-argument overload is used.
          if (filter.Equals("")) csiObj = config.component.getObject(config.ot_type, "ID", Convert.ToString(objID), true);
          else csiObj = config.component.getObject(config.ot_type, "ID", Convert.ToString(objID));
        }
        else // SingleObject
        {
          // No saved ID, so a fresh object of the type is created with its own data row.
          csiObj = config.component.getObject(config.ot_type);
          csiObj.createDataRow();
        }
      }
      else if (mode == 1)                  // Modifica degli oggetti selezionati uno per uno
      {
        // getDataSelection returns "type.ID" for a 1-based position; e.g. "12.345" loads type 12
        // with ID "345".
        string[] parameters = config.component.getDataSelection(selection,index).Split('.');
        csiObj = config.component.getObject(Convert.ToInt32(parameters[0]),"ID",parameters[1]);
      }
      else if (mode == 2)                 // Modifica degli oggetti selezionati in blocco
      {  
        string[] parameters = config.component.getDataSelection(this.selection, index).Split('.');
        // The object at the current index seeds the merged object's values.
        csiObject objHasMax = config.component.getObject(Convert.ToInt32(parameters[0]), "ID", parameters[1]);  // Oggetto di riferimento

        // The merged object is a fresh instance, defaulted and then copied from the reference with
        // bNotExtendedCopy set, which is cleared again right after.
        csiObj = config.component.getObject(Convert.ToInt32(parameters[0]));
        csiObj.createDataRow();
        csiObj.bNotExtendedCopy = true;
        csiObj.setDefault();
        csiObj.copyFrom(objHasMax);
        csiObj.bNotExtendedCopy = false;

        // For each writable property except ID (positions from 1), every selected object's value
        // is compared with the merged one; on any mismatch the property is blanked: " " for
        // String, "0" for Double and Int types, "" otherwise. E.g. values 10, 10, 12 show 0.
        if (objects != null)
        {
          for (int pos = 1; pos <= csiObj.getNProperties(); pos++)
          {
            if (!csiObj.isReadOnlyProperty(pos))
            {
              string Pname = csiObj.getPropertyName(pos);
              
              if (!Pname.Equals("ID"))
              {
                string vS = csiObj.getVarS(Pname);

                for (int i = 1; i <= objects.Length; i++)
                {
                  if (!objects[i - 1].getPropertyValue(pos).Equals(vS))
                  {
                    Type t = csiObj.getPropertyType(Pname);
                    if (t.Name.Equals("String")) csiObj.setVar(Pname, " ");
                    else if (t.Name.Equals("Double")) csiObj.setVar(Pname, "0");
                    else if (t.Name.Substring(0, 3).Equals("Int")) csiObj.setVar(Pname, "0");
                    else csiObj.setVar(Pname, "");
                  }
                }
              }
            }
          }
        }
      }
      return csiObj;
    }

    /// <summary>
    /// Builds the caption from mode: mode 0 adds "(index/nObjs)" only for a saved object of a
    /// non-single type, mode 1 always adds it, mode 2 shows the selection count, mode 3 the type
    /// name.
    /// </summary>
    public void setTitle()
    {
      if (mode == 0)
      {
        if (this.objID > 0 && !((csiObject)config.component.getObject(config.ot_type)).isSingle())
        {
          this.Text = config.component.getActiveFileName(2) + "." + (((csiObject)config.component.getObject(config.ot_type)).objectGoodName() + " (" + getObjectIndex().ToString() + "/" + nObjs.ToString() + ")");
        }
        else this.Text = config.component.getActiveFileName(2) + "." + (((csiObject)config.component.getObject(config.ot_type)).objectGoodName());
      }
      else
      {
        if (mode == 1)
        {
          if (!object.Equals(csiObj, null))
            this.Text = csiObj.objectGoodName() + " (" + getObjectIndex().ToString() + "/" + nObjs.ToString() + ") oggetti selezionati";
        }
        else if (mode == 2)
        {
          if (!object.Equals(csiObj, null))
            this.Text = "Modifica multipla di (" + nObjs.ToString() + ") " + csiObj.objectListName();
        }
        else if (mode == 3)
          this.Text = "Imposta valori di default " + (((csiObject)config.component.getObject(config.ot_type)).objectGoodName());
      }
    }

    /// <summary>
    /// Mode 0 asks the component for objID's position in the type; the other modes return the
    /// stored index.
    /// </summary>
    public int getObjectIndex()
    {
      if (mode == 0)
      {
        return config.component.getIndexObject(config.ot_type, objID);
      }
      else return index;
    }

    /// <summary>
    /// Central reload used by Load, navigation and RefreshView; bLocalize also runs localization in
    /// modes 0 and 1.
    /// </summary>
    public void SelectObject(bool bLocalize)
    {
      if (!IsNew)
      {
        if (mode == 0 || mode == 1)
        {
          // If the index is past the count, e.g. 11 of 10, the current object stays shown and
          // nothing else runs.
          index = getObjectIndex(); if (index > getCount()) return;
          
          csiObject csiOld = csiObj;
          csiObj = getObj();

          if (!object.Equals(csiObj, null) && !Link.Equals("")) csiObj.setVar("Link", Link);

          try
          {
            // Recalc runs only when an object was already shown, so the first load skips it;
            // errors are shown and the grid is still updated.
            if (!object.Equals(csiObj, null) && !object.Equals(csiOld, null))
              csiObj.recalc("");
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message);
          }

          this.setTitle();
          PropertyGrid.SelectedObject = csiObj;
        }
        else
        {
          if (mode == 2)                             // Modifica multipla
          {
            csiObj = getObj();
            csiObj.recalc("");
            setTitle();
            PropertyGrid.SelectedObject = csiObj;
          }
          else if (mode == 3)
          {
            setTitle();
            csiObj = defaultCsiObject;
            csiObj.recalc("");
            PropertyGrid.SelectedObject = csiObj;
          }
        }
      }
      else
      {
        // Insert overrides every mode: the caption names the type and the grid shows
        // defaultCsiObject.
        this.Text         = "Inserimento <" + ((csiObject)config.component.getObject(config.ot_type)).objectName() + ">";
        csiObj            = defaultCsiObject;
        PropertyGrid.SelectedObject = csiObj;
      }

      // Localization runs only in modes 0 and 1, using the object's type and ID.
      if (bLocalize && !object.Equals(csiObj,null) && mode <= 1)
        csiActionCommand.Localize(csiObj.component, this, csiObj.csiType(), csiObj.ID,false);
    }

    /// <summary>
    /// Fills the "Associa" submenu with association types whose "Classe1" is this object's name;
    /// each entry shows "Descrizione Classe2" and carries "Nome" as tag; hidden when none.
    /// </summary>
    private void createAssociations()
    {
      int nAssocia = 0;
      this.associaStripMenuItem.Visible = false;

      if (!object.Equals(csiObj, null))
      {
        csiObject[] AssociaObjs = config.component.getTipoAssociazioni(csiObj.objectName(),"Classe1");

        if (!object.Equals(AssociaObjs, null) && AssociaObjs.Length > 0)
          foreach (csiObject obj in AssociaObjs)
          {
            ToolStripMenuItem item = new ToolStripMenuItem(obj.getVarS("Descrizione") + " " + obj.getVarS("Classe2"), null, new EventHandler(this.AssociationCommand_Click));
            item.Tag = obj.getVarS("Nome");
            associaStripMenuItem.DropDownItems.Add(item);
            nAssocia++;
          }
      }

      this.associaStripMenuItem.Visible = (nAssocia > 0);
    }

    /// <summary>
    /// Moves only while index &lt; count, e.g. not from 4 of 4; mode 0 asks the component for the
    /// next objID, mode 1 steps index, other modes just reload.
    /// </summary>
    public void goNext()
    {
      if (index < getCount())
      {
        if (mode == 0)
          objID = config.component.getNextObject(config.ot_type, objID);
        else if (mode == 1) index++;

        SelectObject(true);
      }
    }

    /// <summary>
    /// Moves only from index 2 on; mode 0 asks for the previous objID, mode 1 steps index back.
    /// </summary>
    public void goPrevious()
    {
      if (index > 1)
      {
        if (mode == 0)
          objID = config.component.getPreviousObject(config.ot_type, objID);
        else if (mode == 1) index--;

        SelectObject(true);
      }
    }

    /// <summary>
    /// No bounds check: mode 0 takes the component's first ID, mode 1 sets index 1.
    /// </summary>
    public void goFirst()
    {
      if (mode == 0)
        objID = config.component.getFirstObject(config.ot_type);
      else if (mode == 1) index = 1;
      SelectObject(true);
    }

    /// <summary>
    /// Mode 1 sets index to the selection count, so the last position is the count itself.
    /// </summary>
    public void goLast()
    {
      if (mode == 0)
        objID = config.component.getLastObject(config.ot_type);
      else if (mode == 1) index = config.component.getCountSelection(this.selection);
      SelectObject(true);
    }

    /// <summary>
    /// Wired in the designer to the context menu's "&gt;&gt;" item; the numbered handlers map 1 to
    /// first, 2 to next, 3 to previous.
    /// </summary>
    private void toolStripMenuItem2_Click(object sender, EventArgs e)
    {
      goNext();
    }

    private void toolStripMenuItem3_Click(object sender, EventArgs e)
    {
      goPrevious();
    }

    private void toolStripMenuItem1_Click(object sender, EventArgs e)
    {
      goFirst();
    }

    private void ultimoToolStripMenuItem_Click(object sender, EventArgs e)
    {
      goLast();
    }

    /// <summary>
    /// DialogResult is set before Close so the form ends with OK.
    /// </summary>
    private void AcceptDefObj()  
    {
      DialogResult = DialogResult.OK;
      Close();
    }
    private void CancelDefObj()  
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Inserisce un nuovo oggetto.
    /// </summary>
    private void AcceptNewObj()
    {
      // Runs the insert check on defaultCsiObject: a null check or a false bResult deletes datarow
      // if set and reports the failure; success closes with OK, which skips the FormClosing
      // prompt.
      csiCheck check = defaultCsiObject.getCheck(csiObject.checkMode.insert);

      if (object.Equals(check, null))
      {
        if (!object.Equals(datarow, null))
          datarow.Delete();

        MessageBox.Show("Impossibile aggiungere l'elemento", "Errore");
      }
      else
      {
        if (!check.bResult)
        {
          if (!object.Equals(datarow, null))
            datarow.Delete();

          MessageBox.Show("Impossibile aggiungere l'elemento: " + check.status, "Errore");
        }
        else
        {
          DialogResult = DialogResult.OK;
          Close();
          // Runs after Close so the other views are refreshed with the new object and all three
          // refresh flags set.
          config.component.UpdateViews(defaultCsiObject, new csiRefreshMode(true, true, true), false);
        }
      }
    }

    /// <summary>
    /// A Cancel result is not OK, so FormClosing still asks for confirmation and answering No keeps
    /// the form open.
    /// </summary>
    private void CancelNewObj()
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// After a yes, copies every name in modified from the merged object to each selected object,
    /// Double values through getVarD and the rest as strings, marking each for redraw; e.g. 2 names
    /// and 5 objects give 10 writes. The form closes whether the user confirms, declines or changed
    /// nothing.
    /// </summary>
    private void ApplyMultipleModify()
    {
      if (this.modified.Count > 0)
      {
        string title = "Applica modifiche";
        if (MessageBox.Show("Modificare (" + this.modified.Count.ToString() + ") valori di proprietà ai ("+this.objects.Length.ToString() + ") " + csiObj.objectListName() + "?", title, MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          foreach(string vname in this.modified)
          {
            string vS = csiObj.getVarS(vname);

            for (int i = 1; i <= this.objects.Length; i++)
            {
            if (csiObj.getPropertyType(vname).Name.Equals("Double"))
              objects[i - 1].setVar(vname, csiObj.getVarD(vname));
            else objects[i - 1].setVar(vname, csiObj.getVarS(vname));
            objects[i - 1].UpdateDraw = true;
            }
          }
        }
      }
      Close();
    }
    #endregion
    #region Events

    /// <summary>
    /// Outside insert and modes 2 and 3 the button does nothing; Load hides it in those cases.
    /// </summary>
    private void AcceptToolStripButton_Click(object sender, EventArgs e)
    {
      if (IsNew)
        AcceptNewObj();
      else
      {
        if (mode == 2)
          ApplyMultipleModify();
        else if (mode == 3)
          AcceptDefObj(); 
      }
    }

    /// <summary>
    /// Mode 2 closes without applying the pending changes.
    /// </summary>
    private void CancelToolStripButton_Click(object sender, EventArgs e)
    {
      if (IsNew)
        CancelNewObj();
      else if (mode == 2)
        Close();
      else if (mode == 3)
        CancelDefObj();
    }

    /// <summary>
    /// onExit is called on whatever object is loaded after the move.
    /// </summary>
    private void FirstToolStripButton_Click(object sender, EventArgs e)
    {
      this.goFirst();
      if (csiObj != null) csiObj.onExit();
    }

    private void NextToolStripButton_Click(object sender, EventArgs e)
    {
      this.goNext();
      if (csiObj != null) csiObj.onExit();
    }

    private void PreviousToolStripButton_Click(object sender, EventArgs e)
    {
      this.goPrevious();
      if (csiObj != null) csiObj.onExit();
    }

    private void LastToolStripButton_Click(object sender, EventArgs e)
    {
      this.goLast();
      if (csiObj != null) csiObj.onExit();
    }

    private void ApplicaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.ApplyMultipleModify();
    }
    private void accettaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.AcceptNewObj();
    }

    private void annullaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.CancelNewObj();
    }

    /// <summary>
    /// Shows a fixed help page under the component's edsPath; the form's help button and F1 use
    /// this, while the toolbar button asks for help on the loaded object.
    /// </summary>
    private void showHelp()
    {
      new csiActionCommand(config.component, this).ShowHelp(config.component.edsPath + "\\help\\app.dataedit.htm");
    }

    private void ShowHelpToolStripButton_Click(object sender, EventArgs e)
    {
      csiTaskManager.showEditHelp(csiObj);
    }

    private void frmDataEditor_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        showHelp();
    }

    private void frmDataEditor_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        showHelp();
    }

    private void frmDataEditor_Load(object sender, EventArgs e)
    {
      // Registering the view comes first, before the DataView is built and the object selected.
      if (config!=null && config.component!=null)
        config.component.ActivateView(this);

      // The DataView exists only in mode 0, with the caller's filter applied.
      if (this.mode == 0 && config!=null && config.component!=null)
      {
        dt = new DataView(config.component.getDataTable(config.ot_type));
        dt.RowFilter = filter;
      }
      
      if (config!=null && config.component!=null)
        config.component.addRefView(this);

      // nObjs: mode 0 is 1 for objID 0, else the filtered row count; modes 1 and 2 count the
      // selection; mode 3 leaves it 0.
      if (this.mode == 0)
      {
        if (objID == 0) nObjs = 1;
        else nObjs = getCount();
      }
      else
        if (this.mode == 1 || this.mode == 2) nObjs = config.component.getCountSelection(this.selection);

      // The selection's objects are loaded before SelectObject because getObj in mode 2 compares
      // against them.
      if (this.mode == 2)
        objects = config.component.getSelectionObjects(this.selection, 0);

      // The object must be selected before the menus below are built, since they read csiObj.
      SelectObject(true);

      // The context menu follows the state: navigation for modes 0 and 1, apply for mode 2, none
      // for mode 3, accept/cancel for insert.
      if (!IsNew)
      {
        if (this.mode == 0 || this.mode == 1)
          ContextMenuStrip = NavigateContextMenuStrip;
        else
          if (this.mode == 2)
          ContextMenuStrip = ModifyContextMenuStrip;
        else if (this.mode == 3) this.ContextMenuStrip = null;
      }
      else
      {
        this.ContextMenuStrip           = NewObjectContextMenuStrip;
        this.DialogResult               = DialogResult.None;
      }
        
      // Bulk-edit and default modes get neither the Azioni submenu nor the Elementi list.
      if (this.mode != 2 && this.mode != 3)
        createCommands();

      if (!this.IsNew)
      {
        makeActionCommands();

        createAssociations();
      }

      if (csiObj != null)
      {
        // Read as (single type and not mode 1) or mode 2 or mode 3: in these cases navigation
        // items are hidden.
        if (csiObj.isSingle() && mode != 1 || mode == 2 || mode == 3)
        {
          this.UpdateToolStripSeparator.Visible = false;
          this.FirstToolStripMenuItem.Visible = false;
          this.NextToolStripMenuItem.Visible = false;
          this.PreviousToolStripMenuItem.Visible = false;
          this.LastToolStripMenuItem.Visible = false;
          this.FirstToolStripButton.Visible = false;
          this.NextToolStripButton.Visible = false;
          this.PreviousToolStripButton.Visible = false;
          this.LastToolStripButton.Visible = false;
        }
      }

      if (this.IsNew)
      {
        this.FirstToolStripButton.Visible = false;
        this.NextToolStripButton.Visible = false;
        this.PreviousToolStripButton.Visible = false;
        this.LastToolStripButton.Visible = false;
      }

      if (this.mode != 2 && this.mode != 3)
      createMenuChildList();

      // Help is enabled when either an "edit" or an "object" help entry exists for the object.
      if (!object.Equals(this.csiObj,null))
        ShowHelpToolStripButton.Enabled = (!config.component.createHelpObject(this.csiObj, "edit").Equals("") || !config.component.createHelpObject(this.csiObj, "object").Equals(""));

      if (this.csiObj != null)
        this.PrintToolStripButton.Enabled = !config.component.getDataEditTemplateFilename(this.csiObj, this.mode).Equals("");

      // Looks up the saved layout for this type by its code as text; if none exists, a record is
      // created, defaulted, filled with the current bounds, added to the component and applied.
      objDataEditInfo = (csiDataEditInfo)config.component.getObject((int)selbeZa.csiInstances.csiDataEditInfo,"objType", config.ot_type.ToString());

      if (object.Equals(objDataEditInfo, null))
      {
        objDataEditInfo = new csiDataEditInfo(config.component);
        objDataEditInfo.createDataRow();
        objDataEditInfo.setDefault();

        objDataEditInfo.objType = config.ot_type;
        getData(objDataEditInfo);
        config.component.addNewObject(objDataEditInfo);
        setData(objDataEditInfo);
      }
      else
      {
        // An insert always starts with extended properties off in the stored record.
        if (IsNew)
          objDataEditInfo.ProprietàEstese = false;
        setData(objDataEditInfo);
      }
      
      // The test button needs a loaded object and the component's bTesting flag.
      btnTest.Visible = (!object.Equals(csiObj,null) && config.component.bTesting);

      // Accept and Cancel appear only where there is something to confirm: insert, bulk edit and
      // defaults.
      this.AcceptToolStripButton.Visible  = IsNew || this.mode == 2 || this.mode == 3;
      this.CancelToolStripButton.Visible  = IsNew || this.mode == 2 || this.mode == 3;
      this.NewToolStripSeparator.Visible  = IsNew;

      // Print is enabled only outside insert, bulk-edit and default modes.
      PrintToolStripButton.Enabled = (!IsNew && mode != 2 && mode != 3);

      if (csiObj != null)
      {
        CalculateToolStripButton.Visible = !IsNew && this.mode == 0 && csiObj.isCalcObj();
        ExtendedToolStripButton.Visible = !IsNew && this.mode == 0 && csiObj.hasExtrasProps();
      }
      if (this.mode == 3)
      {
        MaximizeBox = false;
        MinimizeBox = false;
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
      }

      // Modes 1 and 2 jump to index 1; in mode 2 this rebuilds the merged object from the first
      // selected object.
      if (mode == 1 || mode == 2) goFirst();

      // The component can force read-only per type; a ReadOnly set by the caller is kept.
      if (csiObj != null)
        if (!config.component.canModifyObject(csiObj.csiType())) ReadOnly = true;
      PropertyGrid.Enabled = !ReadOnly;

      // The left toolbar stays visible when menus are off only where Accept/Cancel is needed.
      MainToolStrip.Visible = bMenu || IsNew || mode == 2 || mode == 3;
    }

    private void frmDataEditor_Activated(object sender, EventArgs e)
    {
      config.component.ActivateView(this);
      try { if (this.csiObj != null) csiObj.recalc("@activate"); }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
      PropertyGrid.Refresh();
      ((ICsiMenu)(csiTaskManager.mainForm)).updateMenu("edit.activate",csiObj,this);
      makeActionCommands();
    }

    /// <summary>
    /// Keeps the stored layout equal to the window; the record is null until Load sets it.
    /// </summary>
    private void frmDataEditor_Resize(object sender, EventArgs e)
    {
      if (!object.Equals(objDataEditInfo, null))
        objDataEditInfo.setBound(Location.X, Location.Y, Size.Width, Size.Height);
    }

    private void frmDataEditor_Move(object sender, EventArgs e)
    {
      if (!object.Equals(objDataEditInfo, null))
        objDataEditInfo.setBound(Location.X, Location.Y, Size.Width, Size.Height);
    }

    /// <summary>
    /// Closing an unsaved insert asks for confirmation; answering No cancels the close.
    /// </summary>
    private void frmDataEditor_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (IsNew && DialogResult != DialogResult.OK)
      {
        if (MessageBox.Show("Uscire senza registrare il nuovo elemento?", "ATTENZIONE",
                MessageBoxButtons.YesNo) == DialogResult.No)
        {
          e.Cancel = true;
          return;
        }
      }
    }

    /// <summary>
    /// Unregisters the view, calls onExit on the last object and tells the main menu with
    /// "edit.close".
    /// </summary>
    private void frmDataEditor_FormClosed(object sender, FormClosedEventArgs e)
    {
      config.component.delRefView(this);
      if (csiObj!=null) csiObj.onExit();
      ((ICsiMenu)(csiTaskManager.mainForm)).updateMenu("edit.close",csiObj,this);
    }

    private void frmDataEditor_Enter(object sender, EventArgs e)
    {
      PropertyGrid.Refresh();
    }

    private void frmDataEditor_Leave(object sender, EventArgs e)
    {
      PropertyGrid.Refresh();
    }

    /// <summary>
    /// Updates the status bar for the selected row; category rows have no descriptor and are
    /// skipped.
    /// </summary>
    private void PropertyGrid1_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
    {
      if (object.Equals(e.NewSelection.PropertyDescriptor, null)) return;

      uSdM UdM = config.component.getPropertyFormat(this.csiObj, e.NewSelection.PropertyDescriptor.Name);

      // The unit label is blank when the component reports no unit for the property.
      if (UdM!= uSdM.undefined) statusStrip1.Items["UdM"].Text = SdM.getString(UdM);
      else statusStrip1.Items["UdM"].Text = "";

      // The variable name is shown only when it differs from the displayed name, e.g. "L"
      // displayed as "Length".
      if (!e.NewSelection.PropertyDescriptor.Name.Equals(e.NewSelection.PropertyDescriptor.DisplayName))
      {
        statusStrip1.Items["VarName"].Text = e.NewSelection.PropertyDescriptor.Name;
      }
      else statusStrip1.Items["VarName"].Text = "";

      // The range label is blank for a null or empty range attribute.
      string range = csiObj.getRangeAttribute(e.NewSelection.PropertyDescriptor.Name);
      if (!object.Equals(range, null) && !range.Equals(""))
      {
        statusStrip1.Items["Range"].Text = range;
      }
      else statusStrip1.Items["Range"].Text = "";
    }

    /// <summary>
    /// The local bMenu shadows the static field and only decides whether commands and the grid are
    /// rebuilt.
    /// </summary>
    private void PropertyGrid1_PropertyValueChanged(object s,PropertyValueChangedEventArgs e)
    {
      if (csiObj!=null)
      {
        bool bMenu = false;
        // Each changed name is recorded once, for ApplyMultipleModify.
        if (!this.modified.Contains(e.ChangedItem.PropertyDescriptor.Name))
          this.modified.Add(e.ChangedItem.PropertyDescriptor.Name);
        // A true result from recalc, from the updateUI action or an extension refresh all trigger
        // the rebuild below.
        if (csiObj.recalc(e.ChangedItem.PropertyDescriptor.Name))
          bMenu = true;
        if (csiObj.ExecuteAction(this, ((int)csiCommand.Cmd.updateUI),0, 0, e.ChangedItem.PropertyDescriptor.Name))
          bMenu = true;
        
        csiRefreshMode    rfsh= csiObj.getRefreshAttribute(e.ChangedItem.PropertyDescriptor.Name);
        // DRAW2D,     cambiamenti nella UI e refresh delle tab
        if (rfsh.bDraw2D || rfsh.bDraw3D || rfsh.bExtension) config.component.UpdateViews(csiObj, rfsh, false);
        if (rfsh.bExtension) bMenu = true;

        if (bMenu)
        {
          makeActionCommands();
          PropertyGrid.Refresh();
        }
      }
    }

    private void PropertyGrid1_Paint(object sender, PaintEventArgs e)
    {
    }

    /// <summary>
    /// Resets the view reference, then passes the object's type and ID to updateCopyPageObj.
    /// </summary>
    private void btnCopy_Click(object sender, EventArgs e)
    {
      csiObj.component.ExecuteAction(this, (int)selbeZa.csiCommand.Cmd.resetViewRef, 0, 0, "");
      csiObj.component.ExecuteAction(this, (int)selbeZa.csiCommand.Cmd.updateCopyPageObj, csiObj.csiType(),csiObj.ID,"");
    }

    private void btnPaste_Click(object sender, EventArgs e)
    {
       // Passes the type with ID 0 to setpageobj.
       csiObj.component.ExecuteAction(this, (int)selbeZa.csiCommand.Cmd.setpageobj, csiObj.csiType(),0,"");
    }

    /// <summary>
    /// Shows a conversion table for the selected property's value; nothing happens without a unit
    /// or when the value does not parse as a double.
    /// </summary>
    private void UDMtoolStripMenuItem_Click(object sender, EventArgs e)
    {
      PropertyDescriptor pd = PropertyGrid.SelectedGridItem.PropertyDescriptor;

      if (pd != null && this.csiObj != null)
      {
        uSdM UdM = config.component.getPropertyFormat(this.csiObj, pd.Name);
        
        if (UdM != uSdM.undefined)
        {
          uSdM_Type type = SdM.getType(UdM);
          string sValue = PropertyGrid.SelectedGridItem.Value.ToString();
          double Value = 0;
          if (double.TryParse(sValue, out Value))
          {
            MessageBox.Show(SdM.getConversionTable(type, UdM, Value), "Conversioni");
          }
        }
      }
    }
    
    /// <summary>
    /// Reloads the stored record, flips its extended-properties flag and reselects; the copy and
    /// paste buttons toggle even when no record is found.
    /// </summary>
    private void ExtendedToolStripButton_Click(object sender, EventArgs e)
    {
      objDataEditInfo = (csiDataEditInfo)config.component.getObject((int)selbeZa.csiInstances.csiDataEditInfo, "objType", config.ot_type.ToString());
      if (!object.Equals(objDataEditInfo, null))
      {
        objDataEditInfo.ProprietàEstese = !objDataEditInfo.ProprietàEstese;
        SelectObject(true);
      }

      btnCopy.Visible = !btnCopy.Visible;
      btnPaste.Visible = !btnPaste.Visible;
    }

    private void CalculateToolStripButton_Click(object sender, EventArgs e)
    {
      // Recalc with "@calc"; an error is shown, and the grid is refreshed either way.
      try { csiObj.recalc("@calc"); } catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
      PropertyGrid.Refresh();
    }

    private void jsonToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      // Copies the object's JSON to the clipboard; any failure is silently ignored.
      try {
        string jsonObj = csiObj.toJson();
        Clipboard.Clear();
        Clipboard.SetText(jsonObj);
      }
      catch { }
    }

    private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Bound to F5 in the designer: full recalc, then grid refresh.
      csiObj.recalc("");
      PropertyGrid.Refresh();
    }

    private void PrintToolStripButton_Click(object sender, EventArgs e)
    {
      csiTaskManager.editPrint(csiObj, mode);
    }

    /// <summary>
    /// Works only for a Double property named by the selected row's label; the returned array holds
    /// count at [0], sum at [1] and mean at [2]; mode 3 gets no data and shows nothing.
    /// </summary>
    private void statisticheToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!object.Equals(this.PropertyGrid.SelectedGridItem, null))
      {
        string VarName = this.PropertyGrid.SelectedGridItem.Label;
        if (csiObj.getPropertyIndex(VarName) != -1 && csiObj.getPropertyType(VarName).Name.Equals("Double"))
        {
          double[] statistic = null;
          if (mode == 0)
            statistic = config.component.getStatisticData(config.ot_type, VarName);
          else
            if (mode == 1 || mode == 2)
            statistic = config.component.getStatisticSelection(this.selection, VarName);

          if (!object.Equals(statistic, null))
            MessageBox.Show("Somma=" + ((double[])statistic)[1].ToString("0.##") + " Media=" + ((double[])statistic)[2].ToString("0.##")
              , "Statistiche di <" + VarName + "> (" + ((double[])statistic)[0].ToString() + ") elementi");
        }
      }
    }

    private void SetDefaultToolStripButton_Click(object sender, EventArgs e)
    {
      // Opens the default-object editor for this type.
      new csiActionCommand(config.component, (Object)this).EditDefaultObject(config.ot_type);
    }

    private void btnTest_Click(object sender, EventArgs e)
    {
      // Shows the component's standard test result for the loaded object.
      MessageBox.Show(config.component.testObjStandard(csiObj));
    }
    #endregion
  }
}
