// One open model: its objects by type and ID, their tables, messages, paths, loading and saving.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;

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
        /// <summary>
        /// The types the program itself keeps in every model: the settings of its lists (302) and editors (303), the
        /// styles and label styles, the pipe hierarchies (925), the typologies they group and the definitions of the
        /// typologies' parameters (the parameters editor's); an archive (tArchivio) also the objects it holds, as its tree
        /// view names them.
        /// </summary>
        public virtual void registerObjects()
        {
            registerObject(new csiDataListInfo(this));
            registerObject(new csiDataEditInfo(this));
            registerObject(new csiStile(this));
            registerObject(new csiStileEtichetta(this));
            registerObject(new csiGerarchiaTubazioni(this));
            registerObject(new csiTipologia(this));
            registerObject(new csiParametro(this));
            switch (tArchivio)
            {
                case "comuni": registerObject(new csiComune(this)); break;
                case "tipibase": registerObject(new csiTipo(this)); break;
                case "anagrafica": registerObject(new csiAnagrafica(this)); break;
                case "prezzi": registerObject(new csiVoceElencoPrezzi(this)); break;
            }
        }

        public void registerObject(csiObject obj)
        {
            registered[obj.csiType()] = obj;
            tableNames.Clear();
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

        /// <summary>A new object of the type; it holds the values of the type's default object when one was set (setDefaultObject).</summary>
        public csiObject getObject(int ot_type)
        {
            csiObject o = getObject(ot_type, 0), d;
            if (o != null && defaultObjects.TryGetValue(ot_type, out d)) { o.createDataRow(); o.copyFrom(d); }
            return o;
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

        // The types whose objects are being made by getObjects: an object's init that lists the objects of its own type
        // (a catchment listing the other catchments as outlets) gets them without their init.
        HashSet<int> typesListed = new HashSet<int>();

        public csiObject[] getObjects(int ot_type)
        {
            int n = getDataCount(ot_type);
            csiObject[] objs = new csiObject[n];
            bool bInit = typesListed.Add(ot_type);
            try
            {
                for (int i = 1; i <= n; i++)
                    objs[i - 1] = getObject(ot_type, i, bInit);
            }
            finally { if (bInit) typesListed.Remove(ot_type); }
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
            if (rows.Length == 0) return null;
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

        /// <summary>
        /// The new model's workflow: the wizards the application has for the model's land and for its main object, in
        /// that order, each on the model's single object of its type (the land made when the model has none).
        /// </summary>
        public void startWorkflow()
        {
            string ext = getModelExt();
            if (app.existWizard(csiConstants.CSI_TERRITORIO, ext)) checkSingleObj(csiConstants.CSI_TERRITORIO);
            foreach (csiObject o in new[] { getTerritorio(), getMainObject() })
                if (o != null && app.existWizard(o.csiType(), ext))
                {
                    csiActionCommand ac = new csiActionCommand(this, this);
                    ac.cmd = csiActionCommand.cmd_SHOW_WIZARD;
                    ac.ot_type = o.csiType();
                    ac.objID = o.ID;
                    switchCommand(ac);
                }
        }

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
        /// The help page of the object for a view kind ("object", "edit", "list"): help path\objectName.kind.html, "" if absent.
        /// </summary>
        public string createHelpObject(csiObject obj, string kind)
        {
            string f = getHelpPath() + obj.objectName() + "." + kind + ".html";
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
        /// mode 0: full path, 1: file name, 2: file name without extension, 3: folder, ending with its separator (the
        /// callers append a file name to it), 4: the extension with its dot.
        /// </summary>
        public string getActiveFileName(int mode)
        {
            if (FileName.Equals("")) return "";
            switch (mode)
            {
                case 1: return Path.GetFileName(FileName);
                case 2: return Path.GetFileNameWithoutExtension(FileName);
                case 3: string folder = Path.GetDirectoryName(FileName); return folder.Length == 0 ? folder : folder + Path.DirectorySeparatorChar;
                case 4: return getModelExt();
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
            if (csiConfig.getValue("SaveViews", false)) saveOpenViews();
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
        /// Reopens the views recorded with the model (type 228, OpenViewInfo, written by Save under the SaveViews option):
        /// each editor on its object, where it was and as large; the tree view, already open, goes back to its place.
        /// </summary>
        public void loadOpenViews()
        {
            int n = getDataTable((int)csiOpenViewInfoType).Rows.Count;
            for (int k = 1; k <= n; k++)
            {
                csiOpenViewInfo info = new csiOpenViewInfo(this, k);
                int count = views.Count;
                IEdsView v = null;
                switch (info.editor)
                {
                    case "TreeView": v = views.FirstOrDefault(x => x.getTypeView() == (int)eViewEditor.eVE_TreeView); break;
                    case "DataEdit": csiActionCommand.ShowDataEdit(this, csiTaskManager.mainForm, info.objType, info.objID); break;
                    case "DataList": csiActionCommand.ShowListEditor(this, csiTaskManager.mainForm, info.objType, "", false); break;
                    case "CadView": csiActionCommand.ShowCAD(this, csiTaskManager.mainForm, info.objType, info.objID, 0); break;
                }
                if (v == null && views.Count > count) v = views[views.Count - 1];
                System.Windows.Forms.Form f = v as System.Windows.Forms.Form;
                if (f == null || info.Width <= 0 || info.Height <= 0) continue;
                f.Location = new Point(info.X, info.Y);
                f.Size = new Size(info.Width, info.Height);
            }
        }

        const int csiOpenViewInfoType = 228;

        /// <summary>The views open on the model, each as it describes itself (IEdsView.getData), recorded with it.</summary>
        void saveOpenViews()
        {
            clearData(csiOpenViewInfoType);
            foreach (IEdsView v in views.ToArray())
            {
                csiOpenViewInfo info = new csiOpenViewInfo(this);
                info.createDataRow();
                v.getData(info);
                addNewObject(info);
            }
        }
        #endregion

        // The model's data (E): one DataTable per object type in the component's DataSet, named after the registered
        // object (its objectName, as the lists bind it and "Object.Field" references name it), or "T<type>" for a type
        // registered by no one or whose object name another registered type shares.
        public DataSet data = new DataSet("Model");
        Dictionary<int, string> tableNames = new Dictionary<int, string>();

        string getTableName(int ot_type)
        {
            string name;
            if (tableNames.TryGetValue(ot_type, out name)) return name;
            csiObject proto;
            name = "T" + ot_type.ToString();
            if (registered.TryGetValue(ot_type, out proto))
            {
                string n = proto.objectName();
                if (!string.IsNullOrEmpty(n) && n != FILE_TABLE && registered.Values.Count(o => o.objectName() == n) == 1) name = n;
            }
            return tableNames[ot_type] = name;
        }

        public DataTable getDataTable(int ot_type)
        {
            string name = getTableName(ot_type);
            if (!data.Tables.Contains(name))
            {
                DataTable t = data.Tables.Add(name);
                t.Columns.Add("ID", typeof(int));
            }
            return data.Tables[name];
        }

        // The command handlers the program installs on a component.
        public handleCommandFunction handleCommand;
        public handleCommandFunction handleCommandCAD;

        // A component's alias types: the alias of a type id, and a new object of its parent type given the alias's defaults.
        public csiObjectAlias getAlias(int ot_type)
        {
            csiObjectAlias al;
            return csiAliasObjects.TryGetValue(ot_type, out al) ? al : null;
        }

        /// <summary>
        /// Gives the object just made for the alias (of the alias's parent type) the typology and name radix configured
        /// for the alias, and redraws it on the view.
        /// </summary>
        public void updateAliasObject(int ot_type_alias, object view, int objID)
        {
            csiObjectAlias al = getAlias(ot_type_alias);
            csiConfigObject cfg = getTypeObject(ot_type_alias);
            if (al == null || cfg == null) return;
            csiObject o = getObject(al.ot_type_parent, objID);
            if (o == null) return;
            if (!string.IsNullOrEmpty(cfg.defaultTipologia)) o.setVar("Tipologia", cfg.defaultTipologia);
            if (!string.IsNullOrEmpty(cfg.defaultRadixName)) o.setVar("Nome", getNextName(al.ot_type_parent, cfg.defaultRadixName));
            IEdsView v = view as IEdsView;
            if (v != null) v.RefreshView();
        }

        /// <summary>The component's driver ("FgnNet", "AcqNet" ...).</summary>
        public string DriverName { get { return getDriverName(); } }

        // The CAD view's calls on the component: the object types its data explorer lists, and refreshing the other views.
        /// <summary>The object types the sub-components list in the data explorer.</summary>
        public int[] getDataTypesExplore()
        {
            return subComponents.SelectMany(s => s.getDataTypesExplore()).Distinct().ToArray();
        }

        /// <summary>Refreshes the views other than the CAD views (the object trees and lists).</summary>
        public void updateDrawObjects()
        {
            foreach (IEdsView v in views.ToArray())
                if (v.getTypeView() != 1) v.RefreshView();
        }

        // The type id of an object class by its object name (for the expression resolver); objects by a variable's value; styles; commands from a view; simulation playback; the territory object.
        /// <summary>The style of that name (for that element when given), from this model or else the base types archive.</summary>
        public csiStile getStile(string nome, string elemento)
        {
            foreach (csiComponent c in new[] { this, cmpTipiBase })
            {
                if (c == null) continue;
                foreach (csiObject o in c.getObjects(csiSchemaModel.csiStile, "Nome", nome))
                    if (o is csiStile && (elemento == null || ((csiStile)o).Elemento.Equals(elemento))) return (csiStile)o;
            }
            return null;
        }

        public csiStile getStile(string nome) { return getStile(nome, null); }

        /// <summary>A command raised from a view: the view becomes its target.</summary>
        public Dictionary<string, string> switchCommand(object view, csiActionCommand ac)
        {
            ac.target = view;
            return switchCommand(ac);
        }

        /// <summary>
        /// The chart of a simulation variable of an object: its recorded values (type 178, by the object's name) against the
        /// hours from its first record.
        /// </summary>
        public csiChartData getSimulChartData(csiChartMode mode, csiObject obj, string var)
        {
            csiChartData cd = new csiChartData { Title = obj.getName() + " - " + var, AsseXTitle = "Tempo [h]", AsseYTitle = var };
            csiSeriesDataChart s = new csiSeriesDataChart(var, cd.AsseXTitle, var, csiChartType.Line);
            DateTime? t0 = null;
            foreach (DataRow r in getDataTable(csiType_Irrigo.csiSimulRec).Rows)
            {
                if (Convert.ToString(r["Oggetto"]) != obj.getName() || Convert.ToString(r["Variabile"]) != var) continue;
                DateTime t = (DateTime)r["Tempo"];
                if (t0 == null) t0 = t;
                s.addPoint((t - t0.Value).TotalHours, double.Parse(Convert.ToString(r["Valore"]), CultureInfo.InvariantCulture));
            }
            cd.addSeries(s);
            return cd;
        }

        public csiSimulazione getSimulObject() { return getObject(csiType_Irrigo.csiSimulazione, 1) as csiSimulazione; }

        /// <summary>Writes onto the named objects the recorded values whose instant is in [da, a).</summary>
        public void play_simulate(DateTime da, DateTime a, bool bRedraw)
        {
            DataTable t = getDataTable(csiType_Irrigo.csiSimulRec);
            if (!t.Columns.Contains("Tempo")) return;
            foreach (DataRow r in t.Rows)
            {
                DateTime tm = Convert.ToDateTime(r["Tempo"], CultureInfo.InvariantCulture);
                if (tm < da || tm >= a) continue;
                // the calculations record their objects by link name ("RPNodo.N1"), else by name
                csiObject o = csiObjectLink.getCsiObjectByName(this, Convert.ToString(r["Oggetto"])) ?? getCsiObjectByName(Convert.ToString(r["Oggetto"]));
                if (o == null) continue;
                double v;
                string s = Convert.ToString(r["Valore"]);
                if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) o.setVar(Convert.ToString(r["Variabile"]), v);
                else o.setVar(Convert.ToString(r["Variabile"]), s);
            }
            csiSimulazione sim = getSimulObject();
            if (sim != null) sim.DataCorrente = da;
        }

        public void play_simulate(DateTime tempo, bool bRedraw) { play_simulate(tempo, tempo.AddSeconds(1), bRedraw); }
    

        public csiObject getTerritorio() { return getObject(csiConstants.CSI_TERRITORIO, 1); }

        // The model's title and the type ids of the drainage network's data objects.
        /// <summary>The model's title, kept on its main object ("" without one).</summary>
        public string Title
        {
            get { csiObject m = getMainObject(); return m == null ? "" : m.getVarS("Title"); }
            set { csiObject m = getMainObject(); if (m != null) m.setVar("Title", value); }
        }

        /// <summary>The instant of the simulation being played (its DataCorrente); MinValue without a simulation.</summary>
        public DateTime actualSimul
        {
            get { csiSimulazione s = getSimulObject(); return s == null ? DateTime.MinValue : s.DataCorrente; }
        }

        public void addError(string msg, int ot_type, int objID)
        {
            csiObjectMsgLink m = new csiObjectMsgLink(msg, ot_type, objID);
            m.tipo = csiObjectMsgLink.Tipo.error;
            addMessage(m);
        }

        public void addError(csiObjectMsgLink msg)
        {
            msg.tipo = csiObjectMsgLink.Tipo.error;
            addMessage(msg);
        }

        /// <summary>The drawing file an object's view shares with others ("" when it has its own), kept per draw mode.</summary>
        public string getSharedCad(csiObject obj, csiDrawMode mode)
        {
            return obj.getVarS("SharedCad" + mode.drawmode);
        }

        public void setSharedCad(csiObject obj, csiDrawMode mode, string filename)
        {
            obj.setVar("SharedCad" + mode.drawmode, filename);
        }

        /// <summary>Redraws every view showing the component (level: csiUpdateLevel).</summary>
        public void UpdateViews(int level)
        {
            if (!bRefreshViews) return;
            foreach (IEdsView v in views) v.RefreshView();
        }

        /// <summary>The first free value prefix+n of the variable among the objects of all the types.</summary>
        public string getNextName(int[] ot_types, string var, string prefix)
        {
            int n = 1;
            foreach (int t in ot_types) n += getDataCount(t);
            while (Array.Exists(ot_types, t => getDataCount(t, var, prefix + n.ToString()) > 0)) n++;
            return prefix + n.ToString();
        }

        /// <summary>Adds the object and, with bRedraw, draws it on the model's CAD views.</summary>
        public void addNewObject(csiObject obj, bool bRedraw)
        {
            addNewObject(obj);
            if (bRedraw) obj.redraw();
        }

        public static class csiDataType
        {
            public const int pioggia = (int)objectType.tRDPioggia;
        }

        // Model configurations (type 156, "Configurazioni"): a configuration is the set of rows of T156 sharing its Nome; each row changes
        // one parameter (Parametro) to Valore on the elements of a kind (TipoElemento, e.g. "RDTratto") named Elemento (all of them when empty).
        readonly Dictionary<string, List<Tuple<csiObject, string, object>>> configurationBackup = new Dictionary<string, List<Tuple<csiObject, string, object>>>();

        /// <summary>Applies the configuration to the model, keeping the values it replaces for restoreModel.</summary>
        public void setConfigurationModel(string nome)
        {
            List<Tuple<csiObject, string, object>> saved = new List<Tuple<csiObject, string, object>>();
            DataTable t = getDataTable((int)objectType.tRDConfig);
            foreach (DataRow r in t.Rows)
            {
                Func<string, string> val = c => t.Columns.Contains(c) && r[c] != DBNull.Value ? r[c].ToString() : "";
                if (val("Nome") != nome || val("Parametro") == "") continue;
                int ot = getCsiTypeByName(val("TipoElemento"));
                if (ot == 0) continue;
                foreach (csiObject o in getObjects(ot))
                {
                    if (val("Elemento") != "" && o.getVarS("Nome") != val("Elemento")) continue;
                    saved.Add(Tuple.Create(o, val("Parametro"), o.getVar(val("Parametro"))));
                    o.setVar(val("Parametro"), val("Valore"));
                }
            }
            configurationBackup[nome] = saved;
        }

        /// <summary>Puts back the values the configuration replaced (results written meanwhile stay).</summary>
        public void restoreModel(string nome)
        {
            List<Tuple<csiObject, string, object>> saved;
            if (!configurationBackup.TryGetValue(nome, out saved)) return;
            for (int i = saved.Count - 1; i >= 0; i--) saved[i].Item1.setVar(saved[i].Item2, saved[i].Item3);
            configurationBackup.Remove(nome);
        }

        // The component services the sewer and channel networks use: warnings linked to an object, typology usage flags for the
        // reports, row selection by association, the values of a column, profile checks, moving the whole model, and lookups.
        public void addWarning(string msg, int ot_type, int objID)
        {
            csiObjectMsgLink m = new csiObjectMsgLink(msg, ot_type, objID);
            m.tipo = csiObjectMsgLink.Tipo.warning;
            addMessage(m);
        }

        /// <summary>The program's bin folder (EdsDIR\bin\), where the outside converters are.</summary>
        public string getBinPath() { return csiTaskManager.EdsDIR + "\\bin\\"; }

        /// <summary>Takes the objects of ot_type off every view showing the model (mode: the draw mode; all of them).</summary>
        public void ClearViews(int mode, int ot_type)
        {
            DataTable t = getDataTable(ot_type);
            foreach (IEdsView v in views.ToArray())
            {
                IEdsDrawView dv = v as IEdsDrawView;
                if (dv == null) continue;
                for (int id = 1; id <= t.Rows.Count; id++) dv.removeLink(ot_type, id);
            }
        }

        /// <summary>The object of ot_type whose link name ("Canale.C1") is linkName; null when there is none.</summary>
        public csiObject getElementByLinkName(int ot_type, string linkName)
        {
            if (string.IsNullOrEmpty(linkName)) return null;
            int dot = linkName.IndexOf('.');
            if (dot <= 0) return null;
            csiObject o = getObject(ot_type, "Nome", linkName.Substring(dot + 1));
            return o != null && o.getLinkName().Equals(linkName) ? o : null;
        }

        /// <summary>Marks every typology (type 208) as not used.</summary>
        public void ClearUtilizzoTipologie()
        {
            DataTable t = getDataTable(208);
            if (!t.Columns.Contains("Utilizzata")) return;
            foreach (DataRow r in t.Rows) r["Utilizzata"] = false;
        }

        /// <summary>Marks as used the typologies of 2D shape forma that elements of the kind named elemento use.</summary>
        public void UpdateUtilizzoTipologie(string forma, string elemento)
        {
            int ot_type = getCsiTypeByName(elemento);
            if (ot_type == 0) return;
            HashSet<string> usate = tipologieUsate(new[] { getDataTable(ot_type) });
            for (int i = 1; i <= getDataCount(208); i++)
            {
                csiTipologia tip = getObject(208, i) as csiTipologia;
                if (tip != null && usate.Contains(tip.Nome) && tip.getVarS("Forma2D").Equals(forma)) tip.setVar("Utilizzata", true);
            }
        }

        /// <summary>The distinct non-empty values of column of the objects named objName ("Comune"), sorted.</summary>
        public string[] getDataColumnsValues(string objName, string column)
        {
            int ot_type = getCsiTypeByName(objName);
            if (ot_type == 0) return new string[0];
            DataTable t = getDataTable(ot_type);
            if (!t.Columns.Contains(column)) return new string[0];
            return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).Where(s => s != "").Distinct().OrderBy(s => s).ToArray();
        }

        /// <summary>Unselects every object of ot_type (the "selected" flag a selection list shows).</summary>
        public void resetSelectedData(int ot_type)
        {
            DataTable t = getDataTable(ot_type);
            if (!t.Columns.Contains("selected")) t.Columns.Add("selected", typeof(bool));
            foreach (DataRow r in t.Rows) r["selected"] = false;
        }

        /// <summary>Selects the objects of the kind pattern names ("Utenza.*") whose variable var holds associationName.</summary>
        public void selectedObjectsAssociate(string associationName, string var, string pattern)
        {
            int ot_type = getCsiTypeByName(pattern.Split('.')[0]);
            if (ot_type == 0) return;
            DataTable t = getDataTable(ot_type);
            if (!t.Columns.Contains(var)) return;
            if (!t.Columns.Contains("selected")) t.Columns.Add("selected", typeof(bool));
            foreach (DataRow r in t.Rows)
                if (Convert.ToString(r[var]).Equals(associationName)) r["selected"] = true;
        }

        /// <summary>
        /// The links (";"-separated) of picked line elements put in flow order, each starting where the previous one ends
        /// (within geometry.PREC); "" when they are fewer than one or do not form a single chain.
        /// </summary>
        public string getCheckProfilo(string links)
        {
            List<csiObject> objs = new List<csiObject>();
            foreach (string l in links.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                csiObject o = csiObjectLink.getCsiObject(this, l);
                if (o == null || o.loadCoords(0).Length < 2) return "";
                objs.Add(o);
            }
            if (objs.Count == 0) return "";
            Func<point3D, point3D, bool> same = (a, b) => Math.Abs(a.x - b.x) <= geometry.PREC && Math.Abs(a.y - b.y) <= geometry.PREC;
            Func<csiObject, point3D> first = o => o.loadCoords(0)[0];
            Func<csiObject, point3D> last = o => { point3D[] c = o.loadCoords(0); return c[c.Length - 1]; };
            csiObject cur = objs.FirstOrDefault(o => !objs.Any(p => p != o && same(last(p), first(o))));
            if (cur == null) return "";
            List<csiObject> chain = new List<csiObject> { cur };
            while (chain.Count < objs.Count)
            {
                cur = objs.FirstOrDefault(o => !chain.Contains(o) && same(last(cur), first(o)));
                if (cur == null) return "";
                chain.Add(cur);
            }
            return string.Join(";", chain.Select(o => o.getLink()));
        }

        /// <summary>Moves the whole model by move: every object's outline and X, Y position.</summary>
        public void OnMoveTerritorio(point3D move)
        {
            foreach (int ot_type in registered.Keys.ToList())
            {
                DataTable t = getDataTable(ot_type);
                for (int id = 1; id <= t.Rows.Count; id++)
                {
                    csiObject o = getObject(ot_type, id);
                    if (o == null) continue;
                    point3D[] c = o.loadCoords(0);
                    if (c != null && c.Length > 0)
                        o.saveCoords(0, c.Select(p => new point3D(p.x + move.x, p.y + move.y, p.z)).ToArray());
                    if (t.Columns.Contains("X")) o.setVar("X", o.getVarD("X") + move.x);
                    if (t.Columns.Contains("Y")) o.setVar("Y", o.getVarD("Y") + move.y);
                }
            }
            setModified(true);
        }

        // csiComponent members the pressure-network and thrust-block objects use.
        public enum cmdListMode { listEditor = 1 }

        /// <summary>The prefix of the names of the objects the component creates.</summary>
        public virtual string getObjectPrefix() { return ""; }

        /// <summary>Imports an outside file into the model (the components that read one override it).</summary>
        public virtual void importFrom(string filename, int mode) { }

        /// <summary>The export commands the component offers besides the standard ones.</summary>
        public virtual csiMenu[] getExportTask() { return new csiMenu[0]; }

        // The model's unit system; a base type by category and name; the component a shared archive is listed from; an object's edit template; refreshing the edit views that show an object.
        public csiUnits units = new csiUnits();

        /// <summary>The base type of that name in the category (or a subcategory "categoria.x"), from this model or else the base types archive.</summary>
        public csiTipo getTipo(string categoria, string nome)
        {
            foreach (csiComponent c in new[] { this, cmpTipiBase })
            {
                if (c == null) continue;
                foreach (csiObject o in c.getObjects(262, "Nome", nome))
                {
                    csiTipo t = o as csiTipo;
                    if (t != null && (t.Categoria.Equals(categoria) || t.Categoria.StartsWith(categoria + "."))) return t;
                }
            }
            return null;
        }

        /// <summary>The component the archive's objects are listed from: the archive itself when the model keeps them only in memory (mode 2), else the model.</summary>
        public csiComponent getCmpBase(string name)
        {
            string n = name.ToLowerInvariant();
            int mode = n == "tipologie" ? dbmTipologie : n == "anagrafica" ? dbmAnagrafica : n == "prezzi" ? dbmPrezzi : 0;
            csiComponent archivio = getCmpArchivio(name);
            return mode == 2 && archivio != null ? archivio : this;
        }

        /// <summary>The report template of the object's edit form (output\&lt;model ext&gt;\&lt;object&gt;.Template.&lt;mode&gt;.docx); "" when there is none.</summary>
        public string getDataEditTemplateFilename(csiObject obj, int mode)
        {
            string f = getOutputPath() + getModelExt().Substring(1) + "\\" + obj.objectName() + ".Template." + mode + ".docx";
            return System.IO.File.Exists(f) ? f : "";
        }

        public void UpdateDataEditViews(csiObject obj)
        {
            foreach (IEdsView v in views.ToArray())
            {
                IEdsEditView ev = v as IEdsEditView;
                csiObject shown = ev == null ? null : ev.getObj();
                if (shown != null && shown.csiType() == obj.csiType() && shown.ID == obj.ID) ev.getData(obj);
            }
        }

        // csiComponent members the water-supply and irrigation files use: the standard bill of quantities (csiBuildMod
        // overrides it) and the "in use" mark of the model's typologies.
        /// <summary>True for the components that build their bill of quantities from the typologies in use.</summary>
        public virtual bool IsComputoStandard() { return false; }

        /// <summary>Builds the standard price list, bill categories and quantity criteria (components with one override it).</summary>
        public virtual void makeStandardComputo() { }

        /// <summary>The typology names (Tipologia) the objects of the tables name.</summary>
        static HashSet<string> tipologieUsate(IEnumerable<DataTable> tables)
        {
            HashSet<string> used = new HashSet<string>();
            foreach (DataTable t in tables)
                if (t.Columns.Contains("Tipologia"))
                    foreach (DataRow r in t.Rows)
                        used.Add(Convert.ToString(r["Tipologia"]));
            return used;
        }

        /// <summary>
        /// Marks each typology of the model (type 208) "Utilizzata" when an object of the model names it as its Tipologia.
        /// </summary>
        public void UpdateUtilizzoTipologie()
        {
            string tTip = getDataTable((int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA).TableName;
            HashSet<string> used = tipologieUsate(data.Tables.Cast<DataTable>().Where(t => t.TableName != tTip));
            foreach (csiObject o in getObjects((int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA))
                o.setVar("Utilizzata", used.Contains(o.getVarS("Nome")));
        }

        // Building-model queries of a component: objects by field values, their removal, sums, floor levels.
        /// <summary>
        /// The distinct floor levels (quota_pc of the type-400 floors), ascending.
        /// </summary>
        public double[] getQuotePiani()
        {
            SortedSet<double> q = new SortedSet<double>();
            foreach (csiObject o in getObjects(400)) q.Add(o.getVarD("quota_pc"));
            return new List<double>(q).ToArray();
        }

        public csiHoleObject addHoleObject(csiObject container, double w, double x, double y, double h)
        {
            return new csiHoleObject(container, w, x, y, h);
        }

        /// <summary>The IDs of the objects whose var1 equals value1 and (when var2 is given) var2 equals value2.</summary>
        List<int> findIDs(int ot_type, string var1, string value1, string var2, string value2)
        {
            List<int> ids = new List<int>();
            DataTable t = getDataTable(ot_type);
            bool two = !string.IsNullOrEmpty(var2);
            if (!t.Columns.Contains(var1) || (two && !t.Columns.Contains(var2))) return ids;
            for (int i = 0; i < t.Rows.Count; i++)
                if (System.Convert.ToString(t.Rows[i][var1]).Equals(value1)
                    && (!two || System.Convert.ToString(t.Rows[i][var2]).Equals(value2))) ids.Add(i + 1);
            return ids;
        }

        /// <summary>
        /// Creates in the view the layers an element draws its parts on (its sub-layers, str.Levels), which the view's
        /// changeLayer needs to exist.
        /// </summary>
        public virtual void makeLayers(object view, csiObject obj)
        {
            IEdsDrawView v = view as IEdsDrawView;
            csiElement e = obj as csiElement;
            if (v == null || e == null) return;
            foreach (string part in str.Levels) v.addLayer(e.getSubLayer(part), csiColor.foreground, 0, true);
        }

        /// <summary>
        /// Lets each object whose var equals value clear what hangs on it before it is removed.
        /// </summary>
        public void onRemoving(int ot_type, string var, string value)
        {
            foreach (csiObject o in getObjects(ot_type, var, value)) o.onRemoving();
        }

        /// <summary>
        /// Removes the objects whose var equals value; the number removed.
        /// </summary>
        public int removeObjects(int ot_type, string var, string value)
        {
            List<int> ids = findIDs(ot_type, var, value, null, null);
            for (int k = ids.Count - 1; k >= 0; k--) removeObject(ot_type, ids[k]);
            return ids.Count;
        }

        /// <summary>The Nome of the current object of the type, "" if there is none.</summary>
        public string getCurrentObjectName(int ot_type)
        {
            int id = getCurrentObject(ot_type);
            return id > 0 ? getObject(ot_type, id).getVarS("Nome") : "";
        }

        /// <summary>
        /// The first free name prefix+n among the objects of the type whose filterVar equals filterValue (n from their count + 1).
        /// </summary>
        public string getNextNameF(int ot_type, string prefix, string filterVar, string filterValue)
        {
            int n = getDataCount(ot_type, filterVar, filterValue) + 1;
            while (getDataCount(ot_type, "Nome", prefix + n.ToString()) > 0) n++;
            return prefix + n.ToString();
        }

        /// <summary>The object of the type whose position is nearest to p, within the distance tol; null if none is.</summary>
        public csiObject getNearestElemento(int ot_type, point3D p, double tol)
        {
            csiObject best = null;
            double dmin = tol;
            foreach (csiObject o in getObjects(ot_type))
            {
                double d = geometry.getDist(p.x, p.y, o.getX(0), o.getY(0));
                if (d <= dmin) { dmin = d; best = o; }
            }
            return best;
        }

        public void clearData(int ot_type, string var, string value)
        {
            removeObjects(ot_type, var, value);
        }

        /// <summary>
        /// The categories of variable loads on floors (NTC 2018 Tab. 3.1.II), matched by the Descrizione of the load conditions.
        /// </summary>
        public static string[] _ListofQacc = {
            "Cat. A - Ambienti ad uso residenziale", "Cat. B1 - Uffici non aperti al pubblico", "Cat. B2 - Uffici aperti al pubblico",
            "Cat. C1 - Ambienti con tavoli", "Cat. C2 - Ambienti con posti a sedere fissi", "Cat. C3 - Ambienti privi di ostacoli al movimento delle persone",
            "Cat. D1 - Negozi", "Cat. D2 - Centri commerciali, mercati, grandi magazzini", "Cat. E1 - Aree per immagazzinamento e uso commerciale",
            "Cat. F - Rimesse e aree per traffico di veicoli leggeri", "Cat. H - Coperture accessibili per sola manutenzione" };

        /// <summary>
        /// Appends "name":[{row},...] with the rows of the type whose var equals value.
        /// </summary>
        public StringBuilder childrenToJson(StringBuilder sb, string name, int ot_type, string var, string value)
        {
            DataTable t = getDataTable(ot_type);
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            foreach (int id in findIDs(ot_type, var, value, null, null))
            {
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (DataColumn c in t.Columns) d[c.ColumnName] = t.Rows[id - 1][c];
                rows.Add(d);
            }
            if (sb.Length > 0 && sb[sb.Length - 1] != '{' && sb[sb.Length - 1] != '[') sb.Append(',');
            sb.Append(JsonConvert.ToString(name)).Append(':').Append(JsonConvert.SerializeObject(rows));
            return sb;
        }

        /// <summary>Writes the model as a LandXML file (modules with terrain or alignments override it).</summary>
        public virtual bool export2LandXML(string filename) { return false; }

        /// <summary>Draws the contents of a floor into the view (modules that draw more override it).</summary>
        public virtual void onPianoDrawChildren(csiObject piano, csiDrawMode mode) { }

        // Walls' queries of a component: counts and removals by two fields, a typology by name, rows by filter, elements linked to an object.
        public int getDataCount(int ot_type, string var1, string value1, string var2, string value2)
        {
            return findIDs(ot_type, var1, value1, var2, value2).Count;
        }

        /// <summary>Removes the objects whose var1 and var2 equal the values; the number removed.</summary>
        public int removeObjects(int ot_type, string var1, string value1, string var2, string value2)
        {
            List<int> ids = findIDs(ot_type, var1, value1, var2, value2);
            for (int k = ids.Count - 1; k >= 0; k--) removeObject(ot_type, ids[k]);
            return ids.Count;
        }

        public csiObject getObject(int ot_type, string var1, string value1, string var2, object value2)
        {
            return getObject(ot_type, var1, value1, var2, Convert.ToString(value2));
        }

        /// <summary>The typology by name from this model, else (bArchivio) from the typologies archive; null when missing.</summary>
        public csiTipologia getTipologia(string nome, bool bArchivio)
        {
            int t = (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA;
            csiTipologia tip = getObject(t, "Nome", nome) as csiTipologia;
            if (tip == null && bArchivio && cmpTipologie != null)
                tip = cmpTipologie.getObject(t, "Nome", nome) as csiTipologia;
            return tip;
        }

        /// <summary>The rows of the type matching a DataTable filter expression, in the given sort order.</summary>
        public csiDataRow[] getCsiDataRowsFS(int ot_type, string filter, string sort)
        {
            return Array.ConvertAll(getDataTable(ot_type).Select(filter, sort), r => new csiDataRow(r));
        }

        /// <summary>The objects of the type linked to an object (their Link equals its getLink()).</summary>
        public csiObject[] getLinkElements(int ot_type, string link)
        {
            return getObjects(ot_type, "Link", link);
        }

        // A column's rotation for its drawing, an element found by its link name among some types, the current object of a type,
        // and the typologies the elements of one kind use.
        /// <summary>The rotation angle stored in degrees (rotZ) as the shapes turn it, in radians.</summary>
        public double getAlfaTXT(double rotZ)
        {
            return rotZ * Math.PI / 180.0;
        }

        /// <summary>The first object of those types whose link name ("Object.Name") is linkName; null when none is.</summary>
        public csiObject getElementoByLinkName(int[] types, string linkName)
        {
            foreach (int t in types)
            {
                csiObject o = getElementByLinkName(t, linkName);
                if (o != null) return o;
            }
            return null;
        }
    
        /// <summary>The current object of the type (setCurrentObject); null when none is set.</summary>
        public csiObject getCurrentObject2(int ot_type)
        {
            int id = getCurrentObject(ot_type);
            return id > 0 ? getObject(ot_type, id) : null;
        }

        /// <summary>Marks "Utilizzata" each typology (type 208) that an object of the kind named elemento ("Muro") names as its Tipologia.</summary>
        public void UpdateUtilizzoTipologie(string elemento)
        {
            HashSet<string> used = tipologieUsate(registered.Where(r => r.Value.objectName() == elemento).Select(r => getDataTable(r.Key)));
            foreach (csiObject o in getObjects((int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA))
                if (used.Contains(o.getVarS("Nome"))) o.setVar("Utilizzata", true);
        }

        // csiComponent: lookups the tender, registry and archive objects make (objects by two fields, position by name, registry copy).
        public CultureInfo csiCulture { get { return CultureInfo.InvariantCulture; } }

        /// <summary>1-based position of the object whose variable var equals value; 0 if none.</summary>
        public static int indexOf(string value, csiObject[] objs, string var)
        {
            for (int i = 1; objs != null && i <= objs.Length; i++)
                if (objs[i - 1] != null && objs[i - 1].getVarS(var).Equals(value)) return i;
            return 0;
        }

        public csiObject[] getObjects(int ot_type, string var, string value)
        {
            return getObjects(ot_type, var, value, "", "", true);
        }

        /// <summary>The objects whose var1 equals value1 and (when var2 is given) var2 equals value2.</summary>
        public csiObject[] getObjects(int ot_type, string var1, string value1, string var2, string value2, bool bInit)
        {
            return findIDs(ot_type, var1, value1, var2, value2).ConvertAll(id => getObject(ot_type, id, bInit)).ToArray();
        }

        /// <summary>
        /// Copies into this model the registry entries (type 100) of the registry archive that it lacks, matched on key;
        /// bReplace also overwrites the ones it has.
        /// </summary>
        public void updateAnagrafica(string key, bool bReplace)
        {
            if (cmpAnagrafica == null || cmpAnagrafica == this) return;
            DataTable src = cmpAnagrafica.getDataTable(100), dst = getDataTable(100);
            if (!src.Columns.Contains(key)) return;
            foreach (DataColumn c in src.Columns)
                if (!dst.Columns.Contains(c.ColumnName)) dst.Columns.Add(c.ColumnName, c.DataType);
            foreach (DataRow r in src.Rows)
            {
                DataRow d = null;
                foreach (DataRow x in dst.Rows)
                    if (Convert.ToString(x[key]).Equals(Convert.ToString(r[key]))) { d = x; break; }
                if (d != null && !bReplace) continue;
                if (d == null) { d = dst.NewRow(); dst.Rows.Add(d); d["ID"] = dst.Rows.Count; }
                foreach (DataColumn c in src.Columns)
                    if (c.ColumnName != "ID") d[c.ColumnName] = r[c.ColumnName];
            }
        }

        public csiObject getObjectAutomatic(int ot_type, int index)
        {
            return getObject(ot_type, index);
        }

        /// <summary>
        /// The data set that holds the type's table (the model's own), the table given a column for each property its
        /// list shows (a new model's table holds only the variables set so far), so that the list's columns bind to it.
        /// </summary>
        public DataSet getDataSet(int ot_type)
        {
            DataTable t = getDataTable(ot_type);
            csiObject o;
            if (!registered.TryGetValue(ot_type, out o)) return t.DataSet;
            PropertyInfo[] props = o.getProperties();
            for (int a = 1; a <= props.Length; a++)
                if (o.getBrowsableAttribute(a) && !o.getHideProperties().Contains(props[a - 1].Name) && !t.Columns.Contains(props[a - 1].Name))
                    t.Columns.Add(props[a - 1].Name, csiObject.storeType(props[a - 1].PropertyType));
            return t.DataSet;
        }

        /// <summary>The municipalities (type 108) written to an XML file.</summary>
        public void saveComuni(string filename)
        {
            getDataTable(108).WriteXml(filename, XmlWriteMode.WriteSchema);
        }

        /// <summary>A new association (type 162) between two linked objects.</summary>
        public csiAssociazione addAssociazione(string link1, string tipo, string link2)
        {
            csiAssociazione a = new csiAssociazione(this);
            a.createDataRow();
            a.setDefault();
            a.Link1 = link1;
            a.Tipo = tipo;
            a.Link2 = link2;
            addNewObject(a);
            return a;
        }

        /// <summary>The kinds of element a theme can act on: the object classes of the model.</summary>
        public string[] checkElementiTema()
        {
            string[] names = getRegisters(1);
            return names.Length > 0 ? names : new string[] { "(non assegnato)" };
        }

        /// <summary>The objects whose rows pass a DataTable filter expression.</summary>
        public csiObject[] getObjects(int ot_type, string filter)
        {
            return getObjectsFS(ot_type, filter, "");
        }

        /// <summary>The archive component by its name (comuni, tipibase, tipologie, anagrafica, prezzi, territorio); null if not loaded.</summary>
        public csiComponent getCmpArchivio(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "comuni": return cmpComuni;
                case "tipibase": return cmpTipiBase;
                case "tipologie": return cmpTipologie;
                case "anagrafica": return cmpAnagrafica;
                case "prezzi": return cmpPrezzi;
                case "territorio": return cmpTerritorio;
            }
            return null;
        }

        public csiObject[] getObjects(int ot_type, string var, string value, bool bInit)
        {
            return getObjects(ot_type, var, value, "", "", bInit);
        }

        public csiObject getObject(int ot_type, string var1, string value1, string var2, string value2)
        {
            csiObject[] o = getObjects(ot_type, var1, value1, var2, value2, true);
            return o.Length > 0 ? o[0] : null;
        }

        /// <summary>The first free value prefix+n of the variable among the objects of the type.</summary>
        public string getNextName(int ot_type, string var, string prefix)
        {
            int n = getDataCount(ot_type) + 1;
            while (getDataCount(ot_type, var, prefix + n.ToString()) > 0) n++;
            return prefix + n.ToString();
        }

        /// <summary>Statistics of a numeric variable over the objects of the type: { count, sum, min, max, mean }; all 0 if none.</summary>
        public double[] getStatisticData2(int ot_type, string var)
        {
            return getStatisticData2(ot_type, var, "", "");
        }

        public double[] getStatisticData2(int ot_type, string var, string filterVar, string filterValue)
        {
            DataTable t = getDataTable(ot_type);
            if (filterVar == null) filterVar = "";
            if (!t.Columns.Contains(var) || (filterVar != "" && !t.Columns.Contains(filterVar))) return new double[5];
            List<double> v = new List<double>();
            foreach (DataRow r in t.Rows)
                if ((filterVar == "" || Convert.ToString(r[filterVar]).Equals(filterValue)) && r[var] != DBNull.Value)
                    v.Add(Convert.ToDouble(r[var], CultureInfo.InvariantCulture));
            if (v.Count == 0) return new double[5];
            double sum = 0, min = double.MaxValue, max = double.MinValue;
            foreach (double x in v) { sum += x; min = Math.Min(min, x); max = Math.Max(max, x); }
            return new double[] { v.Count, sum, min, max, sum / v.Count };
        }

        // csiComponent: what the program's command manager (melnoMex) asks of a model: its module and help
        // folders, the current object, the selection shown in its views, reloading, and the demo limits.
        /// <summary>The model a command opened or created, handed back to the one that asked for it.</summary>
        public csiComponent newComponent;

        /// <summary>While false, UpdateViews leaves the views as they are (set around modal editing).</summary>
        public bool bRefreshViews = true;

        public void setRefreshViews(bool b) { bRefreshViews = b; }

        /// <summary>The folder of the model's module: EdsDIR\modules\code\.</summary>
        public string getModulePath() { return csiTaskManager.EdsDIR + "\\modules\\" + (app == null ? "" : app.code) + "\\"; }

        /// <summary>The folder of the help pages, the module's help\ (as the program's tools open them).</summary>
        public string getHelpPath() { return getModulePath() + "help\\"; }

        /// <summary>Makes the object the current one of its type and shows it in every drawing view of the model.</summary>
        public void SelectObjectInViews(int ot_type, int objID)
        {
            setCurrentObject(ot_type, objID);
            foreach (IEdsView v in views.ToArray())
            {
                IEdsDrawView dv = v as IEdsDrawView;
                if (dv != null) dv.LocalizeElement(ot_type, objID, true);
            }
        }

        /// <summary>Reads the model file again and redraws the views.</summary>
        public void Reload()
        {
            if (FileName.Equals("") || !File.Exists(FileName)) return;
            Load(FileName);
            UpdateViews(0);
        }

        /// <summary>One line for each type whose objects a demo model limits: its name and how many it may hold.</summary>
        public string getDemoLimits()
        {
            string s = "";
            foreach (csiObject o in registered.Values.OrderBy(o => o.csiType()))
            {
                int max = getMaxElementiDemo(o.csiType());
                if (max >= 0) s += o.objectListName() + ": " + max.ToString() + "\r\n";
            }
            return s.Equals("") ? "Nessun limite" : s;
        }

        // csiComponent: the model written as an SQL script (menu ExportSQL) and as JSON (menu SaveAsJson).
        static string sqlType(Type t)
        {
            if (t == typeof(int) || t == typeof(long) || t == typeof(short)) return "INTEGER";
            if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) return "REAL";
            if (t == typeof(bool)) return "BOOLEAN";
            if (t == typeof(DateTime)) return "TIMESTAMP";
            return "TEXT";
        }

        static string sqlValue(object v)
        {
            if (v == null || v == DBNull.Value) return "NULL";
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is DateTime) return "'" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (v is IFormattable && !(v is string)) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            return "'" + v.ToString().Replace("'", "''") + "'";
        }

        /// <summary>
        /// Writes every table of the model (one per object type, "T&lt;type&gt;") as SQL: with bCreate
        /// a CREATE TABLE with its columns, with bInsert one INSERT per object. The writer is closed.
        /// </summary>
        public void ExportSQL(TextWriter w, bool bCreate, bool bInsert)
        {
            try
            {
                foreach (DataTable t in data.Tables)
                {
                    List<string> cols = new List<string>();
                    foreach (DataColumn c in t.Columns) cols.Add("\"" + c.ColumnName.Replace("\"", "\"\"") + "\"");
                    if (bCreate)
                    {
                        List<string> defs = new List<string>();
                        for (int i = 0; i < t.Columns.Count; i++) defs.Add(cols[i] + " " + sqlType(t.Columns[i].DataType));
                        w.WriteLine("CREATE TABLE \"" + t.TableName + "\" (" + string.Join(", ", defs) + ");");
                    }
                    if (bInsert)
                        foreach (DataRow r in t.Rows)
                        {
                            if (r.RowState == DataRowState.Deleted) continue;
                            List<string> vals = new List<string>();
                            foreach (DataColumn c in t.Columns) vals.Add(sqlValue(r[c]));
                            w.WriteLine("INSERT INTO \"" + t.TableName + "\" (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", vals) + ");");
                        }
                }
            }
            finally
            {
                w.Close();
            }
        }

        /// <summary>
        /// Writes the model beside its file as model.json: an object that maps each object type's
        /// name to the list of its objects, each a map of variable to value.
        /// </summary>
        public void SaveAsJsonByMap()
        {
            Dictionary<string, List<Dictionary<string, object>>> map = new Dictionary<string, List<Dictionary<string, object>>>();
            foreach (csiObject o in registered.Values)
            {
                DataTable t = getDataTable(o.csiType());
                List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
                foreach (DataRow r in t.Rows)
                {
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (DataColumn c in t.Columns) d[c.ColumnName] = r[c] == DBNull.Value ? null : r[c];
                    rows.Add(d);
                }
                map[o.objectName()] = rows;
            }
            string filename = Path.ChangeExtension(getActiveFileName(0), "json");
            File.WriteAllText(filename, JsonConvert.SerializeObject(map, Newtonsoft.Json.Formatting.Indented));
            csiActionCommand.ShowMessage(this, this, filename + " salvato con successo");
        }

        // csiComponent for the data views (list, property sheet, tree): moving through the objects of a type, what the user
        // may do with a type, statistics of a variable, association types, logical positions and view refreshes.
        /// <summary>The kinds of views (IEdsView.getTypeView).</summary>
        public enum eViewEditor { eVE_TreeView = 0, eVE_CAD = 1, eVE_DataEditor = 2, eVE_DataList = 3, eVE_Map = 4 }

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

        // A component's alias types, configured type objects and default objects; the Tags of a selection; the typologies
        // folder and lookup by name; a table's change notifications held off while objects are pasted in.
        public Dictionary<int, csiObjectAlias> csiAliasObjects = new Dictionary<int, csiObjectAlias>();

        /// <summary>The default category and typology configured for the type (null when none is).</summary>
        public csiConfigObject getTypeObject(int ot_type)
        {
            csiConfigObject o;
            return csiConfigObjects.TryGetValue(ot_type, out o) ? o : null;
        }


        /// <summary>The values of the variable over the objects of the type that match a DataTable filter expression.</summary>
        public string[] fillStringList(string[] list, int ot_type, string var, string filter, bool bNone)
        {
            List<string> l = new List<string>();
            if (bNone) l.Add("(non assegnato)");
            DataTable t = getDataTable(ot_type);
            if (t.Columns.Contains(var))
                l.AddRange(t.Select(filter ?? "").Select(r => System.Convert.ToString(r[var])));
            return l.ToArray();
        }

        /// <summary>Gives every object the same Tags (';'-separated).</summary>
        public void setTags(csiObject[] objs, string tags)
        {
            foreach (csiObject o in objs)
                o.setVar("Tags", tags);
        }

        /// <summary>Holds off (false) or gives back (true) the change notifications and index upkeep of the type's table.</summary>
        public void setSyncronizeTable(int ot_type, bool bSync)
        {
            DataTable t = getDataTable(ot_type);
            if (bSync) t.EndLoadData();
            else t.BeginLoadData();
        }

        /// <summary>The typology by name from the model, else from the typologies archive; null when missing.</summary>
        public csiTipologia getTipologiaByNome(string nome)
        {
            return getTipologia(nome, true);
        }

        /// <summary>The folder of the typology files (edsPath\models\tipologie\).</summary>
        public string getTipologiesPath()
        {
            return edsPath + "\\models\\tipologie\\";
        }

        /// <summary>The next free name of the type, on the name radix configured for the type ("" when none is).</summary>
        public string getNextName(int ot_type)
        {
            csiConfigObject c = getTypeObject(ot_type);
            return getNextName(ot_type, c == null || c.defaultRadixName == null ? "" : c.defaultRadixName);
        }

        /// <summary>Makes the object the current one of its type.</summary>
        public void setCurrentObject(csiObject obj)
        {
            setCurrentObject(obj.csiType(), obj.ID);
        }

        /// <summary>The program's etc folder, with the separator after it.</summary>
        public string getEtcPath()
        {
            return csiTaskManager.getEtcPath() + "\\";
        }

        // The drainage networks' node type, as csiRetiDeflusso names it.
        public const int act_Export2Excel = 1001;

        // The network's results are up to date (set at the end of a calculation, cleared when an input changes).
        public bool bCalculate;

        public Dictionary<string, csiDemoParameter> demoParameters = new Dictionary<string, csiDemoParameter>();

        public virtual void initDemoParameters() { }
        public virtual bool checkModelDemo() { return true; }

        public virtual List<csiObjectMsgLink> calculate(int mode) { return new List<csiObjectMsgLink>(); }
        public virtual double[] calcStatisticheRete(bool bEsploraDati) { return new double[0]; }
        public virtual void importStandardFiles(string path) { }
        public virtual void export2Kml(string filename) { }
        public virtual void export2Excel(string filename) { }

        // The component's named selections of "type.id" links (the CAD's current one is "c$"), and the CAD view a type's editor was opened from.
        readonly Dictionary<string, List<string>> selections = new Dictionary<string, List<string>>();

        public void addSelection(string name, List<string> links) { selections[name] = new List<string>(links); }

        public void removeSelection(string name) { selections.Remove(name); }

        public int getCountSelection(string name)
        {
            List<string> l;
            return selections.TryGetValue(name, out l) ? l.Count : 0;
        }

        /// <summary>The 1-based index-th link "type.id" of the selection.</summary>
        public string getDataSelection(string name, int index) { return selections[name][index - 1]; }

        /// <summary>The selected objects of type ot_type (0: of any type), in selection order; null when there are none.</summary>
        public csiObject[] getSelectionObjects(string name, int ot_type)
        {
            List<csiObject> r = new List<csiObject>();
            for (int i = 1; i <= getCountSelection(name); i++)
            {
                string[] p = getDataSelection(name, i).Split('.');
                int t;
                if (!int.TryParse(p[0], out t) || (ot_type != 0 && t != ot_type)) continue;
                csiObject o = getObject(t, "ID", p[1]);
                if (o != null) r.Add(o);
            }
            return r.Count > 0 ? r.ToArray() : null;
        }

        /// <summary>The CAD view behind an open view of the type ot_type, or null.</summary>
        public IEdsCADView getAssociateCADView(int ot_type)
        {
            foreach (IEdsView v in views)
                if (v.getObjType() == ot_type && v.getAssociateView() is IEdsCADView) return (IEdsCADView)v.getAssociateView();
            return null;
        }

        // The standard typology categories a table of typologies is imported into: each with the parameters its typologies
        // carry (an entry "[Categoria]" takes in the parameters of that category) and the cross-sections they may have. The
        // parameters are those the calculations read from the typologies (profiles: Iy, Wply, Avz...; masonry: fm, tau0, E,
        // G; soils: phi, coesione, ps; pipes: Ks, PN).
        static readonly Dictionary<string, string[]> tipologieStandard = new Dictionary<string, string[]>
        {
            // category -> { parameters, cross-sections }
            { "Materiali.acciai", new[] { "fyk;ftk;E;G;ps", "" } },
            { "Modelli.profilati", new[] { "A;Iy;Iz;Wely;Welz;Wply;Wplz;Avz;It;[Materiali.acciai]", "Doppio T;C;L;Circolare;Scatolare" } },
            { "Materiali.tubazioni", new[] { "Ks;PN;Di;Spessore", "Circolare" } },
            { "Materiali.murature", new[] { "ps;fm;tau0;E;G", "" } },
            { "Terreni", new[] { "ps;phi;coesione", "" } },
        };

        public static string[] getTipologiaCategorieStandard()
        {
            return tipologieStandard.Keys.ToArray();
        }

        /// <summary>The parameters of the category (';'-separated, "" for a category not among the standard ones).</summary>
        public static string getTipologiaParameters(string categoria)
        {
            string[] c;
            return categoria != null && tipologieStandard.TryGetValue(categoria, out c) ? c[0] : "";
        }

        /// <summary>The cross-sections of the category (';'-separated).</summary>
        public static string getTipologiaShapes(string categoria)
        {
            string[] c;
            return categoria != null && tipologieStandard.TryGetValue(categoria, out c) ? c[1] : "";
        }

        /// <summary>The parameters of the category an entry "[Categoria]" names.</summary>
        public string extractParametersFromCategoria(string param)
        {
            return getTipologiaParameters(param.Trim('[', ']'));
        }

        /// <summary>The unit of the parameter as its definition (csiParametro) gives it, from the model or the typologies archive; "" when none.</summary>
        public string getParameterUdM(string nome)
        {
            csiParametro p = getObject((int)csiObjType.oOGGETTOTIPOLOGIA, "Nome", nome) as csiParametro;
            if (p == null && cmpTipologie != null)
                p = cmpTipologie.getObject((int)csiObjType.oOGGETTOTIPOLOGIA, "Nome", nome) as csiParametro;
            return p == null ? "" : p.Udm;
        }

        // The parts of a component that need csiInterfaces.cs, O2Ob_csiApp.cs and csiTaskManager: its application, configured types, subcomponents, the views showing it; and edsApp.
        public csiApp app;
        public Dictionary<int, csiConfigObject> csiConfigObjects = new Dictionary<int, csiConfigObject>();
        public List<ISubComponent> subComponents = new List<ISubComponent>();
        public readonly List<IEdsView> views = new List<IEdsView>();

        partial void subComponentsExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            foreach (ISubComponent sc in subComponents)
                if (sc != null && sc.ExecuteAction(sender, action, param1, param2, param3)) return;
        }

        partial void subComponentsOnLoad(bool bNew)
        {
            foreach (ISubComponent sc in subComponents)
                if (sc != null) sc.OnLoad(bNew);
        }

        /// <summary>The object a drawing view shows (its level, profile, ...); null for a view that draws none.</summary>
        public csiObject getDrawObject(IEdsView view)
        {
            IEdsDrawView dv = view as IEdsDrawView;
            return dv == null ? null : dv.getObjectDraw() as csiObject;
        }

        public void registerObject(csiObject obj, string categoria, string tipologia)
        {
            registerObject(obj);
            csiTipologia.elementi[obj.objectName()] = categoria;
            if (!csiConfigObjects.ContainsKey(obj.csiType()))
                csiConfigObjects[obj.csiType()] = new csiConfigObject(categoria, tipologia);
        }

        /// <summary>
        /// A bitmap of the program's image folder (EdsDIR\images\name.png), null when it is not there.
        /// </summary>
        public static Bitmap getImage(string name)
        {
            string f = csiTaskManager.EdsDIR + "\\images\\" + name + ".png";
            return File.Exists(f) ? new Bitmap(f) : null;
        }

        /// <summary>
        /// How many objects of the type the model may hold: -1 without limit, the demo limit in demo mode.
        /// </summary>
        public int getNumMaxObjects(int ot_type)
        {
            return csiTaskManager.demo ? getMaxElementiDemo(ot_type) : -1;
        }

        public void addRefView(IEdsView view) { if (!views.Contains(view)) views.Add(view); }
        public void delRefView(IEdsView view) { views.Remove(view); }

        public void Close()
        {
            foreach (IEdsView v in views.ToArray())
                delRefView(v);
        }

        /// <summary>The prefix of the layers of this model's objects: the objects' own prefix, which their names and so their layers begin with ("RD": RDTratto, RDNodo ...; none for a model with no prefix).</summary>
        public string getPrefixLayer()
        {
            return getObjectPrefix();
        }

        /// <summary>Draws the references (photos, notes, ...: type 109) linked to that object.</summary>
        public void drawReferences(csiDrawMode mode, string link)
        {
            foreach (csiObject r in getObjects(109, "Link", link))
                r.draw(mode);
        }
    }

    /// <summary>A unit system: "SI", or "EN" when English units are chosen (option SDM.English).</summary>
    public class csiUnits
    {
        public string udm = csiConfig.getValue("SDM.English", false) ? "EN" : "SI";
    }

    public partial class csiDataRow
    {
        public readonly DataRow row;

        public csiDataRow(DataRow row) { this.row = row; }

        public int getI(string name)
        {
            return row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? Convert.ToInt32(row[name]) : 0;
        }

        // csiDataRow: a flag of the row.
        /// <summary>The flag's value; false when the row has no such column or no value.</summary>
        public bool getB(string name)
        {
            return row.Table.Columns.Contains(name) && row[name] != DBNull.Value && Convert.ToBoolean(row[name]);
        }
    }

    // What the network components (csiDefNet, csiRetiDeflusso, ...) override: calculation, statistics, exchange files, demo limits.
    /// <summary>A limit of the demo mode of a component (e.g. the maximum number of reaches).</summary>
    public class csiDemoParameter
    {
        public string descrizione;
        public object value;

        public csiDemoParameter(string descrizione, object value)
        {
            this.descrizione = descrizione;
            this.value = value;
        }

        public int valueI { get { return Convert.ToInt32(value); } }
    }

    /// <summary>
    /// The subcomponent every opened component gets: it adds no objects of its own to the model; it runs the component's
    /// own actions (showing a type, inserting a new object) and fills the new-model wizards' data from the model.
    /// </summary>
    public class edsApp : ISubComponent
    {
        /// <summary>The lists' Nuovo: the insert editor of a new object of the type param1.</summary>
        public const int act_NewObject = 198;
        /// <summary>A list's row shown: the sheet of the object param2 of the type param1, among those of the list's filter param3.</summary>
        public const int act_EditObject = 199;

        public csiComponent component;

        public edsApp(csiComponent component) { this.component = component; }

        public void setComponent(csiComponent component) { this.component = component; }
        public void registerObjects() { }
        public csiObject getObject(int ot_type, int index, bool bInit) { return null; }

        /// <summary>
        /// Shows the type param1 (cmd_SHOW_LIST_EDITOR: its list, titled param3; cmd_EDIT_OBJECT: the sheet of its object
        /// param2, as the tree's nodes ask), a list's row (act_EditObject) or opens the insert editor of a new object of
        /// it (act_NewObject); false for any other action.
        /// </summary>
        public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case csiActionCommand.cmd_SHOW_LIST_EDITOR:
                    csiActionCommand.ShowListEditor(component, sender, param1, param3, false);
                    return true;
                case csiActionCommand.cmd_EDIT_OBJECT:
                    csiActionCommand.ShowDataEdit(component, sender, param1, param2);
                    return true;
                case act_EditObject:
                case act_NewObject:
                    csiActionCommand ac = new csiActionCommand(component, sender);
                    ac.cmd = action == act_NewObject ? csiActionCommand.cmd_FORCE_NEW_OBJECT : csiActionCommand.cmd_SHOW_DATA_EDITOR;
                    ac.ot_type = param1;
                    // a new object's editor is on the ID it will take
                    ac.objID = action == act_NewObject ? component.getDataCount(param1) + 1 : param2;
                    ac.filter = param3;
                    component.switchCommand(ac);
                    return true;
            }
            return false;
        }

        public void OnLoad(bool bNew) { }
        public string printDocument(int index, string title, int mode) { return ""; }
        public string getStatusInfo() { return ""; }
        public void initializeAccessSchema() { }
        public string getExtendedProperty(csiObject csiObj, string propertyName, string parameters) { return ""; }

        /// <summary>
        /// Fills the data a network's wizard starts from with what the model holds, as the network's setWizardData writes
        /// it back: the network's name (unless the wizard names a new one), type, scope and municipality; for a sewer, the
        /// calculation's supply and peak factor (3134) and the design's peak factor Cp (3169); the rain law's kind (3122:
        /// its position in the list of laws) and coefficients. What the user leaves in the wizard thus goes back unchanged.
        /// </summary>
        public void initWizardData(Object data)
        {
            csiReteTrasporto rete = component.getMainObject() as csiReteTrasporto;
            csiLeggePioggia lp = component.getObject(3122, 1) as csiLeggePioggia;
            int legpio = lp == null ? 0 : Math.Max(0, Array.IndexOf(LegPio._ListofTipoLeggePioggia, lp.Descrizione));
            csiWizardDataFgnNet f = data as csiWizardDataFgnNet;
            if (f != null)
            {
                if (rete != null)
                {
                    if (f.Nome.Equals("")) f.Nome = rete.Nome;
                    f.Tipo = rete.Tipo;
                    f.Comune = rete.Comune;
                    if (rete is csiFognatura) f.Ambito = ((csiFognatura)rete).Ambito;
                }
                csiCalcoloReteFognatura calc = component.getObject(3134, 1) as csiCalcoloReteFognatura;
                if (calc != null)
                {
                    f.Dotazione = calc.Dotazione;
                    f.Kp = calc.Kp;
                }
                csiObject progetto = component.getObject(3169, 1);
                if (progetto != null) f.Cp = progetto.getVarD("Cp");
                if (lp != null)
                {
                    f.legpio = legpio;
                    f.legpio1_a = lp.a;
                    f.legpio1_n = lp.n;
                    f.legpio2_a = lp._a;
                    f.legpio2_n = lp._n;
                    f.legpio2_a1 = lp.a1;
                    f.legpio2_n1 = lp.n1;
                    f.legpio2_to = lp.to;
                    f.legpio3_a = lp.__a;
                    f.legpio3_b = lp.b;
                    f.legpio3_m = lp.m;
                }
            }
            csiWizardDataDefNet d = data as csiWizardDataDefNet;
            if (d != null)
            {
                if (rete != null) d.Tipo = rete.Tipo;
                if (lp != null)
                {
                    d.legpio = legpio;
                    d.legpio1_a = lp.a;
                    d.legpio1_n = lp.n;
                    d.legpio2_a = lp._a;
                    d.legpio2_n = lp._n;
                    d.legpio2_a1 = lp.a1;
                    d.legpio2_n1 = lp.n1;
                    d.legpio2_to = lp.to;
                }
            }
        }

        public void applyWizardData(Object data) { }
        public void setDefault(csiObject csiObj) { }
        public Object getCalc(int index) { return null; }
        public int[] getDataTypesExplore() { return new int[0]; }
        public void updateCommands(csiObject csiObj, ref Dictionary<string, csiActionCommand> commands) { }
        public string getObjectName() { return "edsApp"; }
        public override string ToString() { return getObjectName(); }
    }
}
