using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using brineLix;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using selbeZa;
using SharpKml.Engine;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class BrineLixTests
    {
        /// <summary>The program's command manager answers yes to every question; the commands sent are kept.</summary>
        static List<csiActionCommand> comandi(csiComponent c)
        {
            List<csiActionCommand> l = new List<csiActionCommand>();
            c.handleCommand = ac => { l.Add(ac); return new Dictionary<string, string> { { "Query", "1" } }; };
            return l;
        }

        static csiFgnNet fognatura(string d)
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiFgnNet c = new csiFgnNet(d);
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            c.app = csiTaskManager.app;
            c.FileName = Path.Combine(d, "rete.fgn");
            csiFognatura f = aggiungi(c, new csiFognatura(c));
            f.Nome = "F1";
            f.Tipo = "mista";
            csiLeggePioggia lp = aggiungi(c, new csiLeggePioggia(c));
            lp.Descrizione = "monomia ad un tratto";
            lp.a = 60;
            lp.n = 0.5;
            aggiungi(c, new csiCalcoloReteFognatura(c));
            csiTipologia t = new csiTipologia(c) { Nome = "DN600" };
            t.setVar("Forma2D", "Circolare cava");
            t.setVar("Lunghezza", 0.6);
            t.setVar("Altezza", 0.6);
            t.setVar("Kgs", 75.0);
            c.addNewObject(t);
            foreach (var k in new[] { csiCollettoreScarico.add(c, "C1", new[] { new point3D(0, 0, 100), new point3D(100, 0, 99) }),
                                      csiCollettoreScarico.add(c, "C2", new[] { new point3D(100, 0, 99), new point3D(250, 0, 98) }) })
            {
                k.Tipologia = "DN600";
                k.Ac = 1.5;
                k.Phi = 0.6;
                k.Wp = 40;
                k.tr = 10;
            }
            csiPozzetto p = csiPozzetto.add(c, 100, 0, 101);
            p.Funzione = "ispezione";
            return c;
        }

        static string cella(WorksheetPart wp, string nome)
        {
            return Excel.getSheetS(wp, nome, null);
        }

        static WorksheetPart foglio(SpreadsheetDocument doc, string nome)
        {
            Sheet s = doc.WorkbookPart.Workbook.Descendants<Sheet>().First(x => x.Name == nome);
            return (WorksheetPart)doc.WorkbookPart.GetPartById(s.Id);
        }

        [Fact]
        public void Sewer_network_is_exported_to_a_workbook_by_the_xls_command()
        {
            string d = cartella();
            csiFgnNet c = fognatura(d);
            var log = comandi(c);
            string f = Path.Combine(d, "rete.xlsx");

            edsCommandManager.handleCommand(new csiActionCommand(c, null) { cmd = 131, mode = 1, filename = f });

            Assert.Equal("Modello esportato in <" + f + ">", log.Single().title);
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(f, false))
            {
                Assert.Equal(new[] { "Fognatura", "Pozzetti", "Collettori", "VerificaPortateMassime", "Profili" },
                    doc.WorkbookPart.Workbook.Descendants<Sheet>().Select(s => s.Name.Value).ToArray());
                WorksheetPart fgn = foglio(doc, "Fognatura");
                Assert.Equal("F1", cella(fgn, "B1"));
                Assert.Equal("monomia ad un tratto", cella(fgn, "A6"));
                Assert.Equal(60, Excel.getSheetD(fgn, "B6", 0));
                WorksheetPart col = foglio(doc, "Collettori");
                Assert.Equal("C2", cella(col, "A4"));
                Assert.Equal(1.5, Excel.getSheetD(col, "E4", 0));
                Assert.Equal("100;0;99;250;0;98", cella(col, "I4"));
                Assert.Equal("P1", cella(foglio(doc, "Pozzetti"), "A3"));
                Assert.Equal("ispezione", cella(foglio(doc, "Pozzetti"), "D3"));
            }
        }

        [Fact]
        public void Workbook_import_replaces_the_sewer_network_with_the_exported_one()
        {
            string d = cartella();
            csiFgnNet c = fognatura(d);
            comandi(c);
            string f = Path.Combine(d, "rete.xlsx");
            Xls.exportFgn(c, f, null);
            ((csiCollettoreScarico)c.getObject(115, 1)).Ac = 9;
            ((csiLeggePioggia)c.getObject(3122, 1)).a = 30;

            edsCommandManager.handleCommand(new csiActionCommand(c, null) { cmd = 148, mode = 1, filename = f });

            Assert.Equal(2, c.getDataCount(115));
            csiCollettoreScarico k = (csiCollettoreScarico)c.getObject(115, "Nome", "C2");
            Assert.Equal(1.5, k.Ac);
            Assert.Equal(98, k.loadCoords(0)[1].z);
            // The manholes are replaced, not added again.
            Assert.Equal(1, c.getDataCount(116));
            Assert.Equal("ispezione", ((csiPozzetto)c.getObject(116, 1)).Funzione);
            Assert.Equal(60, ((csiLeggePioggia)c.getObject(3122, 1)).a);
        }

        [Fact]
        public void Water_network_is_written_as_KML_beside_the_model_by_the_kml_command()
        {
            string d = cartella();
            csiComponent c = new csiComponent(d);
            c.registerObject(new csiPozzettoAcquedotto(c));
            c.registerObject(new csiCondotta(c));
            c.FileName = Path.Combine(d, "rete.acq");
            var log = comandi(c);
            csiPozzettoAcquedotto.add(c, new point3D(41.9, 12.5, 20));
            csiCondotta.add(c, "C1", new[] { new point3D(41.9, 12.5, 20), new point3D(41.95, 12.55, 18) });

            edsCommandManager.handleCommand(new csiActionCommand(c, null) { cmd = 152, mode = 1 });

            string f = Path.Combine(d, "rete.kml");
            Assert.Contains(log, ac => ac.cmd == csiActionCommand.cmd_EXECUTE_EXTERNAL_TEXT && ac.filename == f);
            // Read back as the KML import reads it.
            SharpKml.Dom.Placemark[] pm;
            using (FileStream s = File.OpenRead(f))
                pm = KmlFile.Load(s).Root.Flatten().OfType<SharpKml.Dom.Placemark>().ToArray();
            Assert.Equal(new[] { "P1", "C1" }, pm.Select(p => p.Name).ToArray());
            // Model x is the latitude, y the longitude.
            SharpKml.Base.Vector v = ((SharpKml.Dom.Point)pm[0].Geometry).Coordinate;
            Assert.Equal(new[] { 41.9, 12.5, 20 }, new[] { v.Latitude, v.Longitude, v.Altitude.Value });
            Assert.Equal(new[] { 41.9, 41.95 }, ((SharpKml.Dom.LineString)pm[1].Geometry).Coordinates.Select(c => c.Latitude).ToArray());
            Assert.Equal("#condotta", pm[1].StyleUrl.OriginalString);
        }

        [Fact]
        public void Sales_invoice_is_written_as_FatturaPA_xml_with_its_recalculated_lines()
        {
            string d = cartella();
            csiComponent c = new csiComponent(d);
            c.registerObject(new csiAnagrafica(c));
            c.registerObject(new csiCliente(c));
            c.registerObject(new csiFatturaVendita(c));
            c.registerObject(new csiVoceFatturaVendita(c));
            csiAnagrafica studio = aggiungi(c, new csiAnagrafica(c));
            studio.Nominativo = "Studio Rossi";
            studio.PIVA = "01234567890";
            csiAnagrafica cli = aggiungi(c, new csiAnagrafica(c));
            cli.Nominativo = "Comune di Prova";
            cli.PIVA = "09876543210";
            aggiungi(c, new csiCliente(c)).setVar("Codice", "CL1");
            ((csiCliente)c.getObject(641, 1)).Nominativo = "Comune di Prova";
            csiFatturaVendita fv = aggiungi(c, new csiFatturaVendita(c));
            fv.Numero = "12";
            fv.Data = new DateTime(2026, 3, 1);
            fv.Cliente = "CL1";
            foreach (var (desc, q, pu) in new[] { ("Progetto", 1.0, 1000.0), ("Sopralluoghi", 3.0, 150.0) })
            {
                csiVoceFatturaVendita v = aggiungi(c, new csiVoceFatturaVendita(c));
                v.Fattura = "12";
                v.Descrizione = desc;
                v.Qta = q;
                v.PrezzoU = pu;
                v.codIVA = "22";
            }
            string f = Path.Combine(d, "fatt_12.xml");

            Assert.True(csiFatturaElettronica.Export(c, fv, studio, f));

            XElement x = XDocument.Load(f).Root;
            Func<XElement, decimal> importo = e => decimal.Parse(e.Value, CultureInfo.InvariantCulture);
            Assert.Equal("09876543210", (string)x.Descendants("CessionarioCommittente").Descendants("IdCodice").Single());
            XElement dg = x.Descendants("DatiGeneraliDocumento").Single();
            Assert.Equal(new[] { "TD01", "EUR", "12" }, new[] { "TipoDocumento", "Divisa", "Numero" }.Select(n => (string)dg.Element(n)).ToArray());
            Assert.Equal(new DateTime(2026, 3, 1), DateTime.Parse((string)dg.Element("Data"), CultureInfo.InvariantCulture));
            Assert.Equal(1769m, importo(dg.Element("ImportoTotaleDocumento")));
            Assert.Equal(new[] { "1", "2" }, x.Descendants("NumeroLinea").Select(e => e.Value).ToArray());
            Assert.Equal(new[] { 1000m, 450m }, x.Descendants("PrezzoTotale").Select(importo).ToArray());
            Assert.Equal(new[] { 220m, 99m }, x.Descendants("Imposta").Select(importo).ToArray());
        }

        [Fact]
        public void Sewer_network_is_written_as_SWMM_input_with_a_design_storm_of_the_rain_law_depth()
        {
            string d = cartella();
            csiFgnNet c = fognatura(d);
            string f = Path.Combine(d, "rete.inp");

            Swmm.export(c, f, new Dictionary<string, string> { { "DurataSym", "6" }, { "formap", "chicago" }, { "tp", "1,5" }, { "dp", "0.25" } });

            string[] l = File.ReadAllLines(f);
            Func<string, string[]> sez = s => l.SkipWhile(r => r != "[" + s + "]").Skip(1).TakeWhile(r => r != "").ToArray();
            Assert.Equal(new[] { "N1", "P1" }, sez("JUNCTIONS").Select(r => r.Split(' ')[0]).ToArray());
            Assert.Equal("N3", sez("OUTFALLS").Single().Split(' ')[0]);
            Assert.Equal(new[] { "C1 N1 P1", "C2 P1 N3" }, sez("CONDUITS").Select(r => string.Join(" ", r.Split(' ').Take(3))).ToArray());
            Assert.Contains("END_TIME 06:00:00", sez("OPTIONS"));
            Assert.Equal(2, sez("SUBCATCHMENTS").Length);
            // The storm's steps (15 min) hold the law's depth a·tp^n over 1.5 h, peaking at 45 min.
            double[] i = sez("TIMESERIES").Select(r => double.Parse(r.Split(' ').Last(), CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(60 * Math.Sqrt(1.5), i.Sum() * 0.25, 6);
            Assert.Equal(i.Max(), i[2]);
            Assert.Equal(i[2], i[3], 6);
            Assert.Equal(0, i.Last());
        }
    }
}
