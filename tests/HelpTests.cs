/*
 * Opens the help window from the menu and checks the text it shows, both for the module's index
 * and for a page of the Risorse tab. shown finds the one open help form, requires it to be visible
 * and returns the text of its one visible text box.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tests
{
    public class HelpTests
    {
        /// <summary>The text the help window shows.</summary>
        static string shown(ProgramSession s)
        {
            // Single fails the test if no help form, or more than one, is open.
            Form help = Application.OpenForms.Cast<Form>().Single(f => f is melnoMex.frmHTMLEditor2);
            Assert.True(help.Visible);
            return ProgramSession.all(help).OfType<TextBox>().Single(t => t.Visible).Text;
        }

        [Fact]
        public void Help_shows_the_index_of_the_module_help()
        {
            using (var s = new ProgramSession())
            {
                s.Menu("Help");
                // Opening help must bring up no dialog boxes.
                Assert.Empty(s.Dialogs);
                Assert.Equal("EvnoVo Idraulica - Aiuto\r\nFormule resistenza\r\nCoefficienti scabrezza", shown(s));
            }
        }

        [Fact]
        public void A_help_page_of_the_Risorse_tab_shows_its_text()
        {
            using (var s = new ProgramSession())
            {
                // The menu item is addressed by the page's resource path.
                s.Menu("1|doc.FormuleResistenza.html");
                string text = shown(s);
                Assert.StartsWith("Formule di resistenza\r\nMoto uniforme a pelo libero\r\n", text);
                Assert.Contains("Q = A · χ · √(R · i)", text);
                // A table row of the page arrives as tab-separated cells on a line of its own.
                Assert.Contains("\r\nHazen-Williams\tJ = 10.67 · Q1.852 / (C1.852 · D4.8704)\tC\t\r\n", text);
            }
        }
    }
}
