// Dense matrix with 1-based indices for the frame solver and the 2D reference systems.
using System;

namespace selbeZa
{
    public class Matrix
    {
        private double[,] a;

        public Matrix(int righe, int colonne) { a = new double[righe, colonne]; }

        public Matrix(int righe, int colonne, double valore) : this(righe, colonne)
        {
            for (int i = 0; i < righe; i++)
                for (int j = 0; j < colonne; j++) a[i, j] = valore;
        }

        private int n { get { return a.GetLength(0); } }
        private int m { get { return a.GetLength(1); } }

        public double get(int i, int j) { return a[i - 1, j - 1]; }
        public void set(int i, int j, double valore) { a[i - 1, j - 1] = valore; }

        public void clear() { Array.Clear(a, 0, a.Length); }

        /// <summary>
        /// this = A · B
        /// </summary>
        public void mult(Matrix A, Matrix B)
        {
            double[,] r = new double[A.n, B.m];
            for (int i = 0; i < A.n; i++)
                for (int j = 0; j < B.m; j++)
                    for (int k = 0; k < A.m; k++) r[i, j] += A.a[i, k] * B.a[k, j];
            a = r;
        }

        /// <summary>
        /// this = A + B
        /// </summary>
        public void add(Matrix A, Matrix B)
        {
            double[,] r = new double[A.n, A.m];
            for (int i = 0; i < A.n; i++)
                for (int j = 0; j < A.m; j++) r[i, j] = A.a[i, j] + B.a[i, j];
            a = r;
        }

        /// <summary>
        /// this = this · k
        /// </summary>
        public void prod(double k)
        {
            for (int i = 0; i < n; i++)
                for (int j = 0; j < m; j++) a[i, j] *= k;
        }

        /// <summary>
        /// this = inversa di A
        /// </summary>
        public void Inv(Matrix A)
        {
            double[,] I = new double[A.n, A.n];
            for (int i = 0; i < A.n; i++) I[i, i] = 1;
            a = risolvi(A.a, I);
        }

        /// <summary>
        /// this = X soluzione di A · X = B (eliminazione di Gauss); A e B restano invariate
        /// </summary>
        public void gauss(Matrix A, Matrix B)
        {
            a = risolvi(A.a, B.a);
        }

        /// <summary>
        /// Testo per il log: "nome[righe,colonne]" e una riga per riga, valori in formato E separati da '|'
        /// </summary>
        public string ToString(string nome)
        {
            string s = nome + "[" + n + "," + m + "]";
            for (int i = 0; i < n; i++)
            {
                string[] r = new string[m];
                for (int j = 0; j < m; j++) r[j] = a[i, j].ToString("E");
                s += Environment.NewLine + string.Join("|", r);
            }
            return s;
        }

        /// <summary>
        /// Gauss-Jordan con pivot parziale; ArithmeticException se A è singolare
        /// </summary>
        private static double[,] risolvi(double[,] A, double[,] B)
        {
            int n = A.GetLength(0), m = B.GetLength(1);
            double[,] u = (double[,])A.Clone(), x = (double[,])B.Clone();
            double scala = 0;
            foreach (double v in u) scala = Math.Max(scala, Math.Abs(v));
            for (int c = 0; c < n; c++)
            {
                int p = c;
                for (int i = c + 1; i < n; i++)
                    if (Math.Abs(u[i, c]) > Math.Abs(u[p, c])) p = i;
                if (Math.Abs(u[p, c]) <= 1e-14 * scala) throw new ArithmeticException("Matrice singolare");
                if (p != c)
                {
                    for (int j = 0; j < n; j++) { double t = u[c, j]; u[c, j] = u[p, j]; u[p, j] = t; }
                    for (int j = 0; j < m; j++) { double t = x[c, j]; x[c, j] = x[p, j]; x[p, j] = t; }
                }
                for (int i = 0; i < n; i++)
                {
                    if (i == c || u[i, c] == 0) continue;
                    double f = u[i, c] / u[c, c];
                    for (int j = c; j < n; j++) u[i, j] -= f * u[c, j];
                    for (int j = 0; j < m; j++) x[i, j] -= f * x[c, j];
                }
            }
            for (int i = 0; i < n; i++)
                for (int j = 0; j < m; j++) x[i, j] /= u[i, i];
            return x;
        }
    }
}
