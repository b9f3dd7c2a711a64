/*
 * Checks rain laws in two ways. A model built and saved by hand is opened through the program and
 * computed, and its law is compared with values derived from the station maxima. Hyetograms are
 * compared with the rain they are built from.
 */
using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class RainLawTests
    {
        [Fact]
        public void A_rain_law_model_opened_by_the_program_fits_its_law_on_the_station_maxima()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiLegPio m = new csiLegPio(s.Dir) { FileName = Path.Combine(s.Dir, "bari.legpio"), app = csiTaskManager.app };
                m.registerObjects();
                m.onLoad(true);
                csiStazionePioggia.add(m, "Bari");
                // h = 25·t^0.3 on average over three years
                foreach (double k in new[] { 0.8, 1.0, 1.2 })
                {
                    csiMassimiAnnualiPioggia a = aggiungi(m, new csiMassimiAnnualiPioggia(m));
                    a.Stazione = "Bari";
                    a.setVar("anno", 2000 + (int)(k * 10));
                    // Each year's depth is k·25·d^0.3. The three k average 1 with a sample
                    // standard deviation of 0.2, so each duration's mean is 25·d^0.3 and its
                    // coefficient of variation is 0.2.
                    foreach (double d in new[] { 1, 3, 6, 12, 24 }) a.setVar("h" + d, k * 25 * Math.Pow(d, 0.3));
                }
                csiProbabilitaPioggia p = aggiungi(m, new csiProbabilitaPioggia(m));
                p.Stazione = "Bari";
                p.T = 50;
                csiObject lp = m.getMainObject();
                lp.setVar("Stazione", "Bari");
                int[] T = { 2, 5, 10, 50, 100 };
                for (int i = 0; i < 5; i++) lp.setVar("T" + (i + 1), T[i]);
                lp.setVar("T", 50);
                m.Save();
                s.Answer(ProgramSession.FileName(m.FileName));
                s.Menu("OpenModel");

                csiLegPio c = (csiLegPio)csiTaskManager.activeDomain;
                esegui(c.getMainObject(), "Calcola");
                // every duration has a coefficient of variation 0.2: the growth factors of the return periods, the law of T 50
                csiLeggePioggia lp2 = (csiLeggePioggia)c.getMainObject();
                // Kt3 and Kt5 belong to the third and fifth return periods set above, 10 and 100.
                Assert.Equal(1 + 0.2 * LegPio.getKGumbel(10), lp2.Kt3, 9);
                Assert.Equal(1 + 0.2 * LegPio.getKGumbel(100), lp2.Kt5, 9);
                // Every year shares the exponent 0.3 across durations, so the fitted n comes out
                // as 0.3.
                Assert.Equal(0.3, lp2.n, 9);
                Assert.Equal(Math.Round(25 * (1 + 0.2 * LegPio.getKGumbel(50)), 2), lp2.a, 9);
                // getIp(2) is expected as a·2^(n−1), the law's depth at 2 divided by 2.
                Assert.Equal(lp2.a * Math.Pow(2, 0.3 - 1), lp2.getIp(2), 9);
            }
        }

        [Fact]
        public void Triangular_and_measured_hyetograms_hold_the_rain_they_are_given()
        {
            LeggePioggia lp = new LeggePioggia(40, 0.5);
            // A duration of 2 with steps of 0.25 gives eight steps, whose values times the step
            // must add up to the law's depth at 2.
            Ietogramma t = new Ietogramma(2, 0.25, lp, Ietogramma.IetoType.triang);
            Assert.Equal(lp.getH(2), t.F.Values.Sum() * 0.25, 9);
            Assert.Equal(t.F.Values.Max(), Math.Max(t.getF(0.75), t.getF(1.0)), 9);

            Ietogramma u = new Ietogramma("0:00;10;0:05;20;0:10;5");
            Assert.Equal(3, u.getN());
            // Indexes start at 1: the second pair, 0:05, gives 300 seconds and the value 20.
            Assert.Equal(300, u.getT(2), 9);
            Assert.Equal(20, u.getI(2), 9);
        }
    }
}
