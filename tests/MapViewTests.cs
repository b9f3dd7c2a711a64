/*
 * Builds the network from CadTests.reteFognatura inside a ProgramSession, opens it on the map
 * through the session's menu, and checks that each drawn figure sits at its object's
 * latitude/longitude coordinates. It then runs the zoom and regenerate menu commands and reads the
 * view's bounding box and figure list to see their effect. The session is disposed when the using
 * block ends.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melnoMexGIS;
using selbeZa;
using Xunit;

namespace tests
{
    public class MapViewTests
    {
        [Fact]
        public void Mappa_opens_the_network_at_its_map_coordinates_and_Map_ZoomC_and_Map_Regen_act_on_it()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiComponent m = CadTests.reteFognatura(s, Path.Combine(s.Dir, "lavori"));

                s.Menu("EditAction.Mappa");

                // Single fails if any other map form is open, so the form found is the one the
                // menu just opened.
                frmMAP map = Application.OpenForms.OfType<frmMAP>().Single();
                Assert.Same(map, csiTaskManager.activeView);
                Assert.Contains(ProgramSession.all(map).OfType<Label>(), l => l.Text.Contains("nessun server di mappe raggiungibile"));
                // c2 is matched vertex by vertex with the figure that carries its link, while p3's
                // figure must hold exactly one point.
                csiObject c2 = m.getObject(115, 2), p3 = m.getObject(116, 3);
                Assert.Equal(c2.loadCoords(csiDrawMode.LatLng).Select(p => new[] { p.x, p.y }), map.figures.Single(f => f.link == c2.getLink()).points.Select(p => new[] { p.x, p.y }));
                point2D pozzetto = map.figures.Single(f => f.link == p3.getLink()).points.Single();
                Assert.Equal(new[] { p3.getX(csiDrawMode.LatLng), p3.getY(csiDrawMode.LatLng) }, new[] { pozzetto.x, pozzetto.y });

                // Zoom territorio: the territory's corners come into view
                point3D[] territorio = m.getTerritorio().loadCoords(csiDrawMode.LatLng);
                point3D a = territorio[0], b = territorio[2];
                double[] box = map.getBoundingBox(false);
                // The box is read as min x, min y, max x, max y, as the assertion after the zoom
                // uses it, so before zooming the territory's first corner is not inside it.
                Assert.False(box[0] <= a.x && box[1] <= a.y);
                s.Menu("Map.ZoomC");
                box = map.getBoundingBox(false);
                Assert.True(box[0] <= a.x && box[1] <= a.y && box[2] >= b.x && box[3] >= b.y);

                // Rigenera: the manhole moved is drawn again where it is now, once
                int n = map.figures.Count;
                // Moving p3 to (220, 80, 0) in CAD coordinates changes its lat/lng, which Regen
                // has to pick up.
                csiGeoreferenziazione.updateObjByCAD(m, p3, new point3D(220, 80, 0));
                s.Menu("Map.Regen");
                pozzetto = map.figures.Single(f => f.link == p3.getLink()).points.Single();
                Assert.Equal(new[] { p3.getX(csiDrawMode.LatLng), p3.getY(csiDrawMode.LatLng) }, new[] { pozzetto.x, pozzetto.y });
                Assert.Equal(n, map.figures.Count);
            }
        }
    }
}
