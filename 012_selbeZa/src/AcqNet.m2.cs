// The kinds and settings of a water-supply network the new-network wizard offers.
namespace selbeZa
{
    public static partial class AcqNet
    {
        public static string[] _ListofTipo = new string[] { "distribuzione", "adduzione" };
        public static string[] _ListofAmbito = new string[] { "urbano", "extraurbano" };
    }
}
