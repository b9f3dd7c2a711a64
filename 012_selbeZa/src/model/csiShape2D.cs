// A 2D figure built in local coordinates (lines, arcs, texts, polylines, blocks, dimensions), then placed and drawn on a CAD view.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Each shape holds child items, and each child is a line, arc, text, polyline, block or
    /// dimension. draw sets the link, tooltip and fill once, then render passes every child a
    /// transform function that maps local coordinates to view coordinates. Each child's auxiliary
    /// offset and rotation are applied first, then the shape's own rotation and translation.
    /// </summary>
    public class csiShape2D
    {
        public csiColor color = csiColor.foreground;
        public string layer = "";
        public string tooltip = "";
        public string fillmode = "";
        /// <summary>
        /// When fillcolor is null and fillmode is "", draw sets no fill; a poly2D also uses
        /// fillcolor in place of its own color.
        /// </summary>
        public csiColor fillcolor;
        public int fillTrasparency;
        public double Ly;
        public PenStyle ps = PenStyle.solid;

        /// <summary>
        /// An ot_type of 0 means draw sets no object link, unless a string link was given with
        /// setLink.
        /// </summary>
        int ot_type, objID;
        string link;
        /// <summary>
        /// This is the placement used only by draw: local points are rotated by alfa (radians)
        /// about the local origin, then shifted by ox, oy.
        /// </summary>
        double ox, oy, alfa;
        /// <summary>
        /// The auxiliary reference is copied into each child when add is called, so changing it
        /// with setAuxiliaryRif affects only children added afterwards.
        /// </summary>
        double ax, ay, aalfa;
        protected List<csiShape2D> items = new List<csiShape2D>();

        public csiShape2D() { }

        public csiShape2D(csiObject obj)
        {
            if (obj != null) setLink(obj.csiType(), obj.ID);
        }

        public class line2D : csiShape2D
        {
            public double x1, y1, x2, y2;
            /// <summary>
            /// Both end points go through the composed transform t, so the line follows every
            /// offset and rotation.
            /// </summary>
            internal override void render(IEdsCADView v, Func<double, double, point2D> t)
            {
                point2D a = t(x1, y1), b = t(x2, y2);
                v.addLine(a.x, a.y, b.x, b.y);
            }
        }

        class arc2D : csiShape2D
        {
            /// <summary>
            /// a1 and a2 default to a full turn; the angles are in radians and are turned by
            /// totalAngle when rendered.
            /// </summary>
            public double x, y, r, a1 = 0, a2 = 2 * Math.PI; public bool bCircle;
            internal override void render(IEdsCADView v, Func<double, double, point2D> t)
            {
                point2D c = t(x, y);
                if (bCircle) v.addCircle(c.x, c.y, r);
                else v.addArc(c.x, c.y, r, a1 + totalAngle, a2 + totalAngle);
            }
        }

        class text2D : csiShape2D
        {
            public double x, y, h, angle; public string text;
            internal override void render(IEdsCADView v, Func<double, double, point2D> t)
            {
                point2D p = t(x, y);
                // The rotation is set only for this text and reset to 0 afterwards, so later items
                // are not drawn rotated.
                v.setRotation(angle + totalAngle);
                v.addText(p.x, p.y, text, h);
                v.setRotation(0);
            }
        }

        class poly2D : csiShape2D
        {
            public point2D[] points; public string hatch = ""; public bool bClose; public string multiStyle; public int align;
            internal override void render(IEdsCADView v, Func<double, double, point2D> t)
            {
                point2D[] p = new point2D[points.Length];
                for (int i = 0; i < p.Length; i++) p[i] = t(points[i].x, points[i].y);
                // setMultiline always sets multiStyle (at least ""), so its items take this
                // branch; the polyline methods leave it null and draw a polyline. Ly is not passed
                // to the view here.
                if (multiStyle != null)
                {
                    v.setActiveMLStyle(multiStyle);
                    v.setMLAlign(align);
                    v.multiline3DStart(color, hatch, p.Length);
                    foreach (point2D q in p) v.multiline3DAdd(q.x, q.y, 0);
                    v.multiline3DEnd(bClose);
                }
                else v.addPolyline(fillcolor ?? color, hatch, p, bClose);
            }
        }

        class block2D : csiShape2D
        {
            public double x, y, sx, sy, angle; public string name;
            internal override void render(IEdsCADView v, Func<double, double, point2D> t)
            {
                point2D p = t(x, y);
                // totalAngle is in radians, but the block angle is in degrees. For example,
                // totalAngle = π/2 adds 90 to angle.
                v.addBlock(p.x, p.y, name, sx, sy, angle + totalAngle * 180 / Math.PI);
            }
        }

        class misure2D : csiShape2D
        {
            public double x, y, h; public double[] d; public bool bVertical;
            internal override void render(IEdsCADView v, Func<double, double, point2D> t)
            {
                point2D p = t(x, y);
                if (bVertical) v.misureV(p.x, p.y, h, d); else v.misureH(p.x, p.y, h, d);
            }
        }

        /// <summary>
        /// The parent's render sets this before each child renders: it is the child's aalfa plus
        /// the parent's alfa.
        /// </summary>
        double totalAngle;

        /// <summary>
        /// For each child, render sets its color (or this shape's color), its pen style, and its
        /// layer, changing the layer only when the child's layer is non-empty. It then renders the
        /// child through a transform that rotates by the child's aalfa, adds ax, ay, and hands the
        /// result to t. For example, with aalfa = π/2 and ax = 10, the local point (1,0) becomes
        /// (0,1), then (10,1), before the parent's placement.
        /// </summary>
        internal virtual void render(IEdsCADView v, Func<double, double, point2D> t)
        {
            foreach (csiShape2D s in items)
            {
                s.totalAngle = s.aalfa + alfa;
                v.setColor(s.color ?? color);
                v.setPenStyle(s.ps);
                if (s.layer != "") v.changeLayer(s.layer);
                csiShape2D it = s;
                s.render(v, (x, y) =>
                {
                    point2D a = rot(x, y, it.aalfa);
                    return t(a.x + it.ax, a.y + it.ay);
                });
            }
        }

        /// <summary>
        /// This is a counter-clockwise rotation by a radians, and a zero angle skips the
        /// trigonometry. For example, rot(1, 0, π/2) gives about (0, 1).
        /// </summary>
        static point2D rot(double x, double y, double a)
        {
            if (a == 0) return new point2D(x, y);
            return new point2D(x * Math.Cos(a) - y * Math.Sin(a), x * Math.Sin(a) + y * Math.Cos(a));
        }

        /// <summary>
        /// A null layer becomes "" and a null color takes this shape's color; the current auxiliary
        /// reference is stamped onto the new item.
        /// </summary>
        T add<T>(T s, string layer, csiColor c) where T : csiShape2D
        {
            s.layer = layer ?? "";
            s.color = c ?? color;
            s.ax = ax; s.ay = ay; s.aalfa = aalfa;
            items.Add(s);
            return s;
        }

        public void setLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }

        public void setLink(string link)
        {
            this.link = link;
        }

        public void setTooltip(string tooltip)
        {
            this.tooltip = tooltip ?? "";
        }

        /// <summary>
        /// Repeated calls add up, so the getShape2D methods can add the reference offset and the
        /// object position separately.
        /// </summary>
        public void translate(double dx, double dy)
        {
            ox += dx; oy += dy;
        }

        /// <summary>
        /// dz is dropped; a 2D shape keeps only the plan offset.
        /// </summary>
        public void translate(double dx, double dy, double dz)
        {
            translate(dx, dy);
        }

        /// <summary>
        /// Like translate, the rotation accumulates; it is in radians and draw applies it about the
        /// local origin.
        /// </summary>
        public void rotate(double alfa)
        {
            this.alfa += alfa;
        }

        public void setAuxiliaryRif(double x, double y, double alfa)
        {
            ax = x; ay = y; aalfa = alfa;
        }

        public line2D addLine(double x1, double y1, double x2, double y2, PenStyle ps, string tooltip, string layer)
        {
            return addLine(x1, y1, x2, y2, ps, tooltip, layer, null);
        }

        public line2D addLine(double x1, double y1, double x2, double y2, PenStyle ps, string tooltip, string layer, csiColor c)
        {
            return add(new line2D { x1 = x1, y1 = y1, x2 = x2, y2 = y2, ps = ps, tooltip = tooltip ?? "" }, layer, c);
        }

        public csiShape2D addCircle(double x, double y, double r, PenStyle ps, string layer, csiColor c)
        {
            return add(new arc2D { x = x, y = y, r = r, bCircle = true, ps = ps }, layer, c);
        }

        public csiShape2D addArc(double x, double y, double r, double a1, double a2, PenStyle ps, string layer, csiColor c)
        {
            return add(new arc2D { x = x, y = y, r = r, a1 = a1, a2 = a2, ps = ps }, layer, c);
        }

        public csiShape2D addText(double x, double y, string text, double h, double angle, string layer)
        {
            return add(new text2D { x = x, y = y, text = text, h = h, angle = angle }, layer, null);
        }

        /// <summary>
        /// The label is centred with height min(B, H)/4. For example, B = 4 and H = 2 put text of
        /// height 0.5 at (x+2, y+1). The rectangle is returned, not the text.
        /// </summary>
        public csiShape2D addRect(double x, double y, string text, double B, double H, double angle, string layer)
        {
            point2D[] p = { new point2D(x, y), new point2D(x + B, y), new point2D(x + B, y + H), new point2D(x, y + H) };
            csiShape2D s = add(new poly2D { points = p, bClose = true, hatch = "" }, layer, null);
            if (!string.IsNullOrEmpty(text)) addText(x + B / 2, y + H / 2, text, Math.Min(B, H) / 4, angle, layer);
            return s;
        }

        public csiShape2D addPolyline(point2D[] points, string hatch, bool bClose, string tooltip, string layer, csiColor c)
        {
            return add(new poly2D { points = points, hatch = hatch ?? "", bClose = bClose, tooltip = tooltip ?? "" }, layer, c);
        }

        /// <summary>
        /// The width goes into Ly, which the poly2D render does not pass to the view.
        /// </summary>
        public csiShape2D addPolyline(csiColor c, int width, point2D[] points)
        {
            return add(new poly2D { points = points, Ly = width }, "", c);
        }

        /// <summary>
        /// A null array gives an empty array, and z values are discarded.
        /// </summary>
        static point2D[] to2D(point3D[] p)
        {
            point2D[] r = new point2D[p == null ? 0 : p.Length];
            for (int i = 0; i < r.Length; i++) r[i] = new point2D(p[i].x, p[i].y);
            return r;
        }

        public csiShape2D setPolyline(string hatch, csiColor c, point3D[] points, bool bClose, double width, string layer)
        {
            return add(new poly2D { points = to2D(points), hatch = hatch ?? "", bClose = bClose, Ly = width }, layer, c);
        }

        public csiShape2D setMultiline(string style, point3D[] points, bool bClose, double width, int align, string layer)
        {
            // This also records the width on the parent shape itself, not only on the new item.
            Ly = width;
            return add(new poly2D { points = to2D(points), bClose = bClose, Ly = width, multiStyle = style ?? "", align = align }, layer, null);
        }

        public csiShape2D addAuxiliaryBlock(double x, double y, string name, double sx, double sy, double angle, string layer)
        {
            return add(new block2D { x = x, y = y, name = name, sx = sx, sy = sy, angle = angle }, layer, null);
        }

        /// <summary>
        /// The block is placed at the local origin, so translate positions it.
        /// </summary>
        public csiShape2D setBlock(string name, double sx, double sy, double angle, string layer)
        {
            return addAuxiliaryBlock(0, 0, name, sx, sy, angle, layer);
        }

        public csiShape2D addMisureH(double x, double y, double h, double[] d, string tooltip, string layer)
        {
            return add(new misure2D { x = x, y = y, h = h, d = d, tooltip = tooltip ?? "" }, layer, null);
        }

        public csiShape2D addMisureV(double x, double y, double h, double[] d, string tooltip, string layer)
        {
            return add(new misure2D { x = x, y = y, h = h, d = d, bVertical = true, tooltip = tooltip ?? "" }, layer, null);
        }

        /// <summary>
        /// A string link takes precedence over the type and ID link. The tooltip and fill are set
        /// once for the whole shape. The top-level transform rotates by alfa and then adds ox, oy;
        /// for example, with alfa = 0 and ox = 5, oy = 5, the point (1, 2) is drawn at (6, 7).
        /// </summary>
        public void draw(IEdsCADView view)
        {
            if (view == null) return;
            if (link != null) view.setLink(link);
            else if (ot_type != 0) view.setLink(ot_type, objID);
            if (tooltip != "") view.setTooltip(tooltip);
            if (fillcolor != null || fillmode != "") view.setFill(fillcolor ?? color, fillmode, fillTrasparency);
            render(view, (x, y) => { point2D p = rot(x, y, alfa); return new point2D(p.x + ox, p.y + oy); });
        }
    }
}
