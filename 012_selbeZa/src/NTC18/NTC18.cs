// NTC18 as the selbeZa objects name it: the durability lists (§4.1.2.2.4) and the calculators of namespace NTC18.
namespace selbeZa
{
    public static class NTC18
    {
        public static string[] _ListofTipoAmbiente = { "Ordinarie", "Aggressive", "Molto aggressive" };
        public static string[] _ListofTipoArmatura = { "Sensibili", "Poco sensibili" };

        public class Sisma : global::NTC18.Sisma { }
        public class SL : global::NTC18.SL { }
    }

    public class SL : global::NTC18.SL { }
}
