using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;

namespace tests
{
    public class ProjectTreeTests
    {
        /// <summary>
        /// A sewer network of three manholes (ground Z 100, 99.5, 98) and two collectors, written by the component's own
        /// Save in the session's folder, plus what fill adds.
        /// </summary>
        internal static string fognatura(ProgramSession s, Action<csiFgnNet> fill = null)
        {
            string f = Path.Combine(s.Dir, "rete.fgn");
            csiFgnNet c = new csiFgnNet(s.Dir);
            c.registerObjects();
            csiPozzettoFogna.add(c, "P1").setVar("Z", 100.0);
            csiPozzettoFogna.add(c, "P2").setVar("Z", 99.5);
            csiPozzettoFogna.add(c, "P3").setVar("Z", 98.0);
            csiCollettoreScarico.add(c, "C1", new[] { new point3D(0, 0, 98.5), new point3D(50, 0, 98) });
            csiCollettoreScarico.add(c, "C2", new[] { new point3D(50, 0, 98), new point3D(100, 0, 96.5) });
            if (fill != null) fill(c);
            c.Save(f);
            return f;
        }

        /// <summary>Opens the model file with Apri; the model opened.</summary>
        internal static csiComponent apri(ProgramSession s, string f)
        {
            s.Answer(ProgramSession.FileName(f));
            s.Menu("OpenModel");
            return csiTaskManager.getDomainByFilename(f);
        }

        /// <summary>The nodes under the model's node in the project tree last opened.</summary>
        internal static TreeNode[] nodi()
        {
            TreeView tree = ProgramSession.all(Application.OpenForms.OfType<frmTreeViewEditor>().Last()).OfType<TreeView>().First();
            return tree.Nodes[0].Nodes.Cast<TreeNode>().ToArray();
        }

        /// <summary>Double-clicks the node of that caption in the project tree last opened.</summary>
        internal static void doppioClic(string caption)
        {
            TreeNode n = nodi().First(x => x.Text == caption);
            n.TreeView.SelectedNode = n;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(n.TreeView, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>The values of the column in the rows the list shows.</summary>
        internal static string[] colonna(frmDataGridEditor lista, string nome)
        {
            DataGridView g = ProgramSession.all(lista).OfType<DataGridView>().First();
            return g.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[nome].Value)).ToArray();
        }

        internal static frmDataGridEditor lista(int ot_type)
        {
            return Application.OpenForms.OfType<frmDataGridEditor>().Last(l => l.getObjType() == ot_type);
        }

        [Fact]
        public void The_sewer_model_tree_shows_its_types_and_a_double_click_opens_their_list()
        {
            using (ProgramSession s = new ProgramSession())
            {
                apri(s, fognatura(s));

                Assert.Contains("Pozzetti", nodi().Select(n => n.Text));
                Assert.Contains("Collettori", nodi().Select(n => n.Text));

                doppioClic("Pozzetti");
                Assert.Equal(new[] { "P1", "P2", "P3" }, colonna(lista(116), "Nome"));
                doppioClic("Collettori");
                Assert.Equal(new[] { "C1", "C2" }, colonna(lista(115), "Nome"));
            }
        }
    }
}
