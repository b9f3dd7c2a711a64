/*
 * Checks the road-geometry limits of Strade against worked speed and friction formulas. It also
 * builds a small road network and confirms that the alignment analysis warns on exactly the
 * expected elements.
 */
using System;
using System.Linq;
using selbeZa;
using Xunit;

namespace tests
{
    public class RoadTests
    {
        static void add(csiRoadNet c, csiObject o, Action<csiObject> set)
        {
            // The data row must exist before the setter writes fields, and the object is added to
            // the network only once it is filled.
            o.createDataRow();
            set(o);
            c.addNewObject(o);
        }

        [Fact]
        public void Limits_of_D_M_2001_follow_speed_road_type_and_setting()
        {
            Assert.Equal(2200, Strade.getLRmax(100), 9);
            Assert.Equal(150, Strade.getLRmin(100), 9);
            Assert.Equal(102.5, Strade.getLRmin(85), 9);
            // C extraurbana: 60-100 km/h, q max 7%, ft(60) = 0.17, ft(100) = 0.11
            Assert.Equal(3600 / (127 * 0.24), Strade.getRmin("C", "extraurbano"), 9);
            // At 100 km/h: 0.07 + 0.11 = 0.18.
            Assert.Equal(10000 / (127 * 0.18), Strade.getRstar("C", "extraurbano"), 9);
            // The 2.5 % cross-fall plus ft(100): 0.025 + 0.11 = 0.135.
            Assert.Equal(10000 / (127 * 0.135), Strade.getR25("C", "extraurbano"), 9);
            // F urbana: 25 km/h, q max 3.5%, ft(25) = 0.22
            Assert.Equal(625 / (127 * 0.255), Strade.getRmin("F", "urbano"), 9);
        }

        [Fact]
        public void Road_alignment_check_warns_on_short_and_long_straights_and_tight_curves()
        {
            csiRoadNet c = new csiRoadNet("");
            c.registerObjects();
            add(c, new csiReteStradale(c), o => ((csiReteStradale)o).Nome = "Rete");
            add(c, new csiStrada(c), o => { csiStrada s = (csiStrada)o; s.Nome = "SP1"; s.Tipo = "C"; s.Ambito = "extraurbano"; s.Vmax = 100; s.Vmin = 60; });
            string[] tipi = { "rettifilo", "rettifilo", "rettifilo", "curva circolare", "curva circolare" };
            double[] l = { 100, 500, 2500, 80, 80 };
            double[] r = { 0, 0, 0, 100, 300 };
            for (int i = 0; i < tipi.Length; i++)
                add(c, new csiElementoTracciato(c), o => { csiElementoTracciato e = (csiElementoTracciato)o; e.Elemento = "SP1"; e.Tipo = tipi[i]; e.Lunghezza = l[i]; e.Raggio = r[i]; });
            add(c, new csiElementoTracciato(c), o => { csiElementoTracciato e = (csiElementoTracciato)o; e.Elemento = "SP2"; e.Tipo = "rettifilo"; e.Lunghezza = 10; });

            var w = c.AnalisiTracciati(0).Where(m => m.tipo == csiObjectMsgLink.Tipo.warning).Select(m => m.link).ToArray();
            // Against the limits above, the 100 m straight is below 150 m, the 2500 m straight is
            // over 2200 m, and the 100 m curve is under Rmin ≈ 118 m. The 500 m straight and the
            // 300 m curve pass, and so does the SP2 element.
            Assert.Equal(new[] { "198.1", "198.3", "198.4" }, w);
        }
    }
}
