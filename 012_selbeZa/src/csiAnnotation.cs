/*
 * Places annotations on a floor and draws them as polygons in plan and 3D, and as points in the
 * schema. newGraphObject picks the representation that collects the shape. The setLocation
 * overloads store the placed coordinates and then set Piano from the floor being drawn. draw picks
 * a reference point for each view mode and calls getShape2D or getShape3D. It draws on the
 * element's own layer, which it switches in first and back afterwards.
 */
namespace selbeZa
{
    using selbeZa;
    using System;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.Linq;

	public class csiAnnotation : csiProduct
	{
		
		/// <summary>
		/// Only the three-argument constructor calls init, and only when bInit is true; the other
		/// two never call it.
		/// </summary>
		public csiAnnotation(csiComponent component) : base(component, 0) { }
		
		public csiAnnotation(csiComponent component, int index) : base(component, index) { }

		public csiAnnotation(csiComponent component, int index, bool bInit) : base(component, index) { 
			if (bInit) init();
		}

        public override void init() {
            base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }

        /// <summary>
        /// Matches the stored Piano text against floor names, so the element points at a floor only
        /// while the names agree.
        /// </summary>
        public csiObject getObjPiano()
        {
            return (component.getObject(400, "Nome", this.Piano));
        }

        public override string find(object sender, string varname, string value)
		{
			// Only Piano gets a picker, a list of type 400 objects whose chosen Nome becomes the
			// value; when nothing is chosen the value is an empty string.
			if (varname.Equals("Piano"))
			{
				csiObject piano = csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 400, "", true);
				if (!Object.Equals(piano, null))
				{  
					return piano.getVarS("Nome");
				}
				return "";
			}
			return base.find(sender, varname, value);
		}

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Piano su cui è posizionato l'elemento")]
        [Category("B) Posizione")]
        public string Piano
        {
            get
            {
                return (getVarS("Piano"));
            }
            set
            {
                setVar("Piano", value);
            }
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            if (mode.drawmode != 4)
                base.moveLocation(mode, dx, dy);
            else
                csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        /// <summary>
        /// The geometry type set for "pianta", or for "schema" in mode 4, decides which
        /// representation collects the new shape; any other type refuses creation.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            IEdsCADView view = req.view as IEdsCADView;
            string sType = "pianta";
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

        /// <summary>
        /// Vertices are shifted in place by the base point of the object linked to the view, so the
        /// caller's arrays end up relative: base (10, 5) turns vertex (12, 7) into (2, 2). With no
        /// linked object nothing changes and false is returned.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObjectLink link = new csiObjectLink(mode.view.getCsiObject());
            csiObject obj = link.getCsiObject(( csiComponent )this.component);
            if (!(obj is null))
            {
                point3D basePoint = obj.getBasePoint();
                for (int i = 1; i <= X.Length; i++)
                {
                    X[i-1] -= basePoint.x;
                    Y[i-1] -= basePoint.y;
                }

                bool bOk = csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                if (bOk) {
                    //assegno il piano
                    csiObject obj2 = component.getDrawObject(mode.view);
                    if (mode.drawmode == 0)
                    {
                        if (obj2.csiType() == 400)
                            this.Piano = obj2.getVarS("Nome");

                    }
                    else if (mode.drawmode == 4)
                    {
                        // Under a csiImpianto schema drawing, the floor is the type 400 object
                        // found by passing the first vertex's Y to selectObject as "Z"; with no
                        // match Piano keeps its old value.
                        if (obj2.isSubClassOf("selbeZa.csiImpianto"))
                        {
                            csiObject obj3 = component.getObject(400);
                            if (obj3 != null)
                            {
                                csiObject obj4 = obj3.selectObject("Z", Y[0]);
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
                return bOk;
            }

            return false;
        }

        /// <summary>
        /// Stores the point for the current mode as given, without the base-point shift of the
        /// array overload, then assigns Piano by the same rules using Y.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject obj2 = component.getDrawObject(mode.view);
            csiRifInfo rifInfo = this.getRif(obj2);
            this.setX(mode.drawmode, X);
            this.setY(mode.drawmode, Y);

            if (mode.drawmode == 0)
            {
                if (obj2.csiType() == 400)
                    this.Piano = obj2.getVarS("Nome");

            }
            else if (mode.drawmode == 4)
            {
                if (obj2.isSubClassOf("selbeZa.csiImpianto"))
                {
                    csiObject obj3 = component.getObject(400);
                    if (obj3 != null)
                    {
                        csiObject obj4 = obj3.selectObject("Z", Y);
                        if (obj4 != null)
                        {
                            this.Piano = obj4.getVarS("Nome");
                        }
                    }
                }
                else if (obj2.csiType() == 400)
                    this.Piano = obj2.getVarS("Nome");
            }
            return (true);
        }

        /// <summary>
        /// In every mode but the schema the shape is an area outline; the schema shows a point,
        /// matching moveLocation.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            if (mode.drawmode != 4)
                return (csiRappresentazioneArea.getShape2D(this, mode, rif));

            return (csiRappresentazionePunto.getShape2D(this, mode, rif));
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipologia = getTipologia();
            if (Object.Equals(tipologia, null))
                return (null);

            csiShape3D result = new csiShape3D();

            point3D[] points = new point3D[this.coords.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                points[i-1] = new point3D(coords[i-1].x, coords[i-1].y, coords[i-1].z);
            }
            //trasla tutte le coordinate alla stessa di partenza
            foreach (point3D poi in points.Reverse())
            {
                // Walking in reverse handles points[0] last, so its original x and y remain the
                // offset for every other point: (5,2), (8,2), (8,6) become (0,0), (3,0), (3,4).
                poi.x -= points[0].x;
                poi.y -= points[0].y;
            }

            double layer = 0;
            // The outline is built around its first vertex at height 0, and translate places it at
            // the reference point plus the element's own X, Y and Z; with rif null it stays at the
            // origin.
            result.makePolylineXY(points, layer, true, true, true);

            if (!Object.Equals(rif, null))
                result.translate(rif.x + this.getX(mode.drawmode), rif.y + this.getY(mode.drawmode), rif.z + this.getZ(mode.drawmode));
            result.setTooltip(getTooltip( mode ));
            result.setLink(this.csiType(), this.ID);

            return (result);
        }

		public override void draw(csiDrawMode mode)
        {
			
			csiObject drawObj = component.getDrawObject(mode.view);

			mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
			string oldLayer = mode.view.changeLayer(this.getLayerName(mode));

			csiRifInfo rif = null;

			if (mode.drawmode == 0)
            {
				// Coordinates load on the first plan draw and are reused afterwards; when there
				// are none the method returns before drawing.
				if (this.coords == null)
					this.coords = this.loadCoords(mode.drawmode);
				if (this.coords == null)
				{
					mode.view.changeLayer(oldLayer);
					return;
				}
				csiObject piano = component.getObject(400);
				if (!Object.Equals(piano, null))
				{  //sposto il rif perche ha il centro di rotazione dove serve per la himenu toolbox
					csiObject obj = piano.selectLastObject();
					rif = this.getRif(obj);
					rif.z = piano.selectValueObjectByName("RifZCopertura", this.Piano);// la funzione selectValueObjectByName fa la ricerca all'indietro.
				}
				csiShape2D sh = this.getShape2D(mode, rif);
				if (!Object.Equals(sh, null))
					sh.draw(mode.cadView());
			}
			else if (mode.drawmode == 1)
			{   //disegno in assonometria
				if (this.coords == null)
					this.coords = this.loadCoords(mode.drawmode);
				if (this.coords == null)
				{
					mode.view.changeLayer(oldLayer);
					return;
				}
				rif = getRif(drawObj);

				// Only an exact csiPiano drawing object lifts the element to the top of its floor:
				// quota_pc 3.0 and h 0.3 add 3.3 to rif.z.
				if (drawObj.GetType().Name.Equals("csiPiano"))
				{
					csiObject piano = getObjPiano();
					if (!Object.Equals(piano, null))
						rif.z += piano.getVarD("quota_pc") + piano.getVarD("h");
				}

				csiShape3D sh = this.getShape3D(mode, rif);
				if (!Object.Equals(sh, null))
					sh.drawSolid(mode.cadView());
			}
			else if (mode.drawmode == 4)
			{   //disegno schema
				rif = getRif();
				csiShape2D sh = this.getShape2D(mode, rif);
				if (!Object.Equals(sh, null))
					sh.draw(mode.cadView());
			}

			mode.view.changeLayer(oldLayer);
		}

	}
}
