using System;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// Sistema riferimento cartesiano 2D
    /// </summary>
    public class SistemaRiferimento2D
    {

        public double xo; // coordinata x origine riferimento globale
        public double yo; // coordinata y origine riferimento globale
        public double alfa; // angolo asse x con x globale

        /// <summary>
        /// Scratch matrices reused on every Global2Local call, so one instance should not convert
        /// points from two threads at once.
        /// </summary>
        public Matrix matA;
        public Matrix matB;
        public Matrix matX;

        public bool bInvertX; // se settato x sarà invertito
        public bool bInvertY; // se settato y sarà invertito

        /// <summary>
        /// Nuovo sistema xo,yo,alfa,maccanismo moltiplicativo per ribaltamento riferimenti e modifica parametri
        /// </summary>
        /// <param name="xo"></param>
        /// <param name="yo"></param>
        /// <param name="alfa"></param>
        /// <param name="bInvertX"></param>
        /// <param name="bInvertY"></param>
        public SistemaRiferimento2D(double xo, double yo, double alfa, bool bInvertX, bool bInvertY)
        {
            set(xo, yo, alfa);

            matA = new Matrix(2, 2);
            matB = new Matrix(2, 1);
            matX = new Matrix(2, 1);

            this.bInvertX = bInvertX;
            this.bInvertY = bInvertY;
        }

        /// <summary>
        /// Modifica parametri origine e rotazione riferimento locale
        /// </summary>
        /// <param name="xo"></param>
        /// <param name="yo"></param>
        /// <param name="alfa"></param>
        public void set(double xo, double yo, double alfa)
        {
            this.xo = xo;
            this.yo = yo;
            this.alfa = alfa;
        }

        /// <summary>
        /// Metodo per passaggio da Locale a Globale
        /// </summary>
        /// <param name="p"></param>
        public void Local2Global(point2D p)
        {
            double x, y;
            // alfa is kept in degrees and the rotation is counterclockwise. Example: xo=10, yo=0,
            // alfa=90 and p=(1,0) give about (10,1).
            double angle = alfa * Math.PI / 180;

            // Flips are applied in local coordinates before rotating. Global2Local applies them
            // after, so a round trip gives back the point.
            if (bInvertX) p.x = -p.x;
            if (bInvertY) p.y = -p.y;

            x = xo + p.x * Math.Cos(angle) - p.y * Math.Sin(angle);
            y = yo + p.x * Math.Sin(angle) + p.y * Math.Cos(angle);

            // The point is changed in place and nothing is returned.
            p.x = x;
            p.y = y;
        }

        public void Local2Global(point3D p)
        {
            // Only x and y are converted; z keeps its value.
            point2D p2 = new point2D(p.x, p.y);

            Local2Global(p2);
            p.x = p2.x;
            p.y = p2.y;
        }

        /// <summary>
        /// Metodo per passaggio da Globale a Locale
        /// </summary>
        /// <param name="p"></param>
        public void Global2Local(point2D p)
        {

            double angle = alfa * Math.PI / 180;

            // Rotation matrix for alfa, with the offset from the origin as right-hand side; the
            // local point is read back from matX. Indices are 1-based.
            matA.set(1, 1, Math.Cos(angle));
            matA.set(1, 2, -Math.Sin(angle));
            matA.set(2, 1, Math.Sin(angle));
            matA.set(2, 2, Math.Cos(angle));

            matB.set(1, 1, p.x - xo);
            matB.set(2, 1, p.y - yo);

            matX.gauss(matA, matB);

            p.x = matX.get(1, 1);
            p.y = matX.get(2, 1);

            if (bInvertX) p.x = -p.x;
            if (bInvertY) p.y = -p.y;
        }

        public void Global2Local(point3D p)
        {
            point2D p2 = new point2D(p.x, p.y);

            Global2Local(p2);
            p.x = p2.x;
            p.y = p2.y;
        }

        //
        // OFFSET
        //

        public static point3D[] traslaPerpAsse(point3D[] points, double delta)
        {
            // The input array itself is returned when there is nothing to shift or it is not a
            // two-point segment.
            if (points == null) return points;

            if (delta == 0) return points;
            if (points.Length != 2) return points;

            // Converted to degrees because the frame constructor takes alfa in degrees.
            double angle = geometry.calcAngle(points[0].x, points[0].y, points[1].x, points[1].y) * 180/Math.PI;
            double dist = geometry.calcDist(points[0], points[1]);

            SistemaRiferimento2D sys = new SistemaRiferimento2D(points[0].x, points[0].y, angle, false, false);

            // Start and end lie on the local x axis at 0 and dist, so moving y by delta shifts the
            // segment sideways and keeps its length. New points are returned and the inputs are
            // not changed.
            point3D pr0 = new point3D(0,delta);
            point3D pr1 = new point3D(dist, delta);

            sys.Local2Global(pr0);
            sys.Local2Global(pr1);

            return new point3D[] { pr0, pr1 };

        }

    }
}
