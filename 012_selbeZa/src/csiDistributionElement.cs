/*
 * Base for network elements that sit on a floor, whose name lives in Piano. Piano is chosen with a
 * floor picker and copied on copyFrom. During placement it is set from the floor being drawn or,
 * in the schema, from a height lookup. The ICsiElementoImpianto members report the position with
 * the floor height added, and return 0 for properties and null for neighbours unless overridden.
 */
namespace selbeZa
{
    using selbeZa;
    using System;
    using System.Drawing.Design;
    using System.ComponentModel;
	using System.Runtime.Serialization.Formatters;

	//Classe base di tutti gli elementi appartenenti 
	//a un impianto (acqua, elettrico, termico, 
	//riscaldamento, trasmissione dati, telefono, 
	//fumi).
	public class csiDistributionElement : csiElement, ICsiElementoImpianto
	{
		public csiDistributionElement(csiComponent component) : base(component, 0) { }

		public csiDistributionElement(csiComponent component, int index) : base(component, index) { }

		public csiDistributionElement(csiComponent component, int index, bool bInit) : base(component, index) { 
			if (bInit) init();
		}

        public override void init() {
            base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }

        public override string getPiano()
        {
            return Piano;
        }


		/// <summary>
		/// For Piano the user picks from type 400 objects and gets the chosen Nome back, or an
		/// empty string when nothing is chosen; other fields use the base lookup.
		/// </summary>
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
            // copyFrom expects another csiDistributionElement; any other source type makes the
            // cast throw.
            csiDistributionElement data = (csiDistributionElement)csiObj;
            this.Piano = data.Piano;
        }

        /// <summary>
        /// Ordinal, case-sensitive match between the floor's Nome and Piano.
        /// </summary>
        public override bool isInPiano(csiObject piano)
        {
            return (piano.getVarS("Nome").Equals(this.Piano));
        }

        public csiObject getObjPiano()
        {
            return component.getObject(400, "Nome", Piano);
        }

        public csiObject getObjVano()
        {
            return (null);
        }

        //token per spostare un elemento da un piano a un altro.
        //l'appartenenza dell'elemento a un piano è data dalla proprietà Piano
        public virtual string getNomePiano()
        {
            return Piano;
        }

        /// <summary>
        /// The default returns 0 for every property, direction and end.
        /// </summary>
        public virtual double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double q = 0;
            return (q);
        }

        /// <summary>
        /// Adds the floor's quota_pc to the z of the element's point, so heights become absolute: z
        /// 0.5 on a floor at 3.0 gives 3.5. With no matching floor the point is returned unchanged.
        /// </summary>
        public virtual point3D getImpiantoPoint(int drawmode)
        {
            point3D pos = getPoint(drawmode);
            csiObject piano = getObjPiano();
            if (piano != null)
                pos.z += piano.getVarD("quota_pc");
            return (pos);
        }

        /// <summary>
        /// With no override, an element reports no next or previous element.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return (null);
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return (null);
        }

        /// <summary>
        /// Stores X and Y for the current mode, then sets Piano. In plan it comes from a type 400
        /// drawing object. In the schema it comes either from the floor selectObject finds for Y as
        /// "Z" under a csiImpianto drawing object, or from a type 400 drawing object.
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
        /// Array placement always goes through the area representation, after shifting the vertices
        /// in place by the linked object's base point: base (10, 5) turns (12, 7) into (2, 2).
        /// Without a linked object it returns false and leaves the arrays untouched.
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
                        if (obj2.isSubClassOf("selbeZa.csiImpianto"))
                        {
                            csiObject obj3 = component.getObject(400);
                            if (obj3 != null)
                            {
                                // The schema lookup uses only the first vertex's Y.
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
    }
}
