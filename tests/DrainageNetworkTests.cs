/*
 * Tests drainage networks built in code by rete: four nodes, three reaches, three catchments and
 * one rain law, each in its own temp folder. Most tests call the network's commands directly, with
 * handleCommand replaced so the work runs in place, and then read results, messages or written
 * files. Two tests instead open the saved file in a ProgramSession and run it through the program.
 * Results are checked against the sezCirc and sezTrap sections, the rational formula with the rain
 * law, the SWMM input text the export writes, and the binary output SWMM.loadOutput reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class DrainageNetworkTests
    {
        // A drainage network: two head reaches T1 (N1→N3) and T2 (N2→N3) into T3 (N3→N4), circular pipes, one catchment per head node.
        static csiRetiDeflusso rete(string nome)
        {
            // The folder is named after the test and emptied first, so a run never sees files left
            // by an earlier one.
            string dir = Path.Combine(Path.GetTempPath(), "deflusso_" + nome);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiRetiDeflusso c = new csiRetiDeflusso(dir);
            c.registerObjects();
            c.FileName = Path.Combine(dir, nome + ".defnet");
            c.checkSingleObj(5076);
            csiRDRete r = (csiRDRete)c.getMainObject();
            r.MetodoCalcolo = "Corrivazione";
            r.FormulaResistenza = "Gauckler-Strickler";
            csiRDPioggia p = new csiRDPioggia(c);
            p.createDataRow();
            p.setDefault();
            // Rain law a = 40, n = 0.5, so the intensity is 40·t^-0.5 mm/h for t in hours. It
            // lasts one hour in 15-minute steps.
            p.a = 40; p.n = 0.5;
            p.tp = "01:00"; p.dp = "00:15";
            c.addNewObject(p);
            // Each entry is x, y and ground elevation. N4, the lowest node, becomes the outlet and
            // the others junctions.
            double[][] xyz = { new double[] { 0, 0, 101 }, new double[] { 0, 300, 101.5 }, new double[] { 200, 0, 100 }, new double[] { 450, 0, 99 } };
            for (int i = 0; i < 4; i++) csiRDNodo.add(c, "N" + (i + 1), xyz[i][0], xyz[i][1], "", "", xyz[i][2], 2, 0, 0, 0).Tipo = i < 3 ? "giunzione" : "scarico";
            string[][] tr = { new[] { "T1", "N1", "N3", "200" }, new[] { "T2", "N2", "N3", "300" }, new[] { "T3", "N3", "N4", "250" } };
            foreach (string[] t in tr)
            {
                csiRDNodo n1 = (csiRDNodo)c.getObject(1001, "Nome", t[1]), n2 = (csiRDNodo)c.getObject(1001, "Nome", t[2]);
                csiRDTratto x = csiRDTratto.add(c, t[0], t[1], t[2], new List<point3D> { new point3D(n1.X, n1.Y), new point3D(n2.X, n2.Y) });
                x.Forma = "Circolare";
                x.Tipo = "generico";
                // T3 carries the merged flow and is 1.0 m; the two head reaches are 0.6 m.
                x.Altezza = t[0] == "T3" ? 1.0 : 0.6;
                x.Scabrezza = 80;
                x.Lunghezza = double.Parse(t[3]);
                // Ends sit at the node elevations. T1 drops 1 m over 200 m (slope 0.005) and T3
                // drops 1 m over 250 m (slope 0.004), the slopes used by the flow and capacity
                // checks.
                x.Qini = n1.Elevazione; x.Qend = n2.Elevazione;
            }
            // Each entry is area in m² and runoff coefficient; B1's 20000 m² is the 2 ha used by
            // the classic test.
            double[][] bac = { new[] { 20000, 0.6 }, new[] { 30000, 0.5 }, new[] { 10000, 0.8 } };
            for (int i = 0; i < 3; i++)
            {
                csiRDBacino b = csiRDBacino.add(c, "B" + (i + 1), p.Nome, "RDNodo.N" + (i + 1), new List<point3D> { new point3D(0, 0), new point3D(10, 0), new point3D(0, 10) });
                b.Area = bac[i][0]; b.Phi = bac[i][1]; b.Wp = 40; b.setVar("Tr", 10.0);
            }
            return c;
        }

        // "Calcola" as the program sends it: the command manager runs the calculation delegate.
        static void calcola(csiRetiDeflusso c)
        {
            csiRDRete r = (csiRDRete)c.getMainObject();
            // The handler runs the command's ep2I delegate with param1 on the spot and answers
            // null, so the calculation is over when ExecuteAction returns.
            c.handleCommand = ac => { if (ac.ep2I != null) ac.ep2I(ac.param1); return null; };
            // The true result only means the command was taken. A failed calculation shows in
            // bCalculate and in messages instead, as the error test checks.
            Assert.True(r.ExecuteAction(null, r.getCommands()["Calcola"].cmd, 0, 0, ""));
        }

        [Fact]
        public void Classic_calculation_of_a_small_network_writes_flows_back_on_the_reaches()
        {
            csiRetiDeflusso c = rete("classico");
            ((csiRDRete)c.getMainObject()).UdmQ = "mc/sec";
            calcola(c);
            csiRDTratto t1 = (csiRDTratto)c.getObject(1002, "Nome", "T1"), t3 = (csiRDTratto)c.getObject(1002, "Nome", "T3");
            // Concentration time in hours: 10 minutes of entry plus 200 m of travel at ResV m/s,
            // divided by 3600.
            double tc1 = 10 / 60.0 + 200 / t1.ResV / 3600;
            // Rational formula φ·A(ha)·i/360. For example, tc = 0.25 h gives i = 80 mm/h and Q =
            // 0.6·2·80/360 ≈ 0.267 m³/s.
            Assert.Equal(0.6 * 2 * 40 * Math.Pow(tc1, -0.5) / 360, t1.ResQ, 4);
            // The filling percentage is the flow depth over the 0.6 m diameter.
            Assert.Equal(t1.Resh / 0.6 * 100, t1.ResRiemp, 9);
            Assert.True(t3.ResQ > t1.ResQ);
            // T3's depth in a 1.0 m circular section (Gauckler-Strickler 80, slope 0.004) must
            // give back its flow.
            Assert.Equal(t3.ResQ, new sezCirc("D", 1.0, sezIdr.TipoFormulaPL.GS, 80).getQu(t3.Resh, 0.004), 3);
            Assert.True(c.bCalculate);
            Assert.Contains(c.messages, m => m.message.StartsWith("Qmax: ") && m.message.EndsWith("nel tratto:T3"));
            // The report is written beside the model file and named after it.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(c.FileName), "classico.Tabulati.txt")));
        }

        [Fact]
        public void A_drainage_network_file_is_opened_by_the_program_with_its_network()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiRetiDeflusso m = rete("apri");
                m.Save();
                // The open dialog that the menu shows is answered with the saved file's name.
                s.Answer(ProgramSession.FileName(m.FileName));
                s.Menu("OpenModel");

                csiRetiDeflusso c = (csiRetiDeflusso)csiTaskManager.activeDomain;
                Assert.Equal(m.FileName, c.FileName);
                Assert.IsType<csiRDRete>(c.getMainObject());
                Assert.Equal(3, c.getDataCount(1002));
            }
        }

        [Fact]
        public void Classic_calculation_under_a_configuration_uses_its_values_and_then_puts_the_model_back()
        {
            csiRetiDeflusso c = rete("configurazione");
            // The configuration table gets its columns added here. Row D150 sets T3's Altezza to
            // 1.5 while that configuration is the network's active one.
            System.Data.DataTable t = c.getDataTable(156);
            foreach (string col in new[] { "Nome", "TipoElemento", "Elemento", "Parametro", "Valore" }) t.Columns.Add(col);
            t.Rows.Add(1, "D150", "RDTratto", "T3", "Altezza", "1.5");
            csiRDRete r = (csiRDRete)c.getMainObject();
            r.Configurazione = "D150";
            calcola(c);
            csiRDTratto t3 = (csiRDTratto)c.getObject(1002, "Nome", "T3");
            // The model keeps its own 1.0 m, but the flow matches a 1.5 m section; dividing by
            // 1000 brings the default unit to m³/s.
            Assert.Equal(1.0, t3.Altezza);
            Assert.Equal(t3.ResQ / 1000, new sezCirc("D", 1.5, sezIdr.TipoFormulaPL.GS, 80).getQu(t3.Resh, 0.004), 3);
        }

        [Fact]
        public void Classic_calculation_stopped_by_an_error_under_a_configuration_puts_the_model_back()
        {
            csiRetiDeflusso c = rete("configurazione_errore");
            System.Data.DataTable t = c.getDataTable(156);
            foreach (string col in new[] { "Nome", "TipoElemento", "Elemento", "Parametro", "Valore" }) t.Columns.Add(col);
            t.Rows.Add(1, "D150", "RDTratto", "T3", "Altezza", "1.5");
            csiRDRete r = (csiRDRete)c.getMainObject();
            r.Configurazione = "D150";
            // A reach pointing to a node that does not exist makes the calculation stop with
            // errors. The configured height must be undone even so.
            c.getObject(1002, "Nome", "T2").setVar("Origine", "N9");
            calcola(c);
            Assert.False(c.bCalculate);
            Assert.Contains(c.messages, m => m.message == "Impossibile calcolare. Ci sono errori");
            Assert.Equal(1.0, ((csiRDTratto)c.getObject(1002, "Nome", "T3")).Altezza);
        }

        [Fact]
        public void Spill_weir_at_the_outlet_takes_its_share_by_the_chosen_mode()
        {
            csiRetiDeflusso c = rete("scaricatore");
            ((csiRDRete)c.getMainObject()).UdmQ = "mc/sec";
            csiRDNodo n1 = (csiRDNodo)c.getObject(1001, "Nome", "N1"), n4 = (csiRDNodo)c.getObject(1001, "Nome", "N4");
            // N1 gets an extra inflow of 0.01 m³/s. With "%Q in arrivo", the 25 means 25 percent
            // of the arriving flow.
            n1.Qe = 0.01;
            n4.QScar = "%Q in arrivo"; n4.Q = 25;
            calcola(c);
            double Q = c.getObject(1002, "Nome", "T3").getVarD("ResQ");
            // The expected spill is 25 percent of T3's flow less the 0.01 inflow. For example, Q =
            // 0.41 gives 0.25·0.40 = 0.1.
            Assert.Equal(0.25 * (Q - 0.01), c.getObject(1001, "Nome", "N4").getVarD("Qs"), 9);

            n4.QScar = "kQn"; n4.Q = 3;
            calcola(c);
            // With k = 3 the spill is a fixed 0.03, which is 3 times the 0.01 set as Qe.
            Assert.Equal(0.03, c.getObject(1001, "Nome", "N4").getVarD("Qs"), 9);
            n4.QScar = "Qp-kQn";
            calcola(c);
            // Qp-kQn spills T3's flow less that same 0.03.
            Assert.Equal(c.getObject(1002, "Nome", "T3").getVarD("ResQ") - 0.03, c.getObject(1001, "Nome", "N4").getVarD("Qs"), 9);
        }

        [Fact]
        public void Reach_capacity_is_the_full_section_flow_at_its_slope_in_the_network_unit()
        {
            csiRetiDeflusso c = rete("portata");
            csiRDTratto t1 = (csiRDTratto)c.getObject(1002, "Nome", "T1");
            t1.Altezza = 0.8;
            // recalc recomputes Qmax as the full-section capacity at T1's 0.005 slope, in the
            // default unit of 1000 times m³/s.
            Assert.True(t1.recalc("Altezza"));
            Assert.Equal(new sezCirc("D", 0.8, sezIdr.TipoFormulaPL.GS, 80).getQuMax(0.005) * 1000, t1.getVarD("Qmax"), 9);
            t1.Forma = "Trapezia"; t1.Larghezza = 1; t1.PendSponde = 1;
            // Changing the shape is recalculated the same way, for a trapezoid 1 m wide with bank
            // slope 1 and height 0.8.
            t1.recalc("Forma");
            Assert.Equal(new sezTrap("T", 1, 0.8, 1, sezIdr.TipoFormulaPL.GS, 80).getQuMax(0.005) * 1000, t1.getVarD("Qmax"), 9);
        }

        [Fact]
        public void Hyetogram_chart_of_the_rain_follows_the_law_in_hours_on_a_time_axis_in_seconds()
        {
            csiRetiDeflusso c = rete("ietogramma");
            csiRDPioggia p = (csiRDPioggia)c.getObject(1003, 1);
            // Two hours in 15-minute steps, with the chart's x axis in seconds.
            p.tp = "02:00"; p.dp = "00:15";
            csiSeriesDataChart u = (csiSeriesDataChart)p.getChartData(new csiChartMode { mode = 1 }).series[0];
            Assert.Equal(9, u.points.Count);
            // Eight steps give nine points at 0, 900 … 7200 s, so point 7 falls at 6300 s.
            Assert.Equal(6300, u.points[7].x);
            // Uniform rain holds the law's two-hour intensity throughout: 40·2^-0.5 ≈ 28.28 mm/h.
            Assert.All(u.points, q => Assert.Equal(40 * Math.Pow(2, -0.5), q.y, 9));
            // Chicago: the whole rain holds the law's depth for two hours, the peak in the middle.
            csiSeriesDataChart k = (csiSeriesDataChart)p.getChartData(new csiChartMode { mode = 3 }).series[0];
            Assert.Equal(40 * Math.Sqrt(2), k.points.Take(8).Sum(q => q.y) * 0.25, 9);
            // The peak falls on point 3 or 4, the middle of the eight steps.
            Assert.Equal(k.points.Max(q => q.y), Math.Max(k.points[3].y, k.points[4].y));
        }

        [Fact]
        public void Simulation_model_is_exported_as_a_SWMM_input_file()
        {
            csiRetiDeflusso c = rete("simulazione");
            csiRDRete r = (csiRDRete)c.getMainObject();
            r.Simulazione = true;
            r.OraInizioSimulazione = "00:00:00"; r.OraFineSimulazione = "02:00:00"; r.Passo = "00:05:00";
            r.UdmQ = "mc/sec";
            csiRDPioggia p = (csiRDPioggia)c.getObject(1003, 1);
            p.formap = "uniforme";
            csiRDTratto t3 = (csiRDTratto)c.getObject(1002, "Nome", "T3");
            t3.Forma = "Scatolare"; t3.Larghezza = 1.2; t3.Altezza = 0.8;
            csiRDTimeSeries s = new csiRDTimeSeries(c);
            s.createDataRow();
            s.Nome = "S1";
            // Series are time|value pairs separated by semicolons; only the values are checked in
            // the export.
            s.setVar("Serie", "2026-01-02T00:00:00|1.5;2026-01-02T01:00:00|2");
            c.addNewObject(s);
            csiRDTimePattern tp = new csiRDTimePattern(c);
            tp.createDataRow();
            tp.Nome = "P1"; tp.Tipo = "HOURLY";
            tp.setVar("Pattern", "1;0.5");
            c.addNewObject(tp);
            ((csiRDBacino)c.getObject(1004, "Nome", "B3")).Recapito = "RDBacino.B1";
            csiRDNodo.find(c, "N3").Tipo = "deviatore";
            // Every command is answered with null, so the export runs with no window.
            c.handleCommand = ac => null;
            Assert.True(r.ExecuteAction(this, r.getCommands()["Esporta file INP"].cmd, 0, 0, ""));
            // The input file sits beside the active file, with its extension changed to inp.
            string[] inp = File.ReadAllLines(Path.ChangeExtension(c.getActiveFileName(0), "inp"));
            Assert.Contains("FLOW_UNITS CMS", inp);
            // The model's time series, one line a value, and its patterns go into the file.
            Assert.Equal(new[] { "1.5", "2" }, inp.Where(l => l.StartsWith("S1 ")).Select(l => l.Split(' ').Last()));
            Assert.Contains("P1 HOURLY 1 0.5", inp);
            // The divider N3, which T1 reaches, is written as a junction.
            Assert.Contains("N3 100 2 0 0 0", inp);
            Assert.Contains("N4 99 FREE NO", inp);
            // Roughness 0.0125 is 1/80, from the reach's Scabrezza of 80. The next two values are
            // T1's Qini and Qend, 101 and 100.
            Assert.Contains("T1 N1 N3 200 0.0125 101 100 0", inp);
            // A circular section gives only its 0.6 diameter as geometry.
            Assert.Contains("T1 CIRCULAR 0.6 0 0 0 1", inp);
            // A box section goes as SWMM takes it: height, then width.
            Assert.Contains("T3 RECT_CLOSED 0.8 1.2 0 0 1", inp);
            // Each catchment drains into the node it names, area in hectares.
            Assert.Contains("B2 1 N2 3 0 0 0 0", inp);
            // A catchment may drain into another catchment.
            Assert.Contains("B3 1 B1 1 0 0 0 0", inp);
            // One gage per rain object, with the hyetogram of the law (uniform: 40·1^-0.5 mm/h for an hour in 15-minute steps).
            Assert.Single(inp, l => l.StartsWith("1 INTENSITY"));
            // Gage 1 reads intensities every 0:15 from the series named 1_Serie.
            Assert.Contains("1 INTENSITY 0:15 1 TIMESERIES 1_Serie", inp);
            Assert.Equal(4, inp.Count(l => l.StartsWith("1_Serie ") && l.EndsWith(" 40")));
        }

        [Fact]
        public void Profile_asked_from_a_node_to_one_not_downstream_of_it_draws_nothing()
        {
            csiRetiDeflusso c = rete("profilo");
            csiRDRete r = (csiRDRete)c.getMainObject();
            // N1 drains through N3 to N4, never reaching N2.
            Queue<string> nodi = new Queue<string>(new[] { "N1", "N2" });
            // Every command the network sends is recorded. Text prompts are answered from the
            // queue, N1 first and then N2.
            List<csiActionCommand> inviati = new List<csiActionCommand>();
            c.handleCommand = ac =>
            {
                inviati.Add(ac);
                return ac.cmd == csiActionCommand.cmd_INPUT_TEXT ? new Dictionary<string, string> { { "stringa", nodi.Dequeue() } } : null;
            };
            Assert.True(r.ExecuteAction(null, r.getCommands()["Disegna profilo"].cmd, 0, 0, ""));
            // Both prompts were asked, so the command reached the check of the second node.
            Assert.Empty(nodi);
            // No profile object named after the network is created, and no draw command is sent.
            Assert.Null(c.getObject(5026, "Nome", "_profilo" + r.Nome));
            Assert.DoesNotContain(inviati, ac => ac.cmd == (int)csiCommandType.cmGraphDraw);
        }

        [Fact]
        public void Simulation_run_writes_the_SWMM_input_and_reports_when_the_simulator_cannot_start()
        {
            csiRetiDeflusso c = rete("lancio");
            csiRDRete r = (csiRDRete)c.getMainObject();
            r.Simulazione = true;
            r.OraInizioSimulazione = "00:00:00"; r.OraFineSimulazione = "01:00:00"; r.Passo = "00:05:00";
            // The input file is written first; the simulator failing to start is then reported as
            // an error, and bCalculate stays false.
            calcola(c);
            Assert.Contains("[CONDUITS]", File.ReadAllLines(Path.ChangeExtension(c.getActiveFileName(0), "inp")));
            Assert.Contains(c.messages, m => m.tipo == csiObjectMsgLink.Tipo.error && m.message.StartsWith("Errore nell'esecuzione del modulo SWMM"));
            Assert.False(c.bCalculate);
        }

        [Fact]
        public void Simulation_runs_the_engine_and_keeps_a_result_of_each_element_for_each_period_of_its_output()
        {
            using (ProgramSession s = new ProgramSession())
            {
                // N1 → N3 → N4 along T1 and T3, catchments B1 and B3
                csiRetiDeflusso m = rete("swmm");
                // Removing N2, T2 and B2 leaves a single chain for the engine.
                m.removeObjects(1001, "Nome", "N2");
                m.removeObjects(1002, "Nome", "T2");
                m.removeObjects(1004, "Nome", "B2");
                csiRDRete r = (csiRDRete)m.getMainObject();
                r.Simulazione = true;
                r.OraInizioSimulazione = "00:00:00"; r.OraFineSimulazione = "01:00:00"; r.Passo = "00:05:00";
                m.Save();
                s.Answer(ProgramSession.FileName(m.FileName));
                s.Menu("OpenModel");
                csiRetiDeflusso c = (csiRetiDeflusso)csiTaskManager.activeDomain;
                r = (csiRDRete)c.getMainObject();

                // The label is reset so the wait below ends only on this run's completion label.
                c.executeProcessLabel = "";
                Assert.True(r.ExecuteAction(s.Window, r.getCommands()["Calcola"].cmd, 0, 0, ""));
                s.Wait(() => c.executeProcessLabel == "Calcolo completato");
                Assert.True(c.bCalculate);
                Func<int, string[]> nomi = t => c.getObjects(t).Select(x => x.getVarS("Nome")).ToArray();
                // One hour reported every 5 minutes gives 12 periods, so each element's name
                // appears 12 times in its result table.
                Assert.Equal(new[] { "B1", "B3" }.SelectMany(n => Enumerable.Repeat(n, 12)), nomi(1007).OrderBy(n => n));
                Assert.Equal(new[] { "N1", "N3", "N4" }.SelectMany(n => Enumerable.Repeat(n, 12)), nomi(1005).OrderBy(n => n));
                Assert.Equal(new[] { "T1", "T3" }.SelectMany(n => Enumerable.Repeat(n, 12)), nomi(1006).OrderBy(n => n));
            }
        }

        [Fact]
        public void SWMM_binary_results_are_read_per_period_and_their_ids_named_after_the_model_objects()
        {
            SWMM w = new SWMM();
            w.options.FLOW_UNITS = "CMS";
            w.addJunction("J1", 10, 2, 0, 0, 0, "1002.1");
            w.addOutfallFree("O1", 9, false, "");
            // Junction J1 drains to the free outfall O1 through conduit C1, flows in CMS; the last
            // arguments refer to model objects.
            w.addConduit("C1", "J1", "O1", 100, 0.013, 0, 0, 0, "1002.2");

            // A results file: 0 subcatchments, 2 nodes, 1 link, 2 periods, flow units CMS.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.IO.BinaryWriter b = new System.IO.BinaryWriter(ms);
            // After the opening value come the header fields, including the counts named in the
            // comment above. The same opening value also closes the file.
            foreach (int v in new[] { 516114522, 51000, 3, 0, 2, 1, 0 }) b.Write(v);
            // IDs are written length-prefixed, nodes first, then the link.
            foreach (string id in new[] { "J1", "O1", "C1" }) { b.Write(id.Length); b.Write(id.ToCharArray()); }
            b.Write(1); b.Write(1);
            b.Write(3); b.Write(0); b.Write(2); b.Write(3); for (int k = 0; k < 6; k++) b.Write(0f);
            b.Write(5); for (int k = 0; k < 5; k++) b.Write(k); for (int k = 0; k < 5; k++) b.Write(0f);
            // Each group is a count followed by that many codes. The counts 6, 5 and 15 match the
            // values written per node, per link and per period below.
            foreach (int n in new[] { 8, 6, 5, 15 }) { b.Write(n); for (int k = 0; k < n; k++) b.Write(k); }
            // A start value, then the report step of 300 s.
            b.Write(45000.0); b.Write(300);
            // pos marks where the period data starts; the trailer carries it so the reader can
            // seek there.
            int pos = (int)ms.Position;
            for (int p = 0; p < 2; p++)
            {
                b.Write(45000.0 + p);
                // Node value k of node n in period p is 10p + n + 0.5k. For example, period 1,
                // node 1, value 1 gives 11.5, checked below.
                for (int n = 0; n < 2; n++) for (int k = 0; k < 6; k++) b.Write((float)(10 * p + n + 0.5 * k));
                // Link value k in period p is 100(p + 1) + k, so period 1, value 0 is 200.
                for (int k = 0; k < 5; k++) b.Write((float)(100 * (p + 1) + k));
                for (int k = 0; k < 15; k++) b.Write(0f);
            }
            // The trailer gives the offset saved above and the period count 2, and ends with the
            // opening value.
            foreach (int v in new[] { 28, 0, pos, 2, 0, 516114522 }) b.Write(v);
            b.Flush();
            ms.Position = 0;
            // loadOutput returns 0 for this file.
            Assert.Equal(0, w.loadOutput(ms));
            Assert.Equal(2, w.Nperiods);
            Assert.Equal(300, w.reportStep);
            Assert.Equal(new[] { "J1", "O1" }, w.nodesIDs);
            Assert.Equal(1, w.links);
            Assert.Equal(11.5, w.nodesResultData[1, 1, 1], 6);
            // In CMS, 200 converts to 200 m³/s and to 200000 l/s.
            Assert.Equal(200, w.getConvSimulMC_SEC(w.linksResultData[1, 0, 0]), 6);
            Assert.Equal(200000, w.getConvSimulLPS(w.linksResultData[1, 0, 0]), 3);
            Assert.Equal("C1", w.linkNames["C1"]);
        }
    }
}
