using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class RisorseR3Tests
    {
        /// <summary>
        /// The calculator as the Risorse tab opens it: registered by its application.xml type name,
        /// found by the menu tag's name, its single object made and taken at index 1.
        /// </summary>
        static csiObject calcolatore(string typename, string name)
        {
            csiComponent c = new csiComponent("");
            Assert.True(c.registerObject(typename, false));
            int ott = c.getCsiTypeByName(name);
            c.checkSingleObj(ott);
            return c.getObject(ott, 1);
        }

        static void modifica(csiObject o, string name, object value)
        {
            o.setVar(name, value);
            Assert.True(o.ExecuteAction(null, (int)CMD.ONRECALC, 0, 0, name));
        }

        [Fact]
        public void A_flat_water_supply_is_sized_from_the_UNI_9182_loading_units()
        {
            csiObject o = calcolatore("csiCalcAddSan", "CalcAddSan");
            o.setVar("nLavabo", 1);
            o.setVar("nBidet", 1);
            o.setVar("nVasca", 1);
            o.setVar("nLavello", 1);
            modifica(o, "nVasoCassetta", 1);
            // Private use: 1 + 1 + 2 + 2 + 3 = 9 UC, flush-tank curve between 5 UC (0.59 l/s) and 10 UC (0.92 l/s).
            double q = 0.59 + 4.0 / 5 * (0.92 - 0.59);
            Assert.Equal(9, o.getVarD("UC"));
            Assert.Equal(q, o.getVarD("Q"), 9);
            Assert.Equal(Math.Sqrt(4 * q / 1000 / (Math.PI * 1.5)) * 1000, o.getVarD("D"), 9);

            // A flush valve (6 UC) moves the supply onto the flush-valve curve: 15 UC between 1.70 and 2.21 l/s.
            modifica(o, "nVasoFlussometro", 1);
            Assert.Equal(15, o.getVarD("UC"));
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
            Assert.Equal(2.0, o.getVarD("Qww"), 9);
            Assert.Equal(80, o.getVarI("DNdiramazione"));
            Assert.Equal(80, o.getVarI("DNcolonna"));

            // Ten flats on one stack: 0.5·√52 = 3.61 l/s, beyond an unvented branch, DN 100 stack.
            foreach (string n in new[] { "nLavabo", "nBidet", "nDoccia", "nLavello", "nLavatrice" }) o.setVar(n, 10);
            modifica(o, "nVaso6", 10);
            Assert.Equal(0.5 * Math.Sqrt(52), o.getVarD("Qww"), 9);
            Assert.Equal(0, o.getVarI("DNdiramazione"));
            Assert.Equal(100, o.getVarI("DNcolonna"));
        }

        [Fact]
        public void A_kerb_inlet_takes_the_weir_flow_of_its_opening()
        {
            csiObject o = calcolatore("csiCalcCaditoiaBoccaDiLupo", "CalcCaditoiaBoccaDiLupo");
            o.setVar("L", 1.0);
            modifica(o, "d", 0.08);
            Assert.Equal(1.60 * 1.0 * Math.Pow(0.08, 1.5) * 1000, o.getVarD("Q"), 9);
        }

        [Fact]
        public void A_grate_inlet_works_as_a_weir_at_low_depth_and_as_an_orifice_at_high_depth()
        {
            // 0.5 x 0.5 m grate, 50 % open, free on all sides: P = 2 m, A = 0.125 m².
            csiObject o = calcolatore("csiCalcCaditoiaGriglia", "CalcCaditoiaGriglia");
            modifica(o, "d", 0.05);
            Assert.Equal(1.66 * 2 * Math.Pow(0.05, 1.5) * 1000, o.getVarD("Q"), 9);
            Assert.Equal("Stramazzo", o.getVarS("Funzionamento"));

            modifica(o, "d", 0.30);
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
            modifica(o, "T", 2.0);
            double q = 0.375 / 0.016 / 0.025 * Math.Sqrt(0.01) * Math.Pow(0.05, 8.0 / 3) * 1000;
            Assert.Equal(0.05, o.getVarD("y"), 9);
            Assert.Equal(q, o.getVarD("Q"), 9);
            Assert.Equal(q / 1000 / (2.0 * 0.05 / 2), o.getVarD("V"), 9);

            o.setVar("Dato", "Portata");
            modifica(o, "Q", q / 2);
            // Q ∝ T^(8/3): half the flow, spread times 2^(-3/8).
            Assert.Equal(2.0 * Math.Pow(0.5, 3.0 / 8), o.getVarD("T"), 9);
        }
    }
}
