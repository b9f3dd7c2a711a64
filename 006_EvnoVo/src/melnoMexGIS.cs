// The map (GIS) side of the command managers: the map handler the program hands the models' map commands to, the
// window the map views belong to, and the map view (frmMAP): the model's elements drawn at their map coordinates
// (x = longitude, y = latitude) over a background map. No map tile server can be reached here, so the background is a
// plain stand-in that says so. The switch bMenu keeps the map view from building its own menu bar (the ribbon holds
// its commands).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using selbeZa;

namespace melnoMexGIS
{
    public static class edsCommandManager
    {
        public static Form mainForm;

        // The map commands, with the CAD handler's codes (csiActionCommand, region "Vista grafica").
        const int RUN_COMMAND = 9;

        /// <summary>RUN_COMMAND opens the map view of the object (ot_type, objID: its ID), with bShowChildreen its children drawn too.</summary>
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            if (action.cmd != RUN_COMMAND) return null;
            csiObject obj = action.component.getObject(action.ot_type, "ID", action.objID.ToString(), false);
            if (obj == null) return null;
            frmMAP map = new frmMAP(action.component, obj, action.bShowChildreen);
            if (!csiConfig.getValue("NotMdiCADView", false)) map.MdiParent = mainForm;
            map.Show();
            return null;
        }
    }

    public class frmMAP : Form, IEdsGISView
    {
        public static bool bMenu = true;

        /// <summary>A figure of the map: a point, a line or a polygon in map coordinates, linked to its object.</summary>
        public class figure
        {
            public point2D[] points;
            public bool bClose;
            public csiColor color;
            public string link = "", tooltip = "", layer = "";
        }

        // The bridge's KML export (brineLix), which writes the model's KML beside it and opens it (Google Earth).
        const int cmd_EXPORT_KML = 152;
        const string containerLayer = "Territorio";
        static readonly string[] typeMaps = { "Stradale", "Satellite" };

        readonly csiComponent component;
        csiObject csiObjDraw;
        readonly bool bShowChildreen;
        bool bShowContainer = true;
        int typeMap;
        string link = "", tooltip = "", layer = "0", selected = "";
        readonly Dictionary<string, bool> layers = new Dictionary<string, bool>();
        /// <summary>The figures drawn, in drawing order.</summary>
        public readonly List<figure> figures = new List<figure>();
        // The part of the map shown: xmin, ymin, xmax, ymax (longitude, latitude).
        double[] box = { 0, 0, 1, 1 };
        readonly Label background = new Label { Dock = DockStyle.Top, Height = 20 };
        readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 20 };
        readonly Panel canvas = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };

        public frmMAP(csiComponent component, csiObject obj, bool bShowChildreen)
        {
            this.component = component;
            csiObjDraw = obj;
            this.bShowChildreen = bShowChildreen;
            Width = 900; Height = 650;
            Controls.Add(canvas);
            Controls.Add(background);
            Controls.Add(status);
            canvas.Paint += (s, e) => paint(e.Graphics);
            canvas.Resize += (s, e) => canvas.Invalidate();
            Load += (s, e) =>
            {
                component.addRefView(this);
                Text = component.getActiveFileName(2) + "." + obj.objectName() + " <" + obj.getName() + "> - Mappa";
                showTypeMap();
                RefreshView();
                // the map opens on the object's figures
                zoom(bounds(figures.Where(f => f.layer != containerLayer).SelectMany(f => f.points)));
                ActivateView();
            };
            Activated += (s, e) => ActivateView();
            FormClosed += (s, e) => component.delRefView(this);
        }

        void showTypeMap()
        {
            background.Text = "Mappa " + typeMaps[typeMap] + " non disponibile: nessun server di mappe raggiungibile";
        }

        // Map coordinates to the canvas: the box fills it, the same scale on both axes.
        PointF toCanvas(point2D p)
        {
            double w = Math.Max(box[2] - box[0], 1e-9), h = Math.Max(box[3] - box[1], 1e-9);
            double sc = Math.Min(canvas.ClientSize.Width / w, canvas.ClientSize.Height / h);
            return new PointF((float)(canvas.ClientSize.Width / 2.0 + (p.x - (box[0] + box[2]) / 2) * sc),
                (float)(canvas.ClientSize.Height / 2.0 - (p.y - (box[1] + box[3]) / 2) * sc));
        }

        void paint(Graphics g)
        {
            foreach (figure f in figures)
            {
                if (!isOnLayer(f.layer)) continue;
                Color c = f.color == null || f.color.Foreground || f.color.ByLayer || f.color.ByBlock ? Color.Black : Color.FromArgb(f.color.Red, f.color.Green, f.color.Blue);
                using (Pen pen = new Pen(f.link.Length > 0 && f.link == selected ? Color.Red : c, 2))
                {
                    PointF[] p = f.points.Select(toCanvas).ToArray();
                    if (p.Length == 1) g.DrawEllipse(pen, p[0].X - 4, p[0].Y - 4, 8, 8);
                    else if (f.bClose) g.DrawPolygon(pen, p);
                    else g.DrawLines(pen, p);
                }
            }
        }

        void add(point2D[] points, bool bClose, csiColor color)
        {
            if (points == null || points.Length == 0) return;
            figures.Add(new figure { points = points, bClose = bClose && points.Length > 2, color = color, link = link, tooltip = tooltip, layer = layer });
        }

        static double[] bounds(IEnumerable<point2D> points)
        {
            List<point2D> p = points.ToList();
            if (p.Count == 0) return null;
            return new double[] { p.Min(q => q.x), p.Min(q => q.y), p.Max(q => q.x), p.Max(q => q.y) };
        }

        void zoom(double[] b)
        {
            if (b == null) return;
            // a margin of a twentieth around, so that a single point still shows a piece of map
            double mx = Math.Max((b[2] - b[0]) / 20, 1e-5), my = Math.Max((b[3] - b[1]) / 20, 1e-5);
            box = new double[] { b[0] - mx, b[1] - my, b[2] + mx, b[3] + my };
            redraw();
        }

        // The container of the model's objects is its territory: its outline on the map.
        point2D[] getContainer()
        {
            csiObject t = component.getTerritorio();
            point3D[] p = t == null ? null : t.loadCoords(csiDrawMode.LatLng);
            return p == null || p.Length < 3 ? null : point2D.getList2D(p);
        }

        /// <summary>The drawn object's command of that title, as the CAD view runs its commands.</summary>
        void executeObjectCommand(csiObject obj, string key)
        {
            csiActionCommand cmd;
            if (obj == null || !obj.getCommands().TryGetValue(key, out cmd)) return;
            cmd.view = this;
            component.clearMessages();
            if (cmd.bSend2obj)
            {
                if (obj.CheckAction(cmd.cmd).bResult) obj.ExecuteAction(this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
            }
            else component.switchCommand(cmd);
            component.checkMessages(key);
        }

        csiObject getSelected()
        {
            return selected.Equals("") ? null : csiObjectLink.getCsiObject(component, selected);
        }

        #region IEdsView
        public object getComponent() { return component; }
        public void deleteCsiRef(csiComponent component) { Close(); }
        public int getTypeView() { return (int)csiComponent.eViewEditor.eVE_Map; }

        /// <summary>The drawing again: the drawn object (with its children) at its map coordinates, and the territory when shown.</summary>
        public void RefreshView()
        {
            figures.Clear();
            if (csiObjDraw != null) csiObjDraw.draw(getCsiDrawMode());
            point2D[] c = bShowContainer ? getContainer() : null;
            if (c != null)
            {
                addLayer(containerLayer, csiColor.foreground, 0, true);
                string old = changeLayer(containerLayer);
                link = ""; tooltip = containerLayer;
                add(c, true, csiColor.green);
                changeLayer(old);
            }
            redraw();
        }

        public void RefreshView(csiObject obj)
        {
            csiObjDraw = obj;
            RefreshView();
        }

        public void ActivateView() { (csiTaskManager.mainForm as ICsiMenu).updateMenu("map.activate", csiObjDraw, this); }
        public void OnSaveAsProject() { }
        public int getObjType() { return csiObjDraw == null ? 0 : csiObjDraw.csiType(); }
        public void CloseView() { Close(); }
        // The map keeps no settings record.
        public void getData(csiObject csiObj) { }
        public void getData(csiOpenViewInfo obj) { }
        public void setData(csiObject csiObj) { }
        public IEdsView getAssociateView() { return null; }
        public void ToogleMDI() { MdiParent = MdiParent == null ? csiTaskManager.mainForm as Form : null; }
        #endregion

        #region IEdsDrawView
        public object getObjectDraw() { return csiObjDraw; }
        public void setTooltip(string s) { tooltip = s ?? ""; }
        public csiDrawMode getCsiDrawMode() { return new csiDrawMode(this, csiDrawMode.LatLng, bShowChildreen, bShowContainer); }
        public void setLink(int ot_type, int objID) { link = ot_type + "." + objID; }
        public void setLink(string link) { this.link = link ?? ""; }
        public void prompt(string description) { status.Text = description; }
        public void redraw() { canvas.Invalidate(); }
        public void regen() { RefreshView(); }
        public void addLayer(string Name, csiColor color, int style, bool bOn) { if (!layers.ContainsKey(Name)) layers[Name] = bOn; }

        public string changeLayer(string Name)
        {
            if (!layers.ContainsKey(Name)) return "";
            string old = layer;
            layer = Name;
            return old;
        }

        public bool onLayer(string Name, bool bOn)
        {
            if (!layers.ContainsKey(Name)) return false;
            layers[Name] = bOn;
            redraw();
            return true;
        }

        public bool isFrozenLayer(string Name) { return false; }

        /// <summary>A layer of the map is on unless it was switched off: the map has no drawing of its own that lists its layers.</summary>
        public bool isOnLayer(string Name)
        {
            bool bOn;
            return !layers.TryGetValue(Name, out bOn) || bOn;
        }

        public void eraseLayers(string[] names) { figures.RemoveAll(f => names.Contains(f.layer)); }
        public string[] getLayers(string filename) { return layers.Keys.ToArray(); }
        public void removeLink(int ot_type, int objID) { figures.RemoveAll(f => f.link == ot_type + "." + objID); }
        public string getCsiObject() { return csiObjDraw == null ? "" : csiObjDraw.getLink(); }

        /// <summary>Selects the object and, with bZoom, shows its figures.</summary>
        public void LocalizeElement(int ot_type, int ID, bool bZoom)
        {
            selectObject(ot_type, ID);
            if (bZoom) zoom(bounds(figures.Where(f => f.link == selected).SelectMany(f => f.points)));
        }

        // The map view has no options of its own.
        public void setOptions(object options) { }
        #endregion

        #region IEdsGISView
        /// <summary>"Cambia mappa": the next type of background map.</summary>
        public void onChangeTypeMap()
        {
            typeMap = (typeMap + 1) % typeMaps.Length;
            showTypeMap();
        }

        public void onModifyCurrentSelection()
        {
            csiObject o = getSelected();
            if (o != null) csiActionCommand.ShowDataEdit(component, this, o.csiType(), o.ID);
        }

        public void onEraseCurrentSelection()
        {
            csiObject o = getSelected();
            if (o == null || !csiActionCommand.ShowQueryYesNo(component, this, "Eliminare " + o.objectName() + " " + o.getName() + "?")) return;
            component.removeObject(o.csiType(), o.ID);
            selected = "";
            RefreshView();
        }

        public void addPoint(double lat, double lng) { addPoint(lat, lng, null); }
        // The model passes the point as (x, y) = (longitude, latitude), as it stores it; no image is drawn on the stand-in map.
        public void addPoint(double lat, double lng, Bitmap image) { add(new[] { new point2D(lat, lng) }, false, csiColor.foreground); }
        public void addPolyline(csiColor color, int width, point2D[] points) { add(points, false, color); }
        public void addPolygon(csiColor color, csiColor brushColor, string brushHatch, point2D[] points) { add(points, true, color); }
        public void addLine(point2D[] points) { add(points, false, csiColor.foreground); }
        public void addPolygon(point2D[] points) { add(points, true, csiColor.foreground); }

        /// <summary>The part of the map shown: xmin, ymin, xmax, ymax (longitude, latitude).</summary>
        public double[] getBoundingBox(bool bRel) { return (double[])box.Clone(); }

        public void setLinkModel(int model) { }
        public csiObjectLink getLastObject() { return null; }

        // No object is picked on the map: its picks answer "cancelled".
        public point3D[] getObjectPolyline(string title) { return null; }
        public point3D[] selectObjectPolyline(string title, bool bDelete) { return null; }
        public csiObjectLink[] selectLinkObjects(string title) { return null; }
        public csiObjectLink selectLinkObject(string title) { return null; }
        public void editPolyline(int ot_type, int objID) { }

        public void setCsiObject(string parameters)
        {
            string[] args = parameters.Split(';');
            if (args.Length == 2) RefreshView(component.getObject(Convert.ToInt32(args[0]), "ID", args[1], false));
        }

        public double[] movePoint(double[] pt) { return null; }
        public double[] getPoint(string label) { return null; }
        public double[] getRectangle(string label) { return null; }
        public double[] getRelativePoint(string label) { return null; }
        public void setViewMode(int ot_type, int mode) { }
        public int getViewMode(int ot_type) { return -1; }

        public bool selectObject(int ot_type, int objID)
        {
            selected = ot_type + "." + objID;
            redraw();
            return figures.Any(f => f.link == selected);
        }

        public bool getShowBackgroundObjects() { return false; }

        /// <summary>All the figures drawn.</summary>
        public void zoomAll() { zoom(bounds(figures.SelectMany(f => f.points))); }

        /// <summary>"Zoom territorio": the territory's extent; all the figures when the territory has none on the map.</summary>
        public void ZoomToContainer()
        {
            point2D[] c = getContainer();
            if (c == null) zoomAll();
            else zoom(bounds(c));
        }

        /// <summary>"Attiva Territorio": shows or hides the territory.</summary>
        public void ToogleContainer()
        {
            bShowContainer = !bShowContainer;
            RefreshView();
        }

        /// <summary>"Google Earth": the model's KML, written beside the model by the export and opened.</summary>
        public void ExportToGE()
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = cmd_EXPORT_KML;
            ac.mode = 1;
            if (component.handleCommandBridge != null) component.handleCommandBridge(ac);
        }

        /// <summary>"Imposta territorio": the territory's outline becomes the part of the map shown (on the map and in the model).</summary>
        public void SetToContainer()
        {
            csiObject t = component.getTerritorio();
            if (t == null) return;
            point3D[] p = { new point3D(box[0], box[1], 0), new point3D(box[2], box[1], 0), new point3D(box[2], box[3], 0), new point3D(box[0], box[3], 0) };
            t.saveCoords(csiDrawMode.LatLng, p);
            csiGeoreferenziazione.updateObjByGIS(component, t, p);
            RefreshView();
        }

        public void onAction(string key) { executeObjectCommand(csiObjDraw, key); }

        // Objects are created on the map by picking their place, and the map's picks answer "cancelled".
        public void onCreate(string tag) { }

        public void onChildAction(string key) { executeObjectCommand(getSelected(), key); }
        #endregion
    }
}
