/*
 * Models a water distribution network as a single drawable root object, stores its settings in the
 * component's variable store, and links it to EPANET for checks, INP import and export, and
 * hydraulic runs. Property getters and setters read and write named variables through
 * getVar/setVar, while the outline is kept as a vertex array saved per draw shape. The Calcola
 * command goes through run, which builds an EPANET model with makeModelEPANET, writes the INP
 * file, starts epanet2d.exe, reads the binary output and hands it to retrieveResultsEPANET2, which
 * writes and reloads the simulation records. Menu entries from getCommands are numbered by
 * insertion order, and ExecuteAction rebuilds that same dictionary to turn an action number back
 * into a title. The static file name fields set by run are shared by every instance and feed the
 * EPANET launch commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Root network object: besides the distribution-system base, it implements the view-object
    /// editing calls (move, set location, vertex edits) that work on the saved outline.
    /// </summary>
    public class csiRPRete : csiDistributionSystem, ICsiViewObject
    {
        /// <summary>
        /// Category labels for the property grid; the leading letter and parenthesis make the
        /// groups sort in a stable order, since the grid orders categories alphabetically.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catEnergia = "E) Energia";
        public const string catModello = "M) Modellazione";
        public const string catRiepilogo = "R) Riepilogo";
        public const string catCaratteristicheIdrauliche = "I) Caratteristiche Idrauliche";
        public const string catQualità = "Q) Qualità";
        public const string catTempi = "D) Date e tempi di simulazione";
        public const string catReazioni = "R) Reazioni";

        /// <summary>
        /// Object type codes passed to component.getObject, getObjects, getDataCount and clearData
        /// to pick the table an operation works on; OT_RPRETE is the type this class reports from
        /// csiType.
        /// </summary>
        private const int OT_SIMULAZIONE = 177;
        private const int OT_SIMULREC = 178;
        private const int OT_ETICHETTA = 260;
        private const int OT_CURVETAB = 267;
        private const int OT_NODO = 1101;
        private const int OT_TRATTO = 1104;
        private const int OT_REAZIONI = 1109;
        private const int OT_QUALITA = 1110;
        private const int OT_PATTERN = 1111;
        private const int OT_CONTROLLO = 1113;
        private const int OT_PROFILO = 5026;
        private const int OT_RPRETE = 5075;

        /// <summary>
        /// Command codes the framework carries out itself; commands that must come back to
        /// ExecuteAction instead use bSend2obj with a number taken from the dictionary size.
        /// </summary>
        private const int CMD_DRAW = 5;
        private const int CMD_SET_PROPERTY = 6;
        private const int CMD_PLAY_SIMUL = 69;
        private const int CMD_RUN_APP = 95;
        private const int CMD_BROWSER = 150;

        /// <summary>
        /// Choices offered by objStringConverter for TipoRete; the first entry is also the fallback
        /// the TipoRete getter passes to getCheckString.
        /// </summary>
        public static string[] _ListofTipoRete =
        {
        "acquedotto",
        "irrigazione",
        "antincendio"
        };

        public static string[] _ListofTipoAggregazione =
        {
        "verifica progettuale",
        "sottoreti",
        "simulazione",
        "evoluzione"
        };

        public static string[] _ListofConfig = null;

        /// <summary>
        /// When true, and the View3D.Disable configuration key is not set, getCommands adds one
        /// more 3D draw entry.
        /// </summary>
        public static bool bDisegna3D = false;
        public static bool bCalc = true;

        /// <summary>
        /// Set by run from the active file name and shared by every instance; getCommands copies
        /// filenameInp into the two EPANET launch entries, so until run has executed the launch
        /// entries carry an empty file name.
        /// </summary>
        public static string filenameRpt = "";
        public static string filenameOut = "";
        public static string filenameInp = "";
        
        #region Class Methods
        /// <summary>
        /// Builds the wrapper without calling init, so no name is assigned and no outline is loaded
        /// or created; the other overloads call init unless bInit is false.
        /// </summary>
        public csiRPRete(csiComponent component) : base(component) { }
        public csiRPRete(csiComponent component, int index) : base(component, index) { init(); }
        public csiRPRete(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        /// <summary>
        /// Prepares a new or reloaded object: assigns the next free name, loads the default-shape
        /// outline, writes a default square when none is usable, and then refreshes the summary
        /// counters.
        /// </summary>
        public override void init()
        {
            // Only an empty name is replaced, so an object reloaded with a stored name keeps it.
            if (Nome.Equals("")) Nome = component.getNextName(csiType(), "");

            coords = loadCoords((int)enumShape.SH_DEFAULT);
            // An outline with fewer than four points, for example a stored triangle, is discarded
            // and replaced by the default square.
            if (coords == null || coords.Length < 4) setBounds();
            update();
        }

        /// <summary>
        /// Adds nothing to the base defaults.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Writes a 1000 by 1000 square with corners (0,0), (1000,0), (1000,1000), (0,1000) and
        /// saves it under SH_DEFAULT, so later loads of the default shape find it; it also replaces
        /// the cached coords array.
        /// </summary>
        public void setBounds()
        {
            coords = new point3D[4];
            coords[0] = new point3D(0, 0);
            coords[1] = new point3D(1000, 0);
            coords[2] = new point3D(1000, 1000);
            coords[3] = new point3D(0, 1000);
            saveCoords((int)enumShape.SH_DEFAULT, coords);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Cached outline vertices, relative to the reference point returned by getRif; filled
        /// lazily by the X, Y and Z getters, reloaded by getBounds for the mode's shape and by each
        /// vertex edit before it changes anything.
        /// </summary>
        public point3D[] coords;

        /// <summary>
        /// Stored under the variable Titolo; the multi-line editor allows line breaks,
        /// makeModelEPANET copies it into the EPANET title and fill overwrites it with the imported
        /// title.
        /// </summary>
        [Editor(typeof(selbeZa.edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(selbeZa.edsMultilineStringConverter))]
        [DisplayName("Titolo")]
        [Description("Titolo")]
        [Category(catGenerale)]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }
        [DisplayName("Tipo di rete")]
        [Description("Tipo di rete")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoRete
        {
            // Reads TipoRete through getCheckString, passing the first network type as fallback;
            // the setter stores any string, while the grid limits choices through
            // objStringConverter.
            get { return getCheckString("TipoRete", _ListofTipoRete[0]); }
            set { setVar("TipoRete", value); }
        }

        /// <summary>
        /// Switches the simulation features: it shows or hides rows in getHideProperties, adds the
        /// EPANET command group, changes how hydrants and duration are exported, and picks the a or
        /// b document template.
        /// </summary>
        [DisplayName("Simulazione")]
        [Description("Attiva i comandi relativi alla simulazione della rete")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Simulazione
        {
            // Stored as a boolean variable; recalc reacts to a change of this name by refreshing
            // the views.
            get { return getVarB("Simulazione"); }
            set { setVar("Simulazione", value); }
        }

        /// <summary>
        /// Hidden from the grid; kept in the variable store under Access.
        /// </summary>
        [Browsable(false)]
        public string Access
        {
            get { return getVarS("Access"); }
            set { setVar("Access", value); }
        }

        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double X
        {
            // Returns the x of the first vertex, loading shape 0 on first use; with no outline or
            // an empty one it returns 0.
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].x;
            }
            // Moves the whole outline rather than the single vertex: every point is shifted by the
            // difference from the first vertex's x. Example: first x is 0 and the value 250 gives
            // dx 250, so each x grows by 250 and the shape is saved back as shape 0.
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double dx = value - coords[0].x;
                foreach (point3D p in coords) p.x += dx;
                saveCoords(0, coords);
            }
        }
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Y
        {
            // Same lazy load and fallbacks as X, on the y coordinate of the first vertex.
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].y;
            }
            // Shifts every vertex by the same dy, keeping the outline's shape, then saves it as
            // shape 0.
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double dy = value - coords[0].y;
                foreach (point3D p in coords) p.y += dy;
                saveCoords(0, coords);
            }
        }
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Z
        {
            // Read-only: there is no setter, so moveLocation and the grid can shift the outline
            // only in plan.
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].z;
            }
        }
        [Description("Coordinate assolute del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public string PuntoBase
        {
            // Builds the absolute base point as text by adding the reference offset to the
            // relative X, Y and Z. Example: an offset of (100,200,0) with X 5, Y 7, Z 0 gives
            // (105.00,207.00,0.00).
            get
            {
                csiRifInfo r = getRif(X, Y);                       //l'origine degli assi potrebbe essere rispetto ad un altro punto
                double xa = r.x + X;
                double ya = r.y + Y;
                double za = r.z + Z;
                string s = "(" + xa.ToString("0.00") + "," + ya.ToString("0.00") + "," + za.ToString("0.00") + ")";
                return s;
            }
        }

        /// <summary>
        /// Automatic length flag for calculation lengths taken from the plan.
        /// </summary>
        [DisplayName("Lunghezze automatiche")]
        [Description("Lunghezze di calcolo automaticamente impostate dalla planimetria")]
        [Category(catModello)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool LungCalcAutom
        {
            get { return getVarB("LungCalcAutom"); }
            // Besides storing the flag, the setter copies it to the static
            // csiEMTrasporto.bLengthAutom, which every user of that class shares; the getter does
            // not push the stored value there, so the static changes only when this property is
            // set.
            set { setVar("LungCalcAutom", value); csiEMTrasporto.bLengthAutom = value; }
        }

        /// <summary>
        /// The Riepilogo counters are read-only here; update writes them, so they show the counts
        /// as of the last update call, not a live count.
        /// </summary>
        [DisplayName("Nodi")]
        [Description("Nodi")]
        [Category(catRiepilogo)]
        public int Nodi { get { return getVarI("Nodi"); } }
        [DisplayName("Sorgenti")]
        [Description("Sorgenti")]
        [Category(catRiepilogo)]
        public int Sorgenti { get { return getVarI("Sorgenti"); } }
        [DisplayName("Serbatoi")]
        [Description("Serbatoi")]
        [Category(catRiepilogo)]
        public int Serbatoi { get { return getVarI("Serbatoi"); } }
        [DisplayName("Erogatori")]
        [Description("Serbatoi")]
        [Category(catRiepilogo)]
        public int Erogatori { get { return getVarI("Erogatori"); } }
        [DisplayName("Condotte")]
        [Description("Condotte")]
        [Category(catRiepilogo)]
        public int Condotte { get { return getVarI("Condotte"); } }
        [DisplayName("Pompe")]
        [Description("Pompe")]
        [Category(catRiepilogo)]
        public int Pompe { get { return getVarI("Pompe"); } }
        [DisplayName("Valvole")]
        [Description("Valvole")]
        [Category(catRiepilogo)]
        public int Valvole { get { return getVarI("Valvole"); } }

        /// <summary>
        /// Shown read-only; the stored unit does not feed the export, since makeModelEPANET always
        /// writes LPS.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Unità di misura portate")]
        [Description("Unità di misura delle portate")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(objStringConverter))]
        public string UdmQ
        {
            // Falls back to the first EPANET unit entry through getCheckString.
            get { return getCheckString("UdmQ", EPANET._ListofUnitsRP[0]); }
            set { setVar("UdmQ", value); }
        }
        /// <summary>
        /// Chooses the head loss formula: makeModelEPANET writes it as the EPANET HEADLOSS option
        /// and check uses it to validate each pipe's roughness.
        /// </summary>
        [DisplayName("Formula di resistenza")]
        [Description("Formula di resistenza")]
        [Category(catCaratteristicheIdrauliche)]
        [TypeConverter(typeof(objStringConverter))]
        public string FormulaResistenza
        {
            get { return getCheckString("FormulaResistenza", EPANET._ListofHeadLoss[0]); }
            set { setVar("FormulaResistenza", value); }
        }
        [DisplayName("Esponente erogatori")]
        [Description("Valore dell'esponente nella formula degli erogatori")]
        [Category(catCaratteristicheIdrauliche)]
        public double nErogatori
        {
            get { return getVarD("nErogatori"); }
            set { setVar("nErogatori", value); }
        }

        /// <summary>
        /// Passed as the duration when checkSimulationObject has to create a simulation object;
        /// hidden in the grid while Simulazione is false.
        /// </summary>
        [DisplayName("Durata totale")]
        [Description("Durata totale")]
        [Category(catTempi)]
        public string DurataTotale
        {
            get { return getVarS("DurataTotale"); }
            set { setVar("DurataTotale", value); }
        }

        /// <summary>
        /// Calculation step used as the simulation step, both when checkSimulationObject creates
        /// the simulation object and when it resets an existing one.
        /// </summary>
        [DisplayName("Passo di calcolo")]
        [Description("Passo di calcolo per l'analisi idraulica")]
        [Category(catTempi)]
        public string PassoIdr
        {
            get { return getVarS("PassoIdr"); }
            set { setVar("PassoIdr", value); }
        }

        #endregion

        #region Adeguata per Oggetti Esteticas

        /// <summary>
        /// Proprietà da nascondere nei dialoghi
        /// </summary>
        public override string[] getHideProperties()
        {
            // A new list is built on each call, so toggling Simulazione, whose Refresh attribute
            // redraws the grid, changes the hidden rows right away.
            List<string> A = new List<string>();

            A.AddRange(new string[] { "X", "Y", "Z", "PuntoBase", "Elementi","LargSezione","NPuntiSezione" });
            // Duration rows are hidden only outside simulation mode; the position rows are always
            // hidden.
            if (!Simulazione)
            {
                A.AddRange(new string[] {"DurataTotale", "HydraulicTS" });
            }
            return A.ToArray();
        }
        /// <summary>
        /// Inizializza i dati utili al disegno
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            // Gets the object that owns the view being drawn, whose type is compared with this
            // object's type.
            csiObject father = component.getDrawObject(mode.view);

            //sullo stesso oggetto servono solo proprietà dell'oggetto (es: temperatura dell'acqua (OBJ_ACQUA)) 
            //opppure solo quelle del padre (es: raggio dell'emettitore), non ha senso disegnare il padre dentro se stesso
            bool bFather = (father.csiType() == csiType());

            // References are drawn in every mode except the flow view.
            if (mode.drawmode != (int)enumShape.SH_FLOW) component.drawReferences(mode, getLink());

            // Child objects, their labels and profiles are drawn only when the mode asks for
            // children; the simulation date text and the final layer reset run either way.
            if (mode.bShowChildreen)
            {
                // Copy of the caller's mode with both show flags on; it is reused for every child,
                // and the flags are overwritten from each access entry before each draw.
                csiDrawMode M = new csiDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode,
                    mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
                M.tags = mode.tags;
                M.EsportaLayer = mode.EsportaLayer;

                // Access entries registered for this type; each names a child object type and the
                // 2D, 3D, child and container flags used when drawing it.
                List<csiObjectAccess> A = component.getAccessObject(csiType());
                if (A != null)
                    for (int i = 1; i <= A.Count; i++)
                    {
                        csiObjectAccess a = A[i - 1];
                        // An entry can hide its type only in the default plan mode or the solid
                        // mode; in any other draw mode it is always drawn.
                        if (!a.bDrawShow && mode.drawmode == (int)enumShape.SH_DEFAULT) continue;
                        if (!a.bDraw3DShow && mode.drawmode == (int)enumShape.SH_SOLID) continue;

                        // The object at index 0 stands for the whole type: it supplies the layer
                        // name and the label flag, while the loop below draws the records at
                        // 1-based indices.
                        csiObject realObj = component.getObject(a.ot_type, 0);
                        if (realObj != null)
                        {
                            string sLayer = realObj.getLayerName(mode);
                            // When the layer is missing, the children of this type are skipped,
                            // but their labels below are still drawn because that check sits
                            // outside this branch.
                            if (mode.view.isOnLayer(sLayer))        //provo a cambiare il layer, se non esiste salto
                            {
                                // Indices run from 1 to getDataCount, the convention getObject
                                // uses for records.
                                for (int j = 1; j <= component.getDataCount(a.ot_type); j++)
                                {
                                    csiObject obj = component.getObject(a.ot_type, j);
                                    // The layer is switched before every child, so each child
                                    // starts on its type's layer whatever layer the previous draw
                                    // left active.
                                    mode.view.changeLayer(sLayer);

                                    M.bShowChildreen = a.bShowChildreen;
                                    M.bShowContainer = a.bShowContainer;
                                    obj.draw(M);
                                }
                            }
                            // Labels are filtered by element type name and by a view key built
                            // from the draw mode number and the view mode name, such as
                            // 0.Simulazione; they are drawn with the caller's mode, not the child
                            // copy.
                            if (realObj.HasEtichette())
                            {
                                string s = "" + mode.drawmode;
                                if (!mode.viewmode.Equals("")) s = s + "." + mode.viewmodeName;
                                csiObject[] ols = component.getObjects(OT_ETICHETTA,
                                        "TipoElemento", realObj.objectName(),
                                        "LinkView", s, false);
                                if (ols != null)
                                {
                                    foreach (csiObject ele in ols) ele.draw(mode);
                                }
                            }
                        }
                    }

                //profili
                if (getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    // Profiles are drawn only under the Definizione profili view label; since
                    // getViewMode returns null in this class, getViewModeLabel gives an empty
                    // string here unless a derived class supplies view modes.
                    for (int i = 1; i <= component.getDataCount(OT_PROFILO); i++)
                    {
                        csiProfilo o = (csiProfilo)component.getObject(OT_PROFILO, i);
                        // Profiles with no elements, or whose name starts with an underscore, are
                        // skipped.
                        if (o.Elementi != null)
                            if (o.Elementi.Length >= 1)
                                if (!o.Nome.StartsWith("_"))
                                {
                                    mode.view.changeLayer(o.getLayerName(mode));
                                    // Each profile gets its own section-mode draw context on the
                                    // profile's layer.
                                    csiDrawMode MM = new csiDrawMode(mode.view, (int)enumShape.SH_SECTION, true, true, mode.viewmode, mode.viewmodeName);
                                    o.draw(MM);
                                }
                    }
                }
            }

            // In the Simulazione view the current simulation date is written as text at the
            // origin, only when a simulation object exists.
            if (mode.viewmodeName.Equals("Simulazione"))
            {
                csiSimulazione so = component.getSimulObject();
                if (so != null) mode.cadView().addText(0, 0, so.DataCorrente.ToString(), 10);
            }
            // Returns to layer 0 so drawing that follows does not land on the last child or
            // profile layer.
            mode.view.changeLayer("0");
        }

        /// <summary>
        /// Returns the plan bounding box as [xmin, ymin, xmax, ymax] of the outline for the mode's
        /// shape, with shape 0 when mode is null. Example: the default square gives [0, 0, 1000,
        /// 1000].
        /// </summary>
        public override double[] getBounds(csiDrawMode mode)
        {
            int ishape = 0;
            if (mode != null) ishape = mode.drawmode;
            coords = loadCoords(ishape);
             // When the shape has no outline, the default square is written under SH_DEFAULT and
             // the same shape is reloaded; for a shape other than SH_DEFAULT that reload can still
             // be null, and null is returned.
             if (coords == null) 
            {
                setBounds();
                coords = loadCoords(ishape);
            }
            if (coords == null) return null;
            // Sentinels of plus and minus 1e9 start the min and max search; an empty array leaves
            // them untouched and they are returned as they are.
            double xi = 1.0e+9, yi = 1.0e+9;
            double xf = -1.0e+9, yf = -1.0e+9;
            foreach (point3D p in coords)
            {
                if (p.x < xi) xi = p.x;
                if (p.x > xf) xf = p.x;
                if (p.y < yi) yi = p.y;
                if (p.y > yf) yf = p.y;
            }
            double[] B = new double[4];
            B[0] = xi;
            B[1] = yi;
            B[2] = xf;
            B[3] = yf;
            return B;
        }

        #region ICsiView Members
        /// <summary>
        /// This class offers no alternative view modes for any draw mode.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            return null;
        }
        /// <summary>
        /// Maps the mode's 1-based view mode number to its label. Example: with labels [a, b], view
        /// mode 2 gives b, while 0 or 5 falls back to a; no labels gives an empty string.
        /// </summary>
        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            var aViewMode = getViewMode(mode.drawmode);
            if (aViewMode == null) return "";
            if (aViewMode.Count == 0) return "";
            if (mode.viewmode > 0 && mode.viewmode <= aViewMode.Count) return aViewMode[mode.viewmode - 1];
            return aViewMode[0];
        }
        #endregion
        /// <summary>
        /// When the viewing object is of the parent type, a fixed reference is returned instead of
        /// the base class lookup.
        /// </summary>
        public override csiRifInfo getRif(csiObject objView)
        {
            if (objView.csiType() == csiParent())
            {
                return new csiRifInfo(0, 0, 0, 1, 0);
            }
            return base.getRif(objView);
        }
        /// <summary>
        /// Elevation is 0 for every plan position.
        /// </summary>
        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            return 0;
        }

        #region ActionCommand
        /// <summary>
        /// Only a change of Simulazione triggers a view refresh; every name reports success.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name == "Simulazione") component.UpdateViews(0);
            return true;
        }

        /// <summary>
        /// Builds the command menu keyed by title. Entries that come back to ExecuteAction get cmd
        /// equal to the current count plus one, so the number depends on which conditional entries
        /// came before. Example: with no map and no extra 3D entry there are three entries, so
        /// Check modello gets 4, Calcola 5, Importa file INP 6 and Esporta file INP 7; the map
        /// entry moves them all up by one.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> A = new Dictionary<string, csiActionCommand>();

            csiActionCommand a;

            //3) Proprietà
            a = new csiActionCommand(component, this);
            // The framework opens the property editor for this object by type and ID.
            a.cmd = CMD_SET_PROPERTY;        //cambiare proprietà
            a.ot_type = csiType();
            a.objID = ID;
            a.title = "Proprietà";
            a.icon = 14;
            a.bCADView = true; a.bDataListView = true;
            A.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = CMD_DRAW;        //disegna
            a.ot_type = csiType();
            a.objID = ID;
            a.icon = 1058;
            a.bDataEditView = true;
            a.title = "Disegna";
            A.Add(a.title, a);
            
            a = new csiActionCommand(component, this);
            a.cmd = CMD_DRAW;        //disegna
            a.drawmode = (int)enumShape.SH_SOLID;
            a.ot_type = csiType();
            a.objID = ID;
            a.icon = 413;
            a.bDataEditView = true;
            a.title = "Disegna 3D";
            A.Add(a.title, a);
            // The map entry appears only when GIS is enabled for the model extension and the
            // component can be georeferenced.
            if (csiTaskManager.app.getFlagGIS(component.getModelExt()) && csiGeoreferenziazione.canGeoreference(component)) {
                a = new csiActionCommand(component, this);
                a.cmd = CMD_BROWSER;
                a.ot_type = csiType();
                a.objID = ID;
                a.icon = 457;
                a.bDataEditView = true;
                a.title = "Mappa";
                A.Add(a.title, a);
            }
            // Extra solid-mode draw entry, controlled by the static flag and the configuration
            // key.
            if (csiRPRete.bDisegna3D)
                if (!csiConfig.getValue("View3D.Disable", false))
                {
                    a = new csiActionCommand(component, this);
                    a.cmd = CMD_DRAW;        //disegna
                    a.ot_type = csiType();
                    a.objID = ID;
                    a.drawmode = (int)enumShape.SH_SOLID;
                    a.title = "Disegna 3D";
                    a.icon = 413;
                    A.Add(a.title, a);
                }

            // Check is sent back to this object and shown in the CAD, edit, list and tree views;
            // the view is not refreshed because the check only posts messages.
            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            a.cmd = A.Count + 1;
            a.bCADView = true; a.bDataEditView = true; a.bDataListView = true; 
            a.ot_type = csiType();
            a.objID = ID;
            a.title = "Check modello";
            a.icon = 1135;
            a.bRefreshView = false;
            a.bDataTreeView = true;
            A.Add(a.title, a);

            // Calcola is sent back to this object, where ExecuteAction runs it through run.
            a = new csiActionCommand(component, this);
            a.cmd = A.Count + 1;
            a.bSend2obj = true;
            a.ot_type = csiType();
            a.objID = ID;
            a.icon = 1055;
            a.title = "Calcola";
            a.bDataEditView = true; a.bCADView = true;
            A.Add(a.title, a);

            // The EPANET group (import, export, launch, open, player) exists only in simulation
            // mode.
            if (IsSimulation())
            {
                //Importa INP
                a = new csiActionCommand(component, this);
                a.cmd = A.Count + 1;
                a.bSend2obj = true;
                a.ot_type = csiType();
                a.objID = 1;
                a.icon = 1193;
                a.title = "Importa file INP";
                a.menu_group = "EPANET";
                a.bDataEditView = true; a.bListAction = true; a.bNoObjAction = true;
                A.Add(a.title, a);

                a = new csiActionCommand(component, this);
                a.cmd = A.Count + 1;
                a.bSend2obj = true;
                a.menu_group = "EPANET";
                a.ot_type = csiType();
                a.objID = ID;
                a.title = "Esporta file INP";
                a.bListAction = true; a.bNoObjAction = true;
                a.icon = 2;
                a.bDataEditView = true;
                A.Add(a.title, a);

                // Both launch entries run an external application on filenameInp, the INP path of
                // the last run; they differ only in title.
                a = new csiActionCommand(component, this);
                a.cmd = CMD_RUN_APP;
                a.filename = filenameInp;
                a.menu_group = "EPANET";
                a.title = "Lancia EPANET";
                a.icon = 347;
                a.bDataEditView = true; a.bListAction = true; a.bNoObjAction = true;
                A.Add(a.title, a);

                a = new csiActionCommand(component, this);
                a.cmd = CMD_RUN_APP;
                a.filename = filenameInp;
                a.menu_group = "EPANET";
                a.title = "Apri file con EPANET";
                a.icon = 347;
                a.bDataEditView = true; a.bListAction = true; a.bNoObjAction = true;
                A.Add(a.title, a);

                // Starts the simulation player, handled by the framework.
                a = new csiActionCommand(component, this);
                a.cmd = CMD_PLAY_SIMUL;        //avvia player
                a.ot_type = csiType();
                a.objID = ID;
                a.title = "Player";
                a.icon = 304;
                a.bDataEditView = true;
                A.Add(a.title, a);
            }

            return A;
        }

        #region executeaction
        /// <summary>
        /// Maps the action number to a title by rebuilding the command dictionary, then matches it:
        /// titles starting with Check, Importa or Esporta, or exactly Calcola, are handled here;
        /// every other command, such as properties, drawing, map, launch and player, goes to the
        /// base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sCommand = component.getCommandKey(getCommands(), action);

            //Check
            if (sCommand.StartsWith("Check"))
            {
                // The check runs inside the framework's calculation process, which calls check
                // with mode 0.
                csiActionCommand A = new csiActionCommand(component, sender);
                A.CalculateProcess("Check", check, 0);
                return true;
            }

            //Importa

            if (sCommand.StartsWith("Importa"))
            {
                // An empty name means the dialog gave no file, and nothing is imported.
                string filename = csiActionCommand.OpenFileDialog(component, this,
                    "Select a INP file", "INP files|*.INP", "");

                if (!filename.Equals(""))
                {
                    importINP(filename);
                }
                return true;
            }

            //Calcola

            if (sCommand.Equals("Calcola"))
            {
                csiActionCommand A = new csiActionCommand(component, sender);
                // The calculation runs through the framework process with mode 0, so run skips the
                // messages it guards with mode 1.
                A.CalculateProcess("Calcolo", run, 0); 

                return true;
            }

            //Esporta INP

            if (sCommand.StartsWith("Esporta"))
            {
                // Export needs no dialog: the INP file goes next to the active file with its
                // extension changed to .INP, replacing any file already there.
                string filename = component.getActiveFileName(0);
                filename = Path.ChangeExtension(filename, ".INP");
                if (!exportINP(filename)) csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");

                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Length of the network; this class returns 0.
        /// </summary>
        public virtual double getLunghezza()
        {
            return 0;
        }

        /// <summary>
        /// Checks the model and adds messages to the component's shared list without clearing it
        /// first: sources and tanks, demand totals for junctions, hydrants and emitters, then pipe
        /// ends, diameter range and roughness.
        /// </summary>
        public List<csiObjectMsgLink> check(int mode)
        {
            csiObject[] O = null;
            component.addMessage("CONTROLLO PRESENZA SORGENTI E SERBATOI");
            // Uses the stored counters written by update, so a model edited since the last update
            // is judged on the old counts.
            if (Sorgenti + Serbatoi == 0) component.addError("Non ci sono nè serbatoi nè sorgenti!");

            component.addMessage("CONTROLLO DOMANDA NODI GIUNZIONE");
            // Junction demands Qm are summed in litres per second, as the message states.
            double dTot = 0;
            O = component.getObjects(OT_NODO, "Tipo", "giunzione");
            if (O != null)
                if (O.Length > 0)
                {
                    for (int i = 1; i <= O.Length; i++)
                    {
                        csiRPNodo a = O[i - 1] as csiRPNodo;
                        dTot = dTot + a.Qm;
                    }
                    component.addMessage(string.Format("Totale domanda nei nodi giunzione: {0} l/s",dTot));
                }

            component.addMessage("CONTROLLO DOMANDA IDRANTI");
            dTot = 0;
            // Hydrant demand Qmin is in litres per minute and is divided by 60 for litres per
            // second. Example: three hydrants of 300 l/min give 900 l/min, reported as 15 l/s.
            O = component.getObjects(OT_NODO, "Tipo", "idrante");
            if (O != null)
                if (O.Length > 0)
                {
                    for (int i = 1; i <= O.Length; i++)
                    {
                        csiRPNodo a = O[i - 1] as csiRPNodo;
                        dTot = dTot + a.Qmin;
                    }
                    component.addMessage(string.Format("Totale domanda idranti: {0} l/min => {1:0.##} l/s", dTot, (dTot / 60)));
                }

            component.addMessage("CONTROLLO EROGATORI");
            dTot = 0;
            // Emitter demands are summed the same way from Qm; the message gives no unit.
            O = component.getObjects(OT_NODO, "Tipo", "erogatore");
            if (O != null)
                if (O.Length > 0)
                {
                    for (int i = 1; i <= O.Length; i++)
                    {
                        csiRPNodo a = O[i - 1] as csiRPNodo;
                        dTot = dTot + a.Qm;
                    }
                    component.addMessage(string.Format("Totale domanda erogatori {0}", dTot));
                }
            component.addMessage("CONTROLLO TRATTI: origine e recapito, diametri e scabrezze");
            // Every pipe record is checked; a table with no records is reported as an error.
            O = component.getObjects(OT_TRATTO);
            if (O != null && O.Length > 0)
            {
                for (int i = 1; i <= O.Length; i++)
                {
                    csiRPTratto a = O[i - 1] as csiRPTratto;
                    if (a.Origine == "" || a.Recapito == "") component.addError("Il tratto " + a.Nome + " non ha origine o recapito");
                    // Diameters from 10 to 3000 inclusive pass; 5 or 3500 raise an error.
                    if (a.Diametro < 10 || a.Diametro > 3000) component.addError("Il tratto " + a.Nome + " ha un diametro fuori range");
                    // AcqNet.checkScabrezza returns an empty string when the roughness suits the
                    // chosen formula, otherwise the text added to the error.
                    string mes = AcqNet.checkScabrezza(FormulaResistenza, a.Ks);
                    if (mes != "") component.addError("Il tratto " + a.Nome + " ha una scabrezza fuori range per la formula " + FormulaResistenza + ": " + mes);
                }
            }
            else component.addError("Non ci sono condotte");

            // Counts errors and warnings in the whole shared list, so entries added before this
            // check also count.
            if (component.getCountMessages(csiObjectMsgLink.Tipo.error) + component.getCountMessages(csiObjectMsgLink.Tipo.warning) > 0)
                component.addMessage("Check eseguito con warnings o errori");
            else component.addMessage("Check eseguito con successo");

            // Returns the component's own message list, not a copy.
            return component.messages;
        }

        /// <summary>
        /// This class builds no graph and returns null.
        /// </summary>
        public virtual Grafo getGrafo()
        {
            return null;
        }
        #endregion
        #endregion

        #region ICsiViewObject Members
        /// <summary>
        /// Goes through the X and Y setters, so every vertex is moved and the outline is saved
        /// twice, once per axis.
        /// </summary>
        public void moveLocation(IEdsCADView cadview, double dx, double dy)
        {
            X = X + dx;
            Y = Y + dy;
        }

        /// <summary>
        /// Replaces the outline with the given absolute points turned into relative ones by
        /// subtracting the reference offset. Inside this method X, Y and Z are the array
        /// parameters, not the properties. Example: an offset x of 100 and an input x of 150 store
        /// 50.
        /// </summary>
        public void setLocation(IEdsCADView cadview , double[] X, double[] Y, double[] Z)
        {
            csiRifInfo r = getRif();               //l'origine degli assi potrebbe essere rispetto ad un altro punto
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                // Without a Z array the vertices are stored at z 0.
                if (!object.Equals(Z, null))
                    coords[i - 1] = new point3D(X[i - 1] - r.x, Y[i - 1] - r.y, Z[i - 1] - r.z);
                else coords[i - 1] = new point3D(X[i - 1] - r.x, Y[i - 1] - r.y, 0);
            }
            saveCoords((int)enumShape.SH_DEFAULT, coords);
        }

        public void moveVertex(int index , double dx , double dy)
        {
            // The index is 1-based; the displacement is added to relative coordinates as it is,
            // since a difference needs no reference offset.
            coords = loadCoords((int)enumShape.SH_DEFAULT);
            if (coords == null) return;

            //spostamento
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            coords = Polygon.trasform2Standard(coords);             //questa operazione garantisce che la poligonale creata sia ok
             
            //salvo
            saveCoords((int)enumShape.SH_DEFAULT, coords);
        }

        public void removeVertex(int index)
        {
            //carico
            coords = loadCoords((int)enumShape.SH_DEFAULT);
            if (coords == null) return;

            // Reloads the saved default outline first, so edits always start from the stored state
            // rather than the cache.
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);             //questa operazione garantisce che la poligonale creata sia ok
             
            //salvo
            saveCoords((int)enumShape.SH_DEFAULT, coords);
        }
        public void insertVertex(int index, double x, double y)
        {
            //carico
            coords = loadCoords((int)enumShape.SH_DEFAULT);
            if (coords == null) return;

            // The new vertex comes in absolute coordinates and is made relative by subtracting the
            // reference offset before it is inserted.
            csiRifInfo r = getRif();
            coords = Polygon.insertVertex(coords, index, x - r.x, y - r.y);
            coords = Polygon.trasform2Standard(coords);             //questa operazione garantisce che la poligonale creata sia ok
             
            //salvo
            saveCoords((int)enumShape.SH_DEFAULT, coords);
        }
        #endregion

        #region Adeguata per ICsiObject
        /// <summary>
        /// Returns the outline extents [width, depth, height] from the cached coords without
        /// reloading them. Example: the default square at z 0 gives [1000, 1000, 0].
        /// </summary>
        public double[] getDim()
        {
            double xi = 1.0e+9, yi = 1.0e+9, zi = 1.0e+9;
            double xf = -1.0e+9, yf = -1.0e+9, zf = -1.0e+9;
            foreach (point3D p in coords)
            {
                if (p.x < xi) xi = p.x;
                if (p.x > xf) xf = p.x;
                if (p.y < yi) yi = p.y;
                if (p.y > yf) yf = p.y;
                if (p.z < zi) zi = p.z;
                if (p.z > zf) zf = p.z;
            }
            double[] B = new double[3];
            B[0] = xf - xi;
            B[1] = yf - yi;
            B[2] = zf - zi;
            return B;
        }

        /// <summary>
        /// The network is a single object per model.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Restituisce la quota del terreno. la quota non dipende dal posizionamento. Nel caso di strutture strane si può fare così
        /// </summary>
        public double getZo(double x, double y)
        {
            return getZo();
        }

        /// <summary>
        /// restituisce la quota del terreno
        /// </summary>
        public double getZo()
        {
            return 0;
        }

        /// <summary>
        /// Restituisce la quota della falda in posizione x,y
        /// </summary>
        public double getH(double x, double y)
        {
            return 0;
        }

        #endregion

        #region Aggiornamento e calcolo del dominio

        /// <summary>
        /// Chooses the CAD file for the mode. With no shared CAD, the name is built from active
        /// file parts 3 and 2, a dot and the object's name, with a suffix per draw mode: .dwg for
        /// the default, _3D, _prf, _sez and _schema for the others, and an underscore plus the
        /// number for any other mode, such as _7.dwg.
        /// </summary>
        public override string getViewName(csiDrawMode mode)
        {
            string sShared = component.getSharedCad(this, mode);
            if (sShared.Equals(""))
            {
                //nome del cad di visualizzazione diverso dal nome dell'UM
                //in genere serve per dare a tutto il progetto un cad solo
                string viewname = component.getActiveFileName(3) + component.getActiveFileName(2) + "." + this.objectGoodName();
                if (mode.drawmode == (int)enumShape.SH_DEFAULT) viewname = viewname + ".dwg";
                else if (mode.drawmode == (int)enumShape.SH_SOLID) viewname = viewname + "_3D.dwg";
                else if (mode.drawmode == (int)enumShape.SH_PROFILE) viewname = viewname + "_prf.dwg";
                else if (mode.drawmode == (int)enumShape.SH_SECTION) viewname = viewname + "_sez.dwg";
                else if (mode.drawmode == (int)enumShape.SH_SCHEMA) viewname = viewname + "_schema.dwg";
                else viewname = viewname + "_" + mode.drawmode + ".dwg";
                return viewname;
            }
            else
            {
                // A shared name that carries a directory is used as it is; otherwise it is placed
                // under the active file's folder.
                if (!Path.GetDirectoryName(sShared).Equals("")) return sShared;
                else return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + sShared;
            }
        }
        public override bool showWizard()
        {
            return true;
        }
        /// <summary>
        /// Type name RPRete, the name other code uses to find this type.
        /// </summary>
        public override string objectName()
        {
            return "RPRete";
        }

        /// <summary>
        /// The type code from this method is the one makeModelEPANET uses to fetch the network at
        /// index 1.
        /// </summary>
        public override int csiType()
        {
            return OT_RPRETE;
        }

        public override int getIcon(int mode)
        {
            return 177;
        }

        public override string getName()
        {
            return Nome;
        }

        public override bool includiInTavola()
        {
            return true;
        }

        /// <summary>
        /// The object's key property is Nome.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }
        #endregion

        /// <summary>
        /// attributi:
        /// Titolo
        /// Nodi: numero di nodi (Q.H)
        /// </summary>
        #region update
        public void update()
        {
            //conta i nodi
            setVarI("Nodi", component.getDataCount((int)enumObjType.OT_NODO, "Tipo", "giunzione"));

            //conta le sorgenti
            setVarI("Sorgenti", component.getDataCount((int)enumObjType.OT_NODO, "Tipo", "sorgente"));

            //conta i serbatoi
            setVarI("Serbatoi", component.getDataCount((int)enumObjType.OT_NODO, "Tipo", "serbatoio"));

            //conta gli erogatori
            setVarI("Erogatori", component.getDataCount((int)enumObjType.OT_NODO, "Tipo", "erogatore"));

            //conta le condotte
            setVarI("Condotte", component.getDataCount((int)enumObjType.OT_TRATTO, "Tipo", "condotta"));

            //conta le pompe
            setVarI("Pompe", component.getDataCount((int)enumObjType.OT_TRATTO, "Tipo", "pompa"));

            //conta le valvole
            setVarI("Valvole", component.getDataCount((int)enumObjType.OT_TRATTO, "Tipo", "valvola"));

        }
        #endregion
        /// <summary>
        /// Same value as the Simulazione property.
        /// </summary>
        public bool IsSimulation()
        {
            return Simulazione;
        }
        
        #region Import/Export INP code
        /// <summary>
        /// Riempie il modello a partire dai dati EPANET
        /// </summary>
        public void fill(EPANET epanet)
        {
            // Rebuilds the model from a parsed EPANET network. All target tables are cleared
            // first, then nodes, reservoirs, tanks, pipes, pumps, valves, controls, rules, curves,
            // quality, emitters and backdrop are loaded in that order, with executeProcess
            // advancing from 10 to 100. Pipes must come after nodes because their geometry looks
            // the end nodes up.
            component.executeProcess = 10;
            component.executeProcessLabel = "Azzeramento dati";

            component.clearData(OT_NODO);
            component.clearData(OT_TRATTO);
            component.clearData(OT_CURVETAB);
            component.clearData(OT_PATTERN);
            component.clearData(OT_QUALITA);
            component.clearData(OT_REAZIONI);
            component.clearData(OT_CONTROLLO);
            component.clearData(523);
            component.clearData(611);

            Titolo = epanet.title;

            //riempio i nodi forziani junctions 
            component.executeProcess = 15;
            component.executeProcessLabel = "Caricamento nodi";
            // Junctions are added with the near-point check off, and a topographic point is placed
            // one unit above each junction; the check is turned back on before the reservoirs.
            csiPuntoTopografico.bCheckNear = false;
            for (int i = 1; i <= epanet.junctions.Count; i++)
            {
                EPANET.Junction nodo = epanet.junctions[i - 1];
                // Coordinates and elevation go through ToSI_L and base demand through ToLps, so
                // the stored demand is in litres per second.
                csiRPNodo r = csiRPNodo.add(component, nodo.ID, epanet.ToSI_L(nodo.x), epanet.ToSI_L(nodo.y), "", nodo.Tag, epanet.ToSI_L(nodo.Elevation), epanet.ToLps(nodo.BaseDemand),
                            nodo.DemandPattern, 0);
                r.HasCoords = nodo.hasCoord;
                csiPuntoTopografico pt = csiPuntoTopografico.add(component, r.Nome, new point3D(r.X, r.Y, r.Z + 1));
            }
            component.addMessage(string.Format("Importati {0} nodi", epanet.junctions.Count));

            component.executeProcess = 30;
            component.executeProcessLabel = "Caricamento sorgenti";
            csiPuntoTopografico.bCheckNear = true;
            foreach (EPANET.Reservoir res in epanet.reservoirs)
            {
                // Reservoir coordinates come from the coordinates section; when absent the node
                // sits at (0,0) and HasCoords stays false, so makeModelEPANET will not write
                // coordinates for it.
                double[] xy = epanet.getCoord(res.ID);
                csiRPNodo r = csiRPNodo.add(component, res.ID, epanet.ToSI_L(xy == null ? 0 : xy[0]), epanet.ToSI_L(xy == null ? 0 : xy[1]), "", res.Tag, 0, 0, res.Pattern, 0);
                r.Tipo = "sorgente";
                // The reservoir head is stored as Ht, converted with ToSI_L.
                r.Ht = epanet.ToSI_L(res.Head);
                r.HasCoords = xy != null;
            }
            component.addMessage(string.Format("Importate {0} sorgenti", epanet.reservoirs.Count));

            component.executeProcess = 31;
            component.executeProcessLabel = "Caricamento serbatoi";
            foreach (EPANET.Tank tank in epanet.tanks)
            {
                double[] xy = epanet.getCoord(tank.ID);
                // The tank elevation comes from the second field of its raw data, converted with
                // ToSI_L; demand and pattern are left empty.
                csiRPNodo r = csiRPNodo.add(component, tank.ID, epanet.ToSI_L(xy == null ? 0 : xy[0]), epanet.ToSI_L(xy == null ? 0 : xy[1]), "", "", epanet.ToSI_L(ExtConvert.ToDouble(tank.data[1])), 0, "", 0);
                r.Tipo = "serbatoio";
                r.HasCoords = xy != null;
            }
            component.addMessage(string.Format("Importati {0} serbatoi", epanet.tanks.Count));

            component.executeProcess = 32;
            component.executeProcessLabel = "Caricamento condotte";
            for (int i = 1; i <= epanet.pipes.Count; i++)
            {
                EPANET.Pipe pipe = epanet.pipes[i - 1];
                // Each pipe is added with its end node IDs; length and diameter are converted,
                // roughness and minor loss are copied as they are.
                csiRPTratto t = csiRPTratto.add(component, pipe.ID, pipe.Node1, pipe.Node2);
                t.Lunghezza = epanet.ToSI_L(pipe.Length);
                t.Diametro = epanet.ToSI_Diameter(pipe.Diameter);
                t.Ks = pipe.Roughness;
                t.Kc = pipe.MinorLoss;
                // Only a status equal to Closed, in any letter case, gives Chiuso; anything else,
                // including an empty status, gives Aperto.
                t.StatoIni = pipe.Status.Equals("Closed", StringComparison.OrdinalIgnoreCase) ? "Chiuso" : "Aperto";
                csiRPNodo csi1 = csiRPNodo.find(component, pipe.Node1);
                csiRPNodo csi2 = csiRPNodo.find(component, pipe.Node2);
                // Geometry is saved only when both end nodes exist: the start node, the vertices
                // whose name matches the pipe ID in file order, then the end node, with both end
                // points at z 0.
                if (csi1 != null && csi2 != null)
                {
                    List<point3D> coord = new List<point3D>();
                    coord.Add(new point3D(csi1.X, csi1.Y, 0));
                    foreach (EPANET.linkPoint lp in epanet.vertices)
                        if (lp.Name.Equals(pipe.ID)) coord.Add(new point3D(lp.x, lp.y, lp.z));

                    coord.Add(new point3D(csi2.X, csi2.Y, 0));
                    t.saveCoords(0, coord.ToArray());
                }
            }
            component.addMessage(string.Format("Importate {0} condotte", epanet.pipes.Count));

            component.executeProcess = 50;
            component.executeProcessLabel = "Caricamento pompe";
            foreach (EPANET.Pump pump in epanet.pumps)
                csiRPTratto.add(component, pump.ID, pump.data[1], pump.data[2]).Tipo = "pompa";
            component.addMessage(string.Format("Importate {0} pompe", epanet.pumps.Count));
        
            component.executeProcess = 55;
            component.executeProcessLabel = "Caricamento valvole";
            foreach (EPANET.Valve valve in epanet.valves)
                csiRPTratto.add(component, valve.ID, valve.data[1], valve.data[2]).Tipo = "valvola";
            component.addMessage(string.Format("Importate {0} valvole", epanet.valves.Count));
            
            component.executeProcess = 60;
            component.executeProcessLabel = "Caricamento patterns";
            foreach (EPANET.Control c in epanet.controls)
            {
                // Each control is converted to SI in place before its description is stored as a
                // Simple control, the type makeModelEPANET sends back to addControl.
                epanet.ToSI(c);
                csiRPControllo.add(component, "Simple", c.Description);
            }
            component.addMessage(string.Format("Importati {0} patterns", epanet.patterns.Count));

            component.executeProcess = 70;
            component.executeProcessLabel = "Caricamento controlli e regole";
            // Rule lines are joined into blocks: a line starting with RULE closes the current
            // block, and blank descriptions are skipped. Example: RULE 1, IF, THEN, RULE 2, IF
            // gives two Rule-Based controls of three and two lines; the last block is stored after
            // the loop.
            StringBuilder s = new StringBuilder("");
            foreach (EPANET.Rule r in epanet.rules)
            {
                if (r.Description.Equals("")) continue;
                epanet.ToSI(r);
                if (r.Description.Trim().StartsWith("RULE"))
                {
                    if (!s.ToString().Equals("")) csiRPControllo.add(component, "Rule-Based", s.ToString());
                    s.Clear();
                }
                s.AppendLine( r.Description);
            }
            if (!s.ToString().Equals("")) csiRPControllo.add(component, "Rule-Based", s.ToString());

            component.executeProcess = 80;
            component.executeProcessLabel = "Caricamento curve";
            // Curves are converted to SI in place before csiCurveTab.fill stores them.
            foreach (EPANET.Curve cur in epanet.curves) epanet.ToSI(cur);
            csiCurveTab.fill(component, epanet.curves);
            component.addMessage(string.Format("Importate {0} curve", epanet.curves.Count));

            component.executeProcess = 85;
            component.executeProcessLabel = "Caricamento qualità";
            // Initial qualities and sources become separate quality records keyed by element ID;
            // on export an initial quality is written only when non-zero and a source only when
            // its type is not empty.
            foreach (EPANET.Quality cur in epanet.quality)
            {
                csiRPQualita c = csiRPQualita.add(component, cur.ID, cur.InitialQuality, 0, "", "");
            }
            foreach (EPANET.Source cur in epanet.sources)
            {
                csiRPQualita c = csiRPQualita.add(component, cur.ID, 0, cur.Quality, cur.Pattern, cur.Type);
            }
            foreach (EPANET.Emitter em in epanet.emitters)
            {
                // Emitter coefficients go to Ke on the node with that name; emitters whose node is
                // missing are skipped.
                csiRPNodo n = (csiRPNodo)component.getObject(OT_NODO, "Name", em.ID);
                if (n != null) n.Ke = em.FlowCoefficient;
            }

            component.executeProcess = 90;
            component.executeProcessLabel = "Caricamento sfondo";
            foreach (EPANET.BackdropEntry be in epanet.backdrop)
            {
                // The backdrop DIMENSIONS entry gives the territory extents from four converted
                // values; other backdrop commands are ignored.
                if (be.command.Equals("DIMENSIONS"))
                {
                    double xi = epanet.ToSI_L(ExtConvert.ToDouble(be.parameters[0])), yi = epanet.ToSI_L(ExtConvert.ToDouble(be.parameters[1]));
                    double xf = epanet.ToSI_L(ExtConvert.ToDouble(be.parameters[2])), yf = epanet.ToSI_L(ExtConvert.ToDouble(be.parameters[3]));
                    csiTerritorio t = (csiTerritorio)component.getTerritorio();
                    if (t != null)
                    {
                        t.setDim(xi, yi, xf, yf, 0);
                    }
                }
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "completato";
        }

        /// <summary>
        /// Importazione del file epanet.INP
        /// acquedotto - condotte - nodi (giunzioni, sorgenti, serbatoi)
        /// </summary>
        public void importINP(string filename)
        {
            //leggo le righe del filename
            string[] lines = File.ReadAllLines(filename);

            if (lines != null)
            {
                // Parsing and filling share one try, so an exception from either stage becomes a
                // message naming the file instead of reaching the caller.
                EPANET pipenet = new EPANET();
                try
                {
                    // Progress is set to 5 before parsing and 10 before fill.
                    component.executeProcess = 5;
                    pipenet.import(lines);
                    component.executeProcess = 10;
                    fill(pipenet);
                    component.addMessage("Importazione eseguita con successo");
                }
                catch (Exception e)
                {
                    component.addMessage("Errore nella importazione del file: " + filename + " (" + e.Message + ")");
                }
            }
            else component.addMessage("Impossibile importare il file: " + filename);
        }


        /// <summary>
        /// Esporta il modello al formato INP di EPANET
        /// </summary>
        public bool exportINP(string filename)
        {
            // Returns false when building the model or turning it into INP lines throws; the file
            // is written only when there are lines to write.
            EPANET epanet = null;
            try
            {
                epanet = makeModelEPANET();
            }
            catch (Exception)
            {
                return false;
            }
            string[] lines = null;
            try
            {
                lines = epanet.getAsInpFile();
            }
            catch (Exception)
            {
                return false;
            }

            if (lines != null) File.WriteAllLines(filename, lines);
            return true;
        }

        /// <summary>
        /// Turns the tables into an EPANET model: options, nodes, pipes with reactions, controls
        /// and rules, quality and sources, patterns and curves, in that order. Flows are written in
        /// litres per second; length, elevation, diameter and coordinates go through FromSI_L.
        /// </summary>
        public EPANET makeModelEPANET()
        {
            csiObject[] O = null;

            EPANET epanet = new EPANET();
            epanet.title = this.Titolo;
            epanet.options.UNITS = "LPS";
            epanet.options.HEADLOSS = FormulaResistenza;
            // Outside simulation mode the duration is 0:00, which makes EPANET solve a single
            // period.
            if (!IsSimulation()) epanet.options.DURATION = "0:00";

            O = component.getObjects(OT_NODO);
            if (O != null)
            {
                foreach (csiObject Q in O)
                {
                    csiRPNodo B = (csiRPNodo)Q;

                    // A pattern of 0 is cleared on the node itself, so the change stays on the
                    // node object, not only in the export.
                    if (B.Pattern == "0") B.Pattern = "";
                    //carico i dati comuni dei nodi
                    if (B.Tipo == "giunzione") epanet.addJunction(B.Nome, epanet.FromSI_L(B.Z), B.Qm, B.Pattern, B.getLinkName());
                    else if (B.Tipo == "sorgente") epanet.addReservoir(B.Nome, epanet.FromSI_L(B.Ht), B.Pattern, B.getLinkName());
                    else if (B.Tipo == "erogatore") {
                        // An emitter node is written as a junction with no demand plus an emitter
                        // carrying its coefficient Ke.
                        epanet.addJunction(B.Nome, epanet.FromSI_L(B.Z), 0, "", B.getLinkName());
                        epanet.addEmitter(B.Nome, B.Ke);
                    }
                    else if (B.Tipo == "idrante")
                    {
                        // Hydrants in design mode become junctions with demand Qmin divided by 60,
                        // from litres per minute to the LPS units; in simulation mode they are
                        // written like emitters. Example: Qmin 600 gives a demand of 10.
                        if(!Simulazione)
                        {
                            epanet.addJunction(B.Nome, epanet.FromSI_L(B.Z), B.Qmin/60, B.Pattern, B.getLinkName());
                        }
                        else
                        {
                            epanet.addJunction(B.Nome, epanet.FromSI_L(B.Z), 0, "", B.getLinkName());
                            epanet.addEmitter(B.Nome, B.Ke);
                        }
                    }
                    // Coordinates are written only for nodes flagged HasCoords.
                    if (B.HasCoords) epanet.addCoord(B.Nome, epanet.FromSI_L(B.X), epanet.FromSI_L(B.Y));
                }
            }
            O = component.getObjects(OT_TRATTO);
            if (O != null)
            {
                foreach (csiObject Q in O)
                {
                    csiRPTratto B = (csiRPTratto)Q;
                    // Only records of type condotta are written by this loop; pompa and valvola
                    // records are passed over.
                    if (B.Tipo == "condotta") {
                        epanet.addPipe(B.Nome, B.Origine, B.Recapito, epanet.FromSI_L(B.Lunghezza), epanet.FromSI_L( B.Diametro),
                            B.Ks, B.Kc, (B.StatoIni=="Aperto")?"Open":"Closed", B.getLinkName());
                        // Bulk and wall reaction coefficients are written only when greater than
                        // zero.
                        if( B.Kb > 0) epanet.addReaction("Bulk", B.Nome, B.Kb);
                        if( B.Kw > 0) epanet.addReaction("Wall", B.Nome, B.Kw);
                    } 
                }
            }

            O = component.getObjects(OT_CONTROLLO);
            if (O != null)
            {
                foreach (csiObject Q in O)
                {
                    csiRPControllo B = (csiRPControllo)Q;
                    // Simple controls go to the controls section; any other type is written as a
                    // rule.
                    if (B.Type.Equals("Simple")) epanet.addControl(B.Description);
                    else epanet.addRule(B.Description);
                }
            }
            O = component.getObjects(OT_QUALITA);
            if (O != null)
            {
                foreach (csiObject Q in O)
                {
                    csiRPQualita B = (csiRPQualita)Q;
                    if(B.InitialQuality != 0) epanet.addQuality(B.Element, B.InitialQuality);
                    if(!B.SourceType.Equals("")) epanet.addSource(B.Element, B.SourceType, B.SourceQuality, B.TimePattern);
                }
            }
            O = component.getObjects(OT_PATTERN);
            if (O != null)
            {
                foreach (csiObject Q in O)
                {
                    csiRPPattern B = (csiRPPattern)Q;
                    // The pattern's multipliers are split on semicolons, dropping empty entries,
                    // and sent in rows of six because addPattern takes six values. An empty list
                    // adds nothing; up to six values give one row padded with zeros.
                    string[] A = B.getParametersRow().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (A.Length <= 6)
                    {
                        if (A.Length > 0)
                        {
                            double[] p = new double[6];
                            for (int i = 1; i <= A.Length; i++) p[i - 1] = ExtConvert.ToDouble(A[i - 1]);
                            epanet.addPattern(B.Nome, p[0], p[1], p[2], p[3], p[4], p[5]);
                        }
                    }
                    else
                    {
                        // n is the number of rows rounded up and nn the size of a partial last
                        // row. Example: 14 values give n 3 and nn 2, so rows one and two are full
                        // and row three holds values 13 and 14 followed by four zeros; with 12
                        // values nn is 0 and all rows are full.
                        int n = (A.Length + 5) / 6;
                        int nn = A.Length % 6;
                        for (int i = 1; i <= n; i++)
                        {
                            double[] p = new double[6];
                            if (i < n || nn == 0)
                            {
                                for(int j=1;j<=6;j++) p[j-1] = ExtConvert.ToDouble(A[(i - 1) * 6 + j - 1]);
                            }
                            else
                            {
                                for (int j = 1; j <= 6; j++) if (nn > j - 1) p[j - 1] = ExtConvert.ToDouble(A[(i - 1) * 6 + j - 1]);
                            }
                            epanet.addPattern(B.Nome, p[0], p[1], p[2], p[3], p[4], p[5]);
                        }
                    }
                }
            }
            O = component.getObjects(OT_CURVETAB);
            if (O != null)
            {
                foreach (csiObject Q in O)
                {
                    csiCurveTab B = (csiCurveTab)Q;
                    // The curve table is parsed from the Curva variable with semicolons, and each
                    // value pair is added as one curve point.
                    CurveTabCollection A = new CurveTabCollection(B.getVarS("Curva"), ';');
                    for(int i=1;i<=A.Count;i++)
                    {
                        epanet.addCurve(B.Nome, A[i-1].value1, A[i-1].value2);
                    }
                }
            }
            csiRPRete R = (csiRPRete)component.getObject(OT_RPRETE, 1);
            double[] D = R.getBounds(null);

            return epanet;
        }

        /// <summary>
        /// Scrive i risultati della simulazione EPANET nel file di testo della simulazione e li carica
        /// </summary>
        public void retrieveResultsEPANET(EPANET epanet)
        {
            checkSimulationObject();

            csiSimulazione S = (csiSimulazione)component.getObject(OT_SIMULAZIONE, 1);
            // The start instant is the simulation start date plus the hours and minutes of
            // OraInizio.
            DateTime DI = S.DataInizio;
            DI = DI.AddHours(ExtDateTime.getHours(S.OraInizio));
            DI = DI.AddMinutes(ExtDateTime.getMinutes(S.OraInizio));

            DateTime DT = DateTime.Now;
            string filename = "";
            string nome = "";

            filename = Path.ChangeExtension(component.getActiveFileName(0), "simul");
            var f = File.CreateText(filename);

            // The header lines give the title, the node and link counts and the number of periods.
            if (f == null) return;
            f.WriteLine("#Simulazione: " + epanet.title);
            f.WriteLine("#Numero nodes: " + epanet.NnodeResults.ToString());
            f.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
            f.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());

            string stime = "";

            csiObject OBJ;
            try
            {
                for (int i = 1; i <= epanet.Nperiods; i++)
                {
                    f.WriteLine("#Periodo: " + i.ToString());

                    // A period's time is RepStart plus RepStep times the period index from zero,
                    // in seconds. Example: RepStart 0 and RepStep 3600 put period 3 at 7200 s, two
                    // hours after the start.
                    int j = epanet.RepStart + (epanet.RepStep * (i - 1));       //secondi
                    DT = DI.AddSeconds((double)j);
                    stime = DT.ToString("dd/MM/yyyy-HH:mm:ss");

                    string id;
                    for (int j1 = 1; j1 <= epanet.NnodeResults; j1++)
                    {
                        id = epanet.nodeNamesResults[j1 - 1];
                        nome = id;
                        epanet.nodeNames.TryGetValue(id, out nome);
                        if (nome.Equals("")) continue; //sono nodi torri
                        double Q = epanet.nodesResultData[i - 1, j1 - 1, 0];
                        double H = epanet.nodesResultData[i - 1, j1 - 1, 1];
                        double P = epanet.nodesResultData[i - 1, j1 - 1, 2];
                        double QH2O = epanet.nodesResultData[i - 1, j1 - 1, 3];

                        // The key names depend on the mapped name: names containing Junction write
                        // ActualDemand and TotalHead, other nodes write NetInflow and
                        // ActualElevation; all write Pressure and Quality.
                        if (nome.Contains("Junction"))
                        {
                            f.WriteLine(stime + ";" + nome + ";ActualDemand=" + Q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            f.WriteLine(stime + ";" + nome + ";TotalHead=" + H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            f.WriteLine(stime + ";" + nome + ";NetInflow=" + Q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            f.WriteLine(stime + ";" + nome + ";ActualElevation=" + H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        f.WriteLine(stime + ";" + nome + ";Pressure=" + P.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        f.WriteLine(stime + ";" + nome + ";Quality=" + QH2O.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }

                    for (int j1 = 1; j1 <= epanet.NlinkResults; j1++)
                    {
                        id = epanet.linkNamesResults[j1 - 1];
                        nome = id;
                        epanet.linkNames.TryGetValue(id, out nome);
                        if (nome.Equals("")) continue; //nodi generatori di torri

                        double Q = epanet.linksResultData[i - 1, j1 - 1, 0];
                        double V = epanet.linksResultData[i - 1, j1 - 1, 1];
                        double DH = epanet.linksResultData[i - 1, j1 - 1, 2];
                        double QH2O = epanet.linksResultData[i - 1, j1 - 1, 3];
                        double Stato = epanet.linksResultData[i - 1, j1 - 1, 4];
                        double Setting = epanet.linksResultData[i - 1, j1 - 1, 5];
                        double RRate = epanet.linksResultData[i - 1, j1 - 1, 6];
                        double FR = epanet.linksResultData[i - 1, j1 - 1, 7];

                        // Names containing Pipe also get velocity, friction factor and reaction
                        // rate, names containing Valve get velocity; every link gets flow,
                        // headloss, quality and status.
                        if (nome.Contains("Pipe"))
                        {
                            f.WriteLine(stime + ";" + nome + ";Velocity=" + V.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            f.WriteLine(stime + ";" + nome + ";FrictionFactor=" + FR.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            f.WriteLine(stime + ";" + nome + ";ReactionRate=" + RRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else if (nome.Contains("Valve"))
                        {
                            f.WriteLine(stime + ";" + nome + ";Velocity=" + V.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        f.WriteLine(stime + ";" + nome + ";Flow=" + Q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        f.WriteLine(stime + ";" + nome + ";Headloss=" + DH.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        f.WriteLine(stime + ";" + nome + ";Quality=" + QH2O.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        f.WriteLine(stime + ";" + nome + ";Status=" + Stato.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
            finally
            {
                // The writer is closed even when a write throws, so the file is released before
                // the exception leaves the method.
                f.Close();
            }

            //carica file
            component.clearData(OT_SIMULREC);
            OBJ = component.getObject(OT_SIMULREC);
            if (OBJ != null) OBJ.loadExternalData(filename);
        }

        /// <summary>
        /// Scrive i risultati della simulazione EPANET nel file binario della simulazione e li carica
        /// </summary>
        public void retrieveResultsEPANET2(EPANET epanet)
        {
            checkSimulationObject();

            csiSimulazione S = (csiSimulazione)component.getObject(OT_SIMULAZIONE, 1);
            DateTime DI = S.DataInizio;
            DI = DI.AddHours(ExtDateTime.getHours(S.OraInizio));
            DI = DI.AddMinutes(ExtDateTime.getMinutes(S.OraInizio));

            DateTime DT = DateTime.Now;
            string filename = "";

            filename = Path.ChangeExtension(component.getActiveFileName(0), "simul2");
            FileStream fs = File.Open(filename, FileMode.Create);
            if (fs == null)
                return;

            BinaryWriter F = new BinaryWriter(fs);
            if (F == null)
                return;

            HeaderSimulRec hh = new HeaderSimulRec();
            SimulRec rh = new SimulRec();

            // The header is prepared with init(2) and written before any record; period, node and
            // link counts are cast to 16-bit values, so counts above 32767 do not survive the cast
            // unchanged.
            hh.init(2);

            string stime = "";
            int TotrowSize = 240364 ; //rowSize; (di epanet)
            hh.write(F, (short)TotrowSize, (short)epanet.Nperiods, (short)epanet.NnodeResults, (short)epanet.NlinkResults);

            csiObject OBJ;
            try
            {
                for (int i = 1; i <= epanet.Nperiods; i++)
                {
                    int j = epanet.RepStart + (epanet.RepStep * (i - 1));       //secondi
                    DT = DI.AddSeconds((double)j);
                    stime = DT.ToString("dd/MM/yyyy-HH:mm:ss");

                    string id;
                    string nome = "";

                    //scrivo i dati dei nodi.
                    //( Q H - Pressione - Concentrazione )
                    for (int j1 = 1; j1 <= epanet.NnodeResults; j1++)
                    {
                        id = epanet.nodeNamesResults[j1 - 1];
                        nome = id;
                        epanet.nodeNames.TryGetValue(id, out nome);
                        if (nome.Equals("")) continue; //sono nodi torri
                        double Q = epanet.nodesResultData[i - 1, j1 - 1, 0];
                        double H = epanet.nodesResultData[i - 1, j1 - 1, 1];
                        double P = epanet.nodesResultData[i - 1, j1 - 1, 2];
                        double QH2O = epanet.nodesResultData[i - 1, j1 - 1, 3];

                        // Node records use short keys; the head value is written twice, as H and
                        // as ActualElevation.
                        rh.write(F, stime, nome, "Q", Q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "H", H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "ActualElevation", H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "Pr", P.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "Qh2o", QH2O.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }

                    //scrivo i dati dei tratti
                    //(Q DH Qh2o Stato V Ka ReactionRate)
                    for (int j1 = 1; j1 <= epanet.NlinkResults; j1++)
                    {
                        id = epanet.linkNamesResults[j1 - 1];
                        nome = id;
                        epanet.linkNames.TryGetValue(id, out nome);
                        if (nome.Equals("")) continue;

                        double Q = epanet.linksResultData[i - 1, j1 - 1, 0];
                        double V = epanet.linksResultData[i - 1, j1 - 1, 1];
                        double DH = epanet.linksResultData[i - 1, j1 - 1, 2];
                        double QH2O = epanet.linksResultData[i - 1, j1 - 1, 3];
                        double Stato = epanet.linksResultData[i - 1, j1 - 1, 4];
                        double Setting = epanet.linksResultData[i - 1, j1 - 1, 5];
                        double RRate = epanet.linksResultData[i - 1, j1 - 1, 6];
                        double FR = epanet.linksResultData[i - 1, j1 - 1, 7];

                        // Link records keep flow, headloss, quality, status and velocity; the
                        // friction factor is written under the key Ka.
                        rh.write(F, stime, nome, "Q", Q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "DH", DH.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "Qh2o", QH2O.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "Stato", Stato.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "V", V.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));                        
                        rh.write(F, stime, nome, "Ka", FR.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        rh.write(F, stime, nome, "ReactionRate", RRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
            finally
            {
                // Closing the BinaryWriter also closes the FileStream it wraps, so the file is
                // complete before it is loaded below.
                F.Close();
            }

            //carica file
            component.clearData(OT_SIMULREC);
            OBJ = component.getObject(OT_SIMULREC);
            if (OBJ != null)
            {
                (OBJ as csiSimulRec).loadExternalDataBin(filename, 0);
                component.play_simulate(DI, DI.AddSeconds(1), true);
            }
            csiObject[] O = null;
            // Reports the flow of each source and tank with a link to the object, in l/s and
            // l/min. Example: Q 2.5 gives 2.5 l/s and 150 l/min.
            O = component.getObjectsFS(OT_NODO, "Tipo='sorgente' OR Tipo='serbatoio'", "");
            if (O != null)
            {
                foreach (csiObject O1 in O)
                {
                    csiRPNodo chk = O1 as csiRPNodo;
                    component.addMessage(new csiObjectMsgLink(string.Format("{0}({1}) Q: {2} l/s  => {3} l/min", chk.Tipo, chk.Nome, chk.Q, chk.Q * 60), chk.getLinkName()));
                }

            }
        }

        /// <summary>
        /// Makes sure simulation object 1 exists: it is created with start time 0:00, DurataTotale
        /// and PassoIdr, or an existing one is reset to today's midnight for both dates, hours 0:00
        /// to 23:59 and step PassoIdr. DurataTotale is not applied to an existing object.
        /// </summary>
        public void checkSimulationObject()
        {
            csiSimulazione s = (csiSimulazione)component.getObject(OT_SIMULAZIONE, 1);
            if (s == null) csiSimulazione.add(component, "0:00", DurataTotale, PassoIdr);
            else
            {
                s.DataInizio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                s.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                s.OraInizio = "0:00";
                s.OraFine = "23:59";
                s.Passo = PassoIdr;
            }
        }


        /// <summary>
        /// effettua il calcolo
        /// </summary>
        public List<csiObjectMsgLink> run(int mode)
        {
            //inizializzazione
            component.bCalculate = false;
            component.executeProcess = 0;
            component.executeProcessLabel = "Calcolo in corso...";
            component.clearMessages();

            string path = component.edsPath;
            //paths
            String filename = component.getActiveFileName(0);
            // The solver is looked for under EPANET in edsPath; INP, report and output files sit
            // next to the active file and are kept in the static fields.
            string fileout = path + "\\EPANET\\epanet2d.exe";
            filenameInp = Path.ChangeExtension(filename, "inp");
            filenameRpt = Path.ChangeExtension(filename, "rpt");
            filenameOut = Path.ChangeExtension(filename, "out");

            //Cancello i risultati precedenti
            if (mode == 1) component.addCommentMessage("Cancellazione dei dati precedenti");
            // Old report and output files are deleted so that an output file present after the run
            // can only come from this run.
            if (File.Exists(filenameRpt)) File.Delete(filenameRpt);
            if (File.Exists(filenameOut)) File.Delete(filenameOut);

            //Creazione file INP
            if (mode == 1) component.addCommentMessage("Creazione del file dati epanet");
            component.executeProcess = 10;
            if (mode == 1) component.executeProcessLabel = "Creazione file...";

            EPANET epanet = null;
            // A model that fails to build ends the run with an error; writing the INP file is
            // outside this try, so its exceptions reach the caller.
            try
            {
                epanet = makeModelEPANET();
            }
            catch (Exception)
            {
                component.addError("Impossibile generare il modello");
                return component.messages;
            }
            //salvo il file epanet2d.INP
            File.WriteAllLines(filenameInp, epanet.getAsInpFile());

            //calcolo
            if (mode == 1) component.addCommentMessage("Esecuzione del processo Epanet...");

            System.Diagnostics.Process simul = new System.Diagnostics.Process();
            simul.StartInfo.FileName = fileout;
            // The three paths are quoted so folders with spaces arrive as single arguments: input,
            // report, output.
            simul.StartInfo.Arguments = "\"" + filenameInp + "\" \"" + filenameRpt + "\" \"" + filenameOut + "\"";
            // Standard output can be redirected only with UseShellExecute false.
            simul.StartInfo.UseShellExecute = false;
            simul.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            if (mode == 1) component.executeProcessLabel = "Esecuzione del processo Epanet...";

            simul.Start();
            // Output is read to the end before WaitForExit, so the solver cannot block on a full
            // output pipe while this process waits for it to exit.
            string sOut = simul.StandardOutput.ReadToEnd();
            if (mode == 1) component.addCommentMessage(sOut);
            simul.WaitForExit();

            //cerco i risultati
            component.executeProcess = 80;
            if (mode == 1) component.executeProcessLabel = "Processo eseguito...";
            
            // With no output file, errors are read from the report: those with a link become
            // linked errors, others show the code with the body text or, when that is empty, the
            // short message.
            if (!File.Exists(filenameOut))
            {
                if (mode == 1) component.addCommentMessage("Errore nel recupero dei risultati");
                if (File.Exists(filenameRpt))
                {
                    epanet.loadErrors(filenameRpt);
                    if (epanet.errors.Count > 0)
                    {
                        component.addMessage("Ci sono errori. Impossibile eseguire il calcolo");
                        foreach (EPANET.MsgError x in epanet.errors)
                            if(!x.link.Equals("")) component.addError(new csiObjectMsgLink(x.bodymessage,x.link));
                            else if (!x.bodymessage.Equals("")) component.addError(string.Format("[{0}]: {1}", x.code, x.bodymessage));
                                else component.addError(string.Format("[{0}]: {1}", x.code, x.message));
                    }
                    component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", filenameRpt));
                }
            }
            else
            {
                //retrieve dei risultati
                //Leggo binario
                try
                {
                    // A result code above 0 other than 6 stops with an error and a link to the
                    // report; 6 is reported as a warning and the results are still loaded; 0 marks
                    // the network as calculated.
                    int errcode = epanet.loadOutput(System.IO.File.Open(filenameOut, FileMode.Open), false);
                    if (errcode > 0 && errcode != 6)
                    {
                        component.executeProcess = 100;
                        if (mode == 1) component.addError("Errore EPANET: " + errcode);
                        if (File.Exists(filenameRpt))
                        {
                            epanet.loadErrors(filenameRpt);
                            component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", filenameRpt));
                        }
                        return component.messages;
                    }
                    else if (errcode == 6)
                    {
                        if (mode == 1) component.addError("Warning EPANET: " + errcode);
                        //lo carico comunque
                    }
                    else
                    {
                        if (mode == 1) component.addCommentMessage("Esecuzione di Epanet con successo");
                        component.bCalculate = true;
                    }
                    component.executeProcess = 85;
                    component.executeProcessLabel = "Recupero dei risultati...";
                    if (mode == 1) component.addCommentMessage("Recupero dei risultati");

                    component.executeProcess = 100;
                    // The binary results are written and reloaded once progress has been set to
                    // 100.
                    retrieveResultsEPANET2(epanet);
                    
                    if (mode == 1) component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", Path.ChangeExtension(component.getActiveFileName(0), "rpt")));

                }
                catch (Exception e)
                {
                    //Errore di scrittura
                    component.addError("Errore: " + e.Message);
                }
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "Esecuzione completata";

            return component.messages;
        }
        #endregion
        #endregion

        #region Stampa
        /// <summary>
        /// The template path is the output path, the model extension without its first character,
        /// and object.Template. with the index and .docx, with the suffix a outside simulation or b
        /// in simulation added through ExtPath.AppendTo.
        /// </summary>
        public override string getDocumentTemplate(int index)
        {
            string path = component.getOutputPath();
            string tPath = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            if (!Simulazione) tPath = ExtPath.AppendTo(tPath, "a");
            else tPath = ExtPath.AppendTo(tPath, "b");
            return tPath;
        }
        
        /// <summary>
        /// Builds the template path without the a or b suffix, since printTabulatiCalcolo adds it;
        /// only the calculation tables block is handled and the return value is always empty.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string path = component.getOutputPath();
            string tPath = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";

            csiActionCommand a = new csiActionCommand(component, this);
            switch (index)
            {
                case (int)enumTemplateBlock.stampaTabulati:
                    // An uncalculated network prints only after the user confirms.
                    if (!component.bCalculate)
                        if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?"))
                            return "";

                    a.PrintProcess("Stampa TABULATI DI CALCOLO", printTabulatiCalcolo,tPath,mode);
                    break;
                default:
                    csiActionCommand.ShowMessage(component, this, "Impossibile creare il template: " + tPath);
                    break;
            }
            return "";

        }
        /// <summary>
        /// Fills the template into a document through include, conditional blocks, block expansion,
        /// tables and text, in that order, then copies it beside the active file as Tabulati di
        /// calcolo with the chosen extension.
        /// </summary>
        public string printTabulatiCalcolo(string template, int mode)
        {
            if (!Simulazione) template = ExtPath.AppendTo(template, "a");
            else template = ExtPath.AppendTo(template, "b");
            csiPrintDocument B = new csiPrintDocument(component, "RPRete", index);
            // The view format is used, pdf by default; mode 1 switches to the edit format, docx by
            // default.
            B.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) B.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string sPath1 = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Tabulati di calcolo." + B.formatExt;
            if (B.open(template, component.getOutputPath() + "pressnet\\", null))
            {
                //include
                component.printProcessLabel = "Inclusione file...";
                B.checkInclude();

                //Esecuzione blocchi
                component.printProcess = 10;
                component.printProcessLabel = "Conversione blocchi...";
                B.testConditionalBlocks(2);

                //Blocchi
                component.printProcess = 25;
                component.printProcessLabel = "Espansione blocchi...";
                B.expandBlocks();

                //Tabelle
                component.printProcess = 30;
                component.printProcessLabel = "Conversione tabelle...";
                B.expandTables(true);

                //testi
                component.printProcess = 70;
                component.printProcessLabel = "Conversione testo...";
                B.convertText();

                //chiudo processo
                component.printProcess = 90;
                component.printProcessLabel = "Chiusura...";
                B.close(true);
                component.printProcess = 100;

                try
                {
                    // The copy overwrites an earlier printout, and the generated file is removed;
                    // if the copy or the delete throws, the generated file's path is returned
                    // instead.
                    System.IO.File.Copy(B.getOutput(), sPath1, true);
                    System.IO.File.Delete(B.getOutput());
                    return sPath1;
                }
                catch
                {
                    return B.getOutput();
                }
            }
            else
            {
                // A template that cannot be opened gives an empty path and ends the progress at
                // 100.
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Property grid converter that turns the string properties into drop-down lists picked by
        /// property name.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive values mean the grid accepts only list entries, with no free text.
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // TipoRete, UdmQ and FormulaResistenza get their own lists; any other property
                // gets null.
                if (context.PropertyDescriptor.Name.Equals("TipoRete")) return new StandardValuesCollection(csiRPRete._ListofTipoRete);
                else if (context.PropertyDescriptor.Name.Equals("UdmQ")) return new StandardValuesCollection(EPANET._ListofUnitsRP);
                else if (context.PropertyDescriptor.Name.Equals("FormulaResistenza")) return new StandardValuesCollection(EPANET._ListofHeadLoss);
                else return null;
            }
        }


    }

}
