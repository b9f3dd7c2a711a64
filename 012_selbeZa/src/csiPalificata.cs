// A pile wall (type 654): diameter and length of its piles, the defaults of the single piles.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A pile wall record of type 654, flagged single through isSingle, holding pile diameter and
    /// length as doubles whose SdMAttribute pairs metres with feet.
    /// </summary>
    public class csiPalificata : csiObject
    {
        const string catGeometria = "C) Geometria";

        public csiPalificata(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Only this indexed constructor calls init; the one-argument form passes index 0 to the
        /// base without calling it.
        /// </summary>
        public csiPalificata(csiComponent component, int index) : base(component, index) { init(); }

        public override string objectName() { return "Palificata"; }
        public override int csiType() { return 654; }
        public override bool isSingle() { return true; }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Category(catGeometria), DisplayName("Diametro pali")]
        public double DiamPali { get { return getVarD("DiamPali"); } set { setVar("DiamPali", value); } }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Category(catGeometria), DisplayName("Lunghezza pali")]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }
    }
}
