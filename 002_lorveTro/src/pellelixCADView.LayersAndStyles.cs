using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Professional.Components;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// Layers, redraw/regen, themes (filtro colore), styles, dimensions and ground surfaces of the CAD view.
    /// </summary>
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView
    {
        #region redraw / regen
        public void redraw()
        {
            if (CsiDraw != null) CsiDraw.ActiveDocument.Redraw(true);
        }
        private void regenAll()
        {
            redraw();
        }
        /// <summary>
        /// Loads the drawing (template or file) once, then draws the model into it.
        /// </summary>
        public void regen()
        {
            if (CsiDraw == null) return;
            if (!bLoaded) bLoaded = createNewFile();
            regenModel();
        }
        private void regenModel()
        {
            if (csiObjDraw != null) RefreshView();
        }
        #endregion

        #region layers
        public string[] getLayers()
        {
            return CsiDraw.ActiveDocument.Layers.Select(l => l.Name).ToArray();
        }
        /// <summary>
        /// Layer names of a drawing file; empty when it can't be opened.
        /// </summary>
        public string[] getLayers(string filename)
        {
            vdDocument d = new vdDocumentComponent().Document;
            if (!d.Open(filename)) return new string[0];
            return d.Layers.Select(l => l.Name).ToArray();
        }
        /// <summary>
        /// Erases every entity drawn on the named layers.
        /// </summary>
        public void eraseLayers(string[] names)
        {
            vdEntities entities = CsiDraw.ActiveDocument.ActiveLayOut.Entities;
            entities.RemoveAll(f => f.Layer != null && names.Any(n => string.Equals(n, f.Layer.Name, StringComparison.OrdinalIgnoreCase)));
        }
        /// <summary>
        /// The model draws itself on the layers carrying the component prefix: they are emptied before each
        /// redraw of the model. Background images on them stay.
        /// </summary>
        private void eraseAutomatedlayers()
        {
            string prefix = component.getPrefixLayer();
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveAll(f => !(f is vdImage) && f.Layer != null && f.Layer.Name.StartsWith(prefix));
        }
        /// <summary>
        /// Layer "0" and the component's own layer, on or off.
        /// </summary>
        private void createStandardLayers(bool bOn)
        {
            addLayer("0", csiColor.foreground, 0, true);
            addLayer(component.getPrefixLayer() + "0", csiColor.foreground, 0, bOn);
        }
        /// <summary>
        /// Entities on the layer as points: points, block insertions and texts give their insertion point, lines,
        /// polylines and faces their vertices; with bAvgMode one point per entity, the mean of its points.
        /// </summary>
        public List<point3D> getPointsOnLayer(string layerName, bool bAvgMode)
        {
            List<point3D> points = new List<point3D>();
            foreach (vdFigure f in CsiDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (f.Deleted || f.Layer == null || !string.Equals(f.Layer.Name, layerName, StringComparison.OrdinalIgnoreCase)) continue;
                gPoints pts;
                if (f is vdInsert) pts = new gPoints { ((vdInsert)f).InsertionPoint };
                else if (f is vdText) pts = new gPoints { ((vdText)f).InsertionPoint };
                else pts = f.GetPoints();
                if (pts.Count == 0) continue;
                if (bAvgMode) points.Add(new point3D(pts.Average(p => p.x), pts.Average(p => p.y), pts.Average(p => p.z)));
                else points.AddRange(pts.Select(p => new point3D(p.x, p.y, p.z)));
            }
            return points;
        }
        /// <summary>
        /// The layers with their on/off state, to switch.
        /// </summary>
        public void setLayers()
        {
            Form f = new Form { Text = "Layer", Width = 300, Height = 400 };
            CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (vdLayer l in CsiDraw.ActiveDocument.Layers) list.Items.Add(l.Name, l.On);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            f.Controls.Add(list); f.Controls.Add(ok); f.AcceptButton = ok;
            if (f.ShowDialog() != DialogResult.OK) return;
            for (int i = 0; i < list.Items.Count; i++) onLayer((string)list.Items[i], list.GetItemChecked(i));
            redraw();
        }
        #endregion

        #region theme (filtro colore)
        public void applyFilterColor(csiObject csiChildObj, string parameter, string range)
        {
            filterColorParameters = new FilterColorParameters(true, csiChildObj, parameter);
            if (!string.IsNullOrEmpty(range)) filterColorParameters.range = range;
            RefreshView();
        }
        public void applyFilterColor()
        {
            if (filterColorParameters.csiObj == null) return;
            filterColorParameters.active = true;
            RefreshView();
        }
        public void clearFilterColor()
        {
            filterColorParameters.active = false;
            RefreshView();
        }
        /// <summary>
        /// Asks the parameter of the drawn object to colour by, then applies it.
        /// </summary>
        public void startFilterColor()
        {
            string parameter = filterColorParameters.parameter;
            if (edsUtility.InputBox("Filtro colore", "Parametro", ref parameter) != DialogResult.OK || parameter.Equals("")) return;
            string range = filterColorParameters.range;
            if (edsUtility.InputBox("Filtro colore", "Intervallo [min;max]", ref range) != DialogResult.OK) return;
            applyFilterColor(csiObjDraw, parameter, range);
        }
        public void activateTheme(bool active)
        {
            if (active) applyFilterColor(); else clearFilterColor();
        }
        private void loadAndActivateTheme()
        {
            if (checkFilterColor()) RefreshView();
        }
        public void onTema()
        {
            activateTheme(!checkFilterColor());
        }
        /// <summary>
        /// Shows or hides the tooltips (tags) of the drawn entities.
        /// </summary>
        public void onTags()
        {
            CsiDraw.ActiveDocument.EnableToolTips = !CsiDraw.ActiveDocument.EnableToolTips;
        }
        #endregion

        #region dimensions
        /// <summary>
        /// Horizontal chain of dimensions offset h above y, as misureV does vertically.
        /// </summary>
        public void misureH(double x, double y, double h, double[] d)
        {
            double x1 = x;
            double y1 = y;
            for (int i = 1; i <= d.Length; i++)
            {
                addLine(x1, y1 + h, x1 + d[i - 1], y1 + h);
                addLine(x1, y1 + h - curTextHeight / 2, x1, y1 + h + curTextHeight / 2);
                addLine(x1 + d[i - 1], y1 + h - curTextHeight / 2, x1 + d[i - 1], y1 + h + curTextHeight / 2);
                string sMask = "0.";
                for (int j = 1; j <= MisureDec; j++) sMask += "0";
                string testo = (d[i - 1] * MisureFactor).ToString(sMask);
                double wText = testo.Length * curTextHeight;
                addText(x1 + d[i - 1] / 2 - wText / 2, y1 + h + curTextHeight / 2, testo, curTextHeight);
                x1 += d[i - 1];
            }
        }
        public void setMisure(double factor, int dec)
        {
            MisureFactor = factor;
            MisureDec = dec;
        }
        /// <summary>
        /// Aligned dimension of (x1,y1)-(x2,y2), its line through (x3,y3): the line, the two extension lines and the length.
        /// </summary>
        public void setDimension(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            double len = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            if (len == 0) return;
            double ux = (x2 - x1) / len, uy = (y2 - y1) / len;
            double off = (x3 - x1) * -uy + (y3 - y1) * ux;
            double ax = x1 - uy * off, ay = y1 + ux * off, bx = x2 - uy * off, by = y2 + ux * off;
            addLine(x1, y1, ax, ay);
            addLine(x2, y2, bx, by);
            addLine(ax, ay, bx, by);
            string sMask = "0.";
            for (int j = 1; j <= MisureDec; j++) sMask += "0";
            double rot = getRotation();
            setRotation(Math.Atan2(uy, ux) * 180 / Math.PI);
            addText((ax + bx) / 2, (ay + by) / 2, (len * MisureFactor).ToString(sMask), curTextHeight);
            setRotation(rot);
        }
        #endregion

        #region styles
        public void setTextStyles()
        {
            string h = curTextHeight.ToString();
            if (edsUtility.InputBox("Stili di testo", "Altezza del testo", ref h) == DialogResult.OK) setTextHeight(ExtConvert.ToDouble(h));
        }
        public void setPointStyles()
        {
            string size = "1";
            if (edsUtility.InputBox("Stili di punto", "Dimensione del punto", ref size) == DialogResult.OK) setPtSize(ExtConvert.ToDouble(size));
        }
        public void setDimStyles()
        {
            string factor = MisureFactor.ToString(), dec = MisureDec.ToString();
            if (edsUtility.InputBox("Stili di quota", "Fattore di scala", ref factor) != DialogResult.OK) return;
            if (edsUtility.InputBox("Stili di quota", "Decimali", ref dec) != DialogResult.OK) return;
            setMisure(ExtConvert.ToDouble(factor), (int)ExtConvert.ToDouble(dec));
        }
        public void setMLineStyles()
        {
            string name = getActiveMLStyle();
            if (edsUtility.InputBox("Stili multilinea", "Stile", ref name) == DialogResult.OK && CsiDraw.ActiveDocument.MultilineStyles.FindName(name) != null) setActiveMLStyle(name);
        }
        /// <summary>
        /// Asks the object snap mode and keeps it in the configuration (CAD.OSnapMode, read at load).
        /// </summary>
        public void setOSNAP()
        {
            string mode = getOSSnapMode().ToString();
            if (edsUtility.InputBox("OSNAP", "Modo", ref mode) != DialogResult.OK) return;
            setOSSnap((int)ExtConvert.ToDouble(mode));
            csiConfig.setValue("CAD.OSnapMode", getOSSnapMode().ToString());
        }
        public void setOptions(object options)
        {
            changeCADOptions(Convert.ToInt32(options));
        }
        public void toogleCommandLine()
        {
            Control commandLine = (form as frmCAD).getCsiDraw().CommandLine;
            commandLine.Visible = !commandLine.Visible;
        }
        public void ToogleMDI()
        {
            form.MdiParent = form.MdiParent == null ? csiTaskManager.mainForm as Form : null;
        }
        #endregion

        #region ground surfaces
        /// <summary>
        /// The points (x,y,z rows) become the view's ground surface; returns its id, 0 when it can't be made.
        /// </summary>
        public int addGroundSurface(double[,] points, int npoints, bool bFillGradient, bool bCdL, double passoCdL, double[,] nopoints, int nonpoints)
        {
            point3D[] pts = new point3D[npoints];
            for (int i = 0; i < npoints; i++) pts[i] = new point3D(points[i, 0], points[i, 1], points[i, 2]);
            if (!edsCADSurface.addGroundSurface(getSurfaceName(), pts)) return 0;
            surfaceId = 1;
            return surfaceId;
        }
        public double getZSurface(double x, double y)
        {
            return edsCADSurface.getZSurface(getSurfaceName(), x, y);
        }
        public void removeSurface()
        {
            edsCADSurface.removeSurface(getSurfaceName());
            surfaceId = 0;
        }
        private string getSurfaceName()
        {
            return "view." + ot_type + "." + objID;
        }
        #endregion
    }
}
