// The parts of csiObject that look into its component: file extension, messages, queries over the objects of its type.
using System;
using System.Globalization;

namespace selbeZa
{
    public partial class csiObject
    {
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

    }
}
