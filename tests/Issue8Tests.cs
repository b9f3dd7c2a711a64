using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using Xunit;

namespace tests
{
    public class Issue8Tests
    {
        static csiComponent modello(params string[] tipi)
        {
            csiComponent c = new csiComponent("");
            foreach (string t in tipi) c.registerObject(t, false);
            return c;
        }

        static T nuovo<T>(csiComponent c, Action<T> fill) where T : csiObject
        {
            T o = (T)Activator.CreateInstance(typeof(T), c);
            o.createDataRow();
            fill(o);
            c.addNewObject(o);
            return o;
        }

        [Fact]
        public void Bill_of_quantities_item_sums_its_rows_and_prints_heading_rows_and_total()
        {
            csiComponent c = modello("csiVoceComputo", "csiRigoComputo", "csiPrintRigoComputo");
            csiVoceComputo v = nuovo<csiVoceComputo>(c, x => { x.Articolo = "S1"; x.Descrizione = "Scavo"; x.UnMisura = "mc"; x.Prezzo = 20; });
            nuovo<csiRigoComputo>(c, r => { r.Link = v.getLinkName(); r.NPS = 2; r.Lung = 10; r.Larg = 0.8; r.Alt = 1.5; });
            nuovo<csiRigoComputo>(c, r => { r.Link = v.getLinkName(); r.Lung = 4; });   // blank factors count as 1
            nuovo<csiRigoComputo>(c, r => { r.Link = "VoceComputo.altra"; r.Lung = 99; });

            Assert.Equal(0, new csiRigoComputo(c).getQta());
            Assert.Equal(28, v.calcQta(), 9);
            Assert.Equal(560, v.Importo, 9);

            csiObject[] righe = csiPrintRigoComputo.add(c, v, 1, 0, 0);
            Assert.Equal(4, righe.Length);
            Assert.Equal("Sommano", righe[3].getVarS("Descrizione"));
            Assert.Equal("28", righe[3].getVarS("Qta"));
            Assert.Equal("560", righe[3].getVarS("Importo"));
        }

        [Fact]
        public void Registry_copy_adds_only_missing_names_and_lookups_by_two_fields()
        {
            csiComponent gara = modello("csiAnagrafica");
            csiComponent archivio = modello("csiAnagrafica");
            gara.cmpAnagrafica = archivio;
            nuovo<csiAnagrafica>(gara, a => { a.Nominativo = "Alfa srl"; a.Comune = "Parma"; });
            nuovo<csiAnagrafica>(archivio, a => { a.Nominativo = "Alfa srl"; a.Comune = "Milano"; });
            nuovo<csiAnagrafica>(archivio, a => { a.Nominativo = "Beta spa"; a.Comune = "Roma"; a.Provincia = "RM"; });

            gara.updateAnagrafica("Nominativo", false);
            Assert.Equal(2, gara.getDataCount(100));
            Assert.Equal("Parma", ((csiAnagrafica)gara.getObject(100, "Nominativo", "Alfa srl")).Comune);
            Assert.Equal("RM", ((csiAnagrafica)gara.getObject(100, "Nominativo", "Beta spa")).Provincia);
            gara.updateAnagrafica("Nominativo", true);
            Assert.Equal("Milano", ((csiAnagrafica)gara.getObject(100, "Nominativo", "Alfa srl")).Comune);

            csiObject[] tutti = gara.getObjects(100);
            Assert.Equal(2, csiComponent.indexOf("Beta spa", tutti, "Nominativo"));
            Assert.Equal(0, csiComponent.indexOf("Gamma", tutti, "Nominativo"));
            Assert.Single(gara.getObjects(100, "Comune", "Roma", "Provincia", "RM", true));
            Assert.Empty(gara.getObjects(100, "Comune", "Roma", "Provincia", "MI", true));
        }

        [Fact]
        public void Maps_stand_in_answers_from_the_local_table_named_by_the_setting()
        {
            string table = Path.GetTempFileName();
            File.WriteAllLines(table, new[] { "44.80;10.33;57.5;Piazza Garibaldi, Parma", "45.46;9.19;122;Piazza del Duomo, Milano" });
            string old = Environment.GetEnvironmentVariable("GOOGLE_MAPS_TABLE");
            try
            {
                Environment.SetEnvironmentVariable("GOOGLE_MAPS_TABLE", table);
                maps.GoogleApiKeyMapGeoCoding = "locale";
                point3D[] pts = maps.getElevations(new[] { new point3D(44.81, 10.32, 0), new point3D(45.40, 9.20, 0) });
                Assert.Equal(57.5, pts[0].z);
                Assert.Equal(122, pts[1].z);
                point2D p = maps.getGeoPosition("piazza del duomo, milano");
                Assert.Equal(45.46, p.x);
                Assert.Equal(9.19, p.y);
                Assert.Null(maps.getGeoPosition("Via Ignota"));

                Environment.SetEnvironmentVariable("GOOGLE_MAPS_TABLE", null);
                Assert.Null(maps.getElevations(new[] { new point3D(44.8, 10.3, 0) }));
            }
            finally
            {
                Environment.SetEnvironmentVariable("GOOGLE_MAPS_TABLE", old);
                maps.GoogleApiKeyMapGeoCoding = "";
                File.Delete(table);
            }
        }

        static TableRow riga(params string[] celle)
        {
            return new TableRow(celle.Select(t => new TableCell(new Paragraph(new Run(new Text(t))))));
        }

        [Fact]
        public void Word_report_repeats_a_marked_table_row_per_object_and_fills_placeholders()
        {
            string f = Path.GetTempFileName() + ".docx";
            using (WordprocessingDocument d = WordprocessingDocument.Create(f, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                d.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(new Run(new Text("Gara {Gara.")), new Run(new Text("Oggetto}"))),
                    new Table(riga("{Partecipante|Stato='Valido'}"), riga("Nome", "Ribasso"), riga("{Partecipante.Nominativo}", "{Partecipante.Ribasso}")),
                    new Paragraph()));
            }
            try
            {
                Wordprocessor wp = new Wordprocessor();
                wp.open(f);
                Wordprocessor.csiInfoTable[] t = wp.extractCsiTables(s => s == "{Partecipante}" ? 332 : 0);
                Assert.Single(t);
                Assert.Equal("Partecipante", t[0].objectname);
                Assert.Equal("Stato='Valido'", t[0].filter);
                t[0].numR = 3;
                wp.expandCsiTables(t);
                Regex ph = new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}");
                wp.replacePatternInTable(t[0].table, ph, m => m.Value.Trim('{', '}').Split('$')[1]);
                wp.replacePatternInParagraph(ph, m => "Lavori stradali");
                wp.removeEmptyParagraphs();
                wp.save();
                wp.close();

                using (WordprocessingDocument d = WordprocessingDocument.Open(f, false))
                {
                    Body b = d.MainDocumentPart.Document.Body;
                    Assert.Equal("Gara Lavori stradali", b.Elements<Paragraph>().First().InnerText);
                    string[] righe = b.Descendants<TableRow>().Select(r => string.Join("|", r.Elements<TableCell>().Select(c => c.InnerText))).ToArray();
                    Assert.Equal(new[] { "Nome|Ribasso", "1|1", "2|2", "3|3" }, righe);
                    Assert.Single(b.Elements<Paragraph>());
                }
            }
            finally { File.Delete(f); }
        }
    }
}
