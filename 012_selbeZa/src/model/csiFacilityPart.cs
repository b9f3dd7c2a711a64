// A part of a facility (a floor, a level) that contains elements.
using System.IO;
using System.Text;
using System.Xml;

namespace selbeZa
{
    public partial class csiFacilityPart : csiObject
    {
        public csiFacilityPart(csiComponent component) : base(component, 0) { }

        public csiFacilityPart(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// getProg reads the outline from loadCoords(0), not from this field.
        /// </summary>
        public point3D[] coords;

        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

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

        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        /// <summary>
        /// Only this constructor can run init(), and only when bInit is true; the other two never
        /// call it.
        /// </summary>
        public csiFacilityPart(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public virtual bool includiInTavola() { return false; }
        /// <summary>
        /// The base ignores the draw mode and answers with the single-argument getRif.
        /// </summary>
        public virtual csiRifInfo getRif(csiObject objView, csiDrawMode mode) { return getRif(objView); }
        /// <summary>
        /// The default copy hooks copy nothing: they report false and a count of 0.
        /// </summary>
        public virtual bool copyContainer(csiObject container) { return false; }
        public virtual int copyElements(csiObject container, int mode) { return 0; }
        /// <summary>
        /// The default writes no children and returns the builder unchanged.
        /// </summary>
        public virtual StringBuilder childrenToJson(StringBuilder sb) { return sb; }
        public virtual void exportModel(XmlWriter writer, string parameters) { }
        public virtual void exportHTMLDataList(StreamWriter writer, string parameters) { }
        public virtual void exportHTMLDataEdit(StreamWriter writer, string parameters) { }

        // Polyline progressive of a facility part's outline (ICsiPolyline.getProg for floors).
        public double getProg(int v, bool b3D)
        {
            // Mode 0 is WorldCAD, so the progressive is measured on the CAD outline up to vertex
            // v, in 3D when b3D is set.
            return geometry.getProg(loadCoords(0), v, b3D);
        }
    }
}
