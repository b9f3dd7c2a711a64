/*
 * Routes the host application's commands and menu picks to forms, dialogs and external programs;
 * every member is static and shared by the whole process. handleCommand switches on action.cmd and
 * handleMenu on the menu tag string, both calling the helpers below, and some helpers send new
 * actions back through switchCommand. The static results dictionary is the only return channel:
 * handleCommand sets it to null, a helper may replace or fill it, and handleCommand returns that
 * same object, so a caller must read it before the next command. Reusable windows for HTML, tutor,
 * image and media are built once in the static constructor, and the MDI lookups find nothing until
 * mainForm is set.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace melnoMex
{
    public partial class edsCommandManager
    {
        public static frmHelp frmHelp;
        /// <summary>
        /// The tutor window is built once and then reused: ShowTutor reloads its page and sets its
        /// parent on each call, and HideTutor only hides it, so the window survives between calls.
        /// </summary>
        public static frmTutor frmTutor;

        /// <summary>
        /// Shared by ShowHelp and ShowHtml, so a new help or HTML request replaces the page shown
        /// by the previous one instead of opening a second window.
        /// </summary>
        public static frmHTMLEditor2 frmHtml;
        /// <summary>
        /// Single image window reused by ShowImage; each call replaces its resource and its MDI
        /// parent.
        /// </summary>
        public static frmImage frmImage;
        /// <summary>
        /// Single media window reused by ShowMedia in the same way as the image window.
        /// </summary>
        public static frmViewMedia frmViewMedia;
        /// <summary>
        /// Archive chooser for SelectByListEditor, created the first time it is needed and then
        /// kept, so later calls show the same instance and read bCondiviso from it.
        /// </summary>
        public static frmSelectArchivio frmSelect;
        /// <summary>
        /// Host MDI window. It is null after the static constructor; getListEditor, getDataEditor
        /// and getTreeViewEditor return null while it is unset, and forms that fall back to it as
        /// MdiParent then get a null parent.
        /// </summary>
        public static Form mainForm;
        /// <summary>
        /// Return channel for dialogs and queries. handleCommand sets it to null at entry and
        /// returns it; helpers replace it with a new dictionary, fill the existing one after
        /// checkResult, or assign a dialog's own dictionary. Each helper uses fixed keys, such as
        /// "stringa", "Flag", "Query" or "filename".
        /// </summary>
        public static Dictionary<string,string> results = null;
        public static bool bChartOK = false;
        /// <summary>
        /// Set to the incoming action at the start of every handleCommand call, before the class
        /// object can veto it.
        /// </summary>
        public static csiActionCommand lastAction = null;
        /// <summary>
        /// Plays tutor sounds when TutorMode is "Audio"; ShowTutor stops it before starting a new
        /// sound and HideTutor stops it.
        /// </summary>
        public static System.Media.SoundPlayer player = null;
        /// <summary>
        /// Program started by getMapViewerService; its folder is also used as the working
        /// directory.
        /// </summary>
        public static string MapViewerPath = null;
        /// <summary>
        /// Program started by getIfcViewerService, run from its own folder.
        /// </summary>
        public static string IfcViewerPath = null;
        /// <summary>
        /// Global switch for the tutor: while false, ShowTutor returns at once and the list and
        /// data editors skip their tutor page.
        /// </summary>
        public static bool bTutor = false;
        /// <summary>
        /// Selects the tutor channel: "Html" shows a page in frmTutor, "Audio" plays a .wav through
        /// player, and any other value makes ShowTutor and HideTutor do nothing.
        /// </summary>
        public static string TutorMode = "Html";

        /// <summary>
        /// Runs once, before the first use of any static member. It builds several forms, so the
        /// first touch of this class should happen on the UI thread, as Windows Forms controls are
        /// bound to the thread that creates them.
        /// </summary>
        static edsCommandManager()
        {
            edsCommandManager.frmHelp = null;
            edsCommandManager.frmTutor = null;
            // The viewer paths take EdsDIR as it is at this moment, and a later change to EdsDIR
            // does not update them. Example: EdsDIR C:\App gives C:\App\MapViewer\MapViewer.exe.
            edsCommandManager.MapViewerPath = csiTaskManager.EdsDIR + "\\MapViewer\\MapViewer.exe";
            edsCommandManager.IfcViewerPath = csiTaskManager.EdsDIR + "\\IfcViewer\\IfcViewer.exe";

            edsCommandManager.frmHelp = new frmHelp();
            edsCommandManager.frmTutor = new frmTutor();

            edsCommandManager.frmHtml = new frmHTMLEditor2();
            edsCommandManager.frmImage = new frmImage();
            edsCommandManager.frmViewMedia = new frmViewMedia();
            edsCommandManager.mainForm = null;
            // One SoundPlayer for the whole process, so a new tutor sound always replaces the one
            // playing.
            edsCommandManager.player = new System.Media.SoundPlayer();
        }

        public static void OpenRecently(csiActionCommand ac)
        {
            // The recent-files dialog opens only when the MRU list has entries; with an empty list
            // the command does nothing. The dialog gets the action's component and runs modally.
            if (MRUManager.mruManager.mruList.Count > 0)
            {
                frmOpenRecently fOpenRecently = new frmOpenRecently();
                fOpenRecently.component = ac.component;
                fOpenRecently.ShowDialog();
            }
        }

        public static void setCursor(csiActionCommand action)
        {
            // Mode 0 restores the normal cursor and mode 1 shows the wait cursor; any other mode
            // leaves the cursor as it is. The form is reached through csiTaskManager.mainForm, not
            // the local mainForm field.
            if (action.mode == 0) (csiTaskManager.mainForm as Form).Cursor = Cursors.Default;
            else if (action.mode == 1) (csiTaskManager.mainForm as Form).Cursor = Cursors.WaitCursor;
        }

        public static void AddDirectorySecurity(string FileName, string Account, System.Security.AccessControl.FileSystemRights Rights, System.Security.AccessControl.AccessControlType ControlType)
        {
            // Reads the directory's access list, appends one rule and writes the whole list back;
            // nothing changes until SetAccessControl runs. The path must name an existing
            // directory, since GetAccessControl throws otherwise, and this FileSystemAccessRule
            // constructor sets no inheritance flags, so the rule covers the directory itself only.
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(FileName);
            System.Security.AccessControl.DirectorySecurity ds = di.GetAccessControl();
            ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(Account, Rights, ControlType));
            di.SetAccessControl(ds);
        }

        public static void setError(int errorCode)
        {
            // Drops whatever results held and leaves exactly one entry with the code as decimal
            // text; setError(3) gives {ErrorCode: "3"}.
            results = new System.Collections.Generic.Dictionary<string, string>();
            results.Add("ErrorCode", errorCode.ToString());
        }

        public static void checkResult()
        {
            // Guarantees a non-null, empty results. An existing dictionary is cleared in place
            // rather than replaced, so any reference already taken to it also sees its entries
            // disappear.
            if (Object.Equals(results, null)) results = new Dictionary<string, string>();
            else results.Clear();
        }

        /// <summary>
        /// Trasforma la stringa mappa di formato key=value in dictionary chiave=valore
        /// tipicamente è il risultado di una viewer di mappe.
        /// </summary>
        /// <param name="map"></param>
        private static void getResultsByMapString(string map)
        {
            // Parses the viewer's standard output. Lines are split on \n and a trailing \r is
            // trimmed, so both LF and CRLF output work: "X=10\r\nY=20\r\n" gives {X: "10", Y:
            // "20"}, and the empty last piece is skipped.
            string[] rows = map.Split('\n');
            // Split always returns at least one element, so this branch always runs and results is
            // replaced by a new dictionary, even for empty output.
            if ((rows != null) && (rows.Length > 0))
            {
                results = new Dictionary<string, string>();
                foreach (string row in rows)
                {
                    string[] items = row.TrimEnd('\r').Split('=');
                    // Only lines with exactly one '=' are kept: "a=b=c" splits into three parts
                    // and is dropped, and so is a line with no '='. Keys must not repeat, because
                    // Dictionary.Add throws on a second occurrence of a key.
                    if ((items != null) && (items.Length == 2)) results.Add(items[0], items[1]);
                }
            }
        }

        /// <summary>
        /// Runs the external map viewer and blocks until it exits. The request goes in through the
        /// environment variables SERVICE, CRS and FORMAT=MAP rather than through arguments, and the
        /// key=value lines the viewer prints become results.
        /// </summary>
        public static void getMapViewerService(string service, string crs)
        {
            // Generazione del nuovo task.
            ProcessStartInfo si = new ProcessStartInfo(MapViewerPath);
            si.WorkingDirectory = Path.GetDirectoryName(MapViewerPath);
            // Output redirection and the EnvironmentVariables collection both need UseShellExecute
            // false; with shell execute on and output redirected, Process.Start throws
            // InvalidOperationException.
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            // The collection starts as a copy of this process's environment, and Add throws
            // ArgumentException if a variable with the same name already exists there, so these
            // names must not be present in the parent environment.
            si.EnvironmentVariables.Add("SERVICE", service);
            si.EnvironmentVariables.Add("CRS", crs);
            si.EnvironmentVariables.Add("FORMAT", "MAP");
            si.Verb = "runas";

            Process p = new Process();
            p.StartInfo = si;
            // When Start returns false, no output is read and results keeps its previous value.
            bool bOk = p.Start();
            if (bOk)
            {
                // All output is read before waiting for exit. Waiting first could block forever
                // once the child fills the pipe buffer and stops to wait for a reader.
                string m = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // The parser replaces results, so the caller finds the viewer's answer there once
                // this method returns.
                getResultsByMapString(m);
            }

        }

        /// <summary>
        /// Same flow as getMapViewerService without environment variables: the IFC viewer starts in
        /// its own folder, this method blocks until it exits, and its key=value output lines become
        /// results.
        /// </summary>
        public static void getIfcViewerService()
        {
            // Generazione del nuovo task.
            ProcessStartInfo si = new ProcessStartInfo(IfcViewerPath);
            si.WorkingDirectory = Path.GetDirectoryName(IfcViewerPath);
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.Verb = "runas";

            Process p = new Process();
            p.StartInfo = si;
            bool bOk = p.Start();
            if (bOk)
            {
                string m = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                getResultsByMapString(m);
            }

        }

		private static bool checkRegisterObject(csiComponent component, int ot_type)
		{
            // A null class object for the type is taken to mean the type is not registered with
            // the component. The user sees a message, and ShowDataEditor stops on the false
            // return.
            csiObject obj = component.getObject(ot_type);
            if (obj != null) return true;
            MessageBox.Show("Classe <" + ot_type.ToString() + "> non correttamente registrata!");
            return false;

        }

        public static string getRelativePath(string path)
        {
            // Resolves tool paths from the configuration. A bare file name goes to the install bin
            // folder, so 'tool.exe' becomes EdsDIR\bin\tool.exe. A path whose folder part starts
            // with ..\ is taken as relative to the install folder, so ..\tools\x.exe lands under
            // EdsDIR\tools. The folder part itself must start with ..\, so ..\x.exe, whose folder
            // is just .., is returned as given. Any other path is also returned as given. No path
            // (no program set) stays empty, as the callers test it.
            if (path.Equals("")) return path;
            // A null path throws at the Equals call above, so the configuration reads that feed
            // this method pass "" as their default.
            if (System.IO.Path.GetDirectoryName(path) == "")
                return csiTaskManager.EdsDIR + "\\bin\\" + path;
            else if (System.IO.Path.GetDirectoryName(path).StartsWith("..\\"))
                return csiTaskManager.EdsDIR + "\\" + path.Substring(2);
            else return path;

        }
        /// <summary>
        /// Azioni delle liste: situate nel menu popup
        /// </summary>
        /// <param name="ac"></param>
        public static void ListAction(csiActionCommand ac)
        {
            string text = ac.menu.tag;
            // Tags have the form "ListAction.<command>", and cutting the 11-character prefix
            // leaves the command: "ListAction.Copy" sends "Copy" to the grid.
            string _cmd = text.Substring(11);

            // Nothing happens unless the active view is a data grid editor.
            frmDataGridEditor dgEditor = csiTaskManager.activeView as frmDataGridEditor;
            if (!Object.Equals(dgEditor, null))
            {
                // updateSelection is called first and execCommand second, with the bare command
                // name.
                dgEditor.updateSelection();
                dgEditor.execCommand(_cmd);
            }

        }
        /*Azioni filted delle liste: creazione filtri per la lista attiva*/
        public static void ListFilter(csiActionCommand ac)
        {
            string text = ac.menu.tag;
            // Only a data grid editor has filter menus; any other active view ends the command
            // here.
            if (!(csiTaskManager.activeView is frmDataGridEditor)) return;
            // The list-settings record is the csiDataListInfo whose objType field equals the
            // grid's object type as text, so type 120 is looked up as objType "120".
            int ot_type = (csiTaskManager.activeView as frmDataGridEditor).context.ot_type;
            (csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo = (csiDataListInfo)ac.component.getObject((int)csiObject.cst.cstEdsDataListInfo, "objType", ot_type.ToString());

            // With no list-settings record for the type, the filter command does nothing.
            if (!Object.Equals((csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo, null))
            {
                (csiTaskManager.activeView as frmDataGridEditor).setSelectionFilters();
                (csiTaskManager.activeView as frmDataGridEditor).getData((csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo);
                // Longer prefixes are tested before their short forms: "Filter.GE" and "Filter.LE"
                // come before "Filter.G" and "Filter.L", because StartsWith("Filter.G") also
                // matches "Filter.GE". E maps to popupFilterE, GE to popupFilterUE, LE to
                // popupFilterLE, L to popupFilterL, G to popupFilterU, and Disable clears the
                // filter. Any other tag keeps the filtro value that getData left, and setData then
                // applies the record and the view refreshes.
                if (text.StartsWith("Filter.Disable"))
                    (csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo.filtro = "";
                else if (text.StartsWith("Filter.E"))
                    (csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterE;
                else if (text.StartsWith("Filter.GE"))
                    (csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterUE;
                else if (text.StartsWith("Filter.LE"))
                    (csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterLE;
                else if (text.StartsWith("Filter.L"))
                    (csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterL;
                else if (text.StartsWith("Filter.G"))
                    (csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterU;

                (csiTaskManager.activeView as frmDataGridEditor).setData((csiTaskManager.activeView as frmDataGridEditor).context.objDataListInfo);
                (csiTaskManager.activeView as frmDataGridEditor).RefreshView();
            }

        }

		public static void ListChangeDefault(csiActionCommand ac)
		{
			// Works only when a data grid editor is active.
			if (!(csiTaskManager.activeView is frmDataGridEditor)) return;
			// Reuses the incoming action object: its command becomes cmd_SET_DEFAULT_OBJECT for
			// the grid's type and it is dispatched again through switchCommand, so the caller's
			// action is changed by this call.
			ac.cmd = (int)csiActionCommand.cmd_SET_DEFAULT_OBJECT;
            ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).context.ot_type;
            ac.switchCommand();

        }

        public static void ListSearch(csiActionCommand ac)
        {
            // (x as T) is T holds only when the active view is a non-null data grid editor;
            // otherwise the command does nothing.
            if ((csiTaskManager.activeView as frmDataGridEditor) is frmDataGridEditor)
                (csiTaskManager.activeView as frmDataGridEditor).search();

        }

        public static void ListUp(csiActionCommand ac)
        {
            // Same guard as ListSearch, then logicUp on the grid.
            if ((csiTaskManager.activeView as frmDataGridEditor) is frmDataGridEditor)
                (csiTaskManager.activeView as frmDataGridEditor).logicUp();

        }

        public static void ListDown(csiActionCommand ac)
        {
            // Same guard as ListSearch, then logicDown on the grid.
            if ((csiTaskManager.activeView as frmDataGridEditor) is frmDataGridEditor)
                (csiTaskManager.activeView as frmDataGridEditor).logicDown();

        }

		public static void ListOptions(csiActionCommand ac)
		{
			if ((csiTaskManager.activeView as frmDataGridEditor) is frmDataGridEditor)
            {
                // The grid's type and current object are copied into the action, which EditObject
                // uses below.
                ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).context.ot_type;
                ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                if (ac.csiObj != null)
				{
					// The settings record is chosen by the class of the grid's current object (its
					// csiType), not by context.ot_type. With no current object, or no record for
					// that class, nothing opens.
					csiDataListInfo obj = (csiDataListInfo)ac.component.getObject((int)csiObject.cst.cstEdsDataListInfo, "objType", ac.csiObj.csiType().ToString());
					if (!object.Equals(obj, null))
					{
                        // getData is called on the view with the record before the editor opens on
                        // it, the same pairing ListFilter uses before setData.
                        csiTaskManager.activeView.getData(obj);
                        // Opens the settings record by its ID in a data editor, with an empty link
                        // and the last flag false.
                        ac.EditObject((int)csiObject.cst.cstEdsDataListInfo, obj.ID,"",false);
                    }
				}
			}
        }

		public static void ListImport(csiActionCommand ac)
		{
			if ((csiTaskManager.activeView as frmDataGridEditor) is frmDataGridEditor)
			{
                // Hands the grid's type and current object to importData through the action.
                ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).context.ot_type;
                ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                importData(ac);
            }

        }

		public static void ListExport(csiActionCommand ac)
		{
			if ((csiTaskManager.activeView as frmDataGridEditor) is frmDataGridEditor)
			{
                // Hands the grid's type and current object to exportData through the action.
                ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).context.ot_type;
                ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;

                exportData(ac);
            }

        }

		public static void ListPrintDoc(csiActionCommand ac)
		{
			if (!Object.Equals(csiTaskManager.activeView, null))
			{
				// The double cast yields null unless the active view is a data grid editor that
				// also implements IEdsListView.
				IEdsListView lstEdit = (csiTaskManager.activeView as frmDataGridEditor) as IEdsListView;
                if (lstEdit != null)
				{
                    // Mode 1 is set here, while ListPrintPdf takes the mode from the view. The
                    // action is then dispatched again as cmd_PRINT_OBJECT_LIST, and the
                    // handleCommand case for that command calls PrintObjectList with the action's
                    // filter and mode.
                    ac.mode = 1;
                    ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).context.ot_type;
                    ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                    ac.cmd = (int)csiActionCommand.cmd_PRINT_OBJECT_LIST;
                    ac.switchCommand();

                }
			}
        }


		public static void ListPrintPdf(csiActionCommand ac)
		{
			if (!Object.Equals(csiTaskManager.activeView, null))
			{
				IEdsListView lstEdit = (csiTaskManager.activeView as frmDataGridEditor) as IEdsListView;
                if (lstEdit != null)
				{
					// Type, filter and order at index 0, and mode all come from the list view's
					// getters before the action is dispatched as cmd_PRINT_OBJECT_LIST.
					ac.ot_type = lstEdit.getObjType();
                    ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                    ac.cmd = (int)csiActionCommand.cmd_PRINT_OBJECT_LIST;
					ac.filter = lstEdit.getFilter(0);
					ac.order = lstEdit.getOrder(0);
					ac.mode = lstEdit.getMode();
                    ac.switchCommand();

                }
			}

        }

		/// <summary>
		/// Finds an open grid editor to reuse. Only MDI children whose runtime type name is exactly
		/// "frmDataGridEditor" are checked, so a subclass never matches. A match needs the same
		/// component, the same type, the same base filter string (compared case-sensitively) and
		/// the same read-only flag. The first match wins, and null means no match or no mainForm.
		/// </summary>
		public static frmDataGridEditor getListEditor(csiComponent component, int ot_type, string filter, bool bRO)
		{
			if (mainForm != null)
			{
				foreach (Form f in mainForm.MdiChildren)
					if (f.GetType().Name == "frmDataGridEditor")
					{
						frmDataGridEditor view = (frmDataGridEditor)f;
						if (object.Equals(component, view.context.component) && view.context.ot_type == ot_type && view.baseFilter.Equals(filter) && view.bRO == bRO)
							return view;
					}
			}
			return null;
		}

		public static void ShowListEditor(csiActionCommand ac)
		{
            // ricerca dell'editor esistente
            frmDataGridEditor lstEdit = getListEditor(ac.component, ac.ot_type, ac.filter, ac.bRO);
			// A reused editor gets only new columns, order and mode before the refresh. Its title,
			// base filter and the disabled and parent-combo flags keep the values it was opened
			// with; the filter already had to match to find it.
			if (!Object.Equals(lstEdit, null))
			{
				lstEdit.baseColumns = ac.columns;
				lstEdit.baseOrder = ac.order;
				lstEdit.mode = ac.mode;
                lstEdit.RefreshView();
				lstEdit.Focus();
			}
			else
			{
				// A new editor takes all its settings from the action before it is shown.
				lstEdit = new frmDataGridEditor(ac.component, ac.ot_type, ac.bRO);
				lstEdit.title = ac.title;
				lstEdit.baseFilter = ac.filter;
				lstEdit.baseOrder = ac.order;
				lstEdit.baseColumns = ac.columns;
				lstEdit.bDisabledMode = ac.bDisabledMode;
				lstEdit.bHideParentCombo = ac.bHideParentCombo;
				lstEdit.mode = ac.mode;
                // With a null sender the new editor becomes a child of mainForm.
                if (! Object.Equals(ac.sender, null))
                {
                    if (ac.sender.GetType().ToString().Equals("Form"))
                    {
                        lstEdit.MdiParent = ((Form)ac.sender).MdiParent;
                    }
                    else lstEdit.MdiParent = mainForm;

                }
                else lstEdit.MdiParent = mainForm;
                lstEdit.Show();
                // Only a newly opened editor is stored as csiTaskManager.activeView here; the
                // reuse branch calls Focus only.
                csiTaskManager.activeView = lstEdit;
                if (bTutor)
                {
                    // The tutor page key is "list." plus the objectName of getObject(ot_type, 0);
                    // when that call returns null, no tutor is shown.
                    csiObject rec = ac.component.getObject(ac.ot_type, 0);
                    if (rec != null) ShowTutor(ac.sender, "list." + rec.objectName(), false);
                }
            }
        }

        public static void SelectByListEditor(object sender, csiComponent component, string title, int ot_type, string filter, int actionDraw, bool bRO, csiComponent cmpArchivio, bool bForceNew)
		{
            // Starts from an empty results. At the end, "Archivio" holds "-1" when the archive
            // chooser is cancelled, "0" when the list used the given component and "1" when it
            // used cmpArchivio.
            checkResult();
            csiComponent current = component;
			// The archive chooser appears only when a separate archive component is given; with
			// none, or with the same component, the list opens on component directly.
			if (cmpArchivio != null)
				if (!cmpArchivio.Equals(component))
				{
                    if (frmSelect == null) frmSelect = new frmSelectArchivio();
                    // The chooser's caption is the title followed by " da:".
                    frmSelect.Text = title + " da:";
                    if (frmSelect.ShowDialog() != DialogResult.OK)
					{
                        if ( results != null) results.Add("Archivio", "-1");
                        return;
					}
					// Only a shared (bCondiviso) choice switches the list to the archive
					// component; any other OK keeps the model component.
					if (frmSelect.bCondiviso && !object.Equals(cmpArchivio, null))
                        current = cmpArchivio;
                }

            frmDataGridEditor lstEdit = null;
            // Unless bForceNew is set, a matching editor that is already open is focused and the
            // method returns at once. In that case results stays empty, with no Archivio entry and
            // no modal wait.
            if (!bForceNew)
            {
                lstEdit = getListEditor(current, ot_type, filter, bRO);
                if (!object.Equals(lstEdit, null))
                {
                    lstEdit.Focus();
                    return;
                }
            }
			lstEdit = new frmDataGridEditor(current, ot_type, bRO);
			lstEdit.title = title;
			lstEdit.baseFilter = filter;
			// Select mode with a modal ShowDialog makes this call block until the editor closes.
			lstEdit.bSelectMode = true;
			// setCurrentObject(ot_type, 0) is called on the chosen component before the dialog
			// opens.
			current.setCurrentObject(ot_type, 0);
            lstEdit.ShowDialog();
            // checkResult clears results after the dialog closes, so anything the editor stored
            // there is dropped and only Archivio is returned.
            checkResult();
            if (object.Equals(current, component)) results.Add("Archivio", "0");
            else results.Add("Archivio", "1");
        }

        /* Azioni dell'editors: situate nel menu popup*/
        public static void EditAction(csiActionCommand ac)
		{
			string text = ac.menu.tag;
			// "EditAction." has 11 characters, so "EditAction.Save" sends "Save"; the command runs
			// only when the active view is a data editor.
			string _cmd = text.Substring(11);
			if ((csiTaskManager.activeView as frmDataEditor) is frmDataEditor)
				(csiTaskManager.activeView as frmDataEditor).execCommand(_cmd);
		}
        /* Azioni dell'editors: situate nel menu popup*/
        public static void EditNavigator(csiActionCommand ac)
		{
			string text = ac.menu.tag;
			// "Navigator." has 10 characters. The rest must be First, Previous, Next or Last, and
			// any other word moves nothing.
			string direction = text.Substring(10);
			frmDataEditor editor = csiTaskManager.activeView as frmDataEditor;
			if (editor != null)
			{
                // The current object is read before the move, and onExit below is called on this
                // reference.
                ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                // Without a current object the navigator does nothing.
                if (ac.csiObj != null)
				{
					if (direction == "First")
						 (csiTaskManager.activeView as frmDataEditor).goFirst();
					else if (direction == "Previous")
						(csiTaskManager.activeView as frmDataEditor).goPrevious();
					else if (direction == "Next")
						 (csiTaskManager.activeView as frmDataEditor).goNext();
					else if (direction == "Last")
						(csiTaskManager.activeView as frmDataEditor).goLast();

                    ac.csiObj.onExit();
				}
			}

		}

		/*Azioni da menu di selezione editors*/
		public static void EditToogleProps(csiActionCommand ac)
		{
			if (!Object.Equals(csiTaskManager.activeView, null))
			{
                ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
				// The edit-settings record is the csiDataEditInfo whose objType matches the class
				// of the current object's component record.
				csiDataEditInfo obj = (csiDataEditInfo)ac.csiObj.component.getObject((int)csiObject.cst.cstEdsDataEditInfo, "objType", ac.csiObj.csiType().ToString());
				if (!Object.Equals(obj, null))
				{
					// ProprietàEstese is flipped on that record, and then SelectObject(true) runs
					// on the editor.
					obj.ProprietàEstese = !obj.ProprietàEstese;
					(csiTaskManager.activeView as frmDataEditor).SelectObject(true);
				}
            }

        }

        /*Azioni da menu di selezione editors*/
        public static void EditPrintPdf(csiActionCommand ac)
		{
			if (!Object.Equals(csiTaskManager.activeView, null))
			{
                ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                // editPrint receives mode 0 here and 1 in EditPrintDoc; the rest of the handling
                // belongs to the task manager.
                csiTaskManager.editPrint(ac.csiObj, 0);
            }

        }

        /*Azioni da menu di selezione editors*/
        public static void EditPrintDoc(csiActionCommand ac)
		{
			if (!Object.Equals(csiTaskManager.activeView, null))
			{
                ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                csiTaskManager.editPrint(ac.csiObj,1);
			}
        }

        public static void editObject(csiActionCommand action)
        {
            // Types of zero or less are ignored.
            if (action.ot_type > 0)
            {
                if (action.ot_type == 210)  // link a oggetto virtuale => esecuzione dalla finestra di lavoro
                {
                    csiObject val = null;
                    // For type 210 the record is found in one of three ways: a positive objID
                    // through its ID field, a negative one through getObject with its absolute
                    // value, and zero through getObject(ot_type, 1). For example, objID -4 asks
                    // getObject(210, 4).
                    if (action.objID > 0) val = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                    else if (action.objID < 0) val = action.component.getObject(action.ot_type, Math.Abs(action.objID));
                    else val = action.component.getObject(action.ot_type, 1);

                    // ad esempio Edificio;aaaa
                    if (val != null)
                    {
                        // The record's name is resolved as a link to another object. When it
                        // resolves, the action is retargeted to that object's type and ID, so the
                        // editor below opens on the target. When it does not resolve, the type-210
                        // record itself is opened.
                        csiObject obj2 = csiObjectLink.getCsiObjectByName(action.component, val.getName());
                        if (obj2 != null)
                        {
                            action.ot_type = obj2.csiType();
                            action.objID = obj2.ID;
                        }
                    }

                }

                // Always opens an existing record, not as new and not read-only, whatever the
                // action said.
                ShowDataEditor(action, false, false);
            }
        }

        /// <summary>
        /// Finds a data editor to reuse. It must have the runtime type name "frmDataEditor", the
        /// same component, the same type and mode 0; editors whose mode is not 0 are never reused.
        /// </summary>
        public static frmDataEditor getDataEditor(csiComponent component, int ot_type)
        {
            if (mainForm != null)
            {
                foreach (Form f in mainForm.MdiChildren)
                    if (f.GetType().Name == "frmDataEditor")
                    {
                        frmDataEditor view = (frmDataEditor)f;
                        if (object.Equals(component, view.config.component) && view.config.ot_type == ot_type && view.mode == 0)
                            return view;
                    }
            }
            return null;
        }

        public static void ShowDataEditor(csiActionCommand ac)
		{
            // controllo correttezza oggetto destinazione
            if (!checkRegisterObject(ac.component, ac.ot_type)) return ;

            // ricerca dell'editor corrente
            frmDataEditor dataForm = getDataEditor(ac.component, ac.ot_type);
			// An open editor for the same component and type is retargeted to objID and receives
			// !bForceNew in SelectObject. On this path no insert dialog is shown, even when
			// bForceNew is set.
			if (dataForm != null)
			{
				dataForm.objID = ac.objID;
				dataForm.SelectObject(!ac.bForceNew);
				dataForm.Focus();
			}
			else
			{
				dataForm = new frmDataEditor();
				// On the non-insert path the title shows file name, object name and objID/record
				// count, such as "prog.X (3/12)" for record 3 of 12.
				if (!ac.bForceNew)
				{
					csiObject obj = ac.component.getObject(ac.ot_type);
					if ((obj != null))
					{
						if (!obj.isSingle())
							dataForm.Text = ac.component.getActiveFileName(2) + "." + obj.objectName() + " (" + ac.objID.ToString() + "/" + ac.component.getDataCount(ac.ot_type).ToString() + ")";
						else
						{
							try
							{
								// For single-record classes the object's action 0 runs first with
								// the title as text, any exception is ignored, and the title
								// leaves out the count.
								obj.ExecuteAction(ac.sender, 0, 0, 0, ac.title);
							}
							catch { }
							dataForm.Text = ac.component.getActiveFileName(2) + "." + obj.objectName();
						}
					}
					else
					{
						// With no class object, nothing is shown.
						dataForm = null;
						return;
					}

				}
				else
				{
					// On the insert path the editor gets a clone of the class object. The clone
					// gets a new data row, defaults and init in that order, and a non-empty link
					// from the action is stored on it.
					dataForm.Text = "Inserimento <" + ac.component.getObject(ac.ot_type).objectName() + ">";
					csiObject obj = (csiObject)ac.component.getObject(ac.ot_type).clone();
					obj.createDataRow(true);
					obj.setDefault();
					obj.init();
					if (!ac.link.Equals("")) obj.Link = ac.link;
                    dataForm.defaultCsiObject = obj;
				}
				dataForm.config = new frmDataEditor.Config(ac.component, ac.ot_type);
				// objID is normalized on both paths. A negative value becomes positive, so -5
				// gives 5, and 0 becomes the ID of getObject(ot_type, 1). A class with no such
				// record throws here, on the insert path too.
				if (ac.objID < 0) ac.objID = Math.Abs(ac.objID);
                else if (ac.objID == 0) {
                    csiObject obj = ac.component.getObject (ac.ot_type, 1);
                    if (obj == null) throw new Exception ("E' stata richiesta una istanza della classe " + ac.ot_type.ToString()  + ", ma non trovata!");
                    ac.objID = obj.ID;
                }
                dataForm.objID = ac.objID;
				dataForm.parentType = ac.parentType;
				dataForm.parentID = ac.parentID;
				dataForm.Link = ac.link;
				dataForm.actionDraw = ac.actionDraw;
				dataForm.IsNew = ac.bForceNew;
				dataForm.ReadOnly = ac.bRO;
                dataForm.filter = ac.filter;
                dataForm.view = ac.view;
				// Inserts run modally. Only after OK do onBeforeInsert, addNewObject and
				// onAfterInsert run, in that order and with "dataedit" as source; Cancel adds
				// nothing.
				if (ac.bForceNew)
				{
					dataForm.ShowDialog();
					if (dataForm.DialogResult == DialogResult.OK)
					{
						dataForm.defaultCsiObject.onBeforeInsert("dataedit");
						ac.component.addNewObject(dataForm.defaultCsiObject);
						dataForm.defaultCsiObject.onAfterInsert("dataedit");
					}
				}
				else
				{
                    if (ac.sender.GetType().ToString() == "Form")
                        dataForm.MdiParent = ((Form)ac.sender).MdiParent;
                    else dataForm.MdiParent = mainForm;
                    try
					{
						// A non-modal editor is shown as an MDI child. Then the tutor page
						// "edit.<objectName>" and the record's onDataEditShow hook run, both based
						// on getObject(ot_type, 0).
						if (!ac.bModal)
						{
                            dataForm.Show();
                            csiObject rec = ac.component.getObject(ac.ot_type, 0);
                            if (rec != null)
                            {
                                if (bTutor)
                                {
                                    ShowTutor(ac.sender, "edit." + rec.objectName(), false);
                                }
                                rec.onDataEditShow();
                            }
                        }
						else
						{
							// A form with an MDI parent cannot be shown with ShowDialog, so the
							// parent is cleared before the modal call.
							dataForm.MdiParent = null;
							dataForm.ShowDialog();
						}
					}
					catch (Exception)
					{
						// Any exception while showing becomes a message naming the class.
						MessageBox.Show("Impossibile visualizzare le proprietà di: " + ac.component.getObject(ac.ot_type).objectName());
					}

				}
			}
		}

		public static void ShowDataEditor(csiActionCommand ac, bool IsNew, bool ReadOnly)
		{
			// The two flags are written on the action itself, so the caller's action keeps them
			// after the call.
			ac.bForceNew = IsNew;
			ac.bRO = ReadOnly;
			ShowDataEditor(ac);

        }

        public static void ShowDataEditorViewSelection(object sender, csiComponent component, string title)
		{
            // A non-modal editor on the component with type 0, listing the named selection (the
            // title argument) in ViewSelection mode, starting at index 1.
            frmDataEditor dataForm = new frmDataEditor();
            dataForm.config = new frmDataEditor.Config(component, 0);
            dataForm.mode = (int)frmDataEditor.WidgetMode.ViewSelection;
            dataForm.selection = title;
            dataForm.index = 1;
            dataForm.actionDraw = 0;
            dataForm.IsNew = false;
            dataForm.ReadOnly = false;
            dataForm.filter = "";

            if (sender.GetType().ToString() == "Form")
                dataForm.MdiParent = ((Form)sender).MdiParent;
            else dataForm.MdiParent = mainForm;
            dataForm.Show();
        }

        public static void ShowDataEditorModifySelection(object sender, csiComponent component, string title)
		{
			frmDataEditor dataForm = new frmDataEditor();
			dataForm.config = new frmDataEditor.Config(component, 0);
            dataForm.mode = (int)frmDataEditor.WidgetMode.ModifySelection;
            dataForm.selection = title;
			dataForm.index = 1;
			dataForm.actionDraw = 0;
            dataForm.IsNew = false;
			dataForm.ReadOnly = false;
			dataForm.filter = "";

            // These are static flags on csiObject, so while the dialog is open they apply to every
            // object, not only to this editor. View refreshing on the component is suspended for
            // the same span.
            csiObject.bHideReadOnly = true;
            csiObject.bHideSettingsCategory = true;
            csiObject.bHideAutomaticWriteMode = true;
            component.setRefreshViews(false);
            // ShowDialog blocks here, so the flags and the refresh setting are restored only after
            // the editor closes. They are set back to false and true, not to any earlier values.
            dataForm.ShowDialog();
            component.setRefreshViews(true);
            csiObject.bHideReadOnly = false;
            csiObject.bHideSettingsCategory = false;
            csiObject.bHideAutomaticWriteMode = false;
        }

        /* interface settings*/
        public static void ShowDataEditorDefaultObject(object sender, csiComponent component, int ot_type)
		{
			frmDataEditor dataForm = new frmDataEditor();
            dataForm.config = new frmDataEditor.Config(component, ot_type);
            // The editor works on the class object of the type, which gets its own data row
            // through createDataRow(false) and then defaults and init.
            dataForm.Text = "Imposta valori di default " + component.getObject(ot_type).objectName();
            csiObject cur_defaultEntity = component.getObject(ot_type);
            cur_defaultEntity.createDataRow(false);
            // Errors from setDefault are ignored, so the editor still opens with whatever defaults
            // were set before the error.
            try {
            cur_defaultEntity.setDefault();
            } catch { }
            cur_defaultEntity.init();
            dataForm.defaultCsiObject = cur_defaultEntity;
            dataForm.IsNew = false;
            dataForm.mode = (int)frmDataEditor.WidgetMode.DefaultObject;
            csiObject.bHideReadOnly = true;
            csiObject.bHideSettingsCategory = true;
            csiObject.bHideAutomaticWriteMode = true;
            component.setRefreshViews(false);
            // The previous active view is saved here and, when there was one, restored and
            // reactivated after the dialog closes.
            IEdsView oldView = csiTaskManager.activeView;
            dataForm.ShowDialog();
           component.setRefreshViews(true);
            // Only OK hands the edited object to setDefaultObject.
            if (dataForm.DialogResult == DialogResult.OK)
            {
                component.setDefaultObject(cur_defaultEntity);
            }
            csiObject.bHideReadOnly = false;
            csiObject.bHideSettingsCategory = false;
            csiObject.bHideAutomaticWriteMode = false;
            if (oldView != null)
            {
                csiTaskManager.activeView = oldView;
                csiTaskManager.activeView.ActivateView();
                }
        }

        /// <summary>
        /// Intercepta la selezione di un widget manager e innesca un editor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="component"></param>
        /// <param name="selection"></param>
        public static void ShowDataEditorViewSection(object sender, csiComponent component, string selection)
		{
            // Same setup as ShowDataEditorViewSelection, with the selection taken from the
            // selection argument; viewElementGroup calls it with "l1".
            frmDataEditor dataForm = new frmDataEditor();
            dataForm.config = new frmDataEditor.Config(component, 0);
            dataForm.mode = (int)frmDataEditor.WidgetMode.ViewSelection;
            dataForm.selection = selection;
            dataForm.index = 1;
            dataForm.actionDraw = 0;
            dataForm.IsNew = false;
            dataForm.ReadOnly = false;
            dataForm.filter = "";
            if (sender.GetType().ToString() == "Form")
                dataForm.MdiParent = ((Form)sender).MdiParent;
            else dataForm.MdiParent = mainForm;
            dataForm.Show();   
        }
       
        public static void DefaultTreeAction(csiActionCommand ac)
		{
			string text = ac.menu.tag;
			// "DefaultTreeAction." has 18 characters; the rest is the caption of one of the node's
			// default actions.
			string _cmd = text.Substring(18);
            // The node is the Tag of the selected node in the active tree view editor.
            csiDataNode node = ((csiTaskManager.activeView as frmTreeViewEditor).csiTreeView.SelectedNode.Tag as csiDataNode);
			// Nodes without default actions ignore the command.
			if (node.defaultActions.Count > 0)
			{
				csiActionDataNode defAction = node.defaultActions.Find((csiActionDataNode a) => a.caption == _cmd);
				// An action with no command object of its own runs from its table fields through
				// the component, with ".Documento" appended to param3.
				if (defAction.ac == null) // azione dalla tabella
                    ac.component.ExecuteAction(csiTaskManager.activeView, defAction.action, defAction.param1, defAction.param2, defAction.param3 + ".Documento"); 
				else
				{ // azione dal comando
					// Otherwise only two captions act. "Lista" dispatches the stored command, and
					// "Schede" opens record 1 of the node's type when the type has any data.
					if (_cmd == "Lista") ac.component.switchCommand(defAction.ac);
					else if (_cmd == "Schede")
						if (ac.component.getDataCount(node.ot_type) > 0)
						{
                            ac.csiObj = ac.component.getObject(node.ot_type, 1);
							if (ac.csiObj != null)
							{
								ac.objID = ac.csiObj.ID;
								ac.ot_type = node.ot_type;
                                csiActionCommand.ShowDataEdit(ac.component, ac.sender, ac.ot_type, ac.objID);
							}
						}
				}
			}

        }


        /* azioni nodi architettura e dati*/
        public static void TreeAction(csiActionCommand ac)
		{
			string text  = ac.menu.tag;
			// "TreeAction." has 11 characters; the remainder is the key looked up in the selected
			// node's commands.
			string _cmd = text.Substring(11);
			csiDataNode node = ((csiTaskManager.activeView as frmTreeViewEditor).csiTreeView.SelectedNode.Tag as csiDataNode);
			Dictionary<string, csiActionCommand> actions = node.commands;
			// TryGetValue overwrites the ac parameter, so from here on ac is the node's stored
			// command rather than the action that came in; only the menu text is kept from the
			// call.
			if(actions.TryGetValue(_cmd, out ac))
			{
				csiObject obj = null;
				// A command bound to a type needs getObject(type, 1). Without that record the
				// command ends silently; with it, objID is set to that record's ID.
				if (ac.ot_type != 0)
				{
					obj = ac.component.getObject(ac.ot_type, 1);
					if(obj == null) return;
					ac.objID = obj.ID;
				}
				// bSend2obj routes the command to the record; for a command with type 0 there is
				// no record and nothing runs.
				if (ac.bSend2obj)     //manda il comando al task passato
				{
					if (obj != null)
					{
						
						// For commands sent to the object, the object's own command with the same
						// key, when it has one, replaces the node's.
						actions = obj.getCommands();
						csiActionCommand objAc;
						if (actions.TryGetValue(_cmd, out objAc) && objAc != null) ac = objAc;
						
						// CheckAction decides the outcome: bResult runs the command, bQuery first
						// asks a yes/no question titled with the menu tag, and anything else shows
						// the status as an error.
						csiCheck chk = obj.CheckAction(ac.cmd);
						if (chk.bResult)  // inesorabilmente viene mandato il messaggio del task successivo ed esegue quello, quindi va pulito tutto
                        {
                            ac.component.clearMessages();
                            obj.ExecuteAction(csiTaskManager.activeView, ac.cmd, ac.param1, ac.param2, ac.param3);
                            ac.component.checkMessages("[" + ac.component.getActiveFileName(2) + "] " + text);
						}
						else if (chk.bQuery)
						{
							if(MessageBox.Show(chk.status, text, MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								obj.ExecuteAction(csiTaskManager.activeView, ac.cmd, ac.param1, ac.param2, ac.param3);
							}
						}
						else MessageBox.Show("Impossibile eseguire il comando: " + chk.status);

					}
				}
				else
				{
                    //detach da caller e switch del comando in due casi: Flow e View
                    if (ac.cmd < 1000)
                    {
                        // Command numbers below 1000 go through switchCommand, and 1000 or above
                        // go straight to the component's ExecuteAction with the active view; so
                        // 250 is switched and 1500 is executed.
                        ac.component.switchCommand(ac);
                    }
                    else        
                        ac.component.ExecuteAction(csiTaskManager.activeView, ac.cmd);
				}
			}

        }


        /* gestione del modello*/
        public static void ShowModelEditor(csiActionCommand ac)
		{
			// The model is matched by filename among the open domains. A model that is not open is
			// opened; for an open one, every tree view editor among its views is activated.
			csiComponent component = csiTaskManager.findActiveDomain(ac.filename);
			if (component == null)
				csiTaskManager.OpenCsiComponent(csiTaskManager.mainForm, ac.filename, false, false);
			else
			{
				foreach (IEdsView dg in component.views)
					if (dg.GetType().Name.Equals("frmTreeViewEditor")) dg.ActivateView();
            }
        }

        public static frmTreeViewEditor getTreeViewEditor(string filename)
		{
			if (mainForm != null)
			{
				foreach (Form f in mainForm.MdiChildren)
					if (f.GetType().Name == "frmTreeViewEditor")
					{
						frmTreeViewEditor view = (frmTreeViewEditor)f;
						// Matches by getActiveFileName(0), compared case-sensitively; editors
						// without a component are skipped.
						if (view.context.component != null && view.context.component.getActiveFileName(0).Equals(filename))
							return view;
					}
			}
			return null;
        }
        public static frmTreeViewObject getTreeViewObject(csiComponent component, int ot_type)
		{
			foreach (Form f in mainForm.MdiChildren)
				if (f.GetType().Name == "frmTreeViewObject")
				{
					frmTreeViewObject view = (frmTreeViewObject)f;
					// Tree-object windows are matched by the same component and the same type.
					if (object.Equals(component, (object)view.component) && view.ot_type == ot_type)
						return view;
				}
			return null;

		}
		public static void ShowTreeViewObject(csiActionCommand ac)
		{
			// ricerca dell'editor esistente
			frmTreeViewObject treeForm = getTreeViewObject(ac.component, ac.ot_type);
			// An open window is refreshed and focused; otherwise a new one is built with
			// component, title and type.
			if (treeForm != null)
			{
                treeForm.RefreshView();
				treeForm.Focus();
			}
			else
			{
				treeForm = new frmTreeViewObject();
				treeForm.component = ac.component;
				treeForm.Text = ac.title;
				treeForm.ot_type = ac.ot_type;
				if (ac.sender.GetType().ToString() == "Form")
					treeForm.MdiParent = ((Form)ac.sender).MdiParent;
				else
					treeForm.MdiParent = mainForm;
				treeForm.Show();
            }
        }

		public static void ShowTreeView(csiActionCommand ac)
		{
            // The tree editor is found by the model's file name, so there is one per file.
            frmTreeViewEditor treeForm = getTreeViewEditor(ac.component.getActiveFileName(0));
			if (!object.Equals(treeForm, null))
			{
				treeForm.RefreshView();
				treeForm.Focus();
			}
			else
			{
                treeForm = new frmTreeViewEditor(ac.component);
                // The new editor is registered in the component's views, and ShowModelEditor later
                // finds tree editors through that list.
                ac.component.addRefView(treeForm);
				try
				{
					// The sender becomes the MDI parent. If the cast or the assignment throws, the
					// error is swallowed and the editor opens as a top-level window.
					treeForm.MdiParent = (Form)ac.sender;
				}
				catch { }
				treeForm.Text = ac.title;
				treeForm.Show();
            }

        }

        /// <summary>
        /// Gestione delle opzioni dell'applicazione: di fatto apre una dialog
        /// </summary>
        /// <param name="ac"></param>
        public static void options(csiActionCommand ac)
		{
			frmOptions2 frmOptions = new frmOptions2();
				// Only OK notifies the main menu with "options.close"; Cancel leaves the menu as
				// it is.
				if (frmOptions.ShowDialog() == DialogResult.OK )
					(csiTaskManager.mainForm as ICsiMenu).updateMenu("options.close",null, null);
		}

		public static void configure(csiActionCommand ac)
		{
			frmConfig frmConfig = new frmConfig();
			frmConfig.ShowDialog();
        }

		public static void info(csiActionCommand ac)
		{
			frmAbout frmAbout = new frmAbout();
			// Unlike ShowAbout, this passes the user as well and afterwards notifies the menu with
			// "info.close", whatever button closed the dialog.
			frmAbout.app  = csiTaskManager.app;
			frmAbout.user = csiTaskManager.user;
			frmAbout.versionInfo = csiTaskManager.getVersionInfo();
			frmAbout.ShowDialog();
			(csiTaskManager.mainForm as ICsiMenu).updateMenu("info.close",null, null);

		}

		public static void publish(csiActionCommand ac)
		{
			frmPublish frmPublish = new frmPublish();
			frmPublish.ShowDialog();
        }


		public static void setEditCoords(csiActionCommand action)
		{
            // uEdit is static, so the value set here applies to every local-coordinate editor
            // opened later, until ShowLocalCoordsEditor sets it again from udml2.
            frmLocalCoordsEditor.uEdit = action.udml;

        }

        public static void TimeSeriesEditor(csiActionCommand action)
        {
            frmTimeSeries dlg = new frmTimeSeries();
            // param3 carries the packed series, and unpack turns it into the list the dialog
            // edits.
            dlg.pTimes = new List<pointTime>(pointTime.unpack(action.param3));
            if (dlg != null)
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Only OK with a list replaces results with {pTimes: packed list}. On Cancel
                    // results is left alone, which after handleCommand's reset means null.
                    if (dlg.pTimes != null)
                    {
                        results = new System.Collections.Generic.Dictionary<string, string>();
                        results.Add("pTimes", pointTime.pack(dlg.pTimes.ToArray()));
                    }
                }
        }
        public static void TimePatternEditor(csiActionCommand action)
        {
            // Coefficients travel as [c1;c2;...]. The brackets are stripped and each item is
            // parsed into the dialog's fixed array by position. Empty items and items beyond the
            // entries of coeff are skipped.
            results = new System.Collections.Generic.Dictionary<string, string>();
            frmTimePattern dlg = new frmTimePattern();
            string stringValue = action.param3.Replace("[","");
            stringValue = stringValue.Replace ("]","");
            string[] csplit = stringValue.Split(';');
            if (csplit != null)
            { 
            for (int i = 1; i <= csplit.Length && i <= dlg.coeff.Length; i++)
                if (csplit[i-1].Trim() != "") dlg.coeff[i-1] = Convert.ToDouble(csplit[i-1]);
            }

            if (dlg != null)
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                        // On OK the array is written back as "[c1;c2;...]" with the format "0.##",
                        // which keeps at most two decimals: 2.456 becomes "2.46" and 3.0 becomes
                        // "3".
                        stringValue = "";
                        for (int i = 1; i <= dlg.coeff.Length; i++)
                        {
                           stringValue += dlg.coeff[i-1].ToString("0.##");
                            if (i != dlg.coeff.Length) stringValue += ";";
                     }
                    stringValue = "[" + stringValue + "]";

                        if (results == null) results = new Dictionary<string, string>();
                        if (results != null)  results.Add("coeff", stringValue);
                    
                }
                else
                {
                    // On Cancel the coeff entry holds stringValue as parsed above, which is the
                    // input with its brackets removed, such as "1;;2.5".
                    if (results == null) results = new Dictionary<string, string>();
                    if (results != null) results.Add("coeff", stringValue);
                }
        }


        public static void SaveDialog(csiActionCommand action)
		{
			// Returns {filename} only on OK; on Cancel results is untouched. The filter must use
			// the "text|pattern" form, because SaveFileDialog throws ArgumentException on a
			// malformed filter.
			System.Windows.Forms.SaveFileDialog d = new System.Windows.Forms.SaveFileDialog();
			d.Title = action.title;
			d.Filter = action.filter;
			if (d.ShowDialog() == DialogResult.OK)
			{
                results = new System.Collections.Generic.Dictionary<string, string>();
                results.Add("filename", d.FileName);
			}

        }

		public static void OpenDialog(csiActionCommand action)
		{
			OpenFileDialog d = new OpenFileDialog();
			d.Title = action.title;
			d.Filter = action.filter;
			// bMultipleAction turns on multi-select, and action.url gives the starting folder.
			d.Multiselect = action.bMultipleAction;
			d.InitialDirectory = action.url;
			if (d.ShowDialog() == DialogResult.OK)
			{
                results = new System.Collections.Generic.Dictionary<string, string>();
                // A single selection gives one "filename" key. Multi-select numbers the keys from
                // 1, so choosing a.txt and b.txt gives filename1 = a.txt and filename2 = b.txt.
                if (!action.bMultipleAction) results.Add("filename", d.FileName);
                else
                {
                    if (d.FileNames != null && d.FileNames.Length > 0)
                    {
                        for(int i = 1; i <= d.FileNames.Length; i++)
                        results.Add ("filename" + i.ToString(), d.FileNames[i-1] );
                    }
                    else results.Add("filename", d.FileName);
                }

            }

        }

		public static void checkFlags(csiActionCommand action)
		{
			bool bResult = false;
            // Always returns "Flag" as "1" or "0", and "0" when no application is loaded.
            results = new System.Collections.Generic.Dictionary<string, string>();
            if (!Object.Equals(csiTaskManager.app , null))
            {
                // A positive index reads the numbered flag and takes precedence over the text.
                if (action.index > 0)
                    bResult = csiTaskManager.app.getFlag(action.index);
                else if (action.text[0] == '$')
                {
                    // Names starting with '$' are checked against the model's extension through
                    // dedicated getters, and a '$' name not listed here stays false. Any other
                    // text goes to getFlag by name.
                    if (action.text.Equals("$AdvancedImportCAD"))
                        bResult = csiTaskManager.app.getFlagAdvancedImportCAD(action.component.getModelExt());
                    else if (action.text.Equals("$AdvancedExportCAD"))
                        bResult = csiTaskManager.app.getFlagAdvancedExportCAD(action.component.getModelExt());
                    else if (action.text.Equals("$ExportAdvancedComputo"))
                        bResult = csiTaskManager.app.getFlagAdvancedComputo(action.component.getModelExt());
                    else if (action.text.Equals("$ImportGIS"))
                        bResult = csiTaskManager.app.getFlagImportGIS(action.component.getModelExt());
                    else if (action.text.Equals("$ExportGIS"))
                        bResult = csiTaskManager.app.getFlagExportGIS(action.component.getModelExt());
                    else if (action.text.Equals("$ImportExcel"))
                        bResult = csiTaskManager.app.getFlagImportExcel(action.component.getModelExt());
                    else if (action.text.Equals("$ExportExcel"))
                        bResult = csiTaskManager.app.getFlagExportExcel(action.component.getModelExt());
                    else if (action.text.Equals("$DTM"))
                        bResult = csiTaskManager.app.getFlagDTM(action.component.getModelExt());

                }
                else bResult = csiTaskManager.app.getFlag(action.text);
            }

            if (bResult) results.Add("Flag", "1");
            else results.Add("Flag", "0");
        }

		 public static void viewElementGroup(csiActionCommand action)
		{

			// The sender must be an IGroup. The links of its elements go into the component's
			// selection "l1", which a view-selection editor then lists; a group with no element
			// array does nothing.
			IGroup group = (IGroup)action.sender;
            List<string> list = new List<string>();
			csiObjectInSelection[] elements = group.getElements();
			if (elements == null) return;
			for (int i = 1; i <= elements.Length; i++)
				list.Add(elements[i-1].getLink());
			action.component.addSelection("l1", list);
			ShowDataEditorViewSection(group, action.component,  "l1");

        }

		public static void showQueryYesNoCancel(csiActionCommand action)
		{
            System.Windows.Forms.DialogResult res = DialogResult.Yes;
			// The caption is "Informazioni" when the action has no name. "Query" becomes "yes",
			// "no" or "cancel"; closing the box with its X returns Cancel in a Yes/No/Cancel box.
			if (action.name.Equals(""))
				res = MessageBox.Show(action.title, "Informazioni", MessageBoxButtons.YesNoCancel);
			else
				res = MessageBox.Show(action.title, action.name, MessageBoxButtons.YesNoCancel);
            results = new System.Collections.Generic.Dictionary<string, string>();
            if (results != null && res ==DialogResult.Yes)  results.Add("Query", "yes");
            else if (results !=null && res ==DialogResult.No)  results.Add("Query", "no");
            else if (results !=null && res ==DialogResult.Cancel)  results.Add("Query", "cancel");
        }

        public static void showQueryYesNo(csiActionCommand action)
		{
                System.Windows.Forms.DialogResult res = DialogResult.Yes;
			// Same as the three-way query, except that Yes gives "1" and No gives "0", so callers
			// must expect a different encoding from the two queries.
			if (action.name.Equals(""))
				res = MessageBox.Show(action.title, "Informazioni", MessageBoxButtons.YesNo);
			else
				res = MessageBox.Show(action.title, action.name, MessageBoxButtons.YesNo);
                results = new System.Collections.Generic.Dictionary<string, string>();
            if (results != null && res ==DialogResult.Yes)  results.Add("Query", "1");
            else if (results !=null && res ==DialogResult.No)  results.Add("Query", "0");
        }

        public static void showMessageLimits(csiActionCommand action)
        {
            // The action title is the message, and the dialog also gets the product from the task
            // manager.
            frmMessageLimit dlg = new frmMessageLimit();
            dlg.product = csiTaskManager.product;
            dlg.msg = action.title;
            dlg.ShowDialog();

        }

		public static void showMessageList(csiActionCommand ac)
		{
            // Lists the component's messages in a modal dialog.
            frmMessageList dlg = new frmMessageList();
            dlg.component = ac.component;
            DialogResult rc = dlg.ShowDialog();
        }

		public static void ShowColorDialog(csiActionCommand ac)
		{
			// The color is parsed from action.text. results always gets "stringa", holding the new
			// color after OK or the original color after Cancel.
			csiColor color = new csiColor(ac.text);
			frmVectorDrawColorDialog matrixDraw = new frmVectorDrawColorDialog();
			matrixDraw.color = color;
			if (matrixDraw.ShowDialog() == DialogResult.OK)
				color = matrixDraw.color;
			results = new Dictionary<string, string>();
			results.Add("stringa", color.ToString());

        }

		public static void ShowExpressionEditor(csiActionCommand ac)
		{
            frmExpressionEditor frmExprEd = new frmExpressionEditor();
            // Only "stringa" = "OK" is returned on OK; the expression itself is not put into
            // results.
            if (frmExprEd.ShowDialog() == DialogResult.OK)
			    {
                results = new Dictionary<string, string>();
                results.Add("stringa", "OK");
			}
        }

        public static bool ShowDataSheet(csiActionCommand ac)
		{
			// Title, options list and data table come from the action, and the object from type
			// and objID. The return value is the dialog's bExit, which handleCommand maps to
			// "DataSheet" = "1" or "0".
			frmDataSheet dlg = new frmDataSheet();
            dlg.Text = ac.title;
            dlg.options = ac.list;
            dlg.dataTable = ac.dataTable;
            dlg.csiObj = ac.component.getObject(ac.ot_type, ac.objID);
			dlg.ShowDialog();
			return dlg.bExit;
        }
		public static void ShowSezIdrEditor(csiComponent component)
		{
			// Opens non-modally as a child of mainForm.
			frmSezIdrEditor form = new frmSezIdrEditor();
			form.MdiParent = mainForm;
			form.Show();
        }

		public static void ShowInternalTextEditor(csiComponent component, string filename)
		{
			// Opens only an existing file, and the text is loaded after the window is shown.
			if (File.Exists(filename))
			{
				frmTextEditor dg = new frmTextEditor();
				dg.MdiParent = mainForm;
				dg.Show();
				dg.LoadFile(filename);
            }
        }
		public static void ShowWizard(csiActionCommand ac)
		{
            // Picks a wizard by type number. Most branches open the record whose ID field equals
            // objID; for types 408, 406 and 588 with objID 0, a new record is created first and
            // its ID is used.
            if (ac.ot_type == 113)
			{
				frmWizardTerrain dlg = new frmWizardTerrain();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 408)
			{
				if (ac.objID == 0)
				{
					// The new record is named by getNextName(408, ""). If creation fails, objID
					// stays 0 and the wizard gets whatever a lookup of ID "0" returns.
					csiObject obj = csiEdificio.add(ac.component, ac.component.getNextName(408, ""));
					if ((obj != null)){ac.objID = obj.ID;};
					frmWizardEdificio dlg = new frmWizardEdificio();
					dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
					dlg.ShowDialog();
                }
				else
				{
					frmWizardEdificio dlg = new frmWizardEdificio();
					dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
					dlg.ShowDialog();
                }
            }
			else if (ac.ot_type == 806)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 5020)
			{
				frmWizardAcqNet dlg = new frmWizardAcqNet();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 5000)
			{
				frmWizardFgnNet dlg = new frmWizardFgnNet();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 5017)
			{
				frmWizardDefNet dlg = new frmWizardDefNet();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 406)
			{
				if (ac.objID == 0)
				{
					string Edificio = "";
					// The name of the current cstEdsEdificio object is the prefix for the new
					// record, so "E1" gives getNextName(406, "E1_"). The Nome of the first
					// component record that carries that name is passed to add, and the new
					// record's Edificio field is set to the name.
					string sEdificio = ac.component.getCurrentObjectName((int)csiObject.cst.cstEdsEdificio);
					csiObject[] res = ac.component.getObjects((int)csiObject.cst.cstEdsComponenteEdificio, "Edificio", sEdificio);
					if (res != null && res.Length > 0)
						Edificio = res[0].getVarS("Nome");
					csiObject obj = csiUnitaImmobiliare.add(ac.component, ac.component.getNextName(ac.ot_type, sEdificio + "_"), "", sEdificio, "1", Edificio, "");
					if ((obj != null))
					{
					ac.objID = obj.ID;
					    obj.setVar("Edificio", sEdificio);
					}

                }
				frmWizardUI dlg = new frmWizardUI();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 588)
			{
				if (ac.objID == 0)
				{
					// csiSezioneStradale.add receives only the component, and its new record's ID
					// becomes objID.
					csiObject obj = csiSezioneStradale.add(ac.component);

					if ((obj != null))
					{
						ac.objID = obj.ID;
					}
				}
				frmWizardSezioneStradale dlg = new frmWizardSezioneStradale();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();

            }
			else if (ac.ot_type == 804)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 820)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }

			else if (ac.ot_type == 5037)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 814)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }

			else if (ac.ot_type == 801)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }

			else if (ac.ot_type == 811)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 822)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				dlg.ShowDialog();
            }
			else if (ac.ot_type == 805)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				// This branch opens the wizard only when the record exists.
				if (dlg.csiObj != null)
					dlg.ShowDialog();
            }
			else if (ac.ot_type == 806)
			{
				frmWizardImp dlg = new frmWizardImp();
				dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				if (dlg.csiObj != null)
					dlg.ShowDialog();
            }
			else if (ac.ot_type == (int)csiObject.cst.cstEdsGroupTermQFix || ac.ot_type == (int)csiObject.cst.cstEdsGroupTermQTime || ac.ot_type == (int)csiObject.cst.cstEdsGroupKcTerm)
			{
				frmWizardSezioneSolaio dlg = new frmWizardSezioneSolaio();
				// The group types use ac.csiObj when given, otherwise the record by ID when both
				// type and ID are non-zero; without a record nothing opens.
				if (ac.csiObj != null) dlg.csiObj = ac.csiObj;
				else if (ac.ot_type != 0 && ac.objID != 0)
				    dlg.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
				if ((dlg.csiObj != null)){ dlg.ShowDialog();}
            }
        }

		public static void ShowSelectTemplate(csiActionCommand ac)
		{
			// Modal template picker bound to the action's component.
			frmSelectTemplate dlg = new frmSelectTemplate();
			dlg.component = ac.component;
			dlg.ShowDialog();
        }

		public static void ShowGroupsManager(csiActionCommand ac)
		{
            // Non-modal window with element type ot_type, group type ot_type2 and the action's
            // filter.
            frmGroupsManager frmGroups = new frmGroupsManager();
            frmGroups.component = ac.component;
			frmGroups.element_ot_type = ac.ot_type;
			frmGroups.group_ot_type = ac.ot_type2;
			frmGroups.filter = ac.filter;
			frmGroups.Text = ac.title;
				if (ac.sender.GetType().ToString() == "Form")
                    frmGroups.MdiParent = ((Form)ac.sender).MdiParent;
				else
                    frmGroups.MdiParent = mainForm;
			frmGroups.Show();
        }

		public static void ShowAbout(object sender, csiComponent component)
		{
			// Passes only version info and application; info is the variant that also passes the
			// user.
			frmAbout dlg = new frmAbout();
			dlg.app = csiTaskManager.app;
			dlg.versionInfo = csiTaskManager.getVersionInfo();
			dlg.ShowDialog();

        }
		public static void ShowLicense(object sender, csiComponent component, csiVersionInfo vinfo)
		{
        }
        public static void ShowChartEditor(object sender, csiComponent component, int ot_type, int objID, string title)
		{
			// The record is found by its ID field, and a missing record ends the call silently.
			csiObject rec = component.getObject(ot_type, "ID", objID.ToString());
			if (object.Equals(rec, null)) return;

			// The record's chart check must pass; otherwise its status is shown and no window
			// opens.
			csiCheck chk = rec.getCheck(csiObject.checkMode.modeChart);
			if (chk == null || !chk.bResult)
				csiActionCommand.ShowMessage(component, sender, "Impossibile visualizzare il grafico: " + (chk == null ? "" : chk.status));
			else
			{
				frmChart dlg = null;
                dlg = new frmChart();
                dlg.component = component;
				string name = rec.getName();
				if (!name.Equals("")) dlg.title = component.getActiveFileName(2) + "." + rec.objectName() + " <" + rec.getName() + ">." + title;
				else dlg.title = component.getActiveFileName(2) + "." + rec.objectName() + "." + title;
				dlg.ot_type = ot_type;
				dlg.objID = objID;
				dlg.chartList = rec.getChartList();
                if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
				else
					dlg.MdiParent = mainForm;
				// If Show throws, the new window is closed and the error is not reported.
				try
				{
					dlg.Show();
				}
				catch
				{
                    dlg.Close();
                }
            }
        }
		public static void ShowForm(csiComponent component, string filename, string title)
		{
            // results is replaced by whatever the flow dialog's execute returns for the given form
            // file.
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            results = dlg.execute(filename, title);
        }
		public static void SezIdrEditor(csiActionCommand action)
		{
			// Needs the action's object, cast to ICsiSezIdr; on OK results gets its shape under
			// "Forma".
			if (action.csiObj != null)
			{
				frmSezIdrEditor form = new frmSezIdrEditor();
				form.sezIdrObj = action.csiObj as ICsiSezIdr;
				if (form.ShowDialog() == DialogResult.OK )
				{
					results = new Dictionary<string, string>();
					results.Add("Forma", form.sezIdrObj.getSezIdrForma());
				}
			}

		}

		public static void TextEditor(csiActionCommand action)
		{
			frmTextEditor dlg = new frmTextEditor();
			// Runs in OK/Cancel mode, and on OK the edited text comes back as "stringa".
			dlg.bOKCancel = true;
			dlg.Text = "Modifica " + action.title;
			dlg.SetText(action.text);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				results = new Dictionary<string, string>();
				results.Add("stringa", dlg.GetText());
			}

        }

        // form customizzata Sezioni
		public static void DlgMakeSections(csiComponent component, csiActionCommand ac)
		{
			melnoMex.SecondaryForms.frmMakeSections dlg = new melnoMex.SecondaryForms.frmMakeSections();
            dlg.parameters = ac.parameters;
			dlg.ShowDialog();
			// On bOK every key and value of the dialog's parameters goes into a new results;
			// otherwise results is untouched.
			if (dlg.bOK)
			{
				results = new Dictionary<string, string>();
				foreach (KeyValuePair<string, string> v in dlg.parameters)
					results.Add(v.Key, v.Value);
            }

        }

		public static void ShowWarnings(object sender, csiComponent component, string title, csiObjectMsgLink[] warnings)
		{
			// The window defaults to mainForm as MDI parent before Show; the same form serves
			// warnings and plain link lists.
			frmLinkList dlg = new frmLinkList();
			dlg.Text = title;
			dlg.list = warnings;
			dlg.component = component;
			dlg.MdiParent = mainForm;
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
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
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
			dlg.Show();
        }
		public static void ShowCoordsEditor(object sender, csiComponent component, int ot_type, int objID, double scala_distanze, double scala_quote, string dimUnit)
		{
			frmCoordsEditor dlg = new frmCoordsEditor();
			dlg.ot_type = ot_type;
			dlg.objID = objID;
			// Always opens in 3D mode.
			dlg.b3D = true;
			dlg.scala_distanze = scala_distanze;
			dlg.scala_quote = scala_quote;
			// dimUnit is "distance|height": "m|cm" gives m for distances and cm for heights, and a
			// single "m" is used for both. Split always returns at least one item, so units[0]
			// exists.
			string[] units = dimUnit.Split('|');
			if (units.Length > 0) dlg.dim_distanze = units[0];
			if (units.Length > 1) dlg.dim_quote = units[1]; else dlg.dim_quote = units[0];
			dlg.component = component;
            if (sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
			else
                dlg.MdiParent = mainForm;
			dlg.Show();
        }

		public static void ShowLocalCoordsEditor(csiActionCommand ac)
		{
            frmLocalCoordsEditor dlg = new frmLocalCoordsEditor();
            // uIn and uEdit are static, so they also apply to local-coordinate editors opened
            // later. The points are copied back whatever button closes the dialog.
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

		public static void ShowImage(object sender, csiComponent component, string urlResource)
		{
            // Uses the shared image window: the new resource replaces the old one, and showImage
            // loads it before Show.
            if (sender.GetType().ToString() == "Form")
                edsCommandManager.frmImage.MdiParent = ((Form)sender).MdiParent;
			else
                edsCommandManager.frmImage.MdiParent = mainForm;
            edsCommandManager.frmImage.urlResource = urlResource;
            edsCommandManager.frmImage.showImage();
            edsCommandManager.frmImage.Show();
        }

		public static void ShowMedia(object sender, csiComponent component, string urlResource)
		{
            // Uses the shared media window in the same way as ShowImage.
            if (sender.GetType().ToString() == "Form")
                edsCommandManager.frmViewMedia.MdiParent = ((Form)sender).MdiParent;
			else
                edsCommandManager.frmViewMedia.MdiParent = mainForm;
            edsCommandManager.frmViewMedia.urlResource = urlResource;
            edsCommandManager.frmViewMedia.showImage();
            edsCommandManager.frmViewMedia.Show();
        }

		public static void CopyChildreen(object sender, csiComponent component, int ot_type, int objID)
		{
			// Modal dialog given the component, type and objID.
			frmCopyChildreen dlg = new frmCopyChildreen();
			dlg.component = component;
			dlg.ot_type = ot_type;
			dlg.objID = objID;
			dlg.ShowDialog();
		}


		public static void ShowSendMail(object sender, csiComponent component, string selection)
		{
			// The selection name comes from the caller, and handleCommand passes "selected".
			frmSendMail dlg = new frmSendMail();
			dlg.component = component;
			dlg.selection = selection;
			dlg.ShowDialog();

        }

		public static void ShowObjectOptions(object sender, csiComponent component, int ot_type, int objID)
		{
			frmViewObjectOptions dlg = new frmViewObjectOptions();
            // Options window for the record found by its ID field.
            dlg.csiObj = component.getObject(ot_type, "ID", objID.ToString());
            if (sender.GetType().ToString() == "Form")
                dlg.MdiParent = ((Form)sender).MdiParent;
			else
                dlg.MdiParent = mainForm;
            dlg.Show();
        }

		public static string SelectType(csiActionCommand ac)
		{
			// Returns the chosen type as text, or the first list entry when the dialog is not
			// confirmed, so the list must hold at least one entry. handleCommand stores the value
			// under "Tipo".
			frmSelectType dlg = new frmSelectType();
			dlg.ot_types = ac.list;
			dlg.Text = ac.title;
			if (dlg.ShowDialog() == DialogResult.OK)
				return dlg.ot_type;
			return ac.list[0];
        }
		public static void ShowWebPage(object sender, csiComponent component, string title, string url)
		{
			frmWeb dlg = new frmWeb();
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
				else
					dlg.MdiParent = mainForm;
			dlg.Text = title;
			dlg.url = url;
			dlg.Show();
        }

		public static void ShowDataExplorer(object sender, csiComponent component, string title)
		{
            // Always parented to csiTaskManager.mainForm, whatever the sender.
            frmDataExplorer dlg = new frmDataExplorer();
            dlg.component = component;
            dlg.MdiParent = (Form)csiTaskManager.mainForm;
            dlg.Show();
		}
		public static void ShowIncludeObjectsEditor(csiActionCommand ac)
		{
            // Entries move from the object's swap selections to ac.list. On OK each chosen entry
            // becomes a results key with an empty value, so the entries must be distinct, as a
            // repeated key makes Add throw.
            IObjectEditor obj = ac.csiObj;
            frmIncludeObjectsEditor editor = new frmIncludeObjectsEditor();
			editor.objectsFrom = obj.getSwap().selections;
			editor.objectsTo = ac.list;
			editor.Text = "Includi " + obj.getSwap().title;
			if (editor.ShowDialog() == DialogResult.OK)
			{
				string[] list = new string[editor.objectsTo.Length];
				for (int i = 1; i <= editor.objectsTo.Length; i++)
					list[i-1] = editor.objectsTo[i-1].ToString();

                results = new Dictionary<string, string>();
                foreach (string selection in list) results.Add(selection, "");
            }

        }

		public static void ShowSelectObjectsEditor(csiActionCommand ac)
		{
            frmSelectObjectEditor editor = new frmSelectObjectEditor();
			editor.selObj = ac.csiObj;
			editor.selObjParent = ac.csiObjParent;
			string link = ac.text;
			editor.Text = "Cambia " + editor.selObj.objectName() + " in " + editor.selObjParent.objectName();
			// The class list is first taken in its normal form (false), and in its full form
			// (true) only when the first call returns null.
			editor.classObjects = editor.selObj.getClassObjects(editor.selObj, false);
			if (editor.classObjects == null)
			{
				editor.classObjects = editor.selObj.getClassObjects(editor.selObj, true);
			}
			// The class starts as the parent's current class for the link. An empty class on a
			// cstEdsTipologia object becomes its default "Tipologia" class, a null class becomes
			// the parent's default for the link, and objects are listed for that class, or
			// unfiltered when it is still null.
			editor.selClassObj = editor.selObjParent.getCurrentClass(link);
			if ((editor.selClassObj != null) && (editor.selClassObj.Equals(""))
				&& (ac.csiObj.csiType() == (int)csiObject.cst.cstEdsTipologia))
			{
				editor.selClassObj = ac.csiObj.getDefaultClass("Tipologia");
			}
			if (object.Equals(editor.selClassObj,null))
				editor.selClassObj = editor.selObjParent.getDefaultClass(link);
			if (!object.Equals(editor.selClassObj,null))
				editor.objects = editor.selObj.getObjects(editor.selObj, editor.selClassObj.ToString(), false);
			else
				editor.objects = editor.selObj.getObjects(editor.selObj, null, false);

			editor.mode = editor.selObjParent.getArchivioMode(link);
			if (editor.ShowDialog() == DialogResult.OK)
			{
				csiObject so = (csiObject)editor.retObj;
                results = new Dictionary<string, string>();
                // OK with no chosen object leaves results empty.
                if (!object.Equals(so,null))
				{
					int i = 0;
					// "csiComponent" is the one-based position of the chosen object's component in
					// the parent's components list, so the third of five gives "3". When it is not
					// found the loop runs out and yields Count + 1, so "6" for five entries.
					for (i = 1; i <= ac.csiObjParent.component.components.Count; i++)
						if (ac.csiObjParent.component.components[i-1] == so.component)
						{
							break;
						}

					results.Add("csiComponent", i.ToString());
					results.Add("csiObject", so.getLink());
				}
			}

		}

		public static void ShowDocumentEditor(csiComponent component, string filename, bool bWait)
		{
			// Opens an existing file or folder with its associated program through the shell; an
			// empty or missing path does nothing. With bWait the call blocks until that process
			// exits.
			if (!filename.Equals("") && (File.Exists(filename) || Directory.Exists(filename)))
			{
                Process process1 = new Process();
                process1.StartInfo.FileName = filename;
                process1.StartInfo.Arguments = "";
                process1.StartInfo.UseShellExecute = true;
                process1.StartInfo.RedirectStandardOutput = false;
                process1.Start();
				if (bWait)
					process1.WaitForExit();
            }
        }

		public static void ShellCommand(csiComponent component, string filename, string cmdline, bool bWait)
		{
			Process process1 = new Process();
			process1.StartInfo.FileName = filename;
			process1.StartInfo.Arguments = cmdline;
			// Shell execute lets filename be a document or a folder as well as a program, and the
			// working folder is the one holding it.
			process1.StartInfo.UseShellExecute = true;
			process1.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
			// A start failure is told to the user. ReturnCode is added after the try block, so it
			// is present even when the start failed.
			try
			{
				process1.Start();
				if (bWait)
					process1.WaitForExit();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Impossibile aprire " + filename + ": " + ex.Message);
			}
           	if (results != null) results.Clear();
			else  results = new Dictionary<string,string>(); 					
            results.Add("ReturnCode", "1");
        }

		public static void LaunchIfcService(csiComponent component, string service)
		{
            // The configured program path goes through getRelativePath and must exist. The service
            // name maps to a number: explore 0, maketype 1, import 2 and anything else 0. That
            // number and the application code form one argument, so import with code 7 gives
            // "/csiIfc:2:7".
            string filename = getRelativePath(csiConfig.getValue("csiIfc.exe", ""));
			if (!filename.Equals("") && File.Exists(filename))
			{
				int code = csiTaskManager.app.getCode();
				int _ss = 0;
				if (service.Equals("explore")) _ss = 0;
				else if (service.Equals("maketype")) _ss = 1;
				else if (service.Equals("import")) _ss = 2;
				Process process1 = new Process();
				process1.StartInfo.FileName = filename;
				process1.StartInfo.Arguments = "/csiIfc:" + _ss.ToString() + ":" + code.ToString();
				process1.StartInfo.UseShellExecute = true;
				process1.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
				process1.Start();
            }
        }

		public static void LaunchCADService(csiComponent component, string service)
		{
            // Starts the configured program in its own folder with no arguments; an unset or
            // missing path does nothing.
            string filename = getRelativePath(csiConfig.getValue( "csiCAD.exe", ""));
			if (!filename.Equals("") && File.Exists(filename))
			{
				int code = csiTaskManager.app.getCode();
				int _ss = 0;
                if (service.Equals("explore")) _ss = 0;
				else if (service.Equals("maketype")) _ss = 1;
				else if (service.Equals("import")) _ss = 2;
                Process process1 = new Process();
				process1.StartInfo.FileName = filename;
				process1.StartInfo.UseShellExecute = true;
				process1.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
				process1.Start();
            }
        }

		public static void LaunchMAPService(csiComponent component, string service)
		{
            // The service string is passed quoted as the only argument, so a path with spaces
            // stays one argument; handleMenu passes the active model's file name.
            string filename = getRelativePath(csiConfig.getValue( "csiMap.exe", ""));
			if (!filename.Equals("") && File.Exists(filename))
			{
				int code = csiTaskManager.app.getCode();
				int _ss = 0;
                Process process1 = new Process();
				process1.StartInfo.FileName = filename;
				process1.StartInfo.Arguments = "\"" + service + "\"";
				process1.StartInfo.UseShellExecute = true;
				process1.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
				process1.Start();
            }
        }

		public static void LaunchOfficeService(csiComponent component, string service)
		{
            // Starts the configured program in its own folder with no arguments.
            string filename = getRelativePath(csiConfig.getValue( "csiOffice.exe", ""));
			if (!filename.Equals("") && File.Exists(filename))
			{
				int code = csiTaskManager.app.getCode();
				int _ss = 0;
                Process process1 = new Process();
				process1.StartInfo.FileName = filename;
				process1.StartInfo.Arguments = "";
				process1.StartInfo.UseShellExecute = true;
				process1.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
				process1.Start();
            }
        }

		public static void LaunchBridgeService(csiComponent component, string service)
		{
            // Starts the configured program in its own folder with no arguments.
            string filename = getRelativePath(csiConfig.getValue( "csiBridge.exe", ""));
			if (!filename.Equals("") && File.Exists(filename))
			{
				int code = csiTaskManager.app.getCode();
				int _ss = 0;
                Process process1 = new Process();
				process1.StartInfo.FileName = filename;
				process1.StartInfo.Arguments = "";
				process1.StartInfo.UseShellExecute = true;
				process1.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
				process1.Start();
            }
        }
		public static void cmdBridge(csiActionCommand ac, string bridgeOp, bool bModeInput, bool bWait)
		{
            // Unlike getRelativePath, this only moves a bare file name to EdsDIR\bin; any other
            // configured path is used as given. An unset or missing program does nothing.
            string filename = csiConfig.getValue("csiBridge.exe", "");
			if (! filename.Equals(""))
			{
                if (System.IO.Path.GetDirectoryName(filename).Equals("")) filename = csiTaskManager.EdsDIR + "\\bin\\" + filename;
                if (System.IO.File.Exists(filename))
				{
					string prgFilename = ac.component.getActiveFileName(0);
					Process process1 = new Process();
					process1.StartInfo.FileName = filename;
					process1.StartInfo.Arguments = "\"/" + bridgeOp + "\"";
					if (bModeInput)
						process1.StartInfo.Arguments += " \"/i:" + prgFilename + "\"";
					else
						process1.StartInfo.Arguments += " \"/o:" + prgFilename + "\"";
					process1.StartInfo.UseShellExecute = true;
					process1.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
					// With bWait the call blocks until the program exits, but only when Start
					// reported that a process was started.
					if (bWait)
					{
						bool rc = process1.Start();
						if (rc)
							process1.WaitForExit();
					}
					else
						process1.Start();
				}
			}
        }

		public static void checkServices()
		{
			// Copies the keys of the two configured services into selbeZa.maps; a service without
			// an entry gets a fixed literal instead.
			selbeZa.core.services.ServiceResponse res = selbeZa.core.services.getInfoService("google.elevation");
			if (res != null) selbeZa.maps.GoogleApiKeyMapElevation = res.apiKey;
			else selbeZa.maps.GoogleApiKeyMapElevation = "YOUR_GOOGLE_ELEVATION_API_KEY";
            res = selbeZa.core.services.getInfoService ("google.maps");
            if (res != null) selbeZa.maps.GoogleApiKeyMapGeoCoding = res.apiKey;
			else selbeZa.maps.GoogleApiKeyMapGeoCoding = "YOUR_GOOGLE_MAPS_API_KEY";
		}

        public static void StartEpanet (string argument)
        {
            var process = new Process ();
            string filename = csiConfig.getValue ("Epanet.Exe", "");
            if(filename != null && !filename.Equals(""))
            {
                // The configured path goes through getRelativePath, so a bare name runs from
                // EdsDIR\bin; an unset entry does nothing. The argument is passed unquoted, as
                // given.
                process.StartInfo.FileName = getRelativePath (filename);
                process.StartInfo.Arguments = argument;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.WorkingDirectory = Path.GetDirectoryName (process.StartInfo.FileName);
                process.Start ();
            }

        }

        public static void StartSWMM(string argument)
        {
            var process = new Process();
            string filename = csiConfig.getValue("SWMM.Exe", "");
            if (filename != null && !filename.Equals(""))
            {
                // Same as StartEpanet, with its own configuration key.
                process.StartInfo.FileName = getRelativePath(filename);
                process.StartInfo.Arguments = argument;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.WorkingDirectory = Path.GetDirectoryName(process.StartInfo.FileName);
                process.Start();
            }

        }

        public static void ExecuteProcess(csiActionCommand ac)
		{
			frmExecuteProcess dlg = new frmExecuteProcess();
			dlg.Text = ac.title;
			dlg.component = ac.component;
			dlg.mode = 0;
			// processType picks the delegate. "" uses ep in mode 0, "I" uses epI with paramI, and
			// "SI" uses epSI with paramS and paramI. Any other value leaves mode 0 with no
			// delegate set.
			if (ac.processType.Equals(""))
				dlg.ep = ac.ep;
			else if (ac.processType.Equals("I"))
			{
				dlg.mode = frmExecuteProcess.ModeI;
				dlg.epI = ac.epI;
				dlg.paramI = ac.paramI;
			}
			else if (ac.processType.Equals("SI"))
			{
				dlg.mode = frmExecuteProcess.ModeSI;
				dlg.epSI = ac.epSI;
				dlg.paramS = ac.paramS;
				dlg.paramI = ac.paramI;
			}
			dlg.MdiParent = mainForm;
			if (!object.Equals(ac.sender, null))
				if (ac.sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)ac.sender).MdiParent;
			// executeProcess is reset to 0 before the window opens. Show returns at once, so this
			// method does not wait for the process window.
			ac.component.executeProcess = 0;
			dlg.Show();

        }

        /// <summary>
        /// Dichiarazioni di tutti i tipi di dialog che vengono utilizzati dai diversi
        /// solutori (ossia le librerie aggiuntive erb.fem.dll, tmseriesimp.dll e frost.dll
        /// che sono inizializzate da "internalTasks.xml")
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="component"></param>
        /// <param name="title"></param>
        /// <param name="ep"></param>
        public static void ExecuteProcess(object sender, csiComponent component, string title, executeProcessDelegate ep)
		{
			frmExecuteProcess dlg = new frmExecuteProcess();
			dlg.Text = title;
			dlg.component = component;
			// Mode 0 with the plain delegate, the same setup ExecuteProcess(ac) uses for an empty
			// processType.
			dlg.mode = 0;
			dlg.ep = ep;
			dlg.MdiParent = mainForm;
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
			component.executeProcess = 0;
			dlg.Show();
        }

		public static void ExecuteProcessI(object sender, csiComponent component, string title, executeProcessDelegateI ep, int paramI)
		{
			frmExecuteProcess dlg = new frmExecuteProcess();
			dlg.Text = title;
			dlg.component = component;
			// ModeI with one integer argument in paramI.
			dlg.mode = frmExecuteProcess.ModeI;
			dlg.epI = ep;
			dlg.paramI = paramI;
			dlg.MdiParent = mainForm;
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
			component.executeProcess = 0;
			dlg.Show();

        }

        /// <summary>
        /// Processo di caricamento di un documento CAD
        /// </summary>
        /// <param name="sender">oggetto destinazione</param>
        /// <param name="component">modello</param>
        /// <param name="title">titolo della finestra di dialogo</param>
        /// <param name="lp">funzione di lettura del documento CAD</param>
        /// <param name="doc">documento CAD</param>
        public static void LoadProcess(object sender, csiComponent component, string title, loadProcessDelegate lp, object doc)
        {
            frmExecuteProcess dlg = new frmExecuteProcess();
            dlg.Text = title;
            dlg.component = component;
            // ModeLoadDoc: the window gets lp and the document object through paramO.
            dlg.mode = frmExecuteProcess.ModeLoadDoc;
            dlg.lp = lp;
            dlg.paramO = doc;
            dlg.MdiParent = mainForm;
            if (!object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();
        }


		/// <summary>
        /// Esegue processo di calcolo con finestra di dialogo progressiva (mode 3) non annullabile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="component"></param>
		/// <param name="title"></param>
		/// <param name="fCalc"></param>
		/// <param name="paramI"></param>
		public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateI fCalc, int paramI)
		{
			frmCalculate dlg = new frmCalculate();
			dlg.Title = title;
			dlg.component = component;
            // frmCalculate gets fCalc with paramI; executeProcess is reset first and the window is
            // non-modal.
            dlg.fCalc = fCalc;
			dlg.parameterI = paramI;
			dlg.MdiParent = mainForm;
			if (sender != null)
				if (sender.GetType().ToString() == "Form") 
                    dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
			dlg.Show();
		}
        /// <summary>
        ///  finestra di dialogo progressiva (mode 3)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="component"></param>
        /// <param name="title"></param>
        /// <param name="fCalc"></param>
        /// <param name="csiObj"></param>
        /// <param name="paramI"></param>
		public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateOI fCalc, csiObject csiObj, int paramI)
		{
			frmCalculate dlg = new frmCalculate();
			dlg.Title = title;
			dlg.component = component;
            // Variant for a calculation on one object: the object goes into csiObj and the
            // delegate into fCalcOI.
            dlg.fCalcOI = fCalc;
			dlg.parameterI = paramI;
            dlg.csiObj = csiObj;
			dlg.MdiParent = mainForm;
			if (sender != null)
				if (sender.GetType().ToString() == "Form") 
                    dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
			dlg.Show();
		}
        /// <summary>
        /// Esegue processo di calcolo con finestra di dialogo progressiva (mode 3)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="component"></param>
        /// <param name="title"></param>
        /// <param name="fCalc"></param>
        /// <param name="paramS"></param>
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateS fCalc, string paramS)
        {
            frmCalculate dlg = new frmCalculate();
            dlg.Title = title;
            dlg.component = component;
            // Variant with a string argument, stored in parameters.
            dlg.fCalcS = fCalc;
            dlg.parameters = paramS;
            dlg.MdiParent = mainForm;
            if (sender != null)
                if (sender.GetType().ToString() == "Form")
                    dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
            dlg.Show();

        }

		/// <summary>
		/// Esegue processo di analisi delle reti con finestra di dialogo progressiva (mode 3)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="component"></param>
		/// <param name="title"></param>
		/// <param name="fCalc"></param>
		/// <param name="objLink"></param>
		/// <param name="cadView"></param>
		public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateRefresh fCalc, string objLink, IEdsCADView cadView)
		{
			frmCalculate dlg = new frmCalculate();
			dlg.Title = title;
			dlg.component = component;
            // Variant that also receives an object link and a CAD view, passed as given.
            dlg.fCalcR = fCalc;
            dlg.objLink = objLink;
            dlg.cadView = cadView;
            dlg.MdiParent = mainForm;
			if (sender != null)
				if (sender.GetType().ToString()== "Form") 
                    dlg.MdiParent = ((Form)sender).MdiParent;
            component.executeProcess = 0;
			dlg.Show();

        }

		public static void ExecuteProcessS(object sender, csiComponent component, string title, executeProcessDelegateS ep, string paramS)
		{
			frmExecuteProcess dlg = new frmExecuteProcess();
			dlg.Text = title;
			dlg.component = component;
			dlg.mode = frmExecuteProcess.ModeS;
			dlg.epS = ep;
			dlg.paramS = paramS;
			// Among the process launchers, only this one also hands the sender to the window.
			dlg.sender = sender;
			dlg.MdiParent = mainForm;
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
			component.executeProcess = 0;
			dlg.Show();

        }
		public static void ExecuteProcessSS(object sender, csiComponent component, string title, executeProcessDelegateSS ep, string paramSS)
		{
			frmExecuteProcess dlg = new frmExecuteProcess();
			dlg.Text = title;
			dlg.component = component;
			// ModeSS with one string argument in paramSS.
			dlg.mode = frmExecuteProcess.ModeSS;
			dlg.epSS = ep;
			dlg.paramSS = paramSS;
			dlg.MdiParent = mainForm;
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
			component.executeProcess = 0;
			dlg.Show();


        }

		public static void ExecuteProcessIS(object sender, csiComponent component, string title, executeProcessDelegateIS ep, int paramI, string paramS)
		{
			frmExecuteProcess dlg = new frmExecuteProcess();
			dlg.Text = title;
			dlg.component = component;
			// ModeIS with both an integer and a string argument.
			dlg.mode = frmExecuteProcess.ModeIS;
			dlg.epIS = ep;
			dlg.paramI = paramI;
			dlg.paramS = paramS;
			dlg.MdiParent = mainForm;
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
			component.executeProcess = 0;
			dlg.Show();

        }

		public static void PrintProcess(object sender, csiComponent component, string title, string filename, csiPrintDocument.printDocDelegate pd, int mode)
		{
			frmPrintProcess dlg = new frmPrintProcess();
			dlg.Text = title;
			dlg.component = component;
			// The file name is the print template. printProcess, not executeProcess, is reset
			// before Show, and mode goes to the window.
			dlg.template = filename;
			dlg.pd = pd;
			dlg.mode = mode;
			dlg.MdiParent = mainForm;
			if (!object.Equals(sender, null))
				if (sender.GetType().ToString() == "Form")
					dlg.MdiParent = ((Form)sender).MdiParent;
			component.printProcess = 0;
			dlg.Show();

        }

		public static void newModel(csiActionCommand ac)
		{
            // The dialog's application and domain list are static fields, set before the dialog is
            // built and shared by every instance.
            frmNewModel.app = csiTaskManager.app;  // verifica dei limiti
            frmNewModel.DomainsInfo = csiTaskManager.DomainsInfo;
            frmNewModel dlg = new frmNewModel();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				csiComponent cmp = csiTaskManager.NewCsiComponent(dlg.modelName);
				if (cmp != null)
				{
					// A created model is added to the recent list, and in demo mode its limits are
					// shown right away.
					MRUManager.mruManager.Add(cmp.getActiveFileName(0));
					if (csiTaskManager.demo)
						MessageBox.Show(cmp.getDemoLimits(), "Limiti del modulo");
				}
			}
		}
    public static void saveAs (csiActionCommand ac)
    {
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			string docType = "Documento";
			// The value of getActiveFileName(4) is used as the extension: it is appended right
			// after "*" in the filter and used as DefaultExt. For the filter to read "*.abc" it
			// must carry its dot.
			string modelExt = ac.component.getActiveFileName (4);
			if (docType.Equals("Libreria")) docType = "Documento";
			string filter = "File|*" + modelExt;
			saveFileDialog1.FileName = ac.component.getActiveFileName (0);
			saveFileDialog1.DefaultExt = modelExt;
			saveFileDialog1.Filter = filter;
			// Saving happens only after OK with a non-empty name; the dialog proposes the current
			// file.
			if (saveFileDialog1.ShowDialog () == DialogResult.OK)
				if (saveFileDialog1.FileName != "")
					ac.component.Save (saveFileDialog1.FileName);

    }

		public static void openComponent (csiActionCommand action)
		{
			// A .dwg is not opened directly. The .cad file of the same name beside it is opened,
			// and the drawing is shown in that component's 2D panel; without that .cad file
			// nothing opens. EndsWith is case-sensitive, so "X.DWG" takes the normal path.
			if (action.filename.EndsWith (".dwg"))
      {
				string xcmd = System.IO.Path.ChangeExtension (action.filename, "cad");
			if (System.IO.File.Exists (xcmd))
				{
					action.component.newComponent = csiTaskManager.OpenCsiComponent (mainForm, xcmd, false, true);    // creazione di un motore cad invisibile (pannello 2D)
					if (action.component.newComponent != null) csiActionCommand.ShowCAD2D (action.component.newComponent, mainForm, action.filename);
				}
      }
			else action.component.newComponent = csiTaskManager.OpenCsiComponent (mainForm, action.filename, false, false);
    }

		/// <summary>
		/// Generazione di un componente uscito dalla globale (Ad esempio per generare alcuni archivi)
		/// Vedi la lista delle svg che vengono registrate
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="bAddTaskList"></param>
		/// <param name="tArchivio"></param>
		/// <returns></returns>
		public static csiComponent createComponent(string filename, bool bAddTaskList, string tArchivio)
		{
            //Creazione nuova classe o ritorno puntatore di quella già replicata
            csiComponent component = csiTaskManager.getDomainByFilename(filename);
            // An open domain for the file is returned as it is, without reloading.
            if (!Object.Equals(component, null)) return component;

            int ini_type = csiComponent.getTypeCsiFile(filename); 
			// A negative file type means the file is not a known model and ends the call with
			// null.
			if (ini_type < 0) return null;
            component = csiTaskManager.createDomainByFile(ini_type, bAddTaskList, tArchivio); //Creazione e registrazione: factory domini. "Type" si riferisce al dominio da creare: ad num et alia (ad es Archivio o AcqNet)
            if (component != null)
			{
				//Update del nucleo principale delle funzioni intrinseche
				component.handleCommand = new csiComponent.handleCommandFunction(handleCommand);
				component.subComponents.Add(new edsApp(component)); // Definizione del subcomponent
				component.registerObjects();
			}
			else return null;
			// segnalazione typebase in autodelete perchè generato all'avvio
			component.cmpTipiBase = csiTaskManager.openArchivio("tipibase");
			component.cmpComuni = csiTaskManager.openArchivio("comuni");
			component.cmpAnagrafica = csiTaskManager.openArchivio("anagrafica");
			component.cmpTipologie = csiTaskManager.openArchivio("tipologie");
            //Load del componente: verifica esistenza dei files, riempimento griglia delle proprietà, etc.
            component.Load(filename);
			return component;
		}

		public static csiComponent createNewComponent(csiDomainInfo domainInfo, bool bSistemaIntegrato)
        {
            csiComponent component = null;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = "";
            sfd.Filter = "Documento " + domainInfo.name + "|*." + domainInfo.extension;
            sfd.DefaultExt = domainInfo.extension;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (sfd.FileName != "")
                {
                    string stdFile = "";
                    // The template is modules\<code of the domain's first
                    // application>\models\default.<ext>. File.Copy overwrites the chosen file and
                    // throws when the template is missing.
                    if (csiTaskManager.isMonoApplication())
                        stdFile = csiTaskManager.EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + sfd.DefaultExt;
                    else
                        stdFile = csiTaskManager.EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + sfd.DefaultExt;
                            File.Copy(stdFile, sfd.FileName, true);
                    // anche file di configurazione default
                    if (System.IO.File.Exists(sfd.FileName + ".default"))
                        System.IO.File.Delete(sfd.FileName + ".default");
                    // An old companion .default beside the chosen file was deleted just above, so
                    // the new model ends with the template's companion or none.
                    if (System.IO.File.Exists(stdFile + ".default"))
                        System.IO.File.Copy(stdFile + ".default", sfd.FileName + ".default", true);

                    component = csiTaskManager.OpenCsiComponent(null, sfd.FileName, true, false);
                    if (component != null)
                    {
                        // The start workflow runs when Wizard.Visible is true, and true is its
                        // default.
                        if (csiConfig.getValue("Wizard.Visible", true))
                        {
                            component.startWorkflow();
                        }
                    }
                }
            }
            return component;
        }

		public static csiComponent createNewModel(bool bSistemaIntegrato)
        {
            csiComponent component = null;
            frmNewModel newModel = new frmNewModel();

            // Returns null when the dialog is cancelled or no domain matches the chosen model
            // name.
            frmNewModel.DomainsInfo = csiTaskManager.DomainsInfo;
            frmNewModel.app = csiTaskManager.app;
            if (newModel.ShowDialog() == DialogResult.OK)
            {
                csiDomainInfo domainInfo = csiTaskManager.findDomain(newModel.modelName);
                if (domainInfo != null)
                    component = createNewComponent(domainInfo, bSistemaIntegrato);
            }
            return component;
        }
		public static void NewEdiMod(IEdsCADView cadview, csiComponent component, string filter)
		{
			try
			{
				int nPiani = 1;
				string nGruppo = "A";
				string result = "";
				GetInputString(component, "Nome:", "");
				results.TryGetValue("stringa", out nGruppo);
				GetInputNumber(component, "Numero di piani:", "[1;5]", "1",0);
				if (results.TryGetValue("numero", out result))
					nPiani = Convert.ToInt16(result);

			}
			catch (Exception)
			{ }

        }

		public static void NewBuildMod(IEdsCADView cadview, csiComponent component, string filter)
		{
        }
		public static void NewAcqNet(IEdsCADView cadview, csiComponent component, string filter)
		{
			try
			{
				string nName = "A";
				GetInputString(component, "Nome:", "");
				results.TryGetValue("stringa", out nName);
			}
			catch (Exception)
			{ }
        }

		public static void NewFgnNet(IEdsCADView cadview, csiComponent component, string filter)
		{
			try
			{
				string nName = "A";
				GetInputString(component, "Nome:", "");
				results.TryGetValue("stringa", out nName);
			}
			catch (Exception)
			{ }
        }
        public static void chiudiModulo()
        {
            // Only the active domain is closed. When it is modified the user chooses: Yes saves
            // first, No closes without saving, and Cancel keeps it open.
            if (csiTaskManager.activeDomain != null)
            {
                if (csiTaskManager.activeDomain.isModified())
                {
                    DialogResult dr = MessageBox.Show("Il progetto è stato modificato. Salvare le modifiche?", "Attenzione", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes)
                        csiTaskManager.activeDomain.Save();
                    else if (dr == DialogResult.Cancel)
                        return;
                }
                // The domain is closed first and then removed from the Domains list.
                csiTaskManager.activeDomain.Close();
                csiTaskManager.Domains.Remove(csiTaskManager.activeDomain);
            }
        }

		public static void onClosing(object sender, FormClosingEventArgs e)
		{
            // Any open tree editor whose context refuses (checkModified false) cancels the whole
            // application close, and the method returns before resources, configuration and the
            // recent list are saved.
            if ((csiTaskManager.mainForm as Form).MdiChildren != null)
			{
				foreach (Form f in (csiTaskManager.mainForm as Form).MdiChildren)
					if (f.GetType().Name == "frmTreeViewEditor")
					{
						if (!((frmTreeViewEditor)f).context.checkModified())
						{
							e.Cancel = true;
							return;
						}
					}
			}
			// Resources are saved before the configuration closes; a configuration error is shown
			// but does not stop the close.
			if (csiTaskManager.cmpResources != null) csiTaskManager.cmpResources.Save();
            try
            {
                csiConfig.close();
            }
            catch (Exception ecx)
            {
                MessageBox.Show (ecx.Message, "Errore configurazione");
            }
			// The recent-file manager gets the same event last.
			if (MRUManager.mruManager != null)
				MRUManager.mruManager.OnOwnerClosing(sender, e);

        }

		public static csiComponent openModel()
		{
			string filter = "";
			string extfilter = "";
			string _ext = "";
			// With no model types registered, no dialog opens and null is returned.
			if(csiTaskManager.modelName.Count == 0) return null;
			// Builds two filters from the parallel lists modelName and extension. Names A and B
			// with extensions abc and xyz give "Tutti i modelli|*.abc;*.xyz;*.dwg|File
			// A|*.abc|File B|*.xyz|File dwg|*.dwg|Tutti i file| *.*". Null names are skipped, and
			// the first extension kept becomes DefaultExt.
			for (int i = 1; i <= csiTaskManager.modelName.Count; i++)
			{
				if (csiTaskManager.modelName[i-1] == null) continue;
				if (i > 1) filter += "|";
				filter = filter + "File " + csiTaskManager.modelName[i-1] + "|*." + csiTaskManager.extension[i-1];
				if (_ext.Equals("")) _ext = csiTaskManager.extension[i-1];
				extfilter = extfilter + "*." + csiTaskManager.extension[i-1];
				if (i < csiTaskManager.modelName.Count) extfilter += ";";
			}
    filter += "|File dwg|*.dwg";
    extfilter += ";*.dwg";
    filter = "Tutti i modelli|" + extfilter + "|" + filter + "|Tutti i file| *.*";
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Apri modello";
			dlg.FileName = "";
			dlg.DefaultExt = _ext;
			dlg.Filter = filter;
			if (dlg.ShowDialog() == DialogResult.OK)
				if (dlg.FileName != "")
				{
                    if (bTutor) ShowTutor(mainForm, "open", false);
                    // A chosen .dwg goes to the "CAD" domain: a component is created for the .cad
                    // path of the same name and the drawing is shown in its 2D panel. This path
                    // always returns null.
                    if (dlg.FileName.EndsWith(".dwg"))
					{
						csiDomainInfo domainInfo = csiTaskManager.findDomain("CAD");// Tipodomini = "CAD"
						if (domainInfo != null)
						{
							string xcmd = System.IO.Path.ChangeExtension(dlg.FileName, "cad");
							csiComponent jfc_ = csiTaskManager.CreateNewComponent(domainInfo, xcmd, false);
							if (jfc_ != null) csiActionCommand.ShowCAD2D(jfc_, mainForm, dlg.FileName);
						}
                        return null;
					}
					else
                    {
                        csiComponent newModel = null;
                        (csiTaskManager.mainForm as Form).Cursor = Cursors.WaitCursor;
                        try
						{
							newModel = csiTaskManager.OpenCsiComponent(mainForm, dlg.FileName, false, false);
						}
						catch
						{
						}
                        (csiTaskManager.mainForm as Form).Cursor = Cursors.Default;
                        if (newModel != null)
						{
							// A loaded model is added to the recent list and given this class's
							// command handler before it is returned.
							MRUManager.mruManager.Add(dlg.FileName);
							newModel.handleCommand = new csiComponent.handleCommandFunction(handleCommand);
							return newModel;
						}
						else
							MessageBox.Show("Impossibile caricare il file. Modello errato o non supportato!");
					}
                }
            return null;
        }

		public static void saveAsDefault(csiActionCommand action)
		{
			try
			{
				string srcDir = action.component.getActiveFileName(0);
				// Copies the current model and its .default companion over the template that Nuovo copies,
				// modules\<the domain's AppCode>\models\default.abc. Any failure is shown to the user.
				string dstDir = csiTaskManager.EdsDIR + "\\modules\\" + csiTaskManager.getDomainApplicationCode(action.component.getCodeApp(), 1) + "\\models\\default" + action.component.getModelExt();
				System.IO.File.Copy(srcDir, dstDir, true);
				srcDir += ".default";
				dstDir += ".default";
				if (System.IO.File.Exists(srcDir))
				    System.IO.File.Copy(srcDir, dstDir, true);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Impossibile salvare il modello come default: " + ex.Message);
			}

		}

		public static void EditHelp(csiActionCommand ac)
		{
			if (!Object.Equals(csiTaskManager.activeView, null))
			{
                frmDataEditor editor = (csiTaskManager.activeView as frmDataEditor) as frmDataEditor;
                if (editor != null)
				{
                    ac.csiObj = editor.csiObj;
                    // Help for the data editor's current object; other views do nothing.
                    csiTaskManager.showEditHelp(ac.csiObj);

                }
			}
        }



        /// <summary>
        /// Chiamata dei modulini di visualizzazione dei files HTML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="component"></param>
        /// <param name="helpResource"></param>
        public static void ShowHelp(object sender, csiComponent component, string helpResource)
        {
            ShowHelp(sender, component, helpResource, "Aiuto");
        }
		public static void ShowHelp(object sender, csiComponent component, string helpResource, string title)
		{
			// Extensions starting with ".htm" (.htm and .html) open in the shared HTML window.
			// Anything else goes to ShowDocumentEditor, which opens only existing files through
			// the shell.
			if (Path.GetExtension(helpResource).StartsWith(".htm"))
			{
				if (sender.GetType().ToString() == "Form")
				    edsCommandManager.frmHtml.MdiParent = ((Form)sender).MdiParent;
				else
				    edsCommandManager.frmHtml.MdiParent = mainForm;
                if (title.Equals("")) title = "Aiuto";
			    edsCommandManager.frmHtml.Text = title;
			    edsCommandManager.frmHtml.component = component;
			    edsCommandManager.frmHtml.htmlResource = helpResource;
			    edsCommandManager.frmHtml.Html();
			    edsCommandManager.frmHtml.Show();
                // The shared window may be open behind others, so it is brought to the front.
                edsCommandManager.frmHtml.BringToFront ();
			}
			else
				ShowDocumentEditor(component, helpResource, false);
        }

        public static void HideTutor(object sender)
        {
            // Html mode hides the tutor window and Audio mode stops the sound; any other mode does
            // nothing.
            if (edsCommandManager.TutorMode.Equals("Html"))
            { 
            if (edsCommandManager.frmTutor != null)
               edsCommandManager.frmTutor.Hide();
            }
            else if (edsCommandManager.TutorMode.Equals("Audio"))
            {
                if (player != null)
                    player.Stop();
            }

        }


        public static void ShowTutor(object sender, string tutorString, bool bModal)
        {
            if (!edsCommandManager.bTutor) return;
            if (edsCommandManager.TutorMode.Equals("Html"))
            {
                // The page is EdsDIR\tutor\<key>.html, so the key "edit.X" gives
                // ...\tutor\edit.X.html; a missing page shows nothing.
                string helpResource = csiTaskManager.EdsDIR + "\\tutor\\" + tutorString + ".html";
                if (File.Exists(helpResource))
                    if (Path.GetExtension(helpResource).StartsWith(".htm"))
                    {
                        edsCommandManager.frmTutor.Text = "Tutor";
                        edsCommandManager.frmTutor.helpResource = helpResource;
                        edsCommandManager.frmTutor.htmlHelp();
                        // Modal display clears the MDI parent first, because a child form cannot
                        // be shown with ShowDialog.
                        if (bModal)
                        {
                            edsCommandManager.frmTutor.MdiParent = null;
                            edsCommandManager.frmTutor.ShowDialog();
                        }
                        else
                        {
                            if (sender.GetType().ToString() == "Form")
                                edsCommandManager.frmTutor.MdiParent = ((Form)sender).MdiParent;
                            else
                                edsCommandManager.frmTutor.MdiParent = mainForm;
                            edsCommandManager.frmTutor.Show();
                            edsCommandManager.frmTutor.BringToFront();
                        }
                    }
            }
            else if (edsCommandManager.TutorMode.Equals("Audio"))
            {
                // Audio mode plays EdsDIR\tutor\<key>.wav. The running sound stops first, and Play
                // returns without waiting for the end; a missing file plays nothing.
                string soundResource = csiTaskManager.EdsDIR + "\\tutor\\" + tutorString + ".wav";
                if (player != null && File.Exists(soundResource))
                {
                    player.Stop();
                    player.SoundLocation = soundResource;
                    player.Play();
                }
            }
        }



		public static void ShowHtml(object sender, csiComponent component, string htmlResource)
		{
			// Here .pdf also goes to the HTML window, unlike in ShowHelp. The window's title is
			// not set, so it keeps the one from its last use.
			if (Path.GetExtension(htmlResource).StartsWith(".htm") || Path.GetExtension(htmlResource).Equals(".pdf"))
			{
				if (sender.GetType().ToString() == "Form")
				    edsCommandManager.frmHtml.MdiParent = ((Form)sender).MdiParent;
				else
				    edsCommandManager.frmHtml.MdiParent = mainForm;
			    edsCommandManager.frmHtml.component = component;
			    edsCommandManager.frmHtml.htmlResource = htmlResource;
			    edsCommandManager.frmHtml.Html();
			    edsCommandManager.frmHtml.Show();
			}
			else
				ShowDocumentEditor(component, htmlResource, false);
        }

		public static void ShowHelpCommand(object sender, csiComponent component, csiObject obj, string key)
		{
			// The help file is help path + object name + "." + key + ".html", so object X and key
			// k give "<help path>X.k.html"; a missing file shows nothing.
			string fileName = component.getHelpPath() + obj.objectName() + "." + key + ".html";
			if (File.Exists(fileName))
				ShowHelp(sender, component, fileName);
        }
        public static void showHelp ()
        {
            string url = csiTaskManager.getAppUrlHelp ();
            if (!url.Equals (""))
            {
                // $INSTALLDIR in the configured address is replaced by the install folder before
                // display; an empty address only shows a message.
                url = url.Replace ("$INSTALLDIR", csiTaskManager.EdsDIR);
                ShowHelp (csiTaskManager.mainForm, null, url);
            }
			else MessageBox.Show ("Impossibile mostrare l'help");

        }
			 public static void showTutorial()
        {
			    string url = csiTaskManager.getAppUrlTutorial();
			    if (!url.Equals(""))
			    {
				    // Same substitution as showHelp, for the tutorial address.
				    url = url.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
				    ShowHelp(csiTaskManager.mainForm, null, url);
			    }
			    else MessageBox.Show("Impossibile mostrare il tutorial");

        }

		public static void GetAppVersion(csiComponent component, int mode)
		{
            checkResult();
            // Mode 0 gives the full version and 1 the compact form; any other mode leaves results
            // empty.
            if (mode == 0)
                results.Add("version", csiTaskManager.app.getVersion());
            else if (mode == 1)
                results.Add("version", csiApp.getCompactVersion(csiTaskManager.app.getVersion()));
        }

		public static void GetAppInfo(csiComponent component)
		{
            // Fills the existing results in place with five keys.
            checkResult();
            results.Add("version",csiTaskManager.app.getVersion());
            results.Add("driver_name", csiTaskManager.app.getDriverName());
            results.Add("layer_prefix", csiTaskManager.app.getLayerPrefix());
            results.Add("app_code", csiTaskManager.app.getCode().ToString());
            if (csiTaskManager.app != null)
                results.Add("app_info_code", csiTaskManager.app.code);
        }

		public static void GetAppUrl(csiComponent component)
		{
            checkResult();
            string url = csiTaskManager.getAppUrlHelp();
            // The help address goes under "url", possibly empty.
            results.Add("url", url);
        }

		public static bool GetInputString(csiComponent component, string title, string text)
		{
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.component = component;
			dlg.Text = title;
			dlg.addTextBox("stringa", text);
            // On OK results becomes the dialog's own dictionary, with the text under "stringa". On
            // Cancel results stays as it was, so the return value is true whenever some dictionary
            // is present, and false after handleCommand's reset.
            if (dlg.ShowDialog() == DialogResult.OK) results = dlg.controls;
			return !Object.Equals(results, null);

        }

		public static bool GetInputString(csiActionCommand ac)
		{
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.component = ac.component;
			dlg.Text = ac.title;
			// A positive width sets the dialog width; zero or less keeps the default.
			if (ac.width > 0) dlg.setWidth(Convert.ToInt32(ac.width));
			dlg.addTextBox("stringa", ac.text);
			if (dlg.ShowDialog() == DialogResult.OK) results = dlg.controls;
            return !Object.Equals(results, null);
        }

		public static bool GetInputLatLon(csiActionCommand ac)
		{
			frmLatLonDialog dlg = new frmLatLonDialog();
			dlg.component = ac.component;
			// The point's x is shown as Lat and its y as Lon. On OK results holds Lat, Lon and the
			// city of the chosen place as Comune.
			dlg.Lat = ac.pt.x.ToString();
			dlg.Lon = ac.pt.y.ToString();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				results = new Dictionary<string, string>();
				results.Add("Lat", dlg.Lat);
				results.Add("Lon", dlg.Lon);
				results.Add("Comune", dlg.Poi.city);
			}
            return !Object.Equals(results, null);

        }

        public static bool GetInputVincolo2D(csiActionCommand ac)
		{
			frmVincolo2DDialog dlg = new frmVincolo2DDialog();
			dlg.component = ac.component;
			// param3 carries the constraint text in, and "vincolo" carries it out on OK.
			dlg.vincolo = ac.param3;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				results = new Dictionary<string, string>();
				results.Add("vincolo", dlg.vincolo);
			}
            return !Object.Equals(results, null);

        }

		public static void GetInputList(csiComponent component, string title, string[] list, string current, int width)
		{
			// An empty or missing list returns at once with results untouched.
			if ((list == null) || (list.Length == 0)) return;
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.component = component;
			dlg.Text = title;
			if (width > 0) dlg.setWidth(width);
			// The entry equal to current is preselected by its index in list.
			dlg.addComboBox("stringa", list, selbeZa.ExtStrings.indexOf(current, list));
			if (dlg.ShowDialog() == DialogResult.OK)
				results = dlg.controls;
			else
			{
				// On Cancel results is left empty but non-null, unlike the other input dialogs.
				if (results != null) results.Clear();
				else results = new Dictionary<string, string>();
            }

        }
        /*Input Parametri: campi di tipo checkbox e numerici*/
		public static void GetInputNumber(csiComponent component, string title, string range, string text, int width)
		{
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.component = component;
			dlg.Text = title;
			if (width > 0)
				dlg.setWidth(width);
			// The number comes back as text under "numero" on OK; Cancel leaves results as it was.
			dlg.addTextBox("numero", text);
			if (dlg.ShowDialog() == DialogResult.OK)
				results = dlg.controls;
        }
		public static int GetIntNumber(string title, string range, string text, int width)
		{
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.Text = title;
			if (width > 0)
				dlg.setWidth(width);
			dlg.addTextBox("numero", text);
			// Returns the value on OK and 0 on Cancel, so an entered 0 cannot be told apart from a
			// cancel; text that is not a number throws FormatException.
			if (dlg.ShowDialog() == DialogResult.OK)
				return Convert.ToInt32(dlg.controls["numero"]);
			else return 0 ;
        }

		public static void GetRifInfo(csiComponent component, string title)
		{
			frmGetRifInfo dlg = new frmGetRifInfo();
			// Starts from csiRifInfo.rif0; on OK the point's X and Y go into results as text.
			dlg.rif = csiRifInfo.rif0;
			dlg.Text = title;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				results = new Dictionary<string, string>();
				results.Add("X", dlg.rif.x.ToString());
				results.Add("Y", dlg.rif.y.ToString());
			}
		}
		public static bool GetInputDate(csiComponent component, string title)
		{
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.component = component;
			dlg.Text = title;
			// The date comes back under "data", and the return value follows the same rule as
			// GetInputString.
			dlg.addDate("data");
			if (dlg.ShowDialog() == DialogResult.OK) results = dlg.controls;
            return !Object.Equals(results, null);
        }

		public static bool GetInputDate(csiActionCommand ac)
		{
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.component = ac.component;
			dlg.Text = ac.title;
			// Same as the other GetInputDate, with component and title taken from the action.
			dlg.addDate("data");
			if (dlg.ShowDialog() == DialogResult.OK) results = dlg.controls;
            return !Object.Equals(results, null);
        }

		public static void GetInputDateRange(csiComponent component, string title)
		{
			edsFlowDialog dlg = new edsFlowDialog();
			dlg.component = component;
			dlg.Text = title;
			// Two dates come back under "da" and "a" on OK.
			dlg.addDate("da");
			dlg.addDate("a");
			if (dlg.ShowDialog() == DialogResult.OK) results = dlg.controls;
		}


		public static void PrintObject(object sender, csiComponent component, int ot_type, int objID, int mode)
		{
			csiObject rec = component.getObject(ot_type, "ID", objID.ToString());
			if (object.Equals(rec, null)) return;
			// printObject returns a file path. The file is opened through the shell only when it
			// exists; null and empty results are ignored.
			string s = rec.printObject(mode);
			if (object.Equals(s, null)) return;
			if (object.Equals(s, "")) return;
			if (!File.Exists(s)) return;
			csiActionCommand.ShellCommand(component, sender, s, "", false);
        }

        public static void PrintObjectList(object sender, csiComponent component, int ot_type, string filter, int mode)
        {
            csiObject rec = component.getObject(ot_type);
            if (object.Equals(rec, null)) return;
            // Same for a whole list: the class object prints with the filter and mode.
            string s = rec.printList(filter, mode);
            if (object.Equals(s, null)) return;
            if (object.Equals(s, "")) return;
            if (!File.Exists(s)) return;
            csiActionCommand.ShellCommand(component, sender, s, "", false);
        }
        public static void ShowParametersEditor(object sender, csiComponent component, string title, int ot_type, int objID)
		{
			frmParametersEditor2 dlg = new frmParametersEditor2();
			dlg.component = component;
			dlg.ot_type = ot_type;
			dlg.objID = objID;
			// The application code comes from the mono-application setting.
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

        public static void EditTipologia(object sender, csiComponent component, int ot_type, int objID)
        {
            csiObject rec = component.getObject(ot_type, "ID", objID.ToString());
            if (!object.Equals (rec, null))
            {
                // The record's Tipologia value names the typology. The editor opens on the
                // typology's own component through a new action, so the caller's action is not
                // changed.
                csiTipologia tip = component.getTipologia(rec.getVarS("Tipologia"), true);
                if (tip != null)
                {
                    csiActionCommand ac = new csiActionCommand(tip.component, sender);
                    ac.ot_type = (int)csiObject.cst.cstEdsTipologia;
                    ac.objID = tip.ID;
                    ShowDataEditor(ac);

                }
            }
        }

        public static void SimulPlayer (object sender, csiComponent component, string title)
        {
            frmSimulPlayer dlg = new frmSimulPlayer ();
            dlg.Text = title;
            dlg.component = component;
            dlg.MdiParent = mainForm;
            if (!object.Equals (sender, null))
                if (sender.GetType().ToString() == "Form")
                    dlg.MdiParent = ((Form)sender).MdiParent;
            dlg.Show ();

        }
        public static void SimulGraph (object sender, csiComponent component, string title)
        {
            frmSimulGraph dlg = new frmSimulGraph ();
            dlg.Text = title;
            dlg.component = component;
            dlg.MdiParent = mainForm;
            if (!object.Equals (sender, null))
                if (sender.GetType().ToString() == "Form")
                    dlg.MdiParent = ((Form)sender).MdiParent;
            dlg.Show ();

        }

		public static void NewGraphObject(IEdsCADView cadview, csiComponent component, int ot_type, csiObject sender, int action)
		{
			try
			{
                csiObject source = sender;
				// The class object of the type starts creating a graphic object in the view, with
				// the sender as source. When the view then reports a last object, the sender's
				// ExecuteAction runs with the given action code and that object's type and ID;
				// errors are shown as a message.
				component.getObject(ot_type).newGraphObject(new csiObject.csiNewObjectRequest(cadview, source));
				if (!Object.Equals(cadview.getLastObject(),null))
				{
					csiObjectLink link = cadview.getLastObject();
					sender.ExecuteAction(cadview, action, link.ot_type, link.objID, "");
				}
			}
			catch (Exception ex)
			{
				csiActionCommand.ShowMessage(component, sender, "Impossibile completare il comando grafico: " + ex.Message);
			}
        }

		public static void NewGraphObjectAlias(IEdsCADView cadview, csiComponent component, int ot_type_alias, csiObject sender, int action)
		{
			try
			{
				csiObject source = sender;
				csiObjectAlias al = component.getAlias(ot_type_alias);
				// An unknown alias ends the call quietly; otherwise the alias's parent type does
				// the creation.
				if(Object.Equals(al,null)) return;
				csiObject o = component.getObject(al.ot_type_parent);
                // The alias is updated only when the parent type reports that it created
                // something. Errors are shown to the user.
                if (o.newGraphObject(new csiObject.csiNewObjectRequest(cadview, source)))
                {
                    if (!Object.Equals (cadview.getLastObject(), null))
                    {
                        csiObjectLink link = cadview.getLastObject();
                        component.updateAliasObject(ot_type_alias, (object)cadview, link.objID);
                    }
                }

            }

			catch (Exception ex)
			{
				csiActionCommand.ShowMessage(component, sender, "Impossibile completare il comando grafico: " + ex.Message);
			}
        }


		public static void updateRegister()
		{
			try
			{
				Microsoft.Win32.RegistryKey k = null;
				// Writes under HKEY_LOCAL_MACHINE, which normally needs administrator rights, and
				// any failure is ignored. In one product mode two status values from the
				// application go in as QWORDs; otherwise the key is only created.
				if (csiTaskManager.isSS())
				{
					k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\2025");
					k.SetValue("p1", csiTaskManager.app.getStatus(1), Microsoft.Win32.RegistryValueKind.QWord);
					k.SetValue("p2", csiTaskManager.app.getStatus(2), Microsoft.Win32.RegistryValueKind.QWord);
					k.Close();
				}
				else
				{
					k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\EI2025");
					k.Close();
				}
			}
			catch
			{ }

        }

		public static void removeActivationQuery()
		{
			// When the install is not hibernated, the user confirms first and No keeps the
			// activation; a hibernated install is deactivated without asking.
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è attivato. Si vuole disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No) return;
			removeActivation();

		}
		public static void removeActivation()
		{
			string file = csiTaskManager.EdsDIR + "\\bin\\MatrixLib.dll";
			// The local deactivation result is ignored. The state below is set either way:
			// bHybernate true, config 0, and the menu is notified.
			if (selbeZa.SoftKey.deactivateLocal(file, (short)csiTaskManager.app.getCode())) { }
			csiTaskManager.bHybernate = true;
			csiTaskManager.app.config = 0;
			(mainForm as ICsiMenu).updateMenu("activation.remove", null, null);
		}
		public static void selectActivation()
		{
			frmSelectActivation dlg = new frmSelectActivation();
			dlg.ShowDialog();
			// Runs the chosen activation, and a closed dialog or unknown choice runs none. The
			// domain count is recalculated in every case.
			switch (dlg.select)
			{
				case "std": standardActivation();
					break;
				case "free": freeActivation();
					break;
				case "sub": subscribeActivation();
					break;
				case "demo": demoActivation();
					break;
				case "remove": removeActivationQuery();
					break;
			}
			csiTaskManager.calcNumDomini();

		}

		public static void standardActivation()
		{
			// Asks before replacing an active licence, deactivates, then runs the licence dialog
			// with getLicenseAppCode("").
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No) return;
			removeActivation();

			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;
			frmLicense6 form = new frmLicense6();
            form.appCode = csiTaskManager.getLicenseAppCode("");
            form.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult dialogResult = form.ShowDialog();
			// After the dialog the hibernation state comes from the local activation check, except
			// in demo mode, where it is cleared.
			if (!csiTaskManager.demo)
				csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
			else
				csiTaskManager.bHybernate = false;
			(mainForm as ICsiMenu).updateMenu("activation.standard", null, null);
		}

		public static void freeActivation()
		{
			if (!csiTaskManager.bHybernate)
                if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No) return;
            removeActivation();

			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;
			frmLicense6 form = new frmLicense6();
			// Same steps as standardActivation, with the code for "free".
			form.appCode = csiTaskManager.getLicenseAppCode("free");
            form.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult dialogResult = form.ShowDialog();
			if (!csiTaskManager.demo)
			{
				csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
			}
			else csiTaskManager.bHybernate = false;
			(mainForm as ICsiMenu).updateMenu("activation.free", null, null);
		}

		public static void subscribeActivation()
		{
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No) return;
			removeActivation();

			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;
			frmLicense6 form = new frmLicense6();
			// Same steps as standardActivation, with the code for "sub".
			form.appCode = csiTaskManager.getLicenseAppCode("sub");
            form.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult dialogResult = form.ShowDialog();

			if (!csiTaskManager.demo)
			{
				csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
			}
			else csiTaskManager.bHybernate = false;
			(mainForm as ICsiMenu).updateMenu("activation.subscribe", null, null);
		}

		public static void demoActivation()
		{
			// Asks the same question but, unlike the other activations, does not deactivate first.
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No) return;
			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;
			frmLicense6 form = new frmLicense6();
			form.appCode = csiTaskManager.getLicenseAppCode("demo");
            form.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult dialogResult = form.ShowDialog();
			if (!csiTaskManager.demo)
			{
				csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
			}
			else csiTaskManager.bHybernate = false;
			(mainForm as ICsiMenu).updateMenu("activation.demo", null, null);
		}

		public static void checkAuthenticate()
		{
            csiVersionInfo vinfo = csiTaskManager.getVersionInfo();
			updateRegister();
			string email = csiConfig.getValue("Protection.Email", "");
			// Dashes are removed from the product key, so "AAAA-BBBB" becomes "AAAABBBB". With no
			// key or no version info nothing is checked and the state stays as it is.
			string prodKey = csiConfig.getValue("Protection.ProductKey", "").Replace("-", "");
			if (!prodKey.Equals("") && !Object.Equals(vinfo,null) )
			{
				SoftKey.AuthenticateObject resp = null;
                string message = csiTaskManager.EdsDIR + "\\bin\\MatrixLib.dll";
				// On a valid answer, flags "-1" hibernate the install. Other flags become the
				// config and an expiry date is stored, and the install is active unless that date
				// has passed.
				resp = SoftKey.checkSWKey(message, vinfo.appCode,vinfo.getCompactVersion(),prodKey);
                if (resp != null && !resp.bError)
				{
					if (!resp.flags.Equals("-1"))
					{
						if (csiTaskManager.app != null)
						{
							csiTaskManager.app.config = Convert.ToInt64(resp.flags);
							if (resp.bScadenza) csiTaskManager.app.scadenza = (DateTime)resp.scadenza;
						}
						csiTaskManager.bHybernate = false;
						if (resp.bScadenza && resp.scadenza <= csiTaskManager.GetCurrentTime()) csiTaskManager.bHybernate = true;

						// An expiring licence outside subscription mode is also checked against
						// the server with the configured email.
						if (resp.bScadenza && !csiTaskManager.subscription)	// nel caso di licenza nodelocked
						{
							csiTaskManager.CheckScadenzaByServer(message, email);
						}
					}
					else
						csiTaskManager.bHybernate = true;
				}
				else
				{
					// On an invalid or missing answer the install hibernates. When email and key
					// are set the server is then tried, and a demo answer switches the install
					// into demo mode; errors in that attempt are ignored.
					csiTaskManager.bHybernate = true;
					if (!email.Equals("") && !prodKey.Equals(""))
					{
                        short[] code = SoftKey.getInstallationCode (message);
                        try {
                        SoftKey.LicenseConfig lfcfg = SoftKey.getLicenseConfig();
						SoftKey.AuthenticateObject add_res = SoftKey.authenticateLicense6(lfcfg.server, email, SoftKey.checkProductWith(prodKey), vinfo.appCode.ToString(), vinfo.getCompactVersion(), SoftKey.CodeToString(code), SoftKey.CodeToString(SoftKey.getActivationCode(message, code)));
						if (add_res != null && !add_res.bError && add_res.isDemo())
						{
							csiTaskManager.bHybernate = false;
							csiTaskManager.app.config = add_res.getFlag();
							csiTaskManager.subscription = false;
							csiTaskManager.free = false;
							csiTaskManager.standard = false;
							csiTaskManager.demo = true;
						} 
                        } catch{}
					}
				}
                // A test build overrides all of the above with its test flags and the active
                // state.
                if (csiTaskManager.app.isTest())
                {
                    csiTaskManager.bHybernate = false;
                    csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
                }
                // An active install records the email for the user, and then the menu is updated.
                if (!csiTaskManager.bHybernate)
                    csiTaskManager.UpdateUserWithEmail(email);

                (mainForm as ICsiMenu).updateMenu("checkautenticate", null, null);

			}

        }


		public static void importExcel(csiActionCommand action)
		{
			// The bridge operation is "xls2" plus the model extension without its first character,
			// so ".abc" gives "xls2abc". The bridge runs with waiting, so Reload reads the model
			// after the import has finished.
			MessageBox.Show("Impostare il file excel, selezionare i fogli e premere sul pulsante importa");
			string ext = action.component.getModelExt().Substring(1);
			cmdBridge(action, "xls2"+ext, false, true);
			(csiTaskManager.mainForm as Form).Cursor = Cursors.WaitCursor;
			action.component.Reload();
			(csiTaskManager.mainForm as Form).Cursor = Cursors.Default;
			MessageBox.Show("Importazione eseguita");

		}


		public static void CadExportDTM(csiActionCommand ac)
		{
			// Asks first, then exports the DTM_Triangolazione layer to "dtm.dwg" joined directly
			// to getActiveFileName(3); success and failure are both reported.
			if (!Object.Equals(csiTaskManager.activeView,null))
			{
				if (csiActionCommand.ShowQueryYesNo(ac.component, csiTaskManager.mainForm, "Verrà esportato il dtm in formato dwg nella cartella di progetto.Continuare?"))
					if ((csiTaskManager.activeView as IEdsCADView).exportDTM("DTM_Triangolazione", ac.component.getActiveFileName(3) + "dtm.dwg"))
						csiActionCommand.ShowMessage(ac.component, csiTaskManager.mainForm, "Esportazione eseguita con successo");
					else
						csiActionCommand.ShowMessage(ac.component, csiTaskManager.mainForm, "Impossibile eseguire l'esportazione");
            }

        }

		public static void CadRegen(csiActionCommand ac)
		{
			string text = ac.menu.tag;
			if (csiTaskManager.activeView is IEdsCADView)
			{
				// The wait cursor covers only the regeneration.
				csiActionCommand.SetWaitOn(ac.component, ac.sender);
				(csiTaskManager.activeView as IEdsCADView).regen();
				csiActionCommand.SetWaitOff(ac.component, ac.sender);
			}
        }

		public static void CadCommand(csiActionCommand ac)
		{
			string text = ac.menu.tag;
			if (!Object.Equals(csiTaskManager.activeView,null))
			{
				// "Cad." has 4 characters, so "Cad.Line" sends "Line" to the view.
				string _task = text.Substring(4);
				(csiTaskManager.activeView as IEdsCADView).onCadCommand(_task);
			}
		}

		public static void CadErase(csiActionCommand ac)
		{
			string text = ac.menu.tag;
			if (!Object.Equals(csiTaskManager.activeView, null))
			{
				// "Cad.Erase" sends "Erase", and afterwards the menu gets "cad.selection.clear"
				// with the view.
				string _task = text.Substring(4);
				(csiTaskManager.activeView as IEdsCADView).onCadCommand(_task);
				(csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.selection.clear",ac.component, (csiTaskManager.activeView as IEdsCADView));
			}
		}

		public static void cadChangeGeometry(csiActionCommand ac)
		{
			string text = ac.menu.tag;
			csiActionCommand nac = new csiActionCommand(ac.component, ac.sender);
			nac.cmd = csiActionCommand.cmd_SET_GEOMETRY;
			nac.cmd_cad = csiActionCommand.cmd_CAD_SET_GRAPHMODE;
			// The tag is "CadChangeGeometry.<type>": the 18-character prefix is cut off and the
			// rest is parsed as Int16, so "CadChangeGeometry.25" gives type 25, and text that is
			// not a number throws.
			nac.ot_type = Convert.ToInt16(text.Substring(18));
			nac.target = csiTaskManager.activeView;
			string[] list = null;
			list = ac.component.fillStringList(list, nac.ot_type, "Nome", false);
			if (list != null && list.Length > 0)
			{
				// The user picks from the type's Nome values, with the first one preselected; no
				// names or an empty answer ends the command.
				string result = csiActionCommand.getInputList(ac.component, ac.sender, "Seleziona un elemento", list, list[0], 300);
				if (result != "")
				{
					// The object found by the chosen Nome goes into a new action with
					// cmd_SET_GEOMETRY, the CAD graph-mode command, the active view as target and
					// phase edificio, and that action is dispatched through switchCommand.
					nac.csiObj = ac.component.getObject(nac.ot_type, "Nome", result);
					if (nac.csiObj != null)
					{
						nac.objID = nac.csiObj.ID;
						nac.action = (int)csiObject.fase.edificio;
						ac.component.switchCommand(nac);
					}
				}
			}
        }


		/*Gestore dei comandi del framework*/
		public static Dictionary<string,string> handleCommand(csiActionCommand action)
		{
			csiObject obj = null;
			// Each call starts with results null and the action stored in lastAction. The return
			// value is whatever results holds after the case runs, and null for cases that set
			// nothing.
			results = null;
			lastAction = action;
			csiActionCommand ac;
			// For typed actions the class object may veto: a null from checkActionCommand ends the
			// call and returns null. The class object stays in obj for the FORCE_NEW cases below.
			if (action.ot_type != 0)
			{
				obj = action.component.getObject(action.ot_type);
				if (obj != null)
				{
					ac = obj.checkActionCommand(action);// alimenta ac con param3
					if (ac == null) return results;
				}
			}

			switch (action.cmd)
			{
				case csiActionCommand.cmd_PRINT_FORWARD:
					// Looks up the record by ID and runs its action 99.
					obj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
					if (obj != null)
						obj.ExecuteAction(action.sender, 99, 0, 0, "");
					break;
				case csiActionCommand.cmd_OPEN_COMPONENT:
					// Opened components go back through action.component.newComponent, as in the
					// cases below.
					action.component.newComponent = csiTaskManager.OpenCsiComponent(action.sender, action.filename, true, true);
					break;
				case csiActionCommand.cmd_NEW_MODEL:
                    action.component.newComponent = createNewModel(false);
                    break;
                case csiActionCommand.cmd_NEW_MODEL_SI:
                    action.component.newComponent = createNewModel(true);
                    break;
				case csiActionCommand.cmd_CREATE_COMPONENT:
					// The title names the archive and is used both for its path and for
					// createComponent.
					action.component.newComponent = createComponent(csiTaskManager.getArchivioPath(action.title), true, action.title);
					break;
				case csiActionCommand.cmd_OPEN_MODEL:
					openComponent(action); break;
				// The domain's template, the one Nuovo copies, opens only if the file exists.
				case csiActionCommand.cmd_OPEN_DEFAULT: string filename = csiTaskManager.EdsDIR + "\\modules\\" + csiTaskManager.getDomainApplicationCode(action.component.getCodeApp(), 1) + "\\models\\default" + action.component.getModelExt();
					if (File.Exists(filename))
						action.component.newComponent = csiTaskManager.OpenCsiComponent(mainForm, filename, false, false); break;
				case csiActionCommand.cmd_SAVE_AS_DEFAULT: saveAsDefault(action); break;
				case csiActionCommand.cmd_SHOW_LIST_EDITOR:
					// With type 0 the user is first asked for a class name, which is resolved to a
					// type; if the type is still 0 or less, nothing is shown.
					if (action.ot_type == 0)
					{
						string _output = csiActionCommand.getInputString(action.component, action.sender, "Nome oggetto", "");
						if (!Object.Equals(_output, null) && !_output.Equals(""))
							action.ot_type = action.component.getCsiTypeByName(_output);
					}
					if (action.ot_type > 0)
					{
						csiActionCommand.SetWaitOn(action.component, action.sender);
						ShowListEditor(action);
						csiActionCommand.SetWaitOff(action.component, action.sender);
					}
					break;
				case csiActionCommand.cmd_SHOW_TREE_VIEW: ShowTreeView(action); break;
				// The dialog's bExit becomes "DataSheet" = "1" or "0".
				case csiActionCommand.cmd_SHOW_DATASHEET: if (ShowDataSheet(action))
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
				case csiActionCommand.cmd_SHOW_TREE_OBJECT: if (action.ot_type > 0) ShowTreeViewObject(action); break;
				case csiActionCommand.cmd_SHOW_REFERENCE_EDITOR: if (action.ot_type > 0)
					{
						// The sender must be the csiObject, and the list is filtered to LINK='<its
						// link>', so the link X gives LINK='X'.
						obj = (csiObject)action.sender;
						action.filter = "LINK='" + obj.getLink() + "'";
						ShowListEditor(action);
					}
					break;
				case csiActionCommand.cmd_SHOW_TAG_EDITOR: if ((action.ot_type > 0) && !action.text.Equals(""))
					{
						// The filter is <text>='<link name>', so text F and name N give F='N'; the
						// object is made current first.
						obj = (csiObject)action.sender;
						action.filter = action.text + "='" + obj.getLinkName() + "'";
						if (!Object.Equals(action.component,null))
							action.component.setCurrentObject(obj);
						ShowListEditor(action);
					}
					break;
				case csiActionCommand.cmd_SHOW_SELECTION_EDITOR: if (action.ot_type > 0)
					{
						obj = (csiObject)action.sender;
						// Lists only the rows with selected=True.
						action.filter = "selected=True";
						ShowListEditor(action);
					}
					break;
				case csiActionCommand.cmd_SHOW_SELECT_EDITOR: if (action.ot_type > 0)
						SelectByListEditor(action.sender, action.component, action.title, action.ot_type, action.filter, (int)action.actionDraw, action.bRO, action.cmpArchivio, action.bForceNew);
					break;
				case csiActionCommand.cmd_SHOW_DATA_EDITOR:
					ShowDataEditor(action); break;
				case csiActionCommand.cmd_EDIT_OBJECT:
					editObject(action);
					break;
				// The sender's link is attached to the action before the editor opens.
				case csiActionCommand.cmd_NEW_TAG: obj = (csiObject)action.sender;
					string LinkElemento = obj.getLink();
					action.link = LinkElemento;
					ShowDataEditor(action);
					break;
				case csiActionCommand.cmd_NEW_OBJECT:
					ShowDataEditor(action); break;
				case csiActionCommand.cmd_FORCE_NEW_OBJECT:
					// obj here is the class object found at the top of the method. A class with
					// its own way of creating objects handles the request, and otherwise an insert
					// editor opens.
					if ((obj != null) && obj.isAlternativeNew())
						obj.onAlternativeNewObject();
					else
					{
						action.bForceNew = true;
						ShowDataEditor(action);
					}
					break;
				case csiActionCommand.cmd_FORCE_NEW_OBJECT_ALWAYS:
					// Like FORCE_NEW, but this overload also clears bRO.
					if ((obj != null) && obj.isAlternativeNew())
						obj.onAlternativeNewObject();
					else
						ShowDataEditor(action, true, false);
					break;
				case csiActionCommand.cmd_SET_DEFAULT_OBJECT: ShowDataEditorDefaultObject(action.sender, action.component, action.ot_type); break;
				case csiActionCommand.cmd_EXECUTE_EXTERNAL_TEXT: ShowDocumentEditor(action.component, action.filename, action.bWait); break;
				case csiActionCommand.cmd_EXECUTE_INTERNAL_TEXT: ShowInternalTextEditor(action.component, action.filename); break;
				case csiActionCommand.cmd_SEZIONE: ShowSezIdrEditor(action.component); break;
				case csiActionCommand.cmd_SHOW_WIZARD: ShowWizard(action); break;
				case csiActionCommand.cmd_SHOW_SELECT_TEMPLATE: ShowSelectTemplate(action); break;
				case csiActionCommand.cmd_EXECUTE_EXTERNAL_COMMAND: ShellCommand(action.component, action.filename, action.param3, action.bWait); break;
				case csiActionCommand.cmd_LAUNCH_IFC: LaunchIfcService(action.component, action.title); break;
				case csiActionCommand.cmd_EXECUTE_EXTERNAL_CAD: throw new Exception("cmd_EXECUTE_EXTERNAL_CAD");
				case csiActionCommand.cmd_SHOW_TUTOR: if (bTutor) ShowTutor(action.sender, action.filename, action.bModal); break;
				case csiActionCommand.cmd_HIDE_TUTOR: HideTutor(action.sender); break;
				case csiActionCommand.cmd_SHOW_HTML_EDITOR: ShowHtml(action.sender, action.component, action.filename); break;
				case csiActionCommand.cmd_SHOW_HELP: ShowHtml(action.sender, action.component, action.filename); break;
				case csiActionCommand.cmd_SHOW_HELP_COMMAND: ShowHelpCommand(action.sender, action.component, action.csiObj, action.text); break;
				case csiActionCommand.cmd_SHOW_ABOUT: ShowAbout(action.sender, action.component); break;
				case csiActionCommand.cmd_SHOW_LICENSE: throw new Exception("cmd_SHOW_LICENSE");
				case csiActionCommand.cmd_SHOW_CHART: ShowChartEditor(action.sender, action.component, action.ot_type, action.objID, action.title); break;
				case csiActionCommand.cmd_SHOW_FORM: ShowForm(action.component, action.filename, action.title); break;
				case csiActionCommand.cmd_EDIT_TEXT: TextEditor(action); break;
				case csiActionCommand.cmd_EDIT_SEZIONE: SezIdrEditor(action); break;
				// When a property name is set and the input is confirmed, the text under "stringa"
				// is written to that property of the record found by ID; write errors are ignored.
				case csiActionCommand.cmd_INPUT_TEXT: if (GetInputString(action) && !action.propertyName.Equals(""))
					{
						csiObject rec = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
						if ((rec != null) && (results != null))
						{
							string result = "";
							if (results.TryGetValue("stringa", out result))
							{
								try
								{
									rec.setVar(action.propertyName, result);
								}
								catch
								{
								}
							}
						}
					}
					break;
				case csiActionCommand.cmd_INPUT_LIST: GetInputList(action.component, action.title, action.list, action.text, Convert.ToInt32(action.width)); break;
				case csiActionCommand.cmd_INPUT_LATLON: GetInputLatLon(action); break;
				case csiActionCommand.cmd_INPUT_VINCOLO2D: GetInputVincolo2D(action); break;
				case csiActionCommand.cmd_INPUT_NUMBER: GetInputNumber(action.component, action.title, action.range, action.text, Convert.ToInt32(action.width)); break;
				// Same as the text input, with the value read from "data".
				case csiActionCommand.cmd_INPUT_DATE: if (GetInputDate(action) && !action.propertyName.Equals(""))
					{
						csiObject rec = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
						if ((rec != null) && (results != null))
						{
							string result = "";
							if (results.TryGetValue("data", out result))
							{
								try
								{
									rec.setVar(action.propertyName, result);
								}
								catch { }
							}
						}
					}
					break;
				case csiActionCommand.cmd_INPUT_DATERANGE: GetInputDateRange(action.component, action.title); break;
				case csiActionCommand.cmd_INPUT_UTM_PUNTO_RIF: GetRifInfo(action.component, "Traslazione"); break;
				case csiActionCommand.cmd_SHOW_DATA_EDIT_VIEW_SELECTION: ShowDataEditorViewSelection(action.sender, action.component, action.title); break;
				case csiActionCommand.cmd_SHOW_DATA_EDIT_MODIFY_SELECTION: ShowDataEditorModifySelection(action.sender, action.component, action.title); break;
				case csiActionCommand.cmd_SHOW_MESSAGE_LIST: ShowWarnings(action.sender, action.component, action.title, action.msglist); break;
				case csiActionCommand.cmd_SHOW_LINK_LIST: ShowLinkList(action.sender, action.component, action.title, action.msglist); break;
				case csiActionCommand.cmd_CLIPBOARD_CLEAR: edsClipboard.clearClipboard(); break;
				case csiActionCommand.cmd_COPY_OBJECT_TO_CLIPBOARD: edsClipboard.copyObjectToClipboard(action.component, action.ot_type, action.objID); break;
				case csiActionCommand.cmd_PASTE_OBJECT_FROM_CLIPBOARD: edsClipboard.pasteObjectFromClipboard(action.component, action.ot_type); break;
				case csiActionCommand.cmd_PASTE_FORMAT_FROM_CLIPBOARD: edsClipboard.pasteFormatFromClipboard(action.component, action.ot_type, action.objID); break;
				case csiActionCommand.cmdSHOW_MESSAGEBOX: MessageBox.Show(action.title, "Errore"); break;
				case csiActionCommand.cmd_SHOW_COORDS_EDIT: ShowCoordsEditor(action.sender, action.component, action.ot_type, action.objID, action.scala, action.scala2, action.text); break;
				case csiActionCommand.cmd_SHOW_SHAPE_EDIT: if (action.ot_type > 0 && action.objID > 0) ShowShapeEditor(action.sender, action.component, action.ot_type, action.objID, action.view); break;
				case csiActionCommand.cmd_PRINT_OBJECT: PrintObject(action.sender, action.component, action.ot_type, action.objID, action.mode); break;
				case csiActionCommand.cmd_PRINT_OBJECT_LIST: PrintObjectList(action.sender, action.component, action.ot_type, action.filter, action.mode); break;
				case csiActionCommand.cmdSHOW_MESSAGEBOX2: if (action.name.Equals("")) MessageBox.Show(action.title, "Informazioni"); else MessageBox.Show(action.title, action.name); break;
				case csiActionCommand.cmdSHOW_MESSAGELIST: showMessageLimits(action); break;
				case csiActionCommand.cmdQUERY_YESNO: showQueryYesNo(action); break;
				case csiActionCommand.cmdQUERY_YESNOCANCEL: showQueryYesNoCancel(action); break;
				case csiActionCommand.cmd_SHOW_PARAMETERS_EDITOR: if (action.ot_type > 0 && action.objID > 0) ShowParametersEditor(action.sender, action.component, action.title, action.ot_type, action.objID); break;
				case csiActionCommand.cmd_SHOW_SUBTIPOLOGIE_EDITOR: ShowSubTipologieEditor(action.sender, action.component, action.title, action.ot_type, action.objID); break;
				case csiActionCommand.cmd_SHOW_TIPOLOGIA: EditTipologia(action.sender, action.component, action.ot_type, action.objID); break;
				case csiActionCommand.cmd_EXECUTE_PROCESS: ExecuteProcess(action); break;
				case csiActionCommand.cmd_LOAD_DOC_PROCESS: LoadProcess(action.sender, action.component, action.title, action.lp, action.doc); break;
				case csiActionCommand.cmd_EXECUTE_PROCESS_I: ExecuteProcessI(action.sender, action.component, action.title, action.epI, action.param1); break;
				case csiActionCommand.cmd_CALCULATE_PROCESS:
					// ep2I and ep2S are alternatives, but ep2OI is tested separately, so an action
					// carrying ep2OI and one of the others opens two calculation windows.
					if (action.ep2I != null) CalculateProcess(action.sender, action.component, action.title, action.ep2I, action.param1);
					else if (action.ep2S != null) CalculateProcess(action.sender, action.component, action.title, action.ep2S, action.param3);
					if (action.ep2OI != null) CalculateProcess(action.sender, action.component, action.title, action.ep2OI, action.csiObj, action.param1);
					break;
				case csiActionCommand.cmd_CALCULATE_REFRESH_PROCESS: CalculateProcess(action.sender, action.component, action.title, action.epRefresh, action.link, action.cadView); break;
				case csiActionCommand.cmd_SHOW_SIMUL_PLAYER: SimulPlayer (action.sender, action.component, action.title); break;
				case csiActionCommand.cmd_SHOW_SIMUL_GRAPH: SimulGraph (action.sender, action.component, action.title); break;
				case csiActionCommand.cmd_EXECUTE_PROCESS_S: ExecuteProcessS(action.sender, action.component, action.title, action.epS, action.param3); break;
				case csiActionCommand.cmd_EXECUTE_PROCESS_SS: ExecuteProcessSS(action.sender, action.component, action.title, action.epSS, action.param3); break;
				case csiActionCommand.cmd_EXECUTE_PROCESS_IS: ExecuteProcessIS(action.sender, action.component, action.title, action.epIS, action.param1, action.param3); break;
				// Only processes pending window messages.
				case csiActionCommand.cmd_EXECUTE_PROCESS_DUMMY: Application.DoEvents(); break;
				case csiActionCommand.cmd_PRINT_PROCESS: PrintProcess(action.sender, action.component, action.title, action.filename, action.pd, action.printmode); break;
				case csiActionCommand.cmd_SELECT_OBJECT:
					action.component.SelectObjectInViews(action.ot_type, action.objID);
					break;
				// The object's drawing ("Disegna") opens in its CAD view, its map ("Mappa") in its map view.
				case (int)csiCommandType.cmGraphDraw: csiActionCommand.ShowCAD(action.component, action.sender, action.ot_type, action.objID, action.drawmode); break;
				case csiActionCommand.cmd_SHOW_MAP: csiActionCommand.ShowMAP(action.component, action.sender, action.ot_type, action.objID); break;
				case csiActionCommand.cmd_VIEW_GROUP: viewElementGroup(action); break;
				case csiActionCommand.cmd_SHOW_IMAGE: ShowImage(action.sender, action.component, action.filename); break;
				case csiActionCommand.cmd_SHOW_MEDIA: ShowMedia(action.sender, action.component, action.url); break;
				case csiActionCommand.cmd_COPY_CHILDREN: CopyChildreen(action.sender, action.component, action.ot_type, action.objID); break;
				case csiActionCommand.cmd_NEW_GRAPHOBJECT: NewGraphObject(action.view as IEdsCADView, action.component as csiComponent, action.ot_type, (action.sender as csiObject), action.action); break;
				case csiActionCommand.cmd_NEW_GRAPHOBJECT_ALIAS: NewGraphObjectAlias(action.view as IEdsCADView, action.component as csiComponent, action.ot_type, action.sender as csiObject, action.action); break;
				case csiActionCommand.cmd_NEW_EDIMOD: NewEdiMod(action.view as IEdsCADView, action.component as csiComponent, action.filter); break;
				case csiActionCommand.cmd_NEW_BUILDMOD: NewBuildMod(action.view as IEdsCADView, action.component as csiComponent, action.filter); break;
				case csiActionCommand.cmd_NEW_ACQNET: NewAcqNet(action.view as IEdsCADView, action.component as csiComponent, action.filter); break;
				case csiActionCommand.cmd_NEW_FGNNET: NewFgnNet(action.view as IEdsCADView, action.component as csiComponent, action.filter); break;
				case csiActionCommand.cmd_MAIL_DIALOG: ShowSendMail(action.sender, action.component, "selected"); break;
				case csiActionCommand.cmd_VIEW_OBJECT_OPTIONS: ShowObjectOptions(action.sender, action.component, action.ot_type, action.objID); break;
				// The chosen type goes under "Tipo".
				case csiActionCommand.cmd_SELECT: results = new Dictionary<string, string>();
					results.Add("Tipo", SelectType(action));
					break;
				case csiActionCommand.cmd_SHOW_MODEL: ShowModelEditor(action); break;
				case csiActionCommand.cmd_WEBPAGE: ShowWebPage(action.sender, action.component, action.title, action.filename); break;
				case csiActionCommand.cmd_CHECK_FLAGS: checkFlags(action); break;
				case csiActionCommand.cmd_SHOW_DATA_EXPLORER: ShowDataExplorer(action.sender, action.component, action.title); break;
				case csiActionCommand.cmd_DIALOG_OPEN: OpenDialog(action); break;
				case csiActionCommand.cmd_DIALOG_SAVE: SaveDialog(action); break;
				case csiActionCommand.cmd_TIME_PATTERN_EDITOR: TimePatternEditor(action); break;
				case csiActionCommand.cmd_TIME_SERIE_EDITOR: TimeSeriesEditor(action); break;
				case csiActionCommand.cmd_SET_DEFAULT_OBJECT_PROPERTY: csiActionCommand.SetDefaultObjectProperty(action.component, action.sender, action.ot_type, action.propertyName, action.propertyValue); break;
				case csiActionCommand.cmdGET_APP_VERSION: GetAppVersion(action.component, action.mode); break;
				case csiActionCommand.cmdGET_APP_INFO: GetAppInfo(action.component); break;
				case csiActionCommand.cmdGET_APP_URL: GetAppUrl(action.component); break;
				case csiActionCommand.cmdSET_ACTIVE_COMPONENT: csiTaskManager.activeDomain = action.component; break;
				case csiActionCommand.cmd_GROUPS_MANAGER: ShowGroupsManager(action); break;
				case csiActionCommand.cmd_SET_EDIT_COORD_OPTIONS:
					setEditCoords(action);
					break;
				case csiActionCommand.cmd_QUERY_COMPONENT: throw new Exception("cmd_QUERY_COMPONENT");
				case csiActionCommand.cmd_COLOR_DIALOG: ShowColorDialog(action); break;
				case csiActionCommand.cmd_EXPRESSION_EDITOR:
					ShowExpressionEditor(action); break;
				case csiActionCommand.cmd_LOCAL_COORD_EDITOR: ShowLocalCoordsEditor(action); break;
				case csiActionCommand.cmd_INCLUDE_OBJECTS: ShowIncludeObjectsEditor(action); break;
				case csiActionCommand.cmd_SELECT_OBJECTS: ShowSelectObjectsEditor(action); break;
				case csiActionCommand.cmd_CAD_PROPERTIES:
					if (!object.Equals(csiCadInfo.cadView, null)) csiCadInfo.cadView.changeCADOptions(1);
					break;
				case csiActionCommand.cmd_CAD_SETUP_VIEW:
					if (!object.Equals(csiCadInfo.cadView, null)) csiCadInfo.cadView.changeCADOptions(2);
					break;
				case csiActionCommand.cmd_EXPORTEXCEL:
					// The operation is the extension without its first character plus "2xls", so
					// ".abc" gives "abc2xls", and it starts without waiting; the IFC export below
					// uses "2ifc".
					string ext = action.component.getModelExt().Substring(1);
					cmdBridge(action, ext+"2xls", true, false); break;
				case csiActionCommand.cmd_EXPORTIFC:
					ext = action.component.getModelExt().Substring(1);
					cmdBridge(action, ext+"2ifc", true, false); break;
				case csiActionCommand.cmd_IMPORTEXCEL:
					importExcel(action); break;
				case csiActionCommand.cmd_MENU:
                    // Menu errors become a message and do not leave this method.
                    try {
 		                    handleMenu(action);
                    } catch (Exception e) {
                        csiActionCommand.ShowMessage(action.component, action.sender, "Impossibile eseguire il comando: " + e.Message);
                    }
                    break;
				case csiActionCommand.cmd_UPDATE_REGISTER:
                    updateRegister(); break;
				case csiActionCommand.cmd_CHECKAUTENTICATE:
                    checkAuthenticate(); break;
				case csiActionCommand.cmd_DLGMAKESECTIONS: DlgMakeSections(action.component, action); break;
                case csiActionCommand.cmd_LAUNCH_EPANET:
                    StartEpanet (action.filename);
                    break;
                case csiActionCommand.cmd_LAUNCH_SWMM:
                    StartSWMM (action.filename);
                    break;
                case csiActionCommand.cmdAPP_LOG:
					showMessageList(action);
					break;
				case csiActionCommand.cmd_SET_CURSOR:
					setCursor(action);
					break;

            }
			return results;
		}

        //Gestore dei comandi di menu con flow di lavoro seguito dai plugin e librerie di aggiunta
        public static void handleMenu(csiActionCommand ac)
		{
			string text = "";
			csiComponent cmp;
			string filename = "";
			csiActionCommand nac;
			// The active view is the task manager's, unless the active MDI child is a container,
			// in which case its inner view is used.
			IEdsView activeView = csiTaskManager.activeView;
			if (mainForm.ActiveMdiChild is IContainerEdsView)
				activeView = (mainForm.ActiveMdiChild as IContainerEdsView).getEdsView();
			// Without a menu the tag is empty and none of the tests below matches it.
			if (ac.menu != null) text = ac.menu.tag;

			// A tag containing '|' is a tool call; it is passed whole to executeTool before any
			// other test.
			if (text.Contains("|"))
			{
				csiTaskManager.executeTool(csiTaskManager.mainForm, text);
			}
			else if (text.StartsWith("Filter.")) //Filtro: creazione filtri per la lista su caratteri predeterminati
                ListFilter (ac);
			else if (text.StartsWith("ListAction.")) //Azioni delle liste: situate nel menu popup
                ListAction (ac);
			else if (text.StartsWith("EditAction.")) //Azione dell'editors: situate nel menu popup
                EditAction (ac);
			else if (text.StartsWith("DefaultTreeAction.")) //Azione dei widgets: situate nel menu popup
                DefaultTreeAction (ac);
			else if (text.StartsWith("Navigator.")) // Azioni dell'editors: situate nel menu popup
				EditNavigator(ac);
			else if (text.StartsWith("CadAction."))   //Azioni principali di un componente Cad
			{
				// "CadAction." and "MapAction." have 10 characters, and the rest goes to the
				// view's onAction.
				string view = text.Substring(10);
				if ((view != null) && (activeView != null))
					(activeView as IEdsCADView).onAction(view);
			}
			else if (text.StartsWith("MapAction."))  //Azioni principali di un componente Map
			{
				string view = text.Substring(10);
				if ((view != null) && (activeView != null))
					(activeView as IEdsGISView).onAction(view);
			}
			else if (text.StartsWith("Cad3D.")) //Azioni principali 3D Cad
			{
				// "Cad3D." has 6 characters, and the rest goes to onCadCommand.
				string _task = text.Substring(6);
				if (activeView != null) (activeView as IEdsCADView).onCadCommand(_task);
			}
			else if (text.StartsWith("CadCreate.")) //Azioni sulle view di un componente Cad
			{
				string view = text.Substring(10);
				if ((view != null) && (activeView != null))
					(activeView as IEdsCADView).onCreate(view);
			}
			else if (text.StartsWith("MapCreate.")) //Azioni sulle view di un componente Map
			{
				string view = text.Substring(10);
				if ((view != null) && (activeView != null))
					(activeView as IEdsGISView).onCreate(view);
			}
			else if (text.StartsWith("CadSottovista.")) //Azioni sulle sottoviste di un componente Cad
			{
				// The tag is "CadSottovista.<mode>.<name>" and must split into exactly two parts,
				// so "CadSottovista.2.P" gives mode 2 and name P; a name containing a dot is
				// ignored.
				string[] _tmplist = text.Substring(14).Split('.');
				if ((activeView != null) && (_tmplist != null) && (_tmplist.Length==2))
					(activeView as IEdsCADView).onViewModeCommand(Convert.ToInt16(_tmplist[0]), _tmplist[1]);
			}
			else if (text.StartsWith("CadViewList.")) //Azioni tipo lista di tipo list per le sottoviste
			{
				// The tag is "CadViewList.<type>.<text>": the number is the list editor's type and
				// the second part is passed as its text argument.
				string[] _tmplist = text.Substring(12).Split('.');
				if ((_tmplist != null) && (_tmplist.Length==2))
					csiActionCommand.ShowListEditor(ac.component, ac.sender, Convert.ToInt16(_tmplist[0]), _tmplist[1], false);
			}
			else if (text.StartsWith("MapViewList.")) //Azioni relative alle sottoviste di tipo lista per le mappe
			{
				string[] _tmplist = text.Substring(12).Split('.');
				if ((_tmplist != null) && (_tmplist.Length==2))
					csiActionCommand.ShowListEditor(ac.component, ac.sender, Convert.ToInt16(_tmplist[0]), _tmplist[1], false);
			}

			else if (text.StartsWith("CadChangeDefault."))  //Cambia Default  di tipo id nel form aperto
			{
				nac = new csiActionCommand(ac.component, ac.sender);
				nac.cmd = csiActionCommand.cmd_SET_DEFAULT_OBJECT;
				// "CadChangeDefault." has 17 characters; the rest is the type whose default object
				// opens through a new cmd_SET_DEFAULT_OBJECT action.
				nac.ot_type = Convert.ToInt16(text.Substring(17));
				ac.component.switchCommand(nac);
			}
			else if (text.StartsWith("CadChangeGeometry."))   //Cambia Geometria
            {
				cadChangeGeometry (ac);
			}
			else if (text.StartsWith("CadSelectionAction.")) //Azioni tipo invio al target del sotto-menu "Seleziona"
			{
				// "CadSelectionAction." has 19 characters, and the rest goes to onChildAction.
				string view = text.Substring(19);
				if ((view != null) && (activeView != null))
					(activeView as IEdsCADView).onChildAction(view);
			}
			else if (text.StartsWith("MapSelectionAction.")) //Azioni Mappa>>Seleziona
			{
				string view = text.Substring(19);
				if ((view != null) && (activeView != null))
				{
					// Remove and Edit act on the map's current selection, and other words go to
					// onChildAction.
					if (view == "Remove")
						(activeView as IEdsGISView).onEraseCurrentSelection();
					else if (view == "Edit")
						(activeView as IEdsGISView).onModifyCurrentSelection();
					else
						(activeView as IEdsGISView).onChildAction(view);
				}
			}
			else if (text.StartsWith("ListFilter."))
			{
				// "ListFilter." sets the list's main filter and notifies the menu with
				// "list.changefilter". It does not collide with the earlier "Filter." test, which
				// matches only tags that start with it.
				string view = text.Substring(11);
				if ((view != null) && (activeView != null))
				{
					(activeView as IEdsListView).onChangeMainFilter(view);
					(csiTaskManager.mainForm as ICsiMenu).updateMenu("list.changefilter",view,(activeView as IEdsListView));

				}
			}

			else if (text.StartsWith("TreeAction."))
			{
                TreeAction (ac);              
            }
			else if (text.Equals("Install.DirBlocks"))
			{
				csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getBlocksPath(), "", false);
			}
			else if (text.Equals("Install.DirTipologie"))
			{
				csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getTipologiesPath(), "", false);
			}
			else if (text.Equals("Install.DirMapImages"))
			{
				csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getMapImagesPath(), "", false);
			}
			else if (text.Equals("Install.DirExamples"))
			{
				csiActionCommand.ShellCommand(ac.component, ac.sender, csiTaskManager.EdsDIR + "\\examples", "", false);
			}
			else if (text.Equals("Install.DirPrintTemplates"))
			{
				csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getOutputPath(), "", false);
			}
			else if (text.Equals("ExportEpanet"))
			{
				(ac.component as csiAcqNet).ExportToEpanet();
			}
			else if (text.Equals ("ExportPressNet")) {
				(ac.component as csiAcqNet).ExportToPressNet();
			}
			else if (text.Equals("ExportSWMM"))
			{
				csiActionCommand.exportSwmm(ac.component, ac.sender);
			}
			else if (text.Equals("ExportDefNet"))
			{
				(ac.component as csiFgnNet).ExportToDefNet();
			}
			else if (text.Equals("ExportFgn"))
			{
				(ac.component as csiRetiDeflusso).ExportToFgn();
			}
			else if (text.Equals("ExportCan"))
			{
				(ac.component as csiRetiDeflusso).ExportToCan();
			}
			else if (text.Equals("ExportSQL"))
			{
				// Writes "<model file>.sql", overwriting an existing file; on error a message is
				// shown and the success message is skipped.
				string filenameSql = ac.component.getActiveFileName(0)+".sql";
				try
				{
					ac.component.ExportSQL(File.CreateText(filenameSql), true, true);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Impossibile eseguire l'esportazione: " + ex.Message);
					return;
				}
				MessageBox.Show("Esportazione eseguita con successo in: " + filenameSql);
			}
			else if (text.Equals("ExportMUR"))
			{
				(ac.component as csiEdiMod).ExportEdiMur(Path.ChangeExtension(ac.component.getActiveFileName(0), "mur"));
			}
			else if (text.Equals("ImportMUR"))
			{
				(ac.component as csiEdiMod).ImportEdiMur(Path.ChangeExtension(ac.component.getActiveFileName(0), "mur"));
			}
			else if (text.Equals("NewModel"))
			{
				newModel(ac);
			}
			else if (text.Equals("DemoLimits"))
			{
				if (csiTaskManager.demo && (!object.Equals(ac.component, null)))
					MessageBox.Show(ac.component.getDemoLimits(), "Limiti del modulo");
			}
			else if (text.Equals("OpenModel"))
			{
				cmp = openModel();
			}
			else if (text.Equals("Exit"))
				(csiTaskManager.mainForm as Form).Close();
			else if (text.Equals("Help"))
			{
				string url = csiTaskManager.getAppUrlHelp();
				if (!url.Equals(""))
				{
					url = url.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
					ShowHelp(csiTaskManager.mainForm, null, url);
				}
				else MessageBox.Show("Impossibile mostrare l'help");
			}

			else if (text.Equals("Site"))
			{
				// Opens the product address through the shell only when one is set.
				if ((csiTaskManager.product.url != null) && !csiTaskManager.product.url.Equals(""))
					Process.Start(csiTaskManager.product.url);
			}
			else if (text.Equals("Video"))
            {
				// Opens a fixed page chosen by the product mode; with neither mode set, nothing
				// opens.
				if (csiTaskManager.isEI())
				   Process.Start("https://www.vendor.example/ei2022/content/28-filmati");
				else if (csiTaskManager.isSS())
				   Process.Start("https://www.vendor.example/ps2/content/18-filmati");

			}
			else if (text.Equals("Manual"))
            {
				if (csiTaskManager.isEI())
				   Process.Start("https://www.vendor.example/ei2022/content/31-manuale");
				else if (csiTaskManager.isSS())
				   Process.Start("https://www.vendor.example/ps2/content/21-manuale");

			}
            else if (text.Equals ("Info"))
				info(ac);
			else if (text.Equals("Configure"))
				configure(ac);
			else if (text.Equals("Options"))
				options(ac);
			else if (text.Equals("OpenImage"))
			{
				// An empty name means the dialog was cancelled.
				filename = csiActionCommand.OpenFileDialog(csiTaskManager.last, csiTaskManager.mainForm, "Seleziona l'immagine", "File immagini|*.jpg;*.bmp;*.png", "");
				if (filename != "") ShowImage(csiTaskManager.mainForm, csiTaskManager.last, filename);
			}
			else if (text.Equals("OpenText"))
			{
				filename = csiActionCommand.OpenFileDialog(csiTaskManager.last, csiTaskManager.mainForm, "Seleziona il file", "File di testo|*.txt;*.csv;*.dat;*.cmd|Tutti i files|*.*", "");
				if (filename != "") ShowInternalTextEditor(csiTaskManager.last, filename);
			}
			else if (text.Equals("Publish"))
				publish(ac);
			else if (text.Equals("ArchivioComuni"))
			{
				// Archives open by name and show in a tree view; an archive that does not open
				// shows nothing.
				cmp = csiTaskManager.openArchivio("comuni");
				if (cmp != null)
					csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Comuni");
			}
			else if (text.Equals("ArchivioTipi"))
			{
				cmp = csiTaskManager.openArchivio("tipibase");
				if (cmp != null)
					csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Tipi");
			}
			else if (text.Equals("ArchivioTipologie"))
			{
				cmp = csiTaskManager.openArchivio("tipologie");
				if (cmp != null)
					csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Tipologie");
			}
			else if (text.Equals("ArchivioAnagrafica"))
			{
				cmp = csiTaskManager.openArchivio("anagrafica");
				if (cmp != null)
					csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Anagrafica");
			}
			else if (text.Equals("ArchivioPrezzi"))
			{
				cmp = csiTaskManager.openArchivio("prezzi");
				if (cmp != null)
					csiActionCommand.ShowTreeView(cmp, csiTaskManager.mainForm, "Archivio Prezzi/Materiali");
            }
			else if (text.Equals("ShowStyles"))
			{
				csiActionCommand.ShowListEditor(ac.component, (object)csiTaskManager.mainForm, (int)csiObject.cst.cstEdsStile, "Archivio stili", false);
			}
			else if (text.Equals("ShowTagStyles"))
			{
				csiActionCommand.ShowListEditor(ac.component, (object)csiTaskManager.mainForm, (int)csiObject.cst.cstEdsStileEtichetta, "Archivio stili etichetta", false);
			}
			else if (text.Equals("SelectActivation"))
				selectActivation();
			else if (text.Equals("Activate"))
				standardActivation();
			else if (text.Equals("ActivateFree"))
				freeActivation();
			else if (text.Equals("ActivateSub"))
				subscribeActivation();
			else if (text.Equals("RemoveActivation"))
				removeActivation();

			else if (text.Equals("MainHelp")) showHelp();

			else if (text.Equals("Overlapped")) mainForm.LayoutMdi(MdiLayout.Cascade);
		   	else if (text.Equals("Tiled")) mainForm.LayoutMdi(MdiLayout.TileHorizontal);
			else if (text.Equals("Component.open"))
            {
               // Opens the component named by the menu item's url.
               csiActionCommand.openComponent(ac.component, csiTaskManager.mainForm, ac.menu.url);
            }
			else if (text.Equals("IfcTool"))
				LaunchIfcService(csiTaskManager.cmpResources, "");
			else if (text.Equals("GISTool"))
            {
				// The map tool gets the active model's file name when a model is active, and an
				// empty quoted argument otherwise.
				if (csiTaskManager.activeDomain != null)
					LaunchMAPService(csiTaskManager.cmpResources, csiTaskManager.activeDomain.getActiveFileName (0));
				else
					LaunchMAPService(csiTaskManager.cmpResources, "");
            }
            else if (text.Equals("CADTool"))
				LaunchCADService(csiTaskManager.cmpResources,"");
            else if (text.Equals("EPANETTool"))
                StartEpanet ("");
            else if (text.Equals("SWMMTool"))
                StartSWMM("");
            else if (text.Equals("Save"))
                ac.component.Save();
            else if (text.Equals("SaveAsJson"))
                ac.component.SaveAsJsonByMap();
            else if (text.Equals("SaveAs"))
                saveAs(ac);
            else if (text.Equals("OpenDefault"))
                csiActionCommand.openComponentDefault(ac.component, mainForm);
            else if (text.Equals("SaveAsDefault"))
                csiActionCommand.saveComponentAsDefault(ac.component, mainForm);
            else if (text.Equals("RefreshTree"))
            {
				if (activeView != null)
					activeView.RefreshView();
            }

			else if (text.Equals("List.New"))
			{
				if (activeView is IEdsListView)
					(activeView as IEdsListView).newElement();
			}
			else if (text.Equals("List.Remove"))
			{
				if (activeView is IEdsListView)
				 	(activeView as IEdsListView).removeElement();
			}
			else if (text.Equals("List.Undo"))
			{
				if (activeView is IEdsListView)
					(activeView as IEdsListView).undo();
			}
			else if (text.Equals("List.Redo"))
			{
				if (activeView is IEdsListView)
					(activeView as IEdsListView).redo();
			}
			else if (text.Equals("List.ChangeDefault"))
			{
				ListChangeDefault(ac);
			}

			else if (text.Equals("List.PrintPdf"))
			{
				ListPrintPdf(ac);
			}

			else if (text.Equals("List.PrintDoc"))
			{
				ListPrintDoc(ac);
			}
			else if (text.Equals("List.Help"))
			{
				// Works only from a grid editor, showing help for its current object.
				if (!(activeView is frmDataGridEditor)) return;
				ac.csiObj = (activeView as frmDataGridEditor).csiObj;
				ac.component.showListHelp(ac.csiObj);
			}
			else if (text.Equals("Cad.Tema"))
			{
				if (!Object.Equals(activeView, null))
					(activeView as IEdsCADView).onTema();
			}
			else if (text.Equals("Cad.Stili"))
			{
			}
			else if (text.Equals("Cad.Layers"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).setLayers();
			}
			else if (text.Equals("Cad.PointStyles"))
			{
				if (activeView != null) (activeView as IEdsCADView).setPointStyles();
			}
			else if (text.Equals("Cad.TextStyles"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).setTextStyles();
			}
			else if (text.Equals("Cad.DimStyles"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).setDimStyles();
			}
			else if (text.Equals("Cad.MultilineStyles"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).setMLineStyles();
			}
			else if (text.Equals("Cad.FiltroColore"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).startFilterColor();
			}
			else if (text.Equals("Cad.OSNAP"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).setOSNAP();
			}
			else if (text.Equals("Cad.Position"))
			{
				if (activeView != null) (activeView as IEdsCADView).getPosition();
			}
			else if (text.Equals("Cad.Dist"))
			{
				if (!Object.Equals(activeView, null))	(activeView as IEdsCADView).getDist();
			}
			else if (text.Equals("Cad.VdfCAD"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).viewExternalEditor();
			}
			else if (text.Equals("Cad.Default"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).viewDefaultEditor();
			}
			else if (text.Equals("Cad.First"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).goFirst();
			}
			else if (text.Equals("Cad.Previous"))
			{
				if ((!Object.Equals(activeView, null)))
				{
					// Only the Previous move runs under the wait cursor.
					csiActionCommand.SetWaitOn(ac.component, ac.sender);
					(activeView as IEdsCADView).goPrevious();
					csiActionCommand.SetWaitOff(ac.component, ac.sender);
				}
			}
			else if (text.Equals("Cad.Next"))
			{
				if ((!Object.Equals(activeView, null))) (activeView as IEdsCADView).goNext();
			}
			else if (text.Equals("Cad.Last"))
			{
				if (!Object.Equals(activeView, null)) (activeView as IEdsCADView).goLast();
			}
			else if (text.Equals("Cad.ToogleBackground"))
			{
				if (!Object.Equals(activeView, null)) (activeView as IEdsCADView).toogleBackground();
			}

			else if (text.Equals("Cad.ExportDTM"))
				CadExportDTM(ac);
			else if (text.Equals("Cad.Properties"))
			{
				if (!Object.Equals(activeView, null))
					(activeView as IEdsCADView).changeCADOptions(1);
			}
			else if (text.Equals("Cad.Area") ||
					text.Equals ("Cad.Line") ||
					text.Equals ("Cad.Arc") ||
					text.Equals ("Cad.Circle") ||
					text.Equals ("Cad.Polyline") ||
					text.Equals ("Cad.Ellipse") ||
					text.Equals ("Cad.Rect") ||
					text.Equals ("Cad.Multiline") ||
					text.Equals ("Cad.Insert") ||
					text.Equals ("Cad.XRef") ||
					text.Equals ("Cad.Copy") ||
					text.Equals ("Cad.Cut") ||
					text.Equals ("Cad.Move") ||
					text.Equals ("Cad.Mirror") ||
					text.Equals ("Cad.Array") ||
					text.Equals ("Cad.Divide") ||
					text.Equals ("Cad.Scale") ||
					text.Equals ("Cad.Explode") ||
					text.Equals ("Cad.Extend") ||
					text.Equals ("Cad.Break") ||
					text.Equals ("Cad.Trim") ||
					text.Equals ("Cad.Offset") ||
					text.Equals ("Cad.Image") ||
					text.Equals ("Cad.Text") ||
					text.Equals ("Cad.MText") ||
					text.Equals ("Cad.DimH") ||
					text.Equals ("Cad.DimV") ||
					text.Equals ("Cad.Undo") ||
					text.Equals ("Cad.Redo") ||
					text.Equals ("Cad.DimRotatedHor") ||
					text.Equals ("Cad.DimRotatedVer") ||
					text.Equals ("Cad.BringToFront") ||
					text.Equals ("Cad.SendToBack") ||
					text.Equals ("Cad.XLine"))
				CadCommand(ac);
			else if (text.Equals("Cad.Erase"))
				CadErase(ac);
			else if (text.Equals("Edit.Help"))
				EditHelp(ac);
			else if (text.Equals("Edit.PrintPdf"))
				EditPrintPdf(ac);
			else if (text.Equals("Edit.PrintDoc"))
				EditPrintDoc(ac);
			else if (text.Equals("Edit.ToogleProps"))
				EditToogleProps(ac);
			else if (text.Equals("Cad.ViewProperty"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).viewObjectOption();
			}
			else if (text.Equals("Cad.SelectionProperty"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).viewPropertyObject(false);
			}
			else if (text.Equals("Cad.DataExplorer"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).onDataExplorer();
			}
			else if (text.Equals("Cad.SetBackground"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).setBackground();
			}
			else if (text.Equals("Cad.SetupView"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).changeCADOptions(0);
			}
			else if (text.Equals("Cad.Regen"))
				CadRegen(ac);
			else if (text.Equals("Cad.ZoomW"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).zoom(ZoomMode.window);
			}
			else if (text.Equals("Cad.ZoomE"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).zoom(ZoomMode.extend);
			}
			else if (text.Equals("Cad.ZoomIn"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).zoom(ZoomMode.zin);
			}
			else if (text.Equals("Cad.ZoomOut"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).zoom(ZoomMode.zout);
			}
			else if (text.Equals("Cad.ZoomP"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).zoom(ZoomMode.previous);
			}
			else if (text.Equals("Cad.Pan"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).pan();
			}
			else if (text.Equals("Cad.Print"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).print();
			}
			else if (text.Equals("Cad.Export"))
			{
				if (activeView is IEdsCADView)
					(activeView as IEdsCADView).export();
			}
			else if (text.Equals("Map.ZoomC"))
			{
				if (activeView is IEdsGISView)
					(activeView as IEdsGISView).ZoomToContainer();
			}
			else if (text.Equals("Map.Regen"))
			{
				if (activeView is IEdsGISView)
					(activeView as IEdsGISView).regen();
			}
			else if (text.Equals("Map.ToogleC"))
			{
				if (activeView is IEdsGISView)
					(activeView as IEdsGISView).ToogleContainer();
			}
			else if (text.Equals("Map.ExportToGE"))
			{
				if (activeView is IEdsGISView)
					(activeView as IEdsGISView).ExportToGE();
			}
			else if (text.Equals("Map.SetToContainer"))
			{
				if (activeView is IEdsGISView)
					(activeView as IEdsGISView).SetToContainer();
			}
			else if (text.Equals("Map.ToogleTypeMap"))
			{
				if (activeView is IEdsGISView)
					(activeView as IEdsGISView).onChangeTypeMap();
			}
			else if (text.Equals("linkHelp"))
			{
				// The page is the component's help path joined with the menu item's url.
				ShowHtml(csiTaskManager.mainForm, ac.component, ac.component.getHelpPath() + ac.menu.url);
			}
			else if (text.Equals("OpenArchive"))
				throw new Exception("OpenArchive");
			else if (text.Equals("OpenFile"))
			{
			}
			else if (text.Equals("OpenRecently"))
				OpenRecently(ac);
            else if (text.Equals ("ToogleMDI"))
            {
				if (activeView != null)
                    activeView.ToogleMDI ();
            }
			else if (text.Equals("Cad.ToogleCmdLine"))
			{
				if (!Object.Equals(activeView, null)) (activeView as IEdsCADView).toogleCommandLine();
            }
			else if (text.Equals("Cad.InsertView"))
			{
				if (activeView != null) (activeView as IEdsCADView).insertView();
            }
			else if (text.Equals("Cad.Save"))
			{
				if (activeView != null) (activeView as IEdsCADView).save();
            }
			else if (text.Equals("Cad.SaveAs"))
			{
				if (activeView != null) (activeView as IEdsCADView).saveAs();
            }
			else if (text.Equals("List.Import"))
				ListImport(ac);
			else if (text.Equals("List.Export"))
				ListExport(ac);
			else if (text.Equals("List.Options"))
				ListOptions(ac);
			else if (text.Equals("List.Search"))
				ListSearch(ac);
			else if (text.Equals("List.Up"))
				ListUp(ac);
			else if (text.Equals("List.Down"))
				ListDown(ac);
			else if (text.Equals ("ExportXls"))
				csiActionCommand.exportExcel (ac.component, csiTaskManager.mainForm, 0);
			else if (text.Equals ("ExportIfc"))
				csiActionCommand.exportIfc (ac.component, csiTaskManager.mainForm, 0);
			else if (text.Equals("ImportXls"))
				csiActionCommand.importExcel(ac.component, csiTaskManager.mainForm, 0);
			else if (text.Equals("ExportKml"))
				csiActionCommand.exportKml(ac.component, csiTaskManager.mainForm, 0);
        }
    }

}
