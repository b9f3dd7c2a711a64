/*
 * Defines a group of object type 924 that accepts only objects of type 208. getFilter supplies
 * that type, and setElements uses it to reject any selection containing another type;
 * csiGerarchiaTubazioni inherits this filter.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiTipologieGroup : csiGroup
    {
        public csiTipologieGroup(csiComponent component) : base(component, 0)
        {}
        public csiTipologieGroup(csiComponent component, int index) : base(component, index)
        {}
        public csiTipologieGroup(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return ("GruppoTipologia");
        }
        public override string objectListName()
        {
            return ("GruppiTipologia");
        }
        public override int csiType()
        {
            return (924);
        }
        /// <summary>
        /// Builds a new one-item list on each call.
        /// </summary>
        public override List<int> getFilter()
        {
            List<int> r = new List<int>();
            r.Add(208);
            return (r);
        }
    }
}
