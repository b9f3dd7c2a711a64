using selbeZa;
using Xunit;

namespace tests
{
    public class SlabFieldTests
    {
        [Fact]
        public void A_brick_and_concrete_slab_field_weighs_its_typology_s_unit_weight_over_its_thickness()
        {
            csiEdiMod c = new csiEdiMod("");
            c.FileName = "casa.edimur";
            c.registerObjects();
            c.registerObject(new csiTipologia(c));
            c.registerObject(new csiCampoSolaioLC(c));
            csiTipologia t = new csiTipologia(c) { Nome = "LC 20+4" };
            t.setVar("Forma3D", "Parallelepipedo");
            t.setVar("Altezza", 0.24);
            t.setVar("ps", 13.5);
            c.addNewObject(t);
            csiCampoSolaioLC f = ModelSetup.nuovo<csiCampoSolaioLC>(c, x => { x.setVar("Nome", "C1"); x.setVar("Tipologia", "LC 20+4"); });

            Assert.Equal(13.5 * 0.24, f.G1, 9);
            f.G1 = 1;
            Assert.True(f.ExecuteAction(null, f.getCommands()["Calcola peso proprio"].cmd, 0, 0, ""));
            Assert.Equal(13.5 * 0.24, f.getVarD("G1"), 9);
        }
    }
}
