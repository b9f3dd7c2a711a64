// A 3D solid built in local coordinates (a face mesh, extruded outlines, walls, pipes), then placed and drawn on a CAD view.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Geometry stays in local coordinates; the rotation and offset gathered by rotateZ and
    /// translate are applied to each point only as drawSolid hands it to the view, so the stored
    /// lists never change.
    /// </summary>
    public class csiShape3D
    {
        public csiColor color = csiColor.foreground;
        public string layer = "";

        string tooltip = "";
        /// <summary>
        /// The linked object; an ot_type of 0 means no link, and drawSolid then skips view.setLink.
        /// </summary>
        int ot_type, objID;
        double rotZ, dx, dy, dz;
        List<point3D> points = new List<point3D>();
        /// <summary>
        /// Each face holds four 1-based indices into points, the numbers addPoint returns; a
        /// triangle repeats its third index.
        /// </summary>
        List<int[]> faces = new List<int[]>();
        /// <summary>
        /// pipes and pipeRadius, and likewise walls, wallSize and wallOpenings, are parallel lists
        /// read by the same index in drawSolid.
        /// </summary>
        List<point3D[]> pipes = new List<point3D[]>();
        List<double> pipeRadius = new List<double>();
        List<point3D[]> walls = new List<point3D[]>();
        List<double[]> wallSize = new List<double[]>();
        List<Apertura3D[]> wallOpenings = new List<Apertura3D[]>();

        public csiShape3D() { }

        public csiShape3D(csiObject obj)
        {
            if (obj != null) setLink(obj.csiType(), obj.ID);
        }

        public void setLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }

        public void setTooltip(string tooltip)
        {
            this.tooltip = tooltip ?? "";
        }

        public void setColor(int r, int g, int b)
        {
            color = new csiColor((byte)r, (byte)g, (byte)b);
        }

        public void translate(double dx, double dy, double dz)
        {
            // Offsets add up over calls, and place never rotates them, so calling translate before
            // or after rotateZ gives the same result.
            this.dx += dx; this.dy += dy; this.dz += dz;
        }

        public void rotateZ(double alfa)
        {
            rotZ += alfa;
        }

        /// <summary>
        /// Returns the new count, which is the 1-based index of the point just added.
        /// </summary>
        public int addPoint(double x, double y, double z)
        {
            points.Add(new point3D(x, y, z));
            return points.Count;
        }

        public void addFace(int p1, int p2, int p3, int p4)
        {
            faces.Add(new int[] { p1, p2, p3, p4 });
        }

        public void makeBoxXY(double lx, double ly, double h)
        {
            makePolylineXY(new point3D[] { new point3D(0, 0), new point3D(lx, 0), new point3D(lx, ly), new point3D(0, ly) }, h, true, true, true);
        }

        public void makePolylineXY(point3D[] outline, double h, bool bSides, bool bBottom, bool bTop)
        {
            // b is the point count before this outline, so the bottom ring takes indices b+1..b+n
            // and the top ring b+n+1..b+2n, each top point raised by h over its bottom one.
            int n = outline.Length, b = points.Count;
            foreach (point3D p in outline) addPoint(p.x, p.y, p.z);
            foreach (point3D p in outline) addPoint(p.x, p.y, p.z + h);
            if (bSides)
                for (int i = 1; i <= n; i++)
                {
                    // Wraps the last side back to the first: with n = 4, i = 4 gives j = 1.
                    int j = i % n + 1;
                    addFace(b + i, b + j, b + n + j, b + n + i);
                }
            // Caps are a fan from the first vertex: n = 4 gives triangles (1,2,3) and (1,3,4);
            // fewer than three points add no cap.
            for (int i = 2; i + 1 <= n; i++)
            {
                if (bBottom) addFace(b + 1, b + i, b + i + 1, b + i + 1);
                if (bTop) addFace(b + n + 1, b + n + i, b + n + i + 1, b + n + i + 1);
            }
        }

        public void makePipeXY(point3D[] axis, double radius, string layer)
        {
            pipes.Add(axis);
            pipeRadius.Add(radius);
            // A non-empty layer replaces the whole shape's layer, so the last pipe or wall given
            // one sets it for everything drawn.
            if (!string.IsNullOrEmpty(layer)) this.layer = layer;
        }

        public void makeWallXY(point3D[] axis, double thickness, double height, int align, string layer, Apertura3D[] openings)
        {
            walls.Add(axis);
            wallSize.Add(new double[] { thickness, height, align });
            wallOpenings.Add(openings);
            if (!string.IsNullOrEmpty(layer)) this.layer = layer;
        }

        point3D place(point3D p)
        {
            double c = Math.Cos(rotZ), s = Math.Sin(rotZ);
            // Rotates about the local origin, then offsets: with rotZ = π/2 and no offset, (1,0,0)
            // goes to about (0,1,0).
            return new point3D(p.x * c - p.y * s + dx, p.x * s + p.y * c + dy, p.z + dz);
        }

        double[,] place(point3D[] axis)
        {
            double[,] r = new double[axis.Length, 3];
            for (int i = 0; i < axis.Length; i++)
            {
                point3D p = place(axis[i]);
                r[i, 0] = p.x; r[i, 1] = p.y; r[i, 2] = p.z;
            }
            return r;
        }

        public void drawSolid(IEdsCADView view)
        {
            if (view == null) return;
            // Layer, link, tooltip and colour are set on the view before any entity is added, so
            // they apply to all of them.
            if (layer != "") view.changeLayer(layer);
            if (ot_type != 0) view.setLink(ot_type, objID);
            if (tooltip != "") view.setTooltip(tooltip);
            view.setColor(color);
            if (faces.Count > 0)
            {
                point3D[] p = new point3D[points.Count];
                for (int i = 0; i < p.Length; i++) p[i] = place(points[i]);
                int[,] f = new int[faces.Count, 4];
                for (int i = 0; i < faces.Count; i++)
                    for (int k = 0; k < 4; k++) f[i, k] = faces[i][k];
                view.add3DPolyface(p, f, new string[0], color);
            }
            for (int i = 0; i < pipes.Count; i++) view.add3DPipe(place(pipes[i]), pipeRadius[i]);
            // Indices reach the view still 1-based, and a null openings array reaches it as an
            // empty list.
            for (int i = 0; i < walls.Count; i++)
                view.add3DWall(place(walls[i]), wallSize[i][0], wallSize[i][1], (int)wallSize[i][2],
                    wallOpenings[i] == null ? new List<Apertura3D>() : new List<Apertura3D>(wallOpenings[i]));
        }
    }
}
