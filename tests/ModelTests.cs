using System;
using edsLibrary.Attributes;
using selbeZa;
using Xunit;

// The program keeps its running application in one static (csiTaskManager.app), which tests set: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class ModelTests
    {
        class Tubo : csiObject
        {
            public static string[] _ListofMateriale = new string[] { "PVC", "Ghisa" };

            public Tubo(csiComponent component) : base(component, 0) { }
            public Tubo(csiComponent component, int index) : base(component, index) { }
            public override int csiType() { return 9001; }

            [Range("[0;1]")]
            public double Riempimento { get { return getVarD("Riempimento"); } set { setVarRange("Riempimento", value); } }

            [Range("[0.0001;1[")]
            public double Pendenza { get { return getVarD("Pendenza"); } set { setVarRange("Pendenza", value); } }

            [Range("[1;100]")]
            public int Anni { get { return getVarI("Anni"); } set { setVarRange("Anni", value); } }

            public string Materiale { get { return getCheckString("Materiale", _ListofMateriale[0]); } set { setVar("Materiale", value); } }
        }

        static Tubo nuovo()
        {
            Tubo t = new Tubo(new csiComponent(""));
            t.createDataRow();
            return t;
        }

        [Fact]
        public void Variables_are_columns_of_the_type_table_and_read_back_in_any_type()
        {
            Tubo t = nuovo();
            t.setVar("Diametro", 0.25);
            t.setVar("Nome", "T1");
            t.setVar("Diametro", "0.3");

            Assert.Same(t.component.getDataTable(9001), t.row.Table);
            Assert.Equal(0.3, t.getVarD("Diametro"));
            Assert.Equal("0.3", t.getVarS("Diametro"));
            Assert.Equal("T1", t.getVarS("Nome"));
            Assert.Equal(0, t.getVarD("Assente"));
            Assert.Equal("", t.getVarS("Assente"));
        }

        [Fact]
        public void setVarRange_clamps_to_closed_bounds_and_refuses_values_past_open_ones()
        {
            Tubo t = nuovo();
            t.Riempimento = 0.5;
            Assert.Equal(0.5, t.Riempimento);
            t.Riempimento = 1.7;
            Assert.Equal(1, t.Riempimento);
            t.Riempimento = -3;
            Assert.Equal(0, t.Riempimento);

            t.Pendenza = 0.02;
            t.Pendenza = 1;
            Assert.Equal(0.02, t.Pendenza);
            Assert.False(t.checkRange("Pendenza", 1));
            Assert.True(t.checkRange("Pendenza", 0.0001));

            t.Anni = 250;
            Assert.Equal(100, t.Anni);
        }

        [Fact]
        public void getCheckString_gives_the_default_unless_the_value_is_in_the_list()
        {
            Tubo t = nuovo();
            Assert.Equal("PVC", t.Materiale);
            t.Materiale = "Ghisa";
            Assert.Equal("Ghisa", t.Materiale);
            t.Materiale = "Legno";
            Assert.Equal("PVC", t.Materiale);
        }

        [Fact]
        public void Coordinates_are_stored_as_xyz_strings_per_draw_mode()
        {
            Tubo t = nuovo();
            t.saveCoords(csiDrawMode.WorldCAD, new[] { new point3D(1, 2, 3), new point3D(4.5, -6, 0) });
            t.saveCoords(csiDrawMode.LatLng, new[] { new point3D(9.1, 45.4, 0) });

            Assert.Equal("1;2;3;4.5;-6;0", t.getVarS("Coordinate"));
            point3D[] p = t.loadCoords(csiDrawMode.WorldCAD);
            Assert.Equal(2, p.Length);
            Assert.Equal(4.5, p[1].x);
            Assert.Equal(-6, p[1].y);
            Assert.Equal(45.4, t.loadCoords(csiDrawMode.LatLng)[0].y);
        }

        [Fact]
        public void A_model_saved_and_opened_again_keeps_its_objects_and_variables()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ModelTests_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                csiComponent cmp = new csiComponent("");
                cmp.registerObject(new Tubo(cmp));
                foreach (string nome in new[] { "T1", "T2" })
                {
                    Tubo t = new Tubo(cmp);
                    t.createDataRow();
                    t.setVar("Nome", nome);
                    t.Riempimento = nome == "T1" ? 0.25 : 0.75;
                    t.Materiale = "Ghisa";
                    t.saveCoords(csiDrawMode.WorldCAD, new[] { new point3D(0, 0, 1), new point3D(10, 5, 2) });
                    cmp.addNewObject(t);
                }
                cmp.Save(file);

                csiComponent cmp2 = new csiComponent("");
                cmp2.registerObject(new Tubo(cmp2));
                cmp2.Load(file);

                Assert.Equal(2, cmp2.getDataCount(9001));
                Tubo t2 = (Tubo)cmp2.getObject(9001, 2);
                Assert.Equal(2, t2.ID);
                Assert.Equal("T2", t2.getName());
                Assert.Equal(0.75, t2.Riempimento);
                Assert.Equal("Ghisa", t2.Materiale);
                Assert.Equal(10, t2.loadCoords(csiDrawMode.WorldCAD)[1].x);
                Assert.Equal("T1", cmp2.getObject(9001, "Nome", "T1").getName());
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
