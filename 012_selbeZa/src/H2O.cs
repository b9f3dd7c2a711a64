namespace selbeZa
{
    public class H2O
    {
        /// <summary>
        /// Densità dell'acqua in funzione della temperatura in °C.
        /// </summary>
        /// <param name="t">Temperatura in C°.</param>
        /// <returns></returns>
        public static double ro(double t)
        {
            // t=0 gives 1000.18576; t=20 gives about 998.159.
            return 1000.18576 + 0.007136 * t - 0.005718 * t * t + 0.00001468 * t * t * t;
        }

        /// <summary>
        /// Viscosità dinamica dell'acqua.
        /// </summary>
        /// <param name="t">Temperatura in C°.</param>
        /// <returns></returns>
        public static double vc(double t)
        {
            // t=20 gives 1.01544 before scaling, about 1.015e-6 after.
            return (1.67952 - 0.042328 * t + 0.000499 * t * t - 0.00000214 * t * t * t) * 0.000001;

        }
    }
}
