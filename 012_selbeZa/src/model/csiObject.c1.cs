// What the CAD view asks of the object it draws: browsing the objects of its type, the block and snap used to insert
// it, and the object whose properties stand in for its own.
using System;

namespace selbeZa
{
    public partial class csiObject
    {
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
    }
}
