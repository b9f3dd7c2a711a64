/*
 * Tests the channel-network model through its document objects, through the DefNet calculation
 * library used directly, and through the HEC-RAS file model. Most tests set the shared static
 * application first, build a network in a fresh folder with the ModelSetup helpers, and register
 * its object types. They add the network, rain-law and calculation objects, define section types
 * and channels, and then run a calculation, an import or an export. The checks recompute expected
 * values by hand with the rational formula Q = φ·A·i/360, where A is in ha, i in mm/h and Q in
 * m³/s. They also read back the SWMM and HEC-RAS files that were written.
 */
using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class ChannelNetworkTests
    {
        [Fact]
        public void Channel_network_is_calculated_by_its_calculation_object_and_each_channel_verified()
        {
            // The application is a static shared by every test, so each test that needs it sets it
            // again before building its network.
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiDefNet c = new csiDefNet(cartella());
            c.registerObjects();
            eseguiProcessi(c);
            aggiungi(c, new csiReteCanali(c));
            csiLeggePioggia lp = aggiungi(c, new csiLeggePioggia(c));
            lp.a = 50;
            lp.n = 0.4;
            csiCalcoloReteCanali calc = aggiungi(c, new csiCalcoloReteCanali(c));
            calc.Vmax = 0.8;
            csiTipologia trap = tipologia(c, "T1", "Trapezia", 1.0, 1.0, "Kgs", 40);
            trap.setVar("Inclinazione", 45.0);
            csiCanale[] can = new csiCanale[2];
            // The areas 20 ha and 2 ha are chosen so that the first channel's velocity exceeds
            // Vmax 0.8 and the second one's stays below it.
            double[] ac = { 20, 2 };
            for (int i = 0; i < 2; i++)
            {
                // The channels lie 100 m apart and run 500 m, with their depth below ground going
                // from 0.5 m to 1.5 m.
                can[i] = csiCanale.add(c, "K" + (i + 1), new[] { new point3D(0, 100 * i, 0.5), new point3D(500, 100 * i, 1.5) });
                can[i].Tipologia = "T1";
                can[i].Ac = ac[i];
                can[i].Phi = 0.4;
                can[i].tr = 30;
                can[i].lunghezza_calc = 500;
                // The 0.2 matches the geometry, since a 1 m drop over 500 m is 0.002, or 0.2 in
                // percent.
                can[i].pendenza_calc = 0.2;
            }

            Assert.True(calc.ExecuteAction(null, (int)csiActionCommand.eCommand.active_document, 0, 0, ""));

            Assert.True(c.bCalculate);
            Assert.Equal("Razionale", calc.Metodo);
            for (int i = 0; i < 2; i++)
            {
                csiCanale k = can[i];
                // The concentration time in hours is the 30-minute entry time plus the travel time
                // over 500 m at velocity V in m/s. For example, V = 1 gives 0.5 + 0.139 = 0.639 h.
                double tc = 30 / 60.0 + 500 / k.getVarD("V") / 3600;
                // The intensity is a·tc^(n−1) = 50·tc^−0.6, multiplied by φ = 0.4 and the channel
                // area.
                vicino(0.4 * ac[i] * 50 * Math.Pow(tc, 0.4 - 1) / 360, k.Qo);
                // The freeboard is the section height of 1.0 m less the computed water depth.
                Assert.Equal(1.0 - k.getVarD("h"), k.getVarD("Franco"), 9);
            }
            Assert.True(can[0].getVarD("V") > 0.8 && can[1].getVarD("V") < 0.8);
            Assert.StartsWith("V>Vmax(", can[0].getVarS("VerificaIdraulica"));
            Assert.Equal("Verifica soddisfatta", can[1].getVarS("VerificaIdraulica"));
            // Only K1 breaks the velocity limit, so the calculation reports exactly one warning.
            Assert.Equal("ATTENZIONE 1 avvertenze", calc.verifica);
            // Channel slope from the vertex depths below the ground: 1 m more over 500 m.
            Assert.Equal(0.2, can[0].pendenza, 9);
        }

        [Fact]
        public void A_channel_carries_the_area_of_the_channels_ending_where_it_starts()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiDefNet c = new csiDefNet(cartella());
            c.registerObjects();
            eseguiProcessi(c);
            aggiungi(c, new csiReteCanali(c));
            csiLeggePioggia lp = aggiungi(c, new csiLeggePioggia(c));
            lp.a = 50;
            lp.n = 0.4;
            csiCalcoloReteCanali calc = aggiungi(c, new csiCalcoloReteCanali(c));
            tipologia(c, "R1", "Rettangolare aperta", 2.0, 1.5, "Kgs", 40);
            // K1 (5 ha) ends where K2 (3 ha) starts.
            csiCanale k1 = csiCanale.add(c, "K1", new[] { new point3D(0, 0, 0.5), new point3D(500, 0, 1.5) });
            csiCanale k2 = csiCanale.add(c, "K2", new[] { new point3D(500, 0, 1.5), new point3D(900, 0, 2) });
            // Each tuple pairs a channel with its own area, so the two channels can be set up in
            // one loop.
            foreach (var k in new[] { (k1, 5.0), (k2, 3.0) })
            {
                k.Item1.Tipologia = "R1"; k.Item1.Ac = k.Item2; k.Item1.Phi = 0.4; k.Item1.tr = 30;
                k.Item1.lunghezza_calc = 500; k.Item1.pendenza_calc = 0.2;
            }

            Assert.True(calc.ExecuteAction(null, (int)csiActionCommand.eCommand.active_document, 0, 0, ""));

            Assert.True(c.bCalculate);
            // K1 has nothing upstream and keeps its own 5 ha, while K2 adds K1's 5 ha to its own 3
            // ha to get 8 ha.
            Assert.Equal(5, k1.getVarD("SumAc"), 9);
            Assert.Equal(8, k2.getVarD("SumAc"), 9);
            // the rational method at K2: 0.4 × 8 ha, the rain of K1's travel time and its own
            double tc = 30 / 60.0 + 500 / k1.getVarD("V") / 3600 + 500 / k2.getVarD("V") / 3600;
            vicino(0.4 * 8 * 50 * Math.Pow(tc, 0.4 - 1) / 360, k2.Qo);
        }

        [Fact]
        public void Channel_network_imports_its_settings_from_the_standard_files()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            string d = cartella();
            csiDefNet c = new csiDefNet(d);
            c.registerObjects();
            c.app = csiTaskManager.app;
            aggiungi(c, new csiReteCanali(c));
            csiCalcoloReteCanali calc = aggiungi(c, new csiCalcoloReteCanali(c));
            // The settings files include a comment line, a blank line and a key with a bracketed
            // unit after its name.
            File.WriteAllLines(Path.Combine(d, "rete.txt"), new[] { "# rete", "Nome=Bonifica Nord" });
            File.WriteAllLines(Path.Combine(d, "calcolo.txt"), new[] { "Metodo=Corrivazione", "", "Formula=Manning-Strickler", "Precisione [-]=0.01", "Cotecchia=0.3=x" });

            c.importStandardFiles(d);

            Assert.Equal("Bonifica Nord", c.getNomeRete());
            Assert.Equal("Corrivazione", calc.Metodo);
            Assert.Equal("Manning-Strickler", calc.Formula);
            Assert.Equal(0.01, calc.Precisione, 9);
            Assert.Equal(0.27, calc.Cotecchia, 9);
            // No line in these files, including the comment and blank lines, produces a message.
            Assert.Empty(c.messages);
        }

        [Fact]
        public void Channel_network_summary_weights_the_runoff_coefficient_by_area_and_takes_the_slope_range()
        {
            // An empty folder is used and no application is set, so the summary is built from the
            // channels alone.
            csiDefNet c = new csiDefNet("");
            c.registerObjects();
            csiCanale a = csiCanale.add(c, "A", new[] { new point3D(0, 0, 0), new point3D(100, 0, 0.5) });
            a.Ac = 2; a.Phi = 0.5; a.Qo = 1.5;
            csiCanale b = csiCanale.add(c, "B", new[] { new point3D(0, 0, 0), new point3D(0, 200, 0.2) });
            b.Ac = 6; b.Phi = 0.3; b.Qo = 0.7;

            csiProgettoReteCanali prg = aggiungi(c, new csiProgettoReteCanali(c));

            Assert.True(comando(prg, "Aggiorna"));

            // Lengths are measured in plan, so 100 m + 200 m gives 300 m. The area is 2 + 6 = 8
            // ha, and φ weighted by area is (2·0.5 + 6·0.3) / 8 = 0.35.
            Assert.Equal(300, prg.getVarD("Lunghezza"), 9);
            Assert.Equal(8, prg.getVarD("SuperficieBacino"), 9);
            Assert.Equal(0.35, prg.getVarD("Phi"), 9);
            Assert.Equal(2, prg.getVarI("NumCanali"));
            // Slopes come out in percent: B falls 0.2 m over 200 m, which is 0.1, and A falls 0.5
            // m over 100 m, which is 0.5.
            Assert.Equal(0.1, prg.getVarD("Pmin"), 9);
            Assert.Equal(0.5, prg.getVarD("Pmax"), 9);
            // Qmax is the largest channel flow, which is A's 1.5.
            Assert.Equal(1.5, prg.getVarD("Qmax"), 9);
        }

        [Fact]
        public void Channel_network_is_written_as_a_SWMM_input_with_shared_junctions_and_the_channel_areas()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            string d = cartella();
            csiDefNet c = new csiDefNet(d);
            c.registerObjects();
            c.app = csiTaskManager.app;
            // The ground level is set to 10 m, and junction inverts are measured from it.
            aggiungi(c, new csiTerritorio(c)).setVar("Z", 10.0);
            aggiungi(c, new csiLeggePioggia(c));
            aggiungi(c, new csiCalcoloReteCanali(c));
            tipologia(c, "R1", "Rettangolare aperta", 2.0, 1.0, "Kms", 0.03);
            csiCanale k1 = csiCanale.add(c, "K1", new[] { new point3D(0, 0, 0.5), new point3D(500, 0, 1.5) });
            csiCanale k2 = csiCanale.add(c, "K2", new[] { new point3D(500, 0, 1.5), new point3D(900, 0, 2) });
            foreach (csiCanale k in new[] { k1, k2 }) { k.Tipologia = "R1"; k.Ac = 3; k.Phi = 0.4; }

            string f = Path.Combine(d, "rete.inp");
            Assert.True(c.SaveAsSWMMInp(f));

            string[] l = File.ReadAllLines(f);
            // A section is taken as the lines after its "[name]" header, up to the first blank
            // line.
            Func<string, string[]> sezione = n => l.SkipWhile(x => x != "[" + n + "]").Skip(1).TakeWhile(x => x != "").ToArray();
            // The second channel starts at the junction the first one ends at; inverts are ground less depth less height.
            Assert.Equal(new[] { "K1 1i 1e", "K2 1e 2e" }, sezione("CONDUITS").Select(x => string.Join(" ", x.Split(' ').Take(3))));
            // The inverts are ground less depth less the 1.0 m section height: 10 − 0.5 − 1 = 8.5,
            // 10 − 1.5 − 1 = 7.5 and 10 − 2 − 1 = 7.
            Assert.Equal(new[] { "1i 8.5", "1e 7.5", "2e 7" }, sezione("JUNCTIONS").Select(x => string.Join(" ", x.Split(' ').Take(2))));
            // Each channel's own area drains into its start junction.
            Assert.Equal(new[] { "K1_Ac 1i", "K2_Ac 1e" }, sezione("SUBCATCHMENTS").Select(x => { string[] p = x.Split(' '); return p[0] + " " + p[2]; }));
            // The export writes the name of the shared junction back into K2's origin.
            Assert.Equal("1e", k2.Origine);

            // A two-segment law's gage reads six hours of the mean intensity of its branch past to: 40·6^-0.5 mm/h.
            csiLeggePioggia lp = (csiLeggePioggia)c.getObject(3122, 1);
            // The second entry in the list of rain-law types is selected, and its second branch is
            // given a1 = 40 and n1 = 0.5.
            lp.Descrizione = LegPio._ListofTipoLeggePioggia[1]; lp.a1 = 40; lp.n1 = 0.5;
            Assert.True(c.SaveAsSWMMInp(f));
            l = File.ReadAllLines(f);
            Assert.Contains("LP_2Tratti INTENSITY 1 1 TIMESERIES TS1", sezione("RAINGAGES"));
            // There are six hourly rows, numbered 0 to 5, each with 40 / √6 ≈ 16.329932 mm/h.
            Assert.Equal(Enumerable.Range(0, 6).Select(h => "TS1 " + h + " 16.329932"), sezione("TIMESERIES"));
        }

        static DefNet canali(bool corrivazione, bool puppini)
        {
            // Builds a network in which C1 (20 ha, φ 0.3) and C2 (5 ha, φ 0.7) both end at N3,
            // where C3 (10 ha, φ 0.4) starts. It uses a rain law with two branches, which the test
            // below reads as 40·t^−0.5 below one hour and 50·t^−0.7 above it.
            DefNet d = new DefNet(true);
            if (corrivazione) d.setMetodoCorrivazione(); else d.setMetodoRazionale();
            d.setLeggePioggiaMonomia2(50, 0.3, 1, 40, 0.5);
            d.setPuppini(puppini);
            d.setPrecisione(1e-5);
            d.AddSezioneTrap("T", 1.0, 1.5, 1.0, "GS", 40);
            d.AddTratto("C1", "N1", "N3", "T", 0.002, 800, 20, 0.3, 0, 30);
            d.AddTratto("C2", "N2", "N3", "T", 0.002, 400, 5, 0.7, 0, 5);
            d.AddTratto("C3", "N3", "N4", "T", 0.002, 600, 10, 0.4, 0, 10);
            // Calculate runs after every setting and reach is defined, and the network is returned
            // already solved.
            d.Calculate();
            return d;
        }

        [Fact]
        public void Channel_network_flows_by_the_rational_and_time_area_methods()
        {
            DefNet raz = canali(false, false), cor = canali(true, false), pup = canali(false, true);
            FgnNet.Tratto r3 = raz.Tratti[2];
            // The branch is picked by C3's concentration time, since the rain law switches at one
            // hour.
            double i = r3.tc < 1 ? 40 * Math.Pow(r3.tc, -0.5) : 50 * Math.Pow(r3.tc, -0.7);
            // At C3 the full 35 ha drains, with Σφ·A = 20·0.3 + 5·0.7 + 10·0.4 = 13.5.
            Assert.Equal((20 * 0.3 + 5 * 0.7 + 10 * 0.4) * i / 360, raz.getQtotTratto(3), 6);
            Assert.Equal(35, raz.getSumAcTratto(3), 9);
            Assert.Equal(13.5 / 35, raz.getAvgPhiTratto(3), 9);
            // The specific flow is in l/s per ha, so the flow in m³/s is multiplied by 1000 and
            // divided by 35 ha.
            Assert.Equal(raz.getQtotTratto(3) * 1000 / 35, raz.getUTratto(3), 9);
            // The time-area flow must be at least the rational flow, within a 0.1% tolerance.
            Assert.True(cor.getQtotTratto(3) >= raz.getQtotTratto(3) * 0.999);
            Assert.True(pup.getQtotTratto(3) < raz.getQtotTratto(3));
            sezIdr s = raz.getSezione("T");
            // The section's uniform flow at C3's computed depth and slope 0.002 gives back the
            // network flow to three decimals.
            Assert.Equal(raz.getQtotTratto(3), s.getQu(r3.h[0], 0.002), 3);
        }

        [Fact]
        public void HECRAS_project_files_name_each_other_and_the_geometry_lists_reaches_and_sections()
        {
            HECRAS h = new HECRAS();
            h.project.title = "Bonifica";
            h.addPlan("p01", "Piano", "P1", "Steady", "g01", "f01");
            h.addSteadyFlow("f01", "Portate");
            h.addGeometry("g01");
            HECRAS.Geom g = h.getCurGeom();
            g.addReach("C1", "Fiume", new[] { new point2D(0, 0), new point2D(100, 0) }, "");
            HECRAS.Geom.Station st = new HECRAS.Geom.Station("2", "C1");
            st.setCrossSection(new[] { new point2D(0, 2), new point2D(1, 0), new point2D(3, 0), new point2D(4, 2) });
            st.setMainChannel(1, 3);
            st.setManning(0.06, 0.035, 0.06);
            g.stations.Add(st);
            g.stations.Add(new HECRAS.Geom.Station("1", "C1"));

            // The project file lists its title and current plan, then fixed defaults, then the
            // geometry, flow and plan file names.
            Assert.Equal(new[] { "Proj Title=Bonifica", "Current Plan=p01", "Default Exp/Contr=0.3,0.1", "SI Units", "Geom File=g01", "Flow File=f01", "Plan File=p01" }, h.getAsPrjFile());
            Assert.Contains("Geom File=g01", h.getCurPlan().getAsStrings());
            Assert.Contains("Flow Title=Portate", h.getCurFlow().getAsStrings());
            string[] geo = g.getAsStrings();
            Assert.Contains("Reach XY= 2 ", geo);
            Assert.Contains("#Sta/Elev= 4 ", geo);
            // The station/elevation pairs are written in fixed 8-character fields, in the order
            // the points were given.
            Assert.Contains("       0       2       1       0       3       0       4       2", geo);
            Assert.Contains("Bank Sta=1,3", geo);
            // Stations are written in the order they were added, so station "2" comes before
            // station "1".
            Assert.True(Array.FindIndex(geo, x => x.StartsWith("Type RM") && x.Contains(",2 ")) < Array.FindIndex(geo, x => x.StartsWith("Type RM") && x.Contains(",1 ")));
        }

        [Fact]
        public void A_channel_network_saved_as_a_HEC_RAS_project_has_a_reach_for_each_channel_with_its_sections()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            string d = cartella();
            csiDefNet c = new csiDefNet(d);
            c.registerObjects();
            c.app = csiTaskManager.app;
            aggiungi(c, new csiTerritorio(c));
            aggiungi(c, new csiCalcoloReteCanali(c));
            aggiungi(c, new csiHecRasPlan(c));
            aggiungi(c, new csiHecRasSteadyFlow(c));
            tipologia(c, "T1", "Trapezia", 1.0, 1.0, "Kgs", 40).setVar("Inclinazione", 45.0);
            csiCanale.add(c, "K1", new[] { new point3D(0, 0, 0.5), new point3D(500, 0, 1.5) }).Tipologia = "T1";
            string f = Path.Combine(d, "rete.prj");

            Assert.True(c.SaveAsHecRasPrj(f));

            // The geometry is written next to the project file, under the same name with the g01
            // extension.
            string[] geo = File.ReadAllLines(Path.ChangeExtension(f, "g01"));
            Assert.Single(geo, x => x.StartsWith("River Reach=") && x.Contains("K1"));
            // One segment, three sections: the trapezium 1 m wide at the bottom with 45° banks, its stations from the left top.
            Assert.Equal(3, geo.Count(x => x == "#Sta/Elev= 4 "));
            // The 45° banks with a 1 m height widen the 1 m bottom to 3 m at the top, which gives
            // stations 0, 1, 2 and 3 at elevations 1, 0, 0 and 1, with banks at 0 and 3.
            Assert.Equal(3, geo.Count(x => x == "       0       1       1       0       2       0       3       1"));
            Assert.Equal(3, geo.Count(x => x == "Bank Sta=0,3"));
        }

        [Fact]
        public void A_HEC_RAS_project_read_into_no_model_is_not_reported_as_imported()
        {
            // The import builds nothing from the file, so it must fail even after an export has been made in the same session.
            csiTaskManager.app = new appEvnoVoIdraulica();
            string d = cartella();
            csiDefNet c = new csiDefNet(d);
            c.registerObjects();
            c.app = csiTaskManager.app;
            aggiungi(c, new csiTerritorio(c));
            aggiungi(c, new csiCalcoloReteCanali(c));
            aggiungi(c, new csiHecRasPlan(c));
            aggiungi(c, new csiHecRasSteadyFlow(c));
            string f = Path.Combine(d, "rete.prj");
            Assert.True(c.SaveAsHecRasPrj(f));

            // The project file exists because it was just exported, yet the import is still
            // expected to return false.
            Assert.False(c.ImportFromHecRasPrj(f));
        }
    }
}
