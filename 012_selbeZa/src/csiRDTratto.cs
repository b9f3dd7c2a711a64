using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Class implementing the conduit for the open channel network
    /// </summary>
    public class csiRDTratto : csiObject, ICsiPolyline, ICsiSezIdr
    {
        /*
         * Class for hold of a water conduit object between nodes
         */
        static csiRDRete rete;      // object that refers to the main network
        /// <summary>
        /// Cached vertex array. It stays null until a load or a save assigns it, and many getters
        /// load it lazily on first use.
        /// </summary>
        point3D[] coords;           // array with the coordinates

        // categories names for the datagrid properties
        const string catGenerale = "A) Generale";            // general feature
        /// <summary>
        /// The letter prefixes order the categories, because the property grid sorts them
        /// alphabetically: A, B, C, D, K, R.
        /// </summary>
        const string catPosizione = "B) Posizione";          // position feature
        const string catGeometria = "C) Geometria";            // geometry feature
        const string catScarico = "K) Scarico";            // discharge feature
        const string catCaratteristiche = "D) Caratteristiche";        // features
        const string catRisultati = "R) Risultati";            // results

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="component"></param>
        public csiRDTratto(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="component"></param>
        public csiRDTratto(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="component"></param>
        public csiRDTratto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Only this constructor runs init. The others leave style lists and defaults for the
            // caller.
            if (bInit) init();
        }

        /// <summary>
        /// Set default values for all the properties exposed
        /// </summary>
        public override void setDefault()
        {
            // The base defaults go first, so the fields below override them.
            base.setDefault();

            // The next free name for this object type in the "Nome" column, which keeps names
            // unique on creation.
            Nome = component.getNextName(this.csiType(), "Nome", "");
            Lunghezza = 100;
            Forma = SWMM._ListofShapesRD[0];
            Stile = "Tratto";
        }

        /// <summary>
        /// Initialize the object
        /// </summary>
        public override void init()
        {
            base.init();

            // list of configurable styles
            _ListofStili = component.fillStringList(_ListofStili, csiSchemaModel.csiStile, "Nome", "Elemento", objectName(), true);
            // move the style to a exsisting one, if necessary
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", "Tratto");

            // set default scabrezza if necessary
            if (Scabrezza == 0) Scabrezza = 100;
            // A section height of zero would make the fill percentage divide by zero, so 0.4 is
            // used.
            if (Altezza == 0) Altezza = 0.4d;
            // The network reference is static, so the first conduit initialised sets it for all
            // conduits.
            if (rete == null) rete = (csiRDRete)component.getMainObject();

            // Reading Pendenza here also stores the recomputed slope. When it comes out as zero,
            // both ends take their elevations from the nodes. A missing node gives 0, see
            // getElevation.
            if (Pendenza == 0)
            {
                Qini = this.getElevation(Origine);
                Qend = this.getElevation(Recapito);
            }
        }

        /// <summary>
        /// Returns the category of the object (RDTratto)
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "RDTratto";
        }

        /// <summary>
        /// Returns the full name for list of the objects (Conduits)
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "Tratti";
        }

        /// <summary>
        /// Returns the type of the object (csiRDTratto)
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiSchemaModel.csiRDTratto;
        }

        /// <summary>
        /// Returns the type of the parent of this object (the elements of the network)
        /// </summary>
        /// <returns></returns>
        public override int csiParent()
        {
            return (int)csiSchemaModel.csiRDRete;
        }

        /// <summary>
        /// Returns the array with the name of the field in the data table that refers to the parent
        /// </summary>
        /// <returns></returns>
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        /// <summary>
        /// Returns the icon of the object
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1020;
        }

        /// <summary>
        /// Returns the name of the object
        /// </summary>
        /// <returns></returns>
        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// Returns the field containing the name
        /// </summary>
        /// <returns></returns>
        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Returns the tooltip for draw mode (mouse over label in the 2D view)
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode mode)
        {
            // Refreshes the shared network reference before its flow unit is read below.
            rete = getRete();
            string str = "Tratto." + Nome + " (" + Origine + "-" + Recapito + ")";

            // extended label with the tags here
            if (mode.tags != "") str += " " + mode.tags;

            str += "\nLunghezza:" + Lunghezza.ToString("0.##") + " m";
            str += "\nPendenza:" + Pendenza.ToString("0.##") + " %";
            str += "\n" + Forma + ": Altezza=" + Altezza.ToString("0.##") + " m";
            // Only these shapes have a width, and only they show it.
            if (ExtStrings.existsString(Forma, "Rettangolare;Trapezia;Scatolare")) str += "\n" + Forma + ": Larghezza=" + Larghezza.ToString("0.##") + " m";

            // Results are shown on the water-line tooltip or in plan view, and only when there is
            // flow.
            if ((mode.tags == "tirante" || mode.drawmode == 0) && ResQ > 0)
            {
                if ((component as csiRetiDeflusso).IsSimulation())
                    str += "\n[" + component.actualSimul.ToString("HH:mm") + "] ";
                else
                    str += "\n";
                str += "Q:" + ResQ.ToString("0.###") + " " + rete.UdmQ + " V:" + ResV.ToString("0.##") + " m/s h:" + Resh.ToString("0.##") + " m";
                str += "\nRiempimento:" + ResRiemp.ToString("0.##");
            }
            return str;
        }

        /// <summary>
        /// Returns the array with the name of the properties to be removed from datagrid property form
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> listb = new System.Collections.Generic.List<string>(base.getHideProperties());
            // The simulation time field is only meaningful during a simulation.
            bool b = (component as csiRetiDeflusso).IsSimulation();
            if (b == false)
            {
                listb.Add("TempoSimul");
            }

            // hide specific properties
            if (Tipo != "scarico") listb.AddRange(new string[] { "C1", "C2", "FlapGate" });

            // Section fields are edited only for generic conduits. Pumps, throttles, weirs and
            // outlets hide them.
            if (Tipo != "generico")
                listb.AddRange(new string[] { "Forma", "Altezza", "Scabrezza", "Pendenza", "Qend" });
            else
            {
                // These shapes are defined by height alone.
                if (ExtStrings.existsString(Forma, "Circolare;Ovoidale;Svizzera"))
                    listb.Add("Larghezza");
                // Side slope only applies to trapezoidal sections.
                if (Forma != "Trapezia") listb.Add("PendSponde");
            }

            return listb.ToArray(); ;
        }

        public sezIdr createSez()
        {
            sezIdr.TipoFormulaPL pl = (component.getMainObject() as csiRDRete).getTipoFormula();
            switch (Forma)
            {
                // Every section is built with the network's formula type and this conduit's
                // roughness.
                case "Circolare": return new sezCirc("X", Altezza, pl, Scabrezza);
                case "Ovoidale": return new sezOvoid("X", Altezza, pl, Scabrezza);
                case "Svizzera": return new sezSwiss("X", Altezza, pl, Scabrezza);
                case "Rettangolare": return new sezRett("X", Larghezza, Altezza, 0, pl, Scabrezza);
                case "Trapezia": return new sezTrap("X", Larghezza, Altezza, PendSponde, pl, Scabrezza);
                // The box section gets the roughness twice, once for each of its two roughness
                // inputs.
                case "Scatolare": return new sezScat("X", 0, Larghezza, Altezza, 0, 0, pl, Scabrezza, Scabrezza);
                // A shape outside the list gives null, and recalc then leaves Qmax unchanged.
                default: return null;
            }
        }

        /// <summary>
        /// Called after a change to the specified property and performs the necessary calculations
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            rete = getRete();
            
            // Only changes to the section, the roughness or activation recompute the capacity.
            if (ExtStrings.existsString(name, "@activate;Forma;Altezza;Larghezza;PendSponde;Scabrezza"))
            {

                sezIdr sez = createSez();
                // Capacity is full-section flow at the slope as a fraction, so 0.5 % becomes
                // 0.005, scaled by the network's flow factor.
                if (sez != null && rete != null)
                    setVar("Qmax", sez.getQuMax(Pendenza / 100) * rete.getkQ());
            }
            return true;
        }

        /// <summary>
        /// Returns the action of XAML drop menu
        /// </summary>
        /// <returns></returns>
        public override string getNewObjectName()
        {
            return "Crea tratto";
        }

        /// <summary>
        /// Returns the list of action of XAML drop menu
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override string[] getNewObjectList(int drawmode)
        {
            // The special conduit types are offered only in simulation mode. Otherwise no list is
            // returned.
            if ((component as csiRetiDeflusso).IsSimulation())
                return new string[] { "Crea tratto con pompa", "Crea tratto con strozzatura", "Crea tratto con stramazzo", "Crea tratto di scarico" };
            else
                return null;
        }

        /// <summary>
        /// Load coordinates of the object
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override point3D[] loadCoords(int drawmode)
        {
            string[] coordinate;
            string sCoords = null;
            if (drawmode == 0 || drawmode == 3)     // cad mode normal and data edit
                sCoords = getVarS("Coordinate");
            else if (drawmode == 10)                // gis mode
                sCoords = getVarS("CoordinateLatLng");
            // With no stored string, or a drawmode other than 0, 3 or 10, the cached array is
            // returned unchanged. It may be null.
            if (sCoords == null || sCoords.Equals("")) return coords;   // return created from constructor

            coordinate = sCoords.Split(';');
            // Coordinates are flat x;y;z triplets, and fewer than six values cannot make two
            // points. Example: "0;0;0;1000;1000;0" gives (0,0,0) and (1000,1000,0).
            if (coordinate.Length < 6) return null;

            // Every successful load replaces the cached coords field. Callers that read coords
            // after loadCoords rely on this.
            coords = new point3D[coordinate.Length / 3];
            for (int i = 1, j = 1; i <= coordinate.Length; i += 3, j++)
            {
                // Values are parsed with the component culture and rounded to six decimals, so a
                // reload can differ slightly from what was saved.
                double t = Convert.ToDouble(coordinate[i - 1], component.csiCulture);
                double u = Convert.ToDouble(coordinate[i], component.csiCulture);
                double v = Convert.ToDouble(coordinate[i + 1], component.csiCulture);
                coords[j - 1] = new point3D(Math.Round(t, 6), Math.Round(u, 6), Math.Round(v, 6));
            }
            return coords;
        }

        /// <summary>
        /// Save coordinates of the object
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="coords"></param>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Without a data row there is nowhere to store the string, so nothing is written.
            if (row == null) return;

            String sCoordinate = "";
            // Writes the same flat x;y;z triplet layout that loadCoords reads.
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) sCoordinate += ";";
                sCoordinate += coords[i - 1].x + ";" + coords[i - 1].y + ";" + coords[i - 1].z;
            }

            // Only modes 0 and 10 persist. Any other drawmode leaves the stored coordinates as
            // they were.
            if (drawmode == 0)      // cad mode normal and data edit
                setVar("Coordinate", sCoordinate);
            else if (drawmode == 10)                // gis mode
                setVar("CoordinateLatLng", sCoordinate);
        }

        /// <summary>
        /// Returns the value of the label for the vertex of the line, this is an index value cfr. CAD
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            csiObject csiParent = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(csiParent);
            // Looks for a vertex within 5 units in x and in y, using coordinates relative to the
            // drawing reference.
            int index = getIndexVertex(coords, x - rif.x, y - rif.y, 5.0);
            // Index 0 means no vertex was hit, so no label is shown.
            if (index > 0) return index.ToString();
            else return "";
        }

        /// <summary>
        /// Copies the properties and the coordinates from another conduit
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiRDTratto rdt = (csiRDTratto)csiObj;
            setVar("X", rdt.X);
            setVar("Y", rdt.Y);
            setVar("Z", rdt.Z);
            // Copying the geometry also reloads the source's cache, then saves the points into
            // this conduit.
            coords = rdt.loadCoords(0);

            if (!Object.Equals(coords, null))
                saveCoords(0, coords);
            else
            {
                // The default line is written between syncronize(false) and syncronize(true), in
                // the same way as moveLocation.
                syncronize(false);
                // A source with no geometry gives a default diagonal line, so the copy can always
                // be drawn.
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords(0);
                syncronize(true);
            }
        }

        /// <summary>
        /// Returns the type of geometry: area, linear or punctual
        /// </summary>
        /// <returns></returns>
        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }

        /// <summary>
        /// Verifica coerenza dei dati inseriti
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // verify not already inserted
            if (mode == checkMode.insert &&
                component.getDataCount(this.csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente");

            // Duplicates are checked only on insert, but an empty name is rejected in every mode.
            if (Nome.Equals("")) return csiCheck.getFalse("Nome mancante");

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Restituisce la stringa da visualizzare nel dataGrid (visualizza solo funzione di ricerca)
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Origine") || varname.Equals("Recapito"))
            {
                // Origine and Recapito are chosen from a node picker. Cancelling keeps the current
                // value.
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo", (int)csiSchemaModel.csiRDNodo, "", true);
                if (obj != null)
                    return obj.getVarS("Nome");
                else
                    return value;
            }
            return base.find(sender, varname, value);
        }

        /// <summary>
        /// Array with specific properties for theming (check that the colors of the theming match the Stili sheet in the database)
        /// </summary>
        /// <returns></returns>
        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "Altezza", "Lunghezza", "Larghezza", "Qmax", "ResQ", "ResV", "Resh", "ResRiemp" };
        }

        /// <summary>
        /// Elenco delle proprietà da imvolgere nella richiesta di tabella configurazione
        /// </summary>
        /// <returns></returns>
        public override string[] getConfigurationParametersForModify()
        {
            return (new string[] { "Altezza", "Larghezza" });
        }

        /// <summary>
        /// Elenco delle proprietà da considerare nel confronto tra modelli
        /// </summary>
        /// <returns></returns>
        public override string[] getConfigurationParametersForCompare()
        {
            return (new string[] { "ResQ" });
        }

        /// <summary>
        /// Sets the coordinates of an element arranged along a linear element (type conduit, pipe, etc ..)
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            double prec = 1.0d;         // one meters away
            // This reference has a zero offset, so the given points are stored as they are. The Z
            // input is not used.
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);

            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);

            saveCoords(mode.drawmode, coords);
            if (mode.drawmode == 0)
            {
                if (isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, coords);
            }
            else if (mode.drawmode == 10)
                csiGeoreferenziazione.updateObjByGIS(component, this, coords);

            // search for the nodes
            if (coords != null && coords.Length >= 2)
            {
                // Reloads from the CAD column so that the node search below runs on CAD
                // coordinates, even when the input arrived in GIS mode.
                coords = loadCoords(0);

                csiObject startvertex = null;
                // A node counts as the start when it lies within prec of the first vertex after
                // toScale(0.01, 1). Without a match the current Origine stays.
                startvertex = csiRDNodo.find(component, (int)csiSchemaModel.csiRDNodo, coords[0].toScale(0.01, 1), prec);
                if (startvertex != null)
                    Origine = startvertex.getVarS("Nome");
                // The last vertex is indexed with X.Length, so the reloaded array is expected to
                // hold as many points as the input.
                startvertex = csiRDNodo.find(component, (int)csiSchemaModel.csiRDNodo, coords[X.Length - 1].toScale(0.01, 1), prec);
                if (startvertex != null)
                    Recapito = startvertex.getVarS("Nome");
            }

            csiRDRete rdRete = (csiRDRete)component.getObject(csiSchemaModel.csiRDRete, 1);
            // Lunghezza follows the drawn polyline only when the network enables automatic length.
            if (rdRete != null && rdRete.LungCalcAutom) Lunghezza = geometry.calcLenPolilinea(loadCoords(0));
            return true;
        }

        /// <summary>
        /// Sets the coordinates of an element arranged along a linear element (type conduit, pipe, etc ..)
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiRifInfo rif = getRif();
            if (mode.drawmode == 0 || mode.drawmode == 10)          // Cad mode and GIS
            {
                // The old geometry is read before it is overwritten. It is used to detect which
                // end has moved.
                point3D[] old_coords = loadCoords(mode.drawmode);

                coords = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);
                saveCoords(mode.drawmode, coords);

                // A node is dragged along only when the vertex count is unchanged and the first
                // point really moved. Adding or removing vertices never moves a node.
                if (old_coords != null && X.Length == old_coords.Length &&
                    (X[0] != old_coords[0].x || Y[0] != old_coords[0].y))
                {
                    csiRDNodo ndOrigine = csiRDNodo.find(component, Origine);
                    if (ndOrigine != null)
                    {
                        ndOrigine.X = X[0];
                        ndOrigine.Y = Y[0];
                        ndOrigine.redraw();
                        ndOrigine.updateLink(mode);
                    }
                }

                // The same rule applies to the last vertex. The delivery node is looked up through
                // csiRPNodo.
                if (old_coords != null && X.Length == old_coords.Length &&
                    (X[X.Length - 1] != old_coords[X.Length - 1].x || Y[X.Length - 1] != old_coords[X.Length - 1].y))
                {
                    csiRPNodo ndRecapito = csiRPNodo.find(component, Recapito);
                    if (ndRecapito != null)
                    {
                        ndRecapito.X = X[X.Length - 1];
                        ndRecapito.Y = Y[X.Length - 1];
                        ndRecapito.redraw();
                        ndRecapito.updateLink(mode);
                    }
                }

                if (mode.drawmode == 0)
                {
                    if (isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                }
                else if (mode.drawmode == 10)
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);

                csiRDRete rdRete = (csiRDRete)component.getObject(csiSchemaModel.csiRDRete, 1);
                if (rdRete != null && rdRete.LungCalcAutom) Lunghezza = geometry.calcLenPolilinea(loadCoords(0));

                // No stored geometry before this call means a newly drawn conduit. Its ends are
                // then linked by proximity to existing nodes instead of moving them.
                if (old_coords == null)
                {
                    double prec = 1.0d;         // one meters away

                    coords = loadCoords(0);

                    if (coords != null && coords.Length >= 2)
                    {
                        int n = coords.Length;
                        // This proximity search uses the stored coordinates without the 0.01
                        // scaling used in the other overload.
                        csiRDNodo startvertex = csiRDNodo.find(component, (int)csiSchemaModel.csiRDNodo, new point3D(coords[0].x, coords[0].y), prec);
                        if (startvertex != null)
                            Origine = startvertex.Nome;
                        csiRDNodo endvertex = csiRDNodo.find(component, (int)csiSchemaModel.csiRDNodo, new point3D(coords[n - 1].x, coords[n - 1].y), prec);
                        if (endvertex != null)
                            Recapito = endvertex.Nome;
                    }
                    this.redraw();
                }
            }
            return true;
        }

        /// <summary>
        /// Apre la maschera per modificare da puntatore il tratto 
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 16;
            cmd.target = req.view;
            // The new conduit is prepared with a fresh row and defaults before the draw command
            // takes over.
            cmd.csiObj = component.getObject(this.csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = this.csiType();

            // The query text picks the initial Tipo. Anything unrecognised gives a generic
            // conduit.
            if (req != null && req.query.Contains("pompa"))
                cmd.csiObj.setVar("Tipo", "con pompa");
            else if (req != null && req.query.Contains("orifizio"))
                cmd.csiObj.setVar("Tipo", "con orifizio");
            else if (req != null && req.query.Contains("sfioratore"))
                cmd.csiObj.setVar("Tipo", "con sfioratore");
            else if (req != null && req.query.Contains("scarico"))
                cmd.csiObj.setVar("Tipo", "scarico");
            else
                cmd.csiObj.setVar("Tipo", "generico");

            cmd.component = component;

            // A non-null result from switchCommand makes this return false.
            if (component.switchCommand(req.view, cmd) != null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Sets the conduit as a straight line between two points
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        public void setLine(point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Sposta l'origine di disegno del punto indicato
        /// </summary>
        /// <param name="pto"></param>
        public virtual void changePuntoBase(point3D pto)
        {
            // The base point moves by adding the offset through the X, Y and Z setters, so every
            // vertex shifts with it.
            X += pto.x;
            Y += pto.y;
            Z += pto.z;
        }

        /// <summary>
        /// Move the general location
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Moving goes through the X and Y setters, so each of them translates and saves the
            // whole polyline.
            syncronize(false);
            X += dx;
            Y += dy;
            syncronize(true);
        }

        /// <summary>
        /// Moves the vertices from by dx and dy (for mode point 0)
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return;

            // The index is 1-based.
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;

            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Remove a vertex from the list of the line coordinates
        /// </summary>
        /// <param name="index"></param>
        public virtual void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (Object.Equals(coords, null)) return;

            coords = Polygon.removeVertex(coords, index);
            // The vertex list is passed through trasform2Standard after the removal.
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Inserts a vertex in the passed position (x and y are absolute)
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return;

            csiRifInfo rif = getRif();
            // x and y come in absolute, so the drawing reference is subtracted to match the stored
            // relative vertices.
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);

            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Insert a vertex at the specified index relative to the current coordinate points
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return;
            // Indexes outside 1..count are ignored. The new point is offset from the existing
            // vertex at that index.
            if (index < 1 || index > coords.Length) return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Invert direction of coordinates (from to end to and to start to end)
        /// </summary>
        public virtual void invertVertex()
        {
            coords = loadCoords(0);
            if (Object.Equals(coords, null)) return;
            // Only the geometry is reversed. Origine and Recapito keep their values.
            Array.Reverse(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Sets the starting vertex of the geometry
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index"></param>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return;

            List<point3D> listfinale = new List<point3D>();
            // Rotates the list so that vertex index comes first. Example: index 3 on [A,B,C,D]
            // gives [C,D,A,B], and index 1 keeps the order.
            for (int i = index; i <= coords.Length; i++)
                listfinale.Add(new point3D(coords[i - 1]));

            for (int i = 1; i < index; i++)
                listfinale.Add(new point3D(coords[i - 1]));

            saveCoords(mode.drawmode, listfinale.ToArray());
        }

        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        /// <summary>
        /// Ritorna l'oggetto nodo di origine dato il suo codice nome
        /// </summary>
        /// <returns></returns>
        public csiObject getNode1()
        {
            return component.getObject(csiSchemaModel.csiRDNodo, "Nome", Origine);
        }

        /// <summary>
        /// Ritorna l'oggetto nodo di recapito dato il suo codice nome
        /// </summary>
        /// <returns></returns>
        public csiObject getNode2()
        {
            return component.getObject(csiSchemaModel.csiRDNodo, "Nome", Recapito);
        }

        /// <summary>
        /// Ritorna il dizionario di chiavi di azioni da proporre sulle righe della tabella o in alcuni viste
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // Titles are dictionary keys, so a base command with the same title would make Add
            // throw.
            if (cmds == null) cmds = new Dictionary<string, csiActionCommand>();

            // Object permanent dialog for the modification
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_modifica;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            // Object permanent dialog for the modification
            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_extended;
            cmd.cmd_cad = (int)cmdType.cmd_modifica;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            cmds.Add(cmd.title, cmd);

            // locate the conduit
            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_extended;
            cmd.cmd_cad = (int)cmdType.cmd_cad_draw;
            cmd.mode = (int)csiCad2DMode.cbsDrawMode;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.title = "Localizza";
            cmd.icon = 320;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            // When the 2D view is disabled, the polyline editing commands are not added. That
            // changes cmds.Count for the commands below.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)cmdType.cmd_extended;
                cmd.cmd_cad = (int)cmdType.cmd_cad_edtpol;
                cmd.action = (int)csiCad2DAct.dntModify;
                cmd.bMultipleAction = false;
                cmd.ot_type = this.csiType();
                cmd.objID = ID;
                cmd.title = "Modifica forma da polilinea";
                cmds.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = (int)cmdType.cmd_vertex_add;
                cmd.ot_type = this.csiType();
                cmd.objID = ID;
                cmd.title = "Aumenta vertici";
                cmd.bRefreshView = false;
                cmds.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = (int)cmdType.cmd_vertex_invert;
                cmd.bRefreshView = false;
                cmd.ot_type = this.csiType();
                cmd.objID = ID;
                cmd.title = "Inverti direzione";
                cmd.bRefreshView = false;
                cmds.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)cmdType.cmd_extended;
                cmd.cmd_cad = (int)cmdType.cmd_cad_partition;
                // The action number comes from the current count, so it depends on the commands
                // added before it.
                cmd.action = cmds.Count + 1;
                cmd.ot_type = this.csiType();
                cmd.objID = ID;
                cmd.title = "Dividi";
                cmds.Add(cmd.title, cmd);
            }

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_dialog_form;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.icon = 264;
            cmd.title = "Modifica da coordinate";
            cmd.scala = 100;
            cmd.scala2 = 1;
            cmd.text = "metri";
            cmd.bMultipleAction = false;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = (int)cmdType.cmd_vertex_show;
            cmd.icon = 264;
            cmd.bMultipleAction = false;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.title = "Visualizza coordinate";
            cmd.bRefreshView = false;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_showlist;
            cmd.bRO = true;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.mode = 0;
            cmd.title = "Tutti i tratti";
            cmd.menu_group = "Tabelle";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.filter = "";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_showlist;
            cmd.bRO = true;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.mode = 1;
            cmd.title = "Tratti generici";
            cmd.menu_group = "Tabelle";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.filter = "Tipo='generico'";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_showlist;
            cmd.bRO = true;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.mode = 2;
            cmd.title = "Tratti con pompa";
            cmd.menu_group = "Tabelle";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.filter = "Tipo='con pompa'";
            cmds.Add(cmd.title, cmd);

            // Disegna profilo
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // IDs built from cmds.Count depend on insertion order and on the View2D setting.
            // ExecuteAction therefore maps the action back to a title through getCommands.
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 328;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.title = "Disegna profilo";
            cmd.bMultipleAction = false;
            cmd.bGISView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 169;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.title = "Sposta su";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 170;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.title = "Sposta giù";
            cmds.Add(cmd.title, cmd);


            if ((component as csiRetiDeflusso).IsSimulation())
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)cmdType.cmd_chartdata;
                cmd.ot_type = this.csiType();
                cmd.objID = ID;
                cmd.title = "Grafico";
                cmd.icon = 250;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataListView = true;
                cmd.bGISView = true;
                cmds.Add(cmd.title, cmd);
            }

            return cmds;
        }

        /// <summary>
        /// Esegue comando di menu
        /// </summary>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Commands are rebuilt here, so the count-based IDs match those handed out for this
            // same configuration.
            string key = component.getCommandKey(this.getCommands(), action);

            if (key.Equals("Disegna profilo"))
            {
                // verifica se c'é già un profilo con lo stesso nome del tratto
                string profName = "_tratto" + Nome;
                // There is one profile per conduit, named "_tratto" plus the conduit name.
                csiProfilo profilo = (csiProfilo)component.getObject((int)csiSchemaModel.csiProfilo, "Nome", profName);

                if (profilo != null)
                {
                    // A profile with this name is reused only when its first element is this
                    // conduit. Otherwise it is deleted and rebuilt.
                    if (profilo.Elementi == null || profilo.Elementi[0] == null || profilo.Elementi[0].objID != ID)
                    {
                        // cancello profilo (generava errore qualora il profilo fosse riferito ad un altro tratto)
                        component.removeObject((int)csiSchemaModel.csiProfilo, profilo.ID);       // nome uguale connesso a tratto diverso
                        profilo = null;
                    }
                }

                if (profilo == null)
                {
                    profilo = new csiProfilo(component);
                    profilo.createDataRow();
                    profilo.setDefault();
                    profilo.Nome = profName;
                    profilo.Tipo = (int)csiProfilo.targetType.Linea;        // mode mode metodo linea
                    // The new profile's elements are set from this conduit's link.
                    profilo.setElements(getLink());
                    profilo.Descrizione = "Profilo " + profilo.Nome;
                    component.addNewObject(profilo);
                }

                // apre popup di definizione tratto e la passa al command
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)cmdType.cmd_profile;
                cmd.ot_type = profilo.csiType();
                cmd.objID = profilo.ID;
                cmd.drawmode = 2;               // attiva mode modifica verticale
                component.switchCommand(cmd);

                return true;
            }

            if (key.Equals("Dividi"))
            {
                // A split needs at least three vertices, so that an interior vertex can end the
                // first part and start the second.
                if (getNumVertex() < 3)
                {
                    // bloco comando
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }

                if (!param3.Equals(""))
                {
                    // divido elemento
                    string[] point = param3.Split(';');
                    if (point.Length == 2)
                    {
                        // Picks the vertex closest to the clicked point. Index 0 only comes back
                        // when there are no coordinates.
                        int vertex = getNearestVertex(coords, Convert.ToDouble(point[0]), Convert.ToDouble(point[1]));
                        if (vertex > 0)
                        {
                            splitByVertex((sender as IEdsCADView).getCsiDrawMode(), vertex);
                            return true;
                        }
                    }
                    return true;
                }
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }

            // Move
            if (key.Equals("Sposta su"))
            {
                // Both ends move by the same 0.5, so the slope is unchanged. Example: 10/9.5
                // becomes 10.5/10.
                Qini += 0.5;
                Qend += 0.5;
                redraw((sender as IEdsCADView).getCsiDrawMode());
                return true;
            }
            if (key.Equals("Sposta giù"))
            {
                Qini -= 0.5;
                Qend -= 0.5;
                redraw((sender as IEdsCADView).getCsiDrawMode());
                return true;
            }

            if (action == (int)cmdType.cmd_reset)       // avvisa la finestra della griglia che l'oggetto è stato cancellato (chiusura di finestra di autolocate)
                return false;

            if (action == (int)cmdType.cmd_lnkUpdate)
            {
                // param3 is stored as the raw coordinate string, in the same triplet layout that
                // loadCoords parses.
                setVar("Coordinate", param3);
                return true;
            }

            if (action == (int)cmdType.cmd_vertex_add)
            {
                this.expandVertex();
                csiActionCommand.Redraw(component, sender, this.csiType(), ID, false);
                return true;
            }

            if (action == (int)cmdType.cmd_vertex_invert)
            {
                this.invertVertex();
                csiActionCommand.Redraw(component, sender, this.csiType(), ID, false);
                return true;
            }

            if (action == (int)cmdType.cmd_vertex_show)
            {
                // Existing vertex rows are cleared first, so makeVertex does not add a second set.
                component.clearData(getTypeVertex());
                makeVertex();
                showVertex();
                return true;
            }


            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)cmdType.cmd_showlist)
            {
                // Mode 0 lists all conduits with basic columns and mode 1 adds the generic section
                // and result columns. Other modes set no columns.
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipo;Origine;Recapito";
                else if (ac.mode == 1)
                    ac.columns = "Nome;Tipo;Origine;Recapito;Pendenza;Forma;Altezza;Qmax;resQ;resV;resh";
            }
            return ac;
        }

        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (title != null)
            {
                // Vertical moves only make sense in the profile view, so they are disabled in
                // plan.
                if (mode.drawmode == 0)
                {
                    if (title.Equals("Sposta su")) return false;
                    if (title.Equals("Sposta giù")) return false;
                }
                else if (mode.drawmode == 2)
                {
                    // In the profile view the profile is already shown, so that command is
                    // disabled.
                    if (title.Equals("Disegna profilo")) return false;
                }
            }
            return true;
        }

        public static csiRDTratto add(csiComponent component, string Nome, string Origine, string Recapito, List<point3D> vertices)
        {
            csiRDTratto t = new csiRDTratto(component);
            t.createDataRow();
            t.setDefault();

            t.Nome = Nome;
            t.Origine = Origine;
            t.Recapito = Recapito;
            t.Stile = "Tratto";

            // Coordinates are saved before the object is registered, so it is added with its
            // geometry.
            t.saveCoords(0, vertices.ToArray());

            component.addNewObject(t);

            return t;
        }

        /// <summary>
        /// Returns the 2D shape for drawing or feature
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            bool bFreccia = false;
            double scalaFreccia = 0;
            csiColor colore = csiColor.byLayer;

            csiShape2D shape = new csiShape2D(this);
            shape.setLink(this.csiType(), ID);
            shape.setTooltip(getTooltip(mode));

            // override property to stile (style)
            csiStile stl = component.getStile(Stile);
            // The style applies only when it was defined for this element type. Otherwise the
            // colour follows the layer and no arrow is drawn.
            if (stl != null && stl.Elemento != null && stl.Elemento.Equals(this.objectName()))
            {
                colore = stl.ColoreLineaPianta;
                bFreccia = stl.FrecciaPianta;
                scalaFreccia = stl.ScalaFrecciaPianta;
            }
            shape.color = colore;

            // Returns null when there are no coordinates, and draw then skips the shape.
            coords = loadCoords(mode.drawmode);
            if (coords != null)
            {
                point3D[] shape_coords = new point3D[coords.Length];
                for (int i = 1; i <= shape_coords.Length; i++)
                    shape_coords[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
                // Walks the copies in reverse so that shape_coords[0] is shifted last. Going
                // forward would zero the first point before the others subtract it, and they would
                // not move. Example: points (500,300) and (700,400) become (0,0) and (200,100).
                foreach (point3D pt in shape_coords.Reverse())
                {
                    pt.x -= shape_coords[0].x;
                    pt.y -= shape_coords[0].y;
                }

                shape.setPolyline("", csiColor.foreground, shape_coords, false, 0, "");

                // A pump conduit gets a circle of radius 2000 at half its length.
                if (Tipo == "pompa")
                {
                    double rad = 2000.0;
                    point3D pt = getPointByProg(getLunghezza() / 2.0, false);
                    if (pt != null) shape.addCircle(pt.x * 100, pt.y * 100, rad, PenStyle.solid, "", csiColor.blue);
                }

                // Moves the first-vertex-relative polyline back to its absolute place, using the
                // untouched cached first vertex.
                shape.translate(coords[0].x, coords[0].y);

                double[] geometry = csiRappresentazioneMultiLinea.calcGeometry(shape_coords);
                // The direction arrow is drawn only when the style enables it with a positive
                // scale.
                if (bFreccia && scalaFreccia > 0)
                    shape.addAuxiliaryBlock(geometry[1], geometry[2], "VDDIM_DEFAULT", scalaFreccia, scalaFreccia, geometry[3], getLayerName(mode));
            }
            else return null;

            return shape;
        }

        /// <summary>
        /// Draw the element using the shape 2D for the 2D editor (DISEGNO default)
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {
            // The parent supplies the drawing reference for plan and profile.
            csiObject csiParent = component.getDrawObject(mode.view);

            // verify layer is present (or create a new one)
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);

            // set new layer and save older
            string layer = mode.view.changeLayer(getLayerName(mode));

            // draw references
            component.drawReferences(mode, getLink());

            // Plan view draws the polyline shape and profile view draws the long section. The
            // layer is restored in both cases.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(csiParent);
                csiShape2D shape = getShape2D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.draw(mode.cadView());
            }

            else if (mode.drawmode == 2)
            {
                // profilo
                drawProfilo(mode, csiParent.getChildRif(this));
            }

            // returns the layer as before drawing
            mode.view.changeLayer(layer);
        }

        /// <summary>
        /// Disegna il profilo del tratto indicato
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            IEdsCADView cad = mode.cadView();
            csiObject csiParent = (csiObject)cad.getObjectDraw();
            csiProfilo.ViewOption opt = (csiProfilo.ViewOption)mode.viewObjectOptions;
            csiStile stl = component.getStile(Stile);
            double Qi, Qe, p, h, ht;
            // L is the stored Lunghezza, while the progressives come from the polyline. The invert
            // reaches Qend at the last vertex only when both lengths agree, as they do when
            // LungCalcAutom keeps Lunghezza in step.
            double L = Lunghezza;

            Qi = Qini;
            Qe = Qend;
            // The percent slope becomes a negative fraction. Pendenza is (Qini - Qend) / Lunghezza
            // * 100, so Qi + xV * p falls from Qini at xV = 0 to Qend at xV = Lunghezza. Example:
            // Qini 10, Qend 9, Lunghezza 100 gives p = -0.01, so the invert at xV 50 is 9.5.
            p = -Pendenza / 100;
            h = Altezza;
            ht = Resh;

            List<point3D> list = new List<point3D>();

            coords = loadCoords(0);
            // A reference angle of 180 draws the conduit from END to START, so the vertices are
            // walked from last to first.
            if (rif.alfa != 180)
                for (int i = 1; i <= coords.Length; i++)
                {
                    // xV è la progressiva procedendo da START A END
                    double xV = csiRappresentazioneMultiLinea.getProg(this, i, false);
                    // qtV è la quota corretta nel senso corrente di START A END
                    double qtV = Qi + xV * p;
                    list.Add(new point3D(rif.x + xV * rif.sc, rif.y + qtV * rif.sc2));
                }
            else
                // procedendo da END a START
                for (int i = coords.Length; i >= 1; i--)
                {
                    // xV è la progressiva procedendo da END A START
                    double xV = L - csiRappresentazioneMultiLinea.getProg(this, i, false);
                    // qtV è la quota corretta nel senso corrente di END A START
                    double qtV = Qe - xV * p;
                    list.Add(new point3D(rif.x + xV * rif.sc, rif.y + qtV * rif.sc2));
                }

            point3D[] coordProg = list.ToArray();

            // definisco le variabili e azzero il loro valore se non devono essere disegnate
            opt.bAsseProgetto = false;
            // These flags are forced on every call, so the stored profile options cannot hide the
            // crown, the bottom or the water line here. Only the axis is always off.
            opt.bCieloProgetto = true;
            opt.bFondoProgetto = true;
            opt.bh = true;

            csiColor oldColor = cad.getColor();
            if (opt.bFondoProgetto)
            {
                csiColor newColor = csiColor.red;

                // Tags are set before getTooltip so each polyline gets its own tooltip. Only
                // "tirante" makes the tooltip add the simulated flow line.
                mode.tags = "fondo";
                cad.setTooltip(getTooltip(mode));
                (cad as IEdsDrawView).setLink(csiType(), ID);
                cad.setColor(newColor);

                // comando per la polilinea di richiesta
                cad.polyline3DStart(csiColor.foreground, "VUOTO", coordProg.Length);
                foreach (point3D pt3D in coordProg)
                {
                    double t_y = pt3D.y;
                    cad.polyline3DAdd(pt3D.x, t_y, pt3D.z);
                }
                cad.polyline3DEnd(false);      // draws the polyline
            }

            if (opt.bCieloProgetto)
            {
                csiColor newColor = csiColor.red;

                mode.tags = "cielo";
                cad.setTooltip(getTooltip(mode));
                (cad as IEdsDrawView).setLink(csiType(), ID);
                cad.setColor(newColor);

                // comando per la polilinea di richiesta
                cad.polyline3DStart(csiColor.foreground, "VUOTO", coordProg.Length);
                foreach (point3D pt3D in coordProg)
                {
                    // The crown is the invert raised by the section height, scaled with the same
                    // vertical factor sc2 as the elevations.
                    double t_y = pt3D.y + h * rif.sc2;
                    cad.polyline3DAdd(pt3D.x, t_y, pt3D.z);
                }
                cad.polyline3DEnd(false);      // draws the polyline
            }

            if (opt.bh)
            {
                csiColor newColor = csiColor.acqua;

                mode.tags = "tirante";
                cad.setTooltip(getTooltip(mode));
                (cad as IEdsDrawView).setLink(csiType(), ID);
                cad.setColor(newColor);

                // comando per la polilinea di richiesta
                cad.polyline3DStart(csiColor.foreground, "VUOTO", coordProg.Length);
                foreach (point3D pt3D in coordProg)
                {
                    // The water line is the invert raised by Resh. This single value is used along
                    // the whole length.
                    double t_y = pt3D.y + ht * rif.sc2;
                    cad.polyline3DAdd(pt3D.x, t_y, pt3D.z);
                }
                cad.polyline3DEnd(false);      // draws the polyline
            }
            // Restores the view colour taken before the three polylines, so later drawing is not
            // left red or water-coloured.
            cad.setColor(oldColor);

            cad.setPenStyle(PenStyle.solid);
        }

        /// <summary>
        /// Return the list of input values for a chart
        /// </summary>
        /// <returns></returns>
        public override string[] getChartList()
        {
            return new string[] { "Portata", "Tirante", "Velocità", "Volume" };

        }

        /// <summary>
        /// Return data values for chart modality
        /// </summary>
        /// <returns></returns>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chart = null;
            if (mode.mode == 1) chart = component.getSimulChartData(mode, this, "ResQ");
            else if (mode.mode == 2) chart = component.getSimulChartData(mode, this, "Resh");
            else if (mode.mode == 3) chart = component.getSimulChartData(mode, this, "ResV");
            else if (mode.mode == 4) chart = component.getSimulChartData(mode, this, "ResVol");

            return chart;
        }

        /// <summary>
        /// Wrapper for main conduit object
        /// </summary>
        /// <returns></returns>
        private csiRDRete getRete()
        {
            return (csiRDRete)component.getMainObject();
        }

        /// <summary>
        /// Returns the entering flow for the connected node - This IS NOT the flow that 
        /// enters from the first vertex of the pipe
        /// </summary>
        /// <returns></returns>
        public virtual double getQe()
        {
            // This is the inflow of the origin node, and 0 when the node does not exist.
            csiObject ndStart = component.getObject(csiSchemaModel.csiRDNodo, "Nome", Origine);
            if (ndStart != null) return (ndStart as csiRDNodo).Qe;
            return 0;
        }

        /// <summary>
        /// Returns the original node or null
        /// </summary>
        /// <returns></returns>
        public csiRDNodo getOrigine()
        {
            csiObject ndStart = component.getObject(csiSchemaModel.csiRDNodo, "Nome", Origine);
            return ndStart as csiRDNodo;
        }

        /// <summary>
        /// Returns the final node or null
        /// </summary>
        /// <returns></returns>
        public csiRDNodo getRecapito()
        {
            csiObject ndEnd = component.getObject(csiSchemaModel.csiRDNodo, "Nome", Recapito);
            return ndEnd as csiRDNodo;
        }

        /// <summary>
        /// Returns the absolute elevation of the node identified with nodename
        /// for a RDNodo or RPNodo node
        /// </summary>
        /// <returns></returns>
        public double getElevation(string nodename)
        {
            csiRDNodo obj = csiRDNodo.find(component, nodename);
            if (obj != null)
            {
                // Only RDNodo objects give an elevation. Any other result, or no node, gives 0.
                if (obj.csiType() == (int)csiSchemaModel.csiRDNodo)
                {
                    // this is a node
                    return obj.Elevazione;
                }
            }
            return 0;
        }

        /// <summary>
        /// Ritorna vero nel caso in cui il applicativo sia un GIS e l'oggetto geo sia valido
        /// </summary>
        /// <returns></returns>
        public virtual bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }

        /// <summary>
        /// Return length v. Input units
        /// </summary>
        /// <returns></returns>
        public virtual double getLunghezza()
        {
            return getLunghezza(true);
        }

        /// <summary>
        /// Return length v. Input units
        /// </summary>
        /// <returns></returns>
        public virtual double getLunghezza(bool b3D)
        {
            double L = 0;
            // The cached coordinates are loaded only when absent.
            if (Object.Equals(coords, null)) coords = loadCoords(0);
            if (Object.Equals(coords, null)) return L;

            // Sums the segment lengths. Example: (0,0,0) to (3,4,0) gives 5. With b3D, a 12 rise
            // over that run gives 13.
            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    L += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    L += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
            return L;
        }

        /// <summary>
        /// Calcola progressiva e angolo localmente rispetto all'asta misurati con origine ad x0=y0=0
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public double[] calcGeometry(point3D[] points)
        {
            if (Object.Equals(points, null)) return null;

            double[] x = new double[points.Length];
            double[] y = new double[points.Length];

            for (int i = 1; i <= points.Length; i++)
            {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPolilinea(x, y);
        }

        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            if (Object.Equals(coords, null) || coords.Length == 0) return 0;
            // Returns the first 1-based vertex inside a square of half-side eps, and 0 when none
            // is found.
            for (int i = 1; i <= coords.Length; i++)
            {
                double d1 = Math.Abs(coords[i - 1].x - x);
                double d2 = Math.Abs(coords[i - 1].y - y);
                if (d1 <= eps && d2 <= eps)
                    return i;
            }
            return 0;
        }

        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            if (Object.Equals(coords, null) || coords.Length == 0) return 0;
            // vertice più vicino
            point3D clicked = new point3D(x, y, 0);
            // Ties keep the lower index. The result is 1-based.
            int indexVertex = 1;
            double dist = geometry.getDist(clicked, coords[0], true);
            for (int i = 2; i <= coords.Length; i++)
            {
                double ndist = geometry.getDist(clicked, coords[i - 1], true);
                if (ndist < dist)
                {
                    dist = ndist;
                    indexVertex = i;
                }
            }

            return indexVertex;
        }

        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal)
                return getNearestVertex(coords, x, y);

            csiObject csiParent = component.getDrawObject(mode.view);
            // Non-local points are made relative to the drawing reference before comparison.
            csiRifInfo rif = getRif(csiParent);
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }

        /// <summary>
        /// Ritorna la progressiva del punto più vicino rispetto all'asta
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bLocal"></param>
        /// <returns></returns>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double prog = 0;
            // vertice più vicino
            int iVertex = getNearestVertex(mode, loadCoords(mode.drawmode), x, y, bLocal);
            // 0 means no coordinates, and the progressive is then 0.
            if (iVertex == 0) return prog;

            // This relies on the coords field set by the loadCoords call just above.
            double d = geometry.getDist(x, y, coords[iVertex - 1].x, coords[iVertex - 1].y);
            double a = 0;
            if (iVertex == 1)
            {
                // verifico se angolo o estradosso geometria
                a = geometry.calcAngle(coords[iVertex - 1].x, coords[iVertex - 1].y, coords[iVertex].x, coords[iVertex].y);
                prog = getProg(iVertex, false) + d * Math.Cos(a);
            }
            else if (iVertex == getNumVertex())
            {
                // verifico se angolo o intradosso geometria
                a = geometry.calcAngle(coords[iVertex - 1].x, coords[iVertex - 1].y, coords[iVertex - 2].x, coords[iVertex - 2].y);
                prog = getProg(iVertex, false) + d * Math.Cos(a);
            }
            else
            {
                double d1 = geometry.getDist(x, y, coords[iVertex - 2].x, coords[iVertex - 2].y);
                double d2 = geometry.getDist(x, y, coords[iVertex].x, coords[iVertex].y);
                if (d2 < d1)
                    // selezionato prossimo vertice
                    a = geometry.calcAngle(coords[iVertex - 1].x, coords[iVertex - 1].y, coords[iVertex].x, coords[iVertex].y);
                else
                    // selezionato vertice precedente
                    a = geometry.calcAngle(coords[iVertex - 1].x, coords[iVertex - 1].y, coords[iVertex - 2].x, coords[iVertex - 2].y);
                prog = getProg(iVertex, false) + d * Math.Cos(a);
            }
            return prog;
        }

        public void splitByVertex(csiDrawMode mode, int i)
        {
            csiElement clone = (csiElement)this.clone();
            if (!Object.Equals(clone, null))
            {
                clone.setDefault();
                clone.copyFrom(this);

                // primo vertice del tratto
                clone.coords = loadCoords(mode.drawmode);
                List<point3D> pts = new List<point3D>();
                // The clone keeps vertices i..n and this conduit keeps 1..i, so vertex i ends both
                // parts. Example: 5 vertices and i = 3 give the clone [3,4,5] and this one
                // [1,2,3].
                for (int k = i; k <= clone.coords.Length; k++)
                    pts.Add(new point3D(clone.coords[k - 1]));
                clone.saveCoords(mode.drawmode, pts.ToArray());
                // The clone is added while this conduit still holds the full geometry. Only then
                // is this conduit cut down.
                component.addNewObject(clone);

                // secondo vertice del tratto
                pts.Clear();
                for (int k = 1; k <= i; k++)
                    pts.Add(new point3D(coords[k - 1]));
                saveCoords(mode.drawmode, pts.ToArray());
            }
        }

        public bool isStartVertex(double x, double y)
        {
            // A point counts as the start when both axes are within 0.01.
            double prec = 0.01;
            coords = loadCoords(0);
            if (Object.Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[0].x - x) > prec ||
                Math.Abs(coords[0].y - y) > prec) return false;
            return true;
        }

        public bool isEndVertex(double x, double y)
        {
            double prec = 0.01;
            coords = loadCoords(0);
            if (Object.Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > prec ||
                Math.Abs(coords[coords.Length - 1].y - y) > prec) return false;
            return true;
        }

        /// <summary>
        /// Ritorna l'orientamento verticale dell'i-esimo vertice dell'asta
        /// get = 0 -> calcola prima l'orientamento al vertice i-1, se non circolare, calcola quello al vertice i
        /// get = 1 -> calcola orientamento al vertice i-1
        /// get = 2 -> calcola orientamento al vertice i
        /// get = 3 -> calcola orientamento sulla retta passante per i-1 e i
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public double getRotZVertex(int i, int pos)
        {
            double a = 0;
            double b = 0;
            if (Object.Equals(coords, null)) coords = loadCoords(0);
            // The incoming angle a is set only when a vertex both precedes and follows i. The
            // outgoing angle b needs a following vertex. Angles are in degrees, so a segment from
            // (0,0) to (0,1) gives 90.
            if (i > 1 && coords.Length >= (i + 1))
                a = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
            if (i < coords.Length)
                b = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;

            if (pos == 0)
            {
                // An exact 0 also occurs for a segment pointing along +x, and that case falls
                // through to b.
                if (a != 0) return a;
                else if (b != 0) return b;
                else return 0;
            }
            else if (pos == 1) return a;
            else if (pos == 2) return b;
            else if (pos == 3) return b - a;
            return 0;
        }

        /// <summary>
        /// Returns the first vertex
        /// </summary>
        /// <returns></returns>
        public point3D getFirstVertex()
        {
            if (coords == null) coords = loadCoords(0);

            if (coords == null) return null;
            return coords[0];
        }

        /// <summary>
        /// Returns the last vertex
        /// </summary>
        /// <returns></returns>
        public point3D getLastVertex()
        {
            if (coords == null) coords = loadCoords(0);

            if (coords == null) return null;
            return coords[coords.Length - 1];
        }

        /// <summary>
        /// Ritorna il vertice i-esimo
        /// </summary>
        /// <returns></returns>
        public point3D getVertex(int i)
        {
            if (coords == null) coords = loadCoords(0);

            if (coords == null) return null;
            // The index is 1-based.
            return coords[i - 1];
        }

        /// <summary>
        /// Ritorna il numero di vertici relativi all'elemento
        /// </summary>
        /// <returns></returns>
        public int getNumVertex()
        {
            if (coords == null) coords = loadCoords(0);

            if (coords == null) return 0;
            return coords.Length;
        }

        /// <summary>
        /// Riceve notifica del cmd_vertex_add per aggiornare eventuali riferimenti in altri oggetti
        /// Chiamata prima di espandere i vertici
        /// Viene richiamata in cmd_vertex_add e implementata qualora necessario
        /// </summary>
        /// <param name="numVertexBefore"></param>
        public virtual void onExpandVertex(int numVertexBefore)
        {
        }

        /// <summary>
        /// Raffina numero di vertici aggiungandone uno in mezzeria di ogni tratto, 
        /// ereditando le caratteristiche del precedente per gli ultimi due
        /// </summary>
        public void expandVertex()
        {
            List<point3D> list = new List<point3D>();
            // prende coordinate attuali
            this.coords = loadCoords(0);

            // informa eventuali oggetti che converrà fare riferimento a quelle nuove delle quali
            // non si conoscono indici
            int oldcount = coords.Length;

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D a = coords[i - 1];
                    point3D b = coords[i];
                    // A midpoint goes between each pair, so n vertices become 2n-1. Example: 3
                    // become 5, with z averaged too.
                    point3D c = new point3D((a.x + b.x) / 2, (a.y + b.y) / 2, (a.z + b.z) / 2);
                    list.Add(a);
                    list.Add(c);
                }
                else
                    list.Add(coords[i - 1]);
            }

            // scrive le nuove a livello di database
            saveCoords(0, list.ToArray());

            // informa di aver concluso le mdioiche per la routine chiamante
            onExpandVertex(oldcount);
        }

        /// <summary>
        /// Calcolo della progressiva rispetto alla polilinea
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double L = 0;
            if (Object.Equals(coords, null)) this.coords = loadCoords(0);

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) L += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                // Gives the length along the polyline up to vertex v, which is 1-based. v = 1
                // gives 0, and v past the end gives the total.
                if (i == v) break;
            }
            return L;
        }

        /// <summary>
        /// Calcolo della progressiva rispetto alla polilinea
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            // This reads the coords field without loading it, so coordinates must already be
            // cached.
            double L = 0;

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) L += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                // Matches a vertex only when its progressive is within geometry.PREC. Otherwise it
                // returns 0.
                if (Math.Abs(prog - L) < geometry.PREC)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Restituisce il punto corrispondente alla progressiva indicata
        /// </summary>
        /// <param name="prog"></param>
        /// <param name="b3D"></param>
        /// <returns></returns>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double L = 0;

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) L += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                // Finds the first segment whose end passes prog and interpolates along it.
                // Example: (0,0)-(10,0) and prog 4 give (4,0).
                if (L - prog > 0)
                {
                    double l = prog - getProg(i - 1, b3D);
                    point3D pt = new point3D(0, 0);
                    double a = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
                    pt.x = coords[i - 2].x + l * Math.Cos(a);
                    pt.y = coords[i - 2].y + l * Math.Sin(a);
                    return pt;
                }
            }
            // A prog equal to or beyond the total length falls through to the first vertex. The z
            // of the result is 0.
            return new point3D(coords[0].x, coords[0].y, 0);
        }

        /// <summary>
        /// Ritorna tutti gli elementi che convergono in un punto indicato con
        /// una precisione indicata, eventualmente escludendo un elemento già da considerare tale
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="pt"></param>
        /// <param name="prec"></param>
        /// <returns></returns>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> lista = new List<string>();
            if (!Object.Equals(elements, null))
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement elem = (csiElement)elements[i - 1];
                    // The excluded element is skipped by name.
                    if (elem.Nome.Equals(excludeName)) continue;
                    elem.coords = elem.loadCoords(0);
                    // The start is tested first, so an element with both ends at pt is listed only
                    // as "I.".
                    if (elem.coords[0].Equal2D(pt, prec))
                        lista.Add("I." + elem.getName());
                    else if (elem.coords[elem.coords.Length - 1].Equal2D(pt, prec))
                        lista.Add("E." + elem.getName());
                }
            return lista.ToArray();
        }

        /// <summary>
        /// Codice di tipo del vertice
        /// </summary>
        /// <returns></returns>
        public virtual int getTypeVertex()
        {
            return (int)csiSchemaModel.csiVertice;
        }

        /// <summary>
        /// Crea tutti i vertici per l'elemento corrente
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = getRif();
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice vertice = new csiVertice(component);
                vertice.createDataRow();
                vertice.setDefault();
                vertice.Tipologia = component.getDefaultTipologia(vertice.csiType()).Nome;
                vertice.Link = getLink();
                // Vertices are named and positioned 1-based. X and Y are the absolute position
                // divided by 100.
                vertice.LinkPos = i.ToString();
                vertice.Nome = Nome + "." + i.ToString();
                vertice.X = (rif.x + coords[i - 1].x) / 100;
                vertice.Y = (rif.y + coords[i - 1].y) / 100;

                component.addNewObject(vertice);
            }
        }

        /// <summary>
        /// Mostra la lista dei vertici
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)cmdType.cmd_showlist;
            cmd.ot_type = getTypeVertex();
            cmd.title = "Vertici di " + this.objectGoodName() + "." + Nome;
            component.switchCommand(cmd);
        }

        /// <summary>
        /// Draws the vertices of the element
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="bOnlyInternal"></param>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int count = component.getDataCount(getTypeVertex());
            // With one vertex row or none there is nothing to draw.
            if (count <= 1) return;
            int start = 1;
            int end = count;
            // Internal-only skips the first and the last vertex row.
            if (bOnlyInternal) { start++; end--; }
            for (int i = start; i <= end; i++)
                ((csiVertice)component.getObject(getTypeVertex(), i)).draw(mode);
        }

        /// <summary>
        /// Returns the base point of the element (it's an offset from global datum)
        /// </summary>
        /// <returns></returns>
        public override point3D getBasePoint()
        {
            return new point3D(X, Y, Z);
        }

        /// <summary>
        /// Set the basepoint for the element
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            UpdateDraw = true;
        }

        /// <summary>
        /// Returns list of N, S, W, E coordinates
        /// </summary>
        /// <returns></returns>
        public double[] getBounds()
        {
            // The result is [min x, min y, max x, max y], with sentinels that any real point
            // replaces.
            double[] coord = new double[] { 1e10, 1e10, -1e10, -1e10 };

            coords = loadCoords(0);
            foreach (var pt in coords)
            {
                if (pt.x < coord[0]) coord[0] = pt.x;
                if (pt.x > coord[2]) coord[2] = pt.x;
                if (pt.y < coord[1]) coord[1] = pt.y;
                if (pt.y > coord[3]) coord[3] = pt.y;
            }
            return coord;
        }

        /// <summary>
        /// Set the basepoint for the element
        /// </summary>
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            UpdateDraw = true;
        }

        /// <summary>
        /// Parametri scabrezza
        /// </summary>
        /// <returns></returns>
        public double[] getScabParams()
        {
            double[] scab = new double[] { 70, Scabrezza, 100.0, 150.0 };   // Scabrezza (70-120) e scabrezza aggiuntiva (per sezioni miste)
            return scab;
        }

        /// <summary>
        /// Parametri sezione da suolo
        /// 0 = Altezza [m]
        /// 1 = Larghezza [m]
        /// </summary>
        /// <returns></returns>
        public double[] getSezParams()
        {
            return new double[] { Altezza, Larghezza };
        }

        /// <summary>
        /// Parametri dei bacini che recapitano nel nodo di origine
        /// 0 = area totale
        /// 1 = phi medio ponderato sull'area
        /// 2 = Wp medio
        /// 3 = Tr medio
        /// </summary>
        /// <returns></returns>
        public double[] getDefParams()
        {
            double Area = 0;
            double PhiPonderato = 0;
            double Wp = 0;
            double Tr = 0;

            // With no basins, or no origin node, every returned entry is 0.
            double[] Param = new double[] { 0, 1, 0, 0 };
            csiObject startvertex = getNode1();
            if (startvertex != null)
            {
                // Basins are matched by their Recapito pointing at the origin node.
                csiObject[] listBasins = component.getObjects(csiSchemaModel.csiRDBacino, "Recapito", startvertex.getGoodLinkName());
                if (listBasins != null && listBasins.Length > 0)
                {
                    for (int k = 1; k <= listBasins.Length; k++)
                    {
                        csiRDBacino b = listBasins[k - 1] as csiRDBacino;
                        Area += b.Area;
                        // Phi is weighted by area. Example: areas 2 and 6 with phi 0.5 and 0.9
                        // give (1 + 5.4) / 8 = 0.8.
                        PhiPonderato += b.Area * b.Phi;
                        Wp += b.Wp;
                        Tr += b.Tr;
                    }

                    if (Area > 0)
                    {
                        PhiPonderato = PhiPonderato / Area;
                        // Wp and Tr are plain means over the number of basins, not weighted by
                        // area.
                        Wp = Wp / listBasins.Length;
                        Tr = Tr / listBasins.Length;
                    }
                }
            }
            Param[0] = Area;
            Param[1] = PhiPonderato;
            Param[2] = Wp;
            Param[3] = Tr;
            return Param;
        }

        /// <summary>
        /// Pendenza campo 
        /// </summary>
        /// <returns></returns>
        public double getPendenza()
        {
            // The slope is in percent. Example: Qini 101, Qend 100 and Lunghezza 200 give 0.5. A
            // Lunghezza of 0 yields an infinite or NaN value under double arithmetic.
            return (Qini - Qend) / Lunghezza * 100;
        }

        /// <summary>
        /// Return the ground level for the specifed progressive
        /// </summary>
        /// <param name="prog"></param>
        /// <returns></returns>
        public double getQt(double prog)
        {
            csiRDNodo node1 = (csiRDNodo)getNode1();
            // The ground level starts at the origin node's elevation and drops with the slope.
            // Example: 100, prog 50 and 1 % give 99.5. With no node it is 0.
            if (node1 != null) return node1.Elevazione - prog * (Pendenza / 100);
            return 0;
        }

        /// <summary>
        /// Return the invert level for the specifed progressive
        /// </summary>
        /// <param name="prog"></param>
        /// <returns></returns>
        public double getQp(double prog)
        {
            // The invert drops from Qini with the slope. Example: Qini 10, prog 20 and 0.5 % give
            // 9.9.
            return Qini - prog * (Pendenza / 100);
        }

        /// <summary>
        /// Returns the hydraulic height
        /// </summary>
        /// <returns></returns>
        public double getHProgetto()
        {
            return Altezza;
        }

        /// <summary>
        /// Restituisce il tirante idrico (righe d'acqua)
        /// </summary>
        /// <returns></returns>
        public double getTiranteIdrico(double prog)
        {
            return Resh;
        }

        /// <summary>
        /// Ritorna il nome della forma geometrica
        /// </summary>
        /// <returns></returns>
        public string getSezIdrForma()
        {
            return Forma;
        }

        /// <summary>
        /// Returns list of parameters for shape
        /// </summary>
        /// <returns></returns>
        public double[] getSezIdrParameters()
        {
            return new double[] { Altezza, Larghezza, PendSponde };
        }

        /// <summary>
        /// Set the geometry type and the list of parameters for the hydraulic shape
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="parameters"></param>
        public void setSezIdr(string forma, double[] parameters)
        {
            Forma = forma;
            // Only the parameters supplied are changed: height, then width, then side slope.
            if (parameters != null && parameters.Length > 0)
            {
                Altezza = parameters[0];
                if (parameters.Length > 1) Larghezza = parameters[1];
                if (parameters.Length > 2) PendSponde = parameters[2];
            }
        }

        #region properties
        /// <summary>
        /// Nome dell'oggetto univoco
        /// </summary>
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                // A name that fails the primary-key check is never stored. The user is shown the
                // conflict.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        /// <summary>
        /// This converter backs the Stile, Forma and Tipo drop-downs. The values are exclusive, so
        /// free text cannot be typed.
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
                // Any other property gets no standard values.
                if (context.PropertyDescriptor.Name.Equals("Stile"))
                    return new StandardValuesCollection(_ListofStili);
                if (context.PropertyDescriptor.Name.Equals("Forma"))
                    return new StandardValuesCollection(SWMM._ListofShapesRD);
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }

        /// <summary>
        /// The style list is static and is shared by every conduit. It is filled by init().
        /// </summary>
        static string[] _ListofStili = null;

        [Description("Stile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            get
            {
                // When the stored style is not in the list, the first configured style is shown.
                if (_ListofStili != null)
                    return getCheckString("Stile", _ListofStili[0]);
                // Before init has filled the list, every conduit reports as unassigned.
                return "(non assegnato)";
            }
            set
            {
                // Changing the style redraws at once, because colour and arrows come from the
                // style.
                setVar("Stile", value);
                redraw();
            }
        }

        /// <summary>
        /// Nome origine
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Origine")]
        [Category(catGenerale)]
        public string Origine
        {
            get
            {
                return getVarS("Origine");
            }
            set
            {
                setVar("Origine", value);
            }
        }

        /// <summary>
        /// Nome recapito
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Recapito")]
        [Category(catGenerale)]
        public string Recapito
        {
            get
            {
                return getVarS("Recapito");
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        /// <summary>
        /// Lunghezza del tratto
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Length of the conduit")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get
            {
                return getVarD("Lunghezza");
            }
            set
            {
                setVar("Lunghezza", value);
            }
        }

        /// <summary>
        /// Coordinate relative (assolute - offset)
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Coordinata relativa X del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double X
        {
            get
            {
                if (coords == null) coords = loadCoords(0);

                if (coords == null) return 0;
                else if (coords.Length == 0) return 0;
                return coords[0].x;
            }
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;
                double dx = ((double)value) - coords[0].x;
                // Shifts every vertex by the change of the first one, so X moves the whole
                // polyline and the first vertex acts as its base point. Example: first x = 200 and
                // new X = 250 add 50 to every x.
                foreach (point3D t in coords)
                    t.x += dx;
                // The array is changed in place and then written back in CAD mode. The cached
                // coords and the stored row therefore stay the same.
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinate relative (assolute - offset)
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Coordinata relativa Y del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Y
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                else if (coords.Length == 0) return 0;
                return coords[0].y;
            }
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;
                // Same rule as X: the first vertex is the base point and every vertex gets the
                // same dy.
                double dy = ((double)value) - coords[0].y;
                foreach (point3D t in coords)
                    t.y += dy;
                saveCoords(0, coords);

                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinate relative (assolute - offset)
        /// </summary>
        [Description("Coordinata relativa Z del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Z
        {
            get
            {
                if (coords == null) coords = loadCoords(0);

                if (coords == null) return 0;
                else if (coords.Length == 0) return 0;
                return coords[0].z;
            }
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;
                // Same rule as X, applied to the elevation of each vertex.
                double dz = ((double)value) - coords[0].z;
                foreach (point3D t in coords)
                    t.z += dz;

                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Coordinate assolute del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string PuntoBase
        {
            get
            {
                csiRifInfo rif = getRif();
                // The absolute point is the reference offset plus the relative base point.
                csiRifInfo r = getRif(rif.x + X, rif.y + Y);
                double xP, yP, zP;
                xP = r.x + X;
                yP = r.y + Y;
                zP = r.z + Z;

                string sPunto = "(" + xP.ToString("0.00") + "," + yP.ToString("0.00") + "," + zP.ToString("0.00") + ")";
                return sPunto;
            }
        }

        /// <summary>
        /// Coordinate pk100
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinate")]
        [Category(catPosizione)]
        [Position(0, 1, 0)]
        [Extended(false)]
        [Json(true)]
        public point3D[] Coordinate
        {
            get
            {
                return loadCoords(0);
            }
        }

        static string[] _ListofTipo = new string[] { "generico", "pompa", "strozzatura", "stramazzo", "scarico" };

        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                // Unset or unknown values read as "generico".
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        /// <summary>
        /// Selezione del tipo di forma
        /// </summary>
        [Editor(typeof(edsSezIdrEditor), typeof(UITypeEditor))]
        [Description("Forma della sezione trasversale")]
        [Category(catGeometria)]
        [Refresh(true, false, false)]
        public string Forma
        {
            get
            {
                // The stored shape is checked against the section list.
                return getCheckString("Forma", SWMM._ListofShapesRD);
            }
            set
            {
                setVar("Forma", value);
            }
        }

        /// <summary>
        /// Scabrezza
        /// </summary>
        [Description("coefficiente di scabrezza di Manning")]
        [Category(catCaratteristiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Scabrezza
        {
            get
            {
                return getVarD("Scabrezza");
            }
            set
            {
                setVar("Scabrezza", value);
            }
        }

        /// <summary>
        /// Quota origine
        /// </summary>
        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale di fondo nell'origine")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qini
        {
            get
            {
                return getVarD("Qini");
            }
            set
            {
                setVar("Qini", value);
            }
        }

        /// <summary>
        /// Quota recapito
        /// </summary>
        [DisplayName("Quota finale")]
        [Description("Quota finale di fondo nel recapito")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qend
        {
            get
            {
                return getVarD("Qend");
            }
            set
            {
                setVar("Qend", value);
            }
        }

        /// <summary>
        /// Pendenza
        /// </summary>
        [DisplayName("Pendenza %")]
        [Description("Pendenza in %")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pendenza
        {
            get
            {
                // There is no setter. Every read recomputes the slope from Qini, Qend and
                // Lunghezza and writes it back into the row, so changing any of those three
                // changes Pendenza.
                return setVarD("Pendenza", getPendenza());
            }
        }

        /// <summary>
        /// Altezza utile
        /// </summary>
        [Description("Altezza")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza
        {
            get
            {
                return getVarD("Altezza");
            }
            set
            {
                setVar("Altezza", value);
            }
        }

        /// <summary>
        /// Larghezza
        /// </summary>
        [Description("Larghezza")]
        [Category(catGeometria)]
        public double Larghezza
        {
            get
            {
                return getVarD("Larghezza");
            }
            set
            {
                setVar("Larghezza", value);
            }
        }

        /// <summary>
        /// Pendenza sponde
        /// </summary>
        [DisplayName("Pendenza sponde")]
        [Description("Pendenza sponde h/v")]
        [Category(catGeometria)]
        public double PendSponde
        {
            get
            {
                return getVarD("PendSponde");
            }
            set
            {
                setVar("PendSponde", value);
            }
        }

        /// <summary>
        /// Portata massima
        /// </summary>
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Qmax
        {
            get
            {
                // Read-only here. recalc writes it.
                return getVarD("Qmax");
            }
        }

        /// <summary>
        /// Tempo corrente della simulazione
        /// </summary>
        [DisplayName("Tempo simulazione")]
        [Description("Tempo simulazione")]
        [Category(catRisultati)]
        public string TempoSimul
        {
            get
            {
                // Every read stores the current simulation time in the row.
                return setVarS("TempoSimul", component.getSimulObject().DataCorrente.ToString());
            }
        }

        /// <summary>
        /// Portata fluente
        /// </summary>
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResQ
        {
            get
            {
                return getVarD("ResQ");
            }
        }

        /// <summary>
        /// Velocità portata fluente
        /// </summary>
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResV
        {
            get
            {
                return getVarD("ResV");
            }
        }

        /// <summary>
        /// Tirante
        /// </summary>
        [DisplayName("Tirante idrico")]
        [Description("Tirante idrico")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Resh
        {
            get
            {
                return getVarD("Resh");
            }
        }

        /// <summary>
        /// Percentuale di riempimento
        /// </summary>
        [DisplayName("% Riempimento")]
        [Description("% di riempimento")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResRiemp
        {
            get
            {
                // The fill percentage is stored on every read. Example: Resh 0.2 and Altezza 0.4
                // give 50.
                return setVarD("ResRiemp", Resh / Altezza * 100);
            }
        }

        /// <summary>
        /// Volume
        /// </summary>
        [DisplayName("Volume")]
        [Description("Volume")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ResVol
        {
            get
            {
                return getVarD("ResVol");
            }
        }

        /// <summary>
        /// Valore C1 della formula di scarico
        ///  Q = C1 * H ^ C2
        /// </summary>
        [DisplayName("Coefficiente C1")]
        [Description("Coefficiente C1 della formula Q = C1 * H ^ C2")]
        [Category(catScarico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double C1
        {
            get
            {
                return getVarD("C1");
            }
            set
            {
                setVar("C1", value);
            }
        }

        /// <summary>
        /// Valore C2 della formula di scarico
        ///  Q = C1 * H ^ C2
        /// </summary>
        [DisplayName("Coefficiente C2")]
        [Description("Coefficiente C2 della formula Q = C1 * H ^ C2")]
        [Category(catScarico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double C2
        {
            get
            {
                return getVarD("C2");
            }
            set
            {
                setVar("C2", value);
            }
        }

        /// <summary>
        /// Presenza della valvola di ritegno
        /// </summary>
        [DisplayName("Valvola di ritegno")]
        [Description("Indica se è presente una valvola di ritegno per il flusso unidirezionale")]
        [Category(catScarico)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool FlapGate
        {
            get
            {
                return getVarB("FlapGate");
            }
            set
            {
                setVar("FlapGate", value);
            }
        }
        #endregion
    }
}
