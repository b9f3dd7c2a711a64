using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class StartTests
    {
        static void copy(string from, string to)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string d = Path.Combine(to, f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(d));
                File.Copy(f, d);
            }
        }

        /// <summary>
        /// The program's folder as the EvnoVo build lays it out in dist/ (bin/, etc/, modules/, temp/), from the data
        /// kept beside selbeZa, in a fresh place; the task manager's state is that of a fresh process.
        /// </summary>
        static string suite()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(repo, "012_selbeZa")))
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            string dir = Path.Combine(Path.GetTempPath(), "suite" + Guid.NewGuid().ToString("N"));
            copy(Path.Combine(repo, "012_selbeZa", "etc"), Path.Combine(dir, "etc"));
            copy(Path.Combine(repo, "012_selbeZa", "modules"), Path.Combine(dir, "modules"));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            Directory.CreateDirectory(Path.Combine(dir, "temp"));

            csiTaskManager.EdsDIR = dir;
            csiTaskManager.Domains.Clear();
            csiTaskManager.Archives.Clear();
            csiTaskManager.ToolsInfo.Clear();
            csiTaskManager.extension.Clear();
            csiTaskManager.modelName.Clear();
            csiTaskManager.bHybernate = true;
            csiTaskManager.app = new appEvnoVoIdraulica();
            return dir;
        }

        [Fact]
        public void Start_seeds_shared_opens_the_resources_and_the_archives_and_stays_hibernated_without_a_licence()
        {
            string dir = suite();

            // frmMain_Load's order: initialize, the archives of makeMenu, the registry, the domains for "Apri"
            csiTaskManager.initialize(false, null);
            csiComponent comuni = csiTaskManager.openArchivio("comuni");
            csiComponent tipi = csiTaskManager.openArchivio("tipibase");
            csiTaskManager.checkRegister();
            csiTaskManager.calcNumDomini();

            Assert.Equal("EvnoVo-Idraulica", csiTaskManager.getApplicationTitle());
            Assert.Equal("EvnoVoIdraulica", csiTaskManager.app.code);
            foreach (string f in new[] { "anagrafica.ana", "base.btip", "tipologie.tip", "comuni.comuni", "standard.mapps", "materiali.prz" })
                Assert.True(File.Exists(Path.Combine(dir, "shared", f)), f);

            Assert.NotNull(csiTaskManager.cmpResources);
            Assert.Equal(dir + "\\shared\\standard.mapps", csiTaskManager.cmpResources.FileName);
            Assert.Equal("Risorse", csiTaskManager.cmpResources.getDataNodes()[0].caption);
            Assert.Equal("Nuovo", csiTaskManager.menu.mnuMain.items[0].text);
            Assert.NotEmpty(csiTaskManager.menu.resourceBarra.items);
            // the Risorse tab's calculators, as executeTool opens each "0|<Name>" tag: its type in the resources
            // model, its single object made for the data editor
            foreach (string tag in new[] { "VerIdrUniformePeloLiberoCirc", "VerIdrUniformePeloLiberoRett", "VerIdrUniformePeloLiberoTrap",
                "VerIdrPermanentePressioneCirc", "CalcPortataBacino", "CalcInvarianza", "CalcSollevamentoFogna", "CalcAddSan", "CalcScarSan",
                "CalcCaditoiaBoccaDiLupo", "CalcCaditoiaGriglia", "CalcCunettaStradaleTriangolare" })
            {
                int ott = csiTaskManager.cmpResources.getCsiTypeByName(tag);
                Assert.True(ott > 0, tag);
                csiTaskManager.cmpResources.checkSingleObj(ott);
                Assert.Equal(tag, csiTaskManager.cmpResources.getObject(ott, 1).objectName());
            }

            Assert.Equal(dir + "\\shared\\comuni.comuni", comuni.FileName);
            Assert.Equal("Comuni", comuni.getDataNodes()[0].caption);
            Assert.Equal(dir + "\\shared\\base.btip", tipi.FileName);
            Assert.True(comuni.isArchivio("comuni"));
            Assert.Same(comuni, csiTaskManager.openArchivio("comuni"));

            // the unlicensed application (config 1) offers only the sewer domain and the territory, which needs no licence, never the resources
            Assert.Equal(new[] { "Fognatura", "Territorio" }, csiTaskManager.modelName);
            Assert.Equal(new[] { "fgn", "terrain" }, csiTaskManager.extension);
            Assert.True(csiTaskManager.bHybernate);
            Directory.Delete(dir, true);
        }
    }
}
