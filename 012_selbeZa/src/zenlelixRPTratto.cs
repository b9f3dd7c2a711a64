/*
 * Represents one link of a pressurized network (a pipe, pump or valve) whose attributes live in a
 * data row reached through getVar and setVar, and whose polyline geometry is stored as a
 * semicolon-separated string of x;y;z triplets. One string holds the CAD plan and another holds
 * latitude/longitude. loadCoords parses a string into the coords field, which most geometry
 * methods then reuse as a cache, and saveCoords writes an edited array back, so edits follow a
 * load, modify, save sequence. The setLocation overloads, vertex editors and split keep the end
 * nodes named by Origine and Recapito, the georeferenced copy and the automatic length in step
 * with the drawn shape. Drawing methods turn the same coordinates into plan, 3D, map and
 * longitudinal profile graphics, while getCommands and ExecuteAction expose the menu actions that
 * drive these edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace selbeZa
{
    #region Classi csiRPTratto

    /// <summary>
    /// csiRPTratto
    /// Questa classe implementa l'oggetto csiRPTratto. L'oggetto csiRPTratto 
    /// implementano la rappresentazione grafica dei Tratti di un sistema di 
    /// distribuzione in pressione
    /// </summary>
    /// 
    public class csiRPTratto :
        csiObject, ICsiPolyline
    {
        #region Costanti categorie proprietà tabella csiCollection

        /// <summary>
        /// Category labels for the property grid, whose letter prefix orders the groups; the
        /// attributes below use literal strings rather than these constants.
        /// </summary>
        public const string catGenerale = "A) Generale";

        public const string catRisultati = "B) Risultati";

        public const string catPosizione = "E) Posizione";

        public const string catGeometria = "G) Geometria";

        public const string catPompa = "P) Pompa";

        public const string catValvola = "V) Valvola";

        #endregion

        /// <summary>
        /// Vettore delle coordinate
        /// </summary>
        public point3D[] coords;

        // Properties ----------------------------------------------------------------

        #region Proprietà tabella csiData

        public static string[] _ListofTipo = new string[] { "condotta", "pompa", "valvola" };

        /// <summary>
        /// Style names offered by the Stile drop-down. The list is static, so every instance shares
        /// it, and it stays null until init fills it from the component's style objects; while
        /// null, Stile reads back as the placeholder text.
        /// </summary>
        public static string[] _ListofStili = null;

        /// <summary>
        /// Nome identificativo della condotta
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1,1,1)]
        [Json(true)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // The name is stored only if checkPrimaryKey accepts it as a key; otherwise
            // showPrimaryKey is called and the previous name stays in place.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        /// <summary>
        /// Stile
        /// </summary>
        [Description("Stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            // With no style list loaded the placeholder is returned; otherwise getCheckString
            // reads the stored value and receives the first listed style as its default.
            get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; }
            // Every change triggers redraw so the new colours show at once; init writes the value
            // through setVar instead, which skips this redraw.
            set { setVar("Stile", value); redraw(); }
        }

        /// <summary>
        /// Identificatore del nodo di monte del tratto
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Origine")]
        [Description("Origine")]
        [Category("A) Generale")]
        public string Origine
        {
            // Holds the Nome of the upstream RPNodo. find offers a node picker for it, and
            // setLocation assigns it when the first vertex lands on a node.
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        /// <summary>
        /// Identificatore del nodo di valle del tratto
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Recapito")]
        [Description("Recapito")]
        [Category("A) Generale")]
        public string Recapito
        {
            // Holds the Nome of the downstream RPNodo; it is filled the same way as Origine, from
            // the last vertex.
            get { return getVarS("Recapito"); }
            set { setVar("Recapito", value); }
        }

        /// <summary>
        /// Lunghezza in metri del tratto
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [FilterColor(true)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Lunghezza
        {
            // Stored length in metres, not derived from the geometry on read. setLocation
            // overwrites it with the polyline length when the network object has LungCalcAutom
            // set, and calc supplies the computed value for the editor button.
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        /// <summary>
        /// Diametro in milimetri del tratto
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro")]
        [Description("Diametro")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Diametro
        {
            // Diameter in millimetres; getShape3D and drawProfilo divide it by 1000 to work in
            // metres.
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        /// <summary>
        /// Coordinate assolute del punto base
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DecimalAttribute(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public Double X
        {
            get
            {
                // Coordinates are loaded into the cache on first use. A geometry that is missing,
                // unparsable or empty reads as 0.
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0.0;
                if (coords.Length == 0) return 0.0; 
                return coords[0].x;
            }
            set
            { 
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;

                // The whole polyline is shifted by the difference between the new value and the
                // first vertex, so X names the base point and setting it translates the link
                // rigidly. Example: with the first vertex at x 100 and a new X of 150, diffX is 50
                // and every vertex moves 50 along x.
                Double diffX = (Double)value - coords[0].x;
                // point3D is a class, so changing pt through the loop variable updates the array
                // elements themselves.
                foreach (point3D pt in coords)
                    pt.x += diffX;
                // The shifted array is written back to the plan string, and OnChangeBasePoint
                // raises the redraw flag.
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinate assolute del punto base
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DecimalAttribute(2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public Double Y
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0.0;
                if (coords.Length == 0) return 0.0;
                return coords[0].y;
            }
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;

                // Same rigid shift as X, applied to the y value of every vertex.
                Double diffY = (Double)value - coords[0].y;
                foreach (point3D pt in coords)
                    pt.y += diffY;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinate assolute del punto base
        /// </summary>
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public Double Z
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0.0;
                if (coords.Length == 0) return 0.0;
                return coords[0].z;
            }
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return;
                if (coords.Length == 0) return;

                // Same rigid shift, applied to every elevation; unlike X and Y, Z carries no unit
                // attribute.
                Double diffZ = (Double)value - coords[0].z;
                foreach (point3D pt in coords)
                    pt.z += diffZ;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Coordinate assolute del punto base
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Coordinate assolute del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string PuntoBase
        {
            get
            {
                // The reference info is read twice, first without arguments and then for the
                // location reached by adding that offset to the base point. The second offset is
                // added to X, Y and Z, and the result is formatted with two decimals as (x,y,z).
                csiRifInfo rifRef = getRif();
                csiRifInfo rif = getRif(rifRef.x + X, rifRef.y + Y);
                Double newx = rif.x + X;
                Double newy = rif.y + Y;
                Double newz = rif.z + Z;
                String PuntoBase = "(" + newx.ToString("0.00") + "," + newy.ToString("0.00") + "," + newz.ToString("0.00") + ")";
                return PuntoBase;
            }
        }

        /// <summary>
        /// Coordinate assolute del punto base
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Json(true)]
        public point3D[] Coordinate
        {
            // Each read reparses the stored plan string and refreshes the cached coords field;
            // each write replaces the string.
            get { return loadCoords(0); }
            set { saveCoords(0, value); }
        }

        /// <summary>
        /// Coordinate in Lat/Long
        /// </summary>
        [Editor(typeof(edsCoordsEditor), typeof(UITypeEditor))]
        [Description("CoordinateLatLng")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        public point3D[] CoordinateLatLng
        {
            // Map coordinates, kept in a separate row field from the plan ones and edited through
            // the coordinate editor.
            get { return loadCoords(csiDrawMode.LatLng); }
            set { saveCoords(csiDrawMode.LatLng, value); }
        }

        // Simulazione
        /// <summary>
        /// Portata in L/s del tratto
        /// </summary>
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category("B) Risultati")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Q
        {
            // Simulation results (Q, DH, Qh2o, Stato, V, Ka and Kr) have no setter, so they change
            // only through the data row; the tooltip, charts and tables read them from there.
            get { return getVarD("Q"); }
        }

        /// <summary>
        /// Perdita di carico in m/100m del tratto
        /// </summary>
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico")]
        [Category("B) Risultati")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double DH
        {
            get { return getVarD("DH"); }
        }

        /// <summary>
        /// Qualità in mg/l
        /// </summary>
        [DisplayName("Qualità")]
        [Description("Qualità")]
        [Category("B) Risultati")]
        public Double Qh2o
        {
            get { return getVarD("Qh2o"); }
        }

        /// <summary>
        /// Stato in cui si trova il tratto
        /// </summary>
        [DisplayName("Stato")]
        [Description("Stato")]
        [Category("B) Risultati")]
        public string Stato
        {
            get { return getVarS("Stato"); }
        }

        /// <summary>
        /// Tipo
        /// Condotta:	Tratto di rete senza pompe
        /// Pompa: 		Tratto che rapprestenta una pompa
        /// Valvola:	Tratto che rapprestenta una valvola di riduzione
        /// </summary>
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            // getCheckString receives condotta as its default. getTooltip and the table filters
            // compare against these exact lowercase strings.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Coeff. scabrezza Darcy Weisbach/Hazen Williams/Manning in base alla formula adottata
        /// </summary>
        [DisplayName("Scabrezza")]
        [Description("Scabrezza della tubazione\nDipende dalla formula adottata nelle opzioni")]
        [Category("A) Generale")]
        public Double Ks
        {
            // Roughness coefficient whose meaning depends on the head-loss formula chosen in the
            // options; setDefault starts it at 0.01.
            get { return getVarD("Ks"); }
            set { setVar("Ks", value); }
        }

        /// <summary>
        /// Coefficiente di perdita di carico debole
        /// </summary>
        [DisplayName("Coeff. di perdita")]
        [Description("Coeff. di perdita")]
        [Category("A) Generale")]
        public Double Kc
        {
            get { return getVarD("Kc"); }
            set { setVar("Kc", value); }
        }

        /// <summary>
        /// Stato iniziale della condotta
        /// </summary>
        [DisplayName("Stato iniziale")]
        [Description("Stato iniziale della condotta")]
        [Category("A) Generale")]
        public string StatoIni
        {
            get { return getVarS("StatoIni"); }
            // Initial state text, set to Aperto by setDefault. getHideProperties hides it from the
            // property window together with Kb, Kw, Kr, Qh2o and Stato.
            set { setVar("StatoIni", value); }
        }

        // Qualità a 2 fluidi
        /// <summary>
        /// Coefficiente di decadimento in seno al liquido
        /// </summary>
        [DisplayName("Coeff.Bulk")]
        [Description("Coeff.Bulk")]
        [Category("A) Generale")]
        public Double Kb
        {
            get { return getVarD("Kb"); }
            set { setVar("Kb", value); }
        }

        /// <summary>
        /// Coefficiente di decadimento alla parete della condotta
        /// </summary>
        [DisplayName("Coeff.Wall")]
        [Description("Coeff.Wall")]
        [Category("A) Generale")]
        public Double Kw
        {
            get { return getVarD("Kw"); }
            set { setVar("Kw", value); }
        }

        /// <summary>
        /// Velocità in L/s
        /// </summary>
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("B) Risultati")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double V
        {
            get { return getVarD("V"); }
        }

        /// <summary>
        /// Koefficiente di attrito
        /// </summary>
        [DisplayName("Fattore di attrito")]
        [Description("Fattore di attrito")]
        [Category("B) Risultati")]
        public Double Ka
        {
            get { return getVarD("Ka"); }
        }

        /// <summary>
        /// Rapporto di reazione
        /// </summary>
        [DisplayName("Rapporto di reazione")]
        [Description("Rapporto di reazione")]
        [Category("B) Risultati")]
        public Double Kr
        {
            get { return getVarD("Kr"); }
        }
        #endregion

        // Functions -----------------------------------------------------------------

        public csiRPTratto(csiComponent component) : base(component) { }

        public csiRPTratto(csiComponent component, int index) : base(component, index) { }

        public csiRPTratto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // With bInit true, the style list is loaded and the style fixed right after
            // construction; the other constructors leave init to the caller.
            if (bInit) init();
        }

        #region Metodi csiObject

        /// <summary>
        /// Valori iniziali campi di csiData
        /// </summary>
        public override void setDefault()
        {
            // Base defaults come first. A fresh sequential name is requested from the component
            // only outside file loading, where names come from the data instead.
            base.setDefault();
            if (!csiComponent.bLoading)
                Nome = component.getNextName(new int[] { (int)csiObject.ot_type.OT_RPTRATTO }, "Nome", "");
            Diametro = 0.6;
            Ks = 0.01;
            Lunghezza = 20.0;
            StatoIni = "Aperto";
            // Stile defaults to the object name RPTratto, the same fallback init applies to an
            // empty style.
            Stile = objectName();
        }

        /// <summary>
        /// Inizializza dati
        /// </summary>
        public override void init()
        {
            base.init();
            // Refills the shared static style list from the component's style objects, filtered by
            // this object name; because the list is static, the latest call serves every instance.
            _ListofStili = component.fillStringList(_ListofStili, (int)csiObject.ot_type.OT_STILE,
                "Nome", "Elemento", objectName(), true);
            // An empty or placeholder style is replaced with the object name through setVar, which
            // avoids the redraw the Stile setter would trigger.
            if (Stile.Equals("") || Stile.Equals("(non assegnato)")) setVar("Stile", objectName());
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "RPTratto";
        }

        /// <summary>
        /// Restituisce il nome per la lista degli oggetti
        /// </summary>
        public override string objectListName()
        {
            return "Tratti";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return (int)csiObject.ot_type.OT_RPTRATTO;
        }

        /// <summary>
        /// Restituisce un identificativo dell'icona
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1020;
        }

        /// <summary>
        /// Restituisce il testo associato al task
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "";
            // Only pipes get extra lines for length, diameter, flow and velocity; pumps and valves
            // show just the kind, name and end nodes, and any other Tipo yields an empty string.
            // Example: a pipe T1 from N1 to N2 gives "Condotta.T1 (N1-N2)" followed by the L, D
            // and Q/V lines, each number with at most two decimals.
            if (Tipo == "condotta")
            {
                tooltip = "Condotta." + Nome + " (" + Origine + "-" + Recapito + ")";
                tooltip += "\nL:" + Lunghezza.ToString("0.##") + " m";
                tooltip += "\nD:" + Diametro.ToString("0.##") + " mm";
                tooltip += "\nQ:" + Q.ToString("0.##") + " l/s V:" + V.ToString("0.##") + " m/s";
            }
            else if (Tipo == "pompa")
                tooltip = "Pompa." + Nome + " (" + Origine + "-" + Recapito + ")";
            else if (Tipo == "valvola")
                tooltip = "Valvola." + Nome + " (" + Origine + "-" + Recapito + ")";
            return tooltip;
        }

        /// <summary>
        /// Effettua la copia dei dati da un oggetto di classe csiObject
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires the source to be a csiRPTratto. The base point values are
            // copied as raw row values, then the plan geometry is taken from the source's stored
            // string.
            csiRPTratto obj = (csiRPTratto)csiObj;
            setVar("X", obj.X);
            setVar("Y", obj.Y);
            setVar("Z", obj.Z);
            coords = obj.loadCoords(0);
            if (coords != null)
                saveCoords(0, coords);
            else
            {
                // When the source has no usable geometry, a default two-vertex line from (0,0,0)
                // to (1000,1000,0) is written between syncronize(false) and syncronize(true), and
                // coords is reloaded so the cache matches the row.
                syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords(0);
                syncronize(true);
            }
        }

        /// <summary>
        /// Restituisce l'elenco delle proprietà da NON riportare nella finestra Proprietà
        /// </summary>
        public override string[] getHideProperties()
        {
            // Extends the base list of hidden properties instead of replacing it.
            List<string> hide = new List<string>(base.getHideProperties());
            hide.AddRange(new string[] { "StatoIni", "Kb", "Kw", "Kr", "Qh2o", "Stato" });

            return hide.ToArray();
        }

        /// <summary>
        /// Restituisce l'elenco delle variabili utilizzabili per un tema
        /// </summary>
        public override string[] getTemaProperties()
        {
            // Properties offered for thematic colouring; the first entry is the placeholder
            // meaning no theme.
            return new string[] { "(non assegnato)", "ID", "Diametro", "Lunghezza", "Ks", "DH", "V", "Q" };
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// Restituisce il nome della variabile come chiave primaria
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }

        /// <summary>
        /// Restituisce il vettore delle coordinate in base alla modalità di disegno
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            string[] pars;

            string SS = null;
            // The plan string is read for WorldCAD or mode 3 and the map string for LatLng; any
            // other mode leaves SS null.
            if (drawmode == csiDrawMode.WorldCAD || drawmode == 3)
            {
                SS = getVarS("Coordinate");
            }
            else if (drawmode == csiDrawMode.LatLng)
            {
                SS = getVarS("CoordinateLatLng");
            }

            // With no stored string, the cached coords field is returned unchanged. It may be null
            // or an earlier array, so callers get the last known geometry rather than an empty
            // one.
            if (SS == null || SS.Equals("")) return coords;

            pars = SS.Split(';');
            // Fewer than six fields cannot make two vertices, so null is returned and the cache is
            // left unchanged.
            if (pars.Length < 6)	// Deve avere almeno 2 punti
                return null;

            // Each group of three fields becomes one vertex. i walks the 1-based position of the x
            // field, so pars[i-1], pars[i] and pars[i+1] are x, y and z. Example:
            // "0;0;0;1000;1000;0" has six fields and gives two vertices, (0,0,0) and
            // (1000,1000,0).
            coords = new point3D[pars.Length / 3];
            for (int i = 1, j = 1; i <= pars.Length; i += 3, j++)
            {
                // Numbers are parsed with the component's culture and rounded to six decimals; the
                // new array replaces the cached coords field.
                Double Px = Convert.ToDouble(pars[i - 1], component.csiCulture);
                Double Py = Convert.ToDouble(pars[i - 0], component.csiCulture);
                Double Pz = Convert.ToDouble(pars[i + 1], component.csiCulture);

                coords[j - 1] = new point3D(Math.Round(Px, 6), Math.Round(Py, 6), Math.Round(Pz, 6));
            }
            return coords;
        }

        /// <summary>
        /// Salva il vettore delle coordinate in base alla modalità di disegno
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Without a data row nothing is stored. The parameter hides the coords field, so the
            // given array is written but the cache is not updated here; callers that need the two
            // in step assign coords themselves.
            if (row == null) return;
            string SS = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) SS += ";";
                // Each vertex is written as x;y;z, with semicolons between vertices, using the
                // default ToString formatting.
                SS += coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() + ";" + coords[i - 1].z.ToString();
            }
            // Only WorldCAD and LatLng have a storage field; in any other mode the string is built
            // and discarded.
            if (drawmode == csiDrawMode.WorldCAD)
            {
                setVar("Coordinate", SS);
            }
            else if (drawmode == csiDrawMode.LatLng)
            {
                setVar("CoordinateLatLng", SS);
            }
        }

        /// <summary>
        /// Restituisce una etichetta in associazione a coordinate del punto (x,y)
        /// </summary>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            // The point is moved into the object's local frame by subtracting the drawing
            // reference offset, then matched against the cached vertices within 5 units. A match
            // returns its 1-based number as the label; no match returns an empty string.
            csiObject refObj = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(refObj);

            int k = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
            if (k > 0) return k.ToString();
            else return "";
        }

        /// <summary>
        /// Controlla la congruità dei dati dell'oggetto 
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Duplicate names are checked only on insert, by counting rows of this type with the
            // same Nome; an empty name fails in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome mancante");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Restituisce la geometria de tipo di rappresentazione in pianta
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }

        /// <summary>
        /// Effettua la ricerca al click
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            csiObject res = null;
            // For the end-node fields a picker of RPNodo objects opens. The chosen node's Nome is
            // returned, while a cancelled picker returns the previous value so the field is
            // unchanged. Other fields go to the base search.
            if (varname.Equals("Origine") || varname.Equals("Recapito"))
            {
                res = csiActionCommand.SelectByListEditor(component, this,
                        "Seleziona nodo", (int)csiObject.ot_type.OT_RPNODO, "", true);
                if (res != null)
                    return res.getVarS("Nome");
                else
                    return value;
            }
            return base.find(sender, varname, value);
        }

        /// <summary>
        /// Calcola il valore della proprietà
        /// </summary>
        public override Double calc(object sender, string varname, Double value)
        {
            // A requested variable whose name contains Lunghezza gets the plan polyline length from
            // the stored coordinates; every other request returns the incoming value unchanged.
            if (varname.Contains("Lunghezza"))
            {
                Double len = geometry.calcLenPolilinea(loadCoords(0));
                return len;
            }
            return value;
        }

        /// <summary>
        /// Testo da mostrare nel menu Nuovo in coda agli oggetti per avvio nuovo lavoro
        /// </summary>
        public override string getNewObjectName() { return "Crea tratto condotta"; }

        /// <summary>
        /// Elenco degli oggetti creabili nel menu Nuovo. Se non definito fa riferimento a objectName 
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            // Pump and valve entries for the New menu; the plain pipe entry comes from
            // getNewObjectName.
            return new string[] { "Crea tratto pompa", "Crea tratto valvola" };
        }

        /// <summary>
        /// Effettua l'inserimento dell'oggetto
        /// </summary>
        public override void onAfterInsert(string mode)
        {
            base.onAfterInsert(mode);
            // In dataedit mode the geometry becomes a straight two-vertex line from the Origine
            // node to the Recapito node, using their X, Y and Z. If either node is not found, the
            // geometry is left as it was.
            if (mode == "dataedit")
            {
                csiRPNodo nOrigine = (csiRPNodo)component.getObject((int)csiObject.ot_type.OT_RPNODO, "Nome", this.Origine);
                csiRPNodo nRecapito = (csiRPNodo)component.getObject((int)csiObject.ot_type.OT_RPNODO, "Nome", this.Recapito);
                if (nOrigine != null && nRecapito != null)
                {
                    saveCoords(0, new point3D[] { new point3D(nOrigine.X, nOrigine.Y, nOrigine.Z),
						           new point3D(nRecapito.X, nRecapito.Y, nRecapito.Z) });
                }
            }
        }

        #endregion

        #region Metodi di disegno

        /// <summary>
        /// Effettua la localizzazione dell'oggetto
        /// Le coordinate X,Y,Z devono essere in CM
        /// </summary>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            // Tolerance used when snapping the first vertex to a node. The reference info has zero
            // offsets, so the subtraction below leaves the given values as they are.
            double tolX = 1;
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);

            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);
            saveCoords(mode.drawmode, coords);
            // After saving, the other coordinate system is refreshed: a plan edit updates the map
            // copy when georeferencing is active, and a map edit always updates the plan copy.
            if (mode.drawmode == csiDrawMode.WorldCAD)
            {
                if (isGis())
                    csiGeoreferenziazione.updateObjByCAD(component, this, coords);
            }
            else if (mode.drawmode == csiDrawMode.LatLng)
                csiGeoreferenziazione.updateObjByGIS(component, this, coords);
            if (coords != null && coords.Length >= 2)
            {
                // Coordinates are reloaded from the plan string so the node search runs in plan
                // units whatever mode was edited. The first vertex is scaled by 0.01 through
                // toScale before the search, and only Origine is assigned here.
                coords = loadCoords(0);
                csiObject nodo1 = null;
                nodo1 = csiRPNodo.find(component, (int)csiObject.ot_type.OT_RPNODO, coords[0].toScale(0.01, 1), tolX);
                if (nodo1 != null)
                    Origine = nodo1.getVarS("Nome");

            }
            // The network settings come from the first RPRETE object; with automatic length on,
            // Lunghezza follows the plan polyline.
            csiRPRete rete = (csiRPRete)component.getObject((int)csiObject.ot_type.OT_RPRETE, 1);
            if (rete != null && rete.LungCalcAutom == true)
                Lunghezza = geometry.calcLenPolilinea(loadCoords(0));
            return true;
        }

        /// <summary>
        /// Effettua la localizzazione multipla dell'oggetto 
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z,
            ref csiNewObjectRequest req, int index)
        {
            // Handles plan and map edits only; in any other draw mode nothing changes and the
            // method still returns true.
            csiRifInfo rif = getRif();

            if (mode.drawmode == csiDrawMode.WorldCAD ||
                mode.drawmode == csiDrawMode.LatLng)
            {
                // The previous vertices in the same mode are kept to tell which ends moved; the
                // new vertices all get z 0.
                point3D[] oldCoords = loadCoords(mode.drawmode);
                coords = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);
                saveCoords(mode.drawmode, coords);

                // When the vertex count is unchanged and the first vertex moved, the
                // Origine node is moved to the new position, redrawn and its links updated, so
                // connected links follow. A changed vertex count counts as reshaping and leaves
                // the nodes where they are.
                if (oldCoords != null && X.Length == oldCoords.Length &&
                    ((X[0] != oldCoords[0].x || Y[0] != oldCoords[0].y)))
                {
                    csiRPNodo nodoOrigine = csiRPNodo.find(component, Origine);
                    if (nodoOrigine != null)
                    {
                        // The node takes the position in the mode edited, and its plan one when
                        // that is the map.
                        nodoOrigine.setX(mode.drawmode, X[0]);
                        nodoOrigine.setY(mode.drawmode, Y[0]);
                        if (mode.drawmode == csiDrawMode.LatLng)
                            csiGeoreferenziazione.updateObjByGIS(component, nodoOrigine, new point3D(X[0], Y[0], 0));
                        nodoOrigine.redraw();
                        nodoOrigine.updateLink(mode);
                    }
                }

                // Same rule for the last vertex and the Recapito node.
                if (oldCoords != null && X.Length == oldCoords.Length &&
                    ((X[X.Length - 1] != oldCoords[X.Length - 1].x ||
                    Y[X.Length - 1] != oldCoords[X.Length - 1].y)))
                {
                    csiRPNodo nodoRientro = csiRPNodo.find(component, Recapito);
                    if (nodoRientro != null)
                    {
                        nodoRientro.setX(mode.drawmode, X[X.Length - 1]);
                        nodoRientro.setY(mode.drawmode, Y[X.Length - 1]);
                        if (mode.drawmode == csiDrawMode.LatLng)
                            csiGeoreferenziazione.updateObjByGIS(component, nodoRientro, new point3D(X[X.Length - 1], Y[X.Length - 1], 0));
                        nodoRientro.redraw();
                        nodoRientro.updateLink(mode);
                    }
                }

                // Keeps the plan and map copies aligned, following the same rule as the
                // single-object setLocation.
                if (mode.drawmode == csiDrawMode.WorldCAD)
                {
                    if (isGis())
                        csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                }
                else if (mode.drawmode == csiDrawMode.LatLng)
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);

                // With automatic length on, the length follows the plan polyline.
                csiRPRete rete = (csiRPRete)component.getObject((int)csiObject.ot_type.OT_RPRETE, 1);
                if (rete != null && rete.LungCalcAutom == true)
                    Lunghezza = geometry.calcLenPolilinea(loadCoords(0));

                // A null previous geometry means the link is being created. Its ends are snapped
                // to nodes within tolerance 1 in plan coordinates, taking each node's name and
                // elevation.
                if (oldCoords == null)
                {
                    csiRPNodo nodo1 = null, nodo2 = null;
                    double tolX = 1;
                    coords = loadCoords(0);
                    if (coords != null && coords.Length >= 2)
                    {
                        int n = coords.Length;
                        nodo1 = csiRPNodo.find(component, (int)csiObject.ot_type.OT_RPNODO, new point3D(coords[0].x, coords[0].y), tolX);
                        if (nodo1 != null)
                        {
                            Origine = nodo1.Nome;
                            coords[0].z = nodo1.Z;
                        }
                        nodo2 = csiRPNodo.find(component, (int)csiObject.ot_type.OT_RPNODO, new point3D(coords[n - 1].x, coords[n - 1].y), tolX);
                        if (nodo2 != null)
                        {
                            Recapito = nodo2.Nome;
                            coords[n - 1].z = nodo2.Z;
                        }
                        double len = 0;
                        // Interior elevations are set only when both ends found a node, the stored
                        // length is positive and there is at least one interior vertex. The node
                        // elevations copied onto the end vertices are persisted only by the save
                        // inside this branch.
                        if (nodo1 != null && nodo2 != null && Lunghezza > 0 && coords.Length > 2)
                        {
                            // Slope
                            double dh = (nodo2.Z - nodo1.Z) / (Lunghezza);
                            // Each interior vertex gets nodo1.Z plus dh times its plan progressive.
                            // Example: end elevations 100 and 110 with Lunghezza 20 give dh 0.5, so
                            // a vertex at progressive 10 gets 100 + 0.5 × 10 = 105.
                            for (int i = 2; i <= coords.Length - 1; i++)
                            {
                                len = geometry.getProg(coords, i, false);
                                double z = nodo1.Z + dh * len;
                                coords[i - 1].z = z;
                            }
                            saveCoords(0, coords);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Effettua la localizzazione al click dell'oggetto 
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // Starts interactive insertion by handing the view an insert command. Its object is
            // the component's index-0 instance of this type, given a new data row and defaults. A
            // non-null result from switchCommand is reported as false, and null as true.
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = (int)csiCloseCommand.cmdInsert;
            ac.target = req.view;
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.ot_type = csiType();
            ac.component = component;
            if (component.switchCommand(req.view, ac) != null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Definisce la geometria
        /// </summary>
        public void setLine(point3D pt1, point3D pt2)
        {
            // Replaces the geometry with two new point3D objects built from the given points, then
            // saves them to the plan string.
            coords = new point3D[2];

            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Modifica il punto base
        /// </summary>
        public virtual void changePuntoBase(point3D pto)
        {
            // Each assignment goes through the X, Y and Z setters, so the whole polyline is
            // translated by pto and saved once per axis.
            this.X += pto.x;
            this.Y += pto.y;
            this.Z += pto.z;
        }

        /// <summary>
        /// Sposta l'oggetto
        /// Le coordinate dx e dy devono essere in CAD in cm
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Goes through the X and Y setters, which shift every vertex and save; the two steps
            // are bracketed by syncronize(false) and syncronize(true).
            syncronize(false);
            X += dx;
            Y += dy;
            syncronize(true);
        }

        /// <summary>
        /// Sposta un vertice della spezzata
        /// Le coordinate dx e dy devono essere in CAD in cm
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            // index is 1-based, and an index outside 1 to the vertex count throws; the edited
            // array is saved in the same mode it was loaded from.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Rimuove un vertice
        /// </summary>
        public virtual void removeVertex(int index)
        {
            // Works on the plan geometry; Polygon.trasform2Standard normalises the array after
            // removal and before saving.
            coords = loadCoords(0);
            if (coords == null)
                return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Inserisce un vertice
        /// </summary>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;
            // The given point is in drawing coordinates and is moved into the local frame by
            // subtracting the reference offset before insertion.
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode.drawmode, coords);
        }


        /// <summary>
        /// Inserisce un vertice con offset dx=ordinata e dy=ascissa
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;
            // Indexes outside the polyline are ignored. The new vertex is placed at the offset
            // from vertex index, with no reference offset and no normalisation.
            if (index < 1 || index > coords.Length)
                return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Inverte l'ordine dei vertici
        /// </summary>
        public virtual void invertVertex()
        {
            // Reverses the plan vertex order and swaps Origine and Recapito, so each end keeps its
            // node.
            coords = loadCoords(0);
            Array.Reverse(coords);
            saveCoords(0, coords);
            string origine = Origine;
            Origine = Recapito;
            Recapito = origine;
        }

        /// <summary>
        /// Definisce il primo vertice
        /// </summary>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;
            // Rotates the list so vertex index comes first, keeping the cyclic order. Example:
            // four vertices with index 3 give the order 3, 4, 1, 2.
            List<point3D> lst = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                lst.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                lst.Add(new point3D(coords[i - 1]));
            saveCoords(mode.drawmode, lst.ToArray());
        }

        /// <summary>
        /// Verifica se la modifica del vettore coordinate è possibile
        /// </summary>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // An empty string means the operation is allowed, and every operation is allowed here.
            return "";
        }

        // Disegno --------------------------------------------------------------------

        /// <summary>
        /// Restituisce la forma che rappresenta l'oggetto in pianta
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Starts from the layer colour. A style overrides it only when its Elemento equals
            // this object name, using the plan colour in WorldCAD and the 3D colour in View3D.
            csiColor color = csiColor.byLayer;

            csiShape2D shape = new csiShape2D(this);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(this.csiType(), this.ID);

            csiStile stile = component.getStile(Stile);
            if (stile != null && stile.Elemento != null && stile.Elemento.Equals(this.objectName()))
            {
                if (mode.drawmode == csiDrawMode.WorldCAD)
                    color = stile.ColoreLineaPianta;
                else if (mode.drawmode == csiDrawMode.View3D)
                    color = stile.Colore3D;
            }

            shape.color = color;

            point3D[] pts = loadCoords(0);
            if (pts == null)
                return null;

            // Works on copies so the shift below does not change the parsed coordinates.
            point3D[] pts2 = new point3D[pts.Length];
            for (int i = 1; i <= pts2.Length; i++)
                pts2[i - 1] = new point3D(pts[i - 1].x, pts[i - 1].y, pts[i - 1].z);
            // Points are made relative to the first vertex, walking backwards so that pts2[0] is
            // shifted last; walking forwards would zero it before the others used it. Example:
            // (5,5) and (8,9) become (0,0) and (3,4), and translate then moves the shape back to
            // (5,5).
            foreach (point3D p in pts2.Reverse())
            {
                p.x -= pts2[0].x;
                p.y -= pts2[0].y;
            }

            shape.setPolyline("VUOTO", csiColor.black, pts2, false, 0.0, "");
            shape.translate(pts[0].x, pts[0].y);

            return shape;
        }

        /// <summary>
        /// Restituisce la forma che rappresenta l'oggetto in 3D
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiColor color = csiColor.byLayer;

            point3D[] coords = loadCoords(0);
            // Fewer than two vertices give no 3D shape. The style colour here also covers
            // LogSchema mode, using the schema line colour.
            if (coords == null || coords.Length < 2)
                return null;

            csiStile stile = component.getStile(Stile);
            if (stile != null && stile.Elemento.Equals(this.objectName()))
            {
                if (mode.drawmode == csiDrawMode.WorldCAD)
                    color = stile.ColoreLineaPianta;
                else if (mode.drawmode == csiDrawMode.View3D)
                    color = stile.Colore3D;
                else if (mode.drawmode == csiDrawMode.LogSchema)
                    color = stile.ColoreLineaSchema;
            }

            csiShape3D shape = new csiShape3D(this);
            shape.color = color;
            shape.setTooltip(getTooltip(mode));
            shape.setLink(this.csiType(), this.ID);

            if (coords != null)
                shape.makePipeXY(coords, this.Diametro / 1000 / 2.0, getLayerName(mode));

            return shape;
        }

        /// <summary>
        /// Disegna l'oggetto
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            // The object's own layer is created and made current for the drawing; the previous
            // layer is restored at the end whatever mode was drawn.
            csiObject refObj = component.getDrawObject(mode.view);
            // Aggiunge e cambia il nome del layer
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string currentLayer = mode.view.changeLayer(getLayerName(mode));

            // References linked to this object are drawn in every mode except the map.
            if (mode.drawmode != csiDrawMode.LatLng)
                component.drawReferences(mode, getLink());

            if (mode.drawmode == csiDrawMode.WorldCAD)
            {
                csiRifInfo rif = getRif(refObj);
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null)
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == csiDrawMode.View3D)
            {
                // View3D draws the same plan shape as WorldCAD; the tube from getShape3D is not
                // used by this method.
                csiRifInfo rif = getRif(refObj);
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null)
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == csiDrawMode.LOCAL)
            {
                // LOCAL mode draws the longitudinal profile, placed with the reference the drawing
                // object gives for this child.
                drawProfilo(mode, refObj.getChildRif(this));
            }
            else if (mode.drawmode == csiDrawMode.LatLng)
            {
                // The map uses the style's map colour and width, falling back to acqua and width 1
                // when no style is found; the width is truncated to an integer.
                csiColor color = csiColor.acqua;
                Double dim = 1.0;
                csiStile stile = component.getStile(Stile);
                if (stile != null)
                {
                    color = stile.ColoreMappa;
                    dim = stile.DimMappa;
                }
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(this.getLink());

                coords = loadCoords(mode.drawmode);
                mode.gisView().addPolyline(color, (int)dim, point2D.getList2D(coords, 1.0, 1.0));
            }

            mode.view.changeLayer(currentLayer);
        }

        /// <summary>
        /// Disegna il profilo
        /// </summary>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            IEdsCADView view = mode.cadView();
            csiObject drawingObj = (csiObject)view.getObjectDraw();
            csiProfilo.ViewOption opt = (csiProfilo.ViewOption)mode.viewObjectOptions;

            csiStile stile = component.getStile(Stile);

            // Missing end nodes count as elevation 0 through getElevation.
            Double Z1 = getElevation(Origine);
            Double Z2 = getElevation(Recapito);
            // The profile is a straight grade between the end node elevations, not the vertex z
            // values; pend is the rise per metre of stored length. Example: Origine at 100 m and
            // Recapito at 102 m over Lunghezza 20 give pend 0.1.
            Double pend = (Z2 - Z1) / Lunghezza;

            // Diameter in metres, used to offset the crown and invert lines from the axis.
            Double dim = Diametro / 1000;

            List<point3D> lst = new List<point3D>();
            Double prog, x, yb;
            // Nel verso in cui si procede aggiungo i punti
            Double L = Lunghezza;
            coords = loadCoords(0);
            // Each vertex is placed at its progressive times rif.sc horizontally and its grade
            // elevation times rif.sc2 vertically. Example with Z1 100 and pend 0.1: a vertex at
            // progressive 10 gets elevation 101. When rif.alfa is 180, the vertices are taken from
            // last to first and the progressive and the grade are measured from the far end.
            if (rif.alfa != 180)
            {
                for (int i = 1; i <= coords.Length; i++)
                {
                    prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
                    yb = Z1 + prog * pend;
                    lst.Add(new point3D(rif.x + prog * rif.sc, rif.y + yb * rif.sc2));
                }
            }
            else
            {
                for (int i = coords.Length; i >= 1; i--)
                {
                    prog = L - csiRappresentazioneMultiLinea.getProg(this, i, false);
                    yb = Z2 - prog * pend;
                    lst.Add(new point3D(rif.x + prog * rif.sc, rif.y + yb * rif.sc2));
                }
            }
            point3D[] pts = lst.ToArray();

            // Asse profilo
            opt.bAsseProgetto = true;
            // opt.bAsseProgetto is forced to true just above, so the axis line is always drawn;
            // the view colour is saved so it can be restored at the end.
            csiColor colSave = view.getColor();
            if (opt.bAsseProgetto)
            {
                csiColor color = csiColor.red;
                mode.tags = "asse";
                view.setTooltip(getTooltip(mode));
                ((IEdsDrawView)view).setLink(this.csiType(), this.ID);

                view.polyline3DStart(csiColor.foreground, "VUOTO", pts.Length);
                foreach (point3D pt in pts)
                {
                    x = pt.x;
                    Double yasse = pt.y;
                    view.polyline3DAdd(x, yasse, pt.z);
                }
                view.polyline3DEnd(false);
            }

            // Cielo condotta
            if (opt.bCieloProgetto)
            {
                csiColor color = csiColor.red;
                mode.tags = "asse";
                view.setTooltip(getTooltip(mode));
                ((IEdsDrawView)view).setLink(this.csiType(), this.ID);

                view.polyline3DStart(csiColor.foreground, "VUOTO", pts.Length);
                foreach (point3D pt in pts)
                {
                    // The crown lies half a diameter above the axis, scaled by the vertical
                    // factor: a 600 mm pipe with sc2 10 is drawn 3 units higher.
                    Double yCielo = pt.y + dim / 2 * rif.sc2;
                    view.polyline3DAdd(pt.x, yCielo, pt.z);
                }
                view.polyline3DEnd(false);
            }

            // Piano profilo
            if (opt.bFondoProgetto)
            {
                csiColor color = csiColor.red;
                mode.tags = "asse";
                view.setTooltip(getTooltip(mode));
                ((IEdsDrawView)view).setLink(this.csiType(), this.ID);

                view.polyline3DStart(csiColor.foreground, "VUOTO", pts.Length);
                foreach (point3D pt in pts)
                {
                    // The invert lies half a diameter below the axis, with the same vertical
                    // scaling.
                    Double yFondo = pt.y - dim / 2 * rif.sc2;
                    view.polyline3DAdd(pt.x, yFondo, pt.z);
                }
                view.polyline3DEnd(false);
            }

            // Restores the saved colour and a solid pen for later drawing on the same view.
            view.setColor(colSave);
            view.setPenStyle(PenStyle.solid);
        }

        #endregion

        #region Metodi di classe

        public static csiRPTratto add(csiComponent component, string Nome, string Origine, string Recapito)
        {
            // Creates, defaults and registers a pipe between two named nodes with Tipo forced to
            // condotta; no geometry is set here.
            csiRPTratto w = new csiRPTratto(component);
            w.createDataRow();
            w.setDefault();
            w.Nome = Nome;
            w.Tipo = _ListofTipo[0];
            w.Origine = Origine;
            w.Recapito = Recapito;
            component.addNewObject(w, true);
            return w;
        }

        public void initQuoteIF(Double Qini, Double Qend)
        {
            // Sets vertex elevations from the terrain model minus a depth that changes linearly
            // from Qini along the link. Without a terrain, or with fewer than two vertices,
            // nothing changes.
            csiTerritorio terr = (csiTerritorio)component.getTerritorio();
            if (terr != null)
            {
                point3D[] coords = loadCoords(0);
                if (coords != null && coords.Length >= 2)
                {
                    Double quoteOrigine = terr.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                    Double quoteRecapito = terr.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false);

                    Double h1 = Qini;
                    // pend uses the 3D length from getLunghezza, and each vertex depth is Qini
                    // minus its progressive times pend. Example: Qini 1.5, Qend 2.0 and length
                    // 100 give pend -0.005, so a vertex at progressive 50 is placed 1.75 below
                    // the terrain.
                    Double pend = (Qini - Qend) / getLunghezza();
                    Double deltaH = quoteOrigine - Qini;
                    for (int i = 1; i <= coords.Length; i++)
                    {
                        Double quotaTerreno = terr.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false);
                        Double x = (csiRappresentazioneMultiLinea.getProg(this, i, false)) * pend;
                        Double deltah = h1 - x;
                        coords[i - 1].z = quotaTerreno - deltah;

                    }
                    saveCoords(0, coords);
                }
            }
        }

        /// <summary>
        /// Elenco dei grafici disponibili
        /// </summary>
        public override string[] getChartList()
        {
            // Chart names in the order of the chart modes 1, 2 and 3.
            return new string[] { "Q", "V", "DH" };
        }

        /// <summary>
        /// Dati grafici
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData Data = null;
            // Modes 1, 2 and 3 read the simulation series Q, V and DH; any other mode returns
            // null.
            if (mode.mode == 1)
                Data = component.getSimulChartData(mode, this, "Q");
            else if (mode.mode == 2)
                Data = component.getSimulChartData(mode, this, "V");
            else if (mode.mode == 3)
                Data = component.getSimulChartData(mode, this, "DH");
            return Data;
        }

        /// <summary>
        /// Comandi associabili
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, and Dictionary.Add throws if a base command already
            // uses one of the titles below.
            Dictionary<string, csiActionCommand> lst = base.getCommands();
            if (lst == null) lst = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdProperty;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bGISView = true;
            lst.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdAction;
            cmd.cmd_cad = (int)csiReaction.Update;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bGISView = true;
            // The update action is requested with drawmode View3D.
            cmd.drawmode = csiDrawMode.View3D;
            lst.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdAction;
            cmd.cmd_cad = (int)csiReaction.Locate;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Localizza";
            cmd.icon = 320;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            lst.Add(cmd.title, cmd);

            // Grafico se simulazione
            if ((component as csiRetiPressione).IsSimulation())
            {
                // The chart command is offered only while a simulation is active; component must
                // be a csiRetiPressione for this check.
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCloseCommand.cmdChart;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Grafico";
                cmd.icon = 250;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataListView = true;
                cmd.bGISView = true;
                lst.Add(cmd.title, cmd);
            }

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // This command's number is one past the commands already listed, so its value depends
            // on how many the base class and the blocks above added.
            cmd.cmd = lst.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 328;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna profilo";
            cmd.bMultipleAction = false;
            cmd.bGISView = true;
            lst.Add(cmd.title, cmd);


            // Shape editing commands are offered only when View2D.Disable is not set in the
            // configuration.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCloseCommand.cmdAction;
                cmd.cmd_cad = (int)csiReaction.EditPolyline;
                cmd.action = -1;
                cmd.bMultipleAction = false;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Modifica forma da polilinea";
                lst.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = (int)csiCloseCommand.cmdChangeVertex;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Aumenta vertici";
                cmd.bRefreshView = false;
                lst.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = (int)csiCloseCommand.cmdInvertVertex;
                cmd.bRefreshView = false;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Inverti direzione";
                cmd.bRefreshView = false;
                lst.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCloseCommand.cmdAction;
                cmd.cmd_cad = (int)csiReaction.Split;
                // The split action number is likewise the list count plus one at this point.
                cmd.action = lst.Count + 1;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Dividi";
                lst.Add(cmd.title, cmd);
            }

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdEditVertex;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 264;
            cmd.title = "Modifica forma da tabella";
            // The table editor scales values by 100 and shows metres as the unit.
            cmd.scala = 100;
            cmd.scala2 = 1;
            cmd.text = "metri";
            cmd.bMultipleAction = false;
            lst.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdListView;
            cmd.bRO = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            // List views share cmdListView and differ by mode, which checkActionCommand turns into
            // a column set; filter selects rows by Tipo.
            cmd.mode = 0;
            cmd.title = "Tutti i tratti";
            cmd.menu_group = "Tabelle";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.filter = "";
            lst.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdListView;
            cmd.bRO = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.mode = 1;
            cmd.title = "Tratti condotta";
            cmd.menu_group = "Tabelle";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.filter = "Tipo='condotta'";
            lst.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdListView;
            cmd.bRO = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.mode = 2;
            cmd.title = "Tratti pompa";
            cmd.menu_group = "Tabelle";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.filter = "Tipo='pompa'";
            lst.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCloseCommand.cmdListView;
            cmd.bRO = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            // The valve table uses mode 2, as the pump table does, so both show the same columns.
            cmd.mode = 2;
            cmd.title = "Tratti valvola";
            cmd.menu_group = "Tabelle";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bListAction = true;
            cmd.bNoObjAction = true;
            cmd.filter = "Tipo='valvola'";
            lst.Add(cmd.title, cmd);


            return lst;
        }

        /// <summary>
        /// Ottimizza il comando prima della sua esecuzione
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Parametri alternativi per il comando List
            if (ac.cmd == (int)csiCloseCommand.cmdListView)
            {
                if (ac.cmd == (int)csiCloseCommand.cmdListView)
                {
                    // Mode 0 lists every link with its ends, mode 1 adds pipe data and results,
                    // mode 2 adds length only, and mode 3 adds length and diameter; other commands
                    // pass through unchanged.
                    if (ac.mode == 0)
                        ac.columns = "Nome;Tipo;Origine;Recapito";
                    else if (ac.mode == 1)
                        ac.columns = "Nome;Origine;Recapito;Lunghezza;Diametro;Ks;Q;V;DH";
                    else if (ac.mode == 2)
                        ac.columns = "Nome;Origine;Recapito;Lunghezza";
                    else if (ac.mode == 3)
                        ac.columns = "Nome;Origine;Recapito;Lunghezza;Diametro";
                }
            }
            return ac;
        }

        /// <summary>
        /// Esegue il comando
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command key through getCommands, so the
            // command list is rebuilt on every call. The key-based branches are tried before those
            // keyed by action number.
            string reac = component.getCommandKey(getCommands(), action);
            if (reac.Equals("Dividi"))
            {
                // Splitting needs an interior vertex, so fewer than three vertices shows a message
                // and the action counts as handled.
                if (this.getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }

                // param3 carries the click as "x;y", parsed with the current culture. The nearest
                // vertex in the cached plan coordinates, filled by getNumVertex, becomes the split
                // point. A malformed param3 is still reported as handled, while an empty one goes
                // to the base action.
                if (!param3.Equals(""))
                {
                    string[] pars = param3.Split(';');
                    if (pars.Length == 2)
                    {
                        int indexV = this.getNearestVertex(coords, Convert.ToDouble(pars[0]), Convert.ToDouble(pars[1]));
                        if (indexV >= 1)
                        {
                            this.splitByVertex((sender as IEdsCADView).getCsiDrawMode(), indexV);
                            return true;
                        }
                    }
                    return true;
                }

                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
            else if (reac.StartsWith("Crea punti"))
            {
                makePoints();
                return true;
            }
            else if (action == (int)csiObject.csiActions.Synchronize3D)
            {
                // 3D synchronisation is reported as not handled.
                return false;
            }
            else if (action == (int)csiObject.csiActions.EditVertice)
            {
                // Table edits arrive as a full x;y;z coordinate string and are stored as given,
                // without parsing.
                setVar("Coordinate", param3);
                return true;
            }
            else if (action == (int)csiObject.csiActions.Expand)
            {
                expandVertex();
                csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                return true;
            }
            else if (action == (int)csiObject.csiActions.InvertVertex)
            {
                invertVertex();
                csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                return true;
            }
            else if (action == (int)csiObject.csiActions.MoveVertice)
            {
                // Rows of the vertex type are cleared first, so the list then shows only the
                // vertices made from this link.
                component.clearData(getTypeVertex());
                makeVertex();
                showVertex();
                return true;
            }
            else if (reac.Equals("Disegna profilo"))
            {
                // The profile is named after this link and reused only when its first element
                // points at this link's ID. Otherwise it is removed and rebuilt in multidrawing
                // mode with this link as its element, and then opened in LOCAL draw mode.
                string name = "_" + this.objectName() + this.Nome;
                csiProfilo p = (csiProfilo)component.getObject((int)csiObject.ot_type.OT_PROFILO,
                    "Nome", name);
                if (p != null && (p.Elementi != null && p.Elementi[0] != null && p.Elementi[0].objID == ID) == false)
                {
                    component.removeObject((int)csiObject.ot_type.OT_PROFILO, p.ID);
                    p = null;
                }
                if (p == null)
                {
                    p = new csiProfilo(component);
                    p.createDataRow();
                    p.setDefault();
                    p.Nome = name;
                    p.Tipo = csiProfilo.ViewType.mode_multidrawing;
                    p.setElements(this.getLink());
                    p.Descrizione = "Profilo " + p.Nome;

                    component.addNewObject(p);
                }
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiCloseCommand.cmdList;
                ac.ot_type = p.csiType();
                ac.objID = p.ID;
                ac.drawmode = csiDrawMode.LOCAL;
                this.component.switchCommand(ac);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Vertices
        /// </summary>
        public void makePoints()
        {
            // Makes sure a topographic point exists at every plan vertex. A vertex with no point
            // within distance 1 gets a new one at the terrain elevation, georeferenced when that
            // point reports GIS use. Without a terrain nothing happens.
            csiTerritorio ter = (csiTerritorio)component.getTerritorio();
            if (ter == null)
                return;
            point3D[] pts;
            pts = loadCoords(0);
            if (pts != null && pts.Length >= 2)
            {
                foreach (point3D pt in pts)
                {
                    csiPuntoTopografico p = csiPuntoTopografico.find(component, pt, 1);
                    if (p == null)
                    {
                        double Z = 0;
                        Z = ter.getZ(pt.x, pt.y, uSdM.m, false);
                        point3D pz = new point3D(pt.x, pt.y, Z);
                        p = csiPuntoTopografico.add(component, "", pz);
                        if (p != null && p.isGis())
                            csiGeoreferenziazione.updateObjByCAD(component, p, pz);
                    }
                }
            }
        }

        public virtual bool isGis()
        {
            // True only when the application flags GIS for this object's extension and the
            // component can be georeferenced.
            return (csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component));
        }

        /// <summary>
        /// Restituisce la quota del nodo
        /// </summary>
        public double getElevation(string nodename)
        {
            // Returns the Z of the named node, or 0 when no node is found or the object found is
            // not an RPNodo.
            csiObject nodo = csiRPNodo.find(component, nodename);
            if (nodo != null)
            {
                if (nodo.csiType() == (int)csiObject.ot_type.OT_RPNODO)
                    return ((nodo as csiRPNodo).Z);
            }
            return 0;
        }

        /// <summary>
        /// Lunghezza
        /// </summary>
        public virtual double getLunghezza()
        {
            // Defaults to the 3D length.
            return getLunghezza(true);
        }

        /// <summary>
        /// Lunghezza
        /// </summary>
        public virtual double getLunghezza(bool b3D)
        {
            // Sums segment lengths over the cached vertices, loading them only when the cache is
            // empty, so an unsaved cache edit is included. Example: (0,0,0) to (3,4,12) gives 13
            // in 3D and 5 in plan; zero or one vertex gives 0.
            double len = 0;
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return len;

            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    len += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) +
                        Math.Pow(coords[i].x - coords[i - 1].x, 2) +
                        Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    len += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) +
                        Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }

            return len;
        }

        /// <summary>
        /// Calcola lunghezza
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            // Splits the vertices into separate x and y arrays for
            // geometry.calcGeometriaPolilinea, dropping z; null input returns null.
            if (points == null)
                return null;

            double[] points1 = new double[points.Length];
            double[] points2 = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                points1[i - 1] = points[i - 1].x;
                points2[i - 1] = points[i - 1].y;
            }

            return geometry.calcGeometriaPolilinea(points1, points2);
        }

        /// <summary>
        /// Restituisce l'indice del primo vertice che ha coord (x,y) al più a meno di una certa tolleranza
        /// </summary>
        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            // Returns the 1-based number of the first vertex whose x and y each lie within eps of
            // the point (a square box, not a circle), or 0 when none does. Example: with eps 5, a
            // vertex at (100,100) matches (104,96) but not (106,100).
            if (coords == null || coords.Length == 0)
                return 0;

            for (int i = 1; i <= coords.Length; i++)
            {
                double xx = Math.Abs(coords[i - 1].x - x);
                double yy = Math.Abs(coords[i - 1].y - y);
                if (xx <= eps && yy <= eps)
                    return i;
            }

            return 0;
        }

        /// <summary>
        /// Restituisce l'indice del primo vertice che ha coord (x,y) al più vicino
        /// </summary>
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            // Linear search from vertex 1, where the strict comparison keeps the earlier vertex on
            // ties; 0 is returned only for a null or empty array.
            if (coords == null || coords.Length == 0)
                return 0;

            point3D pPoint = new point3D(x, y, 0);
            int ind = 1;
            double dist = geometry.getDist(pPoint, coords[0], true);
            for (int i = 2; i <= coords.Length; i++)
            {
                double d = geometry.getDist(pPoint, coords[i - 1], true);
                if (d < dist)
                {
                    dist = d;
                    ind = i;
                }
            }
            return ind;
        }

        /// <summary>
        /// Trova il primo indice del vertice in coords più vicino a x,y
        /// </summary>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            // In local mode the point is used as given; otherwise the drawing reference offset is
            // subtracted first to reach the object's frame.
            if (bLocal)
                return getNearestVertex(coords, x, y);
            else
            {
                csiObject refObj = component.getDrawObject(mode.view);
                csiRifInfo rif = getRif(refObj);
                return getNearestVertex(coords, x - rif.x, y - rif.y);
            }
        }

        /// <summary>
        /// Trova la progressiva della proiezione del punto x,y in 2D in
        /// base all'inclinazione del segmento più vicino
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            // The nearest vertex is found in the mode's coordinates, and loadCoords also leaves
            // them in the coords field used below. The result is that vertex's plan progressive
            // plus the distance to the point times the cosine of the angle from calcAngle. The
            // angle follows the next segment at the start, the previous one at the end, and in
            // between whichever neighbour is closer to the point.
            Double prog = 0;
            int i = getNearestVertex(mode, loadCoords(mode.drawmode), x, y, bLocal);
            if (i == 0)
                return prog;
            Double dist = geometry.getDist(x, y, coords[i - 1].x, coords[i - 1].y);
            Double angl = 0;
            if (i == 1)
            {
                angl = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i].x, coords[i].y);
                prog = getProg(i, false) + dist * Math.Cos(angl);
            }
            else if (i == this.getNumVertex())
            {
                angl = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);
                prog = getProg(i, false) + dist * Math.Cos(angl);
            }
            else
            {
                Double distP = geometry.getDist(x, y, coords[i - 2].x, coords[i - 2].y);
                Double distS = geometry.getDist(x, y, coords[i].x, coords[i].y);
                if (distS < distP)
                    angl = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i].x, coords[i].y);
                else
                    angl = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i - 2].x, coords[i - 2].y);
                prog = getProg(i, false) + dist * Math.Cos(angl);

            }
            return prog;
        }

        /// <summary>
        /// divide in due parti la rete per vertice
        /// </summary>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            // The clone gets defaults and then this link's data, but keeps its own new name. It
            // keeps vertices i to n while this link keeps 1 to i, so vertex i belongs to both.
            // Example: five vertices split at 3 leave this link with 1, 2, 3 and the new one with
            // 3, 4, 5. No node stands at vertex i, so the two ends there name none, and each part
            // takes the share of Lunghezza that its polyline has.
            csiRPTratto newEl = (csiRPTratto)this.clone();
            if (newEl != null)
            {
                newEl.setDefault();
                string nome = newEl.Nome;
                newEl.copyFrom(this);
                newEl.Nome = nome;
                // Loading through this object also fills this.coords with the full list, which the
                // second half below reads after the new element is saved.
                newEl.coords = this.loadCoords(mode.drawmode);
                double lTot = geometry.calcLenPolilinea(newEl.coords);
                List<point3D> p = new List<point3D>();
                for (int j = i; j <= newEl.coords.Length; j++)
                    p.Add(new point3D(newEl.coords[j - 1]));
                newEl.saveCoords(mode.drawmode, p.ToArray());
                newEl.Origine = "";
                newEl.Lunghezza = Lunghezza * geometry.calcLenPolilinea(p.ToArray()) / lTot;

                // The new element is registered before this link is shortened.
                component.addNewObject(newEl);


                p.Clear();
                for (int j = 1; j <= i; j++)
                    p.Add(new point3D(this.coords[j - 1]));
                saveCoords(mode.drawmode, p.ToArray());
                Recapito = "";
                Lunghezza = Lunghezza * geometry.calcLenPolilinea(p.ToArray()) / lTot;
            }
        }

        /// <summary>
        /// Verifica se x,y è associabile a un vertice
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            // Reloads the plan geometry and compares the first vertex with the point within 0.01
            // on each axis.
            double eps = 0.01;
            coords = loadCoords(0);
            if (coords == null || coords.Length == 0)
                return false;
            if (Math.Abs(coords[0].x - x) > eps || Math.Abs(coords[0].y - y) > eps)
                return false;
            return true;
        }

        /// <summary>
        /// Verifica se x,y è associabile a un vertice
        /// </summary>
        public bool isEndVertex(double x, double y)
        {
            // Same test as isStartVertex, applied to the last vertex.
            double eps = 0.01;
            coords = loadCoords(0);
            if (coords == null || coords.Length == 0)
                return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > eps ||
                Math.Abs(coords[coords.Length - 1].y - y) > eps)
                return false;
            return true;
        }

        /// <summary>
        /// Restituisce la rotazione rispetto alle assi cad del vertice index
        /// pos=0 massima, pos=1 per il segmento entrante, pos=2 per il segmento uscente
        /// pos=3=deviazione
        /// </summary>
        public double getRotZVertex(int i, int pos)
        {
            // Angles are in degrees from atan2: angle1 for the segment entering vertex i and
            // angle2 for the one leaving it, with 0 where a segment is absent. pos 0 returns the
            // entering angle unless it is 0, in which case it returns the leaving one. Example:
            // vertices (0,0), (1,0), (1,1) with i 2 give angle1 0 and angle2 90, so pos 0 and pos
            // 3 both return 90.
            double angle1 = 0;
            double angle2 = 0;
            if (coords == null)
                coords = loadCoords(0);
            if (i > 1 && coords.Length >= i)
                angle1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y,
                    coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
            if (i < coords.Length)
                angle2 = Math.Atan2(coords[i].y - coords[i - 1].y,
                    coords[i].x - coords[i - 1].x) * 180 / Math.PI;
            if (pos == 0)
            {
                if (angle1 != 0)
                    return angle1;
                else if (angle2 != 0)
                    return angle2;
                return 0.0;
            }
            else if (pos == 1)
                return angle1;
            else if (pos == 2)
                return angle2;
            else if (pos == 3)
                return angle2 - angle1;
            return 0;
        }

        /// <summary>
        /// Restituisce la coordinata del primo vertice
        /// </summary>
        public point3D getFirstVertex()
        {
            // Returns the cached point object itself, so changing it alters the cache but not the
            // stored string until saveCoords is called.
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return null;
            return coords[0];
        }

        /// <summary>
        /// Restituisce la coordinata dell'ultimo vertice
        /// </summary>
        public point3D getLastVertex()
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return null;
            return coords[coords.Length - 1];
        }

        /// <summary>
        /// Restituisce la coordinata dell'i-esimo vertice
        /// </summary>
        public point3D getVertex(int i)
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return null;
            // i is 1-based, and the cached point object is returned, as in getFirstVertex.
            return coords[i - 1];
        }

        /// <summary>
        /// Restituisce il numero di vertici della spezzata
        /// </summary>
        public int getNumVertex()
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return 0;
            return coords.Length;
        }

        /// <summary>
        /// Espande il vettore coordinate
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
        }

        /// <summary>
        /// Espande il vettore coordinate
        /// </summary>
        public void expandVertex()
        {
            // Inserts the midpoint of each segment, z included, so n vertices become 2n-1.
            // Example: (0,0,0) and (10,0,2) gain (5,0,1) between them. The hook then receives the
            // old count.
            List<point3D> vertex = new List<point3D>();
            coords = loadCoords(0);
            int numVertexBefore = coords.Length;

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D v1 = (coords[i - 1]);
                    point3D v2 = (coords[i]);
                    point3D v3 = new point3D((v1.x + v2.x) / 2, (v1.y + v2.y) / 2, (v1.z + v2.z) / 2);
                    vertex.Add(v1);
                    vertex.Add(v3);
                }
                else
                    vertex.Add(coords[i - 1]);
            }
            saveCoords(0, vertex.ToArray());
            onExpandVertex(numVertexBefore);
        }

        /// <summary>
        /// Ritorna la progressiva del vertice v
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            // Cumulative length from vertex 1 to vertex v: 0 for v 1, and the full length when v
            // exceeds the vertex count. Coordinates are loaded only when the cache is empty.
            double len = 0;
            if (coords == null)
                coords = loadCoords(0);

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    len += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (i == v)
                    break;
            }
            return len;
        }

        /// <summary>
        /// Ritorna il vertice della rete a progressiva prog
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            // Returns the vertex whose progressive equals prog within geometry.PREC, or 0 when
            // none does; the cache is used as it is.
            Double len = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    len += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (Math.Abs(prog - len) < geometry.PREC)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Ritorna il punto della rete a progressiva prog
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            // Finds the first segment whose end progressive exceeds prog and moves along it from
            // its start by the remaining distance, in plan only and with z 0. Example: for (0,0),
            // (10,0), (10,10) and prog 15, the third vertex reaches 20, leaving 5 along 90
            // degrees, which gives (10,5). A prog at or beyond the total length returns the first
            // vertex in plan.
            Double len = 0;

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    len += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (len - prog > 0)
                {
                    Double d = prog - getProg(i - 1, b3D);
                    point3D p = new point3D(0, 0);
                    Double angle = Math.Atan2(((coords[i - 1]).y - (coords[i - 2]).y),
                        ((coords[i - 1]).x - (coords[i - 2]).x));
                    p.x = (coords[i - 2]).x + (d * Math.Cos(angle));
                    p.y = (coords[i - 2]).y + (d * Math.Sin(angle));
                    return p;
                }
            }
            //non dovrebbe mai arrivare qua
            return new point3D(coords[0].x, coords[0].y, 0);
        }

        /// <summary>
        /// Controlla se due o più elementi sono convergenti in un vertice 
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec,
            string excludeName)
        {
            // Each element is cast to csiElement and its plan coordinates reloaded, and the
            // excluded name is skipped. A start match adds "I." and an end match "E." before the
            // name; the start is tested first, so an element meeting the point at both ends is
            // listed once, as I.
            List<string> inizio = new List<string>();
            if (elements != null)
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement elo = (csiElement)elements[i - 1];
                    if (elo.Nome.Equals(excludeName))
                        continue;
                    elo.coords = elo.loadCoords(0);
                    if (elo.coords[0].Equal2D(pt, prec))
                        inizio.Add("I." + elo.getName());
                    else if (elo.coords[elo.coords.Length - 1].Equal2D(pt, prec))
                        inizio.Add("E." + elo.getName());
                }
            }
            return inizio.ToArray();
        }

        /// <summary>
        /// Tipo all'interno di csiDataset di un vertice
        /// </summary>
        public virtual int getTypeVertex()
        {
            // Row type used for vertex objects by makeVertex, drawVertex and the vertex list.
            return (int)csiObject.ot_type.OT_VERTICE;
        }

        /// <summary>
        /// Splitta l'oggetto csiElement in tanti vertici
        /// </summary>
        public virtual void makeVertex()
        {
            // Creates one vertex row per plan vertex, linked to this object, with LinkPos as its
            // 1-based number and Nome formed as Nome.i. Each position is the reference offset plus
            // the vertex, divided by 100.
            csiRifInfo rif = getRif();

            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice vertex = new csiVertice(component);
                vertex.createDataRow();
                vertex.setDefault();
                vertex.Tipologia = component.getDefaultTipologia(vertex.csiType()).Nome;
                vertex.Link = this.getLink();
                vertex.LinkPos = i.ToString();
                vertex.Nome = this.Nome + "." + i.ToString();

                vertex.X = (rif.x + coords[i - 1].x) / 100;
                vertex.Y = (rif.y + coords[i - 1].y) / 100;

                component.addNewObject(vertex);
            }
        }

        /// <summary>
        /// Mostra i vertici
        /// </summary>
        public virtual void showVertex()
        {
            // Opens the list of vertex-type rows, titled with this link's kind and name.
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCloseCommand.cmdListView;
            ac.ot_type = getTypeVertex();
            ac.title = "Vertici di " + objectGoodName() + "." + Nome;
            component.switchCommand(ac);
        }

        /// <summary>
        /// Disegna i vertici
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode, Boolean bOnlyInternal)
        {
            // Counts every row of the vertex type in the component and draws them by position.
            // Fewer than two draws nothing, and bOnlyInternal skips the first and last.
            int n = component.getDataCount(getTypeVertex());
            if (n <= 1) return;

            int from = 1;
            int to = n;
            if (bOnlyInternal)
            {
                from = 2;
                to = n - 1;
            }

            for (int i = from; i <= to; i++)
                (component.getObject(this.getTypeVertex(), i) as csiVertice).draw(mode);
        }
        
        /// <summary>
        /// Restituisce il punto base
        /// </summary>
        public override point3D getBasePoint() 
        {
            // Built from the X, Y and Z getters, so it is the first plan vertex, or zeros when
            // there is no geometry.
            return new point3D(X, Y, Z);
        }

        /// <summary>
        /// Modifica il punto base
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            // Only raises the UpdateDraw flag; the geometry is already saved by the caller.
            UpdateDraw = true;
        }

        /// <summary>
        /// Restituisce il limite
        /// </summary>
        public Double[] getBounds()
        {
            // Returns minX, minY, maxX and maxY of the plan vertices, starting from ±1e10 so any
            // vertex replaces them; an empty array leaves the starting values, with min above max.
            Double[] bounds = new Double[] { 1e10, 1e10, -1e10, -1e10, };

            coords = loadCoords(0);
            foreach (point3D coord in coords)
            {
                if (coord.x < bounds[0]) bounds[0] = coord.x;
                if (coord.x > bounds[2]) bounds[2] = coord.x;
                if (coord.y < bounds[1]) bounds[1] = coord.y;
                if (coord.y > bounds[3]) bounds[3] = coord.y;
            }

            return bounds;
        }

        /// <summary>
        /// Modifica il punto base a seconda del componente che ha richiesto la modifica
        /// </summary>
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        { UpdateDraw = true; }

        /// <summary>
        /// Classe per ordinare alfanumericamente le liste
        /// </summary>
        class objStringConverter : StringConverter
        {
            /// <summary>
            /// Turns Tipo and Stile into drop-down lists that accept only listed values.
            /// </summary>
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
                // The list is chosen by property name: Tipo gets the fixed kinds, Stile the shared
                // static list filled by init, and any other property gets no list.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiRPTratto._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new StandardValuesCollection(csiRPTratto._ListofStili);
                }
                else
                    return null;
            }
        }

        #endregion
    }
    #endregion
}
