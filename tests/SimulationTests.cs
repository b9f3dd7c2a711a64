/*
 * Builds a component with one node named J1 and a simulation, writes a binary file holding a
 * header and two timed level records for J1, loads it through the simulation-record object and
 * replays it. Both replays are checked: one at a single instant and one over a window, against the
 * value and current time they leave behind.
 */
using System;
using selbeZa;
using Xunit;

namespace tests
{
    public class SimulationTests
    {
        /// <summary>
        /// A bare object of type 9102 that the records target by its Nome; the test reads it back
        /// with getObject(9102, 1).
        /// </summary>
        class Nodo : csiObject
        {
            public Nodo(csiComponent component) : base(component, 0) { }
            public Nodo(csiComponent component, int index) : base(component, index) { }
            public override int csiType() { return 9102; }
        }

        [Fact]
        public void Simulation_records_are_written_read_back_and_replayed_onto_the_objects()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new Nodo(c));
            c.registerObject(new csiSimulRec(c));
            c.registerObject(new csiSimulazione(c));
            Nodo n = new Nodo(c);
            n.createDataRow();
            n.setVar("Nome", "J1");
            c.addNewObject(n);
            csiSimulazione.add(c, "0:00", "1:00", "0:05");

            string file = System.IO.Path.GetTempFileName();
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Create(file)))
            {
                HeaderSimulRec h = new HeaderSimulRec();
                h.init(2);
                h.write(bw, csiSimulazione.FORMAT_MOTISYS2, 2, 1, 0);
                // A second header write with format 1 must throw before any record is written.
                Assert.Throws<ArgumentException>(() => h.write(bw, 1, 2));
                SimulRec r = new SimulRec();
                r.write(bw, "01/02/2026-00:05:00", "J1", "ResLivello", "0.5");
                r.write(bw, "01/02/2026-00:10:00", "J1", "ResLivello", "0.75");
            }
            ((csiSimulRec)c.getObject(178)).loadExternalDataBin(file, 0);
            Assert.Equal(2, c.getDataCount(178));
            DateTime t = new DateTime(2026, 2, 1, 0, 10, 0);
            c.play_simulate(t, true);
            Assert.Equal(0.75, c.getObject(9102, 1).getVarD("ResLivello"));
            Assert.Equal(t, c.getSimulObject().DataCorrente);
            // Replaying the five-minute window that ends at t leaves J1 at 0.5, the value stamped
            // at the window's start.
            c.play_simulate(t.AddMinutes(-5), t, true);
            Assert.Equal(0.5, c.getObject(9102, 1).getVarD("ResLivello"));
            System.IO.File.Delete(file);
        }
    }
}
