/*
 * Turns user input in the CAD view into new model objects of the component: a line, multiline,
 * polyline or rectangle drawn with the VectorDraw commands, or existing drawing entities picked by
 * hand or by layer. The interactive paths share one sequence. They check the demo limit and
 * prepare focus, cursor, fill mode and object snap. They then run a drawing command, read back the
 * figure it left with getLast and pass its coordinates to csiObj.setLocation. Finally they add and
 * draw the object and remove the temporary figure. The import paths instead create one fresh
 * object per point or entity through component.getObject, createDataRow and setDefault before
 * setLocation. State passes through fields of the partial class, such as point1, currentPoint,
 * activeJobType, lastObject, _selset and the import_ fields, which
 * insertNewObjectsPointsByEntities must set before importBySel runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using selbeZa;

using vdFramedControl;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using System.Diagnostics;

namespace lorveTro
{
    public partial class edsCADView : IEdsCADView
    {
        // esegue inserimento da linea
        public void insertNewObjectByLine(csiObject csiObj, bool bComplete)
        {
            // In demo mode an insertion is refused when it would push the count of this object
            // type past the demo maximum: with a maximum of 10, a count of 10 gives 11 > 10 and
            // stops here, while a count of 9 gives 10 and goes on.
            if (csiTaskManager.demo && component.getDataCount(csiObj.csiType()) + 1 > component.getMaxElementiDemo(csiObj.csiType()))
            {
                csiActionCommand.ShowMessage(component, this, "Versione demo. Raggiunto limite per l'elemento: " + csiObj.objectName() + ".");
                return;
            }

            // The object is stored in the view field before any point is picked, and it stays
            // there even when picking is cancelled below.
            this.csiObj = csiObj;

            setFocus();
            // The busy cursor set here is paired with setMousePointer(1) on each exit after
            // picking, including the early return when the first point is cancelled.
            setMousePointer(0);

            // activeJobType names the running command while the points are picked and is reset to
            // empty once both picks are done.
            activeJobType = "CmdLine";

            // Without a current point the user picks the first point. Otherwise the current
            // point's x and y are copied into the existing point1 array, which must already be
            // allocated with at least two elements for that branch.
            if (currentPoint == null)
            {
                point1 = getPoint();
                if (point1 == null)
                {
                    setMousePointer(1);
                    return;
                }
            }
            else
            {
                point1[0] = currentPoint.x;
                point1[1] = currentPoint.y;
            }

            // getLine picks the second point starting from point1; if either point is null the
            // method ends without touching the model.
            point2 = getLine(point1);

            activeJobType = "";

            setMousePointer(1);

            if (point1 == null || point2 == null)
                return;

            // View refresh is off while the location is applied, and turned back on whether
            // setLocation accepts it or not.
            component.setRefreshViews(false);

            // Both ends go to setLocation with z passed as 0; a rejected location shows a message
            // and leaves the model unchanged.
            if (!csiObj.setLocation(getCsiDrawMode(), point1[0], point1[1], 0, point2[0], point2[1], 0))
            {
                component.setRefreshViews(true);
                MessageBox.Show("Impossibile inserire l'elemento: posizione errata");
                return;
            }

            component.setRefreshViews(true);

            // The insertion check runs only after the location is set, so it judges the new
            // position; a failing check shows its status text and the object is not added.
            csiCheck check = csiObj.getCheck(csiObject.checkMode.insert);
            Trace.Assert(check != null, "l'oggetto " + csiObj.objectName() + " non ha implementato la getCheck()!");

            if (!check.bResult)
            {
                MessageBox.Show("Impossibile inserire l'elemento: " + check.status);
                return;
            }

            // Adding, recording as lastObject, drawing and redrawing happen only after both
            // setLocation and the check have passed.
            component.addNewObject(csiObj);
            lastObject = csiObj;

            csiObj.draw(new csiDrawMode(this, drawmode, true, true));

            redraw();
        }

        // esegue inserimento da multilinea
        public bool insertNewObjectByMultiline(csiObject csiObj, double width, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // Same demo limit as the line insertion; here a refusal returns false, the same value
            // as a failed command.
            if (csiTaskManager.demo && component.getDataCount(csiObj.csiType()) + 1 > component.getMaxElementiDemo(csiObj.csiType()))
            {
                csiActionCommand.ShowMessage(component, this, "Versione demo. Raggiunto limite per l'elemento: " + csiObj.objectName() + ".");
                return false;
            }

            setFocus();
            // bComplete is kept on the view before the command starts, so it is available while
            // and after the command runs.
            this.bComplete = bComplete;

            // The current fill mode is saved as a short and switched off while the user draws; it
            // is restored after the command whether it succeeded or not.
            short actf = (short)getActiveFillMode();

            setActiveFillMode(0);
            setMousePointer(0);

            // imposta osnap se l'oggetto lo richiede
            setOSSnap(csiObj.osnapmode(getCsiDrawMode()));

            // activeJobType and activeObjType are set for the duration of the command;
            // activeJobType is cleared again only on the success path.
            activeJobType = "CmdMultiLine";
            activeObjType = csiObj.csiType();

            changeColorByStyle(csiObj);

            // CmdMultiLine with "USER" lets the user draw the multiline; its boolean result
            // decides whether any model object is built.
            bool success = CsiDraw.ActiveDocument.CommandAction.CmdMultiLine("USER");

            setMousePointer(1);
            setActiveFillMode(actf);

            if (success)
            {
                // recupera l'oggetto vdCAD da lavorare
                vdFigure figMl = getLast();

                // The figure returned by getLast is read as a vdMultiline, and its vertex count
                // sizes the x and y arrays.
                int nVertex = (figMl as vdMultiline).VertexList.Count;

                double[] x, y;
                x = new double[nVertex];
                y = new double[nVertex];

                csiRifInfo global = getGlobal();

                // Vertices are copied with the global reference offset removed: a vertex at (1005,
                // 2010) with global at (1000, 2000) is stored as (5, 10).
                for (int i = 1; i <= nVertex; i++)
                {
                    x[i - 1] = (figMl as vdMultiline).VertexList[i - 1].x;
                    y[i - 1] = (figMl as vdMultiline).VertexList[i - 1].y;

                    // va tolto il map
                    x[i - 1] = x[i - 1] - global.x;
                    y[i - 1] = y[i - 1] - global.y;
                }

                // setLocation receives no z array, the request by reference and index 1. The
                // temporary multiline is removed in both branches, and only the rejected branch
                // calls redraw, while the accepted branch has the object draw itself.
                if (csiObj.setLocation(getCsiDrawMode(), x, y, null, ref req, 1))
                {
                    component.addNewObject(csiObj);
                    lastObject = csiObj;

                    csiObj.draw(new csiDrawMode(this, drawmode, true, true));

                    removeItem(figMl);
                    figMl = null;
                }
                else
                {
                    removeItem(figMl);
                    figMl = null;
                    redraw();
                }

                activeJobType = "";

                // fa la seleizone dell'oggetto appena disegnato
                clearSelection(1);
                addSelection(1, figMl);

                // true reports that the command completed, even when setLocation rejected the
                // shape; false comes only from the command itself failing.
                return true;
            }

            return false;
        }

        // esegue inserimento da polilinea
        public bool insertNewObjectByPolyline(csiObject csiObj, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // Same demo limit as the other insertions, returning false when reached.
            if (csiTaskManager.demo && component.getDataCount(csiObj.csiType()) + 1 > component.getMaxElementiDemo(csiObj.csiType()))
            {
                csiActionCommand.ShowMessage(component, this, "Versione demo. Raggiunto limite per l'elemento: " + csiObj.objectName() + ".");
                return false;
            }

            setFocus();

            // mantiene il parametro bComplete per successiva chiamata a command
            this.bComplete = bComplete;

            // se il riempimento è on lo annulla
            short actf = (short)getActiveFillMode();
            setActiveFillMode(0);
            setMousePointer(0);

            // imposta osnap se l'oggetto lo richiede
            if (!bMap)
            {
                // In map mode (bMap) the object's snap mode is not applied and whatever snap
                // setting is in force is kept.
                setOSSnap(csiObj.osnapmode(getCsiDrawMode()));
            }

            activeJobType = "CmdPolyLine";
            // activeObjType records the type of the object being drawn next to the command name.
            activeObjType = csiObj.csiType();

            // setta il colore di accalcamento dell'oggetto
            changeColorByStyle(csiObj);

            // esegue il comando
            bool success = CsiDraw.ActiveDocument.CommandAction.CmdPolyLine("USER");

            // ripristina il riempimento precedentemente annullato
            setMousePointer(1);
            setActiveFillMode(actf);

            if (success)
            {
                // recupera l'oggetto vdCAD da lavorare
                vdFigure figPl = getLast();

                // The figure returned by getLast is read as a vdPolyline, and its vertex count
                // sizes the coordinate arrays.
                int nVertex = (figPl as vdPolyline).VertexList.Count;
                double[] x, y;
                x = new double[nVertex];
                y = new double[nVertex];

                csiRifInfo global = getGlobal();

                // As with the multiline, each vertex has the global offset subtracted, so (1005,
                // 2010) with global (1000, 2000) becomes (5, 10).
                for (int i = 1; i <= nVertex; i++)
                {
                    x[i - 1] = (figPl as vdPolyline).VertexList[i - 1].x;
                    y[i - 1] = (figPl as vdPolyline).VertexList[i - 1].y;

                    // va tolto il map
                    x[i - 1] = x[i - 1] - global.x;
                    y[i - 1] = y[i - 1] - global.y;
                }

                // With the location accepted, adding and drawing run inside a try. If either
                // throws, the error text is shown, the temporary polyline is flagged Deleted and
                // the view redrawn, and the figure is still removed afterwards.
                if (csiObj.setLocation(getCsiDrawMode(), x, y, null, ref req, 1))
                {
                    try
                    {
                        component.addNewObject(csiObj);
                        lastObject = csiObj;

                        csiObj.draw(new csiDrawMode(this, drawmode, true, true));
                    }
                    catch (Exception e)
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile eseguire il comando: " + e.Message);

                        figPl.Deleted = true;
                        redraw();
                    }

                    removeItem(figPl);
                    figPl = null;
                }
                else
                {
                    removeItem(figPl);
                    figPl = null;
                    redraw();
                }

                activeJobType = "";

                // fa la seleizone dell'oggetto appena disegnato
                clearSelection(1);
                addSelection(1, figPl);

                // true means the command completed, even when setLocation rejected the vertices.
                return true;
            }

            return false;
        }


        // importa le polilinee
        public bool insertNewObjectsFromPolylines(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // The prompt is shown only while the user selects and is cleared right after; a null
            // selection skips all work but the method still returns true.
            prompt("Seleziona le polilinee:");
            vdSelection _selset = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");

            if (_selset != null)
            {
                csiObject csi;
                // One draw mode is built once and shared by every object created in the loop.
                csiDrawMode dw = new csiDrawMode(this, drawmode, true, true);

                for (int i = 1; i <= _selset.Count; i++)
                {
                    vdFigure fg = _selset[i - 1];

                    // Every selected figure must be a polyline. The first one that is not stops
                    // the import with false, which leaves objects added by earlier iterations in
                    // place and skips the final redraw.
                    if (!fg._TypeName.Equals(typePolyline))
                    {
                        csiActionCommand.ShowMessage(component, this, "L'elemento selezionato non è una polilinea");
                        return false;
                    }

                    // Each polyline gets a new object of type ot_type, given a data row and
                    // default values before its location is set.
                    csi = component.getObject(ot_type);
                    csi.createDataRow();
                    csi.setDefault();

                    vdPolyline pl = fg as vdPolyline;

                    // Here vertices are copied with their z and without subtracting the global
                    // offset that the interactive paths remove.
                    double[] x = new double[pl.VertexList.Count];
                    double[] y = new double[pl.VertexList.Count];
                    double[] z = new double[pl.VertexList.Count];
                    for (int j = 1; j <= pl.VertexList.Count; j++)
                    {
                        x[j - 1] = pl.VertexList[j - 1].x;
                        y[j - 1] = pl.VertexList[j - 1].y;
                        z[j - 1] = pl.VertexList[j - 1].z;
                    }

                    // The 1-based selection position i is passed to setLocation; a rejected
                    // location skips only that polyline.
                    if (csi.setLocation(dw, x, y, z, ref req, i))
                    {
                        component.addNewObject(csi);
                        lastObject = csi;

                        csi.draw(dw);
                    }
                }

                // The document is redrawn once after the loop rather than once per object.
                CsiDraw.ActiveDocument.Redraw(true);
            }
            return true;
        }

        // importa i pti
        public bool insertNewObjectsPointsByEntities(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            prompt("Seleziona le entità:");
            // The selection goes into the _selset field, not a local, because importBySel reads it
            // from there.
            _selset = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");

            if (_selset != null)
            {
                // The user confirms with the number of selected entities; declining returns false
                // with nothing created.
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Importare " + _selset.Count + " elementi?"))
                    return false;

                // importBySel takes no parameters, so the arguments are copied into the import_
                // fields first, and they must be set before the call.
                import_ot_type = ot_type;
                import_bClose = bClose;
                import_bComplete = bComplete;
                import_req = req;
                importBySel();

                // After import the original entities can be removed one by one with removeItem;
                // they are kept if the user declines.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Vuoi eliminare gli elementi originari?"))
                {
                    foreach (vdFigure fg in _selset)
                    {
                        removeItem(fg);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Creates point objects from the entities in _selset, taking its arguments from the
        /// import_ fields. Inserts, points, texts and 3D faces give one point each, a polyline
        /// gives one per vertex and a line gives two. Any other entity type gives nothing, and the
        /// method returns true whenever it finishes.
        /// </summary>
        public bool importBySel()
        {
            int ot_type = import_ot_type;
            bool bClose = import_bClose;
            bool bComplete = import_bComplete;
            csiObject.csiNewObjectRequest req = import_req;

            // tengo conto del numero di disegnati effettivi
            int nObj = 0;

            // One draw mode serves all objects created for the whole selection.
            csiDrawMode dw = new csiDrawMode(this, drawmode, true, true);
            for (int j = 1; j <= _selset.Count; j++)
            {
                vdFigure fg = _selset[j - 1];
                // stringPoint collects the single point of an insert, point, text or 3D face. It
                // stays null when the entity yields none, and the shared block after the branches
                // then creates nothing.
                point3D stringPoint = null;
                string tipoEntita = getTipoEntita(fg);

                if (tipoEntita.Equals("insert"))
                {
                    vdInsert fgI = fg as vdInsert;
                    // The elevation of a block insert comes from its first attribute, or, when it
                    // has no attributes, from its first extended property; the position is always
                    // the insertion point.
                    if (fgI.Attributes.Count > 0)
                    {
                        // per i blocchi che hanno attributi si prende il valore del primo attributo per quota z
                        try
                        {
                            // A first attribute that is not a vdText, or text that ExtConvert
                            // cannot read as a number, throws into the empty catch, and the insert
                            // is skipped.
                            double quota = ExtConvert.ToDouble((fgI.Attributes[0] as vdText).TextString);
                            stringPoint = new point3D(fgI.InsertionPoint.x, fgI.InsertionPoint.y, quota);
                        }
                        catch
                        {
                            // non ci sono attributi per le quote
                        }
                    }
                    else if (fgI.XProperties.Count > 0)
                    {
                        try
                        {
                            // The property value is cast to string before conversion; a non-string
                            // value or unreadable text is caught and the insert is skipped.
                            double quota = ExtConvert.ToDouble((string)fgI.XProperties[0].PropValue);
                            stringPoint = new point3D(fgI.InsertionPoint.x, fgI.InsertionPoint.y, quota);
                        }
                        catch
                        {
                            // non ci sono attributi per le quote
                        }
                    }
                }
                else if (tipoEntita.Equals("point"))
                {
                    vdPoint fgP = fg as vdPoint;
                    // A point entity keeps its own 3D position, with no text to parse.
                    stringPoint = new point3D(fgP.InsertionPoint.x, fgP.InsertionPoint.y, fgP.InsertionPoint.z);
                }
                else if (tipoEntita.Equals("text"))
                {
                    vdText fgT = fg as vdText;
                    try
                    {
                        // The text content is read as the elevation at the text's insertion point:
                        // a text 12 at (3, 4) gives (3, 4, 12), and non-numeric text is skipped.
                        double quota = ExtConvert.ToDouble(fgT.TextString);
                        stringPoint = new point3D(fgT.InsertionPoint.x, fgT.InsertionPoint.y, quota);
                    }
                    catch
                    {
                    }
                }
                else if (tipoEntita.Equals("3Dface"))
                {
                    vd3DFace fg3d = fg as vd3DFace;
                    try
                    {
                        double x = 0, y = 0, z = 0;
                        // The 3D face becomes the average of its vertices: corners (0,0,0),
                        // (2,0,0), (2,2,4) and (0,2,4) give (1, 1, 2).
                        for (int i = 1; i <= fg3d.VertexList.Count; i++)
                        {
                            x += fg3d.VertexList[i - 1].x;
                            y += fg3d.VertexList[i - 1].y;
                            z += fg3d.VertexList[i - 1].z;
                        }

                        stringPoint = new point3D(x / fg3d.VertexList.Count, y / fg3d.VertexList.Count, z / fg3d.VertexList.Count);
                    }
                    catch
                    {
                    }
                }
                else if (tipoEntita.Equals("polyline"))
                {
                    vdPolyline fgP = fg as vdPolyline;

                    // per le polilinee con il vertice al centro le quote devono essere ricavate per interpolazione dalla griglia
                    bool calcolaQuote = fgP.BoundingBox.ZMin == 0 && fgP.BoundingBox.ZMax == 0;
                    // calcolaQuote holds only when ZMin and ZMax are both 0. Then every vertex
                    // takes its z from the territory's getZ at its x and y; otherwise each vertex
                    // keeps its own z.
                    csiTerritorio ter = (csiTerritorio)component.getTerritorio();

                    try
                    {
                        // Each vertex becomes its own object, all sharing selection index j. An
                        // exception stops the remaining vertices of this polyline, but objects
                        // already added stay.
                        foreach (Vertex vtx in fgP.VertexList)
                        {
                            csiObject csi = component.getObject(ot_type);
                            csi.createDataRow();
                            csi.setDefault();

                            double z = vtx.z;
                            if (calcolaQuote)
                            {
                                z = ter.getZ(vtx.x, vtx.y, uSdM.m, true);
                            }

                            csi.setLocation(dw, vtx.x, vtx.y, z, ref req, j);

                            component.addNewObject(csi);
                            lastObject = csi;

                            csi.draw(dw);

                            nObj++;
                        }
                    }
                    catch { }
                }
                else if (tipoEntita.Equals("line"))
                {
                    vdLine fgP = fg as vdLine;

                    try
                    {
                        // A line yields two point objects, at its start and at its end, each with
                        // its own z. If creating the second one throws, the first stays added.
                        csiObject csi = component.getObject(ot_type);
                        csi.createDataRow();
                        csi.setDefault();

                        csi.setLocation(dw, fgP.StartPoint.x, fgP.StartPoint.y, fgP.StartPoint.z, ref req, j);

                        component.addNewObject(csi);
                        lastObject = csi;

                        csi.draw(dw);

                        nObj++;

                        csi = component.getObject(ot_type);
                        csi.createDataRow();
                        csi.setDefault();

                        csi.setLocation(dw, fgP.EndPoint.x, fgP.EndPoint.y, fgP.EndPoint.z, ref req, j);

                        component.addNewObject(csi);
                        lastObject = csi;

                        csi.draw(dw);

                        nObj++;
                    }
                    catch { }
                }

                // Shared tail for the single-point types: one object is created at stringPoint,
                // with index j.
                if (stringPoint != null)
                {
                    csiObject csi = component.getObject(ot_type);
                    csi.createDataRow();
                    csi.setDefault();

                    csi.setLocation(dw, stringPoint.x, stringPoint.y, stringPoint.z, ref req, j);

                    component.addNewObject(csi);
                    lastObject = csi;

                    csi.draw(dw);

                    nObj++;
                }


                // Progress is the integer percentage of entities processed: entity 3 of 7 gives
                // 300 / 7 = 42.
                component.executeProcess = j * 100 / _selset.Count;
                component.executeProcessLabel = "importazione elemento " + j;
            }
            // The document is redrawn once, and only if at least one object was created.
            if (nObj > 0)
            {
                CsiDraw.ActiveDocument.Redraw(true);
            }
            return true;
        }

        /// <summary>
        /// Creates point objects from the entities on one layer chosen from a list, with the
        /// per-type rules of importBySel. Here inserts use attributes only and 3D faces give
        /// nothing, and at most 5000 entities are read. Returns false when the document has no
        /// layers or the choice is cancelled.
        /// </summary>
        public bool insertNewObjectsPointsByLayer(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // analisi dei layer
            List<String> layerNames = new List<string>();

            foreach (vdLayer layer in CsiDraw.ActiveDocument.Layers)
            {
                layerNames.Add(layer.Name);
            }

            if (layerNames.Count == 0)
                return false;

            // The first layer name is offered as the default choice.
            string layerName = csiActionCommand.getInputList(component, this, "Seleziona layer", layerNames.ToArray(), layerNames[0], 250);

            // verifica annullamento
            if (layerName.Equals("")) return false;

            // seleziona i punti
            vdSelection _selset = new vdSelection("entities_bylayer");
            // The selection is built locally, set on the active document without being registered
            // in it, and then filled by a filter on the chosen layer name.
            _selset.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject filter = new vdFilterObject();
            filter.Layers.Add(layerName);
            _selset.FilterSelect(filter);

            // tengo conto del numero di disegnati effettivi
            int nObj = 0;

            if (_selset != null)
            {
                csiDrawMode dw = new csiDrawMode(this, drawmode, true, true);
                for (int j = 1; j <= _selset.Count; j++)
                {
                    // Only the first 5000 entities of the layer are processed; the rest are passed
                    // over with no message.
                    if (j > 5000)
                        break;

                    vdFigure fg = _selset[j - 1];
                    selbeZa.point3D stringPoint = null;

                    // getTipoEntita is called again in each else-if, so one entity may be
                    // classified several times before a branch matches.
                    if (getTipoEntita(fg).Equals("insert"))
                    {
                        vdInsert fgI = fg as vdInsert;
                        // An insert without attributes gives no point here, since this path does
                        // not fall back to extended properties.
                        if (fgI.Attributes.Count > 0)
                        {
                            // per i blocchi che hanno attributi si prende il valore del primo attributo per quota z
                            try
                            {
                                double quota = ExtConvert.ToDouble((fgI.Attributes[0] as vdText).TextString);
                                stringPoint = new point3D(fgI.InsertionPoint.x, fgI.InsertionPoint.y, quota);
                            }
                            catch
                            {
                                // non ci sono attributi per le quote
                            }
                        }
                    }
                    else if (getTipoEntita(fg).Equals("point"))
                    {
                        vdPoint fgP = fg as vdPoint;
                        stringPoint = new point3D(fgP.InsertionPoint.x, fgP.InsertionPoint.y, fgP.InsertionPoint.z);
                    }
                    else if (getTipoEntita(fg).Equals("text"))
                    {
                        vdText fgT = fg as vdText;
                        try
                        {
                            double quota = ExtConvert.ToDouble(fgT.TextString);
                            stringPoint = new point3D(fgT.InsertionPoint.x, fgT.InsertionPoint.y, quota);
                        }
                        catch
                        {
                        }
                    }
                    else if (getTipoEntita(fg).Equals("polyline"))
                    {
                        vdPolyline fgP = fg as vdPolyline;

                        // per le polilinee con il vertice al centro le quote devono essere ricavate per interpolazione dalla griglia
                        bool calcolaQuote = fgP.BoundingBox.ZMin == 0 && fgP.BoundingBox.ZMax == 0;
                        // As in importBySel, elevations come from the territory's getZ only when
                        // the polyline's bounding box has ZMin and ZMax both 0.
                        csiTerritorio ter = (csiTerritorio)component.getTerritorio();

                        try
                        {
                            // Each vertex becomes a separate object; an exception ends this
                            // polyline's loop, keeping the objects already added.
                            foreach (Vertex vtx in fgP.VertexList)
                            {
                                csiObject csi = component.getObject(ot_type);
                                csi.createDataRow();
                                csi.setDefault();

                                double z = vtx.z;
                                if (calcolaQuote)
                                {
                                    z = ter.getZ(vtx.x, vtx.y, uSdM.m, true);
                                }

                                csi.setLocation(dw, vtx.x, vtx.y, z, ref req, j);

                                component.addNewObject(csi);
                                lastObject = csi;

                                csi.draw(dw);

                                nObj++;
                            }
                        }
                        catch { }
                    }
                    else if (getTipoEntita(fg).Equals("line"))
                    {
                        vdLine fgP = fg as vdLine;

                        try
                        {
                            // A line gives two point objects, start then end, with their own z
                            // values.
                            csiObject csi = component.getObject(ot_type);
                            csi.createDataRow();
                            csi.setDefault();

                            csi.setLocation(dw, fgP.StartPoint.x, fgP.StartPoint.y, fgP.StartPoint.z, ref req, j);

                            component.addNewObject(csi);
                            lastObject = csi;

                            csi.draw(dw);

                            nObj++;

                            csi = component.getObject(ot_type);
                            csi.createDataRow();
                            csi.setDefault();

                            csi.setLocation(dw, fgP.EndPoint.x, fgP.EndPoint.y, fgP.EndPoint.z, ref req, j);

                            component.addNewObject(csi);
                            lastObject = csi;

                            csi.draw(dw);

                            nObj++;
                        }
                        catch { }
                    }

                    // Shared tail for the single-point types, creating one object at stringPoint.
                    if (stringPoint != null)
                    {
                        csiObject csi = component.getObject(ot_type);
                        csi.createDataRow();
                        csi.setDefault();

                        csi.setLocation(dw, stringPoint.x, stringPoint.y, stringPoint.z, ref req, j);

                        component.addNewObject(csi);
                        lastObject = csi;

                        csi.draw(dw);

                        nObj++;
                    }
                }
                // Redraw only when at least one object was actually created.
                if (nObj > 0)
                {
                    CsiDraw.ActiveDocument.Redraw(true);
                }
            }
            return true;
        }

        // importa le polilinee
        public bool insertNewObjectsPolylinesByEntities(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // The selection here is a local variable, and a null selection skips the loop and
            // still returns true.
            prompt("Seleziona le entità:");
            vdSelection _selset = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");

            // tengo conto del numero di disegnati effettivi
            int nObj = 0;

            if (_selset != null)
            {
                csiDrawMode dw = new csiDrawMode(this, drawmode, true, true);
                for (int j = 1; j <= _selset.Count; j++)
                {
                    vdFigure fg = _selset[j - 1];
                    selbeZa.point3D stringPoint = null;

                    // A polyline, rectangle or line becomes one object holding all its points.
                    // Inserts, points and texts still give one-point objects through the shared
                    // tail.
                    if (getTipoEntita(fg).Equals("insert"))
                    {
                        vdInsert fgI = fg as vdInsert;
                        if (fgI.Attributes.Count > 0)
                        {
                            // per i blocchi che hanno attributi si prende il valore del primo attributo per quota z
                            try
                            {
                                double quota = ExtConvert.ToDouble((fgI.Attributes[0] as vdText).TextString);
                                stringPoint = new point3D(fgI.InsertionPoint.x, fgI.InsertionPoint.y, quota);
                            }
                            catch
                            {
                                // non ci sono attributi per le quote
                            }
                        }
                    }
                    else if (getTipoEntita(fg).Equals("point"))
                    {
                        vdPoint fgP = fg as vdPoint;
                        stringPoint = new point3D(fgP.InsertionPoint.x, fgP.InsertionPoint.y, fgP.InsertionPoint.z);
                    }
                    else if (getTipoEntita(fg).Equals("text"))
                    {
                        vdText fgT = fg as vdText;
                        try
                        {
                            double quota = ExtConvert.ToDouble(fgT.TextString);
                            stringPoint = new point3D(fgT.InsertionPoint.x, fgT.InsertionPoint.y, quota);
                        }
                        catch
                        {
                        }
                    }
                    else if (getTipoEntita(fg).Equals("polyline"))
                    {
                        vdPolyline fgP = fg as vdPolyline;

                        // per le polilinee con il vertice al centro le quote devono essere ricavate per interpolazione dalla griglia
                        bool calcolaQuote = fgP.BoundingBox.ZMin == 0 && fgP.BoundingBox.ZMax == 0;
                        // Vertex elevations come from the territory only when the bounding box has
                        // ZMin and ZMax both 0, as in the point imports.
                        csiTerritorio ter = (csiTerritorio)component.getTerritorio();

                        try
                        {
                            // The vertices become a single object, as the rectangle's corners do.
                            csiObject csi = component.getObject(ot_type);
                            csi.createDataRow();
                            csi.setDefault();

                            List<point3D> t_points = new List<point3D>();
                            foreach (Vertex vtx in fgP.VertexList)
                            {
                                double z = vtx.z;
                                if (calcolaQuote)
                                {
                                    z = ter.getZ(vtx.x, vtx.y, uSdM.m, true);
                                }

                                t_points.Add(new point3D(vtx.x, vtx.y, z));
                            }

                            // The point list is split into x, y and z arrays for the array form of
                            // setLocation.
                            csi.setLocation(dw, point3D.getX3D(t_points.ToArray()), point3D.getY3D(t_points.ToArray()), point3D.getZ3D(t_points.ToArray()), ref req, j);

                            component.addNewObject(csi);
                            lastObject = csi;

                            csi.draw(dw);

                            nObj++;
                        }
                        catch { }
                    }
                    else if (getTipoEntita(fg).Equals("rectangle"))
                    {
                        // A rectangle gives its four corners from the insertion point, width and
                        // height, built with the two-coordinate point3D constructor: insertion (2,
                        // 3), width 4, height 1 gives (2, 3), (6, 3), (6, 4) and (2, 4).
                        vdRect fgP = fg as vdRect;

                        csiTerritorio ter = (csiTerritorio)component.getTerritorio();

                        try
                        {
                            csiObject csi = component.getObject(ot_type);
                            csi.createDataRow();
                            csi.setDefault();

                            List<point3D> t_points = new List<point3D>();

                            t_points.Add(new point3D(fgP.InsertionPoint.x, fgP.InsertionPoint.y));
                            t_points.Add(new point3D(fgP.InsertionPoint.x + fgP.Width, fgP.InsertionPoint.y));
                            t_points.Add(new point3D(fgP.InsertionPoint.x + fgP.Width, fgP.InsertionPoint.y + fgP.Height));
                            t_points.Add(new point3D(fgP.InsertionPoint.x, fgP.InsertionPoint.y + fgP.Height));

                            csi.setLocation(dw, point3D.getX3D(t_points.ToArray()), point3D.getY3D(t_points.ToArray()), point3D.getZ3D(t_points.ToArray()), ref req, j);

                            component.addNewObject(csi);
                            lastObject = csi;

                            csi.draw(dw);
                        }
                        catch { }
                    }
                    else if (getTipoEntita(fg).Equals("line"))
                    {
                        vdLine fgP = fg as vdLine;

                        try
                        {
                            // The two ends make one object.
                            csiObject csi = component.getObject(ot_type);
                            csi.createDataRow();
                            csi.setDefault();

                            // Start and end are passed as two-element x, y and z arrays.
                            csi.setLocation(dw, new double[] { fgP.StartPoint.x, fgP.EndPoint.x }, new double[] { fgP.StartPoint.y, fgP.EndPoint.y }, new double[] { fgP.StartPoint.z, fgP.EndPoint.z }, ref req, j);

                            component.addNewObject(csi);
                            lastObject = csi;

                            csi.draw(dw);

                            nObj++;
                        }
                        catch { }
                    }
                    // Single-point entities fall through to one object at stringPoint, with index
                    // j.
                    if (stringPoint != null)
                    {
                        csiObject csi = component.getObject(ot_type);
                        csi.createDataRow();
                        csi.setDefault();

                        csi.setLocation(dw, stringPoint.x, stringPoint.y, stringPoint.z, ref req, j);

                        component.addNewObject(csi);
                        lastObject = csi;

                        csi.draw(dw);

                        nObj++;
                    }
                }

                // Redraw once when nObj shows that objects were created.
                if (nObj > 0)
                {
                    CsiDraw.ActiveDocument.Redraw(true);
                }
            }
            return true;
        }

        // esegue inserimento da rettangolo
        public bool insertNewObjectByRectangle(csiObject csiObj, bool bComplete)
        {
            setFocus();
            // bComplete is kept on the view before the rectangle command runs.
            this.bComplete = bComplete;

            setMousePointer(0);

            // imposta osnap se l'oggetto lo richiede
            setOSSnap(csiObj.osnapmode(getCsiDrawMode()));

            // activeJobType names the rectangle command while it runs and is cleared right after
            // it.
            activeJobType = "CmdRect";

            setActiveFillMode(0);

            bool success = false;

            // Without a current point the RECT command asks for the corners. With one, its x and y
            // are copied into point1, which must already hold two elements, and passed as the
            // first corner.
            if (currentPoint == null)
            {
                success = commandAction("RECT");
            }
            else
            {
                point1[0] = currentPoint.x;
                point1[1] = currentPoint.y;
                success = commandAction("RECT", point1);
            }

            activeJobType = "";

            setMousePointer(1);

            if (success)
            {
                // recupera l'oggetto vdCAD da lavorare
                vdFigure figPl = getLast();

                // The corners run from the insertion point along the width and then the height:
                // insertion (2, 3), width 4, height 1 gives (2, 3), (6, 3), (6, 4) and (2, 4).
                double[] x = new double[4];
                double[] y = new double[4];

                x[0] = (figPl as vdRect).InsertionPoint.x;
                y[0] = (figPl as vdRect).InsertionPoint.y;

                x[1] = x[0] + (figPl as vdRect).Width;
                y[1] = y[0];

                x[2] = x[0] + (figPl as vdRect).Width;
                y[2] = y[0] + (figPl as vdRect).Height;

                x[3] = x[0];
                y[3] = y[0] + (figPl as vdRect).Height;

                // A fresh request is created here, since this method receives none from its
                // caller.
                csiObject.csiNewObjectRequest req = new csiObject.csiNewObjectRequest();

                // As on the polyline path, the temporary rectangle is removed whether or not the
                // location is accepted, and only the rejected branch calls redraw.
                if (csiObj.setLocation(getCsiDrawMode(), x, y, null, ref req, 1))
                {
                    component.addNewObject(csiObj);
                    lastObject = csiObj;

                    csiObj.draw(new csiDrawMode(this, drawmode, true, true));

                    removeItem(figPl);
                    figPl = null;
                }
                else
                {
                    removeItem(figPl);
                    figPl = null;
                    redraw();
                }

                // true reports that the command completed, even when setLocation rejected the
                // corners.
                return true;
            }

            return false;
        }
    }
}
