/*
 * Models a sprinkler in an irrigation network. Its values (throw radius, arc angle, required flow
 * and pressure, link to a pipe) are kept in the object's data row through setVar/getVar. The class
 * offers three ways to create sprinklers: one at a picked point, a row spaced along a drawn
 * segment, or a grid filling a polygon. newGraphObject picks the workflow, the setLocation
 * overloads and onAfterGraphCreate finish it, and the static add, MakeByLine and MakeByArea
 * helpers place each sprinkler. Once hydraulic results H and Q exist, getShape2D and getVerifica
 * compare them with Pmin and Qmin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiIrrigatore : csiBuildingElement
    {
        /// <summary>
        /// Choices shown for the arc angle in the property grid. Index 0 ("90") is also the
        /// fallback handed to getCheckString by the TipoAngolo getter. getAngolo treats "dinamico",
        /// like any text it does not know, as a full circle.
        /// </summary>
        public static string[] _ListofTipoAngolo = { "90", "180", "270", "360", "dinamico" };
        private csiTerritorio territorio = null;

        /// <summary>
        /// Property-grid converter that turns a string property into a drop-down. Because
        /// GetStandardValuesExclusive returns true, only listed values can be picked.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                //true means show a combobox
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                //true will limit to list. false will show the list, but allow free-form entry
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TipoAngolo gets a value list. Tipo also uses this converter but gets null
                // here, so it has no drop-down.
                if (context.PropertyDescriptor.Name.Equals("TipoAngolo")) return new StandardValuesCollection(_ListofTipoAngolo);
                return null;
            }
        }

        /// <summary>
        /// Does not call init, so defaults and the territory lookup are skipped. The three-argument
        /// form lets a caller choose this through bInit.
        /// </summary>
        public csiIrrigatore(csiComponent component) : base(component)
        {
        }

        public csiIrrigatore(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiIrrigatore(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Gives the new sprinkler the next free name for this type code, so repeated creations
            // get distinct names.
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();

            // The territory object is looked up before updateLink so it is ready when the link is
            // refreshed.
            territorio = (csiTerritorio)component.getObject(113, 1);

            updateLink();

            //GENERICO
            if (Gittata == 0) Gittata = 20;
            // Defaults are written only when the stored value is zero or empty. Values already
            // saved or copied in survive a second init, for example a Gittata of 15 stays 15.
            if (Qmin == 0) Qmin = 3;
            if (Pmin == 0) Pmin = 12;
            if (TipoAngolo == "") TipoAngolo = "360";         
        }

        public override String objectName()
        {
            return "Irrigatore";
        }

        public override String objectListName()
        {
            return "Irrigatori";
        }

        public override int csiType()
        {
            return 647;
        }

        public override int getIcon(int mode)
        {
            return 1334;
        }

        public override String getTooltip(csiDrawMode mode)
        {
            // Builds a multi-line hover text. Pressure and flow lines appear only once a
            // calculation has produced a nonzero Pt or Q, for example "P=15.00 mH2O Q=3.20 l/min".
            String str = objectName() + " " + Nome;
            if (Disabilitato) str += "(disabilitato)";
            str += string.Format("\r\nGittata={0:F2} m", Gittata);
            if (Pt != 0 || Q != 0)
                str += string.Format("\r\nP={0:F2} mH2O Q={1:F2} l/min", Pt, Q);
            return str;
        }

        public override String[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            // Position fields are hidden on top of whatever the base class hides.
            props.AddRange(new string[] { "Coordinate", "Piano" });
            return props.ToArray();
        }

        public override bool hasDisableMode()
        {
            return true;
        }

        public override String getNewObjectName()
        {
            return "Crea irrigatore statico";
        }

        public override String[] getNewObjectList(int drawmode)
        {
            // Only draw mode 0 offers the dynamic, along-line and from-geometry entries; other
            // modes get null and keep just the static entry from getNewObjectName.
            if (drawmode == 0)
                return new[] {
                    "Crea irrigatore dinamico",
                    "Crea irrigatori da nuova linea",
                    "Crea irrigatori da geometria esistente"
                };
            return null;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiIrrigatore irr = (csiIrrigatore)csiObj;
            if(irr != null)
            {
                // After the base copy, throw radius and arc type are copied explicitly, so a
                // pasted sprinkler draws the same arc.
                setVar("Gittata", irr.Gittata);
                setVar("TipoAngolo", irr.TipoAngolo);
            }
        }

        /// <summary>
        /// Orders sprinklers by chainage along their pipe. Only when both LinkPos values start with
        /// 'p' is the number after the prefix compared. "p8.00" against "p12.50" gives -1. Vertex
        /// positions such as "v3", or empty ones, compare as equal.
        /// </summary>
        public override int compare(csiObject obj)
        {
            string linkpos = obj.getVarS("LinkPos");
            if (LinkPos != null && LinkPos.Length > 1 && LinkPos[0] == 'p')
                if (linkpos != null && linkpos.Length > 1 && linkpos[0] == 'p')
                {
                    double a = Convert.ToDouble(LinkPos.Substring(1, LinkPos.Length - 1));
                    double b = Convert.ToDouble(linkpos.Substring(1, linkpos.Length - 1));
                    if (a < b) return -1;
                    else if (a > b) return 1;
                }
            return 0;
        }

        public static csiIrrigatore add(csiComponent component, point3D pt, double gittata)
        {
            // The type code passed here is the value csiType returns. The blank object gets its
            // data row and default name before coordinates and radius are set, and is registered
            // only at the end.
            csiIrrigatore irr = (csiIrrigatore)component.getObject(647, 0);
            irr.createDataRow();
            irr.setDefault();
            irr.setVar("X", pt.x);
            irr.setVar("Y", pt.y);
            irr.Gittata = gittata;
            component.addNewObject(irr);
            return irr;
        }

        public static void add(csiComponent component, csiIrrigatore irrigatore, csiCondottaIrrigua condotta)
        {
            // Finds the chainage of the sprinkler's point on the pipe. A negative result leaves
            // Link and LinkPos unchanged. Otherwise LinkPos becomes "p" plus the chainage to two
            // decimals, for example 12.3 becomes "p12.30", the form compare reads back.
            double p = csiRappresentazioneMultiLinea.getProgByPoint(condotta, null, irrigatore.getX(), irrigatore.getY(), true);
            if (p >= 0)
            {
                irrigatore.Link = condotta.getLink();
                irrigatore.LinkPos = string.Format("p{0:F2}",p);
            }
        }

        public static csiIrrigatore find(csiComponent component, point3D pt, double prec)
        {
            // Returns the first sprinkler, in the order getObjects returns them, whose plan
            // distance to pt is strictly below prec, or null. With prec 0 nothing can match.
            csiObject[] irriArray = component.getObjects(647);
            if (irriArray != null)
                for (int i = 1; i <= irriArray.Length; i++)
                {
                    csiIrrigatore irr = (csiIrrigatore)irriArray[i - 1];
                    double dist = Math.Sqrt(Math.Pow(irr.getX() - pt.x, 2) + Math.Pow(irr.getY() - pt.y, 2));
                    if (dist < prec) return irr;
                }
            return null;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // "From new line" branch. A blank sprinkler carries the drawn segment. If
            // switchCommand returns non-null, the method gives up with false. Otherwise
            // onAfterGraphCreate asks for the spacing and lays out the row.
            if (req != null && req.query.Equals("Crea irrigatori da nuova linea"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 9;
                req.ac.target = req.view;
                req.ac.ot_type = csiType();
                req.ac.component = component;
                req.ac.ot_type = csiType();
                req.ac.req = req;
                req.ac.csiObj = component.getObject(csiType(), 0);
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
                if (component.switchCommand(req.view, req.ac) != null) return false;
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
                return true;
            }
            else
            if (req != null && req.query.Equals("Crea irrigatori da geometria esistente"))
            {
                // "From existing geometry" branch. The picked vertices later reach the array
                // overload of setLocation, which fills the polygon through MakeByArea.
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = 120;
                ac.target = req.view;
                ac.ot_type = csiType();
                ac.component = component;
                ac.ot_type = csiType();
                ac.req = req;
                if (ac != null && ac.csiObj != null) ac.csiObj.onBeforeGraphCreate(req);
                if (component.switchCommand(req.view, ac) != null) return false;
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
                return true;
            }
            else
            {
                // Default branch: a single sprinkler at a picked point.
                req.ac = new csiActionCommand();
                req.ac.cmd = 8;
                req.ac.target = req.view;
                req.ac.csiObj = component.getObject(csiType(), 0);
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                req.ac.ot_type = csiType();
                req.ac.req = req;
                req.ac.component = component;
                double gittata = req.ac.csiObj.getVarD("Gittata");
                // Asks for the reference throw radius, pre-filled with the default value. An empty
                // answer cancels the creation and returns false.
                string ret = csiActionCommand.getInputNumber(component, this, "Gittata di riferimento", "[2;10]", gittata.ToString(), 300);
                if (ret.Equals("")) return false;
                gittata = Convert.ToDouble(ret);
                req.ac.csiObj.setVar("Gittata", gittata);
                // The angle is reset to a full circle whatever the default was.
                req.ac.csiObj.setVar("TipoAngolo", "360");
                if (req.ac != null && req.ac.csiObj != null)
                {
                    // When created from a parent object, the new sprinkler is linked to it before
                    // the graphic step starts.
                    if (req.objParent != null) req.ac.csiObj.setVar("Link", req.objParent.getLink());
                    req.ac.csiObj.onBeforeGraphCreate(req);
                }
                if (component.switchCommand(req.view, req.ac) != null) return false;
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
                return true;
            }
        }

        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            // Stores both ends of the drawn segment. onAfterGraphCreate later reads them back
            // through getX2/getY2 to lay out the row.
            setX(mode.drawmode, X1);
            setY(mode.drawmode, Y1);
            setX2(mode.drawmode, X2);
            setY2(mode.drawmode, Y2);
            return true;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            if (req != null && req.query.Equals("Crea irrigatori da geometria esistente"))
            {
                // Builds a polygon from the picked vertices. Fewer than three vertices cannot
                // enclose an area, so nothing is generated. Otherwise the area is filled with a
                // fixed radius of 20 and overlap 0.7, and false is returned in that branch too.
                Polygon poly = new Polygon();
                for (int i = 1; i <= X.Length; i++)
                    poly.add(X[i - 1], Y[i - 1]);
                if (poly.vertici.Count < 3) return false;
                MakeByArea(component, poly, 20, 0.7f);
                return false;
            }
            return true;
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject CADO = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(CADO);

            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            // Applies only when the parent has type code 295, which is cast to a pipe. Any other
            // parent leaves LinkPos as it was.
            if(req.objParent != null && req.objParent.csiType() == 295)
            {
                csiCondottaIrrigua condotta = req.objParent as csiCondottaIrrigua;
                // Stores the index of the pipe vertex within the selection tolerance as text.
                this.LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(condotta, this.X, this.Y, csiEMTrasporto.tolleranzaXYselezione).ToString();
                // A result of "0" is treated as not on a vertex. The user is asked for a chainage,
                // pre-filled with the computed one (for example 12.5). The sprinkler is moved onto
                // the pipe at that chainage, and LinkPos becomes "p12.5". An empty answer returns
                // false.
                if(LinkPos.Equals("0"))
                {
                    double prog = csiRappresentazioneMultiLinea.getProgByPoint(condotta, mode, this.X, this.Y, true);
                    string ret = csiActionCommand.getInputNumber(component, this, "progressiva", "", prog.ToString("0.##"), 0);
                    if (!ret.Equals("")) { 
                        prog = Convert.ToDouble(ret);
                        this.LinkPos = "p"+prog.ToString("0.##");

                        point3D pt = csiRappresentazioneMultiLinea.getPointByProg(condotta, prog);
                        this.X = pt.x;
                        this.Y = pt.y;

                    }
                    else return false;
                }
                else this.LinkPos = "v" + LinkPos;
            }


            return true;
        }

        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            if (req != null && req.query.Equals("Crea irrigatori da nuova linea"))
            {
                // Spacing defaults to 4 and an empty answer skips the row. The first sprinkler
                // sits one spacing from the start, not at the start. For a 10 m segment with
                // spacing 4, sprinklers are placed at 4 and 8; the next step, 12, passes the end
                // and stops the loop.
                string passo = csiActionCommand.getInputNumber(component, this, "Passo", "", "4", 250);
                if (!passo.Equals(""))
                {
                    csiDrawMode view = (req.view as IEdsCADView).getCsiDrawMode();
                    double X1 = getX(view.drawmode);
                    double Y1 = getY(view.drawmode);
                    double X2 = getX2(view.drawmode);
                    double Y2 = getY2(view.drawmode);
                    double L = geometry.calcDist(X1, Y1, X2, Y2);
                    double alfa = geometry.calcAngle(X1, Y1, X2, Y2);
                    double d = Convert.ToDouble(passo);
                    double dis = d;
                    int n = 0;
                    // The d > 0 test keeps a zero or negative spacing from looping forever.
                    while (d > 0 && dis <= L)
                    {
                        double Xn = X1 + dis * Math.Cos(alfa);
                        double Yn = Y1 + dis * Math.Sin(alfa);
                        add(component, new point3D(Xn, Yn), Gittata);
                        n++;
                        dis = dis + d;
                    }

                    // The view is refreshed only if at least one sprinkler was added.
                    if (n > 0) (req.view as IEdsView).RefreshView();
                }
            }
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D c2d = base.getShape2D(mode, rif);
            if (c2d != null)
            {
                csiColor CCOL = csiColor.acqua;
                // Red when the ground pressure Pt is below Pmin or Q is below Qmin; otherwise water colour.
                if (Pt < Pmin || Q < Qmin) CCOL = csiColor.red;
                // The shape is half-transparent and solid-filled in the status colour.
                c2d.fillmode = "SOLIDO";
                c2d.fillcolor = CCOL;
                c2d.fillTrasparency = 50;
                // The arc is drawn only for a positive radius on an enabled sprinkler. It runs
                // from angle 0 to the type angle converted to radians, so "270" gives 0 to 3π/2.
                if (Gittata > 0 && !Disabilitato) c2d.addArc(0, 0, Gittata, 0, getAngolo() * Math.PI / 180, PenStyle.solid, getTooltip(mode), CCOL);
            }
            return c2d;
        }
 

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, sets the list columns as a semicolon-separated field
                // list.
                if (ac.mode == 0) ac.columns = "Nome;Posizione;Tipologia;Gittata;Qmin;Pmin;H;Pt;Stile";
            }
            return ac;
        }

        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> alist = base.getCommands();
            if (alist == null) alist = new Dictionary<String, csiActionCommand>();
            csiActionCommand ac;

            //PARAMETRI APPARECCHIATURA
            csiTipologia tipo = getTipologia();
            // The equipment-parameters command is added only when a type record is assigned. It
            // opens that record by its type code and ID, and is keyed by its title.
            if (tipo != null)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 30;
                ac.ot_type = tipo.csiType();
                ac.objID = tipo.ID;
                ac.title = "Parametri apparecchiatura";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                alist.Add(ac.title, ac);
            }

            return alist;
        }


        private double getAngolo()
        {
            // Maps the angle type to degrees. "dinamico" or any unknown text gives 360.
            switch(TipoAngolo)
            {
                case "90":
                    return 90;
                case "180":
                    return 180;
                case "270":
                    return 270;
                case "360":
                    return 360;
                default:
                    return 360;
            }
        }

        public void onChangeTipoAngolo()
        {
            if (TipoAngolo.Equals(_ListofTipoAngolo[0]))
            {

            }
            else
            if (TipoAngolo.Equals(_ListofTipoAngolo[1]))
            {

            }
        }

        [Description("Posizione")]
        [Category("B) Posizione")]
        public string Posizione
        {
            get
            {
                // Recomputed on every read from the current links, then stored before being
                // returned.
                return setVarS("Posizione", getLabelPosizione(this));
            }
        }


        [Description("Tipo di idrante")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                csiTipologia tipo = getTipologia();
                // With no assigned type the placeholder is stored and returned. Otherwise the
                // value comes straight from the type's parameters and is not stored.
                if (tipo == null) return setVarS("Tipo", "(non assegnato)");
                else return tipo.getParameterS("Tipo");
            }
        }
        
        [DisplayName("Angolo")]
        [Description("Tipo di idrante")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String TipoAngolo
        {
            get
            {
                // The first list entry is passed as the fallback. init separately replaces an
                // empty value with "360".
                return getCheckString("TipoAngolo",_ListofTipoAngolo[0]);
            }
            set
            {
                // The value is stored before onChangeTipoAngolo runs, so that method sees the new
                // value.
                setVar("TipoAngolo", value);
                onChangeTipoAngolo();
            }

        }


        [SdM(uSdM.m, uSdM.m)]
        [Description("Quota del terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            get
            {
                return getVarD("qt");
            }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sul terreno")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            get
            {
                // Ground pressure is the head minus ground level, stored on each read. With H = 30
                // and qt = 15, Pt is 15. getShape2D, getVerifica and the tooltip all read it
                // through here.
                return setVarD("Pt", H - qt);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Gittata")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gittata
        {
            get
            {
                return getVarD("Gittata");
            }
            set
            {
                setVar("Gittata", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get
            {
                return getVarD("H");
            }
        }

        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [FilterColor(true)]
        [Description("Portata di erogazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
        }


        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [Description("Portata di erogazione minima richiesta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmin
        {
            get
            {
                return getVarD("Qmin");
            }
            set
            {
                setVar("Qmin", value);
            }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Pressione minima richiesta")]
        [Category("D) Calcolo")]
        public double Pmin
        {
            get
            {
                return getVarD("Pmin");
            }
            set
            {
                setVar("Pmin", value);
            }
        }

        [Description("Valore di K")]
        [Category("D) Calcolo")]
        public double K
        {
            get
            {
                csiTipologia tipo = getTipologia();
                if (tipo == null) return getVarD("K");
                // When a type is assigned, its "Kidr" parameter overrides and is stored as K.
                // Otherwise the stored K is returned.
                return setVarD("K", tipo.getParameter("Kidr"));
            }
        }

        public bool checkParentEMTrasporto(csiObject objParent)
        {
            if (objParent == null) return false;
            // True only for a parent whose class is a strict subclass of csiEMTrasporto
            // (IsSubclassOf is false for the class itself) and whose allowed internal types
            // include this type code.
            if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
            {
                csiEMTrasporto Grid = (csiEMTrasporto)objParent;
                if (Grid.getTipoElementiInterni().Contains(csiType())) return true;
            }
            return false;
        }

        public void findElements()
        {
            // Rebuilds Link from scratch by matching this point against the first and last
            // coordinate of every object of the two listed types, with precision 1. A match on the
            // start adds ".I" and a match on the end adds ".E", joined by ";", giving for example
            // "A.I;B.E". An element whose start matches is not tested at its end.
            Link = "";
            int precision = 1;
            point3D pt = getPoint();
            int[] types = { 573, 124 };
            for (int j = 1; j <= types.Length; j++)
            {
                csiObject[] els = component.getObjects(types[j - 1]);
                if (els != null)
                    for (int i = 1; i <= els.Length; i++)
                    {
                        csiElement el = (csiElement)els[i - 1];
                        el.coords = el.loadCoords();
                        if (el.coords[0].Equal2D(pt, precision))
                        {
                            if (Link.Equals("")) Link += el.getLink() + ".I";
                            else Link += ";" + el.getLink() + ".I";
                        }
                        else if (el.coords[el.coords.Length - 1].Equal2D(pt, precision))
                        {
                            if (Link.Equals("")) Link += el.getLink() + ".E";
                            else Link += ";" + el.getLink() + ".E";
                        }
                    }
            }
        }


        public static string getLabelPosizione(csiIrrigatore e)
        {
            string name = "isolato";

            // Builds the position label. Several links give a confluence list. One link with
            // LinkPos gives "<pipe> su p12.50". One link without LinkPos gives its start or end
            // per getPos. No link gives "isolato". Links that resolve to no object are skipped.
            if(e.Link.Contains(";"))
            {
                string[] links = e.Link.Split(';');
                name = "confluenza di: ";
                for (int j = 1; j <= links.Length; j++)
                {
                    csiObject obj = csiObjectLink.getCsiObject(e.component, links[j - 1]);
                    if (obj != null)
                    {
                        name += obj.objectName() + " " + obj.getVarS("Nome");
                        if (j < links.Length) name += ",";
                    }
                }
            }
            else
            if (!e.Link.Equals("") && !e.LinkPos.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                if (obj != null) name = obj.objectName() + " " + obj.getVarS("Nome") + " su "+ e.LinkPos;
            }
            else
            if (!e.Link.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                if (obj != null)
                {
                    name = obj.objectName() + " " + obj.getVarS("Nome");
                    string pos = csiObjectLink.getPos(e.component, e.Link);
                    if (pos.Equals("I")) name = "Estremo iniziale di " + name; 
                    else if (pos.Equals("E")) name = "Estremo finale di " + name; 
                }
            }
            return name;
        }

        public override csiVerifica getVerifica(int mode)
        {
            string err = "";
            csiVerifica ver = new csiVerifica("Verifica soddisfatta", true);
            if (!Disabilitato)
            {
                    if (Math.Round(Q,2) < Math.Round(Qmin,2)) err += "Q<Qmin";
                    if (Math.Round(Pt, 2) < Math.Round(Pmin, 2)) err += " P<Pmin";
                    if (!err.Equals(""))
                    {
                        ver.status = err;
                        ver.bResult = false;
                    }
            }
            return ver;
        }

        // progetta distribuiti irrigui
        public static csiObject[] MakeByLine(csiComponent component, double gittata, double passo, point3D pt1, point3D pt2)
        {
            // A zero spacing returns null, as does a line no longer than the spacing.
            if (passo == 0) return null;

            double len = geometry.calcDist(pt1, pt2);

            if (len > passo)
            {
                List<csiObject> ret = new List<csiObject>();
                retta r = new retta(pt1, pt2, true);
                // The count is rounded and the first sprinkler sits on pt1. With length 10 and
                // spacing 3, n = 3 and sprinklers go at 0, 3 and 6. The slope from retta is in
                // degrees, hence the conversion to radians when stepping.
                int n = (int)Math.Round(len / passo);
                point3D pt = new point3D(pt1.x, pt1.y);
                for (int i = 1; i <= n; i++)
                {
                    ret.Add(add(component, pt, gittata));
                    pt.x += passo * Math.Cos(r.incl * Math.PI / 180);
                    pt.y += passo * Math.Sin(r.incl * Math.PI / 180);
                }
                return ret.ToArray();
            }
            return null;
        }

        public static csiObject[] MakeByArea(csiComponent component, Polygon poligono, float gittata, float sovrapposizione)
        {
            List<csiObject> ret = new List<csiObject>();
           
            // Grid spacing is the diameter reduced by the overlap fraction. Radius 20 with overlap
            // 0.7 gives about 20·2·0.3 = 12.
            float d = gittata * 2 * (1-sovrapposizione);
            double[] box = poligono.getBox();
            // The bounding box is read as min x, min y, max x, max y. The loops step rows from its
            // lowest y and columns from its lowest x, each by d, and keep only points inside the
            // polygon.
            RectangleF r = new RectangleF((float)box[0], (float)box[1], (float)(box[2] - box[0]), (float)(box[3] - box[1]));

            for (float j = r.Top; j <= r.Bottom; j += d)
                for (float i = r.Left; i <= r.Right; i += d)
                {
                    PointF v = new PointF(i, j);
                    if (poligono.IsInternal(new point2D(v.X, v.Y)))
                    {
                        ret.Add(add(component, new point3D(v.X, v.Y), gittata));
                    }
                }
            return ret.ToArray();
        }

    }
}
