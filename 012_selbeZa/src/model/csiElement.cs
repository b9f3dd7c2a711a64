// A model element with a name, a typology, a style and a geometry (coords, X/Y/Z).
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiElement : csiObject
    {
        /// <summary>
        /// The geometry methods below read and write vertices through loadCoords/saveCoords per
        /// draw mode, not through this field.
        /// </summary>
        public point3D[] coords;
        public string _curLayer = "";

        public csiElement(csiComponent component) : base(component, 0) { }

        public csiElement(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Each property is a named variable read with getVar* and written with setVar, so the
        /// property and the variable of the same name are one storage.
        /// </summary>
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }

        public string Stile
        {
            get { return getVarS("Stile"); }
            set { setVar("Stile", value); }
        }

        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }

        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        /// <summary>
        /// X, Y and Z are the element's position; setPoint with index 0 also rewrites them.
        /// </summary>
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }

        public double X2
        {
            get { return getVarD("X2"); }
            set { setVar("X2", value); }
        }

        public double Y2
        {
            get { return getVarD("Y2"); }
            set { setVar("Y2", value); }
        }

        /// <summary>
        /// These overloads always use X2/Y2, whatever the draw mode; the drawmode overloads further
        /// down switch to Lng2/Lat2 for LatLng.
        /// </summary>
        public double getX2() { return X2; }
        public double getY2() { return Y2; }
        public void setX2(double x) { X2 = x; }
        public void setY2(double y) { Y2 = y; }
        public void setZ(double z) { Z = z; }
        public int getObjID() { return ID; }

        public csiObject getParent()
        {
            // Resolves the element's Link inside the same component; the result is whatever
            // csiObjectLink.getCsiObject returns for that link.
            return csiObjectLink.getCsiObject(component, Link);
        }

        public virtual csiTipologia getTipologia()
        {
            return component.getTipologia(Tipologia, true);
        }

        public virtual double getRotZ() { return getVarD("rotZ"); }
        public void setRotZ(double rot) { setVar("rotZ", rot); }

        /// <summary>
        /// Sums the plan distances between consecutive vertices and ignores z; for example
        /// (0,0),(3,4),(3,10) gives 5 + 6 = 11, and fewer than two vertices give 0.
        /// </summary>
        public virtual double getLunghezza(int drawmode)
        {
            point3D[] p = loadCoords(drawmode);
            double l = 0;
            for (int i = 1; i < p.Length; i++)
                l += Math.Sqrt((p[i].x - p[i - 1].x) * (p[i].x - p[i - 1].x) + (p[i].y - p[i - 1].y) * (p[i].y - p[i - 1].y));
            return l;
        }

        public point3D getPoint()
        {
            return new point3D(X, Y, Z);
        }

        public point3D getPoint(int index)
        {
            // Always reads the WorldCAD geometry; an index outside the stored vertices returns
            // null rather than throwing.
            point3D[] p = loadCoords(csiDrawMode.WorldCAD);
            return index >= 0 && index < p.Length ? p[index] : null;
        }

        public virtual string getPiano() { return getVarS("Piano"); }
        /// <summary>
        /// Matches by name: the plane's getName() must equal this element's Piano variable, and a
        /// null plane gives false.
        /// </summary>
        public virtual bool isInPiano(csiObject piano) { return piano != null && piano.getName() == getPiano(); }
        public virtual double getVolume() { return 0; }
        public virtual bool isMultiline() { return false; }
        public virtual string getBlockRef(int drawmode) { return ""; }
        public virtual double getGeometryWidth(string viewtype) { return 0; }
        public virtual bool view3D() { return true; }
        /// <summary>
        /// The mode is not consulted; only the Disabilitato flag decides.
        /// </summary>
        public bool canDraw(csiDrawMode mode) { return !Disabilitato; }
        public virtual double getSuperficie() { return 0; }
        public virtual double getAltezzaEstrusione() { return 0; }
        /// <summary>
        /// An element counts as GIS as soon as any LatLng coordinates are stored for it.
        /// </summary>
        public virtual bool isGis() { return loadCoords(csiDrawMode.LatLng).Length > 0; }
        public virtual void updateObjByCAD() { }
        public virtual void updateObjByGIS() { }
        public virtual double[] getBlockInsert(int drawmode) { return null; }
        public virtual string getInfo() { return ""; }
        public virtual int compare(csiObject obj) { return 0; }
        public virtual bool hasDisableMode() { return false; }
        public virtual bool isInContainer(csiObject container) { return false; }
        public virtual bool isRotation(string name) { return false; }
        public virtual bool includiInTavola() { return false; }
        public virtual point3D getGlobalCoords(csiDrawMode mode, csiObject container, point3D p) { return p; }

        /// <summary>Sets vertex index of the geometry (appending past the end); vertex 0 is also the element's position.</summary>
        public void setPoint(int index, point3D p)
        {
            List<point3D> l = new List<point3D>(loadCoords(csiDrawMode.WorldCAD));
            // An index at or past the end appends, so writing index 7 on a 3-vertex line adds the
            // point as vertex 3.
            if (index < l.Count) l[index] = p; else l.Add(p);
            saveCoords(csiDrawMode.WorldCAD, l.ToArray());
            // Only vertex 0 is mirrored into X/Y/Z; moving any other vertex leaves the position
            // unchanged.
            if (index == 0)
            {
                X = p.x;
                Y = p.y;
                Z = p.z;
            }
        }

        // The check an element reports (none unless the element type has one).
        public virtual csiVerifica getVerifica(int mode) { return null; }

        // An element placed on a line element (a sprinkler on its pipe) follows it: Link names the line, LinkPos the vertex ("v<n>") or progressive ("p<m>").
        /// <summary>Moves the element in plan to its place on the linked line; nothing when it has no such place.</summary>
        public void updateLink()
        {
            string pos = getVarS("LinkPos");
            // Accepts only a one-letter prefix v or p followed by at least one character; anything
            // else leaves the element where it is.
            if (pos.Length < 2 || (pos[0] != 'v' && pos[0] != 'p')) return;
            csiObject line = csiObjectLink.getCsiObject(component, getVarS("Link"));
            if (line == null) return;
            double n;
            // double.TryParse without a culture uses the current culture's decimal separator; a
            // number that cannot be parsed stops the update.
            if (!double.TryParse(pos.Substring(1), out n)) return;
            // A vertex position goes through a double and is truncated by the int cast, so "v2"
            // and "v2.7" both pick vertex 2, while "p12.5" is passed through as progressive 12.5.
            point3D p = pos[0] == 'v' ? csiRappresentazioneMultiLinea.getVertex(line, (int)n) : csiRappresentazioneMultiLinea.getPointByProg(line, n);
            if (p == null) return;
            // Only the plan coordinates of vertex 0 are written; Z stays as it was.
            setX(0, p.x);
            setY(0, p.y);
        }

        // Element members of the building and frame objects: section membership, end point by draw mode, sub-layers, the cached type.
        public csiTipologia _tipologia;

        /// <summary>
        /// The getter goes through the virtual getRotZ, so a subclass override changes what rotZ
        /// returns, while the setter always writes the "rotZ" variable.
        /// </summary>
        public double rotZ { get { return getRotZ(); } set { setRotZ(value); } }

        public virtual bool checkSection(csiSection section) { return true; }

        /// <summary>
        /// Longitude pairs with X and latitude with Y; every mode other than LatLng uses the CAD
        /// end point.
        /// </summary>
        public double getX2(int drawmode) { return getVarD(drawmode == csiDrawMode.LatLng ? "Lng2" : "X2"); }
        public double getY2(int drawmode) { return getVarD(drawmode == csiDrawMode.LatLng ? "Lat2" : "Y2"); }
        public void setX2(int drawmode, double x) { setVar(drawmode == csiDrawMode.LatLng ? "Lng2" : "X2", x); }
        public void setY2(int drawmode, double y) { setVar(drawmode == csiDrawMode.LatLng ? "Lat2" : "Y2", y); }

        /// <summary>The layer of one part of the element's drawing: the element's layer name, a dot, the part.</summary>
        public string getSubLayer(string part) { return objectName() + "." + part; }

        // An element's typology parameters read by name (0 or "" without a typology).
        public double getParamDTipologia(string name)
        {
            // Uses the virtual getTipologia, so subclasses that override it change where the
            // parameter comes from.
            csiTipologia t = getTipologia();
            return t == null ? 0 : t.getParameter(name);
        }

        public string getParamSTipologia(string name)
        {
            csiTipologia t = getTipologia();
            return t == null ? "" : t.getParameterS(name);
        }
    }
}
