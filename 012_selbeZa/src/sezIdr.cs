// Section hydraulics: area, wetted perimeter, hydraulic radius and uniform flow of circular, egg, Swiss, rectangular, trapezoidal, box and polygonal sections.
using System;
using System.Collections.Generic;
using System.Linq;

// csiRDRete.cs imports the namespace sezIdr; the section classes themselves live in selbeZa.
namespace sezIdr { }

namespace selbeZa
{
    /// <summary>
    /// A cross-section with its resistance formula. Uniform flow Q = A·χ·√(R·i) with χ from the formula: Gauckler-Strickler
    /// χ = Ks·R^(1/6), Manning χ = R^(1/6)/n, Kutter χ = 100√R/(m+√R), Bazin χ = 87/(1+γ/√R). Open and closed sections alike are
    /// a polyline from the left top down and round to the right top (metres); a closed one counts its top when full.
    /// </summary>
    public abstract class sezIdr
    {
        public enum TipoFormulaPL { GS, MS, CK, CB }

        public enum tiposez { circ, ovoid, swiss, ribas, rett, trap, scat, gen }

        /// <summary>The network engine under the name csiRDRete.cs reads its lists by.</summary>
        public class FgnNet : selbeZa.FgnNet { }

        public string nome;
        public tiposez tipo;
        public TipoFormulaPL formula;
        public double coeff;
        protected point2D[] punti;
        protected bool bChiusa;

        protected sezIdr(string nome, tiposez tipo, TipoFormulaPL formula, double coeff)
        {
            this.nome = nome;
            this.tipo = tipo;
            this.formula = formula;
            this.coeff = coeff;
        }

        /// <summary>The formula's coefficient as Manning's n (Kutter and Bazin taken at R = 1 m).</summary>
        public static double getKms(TipoFormulaPL formula, double c)
        {
            switch (formula)
            {
                case TipoFormulaPL.GS: return 1 / c;
                case TipoFormulaPL.CK: return (c + 1) / 100;
                case TipoFormulaPL.CB: return (1 + c) / 87;
                default: return c;
            }
        }

        public double getChi(double R)
        {
            if (R <= 0) return 0;
            switch (formula)
            {
                case TipoFormulaPL.GS: return coeff * Math.Pow(R, 1.0 / 6);
                case TipoFormulaPL.MS: return Math.Pow(R, 1.0 / 6) / coeff;
                case TipoFormulaPL.CK: return 100 * Math.Sqrt(R) / (coeff + Math.Sqrt(R));
                default: return 87 / (1 + coeff / Math.Sqrt(R));
            }
        }

        public point2D[] getPunti() { return punti; }

        public double getHTot() { return punti.Max(p => p.y) - punti.Min(p => p.y); }

        public double getCordaMax()
        {
            return punti.Max(p => p.x) - punti.Min(p => p.x);
        }

        // Area and wetted perimeter below the level h over the bottom.
        void wet(double h, out double A, out double P)
        {
            double y0 = punti.Min(p => p.y), lev = y0 + h;
            A = P = 0;
            for (int k = 1; k < punti.Length; k++)
            {
                point2D a = punti[k - 1], b = punti[k];
                if (a.y >= lev && b.y >= lev) continue;
                if (a.y > lev) a = cut(a, b, lev);
                else if (b.y > lev) b = cut(b, a, lev);
                P += Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
                A += (b.x - a.x) * (lev - (a.y + b.y) / 2);
            }
            A = Math.Abs(A);
            if (bChiusa && h >= getHTot() - 1e-9) P += Math.Abs(punti[punti.Length - 1].x - punti[0].x);
        }

        static point2D cut(point2D p, point2D q, double lev)
        {
            double t = (lev - q.y) / (p.y - q.y);
            return new point2D(q.x + t * (p.x - q.x), lev);
        }

        public double getA(double h) { double A, P; wet(Math.Min(h, getHTot()), out A, out P); return A; }

        public double getP(double h) { double A, P; wet(Math.Min(h, getHTot()), out A, out P); return P; }

        public double getR(double h) { double A, P; wet(Math.Min(h, getHTot()), out A, out P); return P > 0 ? A / P : 0; }

        /// <summary>Uniform flow (m³/s) at the depth h for the slope i (fraction).</summary>
        public double getQu(double h, double i)
        {
            double A, P;
            wet(Math.Min(h, getHTot()), out A, out P);
            if (P <= 0 || i <= 0) return 0;
            double R = A / P;
            return A * getChi(R) * Math.Sqrt(R * i);
        }

        public double getVu(double h, double i)
        {
            double A = getA(h);
            return A > 0 ? getQu(h, i) / A : 0;
        }

        /// <summary>Uniform flow of the full section.</summary>
        public double getQuMax(double i) { return getQu(getHTot(), i); }

        /// <summary>Uniform-flow depth for the flow Q (the full height when Q exceeds the largest flow below it).</summary>
        public double getHu(double Q, double i)
        {
            double H = getHTot(), hmax = H, qmax = 0;
            for (int k = 1; k <= 100; k++)
            {
                double q = getQu(H * k / 100, i);
                if (q > qmax) { qmax = q; hmax = H * k / 100; }
            }
            if (Q >= qmax) return hmax;
            double lo = 0, hi = hmax;
            for (int k = 0; k < 60; k++)
            {
                double m = (lo + hi) / 2;
                if (getQu(m, i) < Q) lo = m; else hi = m;
            }
            return (lo + hi) / 2;
        }

        protected static point2D[] profilo(Func<double, double> w, double H, int N)
        {
            List<point2D> l = new List<point2D>();
            for (int k = N; k >= 0; k--) l.Add(new point2D(-w(H * k / N), H * k / N));
            for (int k = 0; k <= N; k++) l.Add(new point2D(w(H * k / N), H * k / N));
            return l.ToArray();
        }
    }

    public class sezCirc : sezIdr
    {
        public sezCirc(string nome, double D, TipoFormulaPL formula, double coeff) : base(nome, tiposez.circ, formula, coeff)
        {
            bChiusa = true;
            int N = 360;
            punti = new point2D[N + 1];
            for (int k = 0; k <= N; k++)
            {
                double t = Math.PI / 2 + 2 * Math.PI * k / N;
                punti[k] = new point2D(D / 2 * Math.Cos(t), D / 2 + D / 2 * Math.Sin(t));
            }
        }
    }

    /// <summary>The normal egg (B = 2r, H = 3r): top circle r, side arcs 3r, invert arc r/2.</summary>
    public class sezOvoid : sezIdr
    {
        public sezOvoid(string nome, double H, TipoFormulaPL formula, double coeff) : this(nome, H, tiposez.ovoid, formula, coeff) { }

        protected sezOvoid(string nome, double H, tiposez tipo, TipoFormulaPL formula, double coeff) : base(nome, tipo, formula, coeff)
        {
            bChiusa = true;
            double r = H / 3;
            punti = profilo(y =>
            {
                if (y <= 0.2 * r) return Math.Sqrt(Math.Max(0, r * r / 4 - (y - r / 2) * (y - r / 2)));
                if (y <= 2 * r) return -2 * r + Math.Sqrt(9 * r * r - (y - 2 * r) * (y - 2 * r));
                return Math.Sqrt(Math.Max(0, r * r - (y - 2 * r) * (y - 2 * r)));
            }, H, 300);
        }
    }

    /// <summary>The Swiss profile, taken with the egg's geometry.</summary>
    public class sezSwiss : sezOvoid
    {
        public sezSwiss(string nome, double H, TipoFormulaPL formula, double coeff) : base(nome, H, tiposez.swiss, formula, coeff) { }
    }

    /// <summary>Rectangle B×H; chiusa ≠ 0 for a closed box culvert.</summary>
    public class sezRett : sezIdr
    {
        public sezRett(string nome, double B, double H, int chiusa, TipoFormulaPL formula, double coeff) : base(nome, tiposez.rett, formula, coeff)
        {
            bChiusa = chiusa != 0;
            punti = new point2D[] { new point2D(-B / 2, H), new point2D(-B / 2, 0), new point2D(B / 2, 0), new point2D(B / 2, H) };
        }
    }

    /// <summary>Trapezium of bottom width B, height H and side slope m (horizontal per unit height).</summary>
    public class sezTrap : sezIdr
    {
        public sezTrap(string nome, double B, double H, double m, TipoFormulaPL formula, double coeff) : base(nome, tiposez.trap, formula, coeff)
        {
            punti = new point2D[] { new point2D(-B / 2 - m * H, H), new point2D(-B / 2, 0), new point2D(B / 2, 0), new point2D(B / 2 + m * H, H) };
        }
    }

    /// <summary>
    /// Closed box B×H with a low-flow channel bf×hf in the floor (fondello: 0 none, 1 central, 2 lateral). The roughness of the
    /// channel (coeffFondello) is kept; the section uses the walls' one.
    /// </summary>
    public class sezScat : sezIdr
    {
        public double coeffFondello;

        public sezScat(string nome, int fondello, double B, double H, double bf, double hf, TipoFormulaPL formula, double coeff, double coeffFondello)
            : base(nome, tiposez.scat, formula, coeff)
        {
            bChiusa = true;
            this.coeffFondello = coeffFondello;
            if (fondello == 0 || bf <= 0 || hf <= 0)
                punti = new point2D[] { new point2D(-B / 2, H), new point2D(-B / 2, 0), new point2D(B / 2, 0), new point2D(B / 2, H) };
            else
            {
                double x0 = fondello == 1 ? -bf / 2 : -B / 2, x1 = x0 + bf;
                List<point2D> l = new List<point2D> { new point2D(-B / 2, H + hf) };
                if (fondello != 1) l.Add(new point2D(-B / 2, 0)); else { l.Add(new point2D(-B / 2, hf)); l.Add(new point2D(x0, hf)); l.Add(new point2D(x0, 0)); }
                l.Add(new point2D(x1, 0)); l.Add(new point2D(x1, hf)); l.Add(new point2D(B / 2, hf)); l.Add(new point2D(B / 2, H + hf));
                punti = l.ToArray();
            }
        }
    }

    /// <summary>A section given by its points (left bank, bed, right bank).</summary>
    public class sezGen : sezIdr
    {
        public sezGen(string nome, point2D[] punti, TipoFormulaPL formula, double coeff) : base(nome, tiposez.gen, formula, coeff)
        {
            this.punti = punti;
        }
    }
}
