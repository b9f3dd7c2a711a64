/*
 * Checks the wall project's Predimensiona and Verifica commands against hand calculations.
 * progetto builds a bare component with the needed object types, materials, one survey with one
 * layer, a load combination and a wall holding 3 m, and makes process commands run at once. Each
 * test then runs a command and compares the combination results with formulas built on ka from the
 * engine's own soil and kp = 3.
 */
using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class RetainingWallTests
    {
        /// <summary>
        /// A bare component that holds the project's objects.
        /// </summary>
        class Modello : csiComponent { public Modello(string path) : base(path) { } }

        // The engine's soil: 2 t/m³, φ = 30°, wall friction 20° uphill (Coulomb ka) and none downhill (Rankine kp).
        static readonly double ka = new Paratia.StratoTerreno(50, 2, 0, 30, 20, 0).ka();
        /// <summary>
        /// The Rankine kp for φ 30° without wall friction, as the last test checks.
        /// </summary>
        const double kp = 3;

        /// <summary>A project of one wall holding 3 m in one soil layer, one static rotation check at unit factors; the wall's processes run at once.</summary>
        static csiProgettoParatia progetto(bool bTiranti)
        {
            string dir = Path.Combine(Path.GetTempPath(), "paratia");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            Modello c = new Modello(dir);
            // Process requests run at once through epI on param1, so a command's results exist
            // when ExecuteAction returns. Every other command gets null.
            c.handleCommand = ac =>
            {
                if (ac.cmd == csiActionCommand.cmd_EXECUTE_PROCESS_I) ac.epI(ac.param1);
                return null;
            };
            foreach (csiObject o in new csiObject[] { new csiProgettoParatia(c), new csiParatia(c), new csiOpzioniMateriali(c), new csiTipo(c), new csiFerroCA(c),
                new csiCombinazioneParatia(c), new csiCombinazioneCaricoGEO(c), new csiCombinazioneMuroSostegno(c), new csiNTC18SismaParatie(c), new csiNTC18StatiLimite(c),
                new csiSondaggio(c), new csiStratoTerreno(c), new csiFilaTiranti(c), new csiCarico(c) })
                c.registerObject(o);
            // Copies the type's template object at index 0 into a new data row, then returns the
            // last object of that type, the one just added.
            Func<int, csiObject> add = t => { csiObject o = c.getObject(t, 0); o.createDataRow(); c.addNewObject(o); return c.getObject(t, c.getDataCount(t)); };

            csiOpzioniMateriali mat = (csiOpzioniMateriali)add(3147);
            mat.Calcestruzzo = "C25/30"; mat.Acciaio = "B450C";
            foreach (string[] t in new[] { new[] { "Calcestruzzi", "C25/30" }, new[] { "Acciai", "B450C" } })
            {
                csiTipo tipo = (csiTipo)add(262);
                tipo.Categoria = t[0]; tipo.Nome = t[1];
            }
            add(119);
            add(3338);
            add(3152);
            ((csiSondaggio)add(175)).Nome = "S1";
            add(134).setVar("Sondaggio", "S1");
            if (bTiranti) ((csiFilaTiranti)add(3331)).NumTondini = 4;
            csiCombinazioneCaricoGEO geo = (csiCombinazioneCaricoGEO)add(140);
            geo.Nome = "A2"; geo.G1_sfav = 1; geo.RibBlk = 1;
            // The static rotation check in combination A2, at unit factors.
            csiCombinazioneParatia.add(c, "Statica1", "ribaltamento", "statica", "A2");

            csiParatia p = (csiParatia)add(651);
            p.Nome = "P1"; p.Dislivello = 3; p.Spessore = 0.5; p.Lunghezza = 10; p.TerrenoMonte = "S1";
            return (csiProgettoParatia)add(3323);
        }

        static int comando(csiProgettoParatia pp, string titolo) { return pp.getCommands()[titolo].cmd; }

        [Fact]
        public void A_cantilever_wall_is_sized_by_Blum_moment_equilibrium_about_its_toe()
        {
            csiProgettoParatia pp = progetto(false);
            Assert.True(pp.ExecuteAction(this, comando(pp, "Predimensiona"), 0, 0, ""));

            // ka·(H+d)³ = kp·d³ about the toe, embedment increased by 20 %
            double d = 3 / (Math.Pow(kp / ka, 1.0 / 3) - 1);
            csiParatia p = pp.getParatia();
            Assert.True(pp.IsCalc);
            // With ka 0.297, (kp/ka)^(1/3) ≈ 2.162, so d ≈ 2.58 m and the wall is about 3 + 3.10 =
            // 6.10 m.
            Assert.Equal(3 + 1.2 * d, p.HParatia, 1);
            csiObject comb = pp.component.getObject(503, 1);
            Assert.Equal(ka, comb.getVarD("ka"), 4);
            double t = p.HParatia - 3;
            // k compares the downhill moment about the toe, kp·t³, with the uphill one, ka·H³.
            Assert.Equal(kp * t * t * t / (ka * Math.Pow(p.HParatia, 3)), comb.getVarD("k"), 2);
            Assert.Equal(10 * ka * 2 * p.HParatia * p.HParatia / 2, comb.getVarD("SpintaA_H"), 0);
            Assert.Equal(1, 10 * 2.5 * 0.5 * p.HParatia / comb.getVarD("Gp"), 2);
        }

        [Fact]
        public void A_given_wall_is_verified_for_each_combination()
        {
            csiProgettoParatia pp = progetto(false);
            csiParatia p = pp.getParatia();
            // A given length of 8 leaves 5 m of embedment below the 3 m height.
            p.HParatia = 8;
            // soil A on flat ground, ag = 0.2 g: the rotation check takes β = 1.5·0.38, kh = 0.114, kv = kh/2
            csiNTC18SismaParatie sisma = (csiNTC18SismaParatie)pp.component.getObject(3338, 1);
            sisma.Suolo = "A"; sisma.Topografia = "T1"; sisma.ag_g_SLV = 0.2;
            csiCombinazioneParatia.add(pp.component, "Sismica1+", "ribaltamento", "sismica+", "A2");
            Assert.True(pp.ExecuteAction(this, comando(pp, "Verifica"), 0, 0, ""));

            csiObject comb = pp.component.getObject(503, 1);
            Assert.Equal(8, p.HParatia);
            // With H 8 and embedment 5: k = kp·5³/(ka·8³), Rd = kp·2·5³/6 and Ed = ka·2·8³/6.
            Assert.Equal(kp * 125 / (ka * 512), comb.getVarD("k"), 3);
            Assert.Equal(kp * 2 * 125 / 6, comb.getVarD("Rd"), 2);
            Assert.Equal(ka * 2 * 512 / 6, comb.getVarD("Ed"), 2);
            Assert.Equal(10 * kp * 2 * 25 / 2, comb.getVarD("SpintaTv_H"), 1);

            // Mononobe-Okabe increment over the uphill height: (kAE·(1+kv) - ka)·γH²/2
            csiObject sism = pp.component.getObject(503, 2);
            double kae = new Paratia.StratoTerreno(50, 2, 0, 30, 20, 0).kas(0.114, 0.057);
            Assert.Equal(kae, sism.getVarD("ksisma"), 4);
            Assert.Equal(10 * (kae * 1.057 - ka) * 2 * 64 / 2, sism.getVarD("SpintaS_H"), 1);
            // The seismic thrust increment lowers the safety ratio below the static one.
            Assert.True(sism.getVarD("k") < comb.getVarD("k"));
        }

        [Fact]
        public void The_survey_s_layer_and_a_load_linked_to_the_wall_drive_its_check()
        {
            csiProgettoParatia pp = progetto(false);
            csiParatia p = pp.getParatia();
            p.HParatia = 8;
            // the survey's layer: 10 m of φ 38°, γ 1.7 t/m³, no wall friction; 20 kN/m² on the uphill ground, linked to the wall
            csiStratoTerreno s = (csiStratoTerreno)pp.component.getObject(134, 1);
            s.Spessore = 10; s.phi = 38; s.gamma = 1.7;
            csiCarico q = ModelSetup.aggiungi(pp.component, (csiCarico)pp.component.getObject(136));
            q.Link = p.getLink();
            q.Valore = 20;
            Assert.True(pp.ExecuteAction(this, comando(pp, "Verifica"), 0, 0, ""));

            // Rankine ka = tan²(45° - 19°) = 0.2379; about the toe Mrib = ka·(1.7·8³/6 + 2·8²/2), Mstab = kp·2·5³/6
            double ka38 = Math.Pow(Math.Tan(26 * Math.PI / 180), 2);
            csiObject comb = pp.component.getObject(503, 1);
            // tan 26° ≈ 0.4877, which squared gives 0.2379.
            Assert.Equal(0.2379, comb.getVarD("ka"), 4);
            // The load's thrust, 10·ka·2 over 8 m, is about 38.06.
            Assert.Equal(10 * ka38 * 2 * 8, comb.getVarD("SpintaQm_H"), 2);
            // Mrib = 0.2379·(145.07 + 64) ≈ 49.74 and Mstab = 3·2·125/6 = 125, so k ≈ 2.513.
            Assert.Equal(kp * 2 * 125 / 6 / (ka38 * (1.7 * 512 / 6 + 2 * 32)), comb.getVarD("k"), 3);
        }

        [Fact]
        public void An_anchored_wall_is_sized_by_equilibrium_about_its_anchor()
        {
            // a tie-back row makes the wall anchored, the anchor 1 m below the head: free earth support
            csiProgettoParatia pp = progetto(true);
            Assert.True(pp.ExecuteAction(this, comando(pp, "Predimensiona"), 0, 0, ""));

            // The embedment is recovered from the length, which adds 20 % to it. Moments are taken
            // about the anchor, a = 1 below the head.
            double L = pp.getParatia().HParatia, d = (L - 3) / 1.2, H = 3 + d, a = 1;
            double Mrib = ka * (H * H * H / 3 - a * H * H / 2), Mstab = kp * (d * d * d / 3 + (3 - a) * d * d / 2);
            // Sizing must balance the two moments to within 1 %.
            Assert.InRange(Mstab / Mrib, 0.99, 1.01);
            // The anchor makes the embedment shorter than the cantilever's.
            Assert.True(d < 3 / (Math.Pow(kp / ka, 1.0 / 3) - 1));
        }

        [Fact]
        public void Thrust_coefficients_follow_Coulomb_Rankine_and_Mononobe_Okabe()
        {
            Paratia.StratoTerreno s = new Paratia.StratoTerreno(10, 2, 0, 30, 0, 0);
            // Without wall friction, φ 30° gives Rankine ka = tan²30° = 1/3 and kp = 3.
            Assert.Equal(1.0 / 3, s.ka(), 9);
            Assert.Equal(3, s.kp(), 9);
            Assert.Equal(0.473, s.kas(0.2, 0), 3);
            // The 20° wall friction of the shared soil lowers ka to 0.297.
            Assert.Equal(0.297, ka, 3);
            // With no acceleration, the seismic coefficient equals the static ka.
            Assert.Equal(s.ka(), s.kas(0, 0), 9);
        }
    }
}
