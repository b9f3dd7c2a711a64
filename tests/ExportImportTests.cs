/*
 * Drives the sewer, studio and runoff models through the program's own menus and commands, then
 * checks what each export writes or each import changes. Every test but the last opens a
 * ProgramSession, and each dialog answer is queued on it before the menu item or command that
 * raises the dialog. fognatura builds a small network, saves it and drops it from the task
 * manager's domains; apri then reopens the saved file through the menu, so the tests work on the
 * model as a user would have it. Models built in code instead are wired with gestori before any
 * command runs on them.
 */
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
    /// <summary>The exports and imports as the program runs them: from the project tab's Esporta/Importa, through brineLix.</summary>
    public class ExportImportTests
    {
        /// <summary>A sewer network of two collectors (DN400 and DN600) with a manhole between them, saved in d.</summary>
        static string fognatura(string d)
        {
            csiFgnNet c = new csiFgnNet(csiTaskManager.EdsDIR);
            c.registerObjects();
            c.app = csiTaskManager.app;
            c.FileName = Path.Combine(d, "rete.fgn");
            csiFognatura f = aggiungi(c, new csiFognatura(c));
            f.Nome = "F1";
            f.Tipo = "mista";
            csiLeggePioggia lp = aggiungi(c, new csiLeggePioggia(c));
            lp.a = 60;
            lp.n = 0.5;
            aggiungi(c, new csiCalcoloReteFognatura(c));
            tipologia(c, "DN400", "Circolare cava", 0.4, 0.4, "Kgs", 75);
            tipologia(c, "DN600", "Circolare cava", 0.6, 0.6, "Kgs", 75);
            // C1 ends where C2 begins, at (100, 0, 99). The SWMM test later sees that shared
            // vertex as the node P1 joining the two collectors, with lengths 100 and 150, the
            // distances between each collector's vertices.
            csiCollettoreScarico k1 = csiCollettoreScarico.add(c, "C1", new[] { new point3D(0, 0, 100), new point3D(100, 0, 99) });
            csiCollettoreScarico k2 = csiCollettoreScarico.add(c, "C2", new[] { new point3D(100, 0, 99), new point3D(250, 0, 98) });
            k1.Tipologia = "DN400";
            k2.Tipologia = "DN600";
            // Both collectors get the same area 1.5 and coefficient 0.6, so the Excel test can
            // tell an edited C2 from an untouched C1 by Ac alone.
            foreach (csiCollettoreScarico k in new[] { k1, k2 }) { k.Ac = 1.5; k.Phi = 0.6; }
            // The manhole stands over the shared vertex, at height 101; the KML test reads these
            // three coordinates back.
            csiPozzetto.add(c, 100, 0, 101);
            c.Save();
            // The saved file, not this in-memory model, is what the tests go on to open.
            csiTaskManager.Domains.Remove(c);
            return c.FileName;
        }

        /// <summary>The model opened from the menu (Apri and its file dialog).</summary>
        static csiComponent apri(ProgramSession s, string f)
        {
            // The file name is queued before the menu command whose open dialog takes it. The
            // assert then proves the active domain is the file just opened.
            s.Answer(ProgramSession.FileName(f));
            s.Menu("OpenModel");
            Assert.Equal(f, csiTaskManager.activeDomain.FileName);
            return csiTaskManager.activeDomain;
        }

        /// <summary>Answers brineLix's export dialog: the file chosen, the model exported, the dialog closed.</summary>
        static void esporta(ProgramSession s, string file)
        {
            // Three button answers and then a file name are queued for brineLix's export dialog;
            // the caller runs the menu command that shows the dialog afterwards.
            s.Answer(ProgramSession.Buttons("Seleziona...", "Esporta", "Chiudi"));
            s.Answer(ProgramSession.FileName(file));
        }

        /// <summary>The component made as the program makes one it opens: its command handlers, the bridge among them.</summary>
        static void gestori(csiComponent c)
        {
            // Models made in code, not opened, get these three handlers from the task manager; the
            // invoice and SWMM-import tests set them before running commands on their objects.
            c.handleCommand = csiTaskManager.handleCommand;
            c.handleCommandCAD = csiTaskManager.handleCommandCAD;
            c.handleCommandBridge = csiTaskManager.handleCommandBridge;
        }

        [Fact]
        public void Sewer_network_goes_to_an_Excel_workbook_and_a_value_changed_there_comes_back()
        {
            using (var s = new ProgramSession())
            {
                string d = cartella();
                csiComponent c = apri(s, fognatura(d));
                string x = Path.Combine(d, "rete.xlsx");

                esporta(s, x);
                s.Menu("ExportXls");

                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(x, true))
                {
                    // The sheet is found by its name and its part by relationship id, so the test
                    // does not depend on where the sheet sits in the workbook.
                    Sheet sh = doc.WorkbookPart.Workbook.Descendants<Sheet>().First(w => w.Name == "Collettori");
                    WorksheetPart wp = (WorksheetPart)doc.WorkbookPart.GetPartById(sh.Id);
                    // Collectors start at row 3, C1 then C2; E4 is C2's area, still the 1.5 set in
                    // fognatura.
                    Assert.Equal(new[] { "C1", "C2" }, new[] { "A3", "A4" }.Select(n => Excel.getSheetS(wp, n, "")).ToArray());
                    Assert.Equal(1.5, Excel.getSheetD(wp, "E4", 0));
                    // SetCellValue takes column then row: column 5, row 4 is the E4 just read, now
                    // 2.5. The worksheet is saved before the document closes, so the import can
                    // read the change.
                    Excel.SetCellValue(doc, wp.Worksheet, 5, 4, 2.5);
                    wp.Worksheet.Save();
                }

                // The Importa dialog gets the same file, and Yes answers the confirmation that
                // follows. All three answers are queued before ImportXls runs.
                s.Answer(ProgramSession.Buttons("Seleziona...", "Importa"));
                s.Answer(ProgramSession.FileName(x));
                s.Answer(ProgramSession.Button("Yes"));
                s.Menu("ImportXls");

                // C2 carries the 2.5 written into E4, while C1 keeps its exported 1.5.
                Assert.Equal(2.5, ((csiCollettoreScarico)c.getObject(115, "Nome", "C2")).Ac);
                Assert.Equal(1.5, ((csiCollettoreScarico)c.getObject(115, "Nome", "C1")).Ac);
                // the workbook's network takes the place of the model's: nothing is added again
                Assert.Equal(2, c.getDataCount(115));
                Assert.Equal(1, c.getDataCount(116));
            }
        }

        [Fact]
        public void Calculation_method_s_own_parameter_comes_back_from_the_sewer_Excel_workbook()
        {
            using (var s = new ProgramSession())
            {
                string d = cartella();
                csiComponent c = apri(s, fognatura(d));
                // The calculation object added in fognatura, kept across both passes of the loop.
                csiCalcoloReteFognatura k = (csiCalcoloReteFognatura)c.getObject(3134, 1);
                // Invaso-K keeps its formula for K, Invaso-Iannelli its Cotecchia coefficient.
                foreach (string metodo in new[] { "Invaso-K", "Invaso-Iannelli" })
                {
                    string x = Path.Combine(d, metodo + ".xlsx");
                    // Each pass first resets both parameters to the values being exported, so
                    // nothing imported in the previous pass carries over into this one.
                    k.Metodo = metodo;
                    k.FormulaK = "Ciaponi e Papiri";
                    k.Cotecchia = 0.3;
                    esporta(s, x);
                    s.Menu("ExportXls");
                    // These are changed after the export, so the asserts can tell a value brought
                    // back by the import (the first formula, 0.3) from one left in the model (the
                    // second formula, 0.27).
                    k.FormulaK = "Desbordes";
                    k.Cotecchia = 0.27;

                    s.Answer(ProgramSession.Buttons("Seleziona...", "Importa"));
                    s.Answer(ProgramSession.FileName(x));
                    s.Answer(ProgramSession.Button("Yes"));
                    s.Menu("ImportXls");

                    Assert.Equal(metodo, k.Metodo);
                    // Invaso-K gets its formula back but keeps Cotecchia at 0.27; Invaso-Iannelli
                    // gets Cotecchia back to 0.3 but keeps the second formula.
                    Assert.Equal(metodo == "Invaso-K" ? "Ciaponi e Papiri" : "Desbordes", k.FormulaK);
                    Assert.Equal(metodo == "Invaso-K" ? 0.27 : 0.3, k.Cotecchia);
                }
            }
        }

        [Fact]
        public void Excel_import_of_a_collector_row_without_coordinates_leaves_the_row_before_as_it_is()
        {
            using (var s = new ProgramSession())
            {
                string d = cartella();
                csiComponent c = apri(s, fognatura(d));
                string x = Path.Combine(d, "rete.xlsx");

                esporta(s, x);
                s.Menu("ExportXls");

                // C2's row loses its vertices and gets another area
                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(x, true))
                {
                    Sheet sh = doc.WorkbookPart.Workbook.Descendants<Sheet>().First(w => w.Name == "Collettori");
                    WorksheetPart wp = (WorksheetPart)doc.WorkbookPart.GetPartById(sh.Id);
                    // Column 9, row 4 is C2's vertex cell, now emptied. The area 2.5 written into
                    // column 5 of the same row shows whether a row without coordinates spills into
                    // another collector.
                    Excel.SetCellValue(doc, wp.Worksheet, 9, 4, "");
                    Excel.SetCellValue(doc, wp.Worksheet, 5, 4, 2.5);
                    wp.Worksheet.Save();
                }

                s.Answer(ProgramSession.Buttons("Seleziona...", "Importa"));
                s.Answer(ProgramSession.FileName(x));
                s.Answer(ProgramSession.Button("Yes"));
                s.Menu("ImportXls");

                // C1, the row before, keeps its typology and area. The count of 1 shows that C2's
                // row made no collector at all.
                csiCollettoreScarico k1 = (csiCollettoreScarico)c.getObject(115, "Nome", "C1");
                Assert.Equal(new object[] { "DN400", 1.5 }, new object[] { k1.Tipologia, k1.Ac });
                Assert.Equal(1, c.getDataCount(115));
            }
        }

        [Fact]
        public void Sewer_network_goes_to_a_SWMM_input_whose_sections_are_the_collectors_typologies()
        {
            using (var s = new ProgramSession())
            {
                string d = cartella();
                apri(s, fognatura(d));
                string f = Path.Combine(d, "rete.inp");

                esporta(s, f);
                s.Menu("ExportSWMM");

                string[] l = File.ReadAllLines(f);
                // Each section runs from its bracketed header to the first blank line. Only each
                // row's first three fields are compared: name, shape and first dimension, here the
                // circular shape with diameter 0.4 or 0.6.
                string[] sez = l.SkipWhile(r => r != "[XSECTIONS]").Skip(1).TakeWhile(r => r != "").ToArray();
                Assert.Equal(new[] { "C1 CIRCULAR 0.4", "C2 CIRCULAR 0.6" }, sez.Select(r => string.Join(" ", r.Split(' ').Take(3))).ToArray());
                // Conduit rows hold name, inlet, outlet and length. The end nodes are N1 and N3,
                // the manhole between them is P1, and the lengths 100 and 150 are each collector's
                // vertex distances.
                Assert.Equal(new[] { "C1 N1 P1 100", "C2 P1 N3 150" },
                    l.SkipWhile(r => r != "[CONDUITS]").Skip(1).TakeWhile(r => r != "").Select(r => string.Join(" ", r.Split(' ').Take(4))).ToArray());
                // the dialog's storm: uniform over an hour, the law's depth a·1^n = 60 mm in 5-minute steps, simulated for 6 h
                Assert.Contains("END_TIME 06:00:00", l);
                // The last field of each timeseries row is parsed with the invariant culture, so a
                // dot is read as the decimal separator.
                double[] i = l.SkipWhile(r => r != "[TIMESERIES]").Skip(1).TakeWhile(r => r != "").Select(r => double.Parse(r.Split(' ').Last(), CultureInfo.InvariantCulture)).ToArray();
                // Intensities are in mm/h over 5-minute steps, so their sum times 5/60 is the rain
                // depth. For example, twelve steps of 60 mm/h give 720 · 5 / 60 = 60, checked to
                // one decimal.
                Assert.Equal(60, i.Sum() * 5 / 60, 1);
            }
        }

        [Fact]
        public void Sewer_network_goes_to_KML_with_its_manholes_and_collectors()
        {
            using (var s = new ProgramSession())
            {
                string d = cartella();
                apri(s, fognatura(d));
                string f = Path.Combine(d, "rete.kml");

                esporta(s, f);
                s.Menu("ExportKml");

                SharpKml.Dom.Placemark[] pm;
                // Flatten walks the whole KML tree, so Placemarks inside folders are found too;
                // they come back in written order, with the manhole first.
                using (FileStream st = File.OpenRead(f))
                    pm = KmlFile.Load(st).Root.Flatten().OfType<SharpKml.Dom.Placemark>().ToArray();
                Assert.Equal(new[] { "P1", "C1", "C2" }, pm.Select(p => p.Name).ToArray());
                SharpKml.Base.Vector v = ((SharpKml.Dom.Point)pm[0].Geometry).Coordinate;
                // Model x, y and z go into the latitude, longitude and altitude slots unchanged:
                // P1, built at (100, 0, 101), reads back as 100, 0, 101.
                Assert.Equal(new[] { 100, 0, 101.0 }, new[] { v.Latitude, v.Longitude, v.Altitude.Value });
                // pm[2] is C2, whose vertices at x 100 and 250 come back as the line's latitudes.
                Assert.Equal(new[] { 100.0, 250 }, ((SharpKml.Dom.LineString)pm[2].Geometry).Coordinates.Select(c => c.Latitude).ToArray());
            }
        }

        [Fact]
        public void Invoice_of_a_studio_model_is_written_as_FatturaPA_by_its_command()
        {
            using (var s = new ProgramSession())
            {
                string d = cartella();
                // A studio model assembled in code. All five object types are registered before
                // any object is added, and the output is later read from FATOUT/export under the
                // same folder d as the model's file name.
                csiComponent c = new csiComponent(csiTaskManager.EdsDIR);
                foreach (csiObject o in new csiObject[] { new csiAnagrafica(c), new csiCliente(c), new csiStudioTecnico(c), new csiFatturaVendita(c), new csiVoceFatturaVendita(c) })
                    c.registerObject(o);
                c.FileName = Path.Combine(d, "studio.studio");
                gestori(c);
                foreach (var (nome, piva) in new[] { ("Studio Rossi", "01234567890"), ("Comune di Prova", "09876543210") })
                {
                    csiAnagrafica a = aggiungi(c, new csiAnagrafica(c));
                    a.Nominativo = nome;
                    a.PIVA = piva;
                }
                // The studio's holder names the first registry entry, whose PIVA becomes the
                // seller's IdCodice.
                aggiungi(c, new csiStudioTecnico(c)).Intestatario = "Studio Rossi";
                csiCliente cli = aggiungi(c, new csiCliente(c));
                cli.Codice = "CL1";
                cli.Nominativo = "Comune di Prova";
                csiFatturaVendita fv = aggiungi(c, new csiFatturaVendita(c));
                fv.Numero = "12";
                fv.Data = new DateTime(2026, 3, 1);
                // The invoice refers to its client by the code CL1, and the client refers to the
                // second registry entry by name; that entry's PIVA becomes the buyer's IdCodice.
                fv.Cliente = "CL1";
                foreach (var (desc, q, pu) in new[] { ("Progetto", 1.0, 1000.0), ("Sopralluoghi", 3.0, 150.0) })
                {
                    csiVoceFatturaVendita v = aggiungi(c, new csiVoceFatturaVendita(c));
                    // Each line is tied to the invoice by its number 12, which also names the
                    // output file fatt_12.xml.
                    v.Fattura = "12";
                    v.Descrizione = desc;
                    v.Qta = q;
                    v.PrezzoU = pu;
                    v.codIVA = "22";
                }

                // A single Esporta answer is queued for the dialog opened by the Fattura
                // elettronica command.
                s.Answer(ProgramSession.Buttons("Esporta"));
                esegui(fv, "Fattura elettronica");

                XElement x = XDocument.Load(Path.Combine(d, "FATOUT", "export", "fatt_12.xml")).Root;
                Assert.Equal("01234567890", (string)x.Descendants("CedentePrestatore").Descendants("IdCodice").First());
                Assert.Equal("09876543210", (string)x.Descendants("CessionarioCommittente").Descendants("IdCodice").First());
                Func<XElement, decimal> importo = e => decimal.Parse(e.Value, CultureInfo.InvariantCulture);
                // Worked totals: 1 × 1000 + 3 × 150 = 1450 taxable. Code 22 gives 22 % tax, 220 +
                // 99 = 319, so the document total is 1450 + 319 = 1769.
                Assert.Equal(1769m, importo(x.Descendants("ImportoTotaleDocumento").Single()));
                Assert.Equal(new[] { 1000m, 450m }, x.Descendants("PrezzoTotale").Select(importo).ToArray());
                Assert.Equal(new[] { 220m, 99m }, x.Descendants("Imposta").Select(importo).ToArray());
            }
        }

        [Fact]
        public void SWMM_import_gives_the_model_the_file_s_rain_catchments_and_reaches_with_their_lengths()
        {
            using (var s = new ProgramSession())
            {
                string d = cartella();
                string f = Path.Combine(d, "rete.inp");
                // Conduit lengths other than the distances between the nodes.
                File.WriteAllLines(f, new[] {
                    "[OPTIONS]", "FLOW_UNITS LPS", "",
                    "[RAINGAGES]", "P1 INTENSITY 0:05 1 TIMESERIES S1", "",
                    "[SUBCATCHMENTS]", "S1 P1 N1 2 50 100 1 0", "",
                    "[JUNCTIONS]", "N1 100 2 0 0 0", "N2 99 2 0 0 0", "",
                    "[OUTFALLS]", "N3 98 FREE NO", "",
                    "[CONDUITS]", "T1 N1 N2 120 0.013 0 0 0", "T2 N2 N3 180 0.013 0 0 0", "",
                    "[COORDINATES]", "N1 0 0", "N2 100 0", "N3 250 0", "" });
                // A runoff-network model built in code. The network object is registered, added
                // and wired with gestori before the import command runs on it.
                csiRetiDeflusso c = new csiRetiDeflusso(csiTaskManager.EdsDIR);
                c.registerObjects();
                c.registerObject(new csiRDRete(c));
                c.FileName = Path.Combine(d, "rete.rd");
                gestori(c);
                csiRDRete rete = aggiungi(c, new csiRDRete(c));
                rete.Simulazione = true;

                // The file name answers the import command's open dialog.
                s.Answer(ProgramSession.FileName(f));
                esegui(rete, "Importa file INP");

                Assert.Equal(new[] { "T1", "T2" }, c.getObjects(1002).Select(t => t.getName()).ToArray());
                // The lengths 120 and 180 come from the CONDUITS rows, not from the node distances
                // 100 and 150 implied by COORDINATES.
                Assert.Equal(new[] { 120.0, 180 }, c.getObjects(1002).Select(t => ((csiRDTratto)t).Lunghezza).ToArray());
                // FLOW_UNITS LPS becomes the model's flow unit l/sec.
                Assert.Equal("l/sec", ((csiRDRete)c.getMainObject()).UdmQ);
                Assert.Equal(new[] { "P1" }, c.getObjects(1003).Select(o => o.getVarS("Nome")));
                csiRDBacino b = (csiRDBacino)c.getObject(1004, 1);
                // The subcatchment keeps its name and its rain gauge P1. Its outlet N1 is stored
                // as a reference prefixed with RDNodo.
                Assert.Equal(new[] { "S1", "P1", "RDNodo.N1" }, new[] { b.Nome, b.getVarS("Pioggia"), b.Recapito });
            }
        }

        [Fact]
        public void GIS_tool_with_no_program_set_on_a_model_starts_nothing_and_raises_no_error()
        {
            using (var s = new ProgramSession())
            {
                apri(s, fognatura(cartella()));
                // The answers used by the open dialog are dropped, so any dialog recorded after
                // this point can only come from the GIS tool.
                s.Dialogs.Clear();
                // Precondition: no program path is configured under csiMap.exe.
                Assert.Equal("", csiConfig.getValue("csiMap.exe", ""));

                csiTaskManager.menu.OnClick(csiTaskManager.menu.mainBarra.items.First(m => m.tag == "GISTool"));
                // DoEvents lets anything the click queued on the message loop run before the
                // check.
                System.Windows.Forms.Application.DoEvents();

                Assert.Empty(s.Dialogs);
            }
        }

        /// <summary>Each domain's Esporta/Importa: what brineLix makes for it, as far as the application's flags allow.</summary>
        [Fact]
        public void Export_and_import_entries_are_brineLix_jobs_the_application_allows()
        {
            // This test has no ProgramSession and replaces csiTaskManager.app directly; both
            // config values below are set on that shared instance.
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiFgnNet fgn = new csiFgnNet("") { FileName = "rete.fgn" };
            csiAcqNet acq = new csiAcqNet("") { FileName = "rete.acq" };
            Func<csiMenu[], string[]> tags = m => m.Select(x => x.tag).ToArray();

            // With the test flags, each domain lists its entries in the order asserted here.
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
            Assert.Equal(new[] { "ExportXls", "ExportKml", "ExportIfc", "ExportSWMM" }, tags(fgn.getExportTask()));
            Assert.Equal(new[] { "ImportXls" }, tags(fgn.getImportTask()));
            // ExportAcq is filtered out in both checks, so whether it appears is left unchecked.
            Assert.Equal(new[] { "ExportKml", "ExportIfc" }, tags(acq.getExportTask()).Where(t => t != "ExportAcq").ToArray());
            Assert.Equal(new[] { "ImportXls" }, tags(acq.getImportTask()));

            // No licensed function: only the SWMM file, which no flag gates.
            csiTaskManager.app.config = 0;
            // With config 0, ImportXls and the Excel, KML and IFC exports all drop out for both
            // domains.
            Assert.Equal(new[] { "ExportSWMM" }, tags(fgn.getExportTask()));
            Assert.Empty(fgn.getImportTask());
            Assert.Empty(acq.getExportTask().Where(m => m.tag != "ExportAcq"));
        }
    }
}
