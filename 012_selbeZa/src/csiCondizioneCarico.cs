// A variable-load condition (NTC 2018 Tab. 3.1.II category): name, description and the uniform load qk in kN/m².
using System.ComponentModel;

namespace selbeZa
{
    public class csiCondizioneCarico : csiObject
    {
        const string catGenerale = "A) Generale";

        /// <summary>
        /// This constructor passes index 0 and does not call init; the indexed constructor below
        /// does.
        /// </summary>
        public csiCondizioneCarico(csiComponent component) : base(component, 0) { }
        public csiCondizioneCarico(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults are set, the name comes from component.getNextName for this
            // type with the prefix "Q".
            Nome = component.getNextName(csiType(), "Q");
        }
        public override string objectName() { return "CondizioneCarico"; }
        public override string objectListName() { return "Condizioni di carico"; }
        public override int csiType() { return eTypeObj.OT_CONDIZIONECARICO; }
        public override string getName() { return Nome; }

        [Category(catGenerale)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        /// <summary>
        /// Both SdM arguments are kN_mq. The value is read and written as a double in the row's
        /// "qk" field.
        /// </summary>
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Category(catGenerale), DisplayName("qk"), Description("Carico verticale uniformemente distribuito [kN/mq]")]
        public double qk { get { return getVarD("qk"); } set { setVar("qk", value); } }
    }
}
