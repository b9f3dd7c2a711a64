// Stand-in for the outside ribbon control (namespace System.Windows.Forms, not served by NuGet), built from plain
// WinForms controls: a row of tab buttons over the active tab's page, each panel a captioned group of buttons and
// combo boxes. Only the members the program calls; the class names are kept because the main window compares them.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonTheme { Blue, Black }

    public enum RibbonButtonStyle { Normal, DropDown }

    /// <summary>A list that also shows each added item in its owner (and drops it from there when cleared).</summary>
    public class RibbonList<T> : List<T>
    {
        readonly Action<T> added;
        readonly Action<T> removed;

        internal RibbonList(Action<T> added, Action<T> removed)
        {
            this.added = added;
            this.removed = removed;
        }

        /// <summary>
        /// Only Add and Clear reach the owner in this stub: Remove, Insert, AddRange, or Add called
        /// through a List&lt;T&gt; reference change the list alone and leave the controls on screen
        /// as they were, unlike the library's collections, which keep the ribbon in step.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            added(item);
        }

        public new void Clear()
        {
            foreach (T item in this) removed(item);
            base.Clear();
        }
    }

    public class Ribbon : Control
    {
        readonly FlowLayoutPanel header = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28, WrapContents = false };
        readonly Panel pages = new Panel { Dock = DockStyle.Fill };
        RibbonTab active;

        public RibbonList<RibbonTab> Tabs { get; }
        /// <summary>
        /// OrbVisible, CaptionBarVisible and ThemeColor are only stored in this stub and change
        /// nothing on screen, whereas the ribbon library draws its orb, caption bar and colour
        /// scheme from them.
        /// </summary>
        public bool OrbVisible { get; set; }
        public bool CaptionBarVisible { get; set; }
        public RibbonTheme ThemeColor { get; set; }

        public Ribbon()
        {
            Dock = DockStyle.Top;
            Controls.Add(pages);
            Controls.Add(header);
            Tabs = new RibbonList<RibbonTab>(t =>
            {
                t.ribbon = this;
                header.Controls.Add(t.header);
                t.page.Visible = false;
                pages.Controls.Add(t.page);
                if (active == null) ActiveTab = t;
            }, t => { header.Controls.Remove(t.header); pages.Controls.Remove(t.page); });
        }

        /// <summary>Shows the tab's page; the newly active tab raises ActiveChanged.</summary>
        public RibbonTab ActiveTab
        {
            get { return active; }
            set
            {
                if (value == active) return;
                active = value;
                foreach (RibbonTab t in Tabs)
                {
                    t.page.Visible = t == active;
                    t.header.BackColor = t == active ? SystemColors.ControlLightLight : SystemColors.Control;
                }
                if (active != null) active.onActiveChanged();
            }
        }
    }

    public class RibbonTab
    {
        internal readonly Button header = new Button { AutoSize = true, FlatStyle = FlatStyle.Flat };
        internal readonly FlowLayoutPanel page = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
        internal Ribbon ribbon;
        bool visible = true;

        public object Tag { get; set; }
        public RibbonList<RibbonPanel> Panels { get; }
        public event EventHandler ActiveChanged;

        public RibbonTab(string text)
        {
            header.Text = text;
            header.Click += (s, e) => { if (ribbon != null) ribbon.ActiveTab = this; };
            Panels = new RibbonList<RibbonPanel>(p => page.Controls.Add(p.box), p => page.Controls.Remove(p.box));
        }

        public string Text
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; header.Visible = value; }
        }

        internal void onActiveChanged()
        {
            if (ActiveChanged != null) ActiveChanged(this, EventArgs.Empty);
        }
    }

    public class RibbonPanel
    {
        internal readonly GroupBox box = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        readonly FlowLayoutPanel flow = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Location = new Point(3, 16), WrapContents = false };
        readonly Button more = new Button { Text = "...", Width = 24, Visible = false, Dock = DockStyle.Bottom };

        public object Tag { get; set; }
        /// <summary>
        /// The panel image is kept but never drawn in this stub; the library shows it on the button
        /// of a collapsed panel.
        /// </summary>
        public Image Image { get; set; }
        public RibbonList<RibbonItem> Items { get; }
        public event EventHandler ButtonMoreClick;

        public RibbonPanel(string text)
        {
            box.Text = text;
            box.Controls.Add(flow);
            box.Controls.Add(more);
            more.Click += (s, e) => { if (ButtonMoreClick != null) ButtonMoreClick(this, EventArgs.Empty); };
            Items = new RibbonList<RibbonItem>(i => flow.Controls.Add(i.control), i => flow.Controls.Remove(i.control));
        }

        public string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public bool Visible
        {
            get { return box.Visible; }
            set { box.Visible = value; }
        }

        public bool ButtonMoreVisible
        {
            get { return more.Visible; }
            set { more.Visible = value; }
        }
    }

    public abstract class RibbonItem
    {
        internal Control control;
        bool visible = true;

        public object Tag { get; set; }

        public virtual string Text
        {
            get { return control.Text; }
            set { control.Text = value; }
        }

        // kept apart from the control's own Visible, which stays false while its tab is not shown
        public bool Visible
        {
            get { return visible; }
            set { visible = value; control.Visible = value; }
        }

        public bool Enabled
        {
            get { return control.Enabled; }
            set { control.Enabled = value; }
        }
    }

    public class RibbonButton : RibbonItem
    {
        readonly Button button = new Button { AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText };
        readonly ToolTip tip = new ToolTip();
        readonly ContextMenuStrip drop = new ContextMenuStrip();
        RibbonButtonStyle style;
        string toolTip = "";

        public Image SmallImage { get; set; }
        public event EventHandler Click;
        public List<RibbonItem> DropDownItems { get; } = new List<RibbonItem>();

        public RibbonButton()
        {
            control = button;
            button.Click += (s, e) => onClick();
        }

        public RibbonButton(string text) : this()
        {
            Text = text;
        }

        public Image LargeImage
        {
            get { return button.Image; }
            set { button.Image = value; }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? ""; tip.SetToolTip(button, toolTip); }
        }

        public RibbonButtonStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        internal void onClick()
        {
            if (style == RibbonButtonStyle.DropDown)
            {
                // the drop-down lists its buttons; choosing one clicks it
                drop.Items.Clear();
                foreach (RibbonItem i in DropDownItems)
                {
                    RibbonButton b = i as RibbonButton;
                    ToolStripItem m = drop.Items.Add(i.Text, b != null ? b.SmallImage : null);
                    m.Enabled = i.Enabled;
                    m.Visible = i.Visible;
                    if (b != null) m.Click += (s, e) => b.onClick();
                }
                drop.Show(button, 0, button.Height);
            }
            else if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }

    public class RibbonItemEventArgs : EventArgs
    {
        public RibbonItem Item { get; }

        public RibbonItemEventArgs(RibbonItem item)
        {
            Item = item;
        }
    }

    public class RibbonComboBox : RibbonItem
    {
        public delegate void RibbonItemEventHandler(object sender, RibbonItemEventArgs e);

        readonly ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };

        public event RibbonItemEventHandler DropDownItemClicked;
        public RibbonList<RibbonItem> DropDownItems { get; }

        public RibbonComboBox()
        {
            control = combo;
            // Both hooks are empty, so adding an item puts nothing in the visible list; it is
            // filled only when SelectedIndex is set.
            DropDownItems = new RibbonList<RibbonItem>(i => { }, i => { });
            combo.SelectionChangeCommitted += (s, e) =>
            {
                if (DropDownItemClicked != null && combo.SelectedIndex >= 0)
                    DropDownItemClicked(this, new RibbonItemEventArgs(DropDownItems[combo.SelectedIndex]));
            };
        }

        public bool AllowTextEdit
        {
            get { return combo.DropDownStyle != ComboBoxStyle.DropDownList; }
            set { combo.DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        public int SelectedIndex
        {
            get { return combo.SelectedIndex; }
            set
            {
                // the list shows the drop-down items' texts as they stand now
                combo.Items.Clear();
                foreach (RibbonItem i in DropDownItems) combo.Items.Add(i.Text);
                combo.SelectedIndex = value;
            }
        }
    }
}
