/*
 * Drives the running program through its hierarchy form. A sewer model file is written with two
 * typologies and opened, and the form is opened from the project tree. A group named Principale is
 * created and one typology is added to it, then the model is saved, reopened from the file and the
 * group is read back. fognatura, apri and doppioClic come from ProjectTreeTests through the static
 * using.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;
using static tests.ProjectTreeTests;

namespace tests
{
    public class GroupsManagerTests
    {
        [Fact]
        public void A_pipe_hierarchy_made_in_the_groups_form_is_saved_with_its_typology_and_read_back()
        {
            using (ProgramSession s = new ProgramSession())
            {
                // The callback adds objects to the component before the file is written; each
                // typology's category ends in the first three letters of its name, PVC or CLS.
                string f = fognatura(s, c =>
                {
                    foreach (string nome in new[] { "PVC400", "CLS600" })
                    {
                        csiTipologia t = new csiTipologia(c);
                        t.createDataRow();
                        t.Nome = nome;
                        t.setVar("Categoria", "Materiali.Tubazioni." + nome.Substring(0, 3));
                        c.addNewObject(t);
                    }
                });
                apri(s, f);
                doppioClic("Progetto");
                s.Menu("EditAction.Gestione Gerarchie");
                // Last picks the form opened by this menu command, even if earlier ones are still
                // open.
                frmGroupsManager form = Application.OpenForms.OfType<frmGroupsManager>().Last();
                Func<string, Control> control = n => ProgramSession.all(form).First(x => x.Name == n);
                ListBox elementi = (ListBox)control("ElementsListBox");
                ComboBox gruppi = (ComboBox)control("GroupsComboBox");
                // The list order is not checked, so both sides are compared sorted.
                Assert.Equal(new[] { "CLS600", "PVC400" }, elementi.Items.Cast<string>().OrderBy(x => x));

                // The name typed into the combo is used by New to create the group, and selecting
                // it afterwards makes Add put the element into that group.
                gruppi.Text = "Principale";
                ((Button)control("NewButton")).PerformClick();
                gruppi.SelectedItem = "Principale";
                elementi.SelectedItem = "PVC400";
                ((Button)control("AddButton")).PerformClick();
                // The group lists its elements as type-qualified names, Tipologia followed by the
                // typology name.
                Assert.Equal(new[] { "Tipologia.PVC400" }, ((ListBox)control("GroupListBox")).Items.Cast<string>());
                s.Menu("Save");
                // The tree editor is closed before the file is opened again.
                Application.OpenForms.OfType<frmTreeViewEditor>().Last().Close();

                csiComponent m = apri(s, f);
                // The group is looked up by its Nome in the reopened model and cast to IGroup; its
                // elements carry the same qualified name as the form showed.
                IGroup gerarchia = (IGroup)m.getObject(925, "Nome", "Principale");
                Assert.Equal(new[] { "Tipologia.PVC400" }, gerarchia.getElements().Select(e => e.nome));
            }
        }
    }
}
