/*
 * Drives the program's list editor on sewer and network models. It covers New with and without a
 * changed default, the list filter, the one settings row kept for a list opened again, saving
 * after lists close, and the style lists. inserisci and predefinito queue answers for the data
 * editor that the following s.Menu opens, so each must be called before that menu command; accetta
 * clicks the editor's OK and clic makes a grid row current. apri, fognatura, doppioClic, lista and
 * colonna come from ProjectTreeTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;
using static tests.ProjectTreeTests;

namespace tests
{
    public class ListEditorTests
    {
        /// <summary>Clicks the data editor's OK.</summary>
        static void accetta(frmDataEditor e)
        {
            // The OK button is a ToolStrip item named AcceptToolStripButton, searched across every
            // control of the form.
            ProgramSession.all(e).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Name == "AcceptToolStripButton").PerformClick();
        }

        /// <summary>Answers the next insert editor: its object's values of those variables are kept, then it is named and accepted.</summary>
        static double[] inserisci(ProgramSession s, string nome, params string[] variabili)
        {
            // valori is filled only when the queued answer runs during the later menu command; the
            // caller reads it after that command.
            double[] valori = new double[variabili.Length];
            s.Answer(f =>
            {
                frmDataEditor e = f as frmDataEditor;
                // Forms that are not data editors get false and are left alone.
                if (e == null) return false;
                // The values are read before the name is set, so they show what the editor started
                // with.
                for (int i = 0; i < variabili.Length; i++) valori[i] = e.defaultCsiObject.getVarD(variabili[i]);
                e.defaultCsiObject.setVar("Nome", nome);
                accetta(e);
                return true;
            });
            return valori;
        }

        /// <summary>Answers the next default editor (Cambia default): the items of those labels are typed their values, then it is accepted.</summary>
        static void predefinito(ProgramSession s, params string[] etichetteValori)
        {
            s.Answer(f =>
            {
                frmDataEditor e = f as frmDataEditor;
                if (e == null) return false;
                PropertyGrid grid = ProgramSession.all(e).OfType<PropertyGrid>().First();
                // The strings come in label/value pairs, so an odd count would read past the end
                // of the array.
                for (int i = 0; i < etichetteValori.Length; i += 2) ProgramSession.Type(grid, etichetteValori[i], etichetteValori[i + 1]);
                accetta(e);
                return true;
            });
        }

        [Fact]
        public void List_New_starts_the_manhole_from_the_default_Cambia_predefinito_changed_and_a_type_left_alone_from_its_class_defaults()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = apri(s, fognatura(s));
                doppioClic("Pozzetti");
                predefinito(s, "Salto", "0.5", "Z", "77");
                s.Menu("List.ChangeDefault");

                // The manhole editor must start from the 0.5 and 77 set as the default just
                // before.
                double[] editor = inserisci(s, "P4", "Salto", "Z");
                s.Menu("List.New");

                Assert.Contains("Inserimento <Pozzetto>: ", s.Dialogs.Last());
                Assert.Equal(new[] { 0.5, 77 }, editor);
                // The sewer model starts with P1 to P3, so P4 makes four.
                Assert.Equal(4, m.getDataCount(116));
                csiObject p4 = m.getObject(116, "Nome", "P4");
                Assert.Equal(new[] { 0.5, 77 }, new[] { p4.getVarD("Salto"), p4.getVarD("Z") });
                Assert.Equal(new[] { "P1", "P2", "P3", "P4" }, colonna(lista(116), "Nome"));

                // the pipes' static checks keep their class's soil weight and load
                doppioClic("Verifiche statiche");
                editor = inserisci(s, "V1", "gamma", "P");
                s.Menu("List.New");
                // The static checks keep their class values, a gamma of 18 and a P of 100,
                // untouched by the manhole default.
                Assert.Equal(new[] { 18.0, 100 }, editor);
            }
        }

        [Theory]
        [InlineData("Reti in pressione", "csiRPTratto", "Kc", "Coeff. di perdita")]
        [InlineData("Reti di deflusso", "csiRDTratto", "Scabrezza", "Scabrezza")]
        public void List_New_on_a_new_network_s_reaches_adds_one_reach_each_time_and_after_Cambia_predefinito_one_that_carries_it(string dominio, string tipo, string campo, string etichetta)
        {
            using (ProgramSession s = new ProgramSession())
            {
                // The file extension comes from the domain.
                string file = Path.Combine(s.Dir, "nuovo." + csiTaskManager.findDomain(dominio).extension);
                csiComponent m = ModelFileTests.nuovo(s, dominio, file);
                int t = m.getCsiTypeByName(tipo);
                doppioClic("Tratti");
                foreach (string n in new[] { "T1", "T2" })
                {
                    inserisci(s, n);
                    s.Menu("List.New");
                }
                Assert.Equal(new[] { "T1", "T2" }, colonna(lista(t), "Nome"));

                // The grid label is what gets typed, while campo names the variable read back
                // after reloading.
                predefinito(s, etichetta, "7");
                s.Menu("List.ChangeDefault");
                inserisci(s, "T3");
                s.Menu("List.New");
                s.Menu("Save");
                // The model is removed from the open domains before the file is opened again, and
                // the checks run on r.
                csiTaskManager.Domains.Remove(m);

                csiComponent r = apri(s, file);
                Assert.Equal(new[] { "T1", "T2", "T3" }, Enumerable.Range(1, r.getDataCount(t)).Select(i => r.getObject(t, i).getVarS("Nome")));
                Assert.Equal(7, r.getObject(t, "Nome", "T3").getVarD(campo));
            }
        }

        [Fact]
        public void The_list_options_hold_its_filter_which_keeps_the_matching_rows_until_Disabilita()
        {
            using (ProgramSession s = new ProgramSession())
            {
                apri(s, fognatura(s));
                doppioClic("Pozzetti");
                frmDataGridEditor pozzetti = lista(116);

                s.Menu("List.Options");
                frmDataEditor opzioni = Application.OpenForms.OfType<frmDataEditor>().Last();
                csiDataListInfo info = (csiDataListInfo)opzioni.csiObj;
                Assert.Equal(116, info.objType);
                // The filter is a row expression on Z: P1 and P2 have Z of at least 99, P3 does
                // not.
                info.filtro = "Z >= 99";
                // The filtered rows show only once the list is active again.
                pozzetti.Activate();
                Application.DoEvents();
                Assert.Equal(new[] { "P1", "P2" }, colonna(pozzetti, "Nome"));

                s.Menu("Filter.Disable");
                Assert.Equal(new[] { "P1", "P2", "P3" }, colonna(pozzetti, "Nome"));
            }
        }

        [Fact]
        public void A_list_opened_again_keeps_its_one_settings_row_and_leaves_the_saved_model_unmodified()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = apri(s, fognatura(s));
                doppioClic("Pozzetti");
                // The first opening adds the list's settings row; saving then leaves the model
                // unmodified.
                lista(116).Close();
                s.Menu("Save");
                Assert.False(m.isModified());

                for (int i = 0; i < 2; i++)
                {
                    doppioClic("Pozzetti");
                    lista(116).Close();
                    Application.DoEvents();
                }

                // After two more openings there is still only one row of type 302, and the model
                // stays unmodified.
                Assert.Equal(1, m.getDataCount(302));
                Assert.False(m.isModified());
            }
        }

        /// <summary>Clicks the list's row: the list made active, the row's first cell current.</summary>
        static DataGridView clic(frmDataGridEditor lista, int riga)
        {
            lista.Activate();
            DataGridView g = ProgramSession.all(lista).OfType<DataGridView>().First();
            // Setting the current cell in the Nome column makes that row current.
            g.CurrentCell = g.Rows[riga].Cells["Nome"];
            Application.DoEvents();
            return g;
        }

        [Fact]
        public void A_closed_list_follows_its_model_no_more_the_tree_s_save_and_Salva_come_go_through()
        {
            using (ProgramSession s = new ProgramSession())
            {
                string file = fognatura(s);
                apri(s, file);
                doppioClic("Pozzetti");
                clic(lista(116), 0);
                s.Menu("List.Remove");
                lista(116).Close();
                frmTreeViewEditor albero = Application.OpenForms.OfType<frmTreeViewEditor>().Last();
                albero.Activate();
                // Closing the tree asks whether to save the model with P1 removed; Yes is queued,
                // and the main window must stay visible afterwards.
                s.Answer(ProgramSession.Button("Yes"));
                albero.Close();
                Application.DoEvents();
                Assert.True(s.Window.Visible);

                // The saved file now holds two manholes.
                Assert.Equal(2, apri(s, file).getDataCount(116));
                // Salva come with a list closed, and a list and a manhole's sheet open
                doppioClic("Pozzetti");
                lista(116).Close();
                doppioClic("Pozzetti");
                // OnDoubleClick is protected on Control, so it is invoked through reflection on
                // the grid to open the sheet of the second row's manhole.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(clic(lista(116), 1), new object[] { EventArgs.Empty });
                Assert.Single(Application.OpenForms.OfType<frmDataEditor>());
                s.Answer(ProgramSession.FileName(Path.Combine(s.Dir, "copia.fgn")));
                s.Menu("SaveAs");
                Assert.True(File.Exists(Path.Combine(s.Dir, "copia.fgn")));
                // No dialog may report Impossibile while saving as.
                Assert.DoesNotContain(s.Dialogs, d => d.Contains("Impossibile"));
            }
        }

        [Fact]
        public void Stili_and_Stili_etichetta_list_the_model_s_styles()
        {
            using (ProgramSession s = new ProgramSession())
            {
                apri(s, fognatura(s, c =>
                {
                    foreach (string nome in new[] { "Rete nera", "Rete bianca" })
                    {
                        csiStile st = new csiStile(c);
                        st.createDataRow();
                        // setDefault fills the style's values before it is named.
                        st.setDefault();
                        st.Nome = nome;
                        c.addNewObject(st);
                    }
                    csiStileEtichetta et = new csiStileEtichetta(c);
                    et.createDataRow();
                    et.Nome = "Quote";
                    c.addNewObject(et);
                }));

                s.Menu("ShowStyles");
                Assert.Equal(new[] { "Rete nera", "Rete bianca" }, colonna(lista(258), "Nome"));
                s.Menu("ShowTagStyles");
                Assert.Equal(new[] { "Quote" }, colonna(lista(7023), "Nome"));
            }
        }
    }
}
