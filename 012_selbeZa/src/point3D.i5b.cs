// Plan coincidence of two points within a tolerance (issue 5, round 2).
using System;

namespace selbeZa
{
    public static class point3DPlan
    {
        /// <summary>True when the plan distance of the two points is no more than prec.</summary>
        public static bool Equal2D(this point3D a, point3D b, double prec)
        {
            double dx = a.x - b.x, dy = a.y - b.y;
            return Math.Sqrt(dx * dx + dy * dy) <= prec;
        }
    }
}
