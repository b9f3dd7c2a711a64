// Limit states per NTC 2018: the seismic limit states and the partial factors on actions and resistances of a check.
namespace NTC18
{
    public class SL
    {
        protected SL() { }

        public const int SLO = 0, SLD = 1, SLV = 2, SLC = 3;

        public enum tA { favorevole, sfavorevole }
        public enum dA { permanente, permanenteNonStrutturale, variabile }
        public enum tR { scorrimento, ribaltamento, carico_limite }

        // gammaA[dA, tA]: partial factors on actions (Tab. 2.6.I, set A1); gammaR[tR]: partial factors on resistances.
        static double[,] gammaA = { { 1.0, 1.3 }, { 0.8, 1.5 }, { 0.0, 1.5 } };
        static double[] gammaR = { 1.0, 1.0, 1.0 };

        public static void setGammaA(double G1_fav, double G1_sfav, double G2_fav, double G2_sfav, double Q_fav, double Q_sfav)
        {
            gammaA = new double[,] { { G1_fav, G1_sfav }, { G2_fav, G2_sfav }, { Q_fav, Q_sfav } };
        }

        public static void setGammaR(double scorrimento, double ribaltamento, double carico_limite)
        {
            gammaR = new double[] { scorrimento, ribaltamento, carico_limite };
        }

        /// <summary>Design value of an action: the characteristic value times its partial factor.</summary>
        public static double toEd(double value, tA t, dA d)
        {
            return value * gammaA[(int)d, (int)t];
        }

        /// <summary>Design resistance from an action that resists (e.g. a stabilising moment): factored action divided by gammaR.</summary>
        public static double toRd(double value, tA t, dA d, tR r)
        {
            return toEd(value, t, d) / gammaR[(int)r];
        }

        /// <summary>Design resistance: the characteristic resistance divided by gammaR.</summary>
        public static double toRd(double value, tR r)
        {
            return value / gammaR[(int)r];
        }
    }
}
