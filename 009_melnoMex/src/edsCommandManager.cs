/*
 * Routes numbered command objects and menu tags to Windows Forms editors, dialogs, external
 * programs and licence routines, and passes outcomes back through one shared static dictionary.
 * handleCommand is the entry point: it records the action, resets results, lets the object type
 * veto the command, then switches on the command code to a Show, Get, Launch or Execute helper.
 * Code 158 goes to handleMenu, which dispatches on the menu tag's prefix or exact text to the
 * active view. Helpers that collect input write into results, which handleCommand returns, so a
 * caller must read it before the next command replaces it. Several form instances are created once
 * and reused, and MDI windows are looked up among mainForm's children before new ones are made.
 */
using System;
using System.Media;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using selbeZa;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Diagnostics;


namespace melnoMex
{
    public partial class edsCommandManager
   {
        /// <summary>
        /// Form instances created once by the static constructor and then reused. Each ShowHtml,
        /// ShowHelp, ShowTutor, ShowImage or ShowMedia call reconfigures and reshows the same
        /// window instead of opening another one, so only one of each can be on screen at a time.
        /// </summary>
        public static frmHelp frmHelp = null;
        public static frmTutor frmTutor = null;
        public static frmHTMLEditor2 frmHtml = null;
        public static frmImage frmImage = null;
        public static frmViewMedia frmViewMedia = null;
        /// <summary>
        /// Created lazily by SelectByListEditor the first time a shared archive must be chosen, and
        /// reused for every later choice; only its Text changes between uses.
        /// </summary>
        public static frmSelectArchivio frmSelect = null;
        /// <summary>
        /// MDI parent for most windows opened here, and the form whose MdiChildren the get*Editor
        /// lookups scan. The static constructor leaves it null, so it must be assigned before any
        /// lookup or window display that uses it.
        /// </summary>
        public static System.Windows.Forms.Form mainForm = null;
        /// <summary>
        /// Output channel for every command. A method either replaces it with a new dictionary,
        /// empties it through checkResult, or leaves it as it is when a dialog is cancelled.
        /// handleCommand sets it to null first, so a null return means no helper produced output.
        /// Dictionary.Add throws ArgumentException on a repeated key, so each key can be written
        /// once per fill.
        /// </summary>
        public static Dictionary<string, string> results;
        public static bool bChartOK = false;
        /// <summary>
        /// Set by handleCommand to each incoming action before any dispatch, so it holds the latest
        /// command even when that command is vetoed.
        /// </summary>
        public static  csiActionCommand lastAction = null;
       
     
        /// <summary>
        /// Single player for the audio tutor. ShowTutor stops it before changing SoundLocation, so
        /// a new clip replaces the one that is playing instead of overlapping it.
        /// </summary>
        public static SoundPlayer player = null;
        /// <summary>
        /// Both viewer paths are built when the type is initialised. Static field initialisers run
        /// before the static constructor body, so csiTaskManager.EdsDIR must already hold the
        /// install folder when this class is first touched, and later changes to EdsDIR are not
        /// picked up.
        /// </summary>
        public static string MapViewerPath = csiTaskManager.EdsDIR + "\\MapViewer\\MapViewer.exe";
        public static string IfcViewerPath = csiTaskManager.EdsDIR + "\\IfcViewer\\IfcViewer.exe";

         /// <summary>
         /// bTutor is the master switch that ShowTutor checks first; TutorMode picks the channel,
         /// "Html" for the tutor window or "Audio" for wav files. onChangeTutor sets both together.
         /// </summary>
         public static bool bTutor = false;
        public static string TutorMode = "Html";

        /// <summary>
        /// Builds the shared windows and the sound player once, on first use of the class. Without
        /// this, the ShowHtml, ShowTutor, ShowImage and ShowMedia methods would dereference null
        /// forms.
        /// </summary>
        static edsCommandManager()
        {
            frmHelp = new frmHelp();
            frmTutor = new frmTutor();
            frmHtml = new frmHTMLEditor2();
            frmImage = new frmImage();
            frmViewMedia = new frmViewMedia(); ;
            mainForm = null;
            player = new SoundPlayer();
        }
        /// <summary>
        /// Turns a viewer's standard output into results, one key=value pair per line. Example:
        /// "A=1\r\nB=x=y\r\n" splits into "A=1\r", "B=x=y\r" and "". The first becomes A→1; the
        /// second has three parts once split on '=', and the last has one part, so both are
        /// skipped.
        /// </summary>
        private static void getResultsByMapString(string map)
        {
            // Rows end at '\n'; a trailing '\r' of CRLF output is dropped.
            string[] rows = map.Split('\n');
            // String.Split never returns null and always returns at least one element, so results
            // is replaced by a new dictionary on every call, even when the output is empty.
            if (rows != null && rows.Length>0)
            {
                results = new Dictionary<string,string>();
                foreach (string row in rows)
                {
                    // Only lines with exactly one '=' are kept. A value that contains '=' makes
                    // more than two parts, so that line is dropped rather than truncated.
                    string[] cols = row.TrimEnd('\r').Split('=');
                    if (cols != null && cols.Length == 2)
                    {
                        // Add throws ArgumentException if the output repeats a key, and the
                        // exception propagates to the caller of the viewer method.
                        results.Add(cols[0],cols[1]);
                    }
                }
            }
        }
        /// <summary>
        /// Runs MapViewer as a child process, passes the service and coordinate system through
        /// environment variables, and collects the key=value lines it prints into results. The call
        /// blocks until the viewer exits.
        /// </summary>
        public static void getMapViewerService(string service, string crs)
        {
           ProcessStartInfo pStart = new ProcessStartInfo(MapViewerPath);
                pStart.WorkingDirectory = Path.GetDirectoryName(MapViewerPath);
                pStart.UseShellExecute = false;
                pStart.RedirectStandardOutput = true;
                
                // Parametri passati tramite variabili d'ambiente
                pStart.EnvironmentVariables.Add("SERVICE", service);
                pStart.EnvironmentVariables.Add("CRS", crs);
                pStart.EnvironmentVariables.Add("FORMAT", "MAP");

                pStart.Verb = "runas";

                Process proc = new Process();
                proc.StartInfo = pStart;
                if (proc.Start())
                {
                    // All of stdout is read before WaitForExit. If the child filled the pipe
                    // buffer while the parent waited for exit first, both processes would block.
                    string txt = proc.StandardOutput.ReadToEnd();
                    proc.WaitForExit();
                    // results is replaced only when Start reports success; otherwise it keeps
                    // whatever it held before.
                    getResultsByMapString(txt);
                }
        }
        /// <summary>
        /// Same pattern as getMapViewerService, but IfcViewer is started with no parameters, and
        /// its key=value output becomes results.
        /// </summary>
        public static void getIfcViewerService()
        {
            ProcessStartInfo pStart = new ProcessStartInfo(IfcViewerPath);
            pStart.WorkingDirectory = Path.GetDirectoryName(IfcViewerPath);
            pStart.UseShellExecute = false;
            pStart.RedirectStandardOutput = true;
            pStart.Verb = "runas";

            Process proc = new Process();
            proc.StartInfo = pStart;
            if (proc.Start())
            {
                string txt = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                getResultsByMapString(txt);
            }
        }

        /// <summary>
        /// Returns the first open data editor showing this component and object type in mode 0, or
        /// null. The match uses the exact runtime type name, so a subclass of frmDataEditor is
        /// never found. A null mainForm also gives null.
        /// </summary>
        public static frmDataEditor getDataEditor(csiComponent component, int ot_type)
        {
            if (!object.Equals(mainForm, null))
            {
                foreach (Form f in mainForm.MdiChildren)
                {
                    if (f.GetType().Name.Equals("frmDataEditor"))
                    {
                        frmDataEditor dataEdit = ((frmDataEditor)f);
                        // object.Equals compares the components as references unless csiComponent
                        // overrides Equals, so an editor for a different instance of the same file
                        // is not reused.
                        if (object.Equals(component, dataEdit.config.component) && dataEdit.config.ot_type == ot_type && dataEdit.mode == 0)
                        {
                            return dataEdit;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds an open grid editor for the same component, object type, base filter text and
        /// read-only flag. All four form the window's identity: the same list with filter "A" and
        /// filter "A " gives two separate windows.
        /// </summary>
        public static frmDataGridEditor getListEditor(csiComponent component, int ot_type, string filter, bool bRO)
        {
            if (!object.Equals(mainForm, null))
            {
                foreach (Form f in mainForm.MdiChildren)
                {
                    if (f.GetType().Name.Equals("frmDataGridEditor"))
                    {
                        frmDataGridEditor dataEdit = ((frmDataGridEditor)f);
                        // baseFilter.Equals is an ordinal string match, and it is called on the
                        // window's own filter, which must be non-null for the comparison to run.
                        if (object.Equals(component, dataEdit.component) && dataEdit.ot_type==ot_type && dataEdit.baseFilter.Equals(filter) && dataEdit.bRO == bRO)
                        {
                            return dataEdit;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the tree editor whose component's active file name (variant 0) equals filename.
        /// Tree editors with no component are skipped, and the first match wins.
        /// </summary>
        public static frmTreeViewEditor getTreeViewEditor(string filename)
        {
            if (!object.Equals(mainForm, null))
            {
                foreach (Form f in mainForm.MdiChildren)
                {
                    if (f.GetType().Name.Equals("frmTreeViewEditor"))
                    {
                        frmTreeViewEditor dataEdit = ((frmTreeViewEditor)f);
                        if(!object.Equals(dataEdit.component,null) && dataEdit.component.getActiveFileName(0).Equals(filename))
                        {
                            return dataEdit;
                        }
                    }
                 }
            }
            return null;
        }
        /// <summary>
        /// Lookup for object tree views keyed by component and object type. Unlike the other
        /// lookups it does not test mainForm, so mainForm must be set before it is called.
        /// </summary>
        public static frmTreeViewObject getTreeViewObject(csiComponent component, int ot_type)
        {
            foreach (Form f in mainForm.MdiChildren)
            {
                if (f.GetType().Name.Equals("frmTreeViewObject"))
                {
                    frmTreeViewObject dataEdit = ((frmTreeViewObject)f);
                    if (object.Equals(component, dataEdit.component) && dataEdit.ot_type==ot_type)
                    {
                        return dataEdit;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reports a type that the component cannot supply an object for, showing the numeric type
        /// code in a message box, and returns false so the caller stops.
        /// </summary>
        private static bool checkRegisterObject(csiComponent component, int ot_type)
        {
            if (!object.Equals(component.getObject(ot_type),null))
                return true;
               
            MessageBox.Show("Classe <" + ot_type.ToString() + "> non correttamente registrata!");
            return false;
        }
        /// <summary>
        /// Opens or reuses a data editor for ac. First the type must be registered. An already open
        /// editor is moved to ac.objID and focused. Otherwise a new one is built: for an existing
        /// object the title is taken from the object, and for a new one a fresh record is prepared.
        /// objID is then normalised, and the editor is shown modally when inserting and as an MDI
        /// child when editing.
        /// </summary>
        public static void ShowDataEditor(csiActionCommand ac)
        {
            if(!checkRegisterObject(ac.component,ac.ot_type))
                return;
            // Only editors in mode 0 are reused; selection, modify and default editors opened by
            // the other Show methods are never picked up here.
            frmDataEditor dataEdit = getDataEditor(ac.component, ac.ot_type);
            if (!object.Equals(dataEdit, null))
            {
                dataEdit.objID = ac.objID;
                // With bForceNew false the reused editor reloads the selected object; with true it
                // is told not to.
                dataEdit.SelectObject(!ac.bForceNew);
                dataEdit.Focus();
                return;

            }
            dataEdit = new frmDataEditor();
           
            // The editing branch takes its title from the registered object. When that object is
            // missing, the new editor is dropped and nothing is shown.
            if (!ac.bForceNew)
            {
                 csiObject csiobj = ac.component.getObject(ac.ot_type);
                 if (csiobj != null)
                 {
                     // Title format is file.object (id/count). Example: file "net", object name
                     // "Node", objID 5 and 12 records give "net.Node (5/12)". objID is used here
                     // before the sign normalisation below, so the raw value appears.
                     if (!csiobj.isSingle())
                     {
                         dataEdit.Text = ac.component.getActiveFileName(2) + "." + csiobj.objectName() + " (" + ac.objID.ToString() + "/" + ac.component.getDataCount(ac.ot_type).ToString() + ")" ;
                     }
                     else
                     {
                         // For single-instance objects action 0 is run first, and any exception it
                         // throws is discarded, so a failing action never stops the editor from
                         // opening.
                         try
                         {
                             csiobj.ExecuteAction(ac.sender, 0, 0,0,ac.title);
                         }
                         catch
                         {
                         }
                         dataEdit.Text = ac.component.getActiveFileName(2) + "." + csiobj.objectName() ;
                     }
                 }
                 else
                 {
                     dataEdit = null;
                     return;
                 }
                
            }
            else
            {
                // Insert branch: the new record is built on clone() of the registered object,
                // calling createDataRow(true), setDefault and init in that order. The record is
                // held in defaultCsiObject until the modal dialog closes.
                dataEdit.Text = "Inserimento <" + ac.component.getObject(ac.ot_type).objectName() + ">";
                csiObject csiObj = ac.component.getObject(ac.ot_type).clone();
                csiObj.createDataRow(true);
                csiObj.setDefault();
                csiObj.init();
                // An empty link means none. ac.link must be non-null here, because Equals is
                // called on it.
                if (!ac.link.Equals(""))
                {
                    csiObj.Link = ac.link;
                }
                dataEdit.defaultCsiObject = csiObj;
            }
            csiComponent cmp = ac.component;
            dataEdit.config = new frmDataEditor.Config(cmp, ac.ot_type);
            // objID rule: a negative value is made positive, so -7 becomes 7; zero is replaced by
            // the ID of the first instance, getObject(type, 1); a positive value is kept.
            if (ac.objID < 0)
            {
                ac.objID = Math.Abs(ac.objID);
            }
            else if (ac.objID == 0)
            {
                // With objID 0 and no instance at all, the exception thrown here is not caught in
                // this method and reaches the caller.
                csiObject csiObj = ac.component.getObject(ac.ot_type, 1);
                if (object.Equals(csiObj, null))
                    throw new System.Exception("E' stata richiesta una istanza della classe " + ac.ot_type.ToString() + ", ma non trovata!");
                ac.objID = csiObj.ID;
            }
            dataEdit.objID = ac.objID;
            dataEdit.parentType = ac.parentType;
            dataEdit.parentID = ac.parentID;
            dataEdit.Link = ac.link;
            dataEdit.actionDraw = ac.actionDraw;
            dataEdit.IsNew = ac.bForceNew;
            dataEdit.ReadOnly = ac.bRO;
            dataEdit.filter = ac.filter;
            dataEdit.view = ac.view;
                        
            // New records are inserted only on DialogResult.OK. onBeforeInsert and onAfterInsert
            // bracket addNewObject, with "dataedit" as the origin tag. Cancel discards the
            // prepared record.
            if (ac.bForceNew)
            {
                dataEdit.ShowDialog();
                if (dataEdit.DialogResult == DialogResult.OK)
                {
                    dataEdit.defaultCsiObject.onBeforeInsert("dataedit");
                    ac.component.addNewObject(dataEdit.defaultCsiObject);
                    dataEdit.defaultCsiObject.onAfterInsert("dataedit");
                }
            }
            else
            {
                // The MDI parent is picked from the sender's type name. When that name is not
                // "Form", the editor is attached to mainForm.
                if(ac.sender.GetType().ToString()=="Form")
                    dataEdit.MdiParent = ((Form)ac.sender).MdiParent;
                else
                    dataEdit.MdiParent = mainForm;
                try
                {
                    // Non-modal path: after Show, the tutor page "edit.<objectName>" is offered
                    // when the tutor is on, and onDataEditShow runs on instance 0 of the type.
                    if (!ac.bModal)
                    {
                        dataEdit.Show();
                        csiObject csiObj=ac.component.getObject(ac.ot_type,0);
                        if (!object.Equals(csiObj, null))
                        {
                            if(bTutor)
                                ShowTutor(ac.sender, "edit." + csiObj.objectName(), false);
                            csiObj.onDataEditShow();
                        }
                    }
                    else
                    {
                        // The MDI parent is cleared before ShowDialog because Windows Forms
                        // refuses to show an MDI child as a modal dialog.
                        dataEdit.MdiParent = null;
                        dataEdit.ShowDialog();
                    }
                }
                catch (Exception )
                {
                    MessageBox.Show("Impossibile visualizzare le proprietà di: " + ac.component.getObject(ac.ot_type).objectName());
                }
            }
        }
        public static void getPropertySetting(csiActionCommand ac)
        {
        }

        /// <summary>
        /// Convenience overload that writes IsNew and ReadOnly into the caller's ac before
        /// delegating, so the caller's command object keeps these values afterwards.
        /// </summary>
        public static void ShowDataEditor(csiActionCommand ac,bool IsNew,bool ReadOnly)
        {
            ac.bForceNew = IsNew;
            ac.bRO = ReadOnly;
            ShowDataEditor(ac);
        }

        /// <summary>
        /// Opens a non-modal editor in select mode over the named selection (title), starting at
        /// index 1, with configuration type 0. These values mirror ShowDataEditorViewSection.
        /// </summary>
        public static void ShowDataEditorViewSelection(object sender, csiComponent component, string title)
        {
            frmDataEditor dataEdit = new frmDataEditor();
            dataEdit.config = new frmDataEditor.Config(component,0);
            dataEdit.mode = frmDataEditor.modeGet.select;
            dataEdit.selection = title;
            dataEdit.index = 1;
            dataEdit.actionDraw = 0;
            dataEdit.IsNew = false;
            dataEdit.ReadOnly = false;
            dataEdit.filter = "";
            if (sender.GetType().ToString() == "Form")
                dataEdit.MdiParent = ((Form)sender).MdiParent;
            else
                dataEdit.MdiParent = mainForm;
            dataEdit.Show();
        }


        /// <summary>
        /// Opens a modal editor in modify mode over a named selection. Three static display flags
        /// on csiObject and the component's view refresh are switched off only while the dialog is
        /// open, then restored in reverse.
        /// </summary>
        public static void ShowDataEditorModifySelection(object sender, csiComponent component, string title)
        {
            frmDataEditor dataEdit = new frmDataEditor();
            dataEdit.config = new frmDataEditor.Config(component,0);
            dataEdit.mode = frmDataEditor.modeGet.modify;
            dataEdit.selection = title;
            dataEdit.index = 1;
            dataEdit.actionDraw = 0;
            dataEdit.IsNew = false;
            dataEdit.ReadOnly = false;
            dataEdit.filter = "";
            // The Hide flags are static on csiObject, so every editor that reads them is affected
            // while this dialog is open.
            csiObject.bHideReadOnly = true;
            csiObject.bHideSettingsCategory = true;
            csiObject.bHideAutomaticWriteMode = true;
            component.setRefreshViews(false);
            dataEdit.ShowDialog();
            component.setRefreshViews(true);
            csiObject.bHideReadOnly = false;
            csiObject.bHideSettingsCategory =false;
            csiObject.bHideAutomaticWriteMode = false;
        }

        /// <summary>
        /// Lets the user edit the default values of a type. The registered object gets
        /// createDataRow(false), setDefault and init, and on OK it becomes the component's default
        /// through setDefaultObject. View refresh is off during the dialog.
        /// </summary>
        public static void ShowDataEditorDefaultObject(object sender, csiComponent component, int ot_type)
        {
            frmDataEditor dataEdit = new frmDataEditor();
            dataEdit.config = new frmDataEditor.Config(component,ot_type);
            dataEdit.Text = "Imposta valori di default " + component.getObject(ot_type).objectName();
            csiObject csiObj = component.getObject(ot_type);
            // setDefault errors are discarded so an object with incomplete defaults can still be
            // edited.
            csiObj.createDataRow(false);
            try
            {
                csiObj.setDefault();
            }
            catch { }
            csiObj.init();
            dataEdit.defaultCsiObject = csiObj;
            dataEdit.IsNew = false;
            dataEdit.mode = frmDataEditor.modeGet.@default;
            csiObject.bHideReadOnly = true;
            csiObject.bHideSettingsCategory = true;
            csiObject.bHideAutomaticWriteMode = true;
            component.setRefreshViews(false);
            // The active view is captured before the modal dialog and re-activated afterwards, so
            // the same view is active once the dialog closes.
            IEdsView tmpActiveView = csiTaskManager.activeView;
            dataEdit.ShowDialog();
            component.setRefreshViews(true);
            if (dataEdit.DialogResult == DialogResult.OK)
            {
                component.setDefaultObject(csiObj);
            }
            csiObject.bHideReadOnly = false;
            csiObject.bHideSettingsCategory =false;
            csiObject.bHideAutomaticWriteMode = false;
            if (tmpActiveView != null)
            {
                csiTaskManager.activeView = tmpActiveView;
                csiTaskManager.activeView.ActivateView();
            }
        }

        /// <summary>
        /// Brings an open object tree for the same component and type to the front after refreshing
        /// it; otherwise creates one titled ac.title and parented like the data editor.
        /// </summary>
        public static void ShowTreeViewObject(csiActionCommand ac)
        {
            frmTreeViewObject treeView = getTreeViewObject(ac.component, ac.ot_type);
            if (!object.Equals(treeView, null))
            {
                treeView.RefreshView();
                treeView.Focus();
                return;

            }
            treeView = new frmTreeViewObject();
            treeView.component = ac.component;
            treeView.Text = ac.title;
            treeView.ot_type = ac.ot_type;
            if (ac.sender.GetType().ToString() == "Form")
                treeView.MdiParent = ((Form)ac.sender).MdiParent;
            else
                treeView.MdiParent = mainForm;
            treeView.Show();
        }
        /// <summary>
        /// Shows the model tree editor, keyed by the component's active file name. A new tree is
        /// registered with the component through addRefView before being shown.
        /// </summary>
        public static void ShowTreeView(csiActionCommand ac)
        {
            frmTreeViewEditor treeView = getTreeViewEditor(ac.component.getActiveFileName(0));
            if (!object.Equals(treeView, null))
            {
                treeView.RefreshView();
                treeView.Focus();
                return;

            }
            treeView = new frmTreeViewEditor();
            treeView.component = ac.component;
            // Registration happens before Show, so the view is already in the component's list
            // when the form first paints.
            ac.component.addRefView(treeView);
            
            try
            {
                // The as cast gives null when the sender is not a Form, which leaves the tree
                // top-level instead of throwing; the try absorbs an exception from the MdiParent
                // assignment.
                treeView.MdiParent = ac.sender as Form;
            }
            catch { }
            treeView.Text = ac.title;
            treeView.Show();
            
        }

        /// <summary>
        /// Shows a grid list. A matching open grid only has its columns, order and mode updated and
        /// is refreshed; filter and read-only stay, because they are part of the window's identity.
        /// A new grid copies every list setting from ac before Show, then offers the
        /// "list.&lt;objectName&gt;" tutor page.
        /// </summary>
        public static void ShowListEditor(csiActionCommand ac)
        {
            frmDataGridEditor dataEdit = getListEditor(ac.component, ac.ot_type, ac.filter,ac.bRO);
            if (!object.Equals(dataEdit, null))
            {
                dataEdit.baseColumns = ac.columns;
                dataEdit.baseOrder = ac.order;
                dataEdit.mode = ac.mode;
                dataEdit.RefreshView();
                dataEdit.Focus();
                return;

            }
            dataEdit = new frmDataGridEditor();
            dataEdit.component = ac.component;
            dataEdit.title = ac.title;
            dataEdit.ot_type = ac.ot_type;
            dataEdit.baseFilter = ac.filter;
            dataEdit.baseOrder = ac.order;
            dataEdit.baseColumns = ac.columns;
            dataEdit.bDisabledMode = ac.bDisabledMode;
            dataEdit.bHideParentCombo = ac.bHideParentCombo;
            dataEdit.mode = ac.mode;
            // This variant tests sender for null before reading its type; with a null sender the
            // grid goes under mainForm.
            if(!object.Equals(ac.sender,null) && ac.sender.GetType().ToString().Equals("Form"))
                dataEdit.MdiParent = ((Form)ac.sender).MdiParent;
            else
                dataEdit.MdiParent = mainForm;
            dataEdit.bRO = ac.bRO;
            dataEdit.Show();
            if (bTutor)
            {
                csiObject csiObj = ac.component.getObject(ac.ot_type, 0);
                if (!object.Equals(csiObj, null))
                    ShowTutor(ac.sender, "list." + csiObj.objectName(), false);
            }
        }

        /// <summary>
        /// Parses ac.text as a colour and lets the user change it. results is always replaced and
        /// its "stringa" key holds the chosen colour on OK or the parsed input colour on cancel.
        /// </summary>
        public static void ShowColorDialog(csiActionCommand ac)
        {
            csiColor color = new csiColor(ac.text);
            frmVectorDrawColorDialog t = new frmVectorDrawColorDialog();
            t.color= color;
            if (t.ShowDialog() == DialogResult.OK)
            {
                color = t.color; ;
            }
            results = new Dictionary<string, string>();
            results.Add("stringa", color.ToString());

        }
        /// <summary>
        /// Only signals acceptance: on OK "stringa" is "OK"; on cancel results is left as is, which
        /// is null when called through handleCommand.
        /// </summary>
        public static void ShowExpressionEditor(csiActionCommand ac)
        {
            frmExpressionEditor t = new frmExpressionEditor();
            if (t.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("stringa", "OK");
            }

        }
        /// <summary>
        /// Shows a modal data sheet for object ac.objID of ac.ot_type and returns the sheet's bExit
        /// flag, which handleCommand code 55 turns into "DataSheet" = "1" or "0".
        /// </summary>
        public static bool ShowDataSheet(csiActionCommand ac)
        {
            frmDataSheet o = new frmDataSheet();
            o.Text = ac.title;
            o.options = ac.list;
            o.dataTable = ac.dataTable;
            o.csiObj = ac.component.getObject(ac.ot_type, ac.objID);
            o.ShowDialog();
            return o.bExit;
        }

        // Selezione da lista con possibile scelta dell'archivio condiviso
        public static void SelectByListEditor(object sender, csiComponent component, string title, int ot_type, string filter, int actionDraw, bool bRO, csiComponent cmpArchivio, bool bForceNew)
        {
            // Modal list selection. results is emptied first. When a separate archive component is
            // offered, frmSelect asks where to pick from: cancel writes "Archivio"="-1" and stops.
            // An existing grid with the same key is focused and the method returns with no
            // Archivio key. Otherwise a select-mode grid runs modally, and afterwards results
            // holds only "Archivio", "0" for the caller's component or "1" for the archive.
            checkResult();
            csiComponent selCmp = component;
            if(cmpArchivio != null && !cmpArchivio.Equals(component))
            {
                // The archive chooser is asked only when cmpArchivio is non-null and not Equal to
                // component; otherwise selection always uses component.
                if (frmSelect == null)
                {
                    frmSelect = new frmSelectArchivio();
                }
                frmSelect.Text = title + " da:";
                if (frmSelect.ShowDialog() != DialogResult.OK)
                {
                    if(results!=null)
                        results.Add("Archivio", "-1");
                    return;
                }
                // bCondiviso set by the chooser means the shared archive; otherwise the caller's
                // own component stays selected.
                if (frmSelect.bCondiviso && !object.Equals(cmpArchivio,null))
                {
                    selCmp = cmpArchivio;
                }
            }
            // Reuse is skipped when bForceNew is set, so a forced call always opens a fresh modal
            // grid.
            frmDataGridEditor dataEdit = null;
            if (!bForceNew)
            {
                dataEdit = getListEditor(selCmp, ot_type, filter, bRO);
                if (!object.Equals(dataEdit, null))
                {
                    dataEdit.Focus();
                    return;

                }
            }
            dataEdit = new frmDataGridEditor();
            dataEdit.component = selCmp;
            dataEdit.title = title;
            dataEdit.ot_type = ot_type;
            dataEdit.baseFilter = filter;
            dataEdit.bSelectMode = true;
            dataEdit.bRO = bRO;
            // Resets the current object of the type to 0 before the grid opens, so the grid starts
            // with no selection carried over.
            dataEdit.component.setCurrentObject(ot_type, 0);
            dataEdit.ShowDialog();
            // Emptying results after the dialog means anything written during it is discarded
            // before the Archivio key is added.
            checkResult();
            if(object.Equals(selCmp, component))
                results.Add("Archivio", "0");
            else
                results.Add("Archivio", "1");
        }

        /// <summary>
        /// Opens a file or folder with its shell association, for example a document in its
        /// registered program or a folder in the file browser. An empty name or a path that exists
        /// as neither file nor folder does nothing. With bWait the call blocks until the started
        /// process exits.
        /// </summary>
        public static void ShowDocumentEditor(csiComponent component, string filename, bool bWait)
        {
            // Implementato solo ShellExecute
            if (!filename.Equals(""))
            {
                if (System.IO.File.Exists(filename) || System.IO.Directory.Exists(filename))
                {
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    proc.StartInfo.FileName = filename;
                    proc.StartInfo.Arguments = "";
                    proc.StartInfo.UseShellExecute = true;
                    proc.StartInfo.RedirectStandardOutput = false;
                    proc.Start();
                    if (bWait)
                    {
                        proc.WaitForExit();
                    }
                }
            }
        }

        public static void ShowSezIdrEditor(csiComponent component)
        {
            frmSezIdrEditor dataEdit = new frmSezIdrEditor();
            dataEdit.MdiParent = mainForm;
            dataEdit.Show();
        }

        public static void ShowInternalTextEditor(csiComponent component, string filename)
        {
            if (System.IO.File.Exists(filename))
            {
                frmTextEditor dataEdit = new frmTextEditor();
                dataEdit.MdiParent = mainForm;
                dataEdit.Show();
                dataEdit.LoadFile(filename);
            }
          }
        /// <summary>
        /// Opens the wizard form that matches the numeric object type code, loading the object by
        /// its ID as text. Codes 408, 406 and 588 create a new object first when objID is 0, and
        /// store its ID back into ac. Several codes share frmWizardImp. A code not listed does
        /// nothing.
        /// </summary>
        public static void ShowWizard(csiActionCommand ac)
        {
            if (ac.ot_type == 113)
            {
                frmWizardTerrain w = new frmWizardTerrain();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 408)
            {
                // objID 0 creates a new object through csiEdificio.add named by getNextName(408,
                // ""). If add returns null, objID stays 0 and the wizard is given the lookup
                // result for ID "0".
                if (ac.objID == 0)
                {
                    csiObject csiobj = selbeZa.csiEdificio.add(ac.component, ac.component.getNextName(408, ""));
                    if (csiobj != null)
                    {
                        ac.objID = csiobj.ID;
                    }
                    frmWizardEdificio w = new frmWizardEdificio();
                    w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                    w.ShowDialog();
                }
                else
                {
                    frmWizardEdificio w = new frmWizardEdificio();
                    w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                    w.ShowDialog();
                }
            }
            else if (ac.ot_type == 806)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 5020)
            {
                frmWizardAcqNet w = new frmWizardAcqNet();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 5000)
            {
                frmWizardFgnNet w = new frmWizardFgnNet();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 5017)
            {
                frmWizardDefNet w = new frmWizardDefNet();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 406)
            {
                // The new object is tied to the current type-408 object: its name is the building
                // ID, and the first type-400 object whose "Edificio" equals it supplies the "Nome"
                // passed to add. Example: current name "E1" gives getNextName(406, "E1_").
                if (ac.objID == 0)
                {
                    string edificio = "";
                    string edificioID=ac.component.getCurrentObjectName(408);
                    csiObject[] edList = ac.component.getObjects(400, "Edificio", edificioID);
                    if (edList != null && edList.Length>0)
                    {
                        edificio = edList[0].getVarS("Nome");
                    }
                    // The positional arguments to add are passed as in the call; "Edificio" is
                    // then written again explicitly on the created object.
                    csiObject csiobj = selbeZa.csiUnitaImmobiliare.add(ac.component, ac.component.getNextName(ac.ot_type, edificioID+"_"), "",edificioID, "1",edificio,""); 
                    if (csiobj != null)
                    {
                        ac.objID = csiobj.ID;
                        csiobj.setVar("Edificio", edificioID);

                    }
                }
                frmWizardUI w = new frmWizardUI();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 588)
            {
                // objID 0 creates a new object with csiSezioneStradale.add, and its ID is used for
                // the wizard lookup.
                if (ac.objID == 0)
                {
                    csiObject csiobj = selbeZa.csiSezioneStradale.add(ac.component);
                    if (csiobj != null)
                    {
                        ac.objID = csiobj.ID;
                    }

                }
                frmWizardSezioneStradale w = new frmWizardSezioneStradale();

                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();

            }
            else if (ac.ot_type == 804)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 820)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 5037)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 814)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 801)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 811)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 822)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                w.ShowDialog();
            }
            else if (ac.ot_type == 805)
            {
                frmWizardImp w = new frmWizardImp();
                w.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                if (w.csiObj != null)
                    w.ShowDialog();
            }
            else if (ac.ot_type == 579 || ac.ot_type == 595 || ac.ot_type == 578)
            {
                frmWizardSezioneSolaio frmW = new frmWizardSezioneSolaio();
                if (ac.csiObj != null)
                    frmW.csiObj = ac.csiObj;
                else if (ac.ot_type != 0 && ac.objID != 0)
                    frmW.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                if (frmW.csiObj != null)
                {
                    frmW.ShowDialog();
                }

            }
        }

        public static void ShowSelectTemplate(csiActionCommand ac)
        {
            new frmSelectTemplate() { component = ac.component }.ShowDialog();
        }

        /// <summary>
        /// Starts filename through the shell with cmdline, in filename's folder, optionally
        /// waiting, and reports the outcome in results["ReturnCode"].
        /// </summary>
        public static void ShellCommand(csiComponent component, string filename, string cmdline, bool bWait)
        {
            Process cmd = new Process();
            cmd.StartInfo.FileName = filename;
            cmd.StartInfo.Arguments = cmdline;
            cmd.StartInfo.UseShellExecute = true;
            cmd.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(filename);
            // bStarted turns true as soon as Start returns, so an exception thrown later by
            // WaitForExit is swallowed and still reported as "1".
            bool bStarted = false;
            try
            {
                cmd.Start();
                bStarted = true;
                if (bWait)
                    cmd.WaitForExit();
            }
            catch
            {
            }
            if (results != null)
                results.Clear();
            else
                results = new Dictionary<string, string>();
            // ReturnCode is "1" when the program started and "0" when Start threw. Any earlier
            // results are cleared first.
            results.Add("ReturnCode", bStarted ? "1" : "0");
        }
        /// <summary>
        /// Starts the program named by config key "csiIfc.exe" with a
        /// "/csiIfc:&lt;service&gt;:&lt;code&gt;" argument. Example: service "import" and app code
        /// 42 give "/csiIfc:2:42". Nothing happens when the resolved path does not exist.
        /// </summary>
        public static void LaunchIfcService(csiComponent component, string service)
        {
            string path;
            path = csiConfig.getValue("csiIfc.exe", "");
            path = getRelativePath(path);
            if (!path.Equals("") && System.IO.File.Exists(path))
            {
                int ckey = csiTaskManager.app.getCode();
                int iservice = 0;
                // Service names map explore→0, maketype→1, import→2; any other text, including "",
                // keeps the initial 0.
                if (service.Equals("explore"))
                    iservice = 0;
                else if (service.Equals("maketype"))
                    iservice = 1;
                else if (service.Equals("import"))
                    iservice = 2;
                Process proc = new Process();
                proc.StartInfo.FileName = path;
                // Arguments are built without quotes; both parts are integers, so no space can
                // appear in them.
                proc.StartInfo.Arguments = "/csiIfc:" + iservice.ToString() + ":" + ckey.ToString();
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(path);
                proc.Start();
    
            }
        }

        /// <summary>
        /// Starts the program named by config key "csiCAD.exe" from its own folder with no
        /// arguments, when the resolved file exists.
        /// </summary>
        public static void LaunchCADService(csiComponent component, string service)
        {
            string path;
            path = csiConfig.getValue("csiCAD.exe", "");
            path = getRelativePath(path);
            if (!path.Equals("") && System.IO.File.Exists(path))
            {
                int ckey = csiTaskManager.app.getCode();
                Process proc = new Process();
                proc.StartInfo.FileName = path;
                proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(path);
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
            }
        }

        /// <summary>
        /// Starts the program named by config key "csiMap.exe" and passes service as one quoted
        /// argument, so a model path with spaces stays whole. Example: C:\a b\m.x becomes "C:\a
        /// b\m.x".
        /// </summary>
        public static void LaunchMAPService(csiComponent component, string service)
        {
            string path;
            path = csiConfig.getValue("csiMap.exe", "");
            path = getRelativePath(path);
            if (!path.Equals("") && System.IO.File.Exists(path))
            {
                int ckey = csiTaskManager.app.getCode();
                Process proc = new Process();
                proc.StartInfo.FileName = path;
                // An empty service yields the argument "" (two quote marks).
                proc.StartInfo.Arguments ="\""+ service+"\"";
                proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(path);
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
            }
        }

        /// <summary>
        /// Starts the program named by config key "csiOffice.exe" from its folder with no
        /// arguments; the app code is read but not passed.
        /// </summary>
        public static void LaunchOfficeService(csiComponent component, string service)
        {
            string path;
            int ckey = csiTaskManager.app.getCode();
            path = csiConfig.getValue("csiOffice.exe", "");
            path = getRelativePath(path);
            if (!path.Equals("") && System.IO.File.Exists(path))
            {

                Process proc = new Process();
                proc.StartInfo.FileName = path;
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.FileName = path;
                proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(path);
                proc.StartInfo.Arguments = "";
                proc.Start();

            }

        }

        // vedi http://msdn2.microsoft.com/en-us/library/system.io.path_methods(vs.80).aspx
        public static string getRelativePath(string path)
        {
            // Resolves a configured program path against the install folder. A bare name goes
            // under bin: "tool.exe" becomes EdsDIR\bin\tool.exe. Absolute paths and any other
            // relative form are returned unchanged.
            if (Path.GetDirectoryName(path) == "")
            {
                return csiTaskManager.EdsDIR + "\\bin\\" + path;
            }
            else if (Path.GetDirectoryName(path).StartsWith("..\\"))
            {
                return csiTaskManager.EdsDIR + "\\" + path.Substring(2);
            }
            return path;
        }

        /// <summary>
        /// Starts the program named by config key "csiBridge.exe" from its folder with no
        /// arguments; cmdBridge is the variant that passes an operation and the model file.
        /// </summary>
        public static void LaunchBridgeService(csiComponent component, string service)
        {
            string path;
            int ckey = csiTaskManager.app.getCode();
            path = csiConfig.getValue("csiBridge.exe", "");
            path = getRelativePath(path);
            if (!path.Equals("") && System.IO.File.Exists(path))
            {

                Process proc = new Process();
                proc.StartInfo.FileName = path;

                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.FileName = path;
                proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(path);
                proc.StartInfo.Arguments = "";
                proc.Start();

            }


        }

        /// <summary>
        /// Opens the model in ac.filename when no open component owns it. Otherwise every tree
        /// editor among that component's views is activated, with no early exit after the first
        /// one.
        /// </summary>
        public static void ShowModelEditor(csiActionCommand ac)
        {
            csiComponent cmp = csiTaskManager.findActiveDomain(ac.filename);
            if (object.Equals(cmp, null))
            {
                csiTaskManager.OpenCsiComponent(csiTaskManager.mainForm, ac.filename, false, false);
            }
            else
            {
                foreach (IEdsView v in cmp.views)
                {
                    if (v.GetType().Name.Equals("frmTreeViewEditor"))
                    {
                        v.ActivateView();
                    }
                }
            }
        }

        /// <summary>
        /// Opens a non-modal groups window; ac.ot_type is the element type and ac.ot_type2 the
        /// group type, and the window is restricted by ac.filter.
        /// </summary>
        public static void ShowGroupsManager(csiActionCommand ac)
        {
            frmGroupsManager dataEdit = new frmGroupsManager();
            dataEdit.component = ac.component;
            dataEdit.element_ot_type = ac.ot_type;
            dataEdit.group_ot_type = ac.ot_type2;
            dataEdit.filter = ac.filter;
            dataEdit.Text = ac.title;
            if (ac.sender.GetType().ToString() == "Form")
                dataEdit.MdiParent = ((Form)ac.sender).MdiParent;
            else
                dataEdit.MdiParent = mainForm;
            dataEdit.Show();
        }

        /// <summary>
        /// Returns the component already open for filename, or creates and loads one. Creation
        /// needs a non-negative file type code; the new component gets this class's handleCommand,
        /// an edsApp subcomponent and its registered object classes before anything else.
        /// </summary>
        public static csiComponent createComponent(string filename, bool bAddTaskList, string tArchivio)
        {
            csiComponent cmp = csiTaskManager.getDomainByFilename(filename);
            if (!object.Equals(cmp, null))
                return cmp;
            // A negative code means the file is not a recognised model type, and null is returned
            // before any domain is created.
            int exID = csiComponent.getTypeCsiFile(filename);
            if (exID < 0)
                return null;
            cmp = csiTaskManager.createDomainByFile(exID, bAddTaskList, tArchivio);
            if (!object.Equals(cmp, null))
            {
                // Wiring handleCommand here is what routes the component's commands back into this
                // class.
                cmp.handleCommand = handleCommand;
                cmp.subComponents.Add(new edsApp(cmp));
                cmp.registerObjects();
            }
            else
                return null;
            // The four shared archives are attached before Load, so they are in place while the
            // file is being read.
            cmp.cmpTipiBase = csiTaskManager.openArchivio("tipibase");
            cmp.cmpComuni = csiTaskManager.openArchivio("comuni");
            cmp.cmpAnagrafica = csiTaskManager.openArchivio("anagrafica");
            cmp.cmpTipologie = csiTaskManager.openArchivio("tipologie");
            cmp.Load(filename);
            return cmp;
        }

        /// <summary>
        /// Creates a model file from the first application's default template and opens it.
        /// Example: EdsDIR C:\E, code "abc", extension "xyz" copy
        /// C:\E\modules\abc\models\default.xyz over the chosen file.
        /// </summary>
        public static csiComponent createNewComponent(csiDomainInfo domainInfo,bool bSistemaIntegrato)
        {
            csiComponent cmp = null;
            SaveFileDialog sd = new SaveFileDialog();
            sd.FileName = "";
            // Filter shows one entry, "Documento <name>|*.<ext>", and DefaultExt makes the dialog
            // append the extension when the user omits it.
            sd.Filter = "Documento " + domainInfo.name + "|*."+domainInfo.extension;
            sd.DefaultExt = domainInfo.extension;
            if (sd.ShowDialog() != DialogResult.OK) return null;
            if (sd.FileName != "")
            {
                string defaultFilename = "";
                if (csiTaskManager.isMonoApplication())
                {
                    // Both branches build the same template path from applications[0], so the
                    // domain must list at least one application.
                    defaultFilename = csiTaskManager.EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + sd.DefaultExt;
                }
                else
                {
                    defaultFilename = csiTaskManager.EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + sd.DefaultExt;
                }
                // Copy overwrites the target. A missing template throws FileNotFoundException out
                // of this method.
                File.Copy(defaultFilename, sd.FileName, true);
                if(File.Exists(sd.FileName+".default"))
                    File.Delete(sd.FileName + ".default");
                if (File.Exists(defaultFilename + ".default"))
                    File.Copy(defaultFilename + ".default", sd.FileName + ".default",true);
                
                // An old .default sidecar is removed first, so after the copy the new model has
                // the template's sidecar or none, never a stale one.
                cmp = csiTaskManager.OpenCsiComponent(null, sd.FileName, true, false);
                if (!object.Equals(cmp, null))
                {
                    if(csiConfig.getValue("Wizard.Visible",true))
                        cmp.startWorkflow();
                }
            }
            return cmp;
        }

        /// <summary>
        /// Asks for a model type and creates it through createNewComponent. The dialog's static
        /// DomainsInfo and app are set before ShowDialog. Cancel or an unknown name gives null.
        /// </summary>
        public static csiComponent createNewModel(bool bSistemaIntegrato)
        {
            csiComponent cmp = null;
            frmNewModel dlgModel = new frmNewModel();
            frmNewModel.DomainsInfo = csiTaskManager.DomainsInfo;
            frmNewModel.app = csiTaskManager.app;
            if (dlgModel.ShowDialog() == DialogResult.OK)
            {
                csiDomainInfo domainInfo = csiTaskManager.findDomain(dlgModel.modelName);
                if (!object.Equals(domainInfo, null))
                {
                    cmp = createNewComponent(domainInfo, bSistemaIntegrato);
                }
            }
            return cmp;
        }

        public static void ShowHelp(object sender, csiComponent component, string helpResource)
        {
            ShowHelp(sender, component, helpResource, "Aiuto");
        }
        /// <summary>
        /// Help documents with an extension starting ".htm" (.htm, .html) go to the shared HTML
        /// window; anything else, including a name with no extension, is opened through the shell.
        /// </summary>
        public static void ShowHelp(object sender, csiComponent component, string helpResource,string title)
        {
            // GetExtension keeps the leading dot, so ".HTM" in upper case does not match and goes
            // to the shell.
            if (System.IO.Path.GetExtension(helpResource).StartsWith(".htm"))
            {
                if (sender.GetType().ToString() == "Form")
                    frmHtml.MdiParent = ((Form)sender).MdiParent;
                else
                    frmHtml.MdiParent = mainForm;
                // A blank title falls back to "Aiuto", the same default the three-argument
                // overload passes.
                if (title.Equals(""))
                {
                    title = "Aiuto";
                }
                frmHtml.Text = title;
                frmHtml.component = component;
                frmHtml.htmlResource = helpResource;
                frmHtml.Html();
                frmHtml.Show();
                frmHtml.BringToFront(); 
            }
            else
            {
                ShowDocumentEditor(component, helpResource, false);
            }
        }

        /// <summary>
        /// Hides the tutor window in Html mode or stops the sound in Audio mode; any other mode
        /// value does nothing.
        /// </summary>
        public static void HideTutor(object sender)
        {
            if (TutorMode.Equals("Html"))
            {
                if (frmTutor != null)
                    frmTutor.Hide();
            }
            else if(TutorMode.Equals("Audio"))
            {
                if (player != null)
                    player.Stop();
            }
        }
        /// <summary>
        /// Shows the tutor page or clip named tutorString from EdsDIR\tutor. Example: "edit.X" maps
        /// to EdsDIR\tutor\edit.X.html or edit.X.wav. A missing file, or bTutor off, does nothing.
        /// </summary>
        public static void ShowTutor(object sender, string tutorString,bool bModal)
        {
            if (!bTutor) return;
            if (TutorMode.Equals("Html"))
            {
                // The page is reloaded through htmlHelp on every call, because the same window
                // serves every tutor page.
                string helpResource = csiTaskManager.EdsDIR + "\\tutor\\" + tutorString + ".html";
                if (System.IO.File.Exists(helpResource) && System.IO.Path.GetExtension(helpResource).StartsWith(".htm"))
                {
                    frmTutor.Text = "Tutor";
                    frmTutor.helpResource = helpResource;
                    frmTutor.htmlHelp();
                    // Modal display clears the MDI parent first; the shared window must not
                    // already be visible, since Windows Forms refuses to show a visible form as a
                    // dialog.
                    if (bModal)
                    {
                        frmTutor.MdiParent = null;
                        frmTutor.ShowDialog();
                    }
                    else
                    {
                        if (sender.GetType().ToString() == "Form")
                            frmTutor.MdiParent = ((Form)sender).MdiParent;
                        else
                            frmTutor.MdiParent = mainForm;
                        frmTutor.Show();
                        frmTutor.BringToFront();
                    }
                }
            }
            else if (TutorMode.Equals("Audio"))
            {
                // SoundPlayer.Play is asynchronous, so the call returns while the clip plays; Stop
                // first ends any clip already playing.
                string soundResource = csiTaskManager.EdsDIR + "\\tutor\\" + tutorString + ".wav";
                if (player != null && System.IO.File.Exists(soundResource))
                {
                    player.Stop();
                    player.SoundLocation = soundResource;
                    player.Play();
                }
            }
        }
        
        /// <summary>
        /// Like ShowHelp, but ".pdf" files also go to the HTML window, and the window keeps its
        /// current title and is not brought to the front.
        /// </summary>
        public static void ShowHtml(object sender, csiComponent component, string htmlResource)
        {
            if (System.IO.Path.GetExtension(htmlResource).StartsWith(".htm") || System.IO.Path.GetExtension(htmlResource).Equals(".pdf"))
            {
                if (sender.GetType().ToString() == "Form")
                    frmHtml.MdiParent = ((Form)sender).MdiParent;
                else
                    frmHtml.MdiParent = mainForm;
                frmHtml.component = component;
                frmHtml.htmlResource = htmlResource;
                frmHtml.Html();

                frmHtml.Show();
            }
            else
            {
                ShowDocumentEditor(component, htmlResource, false);
            }
        }
        /// <summary>
        /// Looks for &lt;help path&gt;&lt;object name&gt;.&lt;key&gt;.html, for example help path
        /// H\, object "Obj", key "new" gives H\Obj.new.html. The help is shown only when that file
        /// exists.
        /// </summary>
        public static void ShowHelpCommand(object sender, csiComponent component, csiObject obj, string key)
        {
            string helpFile = component.getHelpPath() + obj.objectName() + "." + key + ".html";
            if (System.IO.File.Exists(helpFile))
            {
                ShowHelp(sender, component, helpFile);
            }
        }
        public static void ShowHtmlCommand(object sender, csiComponent component, csiObject obj, string key)
        {
            string htmlFile = component.getHelpPath() + obj.objectName() + "." + key + ".html";
            if (System.IO.File.Exists(htmlFile))
            {
                ShowHtml(sender, component, htmlFile);
            }
        }

        public static void ShowAbout(object sender, csiComponent component)
        {
            new frmAbout() { app = csiTaskManager.app, versionInfo = csiTaskManager.getVersionInfo() }.ShowDialog();
        }

        public static void ShowLicense(object sender,csiComponent component,csiVersionInfo vinfo)
        {
            
        }

        /// <summary>
        /// Opens a chart window for one object after its view check passes. A missing object
        /// returns silently; a failed or missing check shows a message with the check status.
        /// </summary>
        public static void ShowChartEditor(object sender, csiComponent component, int ot_type, int objID, string title)
        {
            csiObject csiObj = component.getObject(ot_type, "ID", objID.ToString());
            if (object.Equals(csiObj, null))
                return;
            // getCheck may return null; the message then has no status text.
            csiCheck check = csiObj.getCheck(csiObject.checkMode.view);
            if (check == null || !check.bResult)
            {
                csiActionCommand.ShowMessage(component, sender, "Impossibile visualizzare il grafico: " + (check != null ? check.status : ""));
                return;
            }
            frmChart dataEdit = null;
            dataEdit = new frmChart();
            dataEdit.component = component;
            // Title example: file "net", object "Node", name "N1", title "Q" gives "net.Node
            // <N1>.Q"; without a name it is "net.Node.Q".
            if (!csiObj.getName().Equals(""))
            {
                dataEdit.title = component.getActiveFileName(2) + "." + csiObj.objectName() + " <" + csiObj.getName()+">." + title;
            }
            else
            {
                dataEdit.title = component.getActiveFileName(2) + "." + csiObj.objectName() + "." + title;
            }
            dataEdit.ot_type = ot_type;
            dataEdit.objID = objID;
            dataEdit.chartList = csiObj.getChartList();
            if (sender.GetType().ToString() == "Form")
                dataEdit.MdiParent = ((Form)sender).MdiParent;
            else
                dataEdit.MdiParent = mainForm;
            // If Show throws, the window is closed so no half-built chart stays open.
            try
            {
                dataEdit.Show();
            }
            catch
            {
              dataEdit.Close();
            }
        }

        /// <summary>
        /// Leaves results non-null and empty. Helpers that then Add keys call it first, so they
        /// never hit a null or a key from an earlier command.
        /// </summary>
        public static void checkResult()
        {
            if (object.Equals(results, null))
            {
                results = new Dictionary<string, string>();
                return;
            }
            results.Clear();
        }

        /// <summary>
        /// results becomes whatever edsFlowDialog.execute returns for the form file, replacing the
        /// earlier dictionary.
        /// </summary>
        public static void ShowForm(csiComponent component, string filename, string title)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            results = dlg.execute(filename, title);
        }
        /// <summary>
        /// Writes "version" in full form for mode 0 or compact form for mode 1; any other mode
        /// leaves results empty.
        /// </summary>
        public static void GetAppVersion(csiComponent component,int mode)
        {
            checkResult();
            if (mode == 0)
            {
                results.Add("version", csiTaskManager.app.getVersion());
            }
            else if (mode == 1)
            {
                results.Add("version", csiApp.getCompactVersion(csiTaskManager.app.getVersion()));
            }
        }

        /// <summary>
        /// Fills results with version, driver name, layer prefix, numeric app code and app info
        /// code; the keys must be new because results is emptied first.
        /// </summary>
        public static void GetAppInfo(csiComponent component)
        {
            checkResult();
            results.Add("version", csiTaskManager.app.getVersion());
            results.Add("driver_name", csiTaskManager.app.getDriverName());
            results.Add("layer_prefix", csiTaskManager.app.getLayerPrefix());
            results.Add("app_code",csiTaskManager.app.getCode().ToString());
            if (!object.Equals(csiTaskManager.app, null))
            {
               results.Add("app_info_code", csiTaskManager.app.code);
            }
        }
        
        public static void GetAppUrl(csiComponent component)
        {
            checkResult();
            results.Add("url", csiTaskManager.getAppUrlHelp());
        }
        /// <summary>
        /// Asks for one line of text stored under "stringa". On cancel results is untouched, so the
        /// return value only says whether results is non-null: true on cancel if it already held
        /// something. Through handleCommand, results starts null, so true means OK.
        /// </summary>
        public static bool GetInputString(csiComponent component,string title, string text)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            dlg.addTextBox("stringa", text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = dlg.controls;
            }
            // The return value reflects results, not the dialog outcome.
            return !object.Equals(results,null);
        }
        /// <summary>
        /// Same as the overload above, with title, text and an optional positive width taken from
        /// ac.
        /// </summary>
        public static bool GetInputString(csiActionCommand ac)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = ac.component;
            dlg.Text = ac.title;
            if (ac.width > 0)
            {
                dlg.setWidth(Convert.ToInt32(ac.width));
            }
            dlg.addTextBox("stringa", ac.text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = dlg.controls;
            }
            return !object.Equals(results, null);
        }
        /// <summary>
        /// Edits ac.pt as latitude (x) and longitude (y) text; on OK results holds "Lat" and "Lon"
        /// as typed.
        /// </summary>
        public static bool GetInputLatLon(csiActionCommand ac)
        {
            frmLatLonDialog dlg = new frmLatLonDialog();
            dlg.component = ac.component;
            dlg.Lat = ac.pt.x.ToString();
            dlg.Lon = ac.pt.y.ToString();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("Lat", dlg.Lat);
                results.Add("Lon", dlg.Lon);
            }
            return !object.Equals(results, null);
        }
        

        /// <summary>
        /// Shows a combo of list with current preselected. An empty or null list returns at once
        /// and leaves results as it was. Cancel leaves an empty, non-null results.
        /// </summary>
        public static void GetInputList(csiComponent component, string title, string[] list, string current,int width)
        {
            if (list == null || list.Length == 0)
                return;
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            if (width > 0)
            {
                dlg.setWidth(width);
            }
            // The preselected index comes from ExtStrings.indexOf of current in list.
            dlg.addComboBox("stringa", list, selbeZa.ExtStrings.indexOf(current, list));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = dlg.controls;
            }
            else
            {
                // Cancel is made visible as an empty dictionary instead of the earlier contents.
                if (results != null)
                    results.Clear();
                else
                    results = new Dictionary<string, string>();
           }
        }
        /// <summary>
        /// Asks for a number as text under key "numero". range is not passed to the dialog, and on
        /// cancel results is left unchanged.
        /// </summary>
        public static void GetInputNumber(csiComponent component, string title, string range, string text,int width)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            if(width>0)
            {
                dlg.setWidth(width);
            }
            dlg.addTextBox("numero", text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = dlg.controls;
            }
        }
        /// <summary>
        /// Returns the typed integer, or 0 on cancel, so cancel cannot be told from an entered 0.
        /// Text that is not an integer makes Convert.ToInt32 throw FormatException. results is not
        /// touched.
        /// </summary>
        public static int GetIntNumber(string title, string range, string text, int width)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.Text = title;
            if (width > 0)
            {
                dlg.setWidth(width);
            }
            dlg.addTextBox("numero", text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Convert.ToInt32 of a string follows int.Parse rules for the current culture.
                return Convert.ToInt32(dlg.controls["numero"]);
            }
            return 0;
        }

        /// <summary>
        /// Edits a reference offset seeded from csiRifInfo.rif0; on OK results holds "X" and "Y" as
        /// text.
        /// </summary>
        public static void GetRifInfo(csiComponent component,string title)
        {
            frmGetRifInfo dlg = new frmGetRifInfo();
            dlg.rif = csiRifInfo.rif0;
            dlg.Text = title;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("X", dlg.rif.x.ToString());
                results.Add("Y", dlg.rif.y.ToString());
            }
        }
        /// <summary>
        /// Edits the section shape of ac.csiObj. The as cast passes null if the object does not
        /// implement ICsiSezIdr. On OK "Forma" holds the new shape text.
        /// </summary>
        public static void SezIdrEditor(csiActionCommand action)
        {
            if (action.csiObj != null)
            {
                frmSezIdrEditor frm = new frmSezIdrEditor();
                frm.sezIdrObj = action.csiObj as ICsiSezIdr;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    results = new Dictionary<string, string>();
                    results.Add("Forma", frm.sezIdrObj.getSezIdrForma());
                }
            }
        }

        /// <summary>
        /// Modal OK/Cancel text editor seeded with action.text; on OK results holds the edited text
        /// under "stringa".
        /// </summary>
        public static void TextEditor(csiActionCommand action)
        {
            frmTextEditor dlg = new frmTextEditor();
            dlg.bOKCancel = true;
            dlg.Text = "Modifica " + action.title;
            dlg.SetText(action.text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("stringa",dlg.GetText());
            }
        }

        /// <summary>
        /// Date input under key "data"; the return value follows the same rule as GetInputString,
        /// true whenever results is non-null.
        /// </summary>
        public static bool GetInputDate(csiComponent component,string title)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            dlg.addDate("data");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = dlg.controls;
            }
            return !object.Equals(results, null);
        }
        public static bool GetInputDate(csiActionCommand ac)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = ac.component;
            dlg.Text = ac.title;
            dlg.addDate("data");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = dlg.controls;
            }
            return !object.Equals(results, null);
        }
        /// <summary>
        /// Two date fields stored under "da" and "a"; cancel leaves results unchanged.
        /// </summary>
        public static void GetInputDateRange(csiComponent component, string title)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            dlg.addDate("da");
            dlg.addDate("a");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = dlg.controls;
            }
        }
        /// <summary>
        /// Shows the sections dialog with ac.parameters; when it reports bOK, every pair of its
        /// parameters is copied into a new results.
        /// </summary>
        public static void DlgMakeSections(csiComponent component, csiActionCommand ac)
        {
            melnoMex.SecondaryForms.frmMakeSections frm = new melnoMex.SecondaryForms.frmMakeSections();
            frm.parameters = ac.parameters;
            frm.ShowDialog();
            if (frm.bOK)
            {
                results = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> p in frm.parameters)
                {
                    results.Add(p.Key, p.Value);
                }
            }
        }
        /// <summary>
        /// Non-modal list of message links, under mainForm unless the sender's type name is "Form".
        /// A null sender is allowed.
        /// </summary>
        public static void ShowWarnings(object sender,csiComponent component,string title,csiObjectMsgLink[] warnings)
        {
            frmLinkList dlg = new frmLinkList();
            dlg.Text = title;
            dlg.list = warnings;
            dlg.component = component;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            dlg.Show();
        }

        public static void ShowLinkList(object sender, csiComponent component, string title, csiObjectMsgLink[] list)
        {
            frmLinkList dlg = new frmLinkList();
            dlg.Text = title;
            dlg.list = list;
            dlg.component = component;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            dlg.Show();
        }



        /// <summary>
        /// Non-modal 3D coordinate editor. dimUnit holds distance and height units separated by
        /// '|': "m|cm" gives m and cm, and "m" gives m for both.
        /// </summary>
        public static void ShowCoordsEditor(object sender, csiComponent component, int ot_type, int objID,double scala_distanze,double scala_quote,string dimUnit )
        {
            frmCoordsEditor dlg = new frmCoordsEditor();
            dlg.ot_type = ot_type;
            dlg.objID = objID;
            dlg.b3D= true;
            dlg.scala_distanze = scala_distanze;
            dlg.scala_quote = scala_quote;
            // Split always returns at least one element, so sep[0] is always available.
            string[] sep = dimUnit.Split('|');
            if (sep.Length >= 1)
                dlg.dim_distanze = sep[0];
            if (sep.Length >= 2)
                dlg.dim_quote = sep[1];
            else
                dlg.dim_quote = sep[0];
            dlg.component = component;
            if (sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            else
                dlg.MdiParent = mainForm;
            dlg.Show();
        }

        /// <summary>
        /// uIn and uEdit are static on the form, so they are set for every editor instance before
        /// this one opens. ac.points is read back after the dialog whatever button closed it.
        /// </summary>
        public static void ShowLocalCoordsEditor(csiActionCommand ac)
        {
            frmLocalCoordsEditor dlg = new frmLocalCoordsEditor();
            frmLocalCoordsEditor.uIn = ac.udml;
            frmLocalCoordsEditor.uEdit = ac.udml2;
            dlg.coordinate = ac.points;
            dlg.bCoord2D = ac.bCoords2D;
            dlg.ShowDialog();
            ac.points = dlg.coordinate;
        }
        public static void ShowShapeEditor(object sender, csiComponent component, int ot_type, int objID, IEdsView view)
        {
        }
        /// <summary>
        /// Asks the object to produce a printout for mode and opens the resulting file through the
        /// shell. A missing object, a null or empty path, or a path that does not exist ends the
        /// call silently.
        /// </summary>
        public static void PrintObject(object sender, csiComponent component, int ot_type,int objID,int mode)
        {
            csiObject p = component.getObject(ot_type, "ID", objID.ToString());
            if (Object.Equals(p, null))
                return;
            string path = p.printObject(mode);
            if (object.Equals(path, null))
                return;
            if (object.Equals(path, ""))
                return;
            if (!System.IO.File.Exists(path))
                return;
            csiActionCommand.ShellCommand(component,sender,path,"",false);
        }

        /// <summary>
        /// Same as PrintObject but for the list of the type restricted by filter, through
        /// printList.
        /// </summary>
        public static void PrintObjectList(object sender, csiComponent component, int ot_type, string filter, int mode)
        {
            csiObject p = component.getObject(ot_type);
            if (Object.Equals(p, null))
                return;
            string path = p.printList(filter, mode);
            if (object.Equals(path, null))
                return;
            if (object.Equals(path, ""))
                return;
            if (!System.IO.File.Exists(path))
                return;
            csiActionCommand.ShellCommand(component, sender, path, "", false);
        }
        /// <summary>
        /// Non-modal parameters window for one object, told the code of the single application
        /// through getMonoApplicationCode.
        /// </summary>
        public static void ShowParametersEditor(object sender, csiComponent component, string title, int ot_type, int objID)
        {
            frmParametersEditor2 dlg = new frmParametersEditor2();
            dlg.component = component;
            dlg.ot_type = ot_type;
            dlg.objID = objID;
            dlg.appCode = csiTaskManager.getMonoApplicationCode();
            if (sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            else
                dlg.MdiParent = mainForm;
            dlg.Show();
        }
        public static void ShowSubTipologieEditor(object sender, csiComponent component, string title, int ot_type, int objID)
        {
            frmSubTipologie dlg = new frmSubTipologie();
            dlg.component = component;
            dlg.ot_type = ot_type;
            dlg.objID = objID;
            if (sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            else
                dlg.MdiParent = mainForm;
            dlg.Show();
        }
        /// <summary>
        /// Opens the data editor for the typology named in the object's "Tipologia" variable, using
        /// the component that owns the typology and type code 208.
        /// </summary>
        public static void EditTipologia(object sender, csiComponent component, int ot_type, int objID)
        {
            csiObject csiObj = component.getObject(ot_type, "ID", objID.ToString());
            if (!object.Equals(csiObj, null))
            {
                csiTipologia ba = component.getTipologia(csiObj.getVarS("Tipologia"), true);
                if (!object.Equals(ba, null))
                {
                    ShowDataEditor(new csiActionCommand(ba.component, sender) { ot_type = 208, objID = ba.ID });
                }
            }
        }
        /// <summary>
        /// Non-modal process window running ac's delegate. processType "" uses ep; "SI" switches to
        /// functionSI with the string and integer parameters; any other value keeps function mode
        /// with no delegate set. executeProcess is reset to 0 before Show.
        /// </summary>
        public static void ExecuteProcess(csiActionCommand ac)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = ac.title;
            dlg.component = ac.component;
            dlg.mode = frmExecuteProcess.executeMode.function;
            // Only the exact strings "" and "SI" are recognised.
            if (ac.processType.Equals(""))
            {
                dlg.ep = ac.ep;
            }
            else if (ac.processType.Equals("SI"))
            {
                dlg.mode = frmExecuteProcess.executeMode.functionSI;
                dlg.epSI = ac.epSI;
                dlg.paramS = ac.paramS;
                dlg.paramI = ac.paramI;
            }
            dlg.MdiParent = mainForm;
            if (!object.Equals(ac.sender, null) && ac.sender.GetType().ToString() == "Form")
            {
                dlg.MdiParent = ((Form)ac.sender).MdiParent;
            }
            ac.component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Same window in function mode with an explicit delegate; the component's executeProcess
        /// counter is reset to 0 before the window starts.
        /// </summary>
        public static void ExecuteProcess(object sender, csiComponent component, string title, executeProcessDelegate ep)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = title;
            dlg.component = component;
            dlg.mode = frmExecuteProcess.executeMode.function;
            dlg.ep = ep;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Function mode taking one integer parameter; the delegate field and mode must match,
        /// since the window selects the delegate by mode.
        /// </summary>
        public static void ExecuteProcessI(object sender, csiComponent component, string title, executeProcessDelegateI ep,int paramI)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = title;
            dlg.component = component;
            dlg.mode = frmExecuteProcess.executeMode.functionI;
            dlg.epI = ep;
            dlg.paramI = paramI;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Load mode: the window runs lp with doc as its object parameter.
        /// </summary>
        public static void LoadProcess(object sender, csiComponent component, string title, loadProcessDelegate lp,object doc)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = title;
            dlg.component = component;
            dlg.mode = frmExecuteProcess.executeMode.load;
            dlg.lp = lp;
            dlg.paramO = doc;
            
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Calculation window driven by an integer-parameter delegate; each CalculateProcess
        /// overload fills a different delegate field.
        /// </summary>
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateI fCalc, int paramI)
        {
            frmCalculate dlg = new frmCalculate();
            dlg.Title = title;
            dlg.component = component;
            dlg.fCalc = fCalc;
            dlg.parameterI = paramI;

            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Calculation variant that also receives the object the calculation applies to.
        /// </summary>
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateOI fCalc, csiObject csiObj, int paramI)
        {
            frmCalculate dlg = new frmCalculate();
            dlg.Title = title;
            dlg.component = component;
            dlg.fCalcOI = fCalc;
            dlg.parameterI = paramI;
            dlg.csiObj = csiObj;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Calculation variant with a string parameter in dlg.parameters.
        /// </summary>
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateS fCalc, string paramS)
        {
            frmCalculate dlg = new frmCalculate();
            dlg.Title = title;
            dlg.component = component;
            dlg.fCalcS = fCalc;
            dlg.parameters = paramS;

            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }

        /// <summary>
        /// Calculation variant that receives an object link and the CAD view to refresh.
        /// </summary>
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateRefresh fCalc, string objLink, IEdsCADView cadView)
        {
            frmCalculate dlg = new frmCalculate();
            dlg.Title = title;
            dlg.component = component;
            dlg.fCalcR = fCalc;
            dlg.objLink = objLink;
            dlg.cadView = cadView;

            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        public static void SimulPlayer(object sender, csiComponent component, string title)
        {
            frmSimulPlayer dlg = new frmSimulPlayer();
            dlg.Text = title;
            dlg.component = component;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            dlg.Show();
        }
        public static void SimulGraph(object sender, csiComponent component, string title)
        {
            frmSimulGraph dlg = new frmSimulGraph();
            dlg.Text = title;
            dlg.component = component;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            dlg.Show();
        }

        /// <summary>
        /// String-parameter process; this is the only Execute variant that also hands the sender to
        /// the window.
        /// </summary>
        public static void ExecuteProcessS(object sender, csiComponent component, string title, executeProcessDelegateS ep, string paramS)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = title;
            dlg.component = component;
            dlg.mode = frmExecuteProcess.executeMode.functionS;
            dlg.epS = ep;
            dlg.paramS = paramS;
            dlg.sender = sender;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Process variant with the second string-delegate signature.
        /// </summary>
        public static void ExecuteProcessSS(object sender, csiComponent component, string title, executeProcessDelegateSS ep, string paramSS)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = title;
            dlg.component = component;
            dlg.mode = frmExecuteProcess.executeMode.functionSS;
            dlg.epSS = ep;
            dlg.paramSS = paramSS;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Process variant with both an integer and a string parameter.
        /// </summary>
        public static void ExecuteProcessIS(object sender, csiComponent component, string title, executeProcessDelegateIS ep, int paramI, string paramS)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = title;
            dlg.component = component;
            dlg.mode = frmExecuteProcess.executeMode.functionIS;
            dlg.epIS = ep;
            dlg.paramI = paramI;
            dlg.paramS = paramS;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Print window for a template file and print delegate. It resets the component's
        /// printProcess counter, not executeProcess.
        /// </summary>
        public static void PrintProcess(object sender, csiComponent component, string title, string filename,csiPrintDocument.printDocDelegate pd, int mode)
        {
            frmPrintProcess dlg = new frmPrintProcess();
            dlg.Text = title;
            dlg.component = component;
            dlg.template = filename;
            dlg.pd = pd;
            dlg.mode = mode;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null) && sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            component.printProcess = 0;
            dlg.Show();
        }
        /// <summary>
        /// Non-modal selection-mode editor over the named selection; handleCommand code 39 uses it
        /// with the selection "l1".
        /// </summary>
        public static void ShowDataEditorViewSection(object sender, csiComponent component, string selection)
        {
            frmDataEditor dataEdit = new frmDataEditor();
            dataEdit.config = new frmDataEditor.Config(component, 0);
            dataEdit.mode =  frmDataEditor.modeGet.select;
            dataEdit.selection = selection;
            dataEdit.index =1;
            dataEdit.actionDraw = 0;
            dataEdit.IsNew = false;
            dataEdit.ReadOnly = false;
            dataEdit.filter = "";
            
            if (sender.GetType().ToString() == "Form")
                dataEdit.MdiParent = ((Form)sender).MdiParent;
            else
                dataEdit.MdiParent = mainForm;
            dataEdit.Show();
        }

        /// <summary>
        /// Reuses the shared image window: the new URL is loaded before Show, replacing any image
        /// shown before.
        /// </summary>
        public static void ShowImage(object sender, csiComponent component, string urlResource)
        {
             if (sender.GetType().ToString() == "Form")
                    frmImage.MdiParent = ((Form)sender).MdiParent;
            else
                frmImage.MdiParent = mainForm;
            frmImage.urlResource = urlResource;
            frmImage.showImage();
            frmImage.Show();
        }
        /// <summary>
        /// Same pattern for the shared media window.
        /// </summary>
        public static void ShowMedia(object sender, csiComponent component, string urlResource)
        {
             if (sender.GetType().ToString() == "Form")
                    frmViewMedia.MdiParent = ((Form)sender).MdiParent;
            else
                frmViewMedia.MdiParent = mainForm;
            frmViewMedia.urlResource = urlResource;
            frmViewMedia.showImage();
            frmViewMedia.Show();
        }

        /// <summary>
        /// Modal dialog for copying the children of one object.
        /// </summary>
        public static void CopyChildreen(object sender, csiComponent component, int ot_type, int objID)
        {
            frmCopyChildreen dlg = new frmCopyChildreen();
            dlg.component = component;
            dlg.ot_type = ot_type;
            dlg.objID = objID;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Asks the registered object of ot_type to create a graphic object in cadview on behalf of
        /// sender. If the view then reports a last object, sender runs action with that object's
        /// type and ID. Any exception, including one from a null cadview, becomes a message.
        /// </summary>
        public static void NewGraphObject(IEdsCADView cadview,csiComponent component, int ot_type, csiObject sender, int action)
        {
            try
            {
                csiObject r = sender;
                component.getObject(ot_type).newGraphObject(new csiObject.csiNewObjectRequest(cadview, r));
                if (!object.Equals(cadview.getLastObject(), null))
                {
                    csiObjectLink lo = cadview.getLastObject();
                    // getLastObject is read twice; both reads must return the same link for the
                    // action to target the new object.
                    sender.ExecuteAction(cadview, action, lo.ot_type,lo.objID,"");
                }
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, sender, "Impossibile completare il comando grafico: " + ex.Message);
            }
        }
        /// <summary>
        /// The alias's parent type creates the object; the alias record is then bound to the new
        /// object's ID.
        /// </summary>
        public static void NewGraphObjectAlias(IEdsCADView cadview, csiComponent component, int ot_type_alias, csiObject sender, int action)
        {
            try
            {
                csiObject r = sender;
                // Type codes with no alias end the call without a message.
                csiObjectAlias alias = component.getAlias(ot_type_alias);
                if (object.Equals(alias, null))
                    return;
                // The alias is updated only when the parent type reports that it created a graphic
                // object. A missing alias ends the call silently; an exception is shown as a message.
                if (component.getObject(alias.ot_type_parent).newGraphObject(new csiObject.csiNewObjectRequest(cadview, r)))
                {
                    if (!object.Equals(cadview.getLastObject(), null))
                    {
                        csiObjectLink lo = cadview.getLastObject();
                        component.updateAliasObject(ot_type_alias,cadview, lo.objID);
                    }
                }

            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, sender, "Impossibile completare il comando grafico: " + ex.Message);
                
            }
        }
        /// <summary>
        /// Asks for a name and then a floor count through two dialogs, reading each from results.
        /// If a dialog is cancelled while results is null, TryGetValue throws
        /// NullReferenceException, which the empty catch absorbs.
        /// </summary>
        public static void NewEdiMod(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                string nome = "A";
                GetInputString(component, "Nome:", "");
                // TryGetValue sets nome to null when the key is absent, overriding the "A" start
                // value.
                results.TryGetValue("stringa", out nome);
                string s_num = "";
                GetInputNumber(component, "Numero di piani:", "[1;5]", "1",0);
                if (results.TryGetValue("numero", out s_num))
                {
                    short num = Convert.ToInt16(s_num);
                }
            }
            catch
            {

            }
        }

        public static void NewBuildMod(IEdsCADView cadview, csiComponent component, string filter)
        {
        }

        /// <summary>
        /// Asks for a name through GetInputString; same null and catch behaviour as NewEdiMod.
        /// </summary>
        public static void NewAcqNet(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                string nome = "A";
                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out nome);
            }
            catch
            {

            }
        }
        public static void NewFgnNet(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                string nome = "A";
                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out nome);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Modal send dialog for the named selection of the component.
        /// </summary>
        public static void ShowSendMail(object sender, csiComponent component, string selection)
        {
            frmSendMail dlg = new frmSendMail();
            dlg.component = component;
            dlg.selection = selection;
            dlg.ShowDialog();
        }

        public static void ShowObjectOptions(object sender, csiComponent component, int ot_type, int objID)
        {
            frmViewObjectOptions dlg = new frmViewObjectOptions();
            dlg.csiObj = component.getObject(ot_type, "ID", objID.ToString()); ;
            if (sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
            else
                dlg.MdiParent = mainForm;
            dlg.Show();
        }

        /// <summary>
        /// Lets the user pick one of the type names in ac.list. Cancel returns the first entry, so
        /// the list must hold at least one element or an IndexOutOfRangeException follows.
        /// </summary>
        public static string SelectType(csiActionCommand ac)
        {
            frmSelectType dlg = new frmSelectType();
            dlg.ot_types = ac.list;
            dlg.Text = ac.title;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.ot_type; ;
            }
            else
            {
                return ac.list[0];
            }
        }
        // Apre e mostra una pagina web
        public static void ShowWebPage(object sender, csiComponent component, string title, string url)
        {
            // Non-modal browser window showing url with title as caption.
            frmWeb formweb = new frmWeb();
            if (sender.GetType().ToString() == "Form")
            {
                formweb.MdiParent = ((Form)sender).MdiParent;
            }
            else
            {
                formweb.MdiParent = mainForm;
            }
            formweb.Text = title;
            formweb.url = url;
            formweb.Show();

        }

        /// <summary>
        /// Always parented to csiTaskManager.mainForm, regardless of sender.
        /// </summary>
        public static void ShowDataExplorer(object sender, csiComponent component, string title)
        {
            var frm = new frmDataExplorer();
            frm.component = component;
            frm.MdiParent = (Form)csiTaskManager.mainForm;
            frm.Show();
        }

        /// <summary>
        /// Replaces results with a single "ErrorCode" entry holding the number as text.
        /// </summary>
        public static void setError(int errorCode)
        {
            results = new Dictionary<string, string>();
            results.Add("ErrorCode", errorCode.ToString());
        }

        /// <summary>
        /// Lets the user choose which of the object's swap selections to include, starting from
        /// ac.list. On OK every chosen item's text becomes a key with an empty value; two items
        /// with the same text throw on Add.
        /// </summary>
        public static void ShowIncludeObjectsEditor(csiActionCommand ac)
        {
            IObjectEditor o = ac.csiObj;
            frmIncludeObjectsEditor frm = new frmIncludeObjectsEditor();
            frm.objectsFrom = o.getSwap().selections;
            frm.objectsTo = ac.list;
            frm.Text = "Includi " + o.getSwap().title;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                string[] exec = new string[frm.objectsTo.Length];
                // The 1-based loop copies item i-1, so exec has the same length and order as
                // objectsTo.
                for (int i = 1; i <= frm.objectsTo.Length; i++)
                {
                    exec[i - 1] = frm.objectsTo[i - 1].ToString();
                }
                results = new Dictionary<string, string>();
                foreach (string res in exec)
                {
                    results.Add(res, ""); ;
                }
            }

        }

        /// <summary>
        /// Lets the user replace ac.csiObj with another object of a class belonging to
        /// ac.csiObjParent, chosen by class name ac.text. On OK results names the chosen object's
        /// component by position and its link.
        /// </summary>
        public static void ShowSelectObjectsEditor(csiActionCommand ac)
        {
            frmSelectObjectEditor frm = new frmSelectObjectEditor();
            frm.selObj = ac.csiObj;
            frm.selObjParent = ac.csiObjParent;
            string classObjType = ac.text;
            frm.Text = "Cambia " + frm.selObj.objectName() + " in " + frm.selObjParent.objectName();
            // Class list fallback: getClassObjects with false first, then with true when that
            // gives null.
            frm.classObjects = frm.selObj.getClassObjects(frm.selObj, false);
            if (frm.classObjects == null)
            {
                frm.classObjects = frm.selObj.getClassObjects(frm.selObj, true);
            }
            // The chosen class comes from the parent's current class. For type 208 with an empty
            // current class, the object's own "Tipologia" default replaces it, and a null class
            // falls back to the parent's default class.
            frm.selClassObj = frm.selObjParent.getCurrentClass(classObjType);
            if (!object.Equals(frm.selClassObj, null) && frm.selClassObj.Equals("") && ac.csiObj.csiType() == 208)
            {
                // Per la tipologia si usa il default della classe "Tipologia"
                frm.selClassObj = ac.csiObj.getDefaultClass("Tipologia");
            }
            if (object.Equals(frm.selClassObj, null))
            {
                frm.selClassObj = frm.selObjParent.getDefaultClass(classObjType);
            }
            if(!object.Equals(frm.selClassObj,null))
                frm.objects = frm.selObj.getObjects(frm.selObj, frm.selClassObj.ToString(), false);
            else
                frm.objects = frm.selObj.getObjects(frm.selObj, null, false);
            // The archive mode for the class is taken from the parent and passed to the dialog
            // unchanged.
            frm.mode = frm.selObjParent.getArchivioMode(classObjType);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                
                // An OK with no chosen object leaves results empty but non-null.
                csiObject r = (csiObject)frm.retObj;
                results = new Dictionary<string, string>();
                if (!object.Equals(r, null))
                {

                    // z is the 1-based position of the chosen object's component in the parent's
                    // component list. Example: list [A, B, C] and object in B gives "2"; no match
                    // ends the loop at Count+1, which is "4" here.
                    int z = 0;
                    z = 1;
                    for (; z <= ac.csiObjParent.component.components.Count; z++)
                    {
                        if (ac.csiObjParent.component.components[z - 1] == r.component)
                        {
                            break;
                        }
                    }
                    results.Add("csiComponent", Convert.ToString(z));
                    results.Add("csiObject", r.getLink());
                }
            }

        }
        // Funzione generica per avviare un comando su EDS Bridge
        public static void cmdBridge(csiActionCommand ac,string bridgeOp, bool bModeInput, bool bWait)
        {
                        
            // Runs the bridge program with an operation and the model file. Example: op "x2xls",
            // input mode, file C:\m\a.x gives "/x2xls" "/i:C:\m\a.x" with both parts quoted. Only
            // a bare program name is resolved under EdsDIR\bin; other paths are used as
            // configured.
            string csiBridgeExe = csiConfig.getValue("csiBridge.exe", "");
            if (!csiBridgeExe.Equals(""))
            {
                // Il percorso può contenere anche una sottocartella
                if (System.IO.Path.GetDirectoryName(csiBridgeExe).Equals(""))
                {
                    csiBridgeExe = csiTaskManager.EdsDIR + "\\bin\\" + csiBridgeExe;
                }
                if (System.IO.File.Exists(csiBridgeExe))
                {
                    string filePath = ac.component.getActiveFileName(0);
                    Process cmd = new Process();
                    cmd.StartInfo.FileName = csiBridgeExe;
                    // Output mode writes /o: instead of /i:, telling the bridge to write into the
                    // model instead of reading from it.
                    cmd.StartInfo.Arguments = "\"/" + bridgeOp + "\"";
                    if (bModeInput)
                    {
                        cmd.StartInfo.Arguments += " \"/i:" + filePath + "\"";
                    }
                    else
                    {
                        cmd.StartInfo.Arguments += " \"/o:" + filePath + "\"";
                    }
                    cmd.StartInfo.UseShellExecute = true;
                    cmd.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(csiBridgeExe);
                    // Waiting happens only when Start returns true.
                    if (bWait)
                    {
                        if (cmd.Start())
                        {
                            cmd.WaitForExit();
                        }
                    }
                    else
                    {
                        cmd.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the path of the PDF manual. A single-application install uses its own module,
        /// otherwise the driver of the first domain. With no domains the result stays "".
        /// </summary>
        public static string getManualOnLine()
        {            
            string path="";

            if (csiTaskManager.isMonoApplication())
            {
                path=csiTaskManager.EdsDIR + "\\modules\\" + csiTaskManager.getMonoApplicationCode()+"\\help\\manuale.pdf";
            }
            else if (csiTaskManager.DomainsInfo.Count > 0)
            {
                path = csiTaskManager.EdsDIR + "\\modules\\" + csiTaskManager.DomainsInfo[0].driver + "\\help\\manuale.pdf";
            }
            return path;
        }


        /// <summary>
        /// Opens the application's help URL after replacing $INSTALLDIR with the install folder; an
        /// empty URL shows a message instead.
        /// </summary>
        public static void showHelp()
        {
            string urlResource = csiTaskManager.getAppUrlHelp();
            if (!urlResource.Equals(""))
            {
                urlResource = urlResource.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
                ShowHelp(csiTaskManager.mainForm, null, urlResource);
            }
            else
                MessageBox.Show("Impossibile mostrare l'help");
        }

        public static void showTutorial()
        {
            string urlResource = csiTaskManager.getAppUrlTutorial();
            if (!urlResource.Equals(""))
            {
                urlResource = urlResource.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
                ShowHelp(csiTaskManager.mainForm, null, urlResource);
            }
            else
                MessageBox.Show("Impossibile mostrare il tutorial");
        }
        /// <summary>
        /// Closes the active domain after asking about unsaved changes. Yes saves, No discards,
        /// Cancel keeps the domain open. After Close the domain is removed from the Domains list.
        /// </summary>
        public static void chiudiModulo()
        {
            if (!object.Equals(csiTaskManager.activeDomain, null))
            {
                if (csiTaskManager.activeDomain.isModified())
                {
                    // The question appears only when isModified reports changes; otherwise the
                    // domain closes without asking.
                    DialogResult ris = MessageBox.Show("Il progetto è stato modificato. Salvare le modifiche?", "Attenzione", MessageBoxButtons.YesNoCancel);
                    if (ris == DialogResult.Yes)
                    {
                        csiTaskManager.activeDomain.Save();
                    }
                    else if (ris == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                csiTaskManager.activeDomain.Close();
                csiTaskManager.Domains.Remove(csiTaskManager.activeDomain);
            }
        }

         /// <summary>
         /// When the software is active (bHybernate false), the user must confirm; when it is
         /// already hibernated, deactivation runs without a question.
         /// </summary>
         public static void removeActivationQuery()
         {
             if (!csiTaskManager.bHybernate)
             {
                 if (MessageBox.Show("Il software è attivato. Si vuole disattivarlo?", "Accesso",  MessageBoxButtons.YesNo) == DialogResult.No)
                     return;
             }
                removeActivation();
         }

         /// <summary>
         /// Removes the local activation and puts the application into its inactive state:
         /// hibernate on, configuration flags 0, menus refreshed.
         /// </summary>
         public static void removeActivation()
         {
             // The app code is cast to short, which in the default unchecked context keeps only
             // the low 16 bits: 70000 becomes 4464.
             SoftKey.deactivateLocal(csiTaskManager.EdsDIR + "\\bin\\MatrixLib.dll", (short)csiTaskManager.app.getCode());
             csiTaskManager.bHybernate = true;
             csiTaskManager.app.config = 0;
             (mainForm as ICsiMenu).updateMenu("activation.remove", null, null);

         }
         
        // Gestione della selezione del tipo di attivazione

        public static void selectActivation()
        {
                
            // Dispatches on the kind chosen in the activation dialog. Any other value, including
            // closing without a choice, does nothing, and calcNumDomini runs in every case.
            frmSelectActivation frm = new frmSelectActivation();
            frm.ShowDialog();
            switch (frm.select)
            {
                case "std":
                    standardActivation();
                    break;
                case "free":
                    freeActivation();
                    break;
                case "sub":
                    subscribeActivation();
                    break;
                case "remove":
                    removeActivationQuery();
                    break;
            }
            // Recounted after every choice, so menus and limits follow the new activation state.
            csiTaskManager.calcNumDomini();
        }

        /// <summary>
        /// Re-activates with the standard licence kind. An already active install is asked first;
        /// then the current activation is removed and the licence dialog runs. Afterwards
        /// hibernation is recomputed from the local activation, or cleared in demo mode.
        /// </summary>
        public static void standardActivation()
        {

            if (!csiTaskManager.bHybernate)
            {
                if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
            }
            removeActivation();
            // Caricamento delle proprietà statiche
            frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
            // The dialog's static properties are set before the instance is created, so they are
            // in place when the constructor runs.
            frmLicense6.app = csiTaskManager.app;
            frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
            frmLicense6.debug = csiTaskManager.debug;
            frmLicense6 dlg = new frmLicense6() {
                appCode = csiTaskManager.getLicenseAppCode(""),
                appVersion = csiTaskManager.getLicenseVersion()
            };
            dlg.ShowDialog();
            // A demo result always leaves the application active, whatever checkLocalActivation
            // would return.
            if (!csiTaskManager.demo)
            {
                csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
            }
            else
            {
                csiTaskManager.bHybernate = false;
            }
            (mainForm as ICsiMenu).updateMenu("activation.standard", null, null);

        }

        /// <summary>
        /// Same sequence as standardActivation with the licence code for "free".
        /// </summary>
        public static void freeActivation()
        {
            
            if (!csiTaskManager.bHybernate)
            {
                if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
            }
            removeActivation();
            // Caricamento delle proprietà statiche
            frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
            frmLicense6.app = csiTaskManager.app;
            frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
            frmLicense6.debug = csiTaskManager.debug;
            frmLicense6 dlg = new frmLicense6() {
                appCode = csiTaskManager.getLicenseAppCode("free"),
                appVersion = csiTaskManager.getLicenseVersion()
            };
            dlg.ShowDialog();
            if (!csiTaskManager.demo)
            {
                csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
            }
            else
            {
                csiTaskManager.bHybernate = false;
            }
            (mainForm as ICsiMenu).updateMenu("activation.free", null, null);
        }

        /// <summary>
        /// Same sequence as standardActivation with the licence code for "sub".
        /// </summary>
        public static void subscribeActivation()
        {
                            
            if (!csiTaskManager.bHybernate)
            {
                if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
            removeActivation();
            // Caricamento delle proprietà statiche
            frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
            frmLicense6.app = csiTaskManager.app;
            frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
            frmLicense6.debug = csiTaskManager.debug;
            frmLicense6 dlg = new frmLicense6() {
                appCode = csiTaskManager.getLicenseAppCode("sub"),
                appVersion = csiTaskManager.getLicenseVersion()
            };
            dlg.ShowDialog();
            if (!csiTaskManager.demo)
            {
                csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
            }
            else
            {
                csiTaskManager.bHybernate = false;
            }
            (mainForm as ICsiMenu).updateMenu("activation.subscribe", null, null);
        }

        /// <summary>
        /// Unlike the other kinds, demo activation does not call removeActivation first, so the
        /// existing activation stays in place while the dialog runs.
        /// </summary>
        public static void demoActivation()
        {
            
            if (!csiTaskManager.bHybernate)
            {
                if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
            // Caricamento delle proprietà statiche
            frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
            frmLicense6.app = csiTaskManager.app;
            frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
            frmLicense6.debug = csiTaskManager.debug;
            frmLicense6 dlg = new frmLicense6() {
                appCode = csiTaskManager.getLicenseAppCode("demo"),
                appVersion = csiTaskManager.getLicenseVersion()
            };
            dlg.ShowDialog();
            if (!csiTaskManager.demo)
            {
                csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
            }
            else
            {
                csiTaskManager.bHybernate = false;
            }
            (mainForm as ICsiMenu).updateMenu("activation.demo", null, null);
        }

        /// <summary>
        /// Stores the application status as value "key" under a machine-wide registry key whose
        /// name depends on isSS. Writing under HKLM without administrator rights throws, and that
        /// exception is swallowed.
        /// </summary>
        public static void updateRegister()
        {
            try
            {
                RegistryKey key;
                // CreateSubKey opens the key if it already exists, so repeated calls overwrite the
                // same value.
                if(csiTaskManager.isSS())
                    key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\SS2024");
                else
                    key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\EI2024");
                key.SetValue("key", csiTaskManager.app.getStatus());
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decides whether the application runs active or hibernated from the stored product key.
        /// The local key check comes first, then an online check when that fails, then a test-build
        /// override. The user record is updated only when active, and menus are refreshed at the
        /// end. With no product key, or no version info, nothing changes.
        /// </summary>
        public static void checkAuthenticate()
        {

            csiVersionInfo vinfo = csiTaskManager.getVersionInfo();
            updateRegister();
            string userKey = csiConfig.getValue("Protection.Email", "");
            // Dashes are removed before any check: "AB-CD" is checked as "ABCD".
            string pKey = csiConfig.getValue("Protection.ProductKey", "").Replace("-", "");
            if (!pKey.Equals("") && vinfo != null)
            {
                SoftKey.AuthenticateObject ao = null;
                string dllname =  csiTaskManager.EdsDIR + "\\bin\\MatrixLib.dll"; 
                ao = SoftKey.checkSWKey(dllname, vinfo.appCode, vinfo.getCompactVersion(), pKey);
                // A valid local key with flags other than "-1" activates. The flags become the
                // config number, and an expiry date, when present, is stored and compared with the
                // current time.
                if (ao != null && !ao.bError)
                {
                    // Convert.ToInt64 of a non-numeric flags string throws FormatException, which
                    // is not caught here.
                    if(!ao.flags.Equals("-1"))
                    {                       
                            if (!object.Equals(csiTaskManager.app, null))
                            {
                                csiTaskManager.app.config = Convert.ToInt64(ao.flags);
                                if (ao.bScadenza)
                                {
                                    csiTaskManager.app.scadenza = (DateTime)ao.scadenza;
                                }
                            }
                            csiTaskManager.bHybernate = false ;
                            // se è scaduta la licenza
                            if (ao.bScadenza && ao.scadenza <= csiTaskManager.GetCurrentTime())
                            {
                                csiTaskManager.bHybernate = true;
                            }
                            // Controlla la scadenza anche sul server
                            if (ao.bScadenza && !csiTaskManager.subscription)
                            {
                                csiTaskManager.CheckScadenzaByServer(dllname, userKey);
                                }
                            }
                    else
                    {
                        // Flags "-1" from a valid key keep the application hibernated.
                        csiTaskManager.bHybernate = true;
                    }

 
                }
                else
                {
                    // A failed local check hibernates first; only a demo licence confirmed online
                    // reactivates it.
                    csiTaskManager.bHybernate = true;
                    // The online check needs both e-mail and key. It sends the installation code
                    // and the activation code derived from it, and any exception leaves the
                    // application hibernated.
                    if (!userKey.Equals("") && !pKey.Equals(""))
                    {
                        short[] icode = SoftKey.getInstallationCode(dllname);
                        try
                        {
                            SoftKey.AuthenticateObject result = SoftKey.authenticateLicense6(SoftKey.getLicenseConfig().server, userKey, 
                                                                                            SoftKey.checkProductWith(pKey), vinfo.appCode.ToString(),
                                                                                            vinfo.getCompactVersion(),SoftKey.CodeToString(icode),
                                                                                            SoftKey.CodeToString(SoftKey.getActivationCode(dllname, icode)));
                            if (result != null && !result.bError && result.isDemo())
                            {
                                csiTaskManager.bHybernate = false;
                                csiTaskManager.app.config = (long) result.getFlag();
                                csiTaskManager.demo = true;
                            }
                        }
                        catch
                        { 
                        }
                    }
                }
                // Test builds end active with test flags whatever the checks above decided.
                if (csiTaskManager.app.isTest())
                {
                    csiTaskManager.bHybernate = false;
                    csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
                }
				 // The user record is updated only for an active application.
				 if (!csiTaskManager.bHybernate)
                {
                     csiTaskManager.UpdateUserWithEmail(userKey);
                }
                  (mainForm as ICsiMenu).updateMenu("checkautenticate", null, null);
            }
        }
      
        /// <summary>
        /// Reads API keys for the two named service entries into the map settings. When a lookup
        /// returns null, the literal string written in the code is stored instead.
        /// </summary>
        public static void checkServices()
        {
            selbeZa.core.services.ServiceResponse r = selbeZa.core.services.getInfoService("google.elevation");
            if (r != null)
            {

                selbeZa.maps.GoogleApiKeyMapElevation = r.apiKey; ;
            }
            else
            {
                selbeZa.maps.GoogleApiKeyMapElevation = "YOUR_GOOGLE_ELEVATION_API_KEY";
            }


            r = selbeZa.core.services.getInfoService("google.maps");
            if (r != null)
            {

                selbeZa.maps.GoogleApiKeyMapGeoCoding = r.apiKey; ;
            }
            else
            {
                 selbeZa.maps.GoogleApiKeyMapGeoCoding = "YOUR_GOOGLE_MAPS_API_KEY";
            }

        }

        /// <summary>
        /// Adds one access rule for Account to the folder's ACL by read, modify and write back. The
        /// three-argument rule constructor sets no inheritance flags, so the rule covers the folder
        /// itself and not its contents.
        /// </summary>
        public static void AddDirectorySecurity(string FileName, string Account,FileSystemRights Rights,AccessControlType ControlType) 
        {
          // Create a new API-file access-control list
          DirectoryInfo dInfo = new DirectoryInfo(FileName);
          DirectorySecurity dSecurity = dInfo.GetAccessControl();
          // Add the new rule for the file path.
          dSecurity.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
          // Modify the existing ACL/
          dInfo.SetAccessControl(dSecurity);
        }
       

        /// <summary>
        /// Starts the program set by config key "Epanet.Exe", resolved like the other tools, with
        /// argument passed as given; paths with spaces must already be quoted by the caller. An
        /// empty setting does nothing.
        /// </summary>
        public static void StartEpanet(string argument)
        {
            Process proc = new Process();
            string pathexe = csiConfig.getValue("Epanet.Exe","");
            if (pathexe != null && !pathexe.Equals(""))
            {
                proc.StartInfo.FileName = getRelativePath(pathexe);
                proc.StartInfo.Arguments = argument;
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(proc.StartInfo.FileName);
                proc.Start();
            }
            
            
        }

        /// <summary>
        /// Same as StartEpanet for config key "SWMM.Exe".
        /// </summary>
        public static void StartSWMM(string argument)
        {
            Process proc = new Process();
            if (proc != null)
            {
                string pathexe = csiConfig.getValue("SWMM.Exe", "");
                if (pathexe != null && !pathexe.Equals(""))
                {
                    proc.StartInfo.FileName = getRelativePath(pathexe);
                    proc.StartInfo.Arguments = argument;
                    proc.StartInfo.UseShellExecute = true;
                    proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(proc.StartInfo.FileName);
                    proc.Start();
                }
            }
        }

        /// <summary>
        /// Builds an open dialog filter from the registered model names and extensions, opens the
        /// chosen file, and on success records it in the recent list and wires handleCommand.
        /// Example: names Acq, Fgn and extensions acq, fgn give "Tutti i modelli|*.acq;*.fgn|File
        /// Acq|*.acq|File Fgn|*.fgn|Tutti i file| *.*".
        /// </summary>
        public static csiComponent openModel()
        {
            string filter = "";
            string fileList = "";
            string defext = "";
            if (csiTaskManager.modelName.Count == 0)
            {
                return null;
            }
            // Loop index i is 1-based over parallel lists, so modelName[i-1] pairs with
            // extension[i-1], and both lists must have the same length.
            for (int i = 1; i < csiTaskManager.modelName.Count + 1; i++)
            {
                if (csiTaskManager.modelName[i - 1] != null)
                {
                    if (i > 1)
                    {
                        filter += "|";
                    }
                    filter += "File " + csiTaskManager.modelName[i - 1] + "|*." + csiTaskManager.extension[i - 1];
                    if (defext.Equals(""))
                    {
                        defext = csiTaskManager.extension[i - 1];
                    }
                    fileList += "*." + csiTaskManager.extension[i - 1];
                    if (i < csiTaskManager.modelName.Count)
                        fileList += ";";
                }
            }
            // The combined entry comes first, so the dialog opens on all model types.
            filter = "Tutti i modelli|" + fileList + "|" + filter + "|Tutti i file| *.*";

            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = "Apri modello";
            fd.FileName = "";
            fd.DefaultExt = defext;
            fd.Filter = filter;
            if (fd.ShowDialog() != DialogResult.OK) return null;
            if (fd.FileName != "" && fd.FileName!="")
            {
                if (bTutor)
                    ShowTutor(mainForm, "open", false);

                // The wait cursor is reset after the try; an exception from opening is swallowed
                // and treated as a failed open.
                csiComponent cmp = null;
                ((Form)csiTaskManager.mainForm).Cursor = Cursors.WaitCursor;

                try
                {
                    cmp = csiTaskManager.OpenCsiComponent(mainForm, fd.FileName, false, false);
                }
                catch
                {
                    
                }
                ((Form)csiTaskManager.mainForm).Cursor = Cursors.Default;
                // A null component, whether from failure or exception, ends in the error message
                // and a null return.
                if (!object.Equals(cmp, null))
                {
                    MRUManager.mruManager.Add(fd.FileName);
                    cmp.handleCommand = handleCommand;
                    return cmp;
                }
                else
                {
                    MessageBox.Show("Impossibile caricare il file. Modello errato o non supportato!");
                }
            }
            return null;
        }
        /// <summary>
        /// Main form closing handler. Any tree editor whose checkModified returns false cancels the
        /// close before anything is saved. Otherwise the resource component is saved, configuration
        /// closed (errors shown) and the recent-files manager notified.
        /// </summary>
        public static void onClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if(((Form)csiTaskManager.mainForm).MdiChildren!=null)
            {
                foreach(Form f in ((Form)csiTaskManager.mainForm).MdiChildren)
                {
                    if(f.GetType().Name.Equals("frmTreeViewEditor"))
                    {
                        if (!((frmTreeViewEditor)f).checkModified())
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            // This runs only after every tree editor has agreed to close, so a vetoed close leaves
            // resources and configuration untouched.
            if (csiTaskManager.cmpResources != null)
            {
                csiTaskManager.cmpResources.Save();
            }
                                
            try
            {
                csiConfig.close();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Errore configurazione");
            }
            if (MRUManager.mruManager != null)
            {
                MRUManager.mruManager.OnOwnerClosing(sender, e);
            }
          

        }
        /// <summary>
        /// Applies the tutor setting chosen in the options: "Disattivato" turns it off, "Testo"
        /// selects the window, "Audio" selects sound. Any other text changes nothing. When the
        /// tutor ends up on, the "start" page or clip is shown.
        /// </summary>
        public static void onChangeTutor(string mode)
        {
            if (mode.Equals("Disattivato"))
            {
                bTutor = false;
                if (edsCommandManager.player != null)
                {
                    edsCommandManager.player.Stop();
                }
                edsCommandManager.frmTutor.Hide();
            }
            else if (mode.Equals("Testo"))
            {
                edsCommandManager.bTutor = true;
                edsCommandManager.TutorMode = "Html";
                if (edsCommandManager.player != null)
                {
                    edsCommandManager.player.Stop();
                }
            }
            else if (mode.Equals("Audio"))
            {
                edsCommandManager.bTutor = true;
                edsCommandManager.TutorMode = "Audio";
                edsCommandManager.frmTutor.Hide();
            }
            if(edsCommandManager.bTutor)
                edsCommandManager.ShowTutor(edsCommandManager.mainForm, "start", false);
        }
        /// <summary>
        /// Enables or disables one menu entry when its tag matches exactly, and mirrors the state
        /// onto its linked strip item. Only items whose runtime type is exactly ToolStripMenuItem
        /// or ToolStripButton are changed.
        /// </summary>
        public static void enableMenuItem(string tag, csiMenu m,bool bValue)
        {
            if (m.tag == tag)
            {
                m.bEnabled = bValue;
                if (m.link != null)
                {
                    // Type names are compared as text, so a subclass of either strip type keeps
                    // its old Enabled state.
                    if (m.link.GetType().Name.Equals("ToolStripMenuItem"))
                    {
                        ((ToolStripMenuItem)(m.link)).Enabled = bValue;
                    }
                    else if (m.link.GetType().Name.Equals("ToolStripButton"))
                    {
                        ((ToolStripButton)(m.link)).Enabled = bValue;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the change to the top-level entries of all five main menus and the main toolbar.
        /// </summary>
        public static void enableMenuItem(string tag, bool bValue)
        {
            foreach (csiMenu m in csiTaskManager.menu.mnuMain.items)
            {
                enableMenuItem(tag, m, bValue);
            }
            foreach (csiMenu m in csiTaskManager.menu.mnuMainView.items)
            {
                enableMenuItem(tag, m, bValue);
            }
            foreach (csiMenu m in csiTaskManager.menu.mnuMainService.items)
            {
                enableMenuItem(tag, m, bValue);
            }
            foreach (csiMenu m in csiTaskManager.menu.mnuMainHelp.items)
            {
                enableMenuItem(tag, m, bValue);
            }
            foreach (csiMenu m in csiTaskManager.menu.mainBarra.items)
            {
                enableMenuItem(tag, m, bValue);
            }
        }

        /// <summary>
        /// Applies each tag in order; the same tag listed twice is applied twice with the same
        /// value.
        /// </summary>
        public static void enableMenuItems(string[] tags, bool bValue)
        {
            foreach (string tag in tags)
            {
                enableMenuItem(tag, bValue);
            }
        }

        public static void showMessageList(csiActionCommand ac)
        {
            frmMessageList dlg = new frmMessageList();
            dlg.component = ac.component;
            dlg.ShowDialog();
        }
        /// <summary>
        /// Runs the menu command named by ac.menu.tag. The active view is first synced from the
        /// active MDI child. A tag with '|' goes to executeTool; tags with known prefixes go to the
        /// matching active view; other tags are matched exactly in the switch below. Exceptions,
        /// such as a cast to the wrong view type, are reported by handleCommand code 158.
        /// </summary>
        public static void handleMenu(csiActionCommand ac)
        {
            string mnuid = "";

            // activeView is replaced only when the active child wraps a view; otherwise the
            // previous activeView stays.
            if (!object.Equals(mainForm.ActiveMdiChild, null) && mainForm.ActiveMdiChild is IContainerEdsView)
            {
                csiTaskManager.activeView = ((IContainerEdsView)mainForm.ActiveMdiChild).getEdsView();
            }
            if (ac.menu != null)
                mnuid = ac.menu.tag;
            // A null menu leaves the tag "", which matches no prefix and no case, so nothing
            // happens.
            if (mnuid.Contains("|"))
            {
                csiTaskManager.executeTool(csiTaskManager.mainForm, mnuid);
                return;
            }
            // The active view must be a grid editor. Its list settings (type 302) are loaded, a
            // filter string is chosen from the tag, written back, and the grid refreshed. Longer
            // prefixes are tested first: "Filter.GE" before "Filter.G", "Filter.LE" before
            // "Filter.L".
            if (mnuid.StartsWith("Filter."))
            {
                // The type-302 record is found by its "objType" field equal to the grid's type
                // code.
                int iType = ((frmDataGridEditor)csiTaskManager.activeView).ot_type;
                ((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo = (csiDataListInfo)ac.component.getObject(302, "objType", iType.ToString());
                if (!object.Equals(((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo, null))
                {
                    ((frmDataGridEditor)csiTaskManager.activeView).setSelectionFilters();
                    ((frmDataGridEditor)csiTaskManager.activeView).getData(((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo);
                    // Example: "Filter.GE" selects popupFilterUE; "Filter.Disable" empties the
                    // filter.
                    if (mnuid.StartsWith("Filter.Disable"))
                    {
                        ((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo.filtro = "";
                    }
                    else if (mnuid.StartsWith("Filter.E"))
                    {
                        ((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo.filtro = ((frmDataGridEditor)csiTaskManager.activeView).popupFilterE;
                    }
                    else if (mnuid.StartsWith("Filter.GE"))
                    {
                        ((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo.filtro = ((frmDataGridEditor)csiTaskManager.activeView).popupFilterUE;
                    }
                    else if (mnuid.StartsWith("Filter.LE"))
                    {
                        ((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo.filtro = ((frmDataGridEditor)csiTaskManager.activeView).popupFilterLE;
                    }
                    else if (mnuid.StartsWith("Filter.L"))
                    {
                        ((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo.filtro = ((frmDataGridEditor)csiTaskManager.activeView).popupFilterL;
                    }
                    else if (mnuid.StartsWith("Filter.G"))
                    {
                        ((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo.filtro = ((frmDataGridEditor)csiTaskManager.activeView).popupFilterU;
                    }
                    ((frmDataGridEditor)csiTaskManager.activeView).setData(((frmDataGridEditor)csiTaskManager.activeView).objDataListInfo);
                    ((frmDataGridEditor)csiTaskManager.activeView).RefreshView();
                }
            }
            else if (mnuid.StartsWith("ListAction."))
            {
                // 11 is the length of "ListAction.", so "ListAction.Copy" gives "Copy"; the grid's
                // selection is updated before the command runs.
                string _cmd = mnuid.Substring(11);
                ((frmDataGridEditor)csiTaskManager.activeView).updateSelection();
                ((frmDataGridEditor)csiTaskManager.activeView).execCommand(_cmd);
            }
            
            else if (mnuid.StartsWith("EditAction."))
            {
                // Only a data editor receives edit actions; any other active view ignores the tag.
                string _cmd = mnuid.Substring(11);
                if (csiTaskManager.activeView is frmDataEditor)
                {
                    ((frmDataEditor)csiTaskManager.activeView).execCommand(_cmd);
                }
            }
            else if (mnuid.StartsWith("DefaultTreeAction."))
            {
                // 18 is the length of "DefaultTreeAction.". The selected node's default action
                // with that caption runs either as a component action or through switchCommand.
                string _cmd = mnuid.Substring(18);
                csiDataNode dtn = (csiDataNode)((frmTreeViewEditor)csiTaskManager.activeView).csiTreeView.SelectedNode.Tag;
                if (dtn.defaultActions.Count > 0)
                {
                    // Find returns null when no caption matches; the member access on the next
                    // line then throws, which the caller reports.
                    csiActionDataNode adn = dtn.defaultActions.Find(delegate(csiActionDataNode a)
                    {
                        return (a.caption == _cmd);
                    });
                    // Without a command object, the action's three parameters go to ExecuteAction,
                    // with ".Documento" appended to the third.
                    if (adn.ac == null)
                        ac.component.ExecuteAction(csiTaskManager.activeView, adn.action, adn.param1, adn.param2, adn.param3 + ".Documento");
                    else
                        ac.component.switchCommand(adn.ac);
                }
            }
            else if (mnuid.StartsWith("Navigator."))
            {
                // Moves the data editor to the first, previous, next or last record, then calls
                // onExit on the object that was shown before the move.
                string _cmd = mnuid.Substring(10);
                ac.csiObj = ((frmDataEditor)csiTaskManager.activeView).csiObj;
                if (!object.Equals(ac.csiObj, null))
                {
                    if (_cmd == "First") ((frmDataEditor)csiTaskManager.activeView).goFirst();
                    else if (_cmd == "Previous") ((frmDataEditor)csiTaskManager.activeView).goPrevious();
                    else if (_cmd == "Next") ((frmDataEditor)csiTaskManager.activeView).goNext();
                    else if (_cmd == "Last") ((frmDataEditor)csiTaskManager.activeView).goLast();
                    ac.csiObj.onExit();
                }
            }
            
            else if (mnuid.StartsWith("CadAction."))
            {
                // The same 10-character prefix length serves "CadAction." and "MapAction.", for
                // CAD and GIS views.
                string _cmd = mnuid.Substring(10);
                if (_cmd != null && !object.Equals(csiTaskManager.activeView, null))
                {
                    ((IEdsCADView)csiTaskManager.activeView).onAction(_cmd);
                }
            }
            else if (mnuid.StartsWith("MapAction."))
            {
                string _cmd = mnuid.Substring(10);
                if (_cmd != null && !object.Equals(csiTaskManager.activeView, null))
                {
                    ((IEdsGISView)csiTaskManager.activeView).onAction(_cmd);
                }
            }
            else if (mnuid.StartsWith("Cad3D."))
            {
                string _cmd = mnuid.Substring(6);
                if (!object.Equals(csiTaskManager.activeView, null))
                {
                    ((IEdsCADView)csiTaskManager.activeView).onCadCommand(_cmd);
                }
            }
            else if (mnuid.StartsWith("CadCreate."))
            {
                string _cmd = mnuid.Substring(10);
                if (_cmd != null && !object.Equals(csiTaskManager.activeView, null))
                {
                    ((IEdsCADView)csiTaskManager.activeView).onCreate(_cmd);
                }

            }
            else if (mnuid.StartsWith("MapCreate."))
            {
                string _cmd = mnuid.Substring(10);
                if (_cmd != null && !object.Equals(csiTaskManager.activeView, null))
                {
                    ((IEdsGISView)csiTaskManager.activeView).onCreate(_cmd);
                }

            }
            else if (mnuid.StartsWith("CadSottovista."))
            {
                // 14 is the length of "CadSottovista.". The rest must be exactly
                // "<number>.<name>": "3.top" calls onViewModeCommand(3, "top"); a name containing
                // '.' makes more than two parts and is ignored.
                string[] _cmds = mnuid.Substring(14).Split('.');
                if ((!object.Equals(csiTaskManager.activeView, null)) && _cmds != null && _cmds.Length == 2)
                {
                    ((IEdsCADView)csiTaskManager.activeView).onViewModeCommand(Convert.ToInt16(_cmds[0]), _cmds[1]);
                }
            }
            else if (mnuid.StartsWith("CadViewList."))
            {
                // "CadViewList.5.flt" opens list type 5 with filter "flt"; the same parsing serves
                // "MapViewList.".
                string[] _cmds = mnuid.Substring(12).Split('.');
                if (_cmds != null && _cmds.Length == 2)
                {
                    csiActionCommand.ShowListEditor(ac.component,ac.sender,Convert.ToInt16(_cmds[0]), _cmds[1],false);
                }

            }
            else if (mnuid.StartsWith("MapViewList."))
            {
                string[] _cmds = mnuid.Substring(12).Split('.');
                if (_cmds != null && _cmds.Length == 2)
                {
                    csiActionCommand.ShowListEditor(ac.component,ac.sender,Convert.ToInt16(_cmds[0]), _cmds[1],false);
                }

            }
            else if (mnuid.StartsWith("CadChangeDefault."))
            {
                // 17 is the length of "CadChangeDefault.". The text after it must be a type code;
                // it goes out as command 36, which handleCommand maps to
                // ShowDataEditorDefaultObject.
                csiActionCommand ac2 = new csiActionCommand(ac.component, ac.sender);
                ac2.cmd = 36;
                ac2.ot_type = Convert.ToInt16(mnuid.Substring(17));
                ac.component.switchCommand(ac2);
            }
            else if (mnuid.StartsWith("CadSelectionAction."))
            {
                // 19 is the length of "CadSelectionAction.", and also of "MapSelectionAction.".
                string _cmd = mnuid.Substring(19);
                if (_cmd != null && !object.Equals(csiTaskManager.activeView, null))
                {
                    ((IEdsCADView)csiTaskManager.activeView).onChildAction(_cmd);
                }
            }
            else if (mnuid.StartsWith("MapSelectionAction."))
            {
                string _cmd = mnuid.Substring(19);
                if (_cmd != null && !object.Equals(csiTaskManager.activeView, null))
                {
                    // For map selections "Remove" and "Edit" have their own view calls; any other
                    // name goes to onChildAction.
                    if (_cmd == "Remove")
                        ((IEdsGISView)csiTaskManager.activeView).onEraseCurrentSelection();
                    else if (_cmd == "Edit")
                        ((IEdsGISView)csiTaskManager.activeView).onModifyCurrentSelection();
                    else
                        ((IEdsGISView)csiTaskManager.activeView).onChildAction(_cmd);
                }
            }
            else if (mnuid.StartsWith("ListFilter."))
            {
                // 11 is the length of "ListFilter."; the menu is refreshed with the new filter
                // name after the list view applies it.
                string _cmd = mnuid.Substring(11);
                if (_cmd != null && !object.Equals(csiTaskManager.activeView, null))
                {
                    ((IEdsListView)csiTaskManager.activeView).onChangeMainFilter(_cmd);
                    ((ICsiMenu)csiTaskManager.mainForm).updateMenu("list.changefilter", _cmd, ((IEdsListView)csiTaskManager.activeView));
                }
            }
            else if (mnuid.StartsWith("TreeAction."))
            {
                // TryGetValue writes into the parameter ac, so from here on ac is the selected
                // tree node's command. The tag text after "TreeAction." is the command key.
                string _cmd = mnuid.Substring(11);
                // tutte le azioni dell'editor dell'albero hanno un componente
                if (((csiDataNode)((frmTreeViewEditor)csiTaskManager.activeView).csiTreeView.SelectedNode.Tag).commands.TryGetValue(_cmd, out ac))
                {
                    csiObject csiObj = null;
                    // A typed command runs on the first instance of its type; with none, the call
                    // ends.
                    if (ac.ot_type != 0)
                    {
                        csiObj = ac.component.getObject(ac.ot_type, 1);
                        if (csiObj == null)
                        {
                            return;
                        }
                        ac.objID = csiObj.ID;
                    }
                    // With bSend2obj and type 0, csiObj stays null and nothing runs.
                    if (ac.bSend2obj)
                    {
                        if (!object.Equals(csiObj, null))
                        {
                            // ac is replaced again, this time by the object's own command under
                            // the same key when it has one. CheckAction then decides between running
                            // it, asking the user (bQuery), or showing the status as an error.
                            csiActionCommand objAc;
                            if (csiObj.getCommands().TryGetValue(_cmd, out objAc) && objAc != null) ac = objAc;
                            csiCheck ck = csiObj.CheckAction(ac.cmd);
                            if (ck.bResult)
                            {
                                ac.component.clearMessages();
                                csiObj.ExecuteAction(csiTaskManager.activeView, ac.cmd, ac.param1, ac.param2, ac.param3);
                                ac.component.checkMessages("[" + ac.component.getActiveFileName(2) + "] " + mnuid);
                            }
                            else if (ck.bQuery)
                            {
                                if (System.Windows.Forms.MessageBox.Show(ck.status, mnuid, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    csiObj.ExecuteAction(csiTaskManager.activeView, ac.cmd, ac.param1, ac.param2, ac.param3);
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Impossibile eseguire il comando: " + ck.status);
                            }
                        }
                    }
                    else
                    {
                        // Codes below 1000 go back through switchCommand; 1000 and above go
                        // straight to the component's ExecuteAction. Example: 36 uses
                        // switchCommand, 1005 uses ExecuteAction.
                        if (ac.cmd < 1000)
                        {
                            ac.component.switchCommand(ac);
                        }
                        else
                        {
                            ac.component.ExecuteAction(csiTaskManager.activeView, ac.cmd);
                        }
                    }
                }
            }
            else
            {
                // Exact tag names. Most CAD and map cases need a non-null activeView of the right
                // kind; a wrong kind fails in the cast and is reported by the caller.
                frmNewModel dlgModel;
                string filename;
                SaveFileDialog sd;
                switch (mnuid)
                {
                    case "Install.DirBlocks":
                        // Install folders are opened through csiActionCommand.ShellCommand, so
                        // they appear in the system file browser.
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getBlocksPath(), "", false);
                        break;

                    case "Install.DirTipologie":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getTipologiesPath(), "", false);
                        break;

                    case "Install.DirMapImages":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getMapImagesPath(), "", false);
                        break;

                    case "Install.DirExamples":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, csiTaskManager.EdsDIR + "\\examples", "", false);
                        break;

                    case "Install.DirPrintTemplates":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getOutputPath(), "", false);
                        break;

                    // These casts require the active component to be of the matching network or
                    // model type; any other type throws InvalidCastException.
                    case "ExportEpanet":
                        ((csiAcqNet)(ac.component)).ExportToEpanet();
                        break;
                    case "ExportPressNet":
                        ((csiAcqNet)(ac.component)).ExportToPressNet();
                        break;
                    case "ExportSWMM":
                        csiActionCommand.exportSwmm(ac.component, ac.sender);
                        break;
                    case "ExportDefNet":
                        ((csiFgnNet)(ac.component)).ExportToDefNet();
                        break;
                    case "ExportSQL":
                        // The export goes next to the model as "<model file>.sql", for example
                        // C:\m\a.x.sql. CreateText overwrites an existing file, and a failure ends
                        // the case with a message.
                        string spathsql = ac.component.getActiveFileName(0) + ".sql";
                        try
                        {
                            ac.component.ExportSQL(System.IO.File.CreateText(spathsql),true,true);
                        }
                        catch(Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("Impossibile eseguire l'esportazione: "+ex.Message);
                            return;
                        }
                        System.Windows.Forms.MessageBox.Show("Esportazione eseguita con successo in: "+spathsql);
                        break;
                    case "ExportMUR":
                        ((csiEdiMod)(ac.component)).ExportEdiMur(System.IO.Path.ChangeExtension(ac.component.getActiveFileName(0), "mur"));
                        break;
                    case "ImportMUR":
                        ((csiEdiMod)(ac.component)).ImportEdiMur(System.IO.Path.ChangeExtension(ac.component.getActiveFileName(0), "mur"));
                        break;

                    // The dialog's static app and domain list are set before it is built. On OK
                    // the new component's file goes to the recent list.
                    case "NewModel":
                    {
                        frmNewModel.app = csiTaskManager.app;
                        frmNewModel.DomainsInfo = csiTaskManager.DomainsInfo;
                        dlgModel = new frmNewModel();
                        if (dlgModel.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        csiComponent cmp = csiTaskManager.NewCsiComponent(dlgModel.modelName);
                        if (!object.Equals(cmp, null))
                        {
                            MRUManager.mruManager.Add(cmp.getActiveFileName(0));
                        }
                    }
                        break;

                    case "OpenModel":
                        openModel();
                        break;

                    case "Exit":
                        ((Form)csiTaskManager.mainForm).Close();
                        break;

                    case "Help":
                        string urlResource = csiTaskManager.getAppUrlHelp();
                        if (!urlResource.Equals(""))
                        {
                            urlResource = urlResource.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
                            ShowHelp(csiTaskManager.mainForm, null, urlResource);
                        }
                        else
                            MessageBox.Show("Impossibile mostrare l'help");
                        break;

                    // Process.Start with a URL relies on the shell to open the default browser.
                    case "Site":

                        if (!object.Equals(csiTaskManager.product.url, null) && !csiTaskManager.product.url.Equals(""))
                        {
                            System.Diagnostics.Process.Start(csiTaskManager.product.url);
                        }
                        break;

                    // The About dialog is modal; the menu refresh runs after it closes.
                    case "Info":
                        new frmAbout() { app = csiTaskManager.app,user=csiTaskManager.user, versionInfo = csiTaskManager.getVersionInfo() }.ShowDialog();
                        (csiTaskManager.mainForm as ICsiMenu).updateMenu("info.close", null, null);
                        break;

                    case "Configure":
                        frmConfig dlgConf = new frmConfig();
                        dlgConf.ShowDialog();
                        break;

                    // The menu is refreshed only when the options dialog returns OK.
                    case "Options":
                        frmOptions2 dlgOpt = new frmOptions2();
                        if (dlgOpt.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        (csiTaskManager.mainForm as ICsiMenu).updateMenu("options.close", null, null);
                        break;

                    case "OpenImage":
                        // The picker returns "" on cancel, and then nothing is opened.
                        filename = csiActionCommand.OpenFileDialog(csiTaskManager.last, csiTaskManager.mainForm, "Seleziona l'immagine", "File immagini|*.jpg;*.bmp;*.png", "");
                        if(filename != "")
                        {
                            ShowImage(csiTaskManager.mainForm, csiTaskManager.last, filename);
                        }
                        break;

                    case "OpenText":
                        filename = csiActionCommand.OpenFileDialog(csiTaskManager.last, csiTaskManager.mainForm, "Seleziona il file", "File di testo|*.txt;*.csv;*.dat;*.cmd|Tutti i files|*.*", "");
                        if(filename != "")
                        {
                            ShowInternalTextEditor(csiTaskManager.last, filename);
                        }
                        break;

                    case "Publish":
                        frmPublish dlgPub = new frmPublish();
                        dlgPub.ShowDialog();
                        break;

                    // Each archive is opened by name and shown as a tree; a null archive ends the
                    // case with no message.
                    case "ArchivioComuni":
                        {
                            csiComponent cmp = csiTaskManager.openArchivio("comuni");
                            if (object.Equals(cmp, null)) break;
                            csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm ,"Archivio Comuni");

                        }
                        break;
                    case "ArchivioTipi":
                        {
                            csiComponent cmp = csiTaskManager.openArchivio("tipibase");
                            if (object.Equals(cmp, null)) break;
                            csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Tipi");

                        } break;
                    case "ArchivioTipologie":
                        {
                            csiComponent cmp = csiTaskManager.openArchivio("tipologie");
                            if (object.Equals(cmp, null)) break;
                            csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Tipologie");

                        } break;
                    case "ArchivioAnagrafica":
                        {
                            csiComponent cmp = csiTaskManager.openArchivio("anagrafica");
                            if (object.Equals(cmp, null)) break;
                            csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Anagrafica");
                        } break;
                    case "ArchivioPrezzi":
                        {
                            csiComponent cmp = csiTaskManager.openArchivio("prezzi");
                            if (object.Equals(cmp, null)) break;
                            csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Prezzi/Materiali");
                        } break;

                    // Activation entries run the same routines as selectActivation, but without
                    // the calcNumDomini recount that follows there.
                    case "SelectActivation":
                        selectActivation();
                        break;
                    case "Activate":
                        standardActivation();
                        break;
                    case "ActivateFree":
                        freeActivation();
                        break;
                    case "ActivateSub":
                        subscribeActivation();
                        break;
                    case "RemoveActivation":
                        removeActivation();
                        break;

                    case "MainHelp":
                        showHelp();
                        break;
                    // Overlapped cascades the MDI children; Tiled arranges them horizontally.
                    case "Overlapped":
                         mainForm.LayoutMdi(MdiLayout.Cascade);
                        break;
                    case "Tiled":
                         mainForm.LayoutMdi(MdiLayout.TileHorizontal);
                        break;

                    case "Component.open" :
                        csiActionCommand.openComponent(ac.component, csiTaskManager.mainForm, ac.menu.url);
                        break;
                    // IfcTool starts the IFC program with service "", which maps to service 0.
                    case "IfcTool":
                        LaunchIfcService(csiTaskManager.cmpResources, "");
                        break;
                    // The map program receives the active domain's file when one is open,
                    // otherwise an empty argument.
                    case "GISTool":
                        if (!object.Equals(csiTaskManager.activeDomain, null))
                        {
                            LaunchMAPService(csiTaskManager.cmpResources, csiTaskManager.activeDomain.getActiveFileName(0));
                        }
                        else
                        {
                            LaunchMAPService(csiTaskManager.cmpResources, "");
                        }
                        break;
                    case "CADTool":
                        LaunchCADService(csiTaskManager.cmpResources, "");
                        break;
                    case "EPANETTool":
                        StartEpanet("");
                        break;

                    case "SWMMTool":
                        StartSWMM("");
                        break;

                    case "Save":
                        ac.component.Save();
                        break;

                    // Save As reuses the file's extension variant as default extension and filter:
                    // ".x" gives "File|*.x". Cancel or an empty name saves nothing.
                    case "SaveAs":
                        string defaultExt = ac.component.getActiveFileName(4);
                        string filter = "File|*" + defaultExt;
                        sd = new SaveFileDialog();
                        sd.FileName = ac.component.getActiveFileName(0);
                        sd.DefaultExt = defaultExt;
                        sd.Filter = filter;
                        if (sd.ShowDialog() != DialogResult.OK) return;
                        if (sd.FileName != "")
                        {
                            ac.component.Save(sd.FileName);
                        }
                        break;

                    case "OpenDefault":
                        csiActionCommand.openComponentDefault(ac.component, mainForm);

                        break;

                    case "SaveAsDefault":
                        csiActionCommand.saveComponentAsDefault(ac.component, mainForm);

                        break;

                    // Refreshes whatever view is active, of any kind.
                    case "RefreshTree":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        csiTaskManager.activeView.RefreshView();
                        break;

                    // New element only for list views; any other view is skipped.
                    case "List.New":
                        if (!(csiTaskManager.activeView is IEdsListView)) break;
                        ((IEdsListView)csiTaskManager.activeView).newElement();
                        break;

                    case "List.Remove":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsListView)csiTaskManager.activeView).removeElement();
                        break;

                    // Reuses the incoming ac as command 36 with the grid's type, which opens the
                    // default-values editor.
                    case "List.ChangeDefault":
                        ac.cmd = 36;
                        ac.ot_type = ((frmDataGridEditor)csiTaskManager.activeView).ot_type;
                        ac.switchCommand();
                        break;

                    // Command 28 prints the grid's list with its primary filter and order (index
                    // 0); mode is left as it came in.
                    case "List.PrintPdf":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            IEdsListView lv = csiTaskManager.activeView as frmDataGridEditor;
                            if (object.Equals(lv, null)) break;
                            ac.ot_type = ((IEdsView)lv).getObjType();
                            ac.csiObj = ((frmDataGridEditor)csiTaskManager.activeView).csiObj;
                            ac.cmd = 28;
                            ac.filter = lv.getFilter(0);
                            ac.order = lv.getOrder(0);
                            ac.switchCommand();
                        }
                        break;

                    // Same command 28 with mode 1, without copying filter or order.
                    case "List.PrintDoc":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        if (csiTaskManager.activeView is frmDataGridEditor)
                        {
                            ac.mode = 1;
                            ac.ot_type = ((frmDataGridEditor)csiTaskManager.activeView).ot_type;
                            ac.csiObj = ((frmDataGridEditor)csiTaskManager.activeView).csiObj;
                            ac.cmd = 28;
                            ac.switchCommand();
                        }
                        break;
                    // List help reads the grid's object and needs a grid editor as active view.
                    case "List.Help":
                        ac.csiObj = ((frmDataGridEditor)csiTaskManager.activeView).csiObj;
                        ac.component.showListHelp(ac.csiObj);
                        break;

                    // The view setting commands below all call the CAD view interface on
                    // activeView after a null check.
                    case "Cad.Tema":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).onTema();
                        break;

                    case "Cad.Stili":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).changeTipologie();
                        break;

                    case "Cad.Layers":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).setLayers();
                        break;

                    case "Cad.PointStyles":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).setPointStyles();
                        break;

                    case "Cad.TextStyles":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).setTextStyles();
                        break;
                    case "Cad.DimStyles":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).setDimStyles();
                        break;
                    case "Cad.MultilineStyles":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).setMLineStyles();
                        break;
                    case "Cad.FiltroColore":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).startFilterColor();
                        break;

                    case "Cad.OSNAP":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).setOSNAP();
                        break;
                    case "Cad.Position":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).getPosition();
                        break;

                    case "Cad.Dist":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).getDist();
                        break;

                    case "Cad.VdfCAD":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).viewExternalEditor();
                        break;

                    case "Cad.Default":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).viewDefaultEditor();
                        break;

                    case "Cad.First":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).goFirst();
                        break;

                    case "Cad.Previous":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).goPrevious();
                        break;

                    case "Cad.Next":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).goNext();
                        break;

                    case "Cad.Last":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).goLast();
                        break;

                    case "Cad.ToogleBackground":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ((IEdsCADView)csiTaskManager.activeView).toogleBackground();
                        break;

                    // Comandi grafici

                    case "Cad.Area":
                        // Substring(4) strips "Cad.", so "Cad.Area" sends "Area" to onCadCommand.
                        // The as cast gives null for a non-CAD view, and the call then throws.
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                    case "Cad.Line":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                        
                    case "Cad.Arc":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                        
                    case "Cad.Circle":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                        
                    case "Cad.Polyline":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                        
                    case "Cad.Ellipse":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Rect":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                       }
                        break;

                    case "Cad.MPolyline":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Insert":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.XRef":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Copy":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Move":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Mirror":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Array":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Divide":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Scale":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Explode":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Extend":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Break":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Image":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                    case "Cad.Text":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                       
                    case "Cad.MText":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.DimH":
                    case "Cad.DimV":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    case "Cad.Undo":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                       }
                        break;

                    case "Cad.Redo":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                    case "Cad.BringToFront":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                    case "Cad.SendToBack":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;
                    case "Cad.XLine":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                        }
                        break;

                    // After erasing, the menu is told the CAD selection is empty.
                    case "Cad.Erase":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        {
                            string cadcmd = mnuid.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cadcmd);
                            ((ICsiMenu)csiTaskManager.mainForm).updateMenu("cad.selection.clear",ac.component, ((IEdsCADView)csiTaskManager.activeView));
                        }
                        break;

                    // Edit commands need a data editor as active view; help and print both act on
                    // its current object.
                    case "Edit.Help":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ac.csiObj = ((frmDataEditor)csiTaskManager.activeView).csiObj;
                        csiTaskManager.showEditHelp(ac.csiObj);
                        break;
                    case "Edit.PrintPdf":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ac.csiObj = ((frmDataEditor)csiTaskManager.activeView).csiObj;
                        csiTaskManager.editPrint(ac.csiObj, 0);
                        break;
                    case "Edit.PrintDoc":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ac.csiObj = ((frmDataEditor)csiTaskManager.activeView).csiObj;
                        csiTaskManager.editPrint(ac.csiObj, 1);
                        break;

                    // Flips the extended-properties flag in the type's edit settings (type 303,
                    // found by objType), then reloads the editor so the new layout shows.
                    case "Edit.ToogleProps":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        ac.csiObj = ((frmDataEditor)csiTaskManager.activeView).csiObj;
                        csiDataEditInfo de = (csiDataEditInfo)ac.csiObj.component.getObject(303, "objType", ac.csiObj.csiType().ToString());
                        if (object.Equals(de, null)) break;
                        de.ProprietàEstese = !de.ProprietàEstese;
                        ((frmDataEditor)csiTaskManager.activeView).SelectObject(true);
                        break;

                    // These cases test the view's type first, so a non-CAD view skips them
                    // silently.
                    case "Cad.ViewProperty":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).viewObjectOption();
                        break;

                    case "Cad.SelectionProperty":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).viewPropertyObject(false);
                        break;

                    case "Cad.DataExplorer":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).onDataExplorer();
                        break;


                    case "Cad.SetBackground":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).setBackground();
                        break;
                    case "Cad.SetupView":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).changeCADOptions(0);
                        break;
                    // Regen goes through the drawing interface that the CAD view also implements.
                    case "Cad.Regen":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsDrawView)(csiTaskManager.activeView as IEdsCADView)).regen();
                        break;

                    // The zoom cases differ only in the ZoomMode passed to the CAD view.
                    case "Cad.ZoomW":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).zoom(selbeZa.ZoomMode.WINDOW);
                        break;

                    case "Cad.ZoomE":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).zoom(selbeZa.ZoomMode.EXTENDS);
                        break;

                    case "Cad.ZoomIn":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).zoom(selbeZa.ZoomMode.IN);
                        break;

                    case "Cad.ZoomOut":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).zoom(selbeZa.ZoomMode.OUT);
                        break;

                    case "Cad.ZoomP":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).zoom(selbeZa.ZoomMode.P);
                        break;

                    case "Cad.Pan":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        {
                            (csiTaskManager.activeView as IEdsCADView).pan();
                        }
                        break;

                    case "Cad.Print":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).print();
                        break;

                    case "Cad.Export":
                        if ((!(csiTaskManager.activeView is IEdsCADView))) break;
                        ((IEdsCADView)csiTaskManager.activeView).export();
                        break;

                    // Map cases need a GIS view and skip silently otherwise.
                    case "Map.ZoomC":
                        if ((!(csiTaskManager.activeView is IEdsGISView))) break;
                        ((IEdsGISView)csiTaskManager.activeView).ZoomToContainer();
                        break;

                    case "Map.Regen":
                        if ((!(csiTaskManager.activeView is IEdsGISView))) break;
                        ((IEdsDrawView)(csiTaskManager.activeView as IEdsGISView)).regen();
                        break;

                    case "Map.ToogleC":
                        if ((!(csiTaskManager.activeView is IEdsGISView))) break;
                        ((IEdsGISView)csiTaskManager.activeView).ToogleContainer();
                        break;

                    case "Map.ExportToGE":
                        if ((!(csiTaskManager.activeView is IEdsGISView))) break;
                        ((IEdsGISView)csiTaskManager.activeView).ExportToGE();
                        break;

                    case "Map.SetToContainer":
                        if ((!(csiTaskManager.activeView is IEdsGISView))) break;
                        ((IEdsGISView)csiTaskManager.activeView).SetToContainer();
                        break;

                    case "Map.ToogleTypeMap":
                        if ((!(csiTaskManager.activeView is IEdsGISView))) break;
                        ((IEdsGISView)csiTaskManager.activeView).onChangeTypeMap();
                        break;
                    // The menu's url is relative to the component's help folder.
                    case "linkHelp":
                        ShowHtml(csiTaskManager.mainForm, ac.component, ac.component.getHelpPath() + ac.menu.url);
                        break;

                    case "OpenArchive":
                        break;

                    case "OpenFile":
                        break;
                    // Nothing opens when the recent list is empty.
                    case "OpenRecently":
                        if (MRUManager.mruManager.mruList.Count <= 0)
                            return;
                        new frmOpenRecently() { component = ac.component }.ShowDialog();
                        break;
                    // Switches the active view between MDI and separate window display.
                    case "ToogleMDI":
                        if (object.Equals(csiTaskManager.activeView,null))
                            return;
                        csiTaskManager.activeView.ToogleMDI();
                        break;
                    case "Cad.ToogleCmdLine":
                        if (object.Equals(csiTaskManager.activeView, null))
                            return;
                        (csiTaskManager.activeView as IEdsCADView).toogleCommandLine();
                        break;

                    case "Cad.InsertView":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        (csiTaskManager.activeView as IEdsCADView).insertView();
                        break;
                    case "Cad.Save":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        (csiTaskManager.activeView as IEdsCADView).save();
                        break;
                    case "Cad.SaveAs":
                        if (object.Equals(csiTaskManager.activeView, null)) break;
                        (csiTaskManager.activeView as IEdsCADView).saveAs();
                        break;

                    // Import and export read type and object from the active grid before calling
                    // the data routines.
                    case "List.Import":
                        if ((!(csiTaskManager.activeView is frmDataGridEditor))) break;
                        ac.ot_type = ((frmDataGridEditor)csiTaskManager.activeView).ot_type;
                        ac.csiObj = ((frmDataGridEditor)csiTaskManager.activeView).csiObj;
                        importData(ac);
                        break;
                    case "List.Export":
                        if ((!(csiTaskManager.activeView is frmDataGridEditor))) break;
                        ac.ot_type = ((frmDataGridEditor)csiTaskManager.activeView).ot_type;
                        ac.csiObj = ((frmDataGridEditor)csiTaskManager.activeView).csiObj;
                        exportData(ac);
                        break;
                    // Loads the grid's list settings (type 302 for its object type), fills them
                    // from the active view through getData, then edits that record.
                    case "List.Options":
                        if ((!(csiTaskManager.activeView is frmDataGridEditor))) break;
                        ac.ot_type = ((frmDataGridEditor)csiTaskManager.activeView).ot_type;
                        ac.csiObj = ((frmDataGridEditor)csiTaskManager.activeView).csiObj;
                        if (object.Equals(ac.csiObj, null)) break;
                        csiDataListInfo dl = (csiDataListInfo)ac.component.getObject(302, "objType", ac.csiObj.csiType().ToString());
                        if (object.Equals(dl, null)) break;
                        csiTaskManager.activeView.getData(dl);
                        ac.EditObject(302, dl.ID, "", false);
                        break;

                    case "List.Search":
                        if ((!(csiTaskManager.activeView is frmDataGridEditor))) break;
                        ((frmDataGridEditor)csiTaskManager.activeView).search();
                        break;
                    case "List.Up":
                        if ((!(csiTaskManager.activeView is frmDataGridEditor))) break;
                        ((frmDataGridEditor)csiTaskManager.activeView).logicUp();
                        break;
                    case "List.Down":
                        if ((!(csiTaskManager.activeView is frmDataGridEditor))) break;
                        ((frmDataGridEditor)csiTaskManager.activeView).logicDown();
                        break;
                    // Excel export for the active component, with mode 0.
                    case "ExportXls":
                        csiActionCommand.exportExcel(ac.component, csiTaskManager.mainForm, 0);
                        break;
                    case "ExportIfc":
                        csiActionCommand.exportIfc(ac.component,csiTaskManager.mainForm, 0);
                        break;

                }
            }
        }
       
        /// <summary>
        /// Single entry point for component commands. results becomes null and the action is
        /// remembered. For a typed action, a registered object whose checkActionCommand returns
        /// null vetoes the command and null is returned. Otherwise the switch on action.cmd runs
        /// one helper, and whatever results holds afterwards is returned.
        /// </summary>
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            csiObject csiObj = null;

            // Resetting to null is what lets callers tell a command with no output from one that
            // produced an empty dictionary.
            results = null;
            lastAction = action;
            // An unregistered type cannot veto; the switch still runs, and helpers that need the
            // object fail or return early.
            if (action.ot_type != 0)
            {
                csiObj = action.component.getObject(action.ot_type);
                if (!object.Equals(csiObj,null) && object.Equals(csiObj.checkActionCommand(action),null))
                    return results;
            }
            string filename;
            DialogResult dr;
            csiObjectInSelection[] elements;
            List<string> left;
            OpenFileDialog fd;
            SaveFileDialog sd;
            switch (action.cmd)
            {
                // Code 117 runs action 99 on the object with the given ID, when it exists.
                case 117:
                    csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                    if (!object.Equals(csiObj,null))
                        csiObj.ExecuteAction(action.sender, 99, 0, 0, "");
                    break;

                // Codes 79, 139, 140, 84, 109 and 108 put the opened or created component in
                // action.component.newComponent for the caller to read.
                case 79:
                    action.component.newComponent = csiTaskManager.OpenCsiComponent(action.sender, action.filename, true, true);
                    break;

                case 139:
                    action.component.newComponent = createNewModel(false);
                    break;
                case 140:
                    action.component.newComponent = createNewModel(true);
                    break;

                case 84:
                    action.component.newComponent = createComponent(csiTaskManager.getArchivioPath(action.title), true, action.title);
                    break;

                case 109:
                    action.component.newComponent = csiTaskManager.OpenCsiComponent(mainForm, action.filename, false, false);
                    break;
                // Code 108 opens the module's default model: module path + "models\default" +
                // model extension, only when that file exists.
                case 108:
                    filename = action.component.getModulePath() + "models\\default" + action.component.getModelExt();
                    if (System.IO.File.Exists(filename))
                    {
                        action.component.newComponent = csiTaskManager.OpenCsiComponent(mainForm, filename, false, false);
                    }
                    break;

                // The current model, and its ".default" sidecar when present, replace the module's
                // default template. Any copy error is shown to the user.
                case 141:
                    try
                    {
                        string fromDir = action.component.getActiveFileName(0),toDir;
                        toDir = action.component.getModulePath() + "models\\default" + action.component.getModelExt();
                        System.IO.File.Copy(fromDir, toDir, true);
                        fromDir += ".default";
                        toDir += ".default";
                        if (System.IO.File.Exists(fromDir))
                        {
                            System.IO.File.Copy(fromDir, toDir, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile salvare il modello come default: " + ex.Message);
                    }
                    break;

                // Code 1 with type 0 asks for an object name and resolves its type; only a
                // positive type opens the list.
                case 1:
                    if (object.Equals(action.ot_type, 0))
                    {
                        string csiObjectName = csiActionCommand.getInputString(action.component, action.sender, "Nome oggetto", "");
                        if (!object.Equals(csiObjectName, null)&& !csiObjectName.Equals(""))
                            action.ot_type=action.component.getCsiTypeByName(csiObjectName);
                    }
                    if (action.ot_type > 0)
                    {
                        ShowListEditor(action);
                    }
                    break;

                case 104:
                    ShowTreeView(action);
                    break;
                // results always gets "DataSheet", "1" when the sheet reports bExit and "0"
                // otherwise.
                case 55:
                    if (ShowDataSheet(action))
                    {
                        results = new Dictionary<string, string>();
                        results.Add("DataSheet", "1");
                    }
                    else
                    {
                        results = new Dictionary<string, string>();
                        results.Add("DataSheet", "0");

                    }
                    break;

                case 78:
                    if (action.ot_type > 0)
                    {
                        ShowTreeViewObject(action);
                    }
                    break;

                // Code 54 lists objects linked to the sender, which must be a csiObject: link "L"
                // gives the filter LINK='L'.
                case 54:
                    if (action.ot_type > 0)
                    {
                        csiObj = (csiObject)action.sender;
                        action.filter = "LINK='" + csiObj.getLink() + "'";
                        ShowListEditor(action);
                    }
                    break;

                // Code 110 needs a non-empty field name in text: field "Parent" and link name "N1"
                // give Parent='N1'. The sender also becomes the current object.
                case 110:
                    if (action.ot_type > 0 && !action.text.Equals(""))
                    {
                        csiObj = (csiObject)action.sender;
                        action.filter = action.text + "='" + csiObj.getLinkName() + "'";
                        if(!object.Equals(action.component,null))
                            action.component.setCurrentObject(csiObj);
                        ShowListEditor(action);
                    }
                    break;
                // Code 88 lists only the objects whose selected flag is True.
                case 88:
                    if (action.ot_type > 0)
                    {
                        csiObj = (csiObject)action.sender;
                        action.filter = "selected=True";
                        ShowListEditor(action);
                    }
                    break;

                // Code 46 is the modal selection with optional archive choice, filling
                // results["Archivio"].
                case 46://Apri oggetto:
                    if (action.ot_type > 0)
                    {
                        SelectByListEditor(action.sender, action.component, action.title, action.ot_type, action.filter, action.actionDraw, action.bRO, action.cmpArchivio, action.bForceNew);
                    }
                    break;

                case 2:
                    ShowDataEditor(action);
                   break;

                // For type 210 the alias is found by ID (positive objID), by position (negative,
                // absolute value) or as the first instance (zero). The object with the alias's
                // name then replaces type and ID before the editor opens in edit mode.
                case 6:
                    if (action.ot_type > 0)
                    {
                        if (action.ot_type == 210)
                        {
                            csiObject aliasObj = null;
                            if (action.objID > 0)
                                aliasObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            else if (action.objID < 0)
                                aliasObj = action.component.getObject(action.ot_type, Math.Abs(action.objID));
                            else
                                aliasObj = action.component.getObject(action.ot_type, 1);
                            if (!object.Equals(aliasObj, null))
                            {
                                csiObject csi = csiObjectLink.getCsiObjectByName(action.component, aliasObj.getName());
                                if (!object.Equals(csi, null))
                                {
                                    action.ot_type = csi.csiType();
                                    action.objID = csi.ID;
                                }
                            }
                        }
                        ShowDataEditor(action, false, false);
                    }

                    break;

                // Code 58 opens the editor with the sender's link, so the sender must be a
                // csiObject.
                case 58://Apri collegato:
                    csiObj = (csiObject)action.sender;
                    string objLink = csiObj.getLink();
                    action.link = objLink;
                    ShowDataEditor(action);
                    break;

                case 59://Visualizza:
                    ShowDataEditor(action);
                    break;
                // Code 7: types that report isAlternativeNew create through their own routine;
                // others open the insert editor, keeping the caller's read-only flag.
                case 7://Nuovo:
                    if (!object.Equals(csiObj, null) && csiObj.isAlternativeNew())
                    {
                        csiObj.onAlternativeNewObject();
                    }
                    else
                    {
                        action.bForceNew = true;
                        ShowDataEditor(action);
                    }
                    break;
                // Code 103 is the same, but through the overload that also clears ReadOnly.
                case 103:
                    if (!object.Equals(csiObj, null) && csiObj.isAlternativeNew())
                    {
                        csiObj.onAlternativeNewObject();
                    }
                    else
                    {
                        ShowDataEditor(action, true, false);
                    }
                    break;
                // Code 36 edits the default values of the type.
                case 36:
                    ShowDataEditorDefaultObject(action.sender, action.component, action.ot_type);
                    break;

                case 3:
                    ShowDocumentEditor(action.component, action.filename, action.bWait);
                    break;
                case 95:
                    ShowInternalTextEditor(action.component, action.filename);
                    break;
                case 166:
                    ShowSezIdrEditor(action.component);
                    break;
                case 112:
                    ShowWizard(action);
                    break;
                case 142:
                    ShowSelectTemplate(action);
                    break;
                // Code 89 uses param3 as the command line; the ReturnCode result is returned.
                case 89:
                    ShellCommand(action.component, action.filename, action.param3, action.bWait);
                    break;
                case 138:
                    LaunchIfcService(action.component, action.title);
                    break;
                
                // Code 124 shows the tutor resource named by action.filename only while the tutor
                // is on.
                case 124:
                    if (bTutor)
                    {
                        ShowTutor(action.sender, action.filename, action.bModal);
                    }
                    break;

                case 125:
                   HideTutor(action.sender);
                    break;

                // Codes 11 and 114 both show an HTML or PDF resource.
                case 11:
                    ShowHtml(action.sender, action.component, action.filename);
                    break;
                case 114:
                    ShowHtml(action.sender, action.component, action.filename);
                    break;

                // Code 111 shows the object's help page for key text, when that file exists.
                case 111:
                    ShowHelpCommand(action.sender, action.component, action.csiObj, action.text);
                    break;

                case 105:
                    ShowAbout(action.sender, action.component);
                    break;

                case 12:
                    ShowChartEditor(action.sender, action.component, action.ot_type, action.objID, action.title);
                    break;

                case 13:
                    ShowForm(action.component, action.filename, action.title);
                    break;


                case 97:
                    TextEditor(action);
                    break;
                case 167:
                    SezIdrEditor(action);
                    break;

                // Code 77 asks for a string and, when propertyName is set, writes it to that
                // variable of the object with ID objID. A failing setVar is ignored, and results
                // still holds the input.
                case 77:
                    if (GetInputString(action))
                    {
                        if (!action.propertyName.Equals(""))
                        {
                            csiObject csiObj1 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (!object.Equals(csiObj1, null))
                            {
                                if (!object.Equals(results, null))
                                {
                                    string value = "";
                                    if (results.TryGetValue("stringa", out value))
                                    {
                                        try
                                        {
                                            csiObj1.setVar(action.propertyName, value);
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // The width value goes through Convert.ToInt32 before reaching the dialog.
                case 87://input lista
                    GetInputList(action.component, action.title, action.list, action.text, Convert.ToInt32(action.width));
                    break;
                case 146://input latitudine/longitudine
                    GetInputLatLon(action);
                    break;

                case 76://input numero 
                    GetInputNumber(action.component, action.title, action.range, action.text, Convert.ToInt32(action.width));
                    break;
                // Code 74 is the date variant of code 77, reading key "data".
                case 74:
                    if (GetInputDate(action))
                    {
                        if (!action.propertyName.Equals(""))
                        {
                            csiObject csiObj1 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (!object.Equals(csiObj1, null))
                            {
                                if (!object.Equals(results, null))
                                {
                                    string value = "";
                                    if (results.TryGetValue("data", out value))
                                    {
                                        try
                                        {
                                            csiObj1.setVar(action.propertyName, value);
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                case 75://input data
                    GetInputDateRange(action.component, action.title);
                    break;
                // Code 121 always uses the title "Traslazione".
                case 121://input riferimento
                    GetRifInfo(action.component, "Traslazione");
                    break;

                // Codes 15 and 35 open selection editors over the selection named by title.
                case 15:
                    ShowDataEditorViewSelection(action.sender, action.component, action.title);
                    break;

                case 35:
                    ShowDataEditorModifySelection(action.sender, action.component, action.title);
                    break;

                case 18:
                    ShowWarnings(action.sender, action.component, action.title, action.msglist);
                    break;
                case 67://cerca riferimenti
                    ShowLinkList(action.sender, action.component, action.title, action.msglist);
                    break;

                // Codes 19, 20, 21 and 90 are clipboard actions: clear, copy one object, paste a
                // new object, paste formatting onto one object.
                case 19:
                    edsClipboard.clearClipboard();
                    break;

                case 20:
                    edsClipboard.copyObjectToClipboard(action.component, action.ot_type, action.objID);
                    break;

                case 21:
                    edsClipboard.pasteObjectFromClipboard(action.component, action.ot_type);
                    break;
                case 90:
                    edsClipboard.pasteFormatFromClipboard(action.component, action.ot_type, action.objID);
                    break;
                // Code 25 shows the title text with caption "Errore".
                case 25:
                    MessageBox.Show(action.title, "Errore");
                    break;

                case 26://Editor coordinate
                    ShowCoordsEditor(action.sender, action.component, action.ot_type, action.objID, action.scala, action.scala2,action.text);
                    break;
                case 43://edita forma
                    if (action.ot_type > 0 && action.objID> 0)
                    {
                        ShowShapeEditor(action.sender, action.component, action.ot_type, action.objID,action.view);
                    }
                    break;

                // Codes 27 and 28 produce a printout or document for one object or a filtered list
                // and open it.
                case 27: //Apri documento o stampa oggetto
                    PrintObject(action.sender, action.component, action.ot_type, action.objID, action.mode);
                    break;

                case 28: //Apri documento o stampa lista oggetti
                    PrintObjectList(action.sender, action.component, action.ot_type, action.filter, action.mode);
                    break;

                // A blank name gives the caption "Informazioni".
                case 29:
                    if (action.name.Equals(""))
                    {
                        MessageBox.Show(action.title, "Informazioni");
                    }
                    else
                    {
                        MessageBox.Show(action.title, action.name);
                    }
                    break;
                // messaggio per la limitazione della demo
                case 86:
                    // Code 86 shows a modal limit message with the product details.
                    frmMessageLimit dlgLimit = new frmMessageLimit();
                    dlgLimit.product = csiTaskManager.product;
                    dlgLimit.msg = action.title;
                    dlgLimit.ShowDialog();
                    break;
                // Code 53 asks a yes/no question and always returns "Query" as "1" or "0".
                case 53:
                    results = new Dictionary<string, string>();
                    dr = DialogResult.Yes;
                    if (action.name.Equals(""))
                    {
                        dr = MessageBox.Show(action.title, "Informazioni", MessageBoxButtons.YesNo);

                    }
                    else
                    {
                        dr = MessageBox.Show(action.title, action.name, MessageBoxButtons.YesNo);
                    }
                    if (!object.Equals(results, null) && dr == DialogResult.Yes)
                    {
                        results.Add("Query", "1");
                    }
                    else if (!object.Equals(results, null) && dr == DialogResult.No)
                    {
                        results.Add("Query", "0");
                    }
                    break;
                // Code 163 adds Cancel and returns "Query" as "yes", "no" or "cancel".
                case 163:
                    results = new Dictionary<string, string>();
                    dr = DialogResult.Yes;
                    if (action.name.Equals(""))
                    {
                        dr = MessageBox.Show(action.title, "Informazioni", MessageBoxButtons.YesNoCancel);

                    }
                    else
                    {
                        dr = MessageBox.Show(action.title, action.name, MessageBoxButtons.YesNoCancel);
                    }
                    if (!object.Equals(results, null) && dr == DialogResult.Yes)
                    {
                        results.Add("Query", "yes");
                    }
                    else if (!object.Equals(results, null) && dr == DialogResult.No)
                    {
                        results.Add("Query", "no");
                    }
                    else if (!object.Equals(results, null) && dr == DialogResult.Cancel)
                    {
                        results.Add("Query", "cancel");
                    }
                    break;

                // Parameters open only for a positive type and ID.
                case 30:
                    if (action.ot_type > 0 && action.objID > 0)
                    {
                        ShowParametersEditor(action.sender, action.component, action.title, action.ot_type, action.objID);
                    }
                    break;

                case 61:
                    ShowSubTipologieEditor(action.sender, action.component, action.title, action.ot_type, action.objID);
                    break;

                case 31: //Editor della tipologia oggetto
                    EditTipologia(action.sender, action.component, action.ot_type, action.objID);
                    break;

                // Codes 32, 149, 44, 45, 72 and 49 each open a non-modal process window; results
                // stays null for them.
                case 32: //esegue processo
                    ExecuteProcess(action);
                    break;
                
                case 149:
                    LoadProcess(action.sender, action.component, action.title, action.lp, action.doc);
                    break;

                case 44:
                    ExecuteProcessI(action.sender, action.component, action.title, action.epI, action.param1);
                    break;

                // ep2I wins over ep2S, but ep2OI is tested separately, so a command with both ep2I
                // and ep2OI opens two calculation windows.
                case 68:
                    if (!object.Equals(action.ep2I, null))
                    {
                        CalculateProcess(action.sender, action.component, action.title, action.ep2I, action.param1);
                    }
                    else if (!object.Equals(action.ep2S,null))
                    {
                        CalculateProcess(action.sender, action.component, action.title, action.ep2S, action.param3);
                    }
                    if (!object.Equals(action.ep2OI, null))
                    {
                        CalculateProcess(action.sender, action.component, action.title, action.ep2OI, action.csiObj, action.param1);
                    }
                    break;
                // Code 145 passes the link and the CAD view to refresh.
                case 145:
                    CalculateProcess(action.sender, action.component, action.title, action.epRefresh, action.link, action.cadView);
                    break;
                case 69:
                    SimulPlayer(action.sender, action.component, action.title);
                    break;
                case 70:
                    SimulGraph(action.sender, action.component, action.title);
                    break;

                case 45:
                    ExecuteProcessS(action.sender, action.component, action.title, action.epS, action.param3);
                    break;

                case 72:
                    ExecuteProcessSS(action.sender, action.component, action.title, action.epSS, action.param3);
                    break;

                case 49:
                    ExecuteProcessIS(action.sender, action.component, action.title, action.epIS, action.param1, action.param3);
                    break;
                // Code 33 pumps pending window messages, letting the interface repaint during long
                // work.
                case 33:
                    System.Windows.Forms.Application.DoEvents();
                    break;

                // Code 34 uses printmode, not mode, for the print window.
                case 34: //stampa processo interno
                    PrintProcess(action.sender, action.component, action.title, action.filename, action.pd, action.printmode);
                    break;

                // Code 37 selects the object in every view of the component.
                case 37:
                    action.component.SelectObjectInViews(action.ot_type, action.objID);
                    break;

                // Code 39 needs a sender implementing IGroup. Its elements' links become the
                // selection "l1", shown in a selection editor; a null element list ends with a
                // null return.
                case 39://edita
                    IGroup group1 = (IGroup)action.sender;
                    left = new List<string>();
                    elements = group1.getElements();
                    if (object.Equals(elements, null))
                    {
                        return null;
                    }
                    for (int i = 1; i <= elements.Length; i++)
                    {
                        left.Add(elements[i - 1].getLink());
                    }
                    action.component.addSelection("l1", left);
                    ShowDataEditorViewSection(group1, action.component, "l1");
                    break;

                case 41:
                    ShowImage(action.sender, action.component, action.filename);
                    break;
                case 65:
                    ShowMedia(action.sender, action.component, action.url);
                    break;

                case 42:
                    CopyChildreen(action.sender, action.component, action.ot_type, action.objID);
                    break;

                // Codes 47 and 71 need the sender to be a csiObject and pass action.view as a CAD
                // view, which is null for other view kinds.
                case 47:
                    NewGraphObject(action.view as IEdsCADView, action.component, action.ot_type, (csiObject)action.sender,action.action);
                    break;
                case 71:
                    NewGraphObjectAlias(action.view as IEdsCADView, action.component, action.ot_type, (csiObject)action.sender, action.action);
                    break;

                // Codes 80 to 83 run the creation prompts above with the view, component and
                // filter.
                case 80:
                    NewEdiMod(action.view as IEdsCADView, action.component, action.filter);
                    break;

                case 81:
                    NewBuildMod(action.view as IEdsCADView, action.component, action.filter);
                    break;

                case 82:
                    NewAcqNet(action.view as IEdsCADView, action.component, action.filter);
                    break;
                case 83:
                    NewFgnNet(action.view as IEdsCADView, action.component, action.filter);
                    break;
                case 50:
                    ShowSendMail(action.sender, action.component, "selected");
                    break;

                case 51:
                    ShowObjectOptions(action.sender, action.component, action.ot_type, action.objID);
                    break;

                // Code 56 returns the chosen type under "Tipo".
                case 56:
                    results = new Dictionary<string, string>();
                    results.Add("Tipo", SelectType(action));
                    break;

                case 57:
                    ShowModelEditor(action);
                    break;

                case 48:
                    ShowWebPage(action.sender, action.component, action.title, action.filename);
                    break;

                // Code 60 reports a licence flag as "Flag" "1" or "0". A positive index asks by
                // number; text starting with '$' names a flag checked for this model's extension;
                // other text asks by name. An unrecognised '$' name or a missing app gives "0".
                case 60:
                    bool bFlag = false;
                    results = new Dictionary<string, string>();
                    if (!object.Equals(csiTaskManager.app,null))
                    {

                        // index takes priority, so text is not read when index is positive.
                        if (action.index > 0)
                        {
                            bFlag = csiTaskManager.app.getFlag(action.index);
                        }
                        else if (action.text[0] == '$')
                        {
                            if (action.text.Equals("$AdvancedImportCAD"))
                            {
                                bFlag = csiTaskManager.app.getFlagAdvancedImportCAD(action.component.getModelExt());
                            }
                            else if (action.text.Equals("$AdvancedExportCAD"))
                            {
                                bFlag = csiTaskManager.app.getFlagAdvancedExportCAD(action.component.getModelExt());
                            }
                            else if (action.text.Equals("$ExportAdvancedComputo"))
                            {
                                bFlag = csiTaskManager.app.getFlagAdvancedComputo(action.component.getModelExt());
                            }
                            else if (action.text.Equals("$ImportGIS"))
                            {
                                bFlag = csiTaskManager.app.getFlagImportGIS(action.component.getModelExt());
                            }
                            else if (action.text.Equals("$ExportGIS"))
                            {
                                bFlag = csiTaskManager.app.getFlagExportGIS(action.component.getModelExt());
                            }
                            else if (action.text.Equals("$ImportExcel"))
                            {
                                bFlag = csiTaskManager.app.getFlagImportExcel(action.component.getModelExt());
                            }
                            else if (action.text.Equals("$ExportExcel"))
                            {
                                bFlag = csiTaskManager.app.getFlagExportExcel(action.component.getModelExt()); ;
                            }
                            else if(action.text.Equals("$DTM"))
                            {
                                bFlag = csiTaskManager.app.getFlagDTM(action.component.getModelExt()); ;
                            }

                        }
                        else
                        {

                            bFlag = csiTaskManager.app.getFlag(action.text);
                        }
                    }
                    if (bFlag)
                    {
                        results.Add("Flag", "1");
                    }
                    else
                    {
                        results.Add("Flag", "0");
                    }
                    break;
                    case 62:
                    ShowDataExplorer(action.sender, action.component, action.title);
                    break;
                
                // Code 63 shows an open dialog starting in action.url. One file goes under
                // "filename"; with multiple selection the files go under "filename1", "filename2"
                // and so on. Cancel leaves results null.
                case 63:
                    fd = new OpenFileDialog();
                    fd.Title = action.title;
                    fd.Filter= action.filter;
                    fd.Multiselect = action.bMultipleAction;
                    fd.InitialDirectory = action.url;
                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        results = new Dictionary<string, string>();
                        // Single-selection mode always uses "filename", so callers must look for
                        // the numbered keys only when bMultipleAction is set.
                        if (!action.bMultipleAction)
                        {

                            results.Add("filename", fd.FileName);
                        }

                        else if (!object.Equals(fd.FileNames, null) && fd.FileNames.Length > 0)
                        {
                            // Keys are 1-based: two files give filename1 and filename2.
                            for (int i = 1; i <= fd.FileNames.Length; i++)
                            {
                                results.Add("filename" + i, fd.FileNames[i - 1]);
                            }
                        }
                        else
                        {
                            results.Add("filename", fd.FileName);
                        }
                    }
                    break;
                // Code 64 returns the chosen save path under "filename"; cancel leaves results
                // null.
                case 64:
                    sd = new SaveFileDialog();
                    sd.Title = action.title;
                    sd.Filter = action.filter;
			        if (sd.ShowDialog() == DialogResult.OK)
                    {
                        results = new Dictionary<string, string>();
                        results.Add("filename", sd.FileName);
                    }
                    break;
                // Code 144 edits a coefficient list written as "[a;b;...]". results is non-null
                // from the start, so the null checks below always pass.
                case 144:
                    results = new Dictionary<string, string>();
                    
                    frmTimePattern ftp = new frmTimePattern();
                    string currentCoeff=action.param3.Replace("[", "");
                    currentCoeff=currentCoeff.Replace("]", "");
                    string[] splititCoeff=currentCoeff.Split(';');
                    if (!object.Equals(splititCoeff,null))
                    {
                        // Example: "[1;0.5;2]" fills coeff[0..2]. Values beyond the form's
                        // coefficient count are ignored, and blank entries keep the form's
                        // existing value.
                        for (int i = 1; i <= splititCoeff.Length && i <= ftp.coeff.Length; i++)
                        {
                            if (splititCoeff[i - 1].Trim() != "") ftp.coeff[i-1]=Convert.ToDouble(splititCoeff[i - 1]);
                        }
                    }
                    if (!object.Equals(ftp,null))
                    {
                        // On OK every coefficient is written back with format "0.##" inside
                        // brackets: 0.333 becomes 0.33, so [1;0.33;2]. On cancel "coeff" holds the
                        // input without its brackets.
                        if (ftp.ShowDialog() == DialogResult.OK)
                        {
                            currentCoeff = "";
                            for(int i=1;i<=ftp.coeff.Length;i++){
                                currentCoeff+=ftp.coeff[i-1].ToString("0.##");
                                if(i!=ftp.coeff.Length)
                                    currentCoeff+=";";
                            }
                            currentCoeff = "[" + currentCoeff + "]";
                            if (object.Equals(results, null))
                            {
                                results = new Dictionary<string, string>();
                            }
                            if (!object.Equals(results, null))
                                results.Add("coeff", currentCoeff);
                        }
                        else
                        {
                            // Cancel returns the bracket-free text, unlike OK, which adds brackets
                            // again.
                            if (object.Equals(results, null))
                            {
                                results = new Dictionary<string, string>();
                            }
                            if (!object.Equals(results, null))
                            results.Add("coeff", currentCoeff);
                        
                        }
                    }
					break;

                // Code 147 returns an empty dictionary whatever the time series dialog reports.
                case 147:
                    results = new Dictionary<string, string>();
                    frmTimeSeries fts = new frmTimeSeries();
                    if (fts != null && fts.ShowDialog() == DialogResult.OK)
                    {
                    }
                    break;
                // Code 66 sets one property of the type's default object.
                case 66:
                    csiActionCommand.SetDefaultObjectProperty(action.component, action.sender, action.ot_type, action.propertyName, action.propertyValue);
                    break;
                case 85:
                    GetAppVersion(action.component, action.mode);
                    break;
                case 132:
                    GetAppInfo(action.component);
                    break;
                case 116:
                    GetAppUrl(action.component);
                    break;
                // Code 113 makes the action's component the active domain.
                case 113:
                    csiTaskManager.activeDomain = action.component;
                    break;
                case 91:
                    ShowGroupsManager(action);
                    break;
                // Code 93 only sets the static unit used by later local-coordinate editors.
                case 93:
                    frmLocalCoordsEditor.uEdit = action.udml;
                    break;
                case 98:
                    ShowColorDialog(action);
                    break;
                case 126:
                     ShowExpressionEditor(action);
                    break;

                case 99:
                    ShowLocalCoordsEditor(action);
                    break;

                case 101:
                    ShowIncludeObjectsEditor(action);
                    break;

                case 102:
                    ShowSelectObjectsEditor(action);
                    break;

                // Codes 118 and 119 open the CAD options pages 1 and 2 on the shared CAD view,
                // when one is set.
                case 118:
                    if (!object.Equals(csiCadInfo.cadView, null))
                    {
                        csiCadInfo.cadView.changeCADOptions(1);
                    } break;
                case 119:
                    if (!object.Equals(csiCadInfo.cadView, null))
                    {
                        csiCadInfo.cadView.changeCADOptions(2);
                    } break;
                // Substring(1) drops the extension's first character, so ".x" gives the operation
                // "x2xls"; code 160 builds "x2ifc" the same way. Both read the model and do not
                // wait.
                case 131:
                    string modExt = action.component.getModelExt().Substring(1);
                    cmdBridge(action, modExt + "2xls", true, false);
                    break;
                case 160:
                    string modExt2 = action.component.getModelExt().Substring(1);
                    cmdBridge(action, modExt2 + "2ifc", true, false);
                    break;
                // Code 148 runs "xls2<ext>" in output mode and waits for it, then reloads the
                // component so the imported data appears.
                case 148:
                    MessageBox.Show("Impostare il file excel, selezionare i fogli e premere sul pulsante importa");
                    string modExt3 = action.component.getModelExt().Substring(1);
                    cmdBridge(action, "xls2" + modExt3, false, true);
                    ((Form)csiTaskManager.mainForm).Cursor = Cursors.WaitCursor;
                    action.component.Reload();
                    
                    ((Form)csiTaskManager.mainForm).Cursor = Cursors.Default;
                    MessageBox.Show("Importazione eseguita");
                    break;
                
                // Code 158 is the only path into handleMenu here, and it turns any exception into
                // a message.
                case 158:
                    try
                    {
                        handleMenu(action);
                    }
                    catch(Exception ex)
                    {
                        csiActionCommand.ShowMessage(action.component, action.sender, "Impossibile eseguire il comando: " + ex.Message);
                    }
                    break;
                // Codes 159 and 161 refresh the registry status and re-run the licence check.
                case 159:
                    updateRegister();
                    break;

                // Code 161 re-runs the licence check, which also refreshes menus.
                case 161:
                     checkAuthenticate();
                   break;
                case 162:
                     DlgMakeSections(action.component,action);
                   break;

                // Codes 164 and 165 start the external hydraulic programs with action.filename as
                // argument.
                case 164:
                StartEpanet(action.filename);

                break;

                 case 165:
                StartSWMM(action.filename);
                break;
                case 169:
                showMessageList(action);

                break;

                     default:
                    break;
            }
            // Unknown codes reach here with results still null.
            return results;

        }
    }
}
