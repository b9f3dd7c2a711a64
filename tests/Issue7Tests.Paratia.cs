using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue7ParatiaTests
    {
        // The soil csiProgettoParatia gives the engine: 2 t/m³, φ = 30°, wall friction 20° uphill (Coulomb ka) and none downhill (Rankine kp).
        static readonly double ka = new Paratia.StratoTerreno(50, 2, 0, 30, 20, 0).ka();
        const double kp = 3;

        /// <summary>A wall holding 3 m, set up as csiProgettoParatia sets it up, one rotation check at unit factors (mode 0 sizes it).</summary>
        static Paratia paratia(int mode, int tipo, string analisi)
        {
            Paratia p = new Paratia(true);
            p.init(true);
            p.StratiMonte.Add(new Paratia.StratoTerreno(50, 2, 0, 30, 20, 0));
            p.StratiValle.Add(new Paratia.StratoTerreno(50, 2, 0, 30, 0, 3));
            p.FTipo = tipo;
            p.FSezione = 0;
            p.FH = 0; p.Ft = mode == 0 ? 20 : 0; p.Fa = mode == 0 ? 1 : 0;
            p.FDH = 3; p.FPeso = 1; p.FCs = 1; p.Fspessore = 0.5; p.FLunghezza = 10;
            csiParameter.ParametersList f = new csiParameter.ParametersList("A2");
            f.set("G1_sfav", 1); f.set("RibBlk", 1);
            csiParameter.ParametersList s = new csiParameter.ParametersList("Sisma");
            s.set("Kh_Rib", 0.114); s.set("Kv_Rib", 0.057); s.set("Kh_SLV", 0.076);
            p.addCombinazione("C1", "ribaltamento", analisi, f, s);
            return p;
        }

        [Fact]
        public void A_cantilever_wall_is_sized_by_Blum_moment_equilibrium_about_its_toe()
        {
            Paratia p = paratia(0, 0, "statica");
            p.calculate();

            // ka·(H+d)³ = kp·d³ about the toe, embedment increased by 20 %
            double d = 3 / (Math.Pow(kp / ka, 1.0 / 3) - 1);
            Assert.Equal(3 + 1.2 * d, p.FH, 1);
            csiParameter.ParametersList r = p.getParametersCombinazione("C1");
            double t = p.FH - 3;
            Assert.Equal(kp * t * t * t / (ka * Math.Pow(p.FH, 3)), r.get("krr", 0), 3);
            Assert.Equal(ka * 2 * p.FH * p.FH / 2, r.get("SpintaA_H", 0), 2);
            Assert.Equal(2.5 * 0.5 * p.FH, r.get("Gp", 0), 2);
        }

        [Fact]
        public void A_given_wall_is_verified_with_the_seismic_increment_of_its_check()
        {
            Paratia p = paratia(1, 0, "statica");
            p.FH = 8;
            p.verifica();
            csiParameter.ParametersList r = p.getParametersCombinazione("C1");
            Assert.Equal(kp * 125 / (ka * 512), r.get("krr", 0), 3);
            Assert.Equal(kp * 2 * 125 / 6, r.get("Rd", 0), 2);
            Assert.Equal(ka * 2 * 512 / 6, r.get("Ed", 0), 2);

            // the rotation check takes its own kh, kv: Mononobe-Okabe increment (kAE·(1+kv) - ka)·γH²/2
            p = paratia(1, 0, "sismica+");
            p.FH = 8;
            p.verifica();
            r = p.getParametersCombinazione("C1");
            double kae = new Paratia.StratoTerreno(50, 2, 0, 30, 20, 0).kas(0.114, 0.057);
            Assert.Equal(kae, r.get("ksisma", 0), 6);
            Assert.Equal((kae * 1.057 - ka) * 2 * 64 / 2, r.get("SpintaS_H", 0), 2);
            Assert.Equal(0.114 * 2.5 * 0.5 * 8, r.get("InerziaGmH", 0), 6);
        }

        [Fact]
        public void An_anchored_wall_is_sized_by_equilibrium_about_its_anchor()
        {
            // anchor 1 m below the head: free earth support
            Paratia p = paratia(0, 1, "statica");
            p.calculate();

            double d = (p.FH - 3) / 1.2, H = 3 + d, a = 1;
            double Mrib = ka * (H * H * H / 3 - a * H * H / 2), Mstab = kp * (d * d * d / 3 + (3 - a) * d * d / 2);
            Assert.InRange(Mstab / Mrib, 0.99, 1.01);
            Assert.True(d < 3 / (Math.Pow(kp / ka, 1.0 / 3) - 1));
        }

        [Fact]
        public void Thrust_coefficients_follow_Coulomb_Rankine_and_Mononobe_Okabe()
        {
            Paratia.StratoTerreno s = new Paratia.StratoTerreno(10, 2, 0, 30, 0, 0);
            Assert.Equal(1.0 / 3, s.ka(), 9);
            Assert.Equal(3, s.kp(), 9);
            Assert.Equal(0.297, ka, 3);
            Assert.Equal(s.ka(), s.kas(0, 0), 9);
            Assert.Equal(0.473, s.kas(0.2, 0), 3);
        }
    }
}
