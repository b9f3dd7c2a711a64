/*
 * Models a drainage network as a single object. It holds the project options, draws the network's
 * child elements and runs the hydraulic calculation. Options are kept in the component's variable
 * store through the property getters and setters, and static lists refreshed in init supply the
 * drop-downs served by objStringConverter. The Simulazione flag splits most behaviour in two: it
 * decides which properties are hidden, which commands getCommands offers, whether run uses the
 * in-process FgnNet engine or the external SWMM runner, and which templates and text files
 * printing uses. The outline polygon is kept in coords in relative coordinates and is saved back
 * after every edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.IO;
using selbeZa;
using sezIdr;

namespace selbeZa
{
    /// <summary>
    /// isSingle returns true for this type. The command numbers handed out by getCommands are
    /// decoded again in ExecuteAction by rebuilding the same dictionary, so both calls must see the
    /// same Simulazione and bDisegna3D state for a number to reach the intended command.
    /// </summary>
    public class csiRDRete : csiDistributionSystem, ICsiViewObject
    {
        /// <summary>
        /// These drop-down lists are static, so every instance shares them. init may overwrite
        /// _ListofConfigurazione and _ListofLayers, which means the most recently initialised
        /// network decides what the property grid offers for all of them.
        /// </summary>
        public static string[] _ListofTipoFormulaCalcolo = null;
        public static string[] _ListofTipoFormulaScabrezza = null;
        public static string[] _ListofTipoRete = new string[] { "fognatura", "rete di scarico", "rete di canali" };
        public static string[] _ListofTipoAggregazione = new string[] { "verifica progettuale", "sottoreti", "simulazione", "evoluzione" };
        public static string[] _ListofConfig = null;
        public static string[] _ListofUdmQ = new string[] { "l/sec", "mc/sec" };
        public static string[] _ListofConfigurazione = null;
        /// <summary>
        /// _ListofLayers starts with one placeholder entry. This gives layerTriangoli a fallback
        /// value before any CAD view has supplied real layer names.
        /// </summary>
        public static string[] _ListofLayers = new string[] { "(non assegnato)" };

        /// <summary>
        /// Outline vertices, stored relative to the reference from getRif. The vertex functions and
        /// the X/Y setters work on slot 0 of loadCoords/saveCoords, while getBounds reads the slot
        /// of the current draw mode.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Grouping labels for the property grid. The Category attributes below spell the same
        /// texts as literals, so editing a constant here does not move any property.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catDate = "D) Date e tempi di simulazione";
        public const string catModello = "M) Modellazione";
        public const string catOpzioniProgetto = "O.1) Opzioni progetto";
        public const string catOpzioniVisualizzazione = "O.2) Opzioni di visualizzazione";
        public const string catOpzioniSimulazione = "O.3) Opzioni simulazione";
        public const string catRiepilogo = "R) Riepilogo";



        #region CostructorFunctions...
        /// <summary>
        /// This is the only overload that skips init. An object built with it gets no generated
        /// name, no default outline and no refreshed lists until init is called.
        /// </summary>
        public csiRDRete(csiComponent component) : base(component) { }
        public csiRDRete(csiComponent component, int index) : base(component, index) { init(); }
        public csiRDRete(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        /// <summary>
        /// An empty Nome is replaced with the component's next free name. An outline with fewer
        /// than 4 vertices is replaced by the default square. OffsetTratti is reset to "Elevazione"
        /// on every call. The configuration list is rebuilt and its first entry renamed "modello",
        /// the word Configurazione and runClassic treat as "calculate the model as it stands".
        /// </summary>
        public override void init()
        {
            if (Nome.Equals("")) Nome = component.getNextName(csiType(), "");
            coords = loadCoords(0);
            if (coords == null || coords.Length < 4) setBounds();
            OffsetTratti = "Elevazione";
            _ListofConfigurazione = component.fillStringList(_ListofConfigurazione, 156, "Nome", true);
            if (_ListofConfigurazione != null && _ListofConfigurazione.Length > 0) _ListofConfigurazione[0] = "modello";
            // Both configuration classes get the same five element type names, taken from
            // getConfigurationElementsForModify.
            csiVoceConfigurazione._ListofTipoElemento = getConfigurationElementsForModify();
            csiParametroConfigurazione._ListofTipoElemento = getConfigurationElementsForModify();
            // Layer names come only from a CAD view. With any other view active, the shared list
            // keeps whatever an earlier call put in it.
            if (csiTaskManager.activeView is IEdsCADView) _ListofLayers = (csiTaskManager.activeView as IEdsCADView).getLayers();
        }
        public override void setDefault() { base.setDefault(); }
        /// <summary>
        /// The default outline is a 1000 × 1000 square with corners (0,0), (1000,0), (1000,1000)
        /// and (0,1000). It is saved to slot 0, and getBounds then reports it as [0, 0, 1000,
        /// 1000].
        /// </summary>
        public void setBounds()
        {
            coords = new point3D[4];
            coords[0] = new point3D(0, 0);
            coords[1] = new point3D(1000, 0);
            coords[2] = new point3D(1000, 1000);
            coords[3] = new point3D(0, 1000);
            saveCoords(0, coords);
        }

        public override bool isSingle() { return true; }
        /// <summary>
        /// Builds the list of properties hidden from the grid. The position fields are always
        /// hidden. Without simulation the time and SWMM options are hidden, FormulaK unless
        /// MetodoCalcolo is "Invaso-K", and Cotecchia unless it is "Invaso-Iannelli". With
        /// simulation the classic-method options are hidden instead. For example, a classic network
        /// using "Invaso" hides both FormulaK and Cotecchia. layerTriangoli is hidden whenever
        /// usaDTM is off.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> colonne = new List<string>();
            colonne.AddRange(new string[] { "X", "Y", "Z", "PuntoBase", "Elementi", "LargSezione", "NPuntiSezione", "OffsetTratti" });
            if (!IsSimulation())
            {
                colonne.AddRange(new string[] { "OraInizioSimulazione", "OraFineSimulazione", "Passo" });
                colonne.AddRange(new string[] { "OffsetTratti", "ModelloRouting", "ModelloInfiltrazione", "Allagamenti" });
                if (MetodoCalcolo != "Invaso-K") colonne.Add("FormulaK");
                if (MetodoCalcolo != "Invaso-Iannelli") colonne.Add("Cotecchia");
            }
            else
            {
                colonne.AddRange(new string[] { "MetodoCalcolo", "Precisione", "FormulaK", "Cotecchia", "Configurazione", "Ridimensiona", "Didascalie" });
            }
            if (!usaDTM) colonne.Add("layerTriangoli");
            return colonne.ToArray();
        }
        /// <summary>
        /// A shared CAD name from the component is used as is when it contains a directory. A bare
        /// file name is prefixed with getActiveFileName(3) and getActiveFileName(2) plus a
        /// backslash. With no shared name, a ".dwg" name is built from those two parts and
        /// objectGoodName().
        /// </summary>
        public override string getViewName(csiDrawMode mode)
        {
            string viewName = component.getSharedCad(this, mode);
            if (viewName.Equals("")) return component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectGoodName() + ".dwg";
            else
            {
                if (!System.IO.Path.GetDirectoryName(viewName).Equals("")) return viewName;
                else
                    return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + viewName;
            }
        }
        #endregion
        #region GeometryFunctions...
        public override bool showWizard()
        { return true; }
        public override string objectName() { return "RDRete"; }
        public override int csiType() { return (int)objectType.tRDRete; }
        public override int getIcon(int mode) { return (int)objectIcon.iDistribRete; }
        public override string getName() { return Nome; }
        public override bool includiInTavola() { return true; }
        public override string getPropKeyName() { return "Nome"; }
        /// <summary>
        /// Loads the outline for the draw mode (0 when mode is null) and returns [xmin, ymin, xmax,
        /// ymax]. If nothing is stored, setBounds writes the default square to slot 0 and the draw
        /// mode's slot is read again. For a non-zero draw mode that slot can still be empty, and
        /// the method then returns null.
        /// </summary>
        public override double[] getBounds(csiDrawMode mode)
        {
            int drawmode = 0;
            if (mode != null) drawmode = mode.drawmode;
            coords = loadCoords(drawmode);
            if (coords == null)
            {
                setBounds(); coords = loadCoords(drawmode);
            }
            if (coords == null) return null;

            // The ±1e9 seeds are replaced by the first vertex. An empty coordinate array would
            // therefore come back as [1e9, 1e9, -1e9, -1e9].
            double xmin = 1000000000, ymin = 1000000000, xmax = -1000000000, ymax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
            }
            double[] bounds = new double[4];
            bounds[0] = xmin; bounds[1] = ymin; bounds[2] = xmax; bounds[3] = ymax;
            return bounds;
        }
        public override List<string> getViewMode(int drawmode) { return null; }
        /// <summary>
        /// When the viewing object is of this network's parent type, a fixed reference info is
        /// returned: zeros in its first three values, 1 in the fourth and 0.0 in the last. Any
        /// other view uses the base reference.
        /// </summary>
        public override csiRifInfo getRif(csiObject objView)
        {
            if (objView.csiType() == csiParent()) return new csiRifInfo(0, 0, 0, 1, 0.0);
            else return base.getRif(objView);
        }
        /// <summary>
        /// With usaDTM on, elevation is sampled from the surface named "TerraIn", which onDTM
        /// creates. A NaN sample, and every point when the DTM is off, gives 0.
        /// </summary>
        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            if (usaDTM)
            {
                double z = csiActionCommand.getSurfaceZ(component, this, "TerraIn", x, y);
                if (!double.IsNaN(z)) return z;
                else return 0;
            }
            else
                return 0;
        }
        #endregion
        #region Generazione modello...
        /// <summary>
        /// Only a change named "Simulazione" refreshes the views at model level. The method reports
        /// success for every name.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name == "Simulazione") component.UpdateViews((int)selbeZa.csiUpdateLevel.objectLevelModel);
            return true;
        }
        public string[] getConfigurationElementsForModify()
        {
            return new string[] { "RDTratto", "RDRete", "RDPioggia", "RDBacino", "RDNodo" };
        }
        public override string[] getConfigurationParametersForModify()
        {
            return new string[] { "MetodoCalcolo" };
        }

        /// <summary>
        /// Builds the command menu keyed by title. Dictionary.Add throws on a repeated key, so
        /// titles must stay unique. Commands sent back to this object (bSend2obj) take
        /// actions.Count + 1 as their number, which is their 1-based position at insertion time.
        /// For example, with bDisegna3D off, "Check modello" becomes 3 and "Disegna profilo" 4;
        /// turning 3D on makes them 4 and 5. Inserting a command earlier in the list renumbers
        /// every later one.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actions = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommandType.cmDataProp; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Proprietà"; cmd.icon = (int)objectIcon.iProprieta; cmd.bCADView = true; cmd.bDataListView = true;
            actions.Add(cmd.title, cmd);
            
            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommandType.cmGraphDraw; cmd.ot_type = csiType(); cmd.objID = ID; cmd.icon = (int)objectIcon.iDisegna; cmd.bDataEditView = true;
            cmd.title = "Disegna"; actions.Add(cmd.title, cmd);
            // The 3D drawing command appears only when the static bDisegna3D flag is set and the
            // configuration value "View3D.Disable" is not true.
            if (bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmGraphDraw; cmd.ot_type = csiType(); cmd.objID = ID; cmd.drawmode = (int)DrawModeType.mod3DView;
                cmd.title = "Disegna 3D"; cmd.icon = (int)objectIcon.iView3D; actions.Add(cmd.title, cmd);
            }
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true; cmd.cmd = actions.Count + 1; cmd.bCADView = true; cmd.bDataEditView = true; cmd.bDataListView = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Check modello";
            cmd.icon = 1135; cmd.bRefreshView = false; cmd.bDataTreeView = true; actions.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true; cmd.cmd = actions.Count + 1; cmd.bRefreshView = false; cmd.bCADView = true; cmd.icon = (int)objectIcon.iConfigurazione; cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.title = "Disegna profilo"; cmd.bMultipleAction = false; cmd.bGISView = true; cmd.bDataTreeView = false;

            actions.Add(cmd.title, cmd);
            // The simulation menu adds INP import/export, two open-file commands, three result
            // lists selected by raw type numbers, and the player. "Lancia SWMM" opens the static
            // filenameInp, while "Apri file con SWMM" opens the active file's name with an "inp"
            // extension.
            if (Simulazione)
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = actions.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = 1; cmd.icon = (int)objectIcon.iImportaFile;
                cmd.title = "Importa file INP"; cmd.menu_group = "SWMM"; cmd.bDataEditView = true; cmd.bListAction = true; cmd.bNoObjAction = true; cmd.bCADView = true; cmd.bDataTreeView = true;
                actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = actions.Count + 1; cmd.bSend2obj = true; 
                cmd.menu_group = "SWMM"; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Esporta file INP"; cmd.bListAction = true; cmd.bNoObjAction = true; cmd.icon = (int)objectIcon.iExportaFile; cmd.bDataEditView = true; cmd.bCADView = true; cmd.bDataTreeView = true;
                actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmOpenOutFile; cmd.filename = filenameInp; cmd.menu_group = "SWMM"; cmd.title = "Lancia SWMM"; cmd.icon = (int)objectIcon.iCalcola; cmd.bDataEditView = true; cmd.bListAction = true; cmd.bNoObjAction = true; cmd.bCADView = true; actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmOpenOutFile; cmd.filename = Path.ChangeExtension(component.getActiveFileName(0), "inp"); cmd.menu_group = "SWMM"; cmd.title = "Apri file con SWMM"; cmd.icon = (int)objectIcon.iCalcola; cmd.bDataEditView = true; cmd.bListAction = true; cmd.bNoObjAction = true; cmd.bCADView = true; actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmDataList; cmd.menu_group = "Risultati"; cmd.ot_type = 1005; cmd.title = "Nodi"; cmd.icon = (int)objectIcon.iCalcola; cmd.bDataEditView = true; cmd.bCADView = true; cmd.bDataTreeView = true; actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmDataList; cmd.menu_group = "Risultati"; cmd.ot_type = 1007; cmd.title = "Bacini"; cmd.icon = 1207; cmd.bDataEditView = true; cmd.bCADView = true; cmd.bDataTreeView = true; actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmDataList; cmd.menu_group = "Risultati"; cmd.ot_type = 1006; cmd.title = "Tratti"; cmd.icon = (int)objectIcon.iQ; cmd.bDataEditView = true; cmd.bCADView = true; cmd.bDataTreeView = true;
                actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmPlayer; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Player"; cmd.icon = 304; cmd.bDataEditView = true; cmd.bCADView = true; cmd.bDataTreeView = true; actions.Add(cmd.title, cmd);
            }
            else
            {
                // The classic menu instead offers the rainfall-law properties (object 0 of the
                // rainfall type) and the list of configurations.
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmDataProp; cmd.ot_type = (int)selbeZa.objectType.tRDPioggia; cmd.objID = 0; cmd.title = "Legge pioggia"; cmd.icon = (int)objectIcon.iGrafico; cmd.bCADView = true; cmd.bDataListView = true; cmd.bDataEditView = true; actions.Add(cmd.title, cmd);
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)csiCommandType.cmDataList; cmd.ot_type = (int)selbeZa.objectType.tRDConfig; cmd.title = "Configurazioni"; cmd.icon = (int)objectIcon.iSchemeQuote; cmd.bCADView = true; cmd.bDataEditView = true; actions.Add(cmd.title, cmd);
            }
            // "Calcola" is always added last, so its number equals the total number of commands in
            // the dictionary.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = actions.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.icon = 1055; cmd.title = "Calcola"; cmd.bDataEditView = true; cmd.bCADView = true; actions.Add(cmd.title, cmd);

            return actions;
        }
        #endregion
        #region Esecuzione comandi...
        /// <summary>
        /// Rebuilds the command dictionary and asks the component for the title that belongs to
        /// this action number, then dispatches on that title. Titles not handled here, and all
        /// commands that carry a fixed command type, go to the base implementation.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string commandName = component.getCommandKey(getCommands(), action);
            if (commandName.StartsWith("Check"))
            {
                csiActionCommand rr = new csiActionCommand(component, sender);
                // The model check runs through CalculateProcess with mode 0. check returns the
                // message list for display.
                rr.CalculateProcess("Calcolo", new executeProcess2DelegateI(check), 0);
                return true;
            }
            else if (commandName.Equals("Importa file INP"))
            {
                // An empty path from the dialog skips the import without any message.
                string file = csiActionCommand.OpenFileDialog(component, this, "Select a INP file", "INP files|*.INP", "");
                if (!file.Equals(""))
                {
                    // The cast to csiRetiDeflusso sits inside the try. A component of another type
                    // is therefore reported as an import failure, the same as a parse error.
                    try
                    {
                        ((csiRetiDeflusso)component).importINP(file);
                    }
                    catch (Exception eu)
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile importare il file: " + eu.Message);
                        return true;
                    }
                    csiActionCommand.ShowMessage(component, this, "File importato con successo");
                    
                }
                return true;
            }
            else if (commandName.Equals("Calcola"))
            {
                csiActionCommand rr = new csiActionCommand(component, sender);
                // Calcola runs run through CalculateProcess with mode 0. In runSWMM, mode 0
                // suppresses the step-by-step comment messages that mode 1 produces.
                rr.CalculateProcess("Calcolo", new executeProcess2DelegateI(run), 0);
                return true;
            }
            else if (commandName.Contains("Esporta file INP"))
            {
                // exportINP returns false only when the user declines to overwrite an existing
                // .inp file; that case gets the "not exported" message.
                if (!exportINP()) csiActionCommand.ShowMessage(component, this, "File non esportato");
                else csiActionCommand.ShowMessage(component, this, "File esportato con successo");
                return true;
            }
            else if (commandName.Equals("Disegna profilo"))
            {
                // The start node and end node are requested in turn. An empty answer to either one
                // ends the command silently.
                string nodo1 = ""; nodo1 = csiActionCommand.getInputString(component, this, "Nodo iniziale", nodo1, 250);
                if (!nodo1.Equals(""))
                {
                    string nodo2 = ""; nodo2 = csiActionCommand.getInputString(component, this, "Nodo finale", nodo2, 250);
                    if (!nodo2.Equals(""))
                    {
                        // getProfilo returns the element description for the path between the two
                        // nodes. A null or empty result leaves everything unchanged.
                        string vfield = ((csiRetiDeflusso)component).getProfilo(nodo1, nodo2);
                        if (vfield!=null && !vfield.Equals(""))
                        {
                            // The leading underscore marks this as the network's working profile.
                            // draw skips profiles whose Nome starts with "_" when showing
                            // "Definizione profili".
                            string prof_name = "_profilo" + Nome;
                            csiProfilo prof = (csiProfilo)component.getObject(5026, "Nome", prof_name);
                            // An existing working profile is kept only if its first element points
                            // to this network's ID. Otherwise, including when it has no elements,
                            // it is removed and rebuilt below from vfield.
                            if (prof != null && (prof.Elementi == null || prof.Elementi[0] == null || prof.Elementi[0].objID != ID))
                            {
                                component.removeObject((int)objectType.tProfilo, prof.ID);
                                prof = null;
                            }

                            if (prof == null)
                            {
                                prof = new csiProfilo(component);prof.createDataRow();
                                prof.setDefault(); prof.Nome = prof_name; prof.Tipo = (int)csiProfilo.TipoProf.tpStrada;
                                prof.setElements(vfield);prof.Descrizione = "Profilo " + prof.Nome;
                                component.addNewObject(prof);
                            }
                            // Switches the active view to draw the profile in profile mode.
                            csiActionCommand cmd = new csiActionCommand(component, this);
                            cmd.cmd = (int)csiCommandType.cmGraphDraw; cmd.ot_type = prof.csiType(); cmd.objID = prof.ID; cmd.drawmode = (int)DrawModeType.modProfile;
                            component.switchCommand(cmd);

                        }
                    }
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Children whose name contains "pioggia" (case-insensitive) are enabled only in simulation
        /// mode. Every other child is always enabled.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (child.ToLower().Contains("pioggia")) return IsSimulation();
            return true;
        }
        #endregion
        #region Programmazione...
        /// <summary>
        /// Maps the 1-based mode.viewmode onto the labels from getViewMode and falls back to the
        /// first label when out of range. With labels {a, b, c}: viewmode 2 gives "b", while 0 or 5
        /// give "a". This class's getViewMode returns null, so the label here is "", and the
        /// "Definizione profili" branch in draw runs only if an override supplies that label.
        /// </summary>
        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            List<string> viewModes = getViewMode(mode.drawmode);
            if (viewModes == null || viewModes.Count == 0) return "";
            if (mode.viewmode > 0 && mode.viewmode <= viewModes.Count) return viewModes[mode.viewmode - 1];
            else return viewModes[0];
        }


        public virtual double getLunghezza() { return 0; }
        #endregion
        #region Verifiche del modello
        /// <summary>
        /// Checking reports success unconditionally, with a single message.
        /// </summary>
        public List<csiObjectMsgLink> check(int mode)
        {
            List<csiObjectMsgLink> list = new List<csiObjectMsgLink>();
            list.Add(new csiObjectMsgLink("Controllo eseguito con successo"));
            return list;
        }
        #endregion
        public virtual selbeZa.Grafo getGrafo() { return null; }

        #region Move e Vertex functions
        /// <summary>
        /// Moves the outline through the X and Y setters, each of which shifts every vertex and
        /// saves slot 0.
        /// </summary>
        public void moveLocation(IEdsCADView cadview, double dx, double dy)
        {
            X += dx; Y += dy;
        }
        /// <summary>
        /// Replaces the outline with the given absolute points, converted to relative ones by
        /// subtracting the reference. All three arrays are indexed alike, so Y and Z must be at
        /// least as long as X. When Z is null every vertex gets z 0.
        /// </summary>
        public void setLocation(IEdsCADView cadview, double[] X, double[] Y, double[] Z)
        {
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                if (!Object.Equals(Z, null)) coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                else coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
            }
            saveCoords(0, coords);
        }
        /// <summary>
        /// index is 1-based, so index 1 moves coords[0]. dx and dy are deltas, so no reference
        /// offset applies. The outline is normalised with Polygon.trasform2Standard before saving,
        /// which means vertex order after the call follows that normalisation.
        /// </summary>
        public void moveVertex(int index, double dx, double dy)
        {
            coords = loadCoords(0);
            if (Object.Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            coords=Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }
        /// <summary>
        /// Removes the vertex at the given position through Polygon.removeVertex, then normalises
        /// and saves.
        /// </summary>
        public void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (Object.Equals(coords, null)) return;
            coords = Polygon.removeVertex(coords, index);
            coords=Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }
        /// <summary>
        /// The new point is given in absolute coordinates and converted to relative ones before
        /// insertion. Nothing happens when slot 0 holds no outline.
        /// </summary>
        public void insertVertex(int index, double x, double y)
        {
            coords = loadCoords(0);
            if (Object.Equals(coords, null)) return;
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }
        #endregion

        #region Simulazione...
        /// <summary>
        /// Factor from engine flows to display flows. The code treats engine flows as mc/sec, so
        /// with "l/sec" an engine Q of 0.25 is stored as ResQ 250; with "mc/sec" it stays 0.25.
        /// </summary>
        public double getkQ() { return (UdmQ == "l/sec") ? 1000 : 1; }

        public bool IsSimulation() { return Simulazione; }
        /// <summary>
        /// Returns the outline's extent in x, y and z. It reads the coords field as it currently
        /// stands, without reloading it.
        /// </summary>
        public double[] getDim()
        {
            double xmin = 1000000000, ymin = 1000000000, zmin = 1000000000, xmax = -1000000000, ymax = -1000000000, zmax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
                if (p.z < zmin) zmin = p.z;
                if (p.z > zmax) zmax = p.z;
            }
            double[] ret = new double[3];
            ret[0] = xmax - xmin; ret[1] = ymax - ymin; ret[2] = zmax - zmin;
            return ret;
        }
        /// <summary>
        /// The base elevation and the depth are constant 0 for every point.
        /// </summary>
        public double getZo(double x, double y)
        {
            return getZo();
        }
        public double getZo() { return 0; }
        public double getH(double x, double y)
        {
            return 0;
        }

        /// <summary>
        /// Returns the first object of the simulation type, as stored in the component.
        /// </summary>
        public csiSimulazione getSimulation()
        {
            return (csiSimulazione)component.getObject((int)objectType.tRDSimul, 1);
        }
        public void onChangeDates()
        {

        }

        /// <summary>
        /// Builds the "TerraIn" surface that getZ samples. It reads the points on layer
        /// layerTriangoli from the CAD view last captured by draw. With usaDTM on but no draw call
        /// yet, cadView is null and no surface is created.
        /// </summary>
        void onDTM()
        {
            if (usaDTM && cadView != null)
            {
                csiActionCommand.ShowMessage(component, this, "Configurazione del modello dtm");
                List<point3D> contorno = cadView.getPointsOnLayer(layerTriangoli, true);
                bool b = csiActionCommand.createSurface(component, this, "TerraIn", contorno.ToArray());
            }
        }


        #endregion
        #region Proprietà...
        /// <summary>
        /// Multi-line title, edited with the text editor and stored under "Title".
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Titolo")]
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Title { get { return getVarS("Title"); } set { setVar("Title", value); } }

        /// <summary>
        /// Supplies exclusive drop-down values, so the grid offers only the listed entries. The
        /// list is chosen by the name of the property being edited. Any property not named here
        /// gets null, which means no list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoRete")) return new TypeConverter.StandardValuesCollection(csiRDRete._ListofTipoRete);
                else if (context.PropertyDescriptor.Name.Equals("MetodoCalcolo")) return new TypeConverter.StandardValuesCollection(sezIdr.FgnNet._ListofMetodiEstesi0);
                else if (context.PropertyDescriptor.Name.Equals("FormulaResistenza")) return new TypeConverter.StandardValuesCollection(sezIdr.FgnNet._ListofFormula);
                else if (context.PropertyDescriptor.Name.Equals("OffsetTratti")) return new TypeConverter.StandardValuesCollection(SWMM._ListofLinkOffsetRD);
                else if (context.PropertyDescriptor.Name.Equals("ModelloRouting")) return new TypeConverter.StandardValuesCollection(SWMM._ListofRoutingRD);
                else if (context.PropertyDescriptor.Name.Equals("ModelloInfiltrazione")) return new TypeConverter.StandardValuesCollection(SWMM._ListofInfiltrationRD);
                else if (context.PropertyDescriptor.Name.Equals("UdmQ")) return new TypeConverter.StandardValuesCollection(csiRDRete._ListofUdmQ);
                else if (context.PropertyDescriptor.Name.Equals("Configurazione")) return new TypeConverter.StandardValuesCollection(csiRDRete._ListofConfigurazione);
                else if (context.PropertyDescriptor.Name.Equals("FormulaK")) return new TypeConverter.StandardValuesCollection(sezIdr.FgnNet._ListofFormulaK);
                else if (context.PropertyDescriptor.Name.Equals("layerTriangoli")) return new TypeConverter.StandardValuesCollection(csiRDRete._ListofLayers);
                return null;
            }
        }
        #region A) Generale...
        [DisplayName("Tipo di rete")]
        [Description("Tipo di rete")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoRete
        {
            // Reads the stored value through getCheckString, with the first network type as the
            // fallback.
            get { return getCheckString("TipoRete", _ListofTipoRete[0]); }
            set
            {
                setVar("TipoRete", value);
            }
        }
        [DisplayName("Unità di misura portate")]
        [Description("Unità di misura delle portate")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string UdmQ
        {
            get { return getCheckString("UdmQ", _ListofUdmQ[0]); }
            set
            {
                setVar("UdmQ", value);
            }
        }
        /// <summary>
        /// The Refresh attribute redraws the grid on change, because this flag changes both the
        /// hidden-property list and the command menu.
        /// </summary>
        [DisplayName("Simulazione")]
        [Description("Attiva i comandi relativi alla simulazione della rete")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Simulazione { get { return getVarB("Simulazione"); } set { setVar("Simulazione", value); } }
        #endregion
        #region O.1) Opzioni progetto...
        [DisplayName("Metodo di calcolo")]
        [Description("Assegna il metodo di calcolo")]
        [Category("O.1) Opzioni progetto")]
        [TypeConverter(typeof(objStringConverter))]
        public string MetodoCalcolo
        {
            // runClassic and getHideProperties compare this value with the exact strings "Invaso",
            // "Invaso-K", "Corrivazione" and "Invaso-Iannelli". Any other value reaches runClassic
            // without a method being set on the engine.
            get
            {
                string ret = getCheckString("MetodoCalcolo", sezIdr.FgnNet._ListofMetodiEstesi[0]);
                return ret;
            }
            set { setVar("MetodoCalcolo", value); }
        }
        /// <summary>
        /// A stored zero is written back and returned as 0.001. Values are limited to [0.0001, 1[.
        /// </summary>
        [Range("[0.0001;1[")]
        [Description("Precisione di calcolo")]
        [Category("O.1) Opzioni progetto")]
        public double Precisione { get { double ret = getVarD("Precisione"); if (ret == 0) { ret = 0.001; setVar("Precisione", ret); } return ret; } set { setVarRange("Precisione", value); } }
        [DisplayName("Formula di resistenza")]
        [Description("Assegna la formula di resistenza")]
        [Category("O.1) Opzioni progetto")]
        [TypeConverter(typeof(objStringConverter))]
        public string FormulaResistenza { get { return getCheckString("FormulaResistenza", sezIdr.FgnNet._ListofFormula[0]); } set { setVar("FormulaResistenza", value); } }
        /// <summary>
        /// Used only by the "Invaso-Iannelli" method. setVarRange applies the range given in the
        /// Range attribute.
        /// </summary>
        [Description("Coefficiente di Cotecchia per il metodo di Iannelli")]
        [Category("O.1) Opzioni progetto")]
        [Range("[0.27;0.33]")]
        [csiFlags(true, true)]
        public double Cotecchia { get { return getVarD("Cotecchia"); } set { setVarRange("Cotecchia", value); } }

        /// <summary>
        /// runClassic matches "Desbordes" exactly and any value starting with "Ciaponi". A third
        /// value calls no K formula.
        /// </summary>
        [Description("Formula per la stima del coefficiente K di invaso")]
        [Category("O.1) Opzioni progetto")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Desbordes;Ciaponi e Papiri")]
        [csiFlags(true, true)]
        public string FormulaK { get { return getCheckString("FormulaK", sezIdr.FgnNet._ListofFormulaK[0]); } set { setVar("FormulaK", value); } }


        /// <summary>
        /// When on, runClassic lets the engine enlarge sections. For each changed reach it writes
        /// the new height (closed shapes) or top width (rectangular and trapezoidal) back to that
        /// reach.
        /// </summary>
        [DisplayName("Ridimensionamento automatico")]
        [Description("Aumenta l'altezza dei tratti se sono insufficienti")]
        [Category("O.1) Opzioni progetto")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Ridimensiona { get { return getVarB("Ridimensiona"); } set { setVar("Ridimensiona", value); } }

        [Browsable(false)]
        public string Access { get { return getVarS("Access"); } set { setVar("Access", value); } }
        #endregion
        #region B) Posizione...
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double X
        {
            // Loads the outline on first use. Returns 0 when there is no outline or it is empty;
            // otherwise returns the x of the first vertex.
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].x;
            }
            // Moves the whole outline so its first vertex lands on the new value. For example,
            // with coords[0].x at 10, setting X to 50 adds 40 to every vertex before saving slot
            // 0.
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double delta = value - coords[0].x;
                foreach (point3D p in coords) p.x += delta;
                saveCoords(0, coords);
            }
        }
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Y
        {
            get
            {
                if (coords == null) coords = loadCoords(0);
                if (coords == null) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].y;
            }
            set
            {
                if (coords == null) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double delta = value - coords[0].y;
                foreach (point3D p in coords) p.y += delta;
                saveCoords(0, coords);
            }
        }
        /// <summary>
        /// Read-only. It is the z of the first vertex, and there is no setter that shifts the
        /// outline vertically.
        /// </summary>
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Z
        {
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
            // Adds the reference from getRif(X, Y) to the relative base point and formats it with
            // two decimals. For example, a reference of (1000, 2000, 5) and a base point of (10,
            // 20, 0) give "(1010.00,2020.00,5.00)".
            get
            {
                csiRifInfo rif = getRif(X, Y);
                double xv = rif.x + X; double yv = rif.y + Y; double zv = rif.z + Z;
                string pp = "(" + xv.ToString("0.00") + "," + yv.ToString("0.00") + "," + zv.ToString("0.00") + ")";
                return pp;
            }
        }
        #endregion
        #region M) Modellazione...
        [DisplayName("Lunghezze automatiche")]
        [Description("Lunghezze di calcolo automaticamente impostate dalla planimetria")]
        [Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool LungCalcAutom { get { return getVarB("LungCalcAutom"); } set { setVar("LungCalcAutom", value); csiEMTrasporto.bLengthAutom = value; } }
        [DisplayName("Pendenze automatiche")]
        [Description("Pendenze di calcolo automaticamente impostate dalla altimetria")]
        [Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool PendCalcAutom { get { return getVarB("PendCalcAutom"); } set { setVar("PendCalcAutom", value); csiEMTrasporto.bPendAutom = value; } }
        [DisplayName("DTM")]
        [Description("Utilizza il DTM con il modello TIN presente in un layer")]
        [Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool usaDTM { get { return getVarB("usaDTM"); } set { setVar("usaDTM", value); onDTM(); } }
        [DisplayName("Layer triangoli")]
        [Description("Layer sul quale si trovano i triangoli")]
        [Category("M) Modellazione")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string layerTriangoli
        {
            // Falls back to the first available layer name. When the shared list is empty or null
            // it falls back to the placeholder text instead.
            get { if (_ListofLayers != null && _ListofLayers.Length > 0) return getCheckString("layerTriangoli", _ListofLayers[0]); else return "(non assegnato)"; }
            set { setVar("layerTriangoli", value); }
        }
        [Description("Indica con quale configurazione verrà eseguito il calcolo")]
        [Category("M) Modellazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Configurazione
        {
            // Returns "modello" when no configuration list has been built. The setter stores the
            // new name as given.
            get { if (_ListofConfigurazione == null || _ListofConfigurazione.Length == 0) return "modello"; return getCheckString("Configurazione", _ListofConfigurazione[0]); }
            set
            {
                string oldconfig = getVarS("Configurazione");
                setVar("Configurazione", value);
            }
        }
        #endregion
        #region R) Riepilogo...
        [DisplayName("Nodi")]
        [Description("Nodi")]
        [Category("R) Riepilogo")]
        public int Nodi { get { return setVarI("Nodi", component.getDataCount((int)selbeZa.objectType.tRDNodo)); } }
        [DisplayName("Vasche")]
        [Description("Vasche")]
        [Category("R) Riepilogo")]
        public int Vasche { get { return setVarI("Vasche", component.getDataCount((int)selbeZa.objectType.tRDNodo, "Tipo", "vasca")); } }
        [DisplayName("Tratti")]
        [Description("Tratti")]
        [Category("R) Riepilogo")]
        public int Tratti { get { return setVarI("Tratti", component.getDataCount((int)selbeZa.objectType.tRDTratto)); } }
        [DisplayName("Bacini")]
        [Description("Bacini")]
        [Category("R) Riepilogo")]
        public int Bacini { get { return setVarI("Bacini", component.getDataCount((int)selbeZa.objectType.tRDBacino)); } }
        [DisplayName("Pompe")]
        [Description("Tratti pompa")]
        [Category("R) Riepilogo")]
        public int Pompe { get { return setVarI("Pompe", component.getDataCount((int)selbeZa.objectType.tRDTratto, "Tipo", "pompa")); } }
        #endregion
        #region O.3) Opzioni simulazione...
        /// <summary>
        /// These simulation options fall back to the first entry of the matching SWMM list. All of
        /// them are hidden while Simulazione is off.
        /// </summary>
        [DisplayName("Offset tratti")]
        [Description("Offset dei tratti")]
        [Category("O.3) Opzioni simulazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string OffsetTratti { get { return getCheckString("OffsetTratti", SWMM._ListofLinkOffsetRD[0]); } set { setVar("OffsetTratti", value); } }
        [DisplayName("Modello di routing")]
        [Description("Modello di routing")]
        [Category("O.3) Opzioni simulazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string ModelloRouting { get { return getCheckString("ModelloRouting", SWMM._ListofRoutingRD[0]); } set { setVar("ModelloRouting", value); } }
        [DisplayName("Modello di infiltrazione")]
        [Description("Modello di infiltrazione")]
        [Category("O.3) Opzioni simulazione")]
        [TypeConverter(typeof(objStringConverter))]
        public string ModelloInfiltrazione { get { return getCheckString("ModelloInfiltrazione", SWMM._ListofInfiltrationRD[0]); } set { setVar("ModelloInfiltrazione", value); } }
        [DisplayName("Permessi allagamenti")]
        [Description("Vero se sono consentiti gli allagamenti")]
        [Category("O.3) Opzioni simulazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allagamenti { get { return getVarB("Allagamenti"); } set { setVar("Allagamenti", value); } }
        #endregion
        #region O.2) Opzioni di visualizzazione...
        [DisplayName("Visualizza didascalie")]
        [Description("Attiva la generazione di didascalie al lato degli elementi")]
        [Category("O.2) Opzioni di visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Didascalie { get { return getVarB("Didascalie"); } set { setVar("Didascalie", value); } }
        #endregion
        #region D) Date e tempi di simulazione...
        /// <summary>
        /// The times are kept as plain text in the HH:MM:SS form the description asks for. Nothing
        /// here checks the format.
        /// </summary>
        [DisplayName("Ora di inizio simulazione")]
        [Description("Ora di inizio simulazione nel formato HH:MM:SS")]
        [Category("D) Date e tempi di simulazione")]
        public string OraInizioSimulazione { get { return getVarS("OraInizioSimulazione"); } set { setVar("OraInizioSimulazione", value); } }
        [DisplayName("Ora di fine simulazione")]
        [Description("Orario della fine simulazione nel formato HH:MM:SS")]
        [Category("D) Date e tempi di simulazione")]
        public string OraFineSimulazione { get { return getVarS("OraFineSimulazione"); } set { setVar("OraFineSimulazione", value); } }
        [DisplayName("Passo")]
        [Description("Passo nel formato HH:MM:SS")]
        [Category("D) Date e tempi di simulazione")]
        public string Passo { get { return getVarS("Passo"); } set { setVar("Passo", value); } }
        #endregion
        #endregion
        #region Funzioni per il disegno...
        /// <summary>
        /// Drawing state shared by all instances. bDisegna3D gates the 3D command, filenameInp is
        /// the file opened by "Lancia SWMM", and cadView holds the CAD view of the latest draw call
        /// for onDTM to use.
        /// </summary>
        public static bool bDisegna3D = false;
        public static bool bCalc = true;
        public static string filenameRpt = "";
        public static string filenameOut = "";
        public static string filenameInp = "";
        public static IEdsCADView cadView = null;
        /// <summary>
        /// Captures the view's CAD interface, draws references (except in the relation view), then,
        /// when children are shown, draws every accessible child type on its own layer together
        /// with the objects linked to it. It then draws optional profiles and the simulation date,
        /// and regenerates reach captions before resetting the layer to "0".
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.view);
            bool b = obj.csiType() == csiType();
            cadView = mode.cadView();

            if (mode.drawmode != (int)DrawModeType.modRelationView) component.drawReferences(mode, getLink());
            if (mode.bShowContainer)
            {
            }
            if (mode.bShowChildreen)
            {
                // mode2 copies the view settings for the children. The show-children and
                // show-container flags are then overwritten per child type from its access entry.
                csiDrawMode mode2 = new csiDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
                mode2.tags = mode.tags; mode2.EsportaLayer = mode.EsportaLayer;

                List<csiObjectAccess> objAccess = component.getAccessObject(csiType());
                if (objAccess != null)
                {
                    for (int k = 1; k <= objAccess.Count; k++)
                    {
                        csiObjectAccess oa = objAccess[k - 1];
                        // A child type is skipped in flat drawing unless bDrawShow is set, and in
                        // 3D unless bDraw3DShow is set.
                        if (!oa.bDrawShow && mode.drawmode == (int)DrawModeType.modFlat) continue;
                        if (!oa.bDraw3DShow && mode.drawmode == (int)DrawModeType.mod3DView) continue;

                        // Object 0 of each type serves as the template: it supplies the layer name
                        // and the caption check. The actual children are numbered from 1 to
                        // getDataCount, and each one is drawn only when that layer is on in the
                        // view.
                        csiObject obj1 = component.getObject(oa.ot_type, 0);
                        if (!Object.Equals(obj1, null))
                        {
                            string layer = obj1.getLayerName(mode);
                            if (mode.view.isOnLayer(layer))
                            {
                                for (int i = 1; i <= component.getDataCount(oa.ot_type); i++)
                                {
                                    csiObject obj2 = component.getObject(oa.ot_type, i);
                                    mode.view.changeLayer(layer);
                                    mode2.bShowChildreen = oa.bShowChildreen; mode2.bShowContainer = oa.bShowContainer;
                                    obj2.draw(mode2);
                                }
                            }
                            if (obj1.HasEtichette())
                            {
                                // The link key is the draw mode number, then a dot, then
                                // viewmodeName. For example, draw mode 0 with "Simulazione" gives
                                // "0.Simulazione". Only type 260 objects whose TipoElemento and
                                // LinkView match are drawn.
                                string lv = mode.drawmode.ToString(); if (!mode.viewmode.Equals("")) lv = lv + "." + mode.viewmodeName;
                                csiObject[] etiches = component.getObjects(260, "TipoElemento", obj1.objectName(), "LinkView", lv, false);
                                if (etiches != null)
                                {
                                    foreach (csiObject eti in etiches) eti.draw(mode);
                                }
                            }
                        }
                    }
                }
                // Draws each user profile as vertices. Profiles without elements are skipped, as
                // are profiles named with a leading underscore, such as the working profile from
                // "Disegna profilo".
                if (getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    for (int i = 1; i <= component.getDataCount((int)selbeZa.objectType.tProfilo); i++)
                    {
                        csiProfilo prof = (csiProfilo)component.getObject((int)selbeZa.objectType.tProfilo, i);
                        if (prof.Elementi != null && prof.Elementi.Length >= 1 && !prof.Nome.StartsWith("_"))
                        {
                            mode.view.changeLayer(prof.getLayerName(mode));
                            csiDrawMode mode2x = new csiDrawMode(mode.view, (int)DrawModeType.modVertex, true, true, mode.viewmode, mode.viewmodeName);
                            prof.draw(mode2x);
                        }
                    }
                }
            }

            csiObject[] impiantiFer = component.getObjects((int)objectType.tEMImpFerNew, "Tipo", "Acquedotto");
            if (impiantiFer != null)
            {
                foreach (csiObject mm in impiantiFer)
                {
                    csiModel ml = mm as csiModel; if (ml.Disabilitato) continue;
                }
            }
            // In the "Simulazione" view the current simulation date is written as text at the
            // origin, with height 10.
            if (mode.viewmodeName.Equals("Simulazione"))
            {
                csiSimulazione simul = component.getSimulObject();
                if (simul != null) mode.cadView().addText(0, 0, simul.DataCorrente.ToString(), 10);
            }

            // Type 260 data is cleared after being drawn above. When Didascalie is on and a
            // caption style named "tratto" exists, captions for reaches are then generated with
            // it.
            component.clearData(260);
            if (Didascalie)
            {
                csiStileEtichetta st2 = (csiStileEtichetta)component.getObject((int)objectType.tStileEtichetta, "Nome", "tratto");
                if (st2 != null)
                    csiEtichetta.generate(component, (int)objectType.tRDTratto, st2);
            }

            mode.view.changeLayer("0");
        }
        #endregion

        #region Ridimensionamento e calcolo...
        /// <summary>
        /// Picks the engine's resistance formula by substring, checked in order Gauckler, Kutter,
        /// Manning, Bazin. For example, "Manning" gives MS. A name matching none of them falls back
        /// to GS.
        /// </summary>
        public sezIdr.TipoFormulaPL getTipoFormula()
        {
            if (FormulaResistenza.Contains("Gauckler")) return sezIdr.TipoFormulaPL.GS;
            else if (FormulaResistenza.Contains("Kutter")) return sezIdr.TipoFormulaPL.CK;
            else if (FormulaResistenza.Contains("Manning")) return sezIdr.TipoFormulaPL.MS;
            else if (FormulaResistenza.Contains("Bazin")) return sezIdr.TipoFormulaPL.CB;
            return sezIdr.TipoFormulaPL.GS;
        }
        public void checkSimulationObject()
        {
        }

        /// <summary>
        /// Resets progress and the calculated flag and clears old messages. It then dispatches on
        /// Simulazione and returns the component's message list filled by that run. bCalculate
        /// becomes true again only on the success paths of the chosen runner.
        /// </summary>
        public List<csiObjectMsgLink> run(int mode)
        {
            component.executeProcess = 0;
            component.bCalculate = false;
            component.clearMessages();

            string fileCalcolo = component.getActiveFileName(0);
            component.executeProcess = 100;
            if (Simulazione) runSWMM(mode);
            else runClassic(mode);
            return component.messages;
        }

        /// <summary>
        /// Runs the classic design calculation. The sequence is: apply the chosen configuration,
        /// set up the engine's method and rainfall law, feed it nodes, sections, reaches and
        /// spillways while writing a data report, stop if any error was recorded, calculate, then
        /// write results back to reaches and nodes and into a results report.
        /// </summary>
        public void runClassic(int mode)
        {
            FgnNet fgn = new FgnNet(true);
            // A configuration other than "modello" is applied to the component here. Every exit
            // after this point restores it, including the early return on input errors.
            if (Configurazione != "modello") component.setConfigurationModel(Configurazione);
            fgn.setPrecisione(Precisione);
            if (MetodoCalcolo.Equals("Invaso"))
            {
                fgn.setMetodoInvaso();component.addMessage("Metodo dell'invaso");
            }
            else if (MetodoCalcolo.Equals("Invaso-K"))
            {
                if (FormulaK == "Desbordes") fgn.setMetodoInvasoK((int)FgnNet.TipoKparam.Desbordes);
                else if (FormulaK.StartsWith("Ciaponi")) fgn.setMetodoInvasoK((int)FgnNet.TipoKparam.Ciaponi);
                component.addMessage("Metodo dell'invaso-K: " + FormulaK);
            }
            else if (MetodoCalcolo.Equals("Corrivazione"))
            {
                fgn.setMetodoCorrivazione();component.addMessage("Metodo della corrivazione");
            }
            else if (MetodoCalcolo.Equals("Invaso-Iannelli"))
            {
                fgn.setMetodoIannelli(Cotecchia);
                component.addMessage("Metodo di Iannelli con coeff. di Cotecchia pari a " + Cotecchia.ToString("0.##"));
            }

            // -------  Definizione della pioggia ---------------
            csiRDPioggia pioggia = (csiRDPioggia)component.getObject((int)objectType.tRDPioggia, 1);
            if (pioggia != null)
            {
                fgn.setLeggePioggiaMonomia1(pioggia.a, pioggia.n); component.addMessage(string.Format("Legge di pioggia monomia: h={0}*t^{1}", pioggia.a, pioggia.n));
            }
            //======================Definizione delle sezioni e dei nodi=====================
            TextDocument txt = new TextDocument();
            txt.add(string.Format("EvnoVo idraulica: 2025"));
            txt.add(string.Format("Applicazione: Reti di deflusso"));
            txt.add(string.Format("Rete: {0}", Nome));
            txt.add(string.Format("Metodo classico: {0}", MetodoCalcolo));
            txt.add(string.Format("FormulaResistenza: {0}", FormulaResistenza));
            txt.add(string.Format("Numero di nodi: {0}", Nodi));
            txt.add(string.Format("Numero di tratti: {0}", Tratti));
            txt.add(string.Format("Numero di bacini: {0}", Bacini));
            if (pioggia != null)
            {
                fgn.setLeggePioggiaMonomia1(pioggia.a, pioggia.n); txt.add(string.Format("Legge di pioggia monomia: h={0}*t^{1}", pioggia.a, pioggia.n));
            }
            txt.addSeparator();
            txt.add("GEOMETRIA DELLA RETE");
            // Resizing is switched on before any reach is added.
            if (Ridimensiona) fgn.setRidimensiona();
            txt.startTable("N O D I", new string[] { "Nome", "X", "Y" });
            csiObject[] nodi = component.getObjects((int)objectType.tRDNodo);
            if (nodi != null)
            {
                foreach (csiObject oo in nodi)
                {
                    csiRDNodo node = oo as csiRDNodo;
                    // Nodes go to the engine with their relative X and Y and an elevation of 0.
                    fgn.AddNodo(node.Nome, node.X, node.Y, 0);
                    txt.addRowTable(new string[] { node.Nome, node.X.ToString("0.##"), node.Y.ToString("0.##") });
                }
                txt.endTable();
                txt.addSeparator();
                component.addMessage("Numero di nodi: " + nodi.Length.ToString());
            }
            //=========================== Definizione dei bacini =================================
            txt.startTable("B A C I N I", new string[] { "Nome", "Area", "Phi", "Wp" });
            csiObject[] bacini = component.getObjects((int)objectType.tRDBacino);
            if (bacini != null)
            {
                foreach (csiObject oo in bacini)
                {
                    csiRDBacino bacino = oo as csiRDBacino;
                    txt.addRowTable(new string[] { bacino.Nome, bacino.Area.ToString("0.##"), bacino.Phi.ToString("0.##"), bacino.Wp.ToString("0.##") });
                }
                txt.endTable();
                txt.addSeparator();
                component.addMessage("Numero di bacini: " + bacini.Length.ToString());
            }
            //=========================== Definizione dei tratti =================================
            txt.startTable("T R A T T I", new string[] { "Nome", "Origine", "Recapito", "Sezione", "Pendenza", "Lunghezza", "Scabrezza" });
            csiObject[] tratti = component.getObjects((int)objectType.tRDTratto);
            if (tratti != null)
            {
                foreach (csiObject oo in tratti)
                {
                    csiRDTratto tratto = oo as csiRDTratto;
                    csiRDNodo n1 = (csiRDNodo)tratto.getNode1(); csiRDNodo n2 = (csiRDNodo)tratto.getNode2();
                    // A reach whose start or end node cannot be resolved is reported as an error
                    // and skipped. Because of the error check further down, the calculation is
                    // then not run.
                    if (n1 == null || n2 == null)
                    {
                        component.addError("Origine e recapito non corretti nel tratto: " + tratto.Nome);
                        continue;
                    }
                    double[] scab = tratto.getScabParams();
                    double[] def_params = tratto.getDefParams();
                    string sez_name = "Sez_" + tratto.Nome;
                    // The roughness type is "MS" by default and "GS" when FormulaResistenza starts
                    // with "Gauc". The value is scab[1] in both cases.
                    string sez_scab = "MS"; double scab_value = scab[1];
                    if (FormulaResistenza.StartsWith("Gauc")) { sez_scab = "GS"; scab_value = scab[1]; }
                    // Missing trailing section parameters default to 0. For example, {0.6} gives
                    // TipoSez 0.6 and v2 = v3 = 0. A null array skips the reach without recording
                    // an error.
                    double[] sez_pars = tratto.getSezIdrParameters();
                    if (sez_pars == null) continue;
                    double TipoSez = 0, v2 = 0, v3 = 0;
                    if (sez_pars.Length > 0) TipoSez = sez_pars[0];
                    if (sez_pars.Length > 1) v2 = sez_pars[1];
                    if (sez_pars.Length > 2) v3 = sez_pars[2];
                    // The first parameter goes to each shape's main dimension argument.
                    // Rectangular and trapezoidal sections also take v2 before it, and trapezoidal
                    // sections take v3 after. A Forma not listed here adds no section, although
                    // AddTratto below still refers to sez_name.
                    switch (tratto.Forma)
                    {
                        case "Circolare": fgn.AddSezioneCirc(sez_name, TipoSez, sez_scab, scab_value); break;
                        case "Ovoidale": fgn.AddSezioneOvoid(sez_name, TipoSez, sez_scab, scab_value); break;
                        case "Svizzera": fgn.AddSezioneSwiss(sez_name, TipoSez, sez_scab, scab_value); break;
                        case "Rettangolare": fgn.AddSezioneRett(sez_name, v2, TipoSez, 0, sez_scab, scab_value); break;
                        case "Scatolare": fgn.AddSezioneScat(sez_name, 0, v2, TipoSez, 0, 0, sez_scab, scab_value, scab_value); break;
                        case "Trapezia": fgn.AddSezioneTrap(sez_name, v2, TipoSez, v3, sez_scab, scab_value); break;
                    }

                    // The slope is divided by 100 (0.5 becomes 0.005), and the first definition
                    // parameter by 10000 (25000 becomes 2.5). The reach's own flow from getQe is
                    // passed last.
                    fgn.AddTratto(tratto.Nome, tratto.Origine, tratto.Recapito, sez_name, tratto.getPendenza() / 100, tratto.Lunghezza, def_params[0] / 10000, def_params[1], def_params[2], def_params[3], 1.0, tratto.getQe());
                    if (def_params[0] == 0) component.addWarning(string.Format("Il tratto: {0} ha un'area colante nulla", tratto.Nome));

                    txt.addRowTable(new string[] { tratto.Nome, tratto.Origine, tratto.Recapito, sez_name, (tratto.getPendenza() / 100d).ToString("0.######"), tratto.Lunghezza.ToString("0.##"), tratto.Scabrezza.ToString("0.##") });
                }
                txt.endTable();
                txt.addSeparator();
                component.addMessage("Numero di tratti: " + tratti.Length.ToString());
            }
            //============================== Scaricatori ============================================================
            csiObject[] scaricatori = component.getObjects((int)objectType.tRDNodo, "Tipo", "scarico");
            if (scaricatori != null)
            {
                foreach (csiObject oo in scaricatori)
                {
                    csiRDNodo scari = oo as csiRDNodo;
                    csiRDTratto tratto = (csiRDTratto)component.getObject((int)objectType.tRDTratto, "Recapito", scari.Nome);
                    if (tratto != null) fgn.AddScaricatoreTratto(scari.Nome, tratto.Nome, scari.QScar, scari.Q);
                }
                component.addMessage("Numero di scaricatori: " + scaricatori.Length.ToString());
            }
            // Any error recorded so far, for example an unresolved reach, stops the calculation
            // before the engine runs. The data report is not written in that case.
            if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                component.addMessage("Impossibile calcolare. Ci sono errori");
                if (Configurazione != "modello") component.restoreModel(Configurazione);
                return;
            }
            // The engine log is saved next to the temporary files, named after the active file and
            // the model extension, on success and on failure alike.
            try
            {
                component.addMessage("#ELABORAZIONE DELLA RETE");
                fgn.Calculate();
                fgn.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
            }
            catch (Exception e)
            {
                // Turns the engine's error code into a message. The message links to the reach
                // named in the error when one by that name exists; otherwise it carries type and
                // ID 0. Execution then continues: the data report is written and results are
                // extracted from whatever the engine holds.
                int ote = 0, oid = 0;
                if (!fgn.err.objName.Equals(""))
                {
                    csiObject obj = component.getObject((int)objectType.tRDTratto, "Nome", fgn.err.objName);
                    if (obj != null) { ote = obj.csiType(); oid = obj.ID; }
                }
                if (fgn.err.errno == FgnNet.Err.NonConverge) component.addError("Non converge nel tratto: <" + fgn.err.objName + "> " + fgn.err.msg, ote, oid);
                else if (fgn.err.errno == FgnNet.Err.SezInsuffQPioggia) component.addError("Sezione insufficiente nel tratto: <" + fgn.err.objName + "> " + fgn.err.msg, ote, oid);
                else if (fgn.err.errno == FgnNet.Err.SezInsuffQmax) component.addError("Sezione insufficiente nel tratto: <" + fgn.err.objName + "> " + fgn.err.msg, ote, oid);
                else if (fgn.err.errno == FgnNet.Err.BiforcateStructure) component.addError("Rete biforcata: <" + fgn.err.objName + "> " + fgn.err.msg, ote, oid);
                else
                    component.addError("Errore di calcolo: " + e.Message);
                fgn.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
            }
            txt.close(Path.ChangeExtension(ExtPath.AppendTo(component.getActiveFileName(0), ".Dati"), ".txt"));
            //======================= Statistiche ========================
            double[] values = component.getStatisticData2(1004, "Area");
            if (values != null) component.addMessage("Area complessiva: " + values[1].ToString("0.##") + " mq pari a: " + (values[1] / 10000).ToString("0.##") + " ha");
            //======================== Estrazione dei risultati ==========================================
            string tratto_crit = "";
            double maxQ = 0;
            // The engine's own messages are copied into the component's list, followed by the
            // number of sections it resized.
            if (fgn.result.messages.Count > 0) { foreach (string s in fgn.result.messages) component.addMessage(s); }
            if (Ridimensiona && fgn.result.numChangeSez > 0) component.addMessage(string.Format("Modificate {0} sezioni", fgn.result.numChangeSez));
            TextDocument txt2 = new TextDocument();
            txt2.add(string.Format("EvnoVo idraulica: 2025"));
            txt2.add(string.Format("Applicazione: Reti di deflusso"));
            txt2.add(string.Format("Rete: {0}", Nome));
            txt2.add(string.Format("Metodo classico: {0}", MetodoCalcolo));
            txt2.add(string.Format("FormulaResistenza: {0}", FormulaResistenza));
            txt2.add(string.Format("Numero di nodi: {0}", Nodi));
            txt2.add(string.Format("Numero di tratti: {0}", Tratti));
            txt2.add(string.Format("Numero di bacini: {0}", Bacini));
            txt2.addSeparator(); txt2.add("RISULTATI DEL CALCOLO"); txt2.addSeparator();
            txt2.startTable("T R A T T I", new string[] { "Nome", "Q", "V", "h", "%R" });
            // Results are matched to reaches by name: fgn.Tratti[i - 1] goes to the reach of its
            // Nome, so a reach left out of the engine gets none.
            for (int i = 1; i <= fgn.Tratti.Count; i++)
            {
                // The reach is looked up by the engine reach's name. A changed section is written
                // back before the results, so ResRiemp below already uses the new height.
                csiRDTratto tratto = (csiRDTratto)component.getObject((int)objectType.tRDTratto, "Nome", fgn.Tratti[i - 1].Nome);
                if (fgn.Tratti[i - 1].bChanged)
                {
                    sezIdr sez = fgn.getSezione(fgn.Tratti[i - 1].Sezione);
                    if (sez != null)
                    {
                        if (sez.tipo == sezIdr.tiposez.circ || sez.tipo == sezIdr.tiposez.ovoid || sez.tipo == sezIdr.tiposez.swiss || sez.tipo == sezIdr.tiposez.ribas)
                            tratto.Altezza = sez.getHTot();
                        else if (sez.tipo == sezIdr.tiposez.rett || sez.tipo == sezIdr.tiposez.trap)
                            tratto.Larghezza = sez.getCordaMax();
                    }
                }
                tratto.setVar("ResQ", fgn.Tratti[i - 1].Q[0] * getkQ());
                tratto.setVar("ResV", fgn.Tratti[i - 1].V[0]);
                tratto.setVar("Resh", fgn.Tratti[i - 1].h[0]);
                // Fill ratio in percent: for example, h 0.3 with Altezza 0.6 gives 50.
                tratto.setVar("ResRiemp", tratto.Resh / tratto.Altezza * 100);
                // Tracks the largest engine flow and its reach. Flows of 0 or less never set
                // tratto_crit.
                if (fgn.Tratti[i - 1].Q[0] > maxQ)
                {
                    tratto_crit = tratto.Nome; maxQ = fgn.Tratti[i - 1].Q[0];
                }
                // For reaches the engine marks as spilling, the total spilled flow (reach number
                // i, 1-based) is stored as "Qs" on the node the reach delivers to.
                if (fgn.Tratti[i - 1].tipoScar > 0)
                {
                    csiRDNodo nodeScar = (csiRDNodo)component.getObject((int)objectType.tRDNodo, "Nome", tratto.Recapito);
                    if (nodeScar != null)
                        nodeScar.setVar("Qs", fgn.getQtotscarTratto(i));
                }
                txt2.addRowTable(new string[] { tratto.Nome, tratto.ResQ.ToString("0.####"), tratto.ResV.ToString("0.##"), tratto.Resh.ToString("0.##"), tratto.ResRiemp.ToString("0.##") });
            }
            txt2.endTable();
            txt2.addSeparator();
            // The peak is shown in l/sec below 1 and in mc/sec otherwise: 0.35 prints as "35
            // l/sec"… more precisely, 0.35 prints as "350 l/sec" and 2.4 as "2.4 mc/sec". With no
            // positive flow in any reach, an error is recorded instead.
            if (!tratto_crit.Equals(""))
            {
                if (maxQ < 1) component.addMessage("Qmax: " + (maxQ * 1000).ToString("0.##") + " l/sec nel tratto:" + tratto_crit);
                else component.addMessage("Qmax: " + maxQ.ToString("0.##") + " mc/sec nel tratto:" + tratto_crit);
            }
            else
                component.addError("La rete non ha portata!");
            // The results table goes to the ".Tabulati" text file, which printTxtDocument index 2
            // opens. The configuration is then restored and the network marked as calculated.
            txt2.close(Path.ChangeExtension(ExtPath.AppendTo(component.getActiveFileName(0), ".Tabulati"), ".txt"));
            if (Configurazione != "modello") component.restoreModel(Configurazione);
            component.bCalculate = true;
        }

        /// <summary>
        /// Runs the simulation through the external runner. The sequence is: delete old outputs,
        /// write the .inp from the component's model, start runswmm.exe with the input, report and
        /// output paths, then read either the binary output back into the component or the report's
        /// errors. Progress moves through 0, 10, 30, 80, 85 and 100. mode 1 adds comment messages
        /// for each step.
        /// </summary>
        public void runSWMM(int mode)
        {
            component.executeProcess = 0; component.executeProcessLabel = "Esecuzione in corso...";
            component.clearMessages();
            string fileCalcolo = component.getActiveFileName(0);
            string progPath = component.edsPath + @"\SWMM\runswmm.exe";
            string fileInput = Path.ChangeExtension(fileCalcolo, "inp");
            string fileReport = Path.ChangeExtension(fileCalcolo, "rpt");
            string fileOutput = Path.ChangeExtension(fileCalcolo, "out");
            if (mode == 1) component.addCommentMessage("Eliminazione di eventuali dati precedenti");
            // Old report and output files are removed first so a failed run cannot leave stale
            // results to be read. File.Delete does not throw when the file is missing.
            File.Delete(fileReport);
            File.Delete(fileOutput);
            if (mode == 1)
            {
                component.addCommentMessage("Creazione del file .INP");
                component.executeProcessLabel = "Creazione del file .INP...";
            }
            component.executeProcess = 10;
            // The model is built and written to the .inp file each time, so the run always
            // reflects the current data.
            SWMM swmmObj = ((csiRetiDeflusso)component).makeModelSWMM();
            File.WriteAllLines(fileInput, swmmObj.getAsInpFile());
            if (mode == 1) component.addCommentMessage("Esecuzione di  SWMM");
            //======================= Esecuzione del modulo di calcolo =================================
            Process prog = new Process();
            prog.StartInfo.FileName = progPath;
            // Each of the three paths is quoted so names containing spaces reach the runner as
            // single arguments.
            prog.StartInfo.Arguments = "\"" + fileInput + "\" \"" + fileReport + "\" \"" + fileOutput+"\"";
            prog.StartInfo.UseShellExecute = false;
            prog.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            if (mode == 1) component.executeProcessLabel = "Esecuzione del processo SWMM...";
            try
            {
                prog.Start();
            }
            catch
            {
                // If the process cannot start, an error is recorded and the method returns without
                // touching progress or bCalculate.
                component.addError("Errore nell'esecuzione del modulo SWMM. Contattare l'assistenza tecnica.");return;
            }
            // Standard output is read to the end before WaitForExit. This keeps the child from
            // blocking on a full pipe while the parent waits for it.
            string output = prog.StandardOutput.ReadToEnd();
            prog.WaitForExit();
            if (prog.ExitCode != 0)
            {
                component.addError("Errore nell'esecuzione del modulo SWMM: " + prog.ExitCode.ToString() + ". Contattare l'assistenza tecnica."); 
            }
            else
            {
                if (mode == 1) component.addCommentMessage(output);
                component.executeProcess = 80;
                if (mode == 1) component.executeProcessLabel = "Processo eseguito...";
                // A run that exits with 0 but leaves no output file is diagnosed from the report.
                // Entries with a link become linked errors. The others become ERROR lines for
                // level 1 and WARNING lines otherwise, using bodymessage when it is not empty and
                // message when it is.
                if (!File.Exists(fileOutput))
                {
                    if (mode == 1) component.addCommentMessage("Errore nel recupero dei risultati");
                    if (File.Exists(fileReport))
                    {
                        swmmObj.loadErrors(fileReport);
                        if (swmmObj.errors.Count > 0)
                        {
                            component.addMessage("Ci sono errori. Impossibile eseguire il calcolo");
                            foreach (SWMM.MsgError err in swmmObj.errors)
                                if (!err.link.Equals("")) component.addError(new csiObjectMsgLink(err.bodymessage, err.link));
                                else if (!err.bodymessage.Equals(""))
                                { if (err.level == 1) component.addError(string.Format("ERROR [{0}]: {1}", err.code, err.bodymessage)); else component.addError(string.Format("WARNING [{0}]: {1}", err.code, err.bodymessage)); }
                                else
                                { if (err.level == 1) component.addError(string.Format("ERROR [{0}]: {1}", err.code, err.message)); else component.addError(string.Format("WARNING [{0}]: {1}", err.code, err.message)); }
                        }
                        component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", fileReport));
                    }
                }
                else
                {
                    try
                    {
                        // loadOutput returns 0 on success. Any other code is reported and the
                        // method returns before results are retrieved and before bCalculate is
                        // set.
                        int res = swmmObj.loadOutput(File.Open(fileOutput, FileMode.Open));
                        if (res != 0)
                        {
                            if (mode == 1) component.addError("Errore di SWMM: " + res);
                            else component.addError("Errore interno: " + res);
                            return;
                        }
                        if (mode == 1) component.addCommentMessage("Esecuzione SWMM avvenuta con successo");
                        component.executeProcess = 85;
                        if (mode == 1)
                        {
                            component.executeProcessLabel = "Recupero risultati da SWMM...";
                            component.addCommentMessage("Recupero risultati da swmm");
                        }

                        ((csiRetiDeflusso)component).retrieveResultsSWMM2(swmmObj, true);
                    }
                    catch (Exception e)
                    {
                        component.addError("Errore: "+e.Message);
                    }
                }
                // Reached only after a zero exit code, so the network counts as calculated even
                // when results could not be loaded from the report-only path.
                component.executeProcess = 100; component.executeProcessLabel = "Calcolo completato";
                component.bCalculate = true;
            }
        }

        /// <summary>
        /// Writes the .inp file without running it. When the file already exists, the user must
        /// confirm the overwrite; declining returns false and changes nothing. Old report and
        /// output files are deleted first, as in runSWMM.
        /// </summary>
        public bool exportINP()
        {
            string fileCalcolo = component.getActiveFileName(0);
            string progPath = component.edsPath + @"\SWMM\swmm5.exe";
            string fileInput = Path.ChangeExtension(fileCalcolo, "inp");
            if (File.Exists(fileInput))
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Il file già esiste. Lo sovrascrivo?")) return false;
            string fileReport = Path.ChangeExtension(fileCalcolo, "rpt");
            string fileOutput = Path.ChangeExtension(fileCalcolo, "out");
            File.Delete(fileReport);
            File.Delete(fileOutput);
            SWMM swmmObj = ((csiRetiDeflusso)component).makeModelSWMM();
            File.WriteAllLines(fileInput, swmmObj.getAsInpFile());
            return true;
        }
        #endregion
        #region Stampa...
        /// <summary>
        /// Builds the Word template path from the output folder, the model extension without its
        /// first character, and "object.Template.&lt;index&gt;.docx". It then adds suffix "a" for
        /// the classic method or "b" for simulation through ExtPath.AppendTo.
        /// </summary>
        public override string getDocumentTemplate(int index)
        {
            string templatePath = component.getOutputPath();
            string fileName = templatePath + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";
            if (!Simulazione) fileName = ExtPath.AppendTo(fileName, "a");
            else fileName = ExtPath.AppendTo(fileName, "b");
            return fileName;
        }
        /// <summary>
        /// Only index 1 prints. It asks for confirmation when the network has not been calculated.
        /// The template path is passed without the a/b suffix because printTabulatiCalcolo adds it
        /// itself. Any other index shows a message and returns "".
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string templatePath = component.getOutputPath();
            string tmpFile = templatePath + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";
            csiActionCommand cmdPrint = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    if (!component.bCalculate)
                        if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    cmdPrint.PrintProcess("Stampa TABULATI DI CALCOLO", new csiPrintDocument.printDocDelegate(this.printTabulatiCalcolo), tmpFile, mode);
                    break;
                default:
                    csiActionCommand.ShowMessage(component, this, "Impossibile creare il template: " + tmpFile);
                    break;
            }
            return "";
        }

        /// <summary>
        /// Fills the template into a document in the configured view format, or in the edit format
        /// when mode is 1. The output is copied to a file named after the project with ".Tabulati
        /// di calcolo" and the temporary file is deleted. If the copy or delete fails, the
        /// temporary output path is returned instead. The progress values track the template steps
        /// from 10 to 100.
        /// </summary>
        public string printTabulatiCalcolo(string template, int mode)
        {
            if (!Simulazione) template = ExtPath.AppendTo(template, "a");
            else template = ExtPath.AppendTo(template, "b");

            csiPrintDocument print = new csiPrintDocument(component, "RDRete", index);
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string output2 = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Tabulati di calcolo." + print.formatExt; 
            if (print.open(template, component.getOutputPath() + "defnet\\", null))
            {
                component.printProcessLabel = "Inclusione file...";
                print.checkInclude();

                component.printProcess = 10; component.printProcessLabel = "Conversione blocchi...";
                print.testConditionalBlocks(2);
                component.printProcess = 25; component.printProcessLabel = "Espansione blocchi...";
                print.expandBlocks();
                component.printProcess = 30; component.printProcessLabel = "Conversione tabelle...";
                print.expandTables(true);
                component.printProcess = 70; component.printProcessLabel = "Conversione testo...";
                print.convertText();
                component.printProcess = 90; component.printProcessLabel = "Chiusura...";
                print.close(true);
                component.printProcess = 100;
                try
                {
                    System.IO.File.Copy(print.getOutput(), output2, true);
                    System.IO.File.Delete(print.getOutput());return output2;
                }
                catch { return print.getOutput(); }
            }
            else
            {
                component.printProcessLabel = "Impossibile creare il documento"; component.printProcess = 100; return "";
            }
        }

        /// <summary>
        /// Opens the plain-text reports in the document editor: index 1 is the data file, index 2
        /// the results table. The simulation variants use the names ending in "S". Nothing opens if
        /// the file does not exist, and any other index only shows a message.
        /// </summary>
        public override string printTxtDocument(int index, string title, int mode)
        {
            string fileOut = "";
            csiActionCommand cmdPrint = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    if (!component.bCalculate)
                        if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    if (!Simulazione) fileOut = Path.ChangeExtension(ExtPath.AppendTo(component.getActiveFileName(0), ".Dati"), ".txt");
                    else fileOut = Path.ChangeExtension(ExtPath.AppendTo(component.getActiveFileName(0), ".DatiS"), ".txt");
                    if (fileOut != "" && File.Exists(fileOut)) csiActionCommand.ShowDocumentEditor(component, this, fileOut);
                    break;
                case 2:
                    if (!component.bCalculate)
                        if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    if (!Simulazione) fileOut = Path.ChangeExtension(ExtPath.AppendTo(component.getActiveFileName(0), ".Tabulati"), ".txt");
                    else fileOut = Path.ChangeExtension(ExtPath.AppendTo(component.getActiveFileName(0), ".TabulatiS"), ".txt");
                    if (fileOut != "" && File.Exists(fileOut)) csiActionCommand.ShowDocumentEditor(component, this, fileOut);
                    break;
                default:
                    csiActionCommand.ShowMessage(component, this, "Impossibile aprire il file: " + fileOut);
                    break;
            }
            return "";
        }
        #endregion
    }
}
