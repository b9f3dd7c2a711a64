/*
 * Defines a named group of object type 907 on top of csiSelection, changing only its type number
 * and display names; csiSection, csiSystem and csiTipologieGroup derive from it.
 */
namespace selbeZa
{
    public class csiGroup : csiSelection
    {
        public csiGroup(csiComponent component) : base(component)
        {}
        public csiGroup(csiComponent component, int index) : base(component, index)
        {}
        /// <summary>
        /// With bInit set, csiSelection's constructor calls init.
        /// </summary>
        public csiGroup(csiComponent component, int index, bool bInit) : base(component, index, bInit)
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
            return ("Gruppo");
        }
        public override string objectListName()
        {
            return ("Gruppi");
        }
        public override int csiType()
        {
            return (907);
        }
    }
}
