using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class MelnoMexWizardTests
    {
        public MelnoMexWizardTests()
        {
            if (csiTaskManager.app == null) csiTaskManager.app = new appEvnoVoIdraulica();
        }

        static point3D[] rettangolo(double x, double y)
        {
            return new[] { new point3D(0, 0), new point3D(x, 0), new point3D(x, y), new point3D(0, y) };
        }

        [Fact]
        public void The_water_supply_wizard_gives_its_data_back_to_the_network_and_its_head_loss_formula()
        {
            string dir = Path.Combine(Path.GetTempPath(), "acqwizard");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiAcqNet c = new csiAcqNet(dir);
            c.registerObjects();
            c.onLoad(true);
            csiObject acq = c.getObject(5020, 1);
            csiRPRete rete = (csiRPRete)c.getObject(5075, 1);

            csiWizardDataAcqNet d = (csiWizardDataAcqNet)acq.getWizardData();
            d.Nome = "Rete A";
            d.Tipo = AcqNet._ListofTipo[1];
            d.Ambito = "extraurbano";
            d.FormulaScabrezza = "Hazen-Williams";
            acq.setWizardData(d);
            Assert.Equal("Rete A", acq.getVarS("Nome"));
            Assert.Equal("H-W", rete.FormulaResistenza);

            d = (csiWizardDataAcqNet)acq.getWizardData();
            Assert.Equal(new[] { "Rete A", "adduzione", "extraurbano", "Hazen-Williams" }, new[] { d.Nome, d.Tipo, d.Ambito, d.FormulaScabrezza });
            // EPANET has no Gauckler-Strickler: the network keeps its formula
            d.FormulaScabrezza = "Gauckler-Strickler";
            acq.setWizardData(d);
            Assert.Equal("H-W", rete.FormulaResistenza);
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
            csiVano.add(c, "", "P1", rettangolo(5, 4), "Soggiorno", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(3.5, 4), "Camera", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(3, 2), "Bagno", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(10, 3), "Balcone", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(4, 2), "Cantina", "", "U1");
            csiVano.add(c, "", "P1", rettangolo(10, 10), "Soggiorno", "", "U2");
            u.SupUtileLorda = 45;

            Assert.Equal(34, u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Principale), 6);
            Assert.Equal(5, u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Muri), 6);
            // 34 + 6 + 5 walls + 30% of 25 m² and 10% of 5 m² of balcony + 25% of 8 m² of cellar
            Assert.Equal(55, u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.Commerciale), 6);
            // the wizard clears the unit's rooms by the name they are filed under
            Assert.Equal(5, c.removeObjects(407, "Unita", "U1"));
        }

        [Fact]
        public void A_typology_s_edited_parameter_list_gives_the_values_its_calculations_read()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiTipologia(c));
            csiTipologia t = (csiTipologia)c.getObject(208, 0);
            t.createDataRow();
            c.addNewObject(t);
            t.Parametri = "fyk=355;Iy=1317.6;Norma=EN 10025";
            Assert.Equal(355, t.getParameter("fyk"));
            Assert.Equal(1317.6, t.getParameter("Iy"), 6);
            Assert.Equal("EN 10025", t.getParameterS("Norma"));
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
    }
}
