using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue7EdificioTests
    {
        static csiTipologia tipologia(csiComponent c, string nome, double larghezza)
        {
            csiTipologia t = new csiTipologia(c) { Nome = nome };
            t.setVar("Forma3D", "Rettangolo");
            t.setVar("Larghezza", larghezza);
            c.addNewObject(t);
            return t;
        }

        // the command manager runs a calculation process at once
        static void eseguiProcessi(csiComponent c)
        {
            c.handleCommand = ac =>
            {
                if (ac.cmd == csiActionCommand.cmd_CALCULATE_PROCESS) ac.ep2I(ac.param1);
                return null;
            };
        }

        static csiMuro muro(csiComponent c, point3D a, point3D b)
        {
            csiMuro m = csiMuro.add(c, "PT", a, b, false);
            m.Tipologia = "M1";
            m.H = 3;
            m.hf = 0.5;
            m.Q = 20;
            return m;
        }

        static void verificaSetto(csiSettoMurario s, double H, double Lp, double V)
        {
            double Nt = 20 * Lp + 18 * 0.5 * 0.3 * Lp;                                  // wall load and spandrel over the pier's share
            Assert.Equal(V, s.Ved1, 6);
            Assert.Equal(Nt + 18 * s.L * 0.3 * H, s.Ned1, 6);
            EdiMur.SettoMurario e = new EdiMur.SettoMurario(0, s.L, 0.3);
            e.h = H; e.Nt[1] = Nt; e.V[1] = V;
            EdiMur.verificaSettoNelPiano(EdiMur.combinazione.sismica_SLV, ref e, new EdiMur.TipoMuratura("M1", 0, 18, 2.4, 0.06, 1500, 500), 2);
            Assert.Equal(e.TSF[0], s.Impegno1, 9);
        }

        [Fact]
        public void A_masonry_building_is_calculated_through_its_Calcola_command()
        {
            // One floor 0..3 m; walls 30 cm thick, spandrel 0.5 m, 20 kN/m on them: along x 5 m with a 1 m window at 2 m
            // (two piers 2 m long, 2.5 m high, each carrying 2.5 m of wall), along y 4 m without openings (one pier).
            // Site ag 0.25g on soil C, q = 2.
            string dir = Path.Combine(Path.GetTempPath(), "edimur");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiEdiMod c = new csiEdiMod(dir);
            c.FileName = Path.Combine(dir, "casa.edimur");
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            eseguiProcessi(c);

            csiTipologia m = tipologia(c, "M1", 0.3);
            m.setVar("ps", 18.0); m.setVar("fm", 2.4); m.setVar("tau0", 0.06); m.setVar("E", 1500.0); m.setVar("G", 500.0);
            tipologia(c, "F1", 1.0);

            csiEdificio edificio = new csiEdificio(c);
            edificio.createDataRow();
            c.addNewObject(edificio);
            csiPiano p = new csiPiano(c);
            p.createDataRow();
            p.setVar("Nome", "PT");
            p.quota_inferiore = "0";
            p.quota_superiore = "3";
            c.addNewObject(p);
            point3D[] nodi = { new point3D(0, 0, 0), new point3D(5, 0, 0), new point3D(5, 4, 0) };
            for (int i = 0; i < 3; i++) csiFiloFisso.add(c, (i + 1).ToString(), nodi[i]);
            csiMuro mx = muro(c, nodi[0], nodi[1]);
            csiAperturaMuro.add(c, mx, "Finestra", 2, 1, "F1");
            csiMuro my = muro(c, nodi[1], nodi[2]);

            csiNTC18Sisma s = new csiNTC18Sisma(c);
            s.createDataRow();
            s.ag_g_SLV = 0.25; s.Fo_SLV = 2.5; s.Tc_SLV = 0.3; s.Suolo = "C"; s.Topografia = "T1";
            c.addNewObject(s);
            csiCalcoloEdificio calc = new csiCalcoloEdificio(c);
            calc.createDataRow();
            calc.q = 2;
            calc.lambda = 1;
            c.addNewObject(calc);

            calc = (csiCalcoloEdificio)c.getObject((int)csiOType.oCalcoloEdificio, 1);
            Assert.True(calc.ExecuteAction(this, calc.getCommands()["Calcola"].cmd, 0, 0, ""));

            csiSettoMurario[] sx = c.getObjects(3084, "Muro", mx.Nome).Cast<csiSettoMurario>().ToArray();
            csiSettoMurario[] sy = c.getObjects(3084, "Muro", my.Nome).Cast<csiSettoMurario>().ToArray();
            Assert.Equal(2, sx.Length);
            Assert.Single(sy);
            Assert.Equal(4, sy[0].L, 9);
            double W = 2 * (20 * 2.5 + 18 * 0.5 * 0.3 * 2.5 + 2 * 2.5 * 0.3 * 18 / 2)   // wall load, spandrel, half the pier
                     + 20 * 4 + 18 * 0.5 * 0.3 * 4 + 4 * 3 * 0.3 * 18 / 2;
            double T1 = 0.05 * Math.Pow(3, 0.75);
            double Fh = NTC18.Sisma.Sd(NTC18.SL.SLV, 0.25, 2.5, 0.3, "T1", "C", 2, T1) / 9.81 * W;
            csiPiano pt = (csiPiano)c.getObject(400, 1);
            Assert.Equal(Fh, pt.Fs, 6);
            Assert.Equal(Fh, pt.Ts, 6);
            foreach (csiSettoMurario x in sx) verificaSetto(x, 2.5, 2.5, Fh / 2);   // equal piers share the x shear
            verificaSetto(sy[0], 3, 4, Fh);                                          // the only pier along y takes it all
            Assert.Equal(sx.Concat(sy).Max(x => x.Impegno1), calc.Impegno1, 9);
            Assert.Equal(calc.Impegno1 <= 1 ? "Verificato" : "Non verificato", calc.Verifica);
        }

        [Fact]
        public void Slab_fields_are_assigned_to_the_walls_they_lie_beside()
        {
            // Wall from (0,0) to (5,0): the field over y 0..4 lies on its left, nothing on its right.
            csiEdiMod c = new csiEdiMod("");
            c.FileName = "casa.edimur";
            c.registerObjects();
            csiSolaio sol = new csiSolaio(c);
            sol.createDataRow();
            sol.setVar("Nome", "S1");
            sol.setVar("piano_inferiore", "PT");
            c.addNewObject(sol);
            csiCampoSolaio f = new csiCampoSolaio(c);
            f.createDataRow();
            f.setVar("Nome", "C1");
            f.setVar("Solaio", "S1");
            f.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(5, 0, 0), new point3D(5, 4, 0), new point3D(0, 4, 0) });
            c.addNewObject(f);
            csiFiloFisso.add(c, "1", new point3D(0, 0, 0));
            csiMuro.add(c, "PT", new point3D(0, 0, 0), new point3D(5, 0, 0), false);
            csiCalcoloEdificio calc = new csiCalcoloEdificio(c);
            calc.createDataRow();
            c.addNewObject(calc);

            Assert.True(calc.ExecuteAction(this, calc.getCommands()["Assegna solai ai muri"].cmd, 0, 0, ""));
            csiMuro m = (csiMuro)c.getObject(401, 1);
            Assert.Equal("C1", m.SolaioSx);
            Assert.Equal("(non assegnato)", m.SolaioDx);
        }

        class Pozzetto : csiProduct, ICsiElementoImpianto
        {
            public Pozzetto(csiComponent c) : base(c) { }
            public Pozzetto(csiComponent c, int index) : base(c, index) { }
            public override string objectName() { return "Pozzetto"; }
            public override int csiType() { return 7019; }
            public int getObjID() { return ID; }
            public double getImpiantoProperty(string name, int dir, ICsiElementoImpianto end) { return 0; }
            public point3D getImpiantoPoint(int drawmode) { return new point3D(getVarD("X"), getVarD("Y")); }
            public ICsiElementoImpianto getImpiantoNext() { return null; }
            public ICsiElementoImpianto getImpiantoPrevious() { return null; }
            public string getNomePiano() { return ""; }
        }

        [Fact]
        public void A_sloped_screed_turns_toward_the_outlet_named_by_its_link_name()
        {
            // 2 x 2 m screed (centroid 1,1) draining into the manhole at (1,3): straight up, 90°.
            csiComponent c = new csiComponent("");
            c.registerObject(new Pozzetto(c));
            c.registerObject(new csiMassettoPendenza(c));
            Pozzetto p = new Pozzetto(c);
            p.createDataRow();
            p.setVar("Nome", "P1"); p.setVar("X", 1.0); p.setVar("Y", 3.0);
            c.addNewObject(p);
            csiMassettoPendenza m = new csiMassettoPendenza(c);
            m.createDataRow();
            m.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(2, 0, 0), new point3D(2, 2, 0), new point3D(0, 2, 0) });
            m.setVar("Recapito", "Pozzetto.P1");
            c.addNewObject(m);

            m = (csiMassettoPendenza)c.getObject(7018, 1);
            Assert.True(m.ExecuteAction(this, 99, 0, 0, "Recapito"));
            Assert.Equal(90, m.getRotZ(), 9);
        }

        [Fact]
        public void A_footing_is_checked_for_overturning_sliding_and_bearing_through_its_Calcola_command()
        {
            // 2 x 2 x 0.5 m footing 1 m deep under a 40 x 40 column: N 500 kN, T 50 kN, M 40 kNm; soil 18 kN/m³, φ 30°.
            csiComponent c = new csiComponent("");
            c.registerObject(new csiPlinto(c));
            c.registerObject(new csiProgettoPlinto(c));
            c.registerObject(new csiCombinazionePlinto(c));
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            c.registerObject(new csiCarico(c));
            csiPlinto pl = new csiPlinto(c);
            pl.createDataRow();
            pl.Lunghezza = 2; pl.Larghezza = 2; pl.Spessore = 0.5; pl.LungPil = 0.4; pl.LargPil = 0.4; pl.QuotaPosa = 1;
            c.addNewObject(pl);
            csiProgettoPlinto pr = new csiProgettoPlinto(c);
            pr.createDataRow();
            pr.gamma_t = 18; pr.phi = 30;
            c.addNewObject(pr);
            foreach (var q in new[] { ("N", 500.0), ("T", 50.0), ("M", 40.0) })
            {
                csiCarico k = new csiCarico(c);
                k.createDataRow();
                k.setVar("Link", pl.getLink()); k.setVar("Posizione", q.Item1); k.setVar("Valore", q.Item2);
                c.addNewObject(k);
            }
            csiCombinazioneCaricoGEO geo = new csiCombinazioneCaricoGEO(c);
            geo.createDataRow();
            geo.Nome = "R3"; geo.G1_fav = 1; geo.G1_sfav = 1; geo.TauBlk = 1.1; geo.RibBlk = 1.15; geo.QlimBlk = 2.3;
            c.addNewObject(geo);
            csiCombinazionePlinto.add(c, "Rib", "ribaltamento", "statica", "R3");
            csiCombinazionePlinto.add(c, "Sco", "scorrimento", "statica", "R3");
            csiCombinazionePlinto.add(c, "Por", "portanza", "statica", "R3");
            Assert.Equal(3, c.getDataCount(653));                          // the footing's own combinations

            pl = (csiPlinto)c.getObject(652, 1);
            pl.ExecuteAction(this, pl.getCommands()["Calcola"].cmd, 0, 0, "");

            double Gm = 25 * 2 * 2 * 0.5, Ppt = 18 * (4 - 0.16) * 0.5, V = 500 + Gm + Ppt, M = 40 + 50 * 0.5, e = M / V;
            csiCombinazionePlinto rib = (csiCombinazionePlinto)c.getObject(653, 1);
            Assert.Equal(Gm, rib.Gm, 9);
            Assert.Equal(Ppt, rib.Ppt, 9);
            Assert.Equal(V, rib.Snv, 9);
            Assert.Equal(V / 4 * (1 + 6 * e / 2), rib.QQ1, 9);
            Assert.Equal(V / 4 * (1 - 6 * e / 2), rib.QQ2, 9);
            Assert.Equal(V * 1 / 1.15, rib.Rd, 9);
            Assert.Equal(M, rib.Ed, 9);
            csiCombinazionePlinto sco = (csiCombinazionePlinto)c.getObject(653, 2);
            Assert.Equal(V * Math.Tan(Math.PI / 6) / 1.1 / 50, sco.k, 9);
            csiCombinazionePlinto por = (csiCombinazionePlinto)c.getObject(653, 3);
            double Br = 2 - 2 * e;
            Assert.Equal(Qlim.Qlim_BrinchHansen_Vesic_Beer2(18, 1, Math.PI / 6, 0, Br, 2, V, 50) * 1000 * Br * 2 / 2.3, por.Rd, 6);
            Assert.Equal(V, por.Ed, 9);
            Assert.True(pr.IsCalc);
        }

        [Fact]
        public void A_steel_floor_beam_section_is_checked_at_ULS_for_bending_and_shear()
        {
            // IPE 200 (Wpl 220.6 cm³, Av 14 cm²) in S275 spanning 5 m under 20 kN/m: M = 62.5 kNm at midspan, T = 50 kN at the support.
            csiComponent c = new csiComponent("");
            c.registerObject(new csiTipologia(c));
            c.registerObject(new csiSezioneSolaioAcciaio(c));
            c.registerObject(new csiSezioneVerificaSolaioAcciaioSLU(c));
            csiTipologia ipe = new csiTipologia(c) { Nome = "IPE200" };
            ipe.setVar("Wply", 220.6);
            ipe.setVar("Avz", 14.0);
            c.addNewObject(ipe);
            csiSezioneSolaioAcciaio sez = new csiSezioneSolaioAcciaio(c);
            sez.createDataRow();
            sez.setVar("Nome", "S1"); sez.Profilato = "IPE200"; sez.fyk = 275;
            c.addNewObject(sez);
            SolaioInAcciaio solaio = new SolaioInAcciaio(new sezStructProfilato(10, 20));
            solaio.addTratto(5, 20);

            csiSezioneVerificaSolaioAcciaioSLU mezzeria = new csiSezioneVerificaSolaioAcciaioSLU(c);
            mezzeria.createDataRow();
            mezzeria.setVar("Sezione", "S1");
            mezzeria.fill(solaio, 1, 2.5);
            Assert.Equal(62.5, mezzeria.M, 9);
            Assert.Equal(0, mezzeria.T, 9);
            Assert.Equal(220.6 * 275 / 1.05 / 1000, mezzeria.Mrd, 9);
            Assert.Equal(20, mezzeria.Q);
            Assert.Equal("M>Mrd", mezzeria.Verifica);

            csiSezioneVerificaSolaioAcciaioSLU appoggio = new csiSezioneVerificaSolaioAcciaioSLU(c);
            appoggio.createDataRow();
            appoggio.setVar("Sezione", "S1");
            appoggio.fill(solaio, 1, 0);
            Assert.Equal(50, appoggio.T, 9);
            Assert.Equal(14 * 27500 / (1.05 * Math.Sqrt(3)) / 1000, appoggio.Vrd, 9);
            Assert.Equal("sezione verificata", appoggio.Verifica);
        }
    }
}
