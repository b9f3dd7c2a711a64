/*
 * Models a two-point linear building element that belongs to a type 400 record named by Piano. Its
 * geometry, loads, material and resistance values are exposed as property-grid properties stored
 * in the underlying data row. End points come from saved coordinates or, in the "edimur"
 * extension, from two csiFiloFisso nodes, and they drive the plan, section and 3D drawings as well
 * as the length-based quantities. The openings (type 639 rows matched by Muro and Piano) drive
 * makeSetti, which clears and regenerates the csiSettoMurario and csiSettoApertura pieces. calc
 * then sums the stiffnesses of those pieces into K and reads Vu and Du from the combined V-d curve
 * that getVdPoints builds. Static node and slab name lists are shared by every instance, refreshed
 * from init and the SolaioSx/SolaioDx getters, and offered through the nested objStringConverter
 * dropdowns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Most value properties read and write the data row under their own name through nameof, so
    /// renaming a property also changes the stored column it uses.
    /// </summary>
    public class csiMuro : csiBuildingElement
    {
        /// <summary>
        /// Category labels for the property grid. The Category attributes below repeat the same
        /// texts as literals, so a change here has to be mirrored there to keep the groups aligned.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPosizione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catVincoli = "D) Vincoli";
        public const string catMateriale = "M) Materiale";
        public const string catCarichi = "Q) Carichi";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";


        /// <summary>
        /// Does not call init, so this overload leaves the node and slab lists and the Lf and B
        /// defaults unprepared; index 0 is passed to the base.
        /// </summary>
        public csiMuro(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Runs init right after the base constructor has finished.
        /// </summary>
        public csiMuro(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// The caller chooses whether init runs; with bInit false the object gets only the base
        /// construction.
        /// </summary>
        public csiMuro(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Order matters. Base defaults come first, then the stored object of the same type is
        /// copied over them, and only then is a fresh name chosen, so the copied name never
        /// survives.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(this.component.getObject(this.csiType()));
            // When a type 400 object is current, the name comes from getNextNameF with that
            // object's name and the "Piano" field; with an empty current name, getNextName is used
            // instead.
            string currentObjectName = this.component.getCurrentObjectName(400);
            if (currentObjectName != "")
                this.Nome = this.component.getNextNameF(this.csiType(), "", "Piano", currentObjectName);
            else
                this.Nome = this.component.getNextName(this.csiType(), "");
            // Zero percentages become 50, so a new element splits its slab share 50/50 between
            // left and right unless the copied values are already non-zero.
            if (this.SolaioSxPerc == 0.0)
                this.SolaioSxPerc = 50.0;
            if (this.SolaioDxPerc == 0.0)
                this.SolaioDxPerc = 50.0;
        }

        public override void init()
        {
            base.init();
            // checkPiani runs before anything else in init reads data that depends on the floors.
            csiEdificio.checkPiani(this.component);
            // Node and slab lists are refreshed only in the "edimur" and "edi" extensions.
            // Elsewhere _ListofNodo can stay null, and Nodo1 and Nodo2 then return their stored
            // values unchecked.
            if (this.getExt().Equals("edimur") || this.getExt().Equals("edi"))
            {
                this.updateNodi();
                this.updateSolai();
            }
            // Lf defaults to the length plus 0.2, e.g. L = 4.5 gives Lf = 4.7; a non-zero Lf is
            // kept.
            if (this.Lf == 0.0)
                this.Lf = this.L + 0.2;
            // B is filled only while it is zero, as the thickness plus 20: a 30 cm Spessore gives
            // B = 50.
            if (this.B != 0.0)
                return;
            this.B = this.Spessore + 20.0;
        }

        public override string objectName()
        {
            return "Muro";
        }

        public override string objectListName()
        {
            return "Muri";
        }

        public override int csiType()
        {
            return 401;
        }

        public override int csiParent()
        {
            return 400;
        }

        /// <summary>
        /// Pairs this element's Piano with the parent's Nome, the same match that getH uses to find
        /// the type 400 object.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[2] { "Piano", "Nome" };
        }

        public override string getBlockRef(int drawmode)
        {
            return this.component.getBlocksPath() + "muro.dwg";
        }

        public override int getIcon(int mode)
        {
            return 128;
        }

        /// <summary>
        /// Starts from 30 and replaces it with the default tipologia's 2D length in cm when one
        /// exists. The result is always the array {1, d, 0}.
        /// </summary>
        public override double[] getBlockInsert(int drawmode)
        {
            double d = 30.0;
            csiTipologia defaultTipologia = this.component.getDefaultTipologia(this.csiType());
            if (!object.Equals((object)defaultTipologia, (object)null))
                d = defaultTipologia.Forma2D.getLunghezza(uSdM_L.cm);
            return new double[3] { 1.0, d, 0.0 };
        }

        public override string getInfo()
        {
            // The "#.##" format prints an empty string for a zero length, so an element without
            // coordinates shows "L=)".
            return this.Nome + " (s=" + this.Spessore.ToString() + " L=" + this.getLunghezza(0).ToString("#.##") + ")";
        }

        public override string getGeometryType(string viewtype)
        {
            // Only the "pianta" and "3D" view types get "lineare"; every other view type yields an
            // empty string.
            if (viewtype.Equals("pianta"))
                return "lineare";
            return viewtype.Equals("3D") ? "lineare" : "";
        }

        public override bool isMultiline()
        {
            return false;
        }

        public override double getGeometryWidth(string viewtype)
        {
            // Spessore is in cm, so dividing by 100 gives metres: 30 cm yields 0.3 in plan and 0
            // in every other view.
            return viewtype.Equals("pianta") ? this.Spessore / 100.0 : 0.0;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires csiObj to be a csiMuro; any other type throws
            // InvalidCastException.
            csiMuro csiMuro = (csiMuro)csiObj;
            this.Piano = csiMuro.Piano;
            this.Nodo1 = csiMuro.Nodo1;
            this.Nodo2 = csiMuro.Nodo2;
            this.Q = csiMuro.Q;
            this.AllineamentoAsse = csiMuro.AllineamentoAsse;
            // Piano has already been overwritten from the source, so the heights are copied only
            // when the source's Piano is neither "(non assegnato)" nor empty. Otherwise H, H2 and
            // hf keep this object's own values.
            if (this.Piano.Equals("(non assegnato)") || this.Piano.Equals(""))
                return;
            this.H = csiMuro.H;
            this.H2 = csiMuro.H2;
            this.hf = csiMuro.hf;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // tipologia is used without a null test, so the tooltip requires getTipologia to
            // return an object; a null throws NullReferenceException on tipologia.Nome.
            csiTipologia tipologia = this.getTipologia();
            string str1 = this.objectName() + "." + this.Nome;
            if (this.getExt() == "edimur")
                str1 = str1 + " (" + this.Nodo1 + "-" + this.Nodo2 + ") Piano: " + this.Piano;
            string str2 = str1 + "\n" + this.Tipo + "\n" + tipologia.Nome + "(" + tipologia.Descrizione + ")" + "\nL=" + this.getLunghezza(mode.drawmode).ToString("0.##") + " m B=" + tipologia.Forma3D.getLarghezza(uSdM_L.cm).ToString() + " cm";
            // Slab lines are added only in the "edimur" and "edi" extensions, and only for an
            // assigned slab with a positive percentage.
            if (this.getExt() == "edimur" || this.getExt() == "edi")
            {
                if (this.SolaioSx != "(non assegnato)" && this.SolaioSxPerc > 0.0)
                    str2 += string.Format("\nSolaio sinistra={0}({1}%)", (object)this.SolaioSx, (object)this.SolaioSxPerc);
                if (this.SolaioDx != "(non assegnato)" && this.SolaioDxPerc > 0.0)
                    str2 += string.Format("\nSolaio destra={0}({1}%)", (object)this.SolaioDx, (object)this.SolaioDxPerc);
            }
            return str2;
        }

        public override csiRifInfo getRif()
        {
            // A Piano object supplies the child reference; without one, a fixed default csiRifInfo
            // is returned.
            return this.getObjPiano() is csiPiano objPiano ? objPiano.getChildRif() : new csiRifInfo(0.0, 0.0, 0.0, 1.0, 0.0);
        }

        public override void setPrintObjectOption(int mode, csiPrintDocument print)
        {
            // Prints type 639 rows filtered by Posizione equal to this element's link name, and
            // type 3084 and 566 rows filtered by Muro equal to Nome.
            print.addFilter(639, "Posizione='" + this.getLinkName() + "'");
            print.addFilter(3084, "Muro='" + this.Nome + "'");
            print.addFilter(566, "Muro='" + this.Nome + "'");
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The duplicate-name test applies only in insert mode, and it counts same-type rows
            // with the same Nome on the same Piano. The empty-name test applies in every mode, and
            // a duplicate is reported before an empty name.
            return mode == csiObject.checkMode.insert && 
                this.component.getDataCount(this.csiType(), "Nome", this.Nome, "Piano", this.Piano) > 
                0 ? 
                csiCheck.getFalse("Nome già utilizzato in questo piano") : 
                (this.Nome.Equals("") ? csiCheck.getFalse("Nome non assegnato") : csiCheck.getTrue());
        }

        public override string[] getHideProperties()
        {
            List<string> stringList = new List<string>((IEnumerable<string>)base.getHideProperties());
            // Position and constraint fields are always hidden. B and Lt are hidden in "apevani"
            // and on any floor after the first, and the slab fields are hidden outside "edimur"
            // and "edi".
            stringList.AddRange((IEnumerable<string>)new string[7]
            {
        "X",
        "Y",
        "Z",
        "rotZ",
        "Vlat",
        "Vsom",
        "SismoResistente"
            });
            if (this.getExt().Equals("apevani"))
                stringList.AddRange((IEnumerable<string>)new string[4]
                {
          "Nodo1",
          "Nodo2",
          "B",
          "Lt"
                });
            if (!this.isPrimoPiano(this.Piano))
                stringList.AddRange((IEnumerable<string>)new string[2]
                {
          "B",
          "Lt"
                });
            if (this.getExt() != "edimur" && this.getExt() != "edi")
                stringList.AddRange((IEnumerable<string>)new string[4]
                {
          "SolaioSx",
          "SolaioDx",
          "SolaioSxPerc",
          "SolaioDxPerc"
                });
            return stringList.ToArray();
        }

        public override double getAltezzaEstrusione()
        {
            // The extrusion height is the Piano height from getH, not this element's own H or H2.
            return this.getH();
        }

        public override bool view3D()
        {
            return false;
        }

        public override string primaryKey()
        {
            return "";
        }

        public override int onRemoving()
        {
            // Deleting the element also removes its type 639 rows matched by Muro and Piano; the
            // count from removeObjects is returned.
            return 0 + this.component.removeObjects(639, "Muro", this.Nome, "Piano", this.Piano);
        }

        public retta getRetta()
        {
            point3D[] points = this.loadCoords(0);
            // Returns null when no coordinates are saved for draw mode 0; otherwise returns a
            // retta through the first two saved points.
            return points == null ? (retta)null : new retta(points[0], points[1], true);
        }

        public csiCampoSolaio getSolaioSx()
        {
            // The sentinel "(non assegnato)" means no slab and gives null. Otherwise the result is
            // the type 404 object named SolaioSx under the slab that getSolaioByMuro returns for
            // this Piano.
            return this.SolaioSx != "(non assegnato)" ? (csiCampoSolaio)this.component.getObject(404, "Nome", this.SolaioSx, "Solaio", (object)csiSolaio.getSolaioByMuro(this.component, this.Piano)) : (csiCampoSolaio)null;
        }

        public csiCampoSolaio getSolaioDx()
        {
            return this.SolaioDx != "(non assegnato)" ? (csiCampoSolaio)this.component.getObject(404, "Nome", this.SolaioDx, "Solaio", (object)csiSolaio.getSolaioByMuro(this.component, this.Piano)) : (csiCampoSolaio)null;
        }

        private void updateNodi()
        {
            // Refreshes the static node list from the Nome field of type 3337 records, which
            // getShape2D casts to csiFiloFisso. The list is shared by every csiMuro.
            csiMuro._ListofNodo = this.component.fillStringList(csiMuro._ListofNodo, 3337, "Nome", false);
        }

        private void updateSolai()
        {
            // Refreshes the shared slab list with the type 404 names under this Piano's slab.
            // Because the list is static, the element refreshed last decides what every instance's
            // dropdown offers.
            csiMuro._ListofSolaio = this.component.fillStringList(csiMuro._ListofSolaio, 404, "Nome", "Solaio", csiSolaio.getSolaioByMuro(this.component, this.Piano), true);
        }

        public virtual double getSpessore(uSdM_L u)
        {
            // The unit argument is not used; Spessore is returned as stored, in cm.
            return this.Spessore;
        }

        public double getH()
        {
            // Finds the type 400 object whose Nome equals Piano and returns its "h", or 0 when
            // there is no such object.
            csiObject csiObject = this.component.getObject(400, "Nome", this.Piano);
            double num = 0.0;
            if (csiObject != null)
                num = csiObject.getVarD("h");
            return num;
        }

        public double getQuota()
        {
            // Adds up the "h" of type 400 objects in index order until it reaches the one named
            // Piano. With heights 3.0 and 2.8 before it, the third floor's quota is 5.8. The first
            // floor and a Piano that is not found both give 0.
            int dataCount = this.component.getDataCount(400);
            double quota = 0.0;
            for (int index = 1; index <= dataCount; ++index)
            {
                csiObject csiObject = this.component.getObject(400, index);
                if (csiObject.getVar("Nome").Equals((object)this.Piano))
                    return quota;
                quota += csiObject.getVarD("h");
            }
            return 0.0;
        }

        public double getRotZRif(double xo, double yo, double prec)
        {
            double num = 0.0;
            if (num < 0.0)
                num += 360.0;
            return num;
        }

        public csiObject[] getAperture()
        {
            // Openings are the type 639 rows with this Muro and Piano, fetched through
            // getObjectsFS with "X" as its last argument.
            return this.component.getObjectsFS(639, string.Format("Muro='{0}' AND Piano='{1}'", (object)this.Nome, (object)this.Piano), "X");
        }

        public int getNumSettiMurari()
        {
            // Counts type 3084 rows whose Muro equals Nome; unlike getAperture, Piano is not part
            // of the match.
            return this.component.getDataCount(3084, "Muro", this.Nome);
        }

        public int getNumSettiApertura()
        {
            // Counts type 566 rows by Muro name only, like getNumSettiMurari.
            return this.component.getDataCount(566, "Muro", this.Nome);
        }

        /// <summary>
        /// Works on the pieces that makeSetti generated for this Nome. With none present, K is 0
        /// and Vu and Du are set to 0.
        /// </summary>
        public void calc(double cm, double fc, double rf, double mu)
        {
            double num1 = 0.0;
            // mu is stored on the static csiSetto member before any piece is processed, so the
            // value is shared program-wide.
            csiSetto.mu = mu;
            csiObject[] objects1 = this.component.getObjects(3084, "Muro", this.Nome);
            if (objects1 != null && objects1.Length != 0)
            {
                foreach (csiSettoMurario csiSettoMurario in objects1)
                {
                    // Each masonry piece stores its stiffness K and Du = De × mu, e.g. De = 2 and
                    // mu = 3 give Du = 6. The stiffnesses are summed into num1.
                    double num2 = csiSettoMurario.calcKm(cm, fc, rf);
                    csiSettoMurario.setVar("K", num2);
                    csiSettoMurario.setVar("Du", csiSettoMurario.De * mu);
                    this.component.addCommentMessage("Ks=" + num2.ToString("0.##"));
                    num1 += num2;
                }
            }
            csiObject[] objects2 = this.component.getObjects(566, "Muro", this.Nome);
            if (objects2 != null && objects2.Length != 0)
            {
                foreach (csiSettoApertura csiSettoApertura in objects2)
                {
                    // ape is assigned first because the numProfilati test right below reads it.
                    csiSettoApertura.ape = csiSettoApertura.getApertura();
                    // Only opening pieces with at least one profile add stiffness. The others have
                    // K, Me and F written as zero.
                    if (csiSettoApertura.ape.numProfilati > 0)
                    {
                        csiSettoApertura.checkMateriali();
                        double num2 = csiSettoApertura.calcKa();
                        double num3 = csiSettoApertura.calcMe();
                        double num4 = csiSettoApertura.calcVt();
                        csiSettoApertura.setVar("K", num2);
                        csiSettoApertura.setVar("Me", num3);
                        csiSettoApertura.setVar("F", num4);
                        this.component.addCommentMessage("Ka=" + num2.ToString("0.##"));
                        num1 += num2;
                    }
                    else
                    {
                        csiSettoApertura.setVar("K", (object)0);
                        csiSettoApertura.setVar("Me", (object)0);
                        csiSettoApertura.setVar("F", (object)0);
                    }
                }
            }
            // The element's K is the plain sum of the piece stiffnesses computed above.
            this.setVar("K", num1);
            this.component.addCommentMessage("Kt=" + num1.ToString("0.##"));
            // Vu and Du are the y and x of the last V-d point, which getVdPoints places at the
            // smallest ultimate displacement. An empty curve sets both to 0.
            List<point2D> vdPoints = this.getVdPoints();
            if (vdPoints.Count > 0)
            {
                this.setVar("Vu", vdPoints[vdPoints.Count - 1].y);
                this.setVar("Du", vdPoints[vdPoints.Count - 1].x);
            }
            else
            {
                this.setVar("Vu", (object)0);
                this.setVar("Du", (object)0);
            }
        }

        /// <summary>
        /// Builds the combined V-d curve. The x values run from 0 through the smallest elastic
        /// displacement de to the smallest ultimate displacement du1, and each y is the sum of
        /// getV(x) over every piece.
        /// </summary>
        public List<point2D> getVdPoints()
        {
            csiSettoMurario csiSettoMurario1 = (csiSettoMurario)null;
            csiSettoApertura csiSettoApertura1 = (csiSettoApertura)null;
            List<point2D> point2DList = new List<point2D>();
            csiObject[] objects1 = this.component.getObjects(3084, "Muro", this.Nome);
            csiObject[] objects2 = this.component.getObjects(566, "Muro", this.Nome);
            // With no masonry pieces the list stays empty, even when opening pieces exist, because
            // the opening pass is nested inside this branch.
            if (objects1 != null && objects1.Length != 0)
            {
                csiSettoMurario1 = (csiSettoMurario)objects1[0];
                double vu = csiSettoMurario1.Vu;
                double du1 = csiSettoMurario1.Du;
                double de = csiSettoMurario1.De;
                // Scans the remaining masonry pieces for the minimum De and the minimum Du.
                for (int index = 2; index <= objects1.Length; ++index)
                {
                    csiSettoMurario1 = (csiSettoMurario)objects1[index - 1];
                    if (csiSettoMurario1.De < de)
                        de = csiSettoMurario1.De;
                    if (csiSettoMurario1.Du < du1)
                    {
                        du1 = csiSettoMurario1.Du;
                        vu = csiSettoMurario1.getVu();
                    }
                }
                if (objects2 != null && objects2.Length != 0)
                {
                    for (int index = 1; index <= objects2.Length; ++index)
                    {
                        csiSettoApertura1 = (csiSettoApertura)objects2[index - 1];
                        csiSettoApertura1.ape = csiSettoApertura1.getApertura();
                        // Opening pieces take part in the minimum search only when they have
                        // profiles.
                        if (csiSettoApertura1.ape.numProfilati > 0 && csiSettoApertura1.De < de)
                            de = csiSettoApertura1.De;
                        if (csiSettoApertura1.ape.numProfilati > 0 && csiSettoApertura1.Du < du1)
                        {
                            du1 = csiSettoApertura1.Du;
                            vu = csiSettoApertura1.getVu();
                        }
                    }
                }
                // Example: masonry De values 2 and 3 with Du 8 and 10 give de = 2 and du1 = 8, so
                // the x values are 0, 2, 3, 8. Intermediate De values are appended in object
                // order, not sorted, and only when they lie strictly between de and du1.
                point2DList.Add(new point2D(0.0, 0.0));
                point2DList.Add(new point2D(de, 0.0));
                for (int index = 1; index <= objects1.Length; ++index)
                {
                    csiSettoMurario1 = (csiSettoMurario)objects1[index - 1];
                    if (csiSettoMurario1.De > de && csiSettoMurario1.De < du1)
                        point2DList.Add(new point2D(csiSettoMurario1.De, 0.0));
                }
                if (objects2 != null && objects2.Length != 0)
                {
                    for (int index = 1; index <= objects2.Length; ++index)
                    {
                        csiSettoApertura1 = (csiSettoApertura)objects2[index - 1];
                        // An opening piece's De is added here without the profile test used in the
                        // minimum search.
                        if (csiSettoApertura1.De > de && csiSettoApertura1.De < du1)
                            point2DList.Add(new point2D(csiSettoApertura1.De, 0.0));
                    }
                }
                point2DList.Add(new point2D(du1, 0.0));
                // Every point starts at y = 0 and accumulates the shear of each masonry piece,
                // then of each opening piece, evaluated at that x.
                for (int index = 1; index <= objects1.Length; ++index)
                {
                    csiSettoMurario1 = (csiSettoMurario)objects1[index - 1];
                    foreach (point2D point2D in point2DList)
                        point2D.y += csiSettoMurario1.getV(point2D.x);
                }
                if (objects2 != null && objects2.Length != 0)
                {
                    for (int index = 1; index <= objects2.Length; ++index)
                    {
                        csiSettoApertura1 = (csiSettoApertura)objects2[index - 1];
                        foreach (point2D point2D in point2DList)
                            point2D.y += csiSettoApertura1.getV(point2D.x);
                    }
                }
            }
            return point2DList;
        }

        public override csiObject[] getElementiInterni()
        {
            return this.component.getObjects(639, "Muro", this.Nome, "Piano", this.Piano, false);
        }

        public override bool setLocation(
          csiDrawMode mode,
          double X1,
          double Y1,
          double Z1,
          double X2,
          double Y2,
          double Z2)
        {
            // In "edimur" both ends must snap to a csiFiloFisso within 0.1 of the clicked points.
            // A found end updates its Nodo even when the other end is missing, but coordinates are
            // saved only when both ends are found; otherwise false is returned.
            if (this.getExt().Equals("edimur"))
            {
                csiFiloFisso csiFiloFisso1 = csiFiloFisso.find(this.component, new point3D(X1, Y1), 0.1);
                if (csiFiloFisso1 != null)
                    this.Nodo1 = csiFiloFisso1.getVarS("Nome");
                csiFiloFisso csiFiloFisso2 = csiFiloFisso.find(this.component, new point3D(X2, Y2), 0.1);
                if (csiFiloFisso2 != null)
                    this.Nodo2 = csiFiloFisso2.getVarS("Nome");
                if (csiFiloFisso1 == null || csiFiloFisso2 == null)
                    return false;
                this.saveCoords(mode.drawmode, new point3D[2]
                {
          csiFiloFisso1.getPoint(mode.drawmode),
          csiFiloFisso2.getPoint(mode.drawmode)
                });
            }
            else
            {
                // Other extensions place the line freely: csiRappresentazioneLinea.setLocation
                // runs first, then the clicked points are saved through the two-argument point3D
                // constructor, so Z1 and Z2 are not passed.
                csiRappresentazioneLinea.setLocation(this, mode, X1, Y1, Z1, X2, Y2, Z2);
                this.saveCoords(mode.drawmode, new point3D[2]
                {
          new point3D(X1, Y1),
          new point3D(X2, Y2)
                });
            }
            return true;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Sets only the new graphic's Stile to "Muro", and does nothing when the request, its
            // action command or its object is missing.
            if (req == null || req.ac == null || req.ac.csiObj == null)
                return;
            req.ac.csiObj.setVar("Stile", "Muro");
        }

        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj == null)
                return;
            csiMuro csiObj = req.ac.csiObj as csiMuro;
            // Copies the drawn floor's h into both H and H2 and its name into Piano; nothing
            // changes when no floor object is being drawn.
            csiPiano objectDraw = (csiPiano)((IEdsCADView)req.view).getObjectDraw();
            if (objectDraw == null)
                return;
            csiObj.H = objectDraw.h;
            csiObj.H2 = objectDraw.h;
            csiObj.Piano = objectDraw.Nome;
        }

        /// <summary>
        /// Splits this element at pt: the existing element keeps start to pt, and a new one covers
        /// pt to the old end. pt is compared with the end points after the floor reference is
        /// subtracted, so it has to be in that shifted frame. A point within prec of either end
        /// returns false and changes nothing.
        /// </summary>
        public bool dividi(point3D pt, double prec)
        {
            csiRifInfo rif = this.getRif();
            point3D start = new point3D(this.getX(0), this.getY(0));
            point3D end = new point3D(this.getX2(0), this.getY2(0));
            start.x -= rif.x;
            start.y -= rif.y;
            end.x -= rif.x;
            end.y -= rif.y;
            double distStart = geometry.calcDist(pt, start);
            double distEnd = geometry.calcDist(pt, end);
            if (distStart < prec || distEnd < prec)
                return false;
            // The new element starts from the type's object at index 0. setDefault runs before the
            // fields are overwritten because it copies that object and assigns a name; then
            // Tipologia, a fresh name, Piano and the coordinates replace those defaults.
            csiMuro csiMuro = (csiMuro)this.component.getObject(401, 0);
            csiMuro.createDataRow();
            csiMuro.setDefault();
            csiMuro.setVar("Tipologia", (object)this.getVarS("Tipologia"));
            csiMuro.Nome = this.component.getNextName(401, "");
            csiMuro.Piano = this.Piano;
            csiMuro.setVar("X", pt.x);
            csiMuro.setVar("Y", pt.y);
            csiMuro.setVar("X2", this.getX2(0));
            csiMuro.setVar("Y2", this.getY2(0));
            this.component.addNewObject((csiObject)csiMuro);
            // This element is shortened only after addNewObject has been called, whatever that
            // call returned.
            this.setVar("X2", pt.x);
            this.setVar("Y2", pt.y);
            return true;
        }

        /// <summary>
        /// Stores offset copies Xc, Yc, X2c and Y2c of both ends based on the first letter of
        /// AllineamentoAsse. 'c' gives no shift; 'd' shifts by half the tipologia's 2D length in cm
        /// along (sin, cos) of rotZ; 's' shifts by the same amount the opposite way. Any other
        /// letter leaves zero.
        /// </summary>
        public void calcAllineamentoAsse()
        {
            this._tipologia = this.getTipologia();
            if (object.Equals((object)this._tipologia, (object)null))
                return;
            double num1 = 0.0;
            double num2 = 0.0;
            double num3 = this.getRotZ() * Math.PI / 180.0;
            double num4 = this._tipologia.Forma2D.getLunghezza(uSdM_L.cm) / 2.0;
            if (this.AllineamentoAsse[0] == 'c')
            {
                num1 = 0.0;
                num2 = 0.0;
            }
            else if (this.AllineamentoAsse[0] == 'd')
            {
                // Example: rotZ = 90° and a half length of 15 give num1 = 15 and num2 of about 0,
                // so both ends move by about (15, 0).
                num1 = num4 * Math.Sin(num3);
                num2 = num4 * Math.Cos(num3);
            }
            else if (this.AllineamentoAsse[0] == 's')
            {
                num1 = -num4 * Math.Sin(num3);
                num2 = -num4 * Math.Cos(num3);
            }
            this.getX(0);
            this.getY(0);
            this.getX2(0);
            this.getY2(0);
            double num6 = this.getX(0) + num1;
            double num7 = this.getY(0) + num2;
            double num8 = this.getX2(0) + num1;
            double num9 = this.getY2(0) + num2;
            this.setVar("Xc", num6);
            this.setVar("Yc", num7);
            this.setVar("X2c", num8);
            this.setVar("Y2c", num9);
        }

        /// <summary>
        /// Regenerates this element's analysis pieces. Existing type 566 and 3084 rows for this
        /// Muro are cleared first, so repeated calls never accumulate pieces, and calc has to run
        /// afterwards to refresh K, Vu and Du.
        /// </summary>
        public void makeSetti(double cm, double fc, double rf)
        {
            this.component.clearData(566, "Muro", this.Nome);
            this.component.clearData(3084, "Muro", this.Nome);
            csiObject[] aperture = this.getAperture();
            // Only a null result takes the no-opening branch; an empty, non-null array skips the
            // loop, so no pier is generated.
            if (aperture != null)
            {
                // Walks the openings in array order, with csiAperturaMuro2 as the next opening and
                // csiAperturaMuro3 as the previous one. Positions come from getX(0) and widths
                // from getLunghezza().
                for (int index = 1; index <= aperture.Length; ++index)
                {
                    csiAperturaMuro csiAperturaMuro1 = (csiAperturaMuro)aperture[index - 1];
                    csiAperturaMuro csiAperturaMuro2 = (csiAperturaMuro)null;
                    csiAperturaMuro csiAperturaMuro3 = (csiAperturaMuro)null;
                    if (index == 1)
                    {
                        if (index != aperture.Length)
                            csiAperturaMuro2 = (csiAperturaMuro)aperture[index];
                        double h = csiAperturaMuro1.getX(0);
                        // A pier before the first opening is created only when it is at least 0.1
                        // long, with height H − hf. Its d adds half the opening width, e.g. X = 1
                        // and width 1 give L = 1 and d = 1.5.
                        if (h >= 0.1)
                        {
                            double d = h;
                            if (csiAperturaMuro3 != null)
                                d += csiAperturaMuro3.getLunghezza() / 2.0;
                            if (csiAperturaMuro1 != null)
                                d += csiAperturaMuro1.getLunghezza() / 2.0;
                            csiSettoMurario settoMurario = csiSettoMurario.@add(this.component, this, 0.0, h, this.H - this.hf, d);
                            settoMurario.checkMateriali(cm, fc, rf);
                            settoMurario.checkCarichi();
                            this.component.addMessage("Generato setto murario: L=" + h.ToString("0.##"));
                        }
                    }
                    else if (index != aperture.Length)
                    {
                        csiAperturaMuro3 = (csiAperturaMuro)aperture[index - 2];
                        csiAperturaMuro2 = (csiAperturaMuro)aperture[index];
                    }
                    else
                    {
                        csiAperturaMuro3 = (csiAperturaMuro)aperture[index - 1];
                        csiAperturaMuro2 = (csiAperturaMuro)null;
                    }
                    // An opening with a Profilato name and at least one profile also gets a
                    // csiSettoApertura spanning its own width.
                    if (!csiAperturaMuro1.Profilato.Equals("") && csiAperturaMuro1.numProfilati > 0)
                    {
                        double altezza_prof = csiAperturaMuro1.getLunghezza();
                        csiSettoApertura.@add(this.component, this, csiAperturaMuro1.getX(0), altezza_prof, this.H - this.hf, csiAperturaMuro1);
                        this.component.addMessage("Generato setto apertura: L=" + altezza_prof.ToString("0.##"));
                    }
                    // The pier after each opening runs to the next opening's start, or to the
                    // element length after the last opening. Example: length 5 with 1-wide
                    // openings at X = 1 and X = 3 gives a middle pier of 3 − 2 = 1 with d = 2 and
                    // a last pier of 5 − 4 = 1 with d = 1.5. Gaps of zero or less create nothing.
                    double h1 = index != aperture.Length ? csiAperturaMuro2.getX(0) - (csiAperturaMuro1.getX(0) + csiAperturaMuro1.getLunghezza()) : this.getLunghezza(0) - (csiAperturaMuro1.getX(0) + csiAperturaMuro1.getLunghezza());
                    if (h1 > 0.0)
                    {
                        double d = h1;
                        if (csiAperturaMuro1 != null)
                            d += csiAperturaMuro1.getLunghezza() / 2.0;
                        if (csiAperturaMuro2 != null)
                            d += csiAperturaMuro2.getLunghezza() / 2.0;
                        csiSettoMurario settoMurario = csiSettoMurario.@add(this.component, this, csiAperturaMuro1.getX(0) + csiAperturaMuro1.getLunghezza(), h1, this.H - this.hf, d);
                        settoMurario.checkMateriali(cm, fc, rf);
                        settoMurario.checkCarichi();
                        this.component.addMessage("Generato setto murario: L=" + h1.ToString("0.##"));
                    }
                }
            }
            else
            {
                // With no opening array, one pier covers the whole length at the full height H,
                // not H − hf, and both d and Lp equal the length.
                double num2 = this.getLunghezza(0);
                if (num2 > 0.0)
                {
                    csiSettoMurario settoMurario = csiSettoMurario.@add(this.component, this, 0.0, num2, this.H, this.getLunghezza(0));
                    settoMurario.checkMateriali(cm, fc, rf);
                    settoMurario.checkCarichi();
                    settoMurario.setVar("Lp", num2);
                    this.component.addMessage("Generato setto murario: L=" + num2.ToString("0.##"));
                }
            }
        }

        public override string[] getChartList()
        {
            return new string[1] { "V-d" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            // The first series is the combined curve from getVdPoints. Then comes one series per
            // masonry piece named "mV-d_" + Nome and one per opening piece named "aV-d_" + Nome,
            // all with x and y rounded to two decimals.
            csiChartData csiChartData = new csiChartData();
            csiChartData.Title = "Grafico V-d";
            List<point2D> vdPoints = this.getVdPoints();
            csiSeriesDataChart seriesDataChart1 = new csiSeriesDataChart("V-d", "delta[mm]", "V[kN]", csiChartType.Line);
            foreach (point2D point in vdPoints)
            {
                csiSeriesDataChart seriesDataChart2 = seriesDataChart1;
                point2D point2D = point;
                double num = Math.Round(point2D.x, 2);
                point2D = point;
                double y = Math.Round(point2D.y, 2);
                seriesDataChart2.addPoint(num, y);
            }
            csiChartData.addSeries((csiSeriesData)seriesDataChart1);
            csiObject[] objects1 = this.component.getObjects(3084, "Muro", this.Nome);
            if (objects1 != null && objects1.Length != 0)
            {
                foreach (csiObject obj in objects1)
                {
                    csiSettoMurario csiSettoMurario = (csiSettoMurario)obj;
                    vdPoints = csiSettoMurario.getVdPoints();
                    csiSeriesDataChart seriesDataChart2 = new csiSeriesDataChart("mV-d_" + csiSettoMurario.Nome, "delta[mm]", "V[kN]", csiChartType.Line);
                    foreach (point2D point in vdPoints)
                    {
                        seriesDataChart2.addPoint(Math.Round(point.x, 2), Math.Round(point.y, 2));
                    }
                    csiChartData.addSeries((csiSeriesData)seriesDataChart2);
                }
            }
            csiObject[] objects2 = this.component.getObjects(566, "Muro", this.Nome);
            if (objects2 != null && objects2.Length != 0)
            {
                foreach (csiObject obj in objects2)
                {
                    csiSettoApertura csiSettoApertura = (csiSettoApertura)obj;
                    vdPoints = csiSettoApertura.getVdPoints();
                    csiSeriesDataChart seriesDataChart2 = new csiSeriesDataChart("aV-d_" + csiSettoApertura.Nome, "delta[mm]", "V[kN]", csiChartType.Line);
                    foreach (point2D point in vdPoints)
                    {
                        seriesDataChart2.addPoint(Math.Round(point.x, 2), Math.Round(point.y, 2));
                    }
                    csiChartData.addSeries((csiSeriesData)seriesDataChart2);
                }
            }
            return csiChartData;
        }

        public static csiMuro add(
          csiComponent component,
          string Piano,
          point3D start,
          point3D end,
          bool bInterseca)
        {
            // Creates an element from the type's object at index 0, with a fresh name, the given
            // Piano and two ends saved for draw mode 0. Returns null when addNewObject refuses it.
            csiMuro csiMuro = (csiMuro)component.getObject(401, 0);
            csiMuro.createDataRow();
            csiMuro.setDefault();
            csiMuro.Nome = component.getNextName(401, "");
            csiMuro.Piano = Piano;
            csiMuro.saveCoords(0, new point3D[2] { start, end });
            return component.addNewObject((csiObject)csiMuro) ? csiMuro : (csiMuro)null;
        }

        public static csiMuro add(
          csiComponent component,
          string Piano,
          string nodo1,
          string nodo2)
        {
            // Stores node names instead of coordinates; in "edimur" plan mode, getShape2D later
            // derives and saves the ends from these nodes.
            csiMuro csiMuro = (csiMuro)component.getObject(401, 0);
            csiMuro.createDataRow();
            csiMuro.setDefault();
            csiMuro.Nome = component.getNextName(401, "");
            csiMuro.Piano = Piano;
            csiMuro.Nodo1 = nodo1;
            csiMuro.Nodo2 = nodo2;
            return component.addNewObject((csiObject)csiMuro) ? csiMuro : (csiMuro)null;
        }

        public override void removeFromDraw(IEdsDrawView cadview)
        {
            // After the base removal, each access-object type registered for this element's type
            // has its rows with Muro equal to Nome unlinked from the view. Then each type 639 link
            // element of this element is unlinked as well.
            base.removeFromDraw(cadview);
            List<int> intList = new List<int>();
            List<csiObjectAccess> accessObject = this.component.getAccessObject(this.csiType());
            if (!object.Equals((object)accessObject, (object)null))
            {
                for (int index = 1; index <= accessObject.Count; ++index)
                    intList.Add(accessObject[index - 1].ot_type);
            }
            int[] numArray = intList.ToArray();
            for (int index1 = 1; index1 <= numArray.Length; ++index1)
            {
                csiDataRow[] csiDataRowsFs = this.component.getCsiDataRowsFS(numArray[index1 - 1], "Muro='" + this.Nome + "'", "");
                if (!object.Equals((object)csiDataRowsFs, (object)null))
                {
                    foreach (csiDataRow csiDataRow in csiDataRowsFs)
                        cadview.removeLink(numArray[index1 - 1], csiDataRow.getI("ID"));
                }
            }
            foreach (csiProduct csiProduct in this.component.getLinkElements(639, this.getLink()))
                cadview.removeLink(csiProduct.csiType(), csiProduct.ID);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the list columns are fixed to this set; other commands pass
            // through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Nodo1;Nodo2;Tipologia;Lunghezza;Piano;Stile;Q;Qc";
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The list is rebuilt on every call, and ExecuteAction looks up its command key in a
            // fresh copy. "Disegna" is removed, and "Disegna 3D" is kept with CAD and list views
            // enabled.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand csiActionCommand1;
            if (commands.TryGetValue("Disegna 3D", out csiActionCommand1))
            {
                csiActionCommand1.bCADView = true;
                csiActionCommand1.bDataListView = true;
            }
            commands.Remove("Disegna");
            string ext = this.getExt();
            // cmd and the later action numbers are taken from commands.Count at the moment each
            // entry is added, so adding or removing an earlier command shifts them.
            csiActionCommand csiActionCommand2 = new csiActionCommand(this.component, (object)this)
            {
                bSend2obj = true,
                cmd = commands.Count + 1,
                ot_type = this.csiType(),
                title = "Allineamento",
                icon = 1322,
                bCADView = true
            };
            commands.Add(csiActionCommand2.title, csiActionCommand2);
            // Section drawing, window and door creation and the opening list exist only in
            // "apevani" and "edimur"; the piece lists and the resistance chart exist only in
            // "apevani".
            if (ext.Equals("apevani") || ext.Equals("edimur"))
            {
                csiActionCommand2 = new csiActionCommand(this.component, (object)this);
                csiActionCommand2.cmd = 5;
                csiActionCommand2.ot_type = this.csiType();
                csiActionCommand2.objID = this.ID;
                csiActionCommand2.title = "Disegna sezione";
                csiActionCommand2.icon = 1232;
                csiActionCommand2.drawmode = 3;
                csiActionCommand2.bDataListView = true;
                csiActionCommand2.bCADView = true;
                commands.Add(csiActionCommand2.title, csiActionCommand2);
                csiActionCommand2 = new csiActionCommand(this.component, (object)this);
                csiActionCommand2.cmd = 17;
                csiActionCommand2.cmd_cad = 5;
                csiActionCommand2.icon = 1198;
                csiActionCommand2.ot_type = this.csiType();
                csiActionCommand2.objID = this.ID;
                csiActionCommand2.title = "Crea finestra";
                csiActionCommand2.bCADView = true;
                csiActionCommand2.action = commands.Count + 1;
                commands.Add(csiActionCommand2.title, csiActionCommand2);
                csiActionCommand2 = new csiActionCommand(this.component, (object)this);
                csiActionCommand2.cmd = 17;
                csiActionCommand2.cmd_cad = 5;
                csiActionCommand2.icon = 125;
                csiActionCommand2.title = "Crea porta";
                csiActionCommand2.ot_type = this.csiType();
                csiActionCommand2.objID = this.ID;
                csiActionCommand2.action = commands.Count + 1;
                csiActionCommand2.bCADView = true;
                commands.Add(csiActionCommand2.title, csiActionCommand2);
                csiActionCommand2 = new csiActionCommand(this.component, (object)this);
                csiActionCommand2.cmd = 1;
                csiActionCommand2.ot_type = 639;
                csiActionCommand2.title = "Aperture";
                csiActionCommand2.bCADView = true;
                // Filters openings by both Muro and Piano, the same match getAperture uses.
                csiActionCommand2.filter = "Muro='" + this.Nome + "' AND Piano='" + this.Piano + "'";
                csiActionCommand2.icon = 1199;
                csiActionCommand2.bDataListView = true;
                commands.Add(csiActionCommand2.title, csiActionCommand2);
            }
            if (ext.Equals("apevani"))
            {
                csiActionCommand2 = new csiActionCommand(this.component, (object)this);
                csiActionCommand2.cmd = 1;
                csiActionCommand2.ot_type = 3084;
                csiActionCommand2.filter = "Muro='" + this.Nome + "'";
                csiActionCommand2.title = "Setti murari";
                csiActionCommand2.icon = 128;
                csiActionCommand2.bDataListView = true;
                csiActionCommand2.bCADView = true;
                commands.Add(csiActionCommand2.title, csiActionCommand2);
                csiActionCommand2 = new csiActionCommand(this.component, (object)this);
                csiActionCommand2.cmd = 1;
                csiActionCommand2.ot_type = 566;
                csiActionCommand2.filter = "Muro='" + this.Nome + "'";
                csiActionCommand2.title = "Setti apertura";
                csiActionCommand2.icon = 1199;
                csiActionCommand2.bDataListView = true;
                csiActionCommand2.bCADView = true;
                commands.Add(csiActionCommand2.title, csiActionCommand2);
                csiActionCommand2 = new csiActionCommand(this.component, (object)this);
                csiActionCommand2.cmd = 12;
                csiActionCommand2.ot_type = this.csiType();
                csiActionCommand2.objID = this.ID;
                csiActionCommand2.title = "Grafico resistenza";
                csiActionCommand2.icon = 250;
                csiActionCommand2.bDataEditView = true;
                csiActionCommand2.bCADView = true;
                csiActionCommand2.bDataListView = true;
                csiActionCommand2.bCADView = true;
                commands.Add(csiActionCommand2.title, csiActionCommand2);
            }
            return commands;
        }

        public override bool ExecuteAction(
          object sender,
          int action,
          int param1,
          int param2,
          string param3)
        {
            // Action 99 is accepted without doing anything.
            if (action == 99)
              return true;
            string commandKey = this.component.getCommandKey(this.getCommands(), action);
            if (commandKey.Equals("Crea finestra") || commandKey.Equals("Crea porta"))
            {
                string[] parts = param3.Split(';');
                if (parts != null && parts.Length == 2)
                {
                    double posizione = 0.0;
                    IEdsCADView cadView = (IEdsCADView)sender;
                    if (cadView != null)
                    {
                        csiDrawMode csiDrawMode = cadView.getCsiDrawMode();
                        if (csiDrawMode != null)
                        {
                            double x = Convert.ToDouble(parts[0]);
                            double y = Convert.ToDouble(parts[1]);
                            // In draw mode 0 the clicked point becomes a distance along the
                            // element via getProgByPoint; other modes take x directly. Values
                            // outside 0 to the length rounded to two decimals become −1, and
                            // nothing is created.
                            posizione = csiDrawMode.drawmode != 0 ? x : csiRappresentazioneMultiLinea.getProgByPoint(this, cadView.getCsiDrawMode(), x, y, true);
                            if (posizione < 0.0 || posizione > Math.Round(this.getLunghezza(0), 2))
                                posizione = -1.0;
                            if (posizione >= 0.0)
                            {
                                string str = "";
                                // A window is added with 1.0 and a door with 0.0 as the argument
                                // after the position. The new opening then runs onAfterGraphCreate
                                // with a null request before this element is redrawn.
                                csiAperturaMuro apertura = !commandKey.Equals("Crea finestra") ? csiAperturaMuro.@add(this.component, this, "Porta", posizione, 0.0, str) : csiAperturaMuro.@add(this.component, this, "Finestra", posizione, 1.0, str);
                                if (apertura != null)
                                {
                                    apertura.onAfterGraphCreate((csiObject.csiNewObjectRequest)null);
                                    this.redraw(cadView.getCsiDrawMode());
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            else if (commandKey.Equals("Allineamento"))
            {
                // Cycles AllineamentoAsse through the first three list entries, 0 → 1 → 2 → 0; a
                // value equal to none of them stays as it is. Redraw exceptions are swallowed, so
                // the toggle still returns true.
                if (this.AllineamentoAsse == lists._ListofTipoAllineamentoLinea[0])
                    this.AllineamentoAsse = lists._ListofTipoAllineamentoLinea[1];
                else if (this.AllineamentoAsse == lists._ListofTipoAllineamentoLinea[1])
                    this.AllineamentoAsse = lists._ListofTipoAllineamentoLinea[2];
                else if (this.AllineamentoAsse == lists._ListofTipoAllineamentoLinea[2])
                    this.AllineamentoAsse = lists._ListofTipoAllineamentoLinea[0];
                try
                {
                    if (sender is IEdsCADView h)
                        this.redraw(h);
                }
                catch
                {
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiColor color = csiColor.byLayer;
            double num1 = 0.0;
            bool flag1 = false;
            bool flag2 = false;
            double lx = 0.1;
            csiShape2D csiShape2D = new csiShape2D((csiObject)this);
            csiShape2D.setTooltip(this.getTooltip(mode));
            csiShape2D.setLink(this.csiType(), this.ID);
            csiStile stile = this.component.getStile(this.Stile, this.objectName());
            csiTipologia csiTipologia = (csiTipologia)null;
            if (!this.Tipologia.Equals("") && !this.Tipologia.Equals(""))
                csiTipologia = this.component.getTipologia(this.Tipologia, false);
            // Style values apply only when the style's Elemento equals objectName. Draw mode 0
            // takes the plan colour and arrow settings, and "Traccia" turns on the multiline
            // outline with Ly = 0.2; modes 3 and 4 use the schema settings.
            if (stile != null && stile.Elemento.Equals(this.objectName()))
            {
                if (mode.drawmode == 0)
                {
                    color = stile.ColoreLineaPianta;
                    flag1 = stile.FrecciaPianta;
                    num1 = stile.ScalaFrecciaPianta;
                    if (stile.VistaPianta.Equals("Traccia"))
                    {
                        flag2 = true;
                        csiShape2D.Ly = 0.2;
                        if (csiTipologia != null && csiTipologia.Forma3D != null)
                            lx = csiTipologia.Forma3D.getLarghezza(uSdM_L.m);
                        lx = this.getGeometryWidth(csiObject.getGraphType(mode.drawmode));
                    }
                }
                else if (mode.drawmode == 3)
                {
                    color = stile.ColoreLineaSchema;
                    flag1 = stile.FrecciaSchema;
                    num1 = stile.ScalaFrecciaSchema;
                }
                else if (mode.drawmode == 4)
                {
                    color = stile.ColoreLineaSchema;
                    flag1 = stile.FrecciaSchema;
                    num1 = stile.ScalaFrecciaSchema;
                }
            }
            csiShape2D.color = color;
            point3D[] points = this.loadCoords(mode.drawmode);
            // In "edimur" plan mode the ends are rebuilt from the two csiFiloFisso nodes and saved
            // back, so a moved node shows at the next redraw. If either node is missing, the saved
            // coordinates are used.
            if (mode.drawmode == 0 && this.getExt().Equals("edimur") && (!this.Nodo1.Equals("") && !this.Nodo2.Equals("")))
            {
                csiFiloFisso obj1 = (csiFiloFisso)this.component.getObject(3337, "Nome", this.Nodo1);
                csiFiloFisso obj2 = (csiFiloFisso)this.component.getObject(3337, "Nome", this.Nodo2);
                if (obj1 != null && obj2 != null)
                {
                    points = new point3D[2];
                    points[0] = obj1.getPoint(mode.drawmode);
                    points[1] = obj2.getPoint(mode.drawmode);
                    this.saveCoords(mode.drawmode, points);
                }
            }
            if (points == null)
                return null;
            // Draw mode 3 projects each point into a vertical plane: x becomes sqrt(x² + y²) and y
            // becomes z, so (3, 4, 2) becomes (5, 2, 2). The point objects from loadCoords are
            // changed in place.
            if (mode.drawmode == 3)
            {
                foreach (point3D point3D in points)
                {
                    point3D.x = Math.Sqrt(point3D.x * point3D.x + point3D.y * point3D.y);
                    point3D.y = point3D.z;
                }
            }
            // Working copies keep points absolute for the translation back further down.
            point3D[] localPoints = new point3D[points.Length];
            for (int index = 1; index <= localPoints.Length; ++index)
                localPoints[index - 1] = new point3D(points[index - 1].x, points[index - 1].y, points[index - 1].z);
            // The first point must be subtracted in reverse order so that localPoints[0] is
            // shifted last; otherwise it would become (0, 0) first and the other points would not
            // move.
            foreach (point3D point3D in ((IEnumerable<point3D>)localPoints).Reverse<point3D>())
            {
                point3D.x -= localPoints[0].x;
                point3D.y -= localPoints[0].y;
            }
            double num2 = 0.0;
            double num3 = 0.5;
            string str = this.getLayerName(mode) + ".TESTI";
            // Needs at least two points. The info block sits at the midpoint of the local segment,
            // scaled 0.5 and rotated to the segment angle in degrees.
            double num4 = geometry.calcAngle(localPoints[0].x, localPoints[0].y, localPoints[1].x, localPoints[1].y) * 180.0 / Math.PI;
            csiShape2D.addAuxiliaryBlock((localPoints[0].x + localPoints[1].x) / 2.0 + num2, (localPoints[0].y + localPoints[1].y) / 2.0 + num2, this.component.getBlocksPath() + "infoMuro.dwg", num3, num3, num4, str);
            if (!flag2)
                csiShape2D.setPolyline("VUOTO", csiColor.black, localPoints, false, 0.0, "");
            else
            {
                // The multiline alignment is 1 for an AllineamentoAsse starting with "sinistra", 2
                // for one starting with "destra", and 0 otherwise.
                int allineamento = 0;
                if (this.AllineamentoAsse.StartsWith("sinistra"))
                    allineamento = 1;
                else if (this.AllineamentoAsse.StartsWith("destra"))
                    allineamento = 2;
                csiShape2D.setMultiline("Standard", localPoints, false, lx, allineamento, "");
            }
            // Moves the shape from local back to absolute coordinates, adding the reference offset
            // when rif is given.
            if (rif != null)
                csiShape2D.translate(rif.x + points[0].x, rif.y + points[0].y);
            else
                csiShape2D.translate(points[0].x, points[0].y);
            // An arrow block is added only when the style asks for one with a positive scale.
            if (flag1 && num1 > 0.0)
            {
                double[] numArray = csiRappresentazioneMultiLinea.calcGeometry(localPoints);
                csiShape2D csiShape2D1 = csiShape2D.addAuxiliaryBlock(numArray[1], numArray[2], "VDDIM_DEFAULT", num1, num1, numArray[3], this.getLayerName(mode));
                if (csiShape2D1 != null)
                    csiShape2D1.color = color;
            }
            return csiShape2D;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // Returns null without a tipologia, and an empty shape when no points are available.
            if (this.getTipologia() == null)
                return (csiShape3D)null;
            csiShape3D csiShape3D = new csiShape3D();
            point3D[] source = this.loadCoords(mode.drawmode);
            // In "edimur" 3D mode the nodes supply the ends, as in plan, but nothing is saved back
            // here.
            if (mode.drawmode == 1 && this.getExt().Equals("edimur") && (!this.Nodo1.Equals("") && !this.Nodo2.Equals("")))
            {
                csiFiloFisso obj1 = (csiFiloFisso)this.component.getObject(3337, "Nome", this.Nodo1);
                csiFiloFisso obj2 = (csiFiloFisso)this.component.getObject(3337, "Nome", this.Nodo2);
                if (obj1 != null && obj2 != null)
                {
                    source = new point3D[2];
                    source[0] = obj1.getPoint(mode.drawmode);
                    source[1] = obj2.getPoint(mode.drawmode);
                }
            }
            if (source == null || source.Length == 0)
                return csiShape3D;
            double num1 = 0.0;
            // Points are lifted by the floor's lower quota so that each floor's elements stand at
            // their own level.
            if (this.getObjPiano() is csiPiano objPiano)
                num1 = objPiano.getQuotaInferiore();
            point3D[] points = new point3D[source.Length];
            for (int index = 1; index <= points.Length; ++index)
                points[index - 1] = new point3D(source[index - 1].x, source[index - 1].y, num1 + source[index - 1].z);
            csiShape3D.color = csiColor.foreground;
            if (this.component.getStile(this.Stile) is csiStile stile && stile.Colore3D != null)
                csiShape3D.color = stile.Colore3D;
            // The alignment passed to makeWallXY is the position of AllineamentoAsse in the
            // alignment list minus one.
            int num2 = ExtStrings.indexOf(this.AllineamentoAsse, lists._ListofTipoAllineamentoLinea) - 1;
            List<Apertura3D> apertura3DList = new List<Apertura3D>();
            csiObject[] aperture = this.getAperture();
            if (aperture != null)
            {
                foreach (csiObject csiObject in aperture)
                {
                    csiAperturaMuro apertura = (csiAperturaMuro)csiObject;
                    // Every opening becomes an Apertura3D cut. Windows start hDav/100 above the
                    // base and doors start at 0, and all use a fixed thickness of 0.2.
                    apertura3DList.Add(new Apertura3D()
                    {
                        height = apertura.getAltezza(),
                        width = apertura.getLunghezza(),
                        xLocal = apertura.X,
                        bottomOffset = apertura.Tipo == "Finestra" ? csiAperturaMuro.hDav / 100.0 : 0.0,
                        thickness = 0.2
                    });
                }
            }
            // The solid is extruded with Spessore converted to metres and the Piano height from
            // getH, not H or H2.
            csiShape3D.makeWallXY(points, this.Spessore / 100.0, this.getH(), num2, this.getLayerName(mode), apertura3DList.ToArray());
            csiShape3D.setTooltip(this.getTooltip(mode));
            csiShape3D.setLink(this.csiType(), this.ID);
            return csiShape3D;
        }

        public override void drawSezione(csiDrawMode mode)
        {
            csiColor foreground = csiColor.foreground;
            IEdsCADView cadView = mode.cadView();
            double lunghezza = this.getLunghezza(0);
            cadView.setMisure(1.0, 2);
            cadView.setTextHeight(0.1);
            cadView.setTooltip(this.getTooltip(mode));
            ((IEdsDrawView)cadView).setLink(this.getLink());
            cadView.setColor(foreground);
            // Draws the element in elevation from (0, 0) to (length, 0), up to H2 at the end and H
            // at the start. H ≠ H2 gives a sloping top, e.g. length 5, H 3 and H2 3.5.
            cadView.addLine(0.0, 0.0, lunghezza, 0.0);
            cadView.addLine(lunghezza, 0.0, lunghezza, this.H2);
            cadView.addLine(lunghezza, this.H2, 0.0, this.H);
            cadView.addLine(0.0, this.H, 0.0, 0.0);
            cadView.misureH(0.0, 0.0, -0.5, new double[1]
            {
        lunghezza
            });
            cadView.misureV(0.0, 0.0, -0.5, new double[1] { this.H });
            // A second vertical dimension is drawn only when the two heights differ.
            if (this.H2 != this.H)
                cadView.misureV(lunghezza, 0.0, 0.5, new double[1]
                {
          this.H2
                });
            cadView.setPenStyle(PenStyle.dash);
            cadView.setTooltip("Fascia di piano: " + this.hf.ToString("0.##") + " m");
            // The dashed line at H − hf marks the height that makeSetti passes to the pieces
            // around openings.
            cadView.addLine(0.0, this.H - this.hf, lunghezza, this.H - this.hf);
            cadView.setPenStyle(PenStyle.solid);
            csiObject[] aperture = this.getAperture();
            if (aperture == null || aperture.Length == 0)
                return;
            for (int index = 1; index <= aperture.Length; ++index)
            {
                csiAperturaMuro csiAperturaMuro = (csiAperturaMuro)aperture[index - 1];
                csiColor foreground1 = csiColor.foreground;
                cadView.setTooltip(csiAperturaMuro.getTooltip(mode));
                ((IEdsDrawView)cadView).setLink(csiAperturaMuro.getLink());
                cadView.setColor(csiColor.foreground);
                double penWidth = cadView.getPenWidth();
                // Each opening is a rectangle at getX(0), getZ(0) with its tipologia's 3D width
                // and height in metres; the pen width read just before is restored after each one.
                cadView.addRectangle(foreground1, "VUOTO", csiAperturaMuro.getX(0), csiAperturaMuro.getZ(0), csiAperturaMuro.getTipologia().Forma3D.getLarghezza(uSdM_L.m), csiAperturaMuro.getTipologia().Forma3D.getAltezza(uSdM_L.m), 0.0);
                cadView.setPenWidth(penWidth);
            }
        }

        [Description("Nodo iniziale")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        public string Nodo1
        {
            get
            {
                // Reading can write: a stored name missing from _ListofNodo is replaced with the
                // list's first entry and saved. While the list is null, the stored value is
                // returned as it is.
                string varS = this.getVarS(nameof(Nodo1));
                if (object.Equals((object)csiMuro._ListofNodo, (object)null))
                    return varS;
                if (ExtStrings.existsString(varS, csiMuro._ListofNodo))
                    return varS;
                this.setVar(nameof(Nodo1), (object)csiMuro._ListofNodo[0]);
                return csiMuro._ListofNodo[0];
            }
            set => this.setVar(nameof(Nodo1), (object)value);
        }

        [Description("Nodo finale")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        public string Nodo2
        {
            get
            {
                // Same check and replacement as Nodo1, against the same shared list.
                string varS = this.getVarS(nameof(Nodo2));
                if (object.Equals((object)csiMuro._ListofNodo, (object)null))
                    return varS;
                if (ExtStrings.existsString(varS, csiMuro._ListofNodo))
                    return varS;
                this.setVar(nameof(Nodo2), (object)csiMuro._ListofNodo[0]);
                return csiMuro._ListofNodo[0];
            }
            set => this.setVar(nameof(Nodo2), (object)value);
        }

        [DisplayName("Allineamento asse")]
        [Description("Allineamento asse")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        [RefKey(1, "centro;destra/inferiore;sinistra/superiore")]
        public string AllineamentoAsse
        {
            // getCheckString falls back to the first alignment entry. Setting a value marks the
            // element for redraw.
            get => this.getCheckString(nameof(AllineamentoAsse), lists._ListofTipoAllineamentoLinea[0]);
            set
            {
                this.setVar(nameof(AllineamentoAsse), (object)value);
                this.UpdateDraw = true;
            }
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        public string Tipo
        {
            get => this.getCheckString(nameof(Tipo), Edifici._ListofTipoMuro[0]);
            set => this.setVar(nameof(Tipo), (object)value);
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L => this.setVarD(nameof(L), this.getLunghezza(0));

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Spessore")]
        [Category("C) Geometria")]
        public double Spessore
        {
            get
            {
                // Read-only and derived: the tipologia's 3D width in cm, or 0 without a tipologia.
                double num = 0.0;
                if (this.getTipologia() is csiTipologia tipologia)
                    num = tipologia.Forma3D.getLarghezza(uSdM_L.cm);
                return this.setVarD(nameof(Spessore), num);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza fondazione")]
        [Description("Lunghezza della fondazione")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lf
        {
            get => this.getVarD(nameof(Lf));
            set => this.setVar(nameof(Lf), value);
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Larghezza fondazione")]
        [Description("Larghezza fondazione")]
        [Category("C) Geometria")]
        public double B
        {
            get => this.getVarD(nameof(B));
            set => this.setVar(nameof(B), value);
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie => this.setVarD(nameof(Superficie), this.getLunghezza(0) * this.Spessore / 100.0);

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("Volume")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                // Superficie times the tipologia's 2D height in metres, e.g. 1.5 × 3 = 4.5; 0
                // without a tipologia.
                double num = 0.0;
                if (this.getTipologia() is csiTipologia tipologia)
                    num = this.Superficie * tipologia.Forma2D.getAltezza(uSdM_L.m);
                return this.setVarD(nameof(Volume), num);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza iniziale")]
        [Description("Altezza del muro nel punto iniziale")]
        [Category("C) Geometria")]
        public double H
        {
            get
            {
                // A stored 0 is treated as unset: the Piano height from getH is written back and
                // returned instead.
                double varD = this.getVarD(nameof(H));
                if (varD == 0.0)
                {
                    varD = this.getH();
                    this.setVar(nameof(H), varD);
                }
                return varD;
            }
            set => this.setVar(nameof(H), value);
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza finale")]
        [Description("Altezza del muro nel punto finale")]
        [Category("C) Geometria")]
        public double H2
        {
            get
            {
                double varD = this.getVarD(nameof(H2));
                if (varD == 0.0)
                    this.setVar(nameof(H2), this.getH());
                return varD;
            }
            set => this.setVar(nameof(H2), value);
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza fascia di piano")]
        [Description("Altezza della fascia di piano")]
        [Category("C) Geometria")]
        public double hf
        {
            get => this.getVarD(nameof(hf));
            set => this.setVar(nameof(hf), value);
        }

        [DisplayName("Vincoli laterali")]
        [Description("Vincoli laterali")]
        [Category("D) Vincoli")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Vlat
        {
            get => this.getVarB(nameof(Vlat));
            set => this.setVar(nameof(Vlat), value);
        }

        [DisplayName("Vincoli in sommità")]
        [Description("Vincoli in sommità")]
        [Category("D) Vincoli")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Vsom
        {
            get => this.getVarB(nameof(Vsom));
            set => this.setVar(nameof(Vsom), value);
        }

        [DisplayName("Elemento isoresistente")]
        [Description("Elemento isoresistente")]
        [Category("D) Vincoli")]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        public string SismoResistente
        {
            // Falls back to the first entry of _ListofSismoResistente.
            get => this.getCheckString(nameof(SismoResistente), csiMuro._ListofSismoResistente[0]);
            set => this.setVar(nameof(SismoResistente), (object)value);
        }

        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [Description("Rigidezza")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K => this.getVarD(nameof(K));

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Taglio ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vu => this.getVarD("Vu");

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [Description("Spostamento ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Du => this.getVarD("Du");

        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [Description("Carico uniformemente distribuito sul muro")]
        [Category("Q) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get => this.getVarD(nameof(Q));
            set => this.setVar(nameof(Q), value);
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Carico concentrato sul muro")]
        [Category("Q) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            get => this.getVarD(nameof(Qc));
            set => this.setVar(nameof(Qc), value);
        }

        [DisplayName("Solaio di sinistra")]
        [Description("Solaio di sinistra")]
        [Category("Q) Carichi")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        public string SolaioSx
        {
            get
            {
                // Each read refreshes the shared slab list for this Piano before getCheckString
                // falls back to that list's first entry.
                this.updateSolai();
                return this.getCheckString(nameof(SolaioSx), csiMuro._ListofSolaio[0]);
            }
            set => this.setVar(nameof(SolaioSx), (object)value);
        }

        [DisplayName("% solaio di sinistra")]
        [Description("% solaio di sinistra")]
        [Category("Q) Carichi")]
        public double SolaioSxPerc
        {
            get => this.getVarD(nameof(SolaioSxPerc));
            set => this.setVar(nameof(SolaioSxPerc), value);
        }

        [DisplayName("Solaio di destra")]
        [Description("Solaio di destra")]
        [Category("Q) Carichi")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(csiMuro.objStringConverter))]
        public string SolaioDx
        {
            get
            {
                this.updateSolai();
                return this.getCheckString(nameof(SolaioDx), csiMuro._ListofSolaio[0]);
            }
            set => this.setVar(nameof(SolaioDx), (object)value);
        }

        [DisplayName("% solaio di destra")]
        [Description("% solaio di destra")]
        [Category("Q) Carichi")]
        public double SolaioDxPerc
        {
            get => this.getVarD(nameof(SolaioDxPerc));
            set => this.setVar(nameof(SolaioDxPerc), value);
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("E")]
        [Category("M) Materiale")]
        public double E
        {
            get
            {
                // Read from the tipologia parameter of the same name on every access, or 0 without
                // a tipologia; G, fm and tau0 follow the same pattern.
                return this.getTipologia() is csiTipologia tipologia ? 
                    this.setVarD(nameof(E), tipologia.getParameter(nameof(E))) : 
                    this.setVarD(nameof(E), 0.0);
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("G")]
        [Category("M) Materiale")]
        public double G
        {
            get
            {
                return this.getTipologia() is csiTipologia tipologia ? 
                    this.setVarD(nameof(G), tipologia.getParameter(nameof(G))) : 
                    this.setVarD(nameof(G), 0.0);
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("fm")]
        [Category("M) Materiale")]
        public double fm
        {
            get
            {
                return this.getTipologia() is csiTipologia tipologia ? 
                    this.setVarD(nameof(fm), tipologia.getParameter(nameof(fm))) : 
                    this.setVarD(nameof(fm), 0.0);
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("tau0")]
        [Category("M) Materiale")]
        public double tau0
        {
            get
            {
                return this.getTipologia() is csiTipologia tipologia ? 
                    this.setVarD(nameof(tau0), tipologia.getParameter(nameof(tau0))) : 
                    this.setVarD(nameof(tau0), 0.0);
            }
        }

        /// <summary>
        /// Static and shared by every instance. It stays null until updateNodi runs, and Nodo1 and
        /// Nodo2 then skip their check.
        /// </summary>
        public static string[] _ListofNodo = (string[])null;
        /// <summary>
        /// Starts with only the "(non assegnato)" sentinel, which getSolaioSx, getSolaioDx and
        /// getTooltip compare against.
        /// </summary>
        public static string[] _ListofSolaio = new string[1] { "(non assegnato)" };
        public static string[] _ListofVincoliLaterali = new string[2]
        {
      "Non efficaci",
      "Efficaci"
        };
        public static string[] _ListofVincoliSommitabili = new string[3]
        {
      "Solai",
      "Da tirante",
      "Non efficace"
        };
        public static string[] _ListofSismoResistente = new string[2]
        {
      "Si",
      "No"
        };

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            // Import and export use the same .txt field order, Nome;Nodo1;Nodo2;Piano;Tipologia.
            return "Muri (Nome;Nodo1;Nodo2;Piano;Tipologia)|*.txt";
        }

        public override string getFilterExportData(int mode)
        {
            return "Muri (Nome;Nodo1;Nodo2;Piano;Tipologia)|*.txt";
        }

        /// <summary>
        /// Dropdown source for string properties. The values are exclusive, so the grid accepts
        /// only list entries, and the list is chosen by property name; an unmatched name gets null.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(
              ITypeDescriptorContext context)
            {
                // Piano uses the building's floor list; Nodo1 and Nodo2 share _ListofNodo, and
                // SolaioSx and SolaioDx share _ListofSolaio.
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection((ICollection)csiEdificio._ListofPiani);
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection((ICollection)Edifici._ListofTipoMuro);
                if (context.PropertyDescriptor.Name.Equals("AllineamentoAsse"))
                    return new TypeConverter.StandardValuesCollection((ICollection)lists._ListofTipoAllineamentoLinea);
                if (context.PropertyDescriptor.Name.Equals("Nodo1"))
                    return new TypeConverter.StandardValuesCollection((ICollection)csiMuro._ListofNodo);
                if (context.PropertyDescriptor.Name.Equals("Nodo2"))
                    return new TypeConverter.StandardValuesCollection((ICollection)csiMuro._ListofNodo);
                if (context.PropertyDescriptor.Name.Equals("SolaioSx"))
                    return new TypeConverter.StandardValuesCollection((ICollection)csiMuro._ListofSolaio);
                if (context.PropertyDescriptor.Name.Equals("SolaioDx"))
                    return new TypeConverter.StandardValuesCollection((ICollection)csiMuro._ListofSolaio);
                return context.PropertyDescriptor.Name.Equals("SismoResistente") ? new TypeConverter.StandardValuesCollection((ICollection)csiMuro._ListofSismoResistente) : (TypeConverter.StandardValuesCollection)null;
            }
        }
    }
}
