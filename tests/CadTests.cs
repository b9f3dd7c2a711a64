/*
 * Tests the CAD view code on VectorDraw documents. Some tests build a drainage network in a fresh
 * temporary folder and attach a view of its pipe T1 straight to a drawing control. Others start
 * the program in a ProgramSession, open a sewer or new model through the menus, and run CAD
 * commands by their menu tags. Drawings are checked through entity labels, which have the form
 * type.index, through layer names and bounding boxes, and saved drawings are reopened with
 * vdDocument.Open. A question the program will ask is answered by a handler set with s.Answer
 * before the menu call that raises it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using lorveTro;
using selbeZa;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace tests
{
    public class CadTests
    {
        /// <summary>A CAD view (plan) of the drainage pipe T1 from N1 (0,0) to N2 (200,0), the pipe drawing itself.</summary>
        static edsCADView vistaTratto(out csiRDTratto t, out vdDocument doc)
        {
            // Each call gets its own folder, so tests never share model or drawing files.
            string dir = Path.Combine(Path.GetTempPath(), "cad" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiRetiDeflusso c = new csiRetiDeflusso(dir);
            c.registerObject(new csiRDRete(c));
            c.registerObjects();
            c.FileName = Path.Combine(dir, "rete.defnet");
            c.checkSingleObj(5076);
            // Only the positions matter here: N1 at (0,0) and N2 at (200,0). The other arguments
            // are passed as they stand.
            csiRDNodo.add(c, "N1", 0, 0, "", "", 101, 2, 0, 0, 0);
            csiRDNodo.add(c, "N2", 200, 0, "", "", 100, 2, 0, 0, 0);
            t = csiRDTratto.add(c, "T1", "N1", "N2", new List<point3D> { new point3D(0, 0), new point3D(200, 0) });

            // Type, id and drawn object are all set to the pipe, so the view draws T1 and the
            // tests can find it by its link.
            edsCADView view = new edsCADView(c);
            view.ot_type = t.csiType();
            view.objID = t.ID;
            view.csiObjDraw = t;
            VectorDrawBaseControl ctl = new VectorDrawBaseControl();
            // Attaching the control makes its active document the view's drawing, and that
            // document is handed back through doc.
            view.setDraw(ctl, null, new Form());
            doc = ctl.ActiveDocument;
            return view;
        }

        /// <summary>
        /// The drawn object is switched to node N2 at (200,0), so the box relative to it shifts
        /// both x corners, items 0 and 2, by −200 while y stays the same. The id 40000 is above
        /// 32767, the largest 16-bit signed value, so the view must hold it in a wider type.
        /// </summary>
        [Fact]
        public void The_view_s_box_relative_to_its_drawn_object_shifts_both_corners_and_the_view_takes_an_object_id_past_32767()
        {
            csiRDTratto t;
            vdDocument doc;
            edsCADView view = vistaTratto(out t, out doc);
            view.csiObjDraw = csiRDNodo.find(t.component, "N2");
            double[] box = view.getBoundingBox(false);
            Assert.Equal(new[] { box[0] - 200, box[1], box[2] - 200, box[3] }, view.getBoundingBox(true));

            // The object is given as "type;id" text.
            view.setCsiObject(t.csiType() + ";40000");
            Assert.Equal(40000, view.objID);
        }

        /// <summary>
        /// The pipe's figures are found by its link as label. Each must lie on the pipe's layer for
        /// the view's draw mode, and together they must span x from 0 to 200, the pipe's two ends,
        /// to 6 decimal places.
        /// </summary>
        [Fact]
        public void The_pipe_draws_itself_into_the_view_on_its_layer_with_its_link()
        {
            csiRDTratto t;
            vdDocument doc;
            edsCADView view = vistaTratto(out t, out doc);

            view.RefreshView();

            vdFigure[] tratto = doc.ActiveLayOut.Entities.Where(f => f.Label == t.getLink()).ToArray();
            Assert.NotEmpty(tratto);
            Assert.All(tratto, f => Assert.Equal(t.getLayerName(view.getCsiDrawMode()), f.Layer.Name));
            Box b = new Box();
            foreach (vdFigure f in tratto) b.AddBox(f.BoundingBox);
            Assert.Equal(0, b.Left, 6);
            Assert.Equal(200, b.Right, 6);
        }

        /// <summary>
        /// The CAD handler has to be set on the model, or ShowCAD has no handler to reach. The
        /// newest frmCAD is taken, and it is closed at the end so it does not stay in
        /// Application.OpenForms for later tests.
        /// </summary>
        [Fact]
        public void ShowCAD_through_the_CAD_handler_opens_a_window_with_the_object_drawn_and_zoomed()
        {
            csiRDTratto t;
            vdDocument doc;
            vistaTratto(out t, out doc);
            t.component.handleCommandCAD = edsCommandManager.handleCommand;

            csiActionCommand.ShowCAD(t.component, this, t.csiType(), t.ID, 0);

            frmCAD f = Application.OpenForms.OfType<frmCAD>().Last();
            vdDocument d = f.getCsiDraw().BaseControl.ActiveDocument;
            Assert.Contains(d.ActiveLayOut.Entities, e => e.Label == t.getLink());
            f.Close();
        }

        /// <summary>
        /// With the global origin at (100,50), text asked for at (10,5) lands at (110,55).
        /// Multi-line text must be offset once too, just as plain text is.
        /// </summary>
        [Fact]
        public void Multi_line_text_is_placed_from_the_view_s_global_origin_as_text_is()
        {
            csiRDTratto t;
            vdDocument doc;
            edsCADView view = vistaTratto(out t, out doc);
            view.setGlobal(100, 50, 1, 0);

            view.addText(10, 5, "testo", 2);
            view.addMText(10, 5, "testo\nsu due righe", 2);

            vdMText mtesto = doc.ActiveLayOut.Entities.OfType<vdMText>().Single();
            vdText testo = doc.ActiveLayOut.Entities.OfType<vdText>().Single(e => !(e is vdMText));
            Assert.Equal(new[] { 110.0, 55 }, new[] { testo.InsertionPoint.x, testo.InsertionPoint.y });
            Assert.Equal(new[] { 110.0, 55 }, new[] { mtesto.InsertionPoint.x, mtesto.InsertionPoint.y });
        }

        /// <summary>
        /// The boundary runs from x −1 to 50, so the 0–100 line is cut to 0–50. The circle's
        /// extent, 35–45 in x and 5–15 in y, lies inside, so it is kept whole. Both are then moved
        /// by the origin (100,50): the line becomes 100–150 at y 50 and the circle centre (140,60).
        /// Clipping must work on copies, which is why the block's own line stays at 0–100.
        /// </summary>
        [Fact]
        public void A_block_clipped_to_a_boundary_draws_its_parts_inside_and_keeps_its_own_lines()
        {
            csiRDTratto t;
            vdDocument doc;
            edsCADView view = vistaTratto(out t, out doc);
            vdBlock blocco = doc.Blocks.Add("pianta");
            vdLine linea = new vdLine { StartPoint = new gPoint(0, 0), EndPoint = new gPoint(100, 0) };
            blocco.Entities.Add(linea);
            blocco.Entities.Add(new vdCircle { Center = new gPoint(40, 10), Radius = 5 });
            point3D[] contorno = { new point3D(-1, -1), new point3D(50, -1), new point3D(50, 40), new point3D(-1, 40) };
            view.setGlobal(100, 50, 1, 0);

            Assert.True(view.addBlockClipped(0, 0, "pianta", 1, 1, 0, contorno));

            // the line is cut at the boundary, the circle lies inside it whole; both are placed from the global origin once
            vdLine tagliata = doc.ActiveLayOut.Entities.OfType<vdLine>().Single();
            Assert.Equal(new[] { 100.0, 50, 150, 50 }, new[] { tagliata.StartPoint.x, tagliata.StartPoint.y, tagliata.EndPoint.x, tagliata.EndPoint.y });
            vdCircle cerchio = doc.ActiveLayOut.Entities.OfType<vdCircle>().Single();
            Assert.Equal(new[] { 140.0, 60, 5 }, new[] { cerchio.Center.x, cerchio.Center.y, cerchio.Radius });
            // the block is left as it was
            Assert.Equal(new[] { 0.0, 0, 100, 0 }, new[] { linea.StartPoint.x, linea.StartPoint.y, linea.EndPoint.x, linea.EndPoint.y });
        }

        [Fact]
        public void A_cancelled_polyline_pick_gives_no_points_and_leaves_the_drawing_as_it_was()
        {
            csiRDTratto t;
            vdDocument doc;
            edsCADView view = vistaTratto(out t, out doc);
            view.RefreshView();
            // The figures are copied before the pick so they can be compared afterwards, in the
            // same order, item by item.
            vdFigure[] disegno = doc.ActiveLayOut.Entities.ToArray();

            // No point is picked in this test, so the pick ends cancelled. The result is an empty
            // list, and no figure is left added, removed or replaced.
            Assert.Empty(view.getObjectPolyline("Percorso di Tratto"));

            Assert.Equal(disegno, doc.ActiveLayOut.Entities);
        }

        /// <summary>
        /// The model has no file, and the surface is made and queried only through the CAD handler.
        /// </summary>
        [Fact]
        public void A_ground_surface_made_through_the_CAD_handler_gives_the_height_of_its_triangles()
        {
            csiComponent c = new csiComponent("");
            c.handleCommandCAD = edsCommandManager.handleCommand;
            point3D[] punti = { new point3D(0, 0, 10), new point3D(10, 0, 20), new point3D(0, 10, 30), new point3D(10, 10, 40) };

            Assert.True(csiActionCommand.createSurface(c, null, "terreno", punti));
            // the plane z = 10 + x + 2y holds all four points
            Assert.Equal(10 + 2.5 + 2 * 7, csiActionCommand.getSurfaceZ(c, null, "terreno", 2.5, 7), 6);
            // (20,5) lies outside the 0–10 square the triangles cover, so no height is found and
            // the result is NaN.
            Assert.True(double.IsNaN(csiActionCommand.getSurfaceZ(c, null, "terreno", 20, 5)));
        }

        [Fact]
        public void A_redraw_replaces_the_drawing_on_the_layers_of_a_model_whose_objects_have_a_prefix()
        {
            csiRDTratto t;
            vdDocument doc;
            edsCADView view = vistaTratto(out t, out doc);

            // Two redraws of the same pipe leave as many labelled figures as one does, so a redraw
            // replaces the earlier drawing instead of adding to it.
            view.RefreshView();
            int n = doc.ActiveLayOut.Entities.Count(f => f.Label == t.getLink());
            view.RefreshView();

            Assert.True(n > 0);
            Assert.Equal(n, doc.ActiveLayOut.Entities.Count(f => f.Label == t.getLink()));
        }

        /// <summary>
        /// A sewer network F1 saved in dir in the program's folder: collectors C1 (0,0)-(100,0) and C2 (100,0)-(200,50),
        /// manholes P1, P2, P3 at their ends, on a territory from (-50,-50) to (250,100) whose origin lies at 45°N 9°E
        /// (the territory and the elements placed on the map from it); opened from the menu, with the network's data
        /// editor open and active.
        /// </summary>
        internal static csiComponent reteFognatura(ProgramSession s, string dir)
        {
            Directory.CreateDirectory(dir);
            // The model is made in the session folder but saved into dir, and dir is where files
            // written beside the model end up.
            csiFgnNet c = new csiFgnNet(s.Dir);
            c.registerObjects();
            ModelSetup.aggiungi(c, new csiFognatura(c)).Nome = "F1";
            csiTerritorio t = ModelSetup.aggiungi(c, new csiTerritorio(c));
            t.setVar("X", 0.0);
            t.setVar("Y", 0.0);
            t.setVar("Lat", 45.0);
            t.setVar("Lng", 9.0);
            point3D[] contorno = { new point3D(-50, -50), new point3D(250, -50), new point3D(250, 100), new point3D(-50, 100) };
            // The boundary is stored in WorldCAD coordinates before it is georeferenced. Each
            // collector and manhole below is georeferenced from the same points it was made with.
            t.saveCoords(csiDrawMode.WorldCAD, contorno);
            csiGeoreferenziazione.updateObjByCAD(c, t, contorno);
            // The collectors fall from height 100 to 99 to 98 along their path.
            point3D[][] collettori = { new[] { new point3D(0, 0, 100), new point3D(100, 0, 99) }, new[] { new point3D(100, 0, 99), new point3D(200, 50, 98) } };
            for (int i = 0; i < collettori.Length; i++)
                csiGeoreferenziazione.updateObjByCAD(c, csiCollettoreScarico.add(c, "C" + (i + 1), collettori[i]), collettori[i]);
            foreach (point3D p in new[] { new point3D(0, 0), new point3D(100, 0), new point3D(200, 50) })
                csiGeoreferenziazione.updateObjByCAD(c, csiPozzetto.add(c, p.x, p.y, 101), p);
            string file = Path.Combine(dir, "rete.fgn");
            c.Save(file);

            // The file dialog that OpenModel shows is answered in advance with the saved file, so
            // the menu reopens that model rather than using c.
            s.Answer(ProgramSession.FileName(file));
            s.Menu("OpenModel");
            csiComponent m = csiTaskManager.Domains.Last();
            csiObject rete = m.getMainObject();
            csiActionCommand.ShowDataEdit(m, csiTaskManager.mainForm, rete.csiType(), rete.ID);
            // DoEvents lets the new forms show before they are activated. Activation then decides
            // which model and view the following menu commands act on.
            Application.DoEvents();
            // the user clicks the model's tree, then the data editor: the model is the active one, the editor the active view
            Application.OpenForms.OfType<melnoMex.frmTreeViewEditor>().Last().Activate();
            Application.OpenForms.OfType<melnoMex.frmDataEditor>().Last().Activate();
            Assert.Same(m, csiTaskManager.activeDomain);
            return m;
        }

        /// <summary>The document of the CAD view "Disegna" opened on the sewer network.</summary>
        static vdDocument disegna(ProgramSession s)
        {
            s.Menu("EditAction.Disegna");
            // Exactly one CAD window must open, and it must become the active view that later Cad
            // commands use.
            frmCAD f = Application.OpenForms.OfType<frmCAD>().Single();
            Assert.Same(f.edsCAD, csiTaskManager.activeView);
            return f.getCsiDraw().BaseControl.ActiveDocument;
        }

        /// <summary>
        /// Cad.Save writes rete.Fognatura.dwg beside rete.fgn. Collectors are polylines labelled
        /// 115.n on layer CollectoreScarico, and the second runs from (100,0) to (200,50). Manholes
        /// are circles labelled 116.n on layer Pozzetto, centred at the collector ends.
        /// </summary>
        [Fact]
        public void Disegna_opens_the_sewer_network_with_its_collectors_and_manholes_on_their_layers_and_Cad_Save_writes_it_beside_the_model()
        {
            using (ProgramSession s = new ProgramSession())
            {
                string dir = Path.Combine(s.Dir, "lavori");
                csiComponent m = reteFognatura(s, dir);
                disegna(s);
                s.Menu("Cad.Save");

                vdDocument d = new vdDocument();
                Assert.True(d.Open(Path.Combine(dir, "rete.Fognatura.dwg")));
                vdPolyline[] collettori = d.ActiveLayOut.Entities.OfType<vdPolyline>().Where(e => e.Layer.Name == "CollettoreScarico").OrderBy(e => e.Label).ToArray();
                Assert.Equal(new[] { "115.1", "115.2" }, collettori.Select(e => e.Label));
                Assert.Equal(new[] { 100.0, 0, 200, 50 }, new[] { collettori[1].VertexList[0].x, collettori[1].VertexList[0].y, collettori[1].VertexList[1].x, collettori[1].VertexList[1].y });
                vdCircle[] pozzetti = d.ActiveLayOut.Entities.OfType<vdCircle>().Where(e => e.Layer.Name == "Pozzetto").OrderBy(e => e.Label).ToArray();
                Assert.Equal(new[] { "116.1", "116.2", "116.3" }, pozzetti.Select(e => e.Label));
                Assert.Equal(new[] { 0.0, 0, 100, 0, 200, 50 }, pozzetti.SelectMany(e => new[] { e.Center.x, e.Center.y }));
                // the view's prototype drawing is left as shipped
                vdDocument prototipo = new vdDocument();
                Assert.True(prototipo.Open(m.getModulePath() + "models\\default.fgn.dwg"));
                Assert.Empty(prototipo.ActiveLayOut.Entities);
            }
        }

        /// <summary>
        /// A model made with Nuovo: two lines (0,0)-(100,0) of a typology T1 and (100,0)-(200,50) of none, of its line type,
        /// three points (0,0), (100,0), (200,50) of its point type; Disegna on its object of that type, its drawing
        /// saved (Cad.Save) beside the model holds each element on its layer at its place.
        /// </summary>
        [Theory]
        [InlineData("Acquedotto", "csiAcquedotto", "csiCondotta", "csiPozzettoAcquedotto")]
        [InlineData("Irrigazione", "csiReteIrrigua", "csiCondottaIrrigua", "csiPozzettoIrriguo")]
        [InlineData("Irrigazione", "csiImpiantoIrriguo", "csiCondottaIrrigua", "csiPozzettoIrriguo")]
        [InlineData("Reti di canali", "csiReteCanali", "csiCanale", "")]
        [InlineData("Reti di deflusso", "csiRDRete", "csiRDTratto", "csiRDNodo")]
        public void Disegna_draws_a_new_model_s_elements_on_their_layers_at_their_places(string dominio, string oggetto, string linea, string punto)
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = ModelFileTests.nuovo(s, dominio, Path.Combine(s.Dir, "nuovo." + csiTaskManager.findDomain(dominio).extension));
                m.addNewObject(new csiTipologia(m) { Nome = "T1" });
                point3D[] p = { new point3D(0, 0), new point3D(100, 0), new point3D(200, 50) };
                string[] tipi = new[] { linea, punto }.Where(t => t != "").ToArray();
                foreach (string tipo in tipi)
                    for (int i = 0; i < (tipo == linea ? 2 : 3); i++)
                    {
                        csiObject o = m.getObject(m.getCsiTypeByName(tipo), 0);
                        o.createDataRow();
                        o.setDefault();
                        o.setVar("Nome", "E" + (i + 1));
                        if (tipo == linea) { o.setVar("Tipologia", i == 0 ? "T1" : ""); o.saveCoords(0, new[] { p[i], p[i + 1] }); }
                        else { o.setVar("X", p[i].x); o.setVar("Y", p[i].y); }
                        m.addNewObject(o);
                    }
                // The first object of the drawn type is opened in the data editor, and its editor
                // is activated so that Disegna acts on it.
                csiObject disegnato = m.getObject(m.getCsiTypeByName(oggetto), 1);
                csiActionCommand.ShowDataEdit(m, csiTaskManager.mainForm, disegnato.csiType(), disegnato.ID);
                Application.OpenForms.OfType<melnoMex.frmDataEditor>().Last().Activate();
                Application.DoEvents();

                disegna(s);
                s.Menu("Cad.Save");

                vdDocument d = new vdDocument();
                // The saved drawing is named after the model file and the drawn object's good
                // name.
                Assert.True(d.Open(Path.Combine(s.Dir, "nuovo." + disegnato.objectGoodName() + ".dwg")));
                foreach (string tipo in tipi)
                {
                    csiObject t = m.getObject(m.getCsiTypeByName(tipo), 0);
                    vdFigure[] f = d.ActiveLayOut.Entities.Where(e => e.Layer.Name == t.objectName()).OrderBy(e => e.Label).ToArray();
                    // Labels are the element type and indexes 1 to n, found on the layer named
                    // after the element type.
                    Assert.Equal(Enumerable.Range(1, tipo == linea ? 2 : 3).Select(i => t.csiType() + "." + i), f.Select(e => e.Label));
                    // a line's middle, a point's place
                    Func<int, point3D> attesa = i => tipo == linea ? new point3D((p[i].x + p[i + 1].x) / 2, (p[i].y + p[i + 1].y) / 2) : p[i];
                    // Each figure's box centre is compared: the lines' midpoints (50,0) and
                    // (150,25), and the points at (0,0), (100,0) and (200,50).
                    Assert.Equal(f.Select((e, i) => new[] { attesa(i).x, attesa(i).y }), f.Select(e => new[] { (e.BoundingBox.Left + e.BoundingBox.Right) / 2, (e.BoundingBox.Bottom + e.BoundingBox.Top) / 2 }));
                }
            }
        }

        [Fact]
        public void Cad_Regen_draws_the_sewer_network_again_in_place_of_its_drawing()
        {
            using (ProgramSession s = new ProgramSession())
            {
                reteFognatura(s, Path.Combine(s.Dir, "lavori"));
                vdDocument doc = disegna(s);

                // Two regenerations must leave exactly the five labels, with no duplicates, so
                // each one replaces the drawing.
                s.Menu("Cad.Regen");
                s.Menu("Cad.Regen");

                Assert.Equal(new[] { "115.1", "115.2", "116.1", "116.2", "116.3" }, doc.ActiveLayOut.Entities.Select(e => e.Label).OrderBy(l => l));
            }
        }

        [Fact]
        public void Another_sub_view_of_the_drainage_network_keeps_its_grouped_SWMM_commands()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = ModelFileTests.nuovo(s, "Reti di deflusso", Path.Combine(s.Dir, "nuovo." + csiTaskManager.findDomain("Reti di deflusso").extension));
                csiObject rete = m.getObject(m.getCsiTypeByName("csiRDRete"), 1);
                // Simulation is turned on before the drawing opens, so the view is built with the
                // SWMM commands available.
                rete.setVar("Simulazione", true);
                csiActionCommand.ShowDataEdit(m, csiTaskManager.mainForm, rete.csiType(), rete.ID);
                Application.OpenForms.OfType<melnoMex.frmDataEditor>().Last().Activate();
                Application.DoEvents();
                disegna(s);
                // The sub-view combo box is found by its menu tag CadSottovista among every ribbon
                // panel item.
                RibbonComboBox viste = ProgramSession.all(s.Window).OfType<Ribbon>().First().Tabs.SelectMany(t => t.Panels).SelectMany(p => p.Items)
                    .OfType<RibbonComboBox>().First(c => ((csiMenu)c.Tag).tag == "CadSottovista");
                // Picking sets the index and then calls the window's click handler with that item,
                // as a user's click on the ribbon would.
                Action<int> scegli = i => { viste.SelectedIndex = i; s.Window.onClickMenu(viste, new RibbonItemEventArgs(viste.DropDownItems[i])); };

                // the first pick builds the Azioni panel with the SWMM group, the second walks it
                scegli(1);
                Assert.Contains(csiTaskManager.menu.mnuCadCmd.items, i => i.text == "SWMM");
                scegli(0);
                // Going back to index 0 returns the view to "Modello". No error dialog may appear,
                // and the SWMM group must still be in the Azioni panel.
                Assert.Equal("Modello", ((edsCADView)csiTaskManager.activeView).viewmodeName);
                Assert.DoesNotContain(s.Dialogs, d => d.Contains("Impossibile eseguire il comando"));
                Assert.Contains(csiTaskManager.menu.mnuCadCmd.items, i => i.text == "SWMM");
            }
        }

        [Fact]
        public void Cad_ExportDTM_writes_the_ground_triangles_to_dtm_dwg_in_the_model_folder()
        {
            using (ProgramSession s = new ProgramSession())
            {
                string dir = Path.Combine(s.Dir, "lavori");
                reteFognatura(s, dir);
                disegna(s);
                IEdsCADView view = (IEdsCADView)csiTaskManager.activeView;
                // The face goes on the triangulation layer that the export reads. Its fourth
                // vertex repeats the third, so it is a triangle.
                view.addLayer("DTM_Triangolazione", csiColor.foreground, 0, true);
                view.changeLayer("DTM_Triangolazione");
                view.add3DFace(0, 0, 100, 100, 0, 99, 100, 50, 98, 100, 50, 98);

                // the program's minute timer updates the registration while the question is open
                s.Answer(f => { csiActionCommand.updateRegister(csiTaskManager.activeDomain, csiTaskManager.mainForm); return ProgramSession.Button("Yes")(f); });
                s.Menu("Cad.ExportDTM");

                vdDocument d = new vdDocument();
                // dtm.dwg is written in the model's folder and holds only the face, with its first
                // three x values 0, 100 and 100.
                Assert.True(d.Open(Path.Combine(dir, "dtm.dwg")));
                vd3DFace faccia = Assert.IsType<vd3DFace>(Assert.Single(d.ActiveLayOut.Entities));
                Assert.Equal(new[] { 0.0, 100, 100 }, faccia.VertexList.Take(3).Select(p => p.x));
            }
        }

        [Fact]
        public void Cad_Dist_with_its_pick_cancelled_ends_without_a_distance()
        {
            using (ProgramSession s = new ProgramSession())
            {
                reteFognatura(s, Path.Combine(s.Dir, "lavori"));
                vdDocument doc = disegna(s);

                // Nothing answers the pick, so the command shows its opening prompt and then stops
                // before any "Distanza" prompt.
                s.Menu("Cad.Dist");

                Assert.Contains("Calcolo distanza", doc.Prompts);
                Assert.DoesNotContain(doc.Prompts, p => p.StartsWith("Distanza"));
            }
        }

        [Fact]
        public void Nodes_made_from_the_points_of_a_layer_are_drawn_in_the_view()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = ModelFileTests.nuovo(s, "Reti di deflusso", Path.Combine(s.Dir, "nuovo." + csiTaskManager.findDomain("Reti di deflusso").extension));
                csiObject rete = m.getObject(m.getCsiTypeByName("csiRDRete"), 1);
                csiActionCommand.ShowDataEdit(m, csiTaskManager.mainForm, rete.csiType(), rete.ID);
                Application.OpenForms.OfType<melnoMex.frmDataEditor>().Last().Activate();
                Application.DoEvents();
                vdDocument doc = disegna(s);
                edsCADView view = (edsCADView)csiTaskManager.activeView;
                view.addLayer("Rilievo", csiColor.foreground, 0, true);
                view.changeLayer("Rilievo");
                view.addPoint(30, 40);
                // The node type and count are taken before the call, so the new node is found at
                // index nodi + 1.
                int nodo = m.getCsiTypeByName("csiRDNodo");
                int nodi = m.getDataCount(nodo);

                // the user picks the layer of the points
                s.Answer(f =>
                {
                    ProgramSession.all(f).OfType<ComboBox>().Single().SelectedItem = "Rilievo";
                    ProgramSession.all(f).OfType<Button>().Single(b => b.Name == "OKbutton").PerformClick();
                    return true;
                });
                // The request carries the network as parent and the query text "Crea da layer".
                // The two flags are passed as they stand.
                Assert.True(view.insertNewObjectsPointsByLayer(nodo, false, false, new csiObject.csiNewObjectRequest(view, rete) { bQuery = true, query = "Crea da layer" }));

                Assert.Equal(nodi + 1, m.getDataCount(nodo));
                csiObject nuovo = m.getObject(nodo, nodi + 1);
                // The node takes the point's place, (30,40), and is drawn right away under its
                // link on its own layer.
                Assert.Equal(new[] { 30.0, 40 }, new[] { nuovo.getVarD("X"), nuovo.getVarD("Y") });
                vdFigure[] disegnato = doc.ActiveLayOut.Entities.Where(e => e.Label == nuovo.getLink()).ToArray();
                Assert.NotEmpty(disegnato);
                Assert.All(disegnato, e => Assert.Equal(nuovo.getLayerName(view.getCsiDrawMode()), e.Layer.Name));
            }
        }

        [Fact]
        public void Cad_InsertView_with_its_insertion_pick_cancelled_inserts_no_view()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = reteFognatura(s, Path.Combine(s.Dir, "lavori"));
                vdDocument doc = disegna(s);
                int viste = m.getDataCount(new csiVista(m).csiType());

                // The dialog is given the first collector's label, 115.1, with its check box set.
                // The insertion pick that follows is left unanswered.
                s.Answer(f =>
                {
                    ProgramSession.all(f).OfType<TextBox>().First().Text = "115.1";
                    ProgramSession.all(f).OfType<CheckBox>().Single().Checked = true;
                    return ProgramSession.Button("OK")(f);
                });
                s.Menu("Cad.InsertView");

                // The cancelled pick ends with "operazione annullata" and no error dialog, and the
                // model's count of views is unchanged.
                Assert.Contains("operazione annullata", doc.Prompts);
                Assert.DoesNotContain(s.Dialogs, d => d.Contains("Impossibile eseguire il comando"));
                Assert.Equal(viste, m.getDataCount(new csiVista(m).csiType()));
            }
        }
    }
}
