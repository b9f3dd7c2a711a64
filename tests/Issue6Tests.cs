using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue6Tests
    {
        [Fact]
        public void Hydrostatic_thrust_on_fittings_follows_p_times_area()
        {
            double A = Math.PI * 0.5 * 0.5 / 4;
            Assert.Equal(1000 * A, BloccoAncoraggio.calcSpintaDiramazione(500, 10), 6);
            Assert.Equal(1000 * (A - Math.PI * 0.3 * 0.3 / 4), BloccoAncoraggio.calcSpintaCambioDiametro(500, 300, 10), 6);
            Assert.Equal(2 * 1000 * A * Math.Sin(Math.PI / 4), BloccoAncoraggio.calcSpintaCurvaPlanimetrica(500, 10, 90), 6);
            Assert.Equal(0, BloccoAncoraggio.calcSpintaCurvaPlanimetrica(500, 10, 0), 9);
        }

        [Fact]
        public void Partial_factors_of_the_GEO_combination_scale_actions_and_resistances()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            csiCombinazioneCaricoGEO g = new csiCombinazioneCaricoGEO(c);
            g.createDataRow();
            g.setDefault();
            c.addNewObject(g);
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)c.getObject(140, 1);

            SL.setGammaA(comb.G1_fav, comb.G1_sfav, 1, 1, 1, 1);
            SL.setGammaR(comb.TauBlk, comb.RibBlk, comb.QlimBlk);
            Assert.Equal(130, SL.toEd(100, SL.tA.sfavorevole, SL.dA.permanente), 9);
            Assert.Equal(100 / 1.1, SL.toRd(100, SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento), 9);
            Assert.Equal(100 / 1.15, SL.toRd(100, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento), 9);
            Assert.Equal(100 / 1.4, SL.toRd(100, SL.tR.carico_limite), 9);
            Assert.Equal(1.3, comb.getParameters().Find(p => p.name == "G1_sfav").value);
        }

        [Fact]
        public void Bearing_capacity_uses_the_Brinch_Hansen_factors_and_fails_on_a_too_inclined_load()
        {
            // Strip-like check with phi = 30°: Nq = 18.40, Nc = 30.14, Ngamma = 22.40.
            double phi = 30 * Math.PI / 180;
            double q = Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 0, phi, 0, 1000, 1);
            Assert.Equal(0.5 * 18 * 1 * 22.40 * (1 - 0.4 / 1000) / 1000, q, 4);
            // Undrained clay at the surface of a long footing: c * (pi + 2).
            Assert.Equal(50 * (Math.PI + 2) * (1 + 0.001 / (Math.PI + 2)) / 1000, Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 0, 0, 50, 1, 1000), 6);
            // Deeper and wider blocks bear more; an inclined load bears less.
            double q1 = Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 1.5, phi, 0, 2, 2);
            Assert.True(q1 > Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 1.0, phi, 0, 2, 2));
            double qi = Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1.5, phi, 0, 2, 2, 100, 20);
            Assert.True(qi > 0 && qi < q1);
            Assert.Equal(-1, Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1.5, phi, 0, 2, 2, 100, 120));
        }
    }
}
