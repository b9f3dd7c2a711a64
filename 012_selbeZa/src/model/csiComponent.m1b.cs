// csiComponent for the data views (list, property sheet, tree): moving through the objects of a type, what the user
// may do with a type, statistics of a variable, association types, logical positions and view refreshes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The kinds of views (IEdsView.getTypeView).</summary>
        public enum eViewEditor { eVE_TreeView = 0, eVE_CAD = 1, eVE_DataEditor = 2, eVE_DataList = 3 }

        /// <summary>True while the component's data is kept in step with an outside event hub (none in this build runs).</summary>
        public bool bEvHubRun = false;

        /// <summary>Off while a view changes many rows at once (filter, sort, columns); back on afterwards.</summary>
        public bool bSyncronize = true;

        public void setSyncronize(bool bSyncronize) { this.bSyncronize = bSyncronize; }

        public csiObject getObject(int ot_type, string var, string value, bool bInit)
        {
            List<int> ids = findIDs(ot_type, var, value, null, null);
            return ids.Count > 0 ? getObject(ot_type, ids[0], bInit) : null;
        }

        /// <summary>
        /// The type's default object (the one new objects copy): the one set with setDefaultObject, else a new
        /// object of the type with its defaults, which becomes the default; null for a type not registered.
        /// </summary>
        public csiObject getDefaultObject2(int ot_type)
        {
            csiObject o;
            if (defaultObjects.TryGetValue(ot_type, out o)) return o;
            o = getObject(ot_type, 0);
            if (o == null) return null;
            o.createDataRow(true);
            o.setDefault();
            defaultObjects[ot_type] = o;
            return o;
        }

        /// <summary>The row of the object with that ID, null when there is none.</summary>
        public csiDataRow getCsiDataRow(int ot_type, int ID)
        {
            DataTable t = getDataTable(ot_type);
            return ID < 1 || ID > t.Rows.Count ? null : new csiDataRow(t.Rows[ID - 1]);
        }

        /// <summary>Makes current the object of the type whose key variable (Nome, ...) has the value.</summary>
        public void setCurrentObjectByName(int ot_type, string name)
        {
            csiObject tmpl = getObject(ot_type, 0);
            if (tmpl == null) return;
            List<int> ids = findIDs(ot_type, tmpl.getPropKeyName(), name, null, null);
            if (ids.Count > 0) setCurrentObject(ot_type, ids[0]);
        }

        #region Navigation (IDs run 1..getDataCount)
        /// <summary>The position (1-based) of the object with that ID among the objects of the type, 0 when there is none.</summary>
        public int getIndexObject(int ot_type, int objID)
        {
            DataTable t = getDataTable(ot_type);
            for (int i = 0; i < t.Rows.Count; i++)
                if (Convert.ToString(t.Rows[i]["ID"]) == objID.ToString()) return i + 1;
            return 0;
        }

        public int getFirstObject(int ot_type) { return getDataCount(ot_type) > 0 ? 1 : 0; }

        public int getLastObject(int ot_type) { return getDataCount(ot_type); }

        /// <summary>The ID after objID; the last stays on itself.</summary>
        public int getNextObject(int ot_type, int objID) { return Math.Min(objID + 1, getDataCount(ot_type)); }

        /// <summary>The ID before objID; the first stays on itself.</summary>
        public int getPreviousObject(int ot_type, int objID) { return Math.Max(objID - 1, getFirstObject(ot_type)); }
        #endregion

        #region What the user may do with a type
        /// <summary>False when the type has reached the number of objects the model may hold.</summary>
        public bool canInsertNewObject(int ot_type)
        {
            int max = getNumMaxObjects(ot_type);
            return max < 0 || getDataCount(ot_type) < max;
        }

        /// <summary>A type of one single object (the model's settings, ...) keeps it.</summary>
        public bool canDeleteObject(int ot_type)
        {
            csiObject tmpl = getObject(ot_type, 0);
            return tmpl == null || !tmpl.isSingle();
        }

        /// <summary>Objects of the types this component registers may be modified here.</summary>
        public bool canModifyObject(int ot_type) { return registered.ContainsKey(ot_type); }

        /// <summary>
        /// The component's check before removing an object: objects linked to it (their Link is its link) ask the user.
        /// </summary>
        public csiCheck canRemove(csiObject obj)
        {
            string link = obj.getLink();
            int n = 0;
            foreach (int t in registered.Keys)
                n += getDataCount(t, "Link", link);
            if (n == 0) return csiCheck.getTrue();
            csiCheck c = csiCheck.getFalse("All'elemento " + obj.getName() + " sono collegati " + n + " elementi. Eliminare comunque?");
            c.bQuery = true;
            return c;
        }

        /// <summary>Sets the flag Disabilitato of every object of the type.</summary>
        public void disableList(int ot_type, bool bDisabled)
        {
            foreach (csiObject o in getObjects(ot_type)) o.setVar("Disabilitato", bDisabled);
            bModified = true;
        }

        /// <summary>Tables read from an outside database: none in this build, every type lives in the model.</summary>
        public bool IsExtDBTable(int ot_type) { return false; }

        /// <summary>Reads again a table kept in an outside database (IsExtDBTable); a model table has nothing to reload.</summary>
        public void RefreshExtTable(int ot_type) { }
        #endregion

        /// <summary>
        /// Numbers the logical positions (Pos) of the objects matching the filter 1..n in their present order, so that
        /// moving one up or down swaps two distinct values.
        /// </summary>
        public void initLogicalPos(int ot_type, string filter)
        {
            DataTable t = getDataTable(ot_type);
            if (!t.Columns.Contains("Pos")) t.Columns.Add("Pos", typeof(double));
            DataRow[] rows = t.Select(filter ?? "", "Pos ASC");
            for (int i = 0; i < rows.Length; i++) rows[i]["Pos"] = i + 1;
        }

        #region Statistics
        /// <summary>Number, sum and mean of the variable over the objects of the type.</summary>
        public double[] getStatisticData(int ot_type, string var)
        {
            return statistic(getObjects(ot_type), var);
        }

        /// <summary>Number, sum and mean of the variable over the objects of a named selection ("type.ID" entries).</summary>
        public double[] getStatisticSelection(string selection, string var)
        {
            List<csiObject> objs = new List<csiObject>();
            List<string> sel;
            if (selections.TryGetValue(selection, out sel))
                foreach (string s in sel)
                {
                    string[] p = s.Split('.');
                    csiObject o = getObject(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]));
                    if (o != null) objs.Add(o);
                }
            return statistic(objs.ToArray(), var);
        }

        static double[] statistic(csiObject[] objs, string var)
        {
            double sum = objs.Sum(o => o.getVarD(var));
            return new double[] { objs.Length, sum, objs.Length > 0 ? sum / objs.Length : 0 };
        }
        #endregion

        /// <summary>The unit of measure a property shows in the system the program uses (0 SI).</summary>
        public uSdM getPropertyFormat(csiObject obj, string name)
        {
            return obj.getSdM(name, 0);
        }

        /// <summary>The object's check; "OK" when it passes.</summary>
        public string testObjStandard(csiObject obj)
        {
            csiCheck c = obj.getCheck(csiObject.checkMode.input);
            return c != null && !c.bResult ? obj.objectName() + "." + obj.ID + ": " + c.status : "OK";
        }

        /// <summary>The report template of a list (output\&lt;model ext&gt;\&lt;object&gt;.ListTemplate.&lt;mode&gt;.docx); "" when there is none.</summary>
        public string getDataListTemplateFilename(csiObject obj, int mode)
        {
            string f = getOutputPath() + getModelExt().TrimStart('.') + "\\" + obj.objectName() + ".ListTemplate." + mode + ".docx";
            return System.IO.File.Exists(f) ? f : "";
        }

        /// <summary>Opens the help of the object's list (help\&lt;object&gt;.list.html), else the object's own help.</summary>
        public void showListHelp(csiObject obj)
        {
            if (obj == null) return;
            string f = createHelpObject(obj, "list");
            if (f.Equals("")) f = createHelpObject(obj, "object");
            if (!f.Equals("")) new csiActionCommand(this, csiTaskManager.mainForm).ShowHelp(f);
        }

        /// <summary>The application object named by a command's action_app: the first object of the registered type of that name.</summary>
        public csiObject getApp(string name)
        {
            int t = getCsiTypeByName(name);
            return t > 0 && getDataCount(t) > 0 ? getObject(t, 1) : null;
        }

        /// <summary>Makes the view the active one of the program.</summary>
        public void ActivateView(IEdsView view)
        {
            addRefView(view);
            csiTaskManager.activeView = view;
        }

        /// <summary>
        /// Refreshes the views showing the component after the object changed: the drawings when the change
        /// redraws 2D or 3D, the others (lists, sheets, trees) when it touches the extensions; bAll refreshes every view.
        /// </summary>
        public void UpdateViews(csiObject obj, csiRefreshMode mode, bool bAll)
        {
            bool draw = mode != null && (mode.bDraw2D || mode.bDraw3D);
            bool ext = mode != null && mode.bExtension;
            foreach (IEdsView v in views.ToArray())
            {
                if (bAll || (v is IEdsDrawView ? draw : ext)) v.RefreshView(obj);
            }
        }

        public virtual csiMenu[] getImportTask() { return new csiMenu[0]; }

        /// <summary>The status line of the model: what its subcomponents report, joined by " - ".</summary>
        public string getStatusInfo()
        {
            return string.Join(" - ", subComponents.Where(sc => sc != null).Select(sc => sc.getStatusInfo()).Where(s => !string.IsNullOrEmpty(s)));
        }

        #region Association types
        /// <summary>
        /// The association types (objects of the registered type TipoAssociazione: Nome, Descrizione, Classe1, Classe2)
        /// whose field (Classe1 or Classe2) names the class.
        /// </summary>
        public csiObject[] getTipoAssociazioni(string className, string field)
        {
            int t = getCsiTypeByName("TipoAssociazione");
            if (t <= 0) return new csiObject[0];
            return getObjects(t).Where(o => o.getVarS(field) == className).ToArray();
        }

        /// <summary>
        /// Runs the association type named key on the object: the user picks an object of the type's Classe2 and an
        /// association (type 162) from the object to the picked one is added.
        /// </summary>
        public void executeTipoAssociatione(csiObject obj, string key)
        {
            int t = getCsiTypeByName("TipoAssociazione");
            if (t <= 0) return;
            csiObject tipo = getObject(t, "Nome", key);
            if (tipo == null) return;
            int t2 = getCsiTypeByName(tipo.getVarS("Classe2"));
            if (t2 <= 0) return;
            csiObject other = csiActionCommand.SelectByListEditor(this, csiTaskManager.mainForm, "Seleziona da lista", t2, "", true);
            if (other == null) return;
            csiAssociazione a = addAssociazione(obj.getLinkName(), key, other.getLinkName());
            a.Descrizione1 = obj.getTooltip(null);
            a.Descrizione2 = other.getTooltip(null);
        }
        #endregion
    }
}
