/*
 * This part of edsCADView links drawing figures to model objects and sends user actions to them.
 * Figures carry a Label such as "type.id", or three dot-separated parts whose first part picks a
 * model. Methods here split that label to find the csiObject or link, highlight or zoom to
 * matching figures, and run object commands. It also builds the CAD command menu from the draw
 * object's commands and opens property dialogs. Editors are launched after the drawing is saved,
 * and a list of named views holds origin, rotation and scale values that startView applies through
 * setGlobal until endView resets them. Fields such as objSel, csiObjSel, bExecuteCommand and
 * frmProperties are shared with the rest of the class.
 */
using selbeZa;
using melnoMex;
using edsLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdBinaryIO;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdCommandLine;
using VectorDraw.Professional.vdCommands;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdLTypes;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Serialize;
using VectorDraw.vdDwg_Dxf_Importator;
using lorveTro.Properties;

namespace lorveTro
{
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView
    {
        /// <summary>
        /// Kind of a repeatable command kept in csiRepeatCommand; onCreate stores add after a
        /// single insert.
        /// </summary>
        public enum typeRepeatCommand { nothing, add, moveVertex };

        /// <summary>
        /// Four-corner face whose get returns twelve doubles in p1, p2, p3, p4 order, each as x, y,
        /// z, so index 3 is p2.x and index 11 is p4.z.
        /// </summary>
        private class face3D
        {
            public point3D p1, p2, p3, p4;

            public face3D()
            {
            }

            public face3D(point3D p1, point3D p2, point3D p3, point3D p4)
            {
                set(p1, p2, p3, p4);
            }

            public double[] get()
            {
                return new double[] { p1.x,p1.y,p1.z,p2.x,p2.y,p2.z,p3.x,p3.y,p3.z,p4.x,p4.y,p4.z };
            }

            public void set(point3D p1, point3D p2, point3D p3, point3D p4)
            {
                this.p1 = p1;
                this.p2 = p2;
                this.p3 = p3;
                this.p4 = p4;
            }
        }

        /// <summary>
        /// Finds figures whose label equals "ot_type.ID"; for type 5 and ID 12 that is "5.12". When
        /// no figure matches, nothing changes. Otherwise it removes the highlight from every
        /// figure, hides grips and highlights the matches. Each match is reordered in the layout
        /// with ChangeOrder, and its bounding box is added to one box. The view zooms to that box
        /// when bZoom is set and the box is not empty; in every other case it only redraws.
        /// </summary>
        public void LocalizeElement(int ot_type, int ID, bool bZoom)
        {
            vdSelection localize = new vdSelection("localize");

            localize.SetUnRegisterDocument(CsiDraw.ActiveDocument);

            vdFilterObject filter = new vdFilterObject();

            filter.Labels.Add(ot_type.ToString() + "." + ID.ToString());

            localize.FilterSelect(filter);

            if (localize.Count > 0)
            {
                vdSelection all = new vdSelection("all");

                all.SetUnRegisterDocument(CsiDraw.ActiveDocument);

                // An empty filter object gathers all figures so that highlights left from earlier
                // calls can be cleared first.
                all.FilterSelect(new vdFilterObject());

                all.ShowGrips(false);

                foreach (vdFigure f in all)
                {
                    f.HighLight = false;
                }

                Box b = new Box();

                foreach (vdFigure f in localize)
                {
                    f.HighLight = true;
                    CsiDraw.ActiveDocument.ActiveLayOut.Entities.ChangeOrder(f, false);
                    // The box grows to enclose every matched figure, so several figures sharing
                    // one label are all brought into the zoom window.
                    b.AddBox(f.BoundingBox);
                }
                if (!b.IsEmpty && bZoom)
                {
                    // Window zoom with "w", given the accumulated box's LowerRight and UpperLeft
                    // corners as the two window points.
                    CsiDraw.ActiveDocument.CommandAction.Zoom("w", b.LowerRight, b.UpperLeft);
                }
                else
                {
                    CsiDraw.ActiveDocument.Redraw(true);
                }
            }
        }

        /// <summary>
        /// Uses the same label lookup as LocalizeElement but only adds highlights. It clears no
        /// other highlight, does not zoom and does not redraw, so the caller must refresh the view
        /// to see the change.
        /// </summary>
        public void HighlightsElement(int ot_type, int ID)
        {
            vdSelection localize = new vdSelection("highlights");

            localize.SetUnRegisterDocument(CsiDraw.ActiveDocument);

            vdFilterObject filter = new vdFilterObject();

            filter.Labels.Add(ot_type.ToString() + "." + ID.ToString());

            localize.FilterSelect(filter);

            if (localize.Count > 0)
            {
                foreach (vdFigure f in localize)
                {
                    f.HighLight = true;
                    CsiDraw.ActiveDocument.ActiveLayOut.Entities.ChangeOrder(f, false);
                }
            }
        }

        /// <summary>
        /// The file name is the draw object's view name for the current draw mode, or FileName when
        /// there is no draw object. An empty name returns without doing anything. The drawing is
        /// saved to that file before the editor opens, so the editor shows what is currently on
        /// screen; any exception is reported in a message box.
        /// </summary>
        public void viewDefaultEditor()
        {
            csiObject csiObjDraw = getDrawObject();

            string filename = "";
            if (csiObjDraw == null)
            {
                filename = FileName;
            }
            else
            {
                filename = csiObjDraw.getViewName(getCsiDrawMode());
            }

            if (filename == "")
            {
                return;
            }

            try
            {
                saveAs(filename);
                csiActionCommand cs = new csiActionCommand(component, this);
                cs.ShowDocumentEditor(filename, false);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile visualizzare con editor di default: " + e.Message, "Errore", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same file choice and save as viewDefaultEditor, then starts vdfCAD.exe found under
        /// component.edsPath.
        /// </summary>
        public void viewExternalEditor()
        {
            csiObject csiObjDraw = getDrawObject();

            string filename = "";
            if (csiObjDraw == null)
            {
                filename = FileName;
            }
            else
            {
                filename = csiObjDraw.getViewName(getCsiDrawMode());
            }

            if (filename == "")
            {
                return;
            }

            try
            {
                saveAs(filename);
                Process serverproc = new Process();
                // The executable path is built from component.edsPath. The file name is quoted so
                // a path with spaces reaches vdfCAD as one argument, and the working directory is
                // set to the file's folder.
                serverproc.StartInfo.FileName = component.edsPath + "\\vdfCAD\\vdfCAD.exe";
                serverproc.StartInfo.Arguments = "\"" + filename + "\"";
                serverproc.StartInfo.UseShellExecute = true;
                serverproc.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
                serverproc.StartInfo.RedirectStandardOutput = false;
                serverproc.Start();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile visualizzare con editor esterno: " + e.Message, "Errore", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the first figure of the first selection set into the objSel field. It returns null
        /// when that figure is null or unlabelled; otherwise the label's dot-separated parts go to
        /// getModelObject.
        /// </summary>
        public csiObject getTypeSelObject()
        {
            objSel = CsiDraw.ActiveDocument.Selections[0][0];
            if (objSel == null)
            {
                return null;
            }
            if (objSel.Label.Equals(""))
            {
                return null;
            }

            return getModelObject(objSel.Label.Split('.'));
        }

        /// <summary>
        /// Like getTypeSelObject for a given figure, but also stores the result in csiObjSel,
        /// which other members read.
        /// </summary>
        public csiObject getCsiObject2(vdFigure objSel)
        {
            if (objSel == null)
            {
                return null;
            }
            if (objSel.Label.Equals(""))
            {
                return null;
            }

            // Stored in csiObjSel, the field viewPropertyObject hands to executeObjectCommand.
            csiObjSel = getModelObject(objSel.Label.Split('.'));

            return csiObjSel;
        }

        /// <summary>
        /// A two-part label such as "109.7" becomes a link of type 109 and ID 7. With three parts,
        /// the first is looked up as object type 149 and cast to csiModel. The link is built from
        /// the second and third parts only when that model and its component are non-null. Any
        /// other part count returns null. Parts that are not numeric make Convert throw a
        /// FormatException.
        /// </summary>
        public csiObjectLink getObjectLink(vdFigure objSel)
        {
            csiObjectLink link = null;

            if (objSel == null)
            {
                return null;
            }
            if (objSel.Label.Equals(""))
            {
                return null;
            }

            string[] lbl = objSel.Label.Split('.');
            if (lbl.Length == 2)
            {
                link = new csiObjectLink(Convert.ToInt32(lbl[0]), Convert.ToInt32(lbl[1]));
            }
            else
            if (lbl.Length == 3)
            {
                csiModel m = (csiModel)component.getObject(149, Convert.ToInt16(lbl[0]));
                if (m != null)
                {
                    if (m.getComponent() != null)
                    {
                        link = new csiObjectLink(Convert.ToInt32(lbl[1]), Convert.ToInt32(lbl[2]));
                    }
                }
            }

            return link;
        }

        /// <summary>
        /// Runs the SELECT command with bSelectObject raised, then turns each selected figure into
        /// a type-210 product row and returns how many such rows exist. An empty list of explorable
        /// types returns 0 before the type-210 data is cleared.
        /// </summary>
        public int exploreData()
        {
            bSelectObject = true;
            commandAction("SELECT");
            bSelectObject = false;

            int[] cList = component.getDataTypesExplore();
            if (cList.Length == 0)
            {
                return 0;
            }

            List<string> clinks = new List<string>();

            // The type-210 data is emptied first, so the result reflects only this selection.
            component.clearData(210);

            // Selection indexes and item positions are 1-based here; an index of 0 or less leaves
            // the cleared list empty.
            int index = getCurrentSelectionIndex();
            if (index > 0)
            {
                for (int i = 1; i <= getSelectionCount(index); i++)
                {
                    vdFigure objSel = getSelection(index, i);

                    csiObject csiObj = getCsiObject2(objSel);
                    if (csiObj != null)
                    {
                        // Only objects whose csiType gets a position above zero from
                        // ExtList.indexOf are kept. The clinks check stops two rows for one object
                        // when several selected figures map to the same link.
                        if (ExtList.indexOf(csiObj.csiType(), cList) > 0 && clinks.IndexOf(csiObj.getLink()) < 0)
                        {
                            csiProduct csiProd = (csiProduct)component.getObject(210, 0);
                            csiProd.createDataRow();
                            csiProd.setDefault();
                            // The row name joins the object name and its Nome value with a dot.
                            csiProd.Nome = csiObj.objectName() + "." + csiObj.getVarS("Nome");
                            csiProd.Link = csiObj.getLink();
                            csiProd.TipoElemento = csiObj.objectName();
                            csiProd.Tags = csiObj.getVarS("Tags");
                            csiProd.setVar("Tipologia", csiObj.getVarS("Tipologia"));
                            component.addNewObject(csiProd);
                            clinks.Add(csiObj.getLink());
                        }
                    }
                }
            }

            return component.getDataCount(210);
        }

        /// <summary>
        /// Opens properties for the current selection in ways that depend on the count and on the
        /// labels.
        /// </summary>
        public void viewPropertyObject(bool bCtrl)
        {
            if (CsiDraw.ActiveDocument.Selections[0].Count == 0)
            {
                return;
            }

            if (CsiDraw.ActiveDocument.Selections[0].Count == 1)
            {
                objSel = CsiDraw.ActiveDocument.Selections[0][0];
                if (!objSel.Label.Equals(""))
                {
                    string[] lbl = objSel.Label.Split('.');
                    // For a single figure with a two-part label, Ctrl on type 109 opens the
                    // csiReference and returns. Otherwise "Proprietà" runs on csiObjSel, the
                    // object stored earlier (for example by getCsiObject2), not one derived from
                    // this label.
                    if (lbl.Length == 2)
                    {
                        if (bCtrl)
                        {
                            int ot_type = Convert.ToInt16(lbl[0]);
                            if (ot_type == 109)
                            {
                                csiReference csiRef = (csiReference)csiObjectLink.getCsiObject(component, objSel.Label);
                                csiRef.open();
                                return;
                            }
                        }
                        executeObjectCommand(csiObjSel, "Proprietà", "");
                    }
                }
                else
                {
                    // An unlabelled single figure gets the generic entity properties dialog; any
                    // dialog still referenced is closed first so only one exists.
                    if (frmProperties != null)
                    {
                        frmProperties.Close();
                    }

                    frmProperties = new frmEntityProperties();
                    frmProperties.SelectedObject = objSel;
                    frmProperties.ShowDialog();
                }
            }
            else
                if (CsiDraw.ActiveDocument.Selections[0].Count > 1)
                {
                    // Two-part labels are gathered in lbl and unlabelled figures in sel. Labels
                    // with any other part count are skipped, and a mix of labelled and unlabelled
                    // figures opens nothing.
                    List<string> lbl = new List<string>();
                    vdSelection sel = new vdSelection("selected");

                    // i runs from 1, so the selection is read at i - 1.
                    for (int i = 1; i <= CsiDraw.ActiveDocument.Selections[0].Count; i++)
                    {
                        objSel = CsiDraw.ActiveDocument.Selections[0][i - 1];
                        string str = objSel.Label;

                        if (!str.Equals(""))
                        {
                            if (str.Split('.').Length == 2)
                            {
                                lbl.Add(str);
                            }
                        }
                        else
                        {
                            sel.Add(objSel);
                        }
                    }

                    if (lbl.Count > 0 && sel.Count == 0)
                    {
                        List<string> clinks = new List<string>();
                        // Duplicate labels are removed before the list is registered as selection
                        // "c1" for action 190.
                        clinks.AddRange(lbl.Distinct());
                        component.addSelection("c1", clinks);
                        component.ExecuteAction(this, 190, 0, 0, "c1");
                    }
                    else
                    if (lbl.Count == 0 && sel.Count > 0)
                    {
                        if (frmProperties != null)
                        {
                            frmProperties.Close();
                        }
                        frmProperties = new frmEntityProperties();
                        frmProperties.SelectedObject = sel;
                        frmProperties.ShowDialog();
                    }
                }
        }

        /// <summary>
        /// Ignores labels entirely: one figure or a group of figures goes straight to the generic
        /// properties dialog, replacing any open one.
        /// </summary>
        public void viewPropertyEntityObject(bool bCtrl)
        {
            if (CsiDraw.ActiveDocument.Selections[0].Count == 0)
            {
                return;
            }

            if (CsiDraw.ActiveDocument.Selections[0].Count == 1)
            {
                objSel = CsiDraw.ActiveDocument.Selections[0][0];

                if (frmProperties != null)
                {
                    frmProperties.Close();
                }
                frmProperties = new frmEntityProperties();
                frmProperties.SelectedObject = objSel;
                frmProperties.ShowDialog();
            }
            else
                if (CsiDraw.ActiveDocument.Selections[0].Count > 1)
                {
                    vdSelection sel = new vdSelection("selected");

                    for (int i = 0; i < CsiDraw.ActiveDocument.Selections[0].Count; i++)
                    {
                        sel.Add(CsiDraw.ActiveDocument.Selections[0][i]);
                    }

                    if (frmProperties != null)
                    {
                        frmProperties.Close();
                    }
                    frmProperties = new frmEntityProperties();
                    frmProperties.SelectedObject = sel;
                    frmProperties.ShowDialog();
                }
        }

        /// <summary>
        /// Maps a figure's _TypeName to a short lowercase word by comparing it with the class's
        /// type-name fields. Rectangle is the only case compared with a literal, "vdRect", and any
        /// unmatched name returns "sconosciuta".
        /// </summary>
        public string getTipoEntita(vdFigure ent)
        {
            string tipo = ent._TypeName;

            if (tipo.Equals(typeInsert))
            {
                return "insert";
            }
            else
                if (tipo.Equals(typeLine))
            {
                return "line";
            }
            else
                if (tipo.Equals(typeCircle))
            {
                return "circle";
            }
            else
                if (tipo.Equals(typeText))
            {
                return "text";
            }
            else
                if (tipo.Equals(typePolyline))
            {
                return "polyline";
            }
            else
                if (tipo.Equals(typeImage))
            {
                return "image";
            }
            else
                if (tipo.Equals(typePoint))
            {
                return "point";
            }
            else
                if (tipo.Equals("vdRect"))
            {
                return "rectangle";
            }
            else
                if (tipo.Equals(type3DFace))
            {
                return "3Dface";
            }
            return "sconosciuta";
        }

        /// <summary>
        /// Copies the current beam length into the X scale, the rotation, and the point in
        /// beamCurPoint into the beam insert, then redraws; nothing happens while eBlkBeam is null.
        /// </summary>
        public void checkBeam()
        {
            if (eBlkBeam != null)
            {
                eBlkBeam.Xscale = beamLen;
                eBlkBeam.Rotation = beamRotation;
                eBlkBeam.InsertionPoint = new gPoint(beamCurPoint[0], beamCurPoint[1], beamCurPoint[2]);
                redraw();
            }
        }

        public string getBeamStr()
        {
            // With beamLen 2.5, beamAngle π/4 and rotation 0.7854 this gives " (2.5) 45°0.79". The
            // "#.##" format prints a zero length as an empty string, giving " () ". eBlkBeam must
            // be non-null here, unlike in checkBeam.
            return " (" + beamLen.ToString("#.##") + ") " + (beamAngle * 180 / Math.PI).ToString("0.##") + "°" + eBlkBeam.Rotation.ToString("0.##");
        }

        /// <summary>
        /// A null key does nothing. Otherwise the view takes focus, a held Ctrl key is passed as
        /// "Ctrl", and messages are cleared before the command runs on the draw object and checked
        /// with the key afterwards.
        /// </summary>
        public void onAction(string key)
        {
            string keyMod = "";

            if (key != null)
            {
                setFocus();

                if (((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control))
                {
                    keyMod = "Ctrl";
                }

                component.clearMessages();
                executeObjectCommand(getDrawObject(), key, keyMod);
                component.checkMessages(key);
            }
        }

        /// <summary>
        /// The tag is split on ';' with empty parts dropped, so "a;b;;c;add" yields four parts and
        /// the key "add". Any other part count is ignored. bExecuteCommand makes nested calls
        /// return while a command runs.
        /// </summary>
        public void onCreate(string tag)
        {
            if (bExecuteCommand)
            {
                return;
            }

            string[] lbl = tag.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (lbl != null)
            {
                if (lbl.Length == 4)
                {
                    string keyCreate = lbl[3];

                    // Without Shift the command runs once and is recorded in lastCommand as an
                    // add, with the key as description and the whole tag as command.
                    if (System.Windows.Forms.Control.ModifierKeys != Keys.Shift)
                    {
                        bExecuteCommand = true;
                        executeCommand(keyCreate, tag);
                        bExecuteCommand = false;

                        lastCommand.set(keyCreate, typeRepeatCommand.add, tag);

                        return;
                    }
                    else
                    {
                        // With Shift the loop body never clears bExecuteCommand. The command
                        // therefore repeats until code outside this method sets the flag to false
                        // while a command runs, and lastCommand is not updated on this path.
                        bExecuteCommand = true;
                        csiActionCommand.ShowMessage(component, this, "Inserimento multiplo di elementi. Premere ESC per interrompere");
                        while (bExecuteCommand)
                        {
                            executeCommand(keyCreate + " ESC per terminare", tag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs an action key on the selected objects, passing "Ctrl" when that key is held. Each
        /// run clears messages, shows the tutor entry "view.action.&lt;objectName&gt;.&lt;key&gt;",
        /// executes the command, checks messages and hides the tutor. A null or empty selection
        /// list returns early.
        /// </summary>
        public void onChildAction(string key)
        {
            string keyMod = "";

            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                keyMod = "Ctrl";
            }

            string[] sel = getSelectionList(true);
            if (sel == null)
            {
                return;
            }
            if (sel.Length == 0)
            {
                return;
            }

            if (sel.Length == 1)
            {
                // With one item the object comes from the first figure of the active selection
                // through getTypeSelObject, not from sel[0]. This local hides the csiObjSel field,
                // which stays unchanged.
                csiObject csiObjSel = getTypeSelObject();

                if (csiObjSel != null)
                {
                    component.clearMessages();
                    if (key != null)
                    {
                        csiActionCommand.ShowTutor(csiObjSel.component, this, "view.action." + csiObjSel.objectName() + "." + key, false);
                        executeObjectCommand(csiObjSel, key, keyMod);
                        component.checkMessages(key);
                        csiActionCommand.HideTutor(csiObjSel.component, form);
                    }
                }
            }
            else
            {
                for (int i = 1; i <= sel.Length; i++)
                {
                    // With several items each string is resolved through
                    // csiObjectLink.getCsiObject, and items that give null are skipped.
                    csiObject csiObjSel = csiObjectLink.getCsiObject(component, sel[i - 1]);

                    if (csiObjSel != null)
                    {
                        component.clearMessages();
                        if (key != null)
                        {
                            csiActionCommand.ShowTutor(csiObjSel.component, this, "view.action." + csiObjSel.objectName() + "." + key, false);
                            executeObjectCommand(csiObjSel, key, keyMod);
                            component.checkMessages(key);
                            csiActionCommand.HideTutor(csiObjSel.component, form);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// viewmode is always stored, but the view is rebuilt only when the mode name differs from
        /// the stored one. The rebuild clears the selection, erases automated layers, regenerates,
        /// applies the theme, refreshes the command menus and then tells the main form with
        /// "cad.changeViewMode".
        /// </summary>
        public void onViewModeCommand(int viewMode, string viewModeName)
        {
            this.viewmode = viewMode;
            bool check = !this.viewmodeName.Equals(viewModeName);
            this.viewmodeName = viewModeName;

            if (check)
            {
                clearSelection(false);
                eraseAutomatedlayers();
                regenModel();
                loadAndActivateTheme();
                enableActionCommands();
                enableInsertChildreen();
                makeActionCommands(false);

                (csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.changeViewMode", csiObjDraw, this);
            }
        }

        /// <summary>
        /// Rebuilds the CAD command menu from the draw object's commands, keeping those flagged
        /// bCADView and enabled in the current draw mode. The menu is cleared only when the command
        /// dictionary is non-null. A null draw object returns before any notification, even when
        /// bNotify is set.
        /// </summary>
        private void makeActionCommands(bool bNotify)
        {
            csiObject csiObj = getDrawObject();

            if (csiObj == null)
            {
                return;
            }

            csiDrawMode mode = getCsiDrawMode();

            Dictionary<string, csiActionCommand> csiList2 = csiObj.getCommands();

            if (csiList2 != null)
            {
                csiTaskManager.menu.mnuCadCmd.items.Clear();
                if (csiList2.Count > 0)
                {
                    List<csiMenu> mn = new List<csiMenu>();
                    foreach (csiActionCommand ac in csiList2.Values)
                    {
                        if (ac.bCADView && csiObj.isEnabledCommand(ac.title, mode))
                        {
                            // Ungrouped commands are added at once in dictionary order. Grouped
                            // ones go into one submenu per menu_group, tagged "0" and given the
                            // icon of its first command, and these submenus are appended after all
                            // ungrouped items.
                            if (ac.menu_group.Equals(""))
                            {
                                // The "CadAction." tag prefix is what enableActionCommands looks
                                // for.
                                csiTaskManager.menu.mnuCadCmd.items.Add(new csiMenu(ac.title, "CadAction." + ac.title, new ImageSource(ac.icon.ToString())));
                            }
                            else
                            {
                                csiMenu m = mn.Find(g => g.text == ac.menu_group);
                                if (m != null)
                                {
                                    m.items.Add(new csiMenu(ac.title, "CadAction." + ac.title, new ImageSource(ac.icon.ToString())));
                                }
                                else
                                {
                                    m = new csiMenu(ac.menu_group, "0", new ImageSource(ac.icon.ToString()));
                                    m.items.Add(new csiMenu(ac.title, "CadAction." + ac.title, new ImageSource(ac.icon.ToString())));
                                    mn.Add(m);
                                }
                            }
                        }
                    }
                    foreach (csiMenu m in mn)
                    {
                        csiTaskManager.menu.mnuCadCmd.items.Add(m);
                    }
                }
            }
            if (bNotify)
            {
                (csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.commands", component, this);
            }
        }

        /// <summary>
        /// Only top-level items tagged "CadAction." are visited. Group submenus, tagged "0", are
        /// skipped and their children are not checked. Substring(10) removes the ten-character
        /// prefix, so "CadAction.Move" yields "Move".
        /// </summary>
        public void enableActionCommands()
        {
            foreach (csiMenu menu in csiTaskManager.menu.mnuCadCmd.items)
            {
                if (!menu.tag.StartsWith("CadAction."))
                {
                    continue;
                }
                string action = menu.tag.Substring(10);
                menu.bEnabled = isEnabledActionCommand(action);
            }
        }

        public void enableInsertChildreen()
        {
        }

        /// <summary>
        /// Opens the options window as a non-modal MDI child of the main form, and only when
        /// csiViewOptionObject is set.
        /// </summary>
        public void viewObjectOption()
        {
            object vOptions = csiViewOptionObject;
            if (vOptions != null)
            {
                frmViewObjectOptions f = new frmViewObjectOptions();
                f.csiObj = csiObjDraw;
                f.viewObjectOptions = vOptions;
                f.view = this;
                f.MdiParent = csiTaskManager.mainForm as Form;
                f.Show();
            }
        }

        /// <summary>
        /// The "Esplora dati" list editor on type 210 opens only when exploreData produced at least
        /// one row.
        /// </summary>
        public void onDataExplorer()
        {
            if (exploreData() > 0)
            {
                csiActionCommand cs = new csiActionCommand(component, this);
                cs.ShowListEditor("Esplora dati", 210, true);
            }
        }

        /// <summary>
        /// Flips the background state held in bSfondo, then redraws.
        /// </summary>
        public void toogleBackground()
        {
            activateBackground(!bSfondo);
            redraw();
        }

        /// <summary>
        /// When the dialog returns OK with a local choice and an existing template, the stored
        /// background reference is deleted and the view file is replaced by a copy of the template.
        /// A failed copy only shows a message, and the reload still runs. Otherwise the template is
        /// registered as shared CAD through setSharedCad. Both paths then reload the file and
        /// rebuild layers, model, theme and zoom.
        /// </summary>
        public void setBackground()
        {
            frmBackground f = new frmBackground();
            f.csiObj = csiObjDraw;
            f.mode = getCsiDrawMode();
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (f.bLocal && File.Exists(f.filenameTemplate))
                {
                    csiDocReference.deleteSfondo(component, f.csiObj.getLinkName(), f.mode.getViewContext());
                    try
                    {
                        string fn = f.csiObj.getViewName(f.mode);
                        File.Delete(fn);
                        File.Copy(f.filenameTemplate, fn, true);

                        filename = fn;
                    }
                    catch
                    {
                        MessageBox.Show("Impossibile completare l'operazione");
                    }
                }
                else
                {
                    component.setSharedCad(f.csiObj, f.mode, f.filenameTemplate);
                }
                bLoaded = loadExistentFile();
                createStandardLayers(false);
                eraseAutomatedlayers();
                regenModel();
                loadAndActivateTheme();
                zoomExtend();
            }
        }

        // Salva in un altro formato: dxf, dwg, jpg, pdf
        public void export()
        {
            SaveFileDialog f = new SaveFileDialog();

            f.DefaultExt = ".dwg";
            f.Filter = "Autocad dwg|*.dwg|Dxf|*.dxf|Pdf|*.pdf|jpg|*.jpg";

            // The dialog result is not read; an empty FileName after closing is taken as cancel.
            f.ShowDialog();

            if (f.FileName != "")
            {
                string filename = f.FileName;

                // The chosen path, extension included, is passed unchanged to saveAs.
                saveAs(filename);
            }
        }

        /// <summary>
        /// Adds a view by name, or updates an existing one in place; updating keeps that view's
        /// entity list.
        /// </summary>
        public void addView(string name, double xo, double yo, double alfa, double scx, double scy)
        {
            View v = views.Find(x => x.name == name);
            if (v != null)
            {
                v.xo = xo;
                v.yo = yo;
                v.alfa = alfa;
                v.scx = scx;
                v.scy = scy;
            }
            else
            {
                v = new View(name, xo, yo, alfa, scx, scy);
                views.Add(v);
            }
        }

        /// <summary>
        /// Only scx is passed to setGlobal; scy is stored but not applied here. An unknown name
        /// returns false and leaves the current transform and activeView as they were.
        /// </summary>
        public bool startView(string name)
        {
            View v = views.Find(x => x.name == name);
            if (v != null)
            {
                activeView = v;
                setGlobal(v.xo, v.yo, v.scx, v.alfa);
                return true;
            }
            return false;
        }

        public void endView()
        {
            // Origin 0,0, scale 1 and angle 0 restore the untransformed state.
            setGlobal(0, 0, 1, 0);
            activeView = null;
        }

        /// <summary>
        /// Every figure listed in the view is removed from the drawing before the view itself is
        /// dropped; an unknown name does nothing.
        /// </summary>
        public void removeView(string name)
        {
            View v = views.Find(x => x.name == name);
            if (v != null)
            {
                foreach (vdFigure f in v.entities)
                {
                    removeItem(f);
                }
                views.Remove(v);
            }
        }

        public static point2D getCenterBoundingBox(vdFigure f)
        {
            Box b = f.BoundingBox;
            double[] p = new double[] { b.Left, b.Bottom, b.Top, b.Right };
            // With Left 0, Right 10, Bottom 2 and Top 6 the centre is (5, 4).
            return new point2D((p[3] + p[0]) / 2, (p[2] + p[1]) / 2);
        }

        public static double[] getBoundingBox(vdFigure f)
        {
            Box b = f.BoundingBox;
            // The order is Left, Bottom, Top, Right rather than min and max pairs, so index 2 is
            // Top and index 3 is Right.
            double[] p = new double[] { b.Left, b.Bottom, b.Top, b.Right };
            return p;
        }

        public static double[] getBlockBoundingBox(vdBlock b)
        {
            Box a = b.BoundingBox();
            double[] ret = new double[] { a.Left, a.Bottom, a.Top, a.Right };

            return ret;
        }

        private double[] gPointArray(gPoint p)
        {
            return new double[] { p.x, p.y, p.z };
        }

        /// <summary>
        /// Collects the block's entities whose runtime type name is exactly "vdAttribDef" and
        /// returns an empty array when there are none.
        /// </summary>
        public static object[] getInsertAttributes(vdInsert ins)
        {
            vdBlock blk = ins.Block;

            List<object> attr = new List<object>();

            foreach (vdFigure f in blk.Entities)
            {
                if (f.GetType().Name.Equals("vdAttribDef"))
                {
                    attr.Add(f);
                }
            }

            return attr.ToArray();
        }

        public static void setPenStyle(vdFigure f, int style, double scale)
        {
            // The int is cast to PenStyle and turned into one of the document's line types; when
            // that gives null, the figure keeps both its line type and its scale.
            VectorDraw.Professional.vdPrimaries.vdLineType lt = PenStyle2LineType(f.Document, (PenStyle)style);
            if (lt != null)
            {
                f.LineType = lt;
                f.LineTypeScale = scale;
            }
        }

        /// <summary>
        /// A named placement holding an origin, a rotation and separate x and y scales, plus the
        /// figures that removeView deletes with it.
        /// </summary>
        private class View
        {
            public View(string name, double xo, double yo, double alfa, double scx, double scy)
            {
                this.name = name;
                this.xo = xo;
                this.yo = yo;
                this.alfa = alfa;
                this.scx = scx;
                this.scy = scy;
            }
            public string name;
            public double xo, yo, alfa, scx, scy;

            public List<vdFigure> entities = new List<vdFigure>();
        }
        /// <summary>
        /// Repeatable command record: onCreate fills it with the command key as descrizione, add as
        /// tipo and the full tag as command.
        /// </summary>
        public class csiRepeatCommand
        {
            // Campi da memorizzare
            public string descrizione;
            public typeRepeatCommand tipo;
            public string command;

            public csiRepeatCommand(string descrizione, typeRepeatCommand tipo, string command)
            {
                set(descrizione, tipo, command);
            }

            public void set(string descrizione, typeRepeatCommand tipo, string command)
            {
                this.descrizione = descrizione;
                this.tipo = tipo;
                this.command = command;
            }
        }

        /// <summary>
        /// Lists the commands enabled in the current draw mode, or an empty list for a null object.
        /// When bMultiple is true only commands with bMultipleAction are kept. Grouped commands
        /// appear as group and title joined by a dot, so group "G" with title "T" gives "G.T".
        /// </summary>
        public List<string> getObjectCommands(csiObject obj, bool bMultiple)
        {
            csiDrawMode mode = getCsiDrawMode();

            List<string> names = new List<string>();
            if (obj != null)
            {
                Dictionary<string, csiActionCommand> csiList2 = obj.getCommands();
                if (csiList2 != null && csiList2.Count > 0)
                {
                    foreach (string cmdn in csiList2.Keys)
                    {
                        if (obj.isEnabledCommand(cmdn, mode))
                        {
                            csiActionCommand cmd = null;
                            csiList2.TryGetValue(cmdn, out cmd);

                            if (cmd != null)
                            {
                                if (!bMultiple || cmd.bMultipleAction)
                                {
                                    if (cmd.menu_group.Equals(""))
                                    {
                                        names.Add(cmd.title);
                                    }
                                    else
                                    {
                                        names.Add(cmd.menu_group + "." + cmd.title);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return names;
        }

        private class FilterColorParameters
        {
            public bool active;
            public csiObject csiObj;
            public string parameter;
            /// <summary>
            /// Defaults: range "[0;1]", 5 classes and RGB "colori standard"; the constructor alone
            /// leaves it inactive with no object and an empty parameter.
            /// </summary>
            public string range = "[0;1]";
            public int classes = 5;
            public string RGB = "colori standard";

            public FilterColorParameters(bool active = false, csiObject csiObj = null, string parameter = "")
            {
                this.active = active;
                this.csiObj = csiObj;
                this.parameter = parameter;
            }
        }

        public void executeAction(int action, int param1, int param2, string param3)
        {
            // Forwards to the component with this view as the first argument.
            component.ExecuteAction(this, action, param1, param2, param3);
        }
    }
}
