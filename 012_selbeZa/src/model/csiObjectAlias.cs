// An alias type: another name under which new objects of a parent type are made (its own type id, the parent's
// type id, the name shown in the lists); a component keeps its aliases by type id (csiAliasObjects).
namespace selbeZa
{
    public class csiObjectAlias
    {
        public int ot_type;
        public int ot_type_parent;
        public string objectName = "";

        public csiObjectAlias(int ot_type, int ot_type_parent, string objectName)
        {
            this.ot_type = ot_type;
            this.ot_type_parent = ot_type_parent;
            this.objectName = objectName;
        }

        public override string ToString() { return objectName; }
    }
}
