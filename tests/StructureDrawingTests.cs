/*
 * Draws a two-node frame bar through a CAD view on a VectorDraw control. It checks that every
 * figure labelled with the bar's link lands on the sub-layer "AstaStruttura.Aste". The model lives
 * in a temporary folder that is deleted at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using lorveTro;
using selbeZa;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace tests
{
    public class StructureDrawingTests
    {
        class Modello : csiComponent { public Modello(string path) : base(path) { } }

        [Fact]
        public void A_frame_bar_is_drawn_on_its_bars_sub_layer()
        {
            string dir = ModelSetup.cartella();
            Modello c = new Modello(dir);
            c.FileName = Path.Combine(dir, "telaio.struct2D");
            c.registerObject(new csiNodoStruttura(c));
            c.registerObject(new csiAstaStruttura(c));
            // Node "1" sits at x = 0 and node "2" at x = 4; these are the ends the bar joins by
            // name.
            for (int i = 0; i < 2; i++)
                ModelSetup.nuovo<csiNodoStruttura>(c, n => { n.Nome = (i + 1).ToString(); n.setX(0, 4 * i); n.setY(0, 0); });
            csiAstaStruttura a = ModelSetup.nuovo<csiAstaStruttura>(c, x => { x.Nome = "1"; x.Nodo1 = "1"; x.Nodo2 = "2"; });

            edsCADView view = new edsCADView(c);
            // The view is aimed at the bar by its type, ID and object; its figures are then found
            // by the bar's link label.
            view.ot_type = a.csiType();
            view.objID = a.ID;
            view.csiObjDraw = a;
            VectorDrawBaseControl ctl = new VectorDrawBaseControl();
            view.setDraw(ctl, null, new Form());
            view.RefreshView();

            vdFigure[] asta = ctl.ActiveDocument.ActiveLayOut.Entities.Where(f => f.Label == a.getLink()).ToArray();
            Assert.NotEmpty(asta);
            Assert.All(asta, f => Assert.Equal("AstaStruttura.Aste", f.Layer.Name));
            Directory.Delete(dir, true);
        }
    }
}
