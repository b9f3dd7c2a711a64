using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue7Tests
    {
        class Modello : csiComponent { public Modello(string path) : base(path) { } }

        [Fact]
        public void A_simply_supported_beam_is_solved_through_csiStruttura2D()
        {
            // 4 m steel beam (J = 8e-6 m4) on a hinge and a roller, 10 kN at midspan: v = PL^3/48EJ, M = PL/4, T = P/2.
            string dir = Path.Combine(Path.GetTempPath(), "struttura2d");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            Modello c = new Modello(dir);
            c.registerObject(new csiStruttura2D(c));
            c.registerObject(new csiNodoStruttura(c));
            c.registerObject(new csiAstaStruttura(c));
            string[] vincoli = { "110", "000", "010" };
            for (int i = 0; i < 3; i++)
            {
                csiNodoStruttura n = (csiNodoStruttura)c.getObject(3234, 0);
                n.createDataRow();
                n.Nome = (i + 1).ToString();
                n.setX(0, 2 * i);
                n.setY(0, 0);
                n.TipoDiVincolo = new Vincolo2D(vincoli[i]);
                if (i == 1) n.Fy = -10;
                c.addNewObject(n);
            }
            for (int i = 0; i < 2; i++)
            {
                csiAstaStruttura a = (csiAstaStruttura)c.getObject(3235, 0);
                a.createDataRow();
                a.Nome = (i + 1).ToString();
                a.Nodo1 = (i + 1).ToString();
                a.Nodo2 = (i + 2).ToString();
                a.J = 8e-6;
                a.Area = 1e-3;
                c.addNewObject(a);
            }
            csiStruttura2D s = (csiStruttura2D)c.getObject(3236, 0);
            s.createDataRow();
            c.addNewObject(s);

            s.calculate(0);
            Assert.Equal(10 * 64 / (48 * 210e6 * 8e-6), Math.Abs(c.getObject(3234, 2).getVarD("v")), 6);
            Assert.Equal(10, Math.Abs(c.getObject(3235, 1).getVarD("M2")), 6);
            Assert.Equal(5, Math.Abs(c.getObject(3235, 1).getVarD("T1")), 6);
        }

        [Fact]
        public void Seismic_spectrum_of_a_site_on_soil_C_follows_NTC18_3_2()
        {
            NTC18.Sisma.suolo = "C";
            NTC18.Sisma.topografia = "T1";
            NTC18.Sisma.ag = 0.25 * 9.81;
            NTC18.Sisma.Fo = 2.5;
            NTC18.Sisma.Tc_star = 0.30;
            NTC18.Sisma.beta = 1;
            NTC18.Sisma.eta = 1;
            NTC18.Sisma.calc();

            Assert.Equal(1.325, NTC18.Sisma.Ss, 3);
            Assert.Equal(1.05 * Math.Pow(0.30, -0.33) * 0.30, NTC18.Sisma.Tc, 5);
            Assert.Equal(NTC18.Sisma.Tc / 3, NTC18.Sisma.Tb, 9);
            Assert.Equal(2.6, NTC18.Sisma.Td, 9);
            double plateau = 0.25 * 9.81 * 1.325 * 2.5;
            Assert.Equal(0.25 * 9.81 * 1.325, NTC18.Sisma.Se(NTC18.SL.SLV, 0, 1), 5);
            Assert.Equal(plateau, NTC18.Sisma.Se(NTC18.SL.SLV, 0.3, 1), 5);
            Assert.Equal(plateau * NTC18.Sisma.Tc / 1.0, NTC18.Sisma.Se(NTC18.SL.SLV, 1.0, 1), 5);
            Assert.Equal(plateau * NTC18.Sisma.Tc * 2.6 / 9.0, NTC18.Sisma.Se(NTC18.SL.SLV, 3.0, 1), 5);

            // design spectrum: eta = 1/q, never below 0.2 ag at SLV; a damage state has no floor
            Assert.Equal(plateau / 4, NTC18.Sisma.Sd(NTC18.SL.SLV, 0.25, 2.5, 0.30, "T1", "C", 4, 0.3), 5);
            Assert.Equal(0.2 * 0.25 * 9.81, NTC18.Sisma.Sd(NTC18.SL.SLV, 0.25, 2.5, 0.30, "T1", "C", 4, 4.0), 5);
            Assert.True(NTC18.Sisma.Sd(NTC18.SL.SLD, 0.25, 2.5, 0.30, "T1", "C", 4, 4.0) < 0.2 * 0.25 * 9.81);

            // soil A on a ridge (T4): S = St = 1.4; soil D clamps Ss at 0.9 for strong shaking
            NTC18.Sisma.Sd(NTC18.SL.SLV, 0.1, 2.4, 0.3, "T4", "A", 1, 0.5);
            Assert.Equal(1.4, NTC18.Sisma.S, 9);
            NTC18.Sisma.Sd(NTC18.SL.SLV, 0.5, 2.5, 0.3, "T1", "D", 1, 0.5);
            Assert.Equal(0.9, NTC18.Sisma.Ss, 9);
        }

        [Fact]
        public void Return_period_and_wall_coefficients_follow_the_limit_state()
        {
            double VR = 50 * NTC18.Sisma.getCu("Classe II");
            Assert.Equal(475, NTC18.Sisma.getTr(VR, NTC18.Sisma.getVPr("SLV")), 0);
            Assert.Equal(50, NTC18.Sisma.getTr(VR, NTC18.Sisma.getVPr("SLD")), 0);
            Assert.Equal(1.5, NTC18.Sisma.getCu("Classe III"));

            NTC18.Sisma.suolo = "B";
            NTC18.Sisma.topografia = "T2";
            NTC18.Sisma.ag = 0.2 * 9.81;
            NTC18.Sisma.Fo = 2.5;
            NTC18.Sisma.Tc_star = 0.3;
            NTC18.Sisma.beta = 0.38;
            NTC18.Sisma.calc();
            Assert.Equal(1.2 * 1.2, NTC18.Sisma.S, 9);
            Assert.Equal(0.38 * 1.44 * 0.2, NTC18.Sisma.Kh, 9);
            Assert.Equal(NTC18.Sisma.Kh / 2, NTC18.Sisma.Kv, 9);
        }

        [Fact]
        public void Wind_pressure_on_a_building_follows_NTC18_3_3()
        {
            NTC18.Vento v = new NTC18.Vento();
            v.zona = NTC18.Vento.getZona("Toscana", "FI");
            v.Tr = 50;
            v.a_s = 200;
            v.cat_Esp = 3;                                                    // category III, third of the list
            v.calc();
            Assert.Equal(3, v.zona);
            Assert.Equal(27, v.vb, 9);
            Assert.Equal(1.0, v.vref / v.vb, 2);
            Assert.Equal(0.5 * 1.25 * v.vref * v.vref, v.qb, 9);

            double ce10 = 0.2 * 0.2 * Math.Log(100) * (7 + Math.Log(100));
            Assert.Equal(ce10, v.cev_z(10), 9);
            Assert.Equal(v.cev_z(5), v.cev_z(1), 9);                        // constant below zmin = 5 m
            Assert.Equal(v.qb * ce10 * 0.8, v.peParetiSopraventoEdi_z(10), 9);
            Assert.Equal(v.qb * ce10 * -0.4, v.peParetiSottoventoEdi_z(10), 9);

            v.a_s = 750;                                                      // above a0 = 500 m: ca = 1 + 0.37·0.5
            v.Tr = 100;
            v.calc();
            Assert.Equal(27 * 1.185, v.vb, 9);
            Assert.True(v.vref > v.vb);
            Assert.Equal(8, NTC18.Vento.getZona("Friuli Venezia Giulia", "TS"));
        }

        [Fact]
        public void The_code_tables_a_project_edits_round_trip_through_their_stored_text()
        {
            System.Data.DataTable psi = NTC08.getTableTab2_5_I("");
            Assert.Equal(12, psi.Rows.Count);
            Assert.Equal(0.6, (double)psi.Rows[2]["psi2"]);                 // crowded rooms
            Assert.Equal(0.2, (double)psi.Rows[8]["psi1"]);                 // wind

            psi.Rows[0]["psi0"] = 0.75;
            string stored = NTC08.getDataTab2_5_I(psi);
            Assert.Equal(0.75, (double)NTC08.getTableTab2_5_I(stored).Rows[0]["psi0"]);

            System.Data.DataTable gamma = NTC08.getTableTab2_6_I("");
            Assert.Equal(1.3, (double)gamma.Rows[1]["A1"]);                  // G1 unfavourable, STR
            Assert.Equal(6, NTC08.getTableTab2_6_I(NTC08.getDataTab2_6_I(gamma)).Rows.Count);
            Assert.Null(NTC08.getTableTab2_6_I("solo|due"));
        }

        [Fact]
        public void Snow_on_a_roof_and_the_permanent_loads_of_a_slab_are_computed_through_their_objects()
        {
            csiComponent cmp = new csiComponent("");
            cmp.registerObject(new csiCalcAzioniNeve(cmp));
            cmp.registerObject(new csiCaricoElementare(cmp));

            csiCalcAzioniNeve neve = new csiCalcAzioniNeve(cmp);
            neve.createDataRow();
            neve.setDefault();
            neve.Zona = "II";
            neve.Altitudine = 500;
            neve.alfa = 40;
            Assert.True(neve.recalc("alfa"));
            double qsk = 0.85 * (1 + Math.Pow(500.0 / 481, 2));
            Assert.Equal(qsk, neve.qsk, 9);
            Assert.Equal(0.8 * 20 / 30 * qsk, neve.qs, 9);                   // mu1 falls linearly from 30° to 60°
            Assert.Equal(1.5, csiCalcAzioniNeve.getQsk("I - Alpina", 150));
            Assert.Equal(0, csiCalcAzioniNeve.getMu1(65));

            csiCaricoElementare.add(cmp, "pavimentazione", 0.4, "S1|G2");
            csiCaricoElementare.add(cmp, "intonaco", 0.285, "S1|G2");
            csiCaricoElementare.add(cmp, "massetto", 0.9, "S2|G2");
            Assert.Equal(0.685, csiCaricoElementare.calc(cmp, "S1|G2"), 9);
            cmp.clearData(199, "Link", "S1|G2");
            Assert.Equal(0, csiCaricoElementare.calc(cmp, "S1|G2"));
            Assert.Equal(0.9, csiCaricoElementare.calc(cmp, "S2|G2"), 9);
        }

        static double area(point3D[] p)
        {
            double a = 0;
            for (int i = 0; i < p.Length; i++) a += p[i].x * p[(i + 1) % p.Length].y - p[(i + 1) % p.Length].x * p[i].y;
            return Math.Abs(a) / 2;
        }

        [Fact]
        public void A_hip_roof_over_a_floor_is_four_pitches_meeting_on_the_ridge()
        {
            csiComponent cmp = new csiComponent("");
            cmp.registerObject(new csiMassettoPendenza(cmp));
            csiPiano p = new csiPiano(cmp);
            p.createDataRow();
            p.setVar("Nome", "P1");
            point3D[] rect = { new point3D(0, 0), new point3D(10, 0), new point3D(10, 6), new point3D(0, 6) };

            var falde = csiProgettoCopertura.generaTetto4Falde(cmp, p, rect, 30, 0.2, 6);
            Assert.Equal(4, falde.Count);
            Assert.Equal(60, falde.ConvertAll(f => area(f.loadCoords(0))).Sum(), 9);
            Assert.Equal(9, area(falde[2].loadCoords(0)), 9);                 // end triangle: 6 x 3 / 2
            Assert.Equal("P1", falde[0].getVarS("Piano"));
            Assert.Equal(30, falde[0].getVarD("pendenza"));

            Assert.Equal(6, csiProgettoCopertura.generaMassetti(cmp, p, rect, 3, 2).Count);
            Assert.Equal(10, cmp.getDataCount(7018));
        }

        [Fact]
        public void Partial_factors_turn_actions_and_resistances_into_design_values()
        {
            SL.setGammaA(1.0, 1.3, 0.8, 1.5, 0, 1.5);
            SL.setGammaR(1.1, 1.15, 1.4);
            Assert.Equal(130, SL.toEd(100, SL.tA.sfavorevole, SL.dA.permanente), 9);
            Assert.Equal(100 / 1.15, SL.toRd(100, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento), 9);
            Assert.Equal(100 / 1.4, SL.toRd(100, SL.tR.carico_limite), 9);
        }

        [Fact]
        public void A_footing_is_checked_through_its_calculation_object()
        {
            csiCalcPlinto p = new csiCalcPlinto(new csiComponent(""));
            p.createDataRow();
            p.init();
            p.Lpil = 40; p.H = 60; p.Ng = 8000; p.sigma_acc = 200;
            p.Nferri1 = 8; p.Dferri1 = 14; p.Nferri2 = 4; p.Dferri2 = 10;
            Assert.True(p.recalc("H"));

            Assert.Equal("OK", p.Verifica1);          // 60 cm > 2/3 of the 80 cm overhang
            Assert.Equal(4.0, p.SupBase, 9);
            Assert.Equal(4000, p.Pp, 9);
            Assert.Equal(12000, p.N, 9);
            Assert.Equal("OK", p.Verifica3);          // 12000 / (200·200) = 0.3 daN/cm² < 3
            Assert.Equal(12000.0 / 8 * 160 / 57, p.T, 5);
            Assert.Equal("I ferri principali sono insufficienti", p.Verifica4);   // 12.3 cm² < T / 200 = 21.1 cm²
            Assert.Equal("OK", p.Verifica5);
        }

        static void piano(csiComponent c, string nome, double quota, double sup)
        {
            csiPiano p = new csiPiano(c);
            p.createDataRow();
            p.setVar("Nome", nome);
            p.setVar("quota_pc", quota);
            p.setVar("Edificio", "E1");
            p.setVar("Sup", sup);
            c.addNewObject(p);
        }

        [Fact]
        public void Floors_are_found_summed_and_removed_by_field_value()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiPiano(c));
            piano(c, "P1", 3.0, 100);
            piano(c, "PT", 0.0, 120);
            piano(c, "P1b", 3.0, 30);

            Assert.Equal(new double[] { 0.0, 3.0 }, c.getQuotePiani());
            Assert.Equal(2, c.getObjects(400, "quota_pc", "3").Length);
            Assert.Single(c.getObjects(400, "Nome", "PT", "Edificio", "E1", true));
            Assert.Equal(new double[] { 3, 250 }, c.getStatisticData2(400, "Sup").Take(2));
            Assert.Equal(new double[] { 2, 130 }, c.getStatisticData2(400, "Sup", "quota_pc", "3").Take(2));

            Assert.Equal(2, c.removeObjects(400, "quota_pc", "3"));
            Assert.Equal(1, c.getDataCount(400));
            Assert.Equal("PT", c.getObject(400, 1).getVarS("Nome"));
            Assert.Equal(1, c.getObject(400, 1).getVarI("ID"));
        }

        [Fact]
        public void A_compartment_fire_load_sums_its_materials_and_takes_the_DM2007_factors()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiMaterialeAntincendio(c));
            c.registerObject(new csiCompartimentoAntincendio(c));
            csiMaterialeAntincendio m = new csiMaterialeAntincendio(c);
            m.createDataRow();
            m.Compartimento = "C1";
            m.setVar("Qta", 3000.0);
            m.PCI = 17.5;
            c.addNewObject(m);
            csiCompartimentoAntincendio k = new csiCompartimentoAntincendio(c);
            k.createDataRow();
            k.Nome = "C1";
            k.Superficie = 200;
            k.ClasseRischio = "II";
            k.S7 = true;
            c.addNewObject(k);

            k.recalc("");
            Assert.Equal(262.5, k.getVarD("Qf"), 6);
            Assert.Equal(223.125, k.getVarD("Qfd"), 6);
            Assert.Equal(20, k.getClasseResistenza());
        }

        [Fact]
        public void A_masonry_pier_is_checked_in_plane_for_rocking_and_diagonal_shear()
        {
            EdiMur.TipoMuratura mur = new EdiMur.TipoMuratura("M1", 0, 18, 2.4, 0.06, 1500, 500);
            EdiMur.SettoMurario s = new EdiMur.SettoMurario(0, 2, 0.3);
            s.h = s.h1 = s.h2 = 3;
            s.Nt[1] = 100;
            s.V[1] = 40;
            EdiMur.verificaSettoNelPiano(EdiMur.combinazione.sismica_SLV, ref s, mur, 2);

            Assert.Equal(32.4, s.Pp[1], 6);
            Assert.Equal(132.4, s.Ned[0], 6);
            Assert.Equal(60, s.Med[0], 6);
            double sigma0 = 132.4 / 0.6, fd = 1200;
            double Mu = 4 * 0.3 * sigma0 / 2 * (1 - sigma0 / (0.85 * fd));
            Assert.Equal(Mu, s.Mu[0], 6);
            double Vtaglio = 0.6 * 1.5 * 30 / 1.5 * Math.Sqrt(1 + sigma0 / 45);
            Assert.Equal(Math.Min(Vtaglio, 2 * Mu / 3), s.Vt[0], 6);
            Assert.Equal(Math.Max(60 / Mu, 40 / Vtaglio), s.TSF[0], 6);
            Assert.Equal(s.TSF[0] <= 1 ? "Verificato" : "Non verificato", s.verifiche[0]);
            double I = 0.3 * 8 / 12.0;
            Assert.Equal(0.03, s.fvd, 9);
            Assert.Equal(1 / (27 / (12 * 1500000 * I) + 1.2 * 3 / (500000 * 0.6)), s.Kx, 6);

            double x = 0, y = 0;
            EdiMur.TrasformaCoordinate(1, 1, Math.PI / 2, 2, 0, ref x, ref y);
            Assert.Equal(1, x, 9);
            Assert.Equal(3, y, 9);
        }

        class Linea : csiObject
        {
            public Linea(csiComponent c) : base(c, 0) { }
        }

        [Fact]
        public void A_multiline_gives_point_direction_and_progressive_along_its_sides()
        {
            csiComponent c = new csiComponent("");
            Linea l = new Linea(c);
            l.saveCoords(0, new point3D[] { new point3D(0, 0), new point3D(4, 0), new point3D(4, 3) });

            point3D p = csiRappresentazioneMultiLinea.getPointByProg(l, 5, false);
            Assert.Equal(4, p.x, 9);
            Assert.Equal(1, p.y, 9);
            Assert.Equal(90, csiRappresentazioneMultiLinea.getTangenteByProg(l, 5, false).incl, 9);
            Assert.Equal(0, csiRappresentazioneMultiLinea.getTangenteByProg(l, 1, false).incl, 9);
            Assert.Equal(3, csiRappresentazioneMultiLinea.getPointByProg(l, 99).y, 9);
            Assert.Equal(6, csiRappresentazioneMultiLinea.getProgByPoint(l, null, 5, 2, true), 9);
            Assert.Equal(new double[] { 7, 3.5, 0, 0 }, csiRappresentazioneMultiLinea.calcGeometry(l.loadCoords(0)));
        }
    }
}
