// Masonry piers (EdiMur): local-to-global coordinates and the in-plane check of a pier (NTC 2018 §7.8.2.2, C8.7.1): kN, m, strengths and moduli in MPa.
using System;

namespace selbeZa
{
    public static partial class EdiMur
    {
        public enum combinazione { sismica_SLV }

        /// <summary>A masonry type: specific weight ps, mean compressive strength fm, shear strength tau0, moduli E and G.</summary>
        public class TipoMuratura
        {
            public string nome;
            public int tipo;
            public double ps, fm, tau0, E, G;

            public TipoMuratura(string nome, int tipo, double ps, double fm, double tau0, double E, double G)
            {
                this.nome = nome; this.tipo = tipo; this.ps = ps; this.fm = fm; this.tau0 = tau0; this.E = E; this.G = G;
            }
        }

        /// <summary>
        /// A pier of length L and thickness t, heights h (deformable), h1 and h2. The arrays hold one value per load
        /// condition from slot 1 on (Nt from above, N2d of the floor, Nbalc of balconies, V shear); slot 0 holds the
        /// combined design values and the check.
        /// </summary>
        public class SettoMurario
        {
            public const int N = 2;
            public int index;
            public double L, t, h, h1, h2, Kx, fmd, fvd;
            public double[] Nt = new double[N], N2d = new double[N], Nbalc = new double[N], V = new double[N];
            public double[] Pp = new double[N], Nb = new double[N], Ned = new double[N], Ved = new double[N], Med = new double[N];
            public double[] Mu = new double[N], Vt = new double[N], Zc = new double[N], TSF = new double[N];
            public string[] verifiche = new string[N];

            public SettoMurario(int index, double L, double t) { this.index = index; this.L = L; this.t = t; }
        }

        /// <summary>The global point of the local one (u along the axis rotated by alfa radians, v across it) from the origin x0, y0.</summary>
        public static void TrasformaCoordinate(double x0, double y0, double alfa, double u, double v, ref double x, ref double y)
        {
            x = x0 + u * Math.Cos(alfa) - v * Math.Sin(alfa);
            y = y0 + u * Math.Sin(alfa) + v * Math.Cos(alfa);
        }

        /// <summary>
        /// In-plane check of the pier, fixed at both ends. Per condition: self weight Pp and base axial force Nb; combined
        /// (seismic combination, factors 1): Ned = ΣNb, Ved = ΣV, Med = Ved·h/2. Strengths fmd = fm/gammaM, fvd = tau0/gammaM (MPa; ×1000 to kN/m² in the formulas);
        /// rocking Mu = L²·t·σ0/2·(1 - σ0/(0.85·fmd)), σ0 = Ned/(L·t); diagonal cracking Vt = L·t·1.5·fvd/b·√(1 + σ0/(1.5·fvd)),
        /// b = h/L within 1..1.5; compressed length Zc = Ned/(0.85·fmd·t); Vt[0] the lower of the shear and rocking (2·Mu/h)
        /// strengths; TSF the larger demand/capacity ratio; stiffness Kx = 1/(h³/(12·E·I) + 1.2·h/(G·A)).
        /// </summary>
        public static void verificaSettoNelPiano(combinazione comb, ref SettoMurario s, TipoMuratura mur, double gammaM)
        {
            double A = s.L * s.t, I = s.t * Math.Pow(s.L, 3) / 12, E = mur.E * 1000, G = mur.G * 1000;
            s.fmd = mur.fm / gammaM;
            s.fvd = mur.tau0 / gammaM;
            double fmd = s.fmd * 1000, fvd = s.fvd * 1000;
            s.Kx = s.h > 0 && E > 0 && G > 0 ? 1 / (Math.Pow(s.h, 3) / (12 * E * I) + 1.2 * s.h / (G * A)) : 0;
            double Ned = 0, Ved = 0;
            for (int k = 1; k < SettoMurario.N; k++)
            {
                s.Pp[k] = k == 1 ? mur.ps * A * s.h : 0;
                s.Nb[k] = s.Nt[k] + s.N2d[k] + s.Nbalc[k] + s.Pp[k];
                Ned += s.Nb[k];
                Ved += Math.Abs(s.V[k]);
            }
            s.Ned[0] = Ned;
            s.Ved[0] = Ved;
            s.Med[0] = Ved * s.h / 2;
            double sigma0 = A > 0 ? Ned / A : 0;
            s.Mu[0] = fmd > 0 && sigma0 > 0 ? Math.Max(0, s.L * s.L * s.t * sigma0 / 2 * (1 - sigma0 / (0.85 * fmd))) : 0;
            s.Zc[0] = fmd > 0 && s.t > 0 ? Math.Min(s.L, Ned / (0.85 * fmd * s.t)) : 0;
            double b = Math.Max(1, Math.Min(1.5, s.L > 0 ? s.h / s.L : 1));
            double Vtaglio = fvd > 0 ? A * 1.5 * fvd / b * Math.Sqrt(Math.Max(0, 1 + sigma0 / (1.5 * fvd))) : 0;
            double Vflex = s.h > 0 ? 2 * s.Mu[0] / s.h : 0;
            s.Vt[0] = Math.Min(Vtaglio, Vflex);
            double rM = s.Mu[0] > 0 ? s.Med[0] / s.Mu[0] : (s.Med[0] > 0 ? double.PositiveInfinity : 0);
            double rV = Vtaglio > 0 ? Ved / Vtaglio : (Ved > 0 ? double.PositiveInfinity : 0);
            s.TSF[0] = Math.Max(rM, rV);
            s.verifiche[0] = s.TSF[0] <= 1 ? "Verificato" : "Non verificato";
        }

        // The analyses and checks a masonry load combination (csiCombinazioneEdiMur) offers: the same lists as the embedded wall's, whose combination it copies.
        public static string[] _ListofAnalisi = Paratia._ListofAnalisi;
        public static string[] _ListofVerifica = Paratia._ListofVerifica;
    }
}
