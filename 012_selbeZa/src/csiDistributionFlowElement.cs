/*
 * Base for network elements carrying a flow, drawn as points, lines or areas depending on the
 * configured geometry. Placement and moves keep Piano in step with the schema position. Schema
 * drawing lays out elements that have no position yet, and asks for connections when a linear
 * element has too few coordinates. The Tipo property offers the values in the shared _ListofTipo
 * through a dropdown.
 */
namespace selbeZa
{
    using System;
    using selbeZa;
    using System.ComponentModel;

	// classe base di tutti gli elementi con portata 
    //di un liquido o gas. Es. impianto elettrico, 
    //telefonico, fumi di una caldaia, di una canna 
    //di ventilazione, di una canna fumaria, 
    //smaltimenti rifiuti, scarichi liquidi da un 
    //elemento, ecc.
	public class csiDistributionFlowElement : csiDistributionElement
	{
		public csiDistributionFlowElement(csiComponent component) : base(component, 0) { }

		public csiDistributionFlowElement(csiComponent component, int index) : base(component, index) { }

		public csiDistributionFlowElement(csiComponent component, int index, bool bInit) : base(component, index) { 
			if (bInit)
				init();
		}

        public override void init() {
            base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }

		/// <summary>
		/// getXe and getYe return 0 unless overridden.
		/// </summary>
		public virtual double getXe()
		{
			return (0);
		}

        public virtual double getYe()
        {
			return (0);
        }

		/// <summary>
		/// Empty hooks: schema drawing calls createConnessioni with bForce false, and nothing
		/// happens unless a subclass overrides it.
		/// </summary>
		public virtual void updateConnessioni(csiDrawMode mode)
        {
        }

        public virtual void createConnessioni(csiDrawMode mode, bool bForce)
        {
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
				// Any typed value is kept; an empty one reads as the first entry of _ListofTipo.
				string v = getVarS("Tipo");
				return v.Equals("") ? getCheckString("Tipo", _ListofTipo[0]) : v;
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        /// <summary>
        /// Here the schema always looks up the floor by Y, whatever the drawing object is; in plan
        /// only a type 400 drawing object sets Piano. A failed lookup keeps the old Piano.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject obj2 = this.component.getDrawObject(mode.view);
            csiRifInfo rifInfo = this.getRif(obj2);
            this.setX(mode.drawmode, X);
            this.setY(mode.drawmode, Y);

            if (mode.drawmode == 4)
            {
                if (obj2.isSubClassOf("selbeZa.csiImpianto"))
                {
                }
                csiObject obj3 = this.component.getObject(400);
                if (obj3 != null)
                {
                    csiObject obj4 = obj3.selectObject("Z", Y);
                    if (obj4 != null)
                    {
                        this.Piano = obj4.getVarS("Nome");
                    }
                }
            }
            else if (mode.drawmode == 0)
            {
                if (obj2.csiType() == 400)
                    this.Piano = obj2.getVarS("Nome");
            }
            return (true);
        }

        /// <summary>
        /// In 3D the element is always a point shape, whatever its geometry.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape3D(this, mode, rif);
        }

        /// <summary>
        /// Dispatches on the geometry for the draw mode's graph type; unknown geometries give null,
        /// which draw skips.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            string graphType = csiObject.getGraphType(mode.drawmode);
            if (getGeometryType(graphType).Equals("puntuale"))
                return (csiRappresentazionePunto.getShape2D(this, mode, rif));

            if (getGeometryType(graphType).Equals("lineare"))
                return (csiRappresentazioneMultiLinea.getShape2D(this, mode, rif));

            if (getGeometryType(graphType).Equals("areale"))
                return (csiRappresentazioneArea.getShape2D(this, mode, rif));

            return (null);
        }

        /// <summary>
        /// The point representation moves the element in every mode, and it moves first so getY
        /// returns the new position. Then, in the schema, Piano follows the height: under a
        /// csiImpianto drawing object the floor is looked up by Y, and a type 400 drawing object
        /// gives its own Nome.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
            if (mode.drawmode == 4)
            {
                csiObject obj2 = this.component.getDrawObject(mode.view);
                if (obj2.isSubClassOf("selbeZa.csiImpianto"))
                {
                    csiObject obj3 = this.component.getObject(400);
                    if (obj3 != null)
                    {
                        csiObject obj4 = obj3.selectObject("Z", getY(mode.drawmode));
                        if (obj4 != null)
                        {
                            this.Piano = obj4.getVarS("Nome");
                        }
                    }
                }
                else if (obj2.csiType() == 400)
                    this.Piano = obj2.getVarS("Nome");
            }
        }

        /// <summary>
        /// Only the "pianta" geometry, or the "schema" one in mode 4, is read; an unknown type
        /// returns false.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            string sType = "pianta";
            IEdsCADView view = req.view as IEdsCADView;
            if (view.getDrawMode() == 4)
                sType = "schema";
            if (getGeometryType(sType).Equals("puntuale"))
                return csiRappresentazionePunto.newGraphObject(this, req);
            else
                    if (getGeometryType(sType).Equals("lineare"))
                return csiRappresentazioneMultiLinea.newGraphObject(this, req);
            else
                        if (getGeometryType(sType).Equals("areale"))
                return csiRappresentazioneArea.newGraphObject(this, req);
            else
                return false;

        }

        public override void draw(csiDrawMode mode)
        {
            csiObject drawObj = this.component.getDrawObject(mode.view);
            string layerName = this.getLayerName(mode);
            mode.view.addLayer(layerName, csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(layerName);

            // Plan and section (mode 3) draw the same 2D shape from the drawing object's
            // reference; mode 2 and any other unlisted mode draw nothing.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = this.getRif(drawObj);
                csiShape2D sh = this.getShape2D(mode, rif);
                if (sh != null)
                    sh.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                // 3D places the point at the floor's quota_pc above the drawing object's
                // reference; a missing floor leaves the reference as it is.
                csiRifInfo rif = this.getRif(drawObj);
                csiObject piano = getObjPiano();
                if (piano != null)
                    rif.z += piano.getVarD("quota_pc");
                csiShape3D sh = this.getShape3D(mode, rif);
                if (sh != null)
                    sh.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == 3)
            {
                csiRifInfo rif = this.getRif(drawObj);
                csiShape2D sh = this.getShape2D(mode, rif);
                if (sh != null)
                    sh.draw(mode.cadView());
            }
            else if (mode.drawmode == 4)
            {
                if (getGeometryType("schema").Equals("puntuale"))
                {
                    // Elements with no schema position yet (X and Y both 0) get the next slot from
                    // the shared posLogX, one unit apart, and a Y one unit above their floor. The
                    // first two get X 1 and 2, and a floor at quota_pc 3.0 gives Y 4.0; with Piano
                    // empty or no floor found, Y stays 0.
                    if (getX(mode.drawmode) == 0 && getY(mode.drawmode) == 0)
                    {
                        posLogX += 1;
                        this.setX(mode.drawmode, posLogX);
                        if (!this.Piano.Equals(""))
                        {
                            csiObject piano = getObjPiano();
                            if (piano != null)
                                this.setY(mode.drawmode, piano.getVarD("quota_pc") + 1);
                        }
                    }
                }
                else if (getGeometryType("schema").Equals("lineare"))
                {
                    coords = this.loadCoords(mode.drawmode);
                    // Linear schema elements with fewer than two coordinates ask for connections
                    // without forcing; the shape is then built from whatever getShape2D finds.
                    if (coords == null || coords.Length < 2)
                    {
                        createConnessioni(mode, false);
                    }
                }
                csiRifInfo rif = this.getRif(drawObj);
                csiShape2D sh = this.getShape2D(mode, rif);
                if (sh != null)
                    sh.draw(mode.cadView());
            }

            mode.view.changeLayer(oldLayer);
        }

		/// <summary>
		/// Static, so the counter is shared by every flow element for the whole process; this class
		/// only ever increments it.
		/// </summary>
		public static double posLogX = 0, posLogY = 0;

		//Lista dei tipi che devono essere editabili anche in shell edimur. Non possiamo predisporre liste di valori restrittivi perché 
		//se l'utente a cui viene inviato un edimur non e dotato dello stesso computo, non trova alcun valore per l'elemento.
		public static string[] _ListofTipo = new string[] { "(non assegnato)" };

		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return false; // false lets values outside the list be typed
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The value list is offered only for a property named Tipo; any other property
				// gets null.
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new TypeConverter.StandardValuesCollection(_ListofTipo);
				else
					return (null);
			}
		}

	}
}
