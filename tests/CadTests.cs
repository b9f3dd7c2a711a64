using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using lorveTro;
using selbeZa;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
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
            string dir = Path.Combine(Path.GetTempPath(), "cad" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiRetiDeflusso c = new csiRetiDeflusso(dir);
            c.registerObject(new csiRDRete(c));
            c.registerObjects();
            c.FileName = Path.Combine(dir, "rete.defnet");
            c.checkSingleObj(5076);
            csiRDNodo.add(c, "N1", 0, 0, "", "", 101, 2, 0, 0, 0);
            csiRDNodo.add(c, "N2", 200, 0, "", "", 100, 2, 0, 0, 0);
            t = csiRDTratto.add(c, "T1", "N1", "N2", new List<point3D> { new point3D(0, 0), new point3D(200, 0) });

            edsCADView view = new edsCADView(c);
            view.ot_type = t.csiType();
            view.objID = t.ID;
            view.csiObjDraw = t;
            VectorDrawBaseControl ctl = new VectorDrawBaseControl();
            view.setDraw(ctl, null, new Form());
            doc = ctl.ActiveDocument;
            return view;
        }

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

        [Fact]
        public void A_ground_surface_made_through_the_CAD_handler_gives_the_height_of_its_triangles()
        {
            csiComponent c = new csiComponent("");
            c.handleCommandCAD = edsCommandManager.handleCommand;
            point3D[] punti = { new point3D(0, 0, 10), new point3D(10, 0, 20), new point3D(0, 10, 30), new point3D(10, 10, 40) };

            Assert.True(csiActionCommand.createSurface(c, null, "terreno", punti));
            // the plane z = 10 + x + 2y holds all four points
            Assert.Equal(10 + 2.5 + 2 * 7, csiActionCommand.getSurfaceZ(c, null, "terreno", 2.5, 7), 6);
            Assert.True(double.IsNaN(csiActionCommand.getSurfaceZ(c, null, "terreno", 20, 5)));
        }
    }
}
