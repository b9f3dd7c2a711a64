/*
 * Tests the water network's exports. One test has a command write a KML file beside the model and
 * reads it back with SharpKml as the KML import does. The other round-trips topographic points
 * through an .xlsx workbook. The model's command callback is replaced so that questions get a yes
 * and commands the program sends out are recorded instead of carried out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using brineLix;
using selbeZa;
using SharpKml.Engine;
using Xunit;
using static tests.ModelSetup;

namespace tests
{
    public class BrineLixTests
    {
        /// <summary>The program's command manager answers yes to every question; the commands sent are kept.</summary>
        static List<csiActionCommand> comandi(csiComponent c)
        {
            List<csiActionCommand> l = new List<csiActionCommand>();
            // The list is returned by reference, so commands sent after this call appear in it.
            // The reply's Query of "1" is the yes.
            c.handleCommand = ac => { l.Add(ac); return new Dictionary<string, string> { { "Query", "1" } }; };
            return l;
        }

        [Fact]
        public void Water_network_is_written_as_KML_beside_the_model_by_the_kml_command()
        {
            string d = cartella();
            csiComponent c = new csiComponent(d);
            c.registerObject(new csiPozzettoAcquedotto(c));
            c.registerObject(new csiCondotta(c));
            // The KML file is named after this model file, so rete.acq gives rete.kml in the same
            // folder, as asserted below.
            c.FileName = Path.Combine(d, "rete.acq");
            var log = comandi(c);
            // The manhole gets the name P1 from add; the KML check below relies on that name.
            csiPozzettoAcquedotto.add(c, new point3D(41.9, 12.5, 20));
            csiCondotta.add(c, "C1", new[] { new point3D(41.9, 12.5, 20), new point3D(41.95, 12.55, 18) });

            // The command is sent straight to the command manager, with no menu or form involved.
            edsCommandManager.handleCommand(new csiActionCommand(c, null) { cmd = 152, mode = 1 });

            string f = Path.Combine(d, "rete.kml");
            // The export ends by sending the written file to be opened as external text. Since the
            // callback only records, nothing opens, and the file name can be checked.
            Assert.Contains(log, ac => ac.cmd == csiActionCommand.cmd_EXECUTE_EXTERNAL_TEXT && ac.filename == f);
            // Read back as the KML import reads it.
            SharpKml.Dom.Placemark[] pm;
            using (FileStream s = File.OpenRead(f))
                pm = KmlFile.Load(s).Root.Flatten().OfType<SharpKml.Dom.Placemark>().ToArray();
            // The manhole comes first, then the pipe, and each keeps its model name.
            Assert.Equal(new[] { "P1", "C1" }, pm.Select(p => p.Name).ToArray());
            // Model x is the latitude, y the longitude.
            SharpKml.Base.Vector v = ((SharpKml.Dom.Point)pm[0].Geometry).Coordinate;
            // The latitude comes from model x, the longitude from model y, and the altitude from
            // z, which is kept.
            Assert.Equal(new[] { 41.9, 12.5, 20 }, new[] { v.Latitude, v.Longitude, v.Altitude.Value });
            Assert.Equal(new[] { 41.9, 41.95 }, ((SharpKml.Dom.LineString)pm[1].Geometry).Coordinates.Select(c => c.Latitude).ToArray());
            // The pipe uses the shared style with the id condotta instead of an inline style.
            Assert.Equal("#condotta", pm[1].StyleUrl.OriginalString);
        }

        [Fact]
        public void Water_network_points_written_to_Excel_all_come_back_from_it()
        {
            string d = cartella();
            csiComponent c = new csiComponent(d);
            c.registerObject(new csiPuntoTopografico(c));
            c.FileName = Path.Combine(d, "rete.acq");
            csiPuntoTopografico.add(c, "A", new point3D(1, 2, 3));
            csiPuntoTopografico.add(c, "B", new point3D(4, 5, 6));
            string x = Path.Combine(d, "rete.xlsx");

            // Export and import use the same sheet list, so the import reads back exactly what the
            // export wrote.
            Xls.exportAcq(c, x, new[] { "Punti" });
            Xls.importAcq(c, x, new[] { "Punti" });

            // Exactly two names come back, in order. Importing into the model that still holds A
            // and B does not add copies of them.
            Assert.Equal(new[] { "A", "B" }, c.getObjects(523).Select(p => p.getVarS("Nome")).ToArray());
            csiPuntoTopografico a = (csiPuntoTopografico)c.getObject(523, "Nome", "A");
            // Coordinates are read in draw mode 0, the mode the points were added in.
            Assert.Equal(new[] { 1.0, 2, 3 }, new[] { a.getX(0), a.getY(0), a.getZ(0) });
        }
    }
}
