/*
 * Runs the new-model workflow with the real wizard forms, answering each one through
 * ProgramSession predicates queued before the workflow starts. The tests then check what the
 * wizards wrote into the model. The sewer test creates its model through
 * csiTaskManager.NewCsiComponent and checks that the dialogs open in order. The channel test
 * builds a csiDefNet by hand (app, command handler, edsApp sub-component, registered objects, file
 * name, onLoad) before calling startWorkflow. It edits the wizard data through its PropertyGrid.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melnoMex;
using selbeZa;
using Xunit;

namespace tests
{
    public class NewModelWizardTests
    {
        [Fact]
        public void A_new_sewer_model_s_wizard_shows_the_model_s_data_and_hands_the_user_s_to_the_network()
        {
            using (ProgramSession s = new ProgramSession())
            {
                string f = Path.Combine(s.Dir, "nuova.fgn");
                // Filled inside the wizard's answer and checked after NewCsiComponent returns.
                decimal a = 0, n = 0;
                s.Answer(ProgramSession.FileName(f));
                s.Answer(w => w is frmWizardTerrain && ProgramSession.Button("OK")(w));
                s.Answer(w =>
                {
                    if (!(w is frmWizardFgnNet)) return false;
                    Func<string, Control> control = x => ProgramSession.all(w).First(c => c.Name == x);
                    a = ((NumericUpDown)control("LegPio1a_NumericUpDown")).Value;
                    n = ((NumericUpDown)control("LegPio1n_NumericUpDown")).Value;
                    control("NomeTextBox").Text = "Rete Nord";
                    ((ComboBox)control("TipoComboBox")).SelectedItem = "mista";
                    ((ComboBox)control("AmbitoComboBox")).SelectedItem = "extraurbano";
                    while (control("NextButton").Enabled) ((Button)control("NextButton")).PerformClick();
                    ((Button)control("EndButton")).PerformClick();
                    return true;
                });

                csiComponent m = csiTaskManager.NewCsiComponent("Fognatura");

                // The dialog titles, cut at ':', must come in this order; "Territorio " keeps the
                // trailing space of its recorded title.
                Assert.Equal(new[] { "Salva componente", "Territorio ", "Wizard per la creazione della rete" }, s.Dialogs.Select(d => d.Substring(0, d.IndexOf(':'))));
                csiFognatura rete = (csiFognatura)m.getMainObject();
                Assert.Equal(new[] { "Rete Nord", "mista", "extraurbano" }, new[] { rete.Nome, rete.Tipo, rete.Ambito });
                // the rain law the wizard showed, from the model, goes back as it was
                csiLeggePioggia lp = (csiLeggePioggia)m.getObject(3122, 1);
                // Non-zero values show the wizard displayed a real rain law, so the next equality
                // isn't just 0 = 0.
                Assert.True(a > 0 && n > 0);
                Assert.Equal(new[] { (double)a, (double)n }, new[] { lp.a, lp.n });
            }
        }

        [Fact]
        public void A_channel_network_s_wizard_edits_its_wizard_data_and_OK_hands_them_to_the_network()
        {
            using (ProgramSession s = new ProgramSession())
            {
                csiDefNet c = new csiDefNet(s.Dir);
                c.app = csiTaskManager.app;
                c.handleCommand = edsCommandManager.handleCommand;
                c.subComponents.Add(new edsApp(c));
                c.registerObjects();
                c.FileName = Path.Combine(s.Dir, "canali.can");
                c.onLoad(true);
                // The rain law is set to 45 and 0.4 before the workflow; the wizard data must show
                // a = 45, and both values must be unchanged afterwards.
                csiLeggePioggia lp = (csiLeggePioggia)c.getObject(3122, 1);
                lp.a = 45;
                lp.n = 0.4;
                object dati = null;
                s.Answer(w => w is frmWizardTerrain && ProgramSession.Button("OK")(w));
                s.Answer(w =>
                {
                    if (!(w is frmWizardDefNet)) return false;
                    dati = ProgramSession.all(w).OfType<PropertyGrid>().First().SelectedObject;
                    // Set through TypeDescriptor, as the PropertyGrid itself would set them.
                    TypeDescriptor.GetProperties(dati)["Nome"].SetValue(dati, "Canali Sud");
                    TypeDescriptor.GetProperties(dati)["Tipo"].SetValue(dati, "bonifica");
                    return ProgramSession.Button("OK")(w);
                });

                c.startWorkflow();

                Assert.IsType<csiWizardDataDefNet>(dati);
                Assert.Equal(45.0, ((csiWizardDataDefNet)dati).legpio1_a);
                csiReteCanali rete = (csiReteCanali)c.getMainObject();
                Assert.Equal(new[] { "Canali Sud", "bonifica" }, new[] { rete.Nome, rete.Tipo });
                Assert.Equal(new[] { 45.0, 0.4 }, new[] { lp.a, lp.n });
            }
        }
    }
}
