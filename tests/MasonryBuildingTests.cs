/*
 * Tests the masonry building module on components built in memory. One test runs a full Calcola on
 * a one-floor model and checks the seismic force and each pier against a hand computation. Others
 * add a load combination, check one pier in plane with worked values, assign slab fields to walls
 * and refuse duplicate names on insert. Helpers build typologies and walls, and eseguiProcessi
 * makes calculation commands run while Calcola executes.
 */
using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class MasonryBuildingTests
    {
        /// <summary>
        /// Adds a named typology with a rectangular 3D shape and the given width. M1 gets 0.3, the
        /// same thickness the hand checks use.
        /// </summary>
        static csiTipologia tipologia(csiComponent c, string nome, double larghezza)
        {
            csiTipologia t = new csiTipologia(c) { Nome = nome };
            t.setVar("Forma3D", "Rettangolo");
            t.setVar("Larghezza", larghezza);
            c.addNewObject(t);
            return t;
        }

        // the command manager runs a calculation process at once
        static void eseguiProcessi(csiComponent c)
        {
            // Every command now passes through this lambda: calculation-process commands are run
            // at once through ep2I with param1, and any command returns null.
            c.handleCommand = ac =>
            {
                if (ac.cmd == csiActionCommand.cmd_CALCULATE_PROCESS) ac.ep2I(ac.param1);
                return null;
            };
        }

        /// <summary>
        /// Every wall gets typology M1, height 3, spandrel 0.5 and load 20 on floor PT, which are
        /// the figures behind Nt and W below.
        /// </summary>
        static csiMuro muro(csiComponent c, point3D a, point3D b)
        {
            csiMuro m = csiMuro.add(c, "PT", a, b, false);
            m.Tipologia = "M1";
            m.H = 3;
            m.hf = 0.5;
            m.Q = 20;
            return m;
        }

        /// <summary>
        /// Compares one pier from the calculation with a hand computation. Lp is the wall length
        /// the pier carries. The impegno is checked by running verificaSettoNelPiano on a separate
        /// pier with the same length, height, top load and shear.
        /// </summary>
        static void verificaSetto(csiSettoMurario s, double H, double Lp, double V)
        {
            double Nt = 20 * Lp + 18 * 0.5 * 0.3 * Lp;                                  // wall load and spandrel over the pier's share
            Assert.Equal(V, s.Ved1, 6);
            // For the y pier (L 4, H 3, Lp 4): Nt = 80 + 10.8 = 90.8, and Ned1 = 90.8 + 18·4·0.3·3
            // = 155.6.
            Assert.Equal(Nt + 18 * s.L * 0.3 * H, s.Ned1, 6);
            EdiMur.SettoMurario e = new EdiMur.SettoMurario(0, s.L, 0.3);
            e.h = H; e.Nt[1] = Nt; e.V[1] = V;
            // The material repeats the typology's ps, fm, tau0, E and G. The last argument divides
            // the strengths, as fd = 2400/2 = 1200 in the pier test shows.
            EdiMur.verificaSettoNelPiano(EdiMur.combinazione.sismica_SLV, ref e, new EdiMur.TipoMuratura("M1", 0, 18, 2.4, 0.06, 1500, 500), 2);
            Assert.Equal(e.TSF[0], s.Impegno1, 9);
        }

        [Fact]
        public void A_masonry_building_is_calculated_through_its_Calcola_command()
        {
            // One floor 0..3 m; walls 30 cm thick, spandrel 0.5 m, 20 kN/m on them: along x 5 m with a 1 m window at 2 m
            // (two piers 2 m long, 2.5 m high, each carrying 2.5 m of wall), along y 4 m without openings (one pier).
            // Site ag 0.25g on soil C, q = 2.
            string dir = Path.Combine(Path.GetTempPath(), "edimur");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiEdiMod c = new csiEdiMod(dir);
            c.FileName = Path.Combine(dir, "casa.edimur");
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            // Installed before Calcola is run, so the calculation's processes have finished and
            // their results can be read right after ExecuteAction returns.
            eseguiProcessi(c);

            csiTipologia m = tipologia(c, "M1", 0.3);
            m.setVar("ps", 18.0); m.setVar("fm", 2.4); m.setVar("tau0", 0.06); m.setVar("E", 1500.0); m.setVar("G", 500.0);
            tipologia(c, "F1", 1.0);

            csiEdificio edificio = new csiEdificio(c);
            edificio.createDataRow();
            c.addNewObject(edificio);
            csiPiano p = new csiPiano(c);
            p.createDataRow();
            p.setVar("Nome", "PT");
            p.quota_inferiore = "0";
            p.quota_superiore = "3";
            c.addNewObject(p);
            // These nodes give a wall 5 m long along x and a wall 4 m long along y.
            point3D[] nodi = { new point3D(0, 0, 0), new point3D(5, 0, 0), new point3D(5, 4, 0) };
            for (int i = 0; i < 3; i++) csiFiloFisso.add(c, (i + 1).ToString(), nodi[i]);
            csiMuro mx = muro(c, nodi[0], nodi[1]);
            csiAperturaMuro.add(c, mx, "Finestra", 2, 1, "F1");
            csiMuro my = muro(c, nodi[1], nodi[2]);

            // Fo, Tc, soil C and topography T1 are passed again to NTC18.Sisma.Sd to compute the
            // expected force.
            csiNTC18Sisma s = new csiNTC18Sisma(c);
            s.createDataRow();
            s.ag_g_SLV = 0.25; s.Fo_SLV = 2.5; s.Tc_SLV = 0.3; s.Suolo = "C"; s.Topografia = "T1";
            c.addNewObject(s);
            csiCalcoloEdificio calc = new csiCalcoloEdificio(c);
            calc.createDataRow();
            calc.q = 2;
            calc.lambda = 1;
            c.addNewObject(calc);

            // The calculation object is read back by type and ID 1, so the command runs on the
            // object the component holds.
            calc = (csiCalcoloEdificio)c.getObject((int)csiOType.oCalcoloEdificio, 1);
            // The Calcola command code is taken from the object's own command table.
            Assert.True(calc.ExecuteAction(this, calc.getCommands()["Calcola"].cmd, 0, 0, ""));

            // Piers are looked up by type 3084, with their Muro field equal to each wall's name.
            csiSettoMurario[] sx = c.getObjects(3084, "Muro", mx.Nome).Cast<csiSettoMurario>().ToArray();
            csiSettoMurario[] sy = c.getObjects(3084, "Muro", my.Nome).Cast<csiSettoMurario>().ToArray();
            Assert.Equal(2, sx.Length);
            Assert.Single(sy);
            Assert.Equal(4, sy[0].L, 9);
            // Each x pier carries 50 + 6.75 + 13.5 = 70.25 and the y pier 80 + 10.8 + 32.4 =
            // 123.2, so W = 2·70.25 + 123.2 = 263.7.
            double W = 2 * (20 * 2.5 + 18 * 0.5 * 0.3 * 2.5 + 2 * 2.5 * 0.3 * 18 / 2)   // wall load, spandrel, half the pier
                     + 20 * 4 + 18 * 0.5 * 0.3 * 4 + 4 * 3 * 0.3 * 18 / 2;
            // Uses the building height 3: 0.05·3^0.75 ≈ 0.114.
            double T1 = 0.05 * Math.Pow(3, 0.75);
            // Sd divided by 9.81 and multiplied by W gives the floor force, and both the floor's
            // Fs and Ts must equal it.
            double Fh = NTC18.Sisma.Sd(NTC18.SL.SLV, 0.25, 2.5, 0.3, "T1", "C", 2, T1) / 9.81 * W;
            csiPiano pt = (csiPiano)c.getObject(400, 1);
            Assert.Equal(Fh, pt.Fs, 6);
            Assert.Equal(Fh, pt.Ts, 6);
            foreach (csiSettoMurario x in sx) verificaSetto(x, 2.5, 2.5, Fh / 2);   // equal piers share the x shear
            verificaSetto(sy[0], 3, 4, Fh);                                          // the only pier along y takes it all
            // The calculation's Impegno1 is the largest of the three piers' values, and Verifica
            // follows from it being at most 1.
            Assert.Equal(sx.Concat(sy).Max(x => x.Impegno1), calc.Impegno1, 9);
            Assert.Equal(calc.Impegno1 <= 1 ? "Verificato" : "Non verificato", calc.Verifica);
        }

        [Fact]
        public void A_masonry_load_combination_is_added_as_one_of_its_own_kind()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiCombinazioneEdiMur(c));
            // add must return the specialised type, store exactly one row named SLV1 and keep the
            // second argument as Verifica.
            csiObject comb = csiCombinazioneEdiMur.add(c, "SLV1", "ribaltamento", "statica", "A1");
            Assert.IsType<csiCombinazioneEdiMur>(comb);
            Assert.Equal(1, c.getDataCount((int)csiOType.oCombinazioneEdiMur, "Nome", "SLV1"));
            Assert.Equal("ribaltamento", ((csiCombinazioneEdiMur)c.getObject((int)csiOType.oCombinazioneEdiMur, 1)).Verifica);
        }

        [Fact]
        public void A_masonry_pier_is_checked_in_plane_for_rocking_and_diagonal_shear()
        {
            EdiMur.TipoMuratura mur = new EdiMur.TipoMuratura("M1", 0, 18, 2.4, 0.06, 1500, 500);
            EdiMur.SettoMurario s = new EdiMur.SettoMurario(0, 2, 0.3);
            // Loads go in at index 1 and results are read at index 0, as in verificaSetto.
            s.h = s.h1 = s.h2 = 3;
            s.Nt[1] = 100;
            s.V[1] = 40;
            EdiMur.verificaSettoNelPiano(EdiMur.combinazione.sismica_SLV, ref s, mur, 2);

            // Own weight is Pp = 18·2·0.3·3 = 32.4, so Ned = 100 + 32.4 and Med = V·h/2 = 40·3/2 =
            // 60.
            Assert.Equal(32.4, s.Pp[1], 6);
            Assert.Equal(132.4, s.Ned[0], 6);
            Assert.Equal(60, s.Med[0], 6);
            // σ0 = 132.4/0.6 ≈ 220.7 on the 2 × 0.3 section, and fd = 2400/2 with fm taken in kPa.
            double sigma0 = 132.4 / 0.6, fd = 1200;
            double Mu = 4 * 0.3 * sigma0 / 2 * (1 - sigma0 / (0.85 * fd));
            Assert.Equal(Mu, s.Mu[0], 6);
            // Vt is the smaller of the diagonal shear and 2·Mu/3, the shear that makes the 3 m
            // pier rock. TSF instead compares V with the diagonal shear alone, and Med with Mu.
            double Vtaglio = 0.6 * 1.5 * 30 / 1.5 * Math.Sqrt(1 + sigma0 / 45);
            Assert.Equal(Math.Min(Vtaglio, 2 * Mu / 3), s.Vt[0], 6);
            Assert.Equal(Math.Max(60 / Mu, 40 / Vtaglio), s.TSF[0], 6);
            Assert.Equal(s.TSF[0] <= 1 ? "Verificato" : "Non verificato", s.verifiche[0]);
            // I = 0.3·2³/12 = 0.2. Kx adds the bending flexibility h³/(12EI) and the shear
            // flexibility 1.2h/(GA), with E and G in kPa.
            double I = 0.3 * 8 / 12.0;
            // fvd is tau0 0.06 divided by the same 2.
            Assert.Equal(0.03, s.fvd, 9);
            Assert.Equal(1 / (27 / (12 * 1500000 * I) + 1.2 * 3 / (500000 * 0.6)), s.Kx, 6);

            double x = 0, y = 0;
            EdiMur.TrasformaCoordinate(1, 1, Math.PI / 2, 2, 0, ref x, ref y);
            Assert.Equal(1, x, 9);
            Assert.Equal(3, y, 9);
        }

        [Fact]
        public void Slab_fields_are_assigned_to_the_walls_they_lie_beside()
        {
            // Wall from (0,0) to (5,0): the field over y 0..4 lies on its left, nothing on its right.
            csiEdiMod c = new csiEdiMod("");
            c.FileName = "casa.edimur";
            c.registerObjects();
            csiSolaio sol = new csiSolaio(c);
            sol.createDataRow();
            sol.setVar("Nome", "S1");
            sol.setVar("piano_inferiore", "PT");
            c.addNewObject(sol);
            csiCampoSolaio f = new csiCampoSolaio(c);
            f.createDataRow();
            f.setVar("Nome", "C1");
            f.setVar("Solaio", "S1");
            // The field's four corners span x 0..5 and y 0..4, so the wall added below runs along
            // its lower edge.
            f.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(5, 0, 0), new point3D(5, 4, 0), new point3D(0, 4, 0) });
            c.addNewObject(f);
            csiFiloFisso.add(c, "1", new point3D(0, 0, 0));
            csiMuro.add(c, "PT", new point3D(0, 0, 0), new point3D(5, 0, 0), false);
            csiCalcoloEdificio calc = new csiCalcoloEdificio(c);
            calc.createDataRow();
            c.addNewObject(calc);

            // The command is found by its text. The wall is read back by type and ID 1, the only
            // wall added.
            Assert.True(calc.ExecuteAction(this, calc.getCommands()["Assegna solai ai muri"].cmd, 0, 0, ""));
            csiMuro m = (csiMuro)c.getObject(401, 1);
            Assert.Equal("C1", m.SolaioSx);
            Assert.Equal("(non assegnato)", m.SolaioDx);
        }

        [Fact]
        public void A_level_or_slab_whose_name_is_taken_is_refused_on_insert()
        {
            csiEdiMod c = new csiEdiMod("");
            c.registerObjects();
            csiLivello.add(c, "L1", "", 0);
            csiSolaio.add(c, "S1", "", "L1", 0.2, "", "");
            csiLivello l = new csiLivello(c);
            l.createDataRow();
            l.setVar("Nome", "L1");
            csiSolaio s = new csiSolaio(c);
            s.createDataRow();
            s.setVar("Nome", "S1");

            // L1 and S1 already exist, so new objects with those names fail the insert check,
            // while renaming the level to L2 passes it.
            Assert.False(l.getCheck(csiObject.checkMode.insert).bResult);
            Assert.False(s.getCheck(csiObject.checkMode.insert).bResult);
            l.setVar("Nome", "L2");
            Assert.True(l.getCheck(csiObject.checkMode.insert).bResult);
        }
    }
}
