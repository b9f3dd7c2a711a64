// A typology's weight per unit length (kg/m, for profiles).
namespace selbeZa
{
    public partial class csiTipologia
    {
        public double Peso { get { return getVarD("Peso"); } }
    }
}
