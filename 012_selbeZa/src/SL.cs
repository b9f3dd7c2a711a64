// Partial factors of the limit-state checks: actions (favourable/unfavourable by class) and resistances (by check).
namespace selbeZa
{
    public static partial class SL
    {
        public enum tA { favorevole, sfavorevole }
        public enum dA { permanente, permanente_non_strutturale, variabile }
        public enum tR { scorrimento, ribaltamento, carico_limite }

        static double[,] gammaA = { { 1, 1, 1 }, { 1, 1, 1 } };
        static double[] gammaR = { 1, 1, 1 };

        public static void setGammaA(double G1_fav, double G1_sfav, double G2_fav, double G2_sfav, double Q_fav, double Q_sfav)
        {
            gammaA = new double[,] { { G1_fav, G2_fav, Q_fav }, { G1_sfav, G2_sfav, Q_sfav } };
        }

        public static void setGammaR(double scorrimento, double ribaltamento, double carico_limite)
        {
            gammaR = new double[] { scorrimento, ribaltamento, carico_limite };
        }

        public static double toEd(double value, tA a, dA d)
        {
            return value * gammaA[(int)a, (int)d];
        }

        public static double toRd(double value, tA a, dA d, tR r)
        {
            return toEd(value, a, d) / gammaR[(int)r];
        }

        public static double toRd(double value, tR r)
        {
            return value / gammaR[(int)r];
        }
    }
}
