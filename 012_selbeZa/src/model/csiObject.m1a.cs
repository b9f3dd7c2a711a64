// csiObject: what the program's command manager (melnoMex) asks of an object: the type ids it names,
// the data editor's display flags and hooks, a printed sheet of the object or of its list, and the
// object editor's choice of classes and objects (IObjectEditor).
using System;
using System.Data;
using System.IO;
using System.Text;
using selbeZa._csiClasses;

namespace selbeZa
{
    public partial class csiObject : IObjectEditor
    {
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

        static string sheetValue(object v)
        {
            return v == null || v == DBNull.Value ? "" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Writes the object's sheet (one "name: value" line per variable) in the model's temp folder; its path.</summary>
        public virtual string printObject(int mode)
        {
            if (row == null) return "";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(objectName() + " " + getName());
            foreach (DataColumn c in row.Table.Columns)
                sb.AppendLine(c.ColumnName + ": " + sheetValue(row[c]));
            string filename = component.getTempPath() + objectName() + "." + ID.ToString() + ".txt";
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            File.WriteAllText(filename, sb.ToString());
            return filename;
        }

        /// <summary>
        /// Writes the objects of the type that pass the filter (a DataTable filter, "" for all) as a
        /// tab-separated table in the model's temp folder; its path.
        /// </summary>
        public virtual string printList(string filter, int mode)
        {
            DataTable t = component.getDataTable(csiType());
            StringBuilder sb = new StringBuilder();
            string[] names = new string[t.Columns.Count];
            for (int i = 0; i < names.Length; i++) names[i] = t.Columns[i].ColumnName;
            sb.AppendLine(string.Join("\t", names));
            foreach (DataRow r in t.Select(filter ?? ""))
            {
                string[] v = new string[names.Length];
                for (int i = 0; i < v.Length; i++) v[i] = sheetValue(r[i]);
                sb.AppendLine(string.Join("\t", v));
            }
            string filename = component.getTempPath() + objectListName() + ".txt";
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            File.WriteAllText(filename, sb.ToString());
            return filename;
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
    }
}
