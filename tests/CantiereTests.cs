/*
 * Tests a site-report file loader and a job's man-day calculation. The first test writes a
 * temporary file that mixes "KEY=value" lines with lines giving a key and then its value on the
 * next line. It loads that file and checks how the lines are split into one report per date. The
 * second test builds a component in a fresh folder and creates a job. It then runs the job's
 * man-day action and checks the amounts the new calculation object derives from the job.
 */
using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class CantiereTests
    {
        [Fact]
        public void LoadRapporti_reads_both_formats_and_splits_the_days()
        {
            // Both line formats are mixed in one file, and the third day holds only a subcontract,
            // to show that such a day still gets a report of its own.
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "# rapporto", "DATA=2026-03-02", "CANTIERE", "Ponte", "LAVORAZIONE=Scavi;2",
                "ADDETTO=Rossi;8", "ADDETTO=Bianchi;0", "CARICO=Cemento;10", "SCARICO=Cemento;4",
                "DATA", "2026-03-03", "MATERIALE", "Ghiaia", "3", "COTTIMO=Ditta;Getto;500", "RICAVO=1200",
                "DATA=2026-03-04", "COTTIMO=Ditta;Disarmo;300",
            });
            Cantiere.Rapporto[] r = Cantiere.LoadRapporti(file);
            // The file is deleted straight after loading, so the final call reads a missing file
            // and is expected to return null.
            File.Delete(file);

            Assert.Equal(3, r.Length);
            Assert.Equal("Ponte", r[0].Cantiere);
            Assert.Equal(new DateTime(2026, 3, 2), r[0].Data);
            // Two workers are listed, but only one is kept, so the worker with 0 hours is dropped;
            // the kept one takes the work item "Scavi" set earlier on the same day.
            Assert.Single(r[0].addetti);
            Assert.Equal("Scavi", r[0].addetti[0].Lavorazione);
            // A load keeps its quantity and an unload is stored negated, so 10 and 4 become 10 and
            // -4.
            Assert.Equal(new[] { 10.0, -4.0 }, new[] { r[0].movimentazioni_materiale[0].Qta, r[0].movimentazioni_materiale[1].Qta });
            Assert.Equal(new DateTime(2026, 3, 3), r[1].Data);
            // The work item is not reset when a new date starts, so the next day's material still
            // belongs to "Scavi".
            Assert.Equal("Scavi", r[1].materiali[0].Lavorazione);
            Assert.Equal(500, r[1].cottimi[0].Costo);
            Assert.Equal(1200, r[1].ricavi[0].importo);
            // a day with a subcontract alone is a report of its own
            Assert.Equal(new DateTime(2026, 3, 4), r[2].Data);
            Assert.Equal(300, Assert.Single(r[2].cottimi).Costo);
            Assert.Null(Cantiere.LoadRapporti(file));
        }

        [Fact]
        public void The_first_man_day_calculation_of_a_site_job_takes_its_amount_net_of_overheads_and_margin_and_the_labour_share()
        {
            string dir = ModelSetup.cartella();
            csiComponent c = new csiComponent(dir);
            c.FileName = Path.Combine(dir, "lavori.cantiere");
            c.registerObject("csiCommessa", false);
            c.registerObject("csiCalcUominiGiorno", false);
            csiCommessa j = ModelSetup.nuovo<csiCommessa>(c, x => { x.Descrizione = "Scuola"; x.Costo = 200000; x.SpeseGenerali = 15; x.Utile = 10; });
            j.recalc("Costo");
            // Overheads and margin are applied one after the other: 200000 × 1.15 = 230000, then ×
            // 1.10 = 253000.
            Assert.Equal(253000, j.Importo, 6);

            ModelSetup.esegui(j, "Calcolo uomini-giorno");
            // The calculation object made by the action is read back from the component, and it
            // takes its description from the job.
            csiCalcUominiGiorno u = (csiCalcUominiGiorno)c.getObject(3185, 1);
            Assert.Equal("Scuola", u.Descrizione);
            u.IncidenzaManodopera = 40;
            u.CostoUomoGiorno = 250;
            // The net amount takes the margin and overheads back off: 253000 / 1.10 / 1.15 =
            // 200000. Labour is 40% of that, 80000, and 80000 / 250 per man-day gives 320
            // man-days.
            Assert.Equal(200000, u.ImportoNetto, 6);
            Assert.Equal(80000, u.CostoManodopera, 6);
            Assert.Equal(320, u.UominiGiorno, 6);
            Directory.Delete(dir, true);
        }
    }
}
