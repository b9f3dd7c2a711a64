/*
 * Copies objects between components through a shared clipboard and dispatches CAD commands to
 * views and to the surface and query helpers. edsClipboard keeps a list of (object type, ID)
 * entries plus one source component; the paste methods look each entry up again in that source and
 * copy its data into new or existing objects of the target. edsCommandManager.handleCommand
 * resolves the target view, lets the type's object veto the command, then runs one case of a large
 * switch. Each case can fill the shared static results dictionary, which is returned; it stays
 * null when a case produces nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using lorveTro.Properties;
using selbeZa;
using melnoMex;
using System.Globalization;

namespace lorveTro
{
    /// <summary>
    /// One clipboard entry: the object type and the ID of a copied object, not the object itself,
    /// so the data is read from the source component again at paste time.
    /// </summary>
    public class ClipboardData
    {
        public int ot_type;
        public int ID;

        public ClipboardData(int ot_type, int ID)
        {
            this.ot_type = ot_type;
            this.ID = ID;
        }
    }

    /// <summary>
    /// Process-wide clipboard shared by all callers through static state; it holds only references
    /// and resolves them against sourceComponent when pasting.
    /// </summary>
    public static class edsClipboard
    {
        /// <summary>
        /// Entries accumulate across copy calls until clearClipboard is called; duplicates are kept
        /// and pasted once per entry.
        /// </summary>
        public static List<ClipboardData> clipboard;
        /// <summary>
        /// Replaced on every copy, so all entries, including older ones, are looked up in the
        /// component of the most recent copy.
        /// </summary>
        public static csiComponent sourceComponent;

        static edsClipboard()
        {
            clipboard = new List<ClipboardData>();
        }

        public static void clearClipboard()
        {
            clipboard.Clear();
        }

        /// <summary>
        /// The component argument must be a csiComponent, or the cast throws before the entry is
        /// added.
        /// </summary>
        public static void copyObjectToClipboard(object component, int ot_type, int ID)
        {
            edsClipboard.sourceComponent = (csiComponent)component;
            edsClipboard.clipboard.Add(new ClipboardData(ot_type, ID));
        }

        /// <summary>
        /// Pastes every clipboard entry whose type matches ot_type, or every entry when ot_type is
        /// the view type. If the source object has a key property, an existing target object with
        /// the same key value triggers a renamed copy; otherwise a fresh object is created and
        /// filled from the source.
        /// </summary>
        public static void pasteObjectFromClipboard(object component, int ot_type)
        {
            csiObject obj;
            csiObject newObj;

            csiComponent target = (csiComponent)component;
            foreach (ClipboardData cd in edsClipboard.clipboard)
            {
                // A paste aimed at the view type accepts entries of any type; other pastes accept
                // only entries of the same type.
                if (cd.ot_type == ot_type || ot_type == (int)ObjectTypes.ot_View)
                {
                    obj = null;
                    // An entry whose source object no longer exists is skipped.
                    newObj = edsClipboard.sourceComponent.getObject(cd.ot_type, "ID", cd.ID.ToString());
                    if (!object.Equals(newObj, null))
                    {
                        string keyName = newObj.getPropKeyName();
                        string keyVal = Convert.ToString(newObj.getVar(keyName));
                        // Key-based matching is used only for a real key; an empty key name or
                        // "ID" leaves obj null, so a new object is always created.
                        if (!keyName.Equals("") && !keyName.Equals("ID"))
                        {
                            obj = target.getObject(cd.ot_type, keyName, keyVal);
                        }

                        // No clash on the key: build a new object from defaults, add it, then copy
                        // the source data over it.
                        if (object.Equals(obj, null))
                        {
                            // Table synchronisation is turned off while the new row is built and
                            // turned back on below for this type, whether or not the add succeeds.
                            target.setSyncronizeTable(cd.ot_type, false);

                            // The object at index 0 is used as the starting point; createDataRow,
                            // setDefault and init prepare a new row before the add.
                            obj = target.getObject(cd.ot_type, 0);
                            obj.createDataRow(true);
                            obj.setDefault();
                            obj.init();

                            // The data is copied, and onPasteClipboard runs, only when the
                            // component accepts the new object.
                            if (target.addNewObject(obj))
                            {
                                obj.copyFrom(newObj);
                                obj.onPasteClipboard();
                            }

                            target.setSyncronizeTable(cd.ot_type, true);
                        }
                        else
                        {
                            // The key value is taken as a prefix with "_" appended and getNextName
                            // supplies the next name; for example a key "Wall" is pasted as a name
                            // built on "Wall_".
                            keyVal = target.getNextName(cd.ot_type, keyVal + "_");
                            obj = target.getObject(cd.ot_type, keyName, keyVal);
                            // When the generated name is already taken, the entry is silently not
                            // pasted.
                            if (object.Equals(obj, null))
                            {
                                target.setSyncronizeTable(cd.ot_type, false);

                                obj = target.getObject(cd.ot_type, 0);
                                obj.createDataRow(true);
                                obj.setDefault();
                                // The new key is set before addNewObject so the object is added
                                // under the unique name; unlike the first branch, init and
                                // onPasteClipboard are not called here.
                                obj.setVar(keyName, keyVal);
                                if (target.addNewObject(obj))
                                {
                                    obj.copyFrom(newObj);
                                    // copyFrom may copy the source's key back over the new name;
                                    // if the key now equals the source key, the unique name is
                                    // restored.
                                    if (obj.getVarS(keyName).Equals(newObj.getVarS(keyName)))
                                        obj.setVar(keyName, keyVal);
                                }

                                target.setSyncronizeTable(cd.ot_type, true);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Copies the data of each clipboard entry of the same type onto the single target object
        /// with ID objID; when several entries match, each copy overwrites the last, so the last
        /// matching entry wins. The target lookup is not checked for null.
        /// </summary>
        public static void pasteFormatFromClipboard(object component, int ot_type, int objID)
        {
            csiObject newObj;

            csiComponent target = (csiComponent)component;
            foreach (ClipboardData cd in edsClipboard.clipboard)
            {
                if (cd.ot_type == ot_type)
                {
                    newObj = edsClipboard.sourceComponent.getObject(cd.ot_type, "ID", cd.ID.ToString());
                    if (!object.Equals(newObj, null))
                        target.getObject(ot_type, "ID", objID.ToString()).copyFrom(newObj);
                }
            }
        }

        /// <summary>
        /// Reads the system clipboard text as key/value pairs, one pair per line.
        /// </summary>
        public static Dictionary<string, string> getMap()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            // Splitting on both CR and LF with empty entries removed handles CRLF, LF or CR line
            // ends alike.
            string[] rows = Clipboard.GetText().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (rows != null && rows.Length > 0)
            {
                string[] column;
                foreach (string row in rows)
                {
                    // A row is split on '=' or on a space and kept only when exactly two parts
                    // result. For "A=1" and "B 2" this gives A→1 and B→2, while "C = 3" splits
                    // into four parts and is dropped; a repeated key keeps its last value.
                    column = row.Split(new char[] { '=', ' ' });
                    if (column != null && column.Length == 2)
                        map[column[0]] = column[1];
                }
            }
            return map;
        }
    }

    /// <summary>
    /// Central dispatcher for CAD action commands: opens CAD editor windows, runs interactive
    /// selections in a view and returns query results as string dictionaries.
    /// </summary>
    public class edsCommandManager
    {
        /// <summary>
        /// Shared result of the last command; handleCommand resets it to null at its start and
        /// returns it, so callers must read it before the next command replaces it.
        /// </summary>
        public static Dictionary<string, string> results;

        /// <summary>
        /// Initialises the surface helper once, before the first use of this class, so the surface
        /// cases in handleCommand can work with it.
        /// </summary>
        static edsCommandManager()
        {
            edsCADSurface.init();
        }

        /// <summary>
        /// Opens a file in a new CAD editor window and records the file name in the recently used
        /// list.
        /// </summary>
        public static void ShowCAD2DEditor(csiActionCommand ac)
        {
            edsCADView view = new edsCADView(ac.component);
            frmCAD editor = new frmCAD();
            editor.edsCAD = view;
            view.FileName = ac.filename;
            // Unless the NotMdiCADView setting is true, the editor becomes an MDI child: the
            // sender's type name is compared with "Form" and on a match the sender's MDI parent is
            // reused, otherwise the main form of csiTaskManager is the parent.
            if (!csiConfig.getValue("NotMdiCADView", false))
            {
                if (ac.sender.GetType().ToString() == "Form")
                    editor.MdiParent = ((Form)ac.sender).MdiParent;
                else
                    editor.MdiParent = csiTaskManager.mainForm as Form;
            }
            editor.Show();
            // The file is added to the recently used list after the window is shown.
            melnoMex.MRUManager.mruManager.Add(ac.filename);
        }

        /// <summary>
        /// Opens a CAD editor for one object and copies the drawing options of the command onto the
        /// view before showing it.
        /// </summary>
        public static void ShowCADEditor(csiActionCommand ac)
        {
            edsCADView view = new edsCADView(ac.component);
            frmCAD editor = new frmCAD();
            editor.edsCAD = view;

            csiObject csiObj = null;
            // A non-negative objID is matched against the ID property; a negative one is used as a
            // position, so -3 selects the object at index 3. When nothing is found, no window is
            // shown.
            if (ac.objID >= 0)
            {
                csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString(), false);
            }
            else
            {
                csiObj = ac.component.getObject(ac.ot_type, Math.Abs(ac.objID));
            }
            if (csiObj == null) return;
            string subTitle = "";
            // With drawmode 1 the title gets a "3D" suffix, for example "Proj.Wall3D <W1>" for
            // file part "Proj", object name "Wall" and name "W1"; without a name the part in angle
            // brackets is left out.
            if (ac.drawmode == 1) subTitle = "3D";
            if (!csiObj.getName().Equals(""))
            {
                view.title = ac.component.getActiveFileName(2) + "." + csiObj.objectName() + subTitle + " <" + csiObj.getName() + ">";
            }
            else
            {
                view.title = ac.component.getActiveFileName(2) + "." + csiObj.objectName() + subTitle;
            }
            view.ot_type = ac.ot_type;
            view.objID = ac.objID;
            view.drawmode = ac.drawmode;
            view.bShowChildreen = ac.bShowChildreen;
            view.FileName = ac.filename;
            view.view = ac.view;

            // These flags tell the view to regenerate and to zoom to the extents when it opens.
            view.bCmdRegen = ac.bRefreshView;
            view.bCmdZoomExtend = ac.bZoomExtend;

            if (!csiConfig.getValue("NotMdiCADView", false))
            {
                if (ac.sender.GetType().ToString() == "Form")
                    editor.MdiParent = ((Form)ac.sender).MdiParent;
                else
                    editor.MdiParent = csiTaskManager.mainForm as Form;
            }
            editor.Show();
        }

        /// <summary>
        /// Replaces results with a dictionary holding only the ErrorCode entry, discarding anything
        /// set earlier for this command.
        /// </summary>
        public static void setError(int errorCode)
        {
            results = new Dictionary<string, string>();
            results.Add("ErrorCode", errorCode.ToString());
        }

        /// <summary>
        /// Handle csiActionCommands
        /// </summary>
        /// <param name="action">The action to handle</param>
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            double[] coords;
            double[] rect;
            point3D[] points;
            csiObject csiObj = null;

            // The target view comes first; if none is given, the view is used when it implements
            // IEdsCADView.
            IEdsCADView mainView = action.target as IEdsCADView;
            if (mainView == null && action.view is IEdsCADView)
                mainView = (IEdsCADView)action.view;

            // Reset so that a command which produces no output returns null rather than the result
            // of the previous call.
            results = null;

            // For object types other than the view, the type's object is asked first; when
            // checkActionCommand returns null the command is dropped and null is returned.
            if (action.ot_type != (int)ObjectTypes.ot_View)
            {
                csiObj = action.component.getObject(action.ot_type);
                if (csiObj != null)
                {
                    if (csiObj.checkActionCommand(action) == null)
                        return results;
                }
            }

            // Cases that need a view stop with no result when mainView is null; results is set
            // only by the query, surface and selection cases.
            switch (action.cmd)
            {
                case (int)CommandID.FILE_OPENASINCAD2D:
                    ShowCAD2DEditor(action);
                    break;

                case (int)CommandID.CREATE_OBJECT_LINE:
                    // Only the line insertion requires action.csiObj; the other insert
                    // commands pass it on even when it is null.
                    if (mainView == null || action.csiObj == null) break;
                    mainView.insertNewObjectByLine(action.csiObj, false);
                    break;

                // The insert cases hand the object, flags and request to the view, which does the
                // interactive drawing and creation.
                case (int)CommandID.CREATE_OBJECT_POLYLINE:
                    if (mainView == null) break;
                    mainView.insertNewObjectByPolyline(action.csiObj, false, false, action.req);
                    break;
                case (int)CommandID.CREATE_OBJECT_POINT:
                    if (mainView == null) break;
                    mainView.insertNewObjectByPoint(action.csiObj, false, action.req);
                    break;
                case (int)CommandID.CREATE_OBJECT_RECTANGLE:
                    if (mainView == null) break;
                    mainView.insertNewObjectByRectangle(action.csiObj, false);
                    break;
                case (int)CommandID.CREATE_OBJECT_MULTILINE:
                    if (mainView == null) break;
                    mainView.insertNewObjectByMultiline(action.csiObj, action.width, false, false, action.req);
                    break;
                case (int)CommandID.CREATE_OBJECT_AREA:
                    if (mainView == null) break;
                    // A failed area insertion is reported by setError(1), so results holds
                    // ErrorCode "1".
                    if (!mainView.insertNewObjectByArea(action.csiObj, action.filter, false))
                        setError(1);
                    break;
                case (int)CommandID.CREATE_OBJECT_BLOCK:
                    if (mainView == null) break;
                    mainView.insertNewObjectByBlock(action.csiObj, false);
                    break;
                case (int)CommandID.CREATE_OBJECT_CIRCLE:
                    if (mainView == null) break;
                    mainView.insertNewObjectByCircle(action.csiObj, false);
                    break;
                case (int)CommandID.CREATE_OBJECT_MESH_BY_BOUNDARY:
                    if (mainView == null) break;
                    // The mesh cases pass the object type rather than an object, so the view
                    // creates the new objects of that type from the drawn entities.
                    mainView.insertNewObjectsFromPolylines(action.ot_type, false, false, action.req);
                    break;
                case (int)CommandID.CREATE_OBJECT_MESH_BY_POINTS:
                    if (mainView == null) break;
                    mainView.insertNewObjectsPointsByEntities(action.ot_type, false, false, action.req);
                    break;
                case (int)CommandID.CREATE_OBJECT_MESH_BY_POLYLINES:
                    if (mainView == null) break;
                    mainView.insertNewObjectsPolylinesByEntities(action.ot_type, false, false, action.req);
                    break;
                case (int)CommandID.CREATE_OBJECT_MESH_BY_POINTS_LAYER:
                    if (mainView == null) break;
                    mainView.insertNewObjectsPointsByLayer(action.ot_type, false, false, action.req);
                    break;

                // Selection is done by the component across its views, so no view needs to be
                // resolved.
                case (int)CommandID.CMD_CAD_HIGHTLIGHTELEMENT:
                    action.component.SelectObjectInViews(action.ot_type, action.objID);
                    break;

                case (int)CommandID.CREATE_OBJECT_SECTION:
                    if (mainView == null) break;
                    mainView.insertNewSection(action.csiObj);
                    break;
                case (int)CommandID.UPDATE_OBJECT_SECTION:
                    if (mainView == null) break;
                    mainView.updateSection(action.csiObj);
                    break;

                // The layer and extents queries read the file named in the command and return
                // whatever dictionary the query helper builds.
                case (int)CommandID.GET_LAYER_NAMES:
                    results = edsCADQuery.GetLayers(action.component, action.filename);
                    break;

                case (int)CommandID.GET_DIMENSION:
                    results = edsCADQuery.GetExtends(action.component, action.filename);
                    break;

                // Surface creation reports success as "SI" or "NO" under the key OK.
                case (int)CommandID.CREATE_SURFACE:
                    bool bOk = edsCADSurface.addGroundSurface(action.name, action.points);
                    results = new Dictionary<string, string>();
                    results.Add("OK", bOk ? "SI" : "NO");
                    break;
                case (int)CommandID.QUERY_EXISTSSURFACE:
                    bool bFindSurface = edsCADSurface.existsSurface(action.name);
                    results = new Dictionary<string, string>();
                    results.Add("Exists", bFindSurface ? "SI" : "NO");
                    break;
                // A height that is NaN at (x, y) is returned as the text "IsNaN" so callers always
                // find a z entry.
                case (int)CommandID.QUERY_ZSURFACE:
                    double z = edsCADSurface.getZSurface(action.name, action.pt3D.x, action.pt3D.y);
                    results = new Dictionary<string, string>();
                    if (!Double.IsNaN(z))
                        results.Add("z", z.ToString());
                    else
                        results.Add("z", "IsNaN");
                    break;
                case (int)CommandID.REMOVE_SURFACE:
                    edsCADSurface.removeSurface(action.name);
                    break;
                case (int)CommandID.CALC_VOLUME:
                    double volume = edsCADSurface.calcVolumeSurfaceByPrismiRetti(action.component, action.name, action.points, action.link);
                    results = new Dictionary<string, string>();
                    // The volume is formatted with invariant culture and at most two decimals, for
                    // example 12.3456 becomes "12.35"; other numeric results use the current
                    // culture.
                    results.Add("volume", volume.ToString("0.##", CultureInfo.InvariantCulture));
                    break;

                case (int)CommandID.RUN_COMMAND:
                    if (action.ot_type != (int)ObjectTypes.ot_View)
                    {
                        int index;
                        csiObject obj;
                        // An objID of 0 means the first object and a negative one the object at
                        // that position; for objID -2 with five objects, the object at index 2 is
                        // found and objID is replaced by its ID on the command itself.
                        if (action.objID <= 0)
                        {
                            index = 1;
                            if (action.objID < 0) index = Math.Abs(action.objID);
                            if (index > 0 && index <= action.component.getDataCount(action.ot_type))
                            {
                                obj = action.component.getObject(action.ot_type, index);
                                if (obj != null)
                                    action.objID = obj.ID;
                            }
                        }
                        // Only a positive objID opens the editor, so an index outside 1 to the
                        // object count leaves the command without effect.
                        if (action.objID > 0)
                            ShowCADEditor(action);
                    }
                    break;

                case (int)CommandID.CAD_PUBLISHOBJECT:
                    if (mainView == null) break;
                    // The sub-command in cmd_cad chooses an interactive selection; most cases pass
                    // the selection as text to ExecuteAction on the object with ID objID, and stop
                    // quietly when the user cancels or the object is missing.
                    switch (action.cmd_cad)
                    {
                        case (int)CommandID.CMD_CAD_SELECTOBJECTLINE:
                            point3D[] pts = mainView.getObjectLine();
                            // A line needs at least two points; otherwise no results are returned.
                            if (pts != null && pts.Length > 1)
                            {
                                results = new Dictionary<string, string>();
                                // Points are returned under keys "1" to "n" as "x;y;z", so a point
                                // (1, 2, 0) at first position becomes "1" → "1;2;0".
                                for (int i = 1; i <= pts.Length; i++)
                                {
                                    results.Add(i.ToString(), pts[i - 1].x.ToString() + ";" + pts[i - 1].y.ToString() + ";" + pts[i - 1].z.ToString());
                                }
                                csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                                if (csiObj == null) break;
                                csiObj.ExecuteAction(mainView, action.action, 0, 0, point3D.toStringArray(pts));
                            }
                            break;
                        case (int)CommandID.CMD_CAD_SELECTOBJECTPOINT:
                            // Unlike the line case, a single point is accepted here; the points
                            // are always returned, and the object action runs only when objID is
                            // not 0.
                            pts = mainView.getObjectPolyline(action.title);
                            if (pts.Length == 0) break;
                            results = new Dictionary<string, string>();
                            for (int i = 1; i <= pts.Length; i++)
                            {
                                results.Add(i.ToString(), pts[i - 1].x.ToString() + ";" + pts[i - 1].y.ToString() + ";" + pts[i - 1].z.ToString());
                            }
                            if (action.objID != 0)
                            {
                                csiObject csiObjPoint = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                                if (csiObjPoint == null) break;
                                csiObjPoint.ExecuteAction(mainView, action.action, 0, 0, point3D.toStringArray(pts));
                            }
                            break;
                        case (int)CommandID.CMD_CAD_SELECTPOLYLINE:
                        case (int)CommandID.CMD_CAD_SELECTPOLYLINEEX:
                            bool bObj = false;
                            // The EX variant passes true to the selection, which also returns the
                            // link of the picked element in elem.
                            if (action.cmd_cad == (int)CommandID.CMD_CAD_SELECTPOLYLINEEX) bObj = true;
                            string elem = "";
                            pts = mainView.selectObjectPolyline("Seleziona una polilinea esistente", bObj, out elem);
                            if (pts == null || pts.Length < 2) break;
                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            int tElem = 0;
                            int oElem = 0;
                            // When an element was picked, its link text is split into type and ID
                            // and passed as the two integer arguments of ExecuteAction; otherwise
                            // both stay 0.
                            if (elem != "")
                            {
                                tElem = csiObjectLink.getType(elem);
                                oElem = csiObjectLink.getObjID(elem);
                            }
                            csiObj.ExecuteAction(mainView, action.action, tElem, oElem, point3D.toStringArray(pts));
                            break;
                        case (int)CommandID.CMD_CAD_SELECTLINKOBJECT:
                            csiObjectLink[] links = mainView.selectLinkObjects(action.text);
                            if (links == null) break;
                            string strlinks = csiObjectLink.getLinks(links);
                            // An empty action_app sends the links to the object with ID objID;
                            // otherwise the named app receives them.
                            if (action.action_app.Equals(""))
                            {
                                csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                                if (csiObj == null) break;
                                csiObj.ExecuteAction(mainView, action.action, 0, 0, strlinks);
                            }
                            else
                            {
                                csiObject app = action.component.getApp(action.action_app);
                                if (object.Equals(app, null)) break;
                                app.ExecuteAction(mainView, action.action, 0, 0, strlinks);
                            }

                            break;
                        case (int)CommandID.CMD_CAD_SELECTALLLINKOBJECTFROTOATTRIBUTE:
                            // The result is left to the view; nothing is placed in results.
                            mainView.quotaObjects(action.text);

                            break;
                        case (int)CommandID.CMD_CAD_SELECTOBJECTAREAFROTOATTRIBUTE:
                            // The measured area is sent as text in the current culture to the
                            // object with ID objID.
                            double area = mainView.areaObjects(action.text);
                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            csiObj.ExecuteAction(mainView, action.action, 0, 0, area.ToString());

                            break;
                        case (int)CommandID.CMD_CAD_SELECTLINKOBJECTEX:
                            csiObject objLink;

                            // The same routing as the multi-link case: the object with ID objID,
                            // or the named app when action_app is set.
                            csiObjectLink link = mainView.selectLinkObject("Seleziona l'oggetto");
                            if (link == null) break;
                            if (action.action_app.Equals(""))
                            {
                                objLink = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                                if (objLink == null) break;
                                objLink.ExecuteAction(mainView, action.action, 0, 0, link.getLink());
                            }
                            else
                            {
                                objLink = action.component.getApp(action.action_app);
                                if (objLink == null) break;
                                objLink.ExecuteAction(mainView, action.action, 0, 0, link.getLink());
                            }
                            break;
                        case (int)CommandID.CMD_CAD_SELECTPOLYLINELINKOBJECTEX:
                            csiObjectLink plink = mainView.selectLinkObject(action.title);
                            // Only a polyline pick is accepted; any other picked type ends the
                            // command.
                            if (plink == null || plink.ot_type != (int)ObjectTypes.ot_Polyline) break;
                            if (action.action_app.Equals(""))
                            {
                                objLink = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                                if (objLink == null) break;
                                objLink.ExecuteAction(mainView, action.action, 0, 0, plink.getLink());
                            }
                            else
                            {
                                objLink = action.component.getApp(action.action_app);
                                if (objLink == null) break;
                                objLink.ExecuteAction(mainView, action.action, 0, 0, plink.getLink());
                            }
                            break;
                        case (int)CommandID.CMD_CAD_SELECTOBJECT:
                            // param1 is required to be positive and is passed on to the view's
                            // selection.
                            if (action.param1 <= 0) break;
                            csiObject obj = mainView.selectObject(action.text, action.param1);
                            if (obj == null) break;
                            string pointSnap = "";
                            point3D pointS = mainView.getSelectPoint();
                            // Without a snapped point the action receives an empty string, and the
                            // selected object's ID goes in the first integer argument.
                            if(pointS != null)
                                pointSnap = pointS.x.ToString() + ";" + pointS.y.ToString();
                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            csiObj.ExecuteAction(mainView, action.action, obj.ID, 0, pointSnap);
                            break;
                        case (int)CommandID.CMD_CAD_ACTIVE_MOVE_GRIPPOINTS:
                            mainView.editPolyline(action.ot_type, action.objID);
                            break;
                        case (int)CommandID.CMD_CAD_SELECTPOINT:
                            coords = mainView.getPoint("Seleziona un punto:");
                            if (coords == null) break;
                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            // The coordinates are read at the CADPointValue positions and sent as
                            // "x;y".
                            csiObj.ExecuteAction(mainView, action.action, 0, 0, coords[(int)CADPointValue.x].ToString() + ";" + coords[(int)CADPointValue.y].ToString());
                            break;
                        case (int)CommandID.CMD_CAD_SELECTRECTANGLE:
                            rect = mainView.getRectangle("Seleziona un rettangolo:");
                            if (rect == null) break;
                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            csiObj.ExecuteAction(mainView, action.action, 0, 0, rect[(int)CADRectValue.x1].ToString() + ";" + rect[(int)CADRectValue.y1].ToString() + ";" + rect[(int)CADRectValue.x2].ToString() + ";" + rect[(int)CADRectValue.y2].ToString());
                            break;
                        // The query variants return the picked values in results instead of
                        // calling an object action.
                        case (int)CommandID.QUERY_CMD_CAD_SELECTPOINT:
                            coords = mainView.getPoint(action.title);
                            if (coords == null) break;
                            results = new Dictionary<string, string>();
                            results.Add("x", coords[(int)CADPointValue.x].ToString());
                            results.Add("y", coords[(int)CADPointValue.y].ToString());
                            break;
                        // The rectangle corners are returned as xmin, ymin, xmax and ymax from the
                        // x1, y1, x2 and y2 positions.
                        case (int)CommandID.QUERY_CMD_CAD_SELECTRECTANGLE:
                            rect = mainView.getRectangle(action.title);
                            if (rect == null) break;
                            results = new Dictionary<string, string>();
                            results.Add("xmin", rect[(int)CADRectValue.x1].ToString());
                            results.Add("ymin", rect[(int)CADRectValue.y1].ToString());
                            results.Add("xmax", rect[(int)CADRectValue.x2].ToString());
                            results.Add("ymax", rect[(int)CADRectValue.y2].ToString());
                            break;
                        case (int)CommandID.CMD_CAD_CREATELINE:
                            // action.points must hold at least two points; only their x and y are
                            // used.
                            mainView.addLine(action.points[0].x, action.points[0].y, action.points[1].x, action.points[1].y);
                            break;
                        case (int)CommandID.CMD_CAD_SELECTRELATIVEPOINT:
                            coords = mainView.getRelativePoint("Seleziona un punto:");
                            if (coords == null) break;
                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            csiObj.ExecuteAction(mainView, action.action, 0, 0, coords[(int)CADPointValue.x].ToString() + ";" + coords[(int)CADPointValue.y].ToString());
                            break;
                        case (int)CommandID.CMD_CAD_SELECTSHIFTFROMPOINT:
                            rect = mainView.getLine("Punto base:", "destinazione:");
                            if (rect == null) break;
                            // The array holds the base point at the x and y positions and the
                            // destination two places further on; base (1, 2) and destination (4,
                            // 6) give "3;4".
                            double dx = rect[(int)CADPointValue.x + 2] - rect[(int)CADPointValue.x];
                            double dy = rect[(int)CADPointValue.y + 2] - rect[(int)CADPointValue.y];
                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            csiObj.ExecuteAction(mainView, action.action, 0, 0, dx.ToString() + ";" + dy.ToString());
                            break;
                        case (int)CommandID.CMD_CAD_SELECT_INSERTPOINT:
                            mainView.insertText(action.text);
                            break;
                        case (int)CommandID.CMD_CAD_INSERTCURRENTBLOCK:
                            mainView.addBlock(0, 0, action.filename, 1, 1, 0);
                            break;
                        case (int)CommandID.CMD_CAD_LOCALIZEELEMENT:
                            // mainView is replaced by the target cast to edsCADView for this case.
                            mainView = (edsCADView)action.target;
                            // With no target, a view of the single-drawing type is used directly.
                            // When a target exists, or the view is absent or of another type, the
                            // element is localized in every single-drawing view of the component
                            // instead.
                            if (mainView == null && action.view != null && action.view.getTypeView() == (int)TypeViewCAD.view1Draw)
                            {
                                try
                                {
                                    mainView = (edsCADView)action.view;
                                }
                                catch { }
                                if (mainView == null) break;
                                ((IEdsDrawView)mainView).LocalizeElement(action.ot_type, action.objID, (action.mode > 0));
                            }
                            else
                            {
                                // Each matching view is handled; mode greater than 0 becomes the
                                // third argument of LocalizeElement.
                                foreach (IEdsView view in action.component.views)
                                {
                                    if (view.getTypeView() == (int)TypeViewCAD.view1Draw)
                                    {
                                        try
                                        {
                                            mainView = (edsCADView)view;
                                        }
                                        catch { }
                                        if (mainView != null)
                                        {
                                            ((IEdsDrawView)mainView).LocalizeElement(action.ot_type, action.objID, (action.mode > 0));
                                        }
                                    }
                                }
                            }
                            break;
                        case (int)CommandID.CMD_CAD_HIGHTLIGHTELEMENT:
                            mainView = (edsCADView)action.target;
                            // Same routing as localize, except that here the view is used without
                            // checking its type.
                            if (mainView == null && action.view != null)
                            {
                                try
                                {
                                    mainView = (edsCADView)action.view;
                                }
                                catch { }
                                if (mainView == null) break;
                                mainView.HighlightsElement(action.ot_type, action.objID);
                            }
                            else
                            {
                                foreach (IEdsView view in action.component.views)
                                {
                                    if (view.getTypeView() == (int)TypeViewCAD.view1Draw)
                                    {
                                        try
                                        {
                                            mainView = (edsCADView)view;
                                        }
                                        catch { }
                                        if (mainView != null)
                                        {
                                            mainView.HighlightsElement(action.ot_type, action.objID);
                                        }
                                    }
                                }
                            }
                            break;
                        case (int)CommandID.CMD_CAD_REDRAWOBJECT:
                            mainView = (edsCADView)action.target;
                            if (mainView == null && action.view != null)
                            {
                                try
                                {
                                    // For a redraw the view's associated view is used, not the
                                    // view itself.
                                    mainView = (edsCADView)action.view.getAssociateView();
                                }
                                catch { }
                            }
                            if (mainView == null) break;

                            csiObj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (csiObj == null) break;
                            // The draw mode comes from the resolved view and is passed to redraw.
                            csiDrawMode drawmode = ((IEdsDrawView)mainView).getCsiDrawMode();
                            // An element that is not internal is recalculated with "@redraw",
                            // redrawn and optionally selected; drawmode 0 turns off drawing of
                            // children.
                            if (!action.bIsElementoInterno)
                            {
                                if (action.drawmode == 0)
                                    drawmode.bShowChildreen = false;

                                csiObj.recalc("@redraw");
                                csiObj.redraw(drawmode);

                                if (action.bSelectedObject)
                                {
                                    mainView.SelectObject(csiObj.csiType(), csiObj.ID);
                                }
                            }
                            else
                            {
                                // An internal element with a link and a LinkPos is redrawn through
                                // the product it is linked to; one without them is redrawn on its
                                // own.
                                if (!csiObj.Link.Equals("") && !csiObj.getVarS("LinkPos").Equals(""))
                                {
                                    csiProduct product = (csiProduct)csiObjectLink.getCsiObject(action.component, csiObj.Link);
                                    if (product == null) break;

                                    string art = csiObj.getVarS("LinkPos");
                                    points = product.loadCoords(0);
                                    // A LinkPos starting with 'p' always removes the element from
                                    // the drawing and redraws the whole product.
                                    if (art[0] == 'p')
                                    {
                                        csiObj.removeFromDraw(drawmode.view);
                                        product.redraw(drawmode);
                                    }
                                    else
                                    {
                                        // Otherwise an optional leading 'v' is dropped and the
                                        // rest must be a number, or Convert.ToInt16 throws.
                                        if (art[0] == 'v')
                                            art = art.Substring(1);

                                        int liv = Convert.ToInt16(art.Substring(0));
                                        // Only levels above 1 trigger a redraw: "v3" removes the
                                        // element and redraws the product, while "v1" leaves the
                                        // drawing unchanged.
                                        if (liv > 1)
                                        {
                                            art = "v" + (liv - 1).ToString();
                                            csiObj.removeFromDraw(drawmode.view);
                                            product.redraw(drawmode);
                                        }
                                    }
                                }
                                else
                                {
                                    // The fallback mirrors the non-internal path but without the
                                    // recalculation step.
                                    if (action.drawmode == 0)
                                        drawmode.bShowChildreen = false;

                                    csiObj.redraw(drawmode);

                                    if (action.bSelectedObject)
                                    {
                                        mainView.SelectObject(csiObj.csiType(), csiObj.ID);
                                    }
                                }
                            }
                            break;
                    }
                    break;

            }
            // Null unless the chosen case, setError or an earlier branch filled results.
            return results;
        }
    }
}
