// A soil survey: its name and the water table found in it.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A soil survey with its name and groundwater data; the depth Zw is stored separately from the
    /// Falda flag.
    /// </summary>
    public class csiSondaggio : csiObject
    {
        public csiSondaggio(csiComponent component) : base(component, 0) { }

        public csiSondaggio(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Sondaggio"; }

        public override int csiType() { return eTypeObj.OT_SONDAGGIO; }

        [Description("Nome del sondaggio"), Category("A) Generali")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        /// <summary>
        /// Stored as a boolean in the row and shown through edsBooleanConverter in the property
        /// grid.
        /// </summary>
        [DisplayName("Falda"), Description("Presenza di falda"), Category("B) Falda")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Falda
        {
            get { return getVarB("Falda"); }
            set { setVar("Falda", value); }
        }

        /// <summary>
        /// The unit attribute declares metres and feet for this depth. Nothing here ties Zw to
        /// Falda, so a depth can stay set while Falda is false.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Profondità falda"), Description("Profondità della falda dal piano campagna"), Category("B) Falda")]
        public double Zw
        {
            get { return getVarD("Zw"); }
            set { setVar("Zw", value); }
        }
    }
}
