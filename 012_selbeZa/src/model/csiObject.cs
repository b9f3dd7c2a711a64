// The base of every model object: identity, the variable store every property goes through, and the virtual members subclasses override.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using edsLibrary.Attributes;
using System.IO;
using selbeZa._csiClasses;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    [TypeDescriptionProvider(typeof(csiObjectDescriptionProvider))]
    public partial class csiObject : IObjectEditor, ICsiObject
    {
        public enum checkMode { insert, input, verify, delete, modeChart }

        // The vertex actions are the codes of the commands that ask for them (csiCloseCommand).
        public enum csiActions { Synchronize3D = 901, EditVertice, MoveVertice = (int)cmdType.cmd_vertex_show, InvertVertex = (int)cmdType.cmd_vertex_invert, Expand = (int)cmdType.cmd_vertex_add }

        public class edsBooleanConverter : selbeZa.edsBooleanConverter { }

        public static class csiObjectTypes
        {
            public const int IW_DISEG = 159;
        }

        public class csiNewObjectRequest
        {
            public csiActionCommand ac;
            public string query = "";
            public object view;
            public bool bQuery;
            public csiObject objParent;

            public csiNewObjectRequest() { }

            public csiNewObjectRequest(object view, csiObject objParent)
            {
                this.view = view;
                this.objParent = objParent;
            }
        }

        public csiComponent component;
        public DataRow row;
        public int index = -1;
        public csiObject parent;
        public bool UpdateDraw;

        public csiObject(csiComponent component) : this(component, 0) { }

        public csiObject(csiComponent component, int index)
        {
            this.component = component;
            this.index = index - 1;
            if (component == null || index < 1) return;
            DataTable t = component.getDataTable(csiType());
            if (index <= t.Rows.Count) row = t.Rows[index - 1];
        }

        //  Variable store: each variable is a column of the type's table, the object's values are its row.

        // An object bound to a row of its table keeps it; a new object gets a new row.
        public void createDataRow()
        {
            if (row == null) row = component.getDataTable(csiType()).NewRow();
        }

        //  New variables are stored as double (numbers), bool, DateTime or string; a value a typed column cannot hold turns the column into text.

        static Type storeType(object value)
        {
            return value == null ? typeof(string) : storeType(value.GetType());
        }

        /// <summary>The column type that holds values of the type.</summary>
        internal static Type storeType(Type t)
        {
            if (t == typeof(bool) || t == typeof(DateTime)) return t;
            if (typeof(IConvertible).IsAssignableFrom(t) && t.IsPrimitive || t == typeof(decimal)) return typeof(double);
            return typeof(string);
        }

        static string text(object v)
        {
            return v is IFormattable ? ((IFormattable)v).ToString(v is double || v is float ? "R" : null, CultureInfo.InvariantCulture) : v.ToString();
        }

        // Variable names are case-sensitive (R and r are two variables); a table's column lookup is not.
        static DataColumn column(DataTable t, string name)
        {
            DataColumn c = t.Columns[name];
            return c != null && c.ColumnName == name ? c : null;
        }

        DataColumn getColumn(string name, Type type)
        {
            if (row == null) createDataRow();
            DataTable t = row.Table;
            return column(t, name) ?? t.Columns.Add(name, type);
        }

        void toText(DataColumn c)
        {
            DataTable t = c.Table;
            DataColumn s = new DataColumn(c.ColumnName + "\u0001", typeof(string));
            t.Columns.Add(s);
            foreach (DataRow r in t.Rows)
                if (r[c] != DBNull.Value) r[s] = text(r[c]);
            if (row.RowState == DataRowState.Detached && row[c] != DBNull.Value) row[s] = text(row[c]);
            int ord = c.Ordinal;
            t.Columns.Remove(c);
            s.ColumnName = c.ColumnName;
            s.SetOrdinal(ord);
        }

        public object getVar(string name)
        {
            DataColumn c = row == null ? null : column(row.Table, name);
            if (c == null) return null;
            object v = row[c];
            return v == DBNull.Value ? null : v;
        }

        public string getVarS(string name)
        {
            object v = getVar(name);
            return v == null ? "" : text(v);
        }

        public double getVarD(string name)
        {
            object v = getVar(name);
            if (v == null) return 0;
            if (v is string)
            {
                double d;
                return double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
            if (v is bool) return (bool)v ? 1 : 0;
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        public int getVarI(string name)
        {
            object v = getVar(name);
            if (v is string || v is double || v is float || v is decimal) return (int)Math.Round(getVarD(name));
            if (v == null) return 0;
            if (v is bool) return (bool)v ? 1 : 0;
            return Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        public bool getVarB(string name)
        {
            object v = getVar(name);
            if (v == null) return false;
            if (v is bool) return (bool)v;
            if (v is string)
            {
                string s = ((string)v).Trim().ToLowerInvariant();
                return s == "true" || s == "1" || s == "si" || s == "sì";
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0;
        }

        public DateTime getVarDateTime(string name)
        {
            object v = getVar(name);
            if (v == null) return DateTime.MinValue;
            if (v is DateTime) return (DateTime)v;
            DateTime d;
            return DateTime.TryParse(v.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
        }

        public void setVar(string name, object value)
        {
            DataColumn c = getColumn(name, storeType(value));
            object v = value;
            if (v == null || (v is string && (string)v == "" && c.DataType != typeof(string))) v = DBNull.Value;
            else if (c.DataType == typeof(string)) v = v is string ? v : text(v);
            else if (c.DataType != v.GetType())
            {
                try { v = Convert.ChangeType(v, c.DataType, CultureInfo.InvariantCulture); }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    toText(c);
                    v = v is string ? v : text(v);
                }
            }
            // A variable given the value it holds leaves its row (and the model) unchanged.
            if (!v.Equals(row[name])) row[name] = v;
            UpdateDraw = true;
        }

        public double setVarD(string name, double value) { setVar(name, value); return value; }
        public int setVarI(string name, int value) { setVar(name, value); return value; }
        public string setVarS(string name, string value) { setVar(name, value); return value; }

        //  Range: a property's [Range("[min;max]")] ("]" or "[" turned outwards marks an open end).

        RangeAttribute getRange(string name)
        {
            PropertyInfo p = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return p == null ? null : (RangeAttribute)Attribute.GetCustomAttribute(p, typeof(RangeAttribute));
        }

        public bool checkRange(string name, double value)
        {
            RangeAttribute r = getRange(name);
            return r == null || r.check(value);
        }

        public void setVarRange(string name, double value)
        {
            RangeAttribute r = getRange(name);
            if (r != null && !r.check(value))
            {
                if (value < r.Min && r.MinIncluso) value = r.Min;
                else if (value > r.Max && r.MaxIncluso) value = r.Max;
                else return;
            }
            PropertyInfo p = GetType().GetProperty(name);
            if (p != null && p.PropertyType == typeof(int)) setVar(name, (int)Math.Round(value));
            else setVar(name, value);
        }

        //  _ListofX checks: a value kept for a property with a static _Listof<name> list must be one of its entries.

        Array listOf(string name)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField("_Listof" + name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (f != null) return f.GetValue(null) as Array;
            }
            return null;
        }

        /// <summary>
        /// The value of the variable, def when it is not one of its list (_Listof&lt;name&gt;); a variable never set takes def
        /// as its value, so that the model's filters (Stato='Valido', ...) find what the object shows.
        /// </summary>
        public string getCheckString(string name, string def)
        {
            string v = getVarS(name);
            if (v == "")
            {
                if (row != null && !string.IsNullOrEmpty(def)) setVar(name, def);
                return def;
            }
            Array list = listOf(name);
            if (list != null && Array.IndexOf(list, v) < 0) return def;
            return v;
        }

        public int getCheckInt(string name, int def)
        {
            if (getVar(name) == null) return def;
            int v = getVarI(name);
            Array list = listOf(name);
            if (list is int[] && Array.IndexOf((int[])list, v) < 0) return def;
            if (list is string[] && Array.IndexOf((string[])list, v.ToString()) < 0) return def;
            return v;
        }

        //  Identity

        public int ID
        {
            get { return getVarI("ID"); }
            set { setVar("ID", value); }
        }

        public int Pos
        {
            get { return getVarI("Pos"); }
            set { setVar("Pos", value); }
        }

        public string Link
        {
            get { return getVarS("Link"); }
            set { setVar("Link", value); }
        }

        public int getID() { return ID; }

        public string getLink()
        {
            return csiType().ToString() + "." + ID.ToString();
        }

        public string getLinkName()
        {
            return objectName() + "." + getName();
        }

        public string getGoodLinkName()
        {
            return objectGoodName() + "." + getName();
        }

        public string objectGoodName()
        {
            return objectName();
        }

        public bool isSubClassOf(string typeName)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
                if (t.FullName == typeName || t.Name == typeName) return true;
            return false;
        }

        //  Copy and synchronisation

        public virtual void copyFrom(csiObject obj)
        {
            if (obj == null || obj.row == null) return;
            foreach (DataColumn c in obj.row.Table.Columns)
                if (c.ColumnName != "ID") setVar(c.ColumnName, obj.getVar(c.ColumnName));
        }

        public csiObject clone()
        {
            csiObject o = (csiObject)Activator.CreateInstance(GetType(), component, 0);
            o.createDataRow();
            o.copyFrom(this);
            return o;
        }

        /// <summary>Values go to the row as they are set; a new object's row joins its table only in addNewObject.</summary>
        public void syncronize(bool bSave)
        {
            if (row == null || bSave) return;
            int r = row.Table.Rows.IndexOf(row); if (r >= 0) index = r;
        }

        public void refresh()
        {
            UpdateDraw = true;
        }

        //  Primary key: the value of the key variable must be unique among the objects of the type.

        public bool checkPrimaryKey(string name, string value)
        {
            DataTable t = component.getDataTable(csiType());
            if (!t.Columns.Contains(name)) return true;
            foreach (DataRow r in t.Rows)
                if (r != row && r[name] != DBNull.Value && r[name].ToString() == value) return false;
            return true;
        }

        //  Geometry: "x;y;z;x;y;z..." in Coordinate (model) or CoordinateLatLng (map).

        static string coordsVar(int drawmode)
        {
            return drawmode == csiDrawMode.LatLng ? "CoordinateLatLng" : "Coordinate";
        }

        public virtual point3D[] loadCoords(int drawmode)
        {
            string s = getVarS(coordsVar(drawmode));
            if (s == "") return new point3D[0];
            string[] v = s.Split(';');
            point3D[] p = new point3D[v.Length / 3];
            for (int i = 0; i < p.Length; i++)
                p[i] = new point3D(double.Parse(v[3 * i], CultureInfo.InvariantCulture),
                    double.Parse(v[3 * i + 1], CultureInfo.InvariantCulture), double.Parse(v[3 * i + 2], CultureInfo.InvariantCulture));
            return p;
        }

        public virtual void saveCoords(int drawmode, point3D[] coords)
        {
            StringBuilder sb = new StringBuilder();
            if (coords != null)
                foreach (point3D p in coords)
                {
                    if (sb.Length > 0) sb.Append(';');
                    sb.Append(p.x.ToString("R", CultureInfo.InvariantCulture)).Append(';')
                      .Append(p.y.ToString("R", CultureInfo.InvariantCulture)).Append(';')
                      .Append(p.z.ToString("R", CultureInfo.InvariantCulture));
                }
            setVar(coordsVar(drawmode), sb.ToString());
        }

        //  A point object's position: X/Y/Z in the model, Lng/Lat on the map.

        public double getX() { return getX(csiDrawMode.WorldCAD); }
        public double getY() { return getY(csiDrawMode.WorldCAD); }
        public double getZ() { return getVarD("Z"); }
        public double getX(int drawmode) { return getVarD(drawmode == csiDrawMode.LatLng ? "Lng" : "X"); }
        public double getY(int drawmode) { return getVarD(drawmode == csiDrawMode.LatLng ? "Lat" : "Y"); }
        public double getZ(int drawmode) { return getVarD("Z"); }
        public void setX(double x) { setX(csiDrawMode.WorldCAD, x); }
        public void setY(double y) { setY(csiDrawMode.WorldCAD, y); }
        public void setX(int drawmode, double x) { setVar(drawmode == csiDrawMode.LatLng ? "Lng" : "X", x); }
        public void setY(int drawmode, double y) { setVar(drawmode == csiDrawMode.LatLng ? "Lat" : "Y", y); }

        //  Overridables, with the behaviour of an object that adds nothing

        public virtual string objectName() { return GetType().Name; }
        public virtual string objectListName() { return objectName(); }
        public virtual int csiType() { return 0; }
        public virtual string getName() { return getVarS(getPropKeyName()); }
        public virtual string getPropKeyName() { return "Nome"; }
        public virtual string primaryKey() { return getPropKeyName(); }
        public virtual bool isSingle() { return false; }
        public virtual int csiParent() { return 0; }
        public virtual string[] csiParentRelation() { return new string[0]; }
        public virtual void init() { }
        public virtual void setDefault() { }
        public virtual int getIcon(int mode) { return 0; }
        public virtual string getTooltip(csiDrawMode mode) { return objectName() + " " + getName(); }
        public virtual string getLayerName(csiDrawMode mode) { return objectName(); }
        public virtual string[] getHideProperties() { return new string[0]; }
        public virtual string[] getTemaProperties() { return new string[0]; }
        public virtual string[] getConfigurationParametersForModify() { return new string[0]; }
        public virtual string[] getConfigurationParametersForCompare() { return new string[0]; }
        public virtual Dictionary<string, csiActionCommand> getCommands() { return new Dictionary<string, csiActionCommand>(); }
        public virtual bool ExecuteAction(object sender, int action, int param1, int param2, string param3) { return false; }
        public virtual csiActionCommand checkActionCommand(csiActionCommand ac) { return ac; }
        public virtual csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }
        public virtual csiCheck CheckAction(int cmd) { return csiCheck.getTrue(); }
        public virtual string find(object sender, string varname, string value) { return value; }
        public virtual double calc(object sender, string varname, double value) { return value; }
        public virtual bool recalc(string name) { return false; }
        public virtual bool invalidateCalc(string name) { return false; }
        public virtual object getDefaultClass(string tipo) { return null; }
        public virtual string getOpenDialogFilter(string varname) { return "Tutti i file (*.*)|*.*"; }
        public virtual void onAfterInsert(string parameters) { }
        public virtual bool isAlternativeNew() { return false; }
        public virtual void onAlternativeNewObject() { }
        public virtual string getNewObjectName() { return objectName(); }
        public virtual string[] getNewObjectList(int mode) { return new string[0]; }
        public virtual bool canLoadExternalData(int mode) { return false; }
        public virtual string getFilterImportData(int mode) { return ""; }
        public virtual bool loadExternalData(string filename) { return false; }
        public virtual bool canSaveExternalData(int mode) { return false; }
        public virtual string getFilterExportData(int mode) { return ""; }
        public virtual bool saveExternalData(string filename, string parameters) { return false; }
        public virtual string printDocument(int index, string title, int mode) { return ""; }
        public virtual string printTxtDocument(int index, string title, int mode) { return ""; }
        public virtual string getDocumentTemplate(int mode) { return ""; }
        public virtual string getDataEditTemplate(int mode) { return component.getDataEditTemplateFilename(this, mode); }
        public virtual int getArchivioMode(string key) { return 0; }
        public virtual bool showWizard() { return false; }
        public virtual bool HasEtichette() { return false; }
        public virtual bool isCalcObj() { return false; }
        public virtual bool isLogicPos() { return false; }
        public virtual string getStyle() { return ""; }
        public virtual csiParameter.ParametersList getParameters() { return null; }
        public virtual string[] getChartList() { return new string[0]; }
        public virtual csiChartData getChartData(csiChartMode mode) { return null; }
        public virtual List<csiObjectMsgLink> check() { return new List<csiObjectMsgLink>(); }
        public virtual List<csiObjectEvent> getListener() { return new List<csiObjectEvent>(); }
        public virtual void onEvent(csiObjectEvent objEvent) { }
        public virtual int onRemoving() { return 0; }
        public virtual double getZ(double x, double y, uSdM udm, bool bInterpola) { return 0; }

        //  Drawing

        /// <summary>
        /// Draws the object on the mode's view: with bShowChildreen first the objects of the types it gives access to
        /// (each type when its layer is on in the view), then the references linked to it and its own geometry on its
        /// layer, linked to it: getShape2D in plan, getShape3D in 3D, its line or point on a map.
        /// </summary>
        public virtual void draw(csiDrawMode mode)
        {
            if (mode.bShowChildreen) drawChildreen(mode);
            string layer = getLayerName(mode);
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(layer);
            component.drawReferences(mode, getLink());
            csiRifInfo rif = getRif(component.getDrawObject(mode.view));
            if (mode.drawmode == csiDrawMode.View3D)
            {
                csiShape3D shape = getShape3D(mode, rif);
                if (shape != null) shape.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == csiDrawMode.LatLng) drawMap(mode);
            else
            {
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null) shape.draw(mode.cadView());
            }
            mode.view.changeLayer(oldLayer);
        }

        // The objects of each type the object gives access to, each drawn with that access's own show flags.
        void drawChildreen(csiDrawMode mode)
        {
            csiDrawMode child = new csiDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
            child.tags = mode.tags;
            child.EsportaLayer = mode.EsportaLayer;
            child.associateView = mode.associateView;
            foreach (csiObjectAccess a in component.getAccessObject(csiType()))
            {
                if (!a.bDrawShow && mode.drawmode == csiDrawMode.WorldCAD) continue;
                if (!a.bDraw3DShow && mode.drawmode == csiDrawMode.View3D) continue;
                csiObject type = component.getObject(a.ot_type, 0);
                if (type == null || !mode.view.isOnLayer(type.getLayerName(mode))) continue;
                child.bShowChildreen = a.bShowChildreen;
                child.bShowContainer = a.bShowContainer;
                for (int i = 1; i <= component.getDataCount(a.ot_type); i++)
                    component.getObject(a.ot_type, i).draw(child);
            }
        }

        // On a map: the line of the map coordinates, or the point at Lng/Lat.
        void drawMap(csiDrawMode mode)
        {
            IEdsGISView map = mode.gisView();
            if (map == null) return;
            point3D[] p = loadCoords(mode.drawmode);
            if ((p == null || p.Length < 2) && !hasPosition(mode.drawmode)) return;
            map.setTooltip(getTooltip(mode));
            map.setLink(getLink());
            if (p != null && p.Length >= 2) map.addPolyline(csiColor.foreground, 1, point2D.getList2D(p));
            else map.addPoint(getX(mode.drawmode), getY(mode.drawmode));
        }

        // Whether the object has a position of its own (X/Y in the model, Lng/Lat on the map).
        bool hasPosition(int drawmode) { return getVar(drawmode == csiDrawMode.LatLng ? "Lng" : "X") != null; }
        public virtual csiRifInfo getRif() { return new csiRifInfo(0, 0, 0, 1, 0); }
        public virtual csiRifInfo getRif(double x, double y) { return new csiRifInfo(x, y, 0, 1, 0); }
        public virtual csiRifInfo getRif(csiObject objView) { return objView == null ? getRif() : objView.getChildRif(this); }
        public virtual csiRifInfo getChildRif(csiObject child) { return getRif(); }
        public virtual csiRifInfo getChildRif(csiDrawMode mode) { return getRif(); }
        public virtual csiRifInfo getChildRif() { return getRif(); }
        public virtual double[] getBounds(csiDrawMode mode) { return null; }
        public virtual point3D getBasePoint() { return new point3D(getX(), getY(), 0); }
        public virtual string getLabelCoordsExtra(csiDrawMode mode, double x, double y) { return ""; }
        public virtual bool setLocation(csiDrawMode mode, double x, double y, double z, ref csiNewObjectRequest req, int index) { return false; }
        public virtual bool setLocation(csiDrawMode mode, double[] x, double[] y, double[] z, ref csiNewObjectRequest req, int index) { return false; }
        public virtual bool setLocation(csiDrawMode mode, double x1, double y1, double z1, double x2, double y2, double z2) { return false; }
        public virtual void moveLocation(csiDrawMode mode, double dx, double dy) { }
        public virtual bool newGraphObject(csiNewObjectRequest req) { return false; }
        public virtual void onBeforeGraphCreate(csiNewObjectRequest req) { }
        public virtual void onAfterGraphCreate(csiNewObjectRequest req) { }
        public virtual string getGeometryType(string name) { return ""; }
        public virtual List<string> getViewMode(int drawmode) { return new List<string>(); }
        /// <summary>
        /// The drawing file of the object's view in that mode: the one it shares (a bare name is taken in the model's
        /// folder, under the model's name), else beside the model, named after the model and the object
        /// ("rete.Fognatura.dwg"; "_&lt;mode&gt;" before the extension outside the plan); "" while the model has no file.
        /// </summary>
        public virtual string getViewName(csiDrawMode mode)
        {
            if (component.getActiveFileName(0).Equals("")) return "";
            string shared = component.getSharedCad(this, mode);
            string folder = component.getActiveFileName(3) + component.getActiveFileName(2);
            if (shared.Equals("")) return folder + "." + objectGoodName() + (mode.drawmode == csiDrawMode.WorldCAD ? "" : "_" + mode.drawmode) + ".dwg";
            return Path.GetDirectoryName(shared).Equals("") ? folder + "\\" + shared : shared;
        }
        public virtual bool isEnabledChild(string name, csiDrawMode mode) { return true; }
        public virtual bool isEnabledCommand(string name, csiDrawMode mode) { return true; }
        public virtual bool isEnabledInView(csiObject view) { return true; }
        public virtual bool hasChangeGeometry() { return false; }

        public static string getGraphType(int drawmode)
        {
            switch (drawmode)
            {
                case csiDrawMode.View3D: return "3D";
                case csiDrawMode.LOCAL: return "profilo";
                case csiDrawMode.SECTION: return "sezione";
                case csiDrawMode.LogSchema: return "schema";
                case csiDrawMode.LatLng: return "mappa";
                default: return "pianta";
            }
        }

        // What the CAD view asks of the object it draws: browsing the objects of its type, the block and snap used to insert
        // it, and the object whose properties stand in for its own.
        /// <summary>The object snap used while inserting this object: the configured one (CAD.OSnapMode).</summary>
        public virtual int osnapmode(csiDrawMode mode) { return Convert.ToInt32(csiConfig.getValue("CAD.OSnapMode", "0")); }

        public csiObject getFirst() { return component.getObject(csiType(), 1); }
        public csiObject getLast() { return component.getObject(csiType(), component.getDataCount(csiType())); }
        public csiObject getNext() { return component.getObject(csiType(), index + 2); }
        public csiObject getPrevious() { return index > 0 ? component.getObject(csiType(), index) : null; }

        /// <summary>Makes this the current object of its type.</summary>
        public void setCurrent() { component.setCurrentObject(csiType(), index + 1); }

        /// <summary>Title of the command that creates a new object of this type; "" when it has none.</summary>
        public virtual string getNewCommand() { return ""; }

        /// <summary>Name of the block inserted to draw the object: an element's own (csiElement.getBlockRef), else none.</summary>
        public string getBlockRef(int drawmode) { csiElement e = this as csiElement; return e == null ? "" : e.getBlockRef(drawmode); }

        /// <summary>Insertion data of the block (x scale, y scale, rotation): an element's own, else unscaled.</summary>
        public double[] getBlockInsert(int drawmode) { csiElement e = this as csiElement; return e == null ? new double[] { 1, 1, 0 } : e.getBlockInsert(drawmode); }

        /// <summary>The object whose properties are read when this one lacks one; none by default.</summary>
        public virtual csiObject getAlternateObjectProperties() { return null; }

        // The parts of csiObject that look into its component: file extension, messages, queries over the objects of its type.
        public string getExt()
        {
            return System.IO.Path.GetExtension(component.getActiveFileName(0)).TrimStart('.').ToLowerInvariant();
        }

        public void showRange(string name)
        {
            RangeAttribute r = getRange(name);
            if (r != null) component.addWarning(name + ": valore fuori dall'intervallo " + r.ToString());
        }

        public void showPrimaryKey(string name)
        {
            component.addWarning(objectName() + ": " + name + " già utilizzato");
        }

        //  Queries over the objects of this object's type

        public virtual csiObject selectObject(string var, double value)
        {
            csiObject[] objs = component.getObjects(csiType());
            if (objs == null) return null;
            foreach (csiObject o in objs)
                if (o.getVarD(var) == value) return o;
            return null;
        }

        public virtual csiObject selectLastObject()
        {
            csiObject[] objs = component.getObjects(csiType());
            return objs == null || objs.Length == 0 ? null : objs[objs.Length - 1];
        }

        public virtual double selectValueObjectByName(string var, string name)
        {
            csiObject o = component.getObject(csiType(), "Nome", name);
            return o == null ? 0 : o.getVarD(var);
        }

        // The checks an element reports: by default its hydraulic check, none when it has none.
        public virtual csiVerificaIdraulica getVerificaIdraulica(int mode) { return null; }

        public virtual csiVerifica getVerifica(int mode) { return getVerificaIdraulica(mode); }

        // Type ids of the pressure network objects as the reach file names them.
        public enum ot_type
        {
            OT_VERTICE = 154,
            OT_STILE = csiSchemaModel.csiStile,
            OT_RPNODO = 1101,
            OT_RPTRATTO = 1104,
            OT_PROFILO = objectType.tProfilo,
            OT_RPRETE = 5075
        }

        // The name other objects are associated to this one by, and a redraw in a given draw mode.
        /// <summary>The link name ("CollettoreScarico.C1") that associated objects hold in their "Associa a".</summary>
        public string getAssociationName() { return getLinkName(); }

        public void redraw(IEdsCADView view, int drawmode)
        {
            if (view != null) redraw(new csiDrawMode(view, drawmode, true, true));
        }

        // A data row for an object: a fresh one, or the one it is bound to; the model coordinates; the unit a property declares.
        /// <summary>bNew gives an object bound to a row of its table a new detached row; a new object keeps its detached row and the values it holds.</summary>
        public void createDataRow(bool bNew)
        {
            if (bNew && row != null && row.RowState != DataRowState.Detached) row = null;
            createDataRow();
        }

        public point3D[] loadCoords() { return loadCoords(csiDrawMode.WorldCAD); }

        /// <summary>The unit the property's SdM attribute gives for the system (0 SI, 1 imperial, 2 the SI variant).</summary>
        public uSdM getSdM(string varname, int sistema)
        {
            PropertyInfo p = GetType().GetProperty(varname);
            SdMAttribute a = p == null ? null : p.GetCustomAttribute<SdMAttribute>();
            return a == null ? default(uSdM) : a.getSdM(sistema);
        }

        // A string variable checked against a pick list; the frame of a child placed at a point.
        /// <summary>
        /// The stored value when the list holds it, else the list's first entry ("" for an empty list).
        /// </summary>
        public string getCheckString(string name, string[] list)
        {
            string v = getVarS(name);
            if (list == null || list.Length == 0) return v;
            return Array.IndexOf(list, v) >= 0 ? v : list[0];
        }

        public void setZ(int drawmode, double z) { setVar("Z", z); }

        /// <summary>This object's frame moved to the point (x, y) of it, where a child sits.</summary>
        public virtual csiRifInfo getChildRif(double x, double y)
        {
            csiRifInfo r = getRif();
            r.x += x;
            r.y += y;
            return r;
        }

        // csiObject: progressive along the object's own vertices, as ICsiPolyline asks.
        public double getProg(int v, bool b3D)
        {
            point3D[] c = loadCoords(0);
            double L = 0;
            for (int i = 2; c != null && i <= c.Length && i <= v; i++)
                L += geometry.getDist(c[i - 1], c[i - 2], b3D);
            return L;
        }

        // csiObject: the options an object sets on a report before it is written.
        public virtual void setPrintObjectOption(int mode, csiPrintDocument print) { }

        // csiObject for the data views (list, property sheet, tree): the object's properties by position (1-based, in
        // declaration order) or by name and what their attributes say; the checks and hooks the views call.
        /// <summary>Set while defaults and a copy are put on a scratch object; objects that copy extra data skip it then.</summary>
        public bool bNotExtendedCopy = false;

        /// <summary>The public properties of the object (indexers left out).</summary>
        public PropertyInfo[] getProperties()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
        }

        public int getNProperties() { return getProperties().Length; }

        /// <summary>Zero-based position of the property in getProperties(), -1 when the object has none of that name.</summary>
        public int getPropertyIndex(string name)
        {
            PropertyInfo[] props = getProperties();
            for (int i = 0; i < props.Length; i++)
                if (props[i].Name == name) return i;
            return -1;
        }

        PropertyInfo property(int pos) { return getProperties()[pos - 1]; }

        PropertyInfo property(string name)
        {
            int i = getPropertyIndex(name);
            return i < 0 ? null : getProperties()[i];
        }

        T attribute<T>(PropertyInfo p) where T : Attribute
        {
            return p == null ? null : (T)Attribute.GetCustomAttribute(p, typeof(T));
        }

        public string getPropertyName(int pos) { return property(pos).Name; }

        public string getPropertyValue(int pos) { return getVarS(property(pos).Name); }

        public Type getPropertyType(string name) { return property(name).PropertyType; }

        /// <summary>A property without setter or marked [ReadOnly(true)].</summary>
        public bool isReadOnlyProperty(int pos)
        {
            PropertyInfo p = property(pos);
            ReadOnlyAttribute ro = attribute<ReadOnlyAttribute>(p);
            return !p.CanWrite || (ro != null && ro.IsReadOnly);
        }

        public bool getBrowsableAttribute(int pos)
        {
            BrowsableAttribute b = attribute<BrowsableAttribute>(property(pos));
            return b == null || b.Browsable;
        }

        /// <summary>The [DisplayName], null when the property has none.</summary>
        public string getDisplayNameAttribute(int pos)
        {
            DisplayNameAttribute d = attribute<DisplayNameAttribute>(property(pos));
            return d == null ? null : d.DisplayName;
        }

        public string getDescriptionAttribute(int pos)
        {
            DescriptionAttribute d = attribute<DescriptionAttribute>(property(pos));
            return d == null ? "" : d.Description;
        }

        /// <summary>The kind of values of [RefKey]: 0 free, 1 a ';' list, 2 "table.column", 3 the object's own list.</summary>
        public int getRefTypeAttribute(int pos)
        {
            RefKeyAttribute r = attribute<RefKeyAttribute>(property(pos));
            return r == null ? 0 : r.Tipo;
        }

        public string getRefValueAttribute(int pos)
        {
            RefKeyAttribute r = attribute<RefKeyAttribute>(property(pos));
            return r == null ? "" : r.Valori;
        }

        /// <summary>Column of the property in a read-only list; 0 = not listed, -1 = last; a property with no [Position] is listed last.</summary>
        public int getListPositionAttribute(int pos)
        {
            PositionAttribute p = attribute<PositionAttribute>(property(pos));
            return p == null ? -1 : p.ListPosition;
        }

        /// <summary>Column of the property in an editable list (see getListPositionAttribute).</summary>
        public int getListModifyPositionAttribute(int pos)
        {
            PositionAttribute p = attribute<PositionAttribute>(property(pos));
            return p == null ? -1 : p.ListModifyPosition;
        }

        public uSdM getSdM(int pos, int sistema) { return getSdM(getPropertyName(pos), sistema); }

        /// <summary>The type name of the property's [TypeConverter], null when it has none.</summary>
        public string getConverterAttribute(string name)
        {
            TypeConverterAttribute t = attribute<TypeConverterAttribute>(property(name));
            return t == null ? null : t.ConverterTypeName;
        }

        /// <summary>Decimals of [Decimal], 2 when the property has none.</summary>
        public int getDec(string name)
        {
            DecimalAttribute d = attribute<DecimalAttribute>(property(name));
            return d == null ? 2 : d.Decimali;
        }

        /// <summary>The interval of [Range] as written ("[0;100]"), "" when the property has none.</summary>
        public string getRangeAttribute(string name)
        {
            RangeAttribute r = attribute<RangeAttribute>(property(name));
            return r == null ? "" : r.Intervallo;
        }

        /// <summary>Which views a change of the property redraws ([Refresh]); none when it has no attribute.</summary>
        public csiRefreshMode getRefreshAttribute(string name)
        {
            RefreshAttribute r = attribute<RefreshAttribute>(property(name));
            return r == null ? new csiRefreshMode(false, false, false) : new csiRefreshMode(r.bDraw2D, r.bDraw3D, r.bExtension);
        }

        /// <summary>The object's own list of values for a property (its static _Listof&lt;name&gt;), empty when it has none.</summary>
        public string[] getList(string name)
        {
            Array list = listOf(name);
            return list == null ? new string[0] : list.Cast<object>().Select(v => v == null ? null : v.ToString()).ToArray();
        }

        /// <summary>Whether the object shows properties marked [Extended(true)], which the sheet lists on request.</summary>
        public bool hasExtrasProps()
        {
            return getProperties().Any(p => { ExtendedAttribute e = attribute<ExtendedAttribute>(p); return e != null && e.bExtended; });
        }

        /// <summary>
        /// Whether the sheets list the object's [Extended(true)] properties: as the editor settings of its type say
        /// (ProprietàEstese), yes while its type has none.
        /// </summary>
        public bool showExtended()
        {
            csiDataEditInfo info = component == null ? null : component.getObject((int)cst.cstEdsDataEditInfo, "objType", csiType().ToString()) as csiDataEditInfo;
            return info == null || info.ProprietàEstese;
        }

        public virtual bool canNew() { return true; }

        public virtual csiCheck canRemove() { return csiCheck.getTrue(); }

        /// <summary>Called when an editor leaves the object (moves to another or closes).</summary>
        public virtual void onExit() { }

        /// <summary>Removes the object's figures from every drawing view of its component.</summary>
        public void removeFromDraw()
        {
            if (component == null) return;
            foreach (IEdsView v in component.views.ToArray())
                if (v is IEdsDrawView) removeFromDraw((IEdsDrawView)v);
        }

        /// <summary>The object's variables (its row) as a JSON object.</summary>
        public string toJson()
        {
            JObject o = new JObject();
            if (row != null)
                foreach (System.Data.DataColumn c in row.Table.Columns)
                    o[c.ColumnName] = row[c] == DBNull.Value ? null : JToken.FromObject(row[c]);
            return o.ToString();
        }

        // What a new-model wizard edits on the object it opens on, where its data files are imported from, and its hook
        // after a paste from the clipboard.
        /// <summary>The data the object's wizard edits (null: the object has no wizard).</summary>
        public virtual object getWizardData() { return null; }

        /// <summary>Applies the data its wizard edited.</summary>
        public virtual void setWizardData(object data) { }

        /// <summary>The folder the import dialog opens in ("": the dialog's own).</summary>
        public virtual string getDefaultImportDataFolder(int mode) { return ""; }

        /// <summary>Called on a new object after the values of the object copied were pasted in.</summary>
        public virtual void onPasteClipboard() { }

        // csiObject: what the program's command manager (melnoMex) asks of an object: the type ids it names,
        // the data editor's display flags and hooks, a printed sheet of the object or of its list, and the
        // object editor's choice of classes and objects (IObjectEditor).
        /// <summary>The type ids the command manager names.</summary>
        public enum cst
        {
            cstEdsTipologia = csiDefine.OBJECT_TYPE.OT_TIPOLOGIA,
            cstEdsStile = csiSchemaModel.csiStile,
            cstEdsDataListInfo = 302,
            cstEdsDataEditInfo = 303,
            cstEdsComponenteEdificio = selbeZa.csiType.Piani,
            cstEdsEdificio = selbeZa.csiType.Edificio,
            cstEdsGroupTermQFix = 578,
            cstEdsGroupTermQTime = 579,
            cstEdsGroupKcTerm = 595,
            cstEdsStileEtichetta = objectType.tStileEtichetta
        }

        /// <summary>The phase a set-geometry command applies to.</summary>
        public enum fase { edificio }

        /// <summary>While set, the property views hide read-only properties, the settings category and automatic-write properties.</summary>
        public static bool bHideReadOnly = false;
        public static bool bHideSettingsCategory = false;
        public static bool bHideAutomaticWriteMode = false;

        csiSwapData swap;

        /// <summary>Before a new object (the type's default object) is inserted from the data editor.</summary>
        public virtual void onBeforeInsert(string mode) { }
        /// <summary>When the data editor shows the object.</summary>
        public virtual void onDataEditShow() { }

        /// <summary>
        /// Mode 0 (view) writes the document in the view format (Document.ViewFormat, pdf), any other mode in the edit
        /// format (Document.EditFormat, docx).
        /// </summary>
        static string printFormat(int mode)
        {
            return mode == 0 ? csiConfig.getValue("Document.ViewFormat", "pdf") : csiConfig.getValue("Document.EditFormat", "docx");
        }

        /// <summary>
        /// Fills the object's edit template (getDataEditTemplate(0)) with its values; the path of the document written,
        /// "" when the object has no template.
        /// </summary>
        public virtual string printObject(int mode)
        {
            string template = getDataEditTemplate(0);
            if (template.Equals("")) return "";
            // the document is positioned on the object by its number in the type (index is its row position)
            csiPrintDocument doc = new csiPrintDocument(component, objectName(), index + 1);
            doc.setFormatExt(printFormat(mode));
            if (!doc.open(template)) return "";
            doc.expandTables(true);
            doc.convertText();
            doc.close();
            return doc.getOutput();
        }

        /// <summary>
        /// Fills the list template of the type (getDataListTemplateFilename) with the objects that pass the filter (a
        /// DataTable filter, "" for all); the path of the document written, "" when the type has no list template.
        /// </summary>
        public virtual string printList(string filter, int mode)
        {
            string template = component.getDataListTemplateFilename(this, 0);
            if (template.Equals("")) return "";
            csiPrintDocument doc = new csiPrintDocument(component, objectName(), 1);
            doc.setFormatExt(printFormat(mode));
            if (!string.IsNullOrEmpty(filter)) doc.addFilter(csiType(), filter);
            if (!doc.open(template)) return "";
            doc.expandTables(true);
            doc.convertText();
            doc.close();
            return doc.getOutput();
        }

        //  IObjectEditor: an object with no classes offers the objects of its own type.

        public virtual object[] getClassObjects(object parentObj, bool bArchivio) { return null; }
        public virtual object[] getObjects(object parentObj, string className, bool bArchivio) { return component.getObjects(csiType()); }
        public virtual object getCurrentClass(string tipo) { return null; }
        public virtual bool isArchivio() { return false; }
        public virtual object getObjectByName(string varname, string name) { return component.getObject(csiType(), varname, name); }

        public virtual csiSwapData getSwap()
        {
            if (swap == null) swap = new csiSwapData { title = objectListName() };
            return swap;
        }

        // The drawing side of csiObject: the ICsiObject members and what draws on or removes from a view.
        /// <summary>The application the object's model is open in.</summary>
        public csiApp getApp() { return component == null ? null : component.app; }

        /// <summary>Redraws the object on every CAD view that shows its model.</summary>
        public void redraw()
        {
            if (component == null) return;
            foreach (IEdsView v in component.views.ToArray())
                redraw(v as IEdsCADView);
        }

        public void redraw(IEdsCADView view)
        {
            if (view != null) redraw(new csiDrawMode(view, view.getDrawMode(), true, true));
        }

        public void redraw(csiDrawMode mode)
        {
            if (mode == null || mode.view == null) return;
            removeFromDraw(mode.view);
            draw(mode);
            UpdateDraw = false;
        }

        public virtual void removeFromDraw(IEdsDrawView view) { if (view != null) view.removeLink(csiType(), ID); }
        /// <summary>The object's geometry as a figure: its line (two points or more in the mode's coordinates), else its point, else none.</summary>
        public virtual csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] p = loadCoords(mode.drawmode);
            if (p != null && p.Length >= 2) return csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            return hasPosition(mode.drawmode) ? csiRappresentazionePunto.getShape2D(this, mode, rif) : null;
        }

        /// <summary>The object's geometry as a solid: a pipe along its line, else a box at its point, else none.</summary>
        public virtual csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] p = loadCoords(mode.drawmode);
            if (p != null && p.Length >= 2) return csiRappresentazioneMultiLinea.getShape3D(this, mode, rif);
            return hasPosition(mode.drawmode) ? csiRappresentazionePunto.getShape3D(this, mode, rif) : null;
        }
        public virtual object getViewOptionObject(IEdsView view) { return null; }
    }

}
