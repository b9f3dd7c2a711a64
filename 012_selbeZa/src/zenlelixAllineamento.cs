/*
 * Defines an alignment element that is drawn as a line in the plan, profile, schema and map views,
 * and whose check passes in every mode. Length and vertices are read by passing the element itself
 * to csiRappresentazioneMultiLinea, while the vertex-editing side of ICsiPolyline is refused.
 */
using System;
using edsLibrary.SO.CAD;
using edsLibrary.Math;

namespace selbeZa
{
    //****************
    // Allineamento

    class csiAllineamento: csiElement,ICsiPolyline
    {
        public csiAllineamento(csiComponent component) :base(component) { }
        public csiAllineamento(csiComponent component,int index) : base(component,index) { }
        /// <summary>
        /// With bInit false the element is built without running init, exactly like the
        /// two-argument constructor.
        /// </summary>
        public csiAllineamento(csiComponent component,int index,bool bInit) : base(component,index) { if (bInit) this.init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

		public override string objectName() { return "Allineamento"; }
        public override int csiType() { return (int)ObjectTypes.Allineamento; }
        public override int getIcon(int mode) { return 460; }
		/// <summary>
		/// The comparison is exact and case-sensitive, so "Pianta" or any other view name gets the
		/// empty string.
		/// </summary>
		public override string getGeometryType(string viewtype)
		{
			if (viewtype.Equals("pianta")
             || viewtype.Equals("profilo")
             || viewtype.Equals("schema")
             || viewtype.Equals("mappa"))
				return "lineare";
			return "";
		}

        public override csiCheck getCheck(checkMode mode)
        {
            // csiCheck.getTrue is returned for every checkMode, so this element never reports a
            // problem.
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Both readers delegate to csiRappresentazioneMultiLinea, so length and vertex order
        /// follow whatever representation that class reads for this element.
        /// </summary>
        public double getLunghezza(bool b3D) { return csiRappresentazioneMultiLinea.getLunghezza(this); }
        public point3D getVertex(int index) { return csiRappresentazioneMultiLinea.getVertex(this, index); }
            
        /// <summary>
        /// Vertex editing through ICsiPolyline is not supported: every editing member below
        /// throws NotSupportedException, while the length and vertex reads above work.
        /// </summary>
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        { throw new NotSupportedException(); }

        public void setFirstPointVertex(csiDrawMode mode, int index)
        { throw new NotSupportedException (); }
        public void moveVertex(csiDrawMode mode,int index,double dx,double dy)
        { throw new NotSupportedException (); }
		public void removeVertex(int index)
		{ throw new NotSupportedException (); }
		public void insertVertex(csiDrawMode mode,int index,double x,double y)
		{ throw new NotSupportedException (); }
		public void insertVertexRelative(csiDrawMode mode,int index,double dx,double dy)
		{ throw new NotSupportedException (); }
		public int getNearestVertex(csiDrawMode mode,point3D[] coords,double x,double y,bool bLocal)
		{ throw new NotSupportedException(); }
		public void invertVertex()
		{ throw new NotSupportedException (); }
    }


}
