using selbeZa;
using Xunit;

namespace tests
{
    public class RisorseR2Tests
    {
        // As executeTool opens a calculator: the type registered by name (as the start does with application.xml's
        // RegisterObj), found by its objectName, its single object made and read back as object 1.
        static csiObject calcolatore(string typename, string nome)
        {
            csiComponent c = new csiComponent("");
            Assert.True(c.registerObject(typename, false));
            int ott = c.getCsiTypeByName(nome);
            Assert.True(ott > 0);
            c.checkSingleObj(ott);
            return c.getObject(ott, 1);
        }

        static double ricalcola(csiObject o, string nome, string varname)
        {
            Assert.True(o.ExecuteAction(null, (int)CMD.ONRECALC, 0, 0, nome));
            return o.component.getObject(o.csiType(), 1).getVarD(varname);
        }

        [Fact]
        public void Basin_peak_flow_is_the_rational_formula_at_the_Giandotti_concentration_time()
        {
            csiCalcPortataBacino b = (csiCalcPortataBacino)calcolatore("csiCalcPortataBacino", "CalcPortataBacino");
            b.Superficie = 4; b.LunghezzaAsta = 2; b.Hmedia = 200; b.Hsezione = 100; b.a = 40; b.n = 0.5; b.Phi = 0.5;
            // tc = (4·√4 + 1.5·2)/(0.8·√100) = 1.375 h, i = 40·1.375^-0.5 = 34.112 mm/h, Q = 0.5·34.112·4/3.6
            Assert.Equal(18.951, ricalcola(b, "Phi", "Q"), 3);
            Assert.Equal(1.375, b.tc, 6);
            Assert.Equal(46.904, b.h, 3);
        }

        [Fact]
        public void Basin_concentration_time_follows_the_chosen_formula()
        {
            csiCalcPortataBacino b = (csiCalcPortataBacino)calcolatore("csiCalcPortataBacino", "CalcPortataBacino");
            b.Superficie = 4; b.LunghezzaAsta = 1; b.Pendenza = 0.01;
            b.FormulaTc = "Kirpich";   // 0.0195·1000^0.77·0.01^-0.385 min
            Assert.Equal(0.39074, ricalcola(b, "FormulaTc", "tc"), 4);
            b.FormulaTc = "Pasini";    // 0.108·(4·1)^(1/3)/√0.01
            Assert.Equal(1.7144, ricalcola(b, "FormulaTc", "tc"), 4);
            b.FormulaTc = "Ventura";   // 0.1272·√(4/0.01)
            Assert.Equal(2.544, ricalcola(b, "FormulaTc", "tc"), 6);
        }

        [Fact]
        public void Invariance_volume_is_the_largest_rain_inflow_less_the_allowed_outflow()
        {
            csiCalcInvarianza v = (csiCalcInvarianza)calcolatore("csiCalcInvarianza", "CalcInvarianza");
            v.Superficie = 1; v.Phi = 1; v.a = 60; v.n = 0.5; v.ulim = 20;
            // V(t) = 600·√t − 72·t m³ (t in h) is largest at t = (72/300)^-2 = 17.36 h: V = 2500 − 1250 m³
            Assert.Equal(1250, ricalcola(v, "ulim", "W"), 6);
            Assert.Equal(17.3611, v.tw, 4);
            Assert.Equal(20, v.Qu, 9);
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
            Assert.Equal(6, s.Tmin, 9);
            Assert.Equal(8, s.Tciclo, 9);
            Assert.Equal(7.5, s.Avviamenti, 9);
            // V = 0.6366 m/s, J = V²/(100²·0.05^(4/3)) = 0.0022002, H = 10 + 2.2002 + 2·V²/2g
            Assert.Equal(2.20022, s.PerditeDistribuite, 5);
            Assert.Equal(12.24154, s.Prevalenza, 5);
            Assert.Equal(3.43113, s.Potenza, 5);   // 9.81·0.02·H/0.7 kW
        }

        [Fact]
        public void Lifting_station_Colebrook_friction_matches_the_Swamee_Jain_estimate()
        {
            csiCalcSollevamentoFogna s = (csiCalcSollevamentoFogna)calcolatore("csiCalcSollevamentoFogna", "CalcSollevamentoFogna");
            s.Qp = 20; s.Diametro = 200; s.Scabrezza = 0.1;
            // Re = 1.26e5, ε/D = 0.0005: Swamee-Jain λ = 0.01985, J = λ·V²/(2·g·D) = 0.00205
            Assert.Equal("Darcy-Weisbach-Colebrook", s.Formula);
            Assert.InRange(ricalcola(s, "Scabrezza", "J"), 0.00205 * 0.99, 0.00205 * 1.01);
        }
    }
}
