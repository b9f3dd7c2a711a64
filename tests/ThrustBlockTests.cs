/*
 * Checks anchor-block thrusts on pipe fittings, and the sliding, overturning and bearing checks of
 * a block at a bend. The block is first checked on a component built by hand, then on a
 * thrust-block model saved and reopened through the program. Each test computes its expected
 * values inline from the inputs it sets.
 */
using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class ThrustBlockTests
    {
        [Fact]
        public void Hydrostatic_thrust_on_fittings_follows_p_times_area()
        {
            // A = π × 0.5² / 4 ≈ 0.196 for diameter 500; with 10 as the pressure the expected
            // thrust is 1000 × A.
            double A = Math.PI * 0.5 * 0.5 / 4;
            Assert.Equal(1000 * A, BloccoAncoraggio.calcSpintaDiramazione(500, 10), 6);
            Assert.Equal(1000 * (A - Math.PI * 0.3 * 0.3 / 4), BloccoAncoraggio.calcSpintaCambioDiametro(500, 300, 10), 6);
            // A bend of angle α pushes 2 × p × A × sin(α/2): sin 45° at 90°, and nothing at 0°.
            Assert.Equal(2 * 1000 * A * Math.Sin(Math.PI / 4), BloccoAncoraggio.calcSpintaCurvaPlanimetrica(500, 10, 90), 6);
            Assert.Equal(0, BloccoAncoraggio.calcSpintaCurvaPlanimetrica(500, 10, 0), 9);
        }

        [Fact]
        public void Thrust_block_check_of_a_bend_slides_and_overturns_with_the_GEO_factors()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiVerificaBloccoAncoraggio(c));
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            c.registerObject(new csiProgettoBlocchiAncoraggio(c));
            c.registerObject(new csiOpzioniMateriali(c));
            c.registerObject(new csiTipo(c));
            csiCombinazioneCaricoGEO g = new csiCombinazioneCaricoGEO(c);
            g.createDataRow();
            g.setDefault();
            c.addNewObject(g);
            csiTipo cls = new csiTipo(c) { Nome = "C25/30", Categoria = "Calcestruzzi.Ordinari" };
            cls.setVar("ps", 25.0);
            c.addNewObject(cls);
            csiOpzioniMateriali opz = new csiOpzioniMateriali(c) { Calcestruzzo = "C25/30" };
            c.addNewObject(opz);

            // A stored model's table has both R (thrust) and r (cover); a new table gets them before the store would fold one into the other.
            foreach (string col in new[] { "R", "r", "H", "h" }) c.getDataTable(3241).Columns.Add(col, typeof(double));
            csiVerificaBloccoAncoraggio v = csiVerificaBloccoAncoraggio.add(c, "B1");
            // The inputs are set on the object the component returns, not on the one add returned.
            v = (csiVerificaBloccoAncoraggio)c.getObject(3241, 1);
            v.TipoPosizione = "curva"; v.diametro = 500; v.Pc = 3; v.alfa = 90;
            v.Lmax = 2; v.Lmin = 1; v.hi = 2; v.hs = 1; v.Ss = 0.3; v.Si = 0.2; v.H = 2; v.fa = 0.5;
            v.gamma_t = 18; v.phi = 30; v.Kp = 3; v.UsaSpintaTerreno = true;
            v.recalc("diametro");

            // With Pc = 3 the expected thrust uses 300, in the same form as above: 2 × 300 × A ×
            // sin 45°.
            double R = 2 * 300 * Math.PI * 0.25 / 4 * Math.Sin(Math.PI / 4);
            Assert.Equal(R, v.R, 6);
            // Lint = (Lmax + Lmin) / 2 = (2 + 1) / 2 = 1.5.
            Assert.Equal(1.5, v.Lint, 9);
            Assert.Equal(50, v.G, 9);                       // 2 m³ of C25/30 at 25 kN/m³
            Assert.Equal(0.5 * 18 * (4 - 1) * 2 * 3, v.Sp, 9); // passive thrust from r = 1 m down to H
            Assert.Equal(1.3 * R, v.Edscor, 6);
            // Sliding resistance is (Sp + G × fa) / 1.1 = (162 + 50 × 0.5) / 1.1 = 187 / 1.1 ≈
            // 170, against Edscor = 1.3 × R.
            Assert.Equal((162 + 25) / 1.1, v.Rdscor, 6);
            Assert.Equal("Soddisfatta", v.VerScorrimento);
            Assert.Equal((108 + 35 * 5 / 3.5 / 3 + 15 * 4 / 3.0 * 2 / 3) / 1.15 / (1.3 * R * 0.5), v.fcRibaltamento, 6);
            // Bearing capacity comes from Qlim.Qlim_BrinchHansen_Vesic_Beer with γ 18 and φ = 30°
            // (π/6), divided by 1.4. The action is 1.3 × Wtot / 3 / 1000.
            Assert.Equal(Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 2, Math.PI / 6, 0, 2, 2) / 1.4, v.Rdqlim, 9);
            Assert.Equal(1.3 * v.Wtot / 3 / 1000, v.Edqlim, 9);
        }

        [Fact]
        public void A_thrust_block_model_opened_by_the_program_checks_its_blocks_on_its_GEO_combination()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiBlocchiAncoraggio m = new csiBlocchiAncoraggio(s.Dir) { FileName = Path.Combine(s.Dir, "blocchi.blanc") };
                m.registerObjects();
                m.onLoad(true);
                // The same R/r and H/h columns are added before the first block, as in the
                // previous test.
                foreach (string col in new[] { "R", "r", "H", "h" }) m.getDataTable(3241).Columns.Add(col, typeof(double));
                csiVerificaBloccoAncoraggio.add(m, "B1");
                csiVerificaBloccoAncoraggio v = (csiVerificaBloccoAncoraggio)m.getObject(3241, 1);
                v.TipoPosizione = "curva"; v.diametro = 500; v.Pc = 3; v.alfa = 90;
                v.Lmax = 2; v.Lmin = 1; v.hi = 2; v.hs = 1; v.Ss = 0.3; v.Si = 0.2; v.H = 2; v.fa = 0.5;
                m.Save();
                s.Answer(ProgramSession.FileName(m.FileName));
                s.Menu("OpenModel");

                csiBlocchiAncoraggio c = (csiBlocchiAncoraggio)csiTaskManager.activeDomain;
                csiVerificaBloccoAncoraggio b = (csiVerificaBloccoAncoraggio)c.getObject(3241, 1);
                // No GEO combination is added by hand here, yet after Aggiorna the sliding action
                // still carries the 1.3 factor.
                esegui(b, "Aggiorna");
                double R = 2 * 300 * Math.PI * 0.25 / 4 * Math.Sin(Math.PI / 4);
                Assert.Equal(R, b.R, 6);
                Assert.Equal(1.3 * R, b.Edscor, 6);
            }
        }
    }
}
