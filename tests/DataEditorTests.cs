/*
 * Exercises two editors on models that are saved and then reopened through the program. The first
 * is the sheet of a pressure network's main object, whose property grid gains four properties when
 * extended properties are toggled on and loses them when toggled off. The second is a sewer
 * typology's parameters editor, whose rows join each parameter's description, name and value, and
 * whose Save writes the values back. The helpers apri, doppioClic and fognatura come from
 * ProjectTreeTests through the static using.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;
using static tests.ProjectTreeTests;

namespace tests
{
    public class DataEditorTests
    {
        /// <summary>The labels of the properties the sheet's grid shows.</summary>
        static string[] proprieta(frmDataEditor e)
        {
            // The selected item is only an entry point; walking up Parent reaches the root, so the
            // whole tree is listed.
            GridItem root = ProgramSession.all(e).OfType<PropertyGrid>().First().SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            List<string> l = new List<string>();
            // The walk is depth-first with an explicit stack, and only Property items are kept, so
            // category rows are skipped. The final equality check compares order as well as
            // labels.
            Stack<GridItem> todo = new Stack<GridItem>(new[] { root });
            while (todo.Count > 0)
            {
                GridItem i = todo.Pop();
                if (i.GridItemType == GridItemType.Property) l.Add(i.Label);
                foreach (GridItem c in i.GridItems) todo.Push(c);
            }
            return l.ToArray();
        }

        [Fact]
        public void Proprieta_estese_shows_and_hides_the_extended_properties_of_the_sheet()
        {
            using (ProgramSession s = new ProgramSession())
            {
                string f = Path.Combine(s.Dir, "rete.pressnet");
                csiRetiPressione c = new csiRetiPressione(s.Dir);
                c.registerObjects();
                c.checkSingleObj(5075);
                c.Save(f);
                apri(s, f);
                doppioClic("Rete");
                frmDataEditor rete = Application.OpenForms.OfType<frmDataEditor>().Last();
                string[] prima = proprieta(rete);
                Assert.DoesNotContain("X", prima);

                s.Menu("Edit.ToogleProps");
                Assert.Contains("X", proprieta(rete));
                Assert.Contains("Y", proprieta(rete));
                // Toggling on adds exactly four labels, X and Y among them; toggling again must
                // give back the first list unchanged.
                Assert.Equal(prima.Length + 4, proprieta(rete).Length);

                s.Menu("Edit.ToogleProps");
                Assert.Equal(prima, proprieta(rete));
            }
        }

        [Fact]
        public void The_parameters_editor_lists_a_typology_s_parameters_and_saves_their_values()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = apri(s, fognatura(s, c =>
                {
                    // Each entry is name, description and default. Only PN has a default, which is
                    // 10.
                    foreach (string[] d in new[] { new[] { "Ks", "Scabrezza", "" }, new[] { "PN", "Pressione nominale", "10" }, new[] { "N", "Numero di giunti", "" } })
                    {
                        csiParametro p = new csiParametro(c);
                        p.createDataRow();
                        p.Nome = d[0];
                        p.Descrizione = d[1];
                        p.Tipo = "double";
                        p.Default = d[2];
                        c.addNewObject(p);
                    }
                    csiTipologia t = new csiTipologia(c);
                    t.createDataRow();
                    t.Nome = "PVC400";
                    t.Descrizione = "PVC 400";
                    // The typology gives Ks and N values and leaves PN empty, so PN shows its
                    // default of 10.
                    t.Parametri = "Ks=80;PN=;N=2";
                    c.addNewObject(t);
                }));
                csiActionCommand ac = new csiActionCommand(m, s.Window);
                ac.cmd = csiActionCommand.cmd_SHOW_PARAMETERS_EDITOR;
                // Type 208 with ID 1 addresses the typology just added, as getObject(208, 1)
                // confirms below.
                ac.ot_type = 208;
                ac.objID = 1;
                // switchCommand runs the command on the component directly, and DoEvents then lets
                // the editor form open.
                m.switchCommand(ac);
                Application.DoEvents();

                frmParametersEditor2 editor = Application.OpenForms.OfType<frmParametersEditor2>().Last();
                Assert.Equal("PVC 400 --> Parametri", editor.Text);
                DataGridView righe = ProgramSession.all(editor).OfType<DataGridView>().First();
                // a value left empty shows the parameter's default; N is saved as N alone, not as the end of PN
                Assert.Equal(new[] { "Scabrezza Ks 80", "Pressione nominale PN 10", "Numero di giunti N 2" },
                    righe.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(x => x.Value))));
                // Column 2 holds the value. After Save, "Ks=80;PN=;N=2" becomes "Ks=90;PN=10;N=2":
                // the edit is kept and PN's default is written out.
                righe.Rows[0].Cells[2].Value = "90";
                ProgramSession.all(editor).OfType<Button>().First(b => b.Text == "Salva").PerformClick();

                csiObject pvc = m.getObject(208, 1);
                Assert.Equal("Ks=90;PN=10;N=2", pvc.getVarS("Parametri"));
                // The typology also exposes each saved parameter as a numeric variable of its own.
                Assert.Equal(90, pvc.getVarD("Ks"));
            }
        }
    }
}
