/*
 * Checks slab fields of the building models. It covers a masonry field's own weight derived from
 * its typology, a field's inclination from its corners, and steel-beam spans whose section sizes,
 * load analysis and cross-section drawing come from the typology the span names. The helper
 * campataAcciaio sets up the steel model and typology shared by the last three tests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using lorveTro;
using selbeZa;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using Xunit;

namespace tests
{
    public class SlabFieldTests
    {
        [Fact]
        public void A_masonry_building_s_slab_field_weighs_its_typology_s_unit_weight_over_its_thickness()
        {
            csiEdiMod c = new csiEdiMod("");
            c.FileName = "casa.edimur";
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            csiTipologia t = new csiTipologia(c) { Nome = "LC16+4" };
            t.setVar("Forma3D", "Parallelepipedo");
            // Own weight G1 = ps × Altezza = 14 × 0.20 = 2.8, the value asserted right after the
            // typology is assigned.
            t.setVar("Altezza", 0.20);
            t.setVar("ps", 14.0);
            c.addNewObject(t);
            // a new slab field of the model, as its insert editor makes it: of the class the model registers for the type
            csiCampoSolaio f = ModelSetup.aggiungi(c, (csiCampoSolaio)c.getObject((int)selbeZa.c._ot_CampoSolaio));
            f.Tipologia = "LC16+4";

            Assert.Equal(2.8, f.G1, 9);
            // G1 is overwritten by hand so the command can be seen to restore it from the
            // typology.
            f.G1 = 1;
            ModelSetup.esegui(f, "Calcola peso proprio");
            Assert.Equal(2.8, f.getVarD("G1"), 9);
        }

        // a steel-beam slab model and a steel span of the typology (its sizes in metres, its parameters by name); no typology when the name is empty
        static csiCampoSolaioAcciaio campataAcciaio(csiEdiMod c, string tipologia, double larghezza, params string[] parametri)
        {
            c.FileName = "solaio.solacc";
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            c.registerObject(new csiCampoSolaioAcciaio(c));
            c.registerObject(new csiCaricoElementare(c));
            // With an empty name no typology is stored, so the span's Tipologia refers to nothing.
            if (tipologia != "")
            {
                csiTipologia t = new csiTipologia(c) { Nome = tipologia };
                t.setVar("Forma2D", "Rettangolare");
                t.setVar("Larghezza", larghezza);
                t.setVar("Forma3D", "Parallelepipedo");
                t.setVar("Altezza", larghezza);
                // Parameters are kept as one string of name=value pairs joined by semicolons.
                t.Parametri = string.Join(";", parametri);
                c.addNewObject(t);
            }
            csiCampoSolaioAcciaio s = csiCampoSolaioAcciaio.add(c);
            s.Tipologia = tipologia;
            return s;
        }

        [Fact]
        public void A_slab_field_s_inclination_along_X_is_the_slope_of_its_first_side()
        {
            csiEdiMod c = new csiEdiMod("");
            c.FileName = "casa.edimur";
            c.registerObjects();
            csiCampoSolaio f = new csiCampoSolaio(c);
            f.createDataRow();
            // The first side runs from (0,0,0) to (4,0,1), a rise of 1 over a run of 4, so the
            // expected angle is atan2(1, 4) ≈ 14.04 degrees.
            f.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(4, 0, 1), new point3D(4, 3, 1), new point3D(0, 3, 0) });
            c.addNewObject(f);

            Assert.Equal(Math.Atan2(1, 4) * 180 / Math.PI, f.getInclinazione(0), 9);
        }

        [Fact]
        public void A_steel_span_with_no_typology_has_no_section_sizes()
        {
            csiCampoSolaioAcciaio s = campataAcciaio(new csiEdiMod(""), "", 0);

            Assert.Null(s.getDimCalcSezione());
            Assert.Null(s.getDimDrawSezione());
        }

        [Fact]
        public void A_steel_span_s_load_analysis_lists_the_lightweight_concrete_over_its_blocks_up_to_the_beams_height()
        {
            // beams 20 cm high, blocks 4 cm at 800/100 kN/mc: 16 cm of concrete at 1400/100 kN/mc, 2.24 kN/mq
            csiCampoSolaioAcciaio s = campataAcciaio(new csiEdiMod(""), "IPE200", 0.20, "tav_h=4", "tav_ps=800", "cls_ps=1400");
            // csiCaricoElementare.LinkDefault is pointed at the span's G2 before the analysis
            // creates its rows. The expected G2 is their sum: 0.4 + 0.38 + 0.32 + 2.24 + 0.285 =
            // 3.625.
            csiCaricoElementare.LinkDefault = s.getLink() + "|G2";

            s.createAnalisiCarichi("");

            Assert.Equal(0.4 + 0.38 + 0.32 + 2.24 + 0.285, s.G2, 9);
        }

        [Fact]
        public void A_steel_span_with_no_coordinates_draws_its_cross_section_with_no_length()
        {
            csiEdiMod c = new csiEdiMod("");
            csiCampoSolaioAcciaio s = campataAcciaio(c, "IPE200", 0.20);
            // The floor PT gives the span a level to draw on; the span itself has no coordinates.
            csiPiano.add(c, "PT", new[] { new point3D(0, 0, 0), new point3D(10, 0, 0), new point3D(10, 10, 0) }, 0, 3, 0.2);
            s.Piano = "PT";
            edsCADView view = new edsCADView(c);
            VectorDrawBaseControl ctl = new VectorDrawBaseControl();
            view.setDraw(ctl, null, new Form());

            s.drawSezioneTrasversale(new csiDrawMode(view, csiDrawMode.WorldCAD, false, false));

            vdPolyline sezione = ctl.ActiveDocument.ActiveLayOut.Entities.OfType<vdPolyline>().Single();
            // Heights run 0, 0, 20, 20 while every vertex shares one x, so the outline has the
            // beam's height but zero length.
            Assert.Equal(new[] { 0.0, 0, 20, 20 }, sezione.VertexList.Select(p => p.y));
            Assert.Single(sezione.VertexList.Select(p => p.x).Distinct());
        }
    }
}
