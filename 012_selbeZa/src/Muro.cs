// Retaining walls and footings: the analyses and the checks a load combination of theirs can ask for (NTC 2018 §6.4, §6.5, §7.11).
namespace selbeZa
{
    public class Muro
    {
        public static string[] _ListofAnalisi = { "statica", "sismica+", "sismica-" };
    }

    public static class Plinto
    {
        public static string[] _ListofVerifica = { "ribaltamento", "scorrimento", "portanza", "SLU strutturale", "fessurazione QPERM", "fessurazione FREQ", "tensioni QPERM", "tensioni RARA" };
    }
}
