// A component's alias types: the alias of a type id, and a new object of its parent type given the alias's defaults.
namespace selbeZa
{
    public partial class csiComponent
    {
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
    }
}
