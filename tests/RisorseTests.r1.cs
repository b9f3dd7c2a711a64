using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class RisorseR1Tests
    {
        /// <summary>
        /// The calculator as the Risorse tab opens it: the type registered by its application.xml name, found by the menu
        /// tag's name, its single object made by checkSingleObj.
        /// </summary>
        static csiObject calcolatore(string typename, string tag)
        {
            csiComponent c = new csiComponent("");
            Assert.True(c.registerObject(typename, false));
            int ott = c.getCsiTypeByName(tag);
            c.checkSingleObj(ott);
            return c.getObject(ott, 1);
        }

        static void ricalcola(csiObject o, string name)
        {
            Assert.True(o.ExecuteAction(null, (int)CMD.ONRECALC, 0, 0, name));
        }

        [Fact]
        public void The_Risorse_tab_finds_its_calculators_in_the_resources_model_the_start_opens()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(repo, "012_selbeZa")))
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            string dir = Path.Combine(Path.GetTempPath(), "suite" + Guid.NewGuid().ToString("N"));
            foreach (string d in new[] { "etc", "modules" })
                foreach (string f in Directory.GetFiles(Path.Combine(repo, "012_selbeZa", d), "*", SearchOption.AllDirectories))
                {
                    string t = Path.Combine(dir, d, f.Substring(Path.Combine(repo, "012_selbeZa", d).Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(t));
                    File.Copy(f, t);
                }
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
            csiTaskManager.initialize(false, null);

            // executeTool's steps for each "0|<Name>" tag, up to the object it hands to the data editor
            foreach (string tag in new[] { "VerIdrUniformePeloLiberoCirc", "VerIdrUniformePeloLiberoRett", "VerIdrUniformePeloLiberoTrap", "VerIdrPermanentePressioneCirc" })
            {
                int ott = csiTaskManager.cmpResources.getCsiTypeByName(tag);
                Assert.True(ott > 0, tag);
                csiTaskManager.cmpResources.checkSingleObj(ott);
                Assert.Equal(tag, csiTaskManager.cmpResources.getObject(ott, 1).objectName());
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Circular_pipe_half_full_depth_from_flow_by_Gauckler_Strickler()
        {
            csiObject o = calcolatore("csiVerIdrUniformePeloLiberoCirc", "VerIdrUniformePeloLiberoCirc");
            o.setVar("D", 1.0);
            o.setVar("Scabrezza", 80.0);
            o.setVar("Pendenza", 0.002);
            // half full: A = π/8, R = D/4, V = 80·R^(1/6)·√(R·i), surface width D
            double A = Math.PI / 8, V = 80 * Math.Pow(0.25, 1.0 / 6) * Math.Sqrt(0.25 * 0.002);
            o.setVar("Q", A * V);
            ricalcola(o, "Q");

            Assert.Equal(0.5, o.getVarD("Tirante"), 3);
            Assert.Equal(0.5, o.getVarD("Riempimento"), 3);
            Assert.Equal(A, o.getVarD("A"), 3);
            Assert.Equal(Math.PI / 2, o.getVarD("P"), 3);
            Assert.Equal(0.25, o.getVarD("R"), 3);
            Assert.Equal(V, o.getVarD("V"), 3);
            Assert.Equal(V / Math.Sqrt(9.81 * A / 1.0), o.getVarD("Froude"), 3);
        }

        [Fact]
        public void Rectangular_channel_flow_from_depth_by_Manning()
        {
            csiObject o = calcolatore("csiVerIdrUniformePeloLiberoRett", "VerIdrUniformePeloLiberoRett");
            o.setVar("B", 2.0);
            o.setVar("H", 1.0);
            o.setVar("Formula", "Manning-Strickler");
            o.setVar("Scabrezza", 0.015);
            o.setVar("Pendenza", 0.001);
            o.setVar("Dato", "Tirante");
            o.setVar("Tirante", 0.5);
            ricalcola(o, "Tirante");

            // A = 1, P = 3, R = 1/3, V = R^(2/3)·√i/n = 1.01351, Fr = V/√(g·h)
            Assert.Equal(1.01351, o.getVarD("Q"), 4);
            Assert.Equal(1.01351, o.getVarD("V"), 4);
            Assert.Equal(3.0, o.getVarD("P"), 6);
            Assert.Equal(1.0 / 3, o.getVarD("R"), 6);
            Assert.Equal(0.5, o.getVarD("Riempimento"), 6);
            Assert.Equal(0.45763, o.getVarD("Froude"), 4);
        }

        [Fact]
        public void Trapezoidal_channel_flow_from_depth_by_Kutter()
        {
            csiObject o = calcolatore("csiVerIdrUniformePeloLiberoTrap", "VerIdrUniformePeloLiberoTrap");
            o.setVar("B", 1.0);
            o.setVar("H", 1.6);
            o.setVar("PendSponde", 1.5);
            o.setVar("Formula", "Chezy-Kutter");
            o.setVar("Scabrezza", 1.5);
            o.setVar("Pendenza", 0.0005);
            o.setVar("Dato", "Tirante");
            o.setVar("Tirante", 0.8);
            ricalcola(o, "Tirante");

            // A = (1+1.5·0.8)·0.8 = 1.76, P = 1+2·0.8·√3.25 = 3.88444, χ = 100√R/(1.5+√R) = 30.9748,
            // V = χ√(R·i) = 0.46621, surface 3.4 m
            Assert.Equal(1.76, o.getVarD("A"), 6);
            Assert.Equal(3.88444, o.getVarD("P"), 4);
            Assert.Equal(0.46621, o.getVarD("V"), 4);
            Assert.Equal(0.46621 * 1.76, o.getVarD("Q"), 4);
            Assert.Equal(0.5, o.getVarD("Riempimento"), 6);
            Assert.Equal(0.20689, o.getVarD("Froude"), 4);
        }

        [Fact]
        public void Pressure_pipe_head_loss_by_Darcy_Weisbach_Colebrook()
        {
            csiObject o = calcolatore("csiVerIdrPermanentePressioneCirc", "VerIdrPermanentePressioneCirc");
            o.setVar("Diametro", 200.0);
            o.setVar("Q", 30.0);
            o.setVar("Lunghezza", 500.0);
            o.setVar("Scabrezza", 0.1);
            ricalcola(o, "Q");

            // V = 0.03/(π·0.1²) = 0.95493 m/s, Re = 189095, λ = 0.018912 from Colebrook with ε/D = 0.0005
            Assert.Equal(0.95493, o.getVarD("V"), 5);
            Assert.Equal(0.0043949, o.getVarD("J"), 6);
            Assert.Equal(500 * 0.0043949, o.getVarD("DH"), 3);
        }

        [Fact]
        public void Pressure_pipe_closed_formulas_take_their_own_roughness()
        {
            csiObject o = calcolatore("csiVerIdrPermanentePressioneCirc", "VerIdrPermanentePressioneCirc");
            o.setVar("Diametro", 200.0);
            o.setVar("Q", 30.0);
            // Hazen-Williams C 120, Gauckler-Strickler k 90, Chezy-Manning n 0.011
            foreach (Tuple<string, double, double> f in new[] { Tuple.Create("Hazen-Williams", 120.0, 0.0057731), Tuple.Create("Gauckler-Strickler", 90.0, 0.0061117), Tuple.Create("Chezy-Manning", 0.011, 0.0059901) })
            {
                o.setVar("Formula", f.Item1);
                o.setVar("Scabrezza", f.Item2);
                ricalcola(o, "Formula");
                Assert.Equal(f.Item3, o.getVarD("J"), 6);
            }
        }
    }
}
