/*
 * Opens the configuration dialog from the menu on a fresh program session and captures every
 * key/value row of its grid. The test edits one key, confirms, and then checks the shipped
 * defaults and that the edit reached the config file in the session folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    public class ConfigTests
    {
        [Fact]
        public void Configurazione_lists_the_shipped_settings_on_a_fresh_install_and_saves_a_change()
        {
            using (var s = new ProgramSession())
            {
                string[][] rows = null;
                // The handler is registered before the menu opens the dialog. It reads the grid,
                // changes one value, and closes with OK so the change is saved.
                s.Answer(f =>
                {
                    DataGridView grid = ProgramSession.all(f).OfType<DataGridView>().Single();
                    rows = grid.Rows.Cast<DataGridViewRow>().Select(r => new[] { (string)r.Cells[0].Value, (string)r.Cells[1].Value }).ToArray();
                    grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Document.Author").Cells[1].Value = "Studio Rossi";
                    f.DialogResult = DialogResult.OK;
                    return true;
                });
                s.Menu("Configure");

                // The shipped settings count 27 rows, so adding or removing a setting changes this
                // number.
                Assert.Equal(27, rows.Length);
                Assert.Contains(new[] { "Document.ViewFormat", "pdf" }, rows);
                Assert.Contains(new[] { "Toolbox.Idraulica", "True" }, rows);
                Assert.Contains(new[] { "Backup.Interval", "5" }, rows);
                Assert.Contains(new[] { "Epanet.Exe", "" }, rows);
                // the program's own folder holds the change
                Assert.Contains("key=\"Document.Author\" value=\"Studio Rossi\"", File.ReadAllText(Path.Combine(s.Dir, "etc", "config.xml")));
            }
        }
    }
}
