/*
 * Builds the list view's action menu from the selected object's commands and hands control to a
 * child list. makeActionCommands clears the shared list-command menu and keeps only commands that
 * fit the data list and the selection count. It nests grouped commands under one submenu per group
 * and then tells the main form to refresh its list commands. childListComponent turns a dotted tag
 * into a new command and switches the component to it.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class DataListViewModel
    {
        public csiComponent component = null;
        public csiUndoList undoList = null;
        public int ot_type = 0;
        public csiDataListInfo objDataListInfo = null;

        public DataListViewModel(csiComponent component, int ot_type)
        {
            this.component = component;
            this.ot_type = ot_type;
            undoList = new csiUndoList(component, 10);
        }

        public void makeActionCommands(csiObject csiObj, int selectedCount)
        {
            // With a null object the menu keeps its previous items, but the main form is still
            // told to update.
            if (csiObj != null)
            {
                csiTaskManager.menu.mnuListCmd.items.Clear();
                Dictionary<string, csiActionCommand> commands = csiObj.getCommands();
                if (commands != null)
                {
                    if (commands.Count > 0)
                    {
                        List<csiMenu> groups = new List<csiMenu>();
                        foreach (var ac in commands.Values)
                        {
                            // A command is kept only if it is flagged for the data list, allows
                            // several objects when more than one is selected, and allows no object
                            // when nothing is selected; e.g. selectedCount 0 with bNoObjAction
                            // false drops it.
                            if (ac.bDataListView == false) continue;

                            if ((!ac.bMultipleAction) && (selectedCount > 1)) continue;
                            if ((selectedCount == 0) && (!ac.bNoObjAction)) continue;

                            ImageSource src = new ImageSource(ac.icon.ToString());
                            // Ungrouped commands go into the menu in dictionary order, while each
                            // group submenu is added after them, in order of first appearance, and
                            // carries the icon of its first command.
                            if (ac.menu_group == "")
                                csiTaskManager.menu.mnuListCmd.items.Add(new csiMenu(ac.title, "ListAction." + ac.title, src));
                            else
                            {
                                csiMenu mnu = groups.Find(g => g.text == ac.menu_group);
                                if (mnu != null)
                                {
                                    mnu.items.Add(new csiMenu(ac.title, "ListAction." + ac.title, src));
                                }
                                else
                                {
                                    mnu = new csiMenu(ac.menu_group, "0", src);
                                    mnu.items.Add(new csiMenu(ac.title, "ListAction." + ac.title, src));
                                    groups.Add(mnu);
                                }
                            }
                        }
                        foreach (csiMenu mnu in groups)
                            csiTaskManager.menu.mnuListCmd.items.Add(mnu);
                    }
                }
            }
            (csiTaskManager.mainForm as ICsiMenu).updateMenu("list.commands", component, this);
        }

        public void childListComponent(csiObject csiObj, string tag, bool bRO)
        {
            // The tag is type and title joined by a dot, e.g. "5.Items" gives ot_type 5 and title
            // Items; a tag without a dot or with a non-numeric type throws.
            string[] roots = tag.Split('.');
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = Convert.ToInt32(roots[0]);
            ac.title = roots[1];
            ac.bRO = bRO;
            // The current object is set before the switch so the new command sees it; the position
            // passed is one more than csiObj.index.
            component.setCurrentObject(csiObj.csiType(), csiObj.index + 1);
            component.switchCommand(ac);
        }

        #region MVC

        public void onLoadView(IEdsView view)
        {
        }

        public void onCloseView(IEdsView view)
        {
        }

        public void onRefreshView(IEdsView view)
        {
        }

        public void onActivatedView(IEdsView view)
        {
        }

        public void onEnterView(IEdsView view)
        {
        }

        public void onClosingView(IEdsView view)
        {
        }

        #endregion
    }
}
