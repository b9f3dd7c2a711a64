/*
 * Defines a vertex object of type 154 holding a 3D position in the variables X, Y and Z; each of
 * their setters redraws the object. Static helpers create a vertex at a point and find the first
 * object of a given type within a plan distance. draw places a block symbol at the vertex only in
 * drawing mode 0.
 */
using System;
using System.IO;

namespace selbeZa
{
    public class csiVertice : csiElement
    {
        public csiVertice(csiComponent component) : base(component)
        { }
        public csiVertice(csiComponent component, int index) : base(component, index)
        { }
        public override string objectName()
        {
            return ("Vertice");
        }
        public override string objectListName()
        {
            return ("Vertici");
        }
        public override int csiType()
        {
            return 154;
        }
        public override int getIcon(int mode)
        {
            return 460;
        }
        /// <summary>
        /// Returns the part of Nome before the first dot, so C12.3 gives C12; a name without a dot
        /// is returned whole.
        /// </summary>
        public virtual string getNomeElem()
        {
            string[] ar = Nome.Split('.');
            if (ar.Length != 0)
                return (ar[0]);
            else
                return (Nome);
        }
        /// <summary>
        /// Tipologia is hidden from the property list for vertices.
        /// </summary>
        public override string[] getHideProperties()
        {
            return (new string[] { "Tipologia" });
        }
        public point3D getPoint()
        {
            return (new point3D(X, Y, Z));
        }
        public double getX()
        {
            return (X);
        }
        public double getY()
        {
            return (Y);
        }
        public double getZ()
        {
            return (Z);
        }
        /// <summary>
        /// Assigns through the property setters, so one call triggers three redraws.
        /// </summary>
        public void setPoint(point3D pt)
        {
            X = pt.x;
            Y = pt.y;
            Z = pt.z;
        }
        public void setX(double x)
        {
            X = x;
        }
        public void setY(double y)
        {
            Y = y;
        }
        public void setZ(double z)
        {
            Z = z;
        }
        /// <summary>
        /// Creates the data row and applies defaults, then sets the coordinates through the
        /// redrawing setters before the component receives the object.
        /// </summary>
        public static csiVertice add(csiComponent component, point3D pt)
        {
            csiVertice csi = new csiVertice(component);
            csi.createDataRow();
            csi.setDefault();
            csi.X = pt.x ;
            csi.Y = pt.y ;
            csi.Z = pt.z ;
            component.addNewObject(csi);
            return (csi);
        }
        /// <summary>
        /// Scans every object of ot_type in order and returns the first whose plan distance to pt
        /// is strictly below prec; Z is ignored. For example pt (0,0) and a vertex at (3,4) give d
        /// = 5, found with prec 5.01 but not with prec 5. Each object is cast to csiVertice, so
        /// ot_type must name a vertex type or the cast throws. No match, or no objects, gives null.
        /// </summary>
        public static csiVertice find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] points = component.getObjects(ot_type);
            if (!object.Equals(points, null))
                for (int i = 1; i <= points.Length; i++)
                {
                    csiVertice op = (csiVertice)points[i - 1];
                    double d = Math.Sqrt(Math.Pow(op.getX() - pt.x, 2) + Math.Pow(op.getY() - pt.y, 2));
                    if (d < prec)
                        return (op);
                }
            return (null);
        }
        //====================================================================================================================
        //  Property
        //
        //                                                                               Ultima revisione        Stato
        //====================================================================================================================
        [System.ComponentModel.Description("Posizione nell'elemento proprietario")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.Browsable(false)]
        public string LinkPos
        {
            // Hidden from the property grid by Browsable(false).
            get { return (getVarS("LinkPos")); }
            set { setVar("LinkPos", value); }
        }
        [edsLibrary.Attributes.SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Coordinata relativa X del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            // Stored under key X; the setter calls redraw after each write.
            get { return (getVarD("X")); }
            set
            {
                setVar("X", value);
                redraw();
            }
        }
        [edsLibrary.Attributes.SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Coordinata relativa Y del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return (getVarD("Y")); }
            set
            {
                setVar("Y", value);
                redraw();
            }
        }
        [edsLibrary.Attributes.SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Coordinata relativa Z del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Z
        {
            get { return (getVarD("Z")); }
            set
            {
                setVar("Z", value);
                redraw();
            }
        }

        //====================================================================================================================
        //  Drawing methods
        //
        //                                                                               Ultima revisione        Stato
        //====================================================================================================================
        public override void draw(csiDrawMode mode)
        {
            csiObject owner = component.getDrawObject(mode.view);
            // Draws on the vertex's own layer, and switches back to the previous layer at the end,
            // whatever drawmode is.
            string layName = getLayerName(mode);
            mode.view.addLayer(layName, csiColor.foreground, 0, true);
            string oldLay = mode.view.changeLayer(layName);
            // Only drawmode 0 draws anything; other modes just create and switch the layer.
            if (mode.drawmode == 0)
            {
                // The default is the puntoCroce.dwg block at scale 1; a style whose VistaPianta is
                // Blocco replaces both with its own block and scale.
                csiStile stl = component.getStile(Stile);
                string strBlock = "puntoCroce.dwg";
                double scaleBlock = 1;
                if (stl != null)
                {
                    if (stl.VistaPianta.Equals("Blocco"))
                    {
                        strBlock = stl.BloccoPianta;
                        scaleBlock = stl.ScalaBloccoPianta;
                    }
                }
                // Nothing is drawn when the block is (non assegnato) or the file is missing. The
                // path is the blocks folder and the block name joined by plain concatenation.
                if (!strBlock.Equals("(non assegnato)"))
                    if (File.Exists(component.getBlocksPath() + strBlock))
                    {
                        mode.view.setLink(getLink());
                        // The block goes at the vertex's X and Y with elevation 0, so Z does not
                        // affect the plan symbol. The block receives the same link set on the view
                        // just before.
                        mode.cadView().addBlock3d(getX(), getY(), 0, component.getBlocksPath() + strBlock, scaleBlock, scaleBlock, 0, getLink(), false);
                    }
            }
            mode.view.changeLayer(oldLay);
        }
    }
}
