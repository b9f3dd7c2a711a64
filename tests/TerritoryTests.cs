/*
 * Checks the territory model: elevation from survey points, inhabitant counts from zones in a
 * model the program opens, and conversion between model and latitude/longitude coordinates about
 * the territory's reference point. It also covers naming and reuse of survey points and the circle
 * through three points. Most tests build a bare csiComponent by hand; the inhabitants test saves a
 * model and reopens it through the program's menu.
 */
using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class TerritoryTests
    {
        [Fact]
        public void Territory_elevation_is_the_point_height_or_the_inverse_square_distance_mean()
        {
            csiComponent c = new csiComponent("");
            csiTerritorio t = new csiTerritorio(c);
            t.createDataRow();
            c.addNewObject(t);
            // The points table gets X, Y and Z columns by hand, then two points: (0,0,10) and
            // (10,0,20).
            System.Data.DataTable pt = c.getDataTable(523);
            pt.Columns.Add("X", typeof(double)); pt.Columns.Add("Y", typeof(double)); pt.Columns.Add("Z", typeof(double));
            foreach (double[] v in new[] { new[] { 0.0, 0, 10 }, new[] { 10.0, 0, 20 } })
            {
                System.Data.DataRow r = pt.NewRow();
                r["X"] = v[0]; r["Y"] = v[1]; r["Z"] = v[2];
                pt.Rows.Add(r);
            }
            Assert.Equal(10, t.getZ(0, 0, uSdM.m, true), 9);
            // (5,0) is 5 from each point, so the inverse-square weights are equal and the mean is
            // (10 + 20) / 2 = 15.
            Assert.Equal(15, t.getZ(5, 0, uSdM.m, true), 9);
            // With the flag false no mean is taken. At (1,0) the weights 1 and 1/81 would give
            // about 10.12 m, yet the expected result is 10 m, read in centimetres as 1000.
            Assert.Equal(1000, t.getZ(1, 0, uSdM.cm, false), 9);
        }

        [Fact]
        public void A_territory_model_opened_by_the_program_counts_the_inhabitants_of_an_area_from_its_zones()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiTerrainMod m = new csiTerrainMod(s.Dir) { FileName = Path.Combine(s.Dir, "area.terrain") };
                m.registerObjects();
                m.onLoad(true);
                csiZonaTerritorio z = new csiZonaTerritorio(m);
                z.createDataRow();
                z.saveCoords(0, new[] { new point3D(0, 0), new point3D(1000, 0), new point3D(1000, 1000), new point3D(0, 1000) });
                z.setVar("Densità", 2000.0);
                m.addNewObject(z);
                // The model is saved and then opened through the menu, answering the file dialog,
                // so the assertions run on the domain the program loaded.
                m.Save();
                s.Answer(ProgramSession.FileName(m.FileName));
                s.Menu("OpenModel");

                csiTerrainMod c = (csiTerrainMod)csiTaskManager.activeDomain;
                // 2000 ab/kmq on the half square km the area shares with the zone
                point3D[] area = { new point3D(0, 0), new point3D(500, 0), new point3D(500, 1000), new point3D(0, 1000) };
                Assert.Equal(1000, ((csiTerritorio)c.getMainObject()).getNumAbitanti(area), 6);
            }
        }

        class Punto : csiObject
        {
            public Punto(csiComponent component) : base(component, 0) { }
            public override int csiType() { return 9101; }
        }

        [Fact]
        public void Map_and_model_coordinates_follow_the_territory_reference_point()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiTerritorio(c));
            Punto p = new Punto(c);
            p.createDataRow();
            // With no territory object there is no reference point, so georeferencing is refused
            // and latitude/longitude stay 0.
            csiGeoreferenziazione.updateObjByCAD(c, p, new point3D(100, 0, 0));
            Assert.False(csiGeoreferenziazione.canGeoreference(c));
            Assert.Equal(0, p.getX(csiDrawMode.LatLng));

            csiTerritorio t = new csiTerritorio(c);
            t.createDataRow();
            t.setVar("X", 1000.0); t.setVar("Y", 2000.0); t.setVar("Lat", 45.0); t.setVar("Lng", 9.0);
            c.addNewObject(t);
            Assert.True(csiGeoreferenziazione.canGeoreference(c));
            // 111319.49 m is one degree of arc on the WGS84 equatorial radius (2π × 6378137 /
            // 360). This point therefore lies one degree north of the reference at 45°, that is at
            // 46°.
            csiGeoreferenziazione.updateObjByCAD(c, p, new point3D(1000, 2000 + 111319.49, 0));
            Assert.Equal(46.0, p.getY(csiDrawMode.LatLng), 5);
            Assert.Equal(9.0, p.getX(csiDrawMode.LatLng), 9);
            csiGeoreferenziazione.updateObjByGIS(c, p, new point3D(10.0, 45.0, 0));
            // One degree east at 45° latitude is 111319.49 × cos 45° ≈ 78714.8 m, so X ≈ 79714.8.
            // The latitude equals the reference's, so Y stays 2000.
            Assert.Equal(1000 + 111319.49 * Math.Cos(Math.PI / 4), p.getX(0), 1);
            Assert.Equal(2000, p.getY(0), 6);
        }

        [Fact]
        public void Survey_points_reuse_a_near_point_and_otherwise_get_the_next_free_name()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiPuntoTopografico(c));
            csiPuntoTopografico a = csiPuntoTopografico.add(c, "", new point3D(10, 20, 5));
            Assert.Equal("P1", a.Nome);
            // A point at the same X and Y, differing only in Z, is taken as the existing P1
            // whatever name is asked for, and nothing is added.
            Assert.Equal("P1", csiPuntoTopografico.add(c, "Q", new point3D(10, 20, 7)).Nome);
            Assert.Equal(1, c.getDataCount((int)csiOT.PuntoTopografico));
            csiPuntoTopografico.bCheckNear = false;
            // With the near check off a new point is made. The requested name P1 is taken, so it
            // gets the next free one, P2. The static flag is restored at once.
            csiPuntoTopografico b = csiPuntoTopografico.add(c, "P1", new point3D(10, 20, 7));
            csiPuntoTopografico.bCheckNear = true;
            Assert.Equal("P2", b.Nome);
            Assert.Equal(7, b.getZ(0));
            // (10.3, 20.4) is exactly 0.5 from P1, since √(0.09 + 0.16) = 0.5, so a tolerance of
            // 0.5 finds it and 0.49 does not.
            Assert.Equal("P1", csiPuntoTopografico.find(c, new point3D(10.3, 20.4), 0.5).Nome);
            Assert.Null(csiPuntoTopografico.find(c, new point3D(10.3, 20.4), 0.49));
        }

        [Fact]
        public void Circle_through_three_points_is_recalculated_when_a_vertex_changes()
        {
            csiComponent c = new csiComponent("");
            csiCalcCerchio k = new csiCalcCerchio(c);
            k.createDataRow();
            k.EstA = 0; k.NordA = 0; k.EstB = 6; k.NordB = 0; k.EstC = 0; k.NordC = 8;
            // A, B and C make a right angle at A, so the centre is the middle of BC, (3, 4), and
            // the radius is half of BC's 10, that is 5.
            k.recalc("EstC");
            Assert.Equal(3, k.EstCentro, 9);
            Assert.Equal(4, k.NordCentro, 9);
            Assert.Equal(5, k.RaggioCentro, 9);

            // Three points on a line have no circle: the last centre and radius stay.
            k.EstC = 12; k.NordC = 0;
            k.recalc("EstC");
            Assert.Equal(3, k.EstCentro, 9);
            Assert.Equal(5, k.RaggioCentro, 9);
        }
    }
}
