/*
 * Drives Wordprocessor directly on a Word file built in the test. It finds a marked table, repeats
 * its body row per object, replaces placeholders in the table and in a paragraph, and removes
 * empty paragraphs.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using Xunit;

namespace tests
{
    public class ReportTests
    {
        static TableRow riga(params string[] celle)
        {
            // One cell per text, each cell holding a single paragraph with one run.
            return new TableRow(celle.Select(t => new TableCell(new Paragraph(new Run(new Text(t))))));
        }

        [Fact]
        public void Word_report_repeats_a_marked_table_row_per_object_and_fills_placeholders()
        {
            string f = Path.GetTempFileName() + ".docx";
            using (WordprocessingDocument d = WordprocessingDocument.Create(f, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                // The paragraph's placeholder is split across two runs, so a match must read the
                // paragraph's text as a whole to end as "Gara Lavori stradali".
                d.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(new Run(new Text("Gara {Gara.")), new Run(new Text("Oggetto}"))),
                    new Table(riga("{Partecipante|Stato='Valido'}"), riga("Nome", "Ribasso"), riga("{Partecipante.Nominativo}", "{Partecipante.Ribasso}")),
                    new Paragraph()));
            }
            try
            {
                Wordprocessor wp = new Wordprocessor();
                wp.open(f);
                // The callback maps the bare object name, such as "{Partecipante}", to a type
                // number, and everything else to 0. The filter after the bar in the marker row
                // comes back separately.
                Wordprocessor.csiInfoTable[] t = wp.extractCsiTables(s => s == "{Partecipante}" ? 332 : 0);
                Assert.Single(t);
                Assert.Equal("Partecipante", t[0].objectname);
                Assert.Equal("Stato='Valido'", t[0].filter);
                t[0].numR = 3;
                wp.expandCsiTables(t);
                Regex ph = new Regex(@"\{{1}[\w|\.|\=|\$]*\}{1}");
                // Each repeated row's placeholders are replaced by what follows '$' inside the
                // braces, which the expected rows show to be the copy's number, 1 to 3.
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
                    // The marker row is gone, the header row stays, and three body rows follow it.
                    Assert.Equal(new[] { "Nome|Ribasso", "1|1", "2|2", "3|3" }, righe);
                    // Only the heading paragraph remains at the body's top level.
                    Assert.Single(b.Elements<Paragraph>());
                }
            }
            finally { File.Delete(f); }
        }
    }
}
