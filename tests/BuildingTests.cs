/*
 * Tests building-design objects on in-memory models: a hip roof and sloped screeds generated over
 * a floor outline, a screed turning toward the outlet it drains into, a dwelling unit's surfaces,
 * and a compartment's fire load. The shoelace helper measures generated polygons on its own terms
 * rather than through the program's own area code.
 */
using System;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class BuildingTests
    {
        /// <summary>
        /// Shoelace formula over the closed ring, with the last point joined back to the first. The
        /// absolute value makes the winding direction irrelevant. A unit square gives a sum of 2,
        /// so an area of 1.
        /// </summary>
        static double area(point3D[] p)
        {
            double a = 0;
            for (int i = 0; i < p.Length; i++) a += p[i].x * p[(i + 1) % p.Length].y - p[(i + 1) % p.Length].x * p[i].y;
            return Math.Abs(a) / 2;
        }

        [Fact]
        public void A_hip_roof_over_a_floor_is_four_pitches_meeting_on_the_ridge()
        {
            csiComponent cmp = new csiComponent("");
            cmp.registerObject(new csiMassettoPendenza(cmp));
            csiPiano p = new csiPiano(cmp);
            p.createDataRow();
            p.setVar("Nome", "P1");
            point3D[] rect = { new point3D(0, 0), new point3D(10, 0), new point3D(10, 6), new point3D(0, 6) };

            // The second number is the pitch slope, asserted as "pendenza" below. The other two
            // numbers are passed as they stand.
            var falde = csiProgettoCopertura.generaTetto4Falde(cmp, p, rect, 30, 0.2, 6);
            Assert.Equal(4, falde.Count);
            // In plan, the four pitches together cover the 10 × 6 = 60 m² outline with no gap or
            // overlap.
            Assert.Equal(60, falde.ConvertAll(f => area(f.loadCoords(0))).Sum(), 9);
            Assert.Equal(9, area(falde[2].loadCoords(0)), 9);                 // end triangle: 6 x 3 / 2
            // Each pitch records the floor it was generated for.
            Assert.Equal("P1", falde[0].getVarS("Piano"));
            Assert.Equal(30, falde[0].getVarD("pendenza"));

            Assert.Equal(6, csiProgettoCopertura.generaMassetti(cmp, p, rect, 3, 2).Count);
            // 4 pitches plus 6 screeds make 10. The pitches are therefore stored as type 7018, the
            // screed type, too.
            Assert.Equal(10, cmp.getDataCount(7018));
        }

        /// <summary>
        /// A minimal plant element: its point is its X and Y fields, it has no neighbours, and it
        /// returns 0 for every property. Its type 7019 keeps it apart from the screeds' 7018, so
        /// the link name "Pozzetto.P1" resolves to it alone.
        /// </summary>
        class Pozzetto : csiProduct, ICsiElementoImpianto
        {
            public Pozzetto(csiComponent c) : base(c) { }
            public Pozzetto(csiComponent c, int index) : base(c, index) { }
            public override string objectName() { return "Pozzetto"; }
            public override int csiType() { return 7019; }
            public int getObjID() { return ID; }
            public double getImpiantoProperty(string name, int dir, ICsiElementoImpianto end) { return 0; }
            public point3D getImpiantoPoint(int drawmode) { return new point3D(getVarD("X"), getVarD("Y")); }
            public ICsiElementoImpianto getImpiantoNext() { return null; }
            public ICsiElementoImpianto getImpiantoPrevious() { return null; }
            public string getNomePiano() { return ""; }
        }

        [Fact]
        public void A_sloped_screed_turns_toward_the_outlet_named_by_its_link_name()
        {
            // 2 x 2 m screed (centroid 1,1) draining into the manhole at (1,3): straight up, 90°.
            csiComponent c = new csiComponent("");
            c.registerObject(new Pozzetto(c));
            c.registerObject(new csiMassettoPendenza(c));
            Pozzetto p = new Pozzetto(c);
            p.createDataRow();
            p.setVar("Nome", "P1"); p.setVar("X", 1.0); p.setVar("Y", 3.0);
            c.addNewObject(p);
            csiMassettoPendenza m = new csiMassettoPendenza(c);
            m.createDataRow();
            m.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(2, 0, 0), new point3D(2, 2, 0), new point3D(0, 2, 0) });
            m.setVar("Recapito", "Pozzetto.P1");
            c.addNewObject(m);

            // The screed is read back from the model so that the action runs on the stored object.
            m = (csiMassettoPendenza)c.getObject(7018, 1);
            Assert.True(m.ExecuteAction(this, 99, 0, 0, "Recapito"));
            Assert.Equal(90, m.getRotZ(), 9);
        }

        /// <summary>
        /// Corners run counter-clockwise from the origin, so a room of x by y has an area of x·y.
        /// </summary>
        static point3D[] rettangolo(double x, double y)
        {
            return new[] { new point3D(0, 0), new point3D(x, 0), new point3D(x, y), new point3D(0, y) };
        }

        [Fact]
        public void A_dwelling_unit_s_commercial_surface_counts_its_rooms_walls_balconies_and_cellars()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiUnitaImmobiliare(c));
            c.registerObject(new csiVano(c));
            csiUnitaImmobiliare u = (csiUnitaImmobiliare)c.getObject(406, 0);
            u.createDataRow();
            u.Nome = "U1";
            c.addNewObject(u);
            // The room areas are 20, 14 and 6 m² of living space, 30 of balcony, 8 of cellar, and
            // 100 m² in unit U2, which must be left out of U1's figures.
            csiVano.add(c, "", "P1", rettangolo(5, 4), "Soggiorno", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(3.5, 4), "Camera", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(3, 2), "Bagno", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(10, 3), "Balcone", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(4, 2), "Cantina", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(10, 10), "Soggiorno", "", "U2");
            // The walls come from this gross figure less the unit's rooms: 45 − (20 + 14 + 6) = 5.
            u.SupUtileLorda = 45;

            // Main surface: living room 20 + bedroom 14 = 34. The bathroom is counted separately.
            Assert.Equal(34, u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Principale), 6);
            Assert.Equal(5, u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Muri), 6);
            // 34 + 6 + 5 walls + 30% of 25 m² and 10% of 5 m² of balcony + 25% of 8 m² of cellar
            Assert.Equal(55, u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Commerciale), 6);
            // the wizard clears the unit's rooms by the name they are filed under
            Assert.Equal(5, c.removeObjects(407, "Unita", "U1"));
        }

        [Fact]
        public void A_compartment_fire_load_sums_its_materials_and_takes_the_DM2007_factors()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiMaterialeAntincendio(c));
            c.registerObject(new csiCompartimentoAntincendio(c));
            csiMaterialeAntincendio m = new csiMaterialeAntincendio(c);
            m.createDataRow();
            m.Compartimento = "C1";
            m.setVar("Qta", 3000.0);
            m.PCI = 17.5;
            c.addNewObject(m);
            csiCompartimentoAntincendio k = new csiCompartimentoAntincendio(c);
            k.createDataRow();
            k.Nome = "C1";
            k.Superficie = 200;
            k.ClasseRischio = "II";
            k.S7 = true;
            c.addNewObject(k);

            // The loads are computed only when recalc runs, so Qf and Qfd are read after it.
            k.recalc("");
            // The material in compartment C1 gives 3000 × 17.5 = 52500, spread over 200 m²: 262.5.
            Assert.Equal(262.5, k.getVarD("Qf"), 6);
            // The design load is 262.5 × 0.85 = 223.125, where 0.85 is the product of the factors
            // chosen by the area, the risk class II and S7.
            Assert.Equal(223.125, k.getVarD("Qfd"), 6);
            Assert.Equal(20, k.getClasseResistenza());
        }
    }
}
