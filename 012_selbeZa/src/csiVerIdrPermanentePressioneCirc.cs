// The Risorse tab's steady-flow check of a circular pressure pipe: velocity and head loss by the water networks' formulas (AcqNet._ListofFormulaEx).
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Steady flow in a full circular pipe of bore D and length L: V = Q/A, unit head loss J by the chosen formula and total
    /// loss DH = J·L. The roughness is in the formula's measure, as AcqNet.checkScabrezza takes it: Darcy-Weisbach ε [mm]
    /// (λ by Colebrook-White, 64/Re below Re 2000), Gauckler-Strickler k, Hazen-Williams C, Chezy-Manning n.
    /// </summary>
    public class csiVerIdrPermanentePressioneCirc : csiCalcRisorsa
    {
        private const string catDati = "A) Dati";
        private const string catRisultati = "B) Risultati";

        /// <summary>
        /// The field refers to the same array as AcqNet._ListofFormulaEx, and its first entry is
        /// both the default and the fallback formula.
        /// </summary>
        public static string[] _ListofFormula = AcqNet._ListofFormulaEx;

        /// <summary>Kinematic viscosity of water at 20 °C [m²/s].</summary>
        const double nu = 1.01e-6;

        public csiVerIdrPermanentePressioneCirc(csiComponent component)
            : base(component, 0)
        {
        }

        public csiVerIdrPermanentePressioneCirc(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// With the defaults (bore 100 mm, 5 l/s): D = 0.1 m, A = 0.007854 m², so V ≈ 0.637 m/s.
        /// The roughness 0.1 is read in the measure of whichever formula is first in the list.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Formula = _ListofFormula[0];
            Scabrezza = 0.1;
            Diametro = 100;
            Lunghezza = 100;
            Q = 5;
        }

        public override string objectName() { return "VerIdrPermanentePressioneCirc"; }
        public override int csiType() { return 7304; }
        public override int getIcon(int mode) { return 1330; }


        /// <summary>The friction slope J [m/m] at the velocity v [m/s] in a pipe of diameter D [m] by the formula, k in its unit.</summary>
        public static double cadente(string formula, double v, double D, double k)
        {
            // A non-positive bore or velocity returns zero loss, which also keeps the divisions by
            // D, R and Re below from running on zero.
            if (D <= 0 || v <= 0) return 0;
            // R = D/4 is the hydraulic radius of a full circle; q is rebuilt from v because
            // Hazen-Williams works on the flow rather than the velocity.
            double R = D / 4, q = v * Math.PI * D * D / 4;
            // The formula is picked by the first letter of its upper-cased name (H, G, C); any
            // other name falls through to Darcy-Weisbach.
            string f = formula.ToUpper();
            if (f.StartsWith("H"))
                return 10.67 * Math.Pow(q, 1.852) / (Math.Pow(k, 1.852) * Math.Pow(D, 4.8704));  // Hazen-Williams
            if (f.StartsWith("G"))
                return v * v / (k * k * Math.Pow(R, 4.0 / 3));  // Gauckler-Strickler
            if (f.StartsWith("C"))
                return k * k * v * v / Math.Pow(R, 4.0 / 3);  // Chezy-Manning
            // Darcy-Weisbach, λ by Colebrook-White
            double Re = v * D / nu, lambda;
            // With the defaults, Re = 0.637 × 0.1 / 1.01e-6 ≈ 63,000, so the turbulent branch is
            // taken.
            if (Re < 2000) lambda = 64 / Re;
            else
            {
                // x stands for 1/√λ and is iterated as a fixed point of Colebrook-White, starting
                // at 8 for 50 passes; ε is turned from mm to m by the division by 1000 before it
                // is set against 3.71·D.
                double x = 8;
                for (int n = 0; n < 50; n++)
                    x = -2 * Math.Log10(k / 1000 / (3.71 * D) + 2.51 * x / Re);
                lambda = 1 / (x * x);
            }
            // This is the Darcy-Weisbach slope λ·v²/(2gD) with g = 9.81 m/s², which the laminar
            // branch also uses.
            return lambda * v * v / (2 * 9.81 * D);
        }

        public override bool recalc(string name)
        {
            // On "@create" nothing is computed and false is returned; every other name recomputes
            // all three results.
            if (name.Equals("@create"))
                return false;

            // The bore is converted from mm to m and the flow from l/s to m³/s (both divided by
            // 1000); a zero area gives zero velocity and so zero loss.
            double D = Diametro / 1000, A = Math.PI * D * D / 4, v = A > 0 ? Q / 1000 / A : 0;
            double j = cadente(Formula, v, D, Scabrezza);
            setVar("V", v);
            setVar("J", j);
            // The unit loss in m/m times the length in metres gives the total loss in metres.
            setVar("DH", j * Lunghezza);
            return true;
        }

        #region PROPERTIES
        [DisplayName("Formula di resistenza")]
        [Description("Formula per le perdite di carico distribuite")]
        [Category(catDati)]
        [TypeConverter(typeof(objStringConverter))]
        public string Formula
        {
            // getCheckString is given the first list entry as its fallback.
            get { return getCheckString("Formula", _ListofFormula[0]); }
            set { setVar("Formula", value); }
        }

        [Description("Scabrezza della tubazione nella misura della formula adottata\nDarcy-Weisbach ε [mm], Gauckler-Strickler k [m^1/3/s], Hazen-Williams C, Chezy-Manning n [s/m^1/3]")]
        [Category(catDati)]
        public double Scabrezza
        {
            get { return getVarD("Scabrezza"); }
            set { setVar("Scabrezza", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [Description("Diametro interno")]
        [Category(catDati)]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [Description("Lunghezza della condotta")]
        [Category(catDati)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catDati)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità media")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            // The result properties have no setter; only recalc writes V, J and DH.
            get { return getVarD("V"); }
        }

        [DisplayName("Perdita unitaria")]
        [Description("Perdita di carico per metro di condotta [m/m]")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double J
        {
            get { return getVarD("J"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Perdita totale")]
        [Description("Perdita di carico lungo la condotta")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH
        {
            get { return getVarD("DH"); }
        }
        #endregion

        /// <summary>
        /// The values are standard and exclusive, so the grid offers only the formula names for
        /// Formula; any other property gets no list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Formula")) return new StandardValuesCollection(_ListofFormula);
                else return null;
            }
        }
    }
}
