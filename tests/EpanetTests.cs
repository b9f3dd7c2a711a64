/*
 * Builds pressure networks in code, saves them and opens them through the program's menu. It then
 * runs the network's Calcola command and waits for the calculation window to report completion.
 * Flows, heads and pressures are compared with hand-worked Hazen-Williams and Darcy-Weisbach
 * losses. A second test imports an EPANET input file in US units and checks that lengths,
 * diameters, heights, control thresholds and link kinds arrive converted to SI and to the model's
 * own kinds.
 */
using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>Pressure networks and irrigation plants calculated by the EPANET engine the program runs.</summary>
    public class EpanetTests
    {
        // The model opened by the program (Apri), as a user opens a saved one.
        static T apri<T>(ProgramSession s, csiComponent c) where T : csiComponent
        {
            // The model is saved under its own file name, which is then given to the open dialog.
            // Callers go on with the returned domain, the model the program now holds.
            string f = c.FileName;
            c.Save(f);
            s.Answer(ProgramSession.FileName(f));
            s.Menu("OpenModel");
            Assert.Equal(f, csiTaskManager.activeDomain.FileName);
            return (T)csiTaskManager.activeDomain;
        }

        // The object's command run as the program runs it, its calculation window waited for.
        static void calcola(ProgramSession s, csiObject o, string title)
        {
            // The label is reset so the wait ends only when this run reports completion.
            o.component.executeProcessLabel = "";
            Assert.True(o.ExecuteAction(s.Window, o.getCommands()[title].cmd, 0, 0, ""));
            s.Wait(() => o.component.executeProcessLabel == "Esecuzione completata");
        }

        static csiRPTratto tratto(csiComponent c, string nome, string da, string a, double L, double D, double Ks)
        {
            csiRPTratto t = csiRPTratto.add(c, nome, da, a);
            t.Lunghezza = L;
            t.Diametro = D;
            t.Ks = Ks;
            return t;
        }

        [Fact]
        public void A_pressure_network_is_calculated_by_EPANET_with_either_head_loss_formula_and_a_closed_pipe_carries_nothing()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiRetiPressione m = new csiRetiPressione(s.Dir) { FileName = Path.Combine(s.Dir, "rete.pressnet") };
                m.registerObjects();
                m.onLoad(true);
                csiRPNodo.add(m, "S", 0, 0, "", "", 120, 0, "", 0).Tipo = "sorgente";
                // The first node, the source, is given a head of 130 m over its 120 m elevation.
                m.getObject(1101, 1).setVar("Ht", 130.0);
                csiRPNodo.add(m, "N1", 500, 0, "", "", 100, 4, "", 0);
                csiRPNodo.add(m, "N2", 500, 300, "", "", 95, 1.5, "", 0);
                tratto(m, "T1", "S", "N1", 500, 100, 130);
                tratto(m, "T2", "N1", "N2", 300, 80, 130);

                csiRetiPressione c = apri<csiRetiPressione>(s, m);
                csiRPRete rete = c.getRete();
                Func<string, csiRPNodo> nodo = n => (csiRPNodo)c.getObject(1101, "Nome", n);
                Func<string, csiRPTratto> pipe = n => (csiRPTratto)c.getObject(1104, "Nome", n);

                calcola(s, rete, "Calcola");
                Assert.True(c.bCalculate);
                // T1 carries both demands, 4 + 1.5 = 5.5 l/s, and T2 only N2's 1.5.
                Assert.Equal(5.5, pipe("T1").Q, 0.005);
                Assert.Equal(1.5, pipe("T2").Q, 0.005);
                // Hazen-Williams (SI): h = 10.654 L Q^1.852 / (C^1.852 D^4.871)
                double hw = 10.654 * 500 * Math.Pow(0.0055, 1.852) / Math.Pow(130, 1.852) / Math.Pow(0.1, 4.871);
                Assert.Equal(130 - hw, nodo("N1").H, 0.02);
                Assert.Equal(nodo("N1").H - 100, nodo("N1").Pr, 0.02);
                Assert.Equal(hw / 0.5, pipe("T1").DH, 0.02);        // m per km
                // N2's head is N1's head less T2's loss in m/km times 0.3 km.
                Assert.Equal(nodo("N1").H - pipe("T2").DH * 0.3, nodo("N2").H, 0.02);
                Assert.Equal(nodo("N2").H - 95, nodo("N2").Pr, 0.02);
                double N1hw = nodo("N1").H;

                // Darcy-Weisbach, roughness in mm (Swamee-Jain friction factor, water at 20 °C)
                rete.FormulaResistenza = "D-W";
                pipe("T1").Ks = 0.1;
                pipe("T2").Ks = 0.1;
                calcola(s, rete, "Calcola");
                Assert.True(c.bCalculate);
                // V = 0.0055/(π·0.1²/4) ≈ 0.70 m/s, and Re ≈ 68500 with kinematic viscosity
                // 1.0219e-6 m²/s.
                double V = 0.0055 / (Math.PI * 0.01 / 4), Re = V * 0.1 / 1.0219e-6;
                // The relative roughness term is 0.1 mm over the 100 mm diameter, divided by 3.7.
                double f = 0.25 / Math.Pow(Math.Log10(0.1 / 3.7 / 100 + 5.74 / Math.Pow(Re, 0.9)), 2);
                double dw = f * 500 / 0.1 * V * V / 2 / 9.81;
                Assert.Equal(130 - dw, nodo("N1").H, 0.02);
                // The two formulas must move N1's head by more than 0.1 m, so the switch is seen
                // in the results.
                Assert.True(Math.Abs(N1hw - nodo("N1").H) > 0.1);
                Assert.Equal(dw / 0.5, pipe("T1").DH, 0.02);
                Assert.Equal(5.5, pipe("T1").Q, 0.005);

                // A closed pipe: N2 is fed along T3 from the source
                tratto(c, "T3", "S", "N2", 600, 80, 0.1);
                pipe("T2").StatoIni = "Chiuso";
                calcola(s, rete, "Calcola");
                Assert.True(c.bCalculate);
                Assert.Equal(0, pipe("T2").Q, 0.005);
                Assert.Equal(1.5, pipe("T3").Q, 0.005);
                Assert.Equal(4, pipe("T1").Q, 0.005);
            }
        }

        [Fact]
        public void An_EPANET_file_in_US_units_comes_in_with_its_control_and_rule_thresholds_in_SI()
        {
            string d = ModelSetup.cartella(), f = Path.Combine(d, "us.inp");
            File.WriteAllLines(f, new[] {
                "[JUNCTIONS]", "J1 100 10", "[RESERVOIRS]", "R1 200", "[TANKS]", "T1 150 5 0 20 40 0", "[PIPES]", "P1 T1 J1 1000 8 100",
                "[PUMPS]", "PU1 R1 T1 HEAD C1", "[VALVES]", "V1 J1 R1 12 PRV 50 0", "[COORDINATES]", "R1 10 20",
                "[CONTROLS]", "LINK P1 CLOSED IF NODE J1 ABOVE 100", "LINK P1 OPEN IF NODE T1 BELOW 10",
                "[RULES]", "RULE 1", "IF TANK T1 LEVEL > 10", "AND LINK P1 FLOW < 100", "THEN LINK P1 STATUS IS CLOSED",
                "[OPTIONS]", "Units GPM", "[END]" });
            csiRetiPressione c = new csiRetiPressione(d);
            c.registerObjects();
            c.onLoad(true);

            // The import fills the model just loaded, which is empty of network objects apart from
            // what onLoad creates.
            c.importFrom(f, 0);

            string[] controlli = c.getObjects(1113).Select(o => o.getVarS("Description").Trim()).ToArray();
            // 100 psi of a junction's pressure (EPANET's 0.4333 psi a foot): 70.34 m; 10 ft of a tank's level: 3.048 m; 100 gpm: 6.309 l/s
            Assert.Equal("LINK P1 CLOSED IF NODE J1 ABOVE 70.343873", controlli[0]);
            Assert.Equal("LINK P1 OPEN IF NODE T1 BELOW 3.048", controlli[1]);
            Assert.Contains("IF TANK T1 LEVEL > 3.048", controlli[2]);
            Assert.Contains("AND LINK P1 FLOW < 6.30902", controlli[2]);
            // the pipe, open in the file, stays open in the model; 1000 ft long, 8 in wide
            csiObject p1 = c.getObject((int)csiObject.ot_type.OT_RPTRATTO, 1);
            Assert.Equal("Aperto", p1.getVarS("StatoIni"));
            // 1000 ft × 0.3048 gives 304.8 m, and 8 in × 25.4 gives 203.2 mm.
            Assert.Equal(304.8, p1.getVarD("Lunghezza"), 9);
            Assert.Equal(203.2, p1.getVarD("Diametro"), 9);
            // the reservoir, the tank, the pump and the valve come in as the model's own kinds
            csiRPNodo r1 = csiRPNodo.find(c, "R1"), t1 = csiRPNodo.find(c, "T1");
            Assert.Equal("sorgente", r1.Tipo);
            // R1's 200 ft head becomes 60.96 m, and its 20 ft coordinate becomes 6.096 m, so
            // coordinates are converted too.
            Assert.Equal(60.96, r1.Ht, 9);
            Assert.Equal(6.096, r1.Y, 9);
            Assert.Equal("serbatoio", t1.Tipo);
            // T1's 150 ft elevation becomes 45.72 m.
            Assert.Equal(45.72, t1.Z, 9);
            // Pipe, pump and valve all become objects of the pipe kind, in file order, told apart
            // by Tipo.
            Assert.Equal(new[] { "P1 T1 J1 condotta", "PU1 R1 T1 pompa", "V1 J1 R1 valvola" },
                c.getObjects((int)csiObject.ot_type.OT_RPTRATTO).Select(o => string.Join(" ", o.getVarS("Nome"), o.getVarS("Origine"), o.getVarS("Recapito"), o.getVarS("Tipo"))));
        }
    }
}
