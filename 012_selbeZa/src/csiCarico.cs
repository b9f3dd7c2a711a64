// A uniform load linked to a structure (type 136): its value, whether it is off, and the positions a load can take.
using System.ComponentModel;

namespace selbeZa
{
    public class csiCarico : csiObject
    {
        public static string[] _ListofPosizione;

        public csiCarico(csiComponent component) : base(component, 0) { }

        public csiCarico(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Carico"; }

        public override int csiType() { return 136; }

        /// <summary>The positions the loads of the current structure can take.</summary>
        public static void setPosizioni(string[] posizioni) { _ListofPosizione = posizioni; }

        [Description("Abilita/Disabilita il carico"), Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Valore del carico"), Category("A) Generale")]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set { setVar("Valore", value); }
        }
    }
}
