using selbeZa;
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
            t.setVar("Altezza", 0.20);
            t.setVar("ps", 14.0);
            c.addNewObject(t);
            // a new slab field of the model, as its insert editor makes it: of the class the model registers for the type
            csiCampoSolaio f = ModelSetup.aggiungi(c, (csiCampoSolaio)c.getObject((int)selbeZa.c._ot_CampoSolaio));
            f.Tipologia = "LC16+4";

            Assert.Equal(2.8, f.G1, 9);
            f.G1 = 1;
            ModelSetup.esegui(f, "Calcola peso proprio");
            Assert.Equal(2.8, f.getVarD("G1"), 9);
        }
    }
}
