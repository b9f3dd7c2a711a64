/*
 * Drives the building component through the list editor, menus, export/import commands and the
 * typology forms, with real forms shown. The two list tests install a MainWindow as the main form
 * of both the task manager and the command manager, create the list menus if none exist, and open
 * the wall list with ShowListEditor. Their finally blocks restore these shared statics. The
 * collection stops these tests from running in parallel with others that set the same statics.
 * Each test builds its model in its own folder made by folder() and edificio() and deletes that
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;

namespace tests
{
    // The list test sets the task manager's main window and menus, which the start's tests set too: run apart.
    [CollectionDefinition("MelnoMex", DisableParallelization = true)]
    public class MelnoMexCollection { }

    [Collection("MelnoMex")]
    public class MelnoMexTests
    {
        // The program's main window as the lists need it: the MDI parent of the command manager, the menu's receiver.
        class MainWindow : Form, ICsiMenu
        {
            public MainWindow() { IsMdiContainer = true; }
            /// <summary>
            /// Menu refreshes requested by the lists do nothing here.
            /// </summary>
            public void updateMenu(string topic, object o, object view) { }
        }

        static string folder()
        {
            // A GUID-named folder per call keeps tests apart, and the temp subfolder is created
            // along with it.
            string dir = Path.Combine(Path.GetTempPath(), "melnomex" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            return dir;
        }

        /// <summary>
        /// The first wall's typology contains an apostrophe, which the SQL test expects doubled.
        /// The second wall's M2 is the value the list test edits.
        /// </summary>
        static csiEdiMod edificio(string dir)
        {
            csiEdiMod c = new csiEdiMod(dir);
            c.FileName = Path.Combine(dir, "casa.edimur");
            c.registerObjects();
            csiFiloFisso.add(c, "1", new point3D(0, 0, 0));
            csiMuro.add(c, "PT", new point3D(0, 0, 0), new point3D(5, 0, 0), false).Tipologia = "Muro dell'ala";
            csiMuro.add(c, "PT", new point3D(5, 0, 0), new point3D(5, 4, 0), false).Tipologia = "M2";
            return c;
        }

        /// <summary>
        /// The same string serves as both the menu's tag and its text.
        /// </summary>
        static csiActionCommand menu(csiComponent c, string tag)
        {
            csiActionCommand ac = new csiActionCommand(c, null);
            ac.cmd = csiActionCommand.cmd_MENU;
            ac.menu = new csiMenu(tag, tag);
            return ac;
        }

        /// <summary>
        /// Lists each wall as name|typology|floor so that models can be compared. It reads IDs 1 to
        /// the count of type 401, so IDs are expected to have no gaps.
        /// </summary>
        static string[] muri(csiComponent c)
        {
            return Enumerable.Range(1, c.getDataCount(401)).Select(i => c.getObject(401, i))
                .Select(m => m.getVarS("Nome") + "|" + m.getVarS("Tipologia") + "|" + m.getVarS("Piano")).ToArray();
        }

        [Fact]
        public void A_cell_edited_in_the_list_reaches_the_object_and_List_Undo_and_Redo_take_it_back_and_again()
        {
            string dir = folder();
            csiEdiMod c = edificio(dir);
            MainWindow main = new MainWindow();
            // Saved so that finally can put it back, because the main form is shared static state.
            object oldMain = csiTaskManager.mainForm;
            // the list's menus as loadMenu makes them at the start
            if (csiTaskManager.menu == null)
                csiTaskManager.menu = new edsMenu { mnuListFilters = new csiMenu("Filtri", "0"), mnuListCmd = new csiMenu("Azioni", "0") };
            edsCommandManager.mainForm = main;
            csiTaskManager.mainForm = main;
            try
            {
                main.Show();
                csiActionCommand ac = new csiActionCommand(c, main);
                // With bRO false, the grid's cells can be edited below.
                ac.ot_type = 401;
                ac.title = "Muri";
                ac.bRO = false;
                edsCommandManager.ShowListEditor(ac);
                // The list that was just opened becomes the active view.
                frmDataGridEditor list = (frmDataGridEditor)csiTaskManager.activeView;
                DataGridView grid = list.Controls.Find("dataGridView", true).OfType<DataGridView>().First();
                // The column is found by its bound property, so column order does not matter.
                int col = grid.Columns.Cast<DataGridViewColumn>().First(k => k.DataPropertyName == "Tipologia").Index;

                // Row 1 is the second wall, ID 2, whose typology is M2.
                grid.CurrentCell = grid.Rows[1].Cells[col];
                Assert.True(grid.BeginEdit(false));
                grid.EditingControl.Text = "M3";
                // Committing the edit writes straight through to the object, as the next assertion
                // checks.
                Assert.True(grid.EndEdit());
                Assert.Equal("M3", c.getObject(401, 2).getVarS("Tipologia"));

                // Undo and Redo go through handleMenu as menu commands and act on the last edit
                // made in the list.
                edsCommandManager.handleMenu(menu(c, "List.Undo"));
                Assert.Equal("M2", c.getObject(401, 2).getVarS("Tipologia"));
                edsCommandManager.handleMenu(menu(c, "List.Redo"));
                Assert.Equal("M3", c.getObject(401, 2).getVarS("Tipologia"));
                list.Close();
            }
            finally
            {
                // The shared statics are reset and the folder deleted even when an assertion
                // fails.
                csiTaskManager.activeView = null;
                csiTaskManager.mainForm = oldMain;
                edsCommandManager.mainForm = null;
                main.Dispose();
                Directory.Delete(dir, true);
            }
        }

        // a building whose copy and paste actions (181 clear, 192 queue type:ID, 191 paste type) are noted in order
        class EdificioCopia : csiEdiMod
        {
            /// <summary>
            /// Each entry is written as action:param1:param2.
            /// </summary>
            public readonly List<string> copie = new List<string>();
            public EdificioCopia(string dir) : base(dir) { }
            public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
            {
                // The action is recorded before the base runs it, so the list keeps call order and
                // copying and pasting still take effect.
                if (action == 181 || action == 191 || action == 192) copie.Add(action + ":" + param1 + ":" + param2);
                base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }

        [Fact]
        public void Rows_copied_in_the_list_are_what_Incolla_pastes_after_clicks_on_another_row()
        {
            string dir = folder();
            EdificioCopia c = new EdificioCopia(dir);
            c.FileName = Path.Combine(dir, "casa.edimur");
            c.registerObjects();
            csiFiloFisso.add(c, "1", new point3D(0, 0, 0));
            csiMuro.add(c, "PT", new point3D(0, 0, 0), new point3D(5, 0, 0), false);
            csiMuro.add(c, "PT", new point3D(5, 0, 0), new point3D(5, 4, 0), false);
            MainWindow main = new MainWindow();
            object oldMain = csiTaskManager.mainForm;
            if (csiTaskManager.menu == null)
                csiTaskManager.menu = new edsMenu { mnuListFilters = new csiMenu("Filtri", "0"), mnuListCmd = new csiMenu("Azioni", "0") };
            edsCommandManager.mainForm = main;
            csiTaskManager.mainForm = main;
            try
            {
                main.Show();
                csiActionCommand ac = new csiActionCommand(c, main);
                ac.ot_type = 401;
                ac.title = "Muri";
                ac.bRO = false;
                edsCommandManager.ShowListEditor(ac);
                frmDataGridEditor list = (frmDataGridEditor)csiTaskManager.activeView;
                DataGridView grid = list.Controls.Find("dataGridView", true).OfType<DataGridView>().First();
                // Finds a context-menu item by its text, either at the top level or one level down
                // in a submenu.
                Func<string, ToolStripMenuItem> voce = t => grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>()
                    .SelectMany(m => new[] { m }.Concat(m.DropDownItems.OfType<ToolStripMenuItem>())).First(m => m.Text == t);
                System.Drawing.Rectangle riga2 = grid.GetRowDisplayRectangle(1, false);
                // OnMouseDown and OnMouseUp are protected, so reflection is used to give the grid
                // the events a real click would raise.
                MethodInfo premi = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo rilascia = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);

                grid.ClearSelection();
                // Only the first row is selected, so Copia queues just wall 1.
                grid.Rows[0].Selected = true;
                voce("Copia elemento/i").PerformClick();
                // a left click on the second row selects it, then a right click there opens the menu to paste
                foreach (MouseButtons b in new[] { MouseButtons.Left, MouseButtons.Right })
                {
                    // The event points at the middle of the second row's display rectangle.
                    MouseEventArgs e = new MouseEventArgs(b, 1, riga2.X + riga2.Width / 2, riga2.Y + riga2.Height / 2, 0);
                    premi.Invoke(grid, new object[] { e });
                    rilascia.Invoke(grid, new object[] { e });
                    // The selection is set by hand after each click, so Incolla sees the second
                    // row selected whatever the synthetic click did.
                    grid.ClearSelection();
                    grid.Rows[1].Selected = true;
                }
                voce("Incolla elemento").PerformClick();
                list.Close();

                // The list must hold exactly these three actions in this order, so the clicks on
                // the second row must not clear or requeue the copy.
                Assert.Equal(new[] { "181:0:0", "192:401:1", "191:401:0" }, c.copie);
            }
            finally
            {
                csiTaskManager.activeView = null;
                csiTaskManager.mainForm = oldMain;
                edsCommandManager.mainForm = null;
                main.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExportMUR_then_ImportMUR_give_the_model_its_walls_back()
        {
            string dir = folder();
            csiEdiMod c = edificio(dir);
            string[] before = muri(c);
            // Only the command manager's main form is set here; the task manager's form is left
            // unchanged.
            edsCommandManager.mainForm = new MainWindow();
            try
            {
                edsCommandManager.handleMenu(menu(c, "ExportMUR"));
                // The export is written next to casa.edimur with the .mur extension.
                Assert.True(File.Exists(Path.Combine(dir, "casa.mur")));

                // The model is changed in two ways before importing: a typology edit and an extra
                // wall on P1. The import must undo both, restoring the earlier list, and mark the
                // model as modified.
                c.getObject(401, 1).setVar("Tipologia", "M9");
                csiMuro.add(c, "P1", new point3D(0, 0, 3), new point3D(5, 0, 3), false);
                edsCommandManager.handleMenu(menu(c, "ImportMUR"));
                Assert.Equal(before, muri(c));
                Assert.True(c.isModified());
            }
            finally
            {
                edsCommandManager.mainForm = null;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExportSQL_writes_each_table_and_its_rows_with_the_text_values_quoted()
        {
            // handleMenu's "ExportSQL" ends in a message box; the export is called as the handler calls it
            string dir = folder();
            csiEdiMod c = edificio(dir);
            string filenameSql = c.getActiveFileName(0) + ".sql";
            // The file is read right after this call, so the test relies on ExportSQL flushing or
            // closing the writer it is given.
            c.ExportSQL(File.CreateText(filenameSql), true, true);

            string[] sql = File.ReadAllLines(filenameSql);
            Assert.Contains(sql, l => l.StartsWith("CREATE TABLE \"Muro\" (") && l.Contains("\"Tipologia\" TEXT"));
            string[] muri = sql.Where(l => l.StartsWith("INSERT INTO \"Muro\" (")).ToArray();
            Assert.Equal(2, muri.Length);
            // The apostrophe is doubled inside the single-quoted SQL text literal. The rows are
            // checked in wall order.
            Assert.Contains("'Muro dell''ala'", muri[0]);
            Assert.Contains("'M2'", muri[1]);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void A_wall_made_for_an_alias_type_takes_the_alias_s_typology_and_name()
        {
            // NewGraphObjectAlias has the parent type draw the object on a CAD view; headless, the wall is
            // added as the drawing adds it and the alias is applied to it as NewGraphObjectAlias does.
            string dir = folder();
            csiEdiMod c = edificio(dir);
            // Alias 9401 is based on type 401. Its config supplies the typology MP30 and the name
            // prefix MP.
            c.csiAliasObjects[9401] = new csiObjectAlias(9401, 401, "Muro portante");
            c.csiConfigObjects[9401] = new csiConfigObject("Muri", "MP30", "MP");
            csiMuro m = csiMuro.add(c, "PT", new point3D(5, 4, 0), new point3D(0, 4, 0), false);

            // Applying the alias to the third wall must give it the config's typology and a name
            // built on the MP prefix, MP4 here.
            c.updateAliasObject(9401, null, m.ID);
            csiObject o = c.getObject(401, m.ID);
            Assert.Equal("MP30", o.getVarS("Tipologia"));
            Assert.Equal("MP4", o.getVarS("Nome"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void The_typologies_import_form_lists_the_first_category_s_parameters_with_the_model_s_units()
        {
            string dir = folder();
            csiEdiMod c = edificio(dir);
            // Adds a parameter fyk with unit MPa to the model.
            ModelSetup.nuovo<csiParametro>(c, p => { p.Nome = "fyk"; p.Udm = "MPa"; });
            using (frmImportTipologie f = new frmImportTipologie())
            {
                f.component = c;
                f.Show();
                ListBox uscita = f.Controls.Find("OUTListBox", true).OfType<ListBox>().Single();
                // Items from index 8 on are the first category's parameters. fyk shows its unit in
                // brackets, while ftk, which has no parameter in the model, shows without one.
                Assert.Equal(new[] { "fyk[MPa]", "ftk" }, uscita.Items.Cast<string>().Skip(8).Take(2).ToArray());
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void The_typologies_search_with_no_typologies_folder_lists_nothing()
        {
            string dir = folder();
            using (frmSearchTipologie f = new frmSearchTipologie())
            {
                f.component = edificio(dir);
                f.Show();
                // The folder holds only the temp subfolder, so the search finds no typology
                // archives.
                f.Controls.Find("SearchButton", true).OfType<Button>().Single().PerformClick();
                Assert.Empty(f.Controls.Find("ArchiviesListView", true).OfType<ListView>().Single().Items);
            }
            Directory.Delete(dir, true);
        }
    }
}
