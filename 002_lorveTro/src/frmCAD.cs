// The CAD window: the drawing control with its command line, a second control for the secondary drawing, and a
// toolbar with the drawn object's CAD commands. The view (edsCAD) drives both controls.
using System;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using selbeZa;

namespace lorveTro
{
    public class frmCAD : Form
    {
        public edsCADView edsCAD;
        public bool bTmp;
        private vdFramedControl.vdFramedControl csiDraw = new vdFramedControl.vdFramedControl { Dock = DockStyle.Fill };
        private VectorDrawBaseControl csiDraw2 = new VectorDrawBaseControl { Visible = false };
        private ToolStrip toolBar = new ToolStrip { Dock = DockStyle.Top };

        public frmCAD()
        {
            Width = 900; Height = 650;
            Controls.Add(csiDraw);
            Controls.Add(csiDraw2);
            Controls.Add(toolBar);
            Load += (s, e) =>
            {
                edsCAD.setDraw(csiDraw.BaseControl, csiDraw2, this);
                edsCAD.onLoad();
                Text = edsCAD.getTitle();
                makeToolBarChildreen("");
            };
            Activated += (s, e) => edsCAD.ActivateView();
            FormClosed += (s, e) => edsCAD.OnViewClose();
        }

        public vdFramedControl.vdFramedControl getCsiDraw() { return csiDraw; }

        /// <summary>One button per CAD command of the drawn object whose title contains filter; a click runs it.</summary>
        public void makeToolBarChildreen(string filter)
        {
            toolBar.Items.Clear();
            csiObject obj = edsCAD.getDrawObject() as csiObject;
            if (obj == null || obj.getCommands() == null) return;
            foreach (csiActionCommand ac in obj.getCommands().Values)
            {
                if (!ac.bCADView || !ac.title.Contains(filter)) continue;
                string title = ac.title;
                toolBar.Items.Add(title, null, (s, e) => edsCAD.onAction(title));
            }
        }
    }
}
