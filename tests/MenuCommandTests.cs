using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class MenuCommandTests
    {
        [Fact]
        public void A_failing_command_says_why()
        {
            using (var s = new ProgramSession())
            {
                // Apri on a file that is no model: the task manager's message, sent with no model open, is shown
                string file = Path.Combine(s.Dir, "temp", "rete.fgn");
                File.WriteAllText(file, "rete");
                s.Answer(ProgramSession.FileName(file));
                s.Menu("OpenModel");
                Assert.Contains(s.Dialogs, d => d.Contains("Il file non è valido"));
                Assert.Contains(s.Dialogs, d => d.Contains("Impossibile caricare il file"));

                // EPANET's program where none is: the command's exception is shown by the command manager
                s.Dialogs.Clear();
                csiConfig.setValue("Epanet.Exe", Path.Combine(s.Dir, "EPANET", "Epanet.Exe"));
                s.Menu("EPANETTool");
                Assert.Equal(new[] { "Informazioni: Impossibile eseguire il comando: Cannot find the specified file" }, s.Dialogs);
            }
        }

        [Fact]
        public void Each_installation_folder_opens_or_says_why_where_it_is_laid_out()
        {
            using (var s = new ProgramSession())
            {
                string[] items = { "Install.DirBlocks", "Install.DirTipologie", "Install.DirMapImages", "Install.DirExamples", "Install.DirPrintTemplates" };
                string[] folders = { "blocks", "models/tipologie", "mapimages", "examples", "output" };
                foreach (string item in items)
                    s.Menu(item);
                // no program opens a folder here: each item names its folder and why it is not opened
                Assert.Equal(items.Length, s.Dialogs.Count);
                for (int i = 0; i < items.Length; i++)
                {
                    Assert.True(Directory.Exists(Path.Combine(s.Dir, folders[i])), folders[i]);
                    Assert.Equal(": Impossibile aprire " + s.Dir + "\\" + folders[i].Replace('/', '\\') + (i == 3 ? "" : "\\") + ": Cannot find the specified file", s.Dialogs[i]);
                }
            }
        }
    }
}
