// Element members of the building and frame objects: section membership, end point by draw mode, sub-layers, the cached type (issue 7).
namespace selbeZa
{
    public partial class csiElement
    {
        public csiTipologia _tipologia;

        public double rotZ { get { return getRotZ(); } set { setRotZ(value); } }

        public virtual bool checkSection(csiSection section) { return true; }

        public double getX2(int drawmode) { return getVarD(drawmode == csiDrawMode.LatLng ? "Lng2" : "X2"); }
        public double getY2(int drawmode) { return getVarD(drawmode == csiDrawMode.LatLng ? "Lat2" : "Y2"); }
        public void setX2(int drawmode, double x) { setVar(drawmode == csiDrawMode.LatLng ? "Lng2" : "X2", x); }
        public void setY2(int drawmode, double y) { setVar(drawmode == csiDrawMode.LatLng ? "Lat2" : "Y2", y); }

        /// <summary>The layer of one part of the element's drawing: the element's layer name, a dot, the part.</summary>
        public string getSubLayer(string part) { return objectName() + "." + part; }
    }
}
