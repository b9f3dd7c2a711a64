/*
 * Tests the object and component data layer in memory, without a program window. A local Tubo
 * subclass puts Range attributes on its properties, so the tests can check that setVarRange clamps
 * at closed bounds and refuses values past open ones. Its Materiale property checks getCheckString
 * against a list of allowed values. Other tests save and reload a component through a temp XML
 * file, find, sum and remove floors by field value, and drive csiParser on a component holding one
 * network.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using edsLibrary.Attributes;
using selbeZa;
using Xunit;

// The program keeps its running application in one static (csiTaskManager.app), which tests set: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class ModelTests
    {
        /// <summary>
        /// A test type under number 9001, which the tests below pass to getDataCount and getObject.
        /// </summary>
        class Tubo : csiObject
        {
            /// <summary>
            /// The first entry is the default that the Materiale getter falls back to.
            /// </summary>
            public static string[] _ListofMateriale = new string[] { "PVC", "Ghisa" };

            public Tubo(csiComponent component) : base(component, 0) { }
            public Tubo(csiComponent component, int index) : base(component, index) { }
            public override int csiType() { return 9001; }

            /// <summary>
            /// Closed at both ends, so 1.7 is stored as 1 and -3 as 0.
            /// </summary>
            [Range("[0;1]")]
            public double Riempimento { get { return getVarD("Riempimento"); } set { setVarRange("Riempimento", value); } }

            /// <summary>
            /// Open at the top: setting 1 is refused and the earlier 0.02 stays, while 0.0001 on
            /// the closed bottom passes checkRange.
            /// </summary>
            [Range("[0.0001;1[")]
            public double Pendenza { get { return getVarD("Pendenza"); } set { setVarRange("Pendenza", value); } }

            /// <summary>
            /// Setting 250 gives 100.
            /// </summary>
            [Range("[1;100]")]
            public int Anni { get { return getVarI("Anni"); } set { setVarRange("Anni", value); } }

            public string Materiale { get { return getCheckString("Materiale", _ListofMateriale[0]); } set { setVar("Materiale", value); } }
        }

        /// <summary>
        /// The object gets its data row before any value is set, as every object in these tests
        /// does.
        /// </summary>
        static Tubo nuovo()
        {
            Tubo t = new Tubo(new csiComponent(""));
            t.createDataRow();
            return t;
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
        public void A_model_saved_and_opened_again_keeps_its_objects_and_variables()
        {
            // A unique name keeps runs apart, and the finally block deletes the file.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ModelTests_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                csiComponent cmp = new csiComponent("");
                // A prototype Tubo is registered so the component knows type 9001; cmp2 registers
                // its own before Load for the same reason.
                cmp.registerObject(new Tubo(cmp));
                foreach (string nome in new[] { "T1", "T2" })
                {
                    Tubo t = new Tubo(cmp);
                    t.createDataRow();
                    t.setVar("Nome", nome);
                    t.Riempimento = nome == "T1" ? 0.25 : 0.75;
                    t.Materiale = "Ghisa";
                    // Two points, the second at x 10, which the check after Load reads back.
                    t.saveCoords(csiDrawMode.WorldCAD, new[] { new point3D(0, 0, 1), new point3D(10, 5, 2) });
                    cmp.addNewObject(t);
                }
                cmp.Save(file);

                csiComponent cmp2 = new csiComponent("");
                cmp2.registerObject(new Tubo(cmp2));
                cmp2.Load(file);

                Assert.Equal(2, cmp2.getDataCount(9001));
                Tubo t2 = (Tubo)cmp2.getObject(9001, 2);
                // IDs follow insertion order from 1, so T2 has ID 2.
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

        static void piano(csiComponent c, string nome, double quota, double sup)
        {
            csiPiano p = new csiPiano(c);
            p.createDataRow();
            p.setVar("Nome", nome);
            p.setVar("quota_pc", quota);
            p.setVar("Edificio", "E1");
            p.setVar("Sup", sup);
            c.addNewObject(p);
        }

        [Fact]
        public void Floors_are_found_summed_and_removed_by_field_value()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiPiano(c));
            piano(c, "P1", 3.0, 100);
            piano(c, "PT", 0.0, 120);
            piano(c, "P1b", 3.0, 30);

            // The floor quotes come back distinct and ascending: 3.0, 0.0 and 3.0 give {0, 3}.
            Assert.Equal(new double[] { 0.0, 3.0 }, c.getQuotePiani());
            // The value is passed as the string "3" and matches the quota 3.0 of both P1 and P1b.
            Assert.Equal(2, c.getObjects(400, "quota_pc", "3").Length);
            // With two field/value pairs, a floor must match both, so E2 finds nothing.
            Assert.Single(c.getObjects(400, "Nome", "PT", "Edificio", "E1", true));
            Assert.Empty(c.getObjects(400, "Nome", "PT", "Edificio", "E2", true));
            // Count and sum: 3 floors and 100 + 120 + 30 = 250; filtered on quota 3, 2 floors and
            // 100 + 30 = 130.
            Assert.Equal(new double[] { 3, 250 }, c.getStatisticData2(400, "Sup").Take(2));
            Assert.Equal(new double[] { 2, 130 }, c.getStatisticData2(400, "Sup", "quota_pc", "3").Take(2));

            // Returns the number removed; PT, added second with ID 2, is left as object 1 with ID
            // 1.
            Assert.Equal(2, c.removeObjects(400, "quota_pc", "3"));
            Assert.Equal(1, c.getDataCount(400));
            Assert.Equal("PT", c.getObject(400, 1).getVarS("Nome"));
            Assert.Equal(1, c.getObject(400, 1).getVarI("ID"));
        }

        [Fact]
        public void A_variable_no_object_of_the_type_has_yet_finds_nothing_so_the_first_floor_goes_in_and_the_archive_is_asked()
        {
            csiEdiMod c = new csiEdiMod("");
            c.FileName = "casa.edimur";
            c.registerObjects();
            // the building wizard's first floor: the floors are ordered by a quota none has yet
            csiPiano.add(c, "PT", null, "0", "3");
            Assert.Equal(1, c.getDataCount(400));
            // the network wizard's pipe categories: none in the model, so it looks in the typologies archive
            Assert.Null(c.getObjectsFS(226, "Descrizione LIKE 'Materiali.tubazioni%'", ""));
        }

        /// <summary>
        /// One network with MetodoCalcolo Invaso, Vmax 3.5 and Tipo Nera, the values the parser
        /// test reads and tests.
        /// </summary>
        static csiComponent componenteRete()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiRDRete(c));
            csiRDRete r = new csiRDRete(c);
            r.createDataRow();
            r.MetodoCalcolo = "Invaso";
            r.setVar("Vmax", 3.5);
            r.setVar("Tipo", "Nera");
            c.addNewObject(r);
            return c;
        }

        [Fact]
        public void Parser_resolves_object_variables_assigns_them_and_tests_conditions()
        {
            csiComponent c = componenteRete();
            Assert.Equal("Invaso", csiParser.resolve(c, "RDRete.MetodoCalcolo"));
            Assert.Equal(3.5, csiParser.resolveD(c, "RDRete.Vmax"));
            // A field the object lacks resolves to false rather than throwing.
            Assert.False(csiParser.resolveB(c, "RDRete.Assente"));

            csiParser p = new csiParser(c);
            Assert.True(p.setCurrent("RDRete", 1));
            Assert.False(p.setCurrent("Nessuno", 1));
            // A name the parser cannot resolve comes back unchanged.
            Assert.Equal("Altro.Campo", p.parse_var2("Altro.Campo"));
            // A quoted value is written into the model object, as the resolve on the next line
            // shows.
            Assert.True(p.parse_assignment("RDRete.MetodoCalcolo", "'Corrivazione'"));
            Assert.Equal("Corrivazione", csiParser.resolve(c, "RDRete.MetodoCalcolo"));
            // An unknown name X becomes a parser variable, which parse_var2 then returns as "5".
            Assert.True(p.parse_assignment("X", "5"));
            Assert.Equal("5", p.parse_var2("X"));
            Assert.True(p.parse_conditionComplex("RDRete.Tipo='Nera' AND RDRete.Vmax>3"));
            Assert.False(p.parse_conditionComplex("RDRete.Vmax<=3"));
            // The first clause is false because 3.5 is not <= 3, but Nera <> Bianca is true, so OR
            // passes.
            Assert.True(p.parse_conditionComplex("RDRete.Vmax<=3 OR RDRete.Tipo<>'Bianca'"));
            // Each {IF ... THEN ...} block becomes its text when the condition holds and vanishes
            // when it doesn't.
            Assert.Equal("tipo: nera!", p.parse_text("tipo: {IF RDRete.Tipo='Nera' THEN nera}{IF RDRete.Tipo='Bianca' THEN bianca}!"));
            // A false condition yields an empty string.
            Assert.Equal("", p.parse_condition(Regex.Match("{IF RDRete.Vmax<1 THEN lenta}", "{.*}")));
        }
    }
}
