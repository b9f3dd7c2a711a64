/*
 * Static helpers that open a CAD view on a component and return facts about a drawing file as a
 * string dictionary. GetExtends asks the view for the file's limits and, when a point array comes
 * back, returns its first two points as X1, Y1, X2 and Y2, or null otherwise. GetLayers runs
 * getLayers on the file and returns a dictionary whose only entry is NumLayers set to "0".
 */
using System.Collections.Generic;
using System.Windows.Forms;

using selbeZa;
using edsLibrary;

using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;

using melnoMex;
using VectorDraw.Professional.vdDatabase3;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCommandLine;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCommands;
using VectorDraw.vdDwg_Dxf_Importator;
using VectorDraw.Professional.vdBinaryIO;

namespace lorveTro
{
    public static class edsCADQuery
    {
        public static void init()
        {
        }

        public static Dictionary<string, string> GetLayers(csiComponent component, string filename)
        {
            edsCADView cad = new edsCADView(component);
            cad.getLayers(filename);

            Dictionary<string, string> par = new Dictionary<string, string>();

            par.Add("NumLayers", "0");

            return par;
        }

        public static Dictionary<string, string> GetExtends(csiComponent component, string filename)
        {
            edsCADView cad = new edsCADView(component);
            // The first two elements are read as the two corners, so any non-null result must hold
            // at least two points.
            point3D[] xx = cad.getLimits(filename);
            if (xx != null)
            {
                Dictionary<string, string> par = new Dictionary<string, string>();

                // The coordinates are written with plain double.ToString(), so the decimal
                // separator follows the current culture.
                par.Add("X1", (xx[0].x.ToString()));
                par.Add("Y1", (xx[0].y.ToString()));
                par.Add("X2", (xx[1].x.ToString()));
                par.Add("Y2", (xx[1].y.ToString()));

                return par;
            }
            return null;
        }
    }
}
