using System;
using System.Linq;
using System.Text.RegularExpressions;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue5Tests
    {
        static csiComponent componenteRete()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiRDRete(c));
            csiRDRete r = new csiRDRete(c);
            r.createDataRow();
            r.MetodoCalcolo = "Invaso";
            r.setVar("Vmax", 3.5);
            r.setVar("Tipo", "Nera");
            c.addNewObject(r);
            return c;
        }

        [Fact]
        public void Parser_resolves_object_variables_assigns_them_and_tests_conditions()
        {
            csiComponent c = componenteRete();
            Assert.Equal("Invaso", csiParser.resolve(c, "RDRete.MetodoCalcolo"));
            Assert.Equal(3.5, csiParser.resolveD(c, "RDRete.Vmax"));
            Assert.False(csiParser.resolveB(c, "RDRete.Assente"));

            csiParser p = new csiParser(c);
            Assert.True(p.setCurrent("RDRete", 1));
            Assert.False(p.setCurrent("Nessuno", 1));
            Assert.Equal("Altro.Campo", p.parse_var2("Altro.Campo"));
            Assert.True(p.parse_assignment("RDRete.MetodoCalcolo", "'Corrivazione'"));
            Assert.Equal("Corrivazione", csiParser.resolve(c, "RDRete.MetodoCalcolo"));
            Assert.True(p.parse_assignment("X", "5"));
            Assert.Equal("5", p.parse_var2("X"));
            Assert.True(p.parse_conditionComplex("RDRete.Tipo='Nera' AND RDRete.Vmax>3"));
            Assert.False(p.parse_conditionComplex("RDRete.Vmax<=3"));
            Assert.True(p.parse_conditionComplex("RDRete.Vmax<=3 OR RDRete.Tipo<>'Bianca'"));
            Assert.Equal("tipo: nera!", p.parse_text("tipo: {IF RDRete.Tipo='Nera' THEN nera}{IF RDRete.Tipo='Bianca' THEN bianca}!"));
            Assert.Equal("", p.parse_condition(Regex.Match("{IF RDRete.Vmax<1 THEN lenta}", "{.*}")));
        }

        [Fact]
        public void Territory_elevation_is_the_point_height_or_the_inverse_square_distance_mean()
        {
            csiComponent c = new csiComponent("");
            csiTerritorio t = new csiTerritorio(c);
            t.createDataRow();
            c.addNewObject(t);
            System.Data.DataTable pt = c.getDataTable(523);
            pt.Columns.Add("X", typeof(double)); pt.Columns.Add("Y", typeof(double)); pt.Columns.Add("Z", typeof(double));
            foreach (double[] v in new[] { new[] { 0.0, 0, 10 }, new[] { 10.0, 0, 20 } })
            {
                System.Data.DataRow r = pt.NewRow();
                r["X"] = v[0]; r["Y"] = v[1]; r["Z"] = v[2];
                pt.Rows.Add(r);
            }
            Assert.Equal(10, t.getZ(0, 0, uSdM.m, true), 9);
            Assert.Equal(15, t.getZ(5, 0, uSdM.m, true), 9);
            Assert.Equal(1000, t.getZ(1, 0, uSdM.cm, false), 9);
        }

        [Fact]
        public void Sections_give_area_perimeter_and_uniform_flow_at_known_depths()
        {
            sezCirc c = new sezCirc("C", 1.0, sezIdr.TipoFormulaPL.GS, 80);
            Assert.Equal(Math.PI / 8, c.getA(0.5), 3);
            Assert.Equal(Math.PI / 2, c.getP(0.5), 3);
            Assert.Equal(Math.PI / 4, c.getA(1.0), 3);
            Assert.Equal(0.25, c.getR(1.0), 3);
            double qFull = 80 * Math.PI / 4 * Math.Pow(0.25, 2.0 / 3) * Math.Sqrt(0.004);
            Assert.Equal(qFull, c.getQuMax(0.004), 2);
            Assert.Equal(0.5, c.getHu(c.getQu(0.5, 0.004), 0.004), 3);

            sezRett r = new sezRett("R", 2, 1, 0, sezIdr.TipoFormulaPL.MS, 0.015);
            Assert.Equal(1.0, r.getA(0.5), 9);
            Assert.Equal(3.0, r.getP(0.5), 9);
            Assert.Equal(1.0 / 0.015 * 1.0 * Math.Pow(1.0 / 3, 2.0 / 3) * Math.Sqrt(0.001), r.getQu(0.5, 0.001), 6);

            sezTrap t = new sezTrap("T", 2, 1, 1.5, sezIdr.TipoFormulaPL.GS, 40);
            Assert.Equal(2 * 1 + 1.5, t.getA(1), 9);
            Assert.Equal(2 + 2 * Math.Sqrt(1 + 1.5 * 1.5), t.getP(1), 9);
            Assert.Equal(5, t.getCordaMax(), 9);

            sezOvoid o = new sezOvoid("O", 1.5, sezIdr.TipoFormulaPL.GS, 80);
            Assert.Equal(4.594 * 0.25, o.getA(1.5), 2);
            Assert.Equal(1.0, o.getCordaMax(), 3);
            Assert.Equal(1.5, o.getHTot(), 9);

            Assert.Equal(1 / 80.0, sezIdr.getKms(sezIdr.TipoFormulaPL.GS, 80), 12);
        }

        static double[] h(double a, double n, double k, params double[] d) { return d.Select(x => k * a * Math.Pow(x, n)).ToArray(); }

        [Fact]
        public void Rain_law_fit_gives_the_gumbel_growth_factor_and_a_n_from_annual_maxima()
        {
            // Every duration has the same coefficient of variation, so n comes back exactly and a is the mean law times Kt.
            double[] k = { 0.7, 0.9, 1.0, 1.1, 1.3 };
            LegPio.Stazione s = new LegPio.Stazione("S", 100);
            for (int y = 0; y < k.Length; y++)
            {
                double[] v = h(30, 0.4, k[y], 1, 3, 6, 12, 24, 0.25, 0.5, 0.75, 1);
                s.addAnno(2000 + y, v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8]);
            }
            s.Calculate(new double[] { 2, 10, 100 });
            double cv = Math.Sqrt(k.Sum(x => (x - 1) * (x - 1)) / 4);
            double K10 = -Math.Sqrt(6) / Math.PI * (0.5772 + Math.Log(-Math.Log(0.9)));
            Assert.Equal(1 + cv * K10, s.Kt[1], 9);
            Assert.Equal(0.4, s.n[1], 9);
            Assert.Equal(30 * (1 + cv * K10), s.a[1], 6);
            Assert.True(s.Kt[0] < 1 && s.Kt[2] > s.Kt[1]);

            LeggePioggia lp = new LeggePioggia(40, 0.5);
            Assert.Equal(80, lp.getH(4), 9);
            Assert.Equal(20, lp.getI(4), 9);
            Ietogramma r = new Ietogramma(2, 0.5, lp, Ietogramma.IetoType.rett);
            Assert.Equal(4, r.getN());
            Assert.All(r.F.Values, i => Assert.Equal(lp.getI(2), i, 9));
            foreach (Ietogramma.IetoType tipo in new[] { Ietogramma.IetoType.triang, Ietogramma.IetoType.chicago })
            {
                Ietogramma ie = new Ietogramma(2, 0.25, lp, tipo);
                Assert.Equal(lp.getH(2), ie.F.Values.Sum() * 0.25, 9);
                Assert.Equal(ie.F.Values.Max(), Math.Max(ie.getF(0.75), ie.getF(1.0)), 9);
            }
            Ietogramma u = new Ietogramma("0:00;10;0:05;20;0:10;5");
            Assert.Equal(3, u.getN());
            Assert.Equal(300, u.getT(2), 9);
            Assert.Equal(20, u.getI(2), 9);
        }

        [Fact]
        public void Rain_law_of_a_station_is_fitted_from_its_annual_maxima_objects()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiStazionePioggia(c));
            c.registerObject(new csiMassimiAnnualiPioggia(c));
            c.registerObject(new csiProbabilitaPioggia(c));
            csiStazionePioggia.add(c, "Bari");
            double[] k = { 0.8, 1.0, 1.2 };
            foreach (double kk in k)
            {
                csiMassimiAnnualiPioggia m = new csiMassimiAnnualiPioggia(c);
                m.createDataRow();
                m.setDefault();
                m.Stazione = "Bari";
                string[] col = { "h1", "h3", "h6", "h12", "h24" };
                double[] d = { 1, 3, 6, 12, 24 };
                for (int i = 0; i < 5; i++) m.setVar(col[i], kk * 25 * Math.Pow(d[i], 0.3));
                c.addNewObject(m);
            }
            csiProbabilitaPioggia p = new csiProbabilitaPioggia(c);
            p.createDataRow();
            p.Stazione = "Bari";
            p.T = 50;
            c.addNewObject(p);
            csiProbabilitaPioggia p50 = (csiProbabilitaPioggia)c.getObject(5034, "T", "50");
            Assert.Equal(0.3, p50.n, 9);
            Assert.Equal(25 * (1 + 0.2 * LegPio.getKGumbel(50)), p50.a, 6);
        }

        static FgnNet rete(bool ridimensiona, double D3)
        {
            // Two heads (T1, T2) flowing into T3; circular pipes, Gauckler-Strickler 80.
            FgnNet f = new FgnNet(true);
            f.setMetodoCorrivazione();
            f.setLeggePioggiaMonomia1(40, 0.5);
            f.setPrecisione(1e-4);
            if (ridimensiona) f.setRidimensiona();
            foreach (string nn in new[] { "N1", "N2", "N3", "N4" }) f.AddNodo(nn, 0, 0, 0);
            f.AddSezioneCirc("D1", 0.6, "GS", 80);
            f.AddSezioneCirc("D3", D3, "GS", 80);
            f.AddTratto("T1", "N1", "N3", "D1", 0.005, 200, 2, 0.6, 40, 10, 1, 0);
            f.AddTratto("T2", "N2", "N3", "D1", 0.005, 300, 3, 0.5, 40, 10, 1, 0);
            f.AddTratto("T3", "N3", "N4", "D3", 0.004, 250, 1, 0.8, 40, 5, 1, 0.01);
            return f;
        }

        [Fact]
        public void Sewer_network_is_walked_from_the_heads_and_each_reach_carries_its_upstream_rain_flow()
        {
            FgnNet f = rete(false, 1.0);
            f.Calculate();
            FgnNet.Tratto t1 = f.Tratti[0], t2 = f.Tratti[1], t3 = f.Tratti[2];
            Assert.Equal(t1.tc, 10 / 60.0 + 200 / t1.V[0] / 3600, 3);
            Assert.Equal(0.6 * 2 * 40 * Math.Pow(t1.tc, -0.5) / 360, t1.Q[0], 4);
            Assert.Equal(Math.Max(t1.tc, t2.tc) + 250 / t3.V[0] / 3600, t3.tc, 3);
            Assert.Equal((1.2 + 1.5 + 0.8) * 40 * Math.Pow(t3.tc, -0.5) / 360 + 0.01, t3.Q[0], 4);
            sezIdr s3 = f.getSezione("D3");
            Assert.Equal(t3.Q[0], s3.getQu(t3.h[0], 0.004), 3);
            Assert.Equal(t3.Q[0] / s3.getA(t3.h[0]), t3.V[0], 3);

            FgnNet small = rete(false, 0.3);
            Assert.Throws<InvalidOperationException>(() => small.Calculate());
            Assert.Equal(FgnNet.Err.SezInsuffQPioggia, small.err.errno);
            Assert.Equal("T3", small.err.objName);

            FgnNet grown = rete(true, 0.3);
            grown.Calculate();
            Assert.True(grown.Tratti[2].bChanged);
            Assert.Equal(1, grown.result.numChangeSez);
            Assert.True(grown.getSezione(grown.Tratti[2].Sezione).getHTot() > 0.3);
        }

        [Fact]
        public void Storage_method_gives_the_classic_specific_flow()
        {
            FgnNet f = new FgnNet(true);
            f.setMetodoInvaso();
            f.setLeggePioggiaMonomia1(60, 0.5);
            f.setPrecisione(1e-5);
            f.AddSezioneCirc("D", 1.5, "GS", 80);
            f.AddTratto("T", "A", "B", "D", 0.005, 100, 10, 0.6, 40, 10, 1, 0);
            f.Calculate();
            FgnNet.Tratto t = f.Tratti[0];
            double w = t.W / (10 * 10000);
            Assert.Equal(2168 * 0.5 * Math.Pow(0.6 * 0.06, 2) / w * 10 / 1000, t.Q[0], 6);
            Assert.Equal(40 * 10 + f.getSezione("D").getA(t.h[0]) * 100, t.W, 3);
        }
    
        static DefNet canali(bool corrivazione, bool puppini)
        {
            DefNet d = new DefNet(true);
            if (corrivazione) d.setMetodoCorrivazione(); else d.setMetodoRazionale();
            d.setLeggePioggiaMonomia2(50, 0.3, 1, 40, 0.5);
            d.setPuppini(puppini);
            d.setPrecisione(1e-5);
            d.AddSezioneTrap("T", 1.0, 1.5, 1.0, "GS", 40);
            d.AddTratto("C1", "N1", "N3", "T", 0.002, 800, 20, 0.3, 0, 30);
            d.AddTratto("C2", "N2", "N3", "T", 0.002, 400, 5, 0.7, 0, 5);
            d.AddTratto("C3", "N3", "N4", "T", 0.002, 600, 10, 0.4, 0, 10);
            d.Calculate();
            return d;
        }

        [Fact]
        public void Channel_network_flows_by_the_rational_and_time_area_methods()
        {
            DefNet raz = canali(false, false), cor = canali(true, false), pup = canali(false, true);
            FgnNet.Tratto r3 = raz.Tratti[2];
            double i = r3.tc < 1 ? 40 * Math.Pow(r3.tc, -0.5) : 50 * Math.Pow(r3.tc, -0.7);
            Assert.Equal((20 * 0.3 + 5 * 0.7 + 10 * 0.4) * i / 360, raz.getQtotTratto(3), 6);
            Assert.Equal(35, raz.getSumAcTratto(3), 9);
            Assert.Equal(13.5 / 35, raz.getAvgPhiTratto(3), 9);
            Assert.Equal(raz.getQtotTratto(3) * 1000 / 35, raz.getUTratto(3), 9);
            Assert.True(cor.getQtotTratto(3) >= raz.getQtotTratto(3) * 0.999);
            Assert.True(pup.getQtotTratto(3) < raz.getQtotTratto(3));
            sezIdr s = raz.getSezione("T");
            Assert.Equal(raz.getQtotTratto(3), s.getQu(r3.h[0], 0.002), 3);
        }
    
        class Punto : csiObject
        {
            public Punto(csiComponent component) : base(component, 0) { }
            public override int csiType() { return 9101; }
        }

        [Fact]
        public void Map_and_model_coordinates_follow_the_territory_reference_point()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiTerritorio(c));
            Punto p = new Punto(c);
            p.createDataRow();
            csiGeoreferenziazione.updateObjByCAD(c, p, new point3D(100, 0, 0));
            Assert.False(csiGeoreferenziazione.canGeoreference(c));
            Assert.Equal(0, p.getX(csiDrawMode.LatLng));

            csiTerritorio t = new csiTerritorio(c);
            t.createDataRow();
            t.setVar("X", 1000.0); t.setVar("Y", 2000.0); t.setVar("Lat", 45.0); t.setVar("Lng", 9.0);
            c.addNewObject(t);
            Assert.True(csiGeoreferenziazione.canGeoreference(c));
            csiGeoreferenziazione.updateObjByCAD(c, p, new point3D(1000, 2000 + 111319.49, 0));
            Assert.Equal(46.0, p.getY(csiDrawMode.LatLng), 5);
            Assert.Equal(9.0, p.getX(csiDrawMode.LatLng), 9);
            csiGeoreferenziazione.updateObjByGIS(c, p, new point3D(10.0, 45.0, 0));
            Assert.Equal(1000 + 111319.49 * Math.Cos(Math.PI / 4), p.getX(0), 1);
            Assert.Equal(2000, p.getY(0), 6);
        }
    
        [Fact]
        public void SWMM_model_is_written_as_inp_text_read_back_and_its_binary_results_loaded()
        {
            SWMM w = new SWMM();
            w.title = "prova";
            w.options.FLOW_UNITS = "CMS";
            w.addJunction("J1", 10, 2, 0, 0, 0, "1002.1");
            w.addCoord("J1", 5, 6);
            w.addOutfallFree("O1", 9, false, "");
            w.addConduit("C1", "J1", "O1", 100, 0.013, 0, 0, 0, "1002.2");
            w.addVertex("C1", 7, 8);
            w.addXSectionCircular("C1", 0.5);
            string[] inp = w.getAsInpFile();
            Assert.Contains("FLOW_UNITS CMS", inp);
            Assert.Contains("J1 10 2 0 0 0", inp);
            Assert.Contains("C1 J1 O1 100 0.013 0 0 0", inp);
            Assert.Contains("C1 CIRCULAR 0.5 0 0 0 1", inp);
            Assert.Contains("C1 7 8", inp);

            SWMM r = new SWMM();
            r.import(inp);
            Assert.Equal("prova", r.title);
            Assert.Equal("CMS", r.options.FLOW_UNITS);
            Assert.Equal(5, r.findNode("J1").x);
            Assert.Equal(new[] { 5.0, 7, 0 }, r.getLinkPolyline(r.conduits[0]).Select(p => p.x));
            Assert.Equal("1002.1", r.findNode("J1").Tag);

            // A results file: 0 subcatchments, 2 nodes, 1 link, 2 periods, flow units CMS.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.IO.BinaryWriter b = new System.IO.BinaryWriter(ms);
            foreach (int v in new[] { 516114522, 51000, 3, 0, 2, 1, 0 }) b.Write(v);
            foreach (string id in new[] { "J1", "O1", "C1" }) { b.Write(id.Length); b.Write(id.ToCharArray()); }
            b.Write(1); b.Write(1);
            b.Write(3); b.Write(0); b.Write(2); b.Write(3); for (int k = 0; k < 6; k++) b.Write(0f);
            b.Write(5); for (int k = 0; k < 5; k++) b.Write(k); for (int k = 0; k < 5; k++) b.Write(0f);
            foreach (int n in new[] { 8, 6, 5, 15 }) { b.Write(n); for (int k = 0; k < n; k++) b.Write(k); }
            b.Write(45000.0); b.Write(300);
            int pos = (int)ms.Position;
            for (int p = 0; p < 2; p++)
            {
                b.Write(45000.0 + p);
                for (int n = 0; n < 2; n++) for (int k = 0; k < 6; k++) b.Write((float)(10 * p + n + 0.5 * k));
                for (int k = 0; k < 5; k++) b.Write((float)(100 * (p + 1) + k));
                for (int k = 0; k < 15; k++) b.Write(0f);
            }
            foreach (int v in new[] { 28, 0, pos, 2, 0, 516114522 }) b.Write(v);
            b.Flush();
            ms.Position = 0;
            Assert.Equal(0, w.loadOutput(ms));
            Assert.Equal(2, w.Nperiods);
            Assert.Equal(300, w.reportStep);
            Assert.Equal(new[] { "J1", "O1" }, w.nodesIDs);
            Assert.Equal(1, w.links);
            Assert.Equal(11.5, w.nodesResultData[1, 1, 1], 6);
            Assert.Equal(200, w.getConvSimulMC_SEC(w.linksResultData[1, 0, 0]), 6);
            Assert.Equal(200000, w.getConvSimulLPS(w.linksResultData[1, 0, 0]), 3);
            Assert.Equal("C1", w.linkNames["C1"]);
        }
    
        class Nodo : csiObject
        {
            public Nodo(csiComponent component) : base(component, 0) { }
            public Nodo(csiComponent component, int index) : base(component, index) { }
            public override int csiType() { return 9102; }
        }

        [Fact]
        public void Simulation_records_are_written_read_back_and_replayed_onto_the_objects()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new Nodo(c));
            c.registerObject(new csiSimulRec(c));
            c.registerObject(new csiSimulazione(c));
            Nodo n = new Nodo(c);
            n.createDataRow();
            n.setVar("Nome", "J1");
            c.addNewObject(n);
            csiSimulazione.add(c, "0:00", "1:00", "0:05");

            string file = System.IO.Path.GetTempFileName();
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Create(file)))
            {
                HeaderSimulRec h = new HeaderSimulRec();
                h.init(2);
                h.write(bw, csiSimulazione.FORMAT_MOTISYS2, 2, 1, 0);
                Assert.Throws<ArgumentException>(() => h.write(bw, 1, 2));
                SimulRec r = new SimulRec();
                r.write(bw, "01/02/2026-00:05:00", "J1", "ResLivello", "0.5");
                r.write(bw, "01/02/2026-00:10:00", "J1", "ResLivello", "0.75");
            }
            ((csiSimulRec)c.getObject(178)).loadExternalDataBin(file, 0);
            Assert.Equal(2, c.getDataCount(178));
            DateTime t = new DateTime(2026, 2, 1, 0, 10, 0);
            c.play_simulate(t, true);
            Assert.Equal(0.75, c.getObject(9102, 1).getVarD("ResLivello"));
            Assert.Equal(t, c.getSimulObject().DataCorrente);
            c.play_simulate(t.AddMinutes(-5), t, true);
            Assert.Equal(0.5, c.getObject(9102, 1).getVarD("ResLivello"));
            System.IO.File.Delete(file);
        }
    
        [Fact]
        public void HECRAS_project_files_name_each_other_and_the_geometry_lists_reaches_and_sections()
        {
            HECRAS h = new HECRAS();
            h.project.title = "Bonifica";
            h.addPlan("p01", "Piano", "P1", "Steady", "g01", "f01");
            h.addSteadyFlow("f01", "Portate");
            h.addGeometry("g01");
            HECRAS.Geom g = h.getCurGeom();
            g.addReach("C1", "Fiume", new[] { new point2D(0, 0), new point2D(100, 0) }, "");
            HECRAS.Geom.Station st = new HECRAS.Geom.Station("2", "C1");
            st.setCrossSection(new[] { new point2D(0, 2), new point2D(1, 0), new point2D(3, 0), new point2D(4, 2) });
            st.setMainChannel(1, 3);
            st.setManning(0.06, 0.035, 0.06);
            g.stations.Add(st);
            g.stations.Add(new HECRAS.Geom.Station("1", "C1"));

            Assert.Equal(new[] { "Proj Title=Bonifica", "Current Plan=p01", "Default Exp/Contr=0.3,0.1", "SI Units", "Geom File=g01", "Flow File=f01", "Plan File=p01" }, h.getAsPrjFile());
            Assert.Contains("Geom File=g01", h.getCurPlan().getAsStrings());
            Assert.Contains("Flow Title=Portate", h.getCurFlow().getAsStrings());
            string[] geo = g.getAsStrings();
            Assert.Contains("Reach XY= 2 ", geo);
            Assert.Contains("#Sta/Elev= 4 ", geo);
            Assert.Contains("       0       2       1       0       3       0       4       2", geo);
            Assert.Contains("Bank Sta=1,3", geo);
            Assert.True(Array.FindIndex(geo, x => x.StartsWith("Type RM") && x.Contains(",2 ")) < Array.FindIndex(geo, x => x.StartsWith("Type RM") && x.Contains(",1 ")));
        }

        [Fact]
        public void Survey_points_reuse_a_near_point_and_otherwise_get_the_next_free_name()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiPuntoTopografico(c));
            csiPuntoTopografico a = csiPuntoTopografico.add(c, "", new point3D(10, 20, 5));
            Assert.Equal("P1", a.Nome);
            Assert.Equal("P1", csiPuntoTopografico.add(c, "Q", new point3D(10, 20, 7)).Nome);
            Assert.Equal(1, c.getDataCount((int)csiOT.PuntoTopografico));
            csiPuntoTopografico.bCheckNear = false;
            csiPuntoTopografico b = csiPuntoTopografico.add(c, "P1", new point3D(10, 20, 7));
            csiPuntoTopografico.bCheckNear = true;
            Assert.Equal("P2", b.Nome);
            Assert.Equal(7, b.getZ(0));
            Assert.Equal("P1", csiPuntoTopografico.find(c, new point3D(10.3, 20.4), 0.5).Nome);
            Assert.Null(csiPuntoTopografico.find(c, new point3D(10.3, 20.4), 0.49));
        }

        [Fact]
        public void Reach_outline_gives_length_slope_midpoint_direction_and_catchment_containment()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiCollettoreScarico(c));
            point3D[] p = { new point3D(0, 0, 102), new point3D(30, 40, 101), new point3D(30, 90, 100) };
            csiCollettoreScarico k = csiCollettoreScarico.add(c, "C1", p);
            Assert.Equal(100, k.Lunghezza, 9);
            Assert.Equal(0.02, k.pendenza, 9);
            double[] g = csiRappresentazioneMultiLinea.calcGeometry(p);
            Assert.Equal(new[] { 100, 30, 40, 53.130102 }, g.Select(x => Math.Round(x, 6)));
            point3D[] area = { new point3D(0, 0), new point3D(10, 0), new point3D(10, 10), new point3D(0, 10) };
            Assert.True(csiRappresentazioneArea.containsPoint(area, new point2D(5, 5)));
            Assert.False(csiRappresentazioneArea.containsPoint(area, new point2D(15, 5)));
        }

        [Fact]
        public void Circle_through_three_points_is_recalculated_when_a_vertex_changes()
        {
            csiComponent c = new csiComponent("");
            csiCalcCerchio k = new csiCalcCerchio(c);
            k.createDataRow();
            k.EstA = 0; k.NordA = 0; k.EstB = 6; k.NordB = 0; k.EstC = 0; k.NordC = 8;
            k.recalc("EstC");
            Assert.Equal(3, k.EstCentro, 9);
            Assert.Equal(4, k.NordCentro, 9);
            Assert.Equal(5, k.RaggioCentro, 9);
        }
    }
}
