/*
 * Estimates a catchment's peak flow in three steps inside recalc. First, tempoCorrivazione picks a
 * concentration-time formula by the index of FormulaTc in the shared list. Next, a LeggePioggia
 * built from a and n turns that time into a rain depth and an intensity. Finally, the rational
 * method turns the intensity, the runoff coefficient and the area into Q in m³/s. The inputs are
 * named variables, and tc, h, i and Q are results without setters stored by recalc.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of the peak flow of a catchment by the rational method, with the concentration time by one of
    /// the formulas the open-channel network offers (DefNet._ListofFormulaQ) and the rain law h = a·t^n (h in mm, t in hours).
    /// </summary>
    public class csiCalcPortataBacino : csiCalcRisorsa
    {
        private const string catBacino = "A) Bacino";
        private const string catPioggia = "B) Legge di pioggia";
        private const string catRisultati = "C) Risultati";

        /// <summary>
        /// This is the same array as DefNet._ListofFormulaQ, and tempoCorrivazione depends on its
        /// order: index 1 is Kirpich, 2 Pasini, 3 Ventura, and any other index Giandotti.
        /// </summary>
        public static string[] _ListofFormulaTc = DefNet._ListofFormulaQ;

        public csiCalcPortataBacino(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcPortataBacino(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            Superficie = 1;
            Phi = 0.5;
            LunghezzaAsta = 1.5;
            Pendenza = 0.02;
            Hmedia = 150;
            Hsezione = 100;
            a = 50;
            n = 0.4;
        }
        public override string objectName()
        {
            return "CalcPortataBacino";
        }
        public override int csiType()
        {
            return 7311;
        }

        /// <summary>Concentration time in hours (A in km², L in km, slope in m/m, heights in m).</summary>
        static double tempoCorrivazione(string formula, double A, double L, double i, double Hm, double H0)
        {
            // A formula name not in the list gives −1 and, like index 0, falls to the Giandotti
            // default.
            switch (Array.IndexOf(_ListofFormulaTc, formula))
            {
                case 1:
                    // Kirpich: tc [min] = 0.0195·L^0.77·i^-0.385, L in m
                    return 0.0195 * Math.Pow(L * 1000, 0.77) * Math.Pow(i, -0.385) / 60;
                case 2:
                    // Pasini: tc = 0.108·(A·L)^(1/3)/√i
                    return 0.108 * Math.Pow(A * L, 1.0 / 3) / Math.Sqrt(i);
                case 3:
                    // Ventura: tc = 0.1272·√(A/i)
                    return 0.1272 * Math.Sqrt(A / i);
                default:
                    // Giandotti: tc = (4·√A + 1.5·L)/(0.8·√(Hm − H0))
                    return (4 * Math.Sqrt(A) + 1.5 * L) / (0.8 * Math.Sqrt(Hm - H0));
            }
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@create"))
                return false;

            double tc = tempoCorrivazione(FormulaTc, Superficie, LunghezzaAsta, Pendenza, Hmedia, Hsezione);
            // Data the formula gives no time for (a mean height not above the section's, no slope) give no time, and
            // the rain law gives 0 at no time.
            if (double.IsNaN(tc) || double.IsInfinity(tc))
                tc = 0;
            // getI and getH are both evaluated at the same tc, so the stored h and i describe one
            // rain of duration tc.
            LeggePioggia lp = new LeggePioggia(a, n);
            double i = lp.getI(tc);
            setVar("tc", tc);
            setVar("h", lp.getH(tc));
            setVar("i", i);
            // Rational method: Q = φ·i·A, i in mm/h and A in km² give Q = φ·i·A/3.6 m³/s
            setVar("Q", Phi * i * Superficie / 3.6);
            // Example with φ = 0.5, i = 30 mm/h and A = 1 km²: Q = 0.5·30·1/3.6 ≈ 4.17 m³/s.
            return true;
        }

        #region PROPERTIES
        [SdM(uSdM.kmq, uSdM.kmq)]
        [Description("Superficie del bacino")]
        [Category(catBacino)]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        [DisplayName("Coefficiente di deflusso")]
        [Description("Coefficiente di deflusso medio del bacino")]
        [Category(catBacino)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }
        [SdM(uSdM.km, uSdM.km)]
        [DisplayName("Lunghezza asta")]
        [Description("Lunghezza dell'asta principale")]
        [Category(catBacino)]
        public double LunghezzaAsta
        {
            get { return getVarD("LunghezzaAsta"); }
            set { setVar("LunghezzaAsta", value); }
        }
        [Description("Pendenza media dell'asta principale [m/m]\nFormule di Kirpich, Pasini e Ventura")]
        [Category(catBacino)]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Quota media")]
        [Description("Quota media del bacino [m.s.l.m.]\nFormula di Giandotti")]
        [Category(catBacino)]
        public double Hmedia
        {
            get { return getVarD("Hmedia"); }
            set { setVar("Hmedia", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Quota sezione")]
        [Description("Quota della sezione di chiusura [m.s.l.m.]\nFormula di Giandotti")]
        [Category(catBacino)]
        public double Hsezione
        {
            get { return getVarD("Hsezione"); }
            set { setVar("Hsezione", value); }
        }
        [DisplayName("Formula tempo di corrivazione")]
        [Description("Formula per il calcolo del tempo di corrivazione")]
        [Category(catBacino)]
        [TypeConverter(typeof(objStringConverter))]
        public string FormulaTc
        {
            // An unset formula reads as the first list entry, which tempoCorrivazione handles in
            // its Giandotti default branch.
            get { return getCheckString("FormulaTc", _ListofFormulaTc[0]); }
            set { setVar("FormulaTc", value); }
        }
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Description("Parametro a della legge di pioggia h = a·t^n [mm/h^n]")]
        [Category(catPioggia)]
        public double a
        {
            get { return getVarD("a"); }
            set { setVar("a", value); }
        }
        [Description("Parametro n della legge di pioggia h = a·t^n")]
        [Category(catPioggia)]
        public double n
        {
            get { return getVarD("n"); }
            set { setVar("n", value); }
        }
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione del bacino")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tc
        {
            get { return getVarD("tc"); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Altezza di pioggia")]
        [Description("Altezza di pioggia di durata pari al tempo di corrivazione")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            get { return getVarD("h"); }
        }
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Intensità di pioggia")]
        [Description("Intensità media di pioggia di durata pari al tempo di corrivazione")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double i
        {
            get { return getVarD("i"); }
        }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata al colmo")]
        [Description("Portata al colmo con il metodo razionale Q = φ·i·A")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        #endregion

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
                // Only FormulaTc gets a list; any other property name gets none.
                if (context.PropertyDescriptor.Name.Equals("FormulaTc")) return new StandardValuesCollection(_ListofFormulaTc);
                else return null;
            }
        }
    }
}
