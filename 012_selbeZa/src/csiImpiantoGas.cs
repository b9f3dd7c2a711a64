// A gas system: whether it has been calculated and the highest velocity its pipes admit.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A gas system record built on csiImpianto, with its type code taken from
    /// csiType_Irrigo.csiImpiantoGas. It adds a Calcolato flag hidden from the property grid and a
    /// Vmax velocity limit listed under the checks category.
    /// </summary>
    public class csiImpiantoGas : csiImpianto
    {
        public csiImpiantoGas(csiComponent component) : base(component, 0) { }

        public csiImpiantoGas(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "ImpiantoGas"; }

        public override int csiType() { return csiType_Irrigo.csiImpiantoGas; }

        [Browsable(false)]
        public bool Calcolato
        {
            get { return getVarB("Calcolato"); }
            set { setVar("Calcolato", value); }
        }

        /// <summary>
        /// SdMAttribute receives m_sec for both of its arguments, unlike the metre/foot pairs used
        /// for lengths elsewhere.
        /// </summary>
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità massima"), Description("Velocità massima ammessa nelle condotte"), Category("B) Verifiche")]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax", value); }
        }
    }
}
