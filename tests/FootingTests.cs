/*
 * Checks footing design three ways: a csiPlinto model run through its Calcola command with GEO
 * partial factors, the csiCalcPlinto object through recalc, and the Qlim bearing-capacity
 * functions called directly. The first test builds the footing, its design data, three loads, a
 * GEO combination and three footing combinations, then reloads the footing and runs Calcola. It
 * then compares each combination's stored results with the same quantities worked out by hand.
 */
using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class FootingTests
    {
        [Fact]
        public void A_footing_is_checked_for_overturning_sliding_and_bearing_through_its_Calcola_command()
        {
            // 2 x 2 x 0.5 m footing 1 m deep under a 40 x 40 column: N 500 kN, T 50 kN, M 40 kNm; soil 18 kN/m³, φ 30°.
            csiComponent c = new csiComponent("");
            c.registerObject(new csiPlinto(c));
            c.registerObject(new csiProgettoPlinto(c));
            c.registerObject(new csiCombinazionePlinto(c));
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            c.registerObject(new csiCarico(c));
            csiPlinto pl = new csiPlinto(c);
            pl.createDataRow();
            pl.Lunghezza = 2; pl.Larghezza = 2; pl.Spessore = 0.5; pl.LungPil = 0.4; pl.LargPil = 0.4; pl.QuotaPosa = 1;
            c.addNewObject(pl);
            csiProgettoPlinto pr = new csiProgettoPlinto(c);
            pr.createDataRow();
            pr.gamma_t = 18; pr.phi = 30;
            c.addNewObject(pr);
            foreach (var q in new[] { ("N", 500.0), ("T", 50.0), ("M", 40.0) })
            {
                csiCarico k = new csiCarico(c);
                k.createDataRow();
                // Loads are tied to the footing through its link and told apart by Posizione: N
                // for the axial force, T for the shear, M for the moment.
                k.setVar("Link", pl.getLink()); k.setVar("Posizione", q.Item1); k.setVar("Valore", q.Item2);
                c.addNewObject(k);
            }
            csiCombinazioneCaricoGEO geo = new csiCombinazioneCaricoGEO(c);
            geo.createDataRow();
            // Resistance factors: 1.1 for sliding, 1.15 for overturning, 2.3 for bearing; the
            // permanent-action factors are left at 1.
            geo.Nome = "R3"; geo.G1_fav = 1; geo.G1_sfav = 1; geo.TauBlk = 1.1; geo.RibBlk = 1.15; geo.QlimBlk = 2.3;
            c.addNewObject(geo);
            csiCombinazionePlinto.add(c, "Rib", "ribaltamento", "statica", "R3");
            csiCombinazionePlinto.add(c, "Sco", "scorrimento", "statica", "R3");
            csiCombinazionePlinto.add(c, "Por", "portanza", "statica", "R3");
            Assert.Equal(3, c.getDataCount(653));                          // the footing's own combinations

            pl = (csiPlinto)c.getObject(652, 1);
            // Calcola is looked up by name among the footing's commands and run. This fills the
            // three combinations and sets the design's IsCalc.
            pl.ExecuteAction(this, pl.getCommands()["Calcola"].cmd, 0, 0, "");

            // Worked: Gm = 25·2·2·0.5 = 50 and Ppt = 18·(4 − 0.16)·0.5 = 34.56, so V = 584.56. M =
            // 40 + 50·0.5 = 65, the shear acting over the 0.5 m thickness, and e = 65 / 584.56 ≈
            // 0.111 m.
            double Gm = 25 * 2 * 2 * 0.5, Ppt = 18 * (4 - 0.16) * 0.5, V = 500 + Gm + Ppt, M = 40 + 50 * 0.5, e = M / V;
            csiCombinazionePlinto rib = (csiCombinazionePlinto)c.getObject(653, 1);
            Assert.Equal(Gm, rib.Gm, 9);
            Assert.Equal(Ppt, rib.Ppt, 9);
            Assert.Equal(V, rib.Snv, 9);
            // Edge pressures of the trapezoid, V/4·(1 ± 3e): about 195 and 97.4, both positive
            // because e is under 2/6.
            Assert.Equal(V / 4 * (1 + 6 * e / 2), rib.QQ1, 9);
            Assert.Equal(V / 4 * (1 - 6 * e / 2), rib.QQ2, 9);
            Assert.Equal(V * 1 / 1.15, rib.Rd, 9);
            Assert.Equal(M, rib.Ed, 9);
            csiCombinazionePlinto sco = (csiCombinazionePlinto)c.getObject(653, 2);
            // Sliding ratio: 584.56·tan 30° / 1.1 / 50 ≈ 6.14.
            Assert.Equal(V * Math.Tan(Math.PI / 6) / 1.1 / 50, sco.k, 9);
            csiCombinazionePlinto por = (csiCombinazionePlinto)c.getObject(653, 3);
            // Effective width 2 − 2e ≈ 1.78 m. Qlim's result is multiplied by 1000, then by the
            // area 1.78 × 2, and divided by 2.3.
            double Br = 2 - 2 * e;
            Assert.Equal(Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1, Math.PI / 6, 0, Br, 2, V, 50) * 1000 * Br * 2 / 2.3, por.Rd, 6);
            Assert.Equal(V, por.Ed, 9);
            Assert.True(pr.IsCalc);
        }

        [Fact]
        public void A_footing_is_checked_through_its_calculation_object()
        {
            csiCalcPlinto p = new csiCalcPlinto(new csiComponent(""));
            p.createDataRow();
            p.init();
            p.Lpil = 40; p.H = 60; p.Ng = 8000; p.sigma_acc = 200;
            p.Nferri1 = 8; p.Dferri1 = 14; p.Nferri2 = 4; p.Dferri2 = 10;
            Assert.True(p.recalc("H"));

            Assert.Equal("OK", p.Verifica1);          // 60 cm > 2/3 of the 80 cm overhang
            Assert.Equal(4.0, p.SupBase, 9);
            Assert.Equal(6000, p.Pp, 9);              // 4 m² × 0.6 m × 2500
            // N = Ng + Pp = 8000 + 6000.
            Assert.Equal(14000, p.N, 9);
            Assert.Equal("OK", p.Verifica3);          // 14000 / (200·200) = 0.35 daN/cm² < 3
            Assert.Equal(14000.0 / 8 * 160 / 57, p.T, 5);
            Assert.Equal("I ferri principali sono insufficienti", p.Verifica4);   // 12.3 cm² < T / 200 = 24.6 cm²
            Assert.Equal("OK", p.Verifica5);
        }

        [Fact]
        public void Bearing_capacity_uses_the_Brinch_Hansen_factors_and_fails_on_a_too_inclined_load()
        {
            // Strip-like check with phi = 30°: Nq = 18.40, Nc = 30.14, Ngamma = 22.40.
            double phi = 30 * Math.PI / 180;
            double q = Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 0, phi, 0, 1000, 1);
            // Only the γ term is left, since depth and cohesion are 0. It uses width 1 and the
            // shape factor 1 − 0.4·1/1000, and the result is divided by 1000.
            Assert.Equal(0.5 * 18 * 1 * 22.40 * (1 - 0.4 / 1000) / 1000, q, 4);
            // Undrained clay at the surface of a long footing: c * (pi + 2).
            Assert.Equal(50 * (Math.PI + 2) * (1 + 0.001 / (Math.PI + 2)) / 1000, Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 0, 0, 50, 1, 1000), 6);
            // Deeper and wider blocks bear more; an inclined load bears less.
            double q1 = Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 1.5, phi, 0, 2, 2);
            Assert.True(q1 > Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 1.0, phi, 0, 2, 2));
            double qi = Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1.5, phi, 0, 2, 2, 100, 20);
            Assert.True(qi > 0 && qi < q1);
            // A horizontal load of 120 on a vertical load of 100 gives -1 instead of a capacity.
            Assert.Equal(-1, Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1.5, phi, 0, 2, 2, 100, 120));
        }
    }
}
