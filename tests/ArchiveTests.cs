/*
 * Runs the program in a session and checks a registry archive end to end. A row saved to the
 * shared archive file beforehand is listed when the archive is opened from the menu. A second row,
 * filled in the data editor that List.New opens, then raises the stored count to two and appears
 * after the first in the listed column.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;
using static tests.ProjectTreeTests;

namespace tests
{
    public class ArchiveTests
    {
        [Fact]
        public void An_archive_opened_from_Archivi_lists_its_rows_and_List_New_adds_one()
        {
            // The model is saved to shared/anagrafica.ana under the session folder before any menu
            // call, so the archive opened from the menu already holds "Alfa srl"; the first
            // assertion depends on this path.
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent salvato = new csiComponent(s.Dir, "anagrafica");
                salvato.registerObjects();
                ModelSetup.nuovo<csiAnagrafica>(salvato, a => a.Nominativo = "Alfa srl");
                salvato.Save(Path.Combine(s.Dir, "shared", "anagrafica.ana"));

                s.Menu("ArchivioAnagrafica");
                doppioClic("Anagrafica");
                Assert.Equal(new[] { "Alfa srl" }, colonna(lista(100), "Nominativo"));

                // The handler is set before List.New because the editor opens during that command.
                // It returns false for any form that is not a frmDataEditor and leaves it alone.
                // On the editor it fills Nominativo and clicks the toolbar button named
                // AcceptToolStripButton, which stores the row.
                s.Answer(f =>
                {
                    frmDataEditor e = f as frmDataEditor;
                    if (e == null) return false;
                    e.defaultCsiObject.setVar("Nominativo", "Beta spa");
                    ProgramSession.all(e).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Name == "AcceptToolStripButton").PerformClick();
                    return true;
                });
                s.Menu("List.New");

                // Both checks are needed: the count shows the row reached the archive's type 100,
                // and the column shows the list was refreshed with it, keeping the older row
                // first.
                Assert.Equal(2, csiTaskManager.openArchivio("anagrafica").getDataCount(100));
                Assert.Equal(new[] { "Alfa srl", "Beta spa" }, colonna(lista(100), "Nominativo"));
            }
        }
    }
}
