/*
 * Drives the rain chart window end to end. A rain object is created in a drainage component, and a
 * show-chart command opens the chart form. The plotted panel is then rendered to a bitmap, and its
 * blue pixel columns are measured. Choosing a list entry redraws the panel. The measured column
 * heights are compared with the intensities that the rain's own chart data gives for that mode.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    public class ChartTests
    {
        /// <summary>
        /// The columns of the colour standing on the chart's base, left to right: for each pixel column, its top and
        /// bottom (the legend's mark, which stands on nothing, is left out).
        /// </summary>
        static int[][] colonne(Control plot, Color c)
        {
            using (Bitmap b = new Bitmap(plot.Width, plot.Height))
            {
                plot.DrawToBitmap(b, new Rectangle(0, 0, plot.Width, plot.Height));
                // Each pixel column becomes a pair: the lowest and highest row that hold the
                // colour. Columns without the colour are dropped.
                int[][] l = Enumerable.Range(0, b.Width)
                    .Select(x => Enumerable.Range(0, b.Height).Where(y => b.GetPixel(x, y).ToArgb() == c.ToArgb()).ToArray())
                    .Where(ys => ys.Length > 0).Select(ys => new[] { ys.Min(), ys.Max() }).ToArray();
                // The largest bottom row is taken as the shared base, and only columns reaching it
                // are kept. On a bitmap with no pixel of the colour, Max throws on the empty
                // sequence.
                int fondo = l.Max(x => x[1]);
                return l.Where(x => x[1] == fondo).ToArray();
            }
        }

        [Fact]
        public void The_chart_of_a_rain_draws_its_hyetogram_chosen_in_the_list_as_columns_of_its_intensities()
        {
            using (var s = new ProgramSession())
            {
                csiComponent c = new csiRetiDeflusso(s.Dir);
                // The component's commands are routed to the task manager's handler, which is the
                // path the show-chart command takes below.
                c.handleCommand = csiTaskManager.handleCommand;
                c.registerObject(new csiRDPioggia(c));
                csiRDPioggia r = ModelSetup.nuovo<csiRDPioggia>(c, x => { x.Nome = "Bari"; x.Formato = "Legge di pioggia"; x.a = 40; x.n = 0.5; x.tp = "2:00"; x.dp = "0:20"; });

                csiActionCommand ac = new csiActionCommand(c, s.Window) { cmd = csiActionCommand.cmd_SHOW_CHART, ot_type = r.csiType(), objID = r.ID, title = "Ietogramma" };
                ac.send();
                // The chart form opens through the message loop, so DoEvents runs before the form
                // is looked up.
                Application.DoEvents();
                Assert.Empty(s.Dialogs);
                Form chart = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "frmChart");
                Control plot = ProgramSession.all(chart).OfType<Panel>().Single();
                ListBox lista = ProgramSession.all(chart).OfType<ListBox>().Single();
                Assert.Equal(new[] { "uniforme", "triangolare", "chicago" }, lista.Items.Cast<string>());

                // uniforme: columns of one height
                int[][] u = colonne(plot, Color.Blue);
                Assert.NotEmpty(u);
                Assert.Single(u.Select(x => x[0]).Distinct());

                // triangolare: each column as high, over the common base, as its intensity
                lista.SelectedIndex = 1;
                Application.DoEvents();
                // List index 1 is compared with chart mode 2, and the y values of the first series
                // are the intensities.
                double[] i = ((csiSeriesDataChart)r.getChartData(new csiChartMode { mode = 2 }).series[0]).points.Select(p => p.y).ToArray();
                int[][] t = colonne(plot, Color.Blue);
                int fondo = t.Max(x => x[1]);
                // Heights are measured up from the base and scaled by the tallest column. For
                // example, an intensity half the peak must stand about half as high, to one
                // decimal.
                double hMax = fondo - t.Min(x => x[0]);
                Assert.Equal(i[0] / i.Max(), (fondo - t[0][0]) / hMax, 1);
                Assert.Equal(i.Last() / i.Max(), (fondo - t.Last()[0]) / hMax, 1);
                // The first column must stand more than 5 pixels below the peak, so a flat chart
                // cannot pass the ratio checks above.
                Assert.True(i[0] < i.Max() && (fondo - t[0][0]) < hMax - 5);
            }
        }
    }
}
