/*
 * Checks the structural and action calculations: a two-element beam solved by csiStruttura2D, the
 * NTC18 seismic spectra, return periods and wall coefficients, wind, snow and elementary permanent
 * loads, the GEO partial factors, and site parameters read from an external parasisma run.
 * NTC18.Sisma and SL keep their inputs and results in static members. Each test therefore sets
 * every input it relies on before calling calc or the factor functions, and reads the results
 * straight after.
 */
using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class FrameAndActionsTests
    {
        class Modello : csiComponent { public Modello(string path) : base(path) { } }

        [Fact]
        public void A_simply_supported_beam_is_solved_through_csiStruttura2D()
        {
            // 4 m steel beam (J = 8e-6 m4) on a hinge and a roller, 10 kN at midspan: v = PL^3/48EJ, M = PL/4, T = P/2.
            string dir = Path.Combine(Path.GetTempPath(), "struttura2d");
            // The model folder and its temp subfolder are created before the component is built on
            // that folder.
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
                // Nodes sit at x = 0, 2 and 4 m; node 2, at midspan, carries Fy = −10.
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
            // With L³ = 64 and E = 210e6 kN/m², the midspan deflection is 640 / 80640 ≈ 0.00794 m.
            // Signs are dropped, so only magnitudes are checked.
            Assert.Equal(10 * 64 / (48 * 210e6 * 8e-6), Math.Abs(c.getObject(3234, 2).getVarD("v")), 6);
            // Element 1's end 2 is at midspan: M = 10·4/4 = 10 and T = 10/2 = 5.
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

            // Soil C: Ss = 1.7 − 0.6·2.5·0.25 = 1.325, within its bounds; T1 leaves St at 1.
            Assert.Equal(1.325, NTC18.Sisma.Ss, 3);
            Assert.Equal(1.05 * Math.Pow(0.30, -0.33) * 0.30, NTC18.Sisma.Tc, 5);
            Assert.Equal(NTC18.Sisma.Tc / 3, NTC18.Sisma.Tb, 9);
            // Td = 4·0.25 + 1.6 = 2.6 s.
            Assert.Equal(2.6, NTC18.Sisma.Td, 9);
            double plateau = 0.25 * 9.81 * 1.325 * 2.5;
            // At T = 0 the spectrum equals ag·S. From Tb to Tc it holds the plateau, past Tc it
            // falls as Tc/T, and past Td as Tc·Td/T².
            Assert.Equal(0.25 * 9.81 * 1.325, NTC18.Sisma.Se(NTC18.SL.SLV, 0, 1), 5);
            Assert.Equal(plateau, NTC18.Sisma.Se(NTC18.SL.SLV, 0.3, 1), 5);
            Assert.Equal(plateau * NTC18.Sisma.Tc / 1.0, NTC18.Sisma.Se(NTC18.SL.SLV, 1.0, 1), 5);
            Assert.Equal(plateau * NTC18.Sisma.Tc * 2.6 / 9.0, NTC18.Sisma.Se(NTC18.SL.SLV, 3.0, 1), 5);

            // design spectrum: eta = 1/q, never below 0.2 ag at SLV; a damage state has no floor
            Assert.Equal(plateau / 4, NTC18.Sisma.Sd(NTC18.SL.SLV, 0.25, 2.5, 0.30, "T1", "C", 4, 0.3), 5);
            // At T = 4 the falling branch divided by q = 4 is below 0.2·ag, so at SLV the floor
            // applies.
            Assert.Equal(0.2 * 0.25 * 9.81, NTC18.Sisma.Sd(NTC18.SL.SLV, 0.25, 2.5, 0.30, "T1", "C", 4, 4.0), 5);
            Assert.True(NTC18.Sisma.Sd(NTC18.SL.SLD, 0.25, 2.5, 0.30, "T1", "C", 4, 4.0) < 0.2 * 0.25 * 9.81);

            // soil A on a ridge (T4): S = St = 1.4; soil D clamps Ss at 0.9 for strong shaking
            NTC18.Sisma.Sd(NTC18.SL.SLV, 0.1, 2.4, 0.3, "T4", "A", 1, 0.5);
            Assert.Equal(1.4, NTC18.Sisma.S, 9);
            NTC18.Sisma.Sd(NTC18.SL.SLV, 0.5, 2.5, 0.3, "T1", "D", 1, 0.5);
            // Soil D: 2.4 − 1.5·2.5·0.5 = 0.525, which is raised to the 0.9 floor.
            Assert.Equal(0.9, NTC18.Sisma.Ss, 9);
        }

        [Fact]
        public void Return_period_and_wall_coefficients_follow_the_limit_state()
        {
            double VR = 50 * NTC18.Sisma.getCu("Classe II");
            // VR = 50·1 for Classe II. Tr = −VR / ln(1 − PVR): 10 % at SLV gives about 475 years,
            // 63 % at SLD about 50.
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
            // Soil B: 1.4 − 0.4·2.5·0.2 = 1.2, at its upper bound; T2 gives St = 1.2, so S = 1.44.
            Assert.Equal(1.2 * 1.2, NTC18.Sisma.S, 9);
            // Kh = β·S·ag/g, and Kv is half of Kh.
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
            // Zone 3 starts from 27 m/s; at 200 m, below its a0 of 500 m, vb stays at 27.
            Assert.Equal(27, v.vb, 9);
            Assert.Equal(1.0, v.vref / v.vb, 2);
            // qb = ½·ρ·vref² with ρ = 1.25 kg/m³.
            Assert.Equal(0.5 * 1.25 * v.vref * v.vref, v.qb, 9);

            // Category III uses kr = 0.2, z0 = 0.1 m and ct = 1, so ln(10/0.1) = ln 100.
            double ce10 = 0.2 * 0.2 * Math.Log(100) * (7 + Math.Log(100));
            Assert.Equal(ce10, v.cev_z(10), 9);
            Assert.Equal(v.cev_z(5), v.cev_z(1), 9);                        // constant below zmin = 5 m
            // External pressure coefficients: +0.8 on the windward wall, −0.4 on the leeward wall.
            Assert.Equal(v.qb * ce10 * 0.8, v.peParetiSopraventoEdi_z(10), 9);
            Assert.Equal(v.qb * ce10 * -0.4, v.peParetiSottoventoEdi_z(10), 9);

            v.a_s = 750;                                                      // above a0 = 500 m: ca = 1 + 0.37·0.5
            v.Tr = 100;
            // A return period of 100 instead of 50 raises vref above vb.
            v.calc();
            Assert.Equal(27 * 1.185, v.vb, 9);
            Assert.True(v.vref > v.vb);
            Assert.Equal(8, NTC18.Vento.getZona("Friuli Venezia Giulia", "TS"));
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
            // Zone II above 200 m: 0.85·(1 + (500/481)²).
            double qsk = 0.85 * (1 + Math.Pow(500.0 / 481, 2));
            Assert.Equal(qsk, neve.qsk, 9);
            Assert.Equal(0.8 * 20 / 30 * qsk, neve.qs, 9);                   // mu1 falls linearly from 30° to 60°
            Assert.Equal(1.5, csiCalcAzioniNeve.getQsk("I - Alpina", 150));
            Assert.Equal(0, csiCalcAzioniNeve.getMu1(65));

            csiCaricoElementare.add(cmp, "pavimentazione", 0.4, "S1|G2");
            csiCaricoElementare.add(cmp, "intonaco", 0.285, "S1|G2");
            csiCaricoElementare.add(cmp, "massetto", 0.9, "S2|G2");
            // Loads are summed by link: 0.4 + 0.285 = 0.685, with the massetto on S2|G2 left out.
            Assert.Equal(0.685, csiCaricoElementare.calc(cmp, "S1|G2"), 9);
            // clearData removes only the rows whose Link matches, so S1|G2 drops to 0 while S2|G2
            // keeps 0.9.
            cmp.clearData(199, "Link", "S1|G2");
            Assert.Equal(0, csiCaricoElementare.calc(cmp, "S1|G2"));
            Assert.Equal(0.9, csiCaricoElementare.calc(cmp, "S2|G2"), 9);
        }

        [Fact]
        public void Partial_factors_of_the_GEO_combination_scale_actions_and_resistances()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            csiCombinazioneCaricoGEO g = new csiCombinazioneCaricoGEO(c);
            g.createDataRow();
            g.setDefault();
            c.addNewObject(g);
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)c.getObject(140, 1);

            // The defaults read back from the model are put into SL's shared state by these two
            // setters before any toEd or toRd call.
            SL.setGammaA(comb.G1_fav, comb.G1_sfav, 1, 1, 1, 1);
            SL.setGammaR(comb.TauBlk, comb.RibBlk, comb.QlimBlk);
            // Unfavourable permanent action: 100·1.3 = 130.
            Assert.Equal(130, SL.toEd(100, SL.tA.sfavorevole, SL.dA.permanente), 9);
            // Resistance factors from the defaults: 1.1 for sliding, 1.15 for overturning, 1.4 for
            // bearing.
            Assert.Equal(100 / 1.1, SL.toRd(100, SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento), 9);
            Assert.Equal(100 / 1.15, SL.toRd(100, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento), 9);
            Assert.Equal(100 / 1.4, SL.toRd(100, SL.tR.carico_limite), 9);
            Assert.Equal(1.3, comb.getParameters().Find(p => p.name == "G1_sfav").value);
        }

        [Fact]
        public void Site_parameters_come_from_a_parasisma_run_that_prints_more_than_a_pipe_holds_once_it_completes()
        {
            string script = Path.Combine(Path.GetTempPath(), "parasisma.sh");
            // The script prints the JSON, then 200000 spaces, then the closing brace. The output
            // parses only once complete and is larger than a pipe buffer holds, so it must be read
            // while the process runs.
            File.WriteAllText(script, "printf '{\"parameters\":[{\"ag\":0.05},{\"ag\":0.06},{\"ag\":0.15,\"Fo\":2.4},{\"ag\":0.2}]'\n"
                + "head -c 200000 /dev/zero | tr '\\0' ' '\nprintf '}'\n");

            System.Threading.Tasks.Task<int> run = csiTaskManager.RunProcessAsync(null, "sh", "\"" + script + "\"", "parasisma");

            // The 30-second wait turns a run that never finishes into a failed assert rather than
            // a hang; exit code 0 is then required.
            Assert.True(run.Wait(30000));
            Assert.Equal(0, run.Result);
            // Of the four printed entries, only the third, with ag 0.15, carries Fo, which is 2.4.
            Assert.Equal(2.4, spettri.getParameters(41.9, 12.5, "SLV").Fo);
        }
    }
}
