using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue6AcquedottoTests
    {
        // The program runs these models under EvnoVo Idraulica.
        public Issue6AcquedottoTests()
        {
            if (csiTaskManager.app == null) csiTaskManager.app = new appEvnoVoIdraulica();
        }

        // A water-supply model as the program opens it, answering "yes" and running the calculations it is asked to.
        static csiAcqNet acq()
        {
            string dir = Path.Combine(Path.GetTempPath(), "acqnet");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiAcqNet c = new csiAcqNet(dir);
            c.registerObjects();
            c.onLoad(true);
            c.handleCommand = run;
            return c;
        }

        static Dictionary<string, string> run(csiActionCommand ac)
        {
            if (ac.cmd == csiActionCommand.cmdQUERY_YESNO) return new Dictionary<string, string> { { "Query", "1" } };
            if (ac.cmd == csiActionCommand.cmd_CALCULATE_PROCESS)
            {
                if (ac.ep2I != null) ac.ep2I(ac.param1);
                if (ac.ep2OI != null) ac.ep2OI(ac.csiObj, ac.param1);
            }
            return null;
        }

        static csiRPTratto tratto(csiComponent c, string nome, double D, params point3D[] pts)
        {
            csiRPTratto t = csiRPTratto.add(c, nome, "", "");
            t.saveCoords(0, pts);
            t.Diametro = D;
            t.Lunghezza = geometry.calcLenPolilinea(pts);
            return t;
        }

        static void esegui(csiObject o, string comando)
        {
            Assert.True(o.ExecuteAction(null, o.getCommands()[comando].cmd, 0, 0, ""));
        }

        [Fact]
        public void The_water_supply_design_updates_its_network_statistics_and_flows()
        {
            csiAcqNet c = acq();
            csiProgettoReteAcquedotto prj = (csiProgettoReteAcquedotto)c.getObject(3171, 1);
            tratto(c, "T1", 200, new point3D(0, 0, 100), new point3D(100, 0, 98));
            csiRPTratto t2 = tratto(c, "T2", 100, new point3D(100, 0, 98), new point3D(100, 50, 93));
            t2.setVar("V", 1.2);
            csiPozzettoAcquedotto p = new csiPozzettoAcquedotto(c);
            p.createDataRow();
            p.Funzione = "erogazione";
            p.Q = 1.5;
            p.Link = t2.getLink();
            c.addNewObject(p);

            esegui(prj, "Aggiorna");
            Assert.Equal(150, prj.Lunghezza, 9);
            Assert.Equal(2, prj.NumCondotte);
            Assert.Equal(1, prj.NumPozzettiErogazione);
            Assert.Equal(1, prj.NumCondotteEroganti);
            Assert.Equal(1.5, prj.Qe, 9);
            Assert.Equal(2, prj.Pmin, 9);    // 2 m over 100 m
            Assert.Equal(10, prj.Pmax, 9);   // 5 m over 50 m
            Assert.Equal(Math.PI * 0.04 / 4 * 100 + Math.PI * 0.01 / 4 * 50, prj.VolCond, 9);
            Assert.Equal(1.2, prj.Vmax, 9);

            prj.Abitanti = 1000;
            prj.Dotazione = 250;
            prj.Kp = 1.5;
            Assert.Equal(250000 / 86400.0, prj.Qmedia, 9);
            Assert.Equal(1.5 * 250000 / 86400.0, prj.Qpunta, 9);
        }

        [Fact]
        public void Manholes_are_set_along_the_pipes_by_the_chosen_criterion()
        {
            csiAcqNet c = acq();
            csiProgettoReteAcquedotto prj = (csiProgettoReteAcquedotto)c.getObject(3171, 1);
            csiRPTratto t = tratto(c, "T1", 200, new point3D(0, 0, 0), new point3D(60, 0, 0), new point3D(60, 30, 0));
            prj.PassoPozzetti = 40;
            prj.TipologiaPozzetto = "PZ80";

            esegui(prj, "Posizionamento pozzetti");
            csiObject[] pz = c.getObjects(csiPozzettoAcquedotto.OT_POZZETTOACQUEDOTTO);
            Assert.Equal(new[] { 40.0, 60.0 }, pz.Select(o => o.getVarD("X")));  // every 40 m, ends left out: 40 and 80 (on the second side)
            Assert.Equal(new[] { 0.0, 20.0 }, pz.Select(o => o.getVarD("Y")));
            Assert.All(pz, o => Assert.Equal(t.getLink(), o.Link));
            Assert.Equal("PZ80", pz[0].getVarS("Tipologia"));

            // At the vertices: the three, but not where a manhole stands already (none here), and not twice on a rerun.
            prj.PosizionePozzetti = "Tutti i vertici";
            esegui(prj, "Posizionamento pozzetti");
            esegui(prj, "Posizionamento pozzetti");
            Assert.Equal(5, c.getDataCount(csiPozzettoAcquedotto.OT_POZZETTOACQUEDOTTO));
            Assert.Equal("v3", c.getObject(csiPozzettoAcquedotto.OT_POZZETTOACQUEDOTTO, 5).getVarS("LinkPos"));
        }

        [Fact]
        public void Thrust_blocks_go_where_the_pipes_bend_end_branch_or_narrow_and_push_enough()
        {
            csiAcqNet c = acq();
            csiProgettoReteAcquedotto prj = (csiProgettoReteAcquedotto)c.getObject(3171, 1);
            prj.Hmax = 100;          // with kPc 1.5: Pc = 150 m = 14.71 bar
            prj.DevAngolareMin = 10;
            prj.Rmin = 5;
            // T1 bends 90° at (100,0); at (0,0) it narrows into T4; at (100,100) it branches into T2 and T3, which end alone.
            tratto(c, "T1", 300, new point3D(0, 0, 0), new point3D(100, 0, 0), new point3D(100, 100, 0));
            tratto(c, "T2", 150, new point3D(100, 100, 0), new point3D(100, 150, 0), new point3D(103, 200, 0));   // bends 3.4°
            tratto(c, "T3", 150, new point3D(100, 100, 0), new point3D(150, 100, 0));
            tratto(c, "T4", 20, new point3D(0, 0, 0), new point3D(-50, 0, 0));

            esegui(prj, "Posizionamento blocchi");
            double Pc = 150 * ReteInPressione.BAR_M;
            csiBloccoAncoraggio[] b = c.getObjects(152).Cast<csiBloccoAncoraggio>().ToArray();
            csiBloccoAncoraggio curva = b.Single(o => o.TipoPosizione == "curva");
            Assert.Equal(new[] { 100.0, 0.0 }, new[] { curva.X, curva.Y });
            Assert.Equal(90, curva.alfa, 9);
            Assert.Equal(BloccoAncoraggio.calcSpintaCurvaPlanimetrica(300, Pc, 90), curva.R, 9);
            csiBloccoAncoraggio rid = b.Single(o => o.TipoPosizione == "riduzione");
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { rid.X, rid.Y });
            Assert.Equal(BloccoAncoraggio.calcSpintaCambioDiametro(300, 20, Pc), rid.R, 9);
            csiBloccoAncoraggio dir = b.Single(o => o.TipoPosizione == "diramazione");
            Assert.Equal(new[] { 100.0, 100.0, 150.0 }, new[] { dir.X, dir.Y, dir.diametro });
            Assert.Equal(BloccoAncoraggio.calcSpintaDiramazione(150, Pc), dir.R, 9);
            // The ends of T2 and T3 push 26 kN; the 20 mm end of T4 (0.46 kN) is under Rmin, the 3.4° bend under the deviation.
            Assert.Equal(2, b.Count(o => o.TipoPosizione == "estremità"));
            Assert.DoesNotContain(b, o => o.X == -50 || o.Y == 150);
            Assert.Equal(5, b.Length);

            esegui(prj, "Posizionamento blocchi");
            Assert.Equal(5, c.getDataCount(152));   // a rerun adds none where blocks stand
        }
    
        static csiIrrNet irr()
        {
            csiIrrNet c = new csiIrrNet("");
            c.registerObjects();
            c.onLoad(true);
            c.handleCommand = run;
            return c;
        }

        static csiPozzettoIrriguo pozzetto(csiComponent c, string nome, string funzione, double x, double y)
        {
            csiPozzettoIrriguo p = new csiPozzettoIrriguo(c);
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
            double Qmin = 5 * 20000 / 1000.0 / 6 * 1000 / 3600 / 0.8;   // 100 m³ a day over 6 h, l/s, over the efficiency
            Assert.Equal(Qmin, k.Qmin, 9);
            Assert.Equal(Qmin / 2, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "N1").getVarD("Q"), 9);
            Assert.Equal(Qmin / 2, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "N2").getVarD("Q"), 9);
            Assert.Equal(0, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "N3").getVarD("Q"));
            Assert.Equal(0, c.getObject(csiType_Irrigo.csiPozzettoIrriguo, "Nome", "P0").getVarD("Q"));
            Assert.Contains(c.messages, m => m.message.Contains("su 2 pozzetti"));
        }

        [Fact]
        public void The_irrigation_design_counts_its_network_and_the_flow_it_delivers()
        {
            csiIrrNet c = irr();
            comizio(c);
            pozzetto(c, "P0", "presa irrigua", 50, 50);
            pozzetto(c, "N1", "nodo", 20, 20).Q = 4;
            csiCondottaIrrigua.add(c, "C1", new[] { new point3D(50, 50, 10), new point3D(20, 20, 9) }).Lunghezza = 42.43;
            csiProgettoReteIrrigua prj = (csiProgettoReteIrrigua)c.getObject(csiDefine.OT_PROGETTORETEIRR, 1);

            esegui(prj, "Aggiorna");
            Assert.Equal(42.43, prj.Lunghezza, 9);
            Assert.Equal(4, prj.Qe, 9);
            Assert.Equal(2, prj.NumPozzetti);
            Assert.Equal(1, prj.NumPozzettiPresa);
            Assert.Equal(1, prj.NumComizi);
            Assert.Equal(1, prj.NumCondotte);
            Assert.Equal(100 / Math.Sqrt(1800), prj.Pmax, 9);   // 1 m over 42.43 m
        }

        [Fact]
        public void The_irrigation_design_sets_manholes_at_the_pipe_ends()
        {
            csiIrrNet c = irr();
            csiProgettoReteIrrigua prj = (csiProgettoReteIrrigua)c.getObject(csiDefine.OT_PROGETTORETEIRR, 1);
            prj.PosizionePozzetti = "Vertici di estremità";
            pozzetto(c, "P0", "presa irrigua", 0, 0);
            csiCondottaIrrigua.add(c, "C1", new[] { new point3D(0, 0), new point3D(50, 0), new point3D(50, 40) });

            esegui(prj, "Posizionamento pozzetti");
            csiPozzettoIrriguo p = (csiPozzettoIrriguo)c.getObject(csiType_Irrigo.csiPozzettoIrriguo, 2);
            Assert.Equal(2, c.getDataCount(csiType_Irrigo.csiPozzettoIrriguo));   // the start holds the intake already
            Assert.Equal(new[] { 50.0, 40.0 }, new[] { p.X, p.Y });
            Assert.Equal(new[] { "nodo", "v3" }, new[] { p.Funzione, p.LinkPos });
        }

        [Fact]
        public void The_irrigation_design_places_its_thrust_blocks()
        {
            csiIrrNet c = irr();
            csiProgettoReteIrrigua prj = (csiProgettoReteIrrigua)c.getObject(csiDefine.OT_PROGETTORETEIRR, 1);
            prj.Hmax = 50;
            prj.Rmin = 1;
            csiCondottaIrrigua.add(c, "C1", new[] { new point3D(0, 0), new point3D(50, 0), new point3D(50, 40) }).diametro = 160;

            esegui(prj, "Posizionamento blocchi");
            csiBloccoAncoraggio[] b = c.getObjects(liuc.Cmp_IrrBase.OT_IRRBLOCCO_ANCORAGGIO).Cast<csiBloccoAncoraggio>().ToArray();
            Assert.Equal(new[] { "curva", "estremità", "estremità" }, b.Select(o => o.TipoPosizione).OrderBy(t => t));
            Assert.Equal(BloccoAncoraggio.calcSpintaCurvaPlanimetrica(160, 75 * ReteInPressione.BAR_M, 90), b.Single(o => o.TipoPosizione == "curva").R, 9);
            Assert.Equal(3, prj.NumBlocchiAncoraggio);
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

            Assert.True(a.ExecuteAction(null, csiCommandNames.cmdAggiorna, 0, 0, "Fabbisogno"));
            Assert.Equal(800, a.Volume, 9);                     // 5 mm on 200 m² at 80 %
            Assert.Equal(3, a.NumIrrigatori);                   // 200 / (π 6² 0.75) = 2.36
            Assert.Equal(800 / 20.0 / 0.8, a.Qmin, 9);          // l/min
        }

        [Fact]
        public void The_plant_analysis_groups_the_areas_into_sectors_the_supply_can_feed()
        {
            csiComponent c = new csiComponent("");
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
            c2.Tipo = "con irrigatori puntuali"; c2.Origine = "PozzettoIrriguo.N1"; c2.diametro = 25;
            foreach (double y in new[] { 10.0, 30.0 })
            {
                csiIrrigatore i = csiIrrigatore.add(c, new point3D(100, y), 6);
                i.Qmin = 12;     // l/min
                csiIrrigatore.add(c, i, c2);
            }
            c2.Recapito = "Irrigatore." + c.getObject(647, 2).getVarS("Nome");

            EPANET net = imp.generateModel();
            Assert.Contains(net.getAsInpFile(), l => l.StartsWith("P0\t30"));
            Assert.Equal(0.5, net.findJunction("N1").BaseDemand);
            Assert.Equal(0.2, net.findJunction("IR1").BaseDemand, 9);   // 12 l/min
            EPANET.Pipe p1 = net.findPipe("C1");
            Assert.Equal(new[] { "P0", "N1" }, new[] { p1.Node1, p1.Node2 });
            Assert.Equal(new[] { 100.0, 50, 0.1 }, new[] { p1.Length, p1.Diameter, p1.Roughness });
            Assert.Equal(new[] { "N1", "IR1", "10" }, new[] { net.findPipe("C2_1").Node1, net.findPipe("C2_1").Node2, net.findPipe("C2_1").Length.ToString() });
            Assert.Equal(new[] { "IR1", "IR2", "20" }, new[] { net.findPipe("C2_2").Node1, net.findPipe("C2_2").Node2, net.findPipe("C2_2").Length.ToString() });
        }

        [Fact]
        public void An_electric_works_model_prices_the_typologies_it_uses_and_sets_the_measuring_criteria()
        {
            csiBuildMod c = new csiBuildMod("");
            c.registerObjects();
            foreach (csiObject o in new csiObject[] { new csiTipologia(c), new csiVoceElencoPrezzi(c), new csiCategoriaElencoPrezzi(c),
                new csiCategoriaComputo(c), new csiCriterioComputo(c), new csiPozzettoIrriguo(c) })
                c.registerObject(o);
            c.FileName = "lavori.elektrico";
            Assert.True(c.IsComputoStandard());
            foreach (var t in new[] { ("DN200", "CollettoreScarico"), ("PZ80", "PozzettoFogna") })
            {
                csiTipologia tip = new csiTipologia(c) { Nome = t.Item1, Elemento = t.Item2, Descrizione = "Tubo " + t.Item1, Udm = "m", Costo = 50 };
                c.addNewObject(tip);
            }
            csiPozzettoIrriguo usa = pozzetto(c, "E1", "nodo", 0, 0);
            usa.Tipologia = "DN200";

            c.makeStandardComputo();
            csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)c.getObject(101, 1);
            Assert.Equal(1, c.getDataCount(101));              // PZ80 is not used
            Assert.Equal(new[] { "DN200", "Tubazioni", "Tubo DN200", "m" }, new[] { v.Nome, v.Categoria, v.Descrizione, v.UnMisura });
            Assert.Equal(50, v.Prezzo);
            Assert.Equal(3, c.getDataCount(csiCategoriaComputo.OT_CATEGORIACOMPUTO));
            csiCriterioComputo k = (csiCriterioComputo)c.getObject(csiCriterioComputo.OT_CRITERIOCOMPUTO, 1);
            Assert.Equal(new[] { "CollettoreScarico", "Lunghezza", "Condotte" }, new[] { k.Elemento, k.Quantita, k.Categoria });
            Assert.Equal(3, c.getDataCount(csiCriterioComputo.OT_CRITERIOCOMPUTO));

            c.makeStandardComputo();
            Assert.Equal(1, c.getDataCount(101));               // priced once
        }
}
}
