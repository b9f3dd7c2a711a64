// One open model: its objects by type and ID, their tables, messages, paths, loading and saving.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace selbeZa
{
    public partial class csiComponent
    {
        public delegate Dictionary<string, string> handleCommandFunction(csiActionCommand action);

        // The table, inside the model file, that says which module wrote it and where its archives are.
        const string FILE_TABLE = "csiFile";

        public static bool bLoading = false;

        public string edsPath;
        public string tArchivio = "";
        public string FileName = "";
        public string AppName = "";
        public string DocumentAuthor = "";
        public csiProductInfo product;
        public bool bDebugMode;
        public bool bTesting;
        public bool bConsole;

        public handleCommandFunction handleCommandGIS;
        public handleCommandFunction handleCommandBIM;
        public handleCommandFunction handleCommandBridge;

        public List<csiComponent> components = new List<csiComponent>();

        public csiComponent cmpComuni;
        public csiComponent cmpTipiBase;
        public csiComponent cmpTipologie;
        public csiComponent cmpAnagrafica;
        public csiComponent cmpPrezzi;
        public csiComponent cmpTerritorio;
        public int dbmTipologie;
        public int dbmAnagrafica;
        public int dbmPrezzi;

        public List<csiObjectMsgLink> messages = new List<csiObjectMsgLink>();
        public List<csiObjectMsgLink> warnings = new List<csiObjectMsgLink>();
        public object wizardData;

        public int executeProcess;
        public string executeProcessLabel = "";
        public int printProcess;
        public string printProcessLabel = "";

        readonly Dictionary<int, csiObject> registered = new Dictionary<int, csiObject>();
        readonly Dictionary<int, List<csiObjectAccess>> accessLists = new Dictionary<int, List<csiObjectAccess>>();
        readonly Dictionary<int, csiObject> defaultObjects = new Dictionary<int, csiObject>();
        readonly Dictionary<int, int> currentObjects = new Dictionary<int, int>();
        csiFileInfo fileInfo = new csiFileInfo();
        bool bModified;
        int rootImage;

        List<csiDataNode> dataNodes = new List<csiDataNode>();
        csiDataNode mainNode = new csiDataNode();
        int treeViewsCount;
        string iniFile = "", iniSection = "", iniExt = "";

        public csiComponent(string path) : this(path, "") { }

        public csiComponent(string path, string name)
        {
            edsPath = path;
            tArchivio = name ?? "";
            initDemoParameters();
        }

        #region Identita' del modulo (sovrascritti dai moduli)
        public virtual string getVersion() { return "1.0"; }
        public virtual string getInfo() { return "Archivio"; }
        public virtual int getCodeApp() { return 0; }
        public virtual string getDriverName() { return "Library"; }
        public virtual int getRootImage() { return rootImage; }
        public void setRootImage(int image) { rootImage = image; }
        public virtual csiObject getMainObject() { return null; }
        public bool isArchivio(string tipo)
        {
            return !tArchivio.Equals("") && (tipo.Equals("") || tArchivio.Equals(tipo));
        }
        #endregion

        #region Registrazione dei tipi
        public virtual void registerObjects() { }

        public void registerObject(csiObject obj)
        {
            registered[obj.csiType()] = obj;
        }

        /// <summary>
        /// Registers the class selbeZa.typename (it needs a constructor taking the component). False if there is none.
        /// </summary>
        /// <summary>The names of the registered object classes (mode 1: the model's elements, as a view lists them).</summary>
        public string[] getRegisters(int mode)
        {
            return registered.Values.Select(o => o.objectName()).ToArray();
        }

        public bool registerObject(string typename, bool bSingle)
        {
            Type t = Type.GetType("selbeZa." + typename, false);
            if (t == null || !typeof(csiObject).IsAssignableFrom(t)) return false;
            registerObject((csiObject)Activator.CreateInstance(t, this));
            return true;
        }

        public int getCsiTypeByName(string typename)
        {
            foreach (KeyValuePair<int, csiObject> r in registered)
                if (r.Value.GetType().Name.Equals(typename) || r.Value.objectName().Equals(typename)) return r.Key;
            return 0;
        }

        public virtual void createDataSet()
        {
            foreach (int t in registered.Keys)
                getDataTable(t);
        }

        public DataSet getDataSet() { return data; }
        #endregion

        #region Oggetti per tipo e ID
        /// <summary>
        /// A new instance of the registered class of the type, on the object with that ID (0: a template with no row yet).
        /// </summary>
        public virtual csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject proto;
            if (!registered.TryGetValue(ot_type, out proto)) return null;
            Type t = proto.GetType();
            csiObject obj;
            ConstructorInfo c3 = t.GetConstructor(new Type[] { typeof(csiComponent), typeof(int), typeof(bool) });
            if (c3 != null) obj = (csiObject)c3.Invoke(new object[] { this, index, bInit });
            else obj = (csiObject)Activator.CreateInstance(t, this, index);
            return obj;
        }

        /// <summary>
        /// The object with that ID (IDs run 1..getDataCount), null if there is none; ID 0 gives a template.
        /// </summary>
        public virtual csiObject getObject(int ot_type, int index)
        {
            if (index < 0 || index > getDataCount(ot_type)) return null;
            return getObject(ot_type, index, true);
        }

        public csiObject getObject(int ot_type)
        {
            return getObject(ot_type, 0);
        }

        public csiObject getObject(int ot_type, string var, string value)
        {
            List<int> ids = findIDs(ot_type, var, value, null, null);
            return ids.Count > 0 ? getObject(ot_type, ids[0]) : null;
        }

        /// <summary>
        /// The values of the variable over the objects of the type (those whose filterVar equals filterValue), with
        /// "(non assegnato)" first when bNone.
        /// </summary>
        public string[] fillStringList(string[] list, int ot_type, string var, string filterVar, string filterValue, bool bNone)
        {
            List<string> l = new List<string>();
            if (bNone) l.Add("(non assegnato)");
            DataTable t = getDataTable(ot_type);
            if (t.Columns.Contains(var))
                foreach (DataRow r in t.Rows)
                    if (filterVar.Equals("") || (t.Columns.Contains(filterVar) && Convert.ToString(r[filterVar]).Equals(filterValue)))
                        l.Add(Convert.ToString(r[var]));
            return l.ToArray();
        }

        public string[] fillStringList(string[] list, int ot_type, string var, bool bNone)
        {
            return fillStringList(list, ot_type, var, "", "", bNone);
        }

        /// <summary>The link names ("Object.Name") of the objects of those types, for a pick-list.</summary>
        public string[] fillLinkNameList(int[] types, bool bNone)
        {
            List<string> l = new List<string>();
            if (bNone) l.Add("(non assegnato)");
            foreach (int t in types)
                foreach (csiObject o in getObjects(t))
                    l.Add(o.getLinkName());
            return l.ToArray();
        }

        /// <summary>
        /// The first typology for the elements of that type (in that archive category, when given and recorded), from this
        /// model or else the typologies archive; with none, a blank typology (no name).
        /// </summary>
        public csiTipologia getFirstTipologia(int ot_type, string categoria)
        {
            csiObject proto;
            if (!registered.TryGetValue(ot_type, out proto)) return new csiTipologia(this);
            foreach (csiComponent c in new[] { this, cmpTipologie })
            {
                if (c == null) continue;
                foreach (csiObject o in c.getObjects((int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA))
                    if (o.getVarS("Elemento") == proto.objectName() && (categoria == "" || o.getVar("Categoria") == null || o.getVarS("Categoria").StartsWith(categoria)))
                        return o as csiTipologia;
            }
            return new csiTipologia(this);
        }

        public csiTipologia getDefaultTipologia(int ot_type) { return getFirstTipologia(ot_type, ""); }

        /// <summary>The model's site (type 255: one object, made when missing).</summary>
        public csiObject getSito()
        {
            checkSingleObj(255);
            return getObject(255, 1);
        }

        /// <summary>The municipality of the model's site, from this model or else the municipalities archive; null when not found.</summary>
        public csiComune getComune()
        {
            csiObject sito = getSito();
            if (sito == null) return null;
            foreach (csiComponent c in new[] { this, cmpComuni })
            {
                csiComune k = c == null ? null : c.getObject(108, "Nome", sito.getVarS("Comune")) as csiComune;
                if (k != null) return k;
            }
            return null;
        }

        public csiObject[] getObjects(int ot_type)
        {
            int n = getDataCount(ot_type);
            csiObject[] objs = new csiObject[n];
            for (int i = 1; i <= n; i++)
                objs[i - 1] = getObject(ot_type, i);
            return objs;
        }

        /// <summary>
        /// The objects whose rows match a DataTable filter expression, in the given sort order; null when the filter or
        /// the order names a variable the type's table does not hold (no object of the type has it here: callers then
        /// look in the archive).
        /// </summary>
        public csiObject[] getObjectsFS(int ot_type, string filter, string sort)
        {
            DataTable t = getDataTable(ot_type);
            DataRow[] rows;
            try { rows = t.Select(filter, sort); }
            catch (Exception e) when (e is EvaluateException || e is IndexOutOfRangeException) { return null; }
            csiObject[] objs = new csiObject[rows.Length];
            for (int i = 0; i < rows.Length; i++)
                objs[i] = getObject(ot_type, t.Rows.IndexOf(rows[i]) + 1);
            return objs;
        }

        public int getDataCount(int ot_type)
        {
            return getDataTable(ot_type).Rows.Count;
        }

        public int getDataCount(int ot_type, string var, string value)
        {
            return findIDs(ot_type, var, value, null, null).Count;
        }

        /// <summary>
        /// Gives the object the next ID of its type and adds its row to the type's table; true when it is added.
        /// </summary>
        public bool addNewObject(csiObject obj)
        {
            if (obj.row == null) obj.createDataRow();
            DataTable t = getDataTable(obj.csiType());
            int id = t.Rows.Count + 1;
            if (obj.row.RowState == DataRowState.Detached) t.Rows.Add(obj.row);
            obj.row["ID"] = id;
            obj.index = id - 1;
            bModified = true;
            return true;
        }

        /// <summary>
        /// Removes the object; the IDs of the objects after it move down by one, so IDs stay 1..n.
        /// </summary>
        public void removeObject(int ot_type, int ID)
        {
            DataTable t = getDataTable(ot_type);
            if (ID < 1 || ID > t.Rows.Count) return;
            t.Rows.RemoveAt(ID - 1);
            for (int i = ID - 1; i < t.Rows.Count; i++)
                t.Rows[i]["ID"] = i + 1;
            bModified = true;
        }

        public void clearData(int ot_type)
        {
            getDataTable(ot_type).Rows.Clear();
            bModified = true;
        }

        /// <summary>
        /// Creates the single object of the type when the model has none.
        /// </summary>
        public void checkSingleObj(int ot_type)
        {
            if (getDataCount(ot_type) > 0) return;
            csiObject obj = getObject(ot_type, 0);
            if (obj == null) return;
            obj.createDataRow();
            obj.init();
            obj.setDefault();
            addNewObject(obj);
        }

        public csiObject getCsiObjectByName(string name)
        {
            foreach (int t in registered.Keys)
            {
                if (registered[t].GetType().Name.Equals(name))
                    return getDataCount(t) > 0 ? getObject(t, 1) : registered[t];
                csiObject o = getObject(t, "Nome", name);
                if (o != null) return o;
            }
            return null;
        }

        /// <summary>
        /// The first free name prefix+n among the objects of the type ("Nome" variable).
        /// </summary>
        public string getNextName(int ot_type, string prefix)
        {
            int n = getDataCount(ot_type) + 1;
            while (getDataCount(ot_type, "Nome", prefix + n.ToString()) > 0) n++;
            return prefix + n.ToString();
        }

        public void setDefaultObject(csiObject obj) { defaultObjects[obj.csiType()] = obj; }

        public void setCurrentObject(int ot_type, int index) { currentObjects[ot_type] = index; }

        /// <summary>The ID of the type's current object; 0 when none is current.</summary>
        public int getCurrentObject(int ot_type)
        {
            int i;
            return currentObjects.TryGetValue(ot_type, out i) ? i : 0;
        }

        public List<csiObjectAccess> getAccessList(int ot_type)
        {
            List<csiObjectAccess> l;
            if (!accessLists.TryGetValue(ot_type, out l))
            {
                l = new List<csiObjectAccess>();
                accessLists[ot_type] = l;
            }
            return l;
        }

        public List<csiObjectAccess> getAccessObject(int ot_type) { return getAccessList(ot_type); }

        /// <summary>
        /// Adds the access entry, or replaces the entry for the same type.
        /// </summary>
        public void checkObjectAccessList(List<csiObjectAccess> l, csiObjectAccess a)
        {
            l.RemoveAll(x => x.ot_type == a.ot_type);
            l.Add(a);
        }

        public void checkAccessList(int ot_type, List<csiObjectAccess> l) { accessLists[ot_type] = l; }
        #endregion

        #region Comandi e azioni
        public virtual void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            subComponentsExecuteAction(sender, action, param1, param2, param3);
        }

        partial void subComponentsExecuteAction(object sender, int action, int param1, int param2, string param3);
        partial void subComponentsOnLoad(bool bNew);

        public void ExecuteAction(object sender, int action)
        {
            ExecuteAction(sender, action, 0, 0, "");
        }

        public Dictionary<string, string> switchCommand(csiActionCommand ac)
        {
            if (handleCommand == null) return null;
            return handleCommand(ac);
        }

        public virtual void onLoad(bool bNew)
        {
            subComponentsOnLoad(bNew);
        }

        public void startWorkflow() { }

        public static void loadLimits() { }

        /// <summary>
        /// The title under which the command with that number is listed, "" when there is none. Only commands sent back to the
        /// object (bSend2obj) reach ExecuteAction, so they come first: their numbers may equal those of the manager's own commands.
        /// </summary>
        public string getCommandKey(Dictionary<string, csiActionCommand> commands, int action)
        {
            foreach (KeyValuePair<string, csiActionCommand> c in commands.OrderBy(c => c.Value == null || !c.Value.bSend2obj))
                if (c.Value != null && c.Value.cmd == action) return c.Key;
            return "";
        }

        public virtual int getMaxElementiDemo(int ot_type) { return -1; }

        /// <summary>
        /// The help page of the object for a view kind ("object", "edit", "list"): EdsDIR\help\objectName.kind.html, "" if absent.
        /// </summary>
        public string createHelpObject(csiObject obj, string kind)
        {
            string f = edsPath + "\\help\\" + obj.objectName() + "." + kind + ".html";
            return File.Exists(f) ? f : "";
        }

        /// <summary>
        /// Checks every object of the model; one line per object that fails, "OK" when none does.
        /// </summary>
        public string testStandard()
        {
            string r = "";
            foreach (int t in registered.Keys)
                foreach (csiObject o in getObjects(t))
                {
                    csiCheck c = o.getCheck(csiObject.checkMode.input);
                    if (c != null && !c.bResult) r += o.objectName() + "." + o.ID + ": " + c.status + "\r\n";
                }
            return r.Equals("") ? "OK\r\n" : r;
        }
        #endregion

        #region Messaggi
        public void addMessage(csiObjectMsgLink msg)
        {
            msg.component = this;
            messages.Add(msg);
        }

        public void addMessage(string msg) { addMessage(new csiObjectMsgLink(msg)); }

        void addMessage(string msg, csiObjectMsgLink.Tipo tipo)
        {
            csiObjectMsgLink m = new csiObjectMsgLink(msg);
            m.tipo = tipo;
            addMessage(m);
        }

        public void addCommentMessage(string msg) { addMessage(msg, csiObjectMsgLink.Tipo.comment); }
        public void addError(string msg) { addMessage(msg, csiObjectMsgLink.Tipo.error); }
        public void addWarning(string msg) { addMessage(msg, csiObjectMsgLink.Tipo.warning); }

        public void addWarning(csiObjectMsgLink msg)
        {
            msg.tipo = csiObjectMsgLink.Tipo.warning;
            addMessage(msg);
        }

        public void addCheckMessage(string msg) { addMessage(msg, csiObjectMsgLink.Tipo.checkmodel); }

        public void addCheckMessage(string msg, int ot_type, int objID)
        {
            csiObjectMsgLink m = new csiObjectMsgLink(msg, ot_type, objID);
            m.tipo = csiObjectMsgLink.Tipo.checkmodel;
            addMessage(m);
        }

        public void clearMessages() { messages.Clear(); }

        public int getCountMessages() { return messages.Count; }

        public int getCountMessages(csiObjectMsgLink.Tipo tipo)
        {
            return messages.FindAll(m => m.tipo == tipo).Count;
        }

        /// <summary>
        /// Shows the message list under the title when there are messages.
        /// </summary>
        public void checkMessages(string title)
        {
            if (messages.Count == 0) return;
            csiActionCommand ac = new csiActionCommand(this, this);
            ac.cmd = csiActionCommand.cmd_SHOW_MESSAGE_LIST;
            ac.title = title;
            switchCommand(ac);
        }
        #endregion

        #region Percorsi
        /// <summary>
        /// mode 0: full path, 1: file name, 2: file name without extension, 3: folder.
        /// </summary>
        public string getActiveFileName(int mode)
        {
            if (FileName.Equals("")) return "";
            switch (mode)
            {
                case 1: return Path.GetFileName(FileName);
                case 2: return Path.GetFileNameWithoutExtension(FileName);
                case 3: return Path.GetDirectoryName(FileName);
                default: return FileName;
            }
        }

        public string getModelExt() { return Path.GetExtension(FileName); }
        public string getOutputPath() { return edsPath + "\\output\\"; }
        public string getTempPath() { return edsPath + "\\temp\\"; }
        public string getBlocksPath() { return edsPath + "\\blocks\\"; }
        public string getMapImagesPath() { return edsPath + "\\mapimages\\"; }
        public string getFileNameXMLIni() { return edsPath + "\\etc\\tree.xml"; }
        public csiFileInfo getFileInfo() { return fileInfo; }
        #endregion

        #region Caricamento e salvataggio
        public bool isModified() { return bModified || data.HasChanges(); }

        public void setModified(bool b)
        {
            bModified = b;
            if (!b) data.AcceptChanges();
        }

        /// <summary>
        /// The module code stored in a model file (0 for archives), -1 when the file is not a model.
        /// </summary>
        public static int getTypeCsiFile(string filename)
        {
            try
            {
                DataSet d = new DataSet();
                d.ReadXml(filename, XmlReadMode.ReadSchema);
                DataTable t = d.Tables[FILE_TABLE];
                if (t == null || t.Rows.Count == 0) return -1;
                return Convert.ToInt32(t.Rows[0]["Type"]);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public void Load(string filename) { Load(filename, false); }

        /// <summary>
        /// Reads the model file (a DataSet written as XML with its schema); the tables of the registered types that
        /// the file lacks are created empty.
        /// </summary>
        public void Load(string filename, bool bNew)
        {
            DataSet d = new DataSet("Model");
            bLoading = true;
            try
            {
                d.ReadXml(filename, XmlReadMode.ReadSchema);
            }
            finally
            {
                bLoading = false;
            }
            data = d;
            FileName = filename;
            fileInfo = new csiFileInfo();
            DataTable ft = data.Tables[FILE_TABLE];
            if (ft != null)
            {
                if (ft.Rows.Count > 0)
                {
                    DataRow r = ft.Rows[0];
                    foreach (FieldInfo f in typeof(csiFileInfo).GetFields())
                        if (ft.Columns.Contains(f.Name) && r[f.Name] != DBNull.Value) f.SetValue(fileInfo, r[f.Name].ToString());
                }
                data.Tables.Remove(ft);
            }
            createDataSet();
            onLoad(bNew);
            setModified(false);
        }

        public void Save() { Save(FileName); }

        public void Save(string filename)
        {
            DataTable ft = new DataTable(FILE_TABLE);
            ft.Columns.Add("Type", typeof(int));
            ft.Columns.Add("Driver", typeof(string));
            DataRow r = ft.NewRow();
            r["Type"] = getCodeApp();
            r["Driver"] = getDriverName();
            foreach (FieldInfo f in typeof(csiFileInfo).GetFields())
            {
                ft.Columns.Add(f.Name, typeof(string));
                r[f.Name] = f.GetValue(fileInfo);
            }
            ft.Rows.Add(r);
            data.Tables.Add(ft);
            try
            {
                data.WriteXml(filename, XmlWriteMode.WriteSchema);
            }
            finally
            {
                data.Tables.Remove(ft);
            }
            FileName = filename;
            setModified(false);
        }
        #endregion

        #region Viste ad albero (tree.xml)
        /// <summary>
        /// Reads the views of the tree file (its View elements) and shows the first.
        /// </summary>
        public void LoadViews(string filename)
        {
            treeViewsCount = 0;
            if (!File.Exists(filename)) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNodeList l = doc.SelectNodes("//View");
            treeViewsCount = l.Count;
            if (l.Count > 0) loadNodes((XmlElement)l[0]);
        }

        public int getTreeViewsCount() { return treeViewsCount; }

        /// <summary>
        /// Shows the view named name of the tree file (the first view when none has that name).
        /// </summary>
        public void LoadXMLIni(string filename, string name, string ext)
        {
            iniFile = filename;
            iniSection = name;
            iniExt = ext;
            if (!File.Exists(filename)) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlElement view = null;
            foreach (XmlElement v in doc.SelectNodes("//View"))
                if (view == null || v.GetAttribute("Name").Equals(name))
                {
                    bool found = v.GetAttribute("Name").Equals(name);
                    view = v;
                    if (found) break;
                }
            if (view != null) loadNodes(view);
        }

        public void LoadXMLIni() { LoadXMLIni(iniFile, iniSection, iniExt); }

        void loadNodes(XmlElement view)
        {
            dataNodes = new List<csiDataNode>();
            mainNode = new csiDataNode();
            mainNode.caption = view.GetAttribute("Name");
            mainNode.image = getRootImage();
            foreach (XmlElement n in view.SelectNodes("Node"))
                loadNode(n, 1);
        }

        void loadNode(XmlElement e, int level)
        {
            csiDataNode node = new csiDataNode();
            node.level = level;
            node.caption = e.GetAttribute("caption");
            node.filename = e.GetAttribute("filename");
            node.image = attrI(e, "image");
            node.ot_type = attrI(e, "ot_type");
            node.action = attrI(e, "action");
            node.tipo = attrI(e, "tipo");
            if (node.ot_type == 0 && !e.GetAttribute("typename").Equals(""))
                node.ot_type = getCsiTypeByName(e.GetAttribute("typename"));
            if (canAddNode(node)) dataNodes.Add(node);
            foreach (XmlElement a in e.SelectNodes("Action"))
            {
                csiActionDataNode ad = new csiActionDataNode();
                ad.caption = a.GetAttribute("caption");
                ad.filename = a.GetAttribute("filename");
                ad.action = attrI(a, "action");
                ad.param1 = attrI(a, "param1");
                ad.param2 = attrI(a, "param2");
                ad.param3 = a.GetAttribute("param3");
                if (a.GetAttribute("default").Equals("true")) node.defaultActions.Add(ad);
                else node.actions.Add(ad);
            }
            foreach (XmlElement c in e.SelectNodes("Node"))
                loadNode(c, level + 1);
        }

        static int attrI(XmlElement e, string name)
        {
            int v;
            return int.TryParse(e.GetAttribute(name), out v) ? v : 0;
        }

        public virtual bool canAddNode(csiDataNode node) { return true; }
        public List<csiDataNode> getDataNodes() { return dataNodes; }
        public csiDataNode getMainNode() { return mainNode; }

        /// <summary>
        /// Open views are not kept with the model, so there is none to reopen.
        /// </summary>
        public void loadOpenViews() { }
        #endregion
    }
}
