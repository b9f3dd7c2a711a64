// The ductility shared by all wall panels of a calculation.
namespace selbeZa
{
    public partial class csiSetto
    {
        public static double mu;
    }
}
