using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using selbeZa;

namespace tests
{
    /// <summary>
    /// The program as a user runs it: its folder laid out as the build lays out dist/ (etc/ and modules/ copied fresh,
    /// the other folders of dist/ linked), the start of Program.Main, the main window shown (its Load reads the
    /// application, opens the resources and archives and checks the licence, which stays refused). A test then begins
    /// behind the licence check: the program is woken (bHybernate off, the application's test flags) and the menus
    /// are clicked. Modal dialogs are answered by the answers queued with Answer, in turn; a message box with no
    /// answer queued gets OK, any other dialog is cancelled; every dialog's caption and text are kept in Dialogs.
    /// </summary>
    public sealed class ProgramSession : IDisposable
    {
        public readonly string Dir;
        public readonly EvnoVo.frmMain Window;
        public readonly List<string> Dialogs = new List<string>();
        readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly Timer timer = new Timer { Interval = 50 };

        public static string Repo
        {
            get
            {
                string repo = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(repo, "012_selbeZa")))
                    repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
                return repo;
            }
        }

        public ProgramSession()
        {
            string dist = Path.Combine(Repo, "dist");
            Dir = Path.Combine(Path.GetTempPath(), "program" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            foreach (string d in Directory.GetDirectories(dist))
            {
                string name = Path.GetFileName(d), to = Path.Combine(Dir, name);
                if (name == "etc" || name == "modules") copy(d, to);
                else if (name != "shared" && name != "temp") System.Diagnostics.Process.Start("ln", "-s \"" + d + "\" \"" + to + "\"").WaitForExit();
            }
            Directory.CreateDirectory(Path.Combine(Dir, "shared"));
            Directory.CreateDirectory(Path.Combine(Dir, "temp"));
            // Mono's file dialogs start in the last folder used, an earlier session's, now gone, and then in the Desktop
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));

            // a fresh process's state of the task manager
            csiTaskManager.EdsDIR = Dir;
            csiTaskManager.Domains.Clear();
            csiTaskManager.Archives.Clear();
            csiTaskManager.ToolsInfo.Clear();
            csiTaskManager.extension.Clear();
            csiTaskManager.modelName.Clear();
            csiTaskManager.bHybernate = true;
            csiTaskManager.activeDomain = null;
            dropSettings();

            if (melnoMex.edsCommandManager.frmHtml.IsDisposed) melnoMex.edsCommandManager.frmHtml = new melnoMex.frmHTMLEditor2();
            EvnoVo.Program.initialize();
            timer.Tick += (s, e) => answer();
            timer.Start();
            Window = new EvnoVo.frmMain();
            Window.Show();
            Application.DoEvents();

            // behind the licence check, as a test may begin
            csiTaskManager.bHybernate = false;
            csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
            csiTaskManager.calcNumDomini();
            Window.updateMenu("start", null, null);
            Application.DoEvents();
        }

        static void copy(string from, string to)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string d = Path.Combine(to, f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(d));
                File.Copy(f, d);
            }
        }

        /// <summary>Queues the answer to the next modal dialog: true when it handled the dialog.</summary>
        public void Answer(Func<Form, bool> a) { answers.Enqueue(a); }

        /// <summary>Clicks the button of that text (a message box's Yes, No ...: Mono's own words).</summary>
        public static Func<Form, bool> Button(string text)
        {
            return f =>
            {
                Button b = all(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == text);
                if (b == null) return false;
                b.PerformClick();
                return true;
            };
        }

        /// <summary>Types the path in a file dialog's name box and confirms it.</summary>
        public static Func<Form, bool> FileName(string path)
        {
            return f =>
            {
                Label l = all(f).OfType<Label>().FirstOrDefault(x => x.Text == "File name:");
                if (l == null) return false;
                ComboBox name = f.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - l.Top)).First();
                name.Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                return true;
            };
        }

        /// <summary>The control and all the controls inside it.</summary>
        public static IEnumerable<Control> all(Control c)
        {
            yield return c;
            foreach (Control x in c.Controls)
                foreach (Control y in all(x)) yield return y;
        }

        void answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Modal || answered.Contains(f) || !f.Visible) continue;
                answered.Add(f);
                Dialogs.Add(f.Text + ": " + string.Join(" ", all(f).Where(c => c is Label || c.GetType().Name == "MessageBoxForm").Select(c => c is Label ? c.Text : messageText((Form)c))));
                if (answers.Count > 0 && answers.Dequeue()(f)) continue;
                if (f.GetType().Name == "MessageBoxForm") Button("OK")(f);
                else f.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>Clicks the ribbon's button whose menu command (its csiMenu's tag) is tag, its tab made active first.</summary>
        public void Menu(string tag)
        {
            Ribbon ribbon = all(Window).OfType<Ribbon>().First();
            foreach (RibbonTab t in ribbon.Tabs)
                foreach (RibbonPanel p in t.Panels)
                    foreach (RibbonItem i in p.Items.SelectMany(x => new[] { x }.Concat((x as RibbonButton)?.DropDownItems ?? new List<RibbonItem>())))
                    {
                        csiMenu m = i.Tag as csiMenu;
                        if (m == null || m.tag != tag) continue;
                        if (!i.Enabled) throw new InvalidOperationException(tag + " is off");
                        ribbon.ActiveTab = t;
                        Application.DoEvents();
                        typeof(RibbonButton).GetMethod("onClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(i, null);
                        Application.DoEvents();
                        return;
                    }
            throw new InvalidOperationException("no menu " + tag);
        }

        /// <summary>Lets the window run (its timers, the calculation windows' workers) until the condition holds, a minute at most.</summary>
        public void Wait(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            if (!until()) throw new TimeoutException();
        }

        public void Dispose()
        {
            // the last opened first, the main window last; the timer still answers what they show meanwhile
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray()) f.Dispose();
            csiTaskManager.EdsDIR = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
            dropSettings();
            csiTaskManager.handleCommand = null;
            timer.Stop();
            // the program's timers end with its process
            foreach (string t in new[] { "registerTimer", "authenticateTimer" })
                ((System.Timers.Timer)typeof(csiTaskManager).GetField(t, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Dispose();
            csiTaskManager.activeDomain = null;
            // no main window any more, as before the session
            csiTaskManager.mainForm = null;
            melnoMex.edsCommandManager.mainForm = null;
            melnoMexGIS.edsCommandManager.mainForm = null;
            brineLix.edsCommandManager.mainForm = null;
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        /// <summary>Drops the settings read so far, unsaved: the next read takes them from the program folder's etc/config.xml.</summary>
        static void dropSettings()
        {
            typeof(csiConfig).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>The text a message box shows.</summary>
        static string messageText(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? "" : (string)text.GetValue(f);
        }

        /// <summary>Types the text as the value of the property grid's item of that label, as a user does in its cell.</summary>
        public static void Type(PropertyGrid grid, string label, string text)
        {
            GridItem root = (GridItem)typeof(PropertyGrid).GetProperty("RootGridItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            Func<GridItem, IEnumerable<GridItem>> items = null;
            items = i => new[] { i }.Concat(i.GridItems.Cast<GridItem>().SelectMany(items));
            GridItem item = items(root).First(i => i.Label == label);
            object[] args = { text, null };
            item.GetType().GetMethod("SetValue").Invoke(item, args);
            if (args[1] != null) throw new InvalidOperationException((string)args[1]);
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the dialog's buttons of those texts in turn, once the answer has returned (so that the dialogs they open
        /// are answered in their turn by the answers queued after); a button that is missing or off is not clicked.
        /// </summary>
        public static Func<Form, bool> Buttons(params string[] texts)
        {
            return f =>
            {
                f.BeginInvoke(new Action(() => { foreach (string t in texts) Button(t)(f); }));
                return true;
            };
        }
    }
}
