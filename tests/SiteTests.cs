/*
 * Checks the two ways a user sets the site's geographic position: the property's type converter
 * and the property's UI editor. The converter reads and writes "lat;lon" with the current
 * culture's decimal separator, and the editor opens the program's coordinates dialog. Both tests
 * apply the value with PropertyDescriptor.SetValue, as a property grid would. The first test also
 * checks that a csiNTC18Sisma object reads the same latitude and longitude.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    public class SiteTests
    {
        /// <summary>
        /// A bare model with only csiSito and csiNTC18Sisma registered; each test builds its own.
        /// </summary>
        static csiComponent modello()
        {
            csiComponent c = new csiComponent("");
            c.registerObject(new csiSito(c));
            c.registerObject(new csiNTC18Sisma(c));
            return c;
        }

        [Fact]
        public void The_site_s_position_typed_in_the_data_editor_is_the_one_the_seismic_action_reads()
        {
            csiComponent c = modello();
            csiSito sito = (csiSito)c.getSito();
            PropertyDescriptor pd = TypeDescriptor.GetProperties(sito)["PosizioneGeo"];
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // The separator comes from the culture, so the same text parses on both point-decimal
            // and comma-decimal machines; 44.8 and 10.33 are the values expected back.
            pd.SetValue(sito, pd.Converter.ConvertFromString(null, CultureInfo.CurrentCulture, "44" + sep + "8;10" + sep + "33"));
            Assert.Equal("44" + sep + "8;10" + sep + "33", pd.Converter.ConvertToString(null, CultureInfo.CurrentCulture, sito.PosizioneGeo));
            csiNTC18Sisma s = ModelSetup.nuovo<csiNTC18Sisma>(c, x => { });
            s.update();
            Assert.Equal(44.8, s.getVarD("Lat"), 9);
            Assert.Equal(10.33, s.getVarD("Lng"), 9);

            // A single number is rejected with FormatException, and the position set before stays
            // at 44.8.
            Assert.Throws<FormatException>(() => pd.Converter.ConvertFromString(null, CultureInfo.CurrentCulture, "44" + sep + "8"));
            Assert.Equal(44.8, sito.PosizioneGeo.lat, 9);
        }

        /// <summary>
        /// A minimal context that gives the editor the instance and descriptor; it offers no
        /// container and no services.
        /// </summary>
        class Contesto : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void The_site_s_position_editor_asks_it_in_the_program_s_position_dialog()
        {
            using (var s = new ProgramSession())
            {
                csiComponent c = modello();
                c.handleCommand = csiTaskManager.handleCommand;
                csiSito sito = (csiSito)c.getSito();
                PropertyDescriptor pd = TypeDescriptor.GetProperties(sito)["PosizioneGeo"];
                UITypeEditor editor = (UITypeEditor)pd.GetEditor(typeof(UITypeEditor));
                string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // The callback declines any form that is not the two-box dialog titled "Coordinate
                // geografiche". On that dialog it fills latitude and then longitude, and presses
                // OK.
                s.Answer(f =>
                {
                    TextBox[] t = ProgramSession.all(f).OfType<TextBox>().ToArray();
                    if (f.Text != "Coordinate geografiche" || t.Length != 2) return false;
                    t[0].Text = "45" + sep + "07";
                    t[1].Text = "7" + sep + "69";
                    ProgramSession.Button("OK")(f);
                    return true;
                });

                object v = editor.EditValue(new Contesto { Instance = sito, PropertyDescriptor = pd }, null, sito.PosizioneGeo);
                pd.SetValue(sito, v);

                Assert.Equal(45.07, sito.PosizioneGeo.lat, 9);
                Assert.Equal(7.69, sito.PosizioneGeo.lon, 9);
            }
        }
    }
}
