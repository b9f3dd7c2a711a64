/*
 * With the SaveViews setting on, a calculation model copied from the shared standard file is
 * opened. Its data editor for one type is moved and resized, then the model is saved, closed and
 * opened again. The reopened model must bring back a single data editor for that type at the same
 * bounds, without any dialog. The finally block turns SaveViews off again for later tests.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace tests
{
    public class OpenViewsTests
    {
        [Fact]
        public void With_Salva_posizione_viste_a_model_reopens_its_editors_where_they_were()
        {
            using (var s = new ProgramSession())
            {
                csiConfig.setValue("SaveViews", true);
                try
                {
                    string file = Path.Combine(s.Dir, "calcoli.mapps");
                    File.Copy(Path.Combine(s.Dir, "shared", "standard.mapps"), file);
                    csiComponent c = csiTaskManager.OpenCsiComponent(s.Window, file, false, false);
                    int t = c.getCsiTypeByName("CalcPortataBacino");
                    // Makes sure the object at index 1, which the editor is opened on, is there.
                    c.checkSingleObj(t);
                    csiActionCommand.ShowDataEdit(c, s.Window, t, 1);
                    // Pumps messages so the new editor is registered among the model's views.
                    Application.DoEvents();
                    Form editor = (Form)c.views.Single(v => v.getTypeView() == (int)csiComponent.eViewEditor.eVE_DataEditor);
                    editor.Location = new Point(40, 30);
                    editor.Size = new Size(420, 380);
                    c.Save();
                    foreach (IEdsView v in c.views.ToArray()) v.CloseView();
                    // Removed so the second OpenCsiComponent reads the saved file.
                    csiTaskManager.Domains.Remove(c);
                    Application.DoEvents();

                    c = csiTaskManager.OpenCsiComponent(s.Window, file, false, false);
                    Application.DoEvents();
                    IEdsView[] riaperti = c.views.Where(v => v.getTypeView() == (int)csiComponent.eViewEditor.eVE_DataEditor).ToArray();
                    Assert.Single(riaperti);
                    Assert.Equal(t, ((melnoMex.frmDataEditor)riaperti[0]).csiObj.csiType());
                    Assert.Equal(new Rectangle(40, 30, 420, 380), ((Form)riaperti[0]).Bounds);
                    Assert.Empty(s.Dialogs);
                }
                finally { csiConfig.setValue("SaveViews", false); }
            }
        }
    }
}
