/*
 * Drives the project tree view. Loading the view starts a periodic backup, and closing it stops
 * the backup and tears the component down. Activation events tell the main form to update the tree
 * menus. Tree node commands, user tag strings and default node actions are dispatched to the
 * component, a sub-component or a named object, or they become a command switch. The backup timer
 * is state shared by makeTimer, its tick handler and onCloseView.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;

namespace selbeZa
{
    public class ProjectTreeViewModel
    {
        public csiComponent component = null;
        Timer backupTimer = null;

        public ProjectTreeViewModel(csiComponent component)
        {
            this.component = component;
        }

        /// <summary>
        /// Returns false only when the user cancels. Yes saves first, no discards the changes, and
        /// an unmodified project returns true without asking; an archive gets a prompt that names
        /// it.
        /// </summary>
        public bool checkModified()
        {
            if (component.isModified())
            {
                string msg = "Il progetto è stato modificato. Salvare le modifiche?";
                if (component.isArchivio(""))
                    msg = "L'archivio " + component.tArchivio + " è stato modificato. Salvare le modifiche?";
                string query = csiActionCommand.ShowQueryYesNoCancel(component, this, msg);
                if (query == "yes")
                    component.Save();
                else if (query == "cancel")
                    return false;
            }
            return true;
        }

        public void makeTimer()
        {
            // Any earlier timer is stopped and disposed first, so repeated calls never leave two
            // timers copying the file.
            if (backupTimer != null)
            {
                backupTimer.Stop();
                backupTimer.Dispose();
                backupTimer = null;
            }
            bool bTimer = csiConfig.getValue("Backup.Enable", false);
            int nTimer = csiConfig.getValue("Backup.Interval", 5);
            // The interval is in minutes and must be 1 to 60; the default of 5 gives 300000 ms,
            // and values outside the range leave no timer running.
            if (bTimer && (nTimer > 0) && (nTimer <= 60))
            {
                backupTimer = new Timer();
                backupTimer.Interval = 60000 * nTimer;
                backupTimer.Enabled = true;
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the tick runs off
                // the UI thread.
                backupTimer.Elapsed += new ElapsedEventHandler(backupTimer_Tick);
                backupTimer.Start();
            }
        }

        public void backupTimer_Tick(object sender, EventArgs e)
        {
            // Copies the active file beside itself with .backup appended, e.g. proj.xml to
            // proj.xml.backup, overwriting the previous backup.
            string f = component.getActiveFileName(0);
            string backupFile = f + ".backup";
            System.IO.File.Copy(f, backupFile, true);
        }

        #region MVC

        public void onLoadView(IEdsView view)
        {
            makeTimer();
        }

        public void onCloseView(IEdsView view)
        {
            // The timer is stopped before the component closes, so no tick copies the file after
            // the close.
            if (backupTimer != null)
            {
                backupTimer.Stop();
                backupTimer.Dispose();
                backupTimer = null;
            }
            // The view is unregistered and the component closed and removed from the task manager;
            // only then is the main form told that the tree closed.
            component.delRefView(view);
            component.Close();
            csiTaskManager.RemoveDomain(component);
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("tree.closed", component, view);
        }

        public void onRefreshView(IEdsView view)
        {
            component.LoadXMLIni();
        }

        public void onActivatedView(IEdsView view)
        {
            csiActionCommand.SetActiveDomain(component, view);
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("tree.activate", component, view);
        }

        public void onEnterView(IEdsView view)
        {
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("tree.activate", component, this);
        }

        public void onClosingView(IEdsView view)
        {
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("tree.hide", component, this);
        }

        public bool onActionCommand(string key, csiDataNode csiNode)
        {
            Dictionary<string, csiActionCommand> actions = csiNode.commands;
            csiActionCommand ac;
            // Unknown keys return false. The result is true only when an object runs the action;
            // component-level commands return false even after they run.
            if (actions.TryGetValue(key, out ac))
            {
                csiObject csiObj = null;
                // A non-zero type binds the command to the first object of that type and stores
                // its ID in the command; with no such object nothing runs.
                if (ac.ot_type != 0)
                {
                    csiObj = component.getObject(ac.ot_type, 1);
                    if (csiObj == null) return false;
                    ac.objID = csiObj.ID;
                }
                // The object checks the command first. An allowed check clears messages, runs the
                // action and reports messages prefixed with the bracketed file name and key. A
                // query check runs the action only on yes, and any other result shows the refusal.
                // With ot_type 0 there is no object and nothing runs.
                if (ac.bSend2obj)
                {
                    if (csiObj != null)
                    {
                        csiCheck check = csiObj.CheckAction(ac.cmd);
                        if (check.bResult)
                        {
                            component.clearMessages();
                            csiObj.ExecuteAction(this, ac.cmd, ac.param1, ac.param2, ac.param3);
                            component.checkMessages("[" + component.getActiveFileName(2) + "] " + key);
                            return true;
                        }
                        if (check.bQuery)
                        {
                            if (csiActionCommand.ShowQueryYesNo(component, this, check.status))
                            {
                                csiObj.ExecuteAction(this, ac.cmd, ac.param1, ac.param2, ac.param3);
                                return true;
                            }
                        }
                        else csiActionCommand.ShowMessage(component, this, "Impossibile eseguire il comando: " + check.status);
                    }
                }
                else
                {
                    // Commands below 1000 switch the component to a new command, and higher
                    // numbers are executed directly by the component.
                    if (ac.cmd < 1000)
                    {
                        component.switchCommand(ac);
                    }
                    else component.ExecuteAction(this, ac.cmd);
                }
            }
            return false;
        }

        public void onDefaultActionCommand(csiActionDataNode actionData)
        {
            // Without a prepared command, the action runs on the component with .Documento
            // appended to the third parameter.
            if (actionData.ac == null)
                component.ExecuteAction(this, actionData.action, actionData.param1, actionData.param2, actionData.param3 + ".Documento");
            else
                component.switchCommand(actionData.ac);
        }

        public void onUserActionCommand(string tagContext)
        {
            string s = tagContext;
            // The tag is [owner.]cmd;type;id;filter, e.g. "Sub.12;3;45;abc" gives owner Sub,
            // command 12, type 3, id 45 and filter abc. Missing trailing parts stay 0 or empty,
            // and non-numeric parts throw.
            string[] roots = s.Split(';');

            int nCmd = 0;
            int nOType = 0;
            int nObjID = 0;
            string owner = "";
            string nameFilter = "";

            if (roots.Length > 0)
            {
                // Only the first dot separates the owner from the command, and Split always yields
                // at least one part.
                int n1 = roots[0].IndexOf('.');
                if (n1 > -1)
                {
                    owner = roots[0].Substring(0, n1);
                    nCmd = Convert.ToInt32(roots[0].Substring(n1 + 1, roots[0].Length - n1 - 1));
                }
                else
                    nCmd = Convert.ToInt32(roots[0]);
            }
            if (roots.Length > 1) nOType = Convert.ToInt32(roots[1]);
            if (roots.Length > 2) nObjID = Convert.ToInt32(roots[2]);
            if (roots.Length > 3) nameFilter = roots[3];

            if (owner.Equals(""))
                component.ExecuteAction(this, nCmd, nOType, nObjID, nameFilter);
            else
            {
                // A plain owner name reaches every non-null sub-component with that name. An owner
                // starting with @ names an object, e.g. "@Foo.7" sends command 7 to the object
                // named Foo, and an unknown name is ignored.
                if (!owner.StartsWith("@"))
                {
                    foreach (ISubComponent subComp in component.subComponents)
                        if (subComp != null)
                            if (subComp.getObjectName().Equals(owner))
                                subComp.ExecuteAction(this, nCmd, nOType, nObjID, nameFilter);
                }
                // inviare a oggetto tramite nome
                else
                {
                    string ownerObj = owner.Substring(1);
                    csiObject csiObj = component.getCsiObjectByName(ownerObj);
                    if (csiObj != null)
                        csiObj.ExecuteAction(this, nCmd, nOType, nObjID, nameFilter);
                }
            }
        }

        public void onDefaultActionCommand(csiDataNode csiNode)
        {
            // The node's first default action wins, and the node's file name is appended to its
            // third parameter after a dot.
            if (csiNode.defaultActions.Count > 0)
            {
                //is Branch
                csiActionDataNode actionData = csiNode.defaultActions[0];
                if (actionData.ac == null)
                    component.ExecuteAction(this, actionData.action, actionData.param1, actionData.param2, actionData.param3 + "." + actionData.filename);
                else
                {
                    component.switchCommand(actionData.ac);
                }
            }
            else if (csiNode.ot_type != 0 && csiNode.tipo != 11 /*oggetto normale*/)
            {
                int count = component.getDataCount(csiNode.ot_type);
                if (count > 0)
                {
                    csiObject csiObj = component.getObject(csiNode.ot_type, 1);
                    if (!Object.Equals(csiObj, null))
                        component.ExecuteAction(this, csiNode.action, csiNode.ot_type, csiObj.ID, csiNode.caption);
                    else
                        component.ExecuteAction(this, csiNode.action, csiNode.ot_type, 0, csiNode.caption);
                }
                else
                    component.ExecuteAction(this, csiNode.action, csiNode.ot_type, 0, csiNode.caption);
            }
            else
            {
                // Untyped nodes and document nodes are dispatched by tipo; cases 11, 18 and 19
                // join the file name and caption with a dot.
                switch (csiNode.tipo)
                {
                    case 7:	//oggetto speciale del programma es. Stampati
                        component.ExecuteAction(this, csiNode.action, 0, 0, csiNode.filename);
                        break;
                    case 11://oggetto speciale documento
                        component.ExecuteAction(this, csiNode.action, csiNode.ot_type, 0, csiNode.filename + "." + csiNode.caption);
                        break;
                    case 12://visualizzazione guida
                        // A filename starting with http opens as given; otherwise the page is
                        // built from the product help path, the file name and .html, and nothing
                        // opens without a product.
                        if (csiNode.filename.StartsWith("http")) csiActionCommand.ShowHelp(component, this, csiNode.filename);
                        else
                        {
                            if (component.product != null)
                                csiActionCommand.ShowHelp(component, this, component.product.getUrlHelpPath() + csiNode.filename + ".html");
                        }
                        break;
                    case 13:  //visualizzazione foglio di stile xml (primo file di tipo foglio stile definito nel config)
                        component.ExecuteAction(this, csiNode.action, 0, 0, csiNode.filename);
                        break;
                    case 17:  //visualizzazione filepath
                        if (csiNode.filename.StartsWith("http")) csiActionCommand.ShowHelp(component, this, csiNode.filename);
                        else
                            component.ExecuteAction(this, csiNode.action, 0, 0, csiNode.filename);
                        break;
                    case 18:  //prezzario
                        component.ExecuteAction(this, csiNode.action, csiNode.ot_type, 0, csiNode.filename + "." + csiNode.caption);
                        break;
                    case 19:  //voci analisi
                        component.ExecuteAction(this, csiNode.action, csiNode.ot_type, 0, csiNode.filename + "." + csiNode.caption);
                        break;
                    case 20:	//editor computo xls
                        // Path.ChangeExtension replaces or adds the extension, e.g.
                        // c:\data\job.cmp becomes c:\data\job.xls.
                        component.ExecuteAction(this, csiNode.action, csiNode.ot_type, 0, Path.ChangeExtension(csiNode.filename, "xls"));
                        break;
                    default:
                        // Any other tipo runs the action with only the caption.
                        component.ExecuteAction(this, csiNode.action, 0, 0, csiNode.caption);
                        break;
                }
            }
        }
        #endregion
    }
}
