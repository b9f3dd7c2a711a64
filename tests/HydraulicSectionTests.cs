/*
 * Checks the hydraulic section classes against hand formulas: a circular section's full area,
 * hydraulic radius and full-flow capacity, a trapezoid's widest chord, an egg-shaped section's
 * area, widest chord and height, and the roughness conversion for the GS formula.
 */
using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class HydraulicSectionTests
    {
        [Fact]
        public void Sections_give_their_full_flow_area_capacity_and_widest_chord()
        {
            sezCirc c = new sezCirc("C", 1.0, sezIdr.TipoFormulaPL.GS, 80);
            Assert.Equal(Math.PI / 4, c.getA(1.0), 3);
            Assert.Equal(0.25, c.getR(1.0), 3);
            // Gauckler–Strickler Q = k·A·R^(2/3)·√i with k = 80, A = π/4, R = D/4 = 0.25 and a
            // slope of 0.004.
            double qFull = 80 * Math.PI / 4 * Math.Pow(0.25, 2.0 / 3) * Math.Sqrt(0.004);
            Assert.Equal(qFull, c.getQuMax(0.004), 2);

            sezTrap t = new sezTrap("T", 2, 1, 1.5, sezIdr.TipoFormulaPL.GS, 40);
            Assert.Equal(5, t.getCordaMax(), 9);

            sezOvoid o = new sezOvoid("O", 1.5, sezIdr.TipoFormulaPL.GS, 80);
            // With a height of 1.5 the full area is compared with 4.594 × 0.25 to two decimals.
            Assert.Equal(4.594 * 0.25, o.getA(1.5), 2);
            Assert.Equal(1.0, o.getCordaMax(), 3);
            Assert.Equal(1.5, o.getHTot(), 9);

            // For GS, getKms gives the reciprocal of the Strickler coefficient: 1/80.
            Assert.Equal(1 / 80.0, sezIdr.getKms(sezIdr.TipoFormulaPL.GS, 80), 12);
        }
    }
}
