/*
 * Base for elements placed on a floor, keeping the floor name in the Piano variable. It picks a
 * point, line, multiline or area representation from the geometry type configured for each view,
 * and fills in Piano as the element is placed. draw sets a reference point per view mode and hands
 * section and profile to overridable hooks. It then draws the inner elements returned by
 * getElementiInterni under this element. getElementiInterni, getObjVano, drawSezione and
 * drawProfilo are empty or null here and are meant to be overridden.
 */
namespace selbeZa
{
    using selbeZa;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

	//Classe base di tutti gli elementi che stanno al di sopra 
	//del terreno, escluse le tubazioni 
	public class csiBuildingElement : csiElement
	{
		public csiBuildingElement(csiComponent component) : base(component, 0) { }

		public csiBuildingElement(csiComponent component, int index) : base(component, index) { }

		/// <summary>
		/// bInit runs init after the base constructor; since init is virtual, the most derived
		/// override executes.
		/// </summary>
		public csiBuildingElement(csiComponent component, int index, bool bInit) : base(component, index) { 
			if (bInit) init();
		}

        public override void init() {
            base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }

        /// <summary>
        /// The default is an empty array, so draw has no children to draw unless a subclass
        /// overrides this.
        /// </summary>
        public virtual csiObject[] getElementiInterni()
        {
            List<csiObject> list = new List<csiObject>();
            return list.ToArray();
        }

        public override string getPiano()
        {
            return Piano;
        }

        public string getNomePiano()
        {
            return Piano;
        }

        public override string find(object sender, string varname, string value)
		{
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

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The source must be a csiBuildingElement or the cast throws; only Piano is copied
            // here on top of the base copy.
            csiBuildingElement data = (csiBuildingElement)csiObj;
            this.Piano = data.Piano;
        }

        /// <summary>
        /// True only when this element's floor has a quota_pc exactly equal to the first value of
        /// getQuotePiani: with quotes {0.0, 3.0}, a floor at 0.0 gives true. A missing floor or an
        /// empty list gives false.
        /// </summary>
        public bool isPrimoPiano(string name)
        {
            csiObject obj = this.component.getObject(400, "Nome", this.Piano);
            if (obj != null)
            {
                double[] qf = this.component.getQuotePiani();
                if ((qf != null) && (qf.Length > 0))
                {
                    if ((obj as csiPiano).quota_pc == qf[0])
                        return (true);
                }
            }
            return (false);
        }

        /// <summary>
        /// Ordinal, case-sensitive name comparison: a floor named "P1" does not match Piano "p1".
        /// </summary>
        public override bool isInPiano(csiObject piano)
        {
            return (piano.getVarS("Nome").Equals(this.Piano));
        }

        /// <summary>
        /// Floor lookup by name, overridable by subclasses.
        /// </summary>
        public virtual csiObject getObjPiano()
        {
            return component.getObject(400, "Nome", Piano);
        }

        public virtual csiObject getObjVano()
        {
            return null;
        }

        public virtual void drawSezione(csiDrawMode mode)
        {
        }

        public virtual void drawProfilo(csiDrawMode mode)
        {
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Piano su cui è posizionato l'elemento")]
        [Category("B) Posizione")]
        public string Piano
        {
            get
            {
                return(getVarS("Piano"));
            }
            set
            {
                setVar("Piano", value);
            }
        }

        /// <summary>
        /// In the schema (mode 4) the element moves as one point; other modes use the inherited
        /// move.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy) {
            if (mode.drawmode != 4)
                base.moveLocation(mode, dx, dy);
            else
                csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        /// <summary>
        /// Mode 4 reads the "schema" geometry, mode 10 the "mappa" geometry and all others
        /// "pianta"; a linear geometry uses the multiline collector only when isMultiline is true.
        /// An unknown type leaves bOk false, so onAfterGraphCreate runs only after a successful
        /// creation, point ones included.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            bool bOk = false;
            string sType = "pianta";
            IEdsCADView view = req.view as IEdsCADView;
            if (view.getDrawMode() == 4)
                sType = "schema";
            else
                if (view.getDrawMode() == 10)
                sType = "mappa";
            if (getGeometryType(sType).Equals("puntuale"))
                bOk = csiRappresentazionePunto.newGraphObject(this, req);
            else
                    if (getGeometryType(sType).Equals("lineare"))
                if (isMultiline())
                    bOk = csiRappresentazioneMultiLinea.newGraphObject(this, req);
                else
                    bOk = csiRappresentazioneLinea.newGraphObject(this, req);
            else
                        if (getGeometryType(sType).Equals("areale"))
                bOk = csiRappresentazioneArea.newGraphObject(this, req);

            //Tutti gli oggetti con rappresentazione lineare e areale devono posizionare gli elementi interni.
            if (bOk) {
                onAfterGraphCreate(req);
            }
            return bOk;
        }

        /// <summary>
        /// Vertices are made relative to the base point of the view's linked object, in place,
        /// before the representation stores them: base (10, 5) turns (12, 7) into (2, 2). Only
        /// areal and linear geometries are accepted for the current mode; a point geometry returns
        /// false.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObjectLink link = new csiObjectLink(mode.view.getCsiObject());
            csiObject obj = link.getCsiObject((csiComponent)this.component);
            if (!(obj is null))
            {
                point3D basePoint = obj.getBasePoint();
                for (int i = 1; i <= X.Length; i++)
                {
                    X[i-1] -= basePoint.x;
                    Y[i-1] -= basePoint.y;
                }
                bool bOk = false;
                if (getGeometryType(csiObject.getGraphType(mode.drawmode)).Equals("areale"))
                    bOk = csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                else
                        if (getGeometryType(csiObject.getGraphType(mode.drawmode)).Equals("lineare"))
                        bOk = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);
                else 
                    return false;
                
                if (bOk) {
                    //assegno il piano

                    csiObject obj2 = this.component.getDrawObject(mode.view);
                    if (mode.drawmode == 0)
                    {
                        if (obj2.csiType() == 400)
                            this.Piano = obj2.getVarS("Nome");

                    }
                    else if (mode.drawmode == 4)
                    {
                        // In a schema under a csiImpianto drawing object, the floor is found by
                        // passing the first vertex's Y to selectObject as "Z". A type 400 drawing
                        // object gives its own Nome; otherwise Piano is left as it was.
                        if (obj2.isSubClassOf("selbeZa.csiImpianto"))
                        {
                            csiObject obj3 = this.component.getObject(400);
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
        /// Single-point placement stores X and Y for the current mode unshifted, then assigns Piano
        /// with the same plan and schema rules, using Y for the lookup.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject obj2 = this.component.getDrawObject(mode.view);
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
                else if (obj2.csiType() == 400)
                    this.Piano = obj2.getVarS("Nome");
            }
            return (true);
        }

        /// <summary>
        /// The graph type for the draw mode selects the geometry; an unrecognised geometry gives
        /// null, which draw skips.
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
        /// Same dispatch as getShape2D, except that an areal geometry is drawn as a volume in 3D.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            string graphType = csiObject.getGraphType(mode.drawmode);
            if (getGeometryType(graphType).Equals("puntuale"))
                return (csiRappresentazionePunto.getShape3D(this, mode, rif));
            if (getGeometryType(graphType).Equals("lineare"))
                return (csiRappresentazioneMultiLinea.getShape3D(this, mode, rif));
            if (getGeometryType(graphType).Equals("areale"))
                return (csiRappresentazioneVolume.getShape3D(this, mode, rif));
            return (null);
        }

		public override void draw( csiDrawMode mode ) 
		{
			csiObject drawObj = component.getDrawObject(mode.view);

			mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);

			string oldLayer = mode.view.changeLayer(this.getLayerName(mode));


			csiRifInfo rif=null;

			if (mode.drawmode == 0)
            {
				//disegno in planimetria
				coords = this.loadCoords(mode.drawmode);
				// Coordinates are reloaded on every plan draw; when none exist nothing is drawn,
				// children included.
				if (coords == null)
				{
					mode.view.changeLayer(oldLayer);
					return;
				}

				csiObject oggPiano = getObjPiano();
				if (oggPiano!=null)
				{
					// The reference comes from the last object in the floor's selection set, with
					// z replaced by the RifZCopertura value for this floor name; with no floor,
					// rif stays null.
					csiObject o = oggPiano.selectLastObject();
					rif = this.getRif(o);
					//il rif z di un piano è diversa a secondo che si tratti di un edimur, un edi o dl/105
					rif.z = oggPiano.selectValueObjectByName("RifZCopertura", this.Piano);
				}
				csiShape2D sh = this.getShape2D(mode, rif);
				if (sh != null)
					sh.draw(mode.cadView());
			}
            else if (mode.drawmode == 1)
            {
                //disegno in assonometria
				coords = this.loadCoords(mode.drawmode);
				if (coords == null)
				{
					mode.view.changeLayer(oldLayer);
					return;
				}

				csiObject oggPiano = getObjPiano();
				if (oggPiano!=null)
				{  
					csiObject o = oggPiano.selectLastObject();
					rif = this.getRif(o);                  
                    // Elements whose getExt is "edimur" or "edi" sit at the floor's quota_iniziale
                    // in 3D; all others use the "rifZCopertura" value, as in plan.
                    if (this.getExt() == "edimur" || this.getExt() == "edi")
                        rif.z = oggPiano.getVarD("quota_iniziale");
                    else
					    rif.z = oggPiano.selectValueObjectByName("rifZCopertura", this.Piano);
				}

                csiShape3D sh=null;
                sh = this.getShape3D(mode, rif);
                if (sh != null)
                    sh.drawSolid(mode.cadView());
			}
            else if (mode.drawmode == 3)
            {   //disegno sezione
                // Section and profile drawing is left to drawSezione and drawProfilo, which draw
                // nothing here.
                this.drawSezione(mode);
            }
            else if (mode.drawmode == 2)
            {   //disegno in profilo
                this.drawProfilo(mode);
            }
            else if (mode.drawmode == 4)
            {   //disegno schema
				rif = getRif();
				csiShape2D sh = this.getShape2D(mode, rif);
				if (!Object.Equals(sh, null))
					sh.draw(mode.cadView());
            }

			// Children are drawn after the element, on the same layer, with mode.parent set to it,
			// and only when canDraw accepts the mode. Each entry must be a csiElement, since the
			// foreach casts it.
			mode.parent = this;
			csiObject[] children = getElementiInterni();
			if (children!=null)
			{
				foreach (csiElement childs in children)
					if (childs.canDraw(mode))
						childs.draw(mode);
			}

			mode.view.changeLayer(oldLayer);
		}
	}
}
