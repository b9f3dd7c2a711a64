/*
 * Drives the program's file menu through a ProgramSession to check model files end to end. Each
 * test first queues answers for the dialogs a menu command will open: a predicate for the
 * new-model form, or a file name for the save or open dialog. Only then does it invoke the menu
 * item, so Answer must come before Menu. The helpers nuovo and apri then find the model the
 * command left in csiTaskManager.Domains by its file name, taking the last match.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>Model files from the menus: Nuovo from the domain's template, Salva, Apri, Salva come, Salva default.</summary>
    public class ModelFileTests
    {
        /// <summary>Nuovo: the domain picked in the new-model dialog, the file named in the save dialog; the new model.</summary>
        internal static csiComponent nuovo(ProgramSession s, string dominio, string file)
        {
            // The predicate returns false for any window that isn't the new-model dialog, and true
            // once it has picked the domain and clicked Create.
            s.Answer(f =>
            {
                if (!(f is frmNewModel)) return false;
                ListView l = ProgramSession.all(f).OfType<ListView>().First();
                // The domain's item is found by its Tag, not its text; First throws if no item
                // carries that domain, which fails the test.
                l.Items.Cast<ListViewItem>().First(i => (string)i.Tag == dominio).Selected = true;
                ProgramSession.all(f).OfType<Button>().First(b => b.Name == "btnCreate").PerformClick();
                return true;
            });
            s.Answer(ProgramSession.FileName(file));
            s.Menu("NewModel");
            return csiTaskManager.Domains.Last(c => c.FileName == file);
        }

        static csiComponent apri(ProgramSession s, string file)
        {
            s.Answer(ProgramSession.FileName(file));
            s.Menu("OpenModel");
            return csiTaskManager.Domains.Last(c => c.FileName == file);
        }

        [Theory]
        [InlineData("Fognatura", "csiPozzettoFogna")]
        [InlineData("Acquedotto", "csiPozzettoAcquedotto")]
        [InlineData("Irrigazione", "csiPozzettoIrriguo")]
        [InlineData("Reti in pressione", "csiRPNodo")]
        [InlineData("Reti di canali", "csiCanale")]
        [InlineData("Reti di deflusso", "csiRDNodo")]
        [InlineData("Legge di pioggia", "csiStazionePioggia")]
        [InlineData("Blocchi di ancoraggio", "csiVerificaBloccoAncoraggio")]
        [InlineData("Territorio", "csiZonaTerritorio")]
        public void Nuovo_creates_a_model_of_the_domain_and_Apri_reopens_it_after_Salva_with_its_objects(string dominio, string tipo)
        {
            using (ProgramSession s = new ProgramSession())
            {
                // The extension comes from the domain's own definition, so each theory case saves
                // under its domain's file type.
                string file = Path.Combine(s.Dir, "nuovo." + csiTaskManager.findDomain(dominio).extension);
                csiComponent m = nuovo(s, dominio, file);
                int t = m.getCsiTypeByName(tipo);
                // n is counted before one object is added from the type's template, so the
                // reopened model must hold n + 1.
                int n = m.getDataCount(t);
                m.addNewObject(m.getObject(t));
                s.Menu("Save");
                // Removing m from Domains stops apri's lookup from returning the model still in
                // memory instead of the one read back from disk.
                csiTaskManager.Domains.Remove(m);

                csiComponent r = apri(s, file);
                Assert.Equal(m.GetType(), r.GetType());
                Assert.Equal(n + 1, r.getDataCount(t));
            }
        }

        [Fact]
        public void Salva_come_with_a_bare_name_writes_the_model_s_extension_and_Salva_default_is_what_Nuovo_starts_from()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = nuovo(s, "Fognatura", Path.Combine(s.Dir, "prima.fgn"));
                csiPozzetto.add(m, 10, 20, 101);
                // The save dialog gets a name with no extension, and the next line expects ".fgn"
                // to have been added.
                s.Answer(ProgramSession.FileName(Path.Combine(s.Dir, "seconda")));
                s.Menu("SaveAs");
                Assert.True(File.Exists(Path.Combine(s.Dir, "seconda.fgn")));

                // The current model, holding one pozzetto, becomes the domain's default, so the
                // next Nuovo starts with exactly that one.
                s.Menu("SaveAsDefault");
                csiComponent n = nuovo(s, "Fognatura", Path.Combine(s.Dir, "terza.fgn"));
                Assert.Equal(1, n.getDataCount(m.getCsiTypeByName("csiPozzettoFogna")));
            }
        }
    }
}
