/*
 * Trims or extends two arcs or lines so they meet at one of their intersection points, forming a
 * sharp corner. Fillet intersects the curves with both extended and swaps the requested end of a
 * curve whose bulge is negative. It keeps only intersections that Testpointside places on the
 * requested end of each curve. After sorting by checkvertex, the first kept point is written into
 * both curves by Fixfilletcurve, which changes them in place.
 */
using Microsoft.VisualBasic;
using System;
using VectorDraw.Geometry;
//读入依赖程序集
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using VectorDraw.Actions;

//'FilletCurvs'---把两条曲线倒成理论上的直角-------------------------------常用工具

namespace TelteVio
{
    internal static class FilletCurves
    {
        /// <summary>
        /// Names which end of a curve is moved to the corner point.
        /// </summary>
        public enum Intersectionside
        {
            Start,
            End
        }
        //'---需要判断倒在直与直的那一半直线部分，以及判断倒在圆与直的那一半部分-------------------------------------------重要工具

        private static bool Testpointside(vdCurve curv1, FilletCurves.Intersectionside i1, gPoint pt)
        {

            //'调入圆弧值
            if (curv1 is vdArc)
            {

                var arc1 = curv1 as vdArc;

                // Angle swept from the arc's start angle to the point, normalized by
                // Globals.FixAngle; the branches below compare it with the arc's end parameter and
                // with a full turn.
                double ang1 = Globals.FixAngle(arc1.Center.GetAngle(pt) - arc1.StartAngle);

                // Point inside the arc's span: it counts as Start in the first half of the span
                // and as End in the second half.
                if (ang1 >= 0 && ang1 <= arc1.getEndParam())
                {
                    if (i1 == Intersectionside.Start)
                    {
                        if (ang1 < arc1.getEndParam() * 0.5)
                            return true;
                    }
                    else
                    {
                        if (ang1 > arc1.getEndParam() * 0.5)
                            return true;
                    }
                }
                else
                {
                    // Point outside the span: ang1 minus the end parameter is the gap past the
                    // end, and 2π minus ang1 is the gap back to the start, so Start wins when the
                    // start is nearer; e.g. end parameter π/2 and ang1 3π/2 give π against π/2, so
                    // Start.
                    if (i1 == Intersectionside.Start)
                    {
                        if (ang1 - arc1.getEndParam() > 2 * 
                            System.Math.PI  - ang1)
                            return true;
                    }
                    else
                    {
                        if (ang1 - arc1.getEndParam() < 2 * 
                            System.Math.PI - ang1)
                            return true;
                    }
                }

                return false;
            }

            //'---判断倒角点在二点之间的哪部分:2013/11/3，增加:包括斜线的倒角-------------------------
            if (curv1.PointOnCurve(pt, false))
            {

                // Point on the unextended curve: Start when its parameter is below half the
                // length, End when above; a point exactly at the middle matches neither.
                if (i1 == Intersectionside.Start)
                {

                    if (curv1.getParamAtPoint(pt) < curv1.Length() * 0.5)
                    {
                        return true;
                    }

                }
                else
                {
                    if (curv1.getParamAtPoint(pt) > curv1.Length() * 0.5)
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                //'---斜线的倒角----------------------------
                double newang1 = curv1.getStartPoint().GetAngle(curv1.getEndPoint());

                // Off the curve: Start only if the direction from the point to the start matches
                // the start-to-end direction, so the point lies before the start; End only if
                // end-to-point matches, so it lies past the end.
                if (i1 == Intersectionside.Start)
                {
                    if (Globals.AreEqualAngle(pt.GetAngle(curv1.getStartPoint()), newang1))
                    {
                        return true;
                    }
                }
                else
                {

                    if (Globals.AreEqualAngle(curv1.getEndPoint().GetAngle(pt), newang1))
                    {
                        return true;
                    }
                }

                return false;

            }

        }


        //'---根据点修改圆弧的起始与终始角度,或者线的起点与终点到相应的位置-------------------------------------------重要工具
        private static void Fixfilletcurve(vdCurve curv1, Intersectionside i1, gPoint pt)
        {
            //'调入圆弧值

            if (curv1 is vdArc)
            {

                var arc1 = curv1 as vdArc;


                // Center and radius stay fixed and only the chosen end angle turns toward the
                // point, so the point should lie on the arc's circle, as intersections with the
                // extended arc do.
                if (i1 == Intersectionside.Start)
                {
                    arc1.StartAngle = arc1.Center.GetAngle(pt);
                }
                else
                {
                    arc1.EndAngle = arc1.Center.GetAngle(pt);
                }
            }
            else
            {
                // Any curve that is not an arc is handled as a line.
                var curv11 = curv1 as vdLine;

                if (i1 == Intersectionside.Start)
                {
                    curv11.StartPoint = pt;
                }
                else
                {
                    curv11.EndPoint = pt;

                }

            }
        }


        //'---有关倒角的程序-------------------------------------------重要工具
        public static bool Fillet(vdCurve curv1
                        , vdCurve curv2
                        , Intersectionside i1
                        , Intersectionside i2
                        , double bulge1
                        , double bulge2
                        , gPoint checkvertex)
        {

            //'---求交点-------------------------------------------

            gPoints pts1 = new gPoints();


            // VdIntExtendBoth lets the corner lie beyond either curve's current ends, so a gap can
            // be closed as well as an overlap trimmed.
            if (! curv1.IntersectWith(curv2, VdConstInters.VdIntExtendBoth, pts1))
            {
                return false;
            }

            //'---考虑多段线的方向问题--------------------------------------------------------------

            if (bulge1 < 0)
            {
                // A negative bulge swaps the requested side, so the caller's side is mapped onto
                // the curve's own start and end.
                switch (i1)
                {
                    case Intersectionside.Start:
                        i1 = Intersectionside.End;
                        break;
                    case Intersectionside.End:
                        i1 = Intersectionside.Start;
                        break;
                }
            }


            if (bulge2 < 0)
            {
                switch (i2)
                {
                    case Intersectionside.Start:
                        i2 = Intersectionside.End;
                        break;
                    case Intersectionside.End:
                        i2 = Intersectionside.Start;
                        break;
                }
            }


            //'---把交点放进一个数组pts中-----------------------------------

            gPoints pts = new gPoints();

            // A point is kept only when it lies on the requested end of both curves, so an arc's
            // two intersections can leave zero, one or two points.
            foreach (var pt in pts1) {
                //'判断相对位置
                if (Testpointside(curv1, i1, pt) &&
                        Testpointside(curv2, i2, pt))
                {
                    pts.Add(pt);
                }
            }

            if (pts.Count == 0)
                return false;

            pts.shortByPointOrigin(checkvertex); //sort the points so the nearest one comes first


            // Both curves are moved to this same point, so they meet exactly there.
            var pt1 = pts[0];

            Fixfilletcurve(curv1, i1, pt1);
            Fixfilletcurve(curv2, i2, pt1);

            return true;

        }

    }



}
