// The cross-section of a road (type 588), made by the road-section wizard.
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSezioneStradale : csiObject
    {
        public const int OT_SEZIONESTRADALE = 588;

        public csiSezioneStradale(csiComponent component) : base(component, 0) { }
        public csiSezioneStradale(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "SezioneStradale"; }
        public override int csiType() { return OT_SEZIONESTRADALE; }

        [Description("Nome della sezione"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        /// <summary>Adds a new section named after the next free "SezioneStradale" name.</summary>
        public static csiSezioneStradale add(csiComponent component)
        {
            csiSezioneStradale obj = new csiSezioneStradale(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Nome = component.getNextName(OT_SEZIONESTRADALE, obj.objectName());
            component.addNewObject(obj);
            return obj;
        }
    }
}
