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
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "# rapporto", "DATA=2026-03-02", "CANTIERE", "Ponte", "LAVORAZIONE=Scavi;2",
                "ADDETTO=Rossi;8", "ADDETTO=Bianchi;0", "CARICO=Cemento;10", "SCARICO=Cemento;4",
                "DATA", "2026-03-03", "MATERIALE", "Ghiaia", "3", "COTTIMO=Ditta;Getto;500", "RICAVO=1200",
            });
            Cantiere.Rapporto[] r = Cantiere.LoadRapporti(file);
            File.Delete(file);

            Assert.Equal(2, r.Length);
            Assert.Equal("Ponte", r[0].Cantiere);
            Assert.Equal(new DateTime(2026, 3, 2), r[0].Data);
            Assert.Single(r[0].addetti);
            Assert.Equal("Scavi", r[0].addetti[0].Lavorazione);
            Assert.Equal(new[] { 10.0, -4.0 }, new[] { r[0].movimentazioni_materiale[0].Qta, r[0].movimentazioni_materiale[1].Qta });
            Assert.Equal(new DateTime(2026, 3, 3), r[1].Data);
            Assert.Equal("Scavi", r[1].materiali[0].Lavorazione);
            Assert.Equal(500, r[1].cottimi[0].Costo);
            Assert.Equal(1200, r[1].ricavi[0].importo);
            Assert.Null(Cantiere.LoadRapporti(file));
        }
    }
}
