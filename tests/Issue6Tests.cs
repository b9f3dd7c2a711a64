using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue6Tests
    {
        [Fact]
        public void Hydrostatic_thrust_on_fittings_follows_p_times_area()
        {
            double A = Math.PI * 0.5 * 0.5 / 4;
            Assert.Equal(1000 * A, BloccoAncoraggio.calcSpintaDiramazione(500, 10), 6);
            Assert.Equal(1000 * (A - Math.PI * 0.3 * 0.3 / 4), BloccoAncoraggio.calcSpintaCambioDiametro(500, 300, 10), 6);
            Assert.Equal(2 * 1000 * A * Math.Sin(Math.PI / 4), BloccoAncoraggio.calcSpintaCurvaPlanimetrica(500, 10, 90), 6);
            Assert.Equal(0, BloccoAncoraggio.calcSpintaCurvaPlanimetrica(500, 10, 0), 9);
        }

        [Fact]
        public void A_gas_pipe_faster_than_the_plant_limit_fails_its_hydraulic_check()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiImpiantoGas(c));
            c.registerObject(new csiCondottaGas(c));
            c.checkSingleObj(csiType_Irrigo.csiImpiantoGas);
            ((csiImpiantoGas)c.getObject(csiType_Irrigo.csiImpiantoGas, 1)).Vmax = 15;
            csiCondottaGas p = csiCondottaGas.add(c, "G1", new[] { new point3D(0, 0), new point3D(30, 40) });

            p.setVar("V", 16.0);
            Assert.Equal("Velocità troppo alta >15", p.getVerificaIdraulica(0).status);
            p.setVar("V", 10.0);
            Assert.Equal("Verifica soddisfatta", p.getVerificaIdraulica(0).status);
            Assert.Equal("Verifica soddisfatta", c.getObject(188, 1).getVarS("VerificaIdraulica"));
        }

        [Fact]
        public void A_small_pressure_network_is_written_as_an_EPANET_input_through_its_model()
        {
            string dir = Path.Combine(Path.GetTempPath(), "retepressione");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiRetiPressione c = new csiRetiPressione(dir);
            c.registerObjects();
            c.checkSingleObj(5075);
            csiRPRete rete = (csiRPRete)c.getObject(5075, 1);
            csiRPNodo s = csiRPNodo.add(c, "S", 0, 0, "", "", 120, 0, "", 0);
            s.Tipo = "sorgente";
            s.setVar("Ht", 130.0);
            csiRPNodo.add(c, "N1", 100, 0, "", "", 100, 2.5, "", 0);
            csiRPTratto.add(c, "T1", "S", "N1");

            string[] inp = rete.makeModelEPANET().getAsInpFile();
            string text = string.Join("\n", inp);
            Assert.Contains("[JUNCTIONS]", text);
            Assert.Contains("[RESERVOIRS]", text);
            Assert.Contains("[PIPES]", text);
            Assert.Contains(inp, l => l.Trim().StartsWith("N1") && l.Contains("100") && l.Contains("2.5"));
            Assert.Contains(inp, l => l.Trim().StartsWith("T1") && l.Contains("S") && l.Contains("N1"));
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

            SL.setGammaA(comb.G1_fav, comb.G1_sfav, 1, 1, 1, 1);
            SL.setGammaR(comb.TauBlk, comb.RibBlk, comb.QlimBlk);
            Assert.Equal(130, SL.toEd(100, SL.tA.sfavorevole, SL.dA.permanente), 9);
            Assert.Equal(100 / 1.1, SL.toRd(100, SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento), 9);
            Assert.Equal(100 / 1.15, SL.toRd(100, SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento), 9);
            Assert.Equal(100 / 1.4, SL.toRd(100, SL.tR.carico_limite), 9);
            Assert.Equal(1.3, comb.getParameters().Find(p => p.name == "G1_sfav").value);
        }

        [Fact]
        public void Bearing_capacity_uses_the_Brinch_Hansen_factors_and_fails_on_a_too_inclined_load()
        {
            // Strip-like check with phi = 30°: Nq = 18.40, Nc = 30.14, Ngamma = 22.40.
            double phi = 30 * Math.PI / 180;
            double q = Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 0, phi, 0, 1000, 1);
            Assert.Equal(0.5 * 18 * 1 * 22.40 * (1 - 0.4 / 1000) / 1000, q, 4);
            // Undrained clay at the surface of a long footing: c * (pi + 2).
            Assert.Equal(50 * (Math.PI + 2) * (1 + 0.001 / (Math.PI + 2)) / 1000, Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 0, 0, 50, 1, 1000), 6);
            // Deeper and wider blocks bear more; an inclined load bears less.
            double q1 = Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 1.5, phi, 0, 2, 2);
            Assert.True(q1 > Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 1.0, phi, 0, 2, 2));
            double qi = Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1.5, phi, 0, 2, 2, 100, 20);
            Assert.True(qi > 0 && qi < q1);
            Assert.Equal(-1, Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1.5, phi, 0, 2, 2, 100, 120));
        }
        [Fact]
        public void A_small_pressure_network_writes_an_inp_that_reads_back()
        {
            EPANET net = new EPANET();
            net.title = "Rete";
            net.options.DURATION = "0:00";
            net.addReservoir("S1", 120, "", "Nodo.S1");
            net.addJunction("N1", 80, 2.5, "P1", "Nodo.N1");
            net.addCoord("N1", 10, 20);
            net.addPipe("T1", "S1", "N1", 500, 150, 130, 0, "", "Tratto.T1");
            net.addVertex("T1", 5, 10);
            net.addPattern("P1", 1, 0.8, 1.2, 0, 0, 0);
            net.addEmitter("N1", 0.5);
            string[] inp = net.getAsInpFile();

            Assert.Contains("N1\t80\t2.5\tP1\t;", inp);
            Assert.Contains("T1\tS1\tN1\t500\t150\t130\t0\tOpen\t;", inp);
            Assert.Contains("Duration\t0:00", inp);
            Assert.Equal("[END]", inp.Last());
            Assert.Null(net.addJunction("N1", 0, 0, "", ""));

            EPANET back = new EPANET();
            back.import(inp);
            Assert.Equal("Rete", back.title);
            Assert.Equal(2.5, back.findJunction("N1").BaseDemand);
            Assert.True(back.findJunction("N1").hasCoord);
            Assert.Equal(150, back.findPipe("T1").Diameter);
            Assert.Equal(new double[] { 1, 0.8, 1.2, 0, 0, 0 }, back.patterns[0].Multipliers);
            Assert.Equal(0.5, back.emitters[0].FlowCoefficient);
            Assert.Single(back.vertices);
            Assert.Equal("Nodo.N1", net.nodeNames["N1"]);
        }

        [Fact]
        public void US_units_convert_to_SI()
        {
            EPANET net = new EPANET();
            net.options.UNITS = "GPM";
            Assert.Equal(30.48, net.ToSI_L(100), 9);
            Assert.Equal(254, net.ToSI_Diameter(10), 9);
            Assert.Equal(6.30902, net.ToLps(100), 5);
            net.options.UNITS = "LPS";
            Assert.Equal(100, net.ToSI_L(100));
        }

        [Fact]
        public void The_binary_results_give_node_and_link_values_per_period()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int[] prolog = { 516114521, 20012, 2, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 3600, 3600 };
            foreach (int i in prolog) w.Write(i);
            w.Write(new byte[3 * 80 + 2 * 260 + 2 * 32]);
            foreach (string id in new[] { "S1", "N1", "T1" }) { byte[] b = new byte[32]; System.Text.Encoding.ASCII.GetBytes(id).CopyTo(b, 0); w.Write(b); }
            w.Write(new byte[4 * (3 * 1 + 2 * 1 + 2 + 2 * 1)]);
            w.Write(0f);
            for (int p = 0; p < 2; p++)
            {
                foreach (float v in new float[] { -2.5f, 2.5f, 120, 110, 0, 30, 0, 0 }) w.Write(v);
                foreach (float v in new float[] { 2.5f, 0.14f + p, 10, 0, 3, 0, 0, 0.02f }) w.Write(v);
            }
            w.Write(new byte[16]); w.Write(2); w.Write(0); w.Write(516114521);
            ms.Position = 0;

            EPANET net = new EPANET();
            Assert.Equal(0, net.loadOutput(ms, false));
            Assert.Equal(2, net.Nperiods);
            Assert.Equal(3600, net.RepStep);
            Assert.Equal(new[] { "S1", "N1" }, net.nodeNamesResults);
            Assert.Equal("T1", net.linkNamesResults[0]);
            Assert.Equal(30, net.nodesResultData[1, 1, 2]);
            Assert.Equal(1.14, net.linksResultData[1, 0, 1], 5);
            Assert.Equal(10, net.linksResultData[0, 0, 2]);
            Assert.Equal(10, new EPANET().loadOutput(new MemoryStream(new byte[100]), false));
        }
        [Fact]
        public void Roughness_is_checked_against_the_range_of_the_head_loss_formula()
        {
            Assert.Equal("", AcqNet.checkScabrezza("H-W", 130));
            Assert.NotEqual("", AcqNet.checkScabrezza("H-W", 0.1));
            Assert.Equal("", AcqNet.checkScabrezza("D-W", 0.1));
            Assert.NotEqual("", AcqNet.checkScabrezza("D-W", 130));
            Assert.Equal("", AcqNet.checkScabrezza("C-M", 0.012));
        }

        [Fact]
        public void Curves_and_patterns_read_their_values_from_text()
        {
            CurveTabCollection c = new CurveTabCollection("0;50;10,5;45;20;30", ';');
            Assert.Equal(3, c.Count);
            Assert.Equal(10.5, c[1].value1);
            Assert.Equal(30, c[2].value2);
            Assert.Equal("0;50;10.5;45;20;30", c.ToString(';'));
            PatternCollection p = new PatternCollection("[1;0.8;1.2]", ';');
            Assert.Equal(new double[] { 1, 0.8, 1.2 }, p.Select(m => m.value));

            csiComponent cmp = new csiComponent("");
            cmp.registerObject(new csiCurveTab(cmp));
            EPANET net = new EPANET();
            net.addCurve("C1", 0, 50);
            net.addCurve("C1", 10, 45);
            csiCurveTab.fill(cmp, net.curves);
            csiCurveTab t = (csiCurveTab)cmp.getObject(267, 1);
            Assert.Equal("C1", t.Nome);
            Assert.Equal(45, t.Curva[1].value2);
        }
    

        [Fact]
        public void Thrust_block_check_of_a_bend_slides_and_overturns_with_the_GEO_factors()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiVerificaBloccoAncoraggio(c));
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            c.registerObject(new csiProgettoBlocchiAncoraggio(c));
            c.registerObject(new csiOpzioniMateriali(c));
            c.registerObject(new csiTipo(c));
            csiCombinazioneCaricoGEO g = new csiCombinazioneCaricoGEO(c);
            g.createDataRow();
            g.setDefault();
            c.addNewObject(g);
            csiTipo cls = new csiTipo(c) { Nome = "C25/30", Categoria = "Calcestruzzi.Ordinari" };
            cls.setVar("ps", 25.0);
            c.addNewObject(cls);
            csiOpzioniMateriali opz = new csiOpzioniMateriali(c) { Calcestruzzo = "C25/30" };
            c.addNewObject(opz);

            // A stored model's table has both R (thrust) and r (cover); a new table gets them before the store would fold one into the other.
            foreach (string col in new[] { "R", "r", "H", "h" }) c.getDataTable(3241).Columns.Add(col, typeof(double));
            csiVerificaBloccoAncoraggio v = csiVerificaBloccoAncoraggio.add(c, "B1");
            v = (csiVerificaBloccoAncoraggio)c.getObject(3241, 1);
            v.TipoPosizione = "curva"; v.diametro = 500; v.Pc = 3; v.alfa = 90;
            v.Lmax = 2; v.Lmin = 1; v.hi = 2; v.hs = 1; v.Ss = 0.3; v.Si = 0.2; v.H = 2; v.fa = 0.5;
            v.gamma_t = 18; v.phi = 30; v.Kp = 3; v.UsaSpintaTerreno = true;
            // Lint and the cover r are stored by a pass and read by the next, as on successive edits.
            v.recalc("diametro");
            v.recalc("diametro");

            double R = 2 * 300 * Math.PI * 0.25 / 4 * Math.Sin(Math.PI / 4);
            Assert.Equal(R, v.R, 6);
            Assert.Equal(1.5, v.Lint, 9);
            Assert.Equal(50, v.G, 9);                       // 2 m³ of C25/30 at 25 kN/m³
            Assert.Equal(0.5 * 18 * (4 - 1) * 2 * 3, v.Sp, 9); // passive thrust from r = 1 m down to H
            Assert.Equal(1.3 * R, v.Edscor, 6);
            Assert.Equal((162 + 25) / 1.1, v.Rdscor, 6);
            Assert.Equal("Soddisfatta", v.VerScorrimento);
            Assert.Equal((108 + 35 * 5 / 3.5 / 3 + 15 * 4 / 3.0 * 2 / 3) / 1.15 / (1.3 * R * 0.5), v.fcRibaltamento, 6);
            Assert.Equal(Qlim.Qlim_BrinchHansen_Vesic_Beer(18, 2, Math.PI / 6, 0, 2, 2) / 1.4, v.Rdqlim, 9);
            Assert.Equal(1.3 * v.Wtot / 3 / 1000, v.Edqlim, 9);
        }
    

        [Fact]
        public void A_drip_line_counts_its_emitters_by_spacing_and_sums_their_flow()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiTipologia(c));
            c.registerObject(new csiCondottaIrrigua(c));
            csiTipologia ala = new csiTipologia(c) { Nome = "Ala" };
            ala.setVar("deltaIrr", 30.0);   // cm between emitters
            ala.setVar("QIrr", 2.0);        // l/h each
            c.addNewObject(ala);
            csiCondottaIrrigua p = new csiCondottaIrrigua(c);
            p.createDataRow();
            p.Nome = "A1"; p.Tipologia = "Ala"; p.Lunghezza = 10;
            c.addNewObject(p);

            p.recalc("Lunghezza");
            Assert.Equal(33, p.getVarD("numGocciolatori"));
            Assert.Equal(33 * 2 / 3600.0, p.QTotIrr, 12);
        }
    

        [Fact]
        public void An_irrigation_district_measures_its_outline_in_hectares_and_metres()
        {
            csiComponent c = new csiComponent("");
            csiDistrettoIrriguo s = new csiDistrettoIrriguo(c);
            s.createDataRow();
            s.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(200, 0, 0), new point3D(200, 100, 0), new point3D(0, 100, 0) });
            Assert.Equal(2, s.Superficie, 9);
            Assert.Equal(600, s.Perimetro, 9);
            // Moving the third corner 100 m out makes a trapezoid: (100 + 200) / 2 * 200 m², sides 200, 200, 100√5, 100.
            csiRappresentazioneArea.moveVertex(s, new csiDrawMode(), 2, 0, 100);
            Assert.Equal(3, s.Superficie, 9);
            Assert.Equal(500 + 100 * Math.Sqrt(5), s.Perimetro, 9);
        }
    

        [Fact]
        public void An_irrigation_sector_sums_the_area_and_flow_of_its_command_areas()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiSettoreIrriguo(c));
            System.Data.DataTable comizi = c.getDataTable((int)selbeZaType.csiComizioIrriguo);
            comizi.Columns.Add("Settore", typeof(string));
            comizi.Columns.Add("SupArea", typeof(double));
            comizi.Columns.Add("Qmin", typeof(double));
            comizi.Rows.Add(1, "S1", 2.0, 5.0);
            comizi.Rows.Add(2, "S1", 3.0, 7.0);
            comizi.Rows.Add(3, "S2", 10.0, 10.0);
            csiSettoreIrriguo s = new csiSettoreIrriguo(c);
            s.createDataRow();
            s.setVar("Nome", "S1");
            c.addNewObject(s);

            csiSettoreIrriguo s1 = (csiSettoreIrriguo)c.getObject((int)selbeZaType.csiSettoreIrriguo, 1);
            Assert.Equal(5, s1.SupArea, 9);
            Assert.Equal(12, s1.Qmin, 9);
        }
    

        [Fact]
        public void A_point_on_a_pipe_is_found_by_vertex_or_by_progressive_along_its_plan()
        {
            csiComponent c = new csiComponent("");
            csiCondottaIrrigua p = new csiCondottaIrrigua(c);
            p.createDataRow();
            p.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(10, 0, 0), new point3D(10, 10, 4) });
            Assert.Equal(2, csiRappresentazioneMultiLinea.getIndexVertex(p, 10.01, 0, 0.05));
            Assert.Equal(0, csiRappresentazioneMultiLinea.getIndexVertex(p, 5, 0, 0.05));
            point3D q = csiRappresentazioneMultiLinea.getPointByProg(p, 12.5);
            Assert.Equal(10, q.x, 9); Assert.Equal(2.5, q.y, 9); Assert.Equal(1, q.z, 9);
            Assert.Equal(10, csiRappresentazioneMultiLinea.getPointByProg(p, 50).y, 9);
        }
    }
}
