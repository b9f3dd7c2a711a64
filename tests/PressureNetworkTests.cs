/*
 * Tests the pressure-network domain. It covers EPANET curves turned into csiCurveTab objects,
 * EPANET binary results read from a stream built in memory, roughness limits per head-loss formula
 * and the gas-pipe velocity check. It also covers csiRPTratto geometry: plan length, profile
 * drawing, placement on a lat/lng map, inversion, splitting and laying depth. The geometry tests
 * share rete, which builds a csiRetiPressione in its own temp folder, loads it and makes sure a
 * territory object exists. They add nodes and pipes by name, so a pipe joins its nodes through
 * Origine and Recapito.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using lorveTro;
using selbeZa;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using Xunit;

namespace tests
{
    public class PressureNetworkTests
    {
        [Fact]
        public void Curves_of_an_EPANET_input_become_the_model_s_curve_tables()
        {
            csiComponent cmp = new csiComponent("");
            cmp.registerObject(new csiCurveTab(cmp));
            EPANET net = new EPANET();
            net.addCurve("C1", 0, 50);
            net.addCurve("C1", 10, 45);
            // Both points carry the name C1, so they make one table whose second row has value2
            // 45.
            csiCurveTab.fill(cmp, net.curves);
            csiCurveTab t = (csiCurveTab)cmp.getObject(267, 1);
            Assert.Equal("C1", t.Nome);
            Assert.Equal(45, t.Curva[1].value2);
        }

        [Fact]
        public void The_binary_results_give_node_and_link_values_per_period()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // Built by hand: header integers, padding, three 32-byte ASCII IDs for two nodes and
            // one link, more padding, then two periods of eight node floats and eight link floats
            // each, and a trailer.
            int[] prolog = { 516114521, 20012, 2, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 3600, 3600 };
            foreach (int i in prolog) w.Write(i);
            w.Write(new byte[3 * 80 + 2 * 260 + 2 * 32]);
            foreach (string id in new[] { "S1", "N1", "T1" }) { byte[] b = new byte[32]; System.Text.Encoding.ASCII.GetBytes(id).CopyTo(b, 0); w.Write(b); }
            w.Write(new byte[4 * (3 * 1 + 2 * 1 + 2 + 2 * 1)]);
            w.Write(0f);
            for (int p = 0; p < 2; p++)
            {
                foreach (float v in new float[] { -2.5f, 2.5f, 120, 110, 0, 30, 0, 0 }) w.Write(v);
                // 0.14f + p gives 0.14 in period 0 and 1.14 in period 1.
                foreach (float v in new float[] { 2.5f, 0.14f + p, 10, 0, 3, 0, 0, 0.02f }) w.Write(v);
            }
            w.Write(new byte[16]); w.Write(2); w.Write(0); w.Write(516114521);
            ms.Position = 0;

            EPANET net = new EPANET();
            Assert.Equal(0, net.loadOutput(ms, false));
            Assert.Equal(2, net.Nperiods);
            Assert.Equal(3600, net.RepStep);
            Assert.Equal(new[] { "S1", "N1" }, net.nodeNamesResults);
            Assert.Equal("T1", net.linkNamesResults[0]);
            // Read as period, element, variable: 30 is the sixth node float, the third variable of
            // the second node in period 1.
            Assert.Equal(30, net.nodesResultData[1, 1, 2]);
            Assert.Equal(1.14, net.linksResultData[1, 0, 1], 5);
            Assert.Equal(10, net.linksResultData[0, 0, 2]);
            // A stream of 100 zero bytes returns 10 instead of the 0 a good file gives.
            Assert.Equal(10, new EPANET().loadOutput(new MemoryStream(new byte[100]), false));
        }

        [Fact]
        public void Roughness_is_checked_against_the_range_of_the_head_loss_formula()
        {
            // An empty string means the value is accepted; 130 passes H-W but fails D-W, and 0.1
            // does the reverse.
            Assert.Equal("", AcqNet.checkScabrezza("H-W", 130));
            Assert.NotEqual("", AcqNet.checkScabrezza("H-W", 0.1));
            Assert.Equal("", AcqNet.checkScabrezza("D-W", 0.1));
            Assert.NotEqual("", AcqNet.checkScabrezza("D-W", 130));
            Assert.Equal("", AcqNet.checkScabrezza("C-M", 0.012));
        }

        [Fact]
        public void A_gas_pipe_faster_than_the_plant_limit_fails_its_hydraulic_check()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiImpiantoGas(c));
            c.registerObject(new csiCondottaGas(c));
            // Makes sure plant object 1 exists, so its Vmax of 15 is the limit the pipe is checked
            // against.
            c.checkSingleObj(csiType_Irrigo.csiImpiantoGas);
            ((csiImpiantoGas)c.getObject(csiType_Irrigo.csiImpiantoGas, 1)).Vmax = 15;
            csiCondottaGas p = csiCondottaGas.add(c, "G1", new[] { new point3D(0, 0), new point3D(30, 40) });

            // 16 is over 15, so the check fails and its message names the limit; 10 passes, and
            // the status also lands in the VerificaIdraulica field.
            p.setVar("V", 16.0);
            Assert.Equal("Velocità troppo alta >15", p.getVerificaIdraulica(0).status);
            Assert.False(p.getVerificaIdraulica(0).bResult);
            p.setVar("V", 10.0);
            Assert.Equal("Verifica soddisfatta", p.getVerificaIdraulica(0).status);
            Assert.True(p.getVerificaIdraulica(0).bResult);
            Assert.Equal("Verifica soddisfatta", c.getObject(188, 1).getVarS("VerificaIdraulica"));
        }

        [Fact]
        public void A_pipe_s_length_button_gives_its_plan_length_and_its_profile_from_the_far_end_keeps_each_end_at_its_node()
        {
            csiRetiPressione c = rete("rpprofilo");
            csiRPNodo.add(c, "N1", 0, 0, "", "", 100, 0, "", 0);
            csiRPNodo.add(c, "N2", 30, 40, "", "", 102, 0, "", 0);
            csiRPTratto t = csiRPTratto.add(c, "T1", "N1", "N2");
            // The plan vertices (0,0), (30,0) and (30,40) give 30 + 40 = 70, which the button
            // returns although Lunghezza holds 20.
            t.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(30, 0, 0), new point3D(30, 40, 0) });
            t.Lunghezza = 20;

            // the "..." button of the Lunghezza property
            Assert.Equal(70, t.calc(null, TypeDescriptor.GetProperties(t)["Lunghezza"].Name, t.Lunghezza), 9);

            // Set to the plan length, so the profile's progressives run from 0 to 70.
            t.Lunghezza = 70;
            edsCADView view = new edsCADView(c);
            VectorDrawBaseControl ctl = new VectorDrawBaseControl();
            view.setDraw(ctl, null, new Form());
            csiDrawMode mode = new csiDrawMode(view, csiDrawMode.LOCAL, false, false);
            mode.viewObjectOptions = new csiProfilo.ViewOption { bCieloProgetto = false, bFondoProgetto = false };
            t.drawProfilo(mode, new csiRifInfo(0, 0, 0, 1, 180));

            // walked from N2 (progressive 0, 102 m) back to N1 (progressive 70, 100 m)
            vdPolyline asse = ctl.ActiveDocument.ActiveLayOut.Entities.OfType<vdPolyline>().Single();
            Assert.Equal(new[] { 0.0, 40, 70 }, asse.VertexList.Select(p => Math.Round(p.x, 9)));
            // The corner's height is interpolated from N2: 102 - 2 × 40 / 70 ≈ 100.857.
            Assert.Equal(new[] { 102.0, Math.Round(102 - 40 * 2 / 70.0, 9), 100 }, asse.VertexList.Select(p => Math.Round(p.y, 9)));
        }

        static csiRetiPressione rete(string nome)
        {
            // A fixed folder under temp per name keeps each test's model apart.
            string dir = Path.Combine(Path.GetTempPath(), nome);
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            csiRetiPressione c = new csiRetiPressione(dir);
            c.registerObjects();
            c.onLoad(true);
            c.checkSingleObj(csiConstants.CSI_TERRITORIO);
            return c;
        }

        [Fact]
        public void A_pipe_drawn_on_the_map_from_node_to_node_takes_them_with_a_steady_grade_and_its_dragged_end_moves_the_node_on_plan_too()
        {
            csiRetiPressione c = rete("rpmappa");
            c.getTerritorio().setVar("Lat", 45.0);
            c.getTerritorio().setVar("Lng", 9.0);
            csiRPNodo n1 = csiRPNodo.add(c, "N1", 0, 0, "", "", 100, 0, "", 0);
            csiRPNodo n2 = csiRPNodo.add(c, "N2", 20, 0, "", "", 110, 0, "", 0);
            // Gives the nodes map coordinates from their plan ones, read back as longitude and
            // latitude on the next line.
            foreach (csiRPNodo n in new[] { n1, n2 }) csiGeoreferenziazione.updateObjByCAD(c, n, new point3D(n.X, n.Y, 0));
            double lng1 = n1.getX(csiDrawMode.LatLng), lng2 = n2.getX(csiDrawMode.LatLng), lat = n1.getY(csiDrawMode.LatLng);

            // a new pipe, as the insert command makes it, placed on the map by three points
            csiRPTratto t = (csiRPTratto)c.getObject(1104, 0);
            t.createDataRow();
            t.setDefault();
            csiObject.csiNewObjectRequest req = null;
            csiDrawMode mappa = new csiDrawMode(null, csiDrawMode.LatLng, false, false);
            // The end points fall on the nodes, so setLocation joins the pipe to N1 and N2; the
            // middle vertex's height lies between 100 and 110.
            Assert.True(t.setLocation(mappa, new[] { lng1, (lng1 + lng2) / 2, lng2 }, new[] { lat, lat, lat }, null, ref req, 1));
            c.addNewObject(t);

            Assert.Equal("N1", t.Origine);
            Assert.Equal("N2", t.Recapito);
            // the middle vertex is halfway up, and the map keeps its degrees
            Assert.InRange(t.loadCoords(0)[1].z, 104.8, 105.2);
            Assert.Equal(lng2, t.loadCoords(csiDrawMode.LatLng)[2].x, 5);

            // its first point dragged 10 m north on the map
            double lat2 = lat + 10 / (Math.PI / 180 * 6378137);
            Assert.True(t.setLocation(mappa, new[] { lng1, (lng1 + lng2) / 2, lng2 }, new[] { lat2, lat, lat }, null, ref req, 1));
            Assert.Equal(lat2, n1.getY(csiDrawMode.LatLng), 9);
            // The node follows the dragged end on plan too: Y becomes 10 while X stays 0.
            Assert.Equal(10, n1.Y, 3);
            Assert.Equal(0, n1.X, 3);
        }

        [Fact]
        public void A_pipe_inverted_keeps_its_nodes_at_its_ends_and_split_makes_a_new_pipe_sharing_its_length()
        {
            csiRetiPressione c = rete("rpvertici");
            c.getTerritorio().setVar("Z", 200.0);
            csiRPNodo.add(c, "N1", 0, 0, "", "", 100, 0, "", 0);
            csiRPNodo.add(c, "N2", 40, 30, "", "", 100, 0, "", 0);
            csiRPTratto t = csiRPTratto.add(c, "T1", "N1", "N2");
            t.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(40, 0, 0), new point3D(40, 30, 0) });
            // Twice the plan length of 30 + 40 = 70; the split shares it as 140 × 30/70 = 60 and
            // 140 × 40/70 = 80.
            t.Lunghezza = 140;
            // the segment into the last vertex runs north
            Assert.Equal(90, t.getRotZVertex(3, 1), 9);

            edsCADView view = new edsCADView(c);
            view.setDraw(new VectorDrawBaseControl(), null, new Form());
            // Inversion swaps Origine and Recapito and reverses the vertices, so the first x
            // becomes 40.
            Assert.True(t.ExecuteAction(view, t.getCommands()["Inverti direzione"].cmd, 0, 0, ""));
            Assert.Equal("N2 N1 40", t.Origine + " " + t.Recapito + " " + t.loadCoords(0)[0].x);

            // split at the corner, where no node stands
            t.splitByVertex(view.getCsiDrawMode(), 2);
            csiRPTratto t2 = (csiRPTratto)c.getObject(1104, 2);
            Assert.NotEqual("T1", t2.Nome);
            // The split leaves t with Recapito empty and t2 with Origine empty, since no node
            // stands at the corner.
            Assert.Equal("N2  60", t.Origine + " " + t.Recapito + " " + t.Lunghezza);
            Assert.Equal(" N1 80", t2.Origine + " " + t2.Recapito + " " + t2.Lunghezza);

            // laid 1.5 m under the flat ground at its start and 2 m at its end
            t.initQuoteIF(1.5, 2.0);
            // The ground is the territory's Z of 200, so 200 - 1.5 = 198.5 and 200 - 2 = 198.
            Assert.Equal(new[] { 198.5, 198 }, t.loadCoords(0).Select(p => Math.Round(p.z, 9)));
        }
    }
}
