/*
 * Exercises the irrigation objects, mostly on in-memory components and once through the running
 * program. Command areas share their flow among the manholes inside them, and the design object
 * counts the network and places manholes. Drip lines count their emitters, districts measure their
 * outlines, sectors and irrigated areas total and size their flows. The plant groups areas into
 * sectors, solves heads and flows, and writes an EPANET network. The constructor sets the
 * application, irr builds a network whose commands run through ModelSetup.run, and pozzetto and
 * comizio add the shared objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class IrrigationTests
    {
        // The program runs these models under EvnoVo Idraulica.
        public IrrigationTests()
        {
            // csiTaskManager.app is static and shared by every test; it is set only when empty, so
            // an application already in place is kept.
            if (csiTaskManager.app == null) csiTaskManager.app = new appEvnoVoIdraulica();
        }

        static csiIrrNet irr()
        {
            csiIrrNet c = new csiIrrNet("");
            c.registerObjects();
            c.onLoad(true);
            // Commands raised by the network's objects are handed to ModelSetup.run, so esegui can
            // carry them out inside the test.
            c.handleCommand = run;
            return c;
        }

        static csiPozzettoIrriguo pozzetto(csiComponent c, string nome, string funzione, double x, double y)
        {
            csiPozzettoIrriguo p = new csiPozzettoIrriguo(c);
            // Properties are set only after createDataRow gives the object its row; addNewObject
            // then puts it into the component.
            p.createDataRow();
            p.Nome = nome;
            p.Funzione = funzione;
            p.X = x;
            p.Y = y;
            c.addNewObject(p);
            return p;
        }

        static csiComizioIrriguo comizio(csiIrrNet c)
        {
            // 200 m x 100 m = 2 ha, 5 mm a day, 6 hours' shift, 80 % efficiency.
            csiComizioIrriguo k = new csiComizioIrriguo(c);
            k.createDataRow();
            k.Nome = "S1";
            k.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(200, 0, 0), new point3D(200, 100, 0), new point3D(0, 100, 0) });
            k.Fabbisogno = 5;
            k.Turno = 6;
            k.Efficienza = 0.8;
            c.addNewObject(k);
            // The object is returned as read back from the component by type and ID, not as the
            // local instance.
            return (csiComizioIrriguo)c.getObject(k.csiType(), k.ID);
        }

        [Fact]
        public void A_command_area_is_calculated_and_its_flow_delivered_by_the_manholes_inside_it()
        {
            csiIrrNet c = irr();
            csiComizioIrriguo k = comizio(c);
            pozzetto(c, "P0", "presa irrigua", 50, 50);
            pozzetto(c, "N1", "nodo", 20, 20);
            pozzetto(c, "N2", "nodo", 150, 80);
            pozzetto(c, "N3", "nodo", 250, 50);     // outside

            esegui(k, "Calcola");
            // Trace: 5 mm on 20000 m² is 100 m³ a day; over 6 h that is 16.67 m³/h, or 4.63 l/s,
            // and dividing by 0.8 gives 5.79 l/s.
            double Qmin = 5 * 20000 / 1000.0 / 6 * 1000 / 3600 / 0.8;   // 100 m³ a day over 6 h, l/s, over the efficiency
            Assert.Equal(Qmin, k.Qmin, 9);
            // N1 and N2 lie inside the 200 × 100 outline and share the flow equally, 2.89 l/s
            // each; N3 at x 250 lies outside and P0, an intake, gets nothing, although it is
            // inside.
            Assert.Equal(Qmin / 2, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "N1").getVarD("Q"), 9);
            Assert.Equal(Qmin / 2, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "N2").getVarD("Q"), 9);
            Assert.Equal(0, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "N3").getVarD("Q"));
            Assert.Equal(0, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "P0").getVarD("Q"));
            // The message counts only the two manholes that received flow.
            Assert.Contains(c.messages, m => m.message.Contains("su 2 pozzetti"));
        }

        [Fact]
        public void The_irrigation_design_counts_its_network_and_the_flow_it_delivers()
        {
            csiIrrNet c = irr();
            comizio(c);
            pozzetto(c, "P0", "presa irrigua", 50, 50);
            // Only N1 is given a demand, so the delivered flow Qe must equal its 4.
            pozzetto(c, "N1", "nodo", 20, 20).Q = 4;
            csiCondottaIrrigua.add(c, "C1", new[] { new point3D(50, 50, 10), new point3D(20, 20, 9) });
            csiProgettoReteIrrigua prj = (csiProgettoReteIrrigua)c.getObject(csiDefine.OT_PROGETTORETEIRR, 1);

            esegui(prj, "Aggiorna");
            // The line rises 30 and runs 30 in plan, √1800 = 42.426; matching 42.43 to 9 decimals
            // means Lunghezza is stored rounded to two decimals.
            Assert.Equal(42.43, prj.Lunghezza, 9);   // the drawn line, √1800 m
            Assert.Equal(4, prj.Qe, 9);
            // Both manholes are counted, and one of them as an intake.
            Assert.Equal(2, prj.NumPozzetti);
            Assert.Equal(1, prj.NumPozzettiPresa);
            Assert.Equal(1, prj.NumComizi);
            Assert.Equal(1, prj.NumCondotte);
            // 1 m of drop over the unrounded √1800 m, times 100: about 2.357.
            Assert.Equal(100 / Math.Sqrt(1800), prj.Pmax, 9);   // 1 m over 42.43 m
        }

        [Fact]
        public void The_irrigation_design_sets_manholes_at_the_pipe_ends()
        {
            csiIrrNet c = irr();
            csiProgettoReteIrrigua prj = (csiProgettoReteIrrigua)c.getObject(csiDefine.OT_PROGETTORETEIRR, 1);
            // This setting places manholes only at the end vertices of each pipe.
            prj.PosizionePozzetti = "Vertici di estremità";
            pozzetto(c, "P0", "presa irrigua", 0, 0);
            csiCondottaIrrigua.add(c, "C1", new[] { new point3D(0, 0), new point3D(50, 0), new point3D(50, 40) });

            esegui(prj, "Posizionamento pozzetti");
            // The manhole with ID 2 is the one just placed: the start (0,0) already holds P0, and
            // the middle vertex (50,0) gets none.
            csiPozzettoIrriguo p = (csiPozzettoIrriguo)c.getObject(csiType_Irrigo.csiPozzettoIrriguo, 2);
            Assert.Equal(2, c.getDataCount(csiType_Irrigo.csiPozzettoIrriguo));   // the start holds the intake already
            Assert.Equal(new[] { 50.0, 40.0 }, new[] { p.X, p.Y });
            // LinkPos v3 ties the new manhole to the pipe's third vertex, (50,40).
            Assert.Equal(new[] { "nodo", "v3" }, new[] { p.Funzione, p.LinkPos });
        }

        [Fact]
        public void A_drip_line_counts_its_emitters_by_spacing_and_sums_their_flow()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiTipologia(c));
            c.registerObject(new csiCondottaIrrigua(c));
            csiTipologia ala = new csiTipologia(c) { Nome = "Ala" };
            // Over 10 m, 1000 cm / 30 cm = 33.3, so 33 emitters are counted; 33 × 2 l/h / 3600
            // gives the total in l/s.
            ala.setVar("deltaIrr", 30.0);   // cm between emitters
            ala.setVar("QIrr", 2.0);        // l/h each
            c.addNewObject(ala);
            csiCondottaIrrigua p = new csiCondottaIrrigua(c);
            p.createDataRow();
            p.Nome = "A1"; p.Tipologia = "Ala"; p.Lunghezza = 10;
            c.addNewObject(p);

            // recalc is told that Lunghezza changed, which brings the emitter count and total flow
            // up to date.
            p.recalc("Lunghezza");
            Assert.Equal(33, p.getVarD("numGocciolatori"));
            Assert.Equal(33 * 2 / 3600.0, p.QTotIrr, 12);
        }

        [Fact]
        public void An_irrigation_district_measures_its_outline_in_hectares_and_metres()
        {
            csiComponent c = new csiComponent("");
            csiDistrettoIrriguo s = new csiDistrettoIrriguo(c);
            s.createDataRow();
            s.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(200, 0, 0), new point3D(200, 100, 0), new point3D(0, 100, 0) });
            // 200 × 100 = 20000 m² = 2 ha, with a perimeter of 2 × (200 + 100) = 600 m.
            Assert.Equal(2, s.Superficie, 9);
            Assert.Equal(600, s.Perimetro, 9);
            // Moving the third corner 100 m out makes a trapezoid: (100 + 200) / 2 * 200 m², sides 200, 200, 100√5, 100.
            csiRappresentazioneArea.moveVertex(s, new csiDrawMode(), 2, 0, 100);
            Assert.Equal(3, s.Superficie, 9);
            Assert.Equal(500 + 100 * Math.Sqrt(5), s.Perimetro, 9);
        }

        [Fact]
        public void An_irrigation_sector_sums_the_area_and_flow_of_its_command_areas()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiSettoreIrriguo(c));
            // The command-area table is filled directly, with no command-area objects: each row
            // holds an ID, Settore, SupArea and Qmin.
            System.Data.DataTable comizi = c.getDataTable((int)selbeZaType.csiComizioIrriguo);
            comizi.Columns.Add("Settore", typeof(string));
            comizi.Columns.Add("SupArea", typeof(double));
            comizi.Columns.Add("Qmin", typeof(double));
            // Sector S1 has two rows, 2 + 3 = 5 ha and 5 + 7 = 12 of flow; the S2 row must be left
            // out of its totals.
            comizi.Rows.Add(1, "S1", 2.0, 5.0);
            comizi.Rows.Add(2, "S1", 3.0, 7.0);
            comizi.Rows.Add(3, "S2", 10.0, 10.0);
            csiSettoreIrriguo s = new csiSettoreIrriguo(c);
            s.createDataRow();
            s.setVar("Nome", "S1");
            c.addNewObject(s);

            // The sector is read back from the component before its totals are checked.
            csiSettoreIrriguo s1 = (csiSettoreIrriguo)c.getObject((int)selbeZaType.csiSettoreIrriguo, 1);
            Assert.Equal(5, s1.SupArea, 9);
            Assert.Equal(12, s1.Qmin, 9);
        }

        [Fact]
        public void An_irrigated_area_works_out_its_daily_volume_sprinklers_and_flow_on_update()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiImpiantoIrriguo(c));
            c.registerObject(new csiAreaIrrigua(c));
            c.checkSingleObj(csiType_Irrigo.csiImpiantoIrriguo);
            ((csiImpiantoIrriguo)c.getObject(csiType_Irrigo.csiImpiantoIrriguo, 1)).Efficienza = 80;
            csiAreaIrrigua a = new csiAreaIrrigua(c);
            a.createDataRow();
            a.Nome = "A1";
            a.SupArea = 200;
            a.Fabbisogno = 5;
            a.Gittata = 6;
            a.Durata = 20;
            c.addNewObject(a);

            // The update is run as the Aggiorna command, naming Fabbisogno as the changed field,
            // and must report success.
            Assert.True(a.ExecuteAction(null, csiCommandNames.cmdAggiorna, 0, 0, "Fabbisogno"));
            // 5 mm × 200 m² = 1000 l, and × 0.8 = 800 l.
            Assert.Equal(800, a.Volume, 9);                     // 5 mm on 200 m² at 80 %
            // Each sprinkler covers π × 6² × 0.75 = 84.8 m², 200 / 84.8 = 2.36, rounded up to 3.
            Assert.Equal(3, a.NumIrrigatori);                   // 200 / (π 6² 0.75) = 2.36
            // 800 l over 20 min is 40 l/min, and / 0.8 gives 50 l/min.
            Assert.Equal(800 / 20.0 / 0.8, a.Qmin, 9);          // l/min
        }

        [Fact]
        public void A_new_irrigation_model_s_plant_opens_from_the_tree_and_its_Calcola_gives_its_pipes_flows_and_its_nodes_heads()
        {
            using (ProgramSession s = new ProgramSession())
            {
                // A new model of the Irrigazione domain is created as a file through the program
                // itself.
                csiComponent c = ModelFileTests.nuovo(s, "Irrigazione", Path.Combine(s.Dir, "impianto.irr"));
                // the intake P0 at a head of 40 m feeds N1 (2 l/s) through C1 and N2 (1 l/s) through C2
                pozzetto(c, "P0", "presa irrigua", 0, 0).H = 40;
                pozzetto(c, "N1", "nodo", 200, 0).Q = 2;
                pozzetto(c, "N2", "nodo", 200, 150).Q = 1;
                Func<string, csiPozzettoIrriguo> nodo = n => (csiPozzettoIrriguo)c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", n);
                foreach (string[] t in new[] { new[] { "C1", "P0", "N1" }, new[] { "C2", "N1", "N2" } })
                {
                    // Each pipe runs straight between its end nodes' points, and Origine and
                    // Recapito name those nodes by link name.
                    csiCondottaIrrigua p = csiCondottaIrrigua.add(c, t[0], new[] { nodo(t[1]).getPoint(), nodo(t[2]).getPoint() });
                    p.Tipo = "principale"; p.Origine = nodo(t[1]).getLinkName(); p.Recapito = nodo(t[2]).getLinkName();
                    p.diametro = 80; p.K = 0.1;
                }

                ProjectTreeTests.doppioClic("Impianto");
                melnoMex.frmDataEditor scheda = Application.OpenForms.OfType<melnoMex.frmDataEditor>().Last();
                Assert.IsType<csiImpiantoIrriguo>(scheda.csiObj);
                scheda.Activate();
                Application.DoEvents();
                // The label is cleared so that Wait only returns on the completion text of this
                // run.
                c.executeProcessLabel = "";
                s.Menu("EditAction.Calcola");
                s.Wait(() => c.executeProcessLabel == "Esecuzione completata");

                Func<string, double> Qo = n => c.getObject(csiType._CondottaIdrica, "Nome", n).getVarD("Qo");
                // C1 carries both demands, 3 l/s = 10.8 m³/h, while C2 carries only N2's 1 l/s =
                // 3.6 m³/h.
                Assert.Equal(new[] { 10.8, 3.6 }, new[] { Qo("C1"), Qo("C2") });   // 3 and 1 l/s in m³/h
                // Darcy-Weisbach (the plant's formula), roughness in mm: the head lost along C1's 200 m
                double V = 0.003 / (Math.PI * 0.08 * 0.08 / 4), Re = V * 0.08 / 1.0219e-6;
                double f = 0.25 / Math.Pow(Math.Log10(0.1 / 3.7 / 80 + 5.74 / Math.Pow(Re, 0.9)), 2);
                Assert.Equal(40 - f * 200 / 0.08 * V * V / 2 / 9.81, nodo("N1").H, 0.02);
                Assert.Equal(V, c.getObject(csiType._CondottaIdrica, "Nome", "C1").getVarD("V"), 0.005);
                // N2 lies further downstream, past C2's own loss.
                Assert.True(nodo("N2").H < nodo("N1").H);
                // a pipe's DH is its loss in metres: the drop between its end nodes' heads
                Func<string, double> DH = n => c.getObject(csiType._CondottaIdrica, "Nome", n).getVarD("DH");
                // Each pipe's DH must match the head drop between its end nodes within 0.015 m.
                Assert.Equal(40 - nodo("N1").H, DH("C1"), 0.015);
                Assert.Equal(nodo("N1").H - nodo("N2").H, DH("C2"), 0.015);
            }
        }

        [Fact]
        public void The_plant_analysis_groups_the_areas_into_sectors_the_supply_can_feed()
        {
            csiComponent c = new csiComponent("");
            // Analizza issues further commands, which are run here through ModelSetup.run.
            c.handleCommand = run;
            c.registerObject(new csiImpiantoIrriguo(c));
            c.registerObject(new csiAreaIrrigua(c));
            c.registerObject(new csiSettoreIrriguo(c));
            foreach (var q in new[] { ("A", 70.0), ("B", 50.0), ("C", 30.0), ("D", 20.0) })
            {
                csiAreaIrrigua a = new csiAreaIrrigua(c);
                a.createDataRow();
                a.Nome = q.Item1;
                a.setVar("Qmin", q.Item2);
                c.addNewObject(a);
            }
            c.checkSingleObj(csiType_Irrigo.csiImpiantoIrriguo);
            csiImpiantoIrriguo imp = (csiImpiantoIrriguo)c.getObject(csiType_Irrigo.csiImpiantoIrriguo, 1);
            imp.Qdisp = 100;

            // The total is 70 + 50 + 30 + 20 = 170; with 100 available, A cannot share with B
            // (120), while B, C and D add up to exactly 100, so two sectors result.
            esegui(imp, "Analizza");
            Assert.Equal(170, imp.Qmin, 9);
            Assert.Equal(2, c.getDataCount(csiType_Irrigo.csiSettoreIrriguo));
            string[] settore = new[] { "A", "B", "C", "D" }.Select(n => c.getObject(csiType_Irrigo.csiAreaIrrigua, "Nome", n).getVarS("Settore")).ToArray();
            Assert.NotEqual(settore[0], settore[1]);
            Assert.Equal(new[] { settore[1], settore[1] }, new[] { settore[2], settore[3] });
            Assert.Contains(c.messages, m => m.message == "Generati 2 settori");
        }

        [Fact]
        public void The_plant_is_written_for_EPANET_with_the_sprinkler_pipes_split_at_their_sprinklers()
        {
            csiComponent c = new csiComponent("");
            // All four types are registered before checkSingleObj creates the one plant object.
            foreach (csiObject o in new csiObject[] { new csiImpiantoIrriguo(c), new csiPozzettoIrriguo(c), new csiCondottaIrrigua(c), new csiIrrigatore(c) })
                c.registerObject(o);
            c.checkSingleObj(csiType_Irrigo.csiImpiantoIrriguo);
            csiImpiantoIrriguo imp = (csiImpiantoIrriguo)c.getObject(csiType_Irrigo.csiImpiantoIrriguo, 1);
            pozzetto(c, "P0", "presa irrigua", 0, 0).H = 30;
            pozzetto(c, "N1", "nodo", 100, 0).Q = 0.5;
            csiCondottaIrrigua c1 = csiCondottaIrrigua.add(c, "C1", new[] { new point3D(0, 0), new point3D(100, 0) });
            c1.Tipo = "principale"; c1.Origine = "PozzettoIrriguo.P0"; c1.Recapito = "PozzettoIrriguo.N1";
            c1.Lunghezza = 100; c1.diametro = 50; c1.K = 0.1;
            csiCondottaIrrigua c2 = csiCondottaIrrigua.add(c, "C2", new[] { new point3D(100, 0), new point3D(100, 30) });
            // C2 is a sprinkler pipe running 30 m up from N1; each sprinkler is created at its
            // point, given 12 l/min and linked to C2.
            c2.Tipo = "con irrigatori puntuali"; c2.Origine = "PozzettoIrriguo.N1"; c2.diametro = 25;
            foreach (double y in new[] { 10.0, 30.0 })
            {
                csiIrrigatore i = csiIrrigatore.add(c, new point3D(100, y), 6);
                i.Qmin = 12;     // l/min
                csiIrrigatore.add(c, i, c2);
            }
            // C2 ends at the second sprinkler, named after the Nome of object 2 of type 647.
            c2.Recapito = "Irrigatore." + c.getObject(647, 2).getVarS("Nome");

            EPANET net = imp.generateModel();
            // The intake appears in the .inp text as a line that starts with its name and a head
            // of 30.
            Assert.Contains(net.getAsInpFile(), l => l.StartsWith("P0\t30"));
            Assert.Equal(0.5, net.findJunction("N1").BaseDemand);
            // 12 l/min = 0.2 l/s.
            Assert.Equal(0.2, net.findJunction("IR1").BaseDemand, 9);   // 12 l/min
            EPANET.Pipe p1 = net.findPipe("C1");
            Assert.Equal(new[] { "P0", "N1" }, new[] { p1.Node1, p1.Node2 });
            Assert.Equal(new[] { 100.0, 50, 0.1 }, new[] { p1.Length, p1.Diameter, p1.Roughness });
            // C2 is split at its sprinklers: N1 to IR1 is 10 m and IR1 to IR2 is 20 m, with
            // lengths compared as text.
            Assert.Equal(new[] { "N1", "IR1", "10" }, new[] { net.findPipe("C2_1").Node1, net.findPipe("C2_1").Node2, net.findPipe("C2_1").Length.ToString() });
            Assert.Equal(new[] { "IR1", "IR2", "20" }, new[] { net.findPipe("C2_2").Node1, net.findPipe("C2_2").Node2, net.findPipe("C2_2").Length.ToString() });
        }
    }
}
