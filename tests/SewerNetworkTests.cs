/*
 * Tests the sewer calculation in two layers: model components, and the FgnNet engine they call.
 * Component tests build a csiFgnNet with a network, a rain law, a calculation object and a DN600
 * typology, then add collectors and check the flows, depths and messages written back to them.
 * Other tests run the design tools on the same model: slopes, manholes, cover and static checks.
 * One runs a calculation in a live program session, and one runs a profile export. The last tests
 * call FgnNet directly to check the rational and storage methods and the resizing of an undersized
 * section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class SewerNetworkTests
    {
        static csiFgnNet fognatura(out csiCalcoloReteFognatura calc)
        {
            // The application object is static shared state, so each test sets it before building
            // its model.
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiFgnNet c = new csiFgnNet(cartella());
            // Object types are registered before any object is added.
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            eseguiProcessi(c);
            csiFognatura f = aggiungi(c, new csiFognatura(c));
            f.Nome = "F1";
            f.Tipo = "mista";
            csiLeggePioggia lp = aggiungi(c, new csiLeggePioggia(c));
            // The first entry of the rain-law list, with a = 60 and n = 0.5, gives i = 60·t^-0.5.
            lp.Descrizione = LegPio._ListofTipoLeggePioggia[0];
            lp.a = 60;
            lp.n = 0.5;
            calc = aggiungi(c, new csiCalcoloReteFognatura(c));
            calc.Metodo = "Corrivazione";
            // The DN600 typology: a hollow circular section 0.6 m across, with a roughness
            // coefficient of 75.
            tipologia(c, "DN600", "Circolare cava", 0.6, 0.6, "Kgs", 75);
            return c;
        }

        static csiCollettoreScarico collettore(csiComponent c, string nome, double ac, double phi, params point3D[] p)
        {
            csiCollettoreScarico k = csiCollettoreScarico.add(c, nome, p);
            k.Tipologia = "DN600";
            k.setVar("Ac", ac);
            k.setVar("Phi", phi);
            // tr is the runoff time in minutes, taken as 10/60 h in the expected concentration
            // times.
            k.setVar("tr", 10.0);
            return k;
        }

        [Fact]
        public void Sewer_network_is_sized_by_its_calculation_object_and_the_results_go_back_to_the_collectors()
        {
            csiCalcoloReteFognatura calc;
            csiFgnNet c = fognatura(out calc);
            csiCollettoreScarico c1 = collettore(c, "C1", 1, 0.6, new point3D(0, 0, 100), new point3D(100, 0, 99));
            csiCollettoreScarico c2 = collettore(c, "C2", 0.8, 0.4, new point3D(100, 100, 100), new point3D(100, 0, 99.7));
            csiCollettoreScarico c3 = collettore(c, "C3", 0.5, 0.7, new point3D(100, 0, 99), new point3D(200, 0, 98));
            calc.Vmax = 1.5;

            // The calculation runs synchronously through the active_document command on the
            // calculation object.
            Assert.True(calc.ExecuteAction(null, (int)csiActionCommand.eCommand.active_document, 0, 0, ""));

            // On failure the model's messages become the assertion text.
            Assert.True(c.bCalculate, string.Join("\n", c.messages.Select(m => m.ToString())));
            // A head collector: rational flow φ·A·i(tc)/360 with tc the runoff time plus the travel time at the velocity found.
            double tc1 = 10 / 60.0 + 100 / c1.getVarD("V") / 3600;
            // φ·A(ha)·i(mm/h)/360 gives m³/s.
            vicino(0.6 * 1 * 60 * Math.Pow(tc1, -0.5) / 360, c1.getVarD("Q"));
            // The outlet collector carries all the areas upstream, at a longer concentration time.
            Assert.True(c3.getVarD("Q") > c1.getVarD("Q") && c3.getVarD("Q") > c2.getVarD("Q"));
            // The upper bound adds C3's own area at the shortest tc; a longer real tc lowers the
            // rain intensity, so the true flow must stay below it.
            Assert.True(c3.getVarD("Q") < c1.getVarD("Q") + c2.getVarD("Q") + 0.7 * 0.5 * 60 * Math.Pow(10 / 60.0, -0.5) / 360);
            foreach (csiCollettoreScarico k in new[] { c1, c2, c3 })
            {
                sezIdr s = new sezCirc("s", 0.6, sezIdr.TipoFormulaPL.GS, 75);
                // Rebuilds the same section to check that each collector's flow is the uniform
                // flow at its depth and slope.
                vicino(k.getVarD("Q"), s.getQu(k.getVarD("h"), k.pendenza));
                Assert.Equal(k.getVarD("h") / 0.6 * 100, k.getVarD("Riempimento"), 9);
            }
            // Vmax was set to 1.5 m/s, so C3 is over the limit and C2 under it.
            Assert.True(c3.getVarD("V") > 1.5 && c2.getVarD("V") < 1.5);
            Assert.StartsWith("V>Vmax(", c3.getVarS("VerificaIdraulica"));
            Assert.Equal("Verifica soddisfatta", c2.getVarS("VerificaIdraulica"));
            Assert.StartsWith("ATTENZIONE", calc.verifica);
        }

        [Fact]
        public void A_collector_of_a_typology_of_the_shared_archive_is_calculated()
        {
            using (ProgramSession s = new ProgramSession())
            {
                // The shared archive is saved under the session folder for the project below to
                // read its typologies.
                csiComponent archivio = new csiComponent(s.Dir, "tipologie");
                archivio.registerObjects();
                tipologia(archivio, "DN600", "Circolare cava", 0.6, 0.6, "Kgs", 75);
                archivio.Save(System.IO.Path.Combine(s.Dir, "shared", "tipologie.tip"));
                csiComponent m = ProjectTreeTests.apri(s, ProjectTreeTests.fognatura(s, c =>
                {
                    // With shared typologies, the DN600 name on the collectors has to resolve
                    // through the archive.
                    c.getFileInfo().tipotipologie = "condiviso";
                    aggiungi(c, new csiFognatura(c)).Tipo = "mista";
                    csiLeggePioggia lp = aggiungi(c, new csiLeggePioggia(c));
                    lp.Descrizione = LegPio._ListofTipoLeggePioggia[0];
                    lp.a = 60;
                    lp.n = 0.5;
                    aggiungi(c, new csiCalcoloReteFognatura(c)).Metodo = "Corrivazione";
                    // The collectors already in the project are fetched by type 115 and given
                    // typology, area, φ and runoff time.
                    foreach (csiObject k in c.getObjects(115))
                    {
                        k.setVar("Tipologia", "DN600");
                        k.setVar("Ac", 1.0);
                        k.setVar("Phi", 0.6);
                        k.setVar("tr", 10.0);
                    }
                }));

                csiObject calc = m.getObject(3134, 1);
                // Progress is reset first, so the wait ends only when this calculation reaches
                // 100.
                m.executeProcess = -1;
                Assert.True(calc.ExecuteAction(s.Window, calc.getCommands()["Calcola"].cmd, 0, 0, ""));
                s.Wait(() => m.executeProcess == 100);

                Assert.True(m.bCalculate);
                csiObject c1 = m.getObject(115, "Nome", "C1");
                // The collector here is 50 m long, so the travel term uses 50 m.
                double tc1 = 10 / 60.0 + 50 / c1.getVarD("V") / 3600;
                vicino(0.6 * 1 * 60 * Math.Pow(tc1, -0.5) / 360, c1.getVarD("Q"));
            }
        }

        [Fact]
        public void Sewer_calculation_stops_before_the_engine_on_a_collector_without_slope()
        {
            csiCalcoloReteFognatura calc;
            csiFgnNet c = fognatura(out calc);
            // Both ends at elevation 100 give a slope of zero.
            collettore(c, "C1", 2, 0.6, new point3D(0, 0, 100), new point3D(100, 0, 100));

            c.calculate(0);

            Assert.False(c.bCalculate);
            Assert.Equal("ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO", calc.verifica);
            // Among the error messages is one that mentions the slope (pendenza).
            Assert.Contains(c.messages, m => m.tipo == csiObjectMsgLink.Tipo.error && m.ToString().Contains("pendenza"));
        }

        [Fact]
        public void A_collector_laid_along_its_outline_takes_its_length_and_slope()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiCollettoreScarico(c));
            // The plan run is 50 m (a 30-40-50 triangle) plus 50 m, and the drop of 2 m over 100 m
            // gives 0.02.
            point3D[] p = { new point3D(0, 0, 102), new point3D(30, 40, 101), new point3D(30, 90, 100) };
            csiCollettoreScarico k = csiCollettoreScarico.add(c, "C1", p);
            Assert.Equal(100, k.Lunghezza, 9);
            Assert.Equal(0.02, k.pendenza, 9);
        }

        [Fact]
        public void Design_tools_lay_slopes_from_the_head_depth_place_manholes_and_check_the_cover()
        {
            csiCalcoloReteFognatura calc;
            csiFgnNet c = fognatura(out calc);
            c.registerObject(new csiTerritorio(c));
            csiTerritorio t = aggiungi(c, new csiTerritorio(c));
            t.setVar("Z", 100.0);
            csiProgettoReteFognatura prg = aggiungi(c, new csiProgettoReteFognatura(c));
            prg.Zini = 1.5;
            prg.Imin = 0.3;
            prg.Imax = 5;
            prg.RicMin = 1;
            // The z values of 0 are placeholders that the slope tool overwrites.
            csiCollettoreScarico c1 = collettore(c, "C1", 2, 0.6, new point3D(0, 0, 0), new point3D(100, 0, 0));
            csiCollettoreScarico c2 = collettore(c, "C2", 1, 0.6, new point3D(100, 0, 0), new point3D(300, 0, 0));

            Assert.True(comando(prg, "Calcolo pendenze"));
            // Flat ground: the head starts 1.5 m down and both fall at the least slope, the second from where the first ends.
            Assert.Equal(98.5, c1.loadCoords(0)[0].z, 9);
            Assert.Equal(98.2, c1.loadCoords(0)[1].z, 9);
            Assert.Equal(97.6, c2.loadCoords(0)[1].z, 9);
            Assert.Equal(0.003, c2.getVarD("pendenza_calc"), 9);

            // A first placement with the default step, then a second with a 50 m step; the 7
            // positions checked below come from both.
            comando(prg, "Posizionamento pozzetti");
            prg.PassoPozzetti = 50;
            comando(prg, "Posizionamento pozzetti");
            // Ends first (3 shared points), then every 50 m along the collectors.
            Assert.Equal(new double[] { 0, 100, 300, 50, 150, 200, 250 }, c.getObjects(116).Select(p => p.getX()));

            comando(prg, "Aggiorna");
            Assert.Equal(300, prg.getVarD("Lunghezza"), 9);
            Assert.Equal(7, prg.getVarI("NumPozzetti"));
            Assert.Equal(2, prg.getVarI("NumCollettori"));
            // The basin area is the sum of the two collectors' areas: 2 + 1 ha.
            Assert.Equal(3, prg.getVarD("SuperficieBacino"), 9);

            // Cover over the crown: 100 - 98.5 - 0.6 = 0.9 at the head, below the 1 m minimum.
            comando(prg, "Verifica ricoprimenti");
            // The downstream covers are 100 − 98.2 − 0.6 = 1.2 and 100 − 97.6 − 0.6 = 1.8, so only
            // the head falls below 1 m.
            Assert.Single(c.messages.Where(m => m.tipo == csiObjectMsgLink.Tipo.warning));

            // One static check per collector after the first record, at its deepest cover but not beyond RicVS.
            prg.RicVS = 1.5;
            comando(prg, "Verifiche statiche");
            // The checks run twice but still yield one record per collector.
            comando(prg, "Verifiche statiche");
            // Record 1 holds the settings, so only later records are taken as checks.
            csiObject[] vs = c.getObjectsFS(3124, "ID>1", "");
            Assert.Equal(new[] { c1.getLink(), c2.getLink() }, vs.Select(v => v.Link));
            // C1's deepest cover is 1.2 m; C2's is 1.8 m, held at RicVS = 1.5.
            Assert.Equal(new[] { 1.2, 1.5 }, vs.Select(v => Math.Round(v.getVarD("Ricoprimento"), 9)));
        }

        [Fact]
        public void The_static_checks_load_each_collector_with_its_soil_and_a_wheel_and_hold_where_the_pipe_bears_it()
        {
            csiCalcoloReteFognatura calc;
            csiFgnNet c = fognatura(out calc);
            c.registerObject(new csiTerritorio(c));
            aggiungi(c, new csiTerritorio(c)).setVar("Z", 100.0);
            csiProgettoReteFognatura prg = aggiungi(c, new csiProgettoReteFognatura(c));
            // DN600 1 m under the ground along C1; C2 goes down to 3 m.
            csiCollettoreScarico c1 = collettore(c, "C1", 1, 0.6, new point3D(0, 0, 98.4), new point3D(100, 0, 98.4));
            csiCollettoreScarico c2 = collettore(c, "C2", 1, 0.6, new point3D(100, 0, 98.4), new point3D(300, 0, 96.4));
            // This first run creates the settings record, object 1, whose allowable load is then
            // changed before the checks are rerun.
            comando(prg, "Verifiche statiche");
            // the settings: 18 kN/m³ and a 100 kN wheel by default, pipes bearing 40 kN/m
            ((csiVerificaStaticaTubo)c.getObject(3124, 1)).Qamm = 40;
            comando(prg, "Verifiche statiche");

            csiVerificaStaticaTubo[] vs = c.getObjectsFS(3124, "ID>1", "").Cast<csiVerificaStaticaTubo>().ToArray();
            // Soil 18·r·D plus a 100 kN wheel spread as 3P/(2π·r²), scaled by (1 + 0.3/r) and by D
            // = 0.6.
            Func<double, double> Q = r => 18 * r * 0.6 + (1 + 0.3 / r) * 3 * 100 / (2 * Math.PI * r * r) * 0.6;
            Assert.Equal(Q(1), vs[0].Q, 9);     // 10.8 + 37.2 kN/m: the wheel weighs most under a shallow cover
            Assert.Equal(Q(3), vs[1].Q, 9);     // 32.4 + 3.5 kN/m
            // 48.0 kN/m is over the 40 kN/m allowed, while 35.9 is under it.
            Assert.Equal(new[] { "non soddisfatta", "soddisfatta" }, vs.Select(v => v.Verifica));
        }

        [Fact]
        public void Profiles_are_exported_over_a_file_of_the_same_name_the_save_dialog_confirmed()
        {
            csiTaskManager.app = new appWeltetiaStudio();
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
            string d = cartella();
            csiFgnNet c = new csiFgnNet(d) { FileName = Path.Combine(d, "rete.fgn") };
            c.registerObjects();
            csiFognatura f = aggiungi(c, new csiFognatura(c));
            // The network file and an older export with different text exist before the command
            // runs.
            File.WriteAllText(c.FileName, "rete");
            string export = Path.Combine(d, "profili.prffgn");
            File.WriteAllText(export, "profili di prima");
            // The save dialog is answered with the existing export path; other commands get no
            // answer.
            c.handleCommand = ac => ac.cmd == csiActionCommand.cmd_DIALOG_SAVE ? new Dictionary<string, string> { { "filename", export } } : null;

            Assert.True(comando(f, "Esporta profili"));

            // The export file now holds exactly the text written to the network file.
            Assert.Equal("rete", File.ReadAllText(export));
        }

        static FgnNet rete(bool ridimensiona, double D3)
        {
            // Two heads (T1, T2) flowing into T3; circular pipes, Gauckler-Strickler 80.
            FgnNet f = new FgnNet(true);
            f.setMetodoCorrivazione();
            f.setLeggePioggiaMonomia1(40, 0.5);
            // The precision value is taken as passed (1e-4).
            f.setPrecisione(1e-4);
            // Resizing enabled lets the engine enlarge an undersized section instead of stopping.
            if (ridimensiona) f.setRidimensiona();
            foreach (string nn in new[] { "N1", "N2", "N3", "N4" }) f.AddNodo(nn, 0, 0, 0);
            f.AddSezioneCirc("D1", 0.6, "GS", 80);
            f.AddSezioneCirc("D3", D3, "GS", 80);
            // The checks below read the sixth argument as length, the seventh as area in ha, the
            // eighth as φ and the tenth as runoff time in minutes; T3's last argument is an extra
            // flow added to its total.
            f.AddTratto("T1", "N1", "N3", "D1", 0.005, 200, 2, 0.6, 40, 10, 1, 0);
            f.AddTratto("T2", "N2", "N3", "D1", 0.005, 300, 3, 0.5, 40, 10, 1, 0);
            f.AddTratto("T3", "N3", "N4", "D3", 0.004, 250, 1, 0.8, 40, 5, 1, 0.01);
            return f;
        }

        [Fact]
        public void Sewer_network_is_walked_from_the_heads_and_each_reach_carries_its_upstream_rain_flow()
        {
            FgnNet f = rete(false, 1.0);
            f.Calculate();
            FgnNet.Tratto t1 = f.Tratti[0], t2 = f.Tratti[1], t3 = f.Tratti[2];
            Assert.Equal(t1.tc, 10 / 60.0 + 200 / t1.V[0] / 3600, 3);
            Assert.Equal(0.6 * 2 * 40 * Math.Pow(t1.tc, -0.5) / 360, t1.Q[0], 4);
            // The downstream reach starts from the later of its two heads, then adds its own
            // travel time.
            Assert.Equal(Math.Max(t1.tc, t2.tc) + 250 / t3.V[0] / 3600, t3.tc, 3);
            // φ·A summed upstream: 0.6·2 + 0.5·3 + 0.8·1 = 3.5 ha, plus T3's extra 0.01.
            Assert.Equal((1.2 + 1.5 + 0.8) * 40 * Math.Pow(t3.tc, -0.5) / 360 + 0.01, t3.Q[0], 4);
            sezIdr s3 = f.getSezione("D3");
            Assert.Equal(t3.Q[0], s3.getQu(t3.h[0], 0.004), 3);
            Assert.Equal(t3.Q[0] / s3.getA(t3.h[0]), t3.V[0], 3);

            FgnNet small = rete(false, 0.3);
            // A 0.3 m pipe cannot carry T3's rain flow, so without resizing the engine throws and
            // records the error code and the reach.
            Assert.Throws<InvalidOperationException>(() => small.Calculate());
            Assert.Equal(FgnNet.Err.SezInsuffQPioggia, small.err.errno);
            Assert.Equal("T3", small.err.objName);

            FgnNet grown = rete(true, 0.3);
            grown.Calculate();
            Assert.True(grown.Tratti[2].bChanged);
            // Only T3's section is replaced.
            Assert.Equal(1, grown.result.numChangeSez);
            Assert.True(grown.getSezione(grown.Tratti[2].Sezione).getHTot() > 0.3);
        }

        [Fact]
        public void Storage_method_gives_the_classic_specific_flow()
        {
            FgnNet f = new FgnNet(true);
            f.setMetodoInvaso();
            f.setLeggePioggiaMonomia1(60, 0.5);
            f.setPrecisione(1e-5);
            f.AddSezioneCirc("D", 1.5, "GS", 80);
            f.AddTratto("T", "A", "B", "D", 0.005, 100, 10, 0.6, 40, 10, 1, 0);
            f.Calculate();
            FgnNet.Tratto t = f.Tratti[0];
            // Specific volume in m: W over the 10 ha in m².
            double w = t.W / (10 * 10000);
            // 2168·n·(φ·a/1000)²/w gives l/s per ha; times 10 ha, divided by 1000, it is m³/s.
            Assert.Equal(2168 * 0.5 * Math.Pow(0.6 * 0.06, 2) / w * 10 / 1000, t.Q[0], 6);
            // W is 40 m³ per ha over the 10 ha, plus the pipe's wetted area at the computed depth
            // times its 100 m length.
            Assert.Equal(40 * 10 + f.getSezione("D").getA(t.h[0]) * 100, t.W, 3);
        }
    }
}
