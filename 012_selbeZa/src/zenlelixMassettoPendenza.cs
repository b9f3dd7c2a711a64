/*
 * Models a sloped screed as an area element with thickness, slope percentage, stored surface and a
 * drain target named by link. init gives a zero thickness a default of 0.1 and rebuilds the static
 * list of link names taken from Pozzetto, Sifone, Scossalina and Colonna objects; the Recapito
 * getter snaps any value missing from that list to its first entry. Placing the element in plan
 * mode recomputes the surface from its coordinates, and getShape2D then draws dashed arrowed links
 * from the area's centroid to the drain. Action 99 calls recalc, which turns the element toward
 * the drain's connection point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Web.Script.Serialization;

using System.Net.Sockets;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace selbeZa {
    public class csiMassettoPendenza : csiBuildingElement
    {
        #region proprietà dell'oggetto - metodi costruttori
        /// <summary>
        /// Static and shared by every screed; entry 0 is always the placeholder (non assegnato).
        /// Null until the first checkRecapiti, and while null the Recapito getter returns stored
        /// values unchecked.
        /// </summary>
        internal static string[] _ListofRecapiti = null;

        public csiMassettoPendenza(csiComponent component)
            : base(component)
        {

        }
        public csiMassettoPendenza(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiMassettoPendenza(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        #endregion

        #region operazioni sull'oggetto
        /// <summary>
        /// Copies from the object the component returns for this type before naming, so the copied
        /// name is overwritten by a fresh one with no prefix.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(this.component.getObject(this.csiType()));
            this.Nome = component.getNextName(this.csiType(), "");
        }
        #endregion

        #region definizioni generali
        public override void init()
        {
            base.init();
            // A zero thickness would make getVolume and the extrusion height 0, so it is set to
            // 0.1.
            if (this.spessore == 0) this.spessore = 0.1;
            this.checkRecapiti();
        }

        public override string objectName()
        {
            return "MassettoPendenza";
        }
        public override string objectListName()
        {
            return "Massetti";
        }
        public override int csiType()
        {
            return (int)selbeZa.csiType.Massetto;
        }
        public override int getIcon(int mode)
        {
            return 1025;
        }
        public override bool HasEtichette()
        {
            return true;
        }

        public override double getAltezzaEstrusione()
        {
            return this.spessore;
        }

        
        /// <summary>
        /// Drawn as a point in the schema view and as an area in the plan view; any other view
        /// name, compared case-sensitively, gets an empty string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("schema")) return "puntuale";
            else if (viewtype.Equals("pianta")) return "areale";
            else return "";
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string s = "";
            // Example: Nome M1, pendenza 2, Recapito P1 and surface 12.5 give Massetto M1(2%),
            // then ->P1, then S=12.5 mq on three lines. Reading Recapito here can reset it, as its
            // getter shows.
            s += "Massetto " + this.Nome + "(" + this.pendenza.ToString("0.##") + "%)";
            s += "\n->" + this.Recapito;
            s += "\nS=" + this.getSuperficie().ToString("0.##") + " mq";
            return s;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // An explicit cast, so a source that is not a screed throws; base.copyFrom has already
            // run by then.
            csiMassettoPendenza obj = (csiMassettoPendenza)csiObj;
            this.pendenza = obj.pendenza;
            this.spessore = obj.spessore;
            this.superficie = obj.superficie;
            this.Recapito = obj.Recapito;
        }
        /// <summary>
        /// Checks run in order and the first failure is returned: base data, then fewer than 3
        /// coordinates only on insert with coordinates present, then a zero surface in any mode but
        /// delete, then a missing drain only on verify. Example: an insert with 2 points fails on
        /// coordinates before the surface is looked at.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            //dati presenti
            csiCheck chk1 = base.getCheck(mode);
            if (!chk1.bResult) return chk1;

            //verifica coordinate
            if (mode == checkMode.insert && this.coords != null && this.coords.Length < 3)
                return csiCheck.getFalse("Coordinate non valide");
            //verifica dimensioni dell'elemento
            if (mode != checkMode.delete && this.getSuperficie() == 0)
                return csiCheck.getFalse("La superficie dell'elemento è nulla");
            //verifica presenza Recapito
            if (mode == checkMode.verify && (this.Recapito.Equals("") || this.Recapito.Equals("(non assegnato)")))
                return csiCheck.getFalse("Recapito mancante");

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Remove on XLog and YLog only matters if the base list contains them; it makes them
        /// visible for this element.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] { "Tipologia","X","Y","Z","rotZ" });
            props.Remove("XLog");
            props.Remove("YLog");
            return props.ToArray();
        }
        #endregion
        #region proprietà dell'oggetto - metodi vari e specifici
        public override double getSuperficie()
        {
            return this.superficie;
        }
        /// <summary>
        /// For superficie it reloads this.coords from loadCoords(0), which getShape2D later uses,
        /// and returns the area computed with 0.01; with fewer than 3 points, or any other varname,
        /// the passed value comes back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("superficie"))
            {
                this.coords = this.loadCoords(0);
                if (this.coords != null && this.coords.Length >= 3)
                    return csiRappresentazioneArea.getSuperficie(this.coords, 0.01);
                
            }
            return value;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiCommand.open)
            {
                // Only opening in read mode narrows the columns to the five listed; the command is
                // returned in every case.
                if (ac.mode == (int)csiCommandMode.read) ac.columns = "Nome;Pendenza;Spessore;Piano;Recapito";
            }
            
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 passes param3 as the property name to recalc and reports success whatever
            // recalc returns; param1 and param2 are ignored there.
            if (action == 99)
            {
                this.recalc(param3);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region gestione recapito

        /// <summary>
        /// The order here fixes the order of names in the drain list and the set of types
        /// getRecapito searches.
        /// </summary>
        public List<int> getTipiRecapito()
        {
            List<int> l = new List<int>();
            l.Add((int)selbeZa.csiType.Pozzetto);
            l.Add((int)selbeZa.csiType.Sifone);
            l.Add((int)selbeZa.csiType.Scossalina);
            l.Add((int)selbeZa.csiType.Colonna);
            return l;
        }
        public ICsiElementoImpianto getRecapito()
        {
            // Resolves the stored link name among the four drain types; the cast assumes the found
            // element implements ICsiElementoImpianto.
            return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), this.Recapito);
        }
        /// <summary>
        /// Rebuilds the shared pick list with "(non assegnato)" first, then link names in
        /// getTipiRecapito order. Each object must be a csiProduct or the cast throws.
        /// </summary>
        public void checkRecapiti()
        {
            csiObject[] objs = null;
            List<string> l = new List<string>();
            l.Add("(non assegnato)");
            foreach (int t in getTipiRecapito())
            {
                objs = component.getObjects(t);
                // A type that returns no array adds nothing to the list.
                if (!object.Equals(objs,null))
                {
                    foreach (csiObject o in objs)
                    {
                        l.Add(((csiProduct)o).getLinkName());
                    }
                }
            }
            // The whole static list is replaced, so every screed's getter and drop-down see the
            // latest names.
            _ListofRecapiti = l.ToArray();
        }

        public bool viewCheckMode()
        {
            return true;
        }
        #endregion

        #region operazioni su grafica

        
        public override double getVolume()
        {
            // Example: 20 mq at 0.1 thickness gives 2.
            return this.getSuperficie() * this.spessore;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z
            , ref csiNewObjectRequest req, int index)
        {
            // Surface is refreshed only when the base placement succeeds and only in draw mode 0;
            // the 0 passed to calc becomes the surface when fewer than 3 points exist, which
            // getCheck then rejects outside delete.
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                if (mode.drawmode == 0)
                    this.superficie = this.calc(this, "superficie", 0);
                return true;
            }
            else
                return false;
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Stores the object name as the Stile value before the graphic is created.
            this.setVar("Stile", this.objectName());
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Draw mode 0 draws the area plus drain links; every other mode draws the element as a
            // point.
            if (mode.drawmode == 0)
            {
                csiShape2D shp = csiRappresentazioneArea.getShape2D(this, mode, rif);

                //disegno collegamenti al recapito
                if (!this.Recapito.Equals("") && !this.Recapito.Equals("(non assegnato)"))
                {
                    //ricavo baricentro del massetto
                    point3D bar = csiRappresentazioneArea.getBaricentro(loadCoords(0));
                    //recupero recapito
                    ICsiElementoImpianto rec=this.getRecapito();

                    // Links are drawn only when the area has a centroid and the drain link name
                    // resolves.
                    if (!object.Equals(bar, null) && !object.Equals(rec,null))
                    {
                        //recupero recapito
                        csiElement recap = (csiElement)component.getObject(rec.csiType(), "ID", rec.getObjID().ToString());
                        if(recap!=null)
                        {
                            // Centroid and drain points are all shifted by the first vertex of
                            // this.coords, so the links share one local origin; this.coords is the
                            // array that calc refreshes.
                            bar = bar.toTranslate(-this.coords[0].x, -this.coords[0].y, 0);

                            //recupero geometria del recapito
                            if (recap.getGeometryType("pianta").Equals("puntuale"))
                            {
                                // A point drain gets one link to its own X and Y in this draw
                                // mode.
                                point3D rec_bar = new point3D(recap.getX(mode.drawmode), recap.getY(mode.drawmode));
                                if (rec_bar != null)
                                {
                                    rec_bar = rec_bar.toTranslate(-this.coords[0].x, -this.coords[0].y, 0);
                                    //linea
                                    csiShape2D.line2D l = shp.addLine(bar.x, bar.y, rec_bar.x, rec_bar.y,
                                        PenStyle.dash, "->>" + this.Recapito
                                        , this.component.getPrefixLayer() + "INFO");
                                    // Colour and dash are set on the returned line so it follows
                                    // the INFO layer under the component's prefix.
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    //freccia orientata
                                    double rot = geometry.calcAngle(bar.x, bar.y, rec_bar.x, rec_bar.y) * 180 / System.Math.PI;
                                    // The arrow sits at the link's midpoint: centroid (0,0) and
                                    // drain (4,2) put a 0.3 by 0.3 block at (2,1).
                                    point3D mid_l = new point3D((bar.x + rec_bar.x) / 2, (bar.y + rec_bar.y) / 2);
                                    csiShape2D a = shp.addAuxiliaryBlock(mid_l.x, mid_l.y,
                                        "VDDIM_DEFAULT", 0.3, 0.3, rot
                                        , this.component.getPrefixLayer() + "INFO");
                                    if (a != null) a.color = csiColor.byLayer;

                                }
                            }
                            else if (recap.getGeometryType("pianta").Equals("lineare"))
                            {
                                point3D[] xs = recap.loadCoords(mode.drawmode);
                                if (xs != null && xs.Length >= 2)
                                {
                                    csiShape2D.line2D l = null;
                                    csiShape2D a = null;
                                    point3D rec_bar = null; double rot = 0;

                                    point3D rec_p1 = xs[0].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);
                                    point3D rec_p2 = xs[(xs.Length - 1)].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);
                                    //linea
                                    l = shp.addLine(bar.x, bar.y, rec_p1.x, rec_p1.y,
                                        PenStyle.dash, "->>" + this.Recapito
                                        , this.component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    //freccia orientata
                                    rot = geometry.calcAngle(bar.x, bar.y, rec_p1.x, rec_p1.y) * 180 / System.Math.PI;
                                    rec_bar = new point3D((bar.x + rec_p1.x) / 2, (bar.y + rec_p1.y) / 2);
                                    a = shp.addAuxiliaryBlock(rec_bar.x, rec_bar.y,
                                        "VDDIM_DEFAULT", 0.3, 0.3, rot
                                        , this.component.getPrefixLayer() + "INFO");
                                    if (a != null) a.color = csiColor.byLayer;

                                    //linea
                                    l = shp.addLine(bar.x, bar.y, rec_p2.x, rec_p2.y,
                                        PenStyle.dash, "->>" + this.Recapito
                                        , this.component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    //freccia orientata
                                    rot = geometry.calcAngle(bar.x, bar.y, rec_p2.x, rec_p2.y) * 180 / System.Math.PI;
                                    rec_bar = new point3D((bar.x + rec_p2.x) / 2, (bar.y + rec_p2.y) / 2);
                                    a = shp.addAuxiliaryBlock(rec_bar.x, rec_bar.y,
                                        "VDDIM_DEFAULT", 0.3, 0.3, rot
                                        , this.component.getPrefixLayer() + "INFO");
                                    if (a != null) a.color = csiColor.byLayer;
                                }
                            }
                        }
                    }
                }
                return shp;
            }
            else
            {
                //controllo se posizione non definita
                if (this.getX(mode.drawmode) == 0 && this.getY(mode.drawmode) == 0)
                {
                    // A new Random is made per call; once X is nonzero the position is kept on
                    // later draws.
                    Random rnd = new Random();
                    this.setX(mode.drawmode, rnd.NextDouble() * 5);
                    if (!this.Piano.Equals(""))
                    {
                        csiObject piano = this.getObjPiano();
                        if (piano != null)
                            this.setY(mode.drawmode, piano.getVarD("quota_pc") + 1);
                    }
                }
                //area punto
                return csiRappresentazionePunto.getShape2D(this, mode, rif);
            }
        }

        /// <summary>
        /// Only Recapito is handled: rotZ is set to the angle in degrees from the centroid to the
        /// drain's connection point at index 0, and true is returned even when either point is
        /// missing. Other names return false.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Recapito"))
            {
                //ricavo baricentro del massetto
                point3D bar = csiRappresentazioneArea.getBaricentro(loadCoords(0));
                //recupero recapito
                ICsiElementoImpianto rec = this.getRecapito();
                if (!object.Equals(rec, null))
                {
                    //ricavo recapito
                    point3D impo = rec.getImpiantoPoint(0);
                    if (!object.Equals(bar, null) && !object.Equals(impo, null))
                        setRotZ(geometry.calcAngle(bar.x, bar.y, impo.x, impo.y) * 180 / System.Math.PI);
                }
                return true;
            }
            return false;
        }


        #endregion
        #region proprietà dell'oggetto - acquisizione valori
        /// <summary>
        /// Piano takes its drop-down from csiEdificio._ListofPiani and Recapito from the shared
        /// drain list; exclusive values restrict the grid to those choices.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(csiMassettoPendenza._ListofRecapiti);
                return null;
            }
        }

        [Description("Recapito di scarico"), Category("B) Posizione"), Position(-1, 1,0),
        TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                string val = getVarS("Recapito");
                // When the list exists and the stored value is not in it, the getter itself writes
                // entry 0 back. Example: a stored P7 that no longer appears in the list reads as
                // (non assegnato) and stays so.
                if (!object.Equals(_ListofRecapiti,null) && !ExtStrings.existsString(val, _ListofRecapiti))
                {
                    setVar("Recapito", _ListofRecapiti[0]);
                    return _ListofRecapiti[0];
                }
                else
                    return val;
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        /// <summary>
        /// No range check: any thickness is stored, though init replaces 0 with 0.1.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), DisplayName("Spessore"),
        Description("Spessore"), Category("C) Geometria"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double spessore
        {
            get { return this.getVarD("spessore"); }
            set { this.setVar("spessore", value); }
        }
        [DisplayName("Pendenza"),
        Description("Pendenza [%]"), Category("C) Geometria")]
        public double pendenza
        {
            get { return this.getVarD("pendenza"); }
            set { this.setVar("pendenza", value); }
        }

        /// <summary>
        /// The setter stores any value; setLocation keeps it in step with the coordinates in draw
        /// mode 0 through calc.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
        DisplayName("Superficie"), SdM(uSdM.mq, uSdM.ftsq),
        Description("Superficie"), Category("C) Geometria"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double superficie
        {
            get { return this.getVarD("superficie"); }
            set { this.setVar("superficie", value); }
        }
        #endregion
    }

}
