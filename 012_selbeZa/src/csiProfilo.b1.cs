// A profile's drawing scales and its reference level.
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiProfilo
    {
        [Description("Scala delle distanze"), Category("B) Disegno")]
        public double ScalaDistanze { get { return getVarD("ScalaDistanze"); } set { setVar("ScalaDistanze", value); } }
        [Description("Scala delle quote"), Category("B) Disegno")]
        public double ScalaQuote { get { return getVarD("ScalaQuote"); } set { setVar("ScalaQuote", value); } }
        [Description("Quota fondamentale [m]"), Category("B) Disegno")]
        public double Fondamentale { get { return getVarD("Fondamentale"); } set { setVar("Fondamentale", value); } }
    }
}
