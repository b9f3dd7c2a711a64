/*
 * Builds 2D outlines of hollow cross-sections as point lists for drawing. Both methods take pto as
 * the bottom-centre reference point, with B and H as the inner opening and s as the wall
 * thickness, and return polylines that start at pto and are not closed back to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class Shape
    {

        //
        // Scatolare e trapezi
        //

        /// <summary>
        /// generazione profilo scatolare
        /// </summary>
        /// <param name="pto"></param>profilo
        /// <param name="B"></param>base profilo
        /// <param name="H"></param> altezza profilo
        /// <param name="s"></param> spessore forma in punti su asse 
        /// <returns></returns>
        public static List< point2D[]> getScatolarePoints(point2D pto, double B, double H, double s)
        {
            // Outer size adds one wall on each side, so with B=2, H=1, s=0.2 the outer box is 2.4
            // wide and 1.4 high.
            double sLarg = B + 2 * s;
            double sAlt = H + 2 * s;

            // polilinea esterna
            List<point2D> p1 = new List<point2D>();

            // Goes from pto right to the outer bottom corner, up, across the top and down to the
            // opposite bottom corner: x = ±1.2, top y = 1.4 in the example above.
            p1.Add(new point2D(pto.x, pto.y));
            p1.Add(new point2D(pto.x + sLarg / 2, pto.y));
            p1.Add(new point2D(pto.x + sLarg / 2, pto.y + sAlt));
            p1.Add(new point2D(pto.x - sLarg / 2, pto.y + sAlt));
            p1.Add(new point2D(pto.x - sLarg / 2, pto.y));

            // polilinea interna
            List<point2D> p2 = new List<point2D>();

            // The inner opening sits s above pto: in the example x = ±1 and y runs from 0.2 to
            // 1.2.
            p2.Add(new point2D(pto.x , pto.y +s));
            p2.Add(new point2D(pto.x + B / 2, pto.y + s));
            p2.Add(new point2D(pto.x + B / 2, pto.y + s + H));
            p2.Add(new point2D(pto.x -  B / 2, pto.y + s + H));
            p2.Add(new point2D(pto.x - B / 2, pto.y + s));


            List<point2D[]> polilinee = new List<point2D[]>();

            polilinee.Add(p1.ToArray());
            polilinee.Add(p2.ToArray());
            
            return polilinee;

        }

        /// <summary>
        /// Returns one open polyline tracing a U-shaped channel whose walls slope at beta degrees
        /// from the horizontal, outer bottom edge first, then each wall and the inner floor.
        /// </summary>
        public static point2D[] getTrapeziaPoints(point2D pto, double B, double H, double beta, double s)
        {
            double tangenteBeta = Math.Tan(beta * Math.PI / 180);
            double base2 = B + s;
            double altezza2 = H + s;
            // Horizontal run of a wall of thickness s at that slope, used for both the bottom and
            // top offsets.
            double deltax = (s / tangenteBeta);
            double deltax2 = (s / tangenteBeta);
            double deltax3 = (H / tangenteBeta);

            // polilinea esterna
            List<point2D> p1 = new List<point2D>();

            // With B=2, H=1, beta=45, s=0.5 the points are (0,0), (1.5,0), (2.5,1.5), (2,1.5),
            // (1,0.5), (-1,0.5), (-2,1.5), (-2.5,1.5), (-1.5,0).
            p1.Add(new point2D(pto.x, pto.y));
            p1.Add(new point2D(pto.x + B / 2 + deltax, pto.y));
            p1.Add(new point2D(pto.x + B / 2  + deltax3 + deltax2, pto.y + s + H));
            p1.Add(new point2D(pto.x + B / 2 + deltax3, pto.y + s + H));
            p1.Add(new point2D(pto.x + B / 2, pto.y + s));
            p1.Add(new point2D(pto.x - B / 2, pto.y + s));
            p1.Add(new point2D(pto.x - B / 2 - deltax3, pto.y + s + H));
            p1.Add(new point2D(pto.x - B / 2 - deltax3 - deltax2, pto.y + s + H));
            p1.Add(new point2D(pto.x - B / 2 - deltax, pto.y ));

            return p1.ToArray();

        }

    }

}
