using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue5FognaturaTests
    {
        static string cartella()
        {
            string d = Path.Combine(Path.GetTempPath(), "i5d_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(d, "temp"));
            return d;
        }

        /// <summary>CalculateProcess hands the job to the program's command manager; here it is run straight away.</summary>
        static void eseguiProcessi(csiComponent c)
        {
            c.app = csiTaskManager.app;
            c.handleCommand = ac =>
            {
                if (ac.ep2I != null) ac.ep2I(ac.param1);
                return new System.Collections.Generic.Dictionary<string, string> { { "Query", "1" } };
            };
        }

        /// <summary>Equal within the engine's precision (0.1%).</summary>
        static void vicino(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= 1e-3 * Math.Abs(expected), expected + " <> " + actual);
        }

        static csiTipologia tipologia(csiComponent c, string nome, string forma, double B, double H, string coeff, double k)
        {
            csiTipologia t = new csiTipologia(c) { Nome = nome };
            t.setVar("Forma2D", forma);
            t.setVar("Lunghezza", B);
            t.setVar("Altezza", H);
            t.setVar(coeff, k);
            c.addNewObject(t);
            return t;
        }

        static T aggiungi<T>(csiComponent c, T o) where T : csiObject
        {
            o.createDataRow();
            o.setDefault();
            c.addNewObject(o);
            return o;
        }

        /// <summary>Runs the object's command of that title as the program does: by its action number.</summary>
        static bool comando(csiObject o, string title)
        {
            return o.ExecuteAction(null, o.getCommands()[title].cmd, 0, 0, "");
        }

        static csiFgnNet fognatura(out csiCalcoloReteFognatura calc)
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiFgnNet c = new csiFgnNet(cartella());
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            eseguiProcessi(c);
            csiFognatura f = aggiungi(c, new csiFognatura(c));
            f.Nome = "F1";
            f.Tipo = "mista";
            csiLeggePioggia lp = aggiungi(c, new csiLeggePioggia(c));
            lp.Descrizione = LegPio._ListofTipoLeggePioggia[0];
            lp.a = 60;
            lp.n = 0.5;
            calc = aggiungi(c, new csiCalcoloReteFognatura(c));
            calc.Metodo = "Corrivazione";
            tipologia(c, "DN600", "Circolare cava", 0.6, 0.6, "Kgs", 75);
            return c;
        }

        static csiCollettoreScarico collettore(csiComponent c, string nome, double ac, double phi, params point3D[] p)
        {
            csiCollettoreScarico k = csiCollettoreScarico.add(c, nome, p);
            k.Tipologia = "DN600";
            k.setVar("Ac", ac);
            k.setVar("Phi", phi);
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

            Assert.True(calc.ExecuteAction(null, (int)csiActionCommand.eCommand.active_document, 0, 0, ""));

            Assert.True(c.bCalculate, string.Join("\n", c.messages.Select(m => m.ToString())));
            // A head collector: rational flow φ·A·i(tc)/360 with tc the runoff time plus the travel time at the velocity found.
            double tc1 = 10 / 60.0 + 100 / c1.getVarD("V") / 3600;
            vicino(0.6 * 1 * 60 * Math.Pow(tc1, -0.5) / 360, c1.getVarD("Q"));
            // The outlet collector carries all the areas upstream, at a longer concentration time.
            Assert.True(c3.getVarD("Q") > c1.getVarD("Q") && c3.getVarD("Q") > c2.getVarD("Q"));
            Assert.True(c3.getVarD("Q") < c1.getVarD("Q") + c2.getVarD("Q") + 0.7 * 0.5 * 60 * Math.Pow(10 / 60.0, -0.5) / 360);
            foreach (csiCollettoreScarico k in new[] { c1, c2, c3 })
            {
                sezIdr s = new sezCirc("s", 0.6, sezIdr.TipoFormulaPL.GS, 75);
                vicino(k.getVarD("Q"), s.getQu(k.getVarD("h"), k.pendenza));
                Assert.Equal(k.getVarD("h") / 0.6 * 100, k.getVarD("Riempimento"), 9);
            }
            Assert.True(c3.getVarD("V") > 1.5 && c2.getVarD("V") < 1.5);
            Assert.StartsWith("V>Vmax(", c3.getVarS("VerificaIdraulica"));
            Assert.Equal("Verifica soddisfatta", c2.getVarS("VerificaIdraulica"));
            Assert.StartsWith("ATTENZIONE", calc.verifica);
        }

        [Fact]
        public void Sewer_calculation_stops_before_the_engine_on_a_collector_without_slope()
        {
            csiCalcoloReteFognatura calc;
            csiFgnNet c = fognatura(out calc);
            collettore(c, "C1", 2, 0.6, new point3D(0, 0, 100), new point3D(100, 0, 100));

            c.calculate(0);

            Assert.False(c.bCalculate);
            Assert.Equal("ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO", calc.verifica);
            Assert.Contains(c.messages, m => m.tipo == csiObjectMsgLink.Tipo.error && m.ToString().Contains("pendenza"));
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
            csiCollettoreScarico c1 = collettore(c, "C1", 2, 0.6, new point3D(0, 0, 0), new point3D(100, 0, 0));
            csiCollettoreScarico c2 = collettore(c, "C2", 1, 0.6, new point3D(100, 0, 0), new point3D(300, 0, 0));

            Assert.True(comando(prg, "Calcolo pendenze"));
            // Flat ground: the head starts 1.5 m down and both fall at the least slope, the second from where the first ends.
            Assert.Equal(98.5, c1.loadCoords(0)[0].z, 9);
            Assert.Equal(98.2, c1.loadCoords(0)[1].z, 9);
            Assert.Equal(97.6, c2.loadCoords(0)[1].z, 9);
            Assert.Equal(0.003, c2.getVarD("pendenza_calc"), 9);

            comando(prg, "Posizionamento pozzetti");
            prg.PassoPozzetti = 50;
            comando(prg, "Posizionamento pozzetti");
            // Ends first (3 shared points), then every 50 m along the collectors.
            Assert.Equal(new double[] { 0, 100, 300, 50, 150, 200, 250 }, c.getObjects(116).Select(p => p.getX()));

            comando(prg, "Aggiorna");
            Assert.Equal(300, prg.getVarD("Lunghezza"), 9);
            Assert.Equal(7, prg.getVarI("NumPozzetti"));
            Assert.Equal(2, prg.getVarI("NumCollettori"));
            Assert.Equal(3, prg.getVarD("SuperficieBacino"), 9);

            // Cover over the crown: 100 - 98.5 - 0.6 = 0.9 at the head, below the 1 m minimum.
            comando(prg, "Verifica ricoprimenti");
            Assert.Single(c.messages.Where(m => m.tipo == csiObjectMsgLink.Tipo.warning));

            // One static check per collector after the first record, at its deepest cover but not beyond RicVS.
            prg.RicVS = 1.5;
            comando(prg, "Verifiche statiche");
            comando(prg, "Verifiche statiche");
            csiObject[] vs = c.getObjectsFS(3124, "ID>1", "");
            Assert.Equal(new[] { c1.getLink(), c2.getLink() }, vs.Select(v => v.Link));
            Assert.Equal(new[] { 1.2, 1.5 }, vs.Select(v => Math.Round(v.getVarD("Ricoprimento"), 9)));
        }

        [Fact]
        public void Channel_network_is_calculated_by_its_calculation_object_and_each_channel_verified()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiDefNet c = new csiDefNet(cartella());
            c.registerObjects();
            c.registerObject(new csiCanale(c));
            c.registerObject(new csiTipologia(c));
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
            double[] ac = { 20, 2 };
            for (int i = 0; i < 2; i++)
            {
                can[i] = csiCanale.add(c, "K" + (i + 1), new[] { new point3D(0, 100 * i, 0.5), new point3D(500, 100 * i, 1.5) });
                can[i].Tipologia = "T1";
                can[i].Ac = ac[i];
                can[i].Phi = 0.4;
                can[i].tr = 30;
                can[i].lunghezza_calc = 500;
                can[i].pendenza_calc = 0.2;
            }

            Assert.True(calc.ExecuteAction(null, (int)csiActionCommand.eCommand.active_document, 0, 0, ""));

            Assert.True(c.bCalculate);
            Assert.Equal("Razionale", calc.Metodo);
            for (int i = 0; i < 2; i++)
            {
                csiCanale k = can[i];
                double tc = 30 / 60.0 + 500 / k.getVarD("V") / 3600;
                vicino(0.4 * ac[i] * 50 * Math.Pow(tc, 0.4 - 1) / 360, k.Qo);
                Assert.Equal(1.0 - k.getVarD("h"), k.getVarD("Franco"), 9);
            }
            Assert.True(can[0].getVarD("V") > 0.8 && can[1].getVarD("V") < 0.8);
            Assert.StartsWith("V>Vmax(", can[0].getVarS("VerificaIdraulica"));
            Assert.Equal("Verifica soddisfatta", can[1].getVarS("VerificaIdraulica"));
            Assert.Equal("ATTENZIONE 1 avvertenze", calc.verifica);
            // Channel slope from the vertex depths below the ground: 1 m more over 500 m.
            Assert.Equal(0.2, can[0].pendenza, 9);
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
            File.WriteAllLines(Path.Combine(d, "rete.txt"), new[] { "# rete", "Nome=Bonifica Nord" });
            File.WriteAllLines(Path.Combine(d, "calcolo.txt"), new[] { "Metodo=Corrivazione", "", "Formula=Manning-Strickler", "Precisione [-]=0.01", "Cotecchia=0.3=x" });

            c.importStandardFiles(d);

            Assert.Equal("Bonifica Nord", c.getNomeRete());
            Assert.Equal("Corrivazione", calc.Metodo);
            Assert.Equal("Manning-Strickler", calc.Formula);
            Assert.Equal(0.01, calc.Precisione, 9);
            Assert.Equal(0.27, calc.Cotecchia, 9);
            Assert.Empty(c.messages);
        }

        [Fact]
        public void Channel_network_is_written_as_a_SWMM_input_with_shared_junctions_and_the_channel_areas()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            string d = cartella();
            csiDefNet c = new csiDefNet(d);
            c.registerObjects();
            c.app = csiTaskManager.app;
            c.registerObject(new csiCanale(c));
            c.registerObject(new csiTipologia(c));
            c.registerObject(new csiTerritorio(c));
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
            Func<string, string[]> sezione = n => l.SkipWhile(x => x != "[" + n + "]").Skip(1).TakeWhile(x => x != "").ToArray();
            // The second channel starts at the junction the first one ends at; inverts are ground less depth less height.
            Assert.Equal(new[] { "K1 1i 1e", "K2 1e 2e" }, sezione("CONDUITS").Select(x => string.Join(" ", x.Split(' ').Take(3))));
            Assert.Equal(new[] { "1i 8.5", "1e 7.5", "2e 7" }, sezione("JUNCTIONS").Select(x => string.Join(" ", x.Split(' ').Take(2))));
            // Each channel's own area drains into its start junction.
            Assert.Equal(new[] { "K1_Ac 1i", "K2_Ac 1e" }, sezione("SUBCATCHMENTS").Select(x => { string[] p = x.Split(' '); return p[0] + " " + p[2]; }));
            Assert.Equal("1e", k2.Origine);
        }

        [Fact]
        public void Channel_network_summary_weights_the_runoff_coefficient_by_area_and_takes_the_slope_range()
        {
            csiDefNet c = new csiDefNet("");
            c.registerObjects();
            c.registerObject(new csiCanale(c));
            csiCanale a = csiCanale.add(c, "A", new[] { new point3D(0, 0, 0), new point3D(100, 0, 0.5) });
            a.Ac = 2; a.Phi = 0.5; a.Qo = 1.5;
            csiCanale b = csiCanale.add(c, "B", new[] { new point3D(0, 0, 0), new point3D(0, 200, 0.2) });
            b.Ac = 6; b.Phi = 0.3; b.Qo = 0.7;

            csiProgettoReteCanali prg = aggiungi(c, new csiProgettoReteCanali(c));

            Assert.True(comando(prg, "Aggiorna"));

            Assert.Equal(300, prg.getVarD("Lunghezza"), 9);
            Assert.Equal(8, prg.getVarD("SuperficieBacino"), 9);
            Assert.Equal(0.35, prg.getVarD("Phi"), 9);
            Assert.Equal(2, prg.getVarI("NumCanali"));
            Assert.Equal(0.1, prg.getVarD("Pmin"), 9);
            Assert.Equal(0.5, prg.getVarD("Pmax"), 9);
            Assert.Equal(1.5, prg.getVarD("Qmax"), 9);
        }
    }
}
