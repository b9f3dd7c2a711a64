/*
 * Analyses a plane frame of nodes and beams by the stiffness method, then evaluates results along
 * each beam. Callers fill Nodi, Aste, Sezioni, per-condition loads (cc 1 to 10) and combinations
 * of condition coefficients, then call Calcola. Within Calcola, AssegnaCodici numbers the free
 * node freedoms and CalcolaStruttura assembles the global stiffness A once. CalcolaCombinazione
 * then solves one system per condition that has a nonzero coefficient, and sums the scaled end
 * displacements and end forces into each Asta and its nodes. Many methods share instance fields
 * (asta, nodo1, nodo2, L, cosa, sina, p1, p2, combo, scratch matrices), so GetGeometriaAsta and
 * GetCarichiAsta must run for a beam before anything reads its length, angle or loads.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class Struct2D
    {
        /// <summary>
        /// GetK takes entry (i,j) of RigC as the coefficient and the matching RigEspL entry as the
        /// power of L, so GetK(2,2) = 12*FE*J/L^3 and GetK(3,3) = 1*FE*area/L; a zero entry gives a
        /// zero stiffness term.
        /// </summary>
        static int[,] RigC = new int[6,6] { { 4, -6, 0, 2, 6, 0 }, { -6, 12, 0, -6, -12, 0 }, { 0, 0, 1, 0, 0, -1 }, { 2, -6, 0, 4, 6, 0 }, { 6, -12, 0, 6, 12, 0 }, { 0, 0, -1, 0, 0, 1 } };
        static int[,] RigEspL = new int[6,6] { { 1, 2, 0, 1, 2, 0 }, { 2, 3, 0, 2, 3, 0 }, { 0, 0, 1, 0, 0, 1 }, { 1, 2, 0, 1, 2, 0 }, { 2, 3, 0, 2, 3, 0 }, { 0, 0, 1, 0, 0, 1 } };

        /// <summary>
        /// AssegnaCodici reads the three digits as fi, v, u in that order, with 1 meaning
        /// restrained: v100 blocks only fi, v011 blocks v and u, v111 blocks all three.
        /// </summary>
        public enum tVincolo { v000, v100, v110, v111, v010, v001, v011, v101 };

        /// <summary>
        /// A node keyed by its user number num, not by its position in Nodi; GetCodeNodo maps num
        /// to position.
        /// </summary>
        public class Nodo
        {
            public int num;
            public tVincolo vincolo;
            public double x, y;

            /// <summary>
            /// Equation numbers: -1 means not yet numbered, 0 means restrained (no equation), a
            /// positive value is a 1-based row of A, X and Y.
            /// </summary>
            public int eqfi, equ, eqv;
            public double M, T, N;
            /// <summary>
            /// Written by CalcolaCombinazione from the beam end displacements of the last
            /// combination solved.
            /// </summary>
            public double fi, u, v;

            public Nodo(int num, double x, double y, tVincolo vincolo)
            {
                this.num = num;
                this.x = x;
                this.y = y;
                this.vincolo = vincolo;
                eqfi = equ = eqv = -1;
            }
        }

        public static string[] _ListofTipiVincolo = new string[] { "Libero", "Appoggio", "Carrello blocca X", "Carrello blocca Y", "Incastro" };

        /// <summary>
        /// nodo is a node number; CalcolaStruttura adds kx to the u diagonal, ky to the v diagonal
        /// and kz to the fi diagonal of A, skipping any restrained freedom.
        /// </summary>
        public class VincoloElastico
        {
            public int nodo;
            public double kx, ky, kz;

            public VincoloElastico(int _nodo, double _kx, double _ky, double _kz)
            {
                nodo = _nodo;
                kx = _kx;
                ky = _ky;
                kz = _kz;
            }
        }

        /// <summary>
        /// asta is the 1-based beam position; p1 and p2 are the transverse intensities at the start
        /// and end, interpolated linearly by GetQz; qt feeds GetS1 on the u rows. Only the first
        /// entry matching a beam and condition is found by FindCaricoAsta.
        /// </summary>
        public class CaricoAsta
        {
            public int asta;
            public double p1, p2, qt, dist, F;
            public int cc;

            public CaricoAsta(int _asta, double _p1, double _p2, double _qt, double _dist, double _F, int _cc)
            {
                asta = _asta;
                p1 = _p1;
                p2 = _p2;
                qt = _qt;
                dist = _dist;
                F = _F;
                cc = _cc;
            }
        }

        /// <summary>
        /// nodo is a node number; CalcolaCombinazione adds Mz to the fi equation, Fy to v and Fx to
        /// u for condition cc.
        /// </summary>
        public class CaricoNodo
        {
            public int nodo;
            public double Fx, Fy, Mz;
            public int cc;

            public CaricoNodo(int _nodo, double _Fx, double _Fy, double _Mz, int _cc)
            {
                nodo = _nodo;
                Fx = _Fx;
                Fy = _Fy;
                Mz = _Mz;
                cc = _cc;
            }
        }

        public class Asta
        {
            public enum tAsta { sez_cost, sez_costw, sez_var, sez_varw };
            /// <summary>
            /// nodo1 and nodo2 are node numbers resolved through GetCodeNodo; sez is a 1-based
            /// index into Sezioni.
            /// </summary>
            public int nodo1, nodo2, sez;
            public tAsta tipo;
            /// <summary>
            /// Equation numbers in the order fi, v, u of the first end, then fi, v, u of the
            /// second; 0 marks a restrained freedom.
            /// </summary>
            public int[] codici = new int[6];
            /// <summary>
            /// End forces M, T, N at the first end then the second, summed over conditions each
            /// scaled by its coefficient.
            /// </summary>
            public double[] sforzi = new double[6];
            /// <summary>
            /// End displacements in global axes, same order as codici, accumulated the same way as
            /// sforzi.
            /// </summary>
            public double[] spostamenti = new double[6];

            public Asta(int nodo1, int nodo2, int sez)
            {
                tipo = tAsta.sez_cost;
                this.nodo1 = nodo1;
                this.nodo2 = nodo2;
                this.sez = sez;
                for (int i = 0; i < 6; i++)
                {
                    codici[i] = 0;
                    sforzi[i] = spostamenti[i] = 0;
                }
            }

            public void setCodici(int c1, int c2, int c3, int c4, int c5, int c6)
            {
                codici[0] = c1;
                codici[1] = c2;
                codici[2] = c3;
                codici[3] = c4;
                codici[4] = c5;
                codici[5] = c6;
            }

            /// <summary>
            /// c runs from 1 to 6.
            /// </summary>
            public int getCodice(int c)
            {
                return (codici[c - 1]);
            }
        }

        public class SezioneAsta
        {
            public double J, A;

            public SezioneAsta(double J, double A)
            {
                this.J = J;
                this.A = A;
            }
        }

        /// <summary>
        /// Twenty slots are allocated but every loop and SetCombinazioneCarico use only the first
        /// ten, one per load condition.
        /// </summary>
        public class CombinazioneCarico
        {
            public double[] valori = new double[20];

            public CombinazioneCarico(double c1, double c2, double c3, double c4, double c5, double c6, double c7, double c8, double c9, double c10)
            {
                valori[0] = c1;
                valori[1] = c2;
                valori[2] = c3;
                valori[3] = c4;
                valori[4] = c5;
                valori[5] = c6;
                valori[6] = c7;
                valori[7] = c8;
                valori[8] = c9;
                valori[9] = c10;
            }
        }

        public enum Err { Null = 100, Internal, EqZero, Memory, BadCombo, Matrix, FileNotFound, FileOpen };
        /// <summary>
        /// Always throws, so code after a SetError call runs only when the condition was false.
        /// </summary>
        public void SetError(Err errCode)
        {
            throw new Exception(errCode.ToString());
        }

        public List<Nodo> Nodi;
        public List<Asta> Aste;
        public List<VincoloElastico> VincoliElastici;
        public List<CaricoAsta> CarichiAste;
        public List<CaricoNodo> CarichiNodi;
        public List<SezioneAsta> Sezioni;
        public List<CombinazioneCarico> CombinazioniCarico;
        /// <summary>
        /// End forces of the current beam, loaded by GetSforziAsta and read by GetMomento,
        /// GetTaglio and GetSforzoNormale.
        /// </summary>
        public double FM1;
        public double FT1;
        public double FN1;
        public double FM2;
        public double FT2;
        public double FN2;
        /// <summary>
        /// FE multiplies every term from GetK; the constructor sets a default that SetModuloE
        /// replaces.
        /// </summary>
        public double FE;
        public double FG;
        /// <summary>
        /// L, coordinates, cosa, sina, area and J describe the beam last passed to
        /// GetGeometriaAsta, and are read by GetK, GetS0, GetS1 and the integrators.
        /// </summary>
        public double L;
        public double x1, y1, x2, y2;
        double cosa;
        double sina;
        double area;
        /// <summary>
        /// The combination last chosen by CalcolaCombinazione; while null, GetCarichiAsta leaves
        /// the load fields untouched.
        /// </summary>
        CombinazioneCarico combo;
        /// <summary>
        /// Highest equation number found in any beam's codici, hence the size of A.
        /// </summary>
        int Neq;
        /// <summary>
        /// Loads of one condition for the current beam; the public p1t, p2t, qtt hold the
        /// coefficient-weighted sum over conditions.
        /// </summary>
        double p1, p2, qt;
        public double p1t, p2t, qtt;
        double Fx1, Fy1, Mz1, Fx2, Fy2, Mz2;
        int _asta, Fcc;
        int _nodo1, _nodo2, c1, c2, c3, c4, c5, c6;
        double J;
        /// <summary>
        /// End displacements in global axes; the l-suffixed set holds the local values computed by
        /// GetSpostamentiAsta.
        /// </summary>
        public double Ffi1, Fv1, Fu1, Ffi2, Fv2, Fu2;
        public double Ffi1l, Fv1l, Fu1l, Ffi2l, Fv2l, Fu2l;
        /// <summary>
        /// Set once AssegnaCodici has run; Reset and ResetMatrici clear it so numbering runs again.
        /// </summary>
        bool bAssegnaCodici;

        public Asta asta;
        public CaricoAsta caricoAsta;
        public CaricoNodo caricoNodo;
        public Nodo nodo, nodo1, nodo2;
        public SezioneAsta sez;

        /// <summary>
        /// A is the Neq x Neq global stiffness, B its inverse, Y the load vector and X the
        /// solution; the 6x6 and 6x1 matrices are scratch reused for every beam, so their contents
        /// only describe the beam last processed.
        /// </summary>
        public Matrix A, B, Y, X, Omega, OmegaT, K, Aux66, W, S0, S1, R0, R1, Aux61, S01, v, eta, Sforzi;

        /// <summary>
        /// 1-based position of the beam, node or section last selected.
        /// </summary>
        public int index = 0;

        // LOG
        public bool bLogActive = true;
        /// <summary>
        /// Allocated only when the constructor gets bLog true; addLog depends on bLogActive to skip
        /// it otherwise.
        /// </summary>
        public List<string> log;
        public string logfile = "";
        public bool[] logFlags = new bool[] { true };
        void addLog(string msg)
        {
            if (bLogActive)
                log.Add(msg);
        }
        /// <summary>
        /// flag is a 1-based index into logFlags, so with the default one-entry array only 1 is
        /// accepted.
        /// </summary>
        void addLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag-1])
                log.Add(msg);
        }
        /// <summary>
        /// Overwrites logfile with every collected line, so logfile must be set first.
        /// </summary>
        public void saveLog()
        {
            if (bLogActive)
                File.WriteAllLines(logfile, log.ToArray());
        }

        public Struct2D(bool bLog)
        {
            bAssegnaCodici = false;

            FE = 2.85e6;
            combo = null;

            Nodi = new List<Nodo>();
            VincoliElastici = new List<VincoloElastico>();
            Aste = new List<Asta>();
            CarichiAste = new List<CaricoAsta>();
            CarichiNodi = new List<CaricoNodo>();
            Sezioni = new List<SezioneAsta>();
            CombinazioniCarico = new List<CombinazioneCarico>();

            // Null matrices mark a structure not yet assembled; Calcola tests for this to decide
            // whether to rebuild A.
            A = B = Y = X = null;
            // Scratch matrices are allocated once here and overwritten per beam instead of per
            // call.
            Omega = new Matrix(6, 6); OmegaT = new Matrix(6, 6);
            K = new Matrix(6, 6);
            Aux61 = new Matrix(6, 1); Aux66 = new Matrix(6, 6);
            W = new Matrix(6, 6);
            Sforzi = new Matrix(6, 1);
            S01 = new Matrix(6, 1); S0 = new Matrix(6, 1); S1 = new Matrix(6, 1);
            R0 = new Matrix(6, 1); R1 = new Matrix(6, 1);
            v = new Matrix(6,1); eta = new Matrix(6,1);

            bLogActive = bLog;
            if(bLog)
                log = new List<string>();
        }

        #region UPDATE MATRICI

        public void SetModuloE(double value)
        {
            FE = value;
        }

        public void SetModuloG(double value)
        {
            FG = value;
        }

        /// <summary>
        /// Keeps Nodi ordered by num: the new node goes before the first node with a larger num,
        /// after any with an equal one. With nums 1 and 3, adding 2 breaks at k = 2 and inserts at
        /// position 1, which is returned (0-based).
        /// </summary>
        public int AddNodo(int num, double x, double y, tVincolo vincolo)
        {
            int k;
            for (k = 1; k <= Nodi.Count; k++)
            {
                Nodo n = Nodi[k - 1];
                if (n.num > num)
                {
                    break;
                }
            }

            Nodo _n = new Nodo(num, x, y, vincolo);
            Nodi.Insert(k - 1, _n);
            return k - 1;
        }

        /// <summary>
        /// Returns the new 1-based position, the value other methods expect as a beam index.
        /// </summary>
        public int AddAsta(int nodo1, int nodo2, int sez)
        {
            Asta _asta = new Asta(nodo1, nodo2, sez);
            Aste.Add(_asta);
            return Aste.Count;
        }

        public void AddVincoloElastico(int nodo, double kx, double ky, double kz)
        {
            VincoloElastico vinc = new VincoloElastico(nodo, kx, ky, kz);
            VincoliElastici.Add(vinc);
        }

        public void AddCaricoAsta(int asta, double p1, double p2, double qt, double dist, double F, int cc)
        {
            CaricoAsta car = new CaricoAsta(asta, p1, p2, qt, dist, F, cc);
            CarichiAste.Add(car);
        }

        public void AddCaricoNodo(int nodo, double Fx, double Fy, double Mz, int cc)
        {
            CaricoNodo car = new CaricoNodo(nodo, Fx, Fy, Mz, cc);
            CarichiNodi.Add(car);
        }

        /// <summary>
        /// Returns the 1-based combination number that Calcola and CalcolaCombinazione take.
        /// </summary>
        public int AddCombinazioneCarico(double c1, double c2, double c3, double c4, double c5, double c6, double c7, double c8, double c9, double c10)
        {
            CombinazioniCarico.Add(new CombinazioneCarico(c1, c2, c3, c4, c5, c6, c7, c8, c9, c10));
            return CombinazioniCarico.Count;
        }

        /// <summary>
        /// Out-of-range combo or cc values are ignored without error.
        /// </summary>
        public void SetCombinazioneCarico(int combo, int cc, double value)
        {
            if (combo > 0 && combo <= CombinazioniCarico.Count && cc > 0 && cc <= 10)
                CombinazioniCarico[combo - 1].valori[cc - 1] = value;
        }

        /// <summary>
        /// Returns the 1-based section index that Asta.sez refers to.
        /// </summary>
        public int AddSezione(double J, double A)
        {
            SezioneAsta _sez = new SezioneAsta(J, A);
            Sezioni.Add(_sez);
            return Sezioni.Count;
        }

        #endregion

        #region SELEZIONI E RICERCHE

        /// <summary>
        /// Picks the node nearest to (x,y) by Euclidean distance and stores it in nodo. If none is
        /// closer than the starting 10000, selected stays 0 and GetDatiNodoByIndex raises
        /// Err.Internal.
        /// </summary>
        public bool SelezionaNodo(double x, double y)
        {
            int i, selected = 0;
            Nodo nod;
            double minDist = 10000;

            if (Nodi.Count == 0)
                return false;

            for (i = 1; i <= Nodi.Count; i++)
            {
                nod = Nodi[i - 1];
                double dist = Math.Sqrt(Math.Pow(x-nod.x, 2)+Math.Pow(y-nod.y,2));
                if (dist < minDist)
                {
                    minDist = dist;
                    nodo = nod;
                    selected = i;
                }
            }

            GetDatiNodoByIndex(selected);
            return true;
        }

        /// <summary>
        /// Picks the beam whose supporting line is nearest to (x,y), among those whose end-point
        /// box (widened for near-horizontal or near-vertical beams) contains the point. The result
        /// goes into asta, and GetGeometriaAsta loads its geometry.
        /// </summary>
        public bool SelezionaAsta(double x, double y)
        {
            int i, selected = 0, nod;
            double minDist = 10000, dist, xn1, xn2, yn1, yn2;
            // Local X, Y, A and B shadow the matrix fields of the same names inside this method.
            double X = x;
            double Y = y;

            if (Aste.Count == 0)
                return false;

            for (i = 1; i <= Aste.Count; i++)
            {
                Asta ast = Aste[i - 1];
                // A beam whose end node number is not in Nodi ends the search with false, even if
                // an earlier beam matched.
                nod = GetCodeNodo(ast.nodo1);
                if (nod == 0)
                    return false;
                nodo = Nodi[nod - 1];
                xn1 = nodo.x;
                yn1 = nodo.y;

                nod = GetCodeNodo(ast.nodo2);
                if (nod == 0)
                    return false;
                nodo = Nodi[nod - 1];
                xn2 = nodo.x;
                yn2 = nodo.y;

                // A beam whose ends differ in y by less than 0.5 has a zero-height box, so a band
                // of 0.25 on each side is added; near-vertical beams get the same band in x.
                if (Math.Abs(yn2-yn1) < 0.5)
                {
                    // asta orizzontale
                    if (X < Math.Min(xn1, xn2) || X > Math.Max(xn1, xn2))
                        continue;
                    if (Y < Math.Min(yn1, yn2) - 0.25 || Y > Math.Max(yn1, yn2) + 0.25)
                        continue;
                }
                else if (Math.Abs(xn2 - xn1) < 0.5)
                {
                    // asta verticale
                    if (X < Math.Min(xn1, xn2) - 0.25 || X > Math.Max(xn1, xn2) + 0.25)
                        continue;
                    if (Y < Math.Min(yn1, yn2) || Y > Math.Max(yn1, yn2))
                        continue;
                }
                else
                {
                    if (X < Math.Min(xn1, xn2) || X > Math.Max(xn1, xn2))
                        continue;
                    if (Y < Math.Min(yn1, yn2) || Y > Math.Max(yn1, yn2))
                        continue;
                }

                // Line through both nodes as A*x + B*y + C = 0; for nodes (0,0) and (4,0), A = 0,
                // B = 4, C = 0, and point (2, 0.1) gives |0.4| / 4 = 0.1.
                double A = yn1 - yn2;
                double B = -(xn1 - xn2);
                double C = xn1 * yn2 - yn1 * xn2;

                dist = Math.Abs(A * X + B * Y + C) / Math.Sqrt(A * A + B * B);
                if (dist < minDist)
                {
                    minDist = dist;
                    asta = ast;
                    selected = i;
                }
            }
            // No beam box contained the point.
            if (selected == 0)
                return false;
            GetGeometriaAsta(selected);
            return true;
        }

        /// <summary>
        /// Returns the 0-based index of the first load for that beam and condition, or -1.
        /// </summary>
        public int FindCaricoAsta(int asta, int cc)
        {
            CaricoAsta car;
            for (int i = 0; i < CarichiAste.Count; i++)
            {
                car = CarichiAste[i];
                if(car.asta == asta && car.cc == cc)
                {
                    return i;
                }
            }
            return -1;
        }

        public int FindCaricoNodo(int nodo, int cc)
        {
            CaricoNodo car;
            for (int i = 0; i < CarichiNodi.Count; i++)
            {
                car = CarichiNodi[i];
                if (car.nodo == nodo && car.cc == cc)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns in nEq1, nEq2, nEq3 the fi, v, u equation numbers of node number nodo, taken
        /// from any beam end attached to it; restrained freedoms and nodes on no beam stay -1. It
        /// changes asta and the geometry fields as a side effect.
        /// </summary>
        public void GetNEqFromNodo(int nodo, ref int nEq1, ref int nEq2, ref int nEq3)
        {
            nEq3 = nEq2 = nEq1 = -1;
            for (int k = 1; k <= Aste.Count; k++)
            {
                asta = Aste[k - 1];
                GetGeometriaAsta(k);
                if (nodo1.num == nodo)
                {
                    if (asta.getCodice(1) != 0) nEq1 = asta.getCodice(1);
                    if (asta.getCodice(2) != 0) nEq2 = asta.getCodice(2);
                    if (asta.getCodice(3) != 0) nEq3 = asta.getCodice(3);
                }
                else if (nodo2.num == nodo)
                {
                    if (asta.getCodice(4) != 0) nEq1 = asta.getCodice(4);
                    if (asta.getCodice(5) != 0) nEq2 = asta.getCodice(5);
                    if (asta.getCodice(6) != 0) nEq3 = asta.getCodice(6);
                }
            }
        }

        #endregion

        #region CALCOLO FUNZIONI SFORZO E SPOSTAMENTO
        /// <summary>
        /// End forces for a uniform transverse load p over L in the order M1, T1, N1, M2, T2, N2; p
        /// = 10, L = 6 gives -30, 30, 0, 30, 30, 0.
        /// </summary>
        public double GetS0U(int i, double L, double p)
        {
            switch (i)
            {
                case 1: return -p * L * L / 12.0;
                case 2: return p * L / 2.0;
                case 3: return 0;
                case 4: return p * L * L / 12.0;
                case 5: return p * L / 2.0;
                case 6: return 0;
            }
            return 0;
        }
        /// <summary>
        /// Same for a linear load that is p at the start and 0 at the end (the case GetS0 chooses
        /// when p2 is 0); p = 10, L = 6 gives -18, 21, 0, 12, 9, 0, and the shears sum to pL/2.
        /// </summary>
        public double GetS0Ts(int i, double L, double p)
        {
            switch (i)
            {
                case 1: return -p * L * L / 20.0;
                case 2: return 0.35 * p * L;
                case 3: return 0;
                case 4: return p * L * L / 30.0;
                case 5: return 0.15 * p * L;
                case 6: return 0;
            }
            return 0;
        }
        /// <summary>
        /// Mirror of GetS0Ts for a load that is 0 at the start and p at the end.
        /// </summary>
        public double GetS0Td(int i, double L, double p)
        {
            switch (i)
            {
                case 1: return -p * L * L / 30.0;
                case 2: return 0.15 * p * L;
                case 3: return 0;
                case 4: return p * L * L / 20.0;
                case 5: return 0.35 * p * L;
                case 6: return 0;
            }
            return 0;
        }

        /// <summary>
        /// Splits the trapezoid p1..p2 of the current condition into a uniform part and a triangle
        /// carrying the difference, using L from GetGeometriaAsta. p1 = 2, p2 = 5 gives GetS0U with
        /// 2 plus GetS0Td with 3; p1 = 5, p2 = 2 gives GetS0U with 2 plus GetS0Ts with 3.
        /// </summary>
        public double GetS0(int i)
        {
            if (p1 == p2)
                return GetS0U(i, L, p1);

            if (p1 > p2 && p2 == 0)
                return GetS0Ts(i, L, p1);
            if (p1 < p2 && p2 == 0)
                return GetS0Ts(i, L, p1);

            if (p2 > p1 && p1 == 0)
                return GetS0Td(i, L, p2);
            if (p2 < p1 && p1 == 0)
                return GetS0Td(i, L, p2);

            if (p2 > p1 && p1 > 0)
                return GetS0U(i, L, p1) + GetS0Td(i, L, p2 - p1);
            if (p2 < p1 && p1 < 0)
                return GetS0U(i, L, p1) + GetS0Td(i, L, p2 - p1);

            if (p2 > p1 && p1 < 0 && p2 > 0)
                return GetS0U(i, L, p1) + GetS0Td(i, L, -p1 + p2);

            if (p1 > p2 && p2 > 0)
                return GetS0U(i, L, p2) + GetS0Ts(i, L, p1 - p2);
            if (p1 < p2 && p2 < 0)
                return GetS0U(i, L, p2) + GetS0Ts(i, L, p1 - p2);

            if (p1 > p2 && p2 < 0 && p1 > 0)
                return GetS0U(i, L, p2) + GetS0Ts(i, L, p1 - p2);

            return 0;
        }

        /// <summary>
        /// Only the u rows receive a share of qt, half of qt*L at each end.
        /// </summary>
        public double GetS1(int i)
        {
            switch (i)
            {
                case 1: return 0;
                case 2: return 0;
                case 3: return qt * L / 2.0;
                case 4: return 0;
                case 5: return 0;
                case 6: return qt * L / 2.0;
            }
            return 0;
        }

        /// <summary>
        /// Rows 3 and 6 are the u freedoms and use area; all others use J. The result depends on
        /// FE, L, area and J of the current beam.
        /// </summary>
        public double GetK(int i, int j)
        {
            if (i == 3 || i == 6)
                return RigC[i - 1, j - 1] * FE * area / Math.Pow(L, RigEspL[i - 1, j - 1]);
            else
                return RigC[i - 1, j - 1] * FE * J / Math.Pow(L, RigEspL[i - 1, j - 1]);
        }

        /// <summary>
        /// Load at distance z along the beam for the current condition; p1 = 2, p2 = 6, L = 4, z =
        /// 1 gives 3.
        /// </summary>
        public double GetQz(double z)
        {
            return (p2 - p1) / L * z + p1;
        }

        public double GetQzt(double z)
        {
            return (p2t - p1t) / L * z + p1t;
        }

        /// <summary>
        /// nodo is a 1-based position in Nodi, compared with _nodo1 and _nodo2, which are positions
        /// too. On return the geometry fields hold the last beam tested.
        /// </summary>
        public bool GetAstaDelNodo(int nodo)
        {
            for (int i = 1; i <= Aste.Count; i++)
            {
                GetGeometriaAsta(i);
                if (_nodo1 == nodo || _nodo2 == nodo)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the 1-based position of the node with that num, or 0 when none exists.
        /// </summary>
        public int GetCodeNodo(int num)
        {
            Nodo nod;
            for (int i = 1; i <= Nodi.Count; i++)
            {
                nod = Nodi[i - 1];
                if (nod.num == num)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Bending moment at z: FM1 + FT1*z minus the moment of the load over [0,z], summed over
        /// slices of about 0.01 in z. tipo 0 uses the current condition's load; any other value
        /// uses the combined p1t, p2t.
        /// </summary>
        public double GetMomento(double z, int tipo)
        {
            if (Math.Abs(z) < 0.001)
                return FM1;

            double m, dz, q1, q2, dM, dist, pz1, pz2;
            int i, num;

            // z = 0.5 gives 50 slices of 0.01; z below 0.01 truncates to 0 and returns FM1.
            num = (int)(100 * z);
            if (num == 0)
                return FM1;

            dz = z / num;
            m = FM1 + FT1 * z;

            for (i = 0; i < num; i++)
            {
                q1 = i * dz;
                q2 = (i + 1) * dz;
                if (tipo == 0)
                {
                    pz1 = GetQz(q1);
                    pz2 = GetQz(q2);
                }
                else
                {
                    pz1 = GetQzt(q1);
                    pz2 = GetQzt(q2);
                }
                // Each slice's trapezoid resultant is applied at the slice midpoint, whose lever
                // arm to z is this distance.
                dist = z - (q1 + dz / 2.0);
                dM = (pz1 + pz2) * dz / 2.0 * dist;
                m -= dM;
            }
            return m;
        }
        #endregion

        #region PROPRIETA'
        public int GetNumNodi()
        {
            return Nodi.Count;
        }

        public int GetNumAste()
        {
            return Aste.Count;
        }

        /// <summary>
        /// Cubic Hermite interpolation of transverse displacement: at z = 0 only the v1 term
        /// survives and at z = L only v2, while the slope at each end comes from the fi term of
        /// that end. locale swaps in the local v values; the rotations come from Ffi1 and Ffi2 in
        /// both cases.
        /// </summary>
        public double GetSpostamentoV(double z, bool locale)
        {
            double a, b, c, d, v1, v2, fi1, fi2;

            v1 = Fv1; v2 = Fv2; fi1 = Ffi1; fi2 = Ffi2;
            if (locale) { v1 = Fv1l; v2 = Fv2l; fi1 = Ffi1; fi2 = Ffi2; }

            a = (1 - 3 * z * z / L / L + 2 * z * z * z / L / L / L) * v1;
            b = (z - 2 * z * z / L + z * z * z / L / L) * fi1;
            c = (3 * z * z / L / L - 2 * z * z * z / L / L / L) * v2;
            d = (-z * z / L + z * z * z / L / L) * fi2;

            return a + b + c + d;
        }

        /// <summary>
        /// Linear interpolation between the end axial displacements, u1 at z = 0 and u2 at z = L.
        /// </summary>
        public double GetSpostamentoU(double z, bool locale)
        {
            double u1, u2;

            u1 = Fu1; u2 = Fu2;
            if (locale) { u1 = Fu1l; u2 = Fu2l; }

            return (1 - z / L) * u1 + z / L * u2;
        }

        /// <summary>
        /// Shear at z: FT1 minus the load over [0,z], with the same tipo choice as GetMomento.
        /// </summary>
        public double GetTaglio(double z, int tipo)
        {
            if (z == 0)
                return FT1;

            int i;
            double dz, q1, q2, dT, w, pz1, pz2;

            // Ten equal slices; because the load is linear in z, the trapezoid rule gives the
            // exact integral.
            dz = z / 10.0;

            w = FT1;
            for (i = 0; i < 10; i++)
            {
                q1 = i * dz;
                q2 = (i + 1) * dz;
                if (tipo == 0)
                {
                    pz1 = GetQz(q1);
                    pz2 = GetQz(q2);
                }
                else
                {
                    pz1 = GetQzt(q1);
                    pz2 = GetQzt(q2);
                }
                dT = (pz1 + pz2) * dz / 2.0;
                w -= dT;
            }
            return w;
        }

        /// <summary>
        /// Returns FN1 for every z and tipo.
        /// </summary>
        public double GetSforzoNormale(double z, int tipo)
        {
            double w = FN1;
            return w;
        }

        public int GetNc()
        {
            return CombinazioniCarico.Count;
        }

        /// <summary>
        /// i is 1-based. It loads the beam, its node positions, codes, section data, length and
        /// direction into the shared fields. A missing end node raises Err.Internal, and an empty
        /// Aste returns with the fields unchanged.
        /// </summary>
        public void GetGeometriaAsta(int i)
        {
            if (Aste.Count == 0)
                return;
            asta = Aste[i-1];
            index = i;
            _nodo1 = GetCodeNodo(asta.nodo1);
            _nodo2 = GetCodeNodo(asta.nodo2);
            if (_nodo1 == 0 || _nodo2 == 0)
                SetError(Err.Internal);
            c1 = asta.getCodice(1);
            c2 = asta.getCodice(2);
            c3 = asta.getCodice(3);
            c4 = asta.getCodice(4);
            c5 = asta.getCodice(5);
            c6 = asta.getCodice(6);
            nodo1 = Nodi[_nodo1 - 1];
            nodo2 = Nodi[_nodo2 - 1];
            // Coincident end nodes give L = 0, which makes cosa, sina and every GetK term
            // non-finite.
            L = Math.Sqrt((nodo2.x - nodo1.x) * (nodo2.x - nodo1.x) + (nodo2.y - nodo1.y) * (nodo2.y - nodo1.y));
            sez = Sezioni[asta.sez - 1];
            area = sez.A;
            J = sez.J;

            x1 = nodo1.x;
            x2 = nodo2.x;
            y1 = nodo1.y;
            y2 = nodo2.y;
            // Direction cosines from the first node to the second; nodes (0,0) and (3,4) give L =
            // 5, cosa = 0.6, sina = 0.8.
            cosa = (x2 - x1) / L;
            sina = (y2 - y1) / L;
        }

        /// <summary>
        /// If no combination has been computed (combo is null), it returns at once and the previous
        /// load values stay in place. p1t, p2t and qtt add up the loads of every condition whose
        /// coefficient in combo is nonzero, each scaled by that coefficient. p1, p2, qt and the
        /// end node loads are those of condition cc only.
        /// </summary>
        public void GetCarichiAsta(int i, int cc)
        {
            if (object.Equals(combo, null))
                return;

            // combo is the combination last selected by CalcolaCombinazione, so these loads follow
            // that combination.
            asta = Aste[i - 1];

            p1t = p2t = qtt = 0;
            p1 = p2 = qt = 0;
            Fx1 = Fy1 = Mz1 = 0;
            Fx2 = Fy2 = Mz2 = 0;

            int _c;
            for (int k = 1; k <= 10; k++)
            {
                if (combo.valori[k - 1] == 0)
                    continue;
                _c = FindCaricoAsta(i, k);
                if (_c == -1)
                    continue;
                caricoAsta = CarichiAste[_c];
                p1t += caricoAsta.p1 * combo.valori[k - 1];
                p2t += caricoAsta.p2 * combo.valori[k - 1];
                qtt += caricoAsta.qt * combo.valori[k - 1];
            }

            _c = FindCaricoAsta(i, cc);
            if (_c != -1)
            {
                caricoAsta = CarichiAste[_c];
                p1 = caricoAsta.p1;
                p2 = caricoAsta.p2;
                qt = caricoAsta.qt;
            }

            // asta.nodo1 and asta.nodo2 are node numbers, matching CaricoNodo.nodo; only the first
            // load for condition cc at each end is taken.
            _c = FindCaricoNodo(asta.nodo1, cc);
            if (_c != -1)
            {
                caricoNodo = CarichiNodi[_c];
                Fx1 = caricoNodo.Fx;
                Fy1 = caricoNodo.Fy;
                Mz1 = caricoNodo.Mz;
            }

            _c = FindCaricoNodo(asta.nodo2, cc);
            if (_c != -1)
            {
                caricoNodo = CarichiNodi[_c];
                Fx2 = caricoNodo.Fx;
                Fy2 = caricoNodo.Fy;
                Mz2 = caricoNodo.Mz;
            }
        }

        /// <summary>
        /// Copies the stored end forces of beam i (1-based) into FM1 to FN2 for the integrators.
        /// </summary>
        public void GetSforziAsta(int i)
        {
            asta = Aste[i-1];
            FM1 = asta.sforzi[0];
            FT1 = asta.sforzi[1];
            FN1 = asta.sforzi[2];
            FM2 = asta.sforzi[3];
            FT2 = asta.sforzi[4];
            FN2 = asta.sforzi[5];
        }

        /// <summary>
        /// Loads the global end displacements of beam i and derives the local ones. Omega is built
        /// from cosa and sina, so GetGeometriaAsta must have run for the same beam first.
        /// </summary>
        public void GetSpostamentiAsta(int i)
        {
            asta = Aste[i - 1];

            Ffi1 = asta.spostamenti[0];
            Fv1 = asta.spostamenti[1];
            Fu1 = asta.spostamenti[2];
            Ffi2 = asta.spostamenti[3];
            Fv2 = asta.spostamenti[4];
            Fu2 = asta.spostamenti[5];

            // Only the v and u pair of each end is rotated; fi is the same in both axes.
            Omega.set(1, 1, 1); Omega.set(2, 2, cosa); Omega.set(2, 3, -sina); Omega.set(3, 2, sina); Omega.set(3, 3, cosa); Omega.set(4, 4, 1);
            Omega.set(5, 5, cosa); Omega.set(5, 6, -sina); Omega.set(6, 5, sina); Omega.set(6, 6, cosa);

            for (int j = 1; j <= 6; j++)
                if (asta.getCodice(j) != 0)
                    v.set(j, 1, asta.spostamenti[j - 1]);
                else
                    v.set(j, 1, 0);
            eta.mult(Omega, v);

            // The local fi and v take the opposite sign of eta, while u keeps its sign.
            Ffi1l = -eta.get(1, 1);
            Fv1l  = -eta.get(2, 1);
            Fu1l  = eta.get(3, 1);
            Ffi2l = -eta.get(4, 1);
            Fv2l  = -eta.get(5, 1);
            Fu2l  = eta.get(6, 1);
        }

        /// <summary>
        /// The condition passed is 1 but tipo 1 makes GetTaglio use p1t and p2t, the loads of the
        /// whole last combination, together with the end forces stored for that combination.
        /// </summary>
        public double GetTaglioAsta(int i, double z)
        {
            GetGeometriaAsta(i);
            GetSforziAsta(i);
            GetCarichiAsta(i, 1);
            double w = GetTaglio(z, 1);
            return w;
        }

        public double GetMomentoAsta(int i, double z)
        {
            GetGeometriaAsta(i);
            GetSforziAsta(i);
            GetCarichiAsta(i, 1);
            double w = GetMomento(z, 1);
            return w;
        }

        public double GetSforzoNormaleAsta(int i, double z)
        {
            GetGeometriaAsta(i);
            GetSforziAsta(i);
            GetCarichiAsta(i, 1);
            double w = GetSforzoNormale(z, 1);
            return w;
        }

        /// <summary>
        /// Uses the local transverse displacement of beam i at distance z from its first node.
        /// </summary>
        public double GetSpostamentoVAsta(int i, double z)
        {
            GetGeometriaAsta(i);
            GetSpostamentiAsta(i);
            double w = GetSpostamentoV(z, true);
            return w;
        }

        public double GetSpostamentoUAsta(int i, double z)
        {
            GetGeometriaAsta(i);
            GetSpostamentiAsta(i);
            double w = GetSpostamentoU(z, true);
            return w;
        }

        /// <summary>
        /// i is a node number; the node's displacements go into Ffi1, Fv1, Fu1 and caricoNodo gets
        /// its condition-1 load or null.
        /// </summary>
        public void GetDatiNodo(int i)
        {
            int _i = GetCodeNodo(i);
            if (_i == 0)
                SetError(Err.Internal);
            nodo = Nodi[_i - 1];
            index = _i;

            Ffi1 = nodo.fi;
            Fv1 = nodo.v;
            Fu1 = nodo.u;

            _i = FindCaricoNodo(nodo.num, 1);
            if (_i != -1)
                caricoNodo = CarichiNodi[_i];
            else
                caricoNodo = null;
        }

        /// <summary>
        /// Same as GetDatiNodo but i is a 1-based position in Nodi; out of range raises
        /// Err.Internal.
        /// </summary>
        public void GetDatiNodoByIndex(int i)
        {
            if (i < 1 || i > Nodi.Count)
                SetError(Err.Internal);
            nodo = Nodi[i - 1];
            index = i;

            Ffi1 = nodo.fi;
            Fv1 = nodo.v;
            Fu1 = nodo.u;

            int _i = FindCaricoNodo(nodo.num, 1);
            if (_i != -1)
                caricoNodo = CarichiNodi[_i];
            else
                caricoNodo = null;
        }

        public void GetDatiSezione(int i)
        {
            sez = Sezioni[i - 1];
            index = i;
        }

        /// <summary>
        /// The loop reuses i, so the beam is whatever L and loads were left by earlier calls such
        /// as GetMomentoAsta. Sampling at passo, 2*passo up to the whole steps within L (L = 5,
        /// passo = 0.5 gives ten points), it keeps the largest positive moment. With none positive
        /// it returns 0 and zmax is left as passed.
        /// </summary>
        public double GetMomentoMaxAsta(int i, ref double zmax, double passo)
        {
            double num = (int)(L / passo), zz, momz, mom = 0;

            for (i = 1; i <= num; i++)
            {
                zz = i * passo;
                momz = GetMomento(zz, 1);
                if (momz > 0 && momz > mom)
                {
                    mom = momz;
                    zmax = zz;
                }
            }
            return (mom);
        }
        #endregion

        #region CALCOLI

        /// <summary>
        /// The stiffness system is assembled only while A, B, Y or X is null, so later combinations
        /// reuse it until Reset or ResetMatrici.
        /// </summary>
        public void Calcola(int nc)
        {
            if (A == null || B == null || Y == null || X == null)
                CalcolaStruttura();
            CalcolaCombinazione(nc);
        }

        /// <summary>
        /// Numbers the free freedoms of every node that belongs to a beam consecutively from 1, in the order of Nodi, with
        /// fi before v before u. It then copies each end's numbers into the beam codes. For
        /// example, a free first node gets 1, 2, 3 and a following v110 node gets only u = 4.
        /// Restrained freedoms get 0 and are left out of the system.
        /// </summary>
        public void AssegnaCodici()
        {
            bool bDone;
            int num = 0;

            addLog("Assegna codici: fvu");
            for (int i = 1; i <= Nodi.Count; i++)
            {
                nodo = Nodi[i - 1];
                // A node on no beam gets all codes 0 and uses no equation.
                if (!GetAstaDelNodo(i)) { nodo.eqfi = 0; nodo.eqv = 0; nodo.equ = 0; continue; }
                bDone = false;
                for (int j = 1; j <= Aste.Count; j++)
                {
                    GetGeometriaAsta(j);
                    // Copies codes already held by a beam end whose Nodi position equals this
                    // node's num, and skips fresh numbering when one is found.
                    if (_nodo1 == nodo.num && nodo1.eqfi != -1) { nodo.eqfi = nodo1.eqfi; nodo.eqv = nodo1.eqv; nodo.equ = nodo1.equ; bDone = true; }
                    if (_nodo2 == nodo.num && nodo2.eqfi != -1) { nodo.eqfi = nodo2.eqfi; nodo.eqv = nodo2.eqv; nodo.equ = nodo2.equ; bDone = true; }
                }
                if (bDone) continue;

                // Every free freedom takes the next number, in the order fi, v, u; num ends as the
                // total count of equations.
                switch (nodo.vincolo)
                {
                    case tVincolo.v000: nodo.eqfi = num + 1; nodo.eqv = num + 2; nodo.equ = num + 3; num += 3; break;
                    case tVincolo.v100: nodo.eqfi = 0; nodo.eqv = num + 1; nodo.equ = num + 2; num += 2; break;
                    case tVincolo.v110: nodo.eqfi = 0; nodo.eqv = 0; nodo.equ = num + 1; num += 1; break;
                    case tVincolo.v111: nodo.eqfi = 0; nodo.eqv = 0; nodo.equ = 0; break;
                    case tVincolo.v010: nodo.eqfi = num + 1; nodo.eqv = 0; nodo.equ = num + 2; num += 2; break;
                    case tVincolo.v001: nodo.eqfi = num + 1; nodo.eqv = num + 2; nodo.equ = 0; num += 2; break;
                    case tVincolo.v011: nodo.eqfi = num + 1; nodo.eqv = 0; nodo.equ = 0; num += 1; break;
                    case tVincolo.v101: nodo.eqfi = 0; nodo.eqv = num + 1; nodo.equ = 0; num += 1; break;
                }
            }

            addLog("ASSOCIA AD OGNI ASTA I NUMERI DI EQUAZIONE");
            // Each beam takes its end nodes' codes, so beams sharing a node share that node's
            // equations.
            for (int i = 1; i <= Aste.Count; i++)
            {
                asta = Aste[i - 1];
                GetGeometriaAsta(i);
                asta.setCodici(nodo1.eqfi, nodo1.eqv, nodo1.equ, nodo2.eqfi, nodo2.eqv, nodo2.equ);
                addLog("Asta["+i+"]: " + asta.codici[0] + "|" + asta.codici[1] + "|" + asta.codici[2] + "|" + asta.codici[3] + "|" + asta.codici[4] + "|" + asta.codici[5]);
            }

            for (int i = 1; i <= Nodi.Count; i++)
                addLog("Nodo[" + i + "]: vincolo=" + Nodi[i-1].vincolo);

            bAssegnaCodici = true;
        }

        /// <summary>
        /// Solves A*X = -Y through the full inverse B; Y is negated in place. Any exception from
        /// these matrix calls becomes Err.Matrix.
        /// </summary>
        public void RisolviSistema()
        {
            try
            {
                /* inverte la matrice dei coefficienti */
                B.Inv(A);

                /* moltiplica i termini noti per -1 */
                Y.prod(-1.0);

                /* moltiplica l'inversa per il vettore colonna */
                X.mult(B, Y);
            }
            catch
            {
                SetError(Err.Matrix);
            }
        }

        /// <summary>
        /// Numbers the equations if needed, then sums each beam's stiffness, rotated to global
        /// axes, into A by its codes, and adds elastic springs on the diagonal. It also zeroes each
        /// beam's stored results.
        /// </summary>
        public void CalcolaStruttura()
        {
            addLog("#CALCOLA STRUTTURA");

            if(!bAssegnaCodici)
                AssegnaCodici();

            Neq = 0;
            // Neq is the largest code in any beam, which equals the count of free freedoms
            // numbered by AssegnaCodici.
            for (int i = 1; i <= Aste.Count; i++)
            {
                asta = Aste[i - 1];
                for (int j = 1; j <= 6; j++)
                    if (asta.getCodice(j) > Neq) Neq = asta.getCodice(j);
            }

            // Every freedom restrained leaves nothing to solve, and Err.EqZero is raised.
            if (Neq == 0)
                SetError(Err.EqZero);

            addLog("Numero di nodi: " + Nodi.Count);
            addLog("Numero di aste: " + Aste.Count);
            addLog("Numero di equazioni: " + Neq);

            // A and Y start zero because assembly only adds into them.
            A = new Matrix(Neq, Neq, 0);
            B = new Matrix(Neq, Neq);

            Y = new Matrix(Neq, 1, 0);
            X = new Matrix(Neq, 1);
            if (object.Equals(A, null) || object.Equals(B, null) || object.Equals(Y, null) || object.Equals(X, null))
                SetError(Err.Memory);


            addLog("Creazione matrice di rigidezza globale");
            for (int i = 1; i <= Aste.Count; i++)
            {
                asta = Aste[i - 1];
                GetGeometriaAsta(i);

                for (int k = 1; k <= 6; k++)
                    asta.spostamenti[k - 1] = asta.sforzi[k - 1] = 0;

                // Omega rotates global end displacements into beam axes; OmegaT holds the
                // transposed entries for rotating back.
                Omega.set(1, 1, 1); Omega.set(2, 2, cosa); Omega.set(2, 3, -sina); Omega.set(3, 2, sina); Omega.set(3, 3, cosa); Omega.set(4, 4, 1);
                Omega.set(5, 5, cosa); Omega.set(5, 6, -sina); Omega.set(6, 5, sina); Omega.set(6, 6, cosa);

                OmegaT.set(1, 1, 1); OmegaT.set(2, 2, cosa); OmegaT.set(2, 3, sina); OmegaT.set(3, 2, -sina); OmegaT.set(3, 3, cosa); OmegaT.set(4, 4, 1);
                OmegaT.set(5, 5, cosa); OmegaT.set(5, 6, sina); OmegaT.set(6, 5, -sina); OmegaT.set(6, 6, cosa);

                for (int j = 1; j <= 6; j++)
                    for (int k = 1; k <= 6; k++)
                        K.set(j, k, GetK(j, k));

                // W = OmegaT * K * Omega is the beam stiffness in global axes.
                Aux66.mult(K, Omega); W.mult(OmegaT, Aux66);

                // Row j and column k of W go to equation codes neq1, neq2; with codes
                // (1,2,3,0,0,4), W(1,6) goes to A(1,4), and rows and columns 4 and 5 of W are
                // dropped.
                for (int j = 1; j <= 6; j++)
                {
                    int neq1 = asta.getCodice(j);
                    if (neq1 != 0)
                    {
                        for (int k = 1; k <= 6; k++)
                        {
                            int neq2 = asta.getCodice(k);
                            if (neq2 != 0)
                            {
                                double c1 = A.get(neq1, neq2);
                                double c2 = W.get(j, k);
                                A.set(neq1, neq2, c1 + c2);
                            }
                        }
                    }
                }
            }

            // A spring on a restrained freedom or with zero stiffness changes nothing; an unknown
            // node raises Err.Internal.
            for (int i = 1; i <= VincoliElastici.Count; i++)
            {
                VincoloElastico velast = VincoliElastici[i - 1];
                int num = GetCodeNodo(velast.nodo);
                if (num == 0)
                    SetError(Err.Internal);
                nodo = Nodi[num - 1];
                if (velast.kx != 0 && nodo.equ != 0)
                {
                    double c1 = A.get(nodo.equ, nodo.equ);
                    double c2 = velast.kx;
                    A.set(nodo.equ, nodo.equ, c1 + c2);
                }
                if (velast.ky != 0 && nodo.eqv != 0)
                {
                    double c1 = A.get(nodo.eqv, nodo.eqv);
                    double c2 = velast.ky;
                    A.set(nodo.eqv, nodo.eqv, c1 + c2);
                }
                if (velast.kz != 0 && nodo.eqfi != 0)
                {
                    double c1 = A.get(nodo.eqfi, nodo.eqfi);
                    double c2 = velast.kz;
                    A.set(nodo.eqfi, nodo.eqfi, c1 + c2);
                }
            }
            addLog(A.ToString("A (rigidezza globale)"));
        }

        /// <summary>
        /// nc is 1-based. Each condition with a nonzero coefficient is solved on its own with the
        /// shared A, and its displacements and end forces, times the coefficient, are added to
        /// every beam. With 1.3 on condition 1 and 1.5 on condition 2, a stored value is 1.3 times
        /// the first result plus 1.5 times the second.
        /// </summary>
        public void CalcolaCombinazione(int nc)
        {
            int i, j, k, neq;
            double y, y1, y2, w;

            addLog("#CALCOLA COMBINAZIONE: " + nc);
            // 0 or a value above the number of combinations raises Err.BadCombo.
            if (nc == 0 || nc > CombinazioniCarico.Count)
            {
                SetError(Err.BadCombo);
            }

            addLog("Azzera le matrici");
            Y.clear();

            addLog("Azzera sforzi e spostamenti relativi alla precedente combinazione di carico");
            for (i = 1; i <= Aste.Count; i++)
                for (j = 1; j <= 6; j++)
                {
                    asta = Aste[i - 1];
                    asta.sforzi[j - 1] = asta.spostamenti[j - 1] = 0;
                }

            addLog("Imposta i nuovi valori delle matrici");
            combo = CombinazioniCarico[nc - 1];

            for (Fcc = 1; Fcc <= 10; Fcc++)
            {
                addLog("CONDIZIONE DI CARICO: " + Fcc);
                if (combo.valori[Fcc - 1] == 0)	/* il coefficiente per le caratteristiche di carico e' nullo */
                    continue;

                // Y is cleared per condition so each solve sees only that condition's loads; Omega
                // is cleared so entries never set stay zero.
                Omega.clear();
                OmegaT.clear();
                S0.clear();
                R0.clear();
                Y.clear();
                S1.clear();
                R1.clear();

                for (i = 1; i <= Aste.Count; i++)
                {
                    asta = Aste[i - 1];
                    GetGeometriaAsta(i);
                    GetCarichiAsta(i, Fcc);

                    Omega.set(1, 1, 1); Omega.set(2, 2, cosa); Omega.set(2, 3, -sina); Omega.set(3, 2, sina); Omega.set(3, 3, cosa); Omega.set(4, 4, 1);
                    Omega.set(5, 5, cosa); Omega.set(5, 6, -sina); Omega.set(6, 5, sina); Omega.set(6, 6, cosa);

                    OmegaT.set(1, 1, 1); OmegaT.set(2, 2, cosa); OmegaT.set(2, 3, sina); OmegaT.set(3, 2, -sina); OmegaT.set(3, 3, cosa); OmegaT.set(4, 4, 1);
                    OmegaT.set(5, 5, cosa); OmegaT.set(5, 6, sina); OmegaT.set(6, 5, -sina); OmegaT.set(6, 6, cosa);

                    // Beam fixed-end forces of this condition are rotated to global axes and added
                    // to Y at the beam's equation codes.
                    for (j = 1; j <= 6; j++)
                        S0.set(j, 1, GetS0(j));

                    R0.mult(OmegaT, S0);

                    for (j = 1; j <= 6; j++)
                    {
                        neq = asta.getCodice(j);
                        if (neq != 0)
                        {
                            y = Y.get(neq, 1);
                            y2 = R0.get(j, 1);
                            Y.set(neq, 1, y + y2);
                        }
                    }

                    for (j = 1; j <= 6; j++)
                        S1.set(j, 1, GetS1(j));

                    R1.mult(OmegaT, S1);

                    for (j = 1; j <= 6; j++)
                    {
                        neq = asta.getCodice(j);
                        if (neq != 0)
                        {
                            y = Y.get(neq, 1);
                            y1 = R1.get(j, 1);
                            Y.set(neq, 1, y + y1);
                        }
                    }
                }

                // aggiunge nel vettore dei termini noti le eventuali forze nodali
                addLog("-Aggiunge nel vettore dei termini noti le eventuali forze nodali");
                // A nodal load acts only on the free freedoms of a node that belongs to a beam,
                // since GetNEqFromNodo leaves the others at -1.
                for (i = 1; i <= CarichiNodi.Count; i++)
                {
                    int l1, l2, l3;
                    l1 = l2 = l3 = 0;
                    caricoNodo = CarichiNodi[i - 1];
                    if (caricoNodo.cc == Fcc)
                    {
                        GetNEqFromNodo(caricoNodo.nodo, ref l1, ref l2, ref l3);
                        if (l1 != -1 && caricoNodo.Mz != 0)
                        {
                            y1 = Y.get(l1, 1);
                            Y.set(l1, 1, y1 + caricoNodo.Mz);
                        }
                        if (l2 != -1 && caricoNodo.Fy != 0)
                        {
                            y1 = Y.get(l2, 1);
                            Y.set(l2, 1, y1 + caricoNodo.Fy);
                        }
                        if (l3 != -1 && caricoNodo.Fx != 0)
                        {
                            y1 = Y.get(l3, 1);
                            Y.set(l3, 1, y1 + caricoNodo.Fx);
                        }
                    }
                }

                // risolve il sistema
                addLog("-Risolve il sistema");
                // After this X holds the global displacements of every equation for this condition
                // alone.
                RisolviSistema();
                addLog(X.ToString("X"));

                // recupera gli spostamenti e gli sforzi nelle singole aste
                addLog("-Recupera gli spostamenti e gli sforzi nelle singole aste");
                for (i = 1; i <= Aste.Count; i++)
                {
                    addLog("Asta["+i+"]");
                    asta = Aste[i - 1];
                    GetGeometriaAsta(i);
                    GetCarichiAsta(i, Fcc);

                    Omega.set(1, 1, 1); Omega.set(2, 2, cosa); Omega.set(2, 3, -sina); Omega.set(3, 2, sina); Omega.set(3, 3, cosa); Omega.set(4, 4, 1);
                    Omega.set(5, 5, cosa); Omega.set(5, 6, -sina); Omega.set(6, 5, sina); Omega.set(6, 6, cosa);

                    // Restrained freedoms take zero displacement.
                    for (j = 1; j <= 6; j++)
                        if (asta.getCodice(j) != 0)
                            v.set(j, 1, X.get(asta.getCodice(j), 1));
                        else
                            v.set(j, 1, 0);

                    eta.mult(Omega, v);

                    // Stored displacements stay in global axes (v), not the local eta.
                    asta.spostamenti[0] += v.get(1, 1) * combo.valori[Fcc - 1];
                    asta.spostamenti[1] += v.get(2, 1) * combo.valori[Fcc - 1];
                    asta.spostamenti[2] += v.get(3, 1) * combo.valori[Fcc - 1];
                    asta.spostamenti[3] += v.get(4, 1) * combo.valori[Fcc - 1];
                    asta.spostamenti[4] += v.get(5, 1) * combo.valori[Fcc - 1];
                    asta.spostamenti[5] += v.get(6, 1) * combo.valori[Fcc - 1];

                    // K is rebuilt because the shared scratch matrix holds the stiffness of
                    // whichever beam used it last.
                    for (j = 1; j <= 6; j++)
                        for (k = 1; k <= 6; k++)
                            K.set(j, k, GetK(j, k));
                    addLog(K.ToString("K"));

                    for (j = 1; j <= 6; j++)
                        S0.set(j, 1, GetS0(j));

                    for (j = 1; j <= 6; j++)
                        S1.set(j, 1, GetS1(j));

                    // End forces in beam axes: fixed-end forces S0 + S1 plus K times the local end
                    // displacements.
                    S01.add(S0, S1);
                    Aux61.mult(K, eta);
                    Sforzi.add(S01, Aux61);

                    for (j = 1; j <= 6; j++)
                    {
                        w = Sforzi.get(j, 1) * combo.valori[Fcc - 1];
                        asta.sforzi[j - 1] += w;
                    }
                }
            }

            addLog("#CALCOLA GLI SPOSTAMENTI TOTALI DEGLI ESTREMI NEI RISPETTIVI NODI");
            // A node shared by several beams takes its values from the last beam in Aste that ends
            // on it.
            for (i = 1; i <= Aste.Count; i++)
            {
                asta = Aste[i - 1];
                int num = GetCodeNodo(asta.nodo1);
                if (num == 0)
                    SetError(Err.Internal);
                nodo1 = Nodi[num - 1];

                num = GetCodeNodo(asta.nodo2);
                if (num == 0)
                    SetError(Err.Internal);
                nodo2 = Nodi[num - 1];

                nodo1.fi = asta.spostamenti[0];
                nodo1.v = asta.spostamenti[1];
                nodo1.u = asta.spostamenti[2];
                nodo2.fi = asta.spostamenti[3];
                nodo2.v = asta.spostamenti[4];
                nodo2.u = asta.spostamenti[5];

                addLog("Asta[" + i + "]: fvu=" + nodo1.fi.ToString("E") + "|" + nodo1.v.ToString("E") + "|" + nodo1.u.ToString("E")
                    +"|"+ nodo2.fi.ToString("E") + "|" + nodo2.v.ToString("E") + "|" + nodo2.u.ToString("E"));
            }

            for (i = 1; i <= Nodi.Count; i++)
                addLog("Nodo[" + i + "]: u=" + Nodi[i-1].u.ToString("E") + " v=" + Nodi[i - 1].v.ToString("E") + " fi=" + Nodi[i - 1].fi.ToString("E"));
        }

        #endregion

        public void Check()
        {
        }
        /// <summary>
        /// Empties the model lists and drops the assembled matrices so the next Calcola renumbers
        /// and reassembles.
        /// </summary>
        public void Reset()
        {
            Nodi.Clear();
            Aste.Clear();
            CarichiAste.Clear();
            CarichiNodi.Clear();
            Sezioni.Clear();
            CombinazioniCarico.Clear();

            A = B = Y = X = null;
            bAssegnaCodici = false;
        }

        /// <summary>
        /// Keeps the model but clears equation numbers and matrices; Calcola otherwise reuses A, so
        /// call this after changing nodes, beams, restraints, springs or sections.
        /// </summary>
        public void ResetMatrici()
        {
            bAssegnaCodici = false;

            A = B = Y = X = null;

            for (int i = 1; i <= Nodi.Count; i++)
            {
                Nodi[i-1].eqfi = -1;
                Nodi[i-1].equ = -1;
                Nodi[i-1].eqv = -1;
            }
        }
    }
}
