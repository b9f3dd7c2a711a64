/*
 * Checks the bill-of-quantities objects on in-memory models. The first test sums an item's
 * quantity and amount from the rows linked to it and checks the printed total row. The second has
 * an electric works model build its standard price list, categories and measuring criteria from
 * the typologies its elements use, then builds them again to show no duplicates are added.
 */
using System;
using selbeZa;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class BillOfQuantitiesTests
    {
        [Fact]
        public void Bill_of_quantities_item_sums_its_rows_and_prints_heading_rows_and_total()
        {
            csiComponent c = modello("csiVoceComputo", "csiRigoComputo", "csiPrintRigoComputo");
            csiVoceComputo v = nuovo<csiVoceComputo>(c, x => { x.Articolo = "S1"; x.Descrizione = "Scavo"; x.UnMisura = "mc"; x.Prezzo = 20; });
            // This row gives 2 × 10 × 0.8 × 1.5 = 24.
            nuovo<csiRigoComputo>(c, r => { r.Link = v.getLinkName(); r.NPS = 2; r.Lung = 10; r.Larg = 0.8; r.Alt = 1.5; });
            nuovo<csiRigoComputo>(c, r => { r.Link = v.getLinkName(); r.Lung = 4; });   // blank factors count as 1
            // This row is linked to another item, so its 99 must stay out of the sum.
            nuovo<csiRigoComputo>(c, r => { r.Link = "VoceComputo.altra"; r.Lung = 99; });

            // A row with nothing set gives 0, not 1, so blank factors count as 1 only beside a
            // factor that is set.
            Assert.Equal(0, new csiRigoComputo(c).getQta());
            // 24 + 4 = 28. The third row is left out, and the comparison holds to 9 decimal
            // places.
            Assert.Equal(28, v.calcQta(), 9);
            // The amount is the quantity times the item's price: 28 × 20 = 560.
            Assert.Equal(560, v.Importo, 9);

            // Four rows come back, and the fourth is the total. Its quantity and amount are text,
            // so 28 and 560 are compared as strings.
            csiObject[] righe = csiPrintRigoComputo.add(c, v, 1, 0, 0);
            Assert.Equal(4, righe.Length);
            Assert.Equal("Sommano", righe[3].getVarS("Descrizione"));
            Assert.Equal("28", righe[3].getVarS("Qta"));
            Assert.Equal("560", righe[3].getVarS("Importo"));
        }

        [Fact]
        public void An_electric_works_model_prices_the_typologies_it_uses_and_sets_the_measuring_criteria()
        {
            csiBuildMod c = new csiBuildMod("");
            c.registerObjects();
            // Each type the standard bill writes to is registered, along with the element type
            // that uses a typology.
            foreach (csiObject o in new csiObject[] { new csiTipologia(c), new csiVoceElencoPrezzi(c), new csiCategoriaElencoPrezzi(c),
                new csiCategoriaComputo(c), new csiCriterioComputo(c), new csiPozzettoIrriguo(c) })
                c.registerObject(o);
            // With this file name the model counts as a standard bill, and the test asserts that
            // before building it.
            c.FileName = "lavori.elektrico";
            Assert.True(c.IsComputoStandard());
            // The two typologies have the same cost of 50, but only DN200 is used by an element,
            // so only DN200 should be priced.
            foreach (var t in new[] { ("DN200", "CollettoreScarico"), ("PZ80", "PozzettoFogna") })
            {
                csiTipologia tip = new csiTipologia(c) { Nome = t.Item1, Elemento = t.Item2, Descrizione = "Tubo " + t.Item1, Udm = "m", Costo = 50 };
                c.addNewObject(tip);
            }
            csiPozzettoIrriguo usa = new csiPozzettoIrriguo(c);
            // A data row is created before any field is set, as with every object these tests
            // fill.
            usa.createDataRow();
            usa.Nome = "E1";
            usa.Tipologia = "DN200";
            c.addNewObject(usa);

            c.makeStandardComputo();
            // The first price-list item of type 101 takes the typology's name, description and
            // unit, category "Tubazioni", and the typology's cost of 50 as its price.
            csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)c.getObject(101, 1);
            Assert.Equal(1, c.getDataCount(101));              // PZ80 is not used
            Assert.Equal(new[] { "DN200", "Tubazioni", "Tubo DN200", "m" }, new[] { v.Nome, v.Categoria, v.Descrizione, v.UnMisura });
            Assert.Equal(50, v.Prezzo);
            Assert.Equal(3, c.getDataCount(csiCategoriaComputo.OT_CATEGORIACOMPUTO));
            // The first criterion maps the typology's element CollettoreScarico to the quantity
            // "Lunghezza" under "Condotte". Three criteria and three categories are made in all.
            csiCriterioComputo k = (csiCriterioComputo)c.getObject(csiCriterioComputo.OT_CRITERIOCOMPUTO, 1);
            Assert.Equal(new[] { "CollettoreScarico", "Lunghezza", "Condotte" }, new[] { k.Elemento, k.Quantita, k.Categoria });
            Assert.Equal(3, c.getDataCount(csiCriterioComputo.OT_CRITERIOCOMPUTO));

            // Only the price list is checked after the second run. The test does not show whether
            // categories and criteria are rebuilt.
            c.makeStandardComputo();
            Assert.Equal(1, c.getDataCount(101));               // priced once
        }
    }
}
