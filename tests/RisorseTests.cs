/*
 * Checks each calculator of the Risorse tab against hand-worked hydraulic, hydrological and
 * plumbing numbers. Most tests build the calculator with calcolatore, set inputs with setVar or
 * typed properties, and then run ONRECALC naming the input that changed. They read results back
 * with getVarD, getVarI or getVarS. Inputs must be set before the recalculation, because it works
 * from the values already in the object. One test instead drives the running program through
 * ProgramSession and types into the calculator's property grid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    public class RisorseTests
    {
        /// <summary>
        /// The calculator as the Risorse tab opens it: the type registered by its application.xml name, found by the menu
        /// tag's name, its single object made by checkSingleObj and taken as object 1.
        /// </summary>
        static csiObject calcolatore(string typename, string tag)
        {
            csiComponent c = new csiComponent("");
            // The assertion makes an unknown type name fail here, not later as a missing object.
            Assert.True(c.registerObject(typename, false));
            int ott = c.getCsiTypeByName(tag);
            // A non-positive type number is treated as a tag with no match.
            Assert.True(ott > 0);
            // Object 1 only exists after this call, so getObject below would find nothing without
            // it.
            c.checkSingleObj(ott);
            return c.getObject(ott, 1);
        }

        /// <summary>
        /// Sends ONRECALC with the changed input's name as the string argument; the assertion fails
        /// the test when ExecuteAction returns false.
        /// </summary>
        static void ricalcola(csiObject o, string name)
        {
            Assert.True(o.ExecuteAction(null, (int)CMD.ONRECALC, 0, 0, name));
        }

        /// <summary>Recalculates on the change of one input and reads a result back from the single object.</summary>
        static double ricalcola(csiObject o, string nome, string varname)
        {
            ricalcola(o, nome);
            // The result is read from object 1 of the same type, looked up through the owning
            // component rather than taken from o.
            return o.component.getObject(o.csiType(), 1).getVarD(varname);
        }

        static void modifica(csiObject o, string name, object value)
        {
            // The value is stored before the recalculation runs; in the other order the calculator
            // would work on the old value.
            o.setVar(name, value);
            ricalcola(o, name);
        }

        [Fact]
        public void Circular_pipe_half_full_depth_from_flow_by_Gauckler_Strickler()
        {
            csiObject o = calcolatore("csiVerIdrUniformePeloLiberoCirc", "VerIdrUniformePeloLiberoCirc");
            o.setVar("D", 1.0);
            o.setVar("Scabrezza", 80.0);
            o.setVar("Pendenza", 0.002);
            // half full: A = π/8, R = D/4, V = 80·R^(1/6)·√(R·i), surface width D
            double A = Math.PI / 8, V = 80 * Math.Pow(0.25, 1.0 / 6) * Math.Sqrt(0.25 * 0.002);
            // Q is built from the half-full geometry, so the calculator must solve back to a depth
            // of 0.5 m from the flow.
            o.setVar("Q", A * V);
            ricalcola(o, "Q");

            Assert.Equal(0.5, o.getVarD("Tirante"), 3);
            Assert.Equal(0.5, o.getVarD("Riempimento"), 3);
            Assert.Equal(A, o.getVarD("A"), 3);
            Assert.Equal(Math.PI / 2, o.getVarD("P"), 3);
            Assert.Equal(0.25, o.getVarD("R"), 3);
            Assert.Equal(V, o.getVarD("V"), 3);
            // The Froude number uses the hydraulic depth A/B with surface width B = D = 1 m.
            Assert.Equal(V / Math.Sqrt(9.81 * A / 1.0), o.getVarD("Froude"), 3);
        }

        [Fact]
        public void Rectangular_channel_flow_from_depth_by_Manning()
        {
            csiObject o = calcolatore("csiVerIdrUniformePeloLiberoRett", "VerIdrUniformePeloLiberoRett");
            o.setVar("B", 2.0);
            o.setVar("H", 1.0);
            // Formula and Dato are set before the depth; Dato = "Tirante" makes the depth the
            // given value and the flow the result.
            o.setVar("Formula", "Manning-Strickler");
            o.setVar("Scabrezza", 0.015);
            o.setVar("Pendenza", 0.001);
            o.setVar("Dato", "Tirante");
            o.setVar("Tirante", 0.5);
            ricalcola(o, "Tirante");

            // A = 1, P = 3, R = 1/3, V = R^(2/3)·√i/n = 1.01351, Fr = V/√(g·h)
            Assert.Equal(1.01351, o.getVarD("Q"), 4);
            Assert.Equal(1.01351, o.getVarD("V"), 4);
            Assert.Equal(3.0, o.getVarD("P"), 6);
            Assert.Equal(1.0 / 3, o.getVarD("R"), 6);
            Assert.Equal(0.5, o.getVarD("Riempimento"), 6);
            // 1.01351/√(9.81·0.5) = 1.01351/2.2147 = 0.45763.
            Assert.Equal(0.45763, o.getVarD("Froude"), 4);
        }

        [Fact]
        public void Trapezoidal_channel_flow_from_depth_by_Kutter()
        {
            csiObject o = calcolatore("csiVerIdrUniformePeloLiberoTrap", "VerIdrUniformePeloLiberoTrap");
            o.setVar("B", 1.0);
            o.setVar("H", 1.6);
            o.setVar("PendSponde", 1.5);
            o.setVar("Formula", "Chezy-Kutter");
            o.setVar("Scabrezza", 1.5);
            o.setVar("Pendenza", 0.0005);
            o.setVar("Dato", "Tirante");
            o.setVar("Tirante", 0.8);
            ricalcola(o, "Tirante");

            // A = (1+1.5·0.8)·0.8 = 1.76, P = 1+2·0.8·√3.25 = 3.88444, χ = 100√R/(1.5+√R) = 30.9748,
            // V = χ√(R·i) = 0.46621, surface 3.4 m
            Assert.Equal(1.76, o.getVarD("A"), 6);
            Assert.Equal(3.88444, o.getVarD("P"), 4);
            Assert.Equal(0.46621, o.getVarD("V"), 4);
            // Q = V·A with the A of 1.76 m² checked above.
            Assert.Equal(0.46621 * 1.76, o.getVarD("Q"), 4);
            // Riempimento is depth over channel height: 0.8/1.6.
            Assert.Equal(0.5, o.getVarD("Riempimento"), 6);
            // Hydraulic depth 1.76/3.4 = 0.5176 m; 0.46621/√(9.81·0.5176) = 0.2069.
            Assert.Equal(0.20689, o.getVarD("Froude"), 4);
        }

        [Fact]
        public void Pressure_pipe_head_loss_by_Darcy_Weisbach_Colebrook()
        {
            csiObject o = calcolatore("csiVerIdrPermanentePressioneCirc", "VerIdrPermanentePressioneCirc");
            // Diametro in mm, Q in l/s and Scabrezza in mm: 200 mm gives radius 0.1 m, 30 l/s
            // gives 0.03 m³/s, and 0.1/200 gives ε/D = 0.0005.
            o.setVar("Diametro", 200.0);
            o.setVar("Q", 30.0);
            o.setVar("Lunghezza", 500.0);
            o.setVar("Scabrezza", 0.1);
            ricalcola(o, "Q");

            // V = 0.03/(π·0.1²) = 0.95493 m/s, Re = 189095, λ = 0.018912 from Colebrook with ε/D = 0.0005
            Assert.Equal(0.95493, o.getVarD("V"), 5);
            // J = λ·V²/(2g·D) = 0.018912·0.91189/(2·9.81·0.2) = 0.0043949.
            Assert.Equal(0.0043949, o.getVarD("J"), 6);
            Assert.Equal(500 * 0.0043949, o.getVarD("DH"), 3);
        }

        [Fact]
        public void Pressure_pipe_closed_formulas_take_their_own_roughness()
        {
            // Diameter and flow stay fixed across the loop; only the formula and its coefficient
            // change.
            csiObject o = calcolatore("csiVerIdrPermanentePressioneCirc", "VerIdrPermanentePressioneCirc");
            o.setVar("Diametro", 200.0);
            o.setVar("Q", 30.0);
            // Hazen-Williams C 120, Gauckler-Strickler k 90, Chezy-Manning n 0.011
            foreach (Tuple<string, double, double> f in new[] { Tuple.Create("Hazen-Williams", 120.0, 0.0057731), Tuple.Create("Gauckler-Strickler", 90.0, 0.0061117), Tuple.Create("Chezy-Manning", 0.011, 0.0059901) })
            {
                o.setVar("Formula", f.Item1);
                // Each formula reads Scabrezza as its own coefficient, a C, a k or an n, so it is
                // reset on every pass.
                o.setVar("Scabrezza", f.Item2);
                // The recalculation names Formula as the changed input.
                ricalcola(o, "Formula");
                Assert.Equal(f.Item3, o.getVarD("J"), 6);
            }
        }

        [Fact]
        public void Basin_peak_flow_is_the_rational_formula_at_the_Giandotti_concentration_time()
        {
            csiCalcPortataBacino b = (csiCalcPortataBacino)calcolatore("csiCalcPortataBacino", "CalcPortataBacino");
            // The cast lets the inputs be set as typed properties instead of by name through
            // setVar.
            b.Superficie = 4; b.LunghezzaAsta = 2; b.Hmedia = 200; b.Hsezione = 100; b.a = 40; b.n = 0.5; b.Phi = 0.5;
            // tc = (4·√4 + 1.5·2)/(0.8·√100) = 1.375 h, i = 40·1.375^-0.5 = 34.112 mm/h, Q = 0.5·34.112·4/3.6
            Assert.Equal(18.951, ricalcola(b, "Phi", "Q"), 3);
            // The concentration time is in hours, as worked in the comment above.
            Assert.Equal(1.375, b.tc, 6);
            // h = i·tc = 34.112·1.375 = 46.904 mm.
            Assert.Equal(46.904, b.h, 3);
        }

        [Fact]
        public void Basin_concentration_time_follows_the_chosen_formula()
        {
            csiCalcPortataBacino b = (csiCalcPortataBacino)calcolatore("csiCalcPortataBacino", "CalcPortataBacino");
            // LunghezzaAsta is in km; Kirpich takes it as 1000 m and the time comes back in hours,
            // 23.45 min/60 = 0.39074.
            b.Superficie = 4; b.LunghezzaAsta = 1; b.Pendenza = 0.01;
            b.FormulaTc = "Kirpich";   // 0.0195·1000^0.77·0.01^-0.385 min
            Assert.Equal(0.39074, ricalcola(b, "FormulaTc", "tc"), 4);
            b.FormulaTc = "Pasini";    // 0.108·(4·1)^(1/3)/√0.01
            // 0.108·4^(1/3)/0.1 = 0.108·1.5874·10 = 1.7144.
            Assert.Equal(1.7144, ricalcola(b, "FormulaTc", "tc"), 4);
            b.FormulaTc = "Ventura";   // 0.1272·√(4/0.01)
            // 0.1272·√400 = 0.1272·20.
            Assert.Equal(2.544, ricalcola(b, "FormulaTc", "tc"), 6);
        }

        [Fact]
        public void Basin_with_a_mean_height_not_above_the_section_keeps_finite_results()
        {
            using (var s = new ProgramSession())
            {
                // Opens the calculator through the running program's menu, as a user would.
                s.Menu("0|CalcPortataBacino");
                Form editor = Application.OpenForms.Cast<Form>().Single(f => f.Text == "standard.CalcPortataBacino");
                PropertyGrid grid = ProgramSession.all(editor).OfType<PropertyGrid>().Single();
                // The object edited by the grid, taken from the shared resources component as
                // object 1 of its type.
                csiObject b = csiTaskManager.cmpResources.getObject(csiTaskManager.cmpResources.getCsiTypeByName("CalcPortataBacino"), 1);
                // A mean height below the section (90 vs 100) and one equal to it (100 vs 100)
                // both leave Giandotti's 0.8·√(Hmedia − Hsezione) without a positive value.
                foreach (string[] quote in new[] { new[] { "90", "100" }, new[] { "100", "100" } })
                {
                    ProgramSession.Type(grid, "Quota media", quote[0]);
                    ProgramSession.Type(grid, "Quota sezione", quote[1]);
                    // Confirms the typed text reached the object before its results are read.
                    Assert.Equal(double.Parse(quote[0]), b.getVarD("Hmedia"));
                    // Giandotti has no concentration time: no time, no rain, no flow
                    foreach (string result in new[] { "tc", "h", "i", "Q" })
                        Assert.Equal(0, b.getVarD(result));
                }
                // Raising the mean height back to 200 m shows the results recover after the zero
                // cases.
                ProgramSession.Type(grid, "Quota media", "200");
                Assert.True(b.getVarD("Q") > 0);
            }
        }

        [Fact]
        public void Invariance_volume_is_the_largest_rain_inflow_less_the_allowed_outflow()
        {
            csiCalcInvarianza v = (csiCalcInvarianza)calcolatore("csiCalcInvarianza", "CalcInvarianza");
            v.Superficie = 1; v.Phi = 1; v.a = 60; v.n = 0.5; v.ulim = 20;
            // V(t) = 600·√t − 72·t m³ (t in h) is largest at t = (72/300)^-2 = 17.36 h: V = 2500 − 1250 m³
            Assert.Equal(1250, ricalcola(v, "ulim", "W"), 6);
            Assert.Equal(17.3611, v.tw, 4);
            // The allowed outflow is ulim over the 1 ha surface: 20 l/s.
            Assert.Equal(20, v.Qu, 9);
            // The specific volume is W per hectare, equal to W here because Superficie is 1.
            Assert.Equal(1250, v.Wspec, 6);
        }

        [Fact]
        public void Lifting_station_volume_cycle_head_and_power()
        {
            csiCalcSollevamentoFogna s = (csiCalcSollevamentoFogna)calcolatore("csiCalcSollevamentoFogna", "CalcSollevamentoFogna");
            s.Qp = 20; s.z = 10; s.Qin = 5;
            s.Formula = "Gauckler-Strickler"; s.Scabrezza = 100; s.Diametro = 200; s.Lunghezza = 1000; s.Xi = 2; s.Hg = 10; s.Rendimento = 0.7;
            // V = 0.9·20/10 = 1.8 m³; cycle at 5 l/s: 1.8/0.005 + 1.8/0.015 = 480 s
            Assert.Equal(1.8, ricalcola(s, "Qp", "Vutile"), 9);
            // 4·1.8/0.020 = 360 s = 6 min.
            Assert.Equal(6, s.Tmin, 9);
            Assert.Equal(8, s.Tciclo, 9);
            // Starts per hour: 60/8 = 7.5.
            Assert.Equal(7.5, s.Avviamenti, 9);
            // V = 0.6366 m/s, J = V²/(100²·0.05^(4/3)) = 0.0022002, H = 10 + 2.2002 + 2·V²/2g
            Assert.Equal(2.20022, s.PerditeDistribuite, 5);
            // V²/2g = 0.40527/19.62 = 0.020656, twice that is 0.04131, and 10 + 2.20022 + 0.04131
            // = 12.24154 m.
            Assert.Equal(12.24154, s.Prevalenza, 5);
            Assert.Equal(3.43113, s.Potenza, 5);   // 9.81·0.02·H/0.7 kW
        }

        [Fact]
        public void A_flat_water_supply_is_sized_from_the_UNI_9182_loading_units()
        {
            csiObject o = calcolatore("csiCalcAddSan", "CalcAddSan");
            o.setVar("nLavabo", 1);
            o.setVar("nBidet", 1);
            o.setVar("nVasca", 1);
            o.setVar("nLavello", 1);
            // Only the last input triggers the recalculation; the four before it are stored
            // without one.
            modifica(o, "nVasoCassetta", 1);
            // Private use: 1 + 1 + 2 + 2 + 3 = 9 UC, flush-tank curve between 5 UC (0.59 l/s) and 10 UC (0.92 l/s).
            double q = 0.59 + 4.0 / 5 * (0.92 - 0.59);
            Assert.Equal(9, o.getVarD("UC"));
            Assert.Equal(q, o.getVarD("Q"), 9);
            // D = √(4Q/(π·1.5 m/s)), with Q converted from l/s to m³/s and D returned in mm.
            Assert.Equal(Math.Sqrt(4 * q / 1000 / (Math.PI * 1.5)) * 1000, o.getVarD("D"), 9);

            // A flush valve (6 UC) moves the supply onto the flush-valve curve: 15 UC between 1.70 and 2.21 l/s.
            modifica(o, "nVasoFlussometro", 1);
            Assert.Equal(15, o.getVarD("UC"));
            // 15 UC lies halfway along the flush-valve interval.
            Assert.Equal(1.70 + 0.5 * (2.21 - 1.70), o.getVarD("Q"), 9);
        }

        [Fact]
        public void Building_drains_follow_EN_12056_2_with_the_largest_fixture_as_floor()
        {
            csiObject o = calcolatore("csiCalcScarSan", "CalcScarSan");
            o.setVar("nLavabo", 1);
            o.setVar("nBidet", 1);
            o.setVar("nDoccia", 1);
            o.setVar("nLavello", 1);
            o.setVar("nLavatrice", 1);
            modifica(o, "nVaso6", 1);
            // One flat, dwelling use K = 0.5: ΣDU = 5.2, 0.5·√5.2 = 1.14 l/s is below the WC's 2.0 l/s.
            Assert.Equal(5.2, o.getVarD("DU"), 9);
            // Qww takes the larger of K·√ΣDU and the largest single fixture's 2.0 l/s.
            Assert.Equal(2.0, o.getVarD("Qww"), 9);
            Assert.Equal(80, o.getVarI("DNdiramazione"));
            Assert.Equal(80, o.getVarI("DNcolonna"));

            // Ten flats on one stack: 0.5·√52 = 3.61 l/s, beyond an unvented branch, DN 100 stack.
            foreach (string n in new[] { "nLavabo", "nBidet", "nDoccia", "nLavello", "nLavatrice" }) o.setVar(n, 10);
            // Ten of each fixture raises ΣDU to 52, so K·√ΣDU now exceeds the WC floor.
            modifica(o, "nVaso6", 10);
            Assert.Equal(0.5 * Math.Sqrt(52), o.getVarD("Qww"), 9);
            // A branch diameter of 0 is what the calculator gives when the flow is beyond an
            // unvented branch.
            Assert.Equal(0, o.getVarI("DNdiramazione"));
            Assert.Equal(100, o.getVarI("DNcolonna"));
        }

        [Fact]
        public void A_kerb_inlet_takes_the_weir_flow_of_its_opening()
        {
            csiObject o = calcolatore("csiCalcCaditoiaBoccaDiLupo", "CalcCaditoiaBoccaDiLupo");
            o.setVar("L", 1.0);
            modifica(o, "d", 0.08);
            // Weir flow 1.60·L·d^1.5 in m³/s, times 1000 for l/s.
            Assert.Equal(1.60 * 1.0 * Math.Pow(0.08, 1.5) * 1000, o.getVarD("Q"), 9);
        }

        [Fact]
        public void A_grate_inlet_works_as_a_weir_at_low_depth_and_as_an_orifice_at_high_depth()
        {
            // 0.5 x 0.5 m grate, 50 % open, free on all sides: P = 2 m, A = 0.125 m².
            csiObject o = calcolatore("csiCalcCaditoiaGriglia", "CalcCaditoiaGriglia");
            modifica(o, "d", 0.05);
            // At 5 cm the weir formula governs, with the 2 m perimeter.
            Assert.Equal(1.66 * 2 * Math.Pow(0.05, 1.5) * 1000, o.getVarD("Q"), 9);
            Assert.Equal("Stramazzo", o.getVarS("Funzionamento"));

            modifica(o, "d", 0.30);
            // At 30 cm the orifice formula 0.67·A·√(2g·d) governs, over the 0.125 m² open area.
            Assert.Equal(0.67 * 0.125 * Math.Sqrt(2 * 9.81 * 0.30) * 1000, o.getVarD("Q"), 9);
            Assert.Equal("Luce", o.getVarS("Funzionamento"));

            // Against the kerb the side along it is lost: P = 0.5 + 2·0.5 = 1.5 m.
            o.setVar("Cordolo", true);
            modifica(o, "d", 0.05);
            Assert.Equal(1.66 * 1.5 * Math.Pow(0.05, 1.5) * 1000, o.getVarD("Q"), 9);
        }

        [Fact]
        public void A_road_gutter_gives_flow_from_spread_and_spread_from_flow_by_Izzard()
        {
            // Sx = 2.5 %, S = 1 %, n = 0.016; 2 m of spread: y = 0.05 m.
            csiObject o = calcolatore("csiCalcCunettaStradaleTriangolare", "CalcCunettaStradaleTriangolare");
            // Spread T is the given value by default; y = T·Sx = 2·0.025 = 0.05 m.
            modifica(o, "T", 2.0);
            // Izzard: Q = 0.375/n·(1/Sx)·√S·y^(8/3), times 1000 for l/s.
            double q = 0.375 / 0.016 / 0.025 * Math.Sqrt(0.01) * Math.Pow(0.05, 8.0 / 3) * 1000;
            Assert.Equal(0.05, o.getVarD("y"), 9);
            Assert.Equal(q, o.getVarD("Q"), 9);
            // V = Q/A, with the triangular area A = T·y/2 and Q converted back to m³/s.
            Assert.Equal(q / 1000 / (2.0 * 0.05 / 2), o.getVarD("V"), 9);

            // Switching Dato to Portata makes the flow the input and the spread the result.
            o.setVar("Dato", "Portata");
            modifica(o, "Q", q / 2);
            // Q ∝ T^(8/3): half the flow, spread times 2^(-3/8).
            Assert.Equal(2.0 * Math.Pow(0.5, 3.0 / 8), o.getVarD("T"), 9);
        }
    }
}
