/*
 * Computes the supply's total loading units from the fixture counts weighted by use, the design
 * flow by interpolating a conversion curve, and the minimum internal diameter at Vmax. recalc does
 * this and writes the results into the UC, Q and D variables that the read-only properties return.
 * setDefault starts the calculator at private use and 1.5 m/s. The nested string converter limits
 * Uso to the _ListofUso entries. The names in apparecchi double as the keys of the count
 * properties, so that array and both weight arrays must keep the same order and length.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of a building water supply (UNI 9182): the fixtures by kind and
    /// number give the total loading units, the conversion curve gives the design flow, and the
    /// chosen maximum velocity gives the minimum internal diameter of the pipe.
    /// </summary>
    public class csiCalcAddSan : csiCalcRisorsa
    {
        private const string catApparecchi = "A) Apparecchi sanitari";
        private const string catCalcolo = "B) Portata e diametro";

        /// <summary>
        /// Index 0, Privato, is both the value setDefault writes and the fallback the Uso getter
        /// passes; recalc picks the public weights only on an exact "Pubblico".
        /// </summary>
        public static string[] _ListofUso = new string[] { "Privato", "Pubblico" };

        /// <summary>
        /// UNI 9182, unità di carico (UC) totali (acqua fredda + calda) per apparecchio, uso privato
        /// and uso pubblico, in the order of the n* properties.
        /// </summary>
        private static readonly string[] apparecchi = { "nLavabo", "nBidet", "nVasca", "nDoccia", "nLavello", "nLavastoviglie", "nLavatrice", "nVasoCassetta", "nVasoFlussometro" };
        /// <summary>
        /// Each weight pairs with the apparecchi entry of the same index: two lavabi and one vaso a
        /// cassetta in private use give 2·1 + 1·3 = 5 UC, in public use 2·2 + 1·5 = 9 UC.
        /// </summary>
        private static readonly double[] ucPrivato = { 1, 1, 2, 2, 2, 2, 2, 3, 6 };
        private static readonly double[] ucPubblico = { 2, 2, 4, 4, 4, 2, 4, 5, 10 };

        /// <summary>
        /// UNI 9182, conversione delle unità di carico in portata di progetto (curva di Hunter) [UC; l/s],
        /// for supplies with flush tanks and for supplies with flush valves (flussometri).
        /// </summary>
        private static readonly double[,] curvaCassetta = { { 0, 0 }, { 1, 0.19 }, { 2, 0.32 }, { 3, 0.41 }, { 5, 0.59 }, { 10, 0.92 }, { 20, 1.24 }, { 30, 1.47 }, { 50, 1.84 }, { 100, 2.74 }, { 200, 4.10 }, { 300, 5.36 }, { 500, 7.82 }, { 1000, 13.12 }, { 2000, 20.50 }, { 5000, 37.41 } };
        /// <summary>
        /// The flush-valve curve starts at 5 UC with 0.95 l/s, so any smaller total returns 0.95
        /// through interpola's lower bound; the two curves share their 2000 and 5000 UC points.
        /// </summary>
        private static readonly double[,] curvaFlussometro = { { 5, 0.95 }, { 10, 1.70 }, { 20, 2.21 }, { 30, 2.65 }, { 50, 3.15 }, { 100, 4.26 }, { 200, 5.68 }, { 300, 6.81 }, { 500, 9.02 }, { 1000, 13.25 }, { 2000, 20.50 }, { 5000, 37.41 } };

        public csiCalcAddSan(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcAddSan(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            Uso = _ListofUso[0];
            Vmax = 1.5;
        }
        public override string objectName()
        {
            return "CalcAddSan";
        }
        public override int csiType()
        {
            return 7321;
        }

        public override bool recalc(string name)
        {
            // On "@create" nothing is computed or written, and false is returned.
            if ("@create".Equals(name))
                return false;

            // Any Uso other than exactly "Pubblico" uses the private weights.
            double[] uc = Uso.Equals("Pubblico") ? ucPubblico : ucPrivato;
            double sumUC = 0;
            // Indexing uc[i] relies on apparecchi, ucPrivato and ucPubblico all holding nine
            // entries.
            for (int i = 0; i < apparecchi.Length; i++)
                sumUC += getVarI(apparecchi[i]) * uc[i];

            // With any flush valve the flush-valve curve applies.
            double q = sumUC > 0 ? interpola(nVasoFlussometro > 0 ? curvaFlussometro : curvaCassetta, sumUC) : 0;
            // With 4 UC and no flush valve, interpola lands between the 3 and 5 points of
            // curvaCassetta: 0.41 + (4 − 3)/(5 − 3)·(0.59 − 0.41) = 0.50 l/s.
            setVar("UC", sumUC);
            setVar("Q", q);
            // Continuity Q = V·π·D²/4 at the maximum velocity, D in mm.
            setVar("D", Vmax > 0 ? Math.Sqrt(4 * q / 1000 / (Math.PI * Vmax)) * 1000 : 0);
            // For q = 0.50 l/s and Vmax = 1.5 m/s, D = √(4·0.0005/(π·1.5))·1000 ≈ 20.6 mm; a Vmax
            // of zero or less writes D = 0 instead of dividing by it.
            return true;
        }

        /// <summary>
        /// Linear interpolation on the curve; outside it the end values hold.
        /// </summary>
        private static double interpola(double[,] curva, double x)
        {
            int n = curva.GetLength(0);
            // At or below the first abscissa the first ordinate is returned, which is 0 for
            // curvaCassetta; recalc already skips the call when sumUC is 0.
            if (x <= curva[0, 0]) return curva[0, 1];
            // Takes the first point whose abscissa is at least x and interpolates from the point
            // before it; the abscissas must rise strictly or the division meets zero.
            for (int i = 1; i < n; i++)
                if (x <= curva[i, 0])
                    return curva[i - 1, 1] + (x - curva[i - 1, 0]) / (curva[i, 0] - curva[i - 1, 0]) * (curva[i, 1] - curva[i - 1, 1]);
            // Above 5000 UC both curves stay at their last value, 37.41 l/s.
            return curva[n - 1, 1];
        }

        #region PROPERTIES
        [Description("Tipo di utenza: privato (abitazioni) o pubblico (uffici, scuole, alberghi...)")]
        [Category(catApparecchi)]
        [TypeConverter(typeof(objStringConverter))]
        public string Uso
        {
            get { return getCheckString("Uso", _ListofUso[0]); }
            set { setVar("Uso", value); }
        }
        [DisplayName("Lavabi")]
        [Description("Numero di lavabi (UC 1 privato, 2 pubblico)")]
        [Category(catApparecchi)]
        public int nLavabo
        {
            get { return getVarI("nLavabo"); }
            set { setVar("nLavabo", value); }
        }
        [DisplayName("Bidet")]
        [Description("Numero di bidet (UC 1 privato, 2 pubblico)")]
        [Category(catApparecchi)]
        public int nBidet
        {
            get { return getVarI("nBidet"); }
            set { setVar("nBidet", value); }
        }
        [DisplayName("Vasche da bagno")]
        [Description("Numero di vasche da bagno (UC 2 privato, 4 pubblico)")]
        [Category(catApparecchi)]
        public int nVasca
        {
            get { return getVarI("nVasca"); }
            set { setVar("nVasca", value); }
        }
        [DisplayName("Docce")]
        [Description("Numero di docce (UC 2 privato, 4 pubblico)")]
        [Category(catApparecchi)]
        public int nDoccia
        {
            get { return getVarI("nDoccia"); }
            set { setVar("nDoccia", value); }
        }
        [DisplayName("Lavelli")]
        [Description("Numero di lavelli da cucina (UC 2 privato, 4 pubblico)")]
        [Category(catApparecchi)]
        public int nLavello
        {
            get { return getVarI("nLavello"); }
            set { setVar("nLavello", value); }
        }
        [DisplayName("Lavastoviglie")]
        [Description("Numero di lavastoviglie (UC 2)")]
        [Category(catApparecchi)]
        public int nLavastoviglie
        {
            get { return getVarI("nLavastoviglie"); }
            set { setVar("nLavastoviglie", value); }
        }
        [DisplayName("Lavatrici")]
        [Description("Numero di lavatrici (UC 2 privato, 4 pubblico)")]
        [Category(catApparecchi)]
        public int nLavatrice
        {
            get { return getVarI("nLavatrice"); }
            set { setVar("nLavatrice", value); }
        }
        [DisplayName("Vasi a cassetta")]
        [Description("Numero di vasi con cassetta di risciacquo (UC 3 privato, 5 pubblico)")]
        [Category(catApparecchi)]
        public int nVasoCassetta
        {
            get { return getVarI("nVasoCassetta"); }
            set { setVar("nVasoCassetta", value); }
        }
        [DisplayName("Vasi a flussometro")]
        [Description("Numero di vasi con flussometro (UC 6 privato, 10 pubblico)\nCon flussometri si usa la curva di conversione dei flussometri")]
        [Category(catApparecchi)]
        public int nVasoFlussometro
        {
            // A single flush valve moves the whole total, every other fixture included, onto
            // curvaFlussometro.
            get { return getVarI("nVasoFlussometro"); }
            set { setVar("nVasoFlussometro", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità massima")]
        [Description("Velocità massima ammessa nella tubazione")]
        [Category(catCalcolo)]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax", value); }
        }
        /// <summary>
        /// UC, Q and D have only getters, so they change only through recalc's setVar calls.
        /// </summary>
        [DisplayName("Unità di carico")]
        [Description("Totale delle unità di carico (UNI 9182)")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double UC
        {
            get { return getVarD("UC"); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata di progetto")]
        [Description("Portata di progetto dalla curva di conversione delle unità di carico (UNI 9182)")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro interno minimo")]
        [Description("Diametro interno minimo della tubazione per la velocità massima")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double D
        {
            get { return getVarD("D"); }
        }
        #endregion

        /// <summary>
        /// Standard and exclusive values make a property grid offer Uso as a closed drop-down of
        /// _ListofUso; for any other property GetStandardValues returns null.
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
                if (context.PropertyDescriptor.Name.Equals("Uso")) return new StandardValuesCollection(_ListofUso);
                else return null;
            }
        }
    }
}
