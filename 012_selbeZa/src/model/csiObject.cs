// The base of every model object: identity, the variable store every property goes through, and the virtual members subclasses override.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace selbeZa
{
    public partial class csiObject
    {
        public enum checkMode { insert, input, verify, delete, modeChart }

        public enum csiActions { Synchronize3D = 901, EditVertice, MoveVertice, InvertVertex, Expand }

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
            if (value == null || value is string) return typeof(string);
            if (value is bool || value is DateTime) return value.GetType();
            if (value is IConvertible && value.GetType().IsPrimitive || value is decimal) return typeof(double);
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
            row[name] = v;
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

        public string getCheckString(string name, string def)
        {
            string v = getVarS(name);
            if (v == "") return def;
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

        public void syncronize(bool bSave)
        {
            if (row == null) return;
            if (bSave) { if (row.RowState == DataRowState.Detached) row.Table.Rows.Add(row); }
            else { int r = row.Table.Rows.IndexOf(row); if (r >= 0) index = r; }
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
        public csiCheck CheckAction(int cmd) { return csiCheck.getTrue(); }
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
        public virtual string getDataEditTemplate(int mode) { return ""; }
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

        public virtual void draw(csiDrawMode mode) { }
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
        public virtual string getViewName(csiDrawMode mode) { return ""; }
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
    }
}
