/*
 * Exercises the program's print commands end to end: a calculator's template printed to PDF and
 * then to Word, a building's calculation report written beside its model, and a filtered list
 * printed with one row per shown record. The session tests click menus and read the files left in
 * the session's temp folder, and testo turns each PDF back into text so that assertions match
 * phrases whatever the layout.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class PrintTests
    {
        /// <summary>The text of the PDF (pdftotext), its lines joined by spaces.</summary>
        static string testo(string pdf)
        {
            // The "-" target makes pdftotext write to standard output. That output is read to its
            // end before WaitForExit, so a full pipe cannot block the child process.
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string s = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Collapses every run of spaces, line breaks and form feeds into one space, so
            // "Superficie   2,5\n  km²" compares as "Superficie 2,5 km²".
            return string.Join(" ", s.Split(new[] { ' ', '\n', '\r', '\f' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void Edit_PrintPdf_writes_the_PDF_of_the_calculator_s_template_filled_with_its_values()
        {
            using (var s = new ProgramSession())
            {
                s.Menu("0|CalcPortataBacino");
                csiObject o = csiTaskManager.cmpResources.getObject(csiTaskManager.cmpResources.getCsiTypeByName("CalcPortataBacino"), 1);
                o.setVar("Superficie", 2.5);
                o.setVar("Phi", 0.6);
                // Recalculates after the change of Superficie, so that Q, read below, is current
                // before the print.
                o.ExecuteAction(null, (int)CMD.ONRECALC, 0, 0, "Superficie");
                s.Menu("Edit.PrintPdf");

                string[] pdf = Directory.GetFiles(Path.Combine(s.Dir, "temp"), "*.pdf");
                Assert.Single(pdf);
                string t = testo(pdf[0]);
                Assert.Contains("Portata al colmo di un bacino", t);
                // The decimal separator follows the current culture, so 2.5 is expected as "2,5"
                // under an Italian culture.
                Assert.Contains("Superficie 2" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "5 km²", t);
                Assert.Contains("Portata al colmo " + o.getVarD("Q").ToString("0.###") + " m³/s", t);
                // A leftover brace would mean a placeholder that the print left unfilled.
                Assert.DoesNotContain("{", t);

                // Modifica: the filled template as a Word file, for editing
                s.Menu("Edit.PrintDoc");
                // Drops any .docx that shares its name with a PDF already printed, and requires
                // exactly one other Word file, the one PrintDoc wrote.
                string doc = Directory.GetFiles(Path.Combine(s.Dir, "temp"), "*.docx").Except(pdf.Select(f => Path.ChangeExtension(f, ".docx"))).Single();
                using (var d = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(doc, false))
                    Assert.Contains("Superficie2" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "5km²", d.MainDocumentPart.Document.Body.InnerText);
                // PrintDoc must not have added a second PDF.
                Assert.Single(Directory.GetFiles(Path.Combine(s.Dir, "temp"), "*.pdf"));
                // no viewer here: opening the written file says so, and nothing else is shown
                Assert.All(s.Dialogs, d => Assert.StartsWith(": Impossibile aprire " + s.Dir, d));
            }
        }

        [Fact]
        public void A_building_s_calculation_report_is_written_as_a_PDF_beside_the_model()
        {
            string dir = ModelSetup.cartella();
            string template = Path.Combine(dir, "relazione.docx");
            // A minimal Word template whose single paragraph holds two placeholders of the
            // building calculation.
            using (var d = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(template, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                d.AddMainDocumentPart().Document = new DocumentFormat.OpenXml.Wordprocessing.Document(new DocumentFormat.OpenXml.Wordprocessing.Body(
                    new DocumentFormat.OpenXml.Wordprocessing.Paragraph(new DocumentFormat.OpenXml.Wordprocessing.Run(new DocumentFormat.OpenXml.Wordprocessing.Text("Fattore di struttura {CalcoloEdificio.q}, esito {CalcoloEdificio.Verifica}")))));
            // There is no ProgramSession here, so the program folder is pointed at the
            // repository's dist directly.
            csiTaskManager.EdsDIR = Path.Combine(ProgramSession.Repo, "dist");
            csiEdiMod c = new csiEdiMod(dir);
            c.FileName = Path.Combine(dir, "casa.edimur");
            c.registerObjects();
            csiCalcoloEdificio calc = ModelSetup.nuovo<csiCalcoloEdificio>(c, x => { x.q = 2.5; x.Verifica = "Verificato"; });

            // Backslashes become the platform separator, so the returned path compares with
            // Path.Combine on any system.
            string report = calc.printRelazioneCalcolo(template, csiTask.cmdMODE_VIEW).Replace('\\', Path.DirectorySeparatorChar);

            // The report takes the model file's name, in the model's folder: casa.edimur gives
            // casa.Relazione di calcolo.pdf.
            Assert.Equal(Path.Combine(dir, "casa.Relazione di calcolo.pdf"), report);
            Assert.Equal("%PDF", new string(File.ReadAllText(report).Take(4).ToArray()));
            Assert.Contains("Fattore di struttura 2" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "5, esito Verificato", testo(report));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void List_PrintPdf_writes_the_list_template_with_a_row_for_each_object_the_list_shows()
        {
            using (var s = new ProgramSession())
            {
                csiComponent c = csiTaskManager.openArchivio("anagrafica");
                c.registerObject("csiAnagrafica", false);
                ModelSetup.nuovo<csiAnagrafica>(c, a => { a.Nominativo = "Alfa srl"; a.Indirizzo = "Via Roma 1"; a.Comune = "Parma"; a.Provincia = "PR"; a.PIVA = "01234567890"; });
                ModelSetup.nuovo<csiAnagrafica>(c, a => { a.Nominativo = "Beta spa"; a.Comune = "Milano"; a.Provincia = "MI"; });
                ModelSetup.nuovo<csiAnagrafica>(c, a => { a.Nominativo = "Gamma snc"; a.Comune = "Fidenza"; a.Provincia = "PR"; });
                // Two of the three records have Provincia PR, so the list opened with this filter
                // shows only Alfa srl and Gamma snc.
                csiActionCommand.ShowListEditor(c, s.Window, 100, "Anagrafiche", false, "Provincia='PR'");
                // Lets the list window finish showing before its menu is clicked.
                System.Windows.Forms.Application.DoEvents();
                s.Menu("List.PrintPdf");

                string t = testo(Directory.GetFiles(Path.Combine(s.Dir, "temp"), "*.pdf").Single());
                Assert.Contains("Alfa srl Via Roma 1 Parma PR 01234567890", t);
                Assert.Contains("Gamma snc Fidenza PR", t);
                // Beta spa is in MI, so its absence shows that the print follows the list's filter
                // rather than the whole archive.
                Assert.DoesNotContain("Beta", t);
                // no viewer here: opening the written file says so, and nothing else is shown
                Assert.All(s.Dialogs, d => Assert.StartsWith(": Impossibile aprire " + s.Dir, d));
            }
        }
    }
}
