/*
 * Checks tender awards and the data around them. It covers lowest-price evaluation that sets the
 * extreme offers aside and awards the middle one, the state new bidders start in, copying names
 * from an archive component's registry, and technical scores surviving a CSV round trip under a
 * comma-decimal culture. The gara helper builds a tender worth 100000 with one bidder per offer,
 * named Impresa A, B and C in order. The other tests use the shared ModelSetup helpers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class TenderTests
    {
        static csiComponent gara(out csiGara g, params double[] offerte)
        {
            csiComponent c = new csiComponent("");
            foreach (string t in new[] { "csiGara", "csiPartecipanteGara", "csiAnagrafica", "csiCommissarioGara" }) c.registerObject(t, false);
            g = new csiGara(c);
            g.createDataRow();
            g.ImportoGara = 100000;
            c.addNewObject(g);
            // g is replaced with the object the component returns at index 1, the one the
            // assertions then query.
            g = (csiGara)c.getObject(331, 1);
            for (int i = 0; i < offerte.Length; i++)
            {
                csiPartecipanteGara p = new csiPartecipanteGara(c);
                p.createDataRow();
                p.setVar("Nominativo", "Impresa " + (char)('A' + i));
                p.OffertaEconomica = offerte[i];
                c.addNewObject(p);
            }
            return c;
        }

        [Fact]
        public void Lowest_price_tender_with_three_bidders_cuts_the_wings_and_awards_the_middle_offer()
        {
            csiGara g;
            // Offers of 90000, 80000 and 85000 on 100000 are discounts of 10%, 20% and 15%.
            csiComponent c = gara(out g, 90000, 80000, 85000);
            csiAnagrafica a = new csiAnagrafica(c);
            a.createDataRow();
            a.Nominativo = "Impresa C"; a.Comune = "Parma"; a.CAP = "43121";
            // A registry entry for Impresa C supplies the winner's municipality, Parma.
            c.addNewObject(a);

            g.Criterio = csiGara._ListofCriteri[0];
            Assert.True(g.ExecuteAction(this, 2, 0, 0, ""));
            // After actions 2 and 3 the highest and lowest discounts (B at 20%, A at 10%) are
            // marked Anomalo, and C, at 15%, wins. The mean of 10, 20 and 15 is 15, and so is the
            // threshold.
            Assert.True(g.ExecuteAction(this, 3, 0, 0, ""));

            Assert.Equal("Impresa C", g.getVarS("Aggiudicatario"));
            Assert.Equal("Parma", g.getVarS("AggiudicatarioComune"));
            Assert.Equal(15, g.getVarD("ribassoAggiudicato"), 9);
            Assert.Equal(15, g.getVarD("mediaRibassi"), 9);
            Assert.Equal(15, g.getVarD("sogliaAnomalia"), 9);
            Assert.Equal(new[] { "Anomalo", "Anomalo", "Aggiudicatario" }, Array.ConvertAll(c.getObjects(332), o => o.getVarS("Stato")));

            // Running action 2 again puts all three bidders back to Valido.
            Assert.True(g.ExecuteAction(this, 2, 0, 0, ""));
            Assert.Equal(3, c.getDataCount(332, "Stato", "Valido"));
        }

        [Fact]
        public void New_bidders_are_valid_as_shown_so_the_first_Calcola_awards_the_tender()
        {
            csiComponent c = modello("csiGara", "csiPartecipanteGara", "csiAnagrafica", "csiCommissarioGara");
            csiGara g = nuovo<csiGara>(c, x => { x.ImportoGara = 100000; x.Criterio = csiGara._ListofCriteri[0]; });
            double[] offerte = { 90000, 80000, 85000 };
            for (int i = 0; i < offerte.Length; i++)
            {
                csiPartecipanteGara p = aggiungi(c, new csiPartecipanteGara(c));
                p.setVar("Nominativo", "Impresa " + (char)('A' + i));
                p.OffertaEconomica = offerte[i];
            }
            // the state each stores, never shown in an editor, is the one the tender's rules read
            Assert.Equal(3, c.getDataCount(332, "Stato", "Valido"));

            g = (csiGara)c.getObject(331, 1);
            Assert.True(g.ExecuteAction(this, g.getCommands()["Calcola"].cmd, 0, 0, ""));
            Assert.Equal("Impresa C", g.getVarS("Aggiudicatario"));
        }

        [Fact]
        public void Registry_copy_adds_only_missing_names_or_overwrites_them_and_finds_a_name_s_position()
        {
            csiComponent gara = modello("csiAnagrafica");
            csiComponent archivio = modello("csiAnagrafica");
            gara.cmpAnagrafica = archivio;
            // Alfa srl exists in both components with different municipalities; Beta spa exists
            // only in the archive.
            nuovo<csiAnagrafica>(gara, a => { a.Nominativo = "Alfa srl"; a.Comune = "Parma"; });
            nuovo<csiAnagrafica>(archivio, a => { a.Nominativo = "Alfa srl"; a.Comune = "Milano"; });
            nuovo<csiAnagrafica>(archivio, a => { a.Nominativo = "Beta spa"; a.Comune = "Roma"; a.Provincia = "RM"; });

            // With false only missing names are added: Beta comes in with its province and Alfa
            // keeps Parma. With true the archive's Milano overwrites it.
            gara.updateAnagrafica("Nominativo", false);
            Assert.Equal(2, gara.getDataCount(100));
            Assert.Equal("Parma", ((csiAnagrafica)gara.getObject(100, "Nominativo", "Alfa srl")).Comune);
            Assert.Equal("RM", ((csiAnagrafica)gara.getObject(100, "Nominativo", "Beta spa")).Provincia);
            gara.updateAnagrafica("Nominativo", true);
            Assert.Equal("Milano", ((csiAnagrafica)gara.getObject(100, "Nominativo", "Alfa srl")).Comune);

            csiObject[] tutti = gara.getObjects(100);
            // Positions are 1-based: Beta spa is the second object, giving 2, and an absent name
            // gives 0.
            Assert.Equal(2, csiComponent.indexOf("Beta spa", tutti, "Nominativo"));
            Assert.Equal(0, csiComponent.indexOf("Gamma", tutti, "Nominativo"));
        }

        [Fact]
        public void Technical_scores_saved_on_a_comma_decimal_machine_read_back_as_they_were()
        {
            csiComponent c = modello("csiPunteggioOffertaTecnica");
            nuovo<csiPunteggioOffertaTecnica>(c, p => { p.Commissario = "Rossi"; p.Partecipante = "Impresa A"; p.Punteggio = 0.75; });
            nuovo<csiPunteggioOffertaTecnica>(c, p => { p.Commissario = "Bianchi"; p.Partecipante = "Impresa B"; p.Punteggio = 0.5; });
            string file = Path.Combine(cartella(), "punteggi.csv");
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            // it-IT writes 0,75 rather than 0.75. The culture is swapped only around the save and
            // load, and finally restores it even if either throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                Assert.True(c.getObject(335).saveExternalData(file, ""));
                Assert.True(c.getObject(335).loadExternalData(file));
            }
            finally { Thread.CurrentThread.CurrentCulture = old; }
            // The values read back are compared after the original culture is restored.
            Assert.Equal(new[] { 0.75, 0.5 }, Array.ConvertAll(c.getObjects(335), o => ((csiPunteggioOffertaTecnica)o).Punteggio));
        }
    }
}
