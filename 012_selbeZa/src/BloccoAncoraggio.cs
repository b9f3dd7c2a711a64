// Hydrostatic thrust on pipe fittings (kN from diameters in mm and pressure in bar) and default block sizes.
using System;

namespace selbeZa
{
    /// <summary>
    /// Pipe thrusts from fitting geometry and pressure, all built on the single-section thrust
    /// below, plus default block sizes taken from Lmax.
    /// </summary>
    public static class BloccoAncoraggio
    {
        /// <summary>
        /// Pc in bar times 100 gives kPa, and the area comes in m² from the diameter in mm, so the
        /// thrust is in kN: 200 mm at 10 bar gives 1000·π·0.04/4 ≈ 31.4 kN.
        /// </summary>
        static double spinta(double diametro, double Pc)
        {
            return Pc * 100 * Math.PI * Math.Pow(diametro / 1000, 2) / 4;
        }

        public static double calcSpintaDiramazione(double diametro, double Pc)
        {
            return spinta(diametro, Pc);
        }

        public static double calcSpintaCambioDiametro(double diametro, double diametro2, double Pc)
        {
            return Math.Abs(spinta(diametro, Pc) - spinta(diametro2, Pc));
        }

        public static double calcSpintaCurvaPlanimetrica(double diametro, double Pc, double alfa)
        {
            // alfa is in degrees, and alfa·π/360 is half the angle in radians, so a 90° bend on
            // the 31.4 kN pipe gives 2·31.4·sin 45° ≈ 44.4 kN.
            return 2 * spinta(diametro, Pc) * Math.Sin(alfa * Math.PI / 360);
        }

        public static double getDefaulth(double Lmax) { return Lmax; }
        public static double getDefaulth1(double Lmax) { return Lmax / 2; }
        public static double getDefaultL1(double Lmax) { return Lmax / 2; }
    }
}
