// csiObject for the data views (list, property sheet, tree): the object's properties by position (1-based, in
// declaration order) or by name and what their attributes say; the checks and hooks the views call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using edsLibrary.Attributes;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public partial class csiObject
    {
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
    }
}
