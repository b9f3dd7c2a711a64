// Pipe head-loss formulas of the water networks and the range of roughness each one accepts.
using System.Globalization;

namespace selbeZa
{
    public static partial class AcqNet
    {
        public static string[] _ListofFormula = new string[] { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler" };
        public static string[] _ListofFormulaEx = new string[] { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler", "Hazen-Williams", "Chezy-Manning" };

        /// <summary>
        /// "" when the roughness suits the formula (EPANET's H-W/D-W/C-M or their names), else the accepted range:
        /// Hazen-Williams C 40-160, Darcy-Weisbach ε 0.001-10 mm, Manning n 0.008-0.05, Gauckler-Strickler k 20-130.
        /// </summary>
        public static string checkScabrezza(string formula, double Ks)
        {
            double min, max;
            string f = formula.ToUpper();
            if (f.StartsWith("H")) { min = 40; max = 160; }
            else if (f.StartsWith("D")) { min = 0.001; max = 10; }
            else if (f.StartsWith("C")) { min = 0.008; max = 0.05; }
            else if (f.StartsWith("G")) { min = 20; max = 130; }
            else return "";
            if (Ks >= min && Ks <= max) return "";
            return string.Format(CultureInfo.InvariantCulture, "valori ammessi da {0} a {1}", min, max);
        }

        // The kinds and settings of a water-supply network the new-network wizard offers.
        public static string[] _ListofTipo = new string[] { "distribuzione", "adduzione" };
        public static string[] _ListofAmbito = new string[] { "urbano", "extraurbano" };
    }
}
