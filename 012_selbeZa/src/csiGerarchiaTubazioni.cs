/*
 * Defines a typology group of object type 925. It keeps the typology filter of csiTipologieGroup
 * and adds a factory that creates, names and registers a new instance.
 */
namespace selbeZa
{
    public class csiGerarchiaTubazioni : csiTipologieGroup
    {
        public csiGerarchiaTubazioni(csiComponent component) : base(component, 0)
        {}
        public csiGerarchiaTubazioni(csiComponent component, int index) : base(component, index)
        {}
        public csiGerarchiaTubazioni(csiComponent component, int index, bool bInit) : base(component, index, bInit)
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
            return("GerarchiaTubazioni");
        }
        public override string objectListName()
        {
            return ("GerarchieTubazioni");
        }
        public override int csiType()
        {
            return (925);
        }
        /// <summary>
        /// Creates the data row before any value is written, and lets setDefault assign a generated
        /// name. It then replaces that name with Nome before the component receives the object. If
        /// the Nome setter rejects the name as a duplicate key, the generated name stays.
        /// </summary>
        public static csiGerarchiaTubazioni add(csiComponent component, string Nome)
        {
            csiGerarchiaTubazioni csi = new csiGerarchiaTubazioni(component);
            csi.createDataRow();
            csi.setDefault();
            csi.Nome = Nome;
            component.addNewObject(csi);
            return (csi);
        }
    }
}
