/*
 * Represents an opening placed on a wall. Each instance stores the name and floor of its wall plus
 * a position X measured along that wall, and finds the wall again through getMuro whenever it
 * needs it. Size comes from the assigned typology's 3D form, with 0.8 m by 2.1 m fallbacks in the
 * shape methods. The static add creates and registers an instance on a given wall, and
 * onAfterGraphCreate prompts for a typology after interactive creation. setLocation slides X along
 * the wall when the opening is dragged, and draw renders the plan symbol from getShape2D, which
 * also stores the computed endpoints with saveCoords. Under the "apevani" extension, extra profile
 * fields are shown and listed in the tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Linq;
using Newtonsoft.Json;

using edscomponent;
using edscomponentview;
using edsLibrary.Geometry;
using edsLibrary.SistemiRiferimento;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using WordSpace = DocumentFormat.OpenXml.Wordprocessing;

namespace selbeZa
{
    /// <summary>
    /// Properties are thin wrappers over getVarS/getVarI/setVar, keyed by the same names that add,
    /// copyFrom and the import/export format use.
    /// </summary>
    public class csiAperturaMuro : csiBuildingElement
    {
        public static double stepH = 20.0;
        public static double stepV = 20.0;
        public static double hDav = 100.0; //altezza davanzale

        /// <summary>
        /// Static and shared by all openings: init refills it with the Nome of objects of type 401,
        /// the same type getMuro casts to csiMuro, and objStringConverter offers it as the Muro
        /// pick-list.
        /// </summary>
        public static string[] _ListofMuri = null;

        /// <summary>
        /// Static, so the typology last chosen in onAfterGraphCreate is preselected the next time
        /// any opening is created.
        /// </summary>
        public static String _tipologia = null;

        public csiAperturaMuro(csiComponent component) : base(component) { }
        public csiAperturaMuro(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// init runs only when bInit is true, so only instances built this way refresh the shared
        /// wall list at construction.
        /// </summary>
        public csiAperturaMuro(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Copies values from the object returned for this type code, then assigns the next free
        /// name; add calls this before setting its own fields, so those fields are not overwritten
        /// by the defaults.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            _ListofMuri = component.fillStringList(_ListofMuri, 401, "Nome", false);
        }

        public override String objectName()
        {
            return "AperturaMuro";
        }

        public override String objectListName()
        {
            return "ApertureMuro";
        }

        public override int csiType()
        {
            return 639;
        }

        public override String[] getHideProperties()
        {
            List<String> listProp = new List<String>(base.getHideProperties());
            // rotZ and Y are always hidden because the position is the single value X along the
            // wall; the profile fields stay visible only under the "apevani" extension.
            listProp.AddRange(new String[] { "rotZ", "Y"});
            if (!getExt().Equals("apevani")) listProp.AddRange(new String[] { "Profilato", "Acciaio", "numProfilati" });
            return listProp.ToArray();
        }

        
        public const String catProfilati = "P) Profilati";

        public override String getTooltip(csiDrawMode mode)
        {
            String strTooltip = "";
            csiObject objSender = getParent();
            csiObject objCurrentDraw = component.getDrawObject(mode.view);
            csiTipologia tipologia = getTipologia();
            // The typology description takes precedence over Nome as the first tooltip line.
            if (!Object.Equals(tipologia, null))
                strTooltip = tipologia.Descrizione;
            else
                strTooltip = Nome;
            // Z is appended only when positive, with up to two decimals, e.g. 1.2 gives "Z=1.2 m".
            if (getZ(mode.drawmode) > 0.0)
                strTooltip += "\r\nZ=" + getZ(mode.drawmode).ToString("0.##") + " m";

            // The profile line needs the "apevani" extension, a count above zero and both names
            // set; count 2 with Profilato P and Acciaio A adds "2xP(A)".
            if (getExt().Equals("apevani"))
                if (this.numProfilati > 0 && !Profilato.Equals("") && !Acciaio.Equals(""))
                    strTooltip += "\r\n" + this.numProfilati.ToString() + "x" + Profilato + "(" + Acciaio + ")";
            return strTooltip;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIconsManager.icons.muro;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires csiObj to be a csiAperturaMuro; the wall name is copied explicitly
            // after the base copy.
            csiAperturaMuro d = (csiAperturaMuro)csiObj;
            setVar("Muro", d.Muro);
        }

        public override String getGeometryType(String viewtype)
        {
            if (viewtype.Equals("pianta"))
                return "lineare";
            return "";
        }

        public override double getGeometryWidth(String viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
                csiMuro muro = getMuro();
                if (muro != null)
                    return muro.Spessore/100.0 - 0.1;
                return 0.0;
            }
            return 0.0;
        }

        public override String find(object sender, String varname, String value)
        {
            // Acciaio and Profilato each open a list selector with a category filter and return
            // the chosen item's Nome, or an empty string when nothing is picked; any other
            // property name goes to the base.
            if (varname.StartsWith("Acciaio"))
            {
                csiTipo result = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Acciai.Carpenteria'", true);
                if (result != null)
                    return result.getVarS("Nome");
                return "";
            }
            else if (varname.StartsWith("Profilato"))
            {
                csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, "Categoria LIKE 'Materiali.Profilati%'", true);
                if (tipologia != null)
                    return tipologia.getVarS("Nome");
                return "";
            }
            return base.find(sender, varname, value);
        }

        public override String primaryKey()
        {
            return "";
        }

        public static csiAperturaMuro add(csiComponent component, csiMuro muro, String tipo, double X, double Z, String Tipologia)
        {
            // Returns null when no object of this type is available from the component; otherwise
            // a new data row is filled with defaults and then given the wall's link, name and
            // Piano, which getMuro needs to find the wall again.
            csiAperturaMuro aperturaMuro = (csiAperturaMuro)component.getObject(639, 0);
            if (aperturaMuro != null)
            {
                aperturaMuro.createDataRow();
                aperturaMuro.setDefault();

                aperturaMuro.setVar("Link", muro.getLink());
                aperturaMuro.setVar("Muro", muro.getVarS("Nome"));
                aperturaMuro.setVar("Piano", muro.getVarS("Piano"));
                // An empty Tipologia keeps whatever setDefault copied.
                if (!Tipologia.Equals(""))
                    aperturaMuro.setVar("Tipologia", Tipologia);
                // A blank or "(non assegnato)" style is replaced by the object name
                // "AperturaMuro".
                if (aperturaMuro.Stile.Equals("") || aperturaMuro.Stile.Equals("(non assegnato)"))
                    aperturaMuro.Stile = aperturaMuro.objectName();
                aperturaMuro.Tipo = tipo;
                aperturaMuro.setVar("X", X);
                aperturaMuro.setVar("Z", Z);
                component.addNewObject(aperturaMuro);
            }
            return aperturaMuro;
        }

        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            String[] ListOfStyle = null;
            // Offers the names of type-208 objects whose Elemento equals "AperturaMuro"; with a
            // null list there is no prompt, and an empty answer leaves Tipologia unchanged.
            ListOfStyle = component.fillStringList(ListOfStyle, 208, "Nome", "Elemento", objectName(), false);
            if (ListOfStyle != null)
            {
                if (_tipologia == null) _tipologia = "";
                _tipologia = csiActionCommand.getInputList(component, this, "Selezione tipologia", ListOfStyle, _tipologia, 200);
                if (_tipologia != "")
                    Tipologia = _tipologia;
            }
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // Projects the drag displacement of the first point onto the wall direction and moves
            // X by that amount, clamped between 0 and the wall length L. Example: wall along +x
            // (angle 0), saved first point x=2, new X[0]=3 gives dx=-1 and val=-1, so X grows by
            // 1; a drag perpendicular to the wall gives val 0 and no move. The method always
            // returns true.
            if (X != null && X.Length == 2)
            {
                point3D[] coords = loadCoords(mode.drawmode);
                if (coords != null && coords.Length == 2)
                {
                    double dx = coords[0].x - X[0];
                    double dy = coords[0].y - Y[0];
                    // The angle goes straight into Math.Cos, so it is used as radians here, unlike
                    // tangente.incl in getShape2D, which is converted from degrees.
                    double inclmuro = geometry.calcAngle(coords[0].x, coords[0].y, coords[1].x, coords[1].y);

                    double val = dx * Math.Cos(inclmuro) + dy * Math.Sin(inclmuro);

                    this.X = this.X - val;
                    if (this.X < 0.0)
                        this.X = 0.0;
                    csiMuro muro = getMuro();
                    if (muro != null && this.X > muro.L)
                        this.X = muro.L;
                }
            }
            return true;
        }

        public csiMuro getMuro()
        {
            // Looks the wall up by both Muro and Piano, so walls with the same name on different
            // floors stay distinct; the result can be null, and every caller checks for that.
            return (csiMuro)component.getObject(401, "Nome", Muro, "Piano", Piano);
        }


        public double getLunghezza()
        {
            // Width in metres from the typology's 3D form, or 0 without one, unlike the 0.8
            // fallback in the shape methods.
            csiTipologia tipologia = getTipologia();
            if (tipologia != null && tipologia.Forma3D != null)
                return tipologia.Forma3D.getLarghezza(uSdM_L.m);
            return 0.0;
        }

        public double getAltezza()
        {
            // Height in metres from the typology's form, or 0 without one, unlike the 2.1 fallback
            // in getShape3D.
            csiTipologia tipologia = getTipologia();
            if (tipologia != null && tipologia.Forma3D != null)
                return tipologia.Forma3D.getAltezza(uSdM_L.m);
            return 0.0;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)commands.csiCMD.add)
            {
                // For the add command in mode 0, the columns are restricted to the same five
                // fields listed in the import/export filters.
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Muro;Piano;X";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> listCommand = base.getCommands();
            // The base may return null; an empty dictionary is used instead, so getCommandKey
            // always receives a collection.
            if (Object.Equals(listCommand, null))
                listCommand = new Dictionary<string, csiActionCommand>();
            return listCommand;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            String key = component.getCommandKey(getCommands(), action);

            // For action 99, an opening without a Link is reattached to its wall's link before the
            // base handles the action.
            if (action == 99)
            {
                if (Link == "")
                {
                    csiMuro muro = getMuro();
                    if (muro != null)
                        Link = muro.getLink();
                }
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Places the symbol at progressive x along the wall line, extends it lunghezza along
            // the local tangent, shifts both points half the thickness sideways according to the
            // wall's alignment, and stores them with saveCoords before building the shape.
            double x = getX(0);
            csiMuro muro = getMuro();
            if (muro == null) return null;
            double spessore = muro.Spessore / 100.0;
            point3D start = csiRappresentazioneMultiLinea.getPointByProg(muro, x, false);

            double lunghezza = 0.8;
            csiTipologia tipologia = getTipologia();
            if (tipologia != null && tipologia.Forma3D != null)
                lunghezza = tipologia.Forma3D.getLarghezza(uSdM_L.m);

            retta tangente = csiRappresentazioneMultiLinea.getTangenteByProg(muro, x, false);
            if (tangente == null) return null;
            // tangente.incl is in degrees: with incl 90 and lunghezza 0.8, the end lies 0.8 m in
            // +y from start.
            point3D end = new point3D(start.x + lunghezza * Math.Cos(tangente.incl / 180 * Math.PI), start.y + lunghezza * Math.Sin(tangente.incl / 180 * Math.PI), start.z);

            coords = new point3D[] { start, end };

            // Alignment entries 1 and 2 shift the points by +s/2 and -s/2; any other alignment
            // leaves them on the wall axis.
            if (muro.AllineamentoAsse == lists._ListofTipoAllineamentoLinea[1])
                coords = SistemaRiferimento2D.traslaPerpAsse(coords, spessore / 2.0); //! prima riga filo esterno
            else if (muro.AllineamentoAsse == lists._ListofTipoAllineamentoLinea[2])
                coords = SistemaRiferimento2D.traslaPerpAsse(coords, -spessore / 2.0); //! ultima riga filo interno
            saveCoords(0, coords);
            csiShape2D curve2d = csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            curve2d.color = csiColor.red;
            // The auxiliary reference is turned to the tangent angle, so the two lines below are
            // local cross ticks spanning the full thickness at 0 and at lunghezza, marking the
            // opening's ends.
            curve2d.setAuxiliaryRif(0.0, 0.0, tangente.incl / 180.0 * Math.PI);
            curve2d.addLine(0.0, -spessore/2.0,0.0,spessore/2.0,PenStyle.solid, "", "");
            curve2d.addLine(lunghezza, -spessore / 2.0, lunghezza, spessore / 2.0, PenStyle.solid, "", "");
            return curve2d;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // Builds a translucent slab at the opening: the footprint is laid in the wall's local
            // frame (X along the wall, a small side offset s) and passed with the wall's start
            // point and angle to point3D.trasform. Each point is then shifted by rif, whose z is
            // the floor's quota_pc plus the start point's z.
            csiMuro muro = getMuro();
            if (muro == null) return null;
            
            double lunghezza = 0.8;
            double altezza = 2.1;
            csiTipologia tipologia = getTipologia();
            if (tipologia != null && tipologia.Forma3D != null)
            {
                lunghezza = tipologia.Forma3D.getLarghezza(uSdM_L.m);
                altezza = tipologia.Forma3D.getAltezza(uSdM_L.m);
            }
            double quotapiano = 0.0;
            csiObject objpiano = muro.getObjPiano();
            if (objpiano != null)
                quotapiano = objpiano.getVarD("quota_pc");

            csiShape3D forma3d = new csiShape3D();
            forma3d.color = csiColor.acqua;
            forma3d.color.Alpha = 55;

            double rot = 0.0;
            point3D[] coordsmuro = muro.loadCoords(mode.drawmode);
            if (coordsmuro != null && coordsmuro.Length >= 2)
            {
                rot = geometry.calcAngle(coordsmuro[0].x, coordsmuro[0].y, coordsmuro[1].x, coordsmuro[1].y);
                // The incoming rif is replaced with one that has zero x and y; only the vertical
                // offset is added to the transformed points.
                rif = new csiRifInfo(0.0, 0.0, quotapiano + coordsmuro[0].z, 1.0, 0.0);
            }
 

            if (coordsmuro == null || coordsmuro.Length < 2) return null;
            coords = new point3D[2];

            double s = 0.1;
            // The side offset is 0.1 for a wall at angle 0 and -0.1 for any other angle.
            if (rot != 0) s = -0.1;

            coords[0] = new point3D(X, s,0.0);
            coords[1] = new point3D(X + lunghezza, s, 0.0);

            point3D.trasform(coords, coordsmuro[0], rot);



            point3D[] newcoords = new point3D[coords.Length];
            for (int t = 1; t <= newcoords.Length; t++)
                newcoords[t - 1] = new point3D(rif.x + coords[t - 1].x, rif.y + coords[t - 1].y, rif.z + coords[t - 1].z);
            // The slab is 0.05 thicker than the wall, e.g. Spessore 30 gives 0.35, and as tall as
            // the opening.
            forma3d.makeWallXY(newcoords, muro.Spessore / 100.0 + 0.05, altezza, 0, getLayerName(mode), null);
        
            forma3d.setTooltip(getTooltip(mode));
            forma3d.setLink(csiType(), ID);
            return forma3d;
        }
        
        public override void draw(csiDrawMode mode)
        {
            // Only DRAW mode paints, using the 2D shape; DRAWDYN draws nothing. The previous layer
            // is restored at the end, so later drawing goes back to it.
            csiObject objCurrentDraw = component.getDrawObject(mode.view); //corrente
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            String OldLy = mode.view.changeLayer(getLayerName(mode));

            csiRifInfo rif = null;
            if (mode.drawmode == (int)csiDrawMode.csiDrawModeTipo.DRAW)
            {
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null)
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == (int)csiDrawMode.csiDrawModeTipo.DRAWDYN)
            {
            }
            mode.view.changeLayer(OldLy);
        }


        [Description("Muro")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public String Muro
        {
            get { return getVarS("Muro"); }
            set { setVar("Muro", value); }
        }
        
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo
        {
            get { return getCheckString("Tipo", edsLibrary.Edifici.Edifici._ListofTipoAperturaVerticale[0]); }
            set { setVar("Tipo", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Width times height from getLunghezza and getAltezza, passed through setVarD, whose
            // result is returned; 0.8 by 2.1 gives 1.68, and no typology gives 0.
            get { return setVarD("Superficie", getLunghezza()*getAltezza()); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Profilato")]
        [Description("Tipologia del profilato")]
        [Category(catProfilati)]
        public String Profilato
        {
            get { return getVarS("Profilato"); }
            set { setVar("Profilato", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Acciaio")]
        [Description("Tipologia del profilato")]
        [Category(catProfilati)]
        public String Acciaio
        {
            get { return getVarS("Acciaio"); }
            set { setVar("Acciaio", value); }
        }

        [DisplayName("Numero di profilati")]
        [Description("Numero di profilati totali nell'apertura: 2,4,6")]
        [Category(catProfilati)]
        public int numProfilati
        {
            get { return getVarI("numProfilati"); }
            set { setVarI("numProfilati", value); }
        }

        #region IEdsImportExportData
        /// <summary>
        /// Import and export are always allowed, and both use the same text format with the five
        /// fields named in the filter.
        /// </summary>
        public override Boolean canLoadExternalData(int mode)
        {
            return true;
        }
        public override Boolean canSaveExternalData(int mode)
        {
            return true;
        }
        public override String getFilterImportData(int mode)
        {
            return "Aperture muro (Nome;Muro;X;Piano;Tipologia)|*.txt";
        }
        public override String getFilterExportData(int mode)
        {
            return "Aperture muro (Nome;Muro;X;Piano;Tipologia)|*.txt";
        }
        #endregion

        /// <summary>
        /// Exclusive standard values turn Tipo and Muro into pick-lists; Muro reads the static
        /// _ListofMuri, so its choices reflect the last init.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(edsLibrary.Edifici.Edifici._ListofTipoAperturaVerticale);
                else if (context.PropertyDescriptor.Name.Equals("Muro"))
                    return new TypeConverter.StandardValuesCollection(_ListofMuri);
                // Any other property gets no standard values.
                return null;
            }
        }
    }
}
