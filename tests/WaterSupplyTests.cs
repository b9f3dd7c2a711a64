/*
 * Builds small water-supply models in memory and checks the project's network statistics, how
 * manholes and thrust blocks are placed, and how the wizard hands its data back to the network.
 * Each test opens a fresh csiAcqNet through the same load steps, adds pipes with tratto, runs a
 * project command through esegui (imported from ModelSetup) and then reads back the project's
 * values or the objects the command created. The static csiTaskManager.app is shared by every test
 * and is set only once.
 */
using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class WaterSupplyTests
    {
        // The program runs these models under EvnoVo Idraulica.
        public WaterSupplyTests()
        {
            // Only sets the app when none is set yet, so a later test reuses the first test's app.
            if (csiTaskManager.app == null) csiTaskManager.app = new appEvnoVoIdraulica();
        }

        // A water-supply model as the program opens it, answering "yes" and running the calculations it is asked to.
        static csiAcqNet acq()
        {
            string dir = Path.Combine(Path.GetTempPath(), "acqnet");
            // The model folder and its "temp" subfolder are made before the model is built;
            // CreateDirectory does nothing if they already exist, so repeated runs reuse the same
            // folder.
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiAcqNet c = new csiAcqNet(dir);
            c.registerObjects();
            c.onLoad(true);
            // The model's commands are handled by run from ModelSetup.
            c.handleCommand = run;
            return c;
        }

        static csiRPTratto tratto(csiComponent c, string nome, double D, params point3D[] pts)
        {
            csiRPTratto t = csiRPTratto.add(c, nome, "", "");
            t.saveCoords(0, pts);
            t.Diametro = D;
            // The length is taken from the polyline, not set by hand: in the first test T1 counts
            // 100 and T2 50, giving the total of 150, so the height drops of 2 m and 5 m do not
            // add to it.
            t.Lunghezza = geometry.calcLenPolilinea(pts);
            return t;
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
            // Diameters are in mm: 200 mm gives 0.2² = 0.04 m², times π/4 times 100 m; 100 mm
            // gives 0.01 m² over 50 m.
            Assert.Equal(Math.PI * 0.04 / 4 * 100 + Math.PI * 0.01 / 4 * 50, prj.VolCond, 9);
            // The highest speed is the V of 1.2 set on T2.
            Assert.Equal(1.2, prj.Vmax, 9);

            prj.Abitanti = 1000;
            prj.Dotazione = 250;
            prj.Kp = 1.5;
            // 1000 inhabitants × 250 = 250000 per day, divided by the 86400 seconds in a day,
            // about 2.894.
            Assert.Equal(250000 / 86400.0, prj.Qmedia, 9);
            // The peak flow is Kp times the mean: 1.5 × 2.894 ≈ 4.340.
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
            // The polyline is 60 + 30 = 90 m, so the steps fall at 40 and 80; the end at 90 is
            // left out.
            Assert.Equal(new[] { 40.0, 60.0 }, pz.Select(o => o.getVarD("X")));  // every 40 m, ends left out: 40 and 80 (on the second side)
            Assert.Equal(new[] { 0.0, 20.0 }, pz.Select(o => o.getVarD("Y")));
            Assert.All(pz, o => Assert.Equal(t.getLink(), o.Link));
            Assert.Equal("PZ80", pz[0].getVarS("Tipologia"));

            // At the vertices: the three, but not where a manhole stands already (none here), and not twice on a rerun.
            prj.PosizionePozzetti = "Tutti i vertici";
            esegui(prj, "Posizionamento pozzetti");
            esegui(prj, "Posizionamento pozzetti");
            // The two stepped manholes plus the three vertices make 5, and the second run adds
            // none.
            Assert.Equal(5, c.getDataCount(csiPozzettoAcquedotto.OT_POZZETTOACQUEDOTTO));
            // The fifth manhole stands at the third vertex, (60,30).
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
            // The design pressure of 150 m is turned into the unit the thrust formulas take.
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
            // The branch block takes the 150 mm of the two branches, not the 300 of T1.
            Assert.Equal(new[] { 100.0, 100.0, 150.0 }, new[] { dir.X, dir.Y, dir.diametro });
            Assert.Equal(BloccoAncoraggio.calcSpintaDiramazione(150, Pc), dir.R, 9);
            // The ends of T2 and T3 push 26 kN; the 20 mm end of T4 (0.46 kN) is under Rmin, the 3.4° bend under the deviation.
            Assert.Equal(2, b.Count(o => o.TipoPosizione == "estremità"));
            // X = -50 is the T4 end and Y = 150 is the T2 bend, so neither got a block.
            Assert.DoesNotContain(b, o => o.X == -50 || o.Y == 150);
            // Curve, reduction, branch and two ends make 5.
            Assert.Equal(5, b.Length);

            esegui(prj, "Posizionamento blocchi");
            Assert.Equal(5, c.getDataCount(152));   // a rerun adds none where blocks stand
        }

        [Fact]
        public void The_water_supply_wizard_gives_its_data_back_to_the_network_and_its_head_loss_formula()
        {
            // This test uses its own folder and sets no command handler.
            string dir = Path.Combine(Path.GetTempPath(), "acqwizard");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiAcqNet c = new csiAcqNet(dir);
            c.registerObjects();
            c.onLoad(true);
            csiObject acq = c.getObject(5020, 1);
            csiRPRete rete = (csiRPRete)c.getObject(5075, 1);

            csiWizardDataAcqNet d = (csiWizardDataAcqNet)acq.getWizardData();
            d.Nome = "Rete A";
            // Index 1 of the type list reads back below as "adduzione".
            d.Tipo = AcqNet._ListofTipo[1];
            d.Ambito = "extraurbano";
            d.FormulaScabrezza = "Hazen-Williams";
            acq.setWizardData(d);
            Assert.Equal("Rete A", acq.getVarS("Nome"));
            // The wizard's "Hazen-Williams" is stored on the network as "H-W".
            Assert.Equal("H-W", rete.FormulaResistenza);

            d = (csiWizardDataAcqNet)acq.getWizardData();
            // A second getWizardData reads the saved values back from the model.
            Assert.Equal(new[] { "Rete A", "adduzione", "extraurbano", "Hazen-Williams" }, new[] { d.Nome, d.Tipo, d.Ambito, d.FormulaScabrezza });
            // EPANET has no Gauckler-Strickler: the network keeps its formula
            d.FormulaScabrezza = "Gauckler-Strickler";
            acq.setWizardData(d);
            // Setting an unsupported formula leaves the previous "H-W" on the network.
            Assert.Equal("H-W", rete.FormulaResistenza);
        }
    }
}
